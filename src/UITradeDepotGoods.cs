/*
 * Donation window: a paged grid of 20 slots showing the main player's goods that can be donated.
 * Show resets to page 1 and loads the list. Whenever the static up_data_info is raised, including
 * by UITradeDepot after a depot update, Update reloads the list and redraws the current page.
 * Clicking a slot only shows the goods details.
 */
using System.Collections.Generic;
using UnityEngine;
public class UITradeDepotGoods : MonoBehaviour
{
	int MAX_PAGE = 5;

	int CurShowPage = 1;

	bool bInit = false;
	const int OnePageNum = 20;
	Item_Good[] items = new Item_Good[OnePageNum];
	List<Goods> showList = new List<Goods>();

	void InitComponent()
	{
		if (bInit)
			return;

		bInit = true;
		for (int i = 0; i < OnePageNum; i++)
		{
			items[i] = transform.FindChild("ItemsDonate/Item_De_" + (i + 1).ToString()).GetComponent<Item_Good>();
			items[i].Init(GoodsPosType.UITradeDonor);
			items[i].InitEvent(OnChangePage, OnItemClick);
		}
	}

	void OnItemClick(Item_Good item)
	{
		if (item == null)
			return;

		item.ShowNGoods();
	}
	void OnChangePage(bool bPageUp)
	{
		if (bPageUp)
		{
			PageUp();
		}
		else
		{
			PageDown();
		}
	}
	/// <summary>
	/// Stops at MAX_PAGE, which SetData computes.
	/// </summary>
	void PageDown()
	{
		if (CurShowPage == MAX_PAGE)
			return;
		CurShowPage++;
		ShowPageGoods();
	}

	void PageUp()
	{
		if (CurShowPage == 1)
			return;
		CurShowPage--;
		ShowPageGoods();
	}

	void ShowPageGoods()
	{
		if (showList == null)
			return;
		for (int i = 0; i < OnePageNum; i++)
		{
			int index = OnePageNum * (CurShowPage - 1) + i;
			if (index < showList.Count && index >= 0)
			{
				// Each slot shows the goods along with its own Amount.
				items[i].SetData(showList[index], showList[index].Amount);
			}
			else
			{
				items[i].ShowEmpty();
			}
		}
	}

	public void Show()
	{
		InitComponent();
		SetData();
		gameObject.SetActive(true);
	}

	void SetData()
	{
		CurShowPage = 1;

		showList = PlayerManager.Instance.MainPlayer.GetCanDonorGoods();
		// e.g. 25 goods give 2 pages; this is recomputed only here, not when Update reloads the
		// list.
		MAX_PAGE = showList.Count / OnePageNum + 1;

		up_data_info = true;
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public static bool up_data_info = false;
	void Update()
	{
		if (up_data_info)
		{
			up_data_info = false;
			showList = PlayerManager.Instance.MainPlayer.GetCanDonorGoods();
			ShowPageGoods();
		}
	}

	public void _OnClick(string _name)
	{
		switch (_name)
		{
			case "BtnClose":
				Hide();
				break;
		}
	}
}
