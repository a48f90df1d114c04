/*
 * Runs the rune crafting screen. It builds a scrolling table of Item_TotemMakeTag buttons from the
 * make tag list. A recipe is chosen by clicking a header or a sub-entry, or by passing an ID to
 * Show. SetMakeDetailinfo then fills the currency cost, two ingredient slots, the result preview
 * and the requirement text. TryToMake checks these conditions and sends a compose message carrying
 * the recipe ID. curMakeID holds the current recipe, and SetMakeDetailinfo skips any ID equal to
 * it, so every forced refresh clears curMakeID first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UItotemMake : MonoBehaviour {
	List<Item_TotemMakeTag> totemTags = new List<Item_TotemMakeTag>();
	Item_TotemMake[] itemTotems = new Item_TotemMake[2];
	Item_TotemMake itemCurrency;
	Item_TotemMake itemResult;
	int NeedTowerLayer;
	private bool bInit;
	private int curMakeID = 0;
	/// <summary>
	/// Set from outside this class and polled in FixedUpdate. A value of 1 plays the craft effect
	/// and refreshes the details; any other positive value only refreshes them.
	/// </summary>
	public static int bMakeSuccess = 0;
	UITable uiTable;
	UIPanel uiPanel;
	SpringPanel spanel;
	Transform firstCheck;
	Transform secondCheck;

	UILabel labProInfo;
	bool CanMakeThis =false;
	UILabel labSuccess;
	UILabel labMakeLevel;
	ParticleSystem parMakeEffect;
	/// <summary>
	/// Clones the "Btn_O_" template once per tag, starting 80 units apart. The template is
	/// destroyed afterwards, and the UITable later repositions the clones.
	/// </summary>
	private void SetMakeTag(){
		List<MolComTag> lstTag = UnitySingleton<DataManager>.Instance.GetTotemMakeTagList();
		Transform tranO = uiTable.transform.FindChild("Btn_O_");
		for(int i =0;i<lstTag.Count;i++){
			Transform tran = Transform.Instantiate(tranO);
			Item_TotemMakeTag comTag = tran.GetComponent<Item_TotemMakeTag>();
			comTag.SetData(lstTag[i]);
			tran.parent = uiTable.transform;
			tran.localScale = Vector3.one;
			tran.gameObject.SetActive(true);
			tran.localPosition = new Vector3(0,-80*(i+1),0);
			totemTags.Add(comTag);
		}
		GameObject.Destroy(tranO.gameObject);
	}
	/// <summary>
	/// Takes the first tag whose SetCheck accepts the ID, which also moves both markers. If no tag
	/// accepts it, the index and type stay 0. The spring target is y = 234 + index*80, so the third
	/// tag (index 2) scrolls to 394. That tag's tween then toggles, and all other open tags close.
	/// </summary>
	private void SetMolMakeTageSelect(int mmID){

		int iIndex = 0;
		int iType = 0;
		for(int i =0;i<totemTags.Count;i++){
			if(totemTags[i].SetCheck(mmID,firstCheck,secondCheck)){
				iIndex = i;
				iType = totemTags[i].GetTagType();
				break;
			}
		}
		int spanelTarget = 234 + iIndex*80;

		SetMakeDetailinfo(mmID);
		for(int i=0;i<totemTags.Count;i++){
			totemTags[i].PlayTweenByType(iType);
		}
		spanel.target = new Vector3(502,spanelTarget);
		spanel.enabled = true;
		SetUITabelPosition();
	}

	/// <summary>
	/// Splits a header name "Btn_O_{type}_{id}"; for example, "Btn_O_3_0" gives type 3 and make ID
	/// 0. A make ID of 0 clears the details unless nothing was selected. The scroll target here
	/// comes from the type: type 3 gives 234 + 2*80 = 394.
	/// </summary>
	public void ClickMakeO(GameObject obj){
		string[] spos = obj.name.Replace("Btn_O_",string.Empty).Split('_');
		if(spos.Length !=2)return;
		int rid = int.Parse(spos[1]);
		int iType = 0;
		int.TryParse(spos[0],out iType);

		SetMakeDetailinfo(rid);
		firstCheck.parent = obj.transform;
		firstCheck.localPosition = Vector3.zero;
		firstCheck.gameObject.SetActive(true);
		for(int i=0;i<totemTags.Count;i++){
			totemTags[i].PlayTweenByType(iType);
		}
		secondCheck.gameObject.SetActive(false);

		spanel.target = new Vector3(502,234+(iType-1)*80);
		spanel.enabled = true;
		SetUITabelPosition();
	}
	/// <summary>
	/// The sub-entry sits under the tag's "tween" child, so the grandparent of obj is the tag
	/// header, and the first marker lands there.
	/// </summary>
	public void ClickMakeT(GameObject obj){
		string[] spos = obj.name.Replace("Btn_T_",string.Empty).Split('_');
		if(spos.Length !=2)return;
		int rid = int.Parse(spos[1]);
		SetMakeDetailinfo(rid);

		secondCheck.parent = obj.transform;
		secondCheck.localPosition = Vector3.zero;
		secondCheck.localScale = Vector3.one;
		secondCheck.gameObject.SetActive(true);
		firstCheck.parent = obj.transform.parent.parent;
		firstCheck.localPosition = Vector3.zero;
	}
	/// <summary>
	/// ShowEmptyUI runs before curMakeID is reset, so the next selection is not skipped by the
	/// same-ID check. An ID of 0 or less hides both markers and scrolls back to 234.
	/// </summary>
	public void Show(int wantShowID){
		InitComponent();
		ShowEmptyUI();
		curMakeID = 0;
		uiTable.repositionNow = true;
		SetUITabelPosition();
		if(wantShowID > 0){
			SetMolMakeTageSelect(wantShowID);
		}
		else{
			firstCheck.gameObject.SetActive(false);
			secondCheck.gameObject.SetActive(false);
			spanel.target = new Vector3(502,234);
			spanel.enabled = true;
		}
		gameObject.SetActive(true);
	}
	public void SetUITabelPosition(){
		uiTable.transform.localPosition = new Vector3(1,15);
	}
	/// <summary>
	/// Passes type 0 to PlayTweenByType, which closes every open tag whose type is not 0. The
	/// spring is turned off so it does not pull back against the panel position and clip that are
	/// reset next.
	/// </summary>
	public void Hide(){
		curMakeID = 0;
		for(int i=0;i<totemTags.Count;i++){
			totemTags[i].PlayTweenByType(0);
		}
		spanel.enabled = false;
		uiPanel.transform.localPosition = new Vector3(502,234);
		uiPanel.clipOffset = Vector2.zero;
		gameObject.SetActive(false);
	}
	public void ShowMolHelp(){
		UnitySingleton<UIManager>.Instance.ShowHelp(501567,100242,NGUIText.Alignment.Left);
	}
	/// <summary>
	/// Runs only once, so the tag list is built only once.
	/// </summary>
	private void InitComponent(){
		if(bInit) return;
		bInit = true;
		firstCheck = transform.FindChild("TranCheckO");
		secondCheck= transform.FindChild("TranCheckT");
		uiPanel = transform.FindChild("Panel").GetComponent<UIPanel>();
		uiTable = uiPanel.transform.FindChild("Table").GetComponent<UITable>();
		itemCurrency = transform.FindChild("Item_MolCurrency").GetComponent<Item_TotemMake>();
		itemResult = transform.FindChild("Item_MolResult").GetComponent<Item_TotemMake>();
		itemTotems[0] = transform.FindChild("Item_Mol_1").GetComponent<Item_TotemMake>();
		itemTotems[1] = transform.FindChild("Item_Mol_2").GetComponent<Item_TotemMake>();

		labProInfo = transform.FindChild("LabPro").GetComponent<UILabel>();
		spanel = transform.FindChild("Panel").GetComponent<SpringPanel>();
		labSuccess = transform.FindChild("LabSuccess").GetComponent<UILabel>();
		labMakeLevel = transform.FindChild("LabNeedLevel").GetComponent<UILabel>();
		parMakeEffect = transform.FindChild("Fx_HeCheng").GetComponent<ParticleSystem>();
		SetMakeTag();
	}
	/// <summary>
	/// Returns without any message when no recipe is selected, the currency is short or either
	/// ingredient is short. Only the tower check shows a tip.
	/// </summary>
	public void TryToMake(){
		if(curMakeID == 0) return;
		if(!CanMakeThis){
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,UnitySingleton<DataManager>.Instance.GetString( 501568));
			return;
		}
		if(!itemCurrency.GetIsEnough())return;
		for(int i=0;i<2;i++){
			if(!itemTotems[i].GetIsEnough())return;
		}
		MSGC2S_RUNE_COMPOSE ms = new MSGC2S_RUNE_COMPOSE();
		ms.listid = curMakeID;
		UnitySingleton<NetManager>.Instance.GetGameNet().Send(  MySerializer.Serialize(ms));
	}
	private void ShowEmptyUI(){
		InitComponent();
		itemCurrency.ShowLock();
		itemTotems[0].ShowLock();
		itemTotems[1].ShowLock();
		itemResult.ShowLock();

		labProInfo.text = string.Empty;
		labSuccess.text = string.Empty;
		labMakeLevel.text = string.Empty;
	}
	/// <summary>
	/// Shows the empty screen for ID 0 or for an ID that has no make info.
	/// </summary>
	private void SetMakeDetailinfo(int makeID){
		if(makeID == curMakeID) return;
		CanMakeThis = false;
		curMakeID = makeID;
		if(curMakeID ==0){
			ShowEmptyUI();
			return;
		}
		TotemMakeInfo tmInfo = UnitySingleton<DataManager>.Instance.GetTotemMakeInfoByID(makeID);
		if(tmInfo == null){
			ShowEmptyUI();
			return;
		}
		NeedTowerLayer = tmInfo.TowerLayerLimit;
		if(tmInfo.needCurrency.Count >0){
			itemCurrency.SetCurrencyShow(tmInfo.needCurrency[0]);
		}
		else{
			itemCurrency.ShowLock();
		}
		List<MyTotemRuneInfo> myTotem = new List<MyTotemRuneInfo>();
		// Each of the two ingredient slots shows the rune returned by GetMyRuneMaxForIndex. When
		// the player has no such rune, the slot shows level 1 with rune ID 0. Only runes the
		// player holds are added to myTotem and count toward the result.
		for(int i=0;i<2;i++){
			if(i < tmInfo.needTotem.Count){
				MyTotemRuneInfo myTr = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyRuneMaxForIndex(tmInfo.needTotem[i].RuneIndex);
				if(myTr == null)itemTotems[i].SetTotemShow(tmInfo.needTotem[i].RuneIndex,1,0,true);
				else{
					itemTotems[i].SetTotemShow(tmInfo.needTotem[i].RuneIndex,myTr.TotemRuneLevel,myTr.TotemRuneID,true);
					myTotem.Add(myTr);
				}
			}
			else{
				itemTotems[i].ShowLock();
			}
		}
		labSuccess.text = string.Format( UnitySingleton<DataManager>.Instance.GetString(501701),tmInfo.Ratio);
		// Crafting is allowed when the needed layer is at most the player's layer; for example,
		// need 40 with layer 40 is allowed.
		if(NeedTowerLayer <=UnitySingleton<PlayerManager>.Instance.MainPlayer.m_ThousandOverLayer){
			CanMakeThis = true;
			labMakeLevel.text = string.Format( UnitySingleton<DataManager>.Instance.GetString(500203),Helper.GetGameLevelCNShow(NeedTowerLayer));
		}
		else{
			CanMakeThis = false;
			labMakeLevel.text = string.Format( UnitySingleton<DataManager>.Instance.GetString(500204),Helper.GetGameLevelCNShow(NeedTowerLayer));
		}
		// The preview level comes from the summed experience of the held ingredients, converted
		// with GetTotemLevelByExp. With no ingredients held, the experience passed is 0.
		uint resultExp = 0;
		if(myTotem.Count >0){
			for(int i=0;i<myTotem.Count;i++){
				resultExp += (uint)UnitySingleton<DataManager>.Instance.GetMyTotemFJExpByIndexLv(myTotem[i].TotemRuneIndex,myTotem[i].TotemRuneLevel);
			}
		}
		int resultL = UnitySingleton<DataManager>.Instance.GetTotemLevelByExp(tmInfo.ResultTarget,resultExp );
		itemResult.SetTotemShow(tmInfo.ResultTarget,resultL,0,false);
		TotemRuneInfo ttr = UnitySingleton<DataManager>.Instance.GetTotemRuneByIndex(tmInfo.ResultTarget);
		// When either the rune data or its level data is missing, the method returns and
		// labProInfo is left as it was.
		if(ttr == null) return;
		RuneLevelInfo rlInfo = ttr.GetRuneLevelInfo(resultL);
		if(rlInfo == null) return;
		string strAdd = string.Empty;
		for(int i=0;i<rlInfo.proList.Count;i++){
			if(!string.IsNullOrEmpty(strAdd))strAdd +="\n";
			strAdd += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(rlInfo.proList[i].Type,rlInfo.proList[i].Value);
		}
		labProInfo.text = strAdd;
	}
	/// <summary>
	/// Waits until InitComponent has found all references. curMakeID is cleared before
	/// SetMakeDetailinfo is called, so the same-ID early return does not block the refresh after a
	/// craft.
	/// </summary>
	void FixedUpdate(){
		if(bInit == false)return;
		if(bMakeSuccess>0){
			if(bMakeSuccess == 1){
				parMakeEffect.Play();
			}
			bMakeSuccess = 0;
			int curt = curMakeID;
			curMakeID = 0;
			SetMakeDetailinfo(curt);			
		}
	}
}
