/*
 * Fills a quest row with the quest type's enum name and two localized strings, and renames the
 * GameObject after the numeric type, so a type with value 3 gives Item_Quest_3.
 */
using UnityEngine;

public class Item_Quest : MonoBehaviour
{
    bool bInit = false;
    UILabel labType;
    UILabel labName;
    UILabel labDec;

    public Item_Quest()
	{}

	void Init(){
		if (bInit)
			return;
		bInit = true;
		labType = transform.FindChild ("Label_Type").GetComponent<UILabel> ();
		labName = transform.FindChild ("Label_Name").GetComponent<UILabel> ();
		labDec = transform.FindChild ("Label_Dec").GetComponent<UILabel> ();

	}
	public	void SetData(EQuestType type,int name,int dec){
		Init ();
		labType.text =type.ToString ();
		labName.text =UnitySingleton<DataManager>.Instance.GetString( name);
		labDec.text =UnitySingleton<DataManager>.Instance.GetString( dec);
		gameObject.name ="Item_Quest_"+(int)type;
	}

}
