/*
 * Shows one property row with its current value. When the next value is higher, it also shows an
 * up marker and the next value; otherwise the next column is blank.
 */
using UnityEngine;

public class Item_MolUpProp : MonoBehaviour {
	private UILabel labProInfo;
	private UILabel labProNext;
	private GameObject objUp;
	
	private bool bInit = false;
	private void InitComponent()
	{
		if(bInit) 
		{
			return ;
		}
		bInit = true;
		labProInfo = transform.FindChild("LabPro").GetComponent<UILabel>();
		labProNext = transform.FindChild("LabNext").GetComponent<UILabel>() ;
		objUp = transform.FindChild("Sprite").gameObject;
	}
	
	public void Show(int propType, int preValue, int nextValue)
	{
		InitComponent();
		// Current and next values go through different DataManager formatters, and the next one
		// gets an extra argument of 1.
		labProInfo.text = UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(propType, preValue);
		
		if(preValue < nextValue)
		{
			objUp.SetActive(true);
			labProNext.text = UnitySingleton<DataManager>.Instance.GetAddtionProValue(propType, nextValue, 1);
		}else
		{
			objUp.SetActive(false);
			labProNext.text = string.Empty;
		}
		gameObject.SetActive(true);
		
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
