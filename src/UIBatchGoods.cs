/*
 * Drives a quantity picker for using, discarding or buying goods. Show or ShowGoodBuy records the
 * item and an upper bound, then sets the labels and the slider's starting count. After that, the
 * slider, AddOne and SubOne move the chosen count between a lower bound and that upper bound.
 * DisposOnClick passes the count to the callback from the caller, or, if there is none, calls the
 * main player's use or discard routine; Hide then resets the shared count fields. For buying, the
 * upper bound is how many units the currency the player holds can pay for.
 */
using UnityEngine;

public class UIBatchGoods : MonoBehaviour
{
    UILabel labName;
    UILabel labTip;
    UILabel labBtnName;
    UILabel labNum;
    UISlider sliNum;
    Item_Good itemG;

    /// <summary>
    /// Compared against EGoodDisposeType values cast to int.
    /// </summary>
    int myDisposeType = 0;
    bool bInit;
    int CurGoodIndex = 0;
    uint CurGoodID = 0;
    /// <summary>
    /// Upper bound of the count: the stack size for use, one less for discard, and the number of
    /// affordable units for buy.
    /// </summary>
    int GoodAmount = 0;
    /// <summary>
    /// Current chosen count; zero makes the confirm button close without acting.
    /// </summary>
    int GoodDisNum = 0;
    /// <summary>
    /// Lower bound of the count, set per type in SetMySliderDisInit.
    /// </summary>
    int GoodMinDisNum = 0;
    OnClickDispos _OnClickDispose;

    GameObject objCostInfo;
    UILabel labPriceTip;
    UILabel labPrice;
    UISprite sprPriceType;
    uint myPrice = 0;
    int oneGoodPrice = 0;

    void InitComponent()
    {
        // The guard makes the child lookups run once; the paths must match the prefab, or
        // GetComponent is called on a null transform and throws.
        if (bInit)
            return;
        bInit = true;

        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labTip = transform.FindChild("LabTip").GetComponent<UILabel>();
        itemG = transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();
        itemG.Init(GoodsPosType.OtherDefault, false);

        labBtnName = transform.FindChild("Btn_Do/Lab_Btn").GetComponent<UILabel>();

        sliNum = transform.FindChild("Slider").GetComponent<UISlider>();
        labNum = sliNum.transform.FindChild("Thumb/LabNum").GetComponent<UILabel>();

        objCostInfo = transform.FindChild("ObjBuy").gameObject;
        labPriceTip = objCostInfo.transform.FindChild("Lab_BuyTIp").GetComponent<UILabel>();
        labPrice = objCostInfo.transform.FindChild("Lab_BuyCost").GetComponent<UILabel>();
        sprPriceType = objCostInfo.transform.FindChild("sprPriceType").GetComponent<UISprite>();
    }

