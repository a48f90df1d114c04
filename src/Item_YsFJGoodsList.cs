/*
 * A fixed-size grid of Item_YsFJGoods slots filled from a rune list. InitMaxNum must set the count
 * and slot type before the first SetData or Hide builds the slot array. Entries with RuneID 0, and
 * slots past the end of the list, are shown empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_YsFJGoodsList : MonoBehaviour
{
    public int ItemMaxNum;
    Item_YsFJGoods[] item_YsFJGoods;
    GoodsPosType thisGpt;
    bool bInit = false;
    void InitComponent()
    {
        if (bInit)
        { return; }
        bInit = true;
        item_YsFJGoods = new Item_YsFJGoods[ItemMaxNum];
        for (int i = 0; i < ItemMaxNum; i++)
        {
            // Finds the children "Item_YsFJGoods_1" through "Item_YsFJGoods_N" and initialises
            // each one with the stored slot type.
            item_YsFJGoods[i] = transform.FindChild("Item_YsFJGoods_" + (i + 1)).GetComponent<Item_YsFJGoods>();
            item_YsFJGoods[i].Init(thisGpt);
        }
    }

    public void InitMaxNum(int num, GoodsPosType gpt)
    {
        ItemMaxNum = num;
        thisGpt = gpt;
    }

    public void SetData(List<PlayerYsRuneInfo> molList)
    {
        gameObject.SetActive(true);
        InitComponent();
        for (int i = 0; i < ItemMaxNum; i++)
        {
            if (i < molList.Count)
            {
                // A RuneID of 0 is treated as an empty entry. This keeps clicks on that slot
                // inert, since ShowEmpty sets the slot's GoodID to 0.
                if(molList[i].RuneID==0)
                {
                    item_YsFJGoods[i].ShowEmpty();
                }
                else
                {
                    // Each filled slot is renamed after its rune ID, so RuneID 42 gives
                    // "Item_YsGoods_42".
                    item_YsFJGoods[i].gameObject.name = "Item_YsGoods_" + molList[i].RuneID;
                    item_YsFJGoods[i].Show(molList[i]);
                }
                
            }
            else
            {
                item_YsFJGoods[i].ShowEmpty();
            }
        }
    }

    public void Hide()
    {
        gameObject.SetActive(true);
        InitComponent();
        for (int i = 0; i < ItemMaxNum; i++)
        {
            item_YsFJGoods[i].ShowEmpty();
        }
    }
}
