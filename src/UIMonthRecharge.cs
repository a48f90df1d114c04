/*
 * Runs the month-card page. It reads the card's gem cost and reward list from the recharge config
 * and orders the rewards around the player's current card day. The rewards show through four
 * reused rows in a wrapping scroll list. Show binds components once, fills the cost label and the
 * buy or bought state, then lays out the rows; OnInitializeItem refills rows as the list scrolls.
 * Static flags set elsewhere are polled in FixedUpdate, either to re-read the data or only to
 * refresh the rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIMonthRecharge : MonoBehaviour
{
	/// <summary>
	/// Each flag is consumed once in FixedUpdate. bRefreshUI re-reads the config and then refreshes
	/// the rows.
	/// </summary>
	public static bool bRefreshItem;
	public static bool bRefreshUI;
	private UILabel labGem;
	private GameObject objIsBuy;
	private GameObject btnBuy;
	private List<MonthCardReward> showList = new List<MonthCardReward>();
	private int gemCost;
	private Item_MonthRecharge[] items = new Item_MonthRecharge[MaxItemNum];
	private bool bInit;
	private const int MaxItemNum = 4;
	private int CurRechargeDay;
	public static bool HaveRedTip;
	private UIScrollView panelView;
	private UIPanel uPanel;
	private UIMyWrapContent myWrap;
	private SpringPanel springP;

	/// <summary>
	/// The red dot is raised only when a card is active (curday is not -1) and curday is not yet in
	/// getDay.
	/// </summary>
	public static void CheckRed()
	{
		HaveRedTip = false;
		if (UIRechargeSyetem.monthCardMsg != null && UIRechargeSyetem.monthCardMsg.curday != -1)
		{
			if (UIRechargeSyetem.monthCardMsg.getDay.Contains(UIRechargeSyetem.monthCardMsg.curday))
			{
				return;
			}
			HaveRedTip = true;
		}
	}

	private void InitComponent()
	{
		if (bInit)
		{
			return;
		}
		bInit = true;
		labGem = transform.FindChild("Lab_Gem").GetComponent<UILabel>();
		objIsBuy = transform.FindChild("objIsBuy").gameObject;
		btnBuy = transform.FindChild("btn_Buy").gameObject;
		panelView = transform.FindChild("PanelReward").GetComponent<UIScrollView>();
		uPanel = panelView.GetComponent<UIPanel>();
		myWrap = panelView.GetComponent<UIMyWrapContent>();
		myWrap.InitThis();
		myWrap.onInitializeItem = OnInitializeItem;
		springP = myWrap.GetComponent<SpringPanel>();
		for (int i = 0; i < MaxItemNum; i++)
		{
			items[i] = myWrap.transform.FindChild("item_Reward" + (i + 1)).GetComponent<Item_MonthRecharge>();
		}
	}

	public void Show()
	{
		InitComponent();
		SetUIData();
		ShowUIListData();
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	private void SetUIData()
	{
		showList = UnitySingleton<DataManager>.Instance.rechargeConfig.monthCard.mcr;
		gemCost = UnitySingleton<DataManager>.Instance.rechargeConfig.monthCard.GemCost;
		labGem.text = gemCost.ToString();
		CurRechargeDay = UIRechargeSyetem.monthCardMsg.curday;
		showList.Sort(_Sort);
		// A curday of -1 means no card: the buy button shows and the bought marker hides.
		objIsBuy.SetActive(UIRechargeSyetem.monthCardMsg.curday != -1);
		btnBuy.SetActive(UIRechargeSyetem.monthCardMsg.curday == -1);
	}

	/// <summary>
	/// With no card, rewards sort by day ascending. With a card, the current day comes first, then
	/// later days, then earlier days, each group ascending. For example, days 1 to 5 with current
	/// day 3 order as 3, 4, 5, 1, 2.
	/// </summary>
	private int _Sort(MonthCardReward mA, MonthCardReward mB)
	{
		if (CurRechargeDay == -1)
		{
			return (mA.day < mB.day) ? (-1) : 1;
		}
		if (mA.day == CurRechargeDay && mB.day != CurRechargeDay)
		{
			return -1;
		}
		if (mA.day != CurRechargeDay && mB.day == CurRechargeDay)
		{
			return 1;
		}
		if (mA.day < CurRechargeDay && mB.day >= CurRechargeDay)
		{
			return 1;
		}
		if (mA.day >= CurRechargeDay && mB.day < CurRechargeDay)
		{
			return -1;
		}
		return (mA.day < mB.day) ? (-1) : 1;
	}

	public void TryBuy()
	{
		if (GameCurrency.Gem >= gemCost)
		{
			UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MISC_INVESTMCARD>();
		}
		else
		{
			UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM), 0);
		}
	}

	public void SHowHelp()
	{
		UnitySingleton<UIManager>.Instance.ShowHelp(503009, 100242, NGUIText.Alignment.Left);
	}

	private void ShowUIListData()
	{
		// With more rewards than rows, the wrap content reuses the four rows over indices 0 down
		// to 1-Count. Otherwise, rows past the end of the list are hidden.
		if (showList.Count > MaxItemNum)
		{
			myWrap.maxIndex = 0;
			// Wrap indices run negative downwards, so 6 rewards give minIndex -5.
			myWrap.minIndex = 1 - showList.Count;
			for (int i = 0; i < MaxItemNum; i++)
			{
				items[i].gameObject.SetActive(true);
				items[i].SetData(showList[i]);
				items[i].transform.localPosition = new Vector3(0f, -myWrap.itemSize * i);
			}
		}
		else
		{
			myWrap.minIndex = 1 - showList.Count;
			for (int i = 0; i < MaxItemNum; i++)
			{
				items[i].transform.localPosition = new Vector3(0f, -myWrap.itemSize * i);
				if (i >= showList.Count)
				{
					items[i].Hide();
					continue;
				}
				items[i].SetData(showList[i]);
			}
		}
		// Turning the spring off, resetting the scroll view and zeroing the clip offset puts the
		// list back at its top.
		springP.enabled = false;
		panelView.ResetPosition();
		uPanel.transform.localPosition = new Vector3(172f, 101f);
		uPanel.clipOffset = Vector2.zero;
	}

	private void RefreshItem()
	{
		for (int i = 0; i < MaxItemNum; i++)
		{
			items[i].Refresh();
		}
	}

	private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{
		// This acts only when the list scrolls (five or more rewards, more than the four rows) and
		// the object is a named reward row. The number parsed from the name selects the row:
		// item_Reward3 gives items[2].
		if (showList.Count >= 5 && bInit && go.name.StartsWith("item_Reward"))
		{
			int result = 0;
			int.TryParse(go.name.Replace("item_Reward", string.Empty), out result);
			// Positive real indices lie above the first reward and have no data, so that row is
			// hidden. A real index of -2 shows showList[2].
			if (realIndex > 0)
			{
				items[result - 1].gameObject.SetActive(false);
				return;
			}
			int listIndex = Mathf.Abs(realIndex);
			if (showList.Count > listIndex)
			{
				items[result - 1].SetData(showList[listIndex]);
			}
		}
	}

	private void FixedUpdate()
	{
		if (bRefreshItem)
		{
			bRefreshItem = false;
			RefreshItem();
		}
		if (bRefreshUI)
		{
			bRefreshUI = false;
			SetUIData();
			RefreshItem();
		}
	}
}
