/*
 * Popup listing the things currently available to do, fetched from DataManager, sorted, and shown
 * through a pool of six row objects. Show clears the don't-show checkbox and fills the list, or
 * hides at once when the list is empty. With more than six entries, the wrap content is enabled
 * and OnInitializeItem refills rows as they scroll. Hide writes an online setting and calls
 * UIManager.ShowGameAtipShow when the checkbox is ticked.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGameATip : UIWindow
{
	private const int MaxItemNum = 6;
	private bool bInit = false;
	private GameObject objCheck;
	private bool NotShowThisTime = false;

	private UIScrollView panelView;
	private UIMyWrapContent myWrap;
	private SpringPanel springP;
	private Item_GameAT[] items = new Item_GameAT[MaxItemNum];//就6个对象 控制上下

	private int curMoveNum = 0;
	public List<GameCanDoInfo> showList = new List<GameCanDoInfo>();

	public override void Show()
	{
		base.Show();
		InitComponent();
		NotShowThisTime = false;
		objCheck.SetActive(false);
		SetData();
	}

	void SetData()
	{
		showList = UnitySingleton<DataManager>.Instance.GetNowCanDoList();
		if(showList.Count == 0)
		{
			Hide();
			return;
		}

		// Orders entries by ThingType ascending, then by Index ascending.
		showList.Sort(SortSList);
		ShowUIListData();
	}

	public void CheckSetNoTip()
	{
		NotShowThisTime = !NotShowThisTime;
		objCheck.SetActive(NotShowThisTime);
	}

	int SortSList(GameCanDoInfo gcA, GameCanDoInfo gcB)
	{
		if(gcA.ThingType < gcB.ThingType)
		{
			return -1;
		}
		else if(gcA.ThingType == gcB.ThingType)
		{
			if(gcA.Index < gcB.Index)
			{
				return -1;
			}
			else
			{
				return 1;
			}

		}
		else
		{
			return 1;
		}
	}

	void InitComponent()
	{
		if(bInit)	return;
		bInit = true;
		objCheck = transform.FindChild("NotTip/check").gameObject;
		panelView = transform.FindChild("PanelList").GetComponent<UIScrollView>();
		myWrap = panelView.transform.FindChild("wrap").GetComponent<UIMyWrapContent>();
		myWrap.InitThis();
		myWrap.onInitializeItem = OnInitializeItem;
		springP = panelView.GetComponent<SpringPanel>();

		for(int i = 0; i < MaxItemNum; i++)
		{
			items[i] = myWrap.transform.FindChild("Item_AGTip" + (i + 1).ToString()).GetComponent<Item_GameAT>();
		}
	}

	void ShowUIListData()
	{
		myWrap.maxIndex = 0;
		// The wrap spans indices 1-Count up to 0, one per entry; for example, 10 entries give the
		// range -9 to 0.
		myWrap.minIndex = 1 - showList.Count;

		if(showList.Count > MaxItemNum)
		{
			for(int i = 0; i < MaxItemNum; i++)
			{
				items[i].transform.localPosition = new Vector3(0,-myWrap.itemSize * i,0);
				items[i].SetData(showList[i]);
			}
			panelView.ResetPosition();
			myWrap.enabled = true;
		}
		else
		{
			for(int i = 0; i < MaxItemNum; i++)
			{
				items[i].transform.localPosition = new Vector3(0,-myWrap.itemSize * i,0);
				if(i >= showList.Count)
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

	void OnInitializeItem(GameObject go , int wrapIndex , int realIndex)
	{
		// Six or fewer entries fit the fixed rows, so no row needs refilling.
		if(showList.Count < MaxItemNum + 1 || !bInit)
		{
			return;
		}

		if(go.name.StartsWith("Item_AGTip"))
		{
			int myInt = 0;
			// The row number comes from the name suffix; for example, Item_AGTip3 maps to
			// items[2].
			int.TryParse(go.name.Replace("Item_AGTip",string.Empty),out myInt);

			// A positive realIndex lies beyond the list and hides the row. Otherwise its absolute
			// value is the list index, so a realIndex of -4 shows showList[4].
			int hideNum = realIndex - curMoveNum;
			if(hideNum > 0)
			{
				items[myInt - 1].gameObject.SetActive(false);
			}
			else
			{
				hideNum = Mathf.Abs(hideNum);
				if(showList.Count > hideNum)
				{
					items[myInt - 1].SetData(showList[hideNum]);
				}
			}

		}
	}

	public override void Hide()
	{
		if(NotShowThisTime)
		{
			LocalSetting.SetOnlineSetting("Key_Game_A_T_O_T",1);
            UnitySingleton<UIManager>.Instance.ShowGameAtipShow();
		}
		base.Hide();
	}
}
