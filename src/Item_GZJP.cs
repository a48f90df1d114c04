/*
 * Shows specialization bonuses for an item the main player has equipped. Base properties are
 * scaled by the specialization level's per-thousand factor, then green special-effect lines for
 * that level's class are added. The item's equip type selects the specialization type, and its
 * spec-level addon selects the level. A missing type, level or effect list hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;
public class Item_GZJP : MonoBehaviour {

	UILabel labpro;
	BoxCollider co;
	bool bInit=false;
	void Init(){
		if(bInit)return;
		bInit=true;
		labpro=transform.FindChild("LabPro").GetComponent<UILabel>();
		co=GetComponent<BoxCollider>();
	}
	public void SetData(Goods gs,List<PropertyBase> addInfo,bool bShow = true){
		if(!bShow||gs==null){
			Hide();
			return ;
		}
		// Items that are not in the main player's equipment are hidden.
		if(UnitySingleton<PlayerManager>.Instance.MainPlayer.BInEquip(gs.ID)==false){
			Hide();
			return;
		}
		Init();

		bool bShowPro=false;
		string l="";
		ZhuanJingType type= UnitySingleton<DataManager>.Instance.GetOneZJTypeByType(gs.GetEquipType());
		int lv= gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_SPEC_LEVEL);
		if(type==null){
			bShowPro =false;
			gameObject.SetActive(bShowPro);
			return;
		}
		ZhuanJingLevel level= type.GetZJLvInfoBylv(lv);

		// A missing level, or a level of 0 or below, hides the panel.
		if(level==null||level.lv<=0){
			bShowPro=false;
			gameObject.SetActive(bShowPro);
			return;
		}
		List<ZhuanJingSP> zjSpList=type.GetNewSPListByType(level.zjClass);
		if(zjSpList==null){
			bShowPro=false;
			gameObject.SetActive(bShowPro);
			return;
		}
		for (int i = 0; i <addInfo.Count; i++) {
			// Only type codes 2000 through 2020 pass, and 2006 and 2007 are skipped as well.
			if(addInfo[i].Type>2020||addInfo[i].Type<2000)continue;
			if(addInfo[i].Type==2006||addInfo[i].Type==2007)continue;
			string pl="";
			if(addInfo[i].Type==2001){
				// IProp is per thousand: an IProp of 150 turns a Value of 200 into 30. Type 2001
				// scales both Value and Value2 as an attack pair.
				pl=UnitySingleton<DataManager>.Instance.GetATKAddtionProString(":",(int)(addInfo[i].Value*(level.IProp/1000f)),(int)(addInfo[i].Value2*(level.IProp/1000f)));
			}
			else{
				pl= UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(addInfo[i].Type,(int)(addInfo[i].Value*(level.IProp/1000f)));
			}
			// Entries that format to empty text are skipped, so they add no blank line.
			if(string.IsNullOrEmpty(pl))continue;
			if(!string.IsNullOrEmpty(l))l+="\n";
			l+=pl;
		}
		for (int i = 0; i < zjSpList.Count; i++) {
			string pl="";
			if(zjSpList[i].ProLan>0){
				// Effects with no text id (ProLan 0 or below) produce no line.
				pl=string.Format(MyColor.SetColor(UnitySingleton<DataManager>.Instance.GetString(zjSpList[i].ProLan),EMyColor.Green));
			}
			if(string.IsNullOrEmpty(pl))continue;
			if(!string.IsNullOrEmpty(l))l+="\n";
			l+=pl;
		}

		// The panel is shown only if at least one line was produced.
		if(!string.IsNullOrEmpty(l)){
			bShowPro=true;
		}
		labpro.text=l;
		gameObject.SetActive(bShowPro);
		NGUITools.UpdateWidgetCollider(co,true);
	}
	public void Hide(){
		gameObject.SetActive(false);
	}
}
