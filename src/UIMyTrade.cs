/*
 * Runs the management panel for a player who already belongs to a trade group. A row of buttons
 * switches between child sub-panels, and curType records which one is open. ShowByType closes the
 * previous panel before opening the next. Other code asks for work by setting the public static
 * flags. FixedUpdate checks them each physics tick, runs the matching refresh and resets each flag
 * it handles. The tab red dots are recomputed from TradeManager values whenever Show runs or a
 * related flag fires. The references that InitComponent fills are used by FixedUpdate and by every
 * _Set*Tip method.
 */
using UnityEngine;
using System.Text;

public class UIMyTrade : MonoBehaviour 
{
    /// <summary>
    /// These are request flags set from outside. FixedUpdate handles each one on its next tick and
    /// sets it back to false, so several sets between two ticks cause only one refresh.
    /// </summary>
    public static bool bRefreshMember = false;
    public static bool bRefreshCensor = false;
    public static bool bRefreshTradeWar = false;
    public static bool bSetNotice = false;
    public static bool bRefreshTradeState = false;
    public static bool bRefreshDayReward = false;
    public static bool bMemberAddOrDel = false;
    public static bool bRefreshSocialData = false;
    public static bool bRefreshTradeBoss = false;

    /// <summary>
    /// This is the selection marker that SetCheckPos moves next to the active tab button.
    /// </summary>
    Transform tranCheck;

    bool bInit = false;

    /// <summary>
    /// This is the sub-panel that is open now. NULL means none is open, so the next ShowByType call
    /// opens its panel instead of returning early.
    /// </summary>
    TradeUIType curType = TradeUIType.NULL;
    /// <summary>
    /// This is the sub-panel to open on the next Show instead of the default build panel.
    /// SetGoWayInfo fills it and Show clears it after use.
    /// </summary>
    public static TradeUIType wanShowUI = TradeUIType.NULL;

    UITradeMembers uiTradeMember;
    UITradeCensor uiTradeCensor;
    UIMyTradeWar uiTradeWar;
    UITradeLog uiTradeLog;
    UITradeActive uiTradeBuilding;
    UITradeSocialInfo uiTradeSocial;
    //跨服版本
    private UIKFjiemeng uiKFjiemeng;
    private UIKFMessage uiKFMessage;
    private UIKFInvite uiKFInvite;
    private UIKfJMInfo uiKFTradeDetails;
    private UIKFMessBoard uiKFMessBoard;

    public void Show()
    {
        gameObject.SetActive(true);
        InitComponent();
        // curType is reset before a panel is chosen so that ShowByType's same-type check does not
        // skip the panel that was last open.
        curType = TradeUIType.NULL;

        if (wanShowUI != TradeUIType.NULL)
        {
            ShowByType(wanShowUI);
            wanShowUI = TradeUIType.NULL;
        }
        else
        {
            ShowByType(TradeUIType.TBuild);
        }
        // The _Set*Tip calls only read TradeManager's tip values, so they come after CheckAllTip.
        UnitySingleton<TradeManager>.Instance.TryToSendTradeSkillQuest();
        TradeManager.CheckAllTip();
        _SetBuildTip();
        _SetCensorTip();
        _SetWarTip();
        _SetKFWarTip();
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }
    GameObject objBuildTip;
    GameObject objCencerTip;
    GameObject objWarTip;

    /// <summary>
    /// The build tab dot lights when any one of these holds: a building can be upgraded, there is a
    /// boss tip, there is a skill tip, or the player's familydayrewardstate value is exactly 0.
    /// </summary>
    void _SetBuildTip()
    {
        objBuildTip.SetActive(TradeManager.CheckTradeBuildUp 
            || TradeManager.HaveBossTip || TradeManager.SkillRedTip || UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("familydayrewardstate")==0);
    }
    void _SetCensorTip()
    {
        objCencerTip.SetActive(TradeManager.CheckTradeCencer);
    }
    void _SetWarTip()
    {
        objWarTip.SetActive(TradeManager.TradeWarTip);
    }

