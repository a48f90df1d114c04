/*
 * Builds one invitation-reward row. On first use it caches the row's child widgets. SetData then
 * shows the task text, a progress bar when the goal is above one, up to three reward slots, and
 * exactly one of three states: claimed, claimable or not yet reached. SetData also stores the
 * entry's type and index, so GetReward later sends the claim request for that same entry.
 */
using UnityEngine;

public class Item_InvitationReward : MonoBehaviour 
{
	bool bInit = false;
	GameObject objBtn;
	GameObject objGet;
	GameObject objNo;
	GameObject objRedTip;
	UILabel lab;
	UISlider slider ;
	int curType = 0;
	int curIdx = 0;
	/// <summary>
	/// Three reward slots, matched by the child names Item_Goods1 to Item_Goods3.
	/// </summary>
	private Item_Good[] goods = new Item_Good[3];

	/// <summary>
	/// Looks the children up only once, so SetData can call this on every refresh.
	/// </summary>
	void Init()
	{
		if (bInit) 
		{
			return;
		}
		bInit = true;
		objBtn = transform.FindChild ("btn_Get").gameObject;
		objGet = transform.FindChild ("sprIsGet").gameObject;
		objNo = transform.FindChild ("btn_No").gameObject;
		objRedTip = transform.FindChild ("btn_Get/RedTip").gameObject;
		lab = transform.FindChild ("Label").GetComponent<UILabel>();
		slider = transform.FindChild ("Slider").GetComponent<UISlider>();

		for (int i = 0; i < 3; i++) 
		{
			goods[i] = transform.FindChild("Item_Goods" + (i + 1)).GetComponent<Item_Good>();
		}
	}

	public void SetData (int type, InvitationQueue info)
	{
		Init ();
		// A null entry returns before any widget is touched, so the row keeps whatever it showed
		// before.
		if (info == null) {
			return;
		}
		gameObject.SetActive (true);
		// All four state objects are switched off first, so only the single one chosen at the end
		// stays visible.
		objBtn.SetActive (false);
		objGet.SetActive (false);
		objNo.SetActive (false);
		objRedTip.SetActive (false);
		curType = type;
		curIdx = info.Idx;
		lab.text = UnitySingleton<DataManager>.Instance.GetString (info.StringID);
		int value = UnitySingleton<DataManager>.Instance.GetinvitationValue (type,info.Idx);
		// Progress appears only for goals above one. For example, value 3 and FinalValue 5 give a
		// slider of 0.6 and the suffix "(3/5)". The 1.0f factor forces float division; integer
		// division would give 0.
		if(info.FinalValue > 1)
		{
			slider.gameObject.SetActive(true);
			slider.value = 1.0f * value / info.FinalValue;
			lab.text += "("+value+"/"+info.FinalValue +")";
		}else
		{
			slider.gameObject.SetActive(false);
		}

		// Reward entries past the third are not shown, and with fewer than three rewards the spare
		// slots show empty.
		for (int i = 0; i < 3; i++) 
		{
			if(i < info.rewardList.Count)
			{
				goods[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(info.rewardList[i].index),info.rewardList[i].count, false);
			}else{
				goods[i].ShowEmpty();
			}
		}

		// A reward flag of 1 shows the claimed marker whatever the progress. Otherwise the claim
		// button appears once value reaches FinalValue, and the not-reached marker appears before
		// that.
		int balue = UnitySingleton<DataManager>.Instance.GetinvitationReward (type,info.Idx);
		if (balue == 1) {
			objGet.SetActive (true);
		}else if(value >=  info.FinalValue){
			objBtn.SetActive (true);
		}else{
			objNo.SetActive (true);
		}
	}

	public void GetReward()
	{
		// Uses the type and index from the last SetData call; before any call both are 0.
		MSGC2S_NRELATION_INVITEREWARD relationMsg = new MSGC2S_NRELATION_INVITEREWARD ();
		relationMsg.nInviteType = curType;
		relationMsg.nInviteIdx = curIdx;
		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(relationMsg));

	}

	public void ShowTip()
	{
		UnitySingleton<UIManager>.Instance.ShowTip (TIPS_TYPE._System,UnitySingleton<DataManager>.Instance.GetString (150869));
	}

	public void Hide()
	{
		gameObject.SetActive (false);
	}
}
