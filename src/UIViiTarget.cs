/*
 * Runs the seven-day login target window. Show picks a zero-based page from the player's TodayNum,
 * requests that day from the server and writes the deadline label. FixedUpdate polls the static
 * MsgListWhether and bRefreshUI flags. When either is set and MsgForToDay exists, it copies the
 * entry for CurrentPage into CurrpageDate and calls ShowTargetInfo. ShowTargetInfo updates the
 * per-page red-dot flags, rebuilds and sorts the target list, fills the wrap cells, the extra
 * goods and the receive buttons. Clicks page up or down (each sends a new request), select a
 * target, or send reward claims.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

/// <summary>
/// 七日登录
/// </summary>
public class UIViiTarget : UIWindow
{
    /// <summary>
    /// Indexed by page, so entry CurrentPage holds day CurrentPage + 1. ClearData nulls every
    /// entry.
    /// </summary>
    static public MSGS2C_DAY7_LIST[]    MsgForToDay           = new MSGS2C_DAY7_LIST[7];   //返回消息
    /// <summary>
    /// nRewardDay[page] is set to 1 or 0 by ShowTargetInfo and drives the red dots on the up and
    /// down buttons.
    /// </summary>
    static public MSGS2C_DAY7_REWARDDAYLIST MsgForRewardDayList = new MSGS2C_DAY7_REWARDDAYLIST(); //全部已经领取
    static public bool                  HaveRedTip            = false;
    
    /// <summary>
    /// Four recycled cells named TodayTarget_0 to TodayTarget_3; the wrap content reuses them for
    /// longer target lists.
    /// </summary>
    private Item_Target[] item_Targets = new Item_Target[4];
    private UIPanel panel_Info;
    private GameObject drag;
    private UILabel lab_today;
    private UILabel lab_todayTager;
    private UILabel lab_deadline;
    private UILabel lab_aloneDes;
    private GameObject btn_Up;
    private GameObject btn_Down;
    private GameObject btn_ExtraReceive;
    private GameObject btn_Receive;
    private GameObject already_ExReceive;
    private GameObject already_Receive;
    private GameObject sp_moveUp;
    private GameObject sp_moveDown;
    private Item_Good aloneGoods;
    private GameObject select;
    private GameObject btn_UpRed;
    private GameObject btn_DownRed;
    private Item_Good[] itemExtGood = new Item_Good[4];
    //当前目标ID
    private int targetNum = -1;
    private UIMyWrapContent uiWrap;
    //当前数据
    MSGS2C_DAY7_LIST CurrpageDate = new MSGS2C_DAY7_LIST();               //此页面的消息
    //登录日
    public int CurrentPage;
    //需要切换
    static public bool bRefreshUI;
    //是否收到数据
    static public bool MsgListWhether = false;
    //获取当前目标ID
    static public int NowTargetNum;

    private List<TodayTarget> item_Today = new List<TodayTarget>();

    //完成数
    static public int CompletedNum;
    bool bInit;
    bool isNeedArrow; //是否需要箭头
    /// <summary>
    /// Nulling MsgForRewardDayList makes ShowTargetInfo skip its red-dot bookkeeping until a new
    /// list is stored.
    /// </summary>
    public static void ClearData()
    {
        for (int i = 0; i < 7; i++)
        {
            MsgForToDay[i] = null;
        }
        MsgForRewardDayList = null;      
        NetManager.HaveSevenDayRedTip = false;
        NowTargetNum = 0;
    }
    #region 初始化
    void Init()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;

        panel_Info = transform.FindChild("Panel_Info").GetComponent<UIPanel>();
        drag = panel_Info.transform.FindChild("drag").gameObject;
        lab_today = transform.FindChild("lab_today").GetComponent<UILabel>();
        lab_todayTager = transform.FindChild("lab_todayTager").GetComponent<UILabel>();
        lab_deadline = transform.FindChild("lab_deadline").GetComponent<UILabel>();
        lab_aloneDes = transform.FindChild("lab_aloneDes").GetComponent<UILabel>();
        btn_Up = transform.FindChild("Btn_Up").gameObject;
        btn_Down = transform.FindChild("Btn_Down").gameObject;
        
        btn_ExtraReceive = transform.FindChild("Btn_ExtraReceive").gameObject;
        btn_Receive = transform.FindChild("Btn_Receive").gameObject;
        already_ExReceive = transform.FindChild("Already_ExReceive").gameObject;
        already_Receive = transform.FindChild("Already_Receive").gameObject;
        sp_moveUp = transform.FindChild("Sp_moveUp").gameObject;
        sp_moveDown = transform.FindChild("Sp_moveDown").gameObject;
        aloneGoods = transform.FindChild("AloneGoods/Item_Goods").GetComponent<Item_Good>();

        select = panel_Info.transform.FindChild("select").gameObject;

        btn_UpRed = btn_Up.transform.FindChild("sprRedTip").gameObject;
        btn_DownRed = btn_Down.transform.FindChild("sprRedTip").gameObject;

        uiWrap =drag.transform.GetComponent<UIMyWrapContent>();
        
        // Slot i pairs ExtraGoods/Item_Goods{i} with TodayTarget_{i}, for i from 0 to 3.
        for (int i = 0; i < 4; i++)
        {
            itemExtGood[i] = transform.FindChild("ExtraGoods/Item_Goods" + i).GetComponent<Item_Good>();
            item_Targets[i] = drag.transform.FindChild("TodayTarget_" + i).GetComponent<Item_Target>();
        }

        // The wrap content calls OnInitializeItem whenever it places a cell, including during
        // WrapContentForce.
        uiWrap.onInitializeItem = OnInitializeItem;
    }
    #endregion
    public override void Show()
    {
        Init();

        // Extra goods, the alone goods and Frame/_lab stay hidden until a reply is drawn.
        ErrorHide();

        // The page is capped at 6. Otherwise it is TodayNum - 1; for example TodayNum 3 gives page
        // 2 and requests day 3.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.TodayNum >= 7)
        {
            CurrentPage = 6;
        }
        else
        {
            CurrentPage = UnitySingleton<PlayerManager>.Instance.MainPlayer.TodayNum - 1;
        }
        
        SendTodayNum(CurrentPage + 1);

        // Three dates go into string 190621: the first login day, that day + 7 and that day + 10.
        // With TodayNum 3 they are today - 2, today + 5 and today + 8. Each is turned into a short
        // date string and reformatted by NeedTimeString.
        DateTime serverTime = Helper.GetServerUTCTime();

        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.TodayNum == 1)
            lab_deadline.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(190621),
                                             NeedTimeString(serverTime.Date.ToShortDateString()),
                                             NeedTimeString(serverTime.AddDays(7).ToShortDateString()),
                                             NeedTimeString(serverTime.AddDays(10).ToShortDateString()));
        else
            lab_deadline.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(190621),
                                              NeedTimeString(serverTime.AddDays(-(UnitySingleton<PlayerManager>.Instance.MainPlayer.TodayNum - 1)).ToShortDateString()),
                                              NeedTimeString(serverTime.AddDays(7 - (UnitySingleton<PlayerManager>.Instance.MainPlayer.TodayNum - 1)).ToShortDateString()),
                                              NeedTimeString(serverTime.AddDays(10 - (UnitySingleton<PlayerManager>.Instance.MainPlayer.TodayNum - 1)).ToShortDateString()));
        base.Show();
    }
    //错误隐藏
    void ErrorHide()
    {
        // Hides every extra-goods slot; ShowExtraGoodsInfo sets up only the slots that have an
        // item.
        for (int i = 0; i < itemExtGood.Length; i++)
        {
            itemExtGood[i].gameObject.SetActive(false);
        }

        transform.FindChild("Frame/_lab").gameObject.SetActive(false);
        aloneGoods.gameObject.SetActive(false);
    }
    //获取今日红点
    /// <summary>
    /// 检查是否有领取
    /// </summary>
    public static void CheckHaveReward()
    {
        HaveRedTip = false;
        if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(62, false))
        {
            return;
        }
        if (MsgForToDay != null)
        {
            for (int i = 0; i < 7; i++)
            {
                if (MsgForToDay[i] != null)
                {
                    if (MsgForToDay[i].nUnlockDay > 10)
                    {
                        return;
                    }
                    if (MsgForToDay[i].nDayStatus == 0)
                    {
                        HaveRedTip = true;
                        return;
                    }
                    for (int n = 0; n < MsgForToDay[i].num; n++)
                    {
                        if (MsgForToDay[i].todayTargetInfo[n].nStatus == 0)
                        {
                            HaveRedTip = true;
                            return;
                        }

                        NetManager.HaveSevenDayRedTip = false;
                    }
                }
            }
        }
    }

    //接收消息后 初始化目标
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        //判断字符串的开头
        if (go.name.StartsWith("TodayTarget_"))
        {
            // The slot number comes from the name suffix, e.g. TodayTarget_2 gives 2; a failed
            // parse leaves 0.
            int turn = 0;
            int.TryParse(go.name.Replace("TodayTarget_", string.Empty), out turn);

            // Real indices run from 0 down to minIndex = 1 - num, so Abs turns them into list
            // positions. With 5 targets, realIndex -4 maps to item_Today[4]. Positions past the
            // list hide the cell.
            int index = Mathf.Abs(realIndex);
            if (index > item_Today.Count - 1)
            {
                item_Targets[turn].Hide();
                return;
            }
            item_Targets[turn].ShowTargetInfo(item_Today[index], CurrpageDate.nUnlockDay, item_Today[index].nTargetID);
        }
    }
    /// <summary>
    /// 发送天数
    /// </summary>
    /// <param name="dayID"></param>
    void SendTodayNum(int dayID)
    {
        MSGC2S_DAY7_LIST DAY7LIST = new MSGC2S_DAY7_LIST();
        DAY7LIST.nDayID = dayID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(DAY7LIST));
    }

    /// <summary>
    /// 展示目标以及页数
    /// </summary>
    ///<param name="currPage">当前页, 用做索引*7*.</param>
    void ShowTargetInfo(int currPage)
    {
        // Stops any running spring animation so the scroll reset at the end of this method is not
        // overridden.
        transform.FindChild("Panel_Info").GetComponent<SpringPanel>().enabled = false;
        // Moves the selection marker back to the first cell; _OnClick uses the same offset
        // relative to a clicked cell.
        select.transform.localPosition = new Vector3(-92, -23, 0);
        //是否领取今日奖励的红点
        if (MsgForRewardDayList != null && CurrpageDate != null && CurrpageDate.nUnlockDay <= 10)
        {
            if (CurrpageDate.nDayStatus == 0)   //额外奖励没领取代表玩家没点开 今日红点不消失
            {
                MsgForRewardDayList.nRewardDay[currPage] = 1;
            }
            else
            {
                // A claimed target writes 0 and the first claimable one writes 1 and stops. With
                // statuses 1, -1, 0 the flag goes 0, stays, then becomes 1. Status -1 leaves it
                // unchanged.
                for (int i = 0; i < CurrpageDate.num; i++)
                {
                    if (CurrpageDate.todayTargetInfo[i].nStatus == 0)  //任务可领取
                    {
                        MsgForRewardDayList.nRewardDay[currPage] = 1;
                        break;
                    }

                    if (CurrpageDate.todayTargetInfo[i].nStatus == 1) //任务已领取
                    {
                        MsgForRewardDayList.nRewardDay[currPage] = 0;
                    }
                }
            }
                // Arrow red dots update only once the player's TodayNum has reached this page's
                // unlock day.
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.TodayNum >= CurrpageDate.nUnlockDay)
                {
                    if (currPage != 6)
                    {
                        // Scans later pages; for currPage 2 that is pages 3 to 6. On page 6 the
                        // down dot keeps its previous state.
                        for (int i = 1; i < 7 - currPage; i++)
                        {
                            if (MsgForRewardDayList.nRewardDay[currPage + i] == 1)
                            {
                                btn_DownRed.SetActive(true);
                                break;
                            }
                            else
                                btn_DownRed.SetActive(false);
                        }
                    }
                    if (currPage != 0)
                    {
                        // Scans earlier pages from currPage - 1 down to 0. On page 0 the up dot
                        // keeps its previous state.
                        for (int i = 1; i < currPage + 1; i++)
                        {
                            if (MsgForRewardDayList.nRewardDay[currPage - i] == 1)
                            {
                                btn_UpRed.SetActive(true);
                                break;
                            }
                            else
                                btn_UpRed.SetActive(false);
                        }
                    }
                }

        }
        //红点刷新
        CheckHaveReward();

        //基础目标
        CreateTarget();

        //初始化
        if (CurrpageDate != null && CurrpageDate.nDayID != 0)
        {
            // Sets num real indices: num 6 gives minIndex -5 and indices 0 to -5.
            uiWrap.minIndex = 1 - CurrpageDate.num;
        }
        // The forced wrap calls OnInitializeItem before the sort below, so the cells are filled
        // again in sorted order afterwards.
        uiWrap.WrapContentForce();
        WhetherPageShow();

        #region  判断当前数组有多少完成的任务
        CompletedNum = 0;
        if (CurrpageDate != null && CurrpageDate.nDayID != 0)
        {
            // Walks the whole todayTargetInfo array, not only the first num entries.
            for (int i = 0; i < CurrpageDate.todayTargetInfo.Length; i++)
            {
                if (CurrpageDate.todayTargetInfo[i].nStatus != -1)
                {
                    CompletedNum++;
                }
            }
        }
        #endregion

        #region 任务排序

        // Claimable targets come first, then unfinished ones, then claimed ones.
        item_Today.Sort(SortVitality);
        if (CurrpageDate != null && CurrpageDate.nDayID != 0)
        {
            for (int i = 0; i < item_Targets.Length; i++)
            {
                if (i < item_Today.Count)
                {
                    item_Targets[i].ShowTargetInfo(item_Today[i], CurrpageDate.nUnlockDay, item_Today[i].nTargetID);
                }
            }

            lab_today.text = string.Format(DataManager.Instance.GetString(190602), CurrpageDate.nDayID);

            // Today's page uses string 190603 without the day number; other pages use 190604,
            // which includes nDayID.
            if (currPage != UnitySingleton<PlayerManager>.Instance.MainPlayer.TodayNum - 1)
            {
                lab_todayTager.text = string.Format(DataManager.Instance.GetString(190604), CurrpageDate.nDayID, CompletedNum, CurrpageDate.num);
            }
            else
            {
                lab_todayTager.text = string.Format(DataManager.Instance.GetString(190603), CompletedNum, CurrpageDate.num);
            }

        }
        #endregion

        //附加物品
        ShowExtraGoodsInfo();
        
        // Copies the description of whichever cell is first under drag in the hierarchy.
        lab_aloneDes.text = drag.transform.GetChild(0).FindChild("lab_TargetDes").GetComponent<UILabel>().text;

        if (item_Today.Count != 0)
        {
            NowTargetNum = item_Today[0].nTargetID;
        }

        if (NowTargetNum != 0)
        {
            ReceiveInfo(NowTargetNum);
        }
        // Shows Frame/_lab again after ErrorHide hid it.
        transform.FindChild("Frame/_lab").gameObject.SetActive(true);
        
        //额外目标
        ExtraReceiveInfo();
        WhetherSprite();

        // Scrolls the list back to the top and refreshes the drag collider for the new cell
        // layout.
        panel_Info.transform.localPosition = Vector3.zero;
        panel_Info.clipOffset = Vector2.zero;
        NGUITools.UpdateWidgetCollider(drag.gameObject);
    }

    //任务存储
    void CreateTarget()
    {
        // Rebuilt from the first num entries of the current page; the list is left empty when
        // there is no page data.
        item_Today.Clear();

        if (CurrpageDate != null && CurrpageDate.nDayID != 0)
        {
            for (int i = 0; i < CurrpageDate.num; i++)
            {
                item_Today.Add(CurrpageDate.todayTargetInfo[i]);
            }
        }
    }
    //重写sort
    int SortVitality(TodayTarget viA, TodayTarget viB)
    {
        if (viA.nStatus == 0 && (viB.nStatus != 0))
        {
            return -1;
        }
        else if (viA.nStatus != 0 && viB.nStatus != 0)
        {
            if (viA.nStatus < viB.nStatus)
            {
                return -1;
            }
            else
            {
                if (viA.nStatus == -1 && viB.nStatus == -1)
                {
                    if (viA.nTargetID > viB.nTargetID)
                    {
                        return -1;
                    }
                    else
                    {
                        return viA.nTargetID < viB.nTargetID ? 1 : 0;
                    }
                }
                return viA.nStatus == viB.nStatus ? 0 : 1;
            }
        }
        else
        {
            return viA.nStatus == viB.nStatus ? 0 : 1;
        }
    }

    void ShowExtraGoodsInfo()
    {
        // With no page data the slots keep the hidden state ErrorHide gave them.
        if (MsgForToDay != null && CurrpageDate != null && CurrpageDate.nDayID != 0)
        {
            for (int i = 0; i < itemExtGood.Length; i++)
            {
                // Slot i shows when nDayItemID[i] is non-zero; it is hidden when the id is 0 or i
                // is past the array.
                if (i < CurrpageDate.nDayItemID.Length)
                {
                    if (CurrpageDate.nDayItemID[i] != 0)
                    {
                        itemExtGood[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(CurrpageDate.nDayItemID[i]), CurrpageDate.nDayItemCount[i],false);
                    }
                    else
                    {
                        itemExtGood[i].gameObject.SetActive(false);
                    }
                }
                else
                {
                    itemExtGood[i].gameObject.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// 判断是否展示箭头
    /// </summary>
    void WhetherSprite()
    {
        if (CurrpageDate != null && CurrpageDate.nDayID != 0)
        {
            // Up to three targets leave the arrows off. With four or more, FixedUpdate toggles the
            // arrows from the scroll offset.
            if (CurrpageDate.num < 4)
            {
                isNeedArrow = false;
                sp_moveUp.SetActive(false);
                sp_moveDown.SetActive(false);
            }
            else
            {
                isNeedArrow = true;
            }
        }
    }

    void FixedUpdate()
    {
        if (MsgListWhether && MsgForToDay != null)
        {
            // A page above 6 returns early and also skips the arrow and refresh checks below.
            if (CurrentPage > 6)
            {
                return;
            }
            CurrpageDate = MsgForToDay[CurrentPage];
            ShowTargetInfo(CurrentPage);
            MsgListWhether = false;
        }
        // 每15帧检查一次拖动位置
        if (Time.frameCount % 15 == 0)
        {
            float movePanelScale = Mathf.Abs(panel_Info.clipOffset.y);//移动界面比例
            if (isNeedArrow && CurrpageDate != null && CurrpageDate.nDayID != 0)
            {

                sp_moveUp.SetActive(movePanelScale >= 10 ? true : false);
                sp_moveDown.SetActive(movePanelScale < 10 || movePanelScale < CurrpageDate.num * 100 - 400 + 10 ? true : false);
            }

        }
        if (bRefreshUI && MsgForToDay != null)
        {
            if (CurrentPage > 6)
            {
                return;
            }
            CurrpageDate = MsgForToDay[CurrentPage];
            ShowTargetInfo(CurrentPage);
            bRefreshUI = false;
        }
    }
    public void _OnClick(string name)
    {
        // A target click copies that cell's description, moves the marker to it and refreshes the
        // receive button for NowTargetNum. The switch below matches no target name.
        if (name.StartsWith("TodayTarget_"))
        {
            lab_aloneDes.text = drag.transform.FindChild(name + "/lab_TargetDes").GetComponent<UILabel>().text;
            select.transform.localPosition = drag.transform.FindChild(name).localPosition + new Vector3(-92, -23, 0);
            ReceiveInfo(NowTargetNum);
        }
        switch (name)
        {
            case "Btn_Up":
                PageUp();
                break;
            case "Btn_Down":
                PageDown();
                break;
            case "Btn_Receive":
                Receive();
                break;
            case "Btn_ExtraReceive":
                ExtraReceive();
                break;
        }
    }

    /// <summary>
    /// 拿到此任务的布局信息
    /// </summary>
    /// <param name="id">目标ID</param>
    TodayTarget NowTargetInfo(int id)
    {
        // Linear search over the sorted list; an unknown id logs an error when enabled and returns
        // null.
        for (int i = 0; i < item_Today.Count; i++)
        {
            if (item_Today[i].nTargetID == id)
            {
                return item_Today[i];
            }
        }
        if(LOG.LogError)
            Debug.LogError("奖励ID配置错误： " + id);
        return null;
    }

    void ReceiveInfo(int targetID)
    {
        TodayTarget todayTargetInfo = NowTargetInfo(targetID);
        if (todayTargetInfo != null)
        {
            int receiveState = todayTargetInfo.nStatus;
            // Status 1 shows the claimed marker; any other status shows the button.
            btn_Receive.SetActive(receiveState == 1 ? false : true);
            already_Receive.SetActive(receiveState == 1 ? true : false);

            aloneGoods.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(todayTargetInfo.nItemID), todayTargetInfo.nItemCount,false);

            // Past unlock day 10 the glow and red dot are always off; otherwise they show only for
            // status 0.
            if (CurrpageDate != null && CurrpageDate.nUnlockDay > 10)
            {
                btn_Receive.transform.FindChild("xuanzhuan").gameObject.SetActive(false);
                btn_Receive.transform.FindChild("sprRedTip").gameObject.SetActive(false);
            }
            else
            {
                btn_Receive.transform.FindChild("xuanzhuan").gameObject.SetActive(receiveState==0);
                btn_Receive.transform.FindChild("sprRedTip").gameObject.SetActive(receiveState == 0);
            }            
        }
    }


    void ExtraReceiveInfo()
    {
        if (CurrpageDate != null && CurrpageDate.nDayID != 0)
        {
            int TiqianState = CurrpageDate.nDayStatus;
            // nDayStatus 1 marks the extra reward as claimed.
            btn_ExtraReceive.SetActive(TiqianState == 1 ? false : true);
            already_ExReceive.SetActive(TiqianState == 1 ? true : false);

            if (CurrpageDate.nUnlockDay > 10)
            {
                btn_ExtraReceive.transform.FindChild("xuanzhuan").gameObject.SetActive(false);
                btn_ExtraReceive.transform.FindChild("sprRedTip").gameObject.SetActive(false);
            }
            else
            {
                // Glow and dot change only once TodayNum reaches the unlock day; before that they
                // keep their previous state.
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.TodayNum >= CurrpageDate.nUnlockDay)
                {
                    btn_ExtraReceive.transform.FindChild("xuanzhuan").gameObject.SetActive(TiqianState == 0);
                    btn_ExtraReceive.transform.FindChild("sprRedTip").gameObject.SetActive(TiqianState == 0);
                }
            }
        }
    }

    private void PageUp()
    {
        // Bounds keep the page within 0 to 6. The page is redrawn only when a reply sets one of
        // the polled flags.
        if (CurrentPage > 0)
        {
            CurrentPage--;
            SendTodayNum(CurrentPage+ 1);
        }
    }

    private void PageDown()
    {
        if (CurrentPage < 6)
        {
            CurrentPage++;
            SendTodayNum(CurrentPage + 1);
        }
    }

    void WhetherPageShow()
    {
        btn_Up.SetActive((CurrentPage == 0) ? false : true);
        btn_Down.SetActive((CurrentPage == 6) ? false : true);
    }

    /// <summary>
    /// 领取当前选中目标的奖励
    /// </summary>
    void Receive()
    {
        // Past unlock day 10, claiming only shows tip 190598.
        if (CurrpageDate.nUnlockDay > 10)
        {
            UnitySingleton<UIManager>.Instance.ShowTip( TIPS_TYPE._System, DataManager.Instance.GetString(190598));
            return;
        }
        TodayTarget todayTargetInfo = NowTargetInfo(NowTargetNum);
        if (todayTargetInfo != null)
        {

            // Status -1 shows tip 190623, status 0 sends the claim and status 1 does nothing.
            if (todayTargetInfo.nStatus == -1)
            {
                UnitySingleton<UIManager>.Instance.ShowTip( TIPS_TYPE._System, DataManager.Instance.GetString(190623));
            }
            else if (todayTargetInfo.nStatus == 0)
            {
                MSGC2S_DAY7_REWARD DAY7REWARD = new MSGC2S_DAY7_REWARD();
                DAY7REWARD.nDayID = CurrentPage + 1;
                DAY7REWARD.nTargetID = todayTargetInfo.nTargetID;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(DAY7REWARD));
            }
        }
    }

    void ExtraReceive()
    {
        if (CurrpageDate.nUnlockDay > 10)
        {
            UnitySingleton<UIManager>.Instance.ShowTip( TIPS_TYPE._System, DataManager.Instance.GetString(190598));
            return;
        }

        if (CurrpageDate.nDayStatus == -1)
        {
            UnitySingleton<UIManager>.Instance.ShowTip( TIPS_TYPE._System, DataManager.Instance.GetString(190622));
        }
        else if (CurrpageDate.nDayStatus == 0)
        {
            MSGC2S_DAY7_REWARD DAY7REWARD = new MSGC2S_DAY7_REWARD();
            DAY7REWARD.nDayID = CurrentPage + 1;
            // In this branch nDayStatus is 0, so the request carries target id 0.
            DAY7REWARD.nTargetID = CurrpageDate.nDayStatus;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(DAY7REWARD));
        }
    }

    /// <summary>
    /// This expects a short date written in the current culture's format.
    /// </summary>
    string NeedTimeString(string timeDes)
    {
        // Parse reads the current-culture short date that Show produced, then year, month and day
        // fill string 190599.
        DateTime date = DateTime.Parse(timeDes);
        return string.Format(DataManager.Instance.GetString(190599),date.Year,date.Month,date.Day);
    }
}
