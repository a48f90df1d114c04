/*
 * Result window for a league-war copy room, filled from the static ShowDataMsg, which must be set
 * before Show. If no message is set, Show closes the window. Otherwise SetData shows win or lose,
 * the kill count and any exp, gold or item rewards, then starts a 15-step countdown on the leave
 * button. FixedUpdate ticks the countdown about once per second. At zero it sends the leave-room
 * message and hides the window, just as a direct SendLevelRoom call does.
 */
using UnityEngine;
public class UITradeLeagueResult : UIWindow {
	public static MSGS2C_LEAGUE_WAR_COPY_ROOM_RESULT ShowDataMsg = null;
	UILabel labBtn;
	
	GameObject win, lose;
	UILabel labNum;
	GameObject reward;
	UIGrid rewardGrid;
	GameObject Rexp;
	GameObject Rgold;
	GameObject Daoju;
	/// <summary>
	/// Six item slots, Item_Goods1 to Item_Goods6. SetData fills the first ShowDataMsg.num of them.
	/// </summary>
	Item_Good[] goodsList = new Item_Good[6];
	bool bTimeGo = false;
	
	int ClickTime = 15;
	float useTime = 1;
	uint OutTime = 0;
	bool bInit = false;
	void InitComponet()
	{
		if(bInit)
			return;
		bInit = true;
		labBtn = transform.FindChild("btn_Hide/Label").GetComponent<UILabel>();
		win = transform.FindChild("win").gameObject;
		lose = transform.FindChild("lose").gameObject;
		labNum = transform.FindChild("Lab_Num").GetComponent<UILabel>();
		reward = transform.FindChild("reward").gameObject;
		rewardGrid = reward.transform.GetComponent<UIGrid>();
		Rexp = reward.transform.FindChild("Exp").gameObject;
		Rgold = reward.transform.FindChild("Gold").gameObject;
		Daoju = reward.transform.FindChild("Daoju").gameObject;
		for(int i = 0; i < 6; ++i)
		{
			goodsList[i] = Daoju.transform.FindChild("Item_Goods" + (i+1).ToString()).GetComponent<Item_Good>();
		}
	}
	
	/// <summary>
	/// useTime counts down from 1 by deltaTime. When it reaches about 0, it resets to 1 and the
	/// countdown drops by one. The 0.01 margin lets a tick fire slightly early instead of one step
	/// late.
	/// </summary>
	void FixedUpdate()
	{
		if(bTimeGo && bInit)
		{
			useTime -= Time.deltaTime;
			if(useTime <= 0.01f)
			{
				useTime = 1f;
				_UpdateClickTime();
			}
		}
	}
		
	void _UpdateClickTime()
	{
		if(this.ClickTime <= 0)
			return ;
		ClickTime--;
		labBtn.text = UnitySingleton<DataManager>.Instance.GetString(92166);
		// At zero the label keeps the plain text and the window leaves. Otherwise the seconds are
		// appended, so 14 shows as the text followed by "(14)".
		if(ClickTime == 0)
		{
			SendLevelRoom();
		}
		else
			labBtn.text += "(" + ClickTime.ToString() + ")";
	}
	
	void SetData()
	{
		InitComponet();

		HideAllReward();
		labNum.text = ShowDataMsg.nKillNum.ToString();
		
		// nRet 1 shows win and 0 shows lose; any other value shows neither.
		win.SetActive(ShowDataMsg.nRet == 1u);
		lose.SetActive(ShowDataMsg.nRet == 0u);
		
		if (ShowDataMsg.nRewardPlayerExp > 0)
		{
			Rexp.transform.FindChild("LabDes").GetComponent<UILabel>().text = Helper.GetNumShowString(ShowDataMsg.nRewardPlayerExp, 1);
			Rexp.SetActive(true);
		}
		if(ShowDataMsg.nRewardPlayerGold > 0)
		{
			Rgold.transform.FindChild("LabDes").GetComponent<UILabel>().text = Helper.GetNumShowString(ShowDataMsg.nRewardPlayerGold, 1);
			Rgold.SetActive(true);
		}
		if(ShowDataMsg.num > 0)
		{
			for(int i = 0; i < ShowDataMsg.num; i++)
			{
				goodsList[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(ShowDataMsg.data[i].nRewardGoodIndex), ShowDataMsg.data[i].nRewardGoodCount, false);
				goodsList[i].gameObject.SetActive(true);
			}
			Daoju.SetActive(true);
		}
		
		rewardGrid.repositionNow = true;
		// Setting 15 and calling once at once shows 14 immediately, so the visible count runs from
		// 14 down to 1 before the window leaves.
		ClickTime = 15;
		_UpdateClickTime();
		bTimeGo = true;
	}
	void HideAllReward()
	{
		Rexp.SetActive(false);
		Rgold.SetActive(false);
		for(int i = 0; i < 6; ++i)
		{
			goodsList[i].gameObject.SetActive(false);
		}
	}
	
	
	public void SendLevelRoom()
	{
		UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LEAVECOPYROOM>();
		Hide();
	}
	
	public override void Show()
	{
		base.Show();
		if(ShowDataMsg==null)
		{
			Hide();
			return;
		}
		
		SetData();
	}
	public override void Hide()
	{
		base.Hide();
	}
}
