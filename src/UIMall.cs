/*
 * Runs a shop window. The server's open reply, held in the static MallMsg, is grouped by mall type
 * into tabs, and each tab fills one of two goods grids. Selecting a goods entry copies its price
 * and limits into the quantity and cost controls, and a buy request sends those values back.
 * FixedUpdate polls the static bUpdateData flag and rebuilds everything through SetData, while
 * UpdateGoodsList patches or removes a single entry. Wing and ride tabs use a model-preview layout
 * with a 3D model under tranModelPos; other types use a two-column grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMall : UIWindow
{
    /// <summary>
    /// Guards Init so the child lookups run once, whether Show or SetData reaches it first.
    /// </summary>
    bool bInit = false;
    List<Item_MallGoods> goodsList = new List<Item_MallGoods>();
    Dictionary<string, Transform> btnCheckedDic = new Dictionary<string, Transform>();
    Dictionary<string, Transform> goodsCheckedDic = new Dictionary<string, Transform>();
    /// <summary>
    /// Maps each mall type to its goods in server order; mallTypeList holds the same keys sorted
    /// ascending and sets the tab order.
    /// </summary>
    Dictionary<byte, List<MallGoods>> mallList = new Dictionary<byte, List<MallGoods>>();
    List<byte> mallTypeList = new List<byte>();
    /// <summary>
    /// When nonzero, the next SetData selects this tab instead of the first one and then resets it
    /// to 0.
    /// </summary>
    public static byte wantOpenType = 0;
    GameObject tips = null;
    UILabel LabTips;
    GameObject item_Btn = null;
    GameObject item_MallGoods = null;
    Transform btnCheck;
    Transform goodsCheck;
    UISprite sprCurrency;
    UILabel labCost;
    UIInput buyNum;
    UILabel LabProp1;
    UILabel LabProp2;
    UILabel LabProp3;
    UILabel LabProp4;
    UILabel LabProgress;
    UILabel labTip;
    UIGrid grid_Btn;
    UIPanel panel1;
    UIPanel panel;
    UIGrid grid_Goods;
    UIGrid grid_Goods1;
    GameObject uiNormal;
    GameObject uiModel;
    /// <summary>
    /// These selection fields are copied from the chosen goods by SetCheckGoods and read back by
    /// _SetBuyNum, BuyGoods and SendBuyMsg.
    /// </summary>
    int nSrc;
    int mallType;
    int posIndex;
    int goodsIndex;
    int goodsType;
    int dwCheckCode;
    int vipLimit;
    /// <summary>
    /// Holds dwAmountLimit, or 999 when the limit is -1; 0 means sold out and forces the quantity
    /// to 0.
    /// </summary>
    int maxCanBuy;
    int curBuyNum;
    int CostCurrency;
    int curBuyCost;
    int CurOneCost;
    int currencyType;
    bool CurrencyCanBuy;
    uint CurCurrencyNum;
    /// <summary>
    /// When true, the next FixedUpdate clears it and rebuilds the whole window from MallMsg.
    /// </summary>
    public static bool bUpdateData = false;
    /// <summary>
    /// Must be non-null before SetData runs, because AddMallGoods reads its data field without a
    /// null check.
    /// </summary>
    public static MSGS2C_MALL_OPEN MallMsg = null;
    /// <summary>
    /// Counts elapsed seconds since Show and is passed to every goods item's SetData.
    /// </summary>
    float openTime = 0;

    #region UIModel
    Transform tranModelPos;
    Player pMainModel = null;
    GameObject objModel = null;
    float fScale = 1;
    string curRideModleName = string.Empty;
    int curshowModleID = 0;
    int rideEnoughIndex = 0;
    /// <summary>
    /// While Loading, tab clicks in _OnClick are ignored.
    /// </summary>
    LoadModel curLoadModel;
    float posY = 0;
    #endregion
    private void Init()
    {
        if (bInit)
            return;
        bInit = true;
        // Each FindChild path must exist under this window, or the chained call throws here.
        this.tips = transform.FindChild("tips").gameObject;
        this.LabTips = tips.transform.FindChild("lab").GetComponent<UILabel>();
        item_Btn = transform.FindChild("Panel_Btn/Item_Btn").gameObject;
        item_MallGoods = transform.FindChild("Item_MallGoods").gameObject;
        uiNormal = transform.FindChild("UINormal").gameObject;
        uiModel = transform.FindChild("UIModel").gameObject;

        btnCheck = transform.FindChild("Panel_Btn/Checkmark");

        goodsCheck = transform.FindChild("UINormal/Panel/sprCheckItem");

        grid_Btn = transform.FindChild("Panel_Btn/Grid").GetComponent<UIGrid>();
        grid_Goods1 = transform.FindChild("UIModel/Panel/Grid").GetComponent<UIGrid>();
        grid_Goods = transform.FindChild("UINormal/Panel/Grid").GetComponent<UIGrid>();
        panel1 = transform.FindChild("UIModel/Panel").GetComponent<UIPanel>();
        panel = transform.FindChild("UINormal/Panel").GetComponent<UIPanel>();

        buyNum = transform.FindChild("Item_UseNum/InputNum").GetComponent<UIInput>();
        sprCurrency = transform.FindChild("Item_UseNum/sprCurrency").GetComponent<UISprite>();
        labCost = transform.FindChild("Item_UseNum/LabCost").GetComponent<UILabel>();

        LabProp1 = transform.FindChild("UIModel/Lab_Prop1").GetComponent<UILabel>();
        LabProp2 = transform.FindChild("UIModel/Lab_Prop2").GetComponent<UILabel>();
        LabProp3 = transform.FindChild("UIModel/Lab_Prop3").GetComponent<UILabel>();
        LabProp4 = transform.FindChild("UIModel/Lab_Prop4").GetComponent<UILabel>();
        LabProgress = transform.FindChild("UIModel/Lab_Progress").GetComponent<UILabel>();
        labTip = transform.FindChild("UIModel/Lab_Tip").GetComponent<UILabel>();

        tranModelPos = transform.FindChild("UIModel/TranModel/ModelPos");

        GameObject objRecharge = transform.FindChild("btn_Recharge").gameObject;
        // The recharge button is shown only when the recharge function is enabled in the app
        // config.
        objRecharge.SetActive(DataManager.AppConfig.FunctionCanUse((int)FUNCTION_ID.RECHARGE));

        // Both templates stay hidden; SetData and SetGoodsList activate their clones instead.
        item_Btn.SetActive(false);
        item_MallGoods.SetActive(false);
    }
    public static bool TryOpen()
    {
        // The return value does not depend on the send.
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MALL_OPEN>();//发送打开mall消息
        return true;
    }
    //跳转界面商城的类型
    internal static void SetGoWayInfo(GoWayInfo gwInfo)
    {
        UIMall.wantOpenType = (byte)gwInfo.SpecialType;
    }
    public override void Show()
    {
        Init();
        base.Show();
        SDKManager.EventEnterMall();
        // Restarts the elapsed time handed to goods items.
        openTime = 0;
    }

    #region MallGoods
    void AddMallGoods()
    {
        mallList.Clear();
        mallTypeList.Clear();
        // With null data both collections stay empty, so SetData builds no tabs.
        if (MallMsg.data != null)
        {
            for (int i = 0; i < MallMsg.data.Length; i++)
            {
                // The first goods of a type creates its list and records the type. For example,
                // types [3,1,3] give {3:[a,c],1:[b]} and tabs [3,1], which sort to [1,3].
                if (!mallList.ContainsKey(MallMsg.data[i].lMallType))
                {
                    mallTypeList.Add(MallMsg.data[i].lMallType);
                    List<MallGoods> mallGoodsList = new List<MallGoods>();
                    mallGoodsList.Add(MallMsg.data[i]);
                    mallList.Add(MallMsg.data[i].lMallType, mallGoodsList);
                }
                else
                {
                    mallList[MallMsg.data[i].lMallType].Add(MallMsg.data[i]);
                }
            }
        }
        mallTypeList.Sort(MallTypeCompare);
    }
    /// <summary>
    /// Orders tab types ascending for List.Sort.
    /// </summary>
    int MallTypeCompare(byte a, byte b)
    {
        if (a < b)
            return -1;
        else
            return 1;
    }
    //从服务器获取数据,初始化界面
    public void SetData()
    {
        Init();
        AddMallGoods();
        btnCheckedDic.Clear();
        // Destroy is deferred to the end of the frame, so GetChild(i) still sees every old child
        // while this loop runs.
        int count = grid_Btn.transform.childCount;
        // The checkmark is moved out of the grid first, so destroying the old buttons does not
        // destroy it.
        btnCheck.parent = grid_Btn.transform.parent;
        for (int i = 0; i < count; i++)
        {
            GameObject.Destroy(grid_Btn.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < mallTypeList.Count; i++)
        {
            GameObject item = GameObject.Instantiate(item_Btn);
            // Tabs stack downward 76.3 units apart; for example, the third tab (i = 2) sits at y =
            // -152.6.
            Vector3 pos = new Vector3(0, i * (-76.3f), 0);
            item.transform.parent = grid_Btn.transform;
            item.transform.localPosition = pos;
            item.transform.localScale = Vector3.one;
            // The name carries the type number, which _OnClick parses back out.
            item.name = "Item_Btn" + mallTypeList[i];
            item.SetActive(true);
            item.transform.FindChild("_Lab").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<DataManager>.Instance.GetMallTypeStringID(mallTypeList[i]));
            if (!btnCheckedDic.ContainsKey(item.name))
            {
                btnCheckedDic.Add(item.name, item.transform);
            }
        }
        grid_Btn.repositionNow = true;
        // The requested type is consumed even when it has no tab; CheckBtn and SetGoodsList ignore
        // unknown types.
        if (wantOpenType > 0)
        {
            CheckBtn("Item_Btn" + wantOpenType);
            SetGoodsList(wantOpenType);
            CheckGoods();
            wantOpenType = 0;
        }
        else if (mallTypeList.Count > 0)
        {
            // With no request, the lowest mall type is shown.
            SetGoodsList(mallTypeList[0]);
            CheckGoods();
        }
    }
    void SetGoodsList(byte type)
    {
        // An unknown type leaves the current list, layout and selection unchanged.
        if (!mallList.ContainsKey(type))
        {
            return;
        }
        mallType = type;
        // Types 1 and 8 show the tips label, each with its own string; all other types hide it.
        if (mallType == 1 || mallType == 8)
        {
            tips.SetActive(true);
            if (mallType == 1)
            LabTips.text = UnitySingleton<DataManager>.Instance.GetString(95627);
            else 
            {
                LabTips.text = UnitySingleton<DataManager>.Instance.GetString(530029);
            }
        }
        else
        {
            tips.SetActive(false);
        }
        List<MallGoods> goods = mallList[type];
        // Both grids are emptied because either layout may have been filled by the previous tab.
        goodsCheckedDic.Clear();
        int count = grid_Goods1.transform.childCount;
        int i;
        for (i = 0; i < count; i++)
        {
            GameObject.Destroy(grid_Goods1.transform.GetChild(i).gameObject);
        }
        count = grid_Goods.transform.childCount;
        for (i = 0; i < count; i++)
        {
            GameObject.Destroy(grid_Goods.transform.GetChild(i).gameObject);
        }
        goodsList.Clear();
        Transform parent;
        if (type == (int)MALL_TYPE.MALL_TYPE_WING || type == (int)MALL_TYPE.MALL_TYPE_RIDE)//翅膀和坐骑界面不相同
        {
            parent = grid_Goods1.transform;
            uiNormal.SetActive(false);
            uiModel.SetActive(true);
        }
        else
        {
            parent = grid_Goods.transform;
            uiNormal.SetActive(true);
            uiModel.SetActive(false);
        }
        for (i = 0; i < goods.Count; i++)
        {
            Vector3 pos = new Vector3();
            // goodsList was cleared above and grows by one per pass, so a fresh item is cloned for
            // each goods.
            if (i >= goodsList.Count)
            {
                GameObject item = GameObject.Instantiate(item_MallGoods);
                item.transform.parent = parent;
                item.transform.localScale = Vector3.one;
                Item_MallGoods mallGoods = item.GetComponent<Item_MallGoods>();
                goodsList.Add(mallGoods);
            }
            if (type == (int)MALL_TYPE.MALL_TYPE_WING || type == (int)MALL_TYPE.MALL_TYPE_RIDE)//翅膀和坐骑界面不相同
            {
                // Wing and ride goods form one column, 134.3 units apart.
                pos = new Vector3(0, i * (-134.3f), 0);
            }
            else
            {
                // Two columns: for example, i = 5 gives x = 1 and y = 2, so the item sits at
                // (548.3, -268.6).
                int x = i % 2;
                int y = i / 2;
                pos = new Vector3(x * 548.3f, y * (-134.3f), 0);
            }
            goodsList[i].transform.localPosition = pos;
            goodsList[i].SetData(goods[i], openTime);
            // The name carries the check code, which _OnClick compares with dwCheckCode; on a
            // duplicate code the dictionary keeps the first item.
            goodsList[i].gameObject.name = "Item_MallGoods" + (int)goods[i].dwCheckCode;
            if (!goodsCheckedDic.ContainsKey(goodsList[i].gameObject.name))
            {
                goodsCheckedDic.Add(goodsList[i].gameObject.name, goodsList[i].transform);
            }
        }
        for (i = goods.Count; i < goodsList.Count; i++)
        {
            goodsList[i].gameObject.SetActive(false);
        }
        if (type == (int)MALL_TYPE.MALL_TYPE_WING || type == (int)MALL_TYPE.MALL_TYPE_RIDE)//翅膀和坐骑界面不相同
        {
            // The scroll view is reset to its top: the spring is stopped, the grid is
            // repositioned, and the panel position and clip offset are restored.
            panel1.transform.GetComponent<UIScrollView>().DisableSpring();
            grid_Goods1.repositionNow = true;
            panel1.transform.localPosition = new Vector3(-186, 27, 0);
            panel1.clipOffset = Vector2.zero;
        }
        else
        {
            panel.transform.GetComponent<UIScrollView>().DisableSpring();
            grid_Goods.repositionNow = true;
            panel.transform.localPosition = new Vector3(100, 27.5f, 0);
            panel.clipOffset = Vector2.zero;
        }
    }
    /// <summary>
    /// Moves the tab checkmark under the named tab; an unknown name is ignored.
    /// </summary>
    void CheckBtn(string name)
    {
        if (btnCheckedDic.ContainsKey(name))
        {
            btnCheck.parent = btnCheckedDic[name];
            btnCheck.localPosition = Vector3.zero;
        }
    }
    void CheckGoods()
    {
        // Selects the first item; an empty list leaves the previous selection fields in place.
        if (goodsList.Count > 0)
            CheckGoods(goodsList[0].gameObject.name);
    }
    void CheckGoods(string name)
    {
        if (goodsCheckedDic.ContainsKey(name))
        {
            // The highlight is parented to the scrolling panel at the item's world position, so it
            // scrolls with the list.
            goodsCheck.parent = goodsCheckedDic[name].parent.parent;
            goodsCheck.position = goodsCheckedDic[name].position;
            SetCheckGoods(goodsCheckedDic[name].GetComponent<Item_MallGoods>().curGoods);
        }
        //坐骑或者翅膀
        if (mallType == (int)MALL_TYPE.MALL_TYPE_WING || mallType == (int)MALL_TYPE.MALL_TYPE_RIDE)
        {
            // goodsIndex was just set by SetCheckGoods for the selected item.
            SetModelData(goodsIndex); 
        }
        else
        {
            // Other layouts have no preview, so both the pooled model and the player clone are
            // released.
            ClearModel();

            if(pMainModel != null)
            {
                pMainModel.Death();
                pMainModel=null;
            }
        }
    }
    void SetCheckGoods(MallGoods goods)
    {
        if (goods != null)
        {
            this.nSrc = goods.lSrc;
            this.posIndex = goods.lPosIdx;
            this.goodsIndex = (int)goods.lIdx;
            this.goodsType = goods.lType;
            this.dwCheckCode = (int)goods.dwCheckCode;
            
            this.vipLimit = goods.dwVipLimit;
            // A limit of -1 means unlimited, capped at 999 for the quantity controls.
            maxCanBuy = goods.dwAmountLimit != -1 ? goods.dwAmountLimit : 999;
            CostCurrency = goods.lPriceType;
            CurOneCost = curBuyCost = (int)goods.dwNowPrice;
            sprCurrency.spriteName = GameCurrency.GetCurrencyIcon(goods.lPriceType);
            // For gem and consumption-only prices the currency display shows coupons; otherwise it
            // shows the price currency itself.
            if (goods.lPriceType == (int)EMoneyList.EML_GEM || goods.lPriceType == (int)EMoneyList.EMONEY_ONLY_XIAOFEI)
            {
                UnitySingleton<UIManager>.Instance.SetCurrency(0, (int)EMoneyList.EMONEY_COUPON);
            }
            else
                UnitySingleton<UIManager>.Instance.SetCurrency(0, goods.lPriceType);
            // Selecting goods resets the quantity to 1, or to 0 when sold out.
            curBuyNum = maxCanBuy == 0 ? 0 : 1;
            
            buyNum.value = curBuyNum.ToString();
            labCost.text = ((int)goods.dwNowPrice * curBuyNum).ToString();

            CurCurrencyNum = GameCurrency.GetCurrency((EMoneyList)CostCurrency);
            // The cost turns red when the player cannot afford even one unit.
            labCost.color = CurCurrencyNum < CurOneCost ? Color.red : Color.white;
        }
    }
    /// <summary>
    /// Refreshes every displayed item whose check code matches, using the updated goods data.
    /// </summary>
    void UpdateGoods(MallGoods goods)
    {
        for (int i = 0; i < goodsList.Count; i++)
        {
            if (goodsList[i].curGoods.dwCheckCode == goods.dwCheckCode)
            {
                goodsList[i].SetData(goods, openTime);
            }
        }
    }
    /// <summary>
    /// Searches only the current tab for the check code and stops at the first match. With delt set
    /// the goods is removed and the list rebuilt; otherwise its limit becomes num and its item and
    /// the selection are refreshed, which also resets the quantity.
    /// </summary>
    public void UpdateGoodsList(uint dwCheckCode,int num = 0,bool delt = false)
    {
        bool delGoods = false;
        if (mallList.ContainsKey((byte)mallType))
        {
            for (int i = 0; i < mallList[(byte)mallType].Count; i++)
            {
                if (dwCheckCode == mallList[(byte)mallType][i].dwCheckCode)
                {
                    if (delt)
                    {
                        mallList[(byte)mallType].RemoveAt(i);
                        delGoods = true;
                    }
                    else
                    {
                        mallList[(byte)mallType][i].dwAmountLimit = num;
                        UpdateGoods(mallList[(byte)mallType][i]);
                        SetCheckGoods(mallList[(byte)mallType][i]);
                    }
                    break;
                }
            }
        }
        if (delGoods)
        {
            // The rebuild happens after the loop, so the list is not changed while it is being
            // iterated.
            SetGoodsList((byte)mallType);
        }
        if (mallType == (int)MALL_TYPE.MALL_TYPE_WING || mallType == (int)MALL_TYPE.MALL_TYPE_RIDE)
        {
            // Refreshes the preview and the cost after the change.
            SetModelData(goodsIndex);
        }
    }
    #endregion
    
    #region Buy
    public void OnBuyNumChange()
    {
        int enteredCount;
        // If the text does not parse, enteredCount stays 0, and _SetBuyNum turns that into 1, or into 0
        // when sold out.
        int.TryParse(buyNum.value, out enteredCount);
        _SetBuyNum(enteredCount);
    }
    /// <summary>
    /// 设置购买数量，带检测功能
    /// </summary>
    /// <param name="cNum"></param>
    void _SetBuyNum(int cNum)
    {
        // Clamps the entered quantity to [1, maxCanBuy], or to 0 when sold out. For example, with
        // maxCanBuy 5 and a price of 20, an input of 9 becomes 5 with cost 100, and -3 becomes 1
        // with cost 20.
        if (cNum > maxCanBuy)
        {
            cNum = maxCanBuy;
        }
        if (cNum <= 0)
            cNum = maxCanBuy == 0 ? 0 : 1;

        curBuyNum = cNum;
        buyNum.value = cNum.ToString();
        curBuyCost = CurOneCost * curBuyNum;
        labCost.text = curBuyCost.ToString();
        labCost.color = CurCurrencyNum < curBuyCost ? Color.red : Color.white;
        CurrencyCanBuy = CurCurrencyNum >= curBuyCost && maxCanBuy > 0;
    }
    /// <summary>
    /// The checks run in order: safe lock, sold out, over limit, VIP level, then the
    /// currency-specific confirmation. Gem and consumption-only prices leave affordability to
    /// UIManager's tip, which calls SendBuyMsg; other currencies are compared here.
    /// </summary>
    void BuyGoods()
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1)
        {
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
            return;
        }
        if(maxCanBuy == 0)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 150574, MessageDisposType.NULL);
            return;
        }
        if (curBuyNum > maxCanBuy)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 150282, MessageDisposType.NULL);
            return;
        }
        if (vipLimit > MyVip.VipRealLV)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 150283, MessageDisposType.NULL);
            return;
        }
        if (CostCurrency == (int)EMoneyList.EMONEY_ONLY_XIAOFEI)
        {
            UnitySingleton<UIManager>.Instance.TryGoodsTip_Coupon(curBuyCost, (int)DyTip.NullCoupon, KeyType.MailBuy, SendBuyMsg);
            return;
        }
        if (CostCurrency == (int)EMoneyList.EML_GEM)
        {
            UnitySingleton<UIManager>.Instance.TryGoodsTip_Gem(curBuyCost, SendBuyMsg);
            return;
        }
        if (CurCurrencyNum >= curBuyCost)
        {
            SendBuyMsg(); 
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, string.Format(UnitySingleton<DataManager>.Instance.GetString(95610), GameCurrency.GetCurrencyName(CostCurrency)));
        }
    }
    #endregion
    #region UIModel
    /// <summary>
    /// Wing goods clear the pooled model, and ride goods release the player clone, before each
    /// preview is set. Both paths end by recomputing the quantity and cost from the input field.
    /// </summary>
    void SetModelData(int index)
    {
        if (mallType == (int)MALL_TYPE.MALL_TYPE_WING)
        {
            ClearModel();
            SetFashion(index);
        }
        else if (mallType == (int)MALL_TYPE.MALL_TYPE_RIDE)
        {
            if (pMainModel != null)
            {
                pMainModel.Death();
                pMainModel = null;
            }
            SetRide(index);
        }
        OnBuyNumChange();
    }
    void SetRide(int index)
    {
    }
    void SetFashion(int index)
    {
    }
    /// <summary>
    /// Creates the player clone once and reuses it afterwards. Placement runs synchronously, so
    /// Loading lasts only within this call.
    /// </summary>
    void ShowMainModel(uint fashionIndex)
    {
        curLoadModel = LoadModel.Loading;
        if (pMainModel == null)
        {
            Global.MainCreateType = CreateType.NormalUse;
            pMainModel = UnitySingleton<PlayerManager>.Instance.CreatePlayerClone(777, UnitySingleton<PlayerManager>.Instance.MainPlayer, RoleState.STATE_PEACE, ModelSpecialType.Type_UIRole);
        }
        else
        {
            pMainModel.SetUpdateModel();
        }
        OnModelCraeteEnd();
    }
    void OnModelCraeteEnd()
    {
        pMainModel.transform.parent = tranModelPos;
        pMainModel.gameObject.SetActive(true);
        pMainModel.name = "UI_001";
        pMainModel.transform.localScale = Vector3.one;
        pMainModel.transform.localPosition = Vector3.zero;
        tranModelPos.localRotation = Quaternion.identity;
        curLoadModel = LoadModel.Finish;
    }
    /// <summary>
    /// A null pool is logged and leaves objModel as it was; otherwise the pooled object becomes the
    /// preview and is placed.
    /// </summary>
    public void OnModelLoadEnd(Pool modelPool)
    {
        if (modelPool == null)
        {
            if (LOG.LogError)
            {
                Debug.LogError("创建模型错误：" + curRideModleName);
            }
            return;
        }
        objModel = modelPool.GetObject();
        SetModel();
    }
    /// <summary>
    /// A model with a recorded name goes back to that pool; with an empty name it is destroyed.
    /// </summary>
    void ClearModel()
    {
        curshowModleID = 0;
        if (objModel != null)
        {
            if (string.IsNullOrEmpty(curRideModleName))
            {
                GameObject.DestroyObject(objModel);
            }
            else
            {
                UnitySingleton<PoolManager>.Instance.BackPool(curRideModleName,objModel);
            }
            objModel = null;
        }
    }
    /// <summary>
    /// The mount point is turned 180 degrees about Y while the model keeps identity rotation, so
    /// the model faces the camera.
    /// </summary>
    void SetModel()
    {
        objModel.gameObject.SetActive(true);
        objModel.transform.parent = tranModelPos;
        objModel.transform.localPosition = new Vector3(0, posY, 0);
        objModel.transform.localScale = Vector3.one * fScale;
        tranModelPos.transform.localRotation = Quaternion.Euler(0, -180, 0);
        objModel.transform.localRotation = Quaternion.identity;
        curLoadModel = LoadModel.Finish;
    }
    #endregion
    /// <summary>
    /// Only a Mall_Buy confirmation answered with OK sends the purchase.
    /// </summary>
    public void OnEvnetSend(MessageDisposType mType, bool bCheck, EBtnType Event)
    {
        switch (mType)
        {
            case MessageDisposType.Mall_Buy:
                if (Event == EBtnType.OK)
                    SendBuyMsg();
                break;
        }
    }
    /// <summary>
    /// Sends the selected goods' source, type, slot and check code together with the current
    /// quantity.
    /// </summary>
    void SendBuyMsg()
    {
        MSGC2S_MALL_BUY msg = new MSGC2S_MALL_BUY();
        msg.nSrc = nSrc;
        msg.nCount = curBuyNum;
        msg.nMallType = mallType;
        msg.nPosIdx= posIndex;
        msg.dwCheckCode = dwCheckCode;
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MALL_BUY>(msg);
    }
    /// <summary>
    /// A tab name also falls through to the switch below, where it matches no case.
    /// </summary>
    public void _OnClick(string name)
    {
        if (name.IndexOf("Item_Btn") != -1)
        {
            if (curLoadModel == LoadModel.Loading)
            {
                return;
            }
            // int.Parse throws if the suffix after "Item_Btn" is not a number.
            int type = int.Parse(name.Replace("Item_Btn", string.Empty));
            if (type != mallType)
            {
                CheckBtn(name);
                SetGoodsList((byte)type);
                CheckGoods();
            }
        }
        if (name.IndexOf("Item_MallGoods") != -1)
        {
            int code = int.Parse(name.Replace("Item_MallGoods", string.Empty));
            // Clicking the already selected goods does nothing.
            if (code != dwCheckCode)
            {
                CheckGoods(name);
            }
        }
        else
        {
            switch (name)
            {
                case "Btn_SubNum":
                    // Minus stops at 1 and plus stops at maxCanBuy; _SetBuyNum recomputes the
                    // cost.
                    if (curBuyNum > 1)
                        _SetBuyNum(curBuyNum - 1);
                    break;
                case "Btn_AddNum":
                    if (curBuyNum < maxCanBuy)
                        _SetBuyNum(curBuyNum + 1);
                    break;
                case "btn_Buy":
                    //坐骑
                    if (rideEnoughIndex==goodsIndex)
                    {
                        // The tip is shown, but the purchase still goes ahead.
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150550));
                    }
                    BuyGoods();
                    break;
                case "btn_Recharge":
                    // Recharge is blocked in these three server scene types.
                    if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND)
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(540100));
                        return;
                    }
                    // Guest accounts on SDK platform 2, with the user center enabled, get a bind
                    // prompt instead of the recharge window.
                    if (SDKManager.CurLoginAcc != null && SDKManager.CurLoginAcc.isGuestAcc && DataManager.AppConfig.FunctionCanUse((int)FUNCTION_ID.USER_CENTER) && BaseData.SDKPlatform == 2)
                    {
                        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIKorBindTip);
                        return;
                    }
                    UnitySingleton<UIManager>.Instance.OpenRecharge();
                    UIManager.SetUIReOpenData(UI_ID_NAME.UIMall, UI_ID_NAME.UIRechargeSystem);
                    break;
                case "btn_Close":
                    Hide();
                    break;
                case "ObjHelp":
                    UnitySingleton<UIManager>.Instance.ShowHelp(95609, 100242, NGUIText.Alignment.Left);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed step, so openTime still advances in
    /// seconds.
    /// </summary>
    void FixedUpdate()
    {
        openTime += Time.deltaTime;
        if (bUpdateData)
        {
            bUpdateData = false;
            SetData();
        }
    }
}
