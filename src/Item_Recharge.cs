/*
 * Renders one recharge shop cell from a RechargeInfo and turns a click into either a hand-off to
 * UIRecharge or a buy request. SetData resolves the first-purchase stage, free-gem and rebate
 * texts, card status and feature switches from DataManager.AppConfig, and stores the product name,
 * daily cap and buy-count key that OnClick reads later. OnClick hands entries with rgi items and
 * type-3 entries to UIRecharge through static fields; any other entry runs its gating checks,
 * sends MSGC2S_RECHARGE_BUY and sets UIRecharge's shared two-second wait.
 */
using System;
using UnityEngine;

public class Item_Recharge : MonoBehaviour
{
	private bool bInit;

	private UISprite icon;

	private GameObject objGem;

	private UILabel labDes;

	private UILabel labFree;

	private UILabel labGem;

	private UILabel labPrice;

	private UILabel labWandM;

	private UILabel labFanLi;

	private UILabel labTip1;

	private UILabel labTip2;

	private UILabel labTip3;

	private GameObject objcardIcon;

	private GameObject objFanLi;

	/// <summary>
	/// Set only when the entry has rgi items; OnClick then passes it to UIRecharge.wantShowRI
	/// instead of buying.
	/// </summary>
	private RechargeInfo curInfo;

	private string curProductId;

	private int DayMaxBuyNum;

	private string myBuyNumScript;

	private int CurRechargeID;

	private GameObject objRedIG;

	private UISprite logoIcon;

    private int recType;

