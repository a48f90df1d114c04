/*
 * Shows the single-recharge gift page from the server message in UIMsg: an end-time label and a
 * list of gift tiers shown through five reused rows in a wrapping scroll list. Show binds
 * components once, then either fills the page or, with no message, hides the list and clears the
 * label. After setup, FixedUpdate polls static flags to rebuild the list or only update each row's
 * button. CheckRed raises the red dot when the current server time falls within the event window
 * and any tier has remaining count above zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UISingleGifts : MonoBehaviour
{
	private const int MaxItemNum = 5;
	public static MSGS2C_MC_RECHARGEGIVE_INFO UIMsg;
	public static bool bResetData;
	public static bool bRefreshUI;
	private bool bInit;
	private List<SingleRechargeInfo> showList = new List<SingleRechargeInfo>();
	private UILabel actTime;
	private Item_SingleR[] items = new Item_SingleR[MaxItemNum];
	private int myRemainCount;
	public static bool HaveRedTip;
	private UIScrollView panelView;
	private UIPanel uPanel;
	private UIMyWrapContent myWrap;
	private SpringPanel springP;

	private void InitComponent()
	{
		if (!bInit)
		{
			bInit = true;
			actTime = transform.FindChild("Lab_ActiveTime").GetComponent<UILabel>();
			panelView = transform.FindChild("Panel").GetComponent<UIScrollView>();
			myWrap = panelView.GetComponent<UIMyWrapContent>();
			uPanel = panelView.GetComponent<UIPanel>();
			myWrap.InitThis();
			myWrap.onInitializeItem = OnInitializeItem;
			springP = myWrap.GetComponent<SpringPanel>();
			for (int i = 0; i < MaxItemNum; i++)
			{
				items[i] = myWrap.transform.FindChild("Item_Recharge" + (i + 1)).GetComponent<Item_SingleR>();
			}
		}
	}

	public static void CheckRed()
	{
		HaveRedTip = false;
		if (UIMsg != null && UIMsg.SInfo != null && UIMsg.nEndTime >= Global.ServerTimeForSecond && UIMsg.nStartTime <= Global.ServerTimeForSecond)
		{
			for (int i = 0; i < UIMsg.SInfo.Length; i++)
			{
				if (UIMsg.SInfo[i].remaincount > 0)
				{
					HaveRedTip = true;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Looks up the remaining count by gem amount. The first match wins, and an unknown amount
	/// gives 0.
	/// </summary>
	private int GetShowListGemReCount(int gem)
	{
		for (int i = 0; i < showList.Count; i++)
		{
			if (showList[i].gem == gem)
			{
				return showList[i].remaincount;
			}
		}
		return 0;
	}

	private void ShowUIListData()
	{
		if (showList.Count > MaxItemNum)
		{
			myWrap.maxIndex = 0;
			// Six tiers give minIndex -5, and scrolling shows showList[-realIndex] in each reused
			// row.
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
		springP.enabled = false;
		panelView.ResetPosition();
		uPanel.transform.localPosition = new Vector3(185f, 245f);
		uPanel.clipOffset = Vector2.zero;
	}

	private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{
		// Six or more tiers means more than the five rows, so the list scrolls. The number after
		// Item_Recharge picks the row: Item_Recharge4 gives items[3].
		if (showList.Count >= 6 && bInit && go.name.StartsWith("Item_Recharge"))
		{
			int result = 0;
			int.TryParse(go.name.Replace("Item_Recharge", string.Empty), out result);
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

	private void SetMyDate()
	{
		if (UIMsg != null)
		{
			// nEndTime is in seconds and is scaled to milliseconds for Helper.GetServerUTCTime.
			// The format string gets year, month, day and an HH:mm time.
			DateTime dateTime = Helper.GetServerUTCTime(UIMsg.nEndTime * 1000L);
			actTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900040), dateTime.Year, dateTime.Month, dateTime.Day, dateTime.ToString("HH:mm"));
			// The list is rebuilt from SInfo each time, so a message with no SInfo leaves an empty
			// list and every row hidden.
			showList.Clear();
			if (UIMsg.SInfo != null)
			{
				for (int i = 0; i < UIMsg.SInfo.Length; i++)
				{
					showList.Add(UIMsg.SInfo[i]);
				}
			}
			panelView.gameObject.SetActive(true);
			ShowUIListData();
		}
	}

	public void Show()
	{
		// The page is activated before InitComponent, so it shows even when there is no message.
		gameObject.SetActive(true);
		InitComponent();
		if (UIMsg != null)
		{
			SetMyDate();
			return;
		}
		panelView.gameObject.SetActive(false);
		actTime.text = string.Empty;
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	private void RefreshGet()
	{
		InitComponent();
		for (int i = 0; i < MaxItemNum; i++)
		{
			// Each row's button is set from the current showList, looked up by the gem amount the
			// row holds.
			items[i].showBtn(GetShowListGemReCount(items[i].GetMyGem()));
		}
	}

	private void FixedUpdate()
	{
		// The flags stay pending until the first Show has bound the components.
		if (bInit)
		{
			if (bResetData)
			{
				bResetData = false;
				SetMyDate();
			}
			if (bRefreshUI)
			{
				bRefreshUI = false;
				RefreshGet();
			}
		}
	}
}
