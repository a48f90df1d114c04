/*
 * Shows the server-wide boss drop log in a scroll list that reuses eight row widgets. Show sends a
 * request and clears the list. The reply arrives later through the static logMsg, which
 * FixedUpdate takes once the components are set up. When there are more than eight entries,
 * UIMyWrapContent reuses the rows and calls OnInitializeItem with a realIndex of 0 or below, whose
 * absolute value is the list position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 世界全服历史记录UI
/// </summary>
public class UIWorldLog : MonoBehaviour
{
	private const int MaxItemNum = 8;
	
	private bool bInit = false;
	private UIScrollView panelView;
	private UIMyWrapContent myWrap;
	private UIPanel uiPanel;
	private SpringPanel springP;
	
	private List<MyServerWorldLogInfo> showList = new List<MyServerWorldLogInfo>();
	private Item_WorldLog[] items = new Item_WorldLog[MaxItemNum];
	
	/// <summary>服务器下发的掉落记录</summary>
	public static MSGS2C_BOSS_DROPLOG logMsg = null;
	
	/// <summary>界面显示</summary>
	public void Show()
	{
		// The reply is not awaited here. FixedUpdate picks it up from logMsg and redraws the list.
		UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_BOSS_DROPLOG>();
		
		InitComponent();
		showList.Clear();
		gameObject.SetActive(true);
		ShowUIListData();
	}
	
	/// <summary>界面隐藏</summary>
	public void Hide()
	{
		gameObject.SetActive(false);
	}
	
	/// <summary>初始化组件</summary>
	private void InitComponent()
	{
		if(bInit) return;
		
		bInit = true;
		
		//Table
		panelView = transform.FindChild("Panel").GetComponent<UIScrollView>();
		uiPanel = panelView.GetComponent<UIPanel>();
		myWrap = panelView.GetComponent<UIMyWrapContent>();
		springP = panelView.GetComponent<SpringPanel>();
		
		for(int i = 0; i < MaxItemNum; i++)
		{
			items[i] = panelView.transform.FindChild("Item_WorldLog" + (i + 1)).GetComponent<Item_WorldLog>();
		}
		
		myWrap.InitThis();
		myWrap.onInitializeItem = OnInitializeItem;
	}
	
	/// <summary>显示列表数据</summary>
	private void ShowUIListData()
	{
		if(showList.Count > MaxItemNum)
		{
			myWrap.maxIndex = 0;
			// The range covers every entry. Example: 20 entries give a minIndex of -19, so
			// realIndex runs from 0 to -19.
			myWrap.minIndex = 1 - showList.Count;
			for(int i = 0; i < MaxItemNum; i++)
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
			for(int i = 0; i < MaxItemNum; i++)
			{
				items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
				
				if(i >= showList.Count)
				{
					items[i].Hide();
				}
				else
				{
					items[i].SetData(showList[i]);
				}
			}
			// A short list does not scroll, so the panel and its clip are put back at the origin
			// and any running spring is stopped.
			uiPanel.transform.localPosition = Vector3.zero;
			uiPanel.clipOffset = Vector2.zero;
			springP.enabled = false;
			panelView.ResetPosition();
		}
	}
	
	/// <summary>初始化回调</summary>
	private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{
		// All entries fit without reuse, so the wrap callbacks are ignored.
		if (showList.Count < (MaxItemNum + 1) || !bInit) return;
		
		if (go.name.StartsWith("Item_WorldLog"))
		{
			int index = 0;
			// The slot number comes from the name suffix: "Item_WorldLog3" maps to items[2].
			int.TryParse(go.name.Replace("Item_WorldLog", string.Empty), out index);
			
			// A positive realIndex is above the first entry, so that row is hidden.
			if (realIndex > 0)
			{
				items[index - 1].gameObject.SetActive(false);
				return;
			}
			
			int iLineIndex = Mathf.Abs(realIndex);
			
			if (showList.Count > iLineIndex)
			{
				items[index - 1].SetData(showList[iLineIndex]);
			}
		}
	}
	
	/// <summary>刷新UI</summary>
	private void FixedUpdate()
	{
		if(!bInit) return;
		
		if (logMsg != null)
		{
			showList = logMsg.showData;
			// Cleared after use, so each reply is drawn only once.
			logMsg = null;
			ShowUIListData();
		}
	}
}
