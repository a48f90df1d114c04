/*
 * Shows a time-limited real-money offer from the server message stored in DataManager: its goods,
 * purchases left, both prices and a per-second countdown. SetUIData records in ErrorType whether
 * buying is allowed (0), the purchase limit is reached (1) or the offer has ended (2).
 * GoToRecharge then either opens the recharge screen or shows the tip for that value.
 */
using System;
using UnityEngine;

public class UIDirectPurchase : UIWindow
{
	bool bTimeGo = false;
	uint LastTime = 0;
	int ErrorType = 0;
	UILabel labTime;
	
	float useTime = 1;
	public override void Show()
	{
		labTime = transform.FindChild("Lab_BuyTime").GetComponent<UILabel>();
		SetUIData();
		base.Show();
	}

	void SetUIData()
	{
		MSGS2C_MC_REALMONEYBUY_INFO msg = UnitySingleton<DataManager>.Instance.serverZGMsg;
		int currCount = msg.buycount;
		int maxCount = msg.maxcount;
		// Purchases left are maxcount minus buycount; reaching the limit sets ErrorType 1, and an
		// ended offer below overrides it with 2.
		ErrorType = currCount < maxCount ? 0 : 1;
		RechargeInfo rcInfo = UnitySingleton<DataManager>.Instance.GetGameRechargeInfoByID(msg.productId);
		if (rcInfo == null)
		{
			Hide();
			return;
		}

		// There are five goods slots, Item_Goods0 to Item_Goods4; slots past the offer's goods
		// list are shown empty.
		for (int i = 0; i < 5; ++i)
		{
			if (i < rcInfo.rgi.Count)
			{
				transform.FindChild("Item_Goods" + i).GetComponent<Item_Good>().SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(rcInfo.rgi[i].gIndex), rcInfo.rgi[i].num, false);
			}
			else
			{
				transform.FindChild("Item_Goods" + i).GetComponent<Item_Good>().ShowEmpty();
			}
		}

		transform.FindChild("Lab_BuyNum").GetComponent<UILabel>().text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500180), maxCount - currCount);

		transform.FindChild("Lab_SPrice").GetComponent<UILabel>().text = rcInfo.currencytype + msg.fOrigPrice;
		transform.FindChild("Lab_TPrice").GetComponent<UILabel>().text = rcInfo.currencytype + rcInfo.showPrice;
		// Comparing first keeps the subtraction from going below zero, which the unsigned LastTime
		// cannot hold; an end time already passed gives 0.
		LastTime = msg.nEndTime <= Global.ServerTimeForSecond ? 0 : msg.nEndTime - Global.ServerTimeForSecond;
		if (LastTime <= 0)
		{
			labTime.text = UnitySingleton<DataManager>.Instance.GetString(100369);
			ErrorType = 2;
		}
		else
		{
			bTimeGo = true;
			labTime.text = MySingleton<Helper>.Instance.SetLastTimeShow((int)LastTime);
		}
	}

	public override void Hide()
	{
		base.Hide();
	}

	public void GoToRecharge()
	{
		if (ErrorType == 0)
		{
			UIRechargeSyetem.wantOpenUI = UIRecSyetem_Type.RECHARGE;
			UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRechargeSystem);
			Hide();

		}
		else if (ErrorType == 1)
		{
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(500181));
		}
		else if (ErrorType == 2)
		{
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(500182));
		}
	}

	void FixedUpdate()
	{
		if (!bTimeGo)
		{
			return;
		}

		// Fixed steps are added up until about one second has passed; then LastTime loses one
		// second and is redrawn. At zero the timer stops and buying is blocked with ErrorType 2.
		useTime -= Time.fixedDeltaTime;
		if (useTime <= 0.0002f)
		{
			useTime = 1;
			LastTime--;
			if (LastTime <= 0)
			{
				bTimeGo = false;
				labTime.text = UnitySingleton<DataManager>.Instance.GetString(100369);
				ErrorType = 2;
			}
			else
			{
				labTime.text = MySingleton<Helper>.Instance.SetLastTimeShow((int)LastTime);
			}
		}
	}
}
