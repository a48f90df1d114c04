/*
 * Reward panel of the PVP arena, with a day tab and a week tab switched by toggles. Show caches
 * the children, activates the panel and opens the day tab. The day list is built once by cloning a
 * template row for each configured day reward into a grid, and the week items are filled once.
 * Later visits only switch visibility. Closing the panel raises UIArena_PVP.showBox so the main
 * screen shows its chest again.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIArena_PVPReward : MonoBehaviour
{
	bool bInit = false;
	Item_ArenaReward[] List = new Item_ArenaReward[10];
	GameObject objWeekReward;
	GameObject objDayReward;
	GameObject itemDayReward;
	UIToggle togDay;
	UIToggle togWeek;
	UIGrid grid;
	/// <summary>
	/// These flags make sure each tab's items are built only once per panel instance.
	/// </summary>
	bool bInitDayReward = false;
	bool bInitReward = false;

	private void Init()
	{
		if (bInit) {
			return;
		}
		bInit = true;
		for (int i = 0; i < 10; i++) {
			List[i] = transform.FindChild("WeekReward/Item_Reward"+(i + 1)).GetComponent<Item_ArenaReward>();
		}
		objWeekReward = transform.FindChild("WeekReward").gameObject;
		objDayReward = transform.FindChild("DayReward").gameObject;
		itemDayReward = transform.FindChild("DayReward/Item_DayRewards").gameObject;
		togDay = transform.FindChild("Btn_DayReward").GetComponent<UIToggle>();
		togWeek = transform.FindChild("Btn_WeekReward").GetComponent<UIToggle>();
		grid = transform.FindChild("DayReward/Panel/Grid").GetComponent<UIGrid>();
	}
	
	private void InitDayReward()
	{
		if (bInitDayReward) {
			return;
		}
		bInitDayReward = true;
		
		List<ArenaPVPReward> dayRewards = UnitySingleton<DataManager>.Instance.arenaPVPConfig.dayRewardList;
		
		// Rewards are added from last to first while the names count up from 1, so the last config
		// entry becomes Item_DayRewards1. With three entries, index 2 gets 1, index 1 gets 2 and
		// index 0 gets 3.
		for (int i = dayRewards.Count - 1;i >= 0 ;i--) {
			GameObject rewardObj = GameObject.Instantiate(itemDayReward);
			rewardObj.name = "Item_DayRewards" + (dayRewards.Count - i);
			// Scale and position are reset after reparenting so that the clone takes the grid's
			// scale and the grid can place it.
			rewardObj.transform.parent = grid.transform;
			rewardObj.transform.localScale = Vector3.one;
			rewardObj.transform.localPosition = Vector3.zero;
			
			rewardObj.SetActive(true);
			rewardObj.transform.GetComponent<Item_ArenaPDay>().Show(dayRewards[i]);
		}
		// Asks the grid to lay out the newly added rows.
		grid.repositionNow = true;
		
	}
	
	public void Show()
	{
		Init();
		this.gameObject.SetActive(true);
		
		ShowDayReward();
	}
	
	private void ShowWeekReward()
	{
		objDayReward.SetActive(false);
		objWeekReward.SetActive(true);
		togDay.Set(false);
		togWeek.Set(true);
		if (bInitReward) {
			return;
		}
		ArenaRewardSet week = UnitySingleton<DataManager>.Instance.arenaPVPConfig.arenaWeekReward;
		// Weekly entries fill the fixed items in list order.
		for (int i = 0; i < week.arenaRewardList.Count; i ++) {
			List[i].SetData (week.arenaRewardList[i]);
		}
		bInitReward = true;
	}
	
	private void ShowDayReward()
	{
		objWeekReward.SetActive(false);
		objDayReward.SetActive(true);
		togDay.Set(true);
		togWeek.Set(false);
		InitDayReward();
	}
	
	public void _OnClick(string name)
	{
		switch (name) {
		case "Btn_WeekReward":
			ShowWeekReward();
			break;
		case "Btn_DayReward":
			ShowDayReward();
			break;
		case "Btn_Close":
			// The main arena screen picks this up on its next FixedUpdate and shows its chest
			// again.
			UIArena_PVP.showBox = true;
			this.gameObject.SetActive(false);
			break;
		}
	}
}
