/*
 * Shows an item's recast properties, type codes 6150 to 6200, one per line. Each line is coloured
 * by how close its value is to that property's configured maximum. The two SetData overloads do
 * the same work, one on a Goods item's addons and one on a GoodsData recast list. UnKnown shows a
 * single line built from a quality number.
 */
using UnityEngine;
public class Item_GXLP : MonoBehaviour {
	public void Hide(){
		gameObject.SetActive(false);
	}
	public void SetData(Goods gs,bool bShowRecast = true){
		// With bShowRecast false the panel is hidden and the label is not touched.
		if(!bShowRecast){
			Hide();
			return;
		}
		string l="";
		bool bShow=false;
		foreach (PropertyBase item in gs.Addons.Values){
			if(item.Type>=6150&&item.Type<=6200){
				bShow =true;
				if(!string.IsNullOrEmpty(l))l+="\n";
				RecastProperty pro=UnitySingleton<DataManager>.Instance.GetRecastPropertyInfo(item.Type);
				if(pro!=null){
					// The value becomes a truncated ratio out of 10000 of the maximum: Value 30
					// with MaxValue 40 gives 7500.
					int quality= (int)(item.Value*10000f/pro.MaxValue);
					int q= UnitySingleton<DataManager>.Instance.GetRecastQuality(quality);
					// The recast quality tier for that ratio is cast directly to an EMyColor for
					// the text colour.
					l+=MyColor.SetColor(UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(item.Type,item.Value),(EMyColor)q);
				} else {
					// Without recast info for the type, the line is added without colour.
					l+=UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(item.Type,item.Value);
				}
			}
		}
		// The panel is hidden when no entry fell in range; the label text is set afterwards either
		// way.
		gameObject.SetActive(bShow);
		transform.Find("LabPro").GetComponent<UILabel>().text=l;
		NGUITools.UpdateWidgetCollider(gameObject,true);
	}
	/// <summary>
	/// Same steps as the Goods overload, but walks recastInfo by index, so lines follow the list
	/// order.
	/// </summary>
	public void SetData(GoodsData gs,bool bShowRecast = true){
		if(!bShowRecast){
			Hide();
			return;
		}

		string l="";
		bool bShow=false;
		for(int i=0;i<gs.recastInfo.Count;i++){
			if(gs.recastInfo[i].Type>=6150&& gs.recastInfo[i].Type<=6200){
				bShow=true;
				if(!string.IsNullOrEmpty(l))l+="\n";
				RecastProperty pro=UnitySingleton<DataManager>.Instance.GetRecastPropertyInfo(gs.recastInfo[i].Type);
				if(pro!=null){
					int quality= (int)(gs.recastInfo[i].Value*10000f/pro.MaxValue);
					int q= UnitySingleton<DataManager>.Instance.GetRecastQuality(quality);
					l+=MyColor.SetColor(UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(gs.recastInfo[i].Type,gs.recastInfo[i].Value),(EMyColor)q);
				}else {
					l+=UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(gs.recastInfo[i].Type,gs.recastInfo[i].Value);
				}
			}
		}
		gameObject.SetActive(bShow);
		transform.Find("LabPro").GetComponent<UILabel>().text=l;
		NGUITools.UpdateWidgetCollider(gameObject,true);
	}
	/// <summary>
	/// Formats string 150735 with the given quality and shows the panel, without resizing the
	/// collider.
	/// </summary>
	public void UnKnown(int quality){
		transform.Find("LabPro").GetComponent<UILabel>().text=string.Format( UnitySingleton<DataManager>.Instance.GetString(150735),quality);
		gameObject.SetActive(true);
	}
}
