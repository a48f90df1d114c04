/*
 * Shows or hides its GameObject. On the first Show or Hide it caches four labels and the Icon_Next
 * object from its children.
 */
using UnityEngine;

public class Item_MoyinQHAdd : MonoBehaviour
{
	private bool bInit;

	private UILabel lab_Des;

	private UILabel lab_beLv;

	private UILabel lab_afLv;

	private UILabel lab_Max;

	private GameObject icon_Next;

	public void Show()
	{
		this.Init();
		base.gameObject.SetActive(true);
	}

	public void Hide()
	{
		this.Init();
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// bInit makes the lookups run only once, whichever of Show or Hide comes first.
	/// </summary>
	private void Init()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		// Every child name here must exist, or the lookup fails on first use.
		this.lab_Des = base.transform.FindChild("Lab_Des").GetComponent<UILabel>();
		this.lab_beLv = base.transform.FindChild("Lab_beLv").GetComponent<UILabel>();
		this.lab_afLv = base.transform.FindChild("Lab_afLv").GetComponent<UILabel>();
		this.lab_Max = base.transform.FindChild("Lab_Max").GetComponent<UILabel>();
		this.icon_Next = base.transform.FindChild("Icon_Next").gameObject;
	}

	public void _OnClick(string btnName)
	{
	}
}
