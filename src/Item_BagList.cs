/*
 * Fills a row of Item_SSGoods slots from a list of equipment records and blanks any slot past the
 * end of the list. The slots are child objects named Item_SSgood1 to Item_SSgoodN. The slot array
 * is built lazily by the first SetData or Hide, so ItemMaxNum, whether set in the inspector or by
 * InitMaxNum, must be final before then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Item_BagList : MonoBehaviour 
{
    /// <summary>
    /// 一行显示几个
    /// </summary>
    public int ItemMaxNum;
    private Item_SSGoods[] item_myGoods;
    private bool bInit;
    private void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        // Array size is fixed here from the current ItemMaxNum; a later InitMaxNum does not
        // rebuild it because bInit is already true.
        item_myGoods = new Item_SSGoods[ItemMaxNum];
        for (int i = 0; i < ItemMaxNum; i++)
        {
            item_myGoods[i] = transform.FindChild("Item_SSgood" + (i + 1)).GetComponent<Item_SSGoods>();
            // A row of 4 gives every slot type 0 and a row of 3 gives type 3; any other size
            // leaves each slot's type untouched.
            if (ItemMaxNum==4)
            {
                item_myGoods[i].myGoodType(0);
            }
            if (ItemMaxNum == 3) 
            {
               item_myGoods[i].myGoodType(3);
            }
        }
    }

    public void InitMaxNum(int num)
    {
        ItemMaxNum = num;
    }

    public void CheckItemSelect()
    {
        // Relies on the array built by SetData or Hide.
        for (int i = 0; i < ItemMaxNum; i++)
        {
            item_myGoods[i].checkThis();
        }
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    public void SetData(List<SSEquipServer> curEqList)
    {
        gameObject.SetActive(true);
        InitComponent();
        for (int i = 0; i < ItemMaxNum; i++)
        {
            if (i < curEqList.Count)
            {
                item_myGoods[i].SetData(curEqList[i].EquipID, (int)curEqList[i].baseIndex, (int)curEqList[i].intensifyLevel);
            }
            else
            {
                item_myGoods[i].SetgoodEmpty();
            }
        }
    }
    public void Hide()
    {
        // Hide keeps the row active and only blanks every slot.
        gameObject.SetActive(true);
        InitComponent();
        for (int i = 0; i < ItemMaxNum; i++)
        {
            item_myGoods[i].SetgoodEmpty();
        }
    }
}
