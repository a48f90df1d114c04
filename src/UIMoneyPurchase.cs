/*
 * MoneyPurchaseMSG keeps the current list of real-money offers in a static field, reports whether
 * it is still running, and applies purchase-count updates by product. UIMoneyPurchase shows the
 * offers in a horizontal wrap list that reuses three item views, with a per-second countdown to
 * the end time. Updates reach an open window through the static bRefresh flag, which FixedUpdate
 * polls to refresh the counts in all three views.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MoneyPurchaseMSG
{
	/// <summary>
	/// Starts as an empty message, so readers never find null here; ClearData resets it the same
	/// way.
	/// </summary>
	public static MSGS2C_MC_REALMONEY2_LIST CurrMoneyPurcInfo = new MSGS2C_MC_REALMONEY2_LIST();

	public static void ClearData()
	{
		CurrMoneyPurcInfo = new MSGS2C_MC_REALMONEY2_LIST();
	}

	/// <summary>
	/// Returns 1 while the end time is still ahead of server time, and 0 once it has passed.
	/// </summary>
	public static int HaveThisActive
	{
		get
		{
			if (CurrMoneyPurcInfo.nEndTime <= Global.ServerTimeForSecond)
				return 0;
			return 1;
		}
	}
	public static void UpdataMSGNum(MSGS2C_MC_REALMONEY2_UPDATE msg)
	{
		// An end time of 0 means no list has arrived yet, so there is nothing to update.
		if (CurrMoneyPurcInfo.nEndTime == 0 || msg == null)
			return;

		// Every entry with the matching product id takes the new count; all other entries stay as
		// they are.
		for (int i = 0; i < CurrMoneyPurcInfo.data.Length; i++)
		{
			if (CurrMoneyPurcInfo.data[i].productId == msg.productId)
			{
				CurrMoneyPurcInfo.data[i].buycount = msg.buycount;
			}
		}

		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIMoneyPurchase))
		{
			UIMoneyPurchase.bRefresh = true;
		}

	}
}


public class UIMoneyPurchase : UIWindow
{
	bool bInit = false;
	UILabel labCountdown;

	UIMyWrapContent uiWrap;
	SpringPanel springP;

	UIScrollView uiScrollViewSe;
	UIPanel panelSe;
	List<SrealMoney2_List> showList = new List<SrealMoney2_List>();
	public static bool bWait = false;
	/// <summary>
	/// bWait and waitTime form a one-second hold that FixedUpdate counts down and clears; Show
	/// resets both.
	/// </summary>
	public static float waitTime = 1.0f;

	/// <summary>
	/// Three views stand in for the whole list; the wrap content moves them, and OnInitializeItem
	/// rebinds them as the list scrolls.
	/// </summary>
	Item_MonPurchase[] item_MonPur = new Item_MonPurchase[MaxItem];
	GameObject arrow1, arrow2;
	const int MaxItem = 3;

	public static bool bRefresh = false;
	uint CountdownTime = 0;
	public static bool bTimeGo = false;
	float useTime = 1;

	void Init()
	{
		if (bInit)
		{
			return;
		}
		bInit = true;
		labCountdown = transform.FindChild("Lab_Countdown").GetComponent<UILabel>();

		uiWrap = transform.FindChild("Panel_Achieve").GetComponent<UIMyWrapContent>();
		springP = transform.FindChild("Panel_Achieve").GetComponent<SpringPanel>();
		uiScrollViewSe = transform.FindChild("Panel_Achieve").GetComponent<UIScrollView>();
		panelSe = transform.FindChild("Panel_Achieve").GetComponent<UIPanel>();

		arrow1 = transform.FindChild("arrow1").gameObject;
		arrow2 = transform.FindChild("arrow2").gameObject;



		for (int i = 0; i < MaxItem; ++i)
		{
			item_MonPur[i] = transform.FindChild("Panel_Achieve/Item_MonPurchase" + (i+1).ToString()).GetComponent<Item_MonPurchase>();
		}

		uiWrap.onInitializeItem = OnInitializeItem;
	}


	void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{
		if (go.name.StartsWith("Item_MonPurchase"))
		{
			// The view's number is the digits after Item_MonPurchase in its name and is 1-based,
			// so "Item_MonPurchase2" maps to item_MonPur[1].
			int itemIndex = 0;
			int.TryParse(go.name.Replace("Item_MonPurchase", string.Empty), out itemIndex);
			// The data index is the absolute value of realIndex, so a realIndex of -4 shows
			// showList[4]; indexes past the list hide the view.
			wrapIndex = Mathf.Abs(realIndex);
			if (wrapIndex > showList.Count - 1)
			{
				item_MonPur[itemIndex - 1].Hide();
				return;
			}
			item_MonPur[itemIndex - 1].Show(showList[wrapIndex]);
			
		}

	}
	/// <summary>
	/// Shows this instance.
	/// </summary>
	public override void Show()
	{
		Init();

		// With no offers the window closes straight away.
		if (MoneyPurchaseMSG.CurrMoneyPurcInfo.num == 0 || MoneyPurchaseMSG.CurrMoneyPurcInfo.data == null)
		{
			Hide();
			return;
		}

		CountdownTime = MoneyPurchaseMSG.CurrMoneyPurcInfo.nEndTime <= Global.ServerTimeForSecond ? 0 : MoneyPurchaseMSG.CurrMoneyPurcInfo.nEndTime - Global.ServerTimeForSecond;

		String colStr = string.Empty;
		if (CountdownTime <= 0)
		{
			colStr = UnitySingleton<DataManager>.Instance.GetString(531110);
			colStr = MyColor.GetColor(colStr, EMyColor.Red);
			labCountdown.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532307), colStr);
			bTimeGo = false;
		}
		else
		{
			colStr = Helper.TimeToString((int)CountdownTime);
			colStr = MyColor.GetColor(colStr, EMyColor.Green);
			labCountdown.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532307), colStr);
			useTime = 1;
			bTimeGo = true;
		}

		showList.Clear();
		for (int i = 0; i < MoneyPurchaseMSG.CurrMoneyPurcInfo.data.Length; i++)
		{
			showList.Add(MoneyPurchaseMSG.CurrMoneyPurcInfo.data[i]);
		}

		uiWrap.minIndex = 0;
		uiWrap.maxIndex = showList.Count - 1;

		// With more offers than views, the views show the first three and the arrows hint at
		// scrolling; otherwise unused views are hidden along with the arrows.
		if (showList.Count > MaxItem)
		{
			for (int i = 0; i < MaxItem; ++i)
			{
				item_MonPur[i].Show(showList[i]);
				// Views sit 420 units apart along x, in list order.
				item_MonPur[i].transform.localPosition = new Vector3(i * 420, 0, 0);
			}
			arrow1.SetActive(true);
			arrow2.SetActive(true);
		}
		else
		{
			for (int i = 0; i < MaxItem; ++i)
			{
				item_MonPur[i].transform.localPosition = new Vector3(i * 420, 0, 0);
				if (i >= showList.Count)
				{
					item_MonPur[i].Hide();
				}
				else
				{
					item_MonPur[i].Show(showList[i]);
				}
				
			}

			arrow1.SetActive(false);
			arrow2.SetActive(false);
		}

		// The spring is stopped, and the scroll view, panel position and clip offset are set to
		// fixed values, so each opening starts at the first offer rather than where the last
		// scroll ended.
		springP.enabled = false;

		uiScrollViewSe.ResetPosition();

		panelSe.transform.localPosition = new Vector3(-214, -50, 0);
		panelSe.clipOffset = new Vector2(4, 0);

		bWait = false;
		waitTime = 1.0f;
		base.Show();
	}


	public override void Hide()
	{
		base.Hide();
	}

	void FixedUpdate()
	{
		if (bWait)
		{
			waitTime -= Time.deltaTime;
			if (waitTime < 0)
			{
				bWait = false;
			}
		}

		if (bRefresh)
		{
			bRefresh = false;
			Init();
			for (int i = 0; i < MaxItem; ++i)
			{
				item_MonPur[i].ReflashNum();
			}
		}

		if (bTimeGo)
		{
			useTime -= Time.fixedDeltaTime;
			// About once a second the countdown loses one second; at 0 the green time text becomes
			// the red ended text and the timer stops.
			if (useTime <= 0.01f)
			{
				CountdownTime--;
				useTime = 1;
				String colStr = string.Empty;
				colStr = Helper.TimeToString((int)CountdownTime);
				colStr = MyColor.GetColor(colStr, EMyColor.Green);
				if (CountdownTime <= 0)
				{
					colStr = UnitySingleton<DataManager>.Instance.GetString(531110);
					colStr = MyColor.GetColor(colStr, EMyColor.Red);
					bTimeGo = false;
				}
				labCountdown.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532307), colStr);

			}
		}
	}
}
