/*
 * Shows the player's eight rune slots and sums the property bonuses of the equipped runes into
 * proList. It then prints those bonuses in two label columns together with a total fight power.
 * Other code requests work through static fields: RefreshSelectPos, bChangeRuneInfo and UpRuneID.
 * FixedUpdate handles each one and resets it, so requests are handled on the next physics step.
 * Show must be called first, since it runs InitComponent, which finds every child reference.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMyTotem : MonoBehaviour {
	string curShowEffectName = string.Empty;
	/// <summary>
	/// Holds the slots by position minus one; positions run from 1 to 8.
	/// </summary>
	Item_TotemRune[] items = new Item_TotemRune[8];
	private bool bInit;
	UILabel labTotemLevel;
	UILabel labTotemFP;
	UIPanel scrollV;
	GameObject objGrid;
	UILabel labTotemLPro;
	UILabel labTotemRPro;
	UITotemInfo uiTotemInfo;
	List<ProAddtionInfo> proList = new List<ProAddtionInfo>();

	Transform tranSelect;
	/// <summary>
	/// A 1-based slot position; 0 means no slot is selected.
	/// </summary>
	public static int CurSelectPos = 0;
	public static bool RefreshSelectPos = false;
	public static bool bChangeRuneInfo = false;
	public static int CurSelectRuneID = 0;
	
	/// <summary>
	/// A positive value asks for the upgrade effect on that rune ID and is cleared once FixedUpdate
	/// plays it.
	/// </summary>
	public static int UpRuneID =0;
	private void InitComponent(){
		if(bInit) return;
		bInit = true;
		labTotemLevel = transform.FindChild("Btn_ToTemLv/LabelLV").GetComponent<UILabel>();
		labTotemFP =  transform.FindChild("LabFP").GetComponent<UILabel>();
		tranSelect = transform.FindChild("ToTems/tranCheckRune");
		scrollV =  transform.FindChild("PanelPro").GetComponent<UIPanel>();
		objGrid = scrollV.transform.FindChild("Grid").gameObject;
		labTotemLPro = objGrid.transform.FindChild("LabLPro").GetComponent<UILabel>();
		labTotemRPro = objGrid.transform.FindChild("LabRPro").GetComponent<UILabel>();
		uiTotemInfo = transform.FindChild("UITotemInfo").GetComponent<UITotemInfo>();
		for(int i=1;i<=8;i++){
			items[i-1] = transform.FindChild("ToTems/Item_MyTotem"+i).GetComponent<Item_TotemRune>();
		}
	}
	/// <summary>
	/// Merges bonuses by property index. For example, adding (5, 10) and then (5, 4) leaves a
	/// single entry with value 14.
	/// </summary>
	private void AddOneAddtion(int proIndex,float value){
		for(int i=0;i<proList.Count;i++){
			if(proList[i].AddProIndex == proIndex){
				proList[i].pValue += value;
				return;
			}
		}
		proList.Add(new ProAddtionInfo(proIndex,value));
	}
	/// <summary>
	/// Adds up the fight power of each entry, then deals the formatted text into columns by list
	/// index: 0, 2 and 4 go left, 1 and 3 go right. An entry whose text comes back empty still uses
	/// up its index. The text uses pValue cut down to an int, while the fight power uses the full
	/// float. The total is rounded up, so 12.2 shows as 13.
	/// </summary>
	private void SetTotemSystemInfo(){
		float fightP = 0;

		int occIndex = Occupation.GetOccupationType( UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation );

		string totalLValue = string.Empty;
		string totalRValue = string.Empty;
		string strValue = string.Empty;
		for(int i=0;i<proList.Count;i++){
			fightP += MySingleton<Helper>.Instance.GetFightPower(occIndex,proList[i].AddProIndex,proList[i].pValue,false);
			strValue = UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(proList[i].AddProIndex,(int)proList[i].pValue);
			if(!string.IsNullOrEmpty(strValue)){
				if(i%2 ==0){
					if(!string.IsNullOrEmpty(totalLValue))
						totalLValue +="\n";
					totalLValue += strValue;
				}
				else{
					if(!string.IsNullOrEmpty(totalRValue))
						totalRValue +="\n";
					totalRValue += strValue;
				}
			}
			strValue = string.Empty;
		}
		labTotemLPro.text = totalLValue;
		labTotemRPro.text = totalRValue;
		// Resets the scroll panel to its top position and clip. It then resizes the grid collider
		// to fit the new text.
		scrollV.clipOffset = Vector2.zero;
		scrollV.transform.localPosition = new Vector3(110, -264,0);
		NGUITools.UpdateWidgetCollider(objGrid, true);
		labTotemFP.text = UnitySingleton<DataManager>.Instance.GetString(150456) + Mathf.CeilToInt(fightP);
	}

	/// <summary>
	/// Moves the highlight onto the selected slot and chooses what to show from that slot's rune
	/// ID. An ID of 0 hides the info panel and sets list type 1. A positive ID shows that rune's
	/// info and sets list type 2. An ID of -1 hides the info panel and sets list type 2. Any other
	/// negative ID only moves the highlight.
	/// </summary>
	void ClickTheRune(){
		if(CurSelectPos > 0 ){
			tranSelect.gameObject.SetActive(true);
			tranSelect.localPosition = items[CurSelectPos -1].transform.localPosition;
			CurSelectRuneID = items[CurSelectPos -1].GetCurRuneID();
			if(CurSelectRuneID == 0){
				uiTotemInfo.Hide();
				UITotem.ShowTotemEQListType = 1;
			}else if(CurSelectRuneID > 0){
				uiTotemInfo.SetData(CurSelectRuneID);
				UITotem.ShowTotemEQListType = 2;
			}
			else if(CurSelectRuneID == -1){
				uiTotemInfo.Hide();
				UITotem.ShowTotemEQListType = 2;
			}
		}
	}

	public void ShowTotemHelp(){
		UnitySingleton<UIManager>.Instance.ShowHelp(103014,100242,NGUIText.Alignment.Left);
	}

	void FixedUpdate(){
		if(RefreshSelectPos){
			ClickTheRune();
			RefreshSelectPos = false;
		}
		// SetTheRuneData runs before ClickTheRune, so the selection reads the rune IDs that were
		// just rebuilt.
		if(bChangeRuneInfo){
			SetTheRuneData();
			ClickTheRune();
			bChangeRuneInfo = false;
		}
		if(UpRuneID > 0 ){
			ShowRuneUpEffect(UpRuneID);
			UpRuneID = 0;
		}
	}
	void ShowRuneUpEffect(int RID){
		for(int i=0;i<8;i++){
			items[i].ShowEffect(RID);
		}		
	}
	

	/// <summary>
	/// For each position i+1, the slot is locked when its level limit is above the player's
	/// m_ThousandOverLayer. For example, limit 20 with layer 15 is locked. If the slot is not
	/// locked and posRID holds a positive rune ID that GetRuneByID finds, the slot is filled and
	/// that rune's bonuses for its level are added. In every other case the slot falls through to
	/// empty and unlocked; the continue stops a filled slot from reaching that empty SetData.
	/// proList is cleared first, so the totals reflect only this pass.
	/// </summary>
	void SetTheRuneData(){
		Player mainPlayer = UnitySingleton<PlayerManager>.Instance.MainPlayer;
		Dictionary<int,int> posRID = mainPlayer.GetMyTotemPosInfo();
		int MyRuneTotalL =0;
		proList.Clear();
		for(int i=0;i<8;i++){
			int tLimit = UnitySingleton<DataManager>.Instance.GetRunePosLevelLimit(i+1);
			if(tLimit> mainPlayer.m_ThousandOverLayer){
				items[i].SetData(0,null,0,true,i+1,tLimit);
			}
			else{
				if(posRID.ContainsKey(i+1)){
					int rid = posRID[i+1];
					if(rid >0){
						MyTotemRuneInfo mPoint = mainPlayer.GetRuneByID(rid);
						if(mPoint != null){
							TotemRuneInfo baseInfo = UnitySingleton<DataManager>.Instance.GetTotemRuneByIndex(mPoint.TotemRuneIndex);
							items[i].SetData(mPoint.TotemRuneID,baseInfo,mPoint.TotemRuneLevel,false,i+1,tLimit);
							if(baseInfo != null){
								List<PropertyBase> ruleProList = baseInfo.GetProListByLevel(mPoint.TotemRuneLevel);
								for(int lp =0;lp<ruleProList.Count;lp++){
									AddOneAddtion(ruleProList[lp].Type,ruleProList[lp].Value);
								}
							}
							MyRuneTotalL += mPoint.TotemRuneLevel;
							continue;
						}
					}
				}
				items[i].SetData(0,null,0,false,i+1,tLimit);
			}
		}
		SetTotemSystemInfo();
		mainPlayer = null;

	}

	/// <summary>
	/// Hides the info panel and switches the equipment list to type 1.
	/// </summary>
	public void EquipOther(){
		uiTotemInfo.Hide();
		UITotem.ShowTotemEQListType = 1;
	}

	public void CloseTotemInfo(){
		if(uiTotemInfo != null){
			uiTotemInfo.Hide();
		}
	}

	/// <summary>
	/// Clears the selection and hides the highlight before the slot data is rebuilt.
	/// </summary>
	public void Show(){
		InitComponent();
		CurSelectPos = 0;
		tranSelect.gameObject.SetActive(false);
		SetTheRuneData();
		gameObject.SetActive(true);
	}
	public void Hide(){
		if(uiTotemInfo != null){
			uiTotemInfo.Hide();
		}
		gameObject.SetActive(false);
	}
}
