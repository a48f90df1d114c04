/*
 * Shows a scrollable help list of property entries in one of four categories chosen by button,
 * using five reusable rows. _ShowHelpType loads the category's entries from DataManager, drops one
 * occupation-specific entry, and moves the selection marker, and ShowUIListData then lays out the
 * rows. With more than five entries, UIMyWrapContent recycles the rows while scrolling and calls
 * OnInitializeItem to fill them. Show runs InitComponent first, which caches the rows and hooks
 * that callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIRolePropertyHelp : MonoBehaviour
{
	const int MaxItemNum = 5;
	private bool bInit;
	private Item_RoleProHelp[] items = new Item_RoleProHelp[MaxItemNum];
	List<GameBasePropertyInfo> showList = new List<GameBasePropertyInfo>();
	//当前显示的是哪个属性，显示人物基础属性(1)、显示特殊属性(2)、显示属性加点帮助(3)、显示元素属性
	private int curShowType = 0;

	private Transform tranSelect;

	public UIRolePropertyHelp()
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
		tranSelect = this.transform.FindChild("Tog/TranSelect");
		panelView = this.transform.FindChild("PanelH").GetComponent<UIScrollView>();
		myWrap = panelView.GetComponent<UIMyWrapContent>();
		tableSprList = panelView.GetComponent<SpringPanel>();
		Transform itemtr = panelView.transform;
		for (int i = 0; i < MaxItemNum; i++)
		{
			items[i] = itemtr.FindChild("Item_PHelp" + (i + 1)).GetComponent<Item_RoleProHelp>();
		}

		myWrap.InitThis();
		myWrap.onInitializeItem = this.OnInitializeItem;
	}

	/// <summary>
	/// //显示Help帮助属性信息
	/// </summary>
	public void Show()
	{
		InitComponent();
		_ShowHelpType(1);
		base.gameObject.SetActive(true);
	}
	/// <summary>
	///隐藏帮助界面窗口 
	/// </summary>
	public void HideMe()
	{
		base.gameObject.SetActive(false);
	}

	//按钮响应
	public void _OnClick(string btnName)
	{
		switch (btnName)
		{
			case "BtnBaseHelp": //基础属性
				_ShowHelpType(1);
				break;
			case "BtnSpecialHelp": //特殊属性
				_ShowHelpType(2);
				break;
			case "BtnAddHelp": //加点属性
				_ShowHelpType(3);
				break;
			case "BtnElementHelp": //元素属性
				_ShowHelpType(4);
				break;
		}
	}

	//根据不同按钮显示不同人物属性提示
	private void _ShowHelpType(int type)
	{
		// Reselecting the shown category does nothing, and Show only switches back to category 1
		// when another one is showing.
		if (type == curShowType)
			return;
		curShowType = type;
		// The marker steps 105 units down per category, e.g. category 3 sits at -210.
		tranSelect.localPosition = new Vector3(0, -105 * (type - 1));
		showList = UnitySingleton<DataManager>.Instance.GetGameBaseProListByType(curShowType);
		int occType = Occupation.GetOccupationType(UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation);
		// The loop breaks after one removal, so only the first entry whose AddId doesn't match the
		// occupation type is dropped.
		for (int i = 0; i < showList.Count; i++)
		{
			if (showList[i].AddId == 1 && occType != 1)
			{
				showList.RemoveAt(i);
				break;
			}
			if (showList[i].AddId == 2 && occType != 2)
			{
				showList.RemoveAt(i);
				break;
			}
		}
		ShowUIListData();
	}

	UIScrollView panelView;
	UIMyWrapContent myWrap;
	SpringPanel tableSprList;

	private void ShowUIListData()
	{
		// The wrap range from 1-Count to 0 lets realIndex run from 0 down through negative values,
		// one per entry.
		if (showList.Count > MaxItemNum)
		{
			myWrap.maxIndex = 0;
			myWrap.minIndex = 1 - showList.Count;
			for (int i = 0; i < MaxItemNum; i++)
			{
				items[i].gameObject.SetActive(true);
				items[i].SetData(showList[i]);
				items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
			}
			panelView.ResetPosition();
		}
		else
		{
			myWrap.minIndex = 1 - showList.Count;
			for (int i = 0; i < MaxItemNum; i++)
			{
				items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
				if (i >= showList.Count)
				{
					items[i].Hide();
				}
				else
				{
					items[i].SetData(showList[i]);
				}
			}
			panelView.ResetPosition();
		}
	}

	//通用框设置
	private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{
		// Lists of five or fewer are skipped, since ShowUIListData has already placed every row.
		if (showList.Count < 6 || !bInit)
			return;
		if (go.name.StartsWith("Item_PHelp"))
		{
			int itemindex = 0;
			// The row number is parsed from the name suffix, 1 to 5, to pick the cached item; a
			// positive realIndex lies above the first entry, so that row is hidden, while 0, -1
			// and -2 map to entries 0, 1 and 2.
			int.TryParse(go.name.Replace("Item_PHelp", string.Empty), out itemindex);
			if (realIndex > 0)
			{
				items[itemindex - 1].gameObject.SetActive(false);
				return;
			}
			int index = Mathf.Abs(realIndex);
			if (showList.Count > index)
			{
				items[itemindex - 1].SetData(showList[index]);
			}
		}
	}
}
