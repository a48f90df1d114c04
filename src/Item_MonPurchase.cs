/*
 * Drives one limited-purchase entry: Show binds a SrealMoney2_List record to labels and up to five
 * goods slots, ReflashNum re-renders only the remaining-count line from that record, and
 * ClickRrecharge sends a recharge-buy request for the bound product. The record lives in thiInfo;
 * Hide clears it, so refresh and click do nothing until Show succeeds again. Sending sets the
 * static wait flag and timer on UIMoneyPurchase, shared by every entry.
 */
using UnityEngine;

public class Item_MonPurchase : MonoBehaviour
{
	private bool bInit;

	private UISprite CurrencyIcon;

	private UILabel lab_Title;

	private UILabel lab_Rech;

	private UILabel lab_Value;

	private UILabel lab_Num;

	private string curProductId = string.Empty;

	private SrealMoney2_List thiInfo;

	private bool bBuy;

	private Item_Good[] goodsList = new Item_Good[5];

	private void Init()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.CurrencyIcon = base.transform.FindChild("CurrencyIcon").GetComponent<UISprite>();
		this.lab_Title = base.transform.FindChild("lab_Title").GetComponent<UILabel>();
		this.lab_Rech = base.transform.FindChild("lab_Rech").GetComponent<UILabel>();
		this.lab_Value = base.transform.FindChild("lab_Value").GetComponent<UILabel>();
		this.lab_Num = base.transform.FindChild("lab_Num").GetComponent<UILabel>();
		for (int i = 0; i < 5; i++)
		{
			this.goodsList[i] = base.transform.FindChild("GoodsList/Item_Goods" + (i + 1).ToString()).GetComponent<Item_Good>();
		}
	}

	public void Show(SrealMoney2_List info)
	{
		this.Init();
		if (info == null)
		{
			this.Hide();
			return;
		}
		this.thiInfo = info;
		RechargeInfo gameRechargeInfoByID = UnitySingleton<DataManager>.Instance.GetGameRechargeInfoByID(info.productId);
		if (gameRechargeInfoByID == null)
		{
			this.Hide();
			return;
		}
		this.curProductId = gameRechargeInfoByID.productName;
		this.lab_Title.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532303), gameRechargeInfoByID.price + gameRechargeInfoByID.currencytype);
		this.lab_Rech.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532301), gameRechargeInfoByID.GemNum);
		// Places the currency icon just right of the recharge text, starting from x = -195 plus
		// the rendered width plus a 10-unit gap; e.g. a 120-wide label puts the icon at x = -65.
		this.CurrencyIcon.transform.localPosition = new Vector3(-195f + this.lab_Rech.printedSize.x + 10f, -50f, 0f);
		this.lab_Value.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532302), info.fOrigPrice);
		// Remaining is maxcount - buycount inside an NGUI colour tag; e.g. 3 - 1 shows 2, while
		// any result of 0 or below shows a differently coloured 0 and clears bBuy.
		string str = (info.maxcount - info.buycount > 0) ? ("[96ff00]" + (info.maxcount - info.buycount) + "[-]") : "[ff0000]0[-]";
		this.bBuy = (info.maxcount - info.buycount > 0);
		this.lab_Num.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532304), str);
		for (int i = 0; i < 5; i++)
		{
			// All five slots are hidden first, so a slot whose entry has a zero goods index or
			// zero count stays hidden after the fill.
			this.goodsList[i].gameObject.SetActive(false);
		}
		for (int j = 0; j < info.data.Length; j++)
		{
			if (info.data[j].nGoodsIndex != 0 && info.data[j].nGoodsNum != 0)
			{
				this.goodsList[j].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(info.data[j].nGoodsIndex), info.data[j].nGoodsNum, false);
			}
		}
		base.gameObject.SetActive(true);
	}

	public void ReflashNum()
	{
		if (this.thiInfo == null)
		{
			return;
		}
		RechargeInfo gameRechargeInfoByID = UnitySingleton<DataManager>.Instance.GetGameRechargeInfoByID(this.thiInfo.productId);
		if (gameRechargeInfoByID == null)
		{
			this.Hide();
			return;
		}
		string str = (this.thiInfo.maxcount - this.thiInfo.buycount > 0) ? ("[96ff00]" + (this.thiInfo.maxcount - this.thiInfo.buycount) + "[-]") : "[ff0000]0[-]";
		this.bBuy = (this.thiInfo.maxcount - this.thiInfo.buycount > 0);
		this.lab_Num.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532304), str);
	}

	public void Hide()
	{
		this.thiInfo = null;
		base.gameObject.SetActive(false);
	}

	public void ClickRrecharge()
	{
		if (this.thiInfo == null)
		{
			return;
		}
		// Checks run in order: the shared time flag, then remaining stock, then the
		// pending-request wait, each showing its own tip and stopping.
		if (!UIMoneyPurchase.bTimeGo)
		{
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532306));
			return;
		}
		if (!this.bBuy)
		{
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532305));
			return;
		}
		if (UIMoneyPurchase.bWait)
		{
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150799));
			return;
		}
		MSGC2S_RECHARGE_BUY mSGC2S_RECHARGE_BUY = new MSGC2S_RECHARGE_BUY();
		mSGC2S_RECHARGE_BUY.productID = this.curProductId;
		mSGC2S_RECHARGE_BUY.channelID = SDKManager.channelID;
		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mSGC2S_RECHARGE_BUY));
		// A two-second wait on the shared UIMoneyPurchase state makes repeated clicks hit the
		// bWait tip instead of sending again.
		UIMoneyPurchase.waitTime = 2f;
		UIMoneyPurchase.bWait = true;
	}
}
