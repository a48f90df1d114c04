/*
 * Shows a material exchange shop with up to four category tabs, each listing exchange entries in a
 * scroll panel built from five reusable Item_ExchangeShop rows. SetUIData reads the categories
 * into the tabs. _ShowByType copies one category's entries into showList and fills the rows
 * directly, or, with more than five entries, lets UIMyWrapContent feed the rows through
 * OnInitializeItem. Each row works out its own error state when it gets data. A click copies that
 * row's buy ID, error state and target name into the window, and _TryToBuy uses them to show a tip
 * or a confirmation whose OK sends the exchange request.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One exchange entry row showing the source material, the target goods and the price, with a check
/// mark when its entry ID matches the selected one.
/// </summary>
public class Item_ExchangeShop : MonoBehaviour
{
    #region 获取 需要
    Item_Good itemDes;
    Item_Good itemTar;

    UILabel labDesName;
    UILabel labTarName;

    UISprite sprHB;
    GameObject objCheck;
    UILabel labPrice;

    int buyID = 0;
    MaterialExInfo _curExInfo;
    int ErrorType = 0;   //0 完全,1,资源不足,2金币不足
    bool bInit=false;

    string strGoodName=string.Empty;
    public string GetTarGoodName()
    {
        return strGoodName;
    }
    public int GetBuyID()
    {
        return buyID;
    }
    public int GetErrorType()
    {
        return ErrorType;
    }
    #endregion
    /// <summary>
    /// Finds the child widgets by fixed names once; bInit turns later calls into no-ops, so SetData
    /// can call it every time.
    /// </summary>
    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        itemDes=this.transform.FindChild("Item_DesGoods").GetComponent<Item_Good>();
        itemTar=this.transform.FindChild("Item_TarGoods").GetComponent<Item_Good>();
        itemDes.Init(GoodsPosType.OtherDefault, true);
        itemTar.Init(GoodsPosType.OtherDefault, true);

        labDesName = this.transform.FindChild("Lab_DesName").GetComponent<UILabel>();
        labTarName = this.transform.FindChild("Lab_NewName").GetComponent<UILabel>();


        sprHB = this.transform.FindChild("SprHB").GetComponent<UISprite>();

        labPrice = this.transform.FindChild("Lab_Price").GetComponent<UILabel>();
        objCheck = this.transform.FindChild("check").gameObject;
    }

    /// <summary>
    /// 逻辑函数
    /// </summary>
    public void Hide()
    {
        // Clearing _curExInfo makes a later Check return at once and a later Refresh pass null to
        // SetData, which stops early, until SetData gets a new entry.
        buyID = 0;
        ErrorType = 0;
        _curExInfo = null;
        this.gameObject.SetActive(false);
    }

    public void SetData(MaterialExInfo mexInfo,int curSID)
    {
        InitComponent();
        // _curExInfo and ErrorType are reset before the null check, so SetData(null) leaves the
        // row with no entry and no error, but buyID and the labels keep their previous values.
        _curExInfo = mexInfo;
        ErrorType = 0;
        if (mexInfo == null)
        {
            return;
        }
        buyID = mexInfo.id;
        itemDes.gameObject.SetActive(mexInfo.srcindex > 0);
        labDesName.text = string.Empty;
        GoodsData good = null;
        if (mexInfo.srcindex > 0)
        {
            good = UnitySingleton<GoodsManager>.Instance.GetGoods(mexInfo.srcindex);
            if (good != null)
            {
                labDesName.text =good.GetName();
                itemDes.SetData(good);
                // Counts the owned copies of the source goods; an equipped item with the same name
                // adds one. With none, the source icon is grayed and ErrorType becomes 1.
                uint num_p = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(mexInfo.srcindex);
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.BInEquip(good.GoodsName))
                {
                    num_p += 1;
                }
                itemDes.SetIconColorGray(num_p == 0);
                if (num_p <= 0)
                {
                    ErrorType = 1;
                }
            }
        }

        // The check mark shows only when curSID equals this entry's id.
        Check(curSID);

        sprHB.spriteName = GameCurrency.GetCurrencyIcon(mexInfo.costtype);
        // The price is green with a white icon when affordable and gray otherwise; for example,
        // holding 80 against a costvalue of 100 grays both.
        uint HBCount = GameCurrency.GetCurrency((EMoneyList)mexInfo.costtype);
        labPrice.text = mexInfo.costvalue.ToString();
        labPrice.color = HBCount < mexInfo.costvalue ? Color.gray : Color.green;
        sprHB.color = HBCount < mexInfo.costvalue ? Color.gray : Color.white;

        // A missing material (1) takes priority over missing currency (2): ErrorType becomes 2
        // only if it is still 0, so no material and too few coins still gives 1.
        if (ErrorType == 0)
        {
            ErrorType = (HBCount < mexInfo.costvalue) ? 2 : 0;
        }

        good = UnitySingleton<GoodsManager>.Instance.GetGoods(mexInfo.dstindex);
        if (good != null)
        {
            strGoodName = good.GetName();
            labTarName.text = strGoodName;
            itemTar.SetData(good);
            // The target icon is grayed for either error type.
            itemTar.SetIconColorGray(ErrorType > 0);
        }
    }

    /// <summary>
    /// Does nothing before SetData or after Hide; otherwise the check mark follows whether wID is
    /// this entry's id.
    /// </summary>
    public void Check(int wID)
    {
        if (_curExInfo == null || objCheck == null)
        {
            return;
        }
        objCheck.SetActive(wID == _curExInfo.id);
    }

    /// <summary>
    /// Rebuilds the row from its stored entry, so changed inventory and currency counts show up
    /// again.
    /// </summary>
    public void Refresh(int cID)
    {
        SetData(_curExInfo,cID);
    }
}
public class UIExchangeShop : UIWindow
{
    #region ui布局控件
    /// <summary>
    /// Four tab toggles and their labels, matched by index to _MaterialList.
    /// </summary>
    GameObject[] objTarget = new GameObject[4];
    UILabel[] labT = new UILabel[4];
    #endregion

    /// <summary>
    /// Size of the row pool; a category with more entries than this switches _ShowByType to
    /// wrap-content scrolling.
    /// </summary>
    const int MaxItemNum = 5;
    Item_ExchangeShop[] Items = new Item_ExchangeShop[MaxItemNum];

    UIMyWrapContent myWrap;
    UIScrollView panelView;

    /// <summary>
    /// When set, the next FixedUpdate after initialization re-runs SetData on every row with the
    /// current selection, then clears the flag.
    /// </summary>
    public static bool bRefreshUI = false;
    /// <summary>
    /// Set in scrolling mode so the next FixedUpdate calls WrapContentForce.
    /// </summary>
    bool bRefreshData = false;


    List<MaterialExInfo> showList = new List<MaterialExInfo>();
    /// <summary>
    /// Text IDs of the shown categories in tab order; tab n uses entry n-1 as the key for
    /// GetMaterialExInfo.
    /// </summary>
    List<int> _MaterialList = new List<int>();

    Transform tranCheck;

    /// <summary>
    /// Selected tab, 1 to 4, or 0 for none.
    /// </summary>
    int curShowListType = 0;
    /// <summary>
    /// curBuyID, ErrorType and strGoName are copied from the clicked row; curBuyID 0 means nothing
    /// is selected.
    /// </summary>
    int curBuyID = 0;
    int ErrorType = 0;
    string strGoName = string.Empty;
    bool bInit=false;
    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        panelView = this.transform.FindChild("Panel").GetComponent<UIScrollView>();
        // There are five rows but only four tabs, hence the i < 4 check; child names are 1-based,
        // so i 0 finds "ToggleBuy1" and "Item_ShopBase1".
        for (int i = 0; i < MaxItemNum; i++)
        {
            if (i < 4)
            {
                objTarget[i] = this.transform.FindChild("Toggle/ToggleBuy" + (i + 1).ToString()).gameObject;
                labT[i] = objTarget[i].transform.FindChild("Lab_Tag").GetComponent<UILabel>();
            }
      
            Items[i] = panelView.transform.FindChild("Item_ShopBase" + (i + 1).ToString()).GetComponent<Item_ExchangeShop>();
        }

        tranCheck = this.transform.FindChild("Toggle/Checkmark");
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        // In scrolling mode the rows get their data only through this callback.
        myWrap.onInitializeItem = OnInitializeItem;
    }

    /// <summary>
    /// Maps tab button names to categories 1 to 4; any other name is ignored.
    /// </summary>
    public void ChangeType(string btname)
    {
        switch (btname)
        { 
            case "ToggleBuy1":
                _ShowByType(1);
                break;

            case "ToggleBuy2":
                _ShowByType(2);
                break;

            case "ToggleBuy3":
                _ShowByType(3);
                break;

            case "ToggleBuy4":
                _ShowByType(4);
                break;

        
        }
    }

    public void _OnClick(string btnName)
    {
        #region 材料兑换
        if (btnName.StartsWith("Item_ShopBase"))
        {
            // The row name's suffix is 1-based: "Item_ShopBase3" gives 3 and reads Items[2].
            int nowIndex=int.Parse(btnName.Replace("Item_ShopBase",string.Empty));
            ErrorType = Items[nowIndex - 1].GetErrorType();
            curBuyID = Items[nowIndex - 1].GetBuyID();
            strGoName = Items[nowIndex - 1].GetTarGoodName();
            changItemCheck();
        }
        
        #endregion
    }


    public void _TryToBuy()
    {
        // An ID of 0 means no row was clicked since the last tab change, so only a tip is shown.
        if (curBuyID == 0)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100526));
            return;
        }
        // Only error 0 opens the confirmation, with the target goods name formatted into its text;
        // error 1 and every other value show separate tips.
        if (ErrorType == 0)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, string.Format(UnitySingleton<DataManager>.Instance.GetString(100488), strGoName), MessageDisposType.ExChangeMaterial, OnMessageEvent);
        }
        else
        {
            switch (ErrorType)
            {
                case 1:
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100490));
                    break;
                default:
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(170011));
                    break;

            }
        }
    }

    void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        // Only OK sends; the request carries curBuyID as it stands when the dialog is answered.
        if (Event == EBtnType.OK)
        {
            MSGC2S_MEDALEXCHANGE send = new MSGC2S_MEDALEXCHANGE();
            send.id = curBuyID;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(send));
        }
    }

  
    public override void Show()
    {
        // Opens the package panel before filling the data; Hide closes it again.
        OpenPackage();
        SetUIData();
        base.Show();
    }
    void OpenPackage()
    {
        UI_Package.Open(UIPackageUseTYPE.SHOP, PackageTYPE.P_Equip);
    }

    #region 对外接口
    void _ShowByType(int sType)
    {
        // Reselecting the shown tab keeps both its list and its selection.
        if (sType == curShowListType)
        {
            return;
        }
        // Clears the selection so an ID from the previous tab cannot be bought.
        curBuyID = 0;
        curShowListType = sType;
        // Moves the tab check mark down 80 units per tab: tab 1 sits at y 230 and tab 4 at y -10.
        tranCheck.localPosition = new Vector3(-558, 230 - 80 * (curShowListType - 1));
        showList.Clear();
        MexMaterials exinfo = UnitySingleton<DataManager>.Instance.GetMaterialExInfo(_MaterialList[curShowListType - 1]);
        for (int i = 0; i < exinfo.exList.Count; i++)
        {
            showList.Add(exinfo.exList[i]);
        }

        // Scrolling mode: realIndex runs from 0 down to 1 minus the count, so 8 entries give
        // minIndex -7. All five rows are shown and placed 132 units apart but get no data here.
        if (showList.Count > MaxItemNum)
        {
            myWrap.maxIndex = 0;
            myWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; i++)
            {
                Items[i].gameObject.SetActive(true);
                Items[i].transform.localPosition = new Vector3(0, -132 * i);
            }
            panelView.ResetPosition();
            bRefreshData = true;
        }
        else
        {
            // Direct mode: minIndex uses the same formula (3 entries give -2) while maxIndex keeps
            // its earlier value. Unused rows are hidden, and the rest are filled in order with no
            // selection.
            myWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; i++)
            {
                Items[i].transform.localPosition = new Vector3(0, -132 * i);
                if (i >= showList.Count)
                {
                    Items[i].Hide();
                }
                else
                {
                    Items[i].gameObject.SetActive(true);
                    Items[i].SetData(showList[i],curBuyID);
                }
            }

            panelView.ResetPosition();
        }
    }
    #endregion

    /// <summary>
    /// 刷新Item数据
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {

        // With five or fewer entries, _ShowByType has already filled the rows, so wrap callbacks
        // are ignored.
        if (showList.Count < 6)
        {
            return;
        }

        if (go.name.StartsWith("Item_ShopBase"))
        {
            int itemIndex = 0;
            int.TryParse(go.name.Replace("Item_ShopBase",string.Empty),out itemIndex);
            // A positive realIndex lies above the first entry and hides the row; otherwise the
            // entry is the absolute value, so realIndex -4 shows showList[4].
            if (realIndex > 0)
            {
                Items[itemIndex - 1].gameObject.SetActive(false);
            }
            else
            {
                int nowIndex = Mathf.Abs(realIndex);
                Items[itemIndex - 1].SetData(showList[nowIndex],curBuyID);
            }
        }

    }
    public void SetUIData()
    {
        InitComponent();
        // Resetting to 0 keeps the same-tab guard in _ShowByType from skipping the reload of tab
        // 1.
        curShowListType = 0;

        List<MexMaterials> list = UnitySingleton<DataManager>.Instance.GEtMaterialList();
        _MaterialList.Clear();
        // Each of the first four categories fills a tab; a missing one hides its tab and adds
        // nothing to _MaterialList.
        for (int i = 0; i < 4; i++)
        {
            if (i < list.Count)
            {
                _MaterialList.Add(list[i].textnameid);
                labT[i].text = UnitySingleton<DataManager>.Instance.GetString(list[i].textnameid);
                objTarget[i].SetActive(true);
            }
            else
            {
                labT[i].text = string.Empty;
                objTarget[i].SetActive(false);
            }
        }

        // With no categories, no tab is selected and no list is shown.
        if (list.Count > 0)
        {
            _ShowByType(1);
        }

    }

    void FixedUpdate()
    {
        // Both flags wait for bInit, because the rows and myWrap are assigned only in
        // InitComponent.
        if (bRefreshData&&bInit)
        {
            myWrap.WrapContentForce();
            bRefreshData = false; 
        }
        if (bRefreshUI&&bInit)
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                Items[i].Refresh(curBuyID);
            }
            bRefreshUI = false;
        }
    }
    void changItemCheck()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            Items[i].Check(curBuyID);
        }
    }

    public override void Hide()
    {
        UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIPackage);
        base.Hide();
    }
}
