/*
 * Fills one row of an intimacy level table from an IntimacyInfo: level name, minimum points and a
 * line of property bonuses, all tinted by the level's quality value cast to EMyColor.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_IntimacyGrade : MonoBehaviour {

	//等级
	private UILabel Lab_grade;
	//亲密度
	private UILabel Lab_value;
	//属性
	private UILabel Lab_property;

	private void InitComponent()
	{
		Lab_grade = transform.Find("Lab_grade").GetComponent<UILabel>();
		Lab_value = transform.Find("Lab_value").GetComponent<UILabel>();
		Lab_property = transform.Find("Lab_property").GetComponent<UILabel>();
	}

	public void SetData(IntimacyInfo info)
	{
		InitComponent();

		Lab_grade.text = MyColor.SetColor(UnitySingleton<DataManager>.Instance.GetString(info.descId), (EMyColor)info.quality);
		Lab_value.text = MyColor.SetColor(info.minPoint + "", (EMyColor)info.quality);

		string prop_str = "";
		List<IntimacyProp> proplist = info.propertyList;
		// Each property is appended as name plus value with a trailing space; type 2855 also gets
		// a percent sign, so a value of 5 becomes "+5% ".
		for (int i = 0; i < proplist.Count; i++)
		{
			string ProNanme = UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<DataManager>.Instance.GetAddtionInfo(proplist[i].type).NameIndex);
			if (proplist[i].type == 2855)
				prop_str += ProNanme + "+" + proplist[i].value + "% ";
			else
				prop_str += ProNanme + "+" + proplist[i].value + " ";
		}
		Lab_property.text = MyColor.SetColor(prop_str, (EMyColor)info.quality);
	}
}
