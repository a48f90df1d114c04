/*
 * Runs the character property window. It covers the general panel (title, fight power, HP/MP/EXP
 * bars and world level), base and advanced property lists built from Item_PropertyInfo children,
 * and sub-panels for help, knight and point adding. Show fills everything once and may open a
 * sub-panel chosen through the static sub_type_id. After that, FixedUpdate polls the static
 * refreshAllData flag to redraw, and a positive static myWorldLv to show the world level. Red-dot
 * state lives in statics, so CheckAllRed can compute it without the window and setRedPoint applies
 * it.
 */
using UnityEngine;

public class UIRoleProperty : UIWindow
{
    private bool bInit = false;

    private UIKnight uiKnight;
    private UIRolePropertyHelp uiRPH;
    private UIRolePropertyAdd uiRPA;
    private Item_PropertyInfo[] proBase = new Item_PropertyInfo[6];
    private Item_PropertyInfo[] proHigh = new Item_PropertyInfo[10];

    private UILabel labCurTitle;

    private UISlider sliHp;
    private UISlider sliExp;
    private UISlider sliEp;

    private UILabel labHp;
    private UILabel labMp;
    private UILabel labExp;

    private UILabel labFP;

    public static int sub_type_id = 0;

    public static bool refreshAllData = false;

    GameObject objAddPoint_Red;
    GameObject objKnight_Red;

    /// <summary>
    /// True when the main player has unspent property points; only CheckAllRed sets it.
    /// </summary>
    static bool AddPointHaveRed;

    public static bool HaveRedTip
    {
        get
        {
            // Static, so other code can ask whether any red tip applies without an instance of the
            // window.
            return UIKnight.HaveRedTip || AddPointHaveRed;
        }
    }

    public static void CheckAllRed()
    {
        UIKnight.CheckRed();

        // Reset first so that a missing main player counts as having no unspent points.
        AddPointHaveRed = false;
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
        {
            AddPointHaveRed = (UnitySingleton<PlayerManager>.Instance.MainPlayer.SurplusPropPoint) != 0;
        }
    }

    void InitCompent()
    {
        // Child lookups run once; FixedUpdate also checks bInit to skip refreshes before the
        // window has been built.
        if (bInit)
        {
            return;
        }
        bInit = true;

        Transform trans = transform.FindChild("UIPropertyGeneral");
        labCurTitle = trans.FindChild("Btn_LookTitle/Label_CurTitile").GetComponent<UILabel>();

        sliHp = trans.FindChild("ProgressHP").GetComponent<UISlider>();
        sliExp = trans.FindChild("ProgressExp").GetComponent<UISlider>();
        sliEp = trans.FindChild("ProgressMP").GetComponent<UISlider>();

        labFP = trans.transform.FindChild("Label_FightPower").GetComponent<UILabel>();

        labHp = sliHp.transform.FindChild("Label_PNum").GetComponent<UILabel>();
        labMp = sliEp.transform.FindChild("Label_PNum").GetComponent<UILabel>();
        labExp = sliExp.transform.FindChild("Label_PNum").GetComponent<UILabel>();

        uiRPH = transform.FindChild("UIProHelp").GetComponent<UIRolePropertyHelp>();
        uiKnight = transform.FindChild("UIKnight").GetComponent<UIKnight>();
        uiRPA = transform.FindChild("UIAddProperty").GetComponent<UIRolePropertyAdd>();

        //red
        objAddPoint_Red = transform.FindChild("UIProPertyDetail/Btn_AddProperty/sprRed").gameObject;
        objKnight_Red = transform.FindChild("UIPropertyGeneral/Btn_ShowKnight/sprTip").gameObject;

        // Base items are found as Item_Base1 to Item_Base6 under BaseProperty, and advanced items
        // as Item_Base1 to Item_Base10 under HighProperty, matching the array sizes 6 and 10.
        for (int i = 0; i < 6; i++)
        {
            proBase[i] = transform.FindChild("UIProPertyDetail/BaseProperty/Item_Base" + (i + 1)).GetComponent<Item_PropertyInfo>();
        }

        for (int i = 0; i < 10; i++)
        {
            proHigh[i] = transform.FindChild("UIProPertyDetail/HighProperty/Item_Base" + (i + 1)).GetComponent<Item_PropertyInfo>();
        }

        objWorld = trans.FindChild("ObjWorldInfo").gameObject;

        labWorldLv = objWorld.transform.FindChild("labWorldLv").GetComponent<UILabel>();
        labWorldExpUp = objWorld.transform.FindChild("LabExpUp").GetComponent<UILabel>();
    }

    public override void InitUI()
    {
        base.InitUI();
        InitCompent();
    }

    void _ShowProInfo()
    {
        int occType = Occupation.GetOccupationType(UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation);
        // The first base slot shows property 1 for occupation type 1 and property 2 for type 2;
        // for any other type it is not refreshed. The remaining slots use the ItemProID preset on
        // each item.
        if (occType == 1)
        {
            proBase[0].InitData(1);
        }
        else if (occType == 2)
        {
            proBase[0].InitData(2);
        }

        for (int i = 1; i < 6; i++)
        {
            proBase[i].InitData();
        }

        for (int i = 0; i < 10; i++)
        {
            proHigh[i].InitData();
        }
    }

