/*
 * Drives a boss-selection window. Show sends the server requests, builds the component references
 * once, and opens a category through ShowByBType. ShowByBType moves the left highlight, starts a
 * background texture load, fetches that category's boss list and fills a pooled scroll list of
 * seven rows. Selecting a boss runs _ShowD, which requests the kill log, computes entry state in
 * DisposEnterInfo, and fills rewards, buttons and the model. Static fields act as a mailbox that
 * FixedUpdate drains each fixed step (WantShowBossID, NeedRefreshID, refreshAll, killLog). GoThis
 * and EnterXW act on the EnterErrorType and EnterNeedCost left by the last DisposEnterInfo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWorldBoss : UIWindow
{
    public UIWorldBoss()
    {
    }

    /// <summary>
    /// Resolves every child reference by path. The bInit guard makes later Show calls skip the
    /// lookups. It must run before ShowByBType, which dereferences tranSmal, sprBg, uiLog and the
    /// item pool, and OnInitializeItem ignores callbacks until bInit is set.
    /// </summary>
    private void InitComponent()
    {
        if (bInit)
            return;

        bInit = true;

        tranLeftC = transform.FindChild("ItemTog2/sprCheck");

        // Each Lock overlay is visible when FunctionCanUse returns false for the id that _OnClick
        // later checks for that button. btn_Boss_3 uses 10026, btn_Boss_4 uses 1024, btn_Boss_7
        // uses 1025 and btn_Boss_5 uses 1026. There they are checked again with true before
        // switching category.
        transform.FindChild("ItemTog2/btn_Boss_3/Lock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse(10026, false));
        transform.FindChild("ItemTog2/btn_Boss_4/Lock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse(1024, false));
        transform.FindChild("ItemTog2/btn_Boss_7/Lock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse(1025, false));
        transform.FindChild("ItemTog2/btn_Boss_5/Lock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse(1026, false));
        Transform tran3 = transform.FindChild("ObjDetail");
        //小toggle相关
        objSmallTog = tran3.FindChild("Toggle").gameObject;
        tranSmal = objSmallTog.transform.FindChild("CheckTogmark");
        // Slot i holds child ToggleS(i+1), so sub type s is found at tranSmallTog[s - 1]. The
        // array has tranSmallTogNum (6) entries, which bounds the valid sub types for category 2
        // to 1..6.
        for (int i = 0; i < tranSmallTog.Length; i++)
        {
            tranSmallTog[i] = objSmallTog.transform.FindChild("TogPanel/ToggleS" + (i + 1));
        }
        //底部
        objWorldDetail = tran3.gameObject;
        objTR = tran3.FindChild("ObjTR").gameObject;
        panelLog = objTR.transform.FindChild("PanelLog").GetComponent<UIPanel>();
        labLog = panelLog.transform.FindChild("LabKillLog").GetComponent<UILabel>();
        labLogType = objTR.transform.FindChild("LabLogType").GetComponent<UILabel>();
        labMineOrElite = objTR.transform.FindChild("LabMineOrElite").GetComponent<UILabel>();

        objMustReward = tran3.FindChild("ObjMustReward").gameObject;
        gridMust = objMustReward.transform.FindChild("GridReard").GetComponent<UIGrid>();
        // The loop bound of 4 matches the itemMustReards array length and SetMustGoodShow's loop;
        // the children must be named Item_MReward_1 to Item_MReward_4.
        for (int i = 0; i < 4; i++)
        {
            itemMustReards[i] = gridMust.transform.FindChild("Item_MReward_" + (i + 1)).GetComponent<Item_Good>();
        }

        labShengyu = tran3.FindChild("LabShengyu").GetComponent<UILabel>();

        objRewards = tran3.FindChild("Rewards").gameObject;
        // Eight reward slots, matching the rewards array and the loop in _ShowD; extra goods
        // beyond eight are never shown.
        for (int i = 0; i < 8; i++)
        {
            rewards[i] = objRewards.transform.FindChild("Item_Reward_" + (i + 1)).GetComponent<Item_Good>();
        }

        objIsNoReward = tran3.FindChild("ObjNoR").gameObject;

        btnGZ = tran3.FindChild("BtnGZ").gameObject;
        objIsGZ = tran3.FindChild("BtnGZ/Check").gameObject;
        labGZ = tran3.FindChild("BtnGZ/LabGZ").GetComponent<UILabel>();

        labEnterTip = tran3.FindChild("LabEnterTip").GetComponent<UILabel>();
        labEnNumTip = tran3.FindChild("LabPLTip").GetComponent<UILabel>();
        //右边
        models = tran3.FindChild("ModelPos/MPos").GetComponent<Item_UIModelShow>();
        btnVipGo = tran3.FindChild("Btn_VipEnter").gameObject;
        objNormalGo = tran3.FindChild("Btn_Enter").gameObject;
        sprBg = tran3.FindChild("SprBg").GetComponent<UITexture>();

        sprVipGo = btnVipGo.transform.FindChild("SpriteVip").GetComponent<UISprite>();

        //滚动消息
        uiPanel = tran3.FindChild("PanelList").GetComponent<UIPanel>();
        panelView = uiPanel.GetComponent<UIScrollView>();
        myWrap = uiPanel.GetComponent<UIMyWrapContent>();
        // The wrap content is initialised before OnInitializeItem is attached as its item
        // callback. That callback refills rows using curMoveNum, which ShowUIListData sets.
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;
        springP = uiPanel.GetComponent<SpringPanel>();
        // Builds the pool of MaxItemNum (7) rows named Item_WBoss_1..7. OnInitializeItem parses
        // the trailing number of these names back into an index into items, so the names and order
        // must stay in step.
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i] = panelView.transform.FindChild("Item_WBoss_" + (i + 1)).GetComponent<Item_WorldBossInfo>();
        }
        //小界面
        objXW = transform.FindChild("UIEnterXW").gameObject;
        labXWInfo = objXW.transform.FindChild("LabInfo").GetComponent<UILabel>();
        labXWCostInfo = objXW.transform.FindChild("LabCostInfo").GetComponent<UILabel>();
        itemXW = objXW.transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();
        // itemXW is set up once here; DisposEnterInfo only changes its goods and counts for
        // categories 3, 7 and 8.
        itemXW.Init(GoodsPosType.OtherDefault, true);
        objVipUI = transform.FindChild("UIShowVIP").gameObject;
        //kill Log
        uiLog = transform.FindChild("UIWorldLog").GetComponent<UIWorldLog>();

        //特殊Boss
        objSL = tran3.FindChild("slToggle").gameObject;
        tranSL = objSL.transform.FindChild("CheckTogmark");
        for (int i = 0; i < tranSLTog.Length; i++)
        {
            // Slot i holds ToggleSL(i+1); category 8 therefore accepts sub types 1 and 2, the two
            // entries of tranSLTog.
            tranSLTog[i] = objSL.transform.FindChild("TogPanel/ToggleSL" + (i + 1));
        }

        objShowTime = tran3.FindChild("ObjTime").gameObject;
        labBossNum = tran3.FindChild("LabslBossNum").GetComponent<UILabel>();
    }

    /// <summary>
    /// bT is the category (1, 2, 3, 4, 5, 7 or 8 from _OnClick), and sT is a sub tab used only by
    /// categories 2 and 8, where 0 means the first tab. Repeating the current pair returns at once,
    /// so no texture reload or list rebuild happens. Example: in category 2, tab 1, clicking
    /// ToggleS3 sets CurShowSType to 3, moves tranSmal under tranSmallTog[2], and sets mjTex to
    /// "mijing_03".
    /// </summary>
    private void ShowByBType(int bT, int sT)
    {
        if (bT == CurShowWorldType && sT == CurShowSType)
            return;

        objSmallTog.SetActive(bT == 2);
        objSL.SetActive(bT == 8);
        if (bT == 2)
        {
            // This second check only matters when bT changed but CurShowSType still holds the
            // other category's tab. _OnClick clears CurShowSType before opening categories 2 and 8
            // so that this check does not return before the list is rebuilt.
            if (sT == CurShowSType && sT != 0)
                return;

            if (sT == 0)
            {
                CurShowSType = 1;
            }
            else
            {
                CurShowSType = sT;
            }

            // Reparenting the marker and zeroing its local position centres it on the chosen
            // toggle. CurShowSType must be 1..6 here, or 1..2 in the branch for 8, or the array
            // index fails.
            tranSmal.parent = tranSmallTog[CurShowSType - 1];
            tranSmal.localPosition = Vector3.zero;
        }
        else if (bT == 8)
        {
            if (sT == CurShowSType && sT != 0)
                return;

            if (sT == 0)
            {
                CurShowSType = 1;
            }
            else
            {
                CurShowSType = sT;
            }
            tranSL.parent = tranSLTog[CurShowSType - 1];
            tranSL.localPosition = Vector3.zero;
        }
        else
        {
            // Categories without sub tabs pass sub type 0 to GetMyBossList.
            CurShowSType = 0;
        }
        CurShowWorldType = bT;

        sprBg.gameObject.SetActive(bT == 2);
        if (bT == 2)
        {
            if (sT == 0)
            {
                // String concatenation gives "mijing_01" for the default tab and "mijing_0" plus
                // sT otherwise, so tab 4 maps to "mijing_04".
                mjTex = "mijing_0" + 1;
            }
            else
            {
                mjTex = "mijing_0" + sT;
            }
        }


        // The load starts for every category with whatever mjTex currently holds. LoadedHander
        // applies the result only if its name still equals mjTex, so a texture for a tab that was
        // left before loading finished is discarded. sprBg is hidden for every category except 2.
        UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadTexture(mjTex, LoadedHander));
        // The highlight moves in rows of 90 units. The default case puts type 1 at 0, type 2 at
        // -90 and type 3 at -180. The explicit cases place 5 at -270, 8 at -360, 7 at -450 and 4
        // at -540, so the row order on screen is not the type number order.
        switch (bT)
        {
            case 4:
                {
                    tranLeftC.localPosition = new Vector3(0, -90 * 5 - 90, 0);
                    break;
                }
            case 5:
                {
                    tranLeftC.localPosition = new Vector3(0, -90 * 2 - 90, 0);
                    break;
                }
            case 7:
                {
                    tranLeftC.localPosition = new Vector3(0, -90 * 4 - 90, 0);
                    break;
                }
            case 8:
                {
                    tranLeftC.localPosition = new Vector3(0, -90 * 3 - 90, 0);
                    break;
                }
            default:
                {
                    tranLeftC.localPosition = new Vector3(0, -90 * (CurShowWorldType - 1), 0);
                    break;
                }
        }

        // Category 4 shows UIWorldLog in place of the detail panel and leaves showList untouched.
        // Every other category refetches the list and reselects a boss through ShowUIFirst.
        if (bT != 4)
        {
            objWorldDetail.SetActive(true);
            showList.Clear();
            uiLog.Hide();
            showList = UnitySingleton<DataManager>.Instance.GetMyBossList(CurShowWorldType, CurShowSType);
            ShowUIFirst();
        }
        else
        {
            uiLog.Show();
            objWorldDetail.SetActive(false);
        }
    }

    private void LoadedHander(AssetBundleLoadAssetOperation request)
    {
        // The Unity null check makes a callback that arrives after this window was destroyed do
        // nothing.
        if (this != null)
        {
            if (request != null)
            {
                Texture mTex = request.GetAsset<Texture>();
                if (mTex != null)
                {
                    // Only a texture whose name matches the current mjTex is shown. Others are
                    // destroyed with allowDestroyingAssets true, which Unity requires for removing
                    // a loaded asset.
                    if (mTex.name == mjTex)
                    {
                        sprBg.mainTexture = mTex;
                        sprBg.enabled = true;
                    }
                    else
                    {
                        GameObject.DestroyImmediate(mTex, true);
                    }
                }
            }
        }
    }

    //首次显示界面
    private void ShowUIFirst()
    {
        // Selects the boss nearest the player's level and shows it, then picks the first list row
        // so that the selection sits a few rows down. FindBossInListPos is 1-based, so with 12
        // bosses and the selection at index 8 (position 9), startNum is 9 - 3 = 6. The rows then
        // show showList[6..11] and the seventh row is hidden. Position 2 gives -1, which clamps to
        // 0.
        int startNum = 0;
        if (showList.Count > 0)
        {
            MyBossInfo nearMbi = FindMyNearBossInfo();
            _ShowD(nearMbi);

            int moveNum = 3;
            int foundBossPos;
            // CurShowBossID was just set by _ShowD from nearMbi, so this finds the boss chosen
            // above. It stays -1 if nothing was shown.
            foundBossPos = FindBossInListPos(CurShowBossID);
            if (showList.Count > MaxItemNum && foundBossPos > 0)
            {
                startNum = foundBossPos - moveNum <= 0 ? 0 : (foundBossPos - moveNum);
            }
        }
        ShowUIListData(startNum);
    }

    public override void Show()
    {
        // Order matters: the country variable and status requests go out first, then InitComponent
        // must run before ShowByBType touches any component.
        SendCountryData();
        SendSLCountryData();
        InitComponent();
        RequestAllData();
        // wantShowType is set from SetGoWayInfo and consumed once. It is reset to 0 so that the
        // next plain open falls back to category 1.
        if (wantShowType > 0)
        {
            ShowByBType(wantShowType, 0);
            wantShowType = 0;
        }
        else
        {
            ShowByBType(1, 0);
        }
    }

    void RequestAllData()
    {
        //请求全部服务器信息（凲级,固定坐标开放级，Vip级）
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_BOSS_STATUS>();
    }

    /// <summary>
    /// Rebuilds the entry label and the entry state for mbi in the current category. EnterErrorType
    /// meanings as used here: 0 can enter, 1 VIP too low, 2 neither gems nor coupons cover the
    /// cost, 4 no entries left. Value 5 depends on the category: in 2 it means the cost can be paid
    /// and needs confirmation, and in 7 it means the level is too low. Categories 1 and 5 only set
    /// labels.
    /// </summary>
    void DisposEnterInfo(MyBossInfo mbi)
    {
        EnterErrorType = 0;
        string vipTip = string.Empty;
        labBossNum.gameObject.SetActive(false);
        objShowTime.SetActive(false);
        switch (CurShowWorldType)
        {
            case 1:
                {
                    var tireTemp = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("BossTired");
                    labEnNumTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500053), tireTemp, UnitySingleton<DataManager>.Instance.GetWorldBossMaxTired());
                }
                break;
            case 2:
                {
                    labEnNumTip.text = UnitySingleton<DataManager>.Instance.GetString(500057);
                    // Example for category 2: NeedVipLv 2, VipForceLv 5, CostGem 100, VIP 3, Gem
                    // 50, Coupons 120. The VIP check passes. Coupons cover 100, so the result is 5
                    // rather than 2, and vipTip shows 5 and 100 with EnterNeedCost set to 100. If
                    // VIP were 1, the error would stay 1 from the first check.
                    if (mbi.NeedVipLv > MyVip.VipRealLV)
                    {
                        EnterErrorType = 1;
                        if (mbi.CostGem > 0)
                            vipTip = string.Format(UnitySingleton<DataManager>.Instance.GetString(500055), mbi.NeedVipLv);
                    }
                    if (mbi.VipForceLv > 0 && MyVip.VipRealLV < mbi.VipForceLv && mbi.CostGem > 0)
                    {
                        if (mbi.NeedVipLv <= MyVip.VipRealLV && mbi.CostGem > 0 && GameCurrency.Gem < mbi.CostGem && GameCurrency.Coupons < mbi.CostGem)
                        {
                            EnterErrorType = 2;//钻石不足的情况
                        }
                        //代金券
                        else if (mbi.NeedVipLv <= MyVip.VipRealLV && mbi.CostGem > 0)
                        {
                            if (GameCurrency.Gem >= mbi.CostGem || GameCurrency.Coupons >= mbi.CostGem)
                            {
                                EnterErrorType = 5;
                            }
                        }
                        vipTip = string.Format(UnitySingleton<DataManager>.Instance.GetString(500056), mbi.VipForceLv, mbi.CostGem);
                        EnterNeedCost = mbi.CostGem;
                    }
                }
                break;
            case 3:
                {
                    int myEnNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("day_entercount_room_904");
                    // Remaining entries are the config base plus the VIP bonus at index 51 minus
                    // today's count. For example, 2 + 1 - 3 = 0, which sets error 4.
                    int leftEnNum = UnitySingleton<DataManager>.Instance.bossConfig.EnterXWNum + MyVip.GetVipCountByIndex(51) - myEnNum;
                    labEnNumTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500054), leftEnNum);
                    if (leftEnNum == 0)
                    {
                        EnterErrorType = 4;
                    }
                    // The cost row is looked up for the next entry (count + 1). When the held
                    // stuff is short, the shortfall is priced. Example: stuffCout 3, held 1, price
                    // 20 gives (3 - 1) * 20 = 40 in EnterNeedCost. The guard keeps the unsigned
                    // subtraction from going below zero.
                    XWCostInfo xwCost = UnitySingleton<DataManager>.Instance.GetXWCost(myEnNum + 1);
                    if (xwCost != null)
                    {
                        labXWInfo.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500058), xwCost.stuffCout);
                        uint stuffNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(xwCost.stuffID);
                        XUStuffID = xwCost.stuffID;
                        labXWCostInfo.text = string.Empty;
                        itemXW.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(xwCost.stuffID));
                        itemXW.SetNumShow(xwCost.stuffCout, (int)stuffNum);
                        if (stuffNum < xwCost.stuffCout)
                        {
                            EnterNeedCost = (int)((xwCost.stuffCout - stuffNum) * UnitySingleton<DataManager>.Instance.GetNoGoodPrice(xwCost.stuffID));
                            labXWCostInfo.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500059), EnterNeedCost);
                        }
                    }

                }
                break;
            case 5:
                {
                    labEnNumTip.text = string.Empty;
                    if (mbi.MineMaxSJ != 0)
                    {
                        int currSJ = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(mbi.MineCurrSJScript);
                        string str = string.Format("{0}/{1}", currSJ, mbi.MineMaxSJ);
                        // The count is white while under the cap and red at or above it, so 3/5 is
                        // white and 5/5 is red.
                        if (currSJ < mbi.MineMaxSJ)
                        {
                            str = MyColor.SetColor(str, EMyColor.White);

                        }
                        else
                        {
                            str = MyColor.SetColor(str, EMyColor.Red);
                        }

                        labEnNumTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531957), str, mbi.MineMaxSJ);
                    }
                    // When EliteCurrBoScript is set, this text replaces the mine text written just
                    // above.
                    if (!string.IsNullOrEmpty(mbi.EliteCurrBoScript))
                    {
                        int currSJ = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(mbi.EliteCurrBoScript);
                        labEnNumTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900117), currSJ, UnitySingleton<DataManager>.Instance.GetMineBossMaxTired());
                    }

                }
                break;
            case 7://个人
                {
                    int myEnNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("room_geren_boss");
                    int leftEnNum = MyVip.GetVipCountByIndex(56) - myEnNum;
                    strGRBossTip = string.Empty;
                    labEnNumTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500226), leftEnNum);
                    if (leftEnNum == 0)
                    {
                        EnterErrorType = 4;//不能进
                    }
                    //Vip不足
                    if (MyVip.VipRealLV < mbi.NeedVipLv)
                    {
                        EnterErrorType = 1;
                        strGRBossTip = string.Format(UnitySingleton<DataManager>.Instance.GetString(500228), mbi.NeedVipLv);
                    }
                    //等级不足
                    if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < mbi.BossEnterLv)
                    {
                        EnterErrorType = 5;
                        strGRBossTip = string.Format(UnitySingleton<DataManager>.Instance.GetString(500229), Helper.GetGameLevelCNShow(mbi.BossEnterLv));
                    }
                    XWCostInfo grBOSSCost = UnitySingleton<DataManager>.Instance.GetGRBossCost(myEnNum + 1);
                    if (grBOSSCost != null)
                    {
                        labXWInfo.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500227), grBOSSCost.stuffCout);
                        uint stuffNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(grBOSSCost.stuffID);
                        XUStuffID = grBOSSCost.stuffID;
                        labXWCostInfo.text = string.Empty;
                        itemXW.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(grBOSSCost.stuffID));
                        itemXW.SetNumShow(grBOSSCost.stuffCout, (int)stuffNum);
                        if (stuffNum < grBOSSCost.stuffCout)
                        {
                            EnterNeedCost = (int)((grBOSSCost.stuffCout - stuffNum) * UnitySingleton<DataManager>.Instance.GetNoGoodPrice(grBOSSCost.stuffID));
                            labXWCostInfo.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500059), EnterNeedCost);
                        }
                    }

                }
                break;
            case 8:
                {
                    int myEnNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("day_entercount_room_1002");
                    int myEnTired = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("BossTired_SLZJ");
                    // Remaining entries use config enterSLNum plus VIP index 57 minus today's
                    // count. The same sum is recomputed at the zero check below. labBossNum
                    // separately shows slBoosNum plus VIP index 58 minus BossTired_SLZJ.
                    labEnNumTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500054), UnitySingleton<DataManager>.Instance.bossConfig.enterSLNum + MyVip.GetVipCountByIndex(57) - myEnNum);
                    objShowTime.SetActive(!(mbi.BMineOrElite == 6));
                    labBossNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900289), UnitySingleton<DataManager>.Instance.bossConfig.slBoosNum + MyVip.GetVipCountByIndex(58) - myEnTired);
                    labBossNum.gameObject.SetActive(true);

                    if ((UnitySingleton<DataManager>.Instance.bossConfig.enterSLNum + MyVip.GetVipCountByIndex(57) - myEnNum) == 0)
                    {
                        EnterErrorType = 4;//不能进
                    }
                    SLCostInfo slCost = UnitySingleton<DataManager>.Instance.GetSLCost(myEnNum + 1);
                    if (slCost != null)
                    {
                        labXWInfo.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900292), slCost.stuffCout);
                        uint stuffNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(slCost.stuffID);
                        XUStuffID = slCost.stuffID;
                        labXWCostInfo.text = string.Empty;
                        itemXW.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(slCost.stuffID));
                        itemXW.SetNumShow(slCost.stuffCout, (int)stuffNum);
                        if (stuffNum < slCost.stuffCout)
                        {
                            EnterNeedCost = (int)((slCost.stuffCout - stuffNum) * UnitySingleton<DataManager>.Instance.GetNoGoodPrice(slCost.stuffID));
                            labXWCostInfo.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500059), EnterNeedCost);
                        }
                    }

                }
                break;
        }
        // vipTip is only filled in category 2, so every other category clears labEnterTip.
        labEnterTip.text = vipTip;

    }

    void ShowDetail(int bossID)
    {
        // The guard skips a redraw when the same boss is picked again. FixedUpdate's NeedRefreshID
        // path zeroes CurShowBossID first to force one.
        if (bossID == CurShowBossID)
            return;

        CurShowBossID = bossID;

        MyBossInfo mbi = UnitySingleton<DataManager>.Instance.GetMyBOSSInfo(bossID);
        _ShowD(mbi);
    }

    //请求击杀记录
    void RequestKillLog(uint index)
    {
        // The reply is read from the static killLog in FixedUpdate, which draws it only if its
        // ucIndex still equals CurShowBossID; replies for a boss no longer shown are dropped.
        MSGC2S_BOSS_DEATHLOG cs = new MSGC2S_BOSS_DEATHLOG();
        cs.ucIndex = index;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(cs));
    }

    void _ShowD(MyBossInfo mbi)
    {
        // A null info leaves the previous boss and all panels as they were.
        if (mbi == null)
            return;
        // CurrMbiInfo is kept for FixedUpdate, which uses it to decide whether the received kill
        // log text is cleared.
        CurrMbiInfo = mbi;
        RequestKillLog((uint)mbi.Index);

        CurShowBossID = mbi.Index;
        // Both are cleared before DisposEnterInfo so that a cost or error from the previously
        // shown boss is not carried over. Categories 1 and 5 never set them again.
        EnterNeedCost = 0;
        EnterErrorType = 0;
        //进入消耗
        DisposEnterInfo(mbi);

        BossOrgName = mbi.OrcName;
        labLog.text = string.Empty;
        // Resets the log scroll area to its starting offset and position so a new log starts at
        // the top.
        panelLog.clipOffset = Vector3.zero;
        panelLog.transform.localPosition = new Vector3(-89, 176);

        // Type 3 swaps the kill-log area for the must-reward grid; every other type shows the log
        // area.
        objTR.SetActive(mbi.BMineOrElite != 3);
        objMustReward.SetActive(mbi.BMineOrElite == 3);


        switch (mbi.BMineOrElite)
        {
            case 0:
                {
                    labLogType.text = UnitySingleton<DataManager>.Instance.GetString(500087);
                    labMineOrElite.text = string.Empty;
                    labShengyu.text = string.Empty;
                }
                break;
            case 1:
                {
                    labLogType.text = UnitySingleton<DataManager>.Instance.GetString(531954);
                    labMineOrElite.text = UnitySingleton<DataManager>.Instance.GetString(531951);
                    // The remaining-count text uses SYKS_SYSJ and appears when MineScript is
                    // non-empty or the counter is still -1. Case 2 below follows the same rule
                    // with SYKS_SYJYG.
                    labShengyu.text = (!string.IsNullOrEmpty(mbi.MineScript) || SYKS_SYSJ == -1) ? string.Format(UnitySingleton<DataManager>.Instance.GetString(531952), SYKS_SYSJ) : string.Empty;
                }
                break;
            case 2:
                {
                    labLogType.text = UnitySingleton<DataManager>.Instance.GetString(531955);
                    labMineOrElite.text = UnitySingleton<DataManager>.Instance.GetString(531953);
                    labShengyu.text = (!string.IsNullOrEmpty(mbi.MineScript) || SYKS_SYJYG == -1) ? string.Format(UnitySingleton<DataManager>.Instance.GetString(531956), SYKS_SYJYG) : string.Empty;
                }
                break;
            case 3:
                {
                    labShengyu.text = string.Empty;

                    SetMustGoodShow(mbi.MustGoods);
                }
                break;
            case 4:
                {
                    labLogType.text = UnitySingleton<DataManager>.Instance.GetString(11100047);
                    labMineOrElite.text = UnitySingleton<DataManager>.Instance.GetString(11100045);
                    if (mbi.MapID == 1002)
                    {
                        // Map 1002 reads the counters ending in 1 and map 1402 the counters ending
                        // in 2. Text appears only when SLScript is non-empty and the counter
                        // differs from -1.
                        labShengyu.text = (!string.IsNullOrEmpty(mbi.SLScript) && SYKS_SLbx1 != -1) ? string.Format(UnitySingleton<DataManager>.Instance.GetString(900294), SYKS_SLbx1) : string.Empty;
                    }
                    if (mbi.MapID == 1402)
                    {
                        labShengyu.text = (!string.IsNullOrEmpty(mbi.SLScript) && SYKS_SLbx2 != -1) ? string.Format(UnitySingleton<DataManager>.Instance.GetString(900294), SYKS_SLbx2) : string.Empty;
                    }
                }
                break;
            case 5:
                {
                    labLogType.text = UnitySingleton<DataManager>.Instance.GetString(11100048);
                    labMineOrElite.text = UnitySingleton<DataManager>.Instance.GetString(11100046);
                    if (mbi.MapID == 1002)
                    {
                        labShengyu.text = (!string.IsNullOrEmpty(mbi.SLScript) && SYKS_SLjy1 != -1) ? string.Format(UnitySingleton<DataManager>.Instance.GetString(900295), SYKS_SLjy1) : string.Empty;
                    }
                    if (mbi.MapID == 1402)
                    {
                        labShengyu.text = (!string.IsNullOrEmpty(mbi.SLScript) && SYKS_SLjy2 != -1) ? string.Format(UnitySingleton<DataManager>.Instance.GetString(900295), SYKS_SLjy2) : string.Empty;
                    }
                }

                break;
            case 6:
                {
                    labLogType.text = UnitySingleton<DataManager>.Instance.GetString(500087);
                    labMineOrElite.text = string.Empty;
                    labShengyu.text = string.Empty;

                }
                break;
            default:
                {
                    labLogType.text = string.Empty;
                    labMineOrElite.text = string.Empty;
                    labShengyu.text = string.Empty;
                }
                break;
        }


        // Fills up to eight slots; slots past the goods count are emptied. With 3 goods, slots 0
        // to 2 get data and 3 to 7 call ShowEmpty.
        if (mbi.goodsitem.Count > 0)
        {
            objRewards.SetActive(true);
            for (int i = 0; i < 8; i++)
            {
                if (i < mbi.goodsitem.Count)
                {
                    rewards[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(mbi.goodsitem[i].Index), mbi.goodsitem[i].num);
                }
                else
                {
                    rewards[i].ShowEmpty();
                }
            }
        }
        else
        {
            objRewards.SetActive(false);
        }

        // The marker appears once the player's level is above MaxRewardLv.
        objIsNoReward.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel > mbi.MaxRewardLv);

        // For any NeedVipLv of zero or above, exactly one of the two enter buttons is active. Type
        // 3 always uses the normal button.
        btnVipGo.SetActive(mbi.NeedVipLv > 0 && mbi.BMineOrElite != 3);
        objNormalGo.SetActive(mbi.NeedVipLv == 0 || mbi.BMineOrElite == 3);
        sprVipGo.enabled = (mbi.VipForceLv > 0);

        if (mbi.VipForceLv > 0)
        {
            sprVipGo.spriteName = "V" + Helper.IntToString(mbi.VipForceLv, 2);
            sprVipGo.MakePixelPerfect();
        }

        btnGZ.SetActive(mbi.bCanGZ == 1);
        BossServerInfo bInfo = UnitySingleton<ActiveManager>.Instance.GetBossServerData((uint)mbi.Index);
        // bGZ mirrors the server flag for this boss. SetGZ sends its inverse, and the label and
        // check mark change only when _ShowD runs again.
        bGZ = bInfo.bIsinterest == 1;
        labGZ.text = bGZ == false ? UnitySingleton<DataManager>.Instance.GetString(500064) : UnitySingleton<DataManager>.Instance.GetString(500065);
        objIsGZ.SetActive(bGZ);
        NeedVipLv = mbi.NeedVipLv;
        //右边模型
        models.ShowModel(mbi.ModelID, mbi.PosY, mbi.fScale, 0, 8, 180, false);
    }

    //关注设置
    public void SetGZ()
    {
        // Requests the opposite of the current bGZ for CurShowBossID; local state is left
        // unchanged here.
        MSGC2S_SETINTREST cs = new MSGC2S_SETINTREST();
        cs.ucIndex = (uint)CurShowBossID;
        cs.bIsinterest = bGZ ? (byte)0 : (byte)1;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(cs));
    }

    public void CloseXW()
    {
        objXW.gameObject.SetActive(false);
    }

    void SetMustGoodShow(List<GoodsItemInfo> goods)
    {
        // Shows one slot per goods entry up to four and hides the rest. Setting repositionNow
        // makes the UIGrid relay out only the active slots.
        for (int i = 0; i < 4; i++)
        {
            if (i < goods.Count)
            {
                itemMustReards[i].gameObject.SetActive(true);
                itemMustReards[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(goods[i].Index), goods[i].num);
            }
            else
            {
                itemMustReards[i].gameObject.SetActive(false);
            }

        }

        gridMust.repositionNow = true;
    }

    int FindBossInListPos(int iID)
    {
        // Returns a 1-based position, or -1 when absent. Position 0 never occurs, so ShowUIFirst's
        // test for greater than 0 means "found".
        for (int i = 0; i < showList.Count; i++)
        {
            if (showList[i].Index == iID)
            {
                return i + 1;
            }
        }
        return -1;
    }

    MyBossInfo FindMyNearBossInfo()
    {
        int myLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;
        //变小查较大
        MyBossInfo resultMbi = null;
        // Keeps the last entry whose BossEnterLv the player meets; for a list in ascending level
        // order that is the highest one allowed. Example: levels 10, 30, 50 with player level 40
        // gives the 30 entry. Level 5 matches none and falls back to the first entry, and an empty
        // list yields null.
        for (int i = 0; i < showList.Count; i++)
        {
            if (myLv >= showList[i].BossEnterLv)
            {
                resultMbi = showList[i];
            }
        }

        if (resultMbi == null && showList.Count > 0)
        {
            return showList[0];
        }
        return resultMbi;
    }

    void CheckAllItem()
    {
        // Passes the current boss id to every pooled row; RefreshItem below does the same with
        // RefreshMe.
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].CheckMe(CurShowBossID);
        }
    }

    void RefreshItem()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].RefreshMe(CurShowBossID);
        }
    }

    void ShowUIListData(int showItemPos)
    {
        // curMoveNum remembers the start row for OnInitializeItem. The wrap bounds follow from the
        // list size. Example: 12 entries starting at 6 give minIndex 1 - 12 + 6 = -5 and maxIndex
        // 6.
        curMoveNum = showItemPos;
        myWrap.minIndex = (1 - showList.Count) + showItemPos;
        myWrap.maxIndex = (0) + showItemPos;
        // With more than seven entries, each row i shows showList[i + showItemPos] and rows past
        // the end are hidden. With seven or fewer, the rows map one to one from index 0 and the
        // rest are hidden. In both cases rows are restacked at -itemSize * i.
        if (showList.Count > MaxItemNum)//超过默认个数，赋值
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                items[i].transform.localPosition = new Vector3(0, (-myWrap.itemSize * i), 0);
                if ((i + showItemPos) < showList.Count)
                {
                    items[i].SetData(showList[i + showItemPos], CurShowBossID);
                }
                else
                {
                    items[i].Hide();
                }
            }
            panelView.ResetPosition();
        }
        else
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].transform.localPosition = new Vector3(0, (-myWrap.itemSize * i), 0);
                if (i >= showList.Count)
                {
                    items[i].Hide();
                }
                else
                {
                    items[i].SetData(showList[i], CurShowBossID);
                }
            }
            panelView.ResetPosition();
        }

        // Returns the scroll panel to its fixed start position with no clip offset. The
        // SpringPanel is disabled so that a pending spring motion does not pull it away again.
        uiPanel.transform.localPosition = new Vector3(488f, 235f, 0f);
        uiPanel.clipOffset = Vector2.zero;
        springP.enabled = false;

        myWrap.MyUpdate();

    }


    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Lists with fewer than eight entries are fully covered by the static rows from
        // ShowUIListData, so the callback leaves them alone.
        if (showList.Count < 8 || !bInit)
            return;

        if (go.name.StartsWith("Item_WBoss_"))
        {
            int curItem = 0;
            int.TryParse(go.name.Replace("Item_WBoss_", string.Empty), out curItem);
            // The row is found by its name: "Item_WBoss_3" gives items[2]. The list index is
            // -(realIndex - curMoveNum). With curMoveNum 6 and realIndex -2 that is 8, so the row
            // shows showList[8]. A positive result such as realIndex 7 hides the row.
            int specialI = realIndex - curMoveNum;
            if (0 < specialI)
            {
                items[curItem - 1].Hide();
                return;
            }
            specialI = Mathf.Abs(specialI);
            if (showList.Count > specialI)
            {
                items[curItem - 1].SetData(showList[specialI], CurShowBossID);
            }
        }
    }

    void SendCountryData()
    {
        // Sends one MSGC2S_COUNTRY_GETVAR per variable name, both with clientparam 187; nothing
        // here waits for the reply.
        MSGC2S_COUNTRY_GETVAR cs1 = new MSGC2S_COUNTRY_GETVAR();
        cs1.clientparam = 187;
        cs1.szVarName = "SYKS_dashuijing";
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(cs1));
        MSGC2S_COUNTRY_GETVAR cs2 = new MSGC2S_COUNTRY_GETVAR();
        cs2.clientparam = 187;
        cs2.szVarName = "SYKS_jingyingguai";
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(cs2));
    }
    void SendSLCountryData()
    {
        // Sends fourteen variable requests, each with clientparam 187 and its own name, and none
        // waits for a reply.
        MSGC2S_COUNTRY_GETVAR cs1 = new MSGC2S_COUNTRY_GETVAR();
        cs1.clientparam = 187;
        cs1.szVarName = "SHILIE_boss1";
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(cs1));

        MSGC2S_COUNTRY_GETVAR cs2 = new MSGC2S_COUNTRY_GETVAR();
        cs2.clientparam = 187;
        cs2.szVarName = "SHILIE_boss2";
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(cs2));

        MSGC2S_COUNTRY_GETVAR cs3 = new MSGC2S_COUNTRY_GETVAR();
        cs3.clientparam = 187;
        cs3.szVarName = "SHILIE_boss3";
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(cs3));

        MSGC2S_COUNTRY_GETVAR cs4 = new MSGC2S_COUNTRY_GETVAR();
        cs4.clientparam = 187;
        cs4.szVarName = "SHILIE_boss4";
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(cs4));

        MSGC2S_COUNTRY_GETVAR cs5 = new MSGC2S_COUNTRY_GETVAR();
        cs5.clientparam = 187;
        cs5.szVarName = "SHILIE_boss5";
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(cs5));

        MSGC2S_COUNTRY_GETVAR cs6 = new MSGC2S_COUNTRY_GETVAR();
        cs6.clientparam = 187;
        cs6.szVarName = "SHILIE_boss6";
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(cs6));

        MSGC2S_COUNTRY_GETVAR cs7 = new MSGC2S_COUNTRY_GETVAR();
        cs7.clientparam = 187;
        cs7.szVarName = "SHILIE_boss7";
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(cs7));

        MSGC2S_COUNTRY_GETVAR cs8 = new MSGC2S_COUNTRY_GETVAR();
        cs8.clientparam = 187;
        cs8.szVarName = "SHILIE_boss8";
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(cs8));

        MSGC2S_COUNTRY_GETVAR cs9 = new MSGC2S_COUNTRY_GETVAR();
        cs9.clientparam = 187;
        cs9.szVarName = "SHILIE_baoxiang1";
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(cs9));

        MSGC2S_COUNTRY_GETVAR cs10 = new MSGC2S_COUNTRY_GETVAR();
        cs10.clientparam = 187;
        cs10.szVarName = "SHILIE_baoxiang2";
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(cs10));

        MSGC2S_COUNTRY_GETVAR cs11 = new MSGC2S_COUNTRY_GETVAR();
        cs11.clientparam = 187;
        cs11.szVarName = "SHILIE_jingying1";
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(cs11));

        MSGC2S_COUNTRY_GETVAR cs12 = new MSGC2S_COUNTRY_GETVAR();
        cs12.clientparam = 187;
        cs12.szVarName = "SHILIE_jingying2";
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(cs12));

        MSGC2S_COUNTRY_GETVAR cs13 = new MSGC2S_COUNTRY_GETVAR();
        cs13.clientparam = 187;
        cs13.szVarName = "SHILIE_suijiboss";
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(cs13));

        MSGC2S_COUNTRY_GETVAR cs14 = new MSGC2S_COUNTRY_GETVAR();
        cs14.clientparam = 187;
        cs14.szVarName = "SHILIE_suijiboss2";
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(cs14));

    }


    public void ShowHelp()
    {
        // Each category maps to its own help id. Category 4 and any other value pass 0.
        int helpId = 0;
        switch (CurShowWorldType)
        {
            case 1:
                helpId = 502001;
                break;
            case 2:
                helpId = 502002;
                break;
            case 3:
                helpId = 502003;
                break;
            case 5:
                helpId = 900116;
                break;
            case 7:
                helpId = 1000035;
                break;
            case 8:
                helpId = 11100049;
                break;
        }
        UnitySingleton<UIManager>.Instance.ShowHelp(helpId, 100242);
    }

    //申请传送
    public void GoThis()
    {
        // No travel request is made while the server scene is one of the three types checked in
        // IsInSpecialScene.
        if (IsInSpecialScene())
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(170024));
            return;
        }

        // Category 1 needs a BossOrgName from the last _ShowD. It sends the transfer request,
        // starts FindRole and closes the window.
        if (CurShowWorldType == 1 && !string.IsNullOrEmpty(BossOrgName))
        {
            _SendCSMSg();
            UnitySingleton<PlayerManager>.Instance.MainPlayer.FindRole(BossOrgName);
            Hide();
        }
        else if (CurShowWorldType == 2)
        {
            // Acts on the code left by DisposEnterInfo. Code 5 opens a confirmation whose OK is
            // handled in OnMessageEvent, and that handler sends the request.
            switch (EnterErrorType)
            {
                case 0:
                    _SendCSMSg();
                    break;
                case 1:
                    objVipUI.SetActive(true);
                    break;
                case 2:
                    UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM));
                    break;
                case 5:
                    {
                        string showMsg = string.Format(UnitySingleton<DataManager>.Instance.GetString(502004), EnterNeedCost, CurShowSType);
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, showMsg, MessageDisposType.GEMEnterWorldBoss, OnMessageEvent);
                    }
                    break;
            }
        }
        else if (CurShowWorldType == 7)
        {
            // VIP or level failures only show the tip. Code 4 still opens objXW, where EnterXW
            // rejects it.
            switch (EnterErrorType)
            {
                case 1:
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, strGRBossTip);
                    return;
                case 5:
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, strGRBossTip);
                    return;
            }
            objXW.SetActive(true);
        }
        else if (CurShowWorldType == 3)
        {
            // Categories 3 and 8 open the confirm popup directly and leave every check to EnterXW.
            objXW.SetActive(true);
        }
        else if (CurShowWorldType == 5)
        {
            _SendCSMSg();
            Hide();
        }
        else if (CurShowWorldType == 8)
        {
            objXW.SetActive(true);
        }
    }

    //消息弹出
    void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        // Only the OK button on the gem-entry message sends the transfer request; other buttons
        // and message types are ignored.
        if (Event == EBtnType.OK && messageType == MessageDisposType.GEMEnterWorldBoss)
        {
            _SendCSMSg();
        }
    }

    //是否在特殊地图
    bool IsInSpecialScene()
    {
        bool bIsInSpecial = false;
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER ||
            SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND ||
            SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA)
        {
            bIsInSpecial = true;
        }
        return bIsInSpecial;
    }

    //发送消息
    void _SendCSMSg()
    {
        //发送请求
        MSGC2S_MISC_CHUANSONG cs = new MSGC2S_MISC_CHUANSONG();
        // The type field carries CurShowBossID, so each request targets the boss shown at the time
        // of the call.
        cs.type = CurShowBossID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(cs));
    }

    //跳转到Vip界面
    public void GoToVip()
    {
        // wantOpenUI is set before Open so the recharge window can read which tab to show.
        UIRechargeSyetem.wantOpenUI = UIRecSyetem_Type.VIP;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRechargeSystem);
        objVipUI.SetActive(false);
    }

    public void CloseVipUI()
    {
        objVipUI.SetActive(false);
    }

    //确定 进入
    public void EnterXW()
    {
        // Code 4 stops entry with a tip. Otherwise a positive cost needs gems or coupons to cover
        // it on their own: with cost 40, gems 30 and coupons 50 the request is sent; with gems 30
        // and coupons 35 the shortage tip for XUStuffID is shown.
        if (EnterErrorType == 4)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(503000));
            return;
        }

        if (EnterNeedCost > 0)
        {
            if (GameCurrency.Gem < EnterNeedCost && GameCurrency.Coupons < EnterNeedCost)
            {
                objXW.SetActive(false);
                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(XUStuffID);
                return;
            }
        }
        _SendCSMSg();
        objXW.SetActive(false);
    }

    public void _OnClick(string btnName)
    {
        // "ToggleSL1" also starts with "ToggleS", so the second test routes it to the switch
        // below. "ToggleS4" parses to 4 and opens category 2, tab 4. A name that fails to parse
        // gives 0 and does nothing.
        if (btnName.StartsWith("ToggleS") && !btnName.StartsWith("ToggleSL"))
        {
            int smallTog = 0;
            int.TryParse(btnName.Replace("ToggleS", string.Empty), out smallTog);
            if (smallTog > 0)
                ShowByBType(2, smallTog);
            return;
        }
        switch (btnName)
        {
            case "btn_Boss_1"://世界Boss
                ShowByBType(1, 0);
                break;
            case "btn_Boss_2"://秘境Boss
                // CurShowSType is cleared so that ShowByBType's sub-tab guard cannot return early
                // when the leftover value matches the requested tab.
                CurShowSType = 0;
                ShowByBType(2, 1);
                break;
            case "btn_Boss_3"://上古BOSS
                if (UnitySingleton<DataManager>.Instance.FunctionCanUse(10026, true))
                    ShowByBType(3, 0);
                break;
            case "btn_Boss_4"://精英野怪
                if (UnitySingleton<DataManager>.Instance.FunctionCanUse(1024, true))
                    ShowByBType(5, 0);
                break;
            case "btn_Boss_5":
                CurShowSType = 0;
                if (UnitySingleton<DataManager>.Instance.FunctionCanUse(1026, true))
                    ShowByBType(8, 1);
                break;
            case "btn_Log"://击杀记录
                ShowByBType(4, 0);
                break;
            case "ToggleSL1":
                ShowByBType(8, 1);
                break;
            case "ToggleSL2":
                ShowByBType(8, 2);
                break;
            case "btn_Boss_7"://个人BOSS
                if (UnitySingleton<DataManager>.Instance.FunctionCanUse(1025, true))
                    ShowByBType(7, 0);
                break;
        }
    }

    public void FixedUpdate()
    {
        // Processes the static mailbox in a fixed order: a requested boss, the one-time delayed
        // redraw, a forced refresh, a full refresh, then a pending kill log.
        if (WantShowBossID > 0)
        {
            if (WantShowBossID != CurShowBossID)
            {
                ShowDetail(WantShowBossID);
                CheckAllItem();
            }
            WantShowBossID = 0;
        }
        // delayShow starts at 4 and is never reset. ShowUIFirst therefore reruns once, on the
        // fourth FixedUpdate of this component.
        if (delayShow > 0)
        {
            delayShow--;
            if (delayShow <= 0)
            {
                ShowUIFirst();
            }
        }
        if (NeedRefreshID > 0)
        {
            // Zeroing CurShowBossID defeats ShowDetail's same-id guard so that the boss is redrawn
            // even if already shown.
            CurShowBossID = 0;
            ShowDetail((int)NeedRefreshID);
            RefreshItem();
            NeedRefreshID = 0;
        }
        if (refreshAll)
        {
            refreshAll = false;
            // Redraws the current boss through _ShowD directly without the guard; this also sends
            // a fresh kill log request.
            _ShowD(UnitySingleton<DataManager>.Instance.GetMyBOSSInfo(CurShowBossID));
            RefreshItem();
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
                    string showMsg = string.Empty;
                    string tempS = UnitySingleton<DataManager>.Instance.GetString(500062);
                    for (int i = 0; i < killLog.data.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(showMsg))
                        {
                            showMsg += "\n";
                        }
                        // KillTime is multiplied by 1000L to give milliseconds as a long. For
                        // example, KillTime 1000 becomes 1,000,000 before being formatted as
                        // [HH:mm:ss].
                        showMsg += Helper.GetServerUTCTime(killLog.data[i].KillTime * 1000L).ToString("[HH:mm:ss]");
                        showMsg += "  " + string.Format(tempS, killLog.data[i].KilledPlayerName);
                    }
                    labLog.text = showMsg;
                }
                // For a boss with a non-zero NameIndex and BMineOrElite 1, 2, 4 or 5, the log text
                // just built is cleared.
                if (CurrMbiInfo != null)
                {
                    if (CurrMbiInfo.NameIndex != 0)
                    {
                        if (CurrMbiInfo.BMineOrElite != 0)
                        {
                            if (CurrMbiInfo.BMineOrElite == 1 || CurrMbiInfo.BMineOrElite == 2 || CurrMbiInfo.BMineOrElite == 4 || CurrMbiInfo.BMineOrElite == 5)
                            {
                                labLog.text = string.Empty;
                            }
                        }
                    }
                }
            }

            // The log is consumed whether or not it matched the shown boss, so each reply is drawn
            // at most once.
            killLog = null;
        }
    }

    /// <summary>
    /// Size of tranSmallTog and the upper bound for sub types in category 2.
    /// </summary>
    private const int tranSmallTogNum = 6;
    /// <summary>
    /// Size of the row pool; ShowUIFirst and ShowUIListData also use it as the threshold for scroll
    /// positioning.
    /// </summary>
    private const int MaxItemNum = 7;
    private Transform tranLeftC;//跳动
    private int CurShowWorldType = 0;
    /// <summary>
    /// A category to open on the next Show; 0 means the default category 1.
    /// </summary>
    public static int wantShowType = 0;
    /// <summary>
    /// A boss id for FixedUpdate to select; 0 means none pending, and it is cleared once handled.
    /// </summary>
    public static int WantShowBossID = 0;
    /// <summary>
    /// A boss id whose details and rows FixedUpdate force-redraws; 0 means none.
    /// </summary>
    public static uint NeedRefreshID = 0;
    public static bool refreshAll = false;

    //小Toggle
    private int CurShowSType = 0;//小类型
    private Transform tranSmal;//动画
    private GameObject objSmallTog;
    private Transform[] tranSmallTog = new Transform[tranSmallTogNum];

    //特殊BBoss
    private GameObject objSL;//根节点
    private Transform tranSL;//动画
    private Transform[] tranSLTog = new Transform[2];
    /// <summary>
    /// Counts fixed steps down to the single delayed ShowUIFirst in FixedUpdate.
    /// </summary>
    private int delayShow = 4;
    //世界BOSS 专用组件
    private bool bInit = false;
    private UILabel labEnNumTip;
    private UILabel labEnterTip;
    private UITexture sprBg;
    /// <summary>
    /// Name of the background texture most recently requested; LoadedHander compares loaded
    /// textures against it.
    /// </summary>
    string mjTex = string.Empty;

    private UIWorldLog uiLog;

    //世界Boss详细
    private GameObject objWorldDetail;
    private UILabel labLogType;
    private UILabel labLog;
    private UIPanel panelLog;

    private UILabel labMineOrElite;//矿-精
    private UILabel labShengyu;
    private GameObject objRewards;
    private GameObject objIsNoReward;//显示等级不足，不给奖励

    private bool bGZ = false;
    private GameObject objIsGZ;
    private UILabel labGZ;
    private GameObject btnGZ;

    private Item_UIModelShow models;//模型展示
    private Item_Good[] rewards = new Item_Good[8];
    private Item_Good[] itemMustReards = new Item_Good[4];

    private GameObject objVipUI;
    private GameObject btnVipGo;
    private GameObject objNormalGo;

    private UISprite sprVipGo;

    /// <summary>
    /// Id of the boss whose details are shown; it is sent in transfer, interest and kill-log
    /// requests.
    /// </summary>
    private int CurShowBossID = 0;
    private GameObject objShowTime;//显示战斗时间
    private UILabel labBossNum;//次数
    private string strGRBossTip = string.Empty;

    private string BossOrgName = string.Empty;

    private int EnterNeedCost = 0;//进入世界BOSS消耗
    /// <summary>
    /// Entry result from DisposEnterInfo, read by GoThis and EnterXW; the values are listed at
    /// DisposEnterInfo.
    /// </summary>
    private int EnterErrorType = 0;
    private int NeedVipLv;

    private MyBossInfo CurrMbiInfo = null;

    //小窗口
    private GameObject objXW;
    private UILabel labXWInfo;
    private UILabel labXWCostInfo;
    private Item_Good itemXW;
    /// <summary>
    /// Goods index of the current entry stuff, used by EnterXW for the shortage tip.
    /// </summary>
    private int XUStuffID = 0;

    private GameObject objTR;
    private GameObject objMustReward;
    private UIGrid gridMust;

    /// <summary>
    /// Bosses of the current category and sub tab from GetMyBossList; rows and scroll positions
    /// index into it.
    /// </summary>
    private List<MyBossInfo> showList = new List<MyBossInfo>();
    private UIScrollView panelView;
    private UIMyWrapContent myWrap;
    //滚动消息用
    private UIPanel uiPanel;
    private SpringPanel springP;
    private Item_WorldBossInfo[] items = new Item_WorldBossInfo[MaxItemNum];
    /// <summary>
    /// Start row from ShowUIListData; OnInitializeItem subtracts it to map wrap indices to list
    /// entries.
    /// </summary>
    private int curMoveNum = 0;

    /// <summary>
    /// The last kill log reply; FixedUpdate draws it if its index matches and then sets it back to
    /// null.
    /// </summary>
    public static MSGS2C_BOSS_DEATHLOG killLog = null;

    /// <summary>
    /// Counters shown in _ShowD. They start at -1, and _ShowD's cases test them against -1.
    /// </summary>
    public static int SYKS_SYSJ = -1;
    public static int SYKS_SYJYG = -1;

    public static int SYKS_SLbx1 = -1;
    public static int SYKS_SLbx2 = -1;

    public static int SYKS_SLjy1 = -1;
    public static int SYKS_SLjy2 = -1;
    /// <summary>
    /// Sets SYKS_SYSJ and SYKS_SYJYG back to -1, which _ShowD's cases 1 and 2 test against.
    /// </summary>
    public static void ClearData()
    {
        SYKS_SYSJ = -1;
        SYKS_SYJYG = -1;
    }

    #region 设置其他界面显示内容
    /// <summary>
    /// 从其他界面跳转过来所有
    /// </summary>
    /// <param name="info">一个结构体</param>
    internal static void SetGoWayInfo(GoWayInfo info)
    {
        // Only SpecialType is taken; the next Show opens that category once.
        wantShowType = info.SpecialType;
    }
    #endregion
}
