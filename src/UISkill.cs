/*
 * Top-level skills window that switches between four sub-panels: two UISKillInfo lists (8 rows
 * with equip slots, 12 rows without), a UIMySkillTalent panel and a UIYsSkill panel. Tab clicks go
 * through _OnClick to ShowUIByType, which hides the current panel, moves the tab marker and shows
 * the new one; the TF and YS tabs first pass DataManager.FunctionCanUse. Show resets the current
 * type so a panel is always rebuilt, using the type stored by SetGoWayInfo once, or the ZHUDONG
 * tab otherwise. The red tip on the YS tab follows UIYsSkill.bRedTip and is refreshed on Show and
 * whenever bRefreshRed is raised.
 */
using UnityEngine;

public class UISkill : UIWindow
{
    private enum SKILLSHOWTYPE
    {
        UNKONW=0,
        ZHUDONG=1,
        BEIDONG=2,
        TIANFU=3,
        YUANSHU=4
    }

    /// <summary>
    /// Reading this property runs UIYsSkill.CheckRedTip before returning its flag.
    /// </summary>
    public static bool HaveRedTip
    {
        get
        {
            UIYsSkill.CheckRedTip();
            return UIYsSkill.bRedTip;
        }
    }

    SKILLSHOWTYPE curSHowType = SKILLSHOWTYPE.UNKONW;
    /// <summary>
    /// Static, so SetGoWayInfo can pick a tab before the window opens; Show consumes it once and
    /// resets it.
    /// </summary>
    static SKILLSHOWTYPE wantShowUI = SKILLSHOWTYPE.UNKONW;

    UISKillInfo uiZD;
    UISKillInfo uiBD;
    UIMySkillTalent uiTalent;
    UIYsSkill uiYsSkill;


    bool bInit;
    Transform tranCheck;

    GameObject RedTipYS;

    public static bool bRefreshRed;

    void SetRed()
    {
        UIYsSkill.CheckRedTip();
        RedTipYS.SetActive(UIYsSkill.bRedTip);
    }

    void InitComponent()
    {
        if (bInit)
            return;

        bInit = true;
        uiZD = transform.FindChild("ObjZD").GetComponent<UISKillInfo>();
        uiBD = transform.FindChild("ObjBD").GetComponent<UISKillInfo>();
        uiTalent = transform.FindChild("ObjTF").GetComponent<UIMySkillTalent>();
        uiYsSkill = transform.FindChild("ObjYS").GetComponent<UIYsSkill>();

        // The lock icons call FunctionCanUse with false as the second argument, while the tab
        // clicks pass true; the returned value decides whether each icon shows.
        transform.FindChild("Tog/Btn_TF/Lock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse(ModuleUnLock.Model_Talent, false));
        transform.FindChild("Tog/Btn_YS/Lock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse(ModuleUnLock.Model_ElementalSkill, false));
        RedTipYS =transform.FindChild("Tog/Btn_YS/RedTip").gameObject;
        // These page sizes must match the number of Item_SKill children under each panel's Skills
        // node.
        uiZD.InitItemData(8,true);
        uiBD.InitItemData(12,false);
        tranCheck = transform.FindChild("Tog/TranCheck");
    }

    void ShowUIByType(SKILLSHOWTYPE sType)
    {
        // Reselecting the current tab does nothing.
        if (curSHowType == sType)
            return;

        CloseCurUI();

        curSHowType = sType;
        // Tabs are 90 units apart: type 1 sits at y 0 and type 3 at y -180.
        tranCheck.localPosition = new Vector3(0, -90 * ((int)sType - 1), 0);
        switch (sType)
        {
            case SKILLSHOWTYPE.BEIDONG:
                uiBD.Show(2);
                break;
            case SKILLSHOWTYPE.ZHUDONG:
                uiZD.Show(1);
                break;
            case SKILLSHOWTYPE.TIANFU:
                uiTalent.Show();
                break;
            case SKILLSHOWTYPE.YUANSHU:
                uiYsSkill.Show();
                break;
            default:
                break;
        }

    }

    void CloseCurUI()
    {
        switch (curSHowType)
        {
            case SKILLSHOWTYPE.BEIDONG:
                uiBD.Hide();
                break;
            case SKILLSHOWTYPE.ZHUDONG:
                uiZD.Hide();
                break;
            case SKILLSHOWTYPE.TIANFU:
                uiTalent.Hide();
                break;
            case SKILLSHOWTYPE.YUANSHU:
                uiYsSkill.Hide();
                break;
            default:
                break;
        }
    }


    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_ZD":
                ShowUIByType(SKILLSHOWTYPE.ZHUDONG);
                break;
            case "Btn_BD":
                ShowUIByType(SKILLSHOWTYPE.BEIDONG);
                break;
            case "Btn_TF":
                if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(ModuleUnLock.Model_Talent, true))
                    return;
                ShowUIByType(SKILLSHOWTYPE.TIANFU);
                break;
            case "Btn_YS":
                if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(ModuleUnLock.Model_ElementalSkill, true))
                    return;

                ShowUIByType(SKILLSHOWTYPE.YUANSHU);
                break;
            default:
                break;
        }
    }

    public override void Show()
    {
        base.Show();
        InitComponent();
        SetRed();

        // Closing and resetting to UNKONW gets past the same-type check in ShowUIByType, so the
        // chosen panel is rebuilt on every Show.
        CloseCurUI();
        curSHowType = SKILLSHOWTYPE.UNKONW;
        if (wantShowUI == SKILLSHOWTYPE.UNKONW)
        {
            ShowUIByType(SKILLSHOWTYPE.ZHUDONG);
        }
        else
        {
            ShowUIByType(wantShowUI);
            wantShowUI = SKILLSHOWTYPE.UNKONW;
        }

    }

    public override void Hide()
    {
        base.Hide();
    }

    void FixedUpdate()
    {
        if(bRefreshRed)
        {
            bRefreshRed = false;
            SetRed();
        }
    }

    public static bool TryOpen()
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
            return false;
        // Refuses to open while GraphicsID is positive and shows a system tip with string 501658.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GraphicsID > 0)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501658));
            return false;
        }
        return true;
    }

    internal static void SetGoWayInfo(GoWayInfo gwInfo)
    {
        // SpecialType is cast directly to the enum; 1 to 4 select a tab, and 0 keeps the default.
        wantShowUI = (SKILLSHOWTYPE)gwInfo.SpecialType;
    }
}
