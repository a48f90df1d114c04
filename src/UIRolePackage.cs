/*
 * Hosts the role window, whose tabs switch between the package, the shop, the depot, the PeiShi
 * panel and a fifth view on the Moyin toggle. These tabs are numbered 1 to 5 in curShowType and
 * wantShowUI. Show opens the tab in wantShowUI, defaulting to the package. After that, clicks and
 * the static flags polled in FixedUpdate switch tabs. ShowUIByType stores the new type first, and
 * CloseCurType then hides every sub-panel that type does not use, so the two must change together.
 * Tabs 4 and 5 depend on FunctionCanUse for ESMT_PEISHI.
 */
using UnityEngine;


public class UIRolePackage : UIWindow
{
    UI_Package uiPackage;
    UIDepot uiDepot;
    UIRoleEquip uiEquip;
    UIMyOwnShop uiMyOwnShop;
    UIPeiShi uiMyPeiShi;

    int curShowType = 0;

    Transform tranCheck;
    Transform togglePackage;
    Transform togglePeiS;
    Transform toggleShop;
    Transform toggleDepot;
    // 配饰界面红点
    GameObject objPeiSRed;
    /// <summary>
    /// Combines the PeiShi and Moyin red tips for outside callers; the toggle's own dot reads only
    /// UIPeiShi.HaveRedTip.
    /// </summary>
    static public bool HaveRedTip
    {
        get
        {
            return (UIPeiShi.HaveRedTip || UIMoyinSystem.HaveRedTip);
        }
    }

    bool bInit = false;

    /// <summary>
    /// 0 means no request, and Show turns it into 1. SetGoWayInfo writes it and nothing here resets
    /// it, so the last requested tab opens again next time.
    /// </summary>
    public static int wantShowUI = 0;
    /// <summary>
    /// Set from elsewhere. FixedUpdate consumes it once and rereads the PeiShi red tip.
    /// </summary>
    public static bool bRefreshRed = false;
    /// <summary>
    /// Set by SetGoWayInfo while the window is open, so that FixedUpdate switches to wantShowUI on
    /// its next step.
    /// </summary>
    public static bool bOpenUI = false;

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        uiEquip = transform.FindChild("UIRoleEquip").GetComponent<UIRoleEquip>();
        uiPackage = transform.FindChild("UIPackage").GetComponent<UI_Package>();
        uiDepot = transform.FindChild("UIDepot").GetComponent<UIDepot>();
        uiMyOwnShop = transform.FindChild("UIMyOwnShop").GetComponent<UIMyOwnShop>();
        uiMyPeiShi = transform.FindChild("UIPeiShi").GetComponent<UIPeiShi>();

        tranCheck = transform.FindChild("Toggles/Checkmark");
        togglePackage = transform.FindChild("Toggles/TogglePackage");
        togglePeiS = transform.FindChild("Toggles/TogglePeiS");
        toggleShop = transform.FindChild("Toggles/ToggleShop");
        toggleDepot = transform.FindChild("Toggles/ToggleDepot");

