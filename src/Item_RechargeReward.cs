/*
 * Fills one reward row of the recharge activity window from an RARewardInfo. The text is picked by
 * the window's open type, the button or got-mark by state, and up to six goods are shown. SendMsg
 * claims the level-fund reward for the nID that SetData saved.
 */
using UnityEngine;
using System;

public class Item_RechargeReward : MonoBehaviour {

	bool bInit = false;
	UILabel labDes;
	GameObject objBtn;
	GameObject objGet;
	int curID;
	/// <summary>
	/// Matched to children Item_Goods1 to Item_Goods6; rewards past the sixth are not shown.
	/// </summary>
	Item_Good[] goods = new Item_Good[6];

	void Init()
	{
		if (bInit)
		{
			return;
		}
		bInit = true;
		labDes = transform.FindChild("Label_Des").GetComponent<UILabel>();
		objBtn = transform.FindChild("btn_Get").gameObject;
		objGet = transform.FindChild("sprIsGet").gameObject;
		
		for (int i = 0; i < 6; ++i)
		{
			goods[i] = transform.FindChild("Item_Goods" + (i+1)).GetComponent<Item_Good>();
		}
	}

	public void SetData(RARewardInfo info)
	{
		Init();
		curID = info.nID;
		int desIndex = 0;
		// For open types not listed, desIndex stays 0. needNum fills {0} in the text.
		RechargeActiveType rechargeType = UIRechargeActivity.openType;
		switch (rechargeType)
		{
		case RechargeActiveType.lvFund:
			if (info.needNum == 0)
			{
				desIndex = 150755;
			}
			else
			{
				desIndex = 150756;
			}
			break;
		case RechargeActiveType.RechargeRebate:
		case RechargeActiveType.RechargeRebate_Day:
			desIndex = 150749;
			break;
		case RechargeActiveType.ConsumeRebate:
		case RechargeActiveType.ConsumeRebate_Day:
			desIndex = 150750;
			break;
		default:
			break;
		}
		
		labDes.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(desIndex), info.needNum);

		// A state other than 1, 2 or 3 leaves both objects as the previous data set them.
		switch (info.state)
		{
		case 2:
			objBtn.SetActive(false);
			objGet.SetActive(false);
			break;
		case 3:
			objBtn.SetActive(true);
			objGet.SetActive(false);
			break;
		case 1:
			objBtn.SetActive(false);
			objGet.SetActive(true);
			break;
		}

		for (int i = 0; i < goods.Length; ++i)
		{
			if (i < info.goodsList.Count)
			{
				goods[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(info.goodsList[i].index), info.goodsList[i].count, false);
			}
			else
			{
				goods[i].ShowEmpty();
			}
		}
	}

	public void SendMsg()
	{
		RechargeActiveType rechargeType = UIRechargeActivity.openType;
		// Every other open type sends nothing.
		switch (rechargeType)
		{
		case RechargeActiveType.lvFund:
			MSGC2S_MC_LEVELFUND_REWARD sendMsg = new MSGC2S_MC_LEVELFUND_REWARD();
			sendMsg.nLevel = curID;
			UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sendMsg));
			break;
		default:
			break;
		}
	}
}
