/*
 * A fixed-size grid of Item_Good slots filled from a list of runes. InitMaxNum must run before the
 * first SetData or Hide. The first of those calls builds the slot array with ItemMaxNum entries
 * and passes thisGpt to each slot, and this happens only once.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_YsBBGoodsList : MonoBehaviour
{
    public int ItemMaxNum;
    Item_Good[] Item_myGood;
    GoodsPosType thisGpt;
    bool bInit = false;
    void InitComponent()
    {
        if (bInit)
        { return; }
        bInit = true;
        Item_myGood = new Item_Good[ItemMaxNum];
        for(int i = 0; i < ItemMaxNum; i++)
        {
            // Child slots are named with 1-based suffixes, from "Item_YsBBGoods_1" up to
            // "Item_YsBBGoods_N".
            Item_myGood[i] = transform.FindChild("Item_YsBBGoods_" + (i + 1)).GetComponent<Item_Good>();
            Item_myGood[i].Init(thisGpt);
        }
    }

    public void InitMaxNum(int num,GoodsPosType gpt)
    {
        ItemMaxNum = num;
        thisGpt = gpt;
    }

    public void SetData(List<PlayerYsRuneInfo> molList)
    {
        gameObject.SetActive(true);
        InitComponent();
        for(int i = 0; i < ItemMaxNum; i++)
        {
            // Runes past ItemMaxNum are not shown, and slots past the end of the list are emptied,
            // so an empty list clears the whole grid.
            if(i < molList.Count)
            {
                Item_myGood[i].gameObject.name = "Item_YsGoods_" + molList[i].RuneID;
                Item_myGood[i].SetData(molList[i].GetThisGoodsData(), 0);
                Item_myGood[i].SetYsFuShiGoodsData(molList[i].GetThisGoodsData());
            }
            else
            {
                Item_myGood[i].ShowEmpty();
            }
        }
    }

    public void Hide()
    {
        // Hide keeps the grid object active and only empties each slot.
        gameObject.SetActive(true);
        InitComponent();
        for (int i = 0; i < ItemMaxNum; i++)
        {
            Item_myGood[i].ShowEmpty();
        }
    }
}
