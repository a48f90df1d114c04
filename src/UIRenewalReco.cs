/*
 * Shows renewal details on three VIP card buttons and, when a buy button is clicked, sends a
 * purchase request if the price is positive and the player has enough gems.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRenewalReco : UIWindow
{
	private Vip_CardInfo[] btnCard = new Vip_CardInfo[3];
	private bool bInit;
	private int currCardType;
	private int currCardPrice;

	private void Init()
	{
		if (!bInit)
		{
			bInit = true;
			for (int i = 0; i < 3; i++)
			{
				btnCard[i] = transform.FindChild("Toggles/BtnCard_" + (i + 1)).GetComponent<Vip_CardInfo>();
			}
		}
	}

	public override void Show()
	{
		Init();
		List<VipCardInfo> vipCardInfoList = UnitySingleton<DataManager>.Instance.GetVipCardInfoList();
		for (int i = 0; i < 3; i++)
		{
			// This reads entries 0 to 2 of the card list. A card with Type 0 or below leaves its
			// button unchanged.
			if (vipCardInfoList[i].Type > 0)
			{
				btnCard[i].ShowRenew(vipCardInfoList[i]);
			}
		}
		base.Show();
	}

	public void _OnClick(string name)
	{
		if (name.StartsWith("BtnBuy_"))
		{
			string[] array = name.Split('_');
			// The card type follows the underscore, so BtnBuy_2 gives type 2. int.Parse throws if
			// that part is not a number.
			int num = int.Parse(array[1]);
			currCardType = num;
			currCardPrice = UnitySingleton<DataManager>.Instance.GetCardInfoByType(num).Price;
			// Only a positive price with enough gems sends the purchase. Too few gems shows the
			// missing-gem tip.
			if (GameCurrency.Gem >= currCardPrice && currCardPrice > 0)
			{
				MSGC2S_VIP_PURCHASE mSGC2S_VIP_PURCHASE = new MSGC2S_VIP_PURCHASE();
				mSGC2S_VIP_PURCHASE.nType = currCardType;
				UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mSGC2S_VIP_PURCHASE));
			}
			else if (GameCurrency.Gem >= currCardPrice && currCardPrice <= 0)
			{
				Debug.LogError("立即开通的代码写错了");
			}
			else
			{
				UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM), 0);
			}
		}
	}
}
