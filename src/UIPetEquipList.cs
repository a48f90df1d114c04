/*
 * Shows a scrollable list of the player's pet equipment, filtered by slot type. Rows are pooled in
 * goodsList: CreateItem clones a template child to grow the pool, and the pool never shrinks.
 * _ShowType sorts the equipment, fills the first N rows and hides the rest. Tab toggles go through
 * ShowByType, which skips a type that is already shown. Row clicks are recognized by the index in
 * the row's name; they toggle that row's buttons and pass its equipment ID to UIPetDetailInfo.
 * Setting the static ReFreshUI flag rebuilds the list on the next FixedUpdate.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIPetEquipList : MonoBehaviour
{
	/// <summary>
	/// Set by other code; FixedUpdate rebuilds the list and clears it.
	/// </summary>
	public static bool ReFreshUI = false;

	private List<Item_PetGoodList> goodsList = new List<Item_PetGoodList>();

	int curShowtype = 0;

	/// <summary>
	/// Index into goodsList of the row whose buttons are open, or -1 for none.
	/// </summary>
	int curCheckItem = -1;

	Transform tranCheck;

	bool bInit = false;

	UIPanel uiPanel;

	UIGrid uiGrid;


	


	void InitComponent()
	{
		if (bInit) return;
		bInit = true;
		
		tranCheck = transform.FindChild("TogglesGood/check");
		uiPanel = transform.FindChild("Panel_Good").GetComponent<UIPanel>();
		uiGrid = uiPanel.transform.FindChild("Grid").GetComponent<UIGrid>();
	}

	void CreateItem(int needCount)            
	{
		int hasCount = goodsList.Count;
		if( hasCount < needCount)
		{
			GameObject temp = transform.FindChild("Item_PetGood").gameObject;

			for(int i = 0;i < needCount - hasCount;i++)
			{
				Item_PetGoodList mItem = GameObject.Instantiate(temp).GetComponent<Item_PetGoodList>();
				goodsList.Add(mItem);
				// The name ends in the pool index, which _OnClick parses back; for example, the
				// fourth clone is named Item_PetGoods_3.
				mItem.transform.name = "Item_PetGoods_" + (goodsList.Count - 1).ToString();
				mItem.transform.parent = uiGrid.transform;
				mItem.transform.localScale = Vector3.one;
				mItem.transform.localPosition = Vector3.zero;
				
			}
		}
	}

	/// <summary>
	/// Higher Quality first, then higher upLevel. For example, (Q3,L2), (Q3,L5), (Q4,L0) sort to
	/// Q4L0, Q3L5, Q3L2.
	/// </summary>
	public int SortEquip(PetEquipSever pEA,PetEquipSever pEB)
	{
		if (pEA.Quality > pEB.Quality)
		{	
			return -1;
		}
		if(pEA.Quality == pEB.Quality)
		{

			if(pEA.upLevel > pEB.upLevel)return -1;
			if(pEA.upLevel == pEB.upLevel)return 0;
		}
		return 1;
	}
	
	public void SetCurShowType(int sType)
	{
		curShowtype = sType;

	}
	
	public void Hide()
	{
		// Resetting to 0 lets the next Show with any nonzero type pass ShowByType's same-type
		// check.
		curShowtype = 0;
		this.gameObject.SetActive(false);
	}
	
	public void Show(int sType)
	{
		InitComponent();
		
		this.gameObject.SetActive(true);
		
		ShowByType(sType);

	}

	public void SetCheck()
	{
		if(curShowtype == 0)
		{
			tranCheck.gameObject.SetActive(false);
		}
		else
		{
			tranCheck.gameObject.SetActive(true); 
			// Types 1 to 4 put the marker at x offsets 0, 111, 222 and 333.
			tranCheck.localPosition = new Vector3((float)111*(curShowtype - 1),0,0);
		}
	}


	void FixedUpdate()
	{
		if (ReFreshUI)
		{
			_ShowType();
			curCheckItem = -1;
			ReFreshUI = false;
		}
	}

	public void ReFreshByType()
	{
		InitComponent();

		// Unlike ShowByType, this rebuilds even when the type has not changed.
		curCheckItem = -1;
		SetCheck();
		_ShowType();
		this.gameObject.SetActive(true);
	}

	void _ShowType()
	{
	

		List<PetEquipSever> pEs = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPetEquipByPos((PETEQUIP_POS)curShowtype);



		CreateItem(pEs.Count);
	

		pEs.Sort(SortEquip);

		curCheckItem = -1;


		for(int i = 0;i < goodsList.Count;i++)
		{
			// Rows past the equipment count are hidden; with 5 rows and 3 items, rows 3 and 4
			// hide.
			if(i > pEs.Count - 1)
			{
				goodsList[i].Hide();
			}
			else
			{
				goodsList[i].SetData(pEs[i]);
			}


		}

		// Scrolls back to the start by zeroing the clip offset and fixing the panel position.
		uiPanel.clipOffset = Vector2.zero;
		uiPanel.transform.localPosition = new Vector3(375,0,0);
		uiGrid.Reposition();



	}


	
	void ShowByType(int sType)
	{
		if(sType == curShowtype)return;
		curShowtype = sType;

		SetCheck();
		_ShowType();


	}
	
	public void _OnClick(string btnName)
	{
		if(btnName.StartsWith("Item_PetGoods_"))
		{
			int itemID = int.Parse(btnName.Replace("Item_PetGoods_",string.Empty));

			// Closes the previous row first, so clicking the same row again just closes it and
			// resets the index to -1.
			if(curCheckItem != -1)
			{
				goodsList[curCheckItem].HideBtn();
			}

			if(curCheckItem != itemID)
			{
				curCheckItem = itemID;
				goodsList[curCheckItem].ShowBtn();

				///显示详细信息，在明细界面
				UIPetDetailInfo.wantShowEquipID =goodsList[curCheckItem].GetEquipID();
			}
			else
			{
				curCheckItem = -1;
			}
			return;
		}
		
		switch (btnName)
		{
		case "Toggle_PetWeapon":
			ShowByType(1);
			return;
		case "Toggle_PetXL":
			ShowByType(2);
			return;
		case "Toggle_PetHW":
			ShowByType(3);
			return;
		case "Toggle_PetHF":
			ShowByType(4);
			return;
		}
	}
}