	private void Init()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.icon = base.transform.FindChild("sprIcon").GetComponent<UISprite>();
		this.labDes = base.transform.FindChild("Lab_Des").GetComponent<UILabel>();
		this.labFree = base.transform.FindChild("Lab_Free").GetComponent<UILabel>();
		this.labWandM = base.transform.FindChild("Lab_WandM").GetComponent<UILabel>();
		this.labGem = base.transform.FindChild("objGem/Lab_Gem").GetComponent<UILabel>();
		this.labPrice = base.transform.FindChild("Lab_Price").GetComponent<UILabel>();
		this.labTip1 = base.transform.FindChild("Lab_Tip1").GetComponent<UILabel>();
		this.labTip2 = base.transform.FindChild("Lab_Tip2").GetComponent<UILabel>();
		this.labTip3 = base.transform.FindChild("Lab_Tip3").GetComponent<UILabel>();
		this.labFanLi = base.transform.FindChild("fanli/Lab_Gem").GetComponent<UILabel>();
		this.objGem = base.transform.FindChild("objGem").gameObject;
		this.objcardIcon = base.transform.FindChild("cardIcon").gameObject;
		this.objFanLi = base.transform.FindChild("fanli").gameObject;
		this.objRedIG = base.transform.FindChild("sprRedTip").gameObject;
		this.logoIcon = base.transform.FindChild("sprLogoIcon").GetComponent<UISprite>();
	}

	public void SetData(RechargeInfo info, bool bShowRed)
	{
		this.Init();
		if (!string.IsNullOrEmpty(info.LogoIconName))
		{
			this.logoIcon.enabled = true;
			this.logoIcon.spriteName = info.LogoIconName;
		}
        else
        {
            this.logoIcon.enabled = false;
        }

        this.recType = info.RechargeType;
		if (info.rgi.Count > 0)
		{
			this.curInfo = info;
		}
		else
		{
			this.curInfo = null;
		}
		// Purchase stage: 0 when FirstDoubleScript is empty, 1 when the main player's value under
		// that key is 0 or less, 2 when it is positive. It later picks the labFree text and
		// whether objGem stays visible.
		int num = 0;
		this.CurRechargeID = info.ProductID;
		if (!string.IsNullOrEmpty(info.FirstDoubleScript))
		{
			num = 1;
			if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(info.FirstDoubleScript) > 0)
			{
				num = 2;
				this.labDes.text = string.Empty;
				if (info.free > 0 && DataManager.AppConfig.FunctionCanUse(27))
				{
					this.labDes.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(150601), info.free);
				}
			}
			else
			{
				this.labDes.text = UnitySingleton<DataManager>.Instance.GetString(150600);
			}
			// Feature 28 off blanks the description whichever stage was chosen above.
			if (!DataManager.AppConfig.FunctionCanUse(28))
			{
				this.labDes.text = string.Empty;
			}
		}
		else if (info.free > 0)
		{
			this.labDes.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(150601), info.free);
			if (!DataManager.AppConfig.FunctionCanUse(27))
			{
				this.labDes.text = string.Empty;
			}
		}
		else
		{
			// Entries with neither a first-purchase script nor free gems show their plain product
			// description.
			this.labDes.text = UnitySingleton<DataManager>.Instance.GetString(info.productDesc);
		}
		this.DayMaxBuyNum = info.DayMaxBuyNum;
		this.myBuyNumScript = info.BuyScript;
		this.labWandM.text = string.Empty;
		this.labTip1.text = string.Empty;
		this.labTip2.text = string.Empty;
		this.labTip3.text = string.Empty;
		this.icon.spriteName = info.icon;
		// Switched on each call so the card and stage branches below only need to hide them.
		this.labFree.gameObject.SetActive(true);
		this.objGem.SetActive(true);
		this.labFanLi.text = info.excoupons.ToString();
		this.labPrice.text = info.currencytype + string.Empty + info.showPrice;
		GameObject objFrame = base.transform.FindChild("Frame/bg2").gameObject;
		objFrame.SetActive(true);
		// Card entries (cardID nonzero) lose their description when feature 5 is off; with it on
		// they use cardicon and may show the active-card state.
		if (info.cardID != 0 && !DataManager.AppConfig.FunctionCanUse(5))
		{
			this.labDes.text = string.Empty;
		}
		else if (info.cardID != 0 && DataManager.AppConfig.FunctionCanUse(5))
		{
			this.icon.spriteName = info.cardicon;
			MonthCardInfo monthCard = UnitySingleton<DataManager>.Instance.rechargeConfig.monthCard;
			if (info == null)
			{
				return;
			}
			// The week and month keys hold uint values converted by Helper.GetUTCTime; cardID 1
			// checks the week time and cardID 2 the month time against server time in UTC.
			DateTime d = Helper.GetServerUTCTime().ToUniversalTime();
			int intData = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(monthCard.weekScript);
			int intData2 = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(monthCard.monthScript);
			DateTime uTCTime = Helper.GetUTCTime((uint)intData);
			DateTime uTCTime2 = Helper.GetUTCTime((uint)intData2);
			if (info.productWandM != 0)
			{
				this.labFree.gameObject.SetActive(false);
				this.objGem.SetActive(false);
				this.labWandM.text = UnitySingleton<DataManager>.Instance.GetString(info.productWandM);
			}
			else
			{
				this.labWandM.text = string.Empty;
			}
			// An unexpired card greys the description, shows whole days left (TimeSpan.Days
			// truncates, so 9 days 20 hours shows 9), hides the gem parts and disables the
			// BoxCollider so the cell takes no clicks.
			if (info.cardID == 1 && uTCTime > d)
			{
				this.objcardIcon.SetActive(true);
				objFrame.SetActive(false);
				this.labDes.color = Color.gray;
				this.labPrice.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(150725), (uTCTime - d).Days);
				this.labFree.gameObject.SetActive(false);
				this.objGem.SetActive(false);
				base.transform.GetComponent<BoxCollider>().enabled = false;
			}
			if (info.cardID == 2 && uTCTime2 > d)
			{
				this.objcardIcon.SetActive(true);
				objFrame.SetActive(false);
				this.labDes.color = Color.gray;
				this.labPrice.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(150725), (uTCTime2 - d).Days);
				this.labFree.gameObject.SetActive(false);
				this.objGem.SetActive(false);
				base.transform.GetComponent<BoxCollider>().enabled = false;
			}
		}
		this.curProductId = info.productName;
		this.icon.SetDimensions(info.iconScale, info.iconScale);
		this.labGem.text = info.GemNum.ToString();
		// Stage 1 with feature 28 on shows firstgem + excoupons, e.g. 60 + 10 = 70; stage 2 shows
		// only the rebate when it is positive; any other case hides the gem block.
		if (num == 1 && DataManager.AppConfig.FunctionCanUse(28))
		{
			this.labFree.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(150602), info.firstgem + info.excoupons);
			this.objGem.transform.localPosition = Vector3.zero;
		}
		else if (num == 2)
		{
			this.labFree.text = string.Empty;
			this.objGem.transform.localPosition = Vector3.zero;
			if (info.excoupons > 0)
			{
				this.labFree.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(150602), info.excoupons);
			}
		}
		else
		{
			this.objGem.SetActive(false);
			this.labFree.text = string.Empty;
		}
		this.labTip1.text = ((info.tipStringID1 <= 0) ? string.Empty : UnitySingleton<DataManager>.Instance.GetString(info.tipStringID1));
		this.labTip2.text = ((info.tipStringID2 <= 0) ? string.Empty : UnitySingleton<DataManager>.Instance.GetString(info.tipStringID2));
		this.labTip3.text = ((info.tipStringID3 <= 0) ? string.Empty : UnitySingleton<DataManager>.Instance.GetString(info.tipStringID3));
		if (info.excoupons > 0 && DataManager.AppConfig.FunctionCanUse(100))
		{
			this.objFanLi.SetActive(true);
			this.labFanLi.text = info.excoupons.ToString();
		}
		else
		{
			this.objFanLi.SetActive(false);
		}
		// The red marker needs both the config value bShowRed == 1 and the caller's bShowRed
		// argument.
		this.objRedIG.SetActive(((info.bShowRed != 1) ? false : bShowRed));

        // Type-3 entries hide the gem block and free text, overriding the stage result above.
        if(this.recType == 3)
        {
            this.objGem.SetActive(false);
            this.labFree.text = string.Empty;
        }
	}

	private void OnClick()
	{
		// Hand-offs come first: an rgi entry and then a type-3 entry only write a static field on
		// UIRecharge and send nothing from here.
		if (this.curInfo != null && this.curInfo.rgi.Count > 0)
		{
			UIRecharge.wantShowRI = this.curInfo;
			return;
		}

        if (recType == 3)
        {
            UIRecharge.bShowDianKa = curProductId;
            return;
        }

		// Guest accounts on SDK platform 2 with feature 45 on get the bind prompt instead of a
		// purchase.
		if (SDKManager.CurLoginAcc != null && SDKManager.CurLoginAcc.isGuestAcc && DataManager.AppConfig.FunctionCanUse(45) && BaseData.SDKPlatform == 2)
		{
			UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIKorBindTip);
			return;
		}
		if (UIRecharge.bWait)
		{
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150799));
			return;
		}
		// A DayMaxBuyNum of 0 or less means no daily cap; otherwise the player's count under
		// BuyScript must stay below it, e.g. cap 3 blocks at count 3.
		if (this.DayMaxBuyNum > 0 && UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(this.myBuyNumScript) >= this.DayMaxBuyNum)
		{
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(502209));
			return;
		}
		// Blocks the product matching the server's serverZGMsg entry once its nEndTime has been
		// reached.
		if (UnitySingleton<DataManager>.Instance.serverZGMsg != null && UnitySingleton<DataManager>.Instance.serverZGMsg.productId == this.CurRechargeID && UnitySingleton<DataManager>.Instance.serverZGMsg.nEndTime <= Global.ServerTimeForSecond)
		{
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(500182));
			return;
		}
		MSGC2S_RECHARGE_BUY mSGC2S_RECHARGE_BUY = new MSGC2S_RECHARGE_BUY();
		mSGC2S_RECHARGE_BUY.productID = this.curProductId;
		mSGC2S_RECHARGE_BUY.channelID = SDKManager.channelID;
		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mSGC2S_RECHARGE_BUY));
		// The shared wait stops every recharge cell from sending while bWait stays set.
		UIRecharge.waitTime = 2f;
		UIRecharge.bWait = true;
	}
}
