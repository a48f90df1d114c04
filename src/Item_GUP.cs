/*
 * Lists the properties of the main player's current wing-system level as "name:value" lines and
 * shows the panel. With no main player, a level id of 0 or no level info, it returns and leaves
 * visibility as it was.
 */
using UnityEngine;

public class Item_GUP : MonoBehaviour {

	bool bInit=false;

	UILabel labTip;

	void InitComponent(){
		if(bInit)return;
		bInit=true;
		labTip=transform.FindChild("LabPro").GetComponent<UILabel>();
	}
	public void ShowInfo(){
		InitComponent();
		if(UnitySingleton<PlayerManager>.Instance.MainPlayer==null)return;
		uint id= UnitySingleton<PlayerManager>.Instance.MainPlayer.WingSystemUpLevel;
		if(id==0)return;
		WingSystemLevelInfo info= UnitySingleton<DataManager>.Instance.GetWingSystemLevelInfo((int)id);
		if(info==null)return;
		string l="";
		for(int i=0;i<info.wpi.Count;i++){
			if(!string.IsNullOrEmpty(l))l+="\n";
			// Each line joins the property name and its formatted value with a colon, and a
			// newline separates lines.
			l+=UnitySingleton<DataManager>.Instance.GetAddtionProName(info.wpi[i].Type)+":"+
				UnitySingleton<DataManager>.Instance.GetAddtionProValue(info.wpi[i].Type,info.wpi[i].Value);
		}
		labTip.text=l;
		gameObject.SetActive(true);
		// Resizes this object's collider to the new label text.
		NGUITools.UpdateWidgetCollider(gameObject,true);
	}
	public void Hide(){
		gameObject.SetActive(false);
	}
}
