/*
 * Drives the bag window: a 20-slot grid paged over MAX_PAGE pages, filled from one of the main
 * player's goods lists, filtered by the use type and drawn locked past the player's capacity.
 * Other windows mostly talk to it through static fields, which FixedUpdate polls and clears each
 * physics tick. Show binds widgets and opens the normal page; ShowPage loads a list, _ShowGoods
 * filters it and ShowPageGoods draws the current page. It also builds the slot unlock prompt,
 * sends the expand request and runs a sort button whose cooldown lives in a static server-time
 * stamp.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 背包界面
/// </summary>
public class UI_Package : UIWindow
{
    private const int _ClearUpCDTime = 60;	//整理背包cd时间
    static bool _bRefreshCurShow;
    /// <summary>
    /// Setting true also tells the synthesis window to refresh one goods entry and sets
    /// UIMedal.bRefreshUI; FixedUpdate reloads the list and then sets false, which sends nothing.
    /// </summary>
    static public bool bRefreshCurShow
    {
        set
        {
            _bRefreshCurShow = value;
            if (value)
            {
                UIEvent.UpdateEvent(UI_ID_NAME.UIHeCheng, MyUIEvent.HC_UpdateOneGoods); //通知合成界面刷新
                UIMedal.bRefreshUI = true;
            }
        }
        get
        {
            return _bRefreshCurShow;
        }
    }
    public static bool bRefreshPageData;//是否刷新数据
    static public bool bCloseThisUI; //是否需要关闭界面

    /// <summary>
    /// Chosen by Open or by the decompose toggle; it selects the filter in _ShowGoods, the per-slot
    /// handling in ShowPageGoods and whether ShowPage reloads a list already shown. ClearUnlockInfo
    /// sets it to NULL, which applies no filter.
    /// </summary>
    private static UIPackageUseTYPE PackageUseType;
    /// <summary>
    /// Set by Open so the next FixedUpdate reapplies the use type to buttons and slots, since the
    /// static Open cannot reach the instance widgets.
    /// </summary>
    private static bool refreshPakcageUseType;
    /// <summary>
    /// Page type requested from outside; FixedUpdate shows its first page and resets it to NULL, so
    /// a request here replaces the normal page that Show opens.
    /// </summary>
    private static PackageTYPE ShowGType;

    const int OnePageNum = 20;//1页显示数目
    Item_Good[] item_packages = new Item_Good[OnePageNum];//battleItem

    UnityEngine.GameObject objDecom;
    UnityEngine.GameObject objSell;
    UnityEngine.GameObject objSort;
    UnityEngine.GameObject obj_lab;
    UISell uisell;


    public static int PageType = 0;//1往上翻 2往下翻

    UISprite[] sprPages = new UISprite[5];//当前页码
    public int MAX_PAGE = 5;//暂时默认为5
    int CurShowPage = 1;
    private PackageTYPE curShowType = PackageTYPE.NULL;

    private bool bInit = false;

    List<Goods> curGoodsList = new List<Goods>();

    /// <summary>
    /// Only stores the requested use type and page type in the statics and asks UIManager to open
    /// the window; the instance applies both on its next FixedUpdate.
    /// </summary>
    public static void Open(UIPackageUseTYPE utype = UIPackageUseTYPE.PACKAGE, PackageTYPE ptype = PackageTYPE.P_Normal)
    {
        PackageUseType = utype;
        refreshPakcageUseType = true;
        ShowGType = ptype;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIPackage);
    }

    public static void SePackageTYPE(PackageTYPE ptype)
    {
        ShowGType = ptype;
    }

    /// <summary>
    /// Makes sort and sell visible, hides the label and puts the slots in packet mode, then each
    /// case hides or relabels what does not apply. Auction and DrawingCompose reinitialize the
    /// slots in their own mode; a type without a case keeps the decompose button as it was.
    /// </summary>
    public void SetPackageUseType(UIPackageUseTYPE pType)
    {
        objSort.SetActive(true);
        objSell.SetActive(true);
        obj_lab.SetActive(false);
        InitGoodsPosType(GoodsPosType.Packet);
        switch (pType)
        {
            case UIPackageUseTYPE.SHOP:
            case UIPackageUseTYPE.HECHENG:
                objDecom.SetActive(false);
                break;
            case UIPackageUseTYPE.Auction:
                objDecom.SetActive(false);
                objSell.SetActive(false);
                objSort.SetActive(false);
                obj_lab.SetActive(true);
                InitGoodsPosType(GoodsPosType.Auction);
                break;
            case UIPackageUseTYPE.DrawingCompose:
                objDecom.SetActive(false);
                objSort.SetActive(false);
                InitGoodsPosType(GoodsPosType.DrawingCompose);
                break;
            case UIPackageUseTYPE.PACKAGE:
                objDecom.SetActive(true);
                objDecom.transform.FindChild("Label").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(100029);
                break;
            case UIPackageUseTYPE.DECOMPOSE:
                objDecom.SetActive(true);
                objDecom.transform.FindChild("Label").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(100059);
                break;
        }
    }

    private UIDecompose uiDecompose;
    private UILabel labSort;
    /// <summary>
    /// Show calls this before anything else touches the slots, sprites or labels.
    /// </summary>
    void InitCompent()
    {
        if (bInit) return;
        bInit = true;

        uiDecompose = transform.FindChild("UIDecompose").GetComponent<UIDecompose>();

        objDecom = transform.FindChild("Btn_Decompose").gameObject;
        objSort = transform.FindChild("Btn_SortOut").gameObject;
        objSell = transform.FindChild("Btn_Sell").gameObject;

        obj_lab = transform.FindChild("Frame/_lab").gameObject;

        uisell = transform.FindChild("ObjSell").GetComponent<UISell>();

        for (int i = 0; i < OnePageNum; i++)
        {
            // Slots are found as ItemMyGoods1 to ItemMyGoods20, so slot i always draws bag
            // position (page - 1) * 20 + i.
            item_packages[i] = transform.FindChild("ItemsInPackage/ItemMyGoods" + (i + 1).ToString()).GetComponent<Item_Good>();
            item_packages[i].Init(GoodsPosType.Packet, true);

            item_packages[i].SetCDShow(true);
        }
        for (int i = 0; i < 5; i++)
        {
            sprPages[i] = transform.FindChild("sprPage" + (i + 1).ToString()).GetComponent<UISprite>();
        }

        labSort = transform.FindChild("Btn_SortOut/Label").GetComponent<UILabel>();

        objUnLockTip = transform.FindChild("ObjUnLockPackage").gameObject;
        labUnlockTip = objUnLockTip.transform.FindChild("Lab_Tip").GetComponent<UILabel>();
        labUnlockVipTip = objUnLockTip.transform.FindChild("Lab_Vip").GetComponent<UILabel>();
    }

    public static PackageTYPE wantlockType = PackageTYPE.NULL;
    public static int WantUnlockEnd = 0;
    private int UnLockGemCost = 0;
    private int UnlockCostType = 0; //1:200个物品  2:200个元宝
    private UnityEngine.GameObject objUnLockTip;
    private UILabel labUnlockTip;
    private UILabel labUnlockVipTip;
    /// <summary>
    /// Clears the pending unlock state, including the use type, so a later opening that does not go
    /// through Open applies no filter.
    /// </summary>
    public override void Hide()
    {
        ClearUnlockInfo();

        gameObject.SetActive(false);
        if (uisell != null)
        {
            uisell.Hide();
        }

        base.Hide();
    }
    public void ShowPage(PackageTYPE pType, int page )
    {
        // A reload is skipped when the same page type is already showing, and then the page
        // argument is ignored too; in DrawingCompose use the list is rebuilt every time.
        if (curShowType == pType
            && PackageUseType != UIPackageUseTYPE.DrawingCompose)
            return;

        curShowType = pType;
        CurShowPage = page;
        SetPageSpr();
        SetCheckPos();
        ShowGoods();
    }

    void SetCheckPos()
    {
    }

    void ShowGoods( )
    {
        // Copies the chosen list so the filters in _ShowGoods can remove entries without changing
        // the player's own lists; NULL or any other page type leaves it empty.
        curGoodsList.Clear();
        switch (curShowType)
        {
            case PackageTYPE.P_Equip:
                curGoodsList.AddRange(UnitySingleton<PlayerManager>.Instance.MainPlayer.PackageEquip);
                break;
            case PackageTYPE.P_Normal:
                curGoodsList.AddRange(UnitySingleton<PlayerManager>.Instance.MainPlayer.PackegGoods);
                break;
            case PackageTYPE.P_Quest:
                curGoodsList.AddRange(UnitySingleton<PlayerManager>.Instance.MainPlayer.PackageQuest);
                break;
        }

        _ShowGoods();
    }

    public override void Show()
    {
        InitCompent();

        // The cooldown start time is static, so a countdown from a previous opening is shown right
        // away.
        UpdateClearUpCD();

        // Forces ShowPage below to reload even if the normal page was showing when the window last
        // closed.
        curShowType = PackageTYPE.NULL;
        ShowPage(PackageTYPE.P_Normal, 1);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// true往上翻 false往下翻
    /// </summary>
    public void changePage(bool bPageUp)
    {
        if (bPageUp)
        {
            PageUp();
        }
        else
        {
            PageDown();
        }
    }

    //设置页码
    void SetPageSpr()
    {
        // The five page dots are fixed in number whatever MAX_PAGE is; the dot at CurShowPage - 1
        // gets the selected sprite.
        for (int i = 0; i < 5; i++)
        {
            if ((i + 1) != CurShowPage)
            {
                (sprPages[i]).spriteName = "server_State03";
            }
            else
            {
                (sprPages[i]).spriteName = "server_State00";
            }
        }
    }
    //向下翻页
    void PageDown()
    {
        // Page turns wrap: down from page MAX_PAGE (5) returns to page 1, and up from page 1 goes
        // to page 5.
        if (CurShowPage == MAX_PAGE)
        {
            CurShowPage = 1;
        }
        else
        {
            CurShowPage++;
        }
        SetPageSpr();
        // Turning a page only redraws; the list is not reloaded or refiltered.
        ShowPageGoods();
    }
    //向上翻页
    void PageUp()
    {
        if (CurShowPage == 1)
        {
            CurShowPage = MAX_PAGE;
        }
        else
        {
            CurShowPage--;
        }
        SetPageSpr();
        ShowPageGoods();
    }

    void _ShowGoods()
    {
        // Each filter walks back to front so that RemoveAt does not shift entries still to be
        // checked.
        if (PackageUseType == UIPackageUseTYPE.HECHENG) //筛选出可合成的
        {
            int orgIdIndex = 0;
            for (int i = curGoodsList.Count - 1; i >= 0; --i)
            {
                orgIdIndex = UnitySingleton<GoodsManager>.Instance.GetGoodsIndex(curGoodsList[i].OrgName);

                if (!DataManager.CanHeCheng(orgIdIndex))
                {
                    curGoodsList.RemoveAt(i);
                }
            }
        }
		else if (PackageUseType == UIPackageUseTYPE.Auction){
			for (int i = curGoodsList.Count - 1; i >= 0; --i)
            {
				GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(curGoodsList[i].OrgName);
                // Keeps only goods with a nonzero auction state whose type is not 0, consumable or
                // quest and whose RecPrice is nonzero.
                if (!(curGoodsList[i].GetAuctionState()!=0)||
					gd.Type == 0 ||
					gd.Type == GOODS_TYPE.GT_CONSUMABLE ||  
					gd.Type == GOODS_TYPE.GT_QUEST ||
					gd.RecPrice == 0
					)
                {
                    curGoodsList.RemoveAt(i);
                }
            }
		}else if(PackageUseType ==UIPackageUseTYPE.DrawingCompose)
		{
			for (int i = curGoodsList.Count - 1; i >= 0; --i)
            {
				GoodsData _gd = UnitySingleton<GoodsManager>.Instance.GetGoods(curGoodsList[i].OrgName);
                // Keeps only goods whose SchemeType is nonzero.
                if (_gd.SchemeType==0)
                {
                    curGoodsList.RemoveAt(i);
                }
            }
		}

        ShowPageGoods();
    }

    void ShowPageGoods()
    {
        // Positions at or past the capacity for this page type draw as locked; positions inside it
        // but past the list end draw empty. With page 2, capacity 30 and 25 goods, slots 0 to 4
        // show goods 20 to 24, slots 5 to 9 are empty and slots 10 to 19 are locked with numbers
        // 31 to 40.
        int maxPackageNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMaxPackageNum(curShowType);
        for (int i = 0; i < OnePageNum; i++)
        {
            int tempPos = OnePageNum * (CurShowPage - 1) + i;
            if (tempPos >= maxPackageNum)
            { //没开锁
                item_packages[i].ShowLock(tempPos + 1, curShowType);
                continue;
            }

            {
                if (OnePageNum * (CurShowPage - 1) + i > curGoodsList.Count - 1)
                {
                    item_packages[i].ShowEmpty();
                    continue;
                }

                item_packages[i].gameObject.name = "Item_Goods" + curGoodsList[tempPos].ID;
                item_packages[i].SetData(curGoodsList[tempPos], curGoodsList[tempPos].Amount, false);
				switch(PackageUseType){
				case UIPackageUseTYPE.DrawingCompose:
					// Once UIDrawingCompose has both a quality and a level chosen, goods that
					// differ in either are greyed; a zero in either greys nothing here.
					if(UIDrawingCompose.curQuality!=0&&UIDrawingCompose.curLv!=0)
					{
						if(UIDrawingCompose.curQuality != curGoodsList[tempPos].GetQuality()
							||UIDrawingCompose.curLv!= curGoodsList[tempPos].GetLimitLvl())
						{
							item_packages[i].ShowGrey(true);
						}
					}
					break;
				case UIPackageUseTYPE.DECOMPOSE:
					break;
				}
            }
        }
    }

    void ShowGrey()
    {

    }

    private void UpdateCDTime()
    {
        for (int i = 0; i < OnePageNum; i++)
        {
            item_packages[i].UpCD();
        }
    }

    public void InitGoodsPosType(GoodsPosType type)
    {
        for (int i = 0; i < OnePageNum; i++)
        {
            item_packages[i].Init(type);
        }
    }
    void CheckGridTime(int index)
    {
	
    }
    /// <summary>
    /// Slot cooldowns are ticked first, then the static requests are handled in a fixed order:
    /// close, list reload, page redraw, page turn, use type, page type, and the unlock prompt.
    /// </summary>
    void FixedUpdate()
    {
        UpdateCDTime();
        if (bCloseThisUI)
        {
            bCloseThisUI = false; ;
            Hide();
        }
        if (bRefreshCurShow)
        {
            // The reload runs before the flag is cleared, and setting false skips the
            // notifications the setter sends for true.
            ShowGoods();
            bRefreshCurShow = false;
        }
        if (bRefreshPageData)
        {
            bRefreshPageData = false;
            ShowPageGoods();
        }
        if (PageType > 0)
        {
            if (PageType == 1)
            {
                PageUp();
            }
            else
            {
                PageDown();
            }
            PageType = 0;
        }
        if (refreshPakcageUseType)
        {
            refreshPakcageUseType = false;
            // Hides the decompose panel before applying the new use type, so every new use starts
            // outside decompose mode.
            uiDecompose.Hide();
            SetPackageUseType(PackageUseType);
        }
        if (ShowGType != PackageTYPE.NULL)
        {
            ShowPage(ShowGType,1);
            ShowGType = PackageTYPE.NULL;
        }

        if (WantUnlockEnd > 0)
        {
            // WantUnlockEnd carries the bag position to unlock; it moves into thisPackagePos,
            // which _SendUnLock later sends, and wantlockType must already name the page type.
            thisPackagePos = WantUnlockEnd;
            WantUnlockEnd = 0;

            _TryUnLockPackage();
        }

    }

    public void OnClick(string btnName)
    {
        switch (btnName)
        {
            case "ToggleGoods": ShowPage(PackageTYPE.P_Normal,1); break;
            case "btn_pageUp": PageUp(); break;
            case "btn_pageDown": PageDown(); break;
            case "Btn_Decompose":
                ShowDecompose();
                break;
            case "Btn_SortOut": TrySortOut(); break;
		case "Btn_Reset": 
			UIDrawingCompose.bReset = true; 
			break;				
		case "Btn_Sell": uisell.Show(); break;
        }
    }
    private int thisPackagePos = 0;
    /// <summary>
    /// Toggles decompose mode: leaving it reopens the role equipment window and returns slots to
    /// packet mode; entering it closes that window, shows the normal page and puts the slots in
    /// decompose mode. The use type is set directly, without refreshPakcageUseType, so
    /// SetPackageUseType does not run.
    /// </summary>
    public void ShowDecompose()
    {
        if (uiDecompose.gameObject.activeSelf)
        {
            uiDecompose.Hide();
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRoleEquip);
            objDecom.transform.FindChild("Label").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(100029);

            UI_Package.PackageUseType = (UIPackageUseTYPE.PACKAGE);
            InitGoodsPosType(GoodsPosType.Packet);
        }
        else
        {
            UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIRoleEquip);
            uiDecompose.Show();
            objDecom.transform.FindChild("Label").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(100059);
            ShowPage(PackageTYPE.P_Normal, 1);

            UI_Package.PackageUseType = (UIPackageUseTYPE.DECOMPOSE);
            InitGoodsPosType(GoodsPosType.Packet_Decompose);
        }
    }

    public void GoToUIVip()
    {
        ClearUnlockInfo();

        UIRechargeSyetem.wantOpenUI = UIRecSyetem_Type.VIP;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRechargeSystem);
    }

    /// <summary>
    /// Resets every part of the unlock prompt; with UnlockCostType back at 0, a later
    /// TrySendUnlockMsg sends nothing until a new prompt is built.
    /// </summary>
    public void ClearUnlockInfo()
    {
        wantlockType = PackageTYPE.NULL;
        thisPackagePos = 0;

        UnLockGemCost = 0;
        UnlockCostType = 0;
        PackageUseType = UIPackageUseTYPE.NULL;

        if (objUnLockTip != null)
        {
            objUnLockTip.SetActive(false);
        }
    }


    /// <summary>
    /// Chooses how to pay: holding at least the needed count of the unlock goods gives cost type 1;
    /// otherwise type 2 with a gem price of the per-item price times the shortfall. With a cost of
    /// 10, 4 held and a price of 5, that is (10 - 4) * 5 = 30; the label text then depends on
    /// whether coupons cover it.
    /// </summary>
    private void _TryUnLockPackage()
    {
        int needCount = 0;
        int unloclIndex =UnitySingleton<DataManager>.Instance.GetUnlockSuffid();
        long costCount = UnitySingleton<DataManager>.Instance.GetUnLockPackageCostGoodNum(wantlockType, thisPackagePos, out needCount); 

        uint haveCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(unloclIndex);

        PackageVipInfo pinfo = UnitySingleton<DataManager>.Instance.GetUnlockNextVipInfo(wantlockType);

        // The VIP hint shows only when a next VIP unlock step exists.
        labUnlockVipTip.gameObject.SetActive(pinfo!=null);

        labUnlockVipTip.text=pinfo==null? string.Empty:string.Format(UnitySingleton<DataManager>.Instance.GetString(100587),pinfo.level,pinfo.unlockCount);

        if (haveCount >= costCount)
        {
            UnlockCostType = 1;
            labUnlockTip.text = String.Format(UnitySingleton<DataManager>.Instance.GetString(100584), needCount, costCount);
        }
        else
        {
            UnlockCostType = 2;
            int costGem = (int)(UnitySingleton<DataManager>.Instance.GetNoGoodPrice(unloclIndex) * (costCount-haveCount));
            UnLockGemCost = costGem;
            if (GameCurrency.Coupons >= UnLockGemCost)
            {
                labUnlockTip.text = String.Format(UnitySingleton<DataManager>.Instance.GetString(100585), needCount, UnLockGemCost);
            }
            else
            {
                labUnlockTip.text = String.Format(UnitySingleton<DataManager>.Instance.GetString(100586), needCount, UnLockGemCost);
            }
        }

        objUnLockTip.SetActive(true);
    }

    private void _SendUnLock(byte useGem)
    {
        MSGC2S_CONTAINER_EXPAND msgc2s_container_expnad = new MSGC2S_CONTAINER_EXPAND();
        msgc2s_container_expnad.nUseGem = useGem;
        msgc2s_container_expnad.nExpandPosIndex = (byte)thisPackagePos;
        // Maps the page type to the container type byte: P_Normal 1, P_Equip 18, any other type 9.
        msgc2s_container_expnad.nType = (byte)(wantlockType == PackageTYPE.P_Normal ? 1 : (wantlockType == PackageTYPE.P_Equip ? 18 : 9));
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msgc2s_container_expnad));
    }

	//开始使用主货币解锁 或者使用副货币解锁
    public void TrySendUnlockMsg()
    {
        if (UnlockCostType == 1)
        {
            _SendUnLock(0);
        }
        else if (UnlockCostType == 2)
        {
            // Enough coupons or enough gems lets the request go with nUseGem 1; otherwise a
            // shortage tip for the gem currency goods is shown.
            if (GameCurrency.Coupons >= UnLockGemCost || GameCurrency.Gem>=UnLockGemCost)
            {
                _SendUnLock(1);
            }
            else
            {
                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex(CurrencyType.Gem), 0);
            }
        }

        ClearUnlockInfo();
    }

    //整理背包
    void TrySortOut()
    {
        // Seconds left of the 60-second cooldown, with server time divided by 1000 into seconds;
        // with a start of 1,000,000 and a time of 1,015,000 it gives 45, so no request is sent. A
        // start of 0 always allows sorting.
        int useTime = _ClearUpCDTime - (int)((Global.ServerTime - clearUpCDStartTime) / 1000);

        if (useTime <= 0)
        {
            MSGC2S_CLEARUPPACKET msgr = new MSGC2S_CLEARUPPACKET();
            msgr.nType = 0;
            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_CLEARUPPACKET>(msgr);
            clearUpCDStartTime = Global.ServerTime;
            // Starts a once-per-second LoopOne that updates the countdown text until
            // UpdateClearUpCD sees the cooldown expire and cancels it.
            InvokeRepeating("LoopOne", 0, 1);
        }
    }
    static ulong clearUpCDStartTime = 0;
    void UpdateClearUpCD()
    {
        int useTime = _ClearUpCDTime - (int)((Global.ServerTime - clearUpCDStartTime) / 1000);
        // Caps the displayed count at 99 seconds.
        useTime = useTime <= 99 ? useTime : 99;
        if (useTime > 0)
        {
            labSort.text = String.Format(UnitySingleton<DataManager>.Instance.GetString(160197), useTime);
        }
        else
        {
            // Expiry zeroes the start time, so LoopOne and Start stop driving the countdown.
            clearUpCDStartTime = 0;
            labSort.text = UnitySingleton<DataManager>.Instance.GetString(100030);
            CancelInvoke("LoopOne");
        }
    }
    void LoopOne()
    {
        if (clearUpCDStartTime > 0)
        {
            UpdateClearUpCD();
        }
    }

    void Start()
    {
        // A cooldown begun in an earlier opening restarts the countdown loop, cancelling first so
        // that only one repetition runs.
        if (clearUpCDStartTime > 0)
        {
            CancelInvoke("LoopOne");
            InvokeRepeating("LoopOne", 0.1f, 1f);
        }

    }

    /// <summary>
    /// Zeroes the sort cooldown, so the next sort is allowed at once.
    /// </summary>
    public static void ClearOnEnter()
    {
        clearUpCDStartTime = 0;
    }	
	
}
