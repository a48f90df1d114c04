/*
 * Builds the legend-property text for an item tooltip panel and shows the panel only when at least
 * one property qualifies. One overload takes a ready property list. The other fetches its list
 * from DataManager by quality, slot and stage, or by a PeiShi position and step. Both filter
 * entries by a type-code range chosen by mode, divide each value by ten before formatting, join
 * the lines with newlines and resize the collider to fit the new text.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_GLP : MonoBehaviour {
	
	UILabel labpro;
	UILabel labTip;
	bool bInit=false;
	BoxCollider co;
	/// <summary>
	/// The lookups run only on the first call; after that bInit makes every call return at once.
	/// Both public methods call this before touching the labels.
	/// </summary>
	void InitCompent(){
		if(bInit)return;
		bInit=true;
		labpro =transform.FindChild("LabPro").GetComponent<UILabel>();
		labTip =transform.FindChild("LabTip").GetComponent<UILabel>();
		co=GetComponent<BoxCollider>();
	}
	public void ShowLegendPro(List<PropertyBase> addInfo,int isPeiShi=0)
	{
	
		string l="";
		InitCompent();
		labTip.text=UnitySingleton<DataManager>.Instance.GetString(501106);
		bool bShow=false;

		if(isPeiShi==1)
		{
			for (int j = 0; j <addInfo.Count; j++) {
				// In PeiShi mode only indices 0 to 2 are considered, even if later entries fall in
				// range.
				if(j>2)continue;
				// Only type codes 2800 through 2850 inclusive pass; 2825 is listed, 2851 is
				// skipped.
				if(addInfo[j].Type<2800||addInfo[j].Type>2850)continue;
				// A newline goes before every entry except the first, so the text has no trailing
				// break.
				if(!string.IsNullOrEmpty(l))l+="\n";
				bShow=true;
				// Stored values are ten times the shown value, so a Value of 125 is formatted as
				// 12.5.
				l+=UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(addInfo[j].Type,addInfo[j].Value/10f);
			}
		}
		else 
		{
			for (int j = 0; j <addInfo.Count; j++) {
				if(addInfo[j].Type<2200||addInfo[j].Type>2300)continue;
				if(!string.IsNullOrEmpty(l))l+="\n";
				bShow=true;
				l+=UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(addInfo[j].Type,addInfo[j].Value/10f);
			}
		}
		labpro.text=l;
		// With no matching entry the label still gets the empty text and the whole panel is
		// hidden.
		gameObject.SetActive(bShow);
		NGUITools.UpdateWidgetCollider(co,true);
	}
	public void ShowLegendPro(int ql, int epos, int stage, int isTherionEqu = 0,int isPeiShi=0,int peipos=0,int step=0)
	{
		// isPeiShi 0 reads the legend list by quality, slot and stage. Any other value reads the
		// PeiShi list by quality, peipos and step, but only the value 1 switches on the PeiShi
		// filtering below.
		List<PropertyBase> infs=isPeiShi==0?UnitySingleton<DataManager>.Instance.GetLegendListByConfig(ql,epos,stage):UnitySingleton<DataManager>.Instance.GetPeiShiLegendPropertyList(ql,peipos,step);
		string l="";
		InitCompent();
		bool bShow=false;
		// A non-therion tip formats quality minus three into string 500061, so ql 5 shows 2.
		// Therion items use string 900118, and PeiShi mode replaces either one.
		labTip.text=isTherionEqu==0?string.Format(UnitySingleton<DataManager>.Instance.GetString(500061),ql-3):UnitySingleton<DataManager>.Instance.GetString(900118);
		if(isPeiShi==1){
			labTip.text=UnitySingleton<DataManager>.Instance.GetString(501106);
		}
		if (isTherionEqu == 0) {
			if(isPeiShi==1)
			{
				for (int j = 0; j <infs.Count; j++) {
					if(j>2)continue;
					if (infs[j].Type < 2800 || infs[j].Type > 2850) continue;	
					if(!string.IsNullOrEmpty(l))l+="\n";
					bShow=true;
					// Unlike the list overload, this one puts string 500060 in front of every
					// line.
					l+=UnitySingleton<DataManager>.Instance.GetString(500060)+UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(infs[j].Type,infs[j].Value/10f);
				}
			}else {
				for (int j = 0; j <infs.Count; j++) {
					if(isPeiShi==1&&j>2)continue;
					if (infs[j].Type < 2200 || infs[j].Type > 2300) continue;			
					if(!string.IsNullOrEmpty(l))l+="\n";
					bShow=true;
					l+=UnitySingleton<DataManager>.Instance.GetString(500060)+UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(infs[j].Type,infs[j].Value/10f);
				}
			}
		} else {
			for (int j = 0; j <infs.Count; j++) {
				// Therion equipment lists only types 2720 to 2750 and ignores isPeiShi.
				if (infs[j].Type < 2720 || infs[j].Type > 2750) continue;
				if(!string.IsNullOrEmpty(l))l+="\n";
				bShow=true;
				l+=UnitySingleton<DataManager>.Instance.GetString(500060)+UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(infs[j].Type,infs[j].Value/10f);
			}
		}

		labpro.text=l;
		gameObject.SetActive(bShow);
		NGUITools.UpdateWidgetCollider(co,true);
	}

}
