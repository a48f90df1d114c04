/*
 * Shows a timed points event: its date range, the player's current point total, a sorted list of
 * point-threshold rewards and a list of activities, each drawn with five item views. Show, or the
 * static IsRefreshUI flag polled in FixedUpdate, calls ShowUI. ShowUI binds child components once
 * through Init, copies data from the DataManager singleton in SetBaseData, sorts rewards against
 * the cached point count, then lays out both lists. When a list has more than five entries, the
 * wrap content's callbacks refill rows by index. CheckRevelryRed and HaveRevelryActive are static
 * and read the same singleton without an instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRevelry : MonoBehaviour
{
	/// <summary>
	/// Guards Init so child lookups and callback wiring run only once; both item callbacks also
	/// return early until it is set.
	/// </summary>
	private bool bInit;

	private UILabel curCount;

	private UILabel activTime;

	private UIRecAcitve_Type curShowType;

	public static bool HaveRevelryRedTip;

	private UIScrollView panelViewAward;

	private UIPanel uPanelAward;

	private UIMyWrapContent myWrapAward;

	private SpringPanel springPAward;

	private List<RewardServerList> showAwardList = new List<RewardServerList>();

	/// <summary>
	/// Five views, found by the names Item_Award1 through Item_Award5 under the award panel.
	/// </summary>
	private const int MaxAwardItemNum = 5;

	private Item_Award[] items_Award = new Item_Award[MaxAwardItemNum];

	private UIScrollView panelViewAct;

	private UIPanel uPanelAct;

	private UIMyWrapContent myWrapAct;

	private SpringPanel springPAct;

	private List<ActiveServerList> showActiveList = new List<ActiveServerList>();

	private const int MaxActiveItemNum = 5;

	private Item_ActiveRev[] items_ActRev = new Item_ActiveRev[MaxActiveItemNum];

	private void Init()
	{
		if (bInit)
		{
			return;
		}
		bInit = true;
		curCount = transform.FindChild("Lab_curCount").GetComponent<UILabel>();
		activTime = transform.FindChild("Lab_ActiveTime").GetComponent<UILabel>();
		uPanelAward = transform.FindChild("Panel").GetComponent<UIPanel>();
		panelViewAward = uPanelAward.GetComponent<UIScrollView>();
		myWrapAward = uPanelAward.GetComponent<UIMyWrapContent>();
		myWrapAward.InitThis();
		myWrapAward.onInitializeItem = OnInitializeItemAwa;
		springPAward = uPanelAward.GetComponent<SpringPanel>();
		for (int i = 0; i < MaxAwardItemNum; i++)
		{
			items_Award[i] = uPanelAward.transform.FindChild("Item_Award" + (i + 1)).GetComponent<Item_Award>();
		}

		uPanelAct = transform.FindChild("ScrollView").GetComponent<UIPanel>();
		panelViewAct = uPanelAct.GetComponent<UIScrollView>();
		myWrapAct = uPanelAct.GetComponent<UIMyWrapContent>();
		myWrapAct.InitThis();
		myWrapAct.onInitializeItem = OnInitializeItemAct;
		springPAct = uPanelAct.GetComponent<SpringPanel>();
		for (int i = 0; i < MaxActiveItemNum; i++)
		{
			items_ActRev[i] = uPanelAct.transform.FindChild("Item_Active" + (i + 1)).GetComponent<Item_ActiveRev>();
		}
	}

	/// <summary>
	/// Static copy of the current total points, set in SetBaseData; Sort compares reward targets
	/// against it, so it must be set before sorting.
	/// </summary>
	private static int count = 0;
	public static MSGS2C_MC_AQUEST_LIST RevelryMsg = new MSGS2C_MC_AQUEST_LIST();
	public static bool HaveRevelryActive
	{
		get
		{
			// True when server time lies between nStartTime and nEndTime, with both ends
			// inclusive.
			return RevelryMsg != null && (UnitySingleton<DataManager>.Instance.nEndTime >= Global.ServerTimeForSecond && !(UnitySingleton<DataManager>.Instance.nStartTime > Global.ServerTimeForSecond));
		}
	}

	public static bool IsRefreshUI = false;

	public static void CheckRevelryRed()
	{
		// Cleared first so a stale true is dropped; it stays false when the reward list is null.
		HaveRevelryRedTip = false;
		List<RewardServerList> serRewardList = UnitySingleton<DataManager>.Instance.SerRewardList;
		if (serRewardList == null)
		{
			return;
		}
		for (int i = 0; i < serRewardList.Count; i++)
		{
			// Any reward whose target is reached and whose isGet is 0 turns the tip on.
			if (UnitySingleton<DataManager>.Instance.nCurTotalPoint >= serRewardList[i].nTargetPoint && serRewardList[i].isGet == 0)
			{
				HaveRevelryRedTip = true;
			}
		}
	}

	public void Show(UIRecAcitve_Type sType)
	{
		gameObject.SetActive(true);
		Init();
		curShowType = sType;
		ShowUI();
	}

	public void ShowUI()
	{
		// ShowUI is also reached from FixedUpdate without going through Show, so it makes sure the
		// lookups exist.
		Init();
		SetBaseData();
		// Must follow SetBaseData, which sets count; the list is the DataManager's own reference,
		// so List.Sort reorders that list in place.
		showAwardList.Sort(Sort);
		ShowAwardListData();
		ShowActiveListData();
		gameObject.SetActive(true);
	}

	private void SetBaseData()
	{
		uint startTime = UnitySingleton<DataManager>.Instance.nStartTime;
		uint endTime = UnitySingleton<DataManager>.Instance.nEndTime;
		// Seconds become milliseconds; multiplying the uint by a long literal promotes it to long.
		DateTime sTime = Helper.GetServerUTCTime(startTime * 1000L);
		DateTime eTime = Helper.GetServerUTCTime(endTime * 1000L);
		activTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900156), new object[6]
		{
			sTime.Year,
			sTime.Month,
			sTime.Day,
			eTime.Year,
			eTime.Month,
			eTime.Day
		});
		showAwardList = UnitySingleton<DataManager>.Instance.SerRewardList;
		showActiveList = UnitySingleton<DataManager>.Instance.SerActiveList;
		count = UnitySingleton<DataManager>.Instance.nCurTotalPoint;
		curCount.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900151), count);
	}

	/// <summary>
	/// Puts unclaimed rewards that are already reached first, then unclaimed unreached ones, then
	/// claimed ones, ascending by target within each group. Example with count 50: unclaimed 80,
	/// claimed 20, unclaimed 30 becomes 30, 80, 20.
	/// </summary>
	private int Sort(RewardServerList reSLA, RewardServerList reSLB)
	{
		if (reSLA.isGet == 0 && reSLB.isGet == 0)
		{
			if (reSLA.nTargetPoint <= count && reSLB.nTargetPoint <= count)
			{
				if (reSLA.nTargetPoint < reSLB.nTargetPoint)
				{
					return -1;
				}
			}
			else
			{
				if (reSLA.nTargetPoint <= count && reSLB.nTargetPoint > count)
				{
					return -1;
				}
				if (reSLA.nTargetPoint > count && reSLB.nTargetPoint > count && reSLA.nTargetPoint < reSLB.nTargetPoint)
				{
					return -1;
				}
			}
		}
		else
		{
			if (reSLA.isGet == 0 && reSLB.isGet != 0)
			{
				return -1;
			}
			if (reSLA.isGet == 1 && reSLB.isGet == 1 && reSLA.nTargetPoint < reSLB.nTargetPoint)
			{
				return -1;
			}
		}
		return 1;
	}

	private void ShowAwardListData()
	{
		if (showAwardList.Count > MaxAwardItemNum)
		{
			myWrapAward.maxIndex = 0;
			// realIndex runs from 0 down to 1 - Count, so its absolute value is the list index.
			// With 8 rewards, minIndex is -7 and realIndex 0 to -7 maps to entries 0 to 7.
			myWrapAward.minIndex = 1 - showAwardList.Count;
			for (int j = 0; j < MaxAwardItemNum; j++)
			{
				items_Award[j].gameObject.SetActive(true);
				items_Award[j].SetData(showAwardList[j]);
				// Rows are stacked downward, one itemSize apart.
				items_Award[j].transform.localPosition = new Vector3(0f, -myWrapAward.itemSize * j, 0f);
			}
		}
		else
		{
			myWrapAward.minIndex = 1 - showAwardList.Count;
			for (int j = 0; j < MaxAwardItemNum; j++)
			{
				items_Award[j].transform.localPosition = new Vector3(0f, -myWrapAward.itemSize * j, 0f);
				if (j >= showAwardList.Count)
				{
					// Rows past the end of a short list are hidden, and the rest get data in
					// place.
					items_Award[j].Hide();
				}
				else
				{
					items_Award[j].SetData(showAwardList[j]);
				}
			}
		}
		// Stops any running spring and puts the panel back at its fixed origin with no clip
		// offset, so the list reopens at its first row.
		springPAward.enabled = false;
		panelViewAward.ResetPosition();
		uPanelAward.transform.localPosition = new Vector3(185f, 245f);
		uPanelAward.clipOffset = Vector2.zero;
	}

	private void OnInitializeItemAwa(GameObject go, int wrapIndex, int realIndex)
	{
		// Only lists of six or more entries scroll through this callback; shorter lists are laid
		// out in full by ShowAwardListData.
		if (showAwardList.Count < 006 || !bInit)
		{
			return;
		}
		if (go.name.StartsWith("Item_Award"))
		{
			int rowNumber = 0;
			// The numeric name suffix is 1-based, hence rowNumber - 1 below.
			int.TryParse(go.name.Replace("Item_Award", string.Empty), out rowNumber);
			if (realIndex > 0)
			{
				// A positive realIndex lies above the first entry, so that row is hidden.
				items_Award[rowNumber - 1].gameObject.SetActive(false);
				return;
			}
			int awardIndex = Mathf.Abs(realIndex);
			if (showAwardList.Count > awardIndex)
			{
				items_Award[rowNumber - 1].SetData(showAwardList[awardIndex]);
			}
		}
	}

	private void ShowActiveListData()
	{
		// Same layout as the award list, using the activity views and the activity panel's origin.
		if (showActiveList.Count > MaxActiveItemNum)
		{
			myWrapAct.maxIndex = 0;
			myWrapAct.minIndex = 1 - showActiveList.Count;
			for (int j = 0; j < MaxActiveItemNum; j++)
			{
				items_ActRev[j].gameObject.SetActive(true);
				items_ActRev[j].SetData(showActiveList[j]);
				items_ActRev[j].transform.localPosition = new Vector3(0f, -myWrapAct.itemSize * j, 0f);
			}
		}
		else
		{
			myWrapAct.minIndex = 1 - showActiveList.Count;
			for (int j = 0; j < MaxActiveItemNum; j++)
			{
				items_ActRev[j].transform.localPosition = new Vector3(0f, -myWrapAct.itemSize * j, 0f);
				if (j >= showActiveList.Count)
				{
					items_ActRev[j].Hide();
				}
				else
				{
					items_ActRev[j].SetData(showActiveList[j]);
				}
			}
		}
		springPAct.enabled = false;
		panelViewAct.ResetPosition();
		uPanelAct.transform.localPosition = new Vector3(-374f, 192.3f);
		uPanelAct.clipOffset = Vector2.zero;
	}

	private void OnInitializeItemAct(GameObject go, int wrapIndex, int realIndex)
	{
		// Same refill rules as OnInitializeItemAwa, applied to the activity rows.
		if (showActiveList.Count < 006 || !bInit)
		{
			return;
		}
		if (go.name.StartsWith("Item_Active"))
		{
			int rowNumber = 0;
			int.TryParse(go.name.Replace("Item_Active", string.Empty), out rowNumber);
			if (realIndex > 0)
			{
				items_ActRev[rowNumber - 1].gameObject.SetActive(false);
				return;
			}
			int activeIndex = Mathf.Abs(realIndex);
			if (showActiveList.Count > activeIndex)
			{
				items_ActRev[rowNumber - 1].SetData(showActiveList[activeIndex]);
			}
		}
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	void FixedUpdate()
	{
		// Other code sets the static flag to request a redraw. It is cleared before ShowUI runs,
		// so each request redraws once.
		if (IsRefreshUI)
		{
			IsRefreshUI = false;
			ShowUI();
		}
	}
}
