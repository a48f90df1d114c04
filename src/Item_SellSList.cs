/*
 * Shows a fixed row of goods slots for selling: one slot per listed goods, with the remaining
 * slots left empty. InitMaxNum must run before the first SetData or Hide, because InitComponent
 * sizes the slot array and passes the position type to each slot only once.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_SellSList : MonoBehaviour {

	public Item_SellSList(){}

    public int ItemMaxNum;
    Item_Good[] Item_myPeiS;
    GoodsPosType thisGpt;

	bool bInit = false;
    void InitComponent()
    {
        if (bInit)
            return;

        bInit = true;

        Item_myPeiS = new Item_Good[ItemMaxNum];
        for (int i = 0; i < ItemMaxNum; i++)
        {
            // Slot children are numbered from 1, so index 0 is "Item_SellS_1".
            Item_myPeiS[i] = transform.FindChild("Item_SellS_" + (i + 1)).GetComponent<Item_Good>();
            Item_myPeiS[i].Init(thisGpt);
        }
    }

    public void InitMaxNum(int num, GoodsPosType gpt)
    {
        ItemMaxNum = num;
        thisGpt = gpt;
    }

    public void SetData(List<Goods> molList,bool isDecompose)
    {
        gameObject.SetActive(true);
        InitComponent();
        for (int i = 0; i < ItemMaxNum; i++)
        {
            if (i < molList.Count)
            {
                // A listed goods that the main player no longer holds, looked up by ID, is shown
                // as an empty slot.
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGoods(molList[i].ID) == null)
                {
                    Item_myPeiS[i].ShowEmpty();
                }
                else
                {
                    Item_myPeiS[i].name = "Item_Goods" + molList[i].ID;
                    Item_myPeiS[i].SetData(molList[i], molList[i].Amount, false);
                }
            }
            else
            {
                // With 3 goods and 5 slots, slots 4 and 5 are emptied here.
                Item_myPeiS[i].ShowEmpty();
            }
        }
    }

    public void Hide()
    {
        // Hide keeps the object active and empties every slot.
        gameObject.SetActive(true);
        InitComponent();
        for (int i = 0; i < ItemMaxNum; i++)
        {
            Item_myPeiS[i].ShowEmpty();
        }
    }
}
