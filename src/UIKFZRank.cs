/*
 * Shows league war entries from TradeManager as a sorted list held in five recycled rows. Show
 * binds the widgets once and rebuilds the list before activating the panel. ShowRank copies the
 * manager's list into a new one, sorts it by ascending nRank and places rows 100 units apart. It
 * then resets the scroll panel so the view starts at the top. While the list scrolls,
 * OnInitializeItem fills each recycled row with the entry at the absolute value of its real index,
 * or hides the row past the list end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIKFZRank : MonoBehaviour
{
	private const int MAXITEM = 5;

	private List<TradeLeagueWarInfo> showList = new List<TradeLeagueWarInfo>();

	private Item_KFZRank[] item_KFZRank = new Item_KFZRank[MAXITEM];

	private bool bInit;

	private UIMyWrapContent uiWrap;

	private SpringPanel springP;

	private UIScrollView uiScrollViewSe;

	private UIPanel panelSe;

	private void Init()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.uiWrap = base.transform.FindChild("Panel").GetComponent<UIMyWrapContent>();
		this.springP = base.transform.FindChild("Panel").GetComponent<SpringPanel>();
		this.uiScrollViewSe = base.transform.FindChild("Panel").GetComponent<UIScrollView>();
		this.panelSe = base.transform.FindChild("Panel").GetComponent<UIPanel>();
		for (int i = 0; i < MAXITEM; i++)
		{
			this.item_KFZRank[i] = base.transform.FindChild("Panel/Item_KFZRank" + (i + 1).ToString()).GetComponent<Item_KFZRank>();
		}
		this.uiWrap.onInitializeItem = new UIWrapContent.OnInitializeItem(this.OnInitializeItem);
	}

	/// <summary>
	/// Row slot comes from the name suffix, e.g. "Item_KFZRank2" is slot 1.
	/// </summary>
	private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{
		if (go.name.StartsWith("Item_KFZRank"))
		{
			int rowNumber = 0;
			int.TryParse(go.name.Replace("Item_KFZRank", string.Empty), out rowNumber);
			int listIndex = Mathf.Abs(realIndex);
			if (listIndex > this.showList.Count - 1)
			{
				this.item_KFZRank[rowNumber - 1].Hide();
			}
			else
			{
				this.item_KFZRank[rowNumber - 1].Show(this.showList[listIndex]);
			}
		}
	}

	public void Show()
	{
		this.Init();
		this.ShowRank();
		base.gameObject.SetActive(true);
	}

	private void ShowRank()
	{
		List<TradeLeagueWarInfo> tradeLeagueInfoList = UnitySingleton<TradeManager>.Instance.tradeLeagueInfoList;
		// A fresh list is built so the Sort below reorders only this panel's copy, not the
		// manager's list.
		this.showList = new List<TradeLeagueWarInfo>();
		for (int i = 0; i < tradeLeagueInfoList.Count; i++)
		{
			this.showList.Add(tradeLeagueInfoList[i]);
		}
		this.showList.Sort(new Comparison<TradeLeagueWarInfo>(this.Compare));
		// minIndex 1 - Count lets scrolling reach entry Count-1; e.g. 8 entries give -7.
		this.uiWrap.minIndex = 1 - this.showList.Count;
		if (this.showList.Count > MAXITEM)
		{
			this.uiWrap.maxIndex = 0;
			this.uiWrap.minIndex = 1 - this.showList.Count;
			for (int j = 0; j < MAXITEM; j++)
			{
				this.item_KFZRank[j].Show(this.showList[j]);
				this.item_KFZRank[j].transform.localPosition = new Vector3(0f, 0 - j * 100, 0f);
			}
		}
		else
		{
			this.uiWrap.minIndex = 1 - this.showList.Count;
			for (int k = 0; k < MAXITEM; k++)
			{
				this.item_KFZRank[k].transform.localPosition = new Vector3(0f, 0 - k * 100, 0f);
				if (k >= this.showList.Count)
				{
					this.item_KFZRank[k].Hide();
				}
				else
				{
					this.item_KFZRank[k].Show(this.showList[k]);
				}
			}
		}
		// The spring is disabled and the panel's position and clip offset are reset so each
		// rebuild starts scrolled to the top.
		this.springP.enabled = false;
		this.uiScrollViewSe.ResetPosition();
		this.panelSe.transform.localPosition = new Vector3(-57f, 160f, 0f);
		this.panelSe.clipOffset = Vector2.zero;
	}

	/// <summary>
	/// Orders by ascending nRank; equal ranks return 1 rather than 0.
	/// </summary>
	private int Compare(TradeLeagueWarInfo a, TradeLeagueWarInfo b)
	{
		if (a.nRank < b.nRank)
		{
			return -1;
		}
		return 1;
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	private void FixedUpdate()
	{
	}
}
