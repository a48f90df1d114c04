/*
 * Sell panel that lists every item the player may sell, eighteen per page, together with the
 * summed price of all of them. SetData loads the list and the total when Show runs. Clicking an
 * item removes it from the list and subtracts its value. sELL sends the remaining IDs in one
 * request and closes the panel. Clicks and page flips arrive through callbacks that InitComponent
 * gives to each Item_Good.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UISell : MonoBehaviour
{
	private int MAX_PAGE = 3;
	private int CurShowPage = 1;
	private GameObject objUp;
	private GameObject objUDown;
	private UILabel labGold;
	private int OnePageNum = 18;
	private Item_Good[] items = new Item_Good[18];
	private List<Goods> showList = new List<Goods>();
	private int total_gold = 0;
	private bool bInit;

	public UISell()
	{
	}

	//初始化组件
	private void InitComponent()
	{
		if (bInit)
		{
			return;
		}
		bInit = true;
		objUp = base.transform.FindChild("ObjUp").gameObject;
		objUDown = base.transform.FindChild("ObjDown").gameObject;
		for (int i = 0; i < OnePageNum; i++)
		{
			items[i] = base.transform.FindChild("Items/Item_De_" + (i + 1)).GetComponent<Item_Good>();
			items[i].Init(GoodsPosType.OtherDefault, true);
			items[i].InitEvent(OnChangePage, OnItemClick);
		}
		labGold = base.transform.FindChild("labGold").GetComponent<UILabel>();
	}

	//点击物品
	void OnItemClick(Item_Good item)
	{
		if (item == null)
		{
			return;
		}
		uint goodsID = item.GetGoodRealID();
		if (goodsID == 0)
		{
			return;
		}
		for (int i = 0; i < showList.Count; i++)
		{
			if (goodsID == showList[i].ID)
			{
				// The total drops by unit price times amount, the same way SetData summed it; the
				// slot is emptied in place, and later items don't shift until the page is redrawn.
				total_gold -= showList[i].mPrice * showList[i].Amount;
				item.ShowEmpty(null);
				showList.RemoveAt(i);
				labGold.text = total_gold.ToString();
				break;
			}
		}
	}

	/// <summary>
	/// //翻页
	/// </summary>
	/// <param name="bPageUp"></param>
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

	//下翻一页
	private void PageDown()
	{
		if (CurShowPage == MAX_PAGE)
		{
			return;
		}
		CurShowPage++;
		ShowPageGoods();
	}

	//上翻一页
	private void PageUp()
	{
		if (CurShowPage == 1)
		{
			return;
		}
		CurShowPage--;
		ShowPageGoods();
	}

	/// <summary>
	/// //显示当前页的物品。
	/// </summary>
	private void ShowPageGoods()
	{
		if (showList == null)
		{
			return;
		}
		for (int i = 0; i < OnePageNum; i++)
		{
			// Slot i on page p shows entry 18*(p-1)+i, e.g. slot 0 on page 2 shows entry 18; slots
			// past the end are emptied.
			int index = OnePageNum * (CurShowPage - 1) + i;
			if (index < showList.Count && index >= 0)
			{
				items[i].SetData(showList[index], showList[index].Amount, false);
			}
			else
			{
				items[i].ShowEmpty(null);
			}
		}
	}

	//显示出售界面
	public void Show()
	{
		InitComponent();
		SetData();
		base.gameObject.SetActive(true);
	}

	//设置数据
	private void SetData()
	{
		CurShowPage = 1;
		showList = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetCanSellGoods();
		// Example: 20 items give 2 pages, and 36 items give 3.
		MAX_PAGE = showList.Count / 18 + 1;
		total_gold = 0;
		for (int i = 0; i < showList.Count; i++)
		{
			total_gold += showList[i].mPrice * showList[i].Amount;
		}
		ShowPageGoods();
		labGold.text = total_gold.ToString();
	}

	//隐藏界面
	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	//按钮响应
	public void _OnClick(string _name)
	{
		switch (_name)
		{
			case "BtnClose":
				Hide();
				break;
			case "BtnSellOK":
				sELL();
				break;
			case "BtnSetSell":
				GoWayInfo.OpenUI(UI_ID_NAME.UISystemSetting, 2, 0);
				break;
		}
	}

	private void sELL()
	{
		// An empty list shows a system tip instead of sending.
		if (showList.Count <= 0)
		{
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(510403));
			return;
		}

		var data = new MSGC2S_SHOPMUTISELL();
		data.num = (uint)showList.Count;
		data.nGoodsID = new uint[showList.Count];
		for (int i = 0; i < showList.Count; i++)
		{
			data.nGoodsID[i] = showList[i].ID;
		}
		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(data));
		Hide();
	}
}
