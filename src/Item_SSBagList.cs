/*
 * Lays out a row of Item_SSGoods slots the same way as Item_BagList, and additionally marks each
 * filled slot with a comparison arrow. For a row of four, an item with a nonzero EquipPos is
 * checked against the record equipped at that position for UISSInfo.CurSSid, and against that
 * position's minimum quality. The slot array is built once on the first SetData or Hide, so
 * ItemMaxNum must be set before that.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Item_SSBagList : MonoBehaviour 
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
        item_myGoods = new Item_SSGoods[ItemMaxNum];
        for (int i = 0; i < ItemMaxNum; i++)
        {
            item_myGoods[i] = transform.FindChild("Item_SSgood" + (i + 1)).GetComponent<Item_SSGoods>();
            // Size 4 maps to slot type 0 and size 3 to type 3, matching the branches in SetData
            // below.
            if (ItemMaxNum == 4)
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
                int bt = curEqList[i].EquipPos;
                // Position 0, or any row of three, clears the arrow.
                if (bt == 0) 
                {
                    item_myGoods[i].ShowEquipBetter(0);
                }
                else if(ItemMaxNum == 3)
                {
                    item_myGoods[i].ShowEquipBetter(0);
                }
                else if (ItemMaxNum==4)
                {
                    // Fetches the equipped record at the same position (may be null) and the
                    // quality limit for that position.
                    SSEquipServer CurGoodInfo = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSSUseEqInfoByPos(UISSInfo.CurSSid, bt);
                    SSCanEqQuality limitGood = UnitySingleton<DataManager>.Instance.GetSSCanEqQuality(UISSInfo.CurSSid, bt);

                    // A quality below the limit gets marker 2. For example, limit 3 and quality 2
                    // gives 2; limit 3 and quality 3 falls through to the else branch.
                    if (limitGood.limit > curEqList[i].Quality)
                    {
                        item_myGoods[i].ShowEquipBetter(2);
                    }
                    else 
                    {
                        if (CurGoodInfo == null)
                        {
                            // In this branch the limit is already at most the quality, so with
                            // nothing equipped the result is always 1 (up arrow).
                            item_myGoods[i].ShowEquipBetter(limitGood.limit <= curEqList[i].Quality ? 1 : -1);
                        }
                        else 
                        {

                            // Grades are compared. Equipped 5 against listed 7 gives 1, equipped 7
                            // against listed 5 gives -1, and equal grades give 0.
                            item_myGoods[i].ShowEquipBetter(CurGoodInfo.EquipGrade > curEqList[i].EquipGrade ? -1 : (CurGoodInfo.EquipGrade == curEqList[i].EquipGrade ? 0 : 1));
                        }
                    }
                }
            }
            else
            {
                item_myGoods[i].SetgoodEmpty();
            }
        }
    }
    public void Hide()
    {
        gameObject.SetActive(true);
        InitComponent();
        for (int i = 0; i < ItemMaxNum; i++)
        {
            item_myGoods[i].SetgoodEmpty();
        }
    }
}
