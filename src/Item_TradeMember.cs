/*
 * Fills one row of a trade member list from a TradeMemberInfo. SetData finds the row's child
 * widgets on first use, copies the id, name, level and knight id into public fields, and sets the
 * labels, VIP sprite and colours. CheckMe shows the check mark only on the row whose roleID
 * matches the given id. RefreshMe fetches the member again from TradeManager by the stored roleID
 * and either redraws the row or hides it. Hide zeroes the stored fields, so a later RefreshMe on
 * that row hides it again.
 */
using System;
using UnityEngine;
public class Item_TradeMember : MonoBehaviour {
	public UInt32 roleID = 0;
	public string roleName = "";
	public UInt32 level = 0;
	public UInt32 junxianid = 0;
	UILabel labLv;
	UILabel labName;
	UILabel labOffLine;
	UILabel labTContribute;
	UILabel LabJob;
	
	UISprite sprVip;
	UISprite iconLv;

	GameObject objCheck;
	UISprite sprHongbao;
	bool bInit = false;
	/// <summary>
	/// Finds the child widgets by name only once. CheckMe checks bInit so it skips rows that were
	/// never filled.
	/// </summary>
	void InitComponent()
	{
		if(bInit)
			return;
		bInit = true;
		labLv = transform.FindChild("Lab_Lv").GetComponent<UILabel>();
		labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
		labOffLine = transform.FindChild("Lab_OffLine").GetComponent<UILabel>();
		labTContribute = transform.FindChild("Lab_TotalContribute").GetComponent<UILabel>();
		LabJob = transform.FindChild("Lab_Title").GetComponent<UILabel>();
		sprVip = transform.FindChild("sprVip").GetComponent<UISprite>();
		iconLv = transform.FindChild("IconLv").GetComponent<UISprite>();
		
		sprHongbao = transform.FindChild("hongbao").GetComponent<UISprite>();
		objCheck = transform.FindChild("Item_Check").gameObject;
	}
	public void SetData(TradeMemberInfo mInfo, UInt32 CurCID)
	{
		InitComponent();
		roleID = mInfo.roleid;
		roleName = mInfo.szRoleName;
		level = mInfo.level;
		junxianid = mInfo.knightID;
		sprHongbao.enabled = UIHongBao.HasHongBao(roleName);
		gameObject.SetActive(true);
		// Yellow marks the local player's own row. It is used only while the member is online,
		// because offline rows (OutTime > 0) are drawn gray.
		Color infoColor = (mInfo.roleid == UnitySingleton<PlayerManager>.Instance.MainPlayerID ? Color.yellow : Color.white);
		Helper.ShowSupremeLvIconPos(mInfo.level, labLv, iconLv, string.Empty);
		labName.text = mInfo.szRoleName;
		// An OutTime of zero counts as online and shows a fixed text. Any positive value is
		// formatted as the time since the member was last seen.
		if(mInfo.OutTime > 0)
			labOffLine.text = MySingleton<Helper>.Instance.GetLastTimeToString(mInfo.OutTime);
		else
			labOffLine.text = UnitySingleton<DataManager>.Instance.GetString(100152);
		labTContribute.text = mInfo.laskWeekContribute.ToString();
		
		LabJob.text = UnitySingleton<TradeManager>.Instance.GetTradeJobName(mInfo.job);
		if(mInfo.knightID != 0)
			labName.text += "·" + UnitySingleton<DataManager>.Instance.GetKnightName((int)mInfo.knightID);
		
		sprVip.gameObject.SetActive(mInfo.vipLevel > 0);
		// The sprite name is set even when vipLevel is 0; the sprite is then only hidden.
		sprVip.spriteName = "V" + Helper.IntToString(mInfo.vipLevel, 2);
		labLv.color = (mInfo.OutTime == 0 ? infoColor : Color.gray);
		labName.color = (mInfo.OutTime == 0 ? Color.white : Color.gray);
		labOffLine.color = (mInfo.OutTime == 0 ? infoColor : Color.gray);
		labTContribute.color = (mInfo.OutTime == 0 ? infoColor : Color.gray);
		LabJob.color = (mInfo.OutTime == 0 ? infoColor : Color.gray);
		CheckMe(CurCID);
	}
	public void CheckMe(UInt32 CurCID)
	{
		if(!bInit)
			return;
		// A CurCID of 0 clears the check on every row, so 0 never selects a member.
		objCheck.SetActive(CurCID != 0 && CurCID == roleID);
	}
	
	public void RefreshMe(UInt32 CurCID)
	{
		if(roleID > 0){
			TradeMemberInfo mInfo = UnitySingleton<TradeManager>.Instance.GetTradeMemberByID(roleID);
			if(mInfo!=null)
			{
				SetData(mInfo, CurCID);
				return;
			}
		}
		// Reached when the row has no id or the manager no longer returns a member for it.
		Hide();
	}
	
	public void Hide()
	{
		roleID = 0;
		level = 0;
		junxianid = 0;
		roleName = "";
		gameObject.SetActive(false);
	}
}