    public override void Show()
    {
        // The window is shown only while UIRoleMain is open; otherwise it hides itself and skips
        // all filling.
        if (!UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRoleMain))
        {
            Hide();
            return;
        }
        base.Show();
        // Red-dot state is recomputed here because setRedPoint, called below, reads it.
        CheckAllRed();
        _ShowProInfo();
        SetData();
        setRedPoint();
        Helper.SetPropBar(UnitySingleton<PlayerManager>.Instance.MainPlayer, sliHp, sliExp, sliEp, labHp, labMp, labExp);

        switch (sub_type_id)
        {
            case 1:
                uiKnight.Show();
                break;
            case 2:
                uiRPA.Show();
                break;
            default:
                break;
        }
        // Clearing the value means a requested sub-panel opens only on this one Show.
        sub_type_id = 0;
    }

    void setRedPoint()
    {
        // The knight button's lock is shown whenever function 33 cannot be used.
        transform.FindChild("UIPropertyGeneral/Btn_ShowKnight/Lock").gameObject.SetActive(
            !UnitySingleton<DataManager>.Instance.FunctionCanUse(33, false));
        objAddPoint_Red.SetActive(AddPointHaveRed);
        objKnight_Red.SetActive(UIKnight.HaveRedTip);
    }

    GameObject objWorld;
    UILabel labWorldLv;
    UILabel labWorldExpUp;

    bool WorldLvIsSet = false;
    public static int myWorldLv = 0;

    public void ShowWorldLv()
    {
        // The first call only sends a request. The panel appears once a positive myWorldLv reaches
        // FixedUpdate, and later calls show it directly.
        if (!WorldLvIsSet)
        {
            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MISC_WORLDLEVEL>();
        }
        else
        {
            objWorld.SetActive(true);
        }
    }

    public static int nFactor;

    void SetWorldInfo(int wLv)
    {
        // Clearing myWorldLv stops FixedUpdate from calling this again until a new positive value
        // is set.
        myWorldLv = 0;
        WorldLvIsSet = true;
        labWorldLv.text = wLv.ToString();

        int myLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;

        // The exp bonus shows only for players at level 110 or above who are below the world
        // level. With level 120, world level 130 and nFactor 15 the label reads "15%", while level
        // 105 or level 130 gives "0%".
        if (myLv < 110 || myLv >= wLv)
        {
            labWorldExpUp.text = "0%";
        }
        else
        {
            labWorldExpUp.text = nFactor + "%";
        }
        objWorld.SetActive(true);
    }

    public void CloseWorldInfo()
    {
        objWorld.SetActive(false);
    }

    void FixedUpdate()
    {
        if (refreshAllData)
        {
            // Returning here leaves refreshAllData set, so the refresh happens on the first fixed
            // step after the components exist; the world-level check below is also skipped for
            // that step.
            if (!bInit)
            {
                return;
            }
            _ShowProInfo();
            SetData();

            //刷新血蓝量
            Helper.SetPropBar(UnitySingleton<PlayerManager>.Instance.MainPlayer, sliHp, sliExp, sliEp, labHp, labMp, labExp);
            labFP.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.PowerValue.ToString();
            //update red point
            setRedPoint();
            // The flag is cleared only after a full refresh, so each request redraws once.
            refreshAllData = false;
        }
        if (myWorldLv > 0)
        {
            SetWorldInfo(myWorldLv);
        }

    }

    //默认称号显示 跟随玩家
    void SetData()
    {
        // The title label is coloured by the title's quality; when the player's title id matches
        // no entry, the label is emptied.
        Transform trans = transform.FindChild("UIPropertyGeneral");

        RoleTitleInfo rti = UnitySingleton<DataManager>.Instance.GetRoleTitleByID((int)(UnitySingleton<PlayerManager>.Instance.MainPlayer.ShowTitleID));
        labFP.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.PowerValue.ToString();

        if (rti != null)
        {
            labCurTitle.text = MyColor.GetColor(rti.NameIndex, (EMyColor)rti.Quality);
        }
        else
        {
            labCurTitle.text = string.Empty;
        }

        Helper.SetProp(trans, UnitySingleton<PlayerManager>.Instance.MainPlayer, false);
    }

    public void OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_LookTitle":
                // Registers re-open data for this window with the title system before opening it.
                UIManager.SetUIReOpenData(UI_ID_NAME.UIRoleProperty, UI_ID_NAME.UITitleSystem, 1);
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITitleSystem);
                break;
            case "Btn_HelpD":
                uiRPH.Show();
                break;
            case "Btn_ShowKnight":
                // The knight panel opens only when function 33 can be used.
                if (UnitySingleton<DataManager>.Instance.FunctionCanUse(33, true))
                {
                    uiKnight.Show();
                }
                break;
            case "Btn_AddProperty":
                uiRPA.Show();
                break;
            default:
                break;
        }
    }



}
