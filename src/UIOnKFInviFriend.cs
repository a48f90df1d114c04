/*
 * Runs the one-key Facebook invite popup: Show keeps friends whose state is 0 and lays them out in
 * five pooled rows 125 units apart, letting UIMyWrapContent recycle rows through OnInitializeItem
 * when there are more. Selections are stored in FBManager; Btn_Invite sends them and Hide clears
 * them. A static bRefresh flag, polled in FixedUpdate, asks every row to update its data.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIOnKFInviFriend : MonoBehaviour {
	private const int MaxItemNum = 5;
	private bool bInit = false;
	private UIMyWrapContent uiWrap;
	private SpringPanel springP;
	private UIScrollView uiScrollViewSe;
	private UIPanel panelSe;
	 
	private List<FBFriends> showList = new List<FBFriends>();
	private Item_OnKFInviF[] Item_OKFIList = new Item_OnKFInviF[MaxItemNum];
	
	public static bool bRefresh = false;

	private void Init()  
	{
		if(bInit) return;
		bInit = true;
		uiWrap = this.transform.FindChild("Panel").GetComponent<UIMyWrapContent>();
		springP = transform.FindChild("Panel").GetComponent<SpringPanel>();
		uiScrollViewSe = transform.FindChild("Panel").GetComponent<UIScrollView>();
		panelSe = transform.FindChild("Panel").GetComponent<UIPanel>();
		for (int i = 0; i < MaxItemNum; i++)
		{
			Item_OKFIList[i] = transform.FindChild("Panel/Item_OnKFInviF" + (i + 1)).GetComponent<Item_OnKFInviF>();
		}
		uiWrap.onInitializeItem = this.OnInitializeItem;
	}

	private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{
	
		if(go.name.StartsWith("Item_OnKFInviF"))
		{	
			int itempos = 0;
			int.TryParse(go.name.Replace("Item_OnKFInviF", string.Empty),out itempos);
	
			// The data index is the absolute realIndex, so realIndex -7 shows showList[7]; past
			// the list end the slot is hidden.
			int index = Mathf.Abs(realIndex);
			
			if(index > showList.Count - 1)
			{
				Item_OKFIList[itempos - 1].Hide();
				return;
			}
			Item_OKFIList[itempos - 1].SetData(showList[index]);
		}
	}
		
	private void SetDate()
	{	
		// minIndex is 1-count in either branch, so 8 friends allow realIndex 0 to -7, one per
		// entry.
		uiWrap.minIndex = 1 - showList.Count;
		
		if (showList.Count > MaxItemNum)//如果数据多余5个开启wrap
		{
			uiWrap.maxIndex = 0;
			uiWrap.minIndex = 1 - showList.Count;
			
			// With more than five, the first five entries fill every slot and the wrap supplies
			// the rest while scrolling.
			for (int i = 0; i < MaxItemNum; i++)
			{
				Item_OKFIList[i].SetData(showList[i]);
				Item_OKFIList[i].transform.localPosition = new Vector3(0, (0 - i * 125), 0);//设置位子
			}
		}
		else//否则强制关闭wrap
		{
			uiWrap.minIndex = 1 -  showList.Count;
			for (int i = 0; i < MaxItemNum; i++)
			{
				Item_OKFIList[i].transform.localPosition = new Vector3(0, (0 - i * 125), 0);//设置位子
				// With five or fewer, slots past the list end are hidden.
				if (i >= showList.Count)
				{
					Item_OKFIList[i].Hide();
				}
				else
				{
					Item_OKFIList[i].SetData(showList[i]);			
				}
			}
		}
		//关闭拉回
		springP.enabled = false;
		//重置位置
		uiScrollViewSe.ResetPosition();
		//重置panel位置
		panelSe.transform.localPosition = new Vector3(0, 170, 0);
		panelSe.clipOffset = Vector2.zero;
		
	}
	
	//刷新
	private void UpdateDate()
	{
		// Init is called here too, so a refresh raised before the first Show still finds the rows.
		Init();
		for (int itemIndex = 0; itemIndex < MaxItemNum; itemIndex++)
		{
			Item_OKFIList[itemIndex].UpdateData();
		}
	}
	
	public void Show()
	{
		Init();
		showList.Clear();
		List<FBFriends> tempFB = UnitySingleton<FBManager>.Instance.friends;
		//剔除掉已经加了好友的条目
		for(int i = 0;i<tempFB.Count;i++)
		{
			if(tempFB[i].state == 0)
			{
				showList.Add(tempFB[i]);
			}
		}
		// With nothing to show, a tip appears and the popup is never activated.
		if(showList.Count <= 0)
		{
			UnitySingleton<UIManager>.Instance.ShowTip (TIPS_TYPE._System,UnitySingleton<DataManager>.Instance.GetString(531561));
			return;
		}
		this.gameObject.SetActive(true);
		SetDate();
	}

	public void Hide()
	{
		// Clearing the stored token and name drops any selection, so both closing and sending
		// leave FBManager empty for the next open.
		UnitySingleton<FBManager>.Instance.ClearOnKeyToken();
		UnitySingleton<FBManager>.Instance.ClearOnKeyName();
		this.gameObject.SetActive(false);
	}

	public void _OnClick(string name)
	{

		switch(name)
		{
			case "Btn_Close":
			{
				Hide();
				break;
			}
		
			case "Btn_Invite":
			{
				//if null return ; msg 没有选中FB好友
				string StringToken = string.Empty;
				string StringNames = string.Empty;
				StringToken = UnitySingleton<FBManager>.Instance.GetSendOneKeyToken();
				StringNames = UnitySingleton<FBManager>.Instance.GetSendOneKeyName();
				// Both the selected tokens and names must be non-empty; otherwise a tip is shown
				// and the popup stays open.
				if(string.IsNullOrEmpty(StringToken) || string.IsNullOrEmpty(StringNames))
				{
					UnitySingleton<UIManager>.Instance.ShowTip (TIPS_TYPE._System,UnitySingleton<DataManager>.Instance.GetString(531560));
					return;
				}
				UnitySingleton<FBManager>.Instance.InviteFriends(StringToken,StringNames);
				Hide();
				break;
			}
			default:
			{
				break;
			}
		}
	}

	void FixedUpdate()
	{
		if(bRefresh)
		{
			// Cleared before updating, so each raise triggers one refresh.
			bRefresh = false;
			UpdateDate();
		}
	}

}
