/*
 * Drives a scrolling list of up to five reusable Item_MoyinQH rows plus a detail area. Init caches
 * the components under "Panel" and hooks the wrap content's item callback. ShowRank loads the
 * list, sets the wrap index range and lays out the rows. The wrap callback then hides rows whose
 * index falls past the end of the list. Show or Hide must run before ShowRank, since ShowRank uses
 * the cached components.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIMoyinQH : MonoBehaviour
{
	/// <summary>
	/// Number of row objects that are recycled while scrolling.
	/// </summary>
	private const int MAXNUM = 5;

	private const int MAXADD = 3;

	private Item_MoyinQH[] item_MoyinQH = new Item_MoyinQH[MAXNUM];

	/// <summary>
	/// Filled by ShowRank, and read by OnInitializeItem to know how many entries exist.
	/// </summary>
	private List<KFEvilRankInfo> showList = new List<KFEvilRankInfo>();

	private Item_MoyinQHAdd[] item_MoyinQHAdd = new Item_MoyinQHAdd[MAXADD];

	private bool bInit;

	private UIMyWrapContent uiWrap;

	private SpringPanel springP;

	private UIScrollView uiScrollViewSe;

	private UIPanel panelSe;

	private Item_Good currItem_Good;

	private UILabel lab_Lv;

	private UILabel lab_Num;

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

	private void Init()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.uiWrap = base.transform.FindChild("Panel").GetComponent<UIMyWrapContent>();
		this.springP = base.transform.FindChild("Panel").GetComponent<SpringPanel>();
		this.uiScrollViewSe = base.transform.FindChild("Panel").GetComponent<UIScrollView>();
		this.panelSe = base.transform.FindChild("Panel").GetComponent<UIPanel>();
		for (int i = 0; i < MAXNUM; i++)
		{
			// Rows must be named Panel/Item_MoyinQH1 through Item_MoyinQH5. The numeric suffix is
			// parsed back in OnInitializeItem.
			this.item_MoyinQH[i] = base.transform.FindChild("Panel/Item_MoyinQH" + (i + 1)).GetComponent<Item_MoyinQH>();
		}
		this.uiWrap.onInitializeItem = new UIWrapContent.OnInitializeItem(this.OnInitializeItem);
		this.currItem_Good = base.transform.FindChild("Item_Good").GetComponent<Item_Good>();
		for (int j = 0; j < MAXADD; j++)
		{
			this.item_MoyinQHAdd[j] = base.transform.FindChild("Item_MoyinQHAdd" + (j + 1)).GetComponent<Item_MoyinQHAdd>();
		}
		this.lab_Lv = base.transform.FindChild("Lab_Lv").GetComponent<UILabel>();
		this.lab_Num = base.transform.FindChild("Lab_Num").GetComponent<UILabel>();
		this.lab_beLv = base.transform.FindChild("Lab_beLv").GetComponent<UILabel>();
		this.lab_afLv = base.transform.FindChild("Lab_afLv").GetComponent<UILabel>();
		this.lab_Max = base.transform.FindChild("Lab_Max").GetComponent<UILabel>();
		this.icon_Next = base.transform.FindChild("Icon_Next").gameObject;
	}

	/// <summary>
	/// The row's number comes from its name: "Item_MoyinQH3" gives 3 and array slot 2. realIndex
	/// counts down from 0, so its absolute value is the list index. With 8 entries the range is
	/// 0..−7, mapping to indexes 0..7.
	/// </summary>
	private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{
		if (go.name.StartsWith("Item_MoyinQH"))
		{
			int rowNumber = 0;
			int.TryParse(go.name.Replace("Item_MoyinQH", string.Empty), out rowNumber);
			int listIndex = Mathf.Abs(realIndex);
			if (listIndex > this.showList.Count - 1)
			{
				this.item_MoyinQH[rowNumber - 1].Hide();
			}
		}
	}

	/// <summary>
	/// minIndex = 1 − Count sets how far the wrap may scroll. With more than five entries, all five
	/// rows are shown 62 units apart (y = 0, −62 … −248). Otherwise rows at or past Count are
	/// hidden.
	/// </summary>
	public void ShowRank()
	{
		this.showList = KFBossRankInfo.GetShowList();
		this.uiWrap.minIndex = 1 - this.showList.Count;
		if (this.showList.Count > MAXNUM)
		{
			this.uiWrap.maxIndex = 0;
			this.uiWrap.minIndex = 1 - this.showList.Count;
			for (int i = 0; i < MAXNUM; i++)
			{
				this.item_MoyinQH[i].transform.localPosition = new Vector3(0f, 0 - i * 62, 0f);
				this.item_MoyinQH[i].gameObject.SetActive(true);
			}
		}
		else
		{
			this.uiWrap.minIndex = 1 - this.showList.Count;
			for (int j = 0; j < MAXNUM; j++)
			{
				this.item_MoyinQH[j].transform.localPosition = new Vector3(0f, 0 - j * 62, 0f);
				if (j >= this.showList.Count)
				{
					this.item_MoyinQH[j].Hide();
				}
				else
				{
					this.item_MoyinQH[j].gameObject.SetActive(true);
				}
			}
		}
		// Stops any spring motion, resets the scroll view, and puts the panel back at (320,197)
		// with zero clip offset. Each call therefore starts from the unscrolled position.
		this.springP.enabled = false;
		this.uiScrollViewSe.ResetPosition();
		this.panelSe.transform.localPosition = new Vector3(320f, 197f, 0f);
		this.panelSe.clipOffset = UnityEngine.Vector2.zero;
	}

	public void _OnClick(string btnName)
	{
	}
}
