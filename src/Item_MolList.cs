/*
 * Fills a fixed row of Item_Good slots from a list of mol items and leaves the remaining slots
 * empty. InitMaxNum must set the count and position type before the first SetData or Hide, because
 * the slots are looked up and sized only once.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_MolList : MonoBehaviour {
	public int ItemMaxNum;
	private Item_Good[] item_Mols = null;
	
	private GoodsPosType thisGpt;
	private bool bInit = false;
	private void InitComponent()
	{
		if(bInit)
		{
			return ;
		}
		bInit = true;
		item_Mols = new Item_Good[ItemMaxNum];
		for(int i=0; i<ItemMaxNum; ++i)
		{
			item_Mols[i] = transform.FindChild("Item_myMol_"+ (i+1).ToString()).GetComponent<Item_Good>();
			item_Mols[i].Init(thisGpt, true);
		}
	}
	
	public void InitMaxNum(int num, GoodsPosType gpt)
	{
		ItemMaxNum = num;
		thisGpt = gpt;
	}
	
	public void SetData(List<MyMolServerInfo> molList, bool isDecompose)
	{
		gameObject.SetActive(true);
		InitComponent();
		for(int i=0; i<ItemMaxNum; ++i)
		{
			if(i<molList.Count)
			{
				if(isDecompose)
				{
					// In decompose mode, items whose molID is in UIMolDecompose.NotDecomposeID are
					// drawn as empty slots.
					if(UIMolDecompose.NotDecomposeID.Contains(molList[i].molID))
					{
						item_Mols[i].ShowEmpty(null);
					}else
					{
						item_Mols[i].ShowMyMolInfo(molList[i]);
					}
				}else
				{
					item_Mols[i].ShowMyMolInfo(molList[i]);
				}
			}else
			{
				item_Mols[i].ShowEmpty(null);
			}
		}
	}
	
	public void Hide()
	{
		gameObject.SetActive(true);
		InitComponent();
		for(int i=0; i<ItemMaxNum; ++i)
		{
			item_Mols[i].ShowEmpty(null);
		}
	}
}
