/*
 * A selectable goods cell that shows one item plus a check marker (Gou); the marker mirrors
 * whether the item's ID is in CurrMyPSAddChioceInfo, and clicking the cell toggles that
 * membership.
 */
using UnityEngine;

public class Item_myPsAdd : MonoBehaviour
{
	Item_Good goods;
	GameObject Gou;
	/// <summary>
	/// Looks up the child widgets once, guarded by bInit, so every public method can call it first.
	/// </summary>
	void InitComponent()
	{
		if(bInit)
		    return;

		bInit         = true;
		goods		= transform.FindChild("Item_goods").GetComponent<Item_Good>();
		Gou			= transform.FindChild("Choice").gameObject;

		Gou.SetActive(false);
	}

	bool bInit = false;

	public void Init(GoodsPosType iType, int EquipPos ,bool bClick = true)
	{
		InitComponent();
		goods.Init(iType, EquipPos, bClick);
	}
	uint GoodID;
	public void Show(Goods thGoods)
	{
		InitComponent();
		GoodID = thGoods.ID;
		goods.SetData(thGoods, 0, false);
		UpdateChoiceState();
	}

	public void UpdateChoiceState()
	{
		InitComponent();
		Gou.SetActive(CurrMyPSAddChioceInfo.CheckHaveThisGoods(GoodID));
	}

	public  void OnClickUpdata()
	{
		InitComponent();
		// ID 0 marks an empty cell (ShowEmpty sets it), so clicks on it are ignored.
		if (GoodID == 0)
			return;
		if (CurrMyPSAddChioceInfo.CheckHaveThisGoods(GoodID))
			CurrMyPSAddChioceInfo.DeleteThisGoods(GoodID);
		else
			CurrMyPSAddChioceInfo.AddThisGoods(GoodID);

		Gou.SetActive(CurrMyPSAddChioceInfo.CheckHaveThisGoods(GoodID));
	}

	public void ShowEmpty()
	{
		InitComponent();
		GoodID = 0;
		Gou.SetActive(CurrMyPSAddChioceInfo.CheckHaveThisGoods(GoodID));
		goods.ShowEmpty(null);
	}

}
