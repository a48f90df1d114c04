/*
 * Shows or hides its GameObject. On the first Show or Hide it looks up its Item_Good child and
 * label, just once.
 */
using UnityEngine;

public class Item_MoyinQH : MonoBehaviour
{
	private bool bInit;

	private Item_Good item_Good;

	private UILabel lab;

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

	private void Init()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		// Needs direct children named "Item_Good" and "lab" that carry these components.
		this.item_Good = base.transform.FindChild("Item_Good").GetComponent<Item_Good>();
		this.lab = base.transform.FindChild("lab").GetComponent<UILabel>();
	}

	public void _OnClick(string btnName)
	{
	}
}
