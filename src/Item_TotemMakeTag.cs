/*
 * Builds one collapsible tag button for the crafting list: a header entry plus one cloned
 * sub-entry per recipe in the tag's wts list. Each sub-entry is kept in myTagDic under its make
 * ID. Other scripts look entries up there to move check markers onto them, and call
 * PlayTweenByType to open or close the tag. SetData must run before the other methods, because it
 * calls InitComponent and fills the dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_TotemMakeTag : MonoBehaviour {
	private UIPlayTween uiPT;
	private int myType = 0;
	private bool bOpen = false;
	private GameObject objTween;
	private int TagID = 0;
	private bool bInit;

	/// <summary>
	/// Maps each make ID to its cloned sub-entry. It is cleared on every SetData; if two entries
	/// share a make ID, the later clone wins.
	/// </summary>
	private Dictionary<int, Transform> myTagDic = new Dictionary<int, Transform>();

	private void InitComponent(){
		if(bInit) return;
		bInit = true;
		uiPT = GetComponent<UIPlayTween>();
		bOpen = false;
	}
	public int GetTagType(){
		return TagID;
	}
	public void SetData(MolComTag tagData){
		InitComponent();
		myType = tagData.Type;
		TagID = tagData.Type;
		// The "Btn_O_{Type}_{MakeID}" name is what UItotemMake.ClickMakeO splits to recover the
		// type and the make ID.
		name = "Btn_O_"+tagData.Type+"_"+tagData.MakeID;
		transform.FindChild("LabTag").GetComponent<UILabel>().text =  UnitySingleton<DataManager>.Instance.GetString( tagData.TagIndex);
		Transform tranTween = transform.FindChild("tween");
		objTween = tranTween.gameObject;
		Transform tranT = tranTween.FindChild("Btn_T_");
		myTagDic.Clear();
		int difLayer = UnitySingleton<PlayerManager>.Instance.MainPlayer.m_ThousandOverLayer;
		for(int i=0;i<tagData.wts.Count;i++){
			Transform tran = Transform.Instantiate(tranT);
			tran.FindChild("LabTag").GetComponent<UILabel>().text =  UnitySingleton<DataManager>.Instance.GetString( tagData.wts[i].TagIndex);
			// Recipes with a tower requirement get an extra line, coloured red when the player's
			// layer is below it. For example, NeedTower 30 with layer 25 shows red, and layer 30
			// shows plain.
			if(tagData.wts[i].NeedTower >0){
				if(difLayer >= tagData.wts[i].NeedTower){
					UILabel lab = tran.FindChild("LabTag").GetComponent<UILabel>();
					lab.text += "\n" + string.Format( UnitySingleton<DataManager>.Instance.GetString(501569),tagData.wts[i].NeedTower);
				}
				else{
					UILabel lab = tran.FindChild("LabTag").GetComponent<UILabel>();
					lab.text += "\n" +MyColor.SetColor( string.Format( UnitySingleton<DataManager>.Instance.GetString(501569),tagData.wts[i].NeedTower),EMyColor.Red);
				}
			}
			tran.name = "Btn_T_"+tagData.Type+"_"+tagData.wts[i].MakeID;
			tran.parent = tranTween;
			// Sub-entries stack downward 80 units apart: entry 0 sits at y=-80 and entry 2 at
			// y=-240.
			tran.localPosition = new Vector3(0,-80*(i+1),0);
			tran.localScale = Vector3.one;
			myTagDic[tagData.wts[i].MakeID] = tran;
			tran.gameObject.SetActive(true);
		}
		// A header that has sub-entries is renamed to end in "_0", so clicking it parses make ID
		// 0.
		if(tagData.wts.Count > 0){
			transform.name = "Btn_O_"+tagData.Type+"_0";
		}
		GameObject.Destroy(tranT.gameObject);
	}
	public void CheckByID(int mID,Transform tranCheck){
		if(myTagDic.ContainsKey(mID)){
			tranCheck.transform.parent = myTagDic[mID];
			tranCheck.transform.localPosition = Vector3.zero;
			tranCheck.transform.localScale = Vector3.one;
		}
	}
	/// <summary>
	/// Returns true only when the make ID belongs to this tag. In that case the big marker goes
	/// onto the header and the small marker onto that recipe's sub-entry.
	/// </summary>
	public bool SetCheck(int makeID,Transform tranBig,Transform tranSmall){
		bool bR = false;
		if(myTagDic.ContainsKey(makeID)){
			tranBig.parent = transform;
			tranBig.gameObject.SetActive(true);
			tranBig.localPosition = Vector3.zero;
			tranSmall.localScale = Vector3.one;
			tranSmall.parent = myTagDic[makeID];
			tranSmall.localPosition = Vector3.zero;
			tranSmall.localScale = Vector3.one;
			tranSmall.gameObject.SetActive(true);
			return true;
		}
		return bR;
	}
	/// <summary>
	/// The tag with the matching type toggles its open state and plays its tween forward when
	/// opening or in reverse when closing. Any other open tag closes at once by deactivating its
	/// tween object, with no animation. Nothing happens when the UIPlayTween is missing or
	/// disabled.
	/// </summary>
	public void PlayTweenByType(int Type){
		if(uiPT != null && uiPT.enabled){
			if(myType == Type){
				bOpen = !bOpen;
				uiPT.playDirection = (bOpen==false)? AnimationOrTween.Direction.Reverse : AnimationOrTween.Direction.Forward;
				uiPT.Play(bOpen);
			}
			else{
				if(bOpen){
					bOpen = false;
					objTween.gameObject.SetActive(false);
				}
			}
		}
	}
}