    /// <summary>
    /// Finds child panels and red-dot objects by fixed hierarchy paths. If a child is renamed or
    /// missing, FindChild returns null and the next GetComponent or gameObject access throws.
    /// </summary>
    void InitComponent()
    {
        if (bInit) return;

        tranCheck = transform.FindChild("Buttons/CheckBtn");

        uiTradeMember = transform.FindChild("objTradeInfo").GetComponent<UITradeMembers>();
        uiTradeCensor = transform.FindChild("objTradeCensor").GetComponent<UITradeCensor>();
        uiTradeLog = transform.FindChild("UITradeLog").GetComponent<UITradeLog>();
        uiTradeBuilding = transform.FindChild("UITradeBuild").GetComponent<UITradeActive>();
        uiTradeSocial = transform.FindChild("UIOtherTradeList").GetComponent<UITradeSocialInfo>();
        uiTradeWar = transform.FindChild("UITradeWarInfo").GetComponent<UIMyTradeWar>();
        uiKFjiemeng = transform.FindChild("UIKFjiemeng").GetComponent<UIKFjiemeng>();
        uiKFMessage = transform.FindChild("UIKFMessage").GetComponent<UIKFMessage>();
        uiKFInvite = transform.FindChild("UIKFInvite").GetComponent<UIKFInvite>();
        uiKFTradeDetails = transform.FindChild("UIKFTradeDetails").GetComponent<UIKfJMInfo>();
        uiKFMessBoard = transform.FindChild("UIKFMessBoard").GetComponent<UIKFMessBoard>();

        objBuildTip = transform.FindChild("Buttons/Btn_TradeBuilding/sprRedTip").gameObject;
        objCencerTip = transform.FindChild("Buttons/Btn_TradeCensor/sprRedTip").gameObject;
        objWarTip = transform.FindChild("Buttons/Btn_TradeWar/sprRedTip").gameObject;
        hongbaoRed = transform.FindChild("Buttons/Btn_TradeInfo/sprRedTip").gameObject;
        objKFWarTip = transform.FindChild("Buttons/Btn_TradeJM/sprRedTip").gameObject;

        // hongbaoRed has just been found, so this asks the next FixedUpdate to set the red-packet
        // dot.
        _up_hongbao = true;
    }

