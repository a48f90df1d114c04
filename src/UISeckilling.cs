/*
 * Flash-sale shop window. Static members keep the latest sale list in SecMsg and patch per-item
 * remaining counts from update and buy-return messages, refreshing the window if UIManager has it
 * open. Show builds a two-column grid of the goods the player's level allows, selects the first,
 * and starts two countdowns that FixedUpdate ticks once per second, one to sale end and one to the
 * next refresh. Selecting goods sets the price currency and a quantity clamped to the player's
 * remaining count. Buying checks sale time, VIP level, stock and balance before sending the buy
 * message.
 */
using System.Collections.Generic;
using UnityEngine;

public class UISeckilling : UIWindow {
    public static MSGS2C_MC_SECKILL_LIST SecMsg;
    public static bool bHaveActive;

    /// <summary>
    /// The static updaters set this just before UpdateGoods: true for a buy return, false for a
    /// server stock update. Only true resets the selected item's quantity and cost.
    /// </summary>
    public bool bPlayerReturn;
    private int curBuyNum;
    /// <summary>
    /// The player's balance in the selected goods' currency; it is refreshed on selection and on
    /// buy return, not when the quantity changes.
    /// </summary>
    private uint CurCurrencyNum;
    private int maxCanBuy;
    /// <summary>
    /// On selection this holds the unit price; after _SetBuyNum it holds unit price times
    /// curBuyNum.
    /// </summary>
    private int curBuyCost;
    private bool bInit;

    //左侧商品列表
    private GameObject itemSeckGoods;
    private List<Item_SeckGoods> goodsList = new List<Item_SeckGoods>();
    private Transform goodsCheck;
    private UIPanel uiPanel;
    private UIGrid gridBtn;
    private UIInput buyNum;

    //购买组件
    private UISprite sprCurrency;
    private UILabel labCost;

    public SeckillMallGoods CurrWantBuyInfo;

    //下方控制
    private UILabel labCountDown1;
    private int CountDownTime1;
    /// <summary>
    /// Seconds left until the next tick; FixedUpdate subtracts from it and decrements
    /// CountDownTime1 once it reaches 0.01 or less.
    /// </summary>
    private float useTime1 = 1f;
    private bool bTimeGo1 = false;

    private GameObject objNextTime;
    private UILabel labCountDown2;
    private int CountDownTime2;
    private float useTime2 = 1f;
    private bool bTimeGo2 = false;

    void Init() {
        if (bInit)
            return;

        bInit = true;

        itemSeckGoods = transform.FindChild("Item_SeckGoods").gameObject;
        goodsCheck = transform.FindChild("sprCheckItem");
        uiPanel = transform.FindChild("Panel").GetComponent<UIPanel>();
        gridBtn = uiPanel.transform.FindChild("Grid").GetComponent<UIGrid>();
        buyNum = transform.FindChild("Item_UseNum/InputNum").GetComponent<UIInput>();

        sprCurrency = transform.FindChild("Item_UseNum/sprCurrency").GetComponent<UISprite>();
        labCost = transform.FindChild("Item_UseNum/LabCost").GetComponent<UILabel>();

        labCountDown1 = transform.FindChild("LabC1").GetComponent<UILabel>();
        objNextTime = transform.FindChild("NextTime").gameObject;
        labCountDown2 = objNextTime.transform.FindChild("LabC2").GetComponent<UILabel>();

        // The goods template stays hidden; SetData only clones it.
        itemSeckGoods.SetActive(false);
    }
    /// <summary>
    /// Sets bHaveActive only when a list exists, the sale has not ended, and the player meets the
    /// lowest level limit among all goods; an empty data array leaves it false.
    /// </summary>
    public static void CheckHaveActive() {
        bHaveActive = false;

        if (SecMsg != null && SecMsg.data != null && SecMsg.data.Length > 0 && SecMsg.nEndTime > Global.ServerTimeForSecond && SecMsg.num >= 0) {
            // Limits 30, 20 and 45 give a lowest of 20, so a level 25 player gets true even though
            // only one item will be listed.
            int mmyLv = SecMsg.data[0].nLevelLimit;
            for (int i = 0; i < SecMsg.data.Length; i++) {
                if (SecMsg.data[i].nLevelLimit < mmyLv)
                    mmyLv = SecMsg.data[i].nLevelLimit;
            }

            bHaveActive = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= mmyLv;
        }

    }

