/*
 * Drives the window that shows one activity dungeon and lets the player enter it alone, by
 * matching or as a team, sweep it, buy extra tries, claim a join reward or pay to clear a room
 * cooldown. Show calls Init once to cache child widgets, then ShowCopyInfo looks up the entry for
 * the static WantShowID and fills the labels, reward slots, level tiers or scrolling room list,
 * and the buttons. The chosen room is kept in the static wantGoRoomIndex, which every entry,
 * sweep, cooldown and reward request sends to the server. Clicks arrive through _OnClick, which
 * runs CheckQualification before the entry paths, while FixedUpdate polls static flags set
 * elsewhere to recount tries or refill the window, and ticks the cooldown once per second.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIActiveCopy : UIWindow
{
    /// <summary>
    /// Number of level-tier slots cached from the hierarchy child, named Item_ActiveC1 to
    /// Item_ActiveC5.
    /// </summary>
    private const int HieraListNum = 5;
    /// <summary>
    /// Number of pooled Item_CopyList rows under panel_Copy; room lists longer than this are
    /// scrolled by reusing the rows through OnInitializeItem.
    /// </summary>
    private const int MaxItemNum = 6;

    /// <summary>
    /// Four reward slots, GoodsList/Item_Goods1 to Item_Goods4; each refill hides all four and then
    /// fills one slot per goods entry.
    /// </summary>
    private Item_Good[] rewardList = new Item_Good[4];
    /// <summary>
    /// Guards Init so the widget lookups and the myWrap setup run only on the first Show.
    /// </summary>
    private bool bInit = false;
    UITexture texture;
    UIGrid goodsGrid;
    UILabel Lab_name;
    UILabel Lab_Time;
    UILabel Lab_Num;
    UILabel Lab_Lv;
    UILabel Lab_Type;
    UILabel Lab_Des;
    UILabel SweepNum;
    UILabel NeedNum;
    Item_Good Item_SweepGoods;
    Item_Good Item_NeedGoods;
    GameObject btn_add;

    #region HieraListShow
    private Item_ActiveC[] ObjHieraList = new Item_ActiveC[HieraListNum];
    #endregion

    UIGrid gridBtn;
    GameObject Btn_OnlyEnter;
    GameObject Btn_MatchEnter;
    GameObject Btn_Sweep;   //扫荡
    BoxCollider sweepCollider;
    UISprite sprSweep;
    GameObject Btn_TeamEnter;
    GameObject Btn_Enter;
    GameObject Btn_CDT;
    UILabel Lab_CDT;

    /// <summary>
    /// Entry being shown; set by ShowCopyInfo and cleared by Hide, and Show treats it staying null
    /// as a failed lookup.
    /// </summary>
    private AcCopyInfo CurrAcCopyInfo = null;
    private GameObject ObjHierarchy;
    private GameObject ObjCopyList;
    /// <summary>
    /// Static so other code, such as SetGoWayInfo, can choose which entry the next Show displays;
    /// Hide resets it to 0.
    /// </summary>
    public static int WantShowID = 0;
    /// <summary>
    /// Room index sent by every server request from this window; it starts as the entry's RoomIndex
    /// and is replaced by the level-based tier, the list room, or a clicked tier or row.
    /// </summary>
    public static int wantGoRoomIndex = 0;
    List<ActiveRoomHierarchy> showCopyList = new List<ActiveRoomHierarchy>();
    Item_CopyList[] items = new Item_CopyList[MaxItemNum];
    /// <summary>
    /// Seconds left until the next one-second cooldown tick in FixedUpdate.
    /// </summary>
    float updatetime = 1f;

    UICopyRoomVipBuy BuyInfo;
    /// <summary>
    /// Set from outside so that FixedUpdate hides BuyInfo and recounts tries on its next step.
    /// </summary>
    public static bool bRefurbishNum = false;

    GameObject ObjGetReward;
    GameObject ObjNotGet;
    GameObject ObjYesGet;
    /// <summary>
    /// True while the used tries are below the allowed maximum; CheckQualification reads it.
    /// </summary>
    bool numState = true;
    /// <summary>
    /// Join reward state read from player data: 1 shows the claimable marker and 2 the claimed one;
    /// GetFirstReward branches on 0, 1 and 2.
    /// </summary>
    int RewardState = 0;

    bool levelLimit = true;
    UIScrollView panelView;
    UIPanel uPanel;
    UIMyWrapContent myWrap;
    SpringPanel springP;

    /// <summary>
    /// Seconds left on the room cooldown; any positive value makes CheckQualification open the
    /// pay-to-clear prompt instead of entering.
    /// </summary>
    int RoomCountdown;
    /// <summary>
    /// While true, FixedUpdate counts RoomCountdown down and every entry method refuses with the
    /// 531052 tip.
    /// </summary>
    bool bUpdateCDT = false;
    float temp = 0;
    /// <summary>
    /// Set from outside so that FixedUpdate re-runs ShowCopyInfo for WantShowID.
    /// </summary>
    public static bool bRefresh = false;
    /// <summary>
    /// Price shown in the cooldown-clear prompt and checked in SendFlash; ClearRoomCDT sets it to
    /// 50 each time.
    /// </summary>
    int GemNum;
    #region Event

    /// <summary>
    /// Recomputes the try counter after a purchase or sweep. The used count comes from the entry's
    /// scriptvar, and max is the base Num plus bought tries (only when the VIP level is above 0)
    /// plus item-granted tries. For example, 3 used with 2 base and 1 bought gives "3/3" in red and
    /// a grey, unclickable sweep button. Unlike ShowCopyInfo, the label shows the raw used count
    /// even when it is above max.
    /// </summary>
    void RefurbishAcNum()
    {
        int needNum = PlayerManager.Instance.MainPlayer.GetIntData(CurrAcCopyInfo.scriptvar);
        int maxNum = CurrAcCopyInfo.Num;
        if (MyVip.VipRealLV > 0)
        {
            maxNum += PlayerManager.Instance.MainPlayer.GetIntData(CurrAcCopyInfo.buyData);
        }
        if (!string.IsNullOrEmpty(CurrAcCopyInfo.ItemVar))
        {
            maxNum += PlayerManager.Instance.MainPlayer.GetIntData(CurrAcCopyInfo.ItemVar);
        }
        Lab_Num.text = needNum + "/" + maxNum;
        numState = needNum < maxNum;
        Lab_Num.text = needNum >= maxNum ? MyColor.GetColor(Lab_Num.text, EMyColor.Red) : MyColor.GetColor(Lab_Num.text, EMyColor.Green);
        // For the entry whose ActiveID equals KFQY_ActiveID, the counter text is replaced by a
        // fixed localized string; numState has already been set by then.
        if(CurrAcCopyInfo.ActiveID == DataManager.Instance.KFQY_ActiveID()){
            Lab_Num.text = DataManager.Instance.GetString(540098);
        }
        // When both UISweep flags are set, UISweep is reopened once and its showBuyInfo flag is
        // cleared so the reopen does not repeat.
        if (UISweep.showBuyInfo && UISweep.sweepCallBuy)
        {
            UIManager.Instance.Open(UI_ID_NAME.UISweep);
            UISweep.showBuyInfo = false;
        }
        if (needNum >= maxNum)
        {
            Helper.SetBtnSprite(sprSweep, EBTN_TYPE.BTN_GREY);            
            sweepCollider.enabled = false;
        }
        else
        {
            Helper.SetBtnSprite(sprSweep, EBTN_TYPE.BTN_GREEN);
            sweepCollider.enabled = true;
        }
        // Only the ticket count label is refreshed here; the ticket icon keeps what ShowCopyInfo
        // set, and the text turns red only when the player holds none.
        if (CurrAcCopyInfo.ticketGoodsID != 0)
        {
            NeedNum.text = string.Format(DataManager.Instance.GetString(531017), PlayerManager.Instance.MainPlayer.GetSameGoodsNum(CurrAcCopyInfo.ticketGoodsID), CurrAcCopyInfo.ticketGoodsNum);
            NeedNum.text = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(CurrAcCopyInfo.ticketGoodsID) <= 0 ? MyColor.GetColor(NeedNum.text, EMyColor.Red) : MyColor.GetColor(NeedNum.text, EMyColor.Green);

        }
    }
    /// <summary>
    /// Caches child widgets by fixed paths on the first call, and later calls return at once. The
    /// paths must match the prefab, because a missing child gives a null Transform and the
    /// following GetComponent throws.
    /// </summary>
    void Init(){
        if (bInit)
        {
            return;
        }

        bInit = true;
        texture = transform.FindChild("Texture").GetComponent<UITexture>();
        Lab_name = transform.FindChild("Lab_name").GetComponent<UILabel>();
        Lab_Time = transform.FindChild("Lab_Time").GetComponent<UILabel>();
        Lab_Num = transform.FindChild("Lab_Num").GetComponent<UILabel>();
        Lab_Lv = transform.FindChild("Lab_Lv").GetComponent<UILabel>();
        Lab_Type = transform.FindChild("Lab_Type").GetComponent<UILabel>();
        Lab_Des = transform.FindChild("Lab_Des").GetComponent<UILabel>();
        SweepNum = transform.FindChild("SweepNum").GetComponent<UILabel>();
        NeedNum = transform.FindChild("NeedNum").GetComponent<UILabel>();
        Item_SweepGoods = transform.FindChild("Item_SweepGoods").GetComponent<Item_Good>();
        Item_NeedGoods = transform.FindChild("Item_NeedGoods").GetComponent<Item_Good>();

        btn_add = transform.FindChild("Btn_AddNum").gameObject;

        ObjCopyList = transform.FindChild("panel_Copy").gameObject;
        ObjHierarchy = transform.FindChild("hierarchy").gameObject;
        for (int i = 0; i < HieraListNum; i++)
        {
            ObjHieraList[i] = ObjHierarchy.transform.FindChild("Item_ActiveC" + (i + 1)).GetComponent<Item_ActiveC>();
        }

        gridBtn = transform.FindChild("btnList").GetComponent<UIGrid>();
        Btn_OnlyEnter = transform.FindChild("btnList/Btn_OnlyEnter").gameObject;
        Btn_MatchEnter = transform.FindChild("btnList/Btn_MatchEnter").gameObject;
        Btn_Sweep = transform.FindChild("btnList/Btn_Sweep").gameObject;
        sweepCollider = Btn_Sweep.GetComponent<BoxCollider>();

        sprSweep = Btn_Sweep.transform.Find("Background").GetComponent<UISprite>();
        Btn_TeamEnter = transform.FindChild("btnList/Btn_TeamEnter").gameObject;
        Btn_Enter = transform.FindChild("btnList/Btn_Enter").gameObject;
        Btn_CDT = transform.FindChild("Btn_CDT").gameObject;
        Lab_CDT = Btn_CDT.transform.FindChild("LabDes").GetComponent<UILabel>();

        for (int i=0;i<4;i++)
		{
            rewardList[i] = transform.FindChild("GoodsList/Item_Goods" + (i + 1)).GetComponent<Item_Good>();
		}
        goodsGrid = transform.FindChild("GoodsList").GetComponent<UIGrid>();

        ObjGetReward = transform.FindChild("JoinReward").gameObject;
        ObjNotGet = ObjGetReward.transform.FindChild("objCan").gameObject;
        ObjYesGet = ObjGetReward.transform.FindChild("objAlready").gameObject;

        uPanel = transform.FindChild("panel_Copy").GetComponent<UIPanel>();

        panelView = uPanel.GetComponent<UIScrollView>();

        myWrap = uPanel.GetComponent<UIMyWrapContent>();
        // The wrap content is initialised before its item callback is hooked, and that callback
        // ignores calls until bInit is true and the list has more than MaxItemNum rooms.
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;

        for (int i = 0; i < MaxItemNum; i++ )
        {
            items[i] = uPanel.transform.FindChild("Item_CopyList" + (i + 1)).GetComponent<Item_CopyList>();
        }

        springP = uPanel.GetComponent<SpringPanel>();
        BuyInfo = transform.FindChild("BuyInfo").GetComponent<UICopyRoomVipBuy>();
        BuyInfo.Init();
    }

    /// <summary>
    /// CurrAcCopyInfo is reset before filling so that a failed lookup leaves it null. In that case
    /// ShowCopyInfo has already called Hide, and base.Show is skipped, so the window does not open
    /// empty.
    /// </summary>
    public override void Show()
    {
        Init();
        CurrAcCopyInfo = null;
        ShowCopyInfo(WantShowID);
        if (CurrAcCopyInfo == null)
        {
            return;
        }
        base.Show();
    }

    /// <summary>
    /// Fills every part of the window from the entry with this ID. Order matters: wantGoRoomIndex
    /// is first the entry's RoomIndex and is then overwritten by the level-based tier (bHieraList
    /// 1) or the matching list room (bHieraList 2). Rewards are refreshed and the sweep level check
    /// is run only after that, against the final room.
    /// </summary>
    private void ShowCopyInfo(int ID)
    {
        AcCopyInfo Data = DataManager.Instance.GetAcCopyinfoByID(ID);
        if(Data == null)
        {
            Hide();
            return;
        }
        CurrAcCopyInfo = Data;
        wantGoRoomIndex = Data.RoomIndex;

        // The texture loads asynchronously, and SetTexture assigns it when the load coroutine
        // completes.
        StartCoroutine(AssetBundleManager.loader.LoadTexture(Data.Texture, SetTexture));
        Lab_name.text = DataManager.Instance.GetString(Data.NameID);
        Lab_Time.text = DataManager.Instance.GetString(Data.TimeID);
        // The add-tries button is shown only for entries with Bvip above 0.
        btn_add.SetActive(Data.Bvip > 0);

        int needNum = PlayerManager.Instance.MainPlayer.GetIntData(Data.scriptvar);
        int maxNum = Data.Num;
        if (MyVip.VipRealLV > 0)
        {
            maxNum += PlayerManager.Instance.MainPlayer.GetIntData(Data.buyData);
        }
        if (!string.IsNullOrEmpty(Data.ItemVar))
        {
            maxNum += PlayerManager.Instance.MainPlayer.GetIntData(Data.ItemVar);
        }
        // numState is what CheckQualification reads to allow entering. It is recomputed here, when
        // the window is filled, and in RefurbishAcNum.
        numState = needNum < maxNum;
        // Here the shown used count is capped at max, so 5 used of 3 shows "3/3".
        Lab_Num.text = needNum >= maxNum ? maxNum + "/" + maxNum : needNum + "/" + maxNum;
        Lab_Num.text = needNum >= maxNum ? MyColor.GetColor(Lab_Num.text, EMyColor.Red) : MyColor.GetColor(Lab_Num.text, EMyColor.Green);
        if (CurrAcCopyInfo.ActiveID == DataManager.Instance.KFQY_ActiveID()) 
        {
            Lab_Num.text = DataManager.Instance.GetString(540098);
        }
        Lab_Lv.text = Helper.SupremeLvOtherNum((uint)Data.LevelLimit);
        Lab_Type.text = DataManager.Instance.GetString(Data.TypeID);
        Lab_Des.text = DataManager.Instance.GetString(Data.IntroID);
        // No cooldown is shown when the entry has no cooldown variable or no tries are left.
        // Otherwise the stored value is treated as an absolute server time in seconds: a stored
        // 1000 with server time 940 gives a 60-second countdown.
        if (string.IsNullOrEmpty(Data.cooldownscriptvar) || needNum >= maxNum)
        {
            RoomCountdown = 0;
            bUpdateCDT = false;
            Btn_CDT.SetActive(false);
        }
        else
        {
            long cdt = PlayerManager.Instance.MainPlayer.GetIntData(Data.cooldownscriptvar);
            if (cdt > Global.ServerTimeForSecond)
            {
                RoomCountdown = (int)(cdt - Global.ServerTimeForSecond);
                ShowColdDown();
                bUpdateCDT = true;
            }
            else
            {
                RoomCountdown = 0;
                Btn_CDT.SetActive(false);
                Lab_CDT.text = string.Empty;
                bUpdateCDT = false;
            }
        }
        // bHieraList 1 picks the tier that suits the player's level and shows its rewards, then
        // hides all five tier slots and fills one slot per configured tier. If no tier is found,
        // the window hides and an error is logged.
        if (Data.bHieraList == 1)
        {
            ObjHierarchy.SetActive(true);
            ActiveRoomHierarchy WantData = Data.GetRoomIndexByLv();
            if(WantData == null)
            {
                Hide();
                Debug.LogError("等级配置错误，找不到等级");
                return;
            }
            wantGoRoomIndex = WantData.RoomIndex;
            RefreshGoods(Data.GetGoodsListByLV(wantGoRoomIndex));
            for (int i = 0; i < HieraListNum; i++)
            {
                ObjHieraList[i].Hide();
            }
            for (int i = 0; i < Data.hierarchyList.Count; i++)
            {
                ObjHieraList[i].SetDate(Data.hierarchyList[i]);
            }
        }
        else
        {
            // For any other value there are no tiers, and the rewards come straight from the
            // entry's goodsList.
            ObjHierarchy.SetActive(false);
            for (int i = 0; i < 4; i++)
            {
                rewardList[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < Data.goodsList.Count; i++)
            {
                rewardList[i].SetData(GoodsManager.Instance.GetGoods(Data.goodsList[i].index), Data.goodsList[i].num);
            }
            goodsGrid.repositionNow = true;
        }
        // bHieraList 2 also shows the scrolling room list, filled with the rooms of that type that
        // the data manager returns for the player; its room and rewards replace the ones set
        // above.
        if (Data.bHieraList == 2)     //种类
        {
            ObjCopyList.SetActive(true);
            //得到我的等级和选择等级一致的小副本
            ActiveRoomHierarchy WantData = DataManager.Instance.GetMyActRoomHInfoByTypeAndLv(Data.bHieraList);
            wantGoRoomIndex = WantData.RoomIndex;
            RefreshGoods(Data.GetGoodsListByLV(wantGoRoomIndex));
            //筛选开启类型的副本
            showCopyList = DataManager.Instance.GetMyActRHLisByType(Data.bHieraList);
            ShowActiveListData();
        }
        else
        {
            ObjCopyList.SetActive(false);
        }

         // Each entry flag equal to 1 shows its button, and the grid is then repositioned so the
         // visible buttons close up.
         Btn_MatchEnter.SetActive(Data.bMatchInto == 1);
         Btn_Sweep.SetActive(Data.canSweep == 1);
         // On each fill the sweep button is reset to green and clickable, then turned grey only
         // when the level check fails. The collider stays enabled in that case, so GoSweep repeats
         // the check on click.
         Helper.SetBtnSprite(sprSweep, EBTN_TYPE.BTN_GREEN);
         sweepCollider.enabled = true;
         if (!DataManager.Instance.DungeonLevelLimitCheck(wantGoRoomIndex, PlayerManager.Instance.MainPlayer.byLevel))
         {
             Helper.SetBtnSprite(sprSweep, EBTN_TYPE.BTN_GREY);
         }
         Btn_TeamEnter.SetActive(Data.bTeamInto == 1);
         Btn_Enter.SetActive(Data.bInto == 1);
         Btn_OnlyEnter.SetActive(Data.bSingleEnter == 1);
         gridBtn.repositionNow = true;

        // SweepGoodsNum 0 means there is no sweep cost item, so the slot is shown empty. Otherwise
        // the label formats held against needed with string 531017 and turns red only when none
        // are held.
        if (Data.SweepGoodsNum == 0)
        {
            Item_SweepGoods.ShowEmpty(null);
            SweepNum.text = string.Empty;
        }
        else
        {
            Item_SweepGoods.SetData(GoodsManager.Instance.GetGoods(Data.SweepGoodsID), 0);
            SweepNum.text = string.Format(DataManager.Instance.GetString(531017), PlayerManager.Instance.MainPlayer.GetSameGoodsNum(Data.SweepGoodsID), Data.SweepGoodsNum);
            SweepNum.text = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(Data.SweepGoodsID) <= 0 ? MyColor.GetColor(SweepNum.text, EMyColor.Red) : MyColor.GetColor(SweepNum.text, EMyColor.Green);
        }
        // The entry ticket is shown the same way; CheckQualification and GoSweep read these same
        // ticket fields.
        if (Data.ticketGoodsNum == 0)
        {
            Item_NeedGoods.ShowEmpty(null);
            NeedNum.text = string.Empty;
        }
        else
        {
            Item_NeedGoods.SetData(GoodsManager.Instance.GetGoods(Data.ticketGoodsID), 0);
            NeedNum.text = string.Format(DataManager.Instance.GetString(531017), PlayerManager.Instance.MainPlayer.GetSameGoodsNum(Data.ticketGoodsID), Data.ticketGoodsNum);
            NeedNum.text = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(Data.ticketGoodsID) <= 0 ? MyColor.GetColor(NeedNum.text, EMyColor.Red) : MyColor.GetColor(NeedNum.text, EMyColor.Green);
        }
        // The join-reward block appears only for entries that name a JoinReward variable; state 0
        // hides both markers.
        ObjGetReward.SetActive(!string.IsNullOrEmpty(Data.JoinReward));

        if (!string.IsNullOrEmpty(Data.JoinReward))
        {
            RewardState = PlayerManager.Instance.MainPlayer.GetIntData(Data.JoinReward);
            ObjNotGet.SetActive(RewardState == 1);
            ObjYesGet.SetActive(RewardState == 2);
        }
    }

    /// <summary>
    /// Hides all four reward slots, then fills one slot per goods entry in order and asks the grid
    /// to reposition; slots past the end of the list stay hidden.
    /// </summary>
    void RefreshGoods(List<Room_goods> goodsList)
    {
        for (int i = 0; i < 4; i++)
        {
            rewardList[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < goodsList.Count; i++)
        {
            rewardList[i].SetData(GoodsManager.Instance.GetGoods(goodsList[i].index), goodsList[i].num);
        }
        goodsGrid.repositionNow = true;
    }
    /// <summary>
    /// Gate for the four entry buttons, checked in order. An active cooldown opens the pay-to-clear
    /// prompt instead of entering. No tries left shows the 531034 tip, unless the activity is found
    /// with btnState 4. A required ticket must be held at least once. Returns true only if all
    /// checks pass.
    /// </summary>
    bool CheckQualification()
    {
        if (RoomCountdown > 0)
        {
            _OnClick("Btn_CDT");
            return false;
        }
        ActiveInfo act = ActiveManager.Instance.GetActiveByID(CurrAcCopyInfo.ActiveID);
        if (act != null)   //如果开启
        {
            if (act.btnState != 4 && !numState)  //并且不是免费
            {
                UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(531034));//"副本次数不足"
                return false;
			}
        }
        else
        {
            if (!numState)
            {
                UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(531034));//"副本次数不足"
                return false;
            }
        }
        if (CurrAcCopyInfo.ticketGoodsNum > 0 && PlayerManager.Instance.MainPlayer.GetSameGoodsNum(CurrAcCopyInfo.ticketGoodsID) <= 0)
        {
            UIManager.Instance.ShowNoGoodTip(CurrAcCopyInfo.ticketGoodsID, 0);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Callback for the texture load started in ShowCopyInfo; it puts the loaded asset on the
    /// cached UITexture.
    /// </summary>
    public void SetTexture(AssetBundleLoadAssetOperation request)
    {
        Texture sprite = request.GetAsset<Texture>();
        texture.mainTexture = sprite;
    }
    /// <summary>
    /// Used when leaving for the team window; it clears the reopen info before hiding.
    /// </summary>
    void ClearHide()
    {
        ClearReOpenInfo();
        Hide();
    }
    /// <summary>
    /// Clears the shown entry and the static selection, so the next Show starts from whatever
    /// values another caller sets.
    /// </summary>
    public override void Hide()
    {
        CurrAcCopyInfo = null;
        WantShowID = 0;
        wantGoRoomIndex = 0;
        RewardState = 0;
        base.Hide();
    }

    /// <summary>
    /// Lays out the pooled rows for showCopyList. With more rooms than rows, all six are activated
    /// and filled with the first six rooms, and the wrap index range runs from 1 - Count up to 0 so
    /// scrolling can reuse them; for example, 10 rooms give minIndex -9. With six or fewer, the
    /// extra rows are hidden. Finally the spring is disabled and the scroll position and clip
    /// offset are reset, so the list starts at the top.
    /// </summary>
    void ShowActiveListData()
    {
        if (showCopyList.Count > MaxItemNum)
        {
            myWrap.maxIndex = 0;
            myWrap.minIndex = 1 - showCopyList.Count;
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                items[i].SetData(showCopyList[i]);
                items[i].transform.localPosition = new Vector3(0,-myWrap.itemSize*i,0);
            }
        }
        else
        {
            myWrap.minIndex = 1 - showCopyList.Count;
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].transform.localPosition = new Vector3(0, - myWrap.itemSize * i, 0);
                if (i >= showCopyList.Count)
                {
                    items[i].Hide();
                }
                else
                {
                    items[i].SetData(showCopyList[i]);
                }
            }
        }
        springP.enabled = false;
        panelView.ResetPosition();
        uPanel.transform.localPosition = new Vector3(-467, 236);
        uPanel.clipOffset = Vector2.zero;
    }
    /// <summary>
    /// Wrap callback for when a pooled row scrolls to a new slot; it only acts once the list has
    /// more than MaxItemNum rooms. The row number comes from the GameObject name suffix, so
    /// Item_CopyList3 maps to items[2]. Wrap indices run downward from 0, so realIndex -4 shows the
    /// fifth room, while positive indices lie above the list and hide the row.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (showCopyList.Count < MaxItemNum + 1 || !bInit) return;
        if (go.name.StartsWith("Item_CopyList"))
        {
            int trueindex = 0;
            int.TryParse(go.name.Replace("Item_CopyList",string.Empty),out trueindex);

            if (realIndex > 0)
            {
                items[trueindex - 1].gameObject.SetActive(false);
                return;
            }
            int index = Mathf.Abs(realIndex);
            if (showCopyList.Count > index)
            {
                items[trueindex - 1].SetData(showCopyList[index]);
            }
        }
    }
    /// <summary>
    /// Formats the remaining seconds with string 531051 and the helper's time text.
    /// </summary>
    void ShowColdDown()
    {
        Lab_CDT.text = string.Format(DataManager.Instance.GetString(531051), MySingleton<Helper>.Instance.SetLastTimeShow(RoomCountdown,2));
    }
    /// <summary>
    /// Handles requests from other windows by polling static flags; each flag is cleared before
    /// acting, so each request runs once.
    /// </summary>
    void FixedUpdate()
    {
        if (bRefurbishNum)
        {
            bRefurbishNum = false;
            BuyInfo.Hide();
            RefurbishAcNum();
        }
        if (bRefresh)
        {
            bRefresh = false;
            ShowCopyInfo(WantShowID);
        }
        if (bUpdateCDT)
        {
            // Accumulates frame time, and each time a full second passes the countdown drops by
            // one and the label is redrawn. At zero, the cooldown button is hidden.
            updatetime -= Time.deltaTime;
            if (updatetime < 0.01f)
            {
                updatetime = 1;
                RoomCountdown -= 1;
                ShowColdDown();
                if (RoomCountdown <= 0)
                {
                    bUpdateCDT = false;
                    Lab_CDT.text = string.Empty;
                    Btn_CDT.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Handles the OK answer of the confirm prompts this window opens; other answers do nothing.
    /// The no-team case opens team creation, the team-match case first sends a leave-team request
    /// and then opens the team window, and the cooldown case tries to pay.
    /// </summary>
    void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (Event == EBtnType.OK)
        {
            switch (messageType)
            {
                case MessageDisposType.ActiveCopyNoTeam:
                    // Entries with a room list and team entry map the chosen room to its own team
                    // type; all other entries use the entry id.
                    if (CurrAcCopyInfo.bHieraList == 2 && CurrAcCopyInfo.bTeamInto == 1)
                    {
                        UITeamAdmin.wantCreateType = CurrAcCopyInfo.GetTeamTypeByRoomIndex(wantGoRoomIndex);
                    }
                    else
                    {
                        UITeamAdmin.wantCreateType = CurrAcCopyInfo.id;
                    }
                    UITeamAdmin.bwantCreateType = true;
                    UIManager.Instance.Open(UI_ID_NAME.UITeamAdmin);
                    ClearHide();
                    break;
                case MessageDisposType.ActiveCopyTeamMatch:
                    MSGC2S_LEAVETEAM leaveMsg = new MSGC2S_LEAVETEAM();
                    NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(leaveMsg));
                    UIManager.Instance.Open(UI_ID_NAME.UITeamAdmin);
                    Team_ApplyTeam.wantShowType = CurrAcCopyInfo.id;
                    UITeamAdmin.BchaRoomN = true;
                    ClearHide();
                    break;
                case MessageDisposType.ClearRoomCDT:
                    SendFlash();
                    break;
            }
        }
    }

    /// <summary>
    /// Team entry is blocked during a cooldown and offers the team window when the player has no
    /// team. Non-leaders are refused, and only the leader sends the team-enter request for
    /// wantGoRoomIndex.
    /// </summary>
    public void TeamEnter()
    {
        if (bUpdateCDT)
        {
            UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(531052));
            return;
        }
        if (TeamManager.Instance.teamMember.Count == 0)
        {
            UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 531013, MessageDisposType.ActiveCopyNoTeam, new OnMessageEvent(OnMessageEvent));//"你现在没有队伍，是否进入组队界面寻找队伍？" 
        }
        else
        {
            if (TeamManager.Instance.teamLeaderID != PlayerManager.Instance.MainPlayerID)
            {
                UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(530655));
            }
            else
            {
                MSGC2S_MATCHROOM_TEAMENTER msg = new MSGC2S_MATCHROOM_TEAMENTER();
                msg.index = wantGoRoomIndex;
                NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
            }
        }
    }
    /// <summary>
    /// Solo entry; for the KFQY activity it sends a transfer request with the configured type
    /// instead of creating a match.
    /// </summary>
    public void SingleRoom()
    {
        if (bUpdateCDT)
        {
            UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(531052));
            return;
        }
        if (CurrAcCopyInfo.ActiveID == DataManager.Instance.KFQY_ActiveID()) 
        {
            MSGC2S_MISC_CHUANSONG msg = new MSGC2S_MISC_CHUANSONG();
            msg.type = DataManager.Instance.KFQY_Config().transferType;
            NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
            return;
        }
        MSGC2S_CREATEMATCH msgmatch = new MSGC2S_CREATEMATCH();
        msgmatch.index = wantGoRoomIndex;
        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(msgmatch));
    }
    /// <summary>
    /// Matching entry. Without a team it opens the team window listing teams of this type. A team
    /// member is asked to leave the team first, and a leader gets the team window set to match this
    /// type. Both window paths close this window through ClearHide.
    /// </summary>
    public void MatchRoom()
    {
        if (bUpdateCDT)
        {
            UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(531052));
            return;
        }
        if (TeamManager.Instance.teamMember.Count == 0)
        {
            UIManager.Instance.Open(UI_ID_NAME.UITeamAdmin);
            if (CurrAcCopyInfo.bHieraList == 2 && CurrAcCopyInfo.bTeamInto == 1)
            {
                Team_ApplyTeam.wantShowType = CurrAcCopyInfo.GetTeamTypeByRoomIndex(wantGoRoomIndex);
            }
            else
            {
                Team_ApplyTeam.wantShowType = CurrAcCopyInfo.id;
            }
            UITeamAdmin.BchaRoomN = true;
            ClearHide();
        }
        else
        {
            if (TeamManager.Instance.teamLeaderID != PlayerManager.Instance.MainPlayerID)
            {
                 UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 531014, MessageDisposType.ActiveCopyTeamMatch, new OnMessageEvent(OnMessageEvent));//"你现在有队伍，是否退出界面寻找队伍？" 
            }
            else
            {
                UIManager.Instance.Open(UI_ID_NAME.UITeamAdmin);
                if (CurrAcCopyInfo.bHieraList == 2 && CurrAcCopyInfo.bTeamInto == 1)
                {
                    UITeamAdmin.wantMatchType = CurrAcCopyInfo.GetTeamTypeByRoomIndex(wantGoRoomIndex);
                }
                else
                {
                    UITeamAdmin.wantMatchType = CurrAcCopyInfo.id;
                }
                UITeamAdmin.bwantMatchType = true;
                ClearHide();
            }
        }
    }
    /// <summary>
    /// Plain entry that sends the same match-create request as SingleRoom, without the KFQY special
    /// case.
    /// </summary>
    void GoRoom()
    {
        if (bUpdateCDT)
        {
            UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(531052));
            return;
        }
        MSGC2S_CREATEMATCH msgmatch = new MSGC2S_CREATEMATCH();
        msgmatch.index = wantGoRoomIndex;
        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(msgmatch));
    }
    /// <summary>
    /// Tier click, rejected below the tier's level limit. Otherwise the tier becomes the room, each
    /// filled tier slot updates its selection mark, and the rewards are refreshed for that room.
    /// </summary>
    public void __OnClickLv(Item_ActiveC Item)
    {
        if (PlayerManager.Instance.MainPlayer.byLevel < Item.lvLimits)
        {
            UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(531035));
            return;
        }
        wantGoRoomIndex = Item.itemIndex;
        for (int i = 0; i < CurrAcCopyInfo.hierarchyList.Count; i++)
        {
            ObjHieraList[i].CheckChoice();
            RefreshGoods(CurrAcCopyInfo.GetGoodsListByLV(wantGoRoomIndex));
        }
    }

    /// <summary>
    /// Same as __OnClickLv, but for the scrolling room list, walking all six pooled rows.
    /// </summary>
    public void __OnClickListLv(Item_CopyList Item)
    {
        if (PlayerManager.Instance.MainPlayer.byLevel < Item.lvLimits)
        {
            UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(531035));
            return;
        }
        wantGoRoomIndex = Item.itemIndex;
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].CheckChoice();
            RefreshGoods(CurrAcCopyInfo.GetGoodsListByLV(wantGoRoomIndex));
        }
    }

    /// <summary>
    /// Routes button clicks by object name. The sweep, add-tries, join-reward and cooldown buttons
    /// skip CheckQualification, and the sweep path runs its own checks in GoSweep.
    /// </summary>
    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_OnlyEnter":
                if (CheckQualification())
                {
                    SingleRoom();
                }
                break;
            case "Btn_MatchEnter":
                if (CheckQualification())
                {
                    MatchRoom();
                }
                break;
            case "Btn_Sweep":
                GoSweep();
                break;
            case "Btn_TeamEnter":
                if (CheckQualification())
                {
                    TeamEnter();
                }
                break;
            case "Btn_Enter":
                if (CheckQualification())
                {
                    GoRoom();
                }
                break;
            case "Btn_AddNum":
                // Adding tries is refused when the player has a VIP end time that is already in
                // the past; a VIP time of 0 passes this check.
                if (PlayerManager.Instance.MainPlayer.m_VipTime > 0 && PlayerManager.Instance.MainPlayer.m_VipTime < Global.ServerTimeForSecond)
                {
                    UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(531065)); return;
				}
                BuyInfo.ShowBuyInfo(CurrAcCopyInfo);
                break;
            case "JoinReward":
                GetFirstReward();
                break;
            case "Btn_CDT":
                ClearRoomCDT();
                break;
        }
    }
    /// <summary>
    /// Asks the player to confirm paying GemNum to clear the cooldown; choosing OK leads through
    /// OnMessageEvent to SendFlash.
    /// </summary>
    void ClearRoomCDT()
    {
        GemNum = 50;
        UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, string.Format(DataManager.Instance.GetString(531053), GemNum) , MessageDisposType.ClearRoomCDT, new OnMessageEvent(OnMessageEvent));
    }
    /// <summary>
    /// Sends the clear-cooldown request for wantGoRoomIndex if the player has enough gems or enough
    /// coupons; otherwise it shows the gem shortage tip.
    /// </summary>
    void SendFlash()
    {
        if (GameCurrency.GetCurrencyEnough(EMoneyList.EML_GEM, GemNum) || GameCurrency.GetCurrencyEnough(EMoneyList.EML_COUPONS, GemNum))
        {
            MSGC2S_COPYROOM_CLEARCOOLDOWN msg = new MSGC2S_COPYROOM_CLEARCOOLDOWN();
            msg.index = wantGoRoomIndex;
            NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        }
        else
        {
            UIManager.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM), 0);
        }
    }
    /// <summary>
    /// States 0 and 2 only show their tips, and state 1 sends the claim request for
    /// wantGoRoomIndex.
    /// </summary>
    void GetFirstReward()
    {
        switch (RewardState)
        {
            case 0:
                UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(531048));
                break;
            case 1:
                MSGC2S_MISC_FBDAILYREWARD msg = new MSGC2S_MISC_FBDAILYREWARD();
                msg.nRoomIndex = wantGoRoomIndex;
                NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                break;
            case 2:
                UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(531049));
                break;
        }
    }
    #endregion

    #region back
    /// <summary>
    /// Stores the route's SpecialType as the entry for the next Show to display.
    /// </summary>
    internal static void SetGoWayInfo(GoWayInfo gwInfo)
    {
        UIActiveCopy.WantShowID = gwInfo.SpecialType;
    }
    void DungeonLevelLimit()
    {
        if (DataManager.Instance.DungeonLevelLimitCheck(wantGoRoomIndex, PlayerManager.Instance.MainPlayer.byLevel))
        {
			UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageOK, DataManager.Instance.GetString(DataManager.Instance.GetRadisConfigByRoomIndex(wantGoRoomIndex).language), MessageDisposType.NULL, null);
        }
    }
    /// <summary>
    /// Sweep. A failed level check shows the room's configured message, and too few tickets show
    /// the shortage tip; a ticket count of 0 always passes. Otherwise UISweep opens with the room,
    /// RefurbishAcNum as its count-refresh callback and DungeonEnterNumCheck as its try check.
    /// </summary>
    void GoSweep()
    {
        if (!DataManager.Instance.DungeonLevelLimitCheck(wantGoRoomIndex, PlayerManager.Instance.MainPlayer.byLevel))
        {
			UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageOK, DataManager.Instance.GetString(DataManager.Instance.GetRadisConfigByRoomIndex(wantGoRoomIndex).language), MessageDisposType.NULL, null);
        }
        else
        {
            if (PlayerManager.Instance.MainPlayer.GetSameGoodsNum(CurrAcCopyInfo.ticketGoodsID) < CurrAcCopyInfo.ticketGoodsNum)
            {
                UIManager.Instance.ShowNoGoodTip(CurrAcCopyInfo.ticketGoodsID, 0);
            }
            else
            {
                SweepInfo sweep = new SweepInfo();
                sweep.SetData(UIActiveCopy.wantGoRoomIndex, new RefreshDungeonCount(RefurbishAcNum), new DungeonEnterNumCheck(DungeonEnterNumCheck));
                UISweep.SetData(sweep);
                UIManager.Instance.Open(UI_ID_NAME.UISweep);
            }
        }
    }
    /// <summary>
    /// Try check passed to UISweep, using the same max computation as RefurbishAcNum. When no tries
    /// remain, it closes UISweep and returns false, then shows the 531034 tip for Bvip 0, the
    /// VIP-expired tip when VIP has lapsed, or the buy panel otherwise.
    /// </summary>
    bool DungeonEnterNumCheck()
    {
        bool ret = true;
        int needNum = PlayerManager.Instance.MainPlayer.GetIntData(CurrAcCopyInfo.scriptvar);
        int maxNum = CurrAcCopyInfo.Num;
        if (MyVip.VipRealLV > 0)
        {
            maxNum += PlayerManager.Instance.MainPlayer.GetIntData(CurrAcCopyInfo.buyData);
        }
        if (!string.IsNullOrEmpty(CurrAcCopyInfo.ItemVar))
        {
            maxNum += PlayerManager.Instance.MainPlayer.GetIntData(CurrAcCopyInfo.ItemVar);
        }
        if (needNum >= maxNum)
        {
            UIManager.Instance.CloseUIByID(UI_ID_NAME.UISweep);
            ret = false;
            if (CurrAcCopyInfo.Bvip == 0)
            {
                UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(531034));
            }
            else
            {
                if (PlayerManager.Instance.MainPlayer.m_VipTime > 0 && PlayerManager.Instance.MainPlayer.m_VipTime < Global.ServerTimeForSecond)
                {
                    UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(531065)); 
                }
                else
                {
                    BuyInfo.ShowBuyInfo(CurrAcCopyInfo);                
                }
            }
        }
        return ret;
    }
    #endregion
}
