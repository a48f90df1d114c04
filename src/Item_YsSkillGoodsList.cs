/*
 * A fixed-size grid of Item_Good rune slots. It is built on the first SetData or Hide from the
 * count and slot type given to InitMaxNum, so InitMaxNum must be called first.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_YsSkillGoodsList : MonoBehaviour
{
    public int ItemMaxNum;
    Item_Good[] Item_YsSkillGoods;
    GoodsPosType thisGpt;
    bool bInit = false;
    void InitComponent()
    {
        if (bInit)
        { return; }
        bInit = true;
        Item_YsSkillGoods = new Item_Good[ItemMaxNum];
        for (int i = 0; i < ItemMaxNum; i++)
        {
            // Child slots are named with 1-based suffixes, from "Item_YsSkillGoods_1" to
            // "Item_YsSkillGoods_N".
            Item_YsSkillGoods[i] = transform.FindChild("Item_YsSkillGoods_" + (i + 1)).GetComponent<Item_Good>();
            Item_YsSkillGoods[i].Init(thisGpt);
        }
    }

    public void InitMaxNum(int num,GoodsPosType gpt)
    {
        ItemMaxNum = num;
        thisGpt = gpt;
    }

    public void SetData(List<PlayerYsRuneInfo> molList,bool isDecompose)
    {
        gameObject.SetActive(true);
        InitComponent();
        for (int i = 0; i < ItemMaxNum; i++)
        {
            // List entries past ItemMaxNum are not shown, and slots past the end of the list are
            // emptied.
            if (i < molList.Count)
            {
                // There is no separator between the prefix and the ID here: RuneID 42 names the
                // slot "Item_RuneGoods42".
                Item_YsSkillGoods[i].gameObject.name = "Item_RuneGoods" + molList[i].RuneID;
                Item_YsSkillGoods[i].SetData(molList[i].GetThisGoodsData(), 0);
                Item_YsSkillGoods[i].SetYsFuShiGoodsData(molList[i].GetThisGoodsData());
            }
            else
            {
                Item_YsSkillGoods[i].ShowEmpty();
            }
        }
    }

    public void Hide()
    {
        // As with the other grids, Hide leaves the grid visible and empties every slot.
        gameObject.SetActive(true);
        InitComponent();
        for (int i = 0; i < ItemMaxNum; i++)
        {
            Item_YsSkillGoods[i].ShowEmpty();
        }
    }
}
