/*
 * A label pair showing a property name and its value; the name is either resolved from a property
 * ID through DataManager or passed in as ready text, and the widgets are found on first use.
 */
using UnityEngine;
public class ItemGeniePro : MonoBehaviour
{
	UILabel labName;
	UILabel labPro;
	
	private bool bInit = false;
	
	void InitComponent()
	{
		if(bInit) return;
		bInit = true;
		labName = transform.FindChild("Label_Name").GetComponent<UILabel>();
		labPro = transform.FindChild("Label_Cur").GetComponent<UILabel>();
	}
	
	public void SetData(int proID, string strValue)
	{
		InitComponent();
		labName.text = UnitySingleton<DataManager>.Instance.GetAddtionProName(proID);
		labPro.text = strValue;
	}
	
	public void SetData(string strPro, string strValue)
	{
		InitComponent();
		labName.text = strPro;
		labPro.text = strValue;
	}
}
