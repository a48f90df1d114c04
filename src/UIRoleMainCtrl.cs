using UnityEngine;

/// <summary>
/// Tab host of the role main window (UI_ID_NAME.UIRoleMain): property, fashion, ride, medal, stigmata and
/// relic tabs, each a window of its own that the host opens and hides (their handlers check HasThisUI of the
/// tab's id, and UIRoleProperty refuses to show without UIRoleMain). OpenUIOnShow (set by ShowPlayerUIByEMainUIType or a GoWay
/// jump) picks the tab the next Show opens; bRefreshRedTip redraws the tab red dots and willCloseThis
/// closes the window on the next FixedUpdate.
/// </summary>
public class UIRoleMainCtrl : UIWindow
{
    public static EMainUIType OpenUIOnShow = EMainUIType.Unknow;
    public static bool bRefreshRedTip = false;
    public static bool willCloseThis = false;

    private GameObject objRedProperty;
    private GameObject objRedFashion;
    private GameObject objRedRide;
    private GameObject objRedMedal;
    private GameObject objRedShengHen;
    private GameObject objRedShengwu;
    private Transform tranCheck;
    private EMainUIType curShowType = EMainUIType.Unknow;
    private bool bInit = false;

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        tranCheck = transform.FindChild("Tog/sprCheck");
        objRedProperty = transform.FindChild("Tog/Btn_Property/RedTip").gameObject;
        objRedFashion = transform.FindChild("Tog/Btn_Fashion/RedTip").gameObject;
        objRedRide = transform.FindChild("Tog/Btn_Ride/RedTip").gameObject;
        objRedMedal = transform.FindChild("Tog/Btn_Medal/RedTip").gameObject;
        objRedShengHen = transform.FindChild("Tog/Btn_ShengHen/RedTip").gameObject;
        objRedShengwu = transform.FindChild("Tog/Btn_Shengwu/RedTip").gameObject;
    }

    public override void InitUI()
    {
        InitComponent();
        base.InitUI();
    }

    public override void Show()
    {
        base.Show();
        InitComponent();
        willCloseThis = false;
        SetRedTip();
        curShowType = EMainUIType.Unknow;
        // A tab asked for from outside is used once and then cleared.
        EMainUIType want = OpenUIOnShow == EMainUIType.Unknow ? EMainUIType.UIRoleProperty : OpenUIOnShow;
        OpenUIOnShow = EMainUIType.Unknow;
        ShowUIByType(want);
    }

    public override void Hide()
    {
        CloseCurUI();
        curShowType = EMainUIType.Unknow;
        base.Hide();
    }

    void SetRedTip()
    {
        objRedProperty.SetActive(UIRoleProperty.HaveRedTip);
        objRedFashion.SetActive(UIRoleFashion.HaveRedTip);
        objRedRide.SetActive(UIRideSystem.HaveRedTip);
        objRedMedal.SetActive(UIMedal.HaveRedTip);
        objRedShengHen.SetActive(UIshenghen.HaveRedTip);
        objRedShengwu.SetActive(UIShengwu.HaveRedTip());
    }

    void ShowUIByType(EMainUIType type)
    {
        if (type == curShowType)
            return;
        CloseCurUI();
        curShowType = type;
        // The tab's window must see UIRoleMain open before its Show runs (UIRoleProperty checks it).
        if (GetTabUI(type) == UI_ID_NAME.UIRoleProperty)
            curShowType = EMainUIType.UIRoleProperty;
        UnitySingleton<UIManager>.Instance.Open(GetTabUI(curShowType));
        tranCheck.parent = GetTabButton(curShowType);
        tranCheck.localPosition = Vector3.zero;
    }

    Transform GetTabButton(EMainUIType type)
    {
        switch (type)
        {
            case EMainUIType.UIFashion: return objRedFashion.transform.parent;
            case EMainUIType.UIRide: return objRedRide.transform.parent;
            case EMainUIType.UIMedel: return objRedMedal.transform.parent;
            case EMainUIType.UIShengHen: return objRedShengHen.transform.parent;
            case EMainUIType.UIShengwu: return objRedShengwu.transform.parent;
            default: return objRedProperty.transform.parent;
        }
    }

    UI_ID_NAME GetTabUI(EMainUIType type)
    {
        switch (type)
        {
            case EMainUIType.UIFashion: return UI_ID_NAME.UIFashion;
            case EMainUIType.UIRide: return UI_ID_NAME.UIRideSystem;
            case EMainUIType.UIMedel: return UI_ID_NAME.UIMedal;
            case EMainUIType.UIShengHen: return UI_ID_NAME.UIShenghen;
            case EMainUIType.UIShengwu: return UI_ID_NAME.UIShengWu;
            default: return UI_ID_NAME.UIRoleProperty;
        }
    }

    void CloseCurUI()
    {
        if (curShowType == EMainUIType.Unknow)
            return;
        GameObject tab = UnitySingleton<UIManager>.Instance.GetUIByID(GetTabUI(curShowType));
        if (tab != null && tab.activeSelf)
            tab.GetComponent<UIWindow>().Hide();
    }

    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Property":
                ShowUIByType(EMainUIType.UIRoleProperty);
                break;
            case "Btn_Fashion":
                ShowUIByType(EMainUIType.UIFashion);
                break;
            case "Btn_Ride":
                // The same function IDs the tabs check for their own red dots.
                if (UnitySingleton<DataManager>.Instance.FunctionCanUse(24, true))
                    ShowUIByType(EMainUIType.UIRide);
                break;
            case "Btn_Medal":
                if (UnitySingleton<DataManager>.Instance.FunctionCanUse(34, true))
                    ShowUIByType(EMainUIType.UIMedel);
                break;
            case "Btn_ShengHen":
                if (UnitySingleton<DataManager>.Instance.FunctionCanUse(99, true))
                    ShowUIByType(EMainUIType.UIShengHen);
                break;
            case "Btn_Shengwu":
                if (UnitySingleton<DataManager>.Instance.FunctionCanUse((int)EProFunc.EPF_SHENGWU, true))
                    ShowUIByType(EMainUIType.UIShengwu);
                break;
            case "Btn_Close":
                Hide();
                break;
        }
    }

    void FixedUpdate()
    {
        if (willCloseThis)
        {
            willCloseThis = false;
            Hide();
            return;
        }
        if (bRefreshRedTip)
        {
            bRefreshRedTip = false;
            SetRedTip();
        }
    }

    internal static void SetGoWayInfo(GoWayInfo gwInfo)
    {
        // SpecialType is cast to the tab enum as is: 1 property to 6 relics.
        OpenUIOnShow = (EMainUIType)gwInfo.SpecialType;
    }
}