    public void Hide()
    {
        // The open panel is closed while curType still names it, and only then is curType cleared.
        CloseByType();
        curType = TradeUIType.NULL;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides only the sub-panel named by curType. NULL and any type without a case do nothing.
    /// </summary>
    void CloseByType()
    {
        switch (curType)
        {
            case TradeUIType.TBuild:
                uiTradeBuilding.Hide();
                break;
            case TradeUIType.TMenber:
                uiTradeMember.Hide();
                break;
            case TradeUIType.TCensor:
                uiTradeCensor.Hide();
                break;
            case TradeUIType.TLog:
                uiTradeLog.Hide();
                break;
            case TradeUIType.TTList:
                uiTradeSocial.Hide();
                break;
            case TradeUIType.TWar:
                uiTradeWar.Hide();
                break;
            case TradeUIType.TTKFJM:
                uiKFjiemeng.Hide();
                break;
        }
    }
    void SetCheckPos()
    {
        // Moves the marker down 85 units for each step of the enum value. Value 1 gives y = 0 and
        // value 3 gives y = -170, so the layout relies on the enum values following the button
        // order starting from 1.
        tranCheck.localPosition = new Vector3(0, -85 * ((int)curType - 1), 0);
    }

    void ShowByType(TradeUIType sType)
    {
        // Choosing the tab that is already open does nothing, so the panel is not hidden and shown
        // again.
        if (curType == sType) return;

        // CloseByType reads curType, so it has to run before curType is changed to the new type.
        CloseByType();
        curType = sType;
        SetCheckPos();

        switch (curType)
        {
            case TradeUIType.TBuild:
                uiTradeBuilding.Show();
                break;
            case TradeUIType.TMenber:
                uiTradeMember.Show();
                break;
            case TradeUIType.TCensor:
                uiTradeCensor.Show();
                break;
            case TradeUIType.TLog:
                uiTradeLog.Show();
                break;
            case TradeUIType.TTList:
                uiTradeSocial.Show();
                break;
            case TradeUIType.TWar://家族战
                uiTradeWar.Show();
                break;
            case TradeUIType.TTKFJM://工会战
                uiKFjiemeng.Show();
                break;
        }
    }

    /// <summary>
    /// Handles button clicks by GameObject name. Names with no case are ignored.
    /// </summary>
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_TradeBuilding":
                ShowByType(TradeUIType.TBuild);
                break;
            case "Btn_TradeInfo":
                ShowByType(TradeUIType.TMenber);
                break;
            case "Btn_TradeCensor":
                // The censor tab needs a trade job value of at least 2. A lower value shows a
                // system tip and leaves the current panel open.
                if (UnitySingleton<TradeManager>.Instance.GetMianTradeJob() < 2)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(170447));
                    return;
                }
                ShowByType(TradeUIType.TCensor);
                break;
            case "Btn_TradeLog":
                ShowByType(TradeUIType.TLog);
                break;
            case "Btn_TradeList":
                ShowByType(TradeUIType.TTList);
                break;
            case "Btn_TradeWar":
                ShowByType(TradeUIType.TWar);
            break;
            case "Btn_TradeJM"://工会战
                // The cross-server tab needs a league record with a non-zero nID. This case only
                // sends MSGC2S_LEAGUE_WAR_SCREEN. The TTKFJM panel itself is opened by FixedUpdate
                // when bOpenGHZ is set, not here.
                if (UnitySingleton<TradeManager>.Instance.myTradeLWInfo == null || UnitySingleton<TradeManager>.Instance.myTradeLWInfo.nID == 0)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,UnitySingleton<DataManager>.Instance.GetString(532422));
                    return;
                }
                UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LEAGUE_WAR_SCREEN>();
                break;
            case "ObjTHelp":
                UnitySingleton<UIManager>.Instance.ShowHelp(94553, 100242, NGUIText.Alignment.Left);
                break;
            case "Btn_AHelp":
                UnitySingleton<UIManager>.Instance.ShowHelp(100434, 100242, NGUIText.Alignment.Left);
                break;
            case "Btn_SMessage":
                // The message and invite panels open on top of the current tab and do not change
                // curType.
                if (CheckBtnStete())
                    uiKFMessage.Show();
                break;
            case "Btn_Invite":
                if (CheckBtnStete())
                    uiKFInvite.Show();
                break;
        }
    }

    /// <summary>
    /// Redraws the member or censor tab only when it is the one open.
    /// </summary>
    void CState()
    {
        if (curType == TradeUIType.TMenber)
        {
            uiTradeMember.showMyTradeInfo();
        }
        if (curType == TradeUIType.TCensor)
        {
            uiTradeCensor.RefreshDataShow();
        }
    }
    void FixedUpdate()
    {
        // Flags that open panels are checked first. That way a tab switched to by bOpenGHZ is
        // already curType when the refresh blocks below test it.
        if (bOpenDetails)
        {
            bOpenDetails = false;
            uiKFTradeDetails.Show();
        }

        if (bOpenKFmess)
        {
            bOpenKFmess = false;
            uiKFMessBoard.Show();
        }
       
        if (bOpenGHZ)
        {
            bOpenGHZ = false;
            ShowByType(TradeUIType.TTKFJM);
        }
        // This is the full refresh. It recomputes the skill, boss, build and censor values in
        // TradeManager before the _Set*Tip calls read them. Moving those reads earlier would show
        // stale dots.
        if (bRefreshTradeState)
        {
            CState();
            uiTradeBuilding.RefreshData();
            TradeManager.CheckTradeSkill();
            TradeManager.CheckTradeBossTip();
            TradeManager.CheckTradeBuildCanUp();
            TradeManager.CheckTradeHaveCenser();
            uiTradeBuilding.RefreshAllRed();
            _SetBuildTip();
            _SetWarTip();
            _SetCensorTip();
            _SetKFWarTip();
            UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
            bRefreshTradeState = false;
        }
        // The censor dot is updated even when another tab is open. Only the list redraw depends on
        // curType.
        if (bRefreshCensor)
        {
            if (curType == TradeUIType.TCensor)
            {
                uiTradeCensor.RefreshDataShow();
            }
            _SetCensorTip();
            bRefreshCensor = false;
        }
        // The member list is redrawn only when the member tab is showing. The flag is cleared
        // either way, so an update that arrives while another tab is open is dropped.
        if (bRefreshMember)
        {
            if (curType == TradeUIType.TMenber)
            {
                uiTradeMember.RefreshDataShow();
            }
            bRefreshMember = false;
        }
  
        // Boss and daily reward changes refresh both the build panel's inner dots and the build
        // tab dot.
        if (bRefreshTradeBoss)
        {
            uiTradeBuilding.RefreshAllRed();
            bRefreshTradeBoss = false;
            _SetBuildTip();
        }
        if (bRefreshDayReward)
        {
            _SetBuildTip();
            uiTradeBuilding.RefreshAllRed();
            bRefreshDayReward = false;
        }
        if (bRefreshTradeWar)
        {
            bRefreshTradeWar = false;
            _SetWarTip();
        }

        // When members are added or removed, the member tab redraws both the list and the group
        // summary.
        if (bMemberAddOrDel)
        {
            if (curType == TradeUIType.TMenber)
            {
                uiTradeMember.RefreshDataShow();
                uiTradeMember.showMyTradeInfo();
            }
            bMemberAddOrDel = false;
        }

        // The notice text is reapplied only when the member tab is the one open.
        if (bSetNotice)
        {
            if (curType == TradeUIType.TMenber)
            {
                uiTradeMember.SetNotice();
            }
            bSetNotice = false;
        }

        if (bRefreshSocialData)
        {
            bRefreshSocialData = false;
            if (curType == TradeUIType.TTList)
            {
                uiTradeSocial.ShowUIListData();
            }
        }
        if (bRefreshKFTip)
        {
            bRefreshKFTip = false;
            _SetKFWarTip();
        }
        // Runs every tick but does something only when _up_hongbao is set.
        UpdateHongBaoRed();
    }

    /// <summary>
    /// Stores a jump target for the next Show. SpecialType is cast straight to TradeUIType without
    /// any check, so a value with no case in ShowByType opens no panel. SpecialType2 becomes
    /// UITradeActive.ClickBuildPos.
    /// </summary>
    internal static void SetGoWayInfo(GoWayInfo gwInfo)
    {
        wanShowUI = (TradeUIType)gwInfo.SpecialType;
        UITradeActive.ClickBuildPos = gwInfo.SpecialType2;
    }
    public static bool bOpenGHZ = false;//首届公会战
    public static bool bOpenDetails = false;
    public static bool bOpenKFmess = false;

    //红包
    GameObject hongbaoRed;
    public static bool _up_hongbao = false;
    void UpdateHongBaoRed()
    {
        if (_up_hongbao)
        {
            _up_hongbao = false;
            // The red-packet dot copies UIHongBao.HaveRed as it is when the flag is handled.
            hongbaoRed.SetActive(UIHongBao.HaveRed);
        }
    }

    //跨服工会站
    public static bool bRefreshKFTip = false;
    GameObject objKFWarTip;
    /// <summary>
    /// The cross-server tab dot lights when either the message check or the invite check below is
    /// true.
    /// </summary>
    void _SetKFWarTip()
    {
        objKFWarTip.SetActive(HaveMessageRed||HaveInviteRed);
    }

    /// <summary>
    /// True only when the trade job is at least 2, GetCurrTimeLeagueState returns exactly 1, and
    /// TradeMessageList has at least one entry. The first check that fails returns false.
    /// </summary>
    public static bool HaveMessageRed
    {
        get
        {
            if (UnitySingleton<TradeManager>.Instance.GetMianTradeJob() < 2)
            {
                return false;
            }
            else
            {
                if (UnitySingleton<TradeManager>.Instance.GetCurrTimeLeagueState() != 1)
                {
                    return false;
                }
                else
                {
                    return UnitySingleton<TradeManager>.Instance.TradeMessageList.Count > 0;
                }
            }
        }
    }
    /// <summary>
    /// Uses the same job and league-state checks as HaveMessageRed, but counts AskKFInviteList
    /// instead.
    /// </summary>
    public static bool HaveInviteRed
    {
        get
        {
            if (UnitySingleton<TradeManager>.Instance.GetMianTradeJob() < 2)
            {
                return false;
            }
            else
            {
                if (UnitySingleton<TradeManager>.Instance.GetCurrTimeLeagueState() != 1)
                {
                    return false;
                }
                else
                {
                    return UnitySingleton<TradeManager>.Instance.AskKFInviteList.Count > 0;
                }
            }
                
        }
    }

    /// <summary>
    /// Controls the message and invite buttons through UIKFjiemeng.bQualification. Values 1 and 2
    /// each show their own system tip and block the button. Every other value, including 0, lets
    /// the panel open.
    /// </summary>
    private bool CheckBtnStete()
    {
       
        switch (UIKFjiemeng.bQualification)
        {
            case 1:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532392));
                return  false;
            case 2:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532418));
                return false;
            default:
                return true;
        }
    }
}
