/*
 * Shows one property's current value beside its next-level value, with an arrow between them only
 * when a next value exists.
 */
using UnityEngine;

public class Item_IntimacyProperty : MonoBehaviour {

	// current level property.
	private UILabel current_lab;
	// Level improve flag.
	private UISprite arrow;
	// Next level property.
	private	UILabel next_lab;

	private bool bInit = false;

	private void InitComponent()
	{
		// The flag makes the child lookups run once, so SetData can be called repeatedly.
		if(bInit) return;
		bInit = true;

		current_lab = transform.Find("Current").GetComponent<UILabel>();
		arrow       = transform.Find("arrow").GetComponent<UISprite>();
		next_lab    = transform.Find("Next").GetComponent<UILabel>();
	}

	public void SetData(IntimacyProp current, IntimacyProp next)
	{
		InitComponent();

		// A null current shows the next property's name with +0, so next must then be non-null.
		if (current == null)
		{
			current_lab.text = UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<DataManager>.Instance.GetAddtionInfo(next.type).NameIndex) + "+0";
		}
		else
		{
			current_lab.text = UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<DataManager>.Instance.GetAddtionInfo(current.type).NameIndex) + "+" + current.value;
		}

		// Type 2855 gets a percent sign; the next label below uses current's type for the same
		// check.
		if (current != null && current.type == 2855)
		{
			current_lab.text = current_lab.text + "%";
		}

		if (next != null)
		{
			arrow.gameObject.SetActive(true);
			next_lab.text = UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<DataManager>.Instance.GetAddtionInfo(next.type).NameIndex) + "+" + next.value;
			if (current != null && current.type == 2855)
			{
				next_lab.text = next_lab.text + "%";
			}
		}
		else
		{
			arrow.gameObject.SetActive(false);
			next_lab.text = "";
		}
	}
}
