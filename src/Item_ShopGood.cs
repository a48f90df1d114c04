/*
 * One goods cell of the activity shop. It shows the item, its purchase limit, up to two price
 * currencies and a selection check. SetData reads the price currency types from the static myMsg,
 * and RefreshMe reads the limit update from the static rMsg, so both must hold the current shop
 * messages before these run. Clicking a cell publishes the choice through UIActiveShop's static
 * fields, and that window picks it up in its FixedUpdate.
 */
using System.Collections.Generic;
using UnityEngine;

public class Item_ShopGood : MonoBehaviour
{
    private bool bInit = false;

    public ActiveShopGood asGood;

    private byte lindex;

    private Item_Good good;

    private UILabel labName;

    private UILabel labMaxNum;

    private GameObject objCheck;

    private GameObject objadd;

    private GameObject objPrice;

    private UISprite[] spr_priceIcon = new UISprite[2];
    private UILabel[] lab_priceValue = new UILabel[2];

    /// <summary>
    /// Shared by every cell: the price currency ids come from here, not from the per-goods
    /// ActiveShopGood.
    /// </summary>
    public static MSGS2C_ACTIVITYSHOPOPEN myMsg = new MSGS2C_ACTIVITYSHOPOPEN();


    /// <summary>
    /// Latest limit update; each cell applies it only when its lIdx matches.
    /// </summary>
    public static MSGS2C_ACTIVITYSHOPUPDATE rMsg = new MSGS2C_ACTIVITYSHOPUPDATE();

    void Init()
    {
		if (bInit)
		{
			return;
		}
        bInit = true;

        good = this.transform.FindChild("Item_Goods").GetComponent<Item_Good>();
		labName = this.transform.FindChild("LabName").GetComponent<UILabel>();
		labMaxNum = this.transform.FindChild("LabLastNum").GetComponent<UILabel>();
		objCheck = this.transform.FindChild("Spr_Check").gameObject;

        objadd = this.transform.FindChild("Frame/Spr_Add").gameObject;
        objPrice = this.transform.FindChild("NeedPrice2").gameObject;

        for (int i = 0; i < 2; i++)
        {
            spr_priceIcon[i] = this.transform.FindChild("NeedPrice" + (i + 1) + "/Icon").GetComponent<UISprite>();
            lab_priceValue[i] = this.transform.FindChild("NeedPrice" + (i + 1) + "/Lab_value").GetComponent<UILabel>();
        }
    }

    public void SetData(ActiveShopGood info)
    { 
        Init();
        asGood = info;
        lindex = info.lIdx;

        // If the goods id is not found, the cell is hidden and keeps its previous label and price
        // text.
        GoodsData goodsData = UnitySingleton<GoodsManager>.Instance.GetGoods((int)info.dwGoodsIndex);
		if (goodsData == null)
		{
			Hide();
			return;
		}

        goodsData.ShowBind = (info.lBind == 1);
        good.SetData(goodsData, info.dwBaseCount, goodsData.ShowBind);

		labName.text = MyColor.SetColor(UnitySingleton<DataManager>.Instance.GetString(goodsData.TextName), (EMyColor)goodsData.Quality);

        // limittype 0 clears the limit label, while 1 and 2 pick two different format strings and
        // fill in limitnum. Any other value leaves the label's previous text.
        if (info.limittype == 0)
        {
            labMaxNum.text = string.Empty;
        }

        if (info.limittype == 1)
        {
            labMaxNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900259), info.limitnum);
        }

        if (info.limittype == 2)
        {
            labMaxNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900260), info.limitnum);
        }


        List<GoodsData> goodsDatas = new List<GoodsData>();
        goodsDatas.Clear();

        // Prices are packed in order, skipping zeros, so the display slot is not tied to the price
        // number. Example: pricenum1 = 0, pricenum2 = 50, pricenum3 = 10 puts currency type 2 with
        // 50 in slot 1 and type 3 with 10 in slot 2.
        if (info.pricenum1 > 0)
        {
            GoodsData data1 = new GoodsData();
            data1 = UnitySingleton<GoodsManager>.Instance.GetGoods((int)myMsg.GoodsPriceType1);
            goodsDatas.Add(data1);
        }

        if (info.pricenum2 > 0)
        {
            GoodsData data2 = new GoodsData();
            data2 = UnitySingleton<GoodsManager>.Instance.GetGoods((int)myMsg.GoodsPriceType2);
            goodsDatas.Add(data2);
        }

        if (info.pricenum3 > 0)
        {
            GoodsData data3 = new GoodsData();
            data3 = UnitySingleton<GoodsManager>.Instance.GetGoods((int)myMsg.GoodsPriceType3);
            goodsDatas.Add(data3);
        }

        // Only two slots exist, so a third nonzero price is collected but never drawn; slots
        // beyond the count keep their old icon.
        for (int i = 0; i < 2;i++)
        {
            if (i < goodsDatas.Count)
            {
                spr_priceIcon[i].spriteName = goodsDatas[i].IconName;
            }
        }

        List<int> valueList = new List<int>();
        valueList.Clear();

        if (info.pricenum1 > 0)
        {
            valueList.Add(info.pricenum1);
        }
        if (info.pricenum2 > 0)
        {
            valueList.Add(info.pricenum2);
        }
        if (info.pricenum3 > 0)
        {
            valueList.Add(info.pricenum3);
        }

        for (int i = 0; i < 2; i++)
        {
            if (i < valueList.Count)
            {
                lab_priceValue[i].text = valueList[i].ToString();
            }
        }

        // The second price block and the plus sign between the two prices appear only when at
        // least two prices are nonzero.
        objadd.SetActive(valueList.Count >= 2);
        objPrice.SetActive(valueList.Count >= 2);
        CheckMe(UIActiveShop.curlidx);
	}

	/// <summary>
	/// Does nothing until Init has run, since objCheck is still unset; otherwise shows the check
	/// only on the cell whose lIdx equals id.
	/// </summary>
	public void CheckMe(byte id)
	{
        if (bInit)
        {
            objCheck.SetActive(id == lindex);
        }
		
	}

    /// <summary>
    /// Updates only the limit label, using the same limittype rules as SetData but with the counts
    /// from rMsg.
    /// </summary>
    public void RefreshMe()
    {
        if (rMsg != null)
        {
            if (rMsg.lIdx == lindex)
            {
                if (rMsg.limittype == 0)
                {
                    labMaxNum.text = string.Empty;
                }

                if (rMsg.limittype == 1)
                {
                    labMaxNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900259), rMsg.limitnum);
                }

                if (rMsg.limittype == 2)
                {
                    labMaxNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900260), rMsg.limitnum);
                }
            }
        }
    }

	/// <summary>
	/// Sets IsRefreshList so UIActiveShop re-runs its selection on the next FixedUpdate. MaxBuyNum
	/// takes the cell's limitnum, which that refresh uses as the cap when the goods has a limit
	/// type.
	/// </summary>
	public void OnClick()
	{
        if (asGood != null)
        {
            UIActiveShop.wantBuyGoodlidx = asGood.lIdx;
            UIActiveShop.wantBuyGood = asGood;
            UIActiveShop.IsRefreshList = true;
            UIActiveShop.MaxBuyNum = asGood.limitnum;
        }
	}

	public void Hide()
	{
        this.gameObject.SetActive(false);
	}
}
