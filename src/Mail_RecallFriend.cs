/*
 * Holds the recall-friend pane: six pooled Item_RecallF rows under a wrap content, shown and
 * hidden by UIPInviteFriends when its tab changes.
 */
using UnityEngine;
using System;

public class Mail_RecallFriend : MonoBehaviour {
	
	private const int MaxItemNum = 6;
	private UIMyWrapContent uiWrap;
	private SpringPanel springP;
	private UIScrollView uiScrollViewSe;
	private UIPanel panelSe;
	
	private Item_RecallF[] items = new Item_RecallF[MaxItemNum];
	
	bool bInit = false;
	
	/// <summary>
	/// Runs its lookups once, expecting children named Item_RecallF1 to Item_RecallF6 under Panel,
	/// and hooks the wrap callback.
	/// </summary>
	void Init()
	{
		if(bInit) return;
		bInit = true;
		uiWrap = this.transform.FindChild("Panel").GetComponent<UIMyWrapContent>();
		springP = transform.FindChild("Panel").GetComponent<SpringPanel>();
		uiScrollViewSe = transform.FindChild("Panel").GetComponent<UIScrollView>();
		panelSe = transform.FindChild("Panel").GetComponent<UIPanel>();
		
		for(int i = 0; i < MaxItemNum; i++)
		{
			items[i] = uiWrap.transform.FindChild("Item_RecallF" + (i + 1)).GetComponent<Item_RecallF>();
		}
		uiWrap.onInitializeItem = OnInitializeItem;
	}
	
	void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{
		// Objects without the Item_RecallF prefix are ignored; for the rest the slot number is
		// parsed from the name's suffix and the row from the absolute realIndex.
		if(!go.name.StartsWith("Item_RecallF"))
		{
			return;
		}
		
		int itempos = 0;
		int.TryParse(go.name.Replace("Item_RecallF",string.Empty), out itempos);
		
		int linepos = Mathf.Abs(realIndex);

	}
	
	
	public void Show()
	{
		this.gameObject.SetActive(true);
	}
	public void Hide()
	{
		this.gameObject.SetActive(false);
	}
}
