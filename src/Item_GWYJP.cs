/*
 * Shows the main player's progress on the third entry of the wing config's JL property list as red
 * text. The panel is hidden only when the player has no server wing info for that entry's list ID.
 */
using UnityEngine;

public class Item_GWYJP : MonoBehaviour {

	UILabel labpro;
	UILabel labTip;
	bool bInit=false;
	BoxCollider co;
	void InitCompent(){
		if(bInit)return;
		bInit=true;
		labpro =transform.FindChild("LabPro").GetComponent<UILabel>();
		co=GetComponent<BoxCollider>();
	}
	public void SetData(){
		InitCompent();
		// With an empty list the label keeps its old text, but the panel is still shown at the
		// end.
		if(UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList.Count!=0){
			// Index 2 is the third entry of the list.
			if(UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[2]!=null){
				ServerWingInfo info=UnitySingleton<PlayerManager>.Instance.MainPlayer.GetOneSWIByListID(UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[2].listID);
				if(info==null){
					Hide();
					return;
				}
				WingJLLevel jpsw=UnitySingleton<DataManager>.Instance.wingConfig.wJL.wJLProList[2].GetOneWingJLLevelByLv((int)info.curLv);
				// At level 0 the red part is string 900348 with an empty argument, followed by
				// string 900350 without colour.
				if(info.curLv==0){
					 labpro.text=string.Format(MyColor.SetColor(string.Format(UnitySingleton<DataManager>.Instance.GetString(900348),""),EMyColor.Red)
					                            +UnitySingleton<DataManager>.Instance.GetString(900350));

				}
				// Above level 0, the chapter value of the current level is divided by ten, so 125
				// shows as "12.5%". String 900353 follows, and the whole text is red.
				if(info.curLv>0){
					labpro.text=MyColor.SetColor(string.Format(UnitySingleton<DataManager>.Instance.GetString(900348),
					                                           string.Format(": "+jpsw.chapter/10f+"%"+UnitySingleton<DataManager>.Instance.GetString(900353))),EMyColor.Red);
				}
			}
		}
		// Reached on every path except missing wing info.
		gameObject.SetActive(true);
	}
	public void Hide(){
		gameObject.SetActive(false);
	}
}
