/*
 * Main screen of the PVP arena: rank and tier, daily and weekly win and loss counts, today's
 * rewards, and one button that claims a reward, cancels matching or starts matching. Show sends a
 * request for the main info, and FixedUpdate applies mainInfo through SetData when bUpdateData is
 * raised. The updateBtn and showBox flags, raised elsewhere, refresh the button or bring back the
 * chest object. Sub-panels for rank rules, rules and rewards are child objects opened from
 * _OnClick, and the chest is hidden while one of them is open.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIArena_PVP : UIWindow
{ 
	private bool bInit = false;
	private UILabel labRank;
	private UILabel labLvl;
	private UILabel labDayWin;
	private UILabel labWin;
	private UILabel labLose;
	private UILabel[] labReward = new UILabel[3];
	private UILabel labEnter;
	private UISprite[] sprReward = new UISprite[3];
	private UISprite sprLvl;
	private UIToggle[] checkFail = new UIToggle[3];
	private GameObject objTip;
	private GameObject objRedTip;
	private GameObject objBaoXiang;
	private GameObject uiRankRule;
	private UIArena_PVPReward uiReward;
	private UIArena_Rule uiRule;
	private Item_ArenaPRank[] itemRank = new Item_ArenaPRank[10];
	
	/// <summary>
	/// Raised when the reward panel closes; FixedUpdate clears it and shows the chest again.
	/// </summary>
	public static bool showBox = false;
	//当前排名
	private int curRank;
	/// <summary>
	/// Written only by ChechRedTip, as a copy of canReward.
	/// </summary>
	public static bool RedTip;
	/// <summary>
	/// True when the server reports rewardstate 1. It is static so that the checks at the end of
	/// the class can read it without an instance.
	/// </summary>
	public static bool canReward = false;
	public static bool bUpdateData = false;
	public static MSGS2C_PVP_MAININFO mainInfo;
	public static bool updateBtn = false;
	
	private uint enterTime;
	float endTime;
	
	private float updateTime = 1f;
	private float updateTime1 = 10f;
	
	bool getReward = false;
	
	private void Init()
	{
		if (bInit) {
			return;
		}
		bInit = true;
		labRank = transform.FindChild("Function/Lab_Rank").GetComponent<UILabel>();
		labLvl = transform.FindChild("Function/Lab_Lvl").GetComponent<UILabel>();
		labDayWin = transform.FindChild("Function/Lab_DayWin").GetComponent<UILabel>();
		labWin = transform.FindChild("Function/Lab_Win").GetComponent<UILabel>();
		labLose = transform.FindChild("Function/Lab_Lose").GetComponent<UILabel>();
		labEnter = transform.FindChild("BtnList/Btn_Enter/Label").GetComponent<UILabel>();
		objRedTip = transform.FindChild("BtnList/Btn_Enter/RedTip").gameObject;
		objTip = transform.FindChild("Function/_LabelTip").gameObject;
		objBaoXiang = transform.FindChild("Frame/BaoXiang").gameObject;
		sprLvl = transform.FindChild("Function/Icon").GetComponent<UISprite>();
		uiRankRule = transform.FindChild("UIRankRule").gameObject;
		uiReward = transform.FindChild("UIReward").GetComponent<UIArena_PVPReward>();
		uiRule = transform.FindChild("UIRule").GetComponent<UIArena_Rule>();
		for (int i = 0; i < 3; i++) {
			labReward[i] = transform.FindChild("Function/Reward/Label"+i).GetComponent<UILabel>();
			sprReward[i] = transform.FindChild("Function/Reward/Icon"+i).GetComponent<UISprite>();
			checkFail[i] = transform.FindChild("Function/CheckFail"+i).GetComponent<UIToggle>();
		}
		for (int i = 0; i < 10; i++) {
			itemRank[i] = transform.FindChild("UIRankRule/WeekReward/Item_Rank"+(i+1)).GetComponent<Item_ArenaPRank>();
		}
	}

	public override void InitUI()
	{
		Init();
		base.InitUI();
	}
	
	public override void Show ()
	{
		UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_PVP_GETMAININFO>();
		objBaoXiang.SetActive(true);
		base.Show ();
		UnitySingleton<UIManager>.Instance.SetCurrencys(51,1,52);
	}
	
	private void SetData()
	{
		if (mainInfo == null) {
			return;
		}
		curRank = mainInfo.rank;
		
		List<ArenaReward> day = UnitySingleton<DataManager>.Instance.GetArenaPVPReward_Day(mainInfo.daywincount);
		// A rank of 0 or below counts as unranked, and fixed strings are shown in place of the
		// rank number and tier.
		if (curRank > 0) {
			labRank.text = curRank+UnitySingleton<DataManager>.Instance.GetString(150254);
			labLvl.text = UnitySingleton<DataManager>.Instance.GetArenaPVPLevelString(mainInfo.rank);
		}else {
			labRank.text = UnitySingleton<DataManager>.Instance.GetString(150424);
			labLvl.text = UnitySingleton<DataManager>.Instance.GetString(150776);
		}
		labDayWin.text = mainInfo.daywincount.ToString();
		labWin.text = mainInfo.weekwincount.ToString();
		labLose.text = mainInfo.weeklosecount.ToString();
		
		//可领奖
		canReward = mainInfo.rewardstate == 1;
		
		// The button text depends on canReward, so it is refreshed right after canReward is set.
		UpdateBtn();
		
		//当日奖励
		for (int i = 0; i < 3; i ++) {
			// One fail check is ticked for each loss today; with daylosecount 2, the first two are
			// on and the third is off. Reward slots beyond the entries for today's win count are
			// cleared.
			checkFail[i].Set(i<mainInfo.daylosecount);
			if (i < day.Count) {
				sprReward[i].spriteName = UnitySingleton<GoodsManager>.Instance.GetGoods(day[i].index).IconName;
				labReward[i].text = day[i].count.ToString();
			}else {
				sprReward[i].spriteName = string.Empty;
				labReward[i].text = string.Empty;
			}
		}
	}

	/// <summary>
	/// Set after the weekly list has filled the rank items, so reopening the panel only activates
	/// it.
	/// </summary>
	private bool bInitRankRule = false;
	private void ShowRankRule()
	{
		uiRankRule.SetActive(true);
		if (bInitRankRule) {
			return;
		}
		
		List<ArenaRewardList> week = UnitySingleton<DataManager>.Instance.arenaPVPConfig.arenaWeekReward.arenaRewardList;
		// Only the first ten rows of the weekly list have rank items to fill.
		for (int i = 0; i < week.Count; i ++) {
			if (i < itemRank.Length) {
				itemRank[i].SetData(week[i]);
			}
		}
		bInitRankRule = true;
	}
	
	/// <summary>
	/// The button follows this priority: a claimable reward first; then, while matching for the PVP
	/// arena, the cancel text with a tip; otherwise the enter text.
	/// </summary>
	private void UpdateBtn()
	{
		objRedTip.SetActive(canReward);
		objTip.SetActive(false);
		if (canReward) {
			labEnter.text = UnitySingleton<DataManager>.Instance.GetString(150228);
		}else {
			if (UnitySingleton<DataManager>.Instance.matchState == MatchState.MatchState_Matching
				&& UnitySingleton<DataManager>.Instance.matchType == GameMatchType.MatchType_ArenaPVP) {
				labEnter.text = UnitySingleton<DataManager>.Instance.GetString(150104);
				objTip.SetActive(true);
			}else {
				labEnter.text = UnitySingleton<DataManager>.Instance.GetString(150315);
				objTip.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Receives the clicked button's name. Panels opened here hide the chest, and their close
	/// buttons show it again.
	/// </summary>
	public void _OnClick(string name)
	{
		switch (name) {
		case "Btn_RankRule":
			objBaoXiang.SetActive(false);
			ShowRankRule();
			break;
		case "Btn_Rule":
			objBaoXiang.SetActive(false);
			uiRule.Show(2,curRank);
			break;
		case "Btn_Rank":
			Hide();
			break;
		case "Btn_Reward":
			objBaoXiang.SetActive(false);
			uiReward.Show();
			break;
		case "Btn_CloseRR":
			objBaoXiang.SetActive(true);
			uiRankRule.SetActive(false);
			break;
		case "Btn_CloseR":
			objBaoXiang.SetActive(true);
			uiRule.gameObject.SetActive(false);
			break;
		case "Btn_Enter":
			// The enter button is checked in this order: claim a pending reward, cancel an ongoing
			// PVP arena match, refuse outside the open time, refuse while another match state is
			// active, and only then send a begin-match request for the configured map.
			if (canReward) {
				UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_PVP_GETREWARD>();
				return;
			}
			int mapid = UnitySingleton<DataManager>.Instance.arenaPVPConfig.info.mapid;
			if (UnitySingleton<DataManager>.Instance.matchState == MatchState.MatchState_Matching
				&& UnitySingleton<DataManager>.Instance.matchType == GameMatchType.MatchType_ArenaPVP) {
				MSGC2S_PVP_CANCELMATCH cancel = new MSGC2S_PVP_CANCELMATCH();
				cancel.mapid = mapid;
				UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(cancel));
				return;
			}
			// A BInTime result of 2 is the only one that lets matching continue; any other result
			// shows a tip.
			if (Helper.BInTime(
			    	UnitySingleton<DataManager>.Instance.arenaPVPConfig.info.time,
			    	UnitySingleton<DataManager>.Instance.arenaPVPConfig.info.lasttime) != 2) {
				UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 190764);
				return;
			}
			if (UnitySingleton<DataManager>.Instance.matchState != MatchState.MatchState_None) {
				UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 170150);
				return;
			}
			
			MSGC2S_PVP_BEGINMATCH begin = new MSGC2S_PVP_BEGINMATCH();
			begin.mapid = mapid;
			UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(begin));
			break;
		case "Btn_Close":
			Hide();
			break;
		}
	}
	
	public override void Hide ()
	{
		// Clearing the flag on hide drops a pending refresh instead of applying it after the
		// window is closed.
		bUpdateData = false;
		base.Hide ();
	}
	
	
	private void FixedUpdate()
	{
		if (bUpdateData) {
			bUpdateData = false;
			SetData();
		}
		if (updateBtn) {
			updateBtn = false;
			UpdateBtn();
		}
		
		if (showBox) {
			showBox = false;
            ShowBaoXiang(); 
		}
	}
	
	private void ShowBaoXiang()
	{
		// Init makes sure the chest reference is cached, even if InitUI has not run yet.
		Init();
		objBaoXiang.SetActive(true);
	}
	
	/// <summary>
	/// Copies canReward into RedTip and returns it.
	/// </summary>
	public static bool ChechRedTip()
	{
		return RedTip = canReward;
	}
	public static bool CheckArena()
	{
		return canReward;
	}
}
