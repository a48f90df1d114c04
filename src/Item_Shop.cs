/*
 * Fills one shop goods cell from a ShopGoods record: icon, quality frame, name, price, currency,
 * bundle size, remaining stock and an arena-rank requirement. SetData stores the record and drives
 * the whole display. UpdateNum, NeedTradeLv and ShowGTip read that stored record afterwards. Child
 * widgets are looked up by name through InitComponent, and the cell is activated only once the
 * goods data is found.
 */
using UnityEngine;

public class Item_Shop : MonoBehaviour 
{
    public ShopGoods shopGoodData = null;    
    public bool canBuy = false;
    public int iPos = -1;
    
    /// <summary>
    /// Set once InitComponent has cached the child widgets, so later calls skip the name lookups.
    /// </summary>
    private bool bInit = false;

    private string goodName = string.Empty;

    private UISprite sprIcon;

	private UISprite sprQuan;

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
        
        sprIcon = this.transform.FindChild("SprIcon").GetComponent<UISprite>();

		sprQuan = this.transform.FindChild("SprQuan").GetComponent<UISprite>();

		sprCurrency = this.transform.FindChild("SprCurrency").GetComponent<UISprite>();
		
		labName = this.transform.FindChild("LabName").GetComponent<UILabel>();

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

    /// <summary>
    /// Shows the selection marker only when a record is set and both its list index and goods index
    /// match the given pair.
    /// </summary>
    public void JudgeCheck(byte lIdx, uint goodIndex)
    {
        InitComponent();
        objSelect.SetActive(shopGoodData != null && lIdx == shopGoodData.lIdx && goodIndex == shopGoodData.dwGoodsIndex);
    }

    public int NeedTradeLv()
    {
        return shopGoodData.TradeShopLevel;
    }

    public void SetData(ShopGoods sG, int listPos, byte lIdx, uint goodIndex)
    {
        shopGoodData = sG;
        InitComponent();
        iPos = listPos;
        JudgeCheck(lIdx, goodIndex);

		GoodsData goodData = UnitySingleton<GoodsManager>.Instance.GetGoods((int)sG.dwGoodsIndex);

        // If the goods index has no entry in GoodsManager, the cell is hidden and the remaining
        // widgets keep their old values.
        if (goodData == null)
        {
            Hide();
            return;
        }

        sprIcon.spriteName = goodData.IconName;
        goodName = goodData.GetName(true);
        // A bundle of more than one appends the count: buyNum 3 gives "Name*3" and LabNum shows
        // "3". For 0 or 1, LabNum stays empty.
        if (sG.buyNum > 1)
        {
            goodName = goodName + "*" + sG.buyNum;
        }
		Helper.SetGoodQualityName(sprQuan, goodData.Quality);
        sprCurrency.spriteName = GameCurrency.GetCurrencyIcon(sG.lPriceType);
		labName.text = goodName;
        labPrice.text = sG.dwPrice.ToString();
        labNum.text = sG.buyNum <= 1 ? string.Empty : sG.buyNum.ToString();
        // Only a stock of exactly zero blocks buying; a negative stock still counts as buyable.
        canBuy = sG.nNum != 0;
		UpdateNum();
		this.gameObject.SetActive(true);
        string tipContent = string.Empty;
        // A zero nArenaRank means no requirement and leaves the tip empty.
        if (sG.nArenaRank != 0)
        {
			tipContent = string.Format(UnitySingleton<DataManager>.Instance.GetString(150266), sG.nArenaRank);
            // Red when the player's rank number is above the requirement, green otherwise. With a
            // requirement of 100, rank 150 is red, while rank 100 or 50 is green.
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
        this.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// A positive stock fills LabLastNum from a localized format, and zero or negative clears it.
    /// The BuyEnd marker appears only at exactly zero.
    /// </summary>
    public void UpdateNum()
    {
        if (shopGoodData.nNum <= 0)
        {
            this.transform.FindChild("LabLastNum").GetComponent<UILabel>().text = string.Empty;
        }
        else
        {
            this.transform.FindChild("LabLastNum").GetComponent<UILabel>().text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100133), shopGoodData.nNum);
        }
        this.transform.FindChild("BuyEnd").gameObject.SetActive(shopGoodData.nNum == 0);
    }

    public void ShowGTip()
    {
        GoodsData goodsData = UnitySingleton<GoodsManager>.Instance.GetGoods((int)shopGoodData.dwGoodsIndex);
        if (goodsData != null)
            UnitySingleton<UIManager>.Instance.ShowGoodsTip(goodsData, GoodsPosType.OtherDefault);
    }

	public string GetGoodName()
	{
		return goodName;
	}

}
