/*
 * Shows a suit's name and up to three suit-bonus rows. Each row is passed the number of same-suit
 * pieces the main player has, so it can judge its own state. A suit ID of 0 hides the panel.
 */
using UnityEngine;

public class Item_GQLP : MonoBehaviour {

	UILabel labName;
	UITable uTab;
	Item_SuitPro[] itemPro=new Item_SuitPro[3];
	bool bInit=false;
	/// <summary>
	/// Finds the name label, the table and the table's children Item_Pro1 to Item_Pro3.
	/// </summary>
	void InitComponent(){
		if(bInit)return;
		labName=transform.FindChild("LabName").GetComponent<UILabel>();
		uTab=transform.FindChild("uiTabel").GetComponent<UITable>();
		for(int i=0;i<3;i++){
			itemPro[i]=uTab.transform.FindChild("Item_Pro" +(i+1)).GetComponent<Item_SuitPro>();
		}
	}
	public void SetData(int suitID){
		InitComponent();
		SuitInfo info= UnitySingleton<DataManager>.Instance.GetSuitInfoByID(suitID);
		// The suit info is fetched before this check, so a lookup also happens for ID 0.
		if(suitID==0){
			Hide();
			return;
		}
		gameObject.SetActive(true);
		labName.text=UnitySingleton<DataManager>.Instance.GetString(info.NameIndex);
		int count= UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameSuitCount(suitID);
		// Rows past the suit's bonus count are hidden: a suit with two bonuses fills Item_Pro1 and
		// Item_Pro2 and hides Item_Pro3.
		for(int i=0;i<3;i++){
			if(i<info.scil.Count){
				itemPro[i].SetData(info.scil[i],count);
			}else{
				itemPro[i].Hide();
			}
		}
		// Asks the table to lay out again, because row visibility may have changed.
		uTab.repositionNow=true;
	}
	public void Hide(){
		gameObject.SetActive(false);	
	}
}
