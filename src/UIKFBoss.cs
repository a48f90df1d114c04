/*
 * Cross-server boss window with three tabs chosen through ShowByBType. Tab 1 shows the rank panel
 * and re-requests the rank list every 55 seconds, tab 2 opens one of two league-war panels
 * depending on the league state, and tab 6 shows a scrollable boss list with a detail pane. Show
 * sends the country-variable and boss-status requests, binds components once, sets the lock icons,
 * then picks a tab from wantShowType or falls back to tab 1. Other code talks to the window only
 * through public static fields (WantShowBossID, NeedRefreshID, refreshAll, bRefreshBoomValue,
 * killLog, bOpenGHZ). FixedUpdate polls these, applies them and resets each so it is handled once.
 * Hide clears KFBossRankInfo and stops the rank polling.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

public class UIKFBoss : UIWindow
{

    /// <summary>
    /// -1 is the value ClearData restores. For category-1 bosses, _ShowD formats the current value
    /// into labShengyu with string 532269.
    /// </summary>
    public static int SYKS_SYSJ = -1;
    /// <summary>
    /// 剩余可开始精英怪
    /// </summary>
    public static int SYKS_SYJYG = -1;

    public static void ClearData()
    {
        SYKS_SYSJ = -1;
        SYKS_SYJYG = -1;
    }

    //=============================================================
    // 字段声明
    //=============================================================
    #region 字段
    private const int MaxItemNum = 7;
    /// <summary>
    /// SetGoWayInfo sets this, and Show resets it to 0 once it has acted on it.
    /// </summary>
    public static int wantShowType;//=0世界boss，=1个人boss
    /// <summary>
    /// FixedUpdate acts on a positive value and then sets it back to 0.
    /// </summary>
    public static int WantShowBossID = 0;
    /// <summary>
    /// When positive, FixedUpdate redraws this boss even if it is already shown, then sets the
    /// field back to 0.
    /// </summary>
    public static uint NeedRefreshID = 0;
    public static bool refreshAll = false;
    /// <summary>
    /// FixedUpdate applies a reply only if its ucIndex matches the boss now shown; it nulls the
    /// field either way.
    /// </summary>
    public static MSGS2C_BOSS_DEATHLOG killLog;
    /// <summary>
    /// In this class it holds the tab passed to ShowByBType (1, 2 or 6). Hide resets it to 0 so the
    /// early-return check in ShowByBType does not skip the next tab choice.
    /// </summary>
    int CurShowWorldType;   //=0个人，=1世界

    private Transform tranLeftC;
    private Transform tranSmal;
    /// <summary>
    /// ShowByBType always resets this to 0 before passing it to GetMyBossList.
    /// </summary>
    private int CurShowSType = 0;
    private GameObject objSmallTog;

    bool bInit;
    Item_Good[] rewards = new Item_Good[8];
    UILabel labEnNumTip;
    private UILabel labEnterTip;
    private GameObject objWorldDetail;
    private Transform tranDetail;
    private UILabel labLogType;
    private UILabel labLog;
    private UILabel labMineOrElite;
    private UILabel labShengyu;
    private GameObject objRewards;
    private GameObject objIsNoReward;
    private bool bGZ;
    private GameObject objIsGZ;
    private UILabel labGZ;            //名字
    private GameObject btnGZ;

    private Item_UIModelShow models;
    private GameObject objVipUI;//VIP不足框
    private GameObject btnVipGo;
    private GameObject objNormalGo;
    List<MyBossInfo> showList = new List<MyBossInfo>();
    /// <summary>
    /// A fixed pool of 7 row views. Lists longer than 7 are scrolled by refilling these rows
    /// through the wrap content.
    /// </summary>
    Item_KFBossInfo[] items = new Item_KFBossInfo[MaxItemNum];

    int CurShowBossID;
    string BossOrgName;
    int EnterNeedCost = 0;
    int EnterErrorType = 0;
    int NeedVipLv = 0;//需要vip等级
    UISprite sprVipGo;
    MyBossInfo CurrMbiInfo;

    private UIScrollView panelView;
    private UIMyWrapContent myWrap;
    private UIPanel uiPanel;
    private SpringPanel springP;
    /// <summary>
    /// The list offset used by the last ShowUIListData call. OnInitializeItem subtracts it from
    /// realIndex to choose which entry a row should show.
    /// </summary>
    private int curMoveNum;
    public static bool bRefreshBoomValue = false;

    #region UIKFBossRank
    private UIKFBossRank objRank;
    #endregion
    public static bool bOpenGHZ = false;
    public static bool bMainbattle;

    private UIKfdzlb uiKfdzlb;
    private UIKfbxzlb uiKfbxzlb;

    private UIKFZRank uiKFZRank;
    #endregion

    //=============================================================
    // 方法
    //=============================================================
    #region 方法
    void InitComponent()
    {
        // Show and FixedUpdate both call this, so the child lookups and the callback registration
        // run only once.
        if (bInit)
            return;
        bInit = true;

        tranLeftC = transform.FindChild("ItemTog2/sprCheck");
        tranDetail = transform.FindChild("ObjDetail");
        objSmallTog = tranDetail.FindChild("Toggle").gameObject;
        tranSmal = objSmallTog.transform.FindChild("Checkmark");
        objWorldDetail = tranDetail.gameObject;
        labLog = tranDetail.FindChild("LabKillLog").GetComponent<UILabel>();
        labMineOrElite = tranDetail.FindChild("LabMineOrElite").GetComponent<UILabel>();
        labShengyu = tranDetail.FindChild("LabShengyu").GetComponent<UILabel>();
        labLogType = tranDetail.FindChild("LabLogType").GetComponent<UILabel>();
        objRewards = tranDetail.FindChild("Rewards").gameObject;
        for (int a = 0; a < 8; a++)
        {
            rewards[a] = objRewards.transform.FindChild("Item_Reward_" + (a + 1)).GetComponent<Item_Good>();
        }
        objIsNoReward = tranDetail.FindChild("ObjNoR").gameObject;
        btnGZ = tranDetail.FindChild("BtnGZ").gameObject;
        objIsGZ = tranDetail.FindChild("BtnGZ/Check").gameObject;
        labGZ = tranDetail.FindChild("BtnGZ/LabGZ").GetComponent<UILabel>();
        labEnterTip = tranDetail.FindChild("LabEnterTip").GetComponent<UILabel>();
        labEnNumTip = tranDetail.FindChild("LabPLTip").GetComponent<UILabel>();
        models = tranDetail.FindChild("ModelPos/MPos").GetComponent<Item_UIModelShow>();
        btnVipGo = tranDetail.FindChild("Btn_VipEnter").gameObject;
        objNormalGo = tranDetail.FindChild("Btn_Enter").gameObject;
        sprVipGo = btnVipGo.transform.FindChild("SpriteVip").GetComponent<UISprite>();

        uiPanel = tranDetail.FindChild("PanelList").GetComponent<UIPanel>();
        panelView = uiPanel.GetComponent<UIScrollView>();
        myWrap = uiPanel.GetComponent<UIMyWrapContent>();
        myWrap.InitThis();
        // The wrap content calls OnInitializeItem whenever it repositions a row while scrolling.
        myWrap.onInitializeItem = OnInitializeItem;
        springP = uiPanel.GetComponent<SpringPanel>();
        for (int a = 0; a < UIKFBoss.MaxItemNum; a++)
        {
            // Rows are named Item_WBoss_1 to Item_WBoss_7. OnInitializeItem parses the suffix back
            // to find the array slot.
            items[a] = panelView.transform.FindChild("Item_WBoss_" + (a + 1)).GetComponent<Item_KFBossInfo>();
        }
        objVipUI = transform.FindChild("UIShowVIP").gameObject;
        objRank = transform.FindChild("ObjRank").GetComponent<UIKFBossRank>();

        uiKfdzlb = transform.FindChild("UIKfdzlb").GetComponent<UIKfdzlb>();
        uiKfbxzlb = transform.FindChild("UIKfbxzlb").GetComponent<UIKfbxzlb>();

        uiKFZRank = transform.FindChild("UIKFZRank").GetComponent<UIKFZRank>();
    }

    void ShowByBType(int bT, int sT)
    {
        // Picking the tab and sub-type already shown does nothing; for example, pressing btn_Rank
        // while tab 1 is open changes nothing.
        if (bT == CurShowWorldType && sT == CurShowSType)
            return;
        objSmallTog.SetActive(false);
        CurShowSType = 0;
        CurShowWorldType = bT;
        HideObj(bT);

        switch (bT)
        {
            case 6:
                // Each tab moves the checkmark to its own offset: tab 1 uses 0, tab 6 uses -90 and
                // tab 2 uses -180.
                tranLeftC.localPosition = new Vector3(0, -(90), 0);
                tranDetail.gameObject.SetActive(true);
                // Stops the 55-second rank polling started by tab 1.
                CancelInvoke("SendRankMsg");
                objWorldDetail.SetActive(true);
                showList.Clear();
                showList = UnitySingleton<DataManager>.Instance.GetMyBossList(CurShowWorldType, CurShowSType);
                int st = 0;
                if (showList.Count > 0)
                {
                    // When GetMyBOSSInfo returns a boss, _ShowD sets CurShowBossID to this first
                    // entry, so the position lookup below is made against it.
                    _ShowD(UnitySingleton<DataManager>.Instance.GetMyBOSSInfo(showList[0].Index));

                    int showItemPos = MaxItemNum - 1;
                    //当前boss在列表中的位置索引
                    int showPos = FindBossInListPos(CurShowBossID);
                    if (showList.Count > MaxItemNum && showPos > 0)
                    {
                        // This keeps the current boss on the last visible row. For example, with
                        // 10 bosses and showPos 8, st = 8 - 6 = 2, so rows show entries 2 to 8;
                        // with showPos 3, st stays 0.
                        st = (showPos - showItemPos <= 0) ? 0 : showPos - showItemPos;
                    }
                }
                ShowUIListData(st);
                break;
            case 1:
                tranLeftC.localPosition = Vector3.zero;
                objWorldDetail.SetActive(false);
                objRank.Show();
                // The first request is sent after 55 seconds and then every 55 seconds, until tab
                // 6 or Hide cancels it.
                InvokeRepeating("SendRankMsg", 55, 55);
                break;
            case 2:
                OpenGHZ();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Before the target tab opens, this hides the panels of the other tabs. Tab 6 keeps the detail
    /// pane, which its own branch re-enables.
    /// </summary>
    void HideObj(int type)
    {
        switch (type)
        {
            case 1:
                uiKfdzlb.Hide();
                uiKfbxzlb.Hide();
                tranDetail.gameObject.SetActive(false);
                break;
            case 2:
                objRank.Hide();
                tranDetail.gameObject.SetActive(false);
                break;
            case 6:
                uiKfdzlb.Hide();
                uiKfbxzlb.Hide();
                objRank.Hide();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Only the SpecialType is kept; it takes effect on the next Show.
    /// </summary>
    internal static void SetGoWayInfo(GoWayInfo info)
    {
        wantShowType = info.SpecialType;
    }

    public override void Show()
    {
        SendCountryData();
        // Components must be bound before ShowByBType touches tranLeftC, tranDetail or the tab
        // panels.
        InitComponent();
        ShowBtnLock();
        RequestAllData();

        if (wantShowType > 0)
        {
            if (wantShowType == (int)WorldBossWantShowLike.TuiTa)
            {
                // The same unlock rule as the btn_Boss_6 click and its lock icon. On failure the
                // window shows tip 532388 and closes instead of opening.
                if (!UnitySingleton<DataManager>.Instance.FunctionCanUse((int)EFunctionOpen.EFO_EvilMap) || KFBossRankInfo.WordLevel < UnitySingleton<DataManager>.Instance.GetEvilMaplevel())
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532388));
                    wantShowType = 0;
                    Hide();
                    return;
                }
            }
            else if (wantShowType == (int)WorldBossWantShowLike.ManFuPoint)
            {
                // This request closes the window at once without opening any tab.
                wantShowType = 0;
                Hide();
                return;
            }
            // Cleared after use, so later opens default to the ranking tab.
            ShowByBType(wantShowType, 0);
            wantShowType = 0;
        }
        else
        {
            // Without a requested tab, the window opens on the rank tab.
            ShowByBType(1, 0);
        }
    }

    void SendRankMsg()
    {
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MSERVERISLAND_GETRANKLIST>();
    }

    public override void Hide()
    {
        // Clearing the shared rank data means a later Show does not display stale rankings before
        // a new reply arrives.
        KFBossRankInfo.ClearData();
        CancelInvoke("SendRankMsg");
        CurShowWorldType = 0;
        base.Hide();
    }

    void RequestAllData()
    {
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_BOSS_STATUS>();
    }

    void DisposEnterInfo(MyBossInfo mbi)
    {
        // Only tab 6 writes the count tip. str is never filled, so labEnterTip is always cleared
        // here.
        EnterErrorType = 0;
        string str = string.Empty;
        int curNum;
        string numStr;
        int tiredNum;
        int TYPE = CurShowWorldType;
        switch (TYPE)
        {
            case 6:
                labEnNumTip.text = string.Empty;
                if (mbi.MineMaxSJ != 0)
                {
                    curNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(mbi.MineCurrSJScript);
                    numStr = string.Format("{0}/{1}", curNum, mbi.MineMaxSJ);
                    // The count turns red once the limit is reached: 3 of 5 shows white "3/5",
                    // while 5 of 5 shows red "5/5".
                    numStr = (curNum < mbi.MineMaxSJ) ? numStr.SetColor(EMyColor.White) : numStr.SetColor(EMyColor.Red);
                    labEnNumTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532271), numStr, mbi.MineMaxSJ);
                }
                // When an elite fatigue script is set, its text replaces the count text built just
                // above.
                if (!string.IsNullOrEmpty(mbi.EliteCurrBoScript))
                {
                    tiredNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(mbi.EliteCurrBoScript);
                    labEnNumTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900117), tiredNum, UnitySingleton<DataManager>.Instance.GetMineBossMaxTired());
                }
                break;
            default:
                break;
        }
        labEnterTip.text = str;
    }

    void ShowDetail(int bossID)
    {
        // Calls for the boss already shown are skipped. FixedUpdate clears CurShowBossID first
        // when it needs a forced redraw.
        if (bossID == CurShowBossID)
            return;
        CurShowBossID = bossID;
        _ShowD(UnitySingleton<DataManager>.Instance.GetMyBOSSInfo(bossID));
    }

    /// <summary>
    /// The reply is not handled here; it comes back through the static killLog, which FixedUpdate
    /// applies.
    /// </summary>
    void RequestKillLog(uint index)
    {
        MSGC2S_BOSS_DEATHLOG _msg = new MSGC2S_BOSS_DEATHLOG();
        _msg.ucIndex = index;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(_msg));
    }

    void _ShowD(MyBossInfo mbi)
    {
        // A null boss leaves the pane and CurShowBossID unchanged.
        if (mbi == null)
            return;
        CurrMbiInfo = mbi;
        RequestKillLog((uint)mbi.Index);

        CurShowBossID = mbi.Index;
        EnterNeedCost = 0;
        EnterErrorType = 0;
        DisposEnterInfo(mbi);
        BossOrgName = mbi.OrcName;
        labLog.text = "";
        // BMineOrElite selects the log title and remaining-count text: 0 has no counter, 1 uses
        // SYKS_SYSJ and 2 uses SYKS_SYJYG.
        switch (mbi.BMineOrElite)
        {
            case 0:
                labLogType.text = UnitySingleton<DataManager>.Instance.GetString(500087);
                labMineOrElite.text = string.Empty;
                labShengyu.text = string.Empty;
                break;
            case 1:
                labLogType.text = UnitySingleton<DataManager>.Instance.GetString(55369);
                labMineOrElite.text = UnitySingleton<DataManager>.Instance.GetString(199964);
                labShengyu.text = (!string.IsNullOrEmpty(mbi.MineScript) || SYKS_SYSJ == -1) ? string.Format(UnitySingleton<DataManager>.Instance.GetString(532269), SYKS_SYSJ) : string.Empty;
                break;
            case 2:
                labLogType.text = UnitySingleton<DataManager>.Instance.GetString(55361);
                labMineOrElite.text = UnitySingleton<DataManager>.Instance.GetString(199965);
                labShengyu.text = (!string.IsNullOrEmpty(mbi.MineScript) || SYKS_SYJYG == -1) ? string.Format(UnitySingleton<DataManager>.Instance.GetString(532270), SYKS_SYJYG) : string.Empty;
                break;
            default:
                labLogType.text = string.Empty;
                labMineOrElite.text = string.Empty;
                labShengyu.text = string.Empty;
                break;
        }

        if (mbi.goodsitem.Count > 0)
        {
            objRewards.SetActive(true);
            int a;
            // All 8 slots are always written. With 3 reward goods, slots 0 to 2 get data and slots
            // 3 to 7 are shown empty; goods past the eighth are not shown.
            for (a = 0; a < 8; a++)
            {
                if (a < mbi.goodsitem.Count)
                {
                    rewards[a].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(mbi.goodsitem[a].Index), mbi.goodsitem[a].num);
                }
                else
                {
                    rewards[a].ShowEmpty();
                }
            }
        }
        else
        {
            objRewards.SetActive(false);
        }


        // The no-reward marker appears when the player's level is above the boss's MaxRewardLv.
        objIsNoReward.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel > mbi.MaxRewardLv);
        // Exactly one enter button is visible: the VIP button when a VIP level is required,
        // otherwise the normal one.
        btnVipGo.SetActive(mbi.NeedVipLv > 0);
        objNormalGo.SetActive(mbi.NeedVipLv == 0);
        sprVipGo.enabled = mbi.VipForceLv > 0;
        if (mbi.VipForceLv > 0)
        {
            sprVipGo.spriteName = "V" + Helper.IntToString(mbi.VipForceLv, 2);
            sprVipGo.MakePixelPerfect();
        }
        btnGZ.SetActive(mbi.bCanGZ == 1);
        BossServerInfo bss = UnitySingleton<ActiveManager>.Instance.GetBossServerData((uint)mbi.Index);
        // bGZ holds the follow state as last drawn; SetGZ sends the opposite of it.
        bGZ = (bss.bIsinterest == 1);
        labGZ.text = !bGZ ? UnitySingleton<DataManager>.Instance.GetString(500064) : UnitySingleton<DataManager>.Instance.GetString(500065);
        objIsGZ.SetActive(bGZ);
        NeedVipLv = mbi.NeedVipLv;
        //模型
        models.ShowModel(mbi.ModelID, mbi.PosY, mbi.fScale);
    }

    /// <summary>
    /// Sends the inverse of bGZ so each press toggles following for the boss shown. The check mark
    /// updates only when the detail is redrawn.
    /// </summary>
    public void SetGZ()
    {
        MSGC2S_SETINTREST isit = new MSGC2S_SETINTREST();
        isit.ucIndex = (uint)CurShowBossID;
        isit.bIsinterest = (byte)(bGZ ? 0 : 1);
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(isit));
    }

    /// <summary>
    /// Returns the list position of the boss, or -1 when it is not in showList.
    /// </summary>
    int FindBossInListPos(int iID)
    {
        for (int a = 0; a < showList.Count; a++)
        {
            if (showList[a].Index == iID)
            {
                return a;
            }
        }
        return -1;
    }

    void CheckAllItem()
    {
        for (int a = 0; a < MaxItemNum; a++)
        {
            items[a].CheckMe(CurShowBossID);
        }
    }

    void RefreshItem()
    {
        for (int a = 0; a < MaxItemNum; a++)
        {
            items[a].RefreshMe(CurShowBossID);
        }
    }

    void ShowUIListData(int showItemPos)
    {
        curMoveNum = showItemPos;
        // The wrap range covers the whole list, shifted by the offset. With 10 bosses and offset
        // 2, minIndex is -7 and maxIndex is 2.
        myWrap.minIndex = 1 - showList.Count + showItemPos;
        myWrap.maxIndex = 0 + showItemPos;
        if (showList.Count > MaxItemNum)
        {
            for (int a = 0; a < UIKFBoss.MaxItemNum; a++)
            {
                items[a].gameObject.SetActive(true);
                items[a].transform.localPosition = new Vector3(0f, -myWrap.itemSize * a);
                // Rows past the end of the list keep their previous data and are not hidden in
                // this branch.
                if (a + showItemPos < showList.Count)
                    items[a].SetData(showList[a + showItemPos], CurShowBossID);
            }
            panelView.ResetPosition();
        }
        else
        {
            // When the list fits in 7 rows, rows past its end are hidden and the rest are filled
            // in order from entry 0.
            for (int a = 0; a < UIKFBoss.MaxItemNum; a++)
            {
                items[a].transform.localPosition = new Vector3(0f, -myWrap.itemSize * a);
                if (a >= showList.Count)
                {
                    items[a].Hide();
                }
                else
                {
                    items[a].SetData(showList[a], CurShowBossID);
                }
            }
            panelView.ResetPosition();
        }
        // The panel position and clip offset are reset so a rebuilt list starts from the top
        // position.
        uiPanel.transform.localPosition = new Vector3(488, 235);
        uiPanel.clipOffset = Vector2.zero;
        //这里把拉动过后的自动归位关闭，因为对item在进行数据改变后，会自动归位
        springP.enabled = false;
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Wrap callbacks are ignored while the list fits in the 7 rows, or before components are
        // bound.
        if (showList.Count < MaxItemNum + 1 || !bInit)
        {
            return;
        }
        if (go.name.StartsWith("Item_WBoss_"))
        {
            int tempIndex = 0;
            int.TryParse(go.name.Replace("Item_WBoss_", string.Empty), out tempIndex);
            // diff compares the wrap position with the list offset. For example, with curMoveNum 0
            // and realIndex -9, t is 9, and the row shows showList[9] if the list has at least 10
            // entries.
            int diff = realIndex - curMoveNum;
            if (diff > 0)
            {
                //下拉
                items[tempIndex - 1].gameObject.SetActive(false);
            }
            else
            {
                int t = Mathf.Abs(diff);
                //上拉
                if (showList.Count > t)
                {
                    items[tempIndex - 1].SetData(showList[t], CurShowBossID);
                }
            }
        }
    }

    public void ShowHelp()
    {
        UnitySingleton<UIManager>.Instance.ShowHelp(90349, 100242, NGUIText.Alignment.Left);
    }

    /// <summary>
    /// Sends the teleport request for the boss shown, then closes the window.
    /// </summary>
    public void GoThis()
    {
        _SendCSMSg();
        Hide();
    }

    /// <summary>
    /// Only an OK answer to the GEMEnterWorldBoss prompt sends the teleport; other answers and
    /// prompts are ignored.
    /// </summary>
    void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (Event != EBtnType.OK)
            return;

        if (messageType == MessageDisposType.GEMEnterWorldBoss)
        {
            _SendCSMSg();
        }
    }

    void _SendCSMSg()
    {
        MSGC2S_MISC_CHUANSONG cc = new MSGC2S_MISC_CHUANSONG();
        // The boss index goes in the type field of the teleport message.
        cc.type = CurShowBossID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(cc));
    }

    public void GoToVip()
    {
        UIRechargeSyetem.wantOpenUI = UIRecSyetem_Type.VIP;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRechargeSystem);
        objVipUI.SetActive(false);
    }

    public void CloseVipUI()
    {
        objVipUI.SetActive(false);
    }

    void SendCountryData()
    {
        // Requests two country variables by name, both tagged with the same clientparam.
        MSGC2S_COUNTRY_GETVAR pks = new MSGC2S_COUNTRY_GETVAR();
        pks.clientparam = 227;
        pks.szVarName = "EMD_diaoxiang";
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(pks));

        MSGC2S_COUNTRY_GETVAR pks1 = new MSGC2S_COUNTRY_GETVAR();
        pks1.clientparam = 227;
        pks1.szVarName = "EMD_jingyingguai";
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(pks1));
    }

    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "btn_Boss_6":
                if (!UnitySingleton<DataManager>.Instance.FunctionCanUse((int)EFunctionOpen.EFO_EvilMap) || KFBossRankInfo.WordLevel < UnitySingleton<DataManager>.Instance.GetEvilMaplevel())
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532388));
                    return;
                }
                ShowByBType(6, 0);
                break;
            case "btn_Rank":
                ShowByBType(1, 0);
                break;
            case "btn_Tuita":
                // Pressing Tuita needs the guild function, trade info and a nonzero familyid, the
                // same rule behind its lock icon. It then needs a league with a nonzero nID before
                // the league-war request is sent.
                if (UnitySingleton<DataManager>.Instance.FunctionCanUse((int)EFunctionOpen.EFO_Guild) == false || UnitySingleton<TradeManager>.Instance.myTradeInfo == null || UnitySingleton<TradeManager>.Instance.myTradeInfo.familyid == 0)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532389));
                    return;
                }
                if (UnitySingleton<TradeManager>.Instance.myTradeLWInfo == null || UnitySingleton<TradeManager>.Instance.myTradeLWInfo.nID == 0)
                {
                    //没有联盟
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532422));
                }
                else
                {
                    // This branch does not switch tabs. In this class, tab 2 opens only through
                    // bOpenGHZ in FixedUpdate or through wantShowType.
                    UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LEAGUE_WAR_SCREEN>();
                }
                break;
            case "btnRank":
                uiKFZRank.Show();
                break;
            default: break;
        }
    }

    /// <summary>
    /// Each static flag is cleared as it is handled, so one request from other code is applied
    /// once.
    /// </summary>
    public void FixedUpdate()
    {
        if (WantShowBossID > 0)
        {
            if (WantShowBossID != CurShowBossID)
            {
                ShowDetail(WantShowBossID);
                CheckAllItem();
            }
            WantShowBossID = 0;
        }
        if (NeedRefreshID > 0)
        {
            // Clearing the current ID makes ShowDetail redraw even when NeedRefreshID equals the
            // boss already shown.
            CurShowBossID = 0;

            ShowDetail((int)NeedRefreshID);
            RefreshItem();
            NeedRefreshID = 0;
        }
        if (refreshAll)
        {
            refreshAll = false;
            // Redraws the current boss through _ShowD directly, bypassing ShowDetail's same-ID
            // skip.
            _ShowD(UnitySingleton<DataManager>.Instance.GetMyBOSSInfo(CurShowBossID));
            RefreshItem();
        }
        if (bRefreshBoomValue)
        {
            bRefreshBoomValue = false;
            // This runs only while CurShowWorldType is 0, that is, before any tab was chosen or
            // after Hide, so InitComponent runs first to make sure objRank is bound.
            if (CurShowWorldType == 0)//个人
            {
                InitComponent();
                objRank.ShowSlider();
            }
        }
        if (killLog != null)
        {
            if (killLog.ucIndex == CurShowBossID)
            {
                if (killLog.data == null || killLog.data.Length == 0)
                {
                    labLog.text = UnitySingleton<DataManager>.Instance.GetString(502000);
                }
                else
                {
                    string str = string.Empty;
                    string fm = UnitySingleton<DataManager>.Instance.GetString(500062);
                    for (int a = 0; a < killLog.data.Length; a++)
                    {
                        if (!string.IsNullOrEmpty(str))
                            str += "\n";
                        // KillTime is scaled by 1000 before conversion. Each kill goes on its own
                        // line as a time stamp followed by the killer text from string 500062.
                        str += Helper.GetServerUTCTime((long)killLog.data[a].KillTime * 1000).ToString("[HH:mm:ss]");
                        str += "  " + string.Format(fm, killLog.data[a].KilledPlayerName);
                    }
                    labLog.text = str;
                }
                // For bosses with a nonzero NameIndex and category 1 or 2, the log text just built
                // is cleared again.
                if (CurrMbiInfo != null)
                {
                    if (CurrMbiInfo.NameIndex != 0)
                    {
                        if (CurrMbiInfo.BMineOrElite != 0)
                        {
                            if (CurrMbiInfo.BMineOrElite == 1 || CurrMbiInfo.BMineOrElite == 2)
                            {
                                labLog.text = string.Empty;
                            }
                        }
                    }
                }
            }
            killLog = null;
        }
        if (bOpenGHZ)
        {
            bOpenGHZ = false;
            ShowByBType(2, 0);
        }
    }

    void ShowBtnLock()
    {
        // The same rules the click handlers check decide whether each tab shows its lock icon.
        bool isShowLock = !UnitySingleton<DataManager>.Instance.FunctionCanUse((int)EFunctionOpen.EFO_EvilMap) || KFBossRankInfo.WordLevel < UnitySingleton<DataManager>.Instance.GetEvilMaplevel();
        transform.FindChild("ItemTog2/btn_Boss_6/Lock").gameObject.SetActive(isShowLock);

        isShowLock = !UnitySingleton<DataManager>.Instance.FunctionCanUse((int)EFunctionOpen.EFO_Guild) || UnitySingleton<TradeManager>.Instance.myTradeInfo == null || UnitySingleton<TradeManager>.Instance.myTradeInfo.familyid == 0;
        transform.FindChild("ItemTog2/btn_Tuita/Lock").gameObject.SetActive(isShowLock);
    }

    void OpenGHZ()
    {
        int state = UnitySingleton<TradeManager>.Instance.GetCurrTimeLeagueState();
        // League state 1 opens uiKfbxzlb and any other state opens uiKfdzlb; both put the
        // checkmark at -180.
        switch (state)
        {
            case 1://不参战阶段
                uiKfbxzlb.Show();
                tranLeftC.localPosition = new Vector3(0, -180, 0);
                break;
            default:
                uiKfdzlb.Show();
                tranLeftC.localPosition = new Vector3(0, -180, 0);
                break;
        }
        return;
    }
    #endregion
}