        objPeiSRed = togglePeiS.FindChild("sprRedTip").gameObject;
    }

    public override void Show()
    {
        base.Show();

        InitComponent();

        // The package panel is shown on every open; tabs 4 and 5 then deactivate it.
        uiPackage.Show();

        ShowLockState();

        if (wantShowUI == 0)
            wantShowUI = 1;

        ShowUIByType(wantShowUI);

        SetRedTip();
    }

    void ShowLockState()
    {
        // The lock icon shows when FunctionCanUse, called with false as its second argument, fails
        // for PeiShi.
        togglePeiS.FindChild("Lock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse((int)ESubMenuType.ESMT_PEISHI, false));
    }

    void SetRedTip()
    {
        InitComponent();
        objPeiSRed.SetActive(UIPeiShi.HaveRedTip);
    }

    void FixedUpdate()
    {
        if(bRefreshRed)
        {
            bRefreshRed = false;

            InitComponent();
            objPeiSRed.SetActive(UIPeiShi.HaveRedTip);
        }

        if (bOpenUI)
        {
            bOpenUI = false;
            InitComponent();

            // Tab 4 is checked with true, as the TogglePeiS click does, and nothing switches when
            // the check fails.
            if (wantShowUI == 4)
            {
                if (UnitySingleton<DataManager>.Instance.FunctionCanUse((int)ESubMenuType.ESMT_PEISHI, true))
                {
                    ShowUIByType(4);
                }
                return;
            }
            ShowUIByType(wantShowUI);
        }
    }

    public override void Hide()
    {
        UIMyOwnShop.ShopData = null;
        // Resetting to 0 makes the next Show apply the requested tab even if it is the last one,
        // since ShowUIByType ignores an unchanged type.
        curShowType = 0;
        base.Hide();
    }

    void ShowUIByType(int type)
    {
        // Selecting the same tab again reloads nothing and sends no request.
        if (type == curShowType)
            return;

        // Assigned before CloseCurType, so that method switches on the new type. If tab 4 or 5 is
        // then refused, curShowType still holds it although nothing changed, and a second request
        // for it returns at once.
        curShowType = type;
        CloseCurType();
        switch (type)
        {
            case 1:
                {// 打开背包
                    tranCheck.localPosition = togglePackage.localPosition;
                    uiPackage.gameObject.SetActive(true);
                    uiEquip.Show();
                    uiPackage.InitGoodsPosType(GoodsPosType.Packet);
                }
                break;
            case 2:
                {// 打开黑市
                    tranCheck.localPosition = toggleShop.localPosition;
                    uiPackage.gameObject.SetActive(true);
                    uiPackage.InitGoodsPosType(GoodsPosType.Packet);
                    // Every switch to the shop sends a shop-open request with shop ID 0 before the
                    // shop panel shows.
                    MSGC2S_SHOPOPEN msg = new MSGC2S_SHOPOPEN();
                    msg.nShopID = 0;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                    uiMyOwnShop.Show();
                }
                break;

            case 3:
                {// 打开仓库
                    tranCheck.localPosition = toggleDepot.localPosition;
                    uiPackage.gameObject.SetActive(true);
                    // A depot-open request goes out, and the package switches to the Packet_Depot
                    // position type.
                    UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_DEPOT_OPEN>();
                    uiDepot.Show();
                    uiPackage.InitGoodsPosType(GoodsPosType.Packet_Depot);
                }
                break;
            case 4:
                {
                    if (UnitySingleton<DataManager>.Instance.FunctionCanUse((int)ESubMenuType.ESMT_PEISHI, false))
                    {
                        uiPackage.gameObject.SetActive(false);
                        tranCheck.localPosition = togglePeiS.localPosition;
                        uiMyPeiShi.Show();
                    }
                }
                break;

            case 5:
                {
                    if (UnitySingleton<DataManager>.Instance.FunctionCanUse((int)ESubMenuType.ESMT_PEISHI, false))
                    {
                        // Tab 5 only hides the package here; CloseCurType has already hidden the
                        // other four panels.
                        uiPackage.gameObject.SetActive(false);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Hides the sub-panels that the type in curShowType does not use. Tab 1, for example, hides
    /// depot, shop and PeiShi and leaves equip for ShowUIByType to show. The package panel is
    /// handled only by ShowUIByType.
    /// </summary>
    void CloseCurType()
    {
        switch (curShowType)
        {
            case 1:
                {
                    uiDepot.Hide();
                    uiMyOwnShop.Hide();
                    uiMyPeiShi.Hide();
                }
                break;
            case 2:
                {
                    uiEquip.Hide();
                    uiDepot.Hide();
                    uiMyPeiShi.Hide();
                }
                break;
            case 3:
                {
                    uiEquip.Hide();
                    uiMyPeiShi.Hide();
                    uiMyOwnShop.Hide();
                }
                break;
            case 4:
                {
                    if(UnitySingleton<DataManager>.Instance.FunctionCanUse((int)ESubMenuType.ESMT_PEISHI,false))
                    {
                        uiEquip.Hide();
                        uiDepot.Hide();
                        uiMyOwnShop.Hide();
                    }
                }
                break;
            case 5:
                {
                    if (UnitySingleton<DataManager>.Instance.FunctionCanUse((int)ESubMenuType.ESMT_PEISHI, false))
                    {
                        uiEquip.Hide();
                        uiDepot.Hide();
                        uiMyPeiShi.Hide();
                        uiMyOwnShop.Hide();
                    }
                }
                break;
        }
    }


    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "TogglePackage":
                {
                    ShowUIByType(1);
                }
                break;

            case "ToggleDepot":
                {
                    ShowUIByType(3);
                }
                break;
            case "ToggleShop":
                {
                    ShowUIByType(2);
                }
                break;

            case "TogglePeiS":
                {
                    if (UnitySingleton<DataManager>.Instance.FunctionCanUse((int)ESubMenuType.ESMT_PEISHI, true))
                    {
                        ShowUIByType(4);
                    }
                }
                break;

            case "ToggleMoyin":
                {
                    if (UnitySingleton<DataManager>.Instance.FunctionCanUse((int)ESubMenuType.ESMT_PEISHI, true))
                    {
                        ShowUIByType(5);
                    }
                }
                break;

        }
    }

    internal static void SetGoWayInfo(GoWayInfo gwInfo)
    {
        // SpecialType is used directly as the tab number.
        wantShowUI = gwInfo.SpecialType;

        // If the window is closed, the next Show reads wantShowUI itself.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRolePackage))
        {
            bOpenUI = true;
        }
    }
}