    public static void ClearData() {
        // bHaveActive is left as it was; a later CheckHaveActive call turns it false.
        SecMsg = null;
    }

    public static void UpDateMSG(MSGS2C_MC_SECKILL_LIST msg) {
        // The stored list is shared by every window; SetData runs only if the window currently
        // exists.
        SecMsg = msg;
        if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UISeckilling) != null) {
            UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UISeckilling).GetComponent<UISeckilling>().SetData();
        }
    }
    /// <summary>
    /// Copies the server-wide remaining count into the entry with the matching nSysID.
    /// bPlayerReturn false refreshes the item's display without resetting the chosen quantity.
    /// </summary>
    public static void UpDateMSGValueSeaver(MSGS2C_MC_SECKILL_UPDATE msg) {
        if (SecMsg == null || SecMsg.data == null)
            return;

        if (SecMsg.data.Length <= 0)
            return;

        for (int i = 0; i < SecMsg.data.Length; i++) {
            if (SecMsg.data[i].nSysID == msg.nSysID) {
                SecMsg.data[i].nServerRemainCount = msg.nServerRemainCount;
                if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UISeckilling) != null) {
                    UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UISeckilling).GetComponent<UISeckilling>().bPlayerReturn = false;
                    UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UISeckilling).GetComponent<UISeckilling>().UpdateGoods(SecMsg.data[i]);
                }
            }
        }
    }
    /// <summary>
    /// Copies the player's own remaining count into the matching entry. bPlayerReturn true makes
    /// UpdateGoods reset the quantity, maximum and cost when that entry is the selected one.
    /// </summary>
    public static void UpDateMSGValuePlayer(MSGS2C_MC_SECKILL_BUYRETURN msg) {
        if (SecMsg == null || SecMsg.data == null)
            return;

        if (SecMsg.data.Length <= 0)
            return;

        for (int i = 0; i < SecMsg.data.Length; i++) {
            if (SecMsg.data[i].nSysID == msg.nSysID) {
                SecMsg.data[i].nPlayerRemainCount = msg.nPlayerRemainCount;
                if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UISeckilling) != null) {
                    UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UISeckilling).GetComponent<UISeckilling>().bPlayerReturn = true;
                    UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UISeckilling).GetComponent<UISeckilling>().UpdateGoods(SecMsg.data[i]);
                }
            }
        }
    }

    /// <summary>
    /// Maps each grid item's name ("Item_SeckGoods" + nSysID) to its transform, so click names and
    /// CheckGoods can find the item.
    /// </summary>
    Dictionary<string, Transform> btnCheckedDic = new Dictionary<string, Transform>();

    public override void Show() {
        Init();

        SetData();
        base.Show();
    }

    public override void Hide() {
        base.Hide();
    }

    public void SetData() {
        
        List<SeckillMallGoods> MyList = GetMyListByLv();

        if (MyList == null) {
            Hide();
            return;
        }

        // GetMyListByLv returns an empty list when there is no data, so this also covers a missing
        // SecMsg and a player too low for every item.
        if (MyList.Count <= 0) {
            Hide();
            return;
        }

        //计时器
        //1
        bTimeGo1 = false;
        labCountDown1.text = string.Empty;
        labCountDown2.text = string.Empty;

        // Seconds until the sale ends. At 0 or below the label shows the ended text in red and
        // sets UITopRight_Btn.up_Seckilling; otherwise the ticking countdown starts.
        CountDownTime1 = (int)(SecMsg.nEndTime - Global.ServerTimeForSecond);

        if (CountDownTime1 <= 0) {
            labCountDown1.text = UnitySingleton<DataManager>.Instance.GetString(531110);
            labCountDown1.text = MyColor.GetColor(labCountDown1.text, EMyColor.Red);
            UITopRight_Btn.up_Seckilling = true;

        } else {
            labCountDown1.text = Helper.GetSpecialTimeShow(CountDownTime1);
            labCountDown1.text = MyColor.GetColor(labCountDown1.text, EMyColor.Green);
            useTime1 = 1;
            bTimeGo1 = true;
        }

        //2
        bTimeGo2 = false;
        // Seconds until the next refresh; once it has passed, the NextTime block is hidden and its
        // timer stays off.
        CountDownTime2 = (int)(SecMsg.nRefreshTime - Global.ServerTimeForSecond);

        if (CountDownTime2 <= 0) {
            labCountDown2.text = UnitySingleton<DataManager>.Instance.GetString(531904);
            labCountDown2.text = MyColor.GetColor(labCountDown2.text, EMyColor.Red);
            objNextTime.SetActive(false);
        } else {
            objNextTime.SetActive(true);
            labCountDown2.text = Helper.GetSpecialTimeShow(CountDownTime2);
            labCountDown2.text = MyColor.GetColor(labCountDown2.text, EMyColor.Green);
            useTime2 = 1;
            bTimeGo2 = true;
        }

        //Gobj
        int childCount = 0;

        childCount = gridBtn.transform.childCount;

        // Unity runs Destroy only after the current frame's update, so the old children remain
        // under the grid while the new ones are added.
        for (int i = 0; i < childCount; i++) {
            Destroy(gridBtn.transform.GetChild(i).gameObject);
        }

        goodsList.Clear();
        btnCheckedDic.Clear();

        Transform trans = gridBtn.transform;

        for (int i = 0; i < MyList.Count; i++) {
            Vector3 pos = new Vector3();
            GameObject go;
            Item_SeckGoods gos;
            // goodsList was just cleared, so this branch runs for every i and goodsList[i] is
            // always the instance created here.
            if (i >= goodsList.Count) {
                go = GameObject.Instantiate(itemSeckGoods);
                go.transform.parent = trans;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                gos = go.GetComponent<Item_SeckGoods>();
                goodsList.Add(gos);
            }

            // Two columns: item i goes to column i%2 and row i/2, so i=3 lands at (550, -164)
            // before the grid repositions.
            int x = i % 2;
            int y = i / 2;

            pos = new Vector3(x * 550, 0 - y * 164, 0);
            goodsList[i].transform.localPosition = pos;
            goodsList[i].SetData(MyList[i]);

            // The name embeds nSysID so _OnClick can parse the id back; a duplicate nSysID keeps
            // the first transform in the dictionary.
            goodsList[i].gameObject.name = "Item_SeckGoods" + MyList[i].nSysID;

            if (!btnCheckedDic.ContainsKey(goodsList[i].gameObject.name)) {
                btnCheckedDic.Add(goodsList[i].gameObject.name, goodsList[i].transform);
            }

        }

        // Stops spring motion and restores fixed grid and panel positions with a zero clip offset,
        // so a rebuilt list starts at its top.
        uiPanel.transform.GetComponent<UIScrollView>().DisableSpring();

        gridBtn.repositionNow = true;
        gridBtn.transform.localPosition = new Vector3(-274.5f, 185, 0);
        uiPanel.transform.localPosition = new Vector3(100, 27.5f, 0);

        uiPanel.clipOffset = Vector2.zero;

        CheckGoods();
    }

    /// <summary>
    /// Keeps goods whose nLevelLimit is at or below the player's level, in server order; level 30
    /// keeps limits 20 and 30 and drops 40.
    /// </summary>
    private List<SeckillMallGoods> GetMyListByLv() {
        List<SeckillMallGoods> MyList = new List<SeckillMallGoods>();

        if (SecMsg == null || SecMsg.data == null)
            return MyList;

        int Lv = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;

        for (int i = 0; i < SecMsg.data.Length; i++) {
            if (Lv >= SecMsg.data[i].nLevelLimit) {
                MyList.Add(SecMsg.data[i]);
            }
        }

        return MyList;
    }

    void SetCheckGoods(SeckillMallGoods goods) {
        if (goods != null) {
            CurrWantBuyInfo = goods;
            sprCurrency.spriteName = GameCurrency.GetCurrencyIcon(goods.nPriceType);

            // For Drawing or ScoreCoupons prices the top currency bar shows GameHXB instead of the
            // price currency.
            if (goods.nPriceType == (int)EMoneyList.Drawing || goods.nPriceType == (int)EMoneyList.ScoreCoupons) {
                UnitySingleton<UIManager>.Instance.SetCurrency(0, (int)EMoneyList.GameHXB);
            } else {
                UnitySingleton<UIManager>.Instance.SetCurrency(0, goods.nPriceType);
            }

            maxCanBuy = goods.nPlayerRemainCount;
            // The quantity defaults to 1, or 0 when the player has none left, and the cost label
            // shows the price times that quantity.
            curBuyNum = goods.nPlayerRemainCount == 0 ? 0 : 1;
            buyNum.value = curBuyNum.ToString();
            curBuyCost = goods.nNowPrice;
            labCost.text = (goods.nNowPrice * curBuyNum).ToString();
            CurCurrencyNum = GameCurrency.GetCurrency((EMoneyList)goods.nPriceType);
            // Red when the balance is below the price of one unit.
            labCost.color = CurCurrencyNum < goods.nNowPrice ? Color.red : Color.white;
        }
    }

    void CheckGoods() {
        if (goodsList.Count > 0)
            CheckGoods(goodsList[0].gameObject.name);
    }

    void CheckGoods(string name) {
        if (btnCheckedDic.ContainsKey(name)) {
            // Moves the highlight sprite two levels above the item, to the grid's parent, then
            // places it at the item's world position.
            goodsCheck.parent = btnCheckedDic[name].parent.parent;
            goodsCheck.position = btnCheckedDic[name].position;
            goodsCheck.transform.GetComponent<UISprite>().enabled = true;
            SetCheckGoods(btnCheckedDic[name].GetComponent<Item_SeckGoods>().curGoods);
        }
    }

    public void UpdateGoods(SeckillMallGoods goods) {
        for (int i = 0; i < goodsList.Count; i++) {
            // Refreshes every item whose nSysID matches. The buy fields reset only when a buy
            // return concerns the selected item.
            if (goodsList[i].curGoods.nSysID == goods.nSysID) {
                goodsList[i].SetData(goods);
                if (CurrWantBuyInfo != null && bPlayerReturn && CurrWantBuyInfo.nSysID == goods.nSysID) {
                    maxCanBuy = goods.nPlayerRemainCount;
                    curBuyNum = goods.nPlayerRemainCount == 0 ? 0 : 1;
                    buyNum.value = curBuyNum.ToString();
                    curBuyCost = goods.nNowPrice;
                    labCost.text = (goods.nNowPrice * curBuyNum).ToString();
                    CurCurrencyNum = GameCurrency.GetCurrency((EMoneyList)goods.nPriceType);
                    labCost.color = CurCurrencyNum < goods.nNowPrice ? Color.red : Color.white;
                }
            }
        }
    }

    /// <summary>
    /// Clamps the requested quantity to between 1 and maxCanBuy, or to 0 when maxCanBuy is 0. With
    /// a max of 5: 9 becomes 5, -2 becomes 1, 3 stays 3. It then recomputes the total and turns the
    /// cost red when the balance is below it.
    /// </summary>
    void _SetBuyNum(int cNum) {
        if (CurrWantBuyInfo == null)
            return;

        if (CurrWantBuyInfo.nSysID == 0)
            return;

        if (cNum > maxCanBuy)
            cNum = maxCanBuy;

        if (cNum <= 0) {
            cNum = maxCanBuy == 0 ? 0 : 1;
        }

        curBuyNum = cNum;
        buyNum.value = cNum.ToString();
        curBuyCost = CurrWantBuyInfo.nNowPrice * curBuyNum;
        labCost.text = curBuyCost.ToString();
        labCost.color = CurCurrencyNum < curBuyCost ? Color.red : Color.white;
    }

    public void OnBuyNumChange() {
        int iTemp = 0;
        // Text that isn't a number parses to 0, which _SetBuyNum turns into 1, or 0 when none are
        // left.
        int.TryParse(buyNum.value, out iTemp);

        _SetBuyNum(iTemp);
    }

    void BuyGoods() {
        // bTimeGo1 is false once the sale countdown reaches zero. The checks then run in order:
        // selection, VIP level, player stock, server stock and quantity. The first failing check
        // shows its tip and stops the purchase.
        if (!bTimeGo1) {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531908));
            return;
        }

        if (CurrWantBuyInfo == null)
            return;

        if (CurrWantBuyInfo.nSysID == 0)
            return;

        if (CurrWantBuyInfo.nVipLimit > MyVip.VipRealLV) {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531909));
            return;
        } else if (CurrWantBuyInfo.nPlayerRemainCount <= 0) {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531907));
            return;
        } else if (CurrWantBuyInfo.nServerRemainCount <= 0) {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531906));
            return;
        } else if (curBuyNum <= 0)
            return;

        // Coupon and Drawing prices go through UIManager helpers that are handed SendBuyMsg; other
        // currencies are compared with CurCurrencyNum right here.
        if (CurrWantBuyInfo.nPriceType == (int)EMoneyList.ScoreCoupons) {
            UnitySingleton<UIManager>.Instance.TryGoodsTip_Coupon(curBuyCost, 160105, KeyType.SeckliiMall, SendBuyMsg);

        } else if (CurrWantBuyInfo.nPriceType == (int)EMoneyList.Drawing) {
            UnitySingleton<UIManager>.Instance.TryGoodsTip_Gem(curBuyCost, SendBuyMsg);
        } else {
            if (CurCurrencyNum >= curBuyCost) {
                SendBuyMsg();
            } else {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, string.Format(UnitySingleton<DataManager>.Instance.GetString(95610), GameCurrency.GetCurrencyName(CurrWantBuyInfo.nPriceType)));
            }
        }
    }

    void SendBuyMsg() {
        // Local remaining counts are not changed here; they change when the server's update and
        // buy-return messages reach the static updaters.
        MSGC2S_MC_SECKILL_BUY Msg = new MSGC2S_MC_SECKILL_BUY();
        Msg.nSysID = CurrWantBuyInfo.nSysID;
        Msg.nBatchCount = curBuyNum;
        UnitySingleton<NetManager>.Instance.SendMsg(Msg);
    }

    public void _OnClick(string BtnName) {
        if (BtnName.StartsWith("Item_SeckGoods")) {
            // The digits after the "Item_SeckGoods" prefix are the nSysID; clicking the item that
            // is already selected does nothing.
            int id = int.Parse(BtnName.Replace("Item_SeckGoods", string.Empty));
            if(id == CurrWantBuyInfo.nSysID) {
                return;
            } else {
                CheckGoods(BtnName);
            }
        } else {
            switch (BtnName)
            {
                case "btn_Close":
                    {
                        Hide();
                        break;
                    }
                case "Btn_SubNum":
                    {
                        // Minus stops at 1 and plus at maxCanBuy, matching the clamp in
                        // _SetBuyNum.
                        if (curBuyNum > 1)
                            _SetBuyNum(curBuyNum - 1);
                        break;
                    }
                case "Btn_AddNum":
                    {
                        if (curBuyNum < maxCanBuy)
                            _SetBuyNum(curBuyNum + 1);
                        break;
                    }
                case "btn_Buy":
                    {
                        BuyGoods();
                        break;
                    }
            }
        }
    }

    void FixedUpdate() {
        // Each countdown keeps its own one-second accumulator built from fixedDeltaTime. A tick
        // fires at 0.01 or less, takes one second off and resets the accumulator to 1. At zero the
        // sale timer shows the ended text and sets up_Seckilling, the refresh timer hides
        // NextTime, and that timer stops.
        if (bTimeGo1) {
            useTime1 -= Time.fixedDeltaTime;
            if (useTime1 <= 0.01f) {
                CountDownTime1 -= 1;
                useTime1 = 1;
                if (CountDownTime1 <= 0) {
                    labCountDown1.text = UnitySingleton<DataManager>.Instance.GetString(531110);
                    labCountDown1.text = MyColor.GetColor(labCountDown1.text, EMyColor.Red);
                    UITopRight_Btn.up_Seckilling = true;
                    bTimeGo1 = false;
                } else {
                    labCountDown1.text = Helper.GetSpecialTimeShow(CountDownTime1);
                    labCountDown1.text = MyColor.GetColor(labCountDown1.text, EMyColor.Green);
                }
            }
        }

        if (bTimeGo2) {
            useTime2 -= Time.fixedDeltaTime;
            if (useTime2 <= 0.01f) {
                CountDownTime2 -= 1;
                useTime2 = 1;
                if (CountDownTime2 <= 0) {
                    labCountDown2.text = UnitySingleton<DataManager>.Instance.GetString(531904);
                    labCountDown2.text = MyColor.GetColor(labCountDown2.text, EMyColor.Red);
                    bTimeGo2 = false;
                    objNextTime.SetActive(false);
                } else {
                    objNextTime.SetActive(true);
                    labCountDown2.text = Helper.GetSpecialTimeShow(CountDownTime2);
                    labCountDown2.text = MyColor.GetColor(labCountDown2.text, EMyColor.Green);
                }
            }
        }
    }
}
