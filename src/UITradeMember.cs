/*
 * Runs the panel for the player's own trade group. Show looks up the child widgets once, writes
 * the group summary, sorts the manager's member list and lays it into ten recycled row items, then
 * loads the notice and the auto-join check mark. A row click stores the selected member in the
 * curCheck fields, which _OnClick reads to send kick, handover, appointment and social requests
 * over the game connection. Confirm dialogs call back into OnMessageEvent, which sends only on OK.
 * UITradeMemeberAppointment is the job picker for a selected member, and Item_MyTradeWarInfo fills
 * up to four war-entry labels with optional winner marks.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class UITradeMembers : MonoBehaviour
{
    /// <summary>
    /// Together with curCheckRoleID, level and junxianid this describes the selected row; a
    /// curCheckRoleID of 0 means no row is selected.
    /// </summary>
    private string curCheckRoleName = string.Empty;
    /// <summary>
    /// After _SetData runs, this refers to the same List object as TradeManager.myMembers, not a
    /// copy, so later changes to that list appear here too.
    /// </summary>
    private List<TradeMemberInfo> showList = new List<TradeMemberInfo>();

    private GameObject hongbaoRed;
    /// <summary>
    /// Static flag that any code can set to ask for a red-dot refresh on the next frame; it is
    /// cleared as soon as it is read.
    /// </summary>
    public static bool _up_hongbao;
    private GameObject btnHongbao;

    public UITradeMembers()
    {
    }

    private void Update()
    {
        UpdateHongBaoRed();
    }

    /// <summary>
    /// Touches hongbaoRed only while the flag is set, so InitComponent must have found hongbaoRed
    /// first; Show calls InitComponent before it sets the flag.
    /// </summary>
    private void UpdateHongBaoRed()
    {
        if (_up_hongbao)
        {
            _up_hongbao = false;
            hongbaoRed.SetActive(UIHongBao.HaveRed);
        }
    }


    #region MVC
    /// <summary>
    /// Number of ItemMember_1 to ItemMember_10 row objects; longer member lists scroll by reusing
    /// these same ten objects.
    /// </summary>
    private const int MaxItemNum = 10;
    private UIScrollView panelView;
    private UIMyWrapContent myWrap;
    private SpringPanel springP;
    private Item_TradeMember[] items = new Item_TradeMember[MaxItemNum];
    private GameObject objOperate;
    private UIInput inputNotice;
    private GameObject objNoticeO;
    private GameObject objAutoCensor;
    private UITradeMemeberAppointment uiMA;
    private bool bInit;

    private uint curCheckRoleID;
    private uint level;
    private uint junxianid;

    /// <summary>
    /// True when new members need approval. It is derived from autojoin != 1, and the sprBg check
    /// mark is shown only when it is false.
    /// </summary>
    private bool NeedCensor;
    #endregion

    #region 控件处理
    /// <summary>
    /// Finds children by fixed names the first time only; later calls return at once, so Show and
    /// SetNotice can both call it safely.
    /// </summary>
    private void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        panelView = transform.FindChild("Panel").GetComponent<UIScrollView>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        myWrap.InitThis();
        springP = panelView.GetComponent<SpringPanel>();
        for (int a = 0; a < MaxItemNum; a++)
        {
            // Slots are 0-based and names are 1-based: slot 0 holds ItemMember_1 and slot 9 holds
            // ItemMember_10.
            items[a] = panelView.transform.FindChild("ItemMember_" + (a + 1).ToString()).GetComponent<Item_TradeMember>();
        }
        objOperate = transform.FindChild("ObjOperate").gameObject;
        inputNotice = transform.FindChild("Input_Notice").GetComponent<UIInput>();
        objNoticeO = inputNotice.transform.FindChild("ObjSetNotice").gameObject;
        objAutoCensor = transform.FindChild("btn_NeedCensor/sprBg").gameObject;
        uiMA = transform.FindChild("UIChangeJob").GetComponent<UITradeMemeberAppointment>();
        hongbaoRed = this.transform.FindChild("BtnHongBao/sprRedTip").gameObject;
        btnHongbao = this.transform.FindChild("BtnHongBao").gameObject;
    }

    #endregion

    #region show and hide
    public void Show()
    {
        gameObject.SetActive(true);
        InitComponent();
        btnHongbao.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse(93));
        // The selection is cleared before the list is refilled, so no row stays highlighted for a
        // member chosen earlier.
        curCheckRoleID = 0;
        curCheckRoleName = string.Empty;
        level = 0;
        junxianid = 0;
        // Passing true makes _SetData call ShowUIListData, which places the rows again and resets
        // the scroll position.
        _SetData(true);
        SetNotice();
        SetButtonShow();
        // An autojoin value of 1 means players join without review, which gives NeedCensor =
        // false.
        NeedCensor = !(UnitySingleton<TradeManager>.Instance.myTradeInfo.autojoin == 1);
        // Passing false only redraws the check mark; no message is sent.
        changeNeedCen(false);

        _up_hongbao = true;
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
    #endregion

    #region 通告
    public void SetNotice()
    {
        InitComponent();

        inputNotice.value = string.Empty;
        inputNotice.value = UnitySingleton<TradeManager>.Instance.myTradeInfo.strNotice;
        // Hides the confirm and cancel box that is used while editing the notice.
        objNoticeO.SetActive(false);
    }
    #endregion

    #region 数据处理
    /// <summary>
    /// Sort order: members with OutTime 0 come first. Among those, the higher job comes first, then
    /// the higher laskWeekContribute, then the lower roleid. Members with OutTime above 0 are
    /// ordered by smaller OutTime first. Every case not matched returns 1. Example: A has OutTime
    /// 300 and B has 100, so 300 &lt; 100 fails, the result is 1, and B is placed first.
    /// </summary>
    private int SortMem(TradeMemberInfo mBA, TradeMemberInfo mBB)
    {
        if (mBA.OutTime == 0 && mBB.OutTime > 0)
            return -1;
        else if (mBA.OutTime > 0 && mBB.OutTime == 0)
            return 1;
        else if (mBA.OutTime == 0)
        {
            if (mBA.job > mBB.job)
                return -1;
            else if (mBA.job == mBB.job)
            {
                if (mBA.laskWeekContribute > mBB.laskWeekContribute)
                    return -1;
                else if (mBA.laskWeekContribute == mBB.laskWeekContribute && mBA.roleid < mBB.roleid)
                    return -1;
            }
        }
        else if (mBA.OutTime < mBB.OutTime)
            return -1;

        return 1;
    }

    /// <summary>
    /// Builds a seven-line text: name, level, leader, member count over maximum (such as "12/30"),
    /// fight power, rank and weekly contribution. The line order must match the layout of the
    /// Lab_TradeInfo label.
    /// </summary>
    public void showMyTradeInfo()
    {
        string szTemp = string.Empty;
        szTemp += UnitySingleton<TradeManager>.Instance.myTradeInfo.szFamilyName + "\n";
        szTemp += UnitySingleton<TradeManager>.Instance.myTradeInfo.familylevel.ToString() + "\n";
        szTemp += UnitySingleton<TradeManager>.Instance.myTradeInfo.szLeaderName + "\n";
        szTemp += UnitySingleton<TradeManager>.Instance.myTradeInfo.number.ToString() + "/" + UnitySingleton<TradeManager>.Instance.myTradeInfo.maxnumber.ToString() + "\n";
        szTemp += UnitySingleton<TradeManager>.Instance.myTradeInfo.familyFightPower.ToString() + "\n";
        szTemp += UnitySingleton<TradeManager>.Instance.myTradeInfo.rank.ToString() + "\n";
        szTemp += UnitySingleton<TradeManager>.Instance.myTradeInfo.flcontributeweek.ToString();
        transform.FindChild("Lab_TradeInfo").GetComponent<UILabel>().text = szTemp;

        SetButtonShow();
    }

    /// <summary>
    /// Sorts again and refreshes the visible rows in place, keeping the scroll position and the
    /// selection. While a member is selected, the operate buttons are recomputed from the current
    /// jobs.
    /// </summary>
    public void RefreshDataShow()
    {
        _SetData(false);
        SetButtonShow();
        if (curCheckRoleID != 0)
            SetOperateBtn();
    }

    /// <summary>
    /// If CheckWords returns true, tip 100175 is shown and the edit box stays open. A request is
    /// sent only when the text differs from the stored notice. SetNotice then writes the stored
    /// notice back into the input.
    /// </summary>
    private void TrySendChangeNotice()
    {
        if (MySingleton<Helper>.Instance.CheckWords(inputNotice.value))
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100175);
            return;
        }

        if (!inputNotice.value.Equals(UnitySingleton<TradeManager>.Instance.myTradeInfo.strNotice))
        {
            MSGC2S_FAMILY_CHANGENOTICE req = new MSGC2S_FAMILY_CHANGENOTICE();
            req.strNotice = inputNotice.value;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(req));
        }

        SetNotice();
        objNoticeO.SetActive(false);
    }

    private void SetButtonShow()
    {
        byte mySelfJob = UnitySingleton<TradeManager>.Instance.GetMianTradeJob();
        // Only the FAMILYJOB_SHAIKH job gets an enabled collider on the notice input, so only that
        // job can click it to start editing.
        inputNotice.GetComponent<BoxCollider>().enabled = FAMILYJOB.FAMILYJOB_SHAIKH == (FAMILYJOB)mySelfJob;
    }

    /// <summary>
    /// Chooses buttons by the viewer's own job. SHAIKH sees kick and handover, ADJUTANT sees kick
    /// only, and MASS and ELITE have kick, promote and handover hidden. Any other job value leaves
    /// the buttons as they were.
    /// </summary>
    private void SetOperateBtn()
    {
        byte mySelfJob = UnitySingleton<TradeManager>.Instance.GetMianTradeJob();
        byte hisJob = 0;
        if (curCheckRoleID != 0)
            hisJob = UnitySingleton<TradeManager>.Instance.GetMyTradeMemberJob(curCheckRoleID);

        switch ((FAMILYJOB)mySelfJob)
        {
            case FAMILYJOB.FAMILYJOB_SHAIKH:
                objOperate.transform.FindChild("Btn_TakeOut").gameObject.SetActive(true);
                objOperate.transform.FindChild("Btn_Devolve").gameObject.SetActive(true);
                break;
            case FAMILYJOB.FAMILYJOB_ADJUTANT:
                objOperate.transform.FindChild("Btn_TakeOut").gameObject.SetActive(true);
                objOperate.transform.FindChild("Btn_Devolve").gameObject.SetActive(false);
                break;
            case FAMILYJOB.FAMILYJOB_MASS:
            case FAMILYJOB.FAMILYJOB_ELITE:
                objOperate.transform.FindChild("Btn_TakeOut").gameObject.SetActive(false);
                objOperate.transform.FindChild("Btn_Promote").gameObject.SetActive(false);
                objOperate.transform.FindChild("Btn_Devolve").gameObject.SetActive(false);
                break;
        }
    }
    #endregion

    #region 点击处理
    /// <summary>
    /// Row buttons are parsed by name: "ItemMember_3" gives nPos 3, which becomes ClickItemPos(2).
    /// If parsing fails, nPos stays 0 and the call gets -1, which ClickItemPos ignores.
    /// </summary>
    public void _OnClick(string btnName)
    {
        if (btnName.StartsWith("ItemMember_"))
        {
            int nPos = 0;
            int.TryParse(btnName.Replace("ItemMember_", string.Empty), out nPos);
            ClickItemPos(nPos - 1);
            return;
        }

        switch (btnName)
        {
            //设置通告
            case "Input_Notice":
                objNoticeO.SetActive(true);
                break;
            //确认修改通告
            case "btnSetNotice":
                TrySendChangeNotice();
                break;
            case "btnCancelSet":
                SetNotice();
                break;
            //退出当铺
            case "Btn_GoOut":
                break;
            //解散当铺
            case "Btn_Dissolve":
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 100213, MessageDisposType.DestroyTrade, OnMessageEvent);
                break;
            //修改当铺名字
            case "Btn_ChangeName":
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(180227));
                break;
            case "Btn_RecallLeader":
                WantRecallLeader();
                break;
            case "Btn_Look":
                // Actions on a member need a selection; an ID of 0 means none is selected.
                if (curCheckRoleID == 0) return;
                UIOtherInfo.CheckInfo(curCheckRoleID);
                break;
            case "Btn_Chat":
                if (curCheckRoleID == 0) return;
                UISocialMail.Open(0, 0, new UIChatRoleInfo(curCheckRoleName, curCheckRoleID, level, junxianid));
                break;
            case "Btn_AddFriend":
                if (curCheckRoleID == 0) return;
                UISocialMail.SendChangeSocial(E_NRELATION_TYPE.NRELATION_FRIEND, curCheckRoleName);
                break;
            case "Btn_BeTeam":
                if (curCheckRoleID == 0 && !string.IsNullOrEmpty(curCheckRoleName)) return;
                UISocialMail.InviteTeam(curCheckRoleName);
                break;
            case "Btn_TakeOut":
                if (curCheckRoleID == 0) return;
                // While SafeFlag is 1, the unlock panel opens instead of the kick being sent.
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1)
                {
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
                    return;
                }
                MSGC2S_FAMILY_KICKMEMBER req2 = new MSGC2S_FAMILY_KICKMEMBER();
                req2.bekickid = curCheckRoleID;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(req2));
                // Clearing the selection after the request also hides the operate panel.
                CancelSelect();
                break;
            case "Btn_Promote":
                if (curCheckRoleID == 0) return;
                // The picker keeps its own copy of the role ID, so clearing the selection right
                // after this call does not affect it.
                ShowUIRM(curCheckRoleID, curCheckRoleName);
                CancelSelect();
                break;
            // Both button names send the same handover request for the selected member.
            case "Btn_Relieve":
            case "Btn_Devolve":
                if (curCheckRoleID == 0) return;
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1)
                {
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
                    return;
                }
                MSGC2S_FAMILY_QUESTCHANGESHAIKH req4 = new MSGC2S_FAMILY_QUESTCHANGESHAIKH();
                req4.roleid = curCheckRoleID;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(req4));
                break;
            //前往建设
            case "Btn_GoBuild":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITradeBuilds);
                break;
            //解救当铺
            case "Btn_Solve":
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 100214, MessageDisposType.ReliveTrade, OnMessageEvent);
                break;
            case "CancelSelect":
                CancelSelect();
                break;
            case "ObjTHelp":
                UnitySingleton<UIManager>.Instance.ShowHelp(94634, 100242);
                break;
            case "btn_NeedCensor":
                // Jobs are compared as numbers. Any value below ADJUTANT gets tip 501644, and the
                // auto-join setting is not changed.
                if (UnitySingleton<TradeManager>.Instance.GetMianTradeJob() < (byte)FAMILYJOB.FAMILYJOB_ADJUTANT)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501644));
                    break;
                }
                changeNeedCen(true);
                break;
            case "BtnHongBao":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIHongBao);
                break;
        }
    }

    private void ShowUIRM(uint rmRoleID, string strName)
    {
        uiMA.SetData(rmRoleID, strName);
    }

    private void HideRM()
    {
        uiMA.Hide();
    }

    /// <summary>
    /// With bsendMsg set, NeedCensor is flipped locally before any reply arrives, and type is sent
    /// as 0 for review or 1 for auto-join, which matches how Show reads autojoin.
    /// </summary>
    private void changeNeedCen(bool bsendMsg)
    {
        if (bsendMsg)
        {
            NeedCensor = !NeedCensor;
            MSGC2S_FAMILY_CHANGEVERIFYTYPE req = new MSGC2S_FAMILY_CHANGEVERIFYTYPE();
            req.type = NeedCensor ? 0 : 1;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(req));
        }
        objAutoCensor.SetActive(!NeedCensor);
    }

    /// <summary>
    /// Looks up the leader's off time and compares it with RecallOfflineTime. Below that limit, tip
    /// 170458 is shown. Otherwise a confirm dialog shows the RecallGem cost formatted into string
    /// 100220, and OK sends the recall through OnMessageEvent.
    /// </summary>
    private void WantRecallLeader()
    {
        uint timeOut = UnitySingleton<TradeManager>.Instance.GetTreadeMemberOffTime(UnitySingleton<TradeManager>.Instance.myTradeInfo.leaderid);
        if (timeOut < UnitySingleton<TradeManager>.Instance.tradeConfig.RecallOfflineTime)
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(170458));
        else
        {
            string str = string.Format(UnitySingleton<DataManager>.Instance.GetString(100220), UnitySingleton<TradeManager>.Instance.tradeConfig.RecallGem);
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, str, MessageDisposType.RecallLeader, OnMessageEvent);
        }
            
    }

    /// <summary>
    /// Runs when a confirm dialog closes. Nothing is sent unless the OK button was pressed. Each
    /// dispose type maps to one request message that has no fields set.
    /// </summary>
    public void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (Event == EBtnType.OK)
        {
            switch (messageType)
            {
                case MessageDisposType.ReliveTrade:
                    MSGC2S_FAMILY_CANCELDESTROY req1 = new MSGC2S_FAMILY_CANCELDESTROY();
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(req1));
                    break;
                case MessageDisposType.OutTrade:
                    MSGC2S_FAMILY_LEAVE req2 = new MSGC2S_FAMILY_LEAVE();
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(req2));
                    break;
                case MessageDisposType.DestroyTrade:
                    MSGC2S_FAMILY_DESTORY req3 = new MSGC2S_FAMILY_DESTORY();
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(req3));
                    break;
                case MessageDisposType.RecallLeader:
                    MSGC2S_FAMILY_RECALLSHAIKH req4 = new MSGC2S_FAMILY_RECALLSHAIKH();
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(req4));
                    break;
            }
        }
    }
    #endregion

    #region 功能处理
    private void _SetData(bool needrePos)
    {
        showMyTradeInfo();

        // Sorts the manager's own list in place, so other readers of myMembers see the new order
        // too.
        UnitySingleton<TradeManager>.Instance.myMembers.Sort(SortMem);
        showList = UnitySingleton<TradeManager>.Instance.myMembers;
        
        if (needrePos)
            ShowUIListData();
        else
            RefreshAllItem();
    }

    /// <summary>
    /// Clicking the row that is already selected, or the player's own row, clears the selection.
    /// Any other row copies its ID, name, level and junxianid, shows the operate panel and redraws
    /// the highlights. pos must be below MaxItemNum, because only the lower bound is checked.
    /// </summary>
    public void ClickItemPos(int pos)
    {
        if (pos < 0) return;
        if (items[pos].roleID == curCheckRoleID || items[pos].roleID == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
            CancelSelect();
        else
        {
            curCheckRoleID = items[pos].roleID;
            curCheckRoleName = items[pos].roleName;
            level = items[pos].level;
            junxianid = items[pos].junxianid;
            objOperate.SetActive(true);
            SetOperateBtn();
            CheckAllItem();
        }
    }

    private void CancelSelect()
    {
        curCheckRoleID = 0;
        curCheckRoleName = string.Empty;
        level = 0;
        junxianid = 0;
        objOperate.SetActive(false);
        CheckAllItem();
    }

    /// <summary>
    /// Each slot redraws its own data and passes the selected ID so it can mark itself.
    /// </summary>
    public void RefreshAllItem()
    {
        for (int a = 0; a < MaxItemNum; a++)
        {
            items[a].RefreshMe(curCheckRoleID);
        }
    }

    /// <summary>
    /// Only the highlight state of each slot is updated; the row data stays as it is.
    /// </summary>
    public void CheckAllItem()
    {
        for (int a = 0; a < MaxItemNum; a++)
        {
            items[a].CheckMe(curCheckRoleID);
        }
    }

    /// <summary>
    /// The wrap range runs from 0 down to 1 - count. Example: 25 members give minIndex -24, so real
    /// indices are 0 to -24. With more than ten members, all ten slots show the first ten members
    /// and the recycle callback is installed. With ten or fewer, slots past the count are hidden
    /// and the callback is removed.
    /// </summary>
    private void ShowUIListData()
    {
        if (showList.Count > MaxItemNum)
        {
            myWrap.maxIndex = 0;
            myWrap.minIndex = 1 - showList.Count;

            for (int a = 0; a < MaxItemNum; a++)
            {
                items[a].gameObject.SetActive(true);
                items[a].SetData(showList[a], curCheckRoleID);
                // Stacks the slots downward by itemSize, starting at y = 0.
                items[a].transform.localPosition = new Vector3(0f, -myWrap.itemSize * a, 0f);
            }
            myWrap.onInitializeItem = OnInitializeItem;
            panelView.ResetPosition();
        }
        else
        {
            myWrap.minIndex = 1 - showList.Count;
            for (int a = 0; a < MaxItemNum; a++)
            {
                items[a].transform.localPosition = new Vector3(0f, -myWrap.itemSize * a, 0f);
                if (a >= showList.Count)
                    items[a].Hide();
                else
                    items[a].SetData(showList[a], curCheckRoleID);
            }
            myWrap.onInitializeItem = null;
            panelView.ResetPosition();
        }
    }

    /// <summary>
    /// Does nothing unless there are more than ten members and the panel has been initialized. The
    /// slot index comes from the object's name. A positive realIndex lies above the first row, so
    /// that slot is hidden. Otherwise the list index is -realIndex: realIndex -13 shows
    /// showList[13]. An index past the end leaves the slot unchanged.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (showList.Count < (MaxItemNum + 1) || !bInit)
            return;
        if (go.name.StartsWith("ItemMember_"))
        {
            int nPos = 0;
            int.TryParse(go.name.Replace("ItemMember_", string.Empty), out nPos);
            if (realIndex > 0)
            {
                items[nPos - 1].gameObject.SetActive(false);
                return;
            }

            int indexPos = Mathf.Abs(realIndex);
            if(showList.Count > indexPos)
                items[nPos - 1].SetData(showList[indexPos], curCheckRoleID);
        }
    }
    #endregion
}

/// <summary>
/// Job picker panel that opens for one selected member and sends the chosen job as an appointment
/// request.
/// </summary>
public class UITradeMemeberAppointment : MonoBehaviour
{
    private UILabel labTip;
    /// <summary>
    /// Holds ItemC1 to ItemC3. SetData and ChangeJobSelect index it with FAMILYJOB values cast to
    /// int, so those values must fall between 0 and 2.
    /// </summary>
    private GameObject[] btnJobs = new GameObject[3];
    /// <summary>
    /// -1 means no job is picked.
    /// </summary>
    private int SelectJob = -1;
    private uint roleID;
    private Transform tranSelect;
    private UIGrid grid;
    private bool bInit;

    private void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        labTip = transform.FindChild("LabInfo").GetComponent<UILabel>();
        grid = transform.FindChild("Grid").GetComponent<UIGrid>();
        for (int a = 0; a < 3; a++)
        {
            btnJobs[a] = grid.transform.FindChild("ItemC" + (a + 1).ToString()).gameObject;
        }
        tranSelect = transform.FindChild("sprCheck");
    }

    /// <summary>
    /// Fills the prompt by formatting string 500044 with the name, stores the role ID and clears
    /// any earlier pick. The adjutant option is shown only when the viewer is SHAIKH. The grid is
    /// repositioned because that child may have been toggled.
    /// </summary>
    public void SetData(uint rID, string rName)
    {
        InitComponent();
        labTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500044), rName);
        roleID = rID;
        SelectJob = -1;
        tranSelect.gameObject.SetActive(false);

        int jobLevel = UnitySingleton<TradeManager>.Instance.GetMianTradeJob();
        btnJobs[(int)FAMILYJOB.FAMILYJOB_ADJUTANT].SetActive(jobLevel == (int)FAMILYJOB.FAMILYJOB_SHAIKH);

        grid.repositionNow = true;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Picking the same job a second time clears the pick. Otherwise the marker moves to x -210, 50
    /// units above the chosen button.
    /// </summary>
    private void ChangeJobSelect(int job)
    {
        if (SelectJob != job)
        {
            tranSelect.gameObject.SetActive(true);
            SelectJob = job;
            tranSelect.localPosition = new Vector3(-210f, btnJobs[SelectJob].transform.localPosition.y + 50f, 0f);
        }
        else
        {
            SelectJob = -1;
            tranSelect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sends a request only when a job is picked and roleID is not 0. With no pick, tip 500043 is
    /// shown. A pick with roleID 0 does nothing. The panel stays open in every case.
    /// </summary>
    public void TryToAppoint()
    {
        if (SelectJob != -1 && roleID > 0)
        {
            MSGC2S_FAMILY_APPOINJOB req = new MSGC2S_FAMILY_APPOINJOB();
            req.roleid = roleID;
            req.jobid = (uint)SelectJob;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(req));
        }
        else if (SelectJob == -1)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(500043));
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "ItemC1":
                ChangeJobSelect((int)FAMILYJOB.FAMILYJOB_MASS); break;
            case "ItemC2":
                ChangeJobSelect((int)FAMILYJOB.FAMILYJOB_ELITE); break;
            case "ItemC3":
                ChangeJobSelect((int)FAMILYJOB.FAMILYJOB_ADJUTANT); break;
        }
    }
}

/// <summary>
/// Shows up to four trade names from a war entry list in fixed labels.
/// </summary>
public class Item_MyTradeWarInfo : MonoBehaviour
{
    private UILabel[] labTradeName = new UILabel[4];
    private GameObject objWinInfo;
    private bool bInit;

    private void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        for (int a = 0; a < 4; a++)
        {
            labTradeName[a] = transform.FindChild("Lab_TradeName" + (a + 1)).GetComponent<UILabel>();
        }
    }

    /// <summary>
    /// Entries past the fourth are ignored. Empty slots are hidden when bShowEmpty is true, and
    /// show placeholder string 502085 when it is false.
    /// </summary>
    public void SetData(List<TradeWarServerInfo> dataList , bool bShowEmpty)
    {
        InitComponent();
        for (int a = 0; a < 4; a++)
        {
            if (a >= dataList.Count)
            {
                labTradeName[a].gameObject.SetActive(!bShowEmpty);
                if (!bShowEmpty)
                {
                    labTradeName[a].text = UnitySingleton<DataManager>.Instance.GetString(502085);
                }
            }
            else
            {
                labTradeName[a].gameObject.SetActive(true);
                labTradeName[a].text = dataList[a].szFamilyName;
            }
        }
    }

    /// <summary>
    /// Same filling as SetData, plus a sprWinN mark for each slot. The mark is shown only when
    /// winflag is 1 and is always hidden for empty slots. The mark is looked up by name on each
    /// call.
    /// </summary>
    public void SetFightData(List<TradeWarServerInfo> dataList, bool bShowEmpty)
    {
        InitComponent();
        for (int a = 0; a < 4; a++)
        {
            if (a >= dataList.Count)
            {
                labTradeName[a].gameObject.SetActive(!bShowEmpty);
                if (!bShowEmpty)
                {
                    labTradeName[a].text = UnitySingleton<DataManager>.Instance.GetString(502085);
                }
                // 赢家显示处理
                transform.FindChild("sprWin" + (a + 1)).gameObject.SetActive(false);
            }
            else
            {
                labTradeName[a].gameObject.SetActive(true);
                labTradeName[a].text = dataList[a].szFamilyName;
                // 赢家显示处理
                transform.FindChild("sprWin" + (a + 1)).gameObject.SetActive(dataList[a].winflag == 1);
            }
        }
    }
}