    public void Show(int disType, uint gID, int gIndex, int amount, OnClickDispos onClick)
    {
        InitComponent();

        // An index of zero returns before any state changes, so the window stays as it was.
        if (gIndex == 0)
            return;
        CurGoodIndex = gIndex;
        CurGoodID = gID;
        myDisposeType = disType;
        GoodAmount = amount;
        // The count is cleared before slider setup, which overwrites it per type using
        // myDisposeType and GoodAmount set just above.
        GoodDisNum = 0;
        // 设置WINDOW显示状态
        SetUIDisplay();
        //  设置滑动控件初始值
        SetMySliderDisInit();
        _OnClickDispose = onClick;
        GoodsData data = UnitySingleton<GoodsManager>.Instance.GetGoods(gIndex);
        // With no goods data, the state stays set but the window is never activated.
        if (data == null)
            return;
        itemG.SetData(data, GoodAmount, false);
        labName.text = data.GetName(true);

        // The price panel belongs to buying only.
        objCostInfo.SetActive(false); 
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Sets the starting count and lower bound for each type. Use starts at the full amount with a
    /// minimum of 0. Buy starts at 1 with a minimum of 1, or at 0 when not even one is affordable.
    /// </summary>
    void SetMySliderDisInit()
    {
        GoodMinDisNum = 0;
        switch (myDisposeType)
        {
            case (int)EGoodDisposeType.UseGood:
                {
                    GoodDisNum = GoodAmount;
                    labNum.text = GoodDisNum.ToString();
                }
                break;
            case (int)EGoodDisposeType.TrowGood:
                {
                    // Discard starts at 1 with a minimum of 1 and lowers the bound by one; e.g. a
                    // stack of 5 gives a bound of 4 and a slider at 1/4 = 0.25.
                    GoodMinDisNum = 1;
                    GoodDisNum = GoodMinDisNum;
                    GoodAmount--;
                    labNum.text = GoodDisNum.ToString();
                }
                break;
            case (int)EGoodDisposeType.BuyGood:
                {
                    GoodMinDisNum = GoodAmount > 0 ? 1 : 0;
                    GoodDisNum = GoodMinDisNum;
                    labNum.text = GoodDisNum.ToString();
                }
                break;
            default: break;
        }
        // The slider position is count divided by bound, forced to 0 for a zero bound so no
        // division by zero happens; e.g. use with 3 gives 3/3 = 1.
        sliNum.value = GoodAmount > 0 ? 1f * GoodDisNum / GoodAmount : 0f;
    }
    //  根据当前类型设置显示信息
    void SetUIDisplay()
    {
        switch (myDisposeType)
        {
            case (int)EGoodDisposeType.UseGood:
                {
                    labTip.text = UnitySingleton<DataManager>.Instance.GetString(500080);
                    labBtnName.text = UnitySingleton<DataManager>.Instance.GetString(150139);
                }
                break;
            case (int)EGoodDisposeType.TrowGood:
                {
                    labTip.text = UnitySingleton<DataManager>.Instance.GetString(500081);
                    labBtnName.text = UnitySingleton<DataManager>.Instance.GetString(500081);
                }
                break;
            case (int)EGoodDisposeType.BuyGood:
                {
                    labTip.text = UnitySingleton<DataManager>.Instance.GetString(510603);
                    labBtnName.text = UnitySingleton<DataManager>.Instance.GetString(510603);
                }
                break;
            default: break;
        }
    }

    public void DisposOnClick()
    {
        if (GoodDisNum == 0)
        {
            Hide();
            return;
        }
        if (_OnClickDispose != null)
        {
            // Exceptions from the callback are logged and swallowed, so the window still hides.
            try
            {
                _OnClickDispose(myDisposeType, CurGoodID, CurGoodIndex, GoodDisNum);
            }
            catch (System.Exception ex)
            {
                if (LOG.LogError) Debug.LogError(ex);
            }

            Hide();
            return;
        }

        // This fallback covers use and discard only; buying without a callback just hides.
        switch (myDisposeType)
        {
            case (int)EGoodDisposeType.UseGood:
                UnitySingleton<PlayerManager>.Instance.MainPlayer.UseGoods(CurGoodIndex, GoodDisNum, false);
                break;
            case (int)EGoodDisposeType.TrowGood:
                // Discard goes by goods ID, while use above goes by index.
                UnitySingleton<PlayerManager>.Instance.MainPlayer.TrySpitGoods(CurGoodID, GoodDisNum);
                break;
            default: break;
        }
        Hide();
    }

    public void OnMySliderValueChange()
    {
        float fValue = sliNum.value;
        // Truncates toward zero; e.g. 0.74 × 4 = 2.96 gives 2.
        int nDisNum = (int)(fValue * GoodAmount);
        if (nDisNum == GoodDisNum)
            return;
        // Raises values below the minimum; e.g. a discard slider dragged to 0 still yields 1,
        // though the slider itself stays where it was dragged.
        if (nDisNum < GoodMinDisNum)
            nDisNum = GoodMinDisNum;
        labNum.text = nDisNum.ToString();
        GoodDisNum = nDisNum;
    }

    public void AddOne()
    {
        int nDisNum = GoodDisNum + 1;
        // Capped at the bound; e.g. a bound of 4 and count 2 gives 3, and the slider moves to
        // 0.75. At the cap the early return also skips the division when the bound is 0.
        if (nDisNum > GoodAmount)
            nDisNum = GoodAmount;
        if (nDisNum == GoodDisNum)
            return;
        labNum.text = nDisNum.ToString();
        GoodDisNum = nDisNum;
        //  移动滑动
        sliNum.value = 1f * GoodDisNum / GoodAmount;
    }

    public void SubOne()
    {
        int nDisNum = GoodDisNum - 1;
        // Held at the minimum; e.g. buying at count 1 with minimum 1 returns without change.
        if (nDisNum < GoodMinDisNum)
            nDisNum = GoodMinDisNum;
        if (nDisNum == GoodDisNum)
            return;
        labNum.text = nDisNum.ToString();
        GoodDisNum = nDisNum;
        //  移动滑动
        sliNum.value = 1f * GoodDisNum / GoodAmount;
    }
    public void Hide()
    {
        // Clears the count, bounds and IDs; the callback and type are overwritten by the next show
        // call.
        GoodDisNum = 0;
        GoodMinDisNum = 0;
        CurGoodIndex = 0;
        CurGoodID = 0;
        GoodAmount = 0;
        gameObject.SetActive(false);
    }

    public void ShowGoodBuy(int gIndex, int price, int priceType, OnClickDispos onClick)
    {
        InitComponent();

        if (gIndex == 0)
            return;
        CurGoodIndex = gIndex;
        // Buying identifies the goods only by index.
        CurGoodID = 0;
        myDisposeType = (int)EGoodDisposeType.BuyGood;
        // 获取主角当前持有的该货币数量
        myPrice = GameCurrency.GetCurrency((EMoneyList)priceType);
        oneGoodPrice = price;
        // Whole units affordable, by unsigned integer division; e.g. 250 held at 30 each gives 8.
        // The price must be non-zero, because a zero divisor throws.
        GoodAmount = (int)(myPrice / (uint)oneGoodPrice);
        GoodDisNum = 0;
        // 设置WINDOW显示状态
        SetUIDisplay();
        //  设置滑动控件初始值
        SetMySliderDisInit();
        _OnClickDispose = onClick;
        GoodsData data = UnitySingleton<GoodsManager>.Instance.GetGoods(gIndex);
        if (data == null)
            return;
        // The icon shows a single unit, not the affordable total.
        itemG.SetData(data, 1, false);
        labName.text = data.GetName(true);

        objCostInfo.SetActive(true);
        gameObject.SetActive(true);
        // The localized tip pattern receives the currency's name.
        labPriceTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500082), GameCurrency.GetCurrencyName(priceType));
        sprPriceType.spriteName= GameCurrency.GetCurrencyIcon(priceType);
        labPrice.text = oneGoodPrice.ToString();
        gameObject.SetActive(true);
    }
}
