/*
 * Popup for one league-war entry held in the static ThisInfo; callers set ThisInfo and ShowType
 * before calling Show. ShowType 0 only displays the entry. Any other value compares ThisInfo with
 * the player's own myTradeLWInfo to pick a state and decide whether Btn_2 or Btn_3 appears. Btn_2
 * runs SendInvite, Btn_3 asks for confirmation before sending a union cancel, and Btn_1 passes the
 * entry id to the message board through static fields. Hide resets ThisInfo and ShowType, so each
 * opening must set them again.
 */
using System;
using UnityEngine;

public class UIKfJMInfo : MonoBehaviour {
	bool bInit = false;
	void Init()
	{
		if(bInit)
			return;
		bInit = true;
		lab = transform.FindChild("LabInfo").GetComponent<UILabel>();
		Btn_1 = transform.FindChild("Btn_1").gameObject;
		Btn_2 = transform.FindChild("Btn_2").gameObject;
		Btn_3 = transform.FindChild("Btn_3").gameObject;
		bg2 = Btn_2.transform.FindChild("bg").GetComponent<UISprite>();
		bg3 = Btn_3.transform.FindChild("bg").GetComponent<UISprite>();
	}
	
	public static TradeLeagueWarInfo ThisInfo = new TradeLeagueWarInfo();
	public static int ShowType = 0;
	UILabel lab;
	GameObject Btn_1;
	GameObject Btn_2;
	UISprite bg2;
	GameObject Btn_3;
	UISprite bg3;
	int state = 0;
	bool btongM = false;
	public void Show()
	{
		Init();
		if(ThisInfo==null || ThisInfo.nID == 0)
			return;
		String des = "";
		des += ThisInfo.cFamilyName + "\n";
		des += ThisInfo.cServerName + "\n";
		des += ThisInfo.nFamilyLevel + "\n";
		des += ThisInfo.nFamilyNowCount + "/" + ThisInfo.nFamilyAllCount + "\n";
		des += ThisInfo.cChairName + "\n";
		des += UnitySingleton<TradeManager>.Instance.GetKFttLevelDes(ThisInfo.nGrade);
		lab.text = des;
		
		if(ShowType == 0)
		{//纯展示
			Btn_1.SetActive(false);
			Btn_2.SetActive(false);
			Btn_3.SetActive(false);
		}
		else
		{
			Btn_1.SetActive(true);
			TradeLeagueWarInfo winfo = UnitySingleton<TradeManager>.Instance.myTradeLWInfo;
			// Without the player's own league-war record, the method returns before the final
			// SetActive, so this call does not open the popup.
			if(winfo==null || winfo.nID == 0)
				return;
			// btongM is true only when ThisInfo is on a different server and in a different grade
			// from the player's entry. For example, the same server with a different grade gives
			// false.
			btongM = !((ThisInfo.nServerID == LoginInfo.CurChoseServerId || ThisInfo.nGrade == winfo.nGrade));
			
			// State codes: 1 means neither side has an ally, 2 means only the player has one, 3
			// means only the other side has one, and 4 means the player's ally is this entry. 0
			// leaves both action buttons hidden.
			state = 0;
			//我没有合作盟，她没有合作盟
			if(winfo.nUnionID == 0 && ThisInfo.nUnionID == 0)
			{
				state = 1;
				bg2.spriteName = "button_24";
				Btn_2.SetActive(true);
				Btn_3.SetActive(false);
			}
			//我有合作盟，她没有合作盟
			else if(winfo.nUnionID > 0 && ThisInfo.nUnionID == 0)
			{
				state = 2;
				bg2.spriteName = "button_24";
				Btn_2.SetActive(true);
				Btn_3.SetActive(false);
			}
			else if(winfo.nUnionID == ThisInfo.nID && winfo.nUnionID > 0 && ThisInfo.nUnionID > 0)
			{
				state = 4;
				bg3.spriteName = "button_24";
				Btn_2.SetActive(false);
				Btn_3.SetActive(true);
			}
			//我没有合作盟，他有合作盟
			else if(winfo.nUnionID == 0 && ThisInfo.nUnionID > 0)
			{
				state = 3;
				bg2.spriteName = "button_24";
				Btn_2.SetActive(true);
				Btn_3.SetActive(false);
			}
			else
			{
				Btn_2.SetActive(false);
				Btn_3.SetActive(false);
			}
			
		}
		gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Only state 1 sends a request, and only when btongM is true. States 2 and 3 show a tip and
	/// leave the popup open; any other state does nothing.
	/// </summary>
	void SendInvite()
	{
		switch(state)
		{
		case 1://btongM 同盟
			{
				if(!btongM)
				{
					UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532405));
					return;
				}
				MSGC2S_LEAGUE_WAR_UNION msg = new MSGC2S_LEAGUE_WAR_UNION();
				msg.nMineID = UnitySingleton<TradeManager>.Instance.myTradeLWInfo.nID;
				msg.nUnionID = ThisInfo.nID;
				UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LEAGUE_WAR_UNION>(msg);
				Hide();
			}
			break;
		case 3:
			{
				UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532396));
				return;
			}
		case 2:
			{
				UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532395));
				return;
			}
		}
	}
	
	public void _OnClick(string btnName)
	{
		switch(btnName)
		{
		case "Btn_1":
		{
			// Passes the target id through static fields and does not call the message board
			// directly.
			UIKFMessBoard.nDestID = ThisInfo.nID;
			UIMyTrade.bOpenKFmess = true;
		}
		break;
		case "Btn_2":
			SendInvite();
			break;
		case "Btn_3":
			{
				UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, UnitySingleton<DataManager>.Instance.GetString(532402),
				                                                       MessageDisposType.KFTradeWarDelTM, OnMessageEvent);
			}
			break;
		}
	}

	private void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
	{
		if(messageType == MessageDisposType.KFTradeWarDelTM)
		{
			if(Event == EBtnType.OK)
			{
				TradeManager.CurrKFZRefreshID = 2;
				MSGC2S_LEAGUE_WAR_UNION_CANCEL msg = new MSGC2S_LEAGUE_WAR_UNION_CANCEL();
				msg.nMineID = UnitySingleton<TradeManager>.Instance.myTradeLWInfo.nID;
				msg.nUnionID = ThisInfo.nID;
				UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LEAGUE_WAR_UNION_CANCEL>(msg);
				Hide();
			}
		}
	}
	
	public void Hide()
	{
		// Replaced with a new instance rather than null, so a later Show stops on its zero nID.
		ThisInfo = new TradeLeagueWarInfo();
		ShowType = 0;
		gameObject.SetActive(false);
	}
}
