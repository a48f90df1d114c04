/*
 * Shows the player's trade family and its league-war ally, plus a searchable, sorted list of other
 * league-war entries in a recycled scroll list of nine rows. Show reads myTradeLWInfo from
 * TradeManager, fills the info labels and works out bQualification. It then runs SerachList, which
 * filters tradeLeagueInfoList, sorts it with Compare and passes it to ShowRank for layout. While
 * the list scrolls, UIMyWrapContent calls OnInitializeItem to rebind a row to showList. The static
 * flags bRefreshRed and bRefreshTM are cleared in FixedUpdate, which then redraws the red tips, or
 * the ally panel and the full list.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class UIKFjiemeng : MonoBehaviour {
	/// <summary>
	/// Number of row objects under Panel, named Item_KfJM1 to Item_KfJM9. Longer lists reuse these
	/// rows through the wrap content.
	/// </summary>
	const int MAXITEM = 9;
	Item_KfJM[] item_KfJM = new Item_KfJM[MAXITEM];
	GameObject redMessTip;
	GameObject redInviteTip;
	
	public static bool bRefreshRed = false;
	
	bool bInit = false;
	UILabel labWoInfo;
	GameObject objHaveTM, objNoTM;
	UILabel labTaInfo;
	Transform BtnSMessage;
	Transform BtnInvite;
	
	UIMyWrapContent uiWrap;
	SpringPanel springP;
	UIScrollView uiScrollViewSe;
	UIPanel panelSe;
	byte	curShowMType = 0;
	
	UIInput inputSerach;
	GameObject objNoTip;
	/// <summary>
	/// 0 enables the message and invite buttons. 1 is set when GetMianTradeJob is below 2. 2 is set
	/// when the league state is not 1, and it overrides 1. SetRedTip hides both red tips whenever
	/// the value is not 0.
	/// </summary>
	public static int bQualification = 0;
	TradeLeagueWarInfo lWInfo;
	public static bool bRefresh = false;
	public static bool bRefreshTM = false;
	List<TradeLeagueWarInfo> showList = new List<TradeLeagueWarInfo>();
	void SetRedTip()
	{
		Init();
		redMessTip.SetActive(UIMyTrade.HaveMessageRed && bQualification == 0);
		redInviteTip.SetActive(UIMyTrade.HaveInviteRed && bQualification == 0);
	}
	
	void Init()
	{
		if(bInit)
			return;
		bInit = true;
		labWoInfo = transform.FindChild("LabWoInfo").GetComponent<UILabel>();
		objHaveTM = transform.FindChild("HaveTM").gameObject;
		objNoTM = transform.FindChild("_lab8").gameObject;
		labTaInfo = objHaveTM.transform.FindChild("LabTaInfo").GetComponent<UILabel>();
		BtnSMessage = transform.FindChild("Btn_SMessage");
		BtnInvite = transform.FindChild("Btn_Invite");
		uiWrap = transform.FindChild("Panel").GetComponent<UIMyWrapContent>();
		springP = transform.FindChild("Panel").GetComponent<SpringPanel>();
		uiScrollViewSe = transform.FindChild("Panel").GetComponent<UIScrollView>();
		panelSe = transform.FindChild("Panel").GetComponent<UIPanel>();
		
		for(int i = 0; i < MAXITEM; ++i)
		{
			item_KfJM[i] = transform.FindChild("Panel/Item_KfJM" + (i + 1).ToString()).GetComponent<Item_KfJM>();
		}
		uiWrap.onInitializeItem = OnInitializeItem;
		inputSerach = transform.FindChild("Input_Search").GetComponent<UIInput>();
		objNoTip = transform.FindChild("_labNoSearch").gameObject;
		
		redMessTip = transform.FindChild("Btn_SMessage/sprRedTip").gameObject;
		redInviteTip = transform.FindChild("Btn_Invite/sprRedTip").gameObject;
	}
	
	/// <summary>
	/// Row names end in a 1-based number, so "Item_KfJM4" maps to item_KfJM[3]. realIndex runs from
	/// 0 down to 1 - Count, matching the minIndex set in ShowRank, so its absolute value indexes
	/// showList. With 12 entries, realIndex -11 shows showList[11]; any index past the end hides
	/// the row.
	/// </summary>
	void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{
		if (go.name.StartsWith("Item_KfJM"))
		{
			int index = 0;
			int.TryParse(go.name.Replace("Item_KfJM", string.Empty), out index);
			int arrIndexNum = (Mathf.Abs(realIndex));
			if(arrIndexNum > showList.Count - 1)
			{
				item_KfJM[index-1].Hide();
				return;
			}
			item_KfJM[index-1].Show(showList[arrIndexNum]);
		}

	}
	
	public void Show()
	{
		Init();
		lWInfo = UnitySingleton<TradeManager>.Instance.myTradeLWInfo;
		// With no league-war record, or one whose id is 0, the panel closes instead of showing
		// empty data.
		if(lWInfo==null || lWInfo.nID == 0)
		{
			Hide();
			return;
		}
		String des = "";
		des += UnitySingleton<TradeManager>.Instance.myTradeInfo.szFamilyName + "\n";
		des += UnitySingleton<TradeManager>.Instance.myTradeInfo.familylevel + "\n";
		des += UnitySingleton<TradeManager>.Instance.myTradeInfo.number + "/" + UnitySingleton<TradeManager>.Instance.myTradeInfo.maxnumber + "\n";
		des += UnitySingleton<TradeManager>.Instance.myTradeInfo.szLeaderName + "\n";
		des += UnitySingleton<TradeManager>.Instance.GetKFttLevelDes(lWInfo.nGrade);
		labWoInfo.text = des;
		
		bQualification = 0;
		if(UnitySingleton<TradeManager>.Instance.GetMianTradeJob() < 2)
		{//member（没权限）
			bQualification = 1;
		}
		// This test runs after the job test, so a league state other than 1 sets 2 even for a
		// member who already got 1.
		if(UnitySingleton<TradeManager>.Instance.GetCurrTimeLeagueState() != 1)
		{
			bQualification = 2;
		}
		BtnSMessage.FindChild("bg").GetComponent<UISprite>().spriteName = bQualification != 0 ? "button_26" : "button_24";
		BtnInvite.FindChild("bg").GetComponent<UISprite>().spriteName = bQualification != 0 ? "button_26" : "button_24";
		ShowTMInfoDes();
		inputSerach.value = "";
		SerachList(inputSerach.value);
		SetRedTip();		
		gameObject.SetActive(true);
	}
	/// <summary>
	/// Starts with the no-ally view. It switches to the ally panel only when the record fetched by
	/// nUnionID has a nonzero family id; otherwise the ally label is set to an empty string.
	/// </summary>
	void ShowTMInfoDes()
	{
		objHaveTM.SetActive(false);
		objNoTM.SetActive(true);
		lWInfo = UnitySingleton<TradeManager>.Instance.myTradeLWInfo;
		//合作盟
		String allyInfo = "";
		if(lWInfo!=null)
		{
			TradeLeagueWarInfo TAinfo = UnitySingleton<TradeManager>.Instance.GetTradeLeagueInfoByID(lWInfo.nUnionID);
			if(TAinfo.nFamilyID!=0)
			{
				allyInfo += TAinfo.cFamilyName + "\n";
				allyInfo += TAinfo.cServerName + "\n";
				allyInfo += TAinfo.nFamilyLevel + "\n";
				allyInfo += TAinfo.nFamilyNowCount + "/" + TAinfo.nFamilyAllCount + "\n";
				allyInfo += TAinfo.cChairName + "\n";
				allyInfo += UnitySingleton<TradeManager>.Instance.GetKFttLevelDes(TAinfo.nGrade);
				objHaveTM.SetActive(true);
				objNoTM.SetActive(false);
			}
		}
		labTaInfo.text = allyInfo;
	}
	
	/// <summary>
	/// Places the nine rows 70 units apart, going down from y 0, then resets the scroll view, clip
	/// offset and panel position so a new list starts at the top. With more than nine entries, the
	/// first nine rows are filled and scrolling rebinds them. Otherwise rows beyond the count are
	/// hidden. The no-result tip shows when the list is empty.
	/// </summary>
	void ShowRank()
	{
		objNoTip.SetActive(showList.Count <= 0);
		uiWrap.minIndex = -showList.Count + 1;
		if(showList.Count > MAXITEM)
		{
			uiWrap.maxIndex = 0;
			uiWrap.minIndex = -showList.Count + 1;
			for(int i = 0; i < MAXITEM; ++i)
			{
				item_KfJM[i].Show(showList[i]);
				
				item_KfJM[i].transform.localPosition = new Vector3(0, 0 - i * 70, 0);
			}
		}
		else
		{
			uiWrap.minIndex = 1 - showList.Count;
			for(int i = 0; i < MAXITEM; ++i)
			{
				item_KfJM[i].transform.localPosition = new Vector3(0, 0 - i * 70, 0);
				if(i >= showList.Count){
					item_KfJM[i].Hide();
					continue;
				}
				item_KfJM[i].Show(showList[i]);
			}
		}
		springP.enabled = false;
		uiScrollViewSe.ResetPosition();
		
		panelSe.transform.localPosition = new Vector3(243, 240, 0);
		panelSe.clipOffset = Vector2.zero;
	}
	
	/// <summary>
	/// Builds showList from the manager's full list and always leaves out the player's own entry by
	/// nID. A non-empty seName keeps only entries whose family name contains it. If myTradeLWInfo
	/// is null, the list stays empty and the no-result tip appears.
	/// </summary>
	void SerachList(string seName)
	{
		List<TradeLeagueWarInfo> showAllL = UnitySingleton<TradeManager>.Instance.tradeLeagueInfoList;
		showList.Clear();

		//我的信息
		TradeLeagueWarInfo myinfo = UnitySingleton<TradeManager>.Instance.myTradeLWInfo;
		if(myinfo!=null)
		{
			if(String.IsNullOrEmpty(seName))
			{
				for(int i = 0; i < showAllL.Count; ++i)
				{
					if(showAllL[i].nID == myinfo.nID)
						continue;
					showList.Add(showAllL[i]);
				}
			}
			else
			{
				for(int i = 0; i < showAllL.Count; ++i)
				{
					if(showAllL[i].nID == myinfo.nID)
						continue;
					if(showAllL[i].cFamilyName.IndexOf(seName) >= 0)
					{
						showList.Add(showAllL[i]);
					}
				}
			}
		}
		showList.Sort(Compare);
		ShowRank();
	}
	
	/// <summary>
	/// Sorts by ascending nGrade, then by descending nFamilyPower within a grade. For example,
	/// grade 1 comes before grade 2, and within grade 3 a power of 500 comes before 300.
	/// </summary>
	int Compare(TradeLeagueWarInfo a, TradeLeagueWarInfo b)
	{
		if(a.nGrade < b.nGrade)
			return -1;
		if(a.nGrade == b.nGrade && a.nFamilyPower > b.nFamilyPower)
			return -1;
		return 1;
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}
	
	void FixedUpdate()
	{
		if(bRefreshRed)
		{
			bRefreshRed = false;
			SetRedTip();
		}
		
		if(bRefresh)
		{
			bRefresh = false;
		}
		// Also clears the search box, so a change of ally always returns to the unfiltered list.
		if(bRefreshTM)
		{
			bRefreshTM = false;
			ShowTMInfoDes();
			inputSerach.value = "";
			SerachList(inputSerach.value);
		}
	}
	public void _OnClick(string btnName)
	{
		switch(btnName)
		{
		case "Btn_Seerch":
			// An empty search shows a tip instead of searching. Btn_ShowAll is the way to clear
			// the filter.
			if(String.IsNullOrEmpty(inputSerach.value))
			{
				UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100564));
				return;
			}
			SerachList(inputSerach.value);
			break;
		case "Btn_ShowAll":
			inputSerach.value = "";
			SerachList(inputSerach.value);
			break;
		case "Btn_Help":
			UnitySingleton<UIManager>.Instance.ShowHelp(99926, 100242, NGUIText.Alignment.Left);
			break;
		}
	}
	
}
