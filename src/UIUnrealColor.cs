/*
 * Confirmation window for splitting an equipment item. SetData must run first: it stores the item
 * id, the item and its data in statics. Show checks that the item may be split, then fills the
 * result slots with the rewards listed in the split table. Confirm checks pack space and sends the
 * split request for the stored id. Hide clears the statics, so each opening needs a new SetData
 * call.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIUnrealColor : UIWindow
{
	bool bInit = false;
	/// <summary>
	/// Every Item_Good under Result is found once in Init; randomLab is a parallel array of their
	/// "_Lab" markers.
	/// </summary>
	private Item_Good[] itemGoods = null;
	static uint goodsId;
	static Goods goods;
	public static GoodsData goodsData;

	private static int occLimit;
	private static int stepLev;
	private GameObject[] randomLab;
	private UIGrid resultGrid;

	private void Init()
	{
		if (bInit) {
			return;
		}
		bInit = true;
		
		resultGrid = base.transform.Find ("Result").GetComponent<UIGrid>();
		itemGoods = resultGrid.transform.GetComponentsInChildren<Item_Good> ();
		randomLab = new GameObject[itemGoods.Length];
		for (int i = 0; i < itemGoods.Length; i++) {
			randomLab[i] = itemGoods[i].transform.Find("_Lab").gameObject;
			randomLab[i].SetActive(false);
		}
	}

	public override void Show()
	{
		Init ();
		if(PreConditionCheck ())
		{
			ShowDetail();
		   	base.Show();	
		}
		else
		{
			Hide();
		}
	}

	public override void Hide()
	{
		Clear ();
		base.Hide();
	}

	public	void _OnClick(string btnName)
	{
		switch(btnName)
		{
			case "Btn_Confirm":
			{
				if(ConditionCheck())
				{
					SendRequest();
				}
			}
			break;
			
			case "Btn_Cancel":
			{
				Hide();
			}
			break;
			
			default:
			break;
		}
	}

	/// <summary>
	/// Only the Packet position looks the item up; for any other position goods keeps its previous
	/// value, and the GoodIndex read below needs it to be set.
	/// </summary>
	public static void SetData(uint id, GoodsPosType posType)
	{
		goodsId = id;
		switch(posType)
		{
			case GoodsPosType.Packet:
				goods = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGoods(id);
				break;
			default:
				break;
		}

		goodsData = UnitySingleton<GoodsManager>.Instance.GetGoods(goods.GoodIndex);
		occLimit = goodsData.OccLimit;
		stepLev = goodsData.StepLv;
	}

	private void Clear()
	{
		goodsId = 0;
		goods = null;
		goodsData = null;
		occLimit = 0;
		stepLev = 0;
	}

	private void ShowDetail()
	{
		List<SplitReward> clientShowReward = UnitySingleton<DataManager>.Instance.GetClientShowBySplitIndex (goodsData.split);

		if (clientShowReward == null)
			return;

		for(int i = 0; i < itemGoods.Length; i ++)
		{
			// Shows at most as many rewards as there are slots; extra slots are hidden.
			if(i >= clientShowReward.Count)
			{
				itemGoods[i].gameObject.SetActive(false);
				randomLab[i].SetActive(false);
				continue;
			}

			itemGoods[i].gameObject.SetActive(true);
			GoodsData data = UnitySingleton<GoodsManager>.Instance.GetGoods(clientShowReward[i].orcName);
            itemGoods[i].SetData(data,0,false);
			itemGoods[i].SetNumShow(clientShowReward[i].count,false);
			// The random marker shows only for rewards whose isRand is 1.
			randomLab[i].SetActive(clientShowReward[i].isRand==1);
		}
		resultGrid.repositionNow = true;
	}
	
	/// <summary>
	/// Rejects items that are upgraded, belong to a suit, are inlaid or have recasts. When the
	/// player's SafeFlag is 1 and the item data's isSafeLcok is 1, it also closes this window and
	/// opens the unlock window.
	/// </summary>
	private bool PreConditionCheck()
	{
		bool ret = true;

		if(goods.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL) > 0 || goods.GetAddValue(EGOODS_ADDON_PRO.EGAP_SUITID) > 0 
		   || goods._HasInaly || goods.RecastList.Count > 0)
		{
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(540076));
			ret = false;
		}

		int safeFlag = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag");
		if(ret == true && UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1)
		{
			if(goodsData.isSafeLcok == 1)
			{
				UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(540077));
				this.Hide();
				UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);
				ret = false;
			}
		}
		return ret;
	}

	private bool ConditionCheck()
	{
		bool ret = true;
		int nCurNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.PackegGoods.Count;
		int nMaxNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.MaxPackegItem_N;
		// Needs room for three items; for example, 48 of 50 slots fails because 51 is more than
		// 50.
		if(nCurNum + 3 > nMaxNum)
		{
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(180112));
			ret = false;	
			this.Hide();
		}
		return ret;
	}

	private void SendRequest()
	{
        MSGC2S_EQUIP_SPLIT msg = new MSGC2S_EQUIP_SPLIT();
        msg.nGoodsID = goodsId;
		UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_EQUIP_SPLIT>(msg);
		// Hiding clears the stored item, so a repeat confirm requires SetData again.
		Hide();
	}
}
