/*
 * Shows one purchasable goods entry: an Item_Good icon plus name, price, currency, bundle size,
 * remaining stock and an arena-rank tip. Clicks are reported through the static
 * UIShop.wantShowGood. SetData stores the ShopGoods record and Hide clears it, so JudgeCheck,
 * UpdateData, UpdateNum and OnClick treat a hidden cell as empty. UpdateData lets a stock change
 * made elsewhere reach the one cell whose list index and goods index both match.
 */
using UnityEngine;

public class Item_ShopUI : MonoBehaviour 
{
    public ShopGoods shopGoodData = null;
    public bool canBuy = false;    

    private bool bInit = false;

    private string goodName = string.Empty;

    private Item_Good itemG;    

    private UISprite sprCurrency;

    private UILabel labName;

    private UILabel labPrice;

    private UILabel labNum;

    private UILabel labTip;

    private GameObject objSelect;

    private void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        itemG = this.transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();
        
        sprCurrency = this.transform.FindChild("SprCurrency").GetComponent<UISprite>();

        labName =  this.transform.FindChild("LabName").GetComponent<UILabel>();

        labPrice = this.transform.FindChild("LabPrice").GetComponent<UILabel>();

        labNum = this.transform.FindChild("LabNum").GetComponent<UILabel>();

        labTip = this.transform.FindChild("LabTips").GetComponent<UILabel>();

        objSelect = this.transform.FindChild("sprCheckItem").gameObject;
    }

    public void SetCheck(bool showC)
    {
        InitComponent();
        objSelect.SetActive(showC);
    }

    public void JudgeCheck(byte lIdx, uint goodIndex)
    {
        InitComponent();
        // The marker is on only when a record exists and both indices match the given pair.
        objSelect.SetActive(shopGoodData != null && lIdx == shopGoodData.lIdx && goodIndex == shopGoodData.dwGoodsIndex);
    }

    public int NeedTradeLv()
    {
        return shopGoodData.TradeShopLevel;
    }

    public void SetData(ShopGoods sG, byte lIdx, uint goodIndex)
    {
        // The record is stored before the goods lookup. An unknown goods index still reaches Hide,
        // which clears the record again.
        shopGoodData = sG;
        InitComponent();
        JudgeCheck(lIdx, goodIndex);

        GoodsData goodData = UnitySingleton<GoodsManager>.Instance.GetGoods((int)sG.dwGoodsIndex);
        if (goodData == null)
        {
            Hide();
            return;
        }
        // The bind display is on only when the record's bBind equals 1. It is written into the
        // goods data before Item_Good draws it.
        goodData.ShowBind = sG.bBind == 1;
        itemG.SetData(goodData, 0, false);
        goodName = goodData.GetName(true);
        // More than one per purchase appends the count, so 5 gives "Name*5".
        if (sG.buyNum > 1)
        {
            goodName = goodName + "*" + sG.buyNum;
        }
        sprCurrency.spriteName = GameCurrency.GetCurrencyIcon(sG.lPriceType);
        labName.text = goodName;
        labPrice.text = sG.dwPrice.ToString();
        labNum.text = sG.buyNum <= 1 ? string.Empty : sG.buyNum.ToString();
        // Only a stock of zero marks the entry unbuyable.
        canBuy = sG.nNum != 0;
        UpdateNum();
        this.gameObject.SetActive(true);
        string tipContent = string.Empty;
        if (sG.nArenaRank != 0)
        {
            tipContent = string.Format(UnitySingleton<DataManager>.Instance.GetString(150266), sG.nArenaRank);
            // A player rank number above the required rank shows red, otherwise green; a
            // requirement of 20 with rank 30 is red.
            if (UnitySingleton<DataManager>.Instance.arenaRankInfo.rank > sG.nArenaRank)
            {
                tipContent = MyColor.GetColor(tipContent, EMyColor.Red);
            }
            else
            {
                tipContent = MyColor.GetColor(tipContent, EMyColor.Green);
            }
        }
        labTip.text = tipContent;
    }

    public void Hide()
    {
        shopGoodData = null;
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Writes the new stock straight into the stored record, so later reads of nNum see it, then
    /// refreshes the stock labels.
    /// </summary>
    public void UpdateData(byte lIdx, uint goodIndex, int amoutNum)
    {
        if (shopGoodData != null && shopGoodData.lIdx == lIdx && shopGoodData.dwGoodsIndex == goodIndex)
        {
            shopGoodData.nNum = amoutNum;
            UpdateNum();
        }
    }

    public void UpdateNum()
    {
        if (shopGoodData == null)
        {
            return;
        }
        // A stock of zero or below clears the remaining-count label, and BuyEnd shows only at
        // exactly zero.
        if (shopGoodData.nNum <= 0)
        {
            this.transform.FindChild("LabLastNum").GetComponent<UILabel>().text = string.Empty;
        }
        else
        {
            this.transform.FindChild("LabLastNum").GetComponent<UILabel>().text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530028), shopGoodData.nNum);
        }
        this.transform.FindChild("BuyEnd").gameObject.SetActive(shopGoodData.nNum == 0);
    }

    public void ShowGTip()
    {
        GoodsData goodsData = UnitySingleton<GoodsManager>.Instance.GetGoods((int)shopGoodData.dwGoodsIndex);
        if (goodsData != null)
            UnitySingleton<UIManager>.Instance.ShowGoodsTip(goodsData, GoodsPosType.OtherDefault);
    }

    /// <summary>
    /// NGUI click message that publishes the record through a static field for another screen to
    /// read.
    /// </summary>
    void OnClick()
    {
        if (shopGoodData != null)
        {
            UIShop.wantShowGood = shopGoodData;
        }
    }


    public string GetGoodName()
    {
        return goodName;
    }

}
