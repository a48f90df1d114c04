/*
 * Fills a row of ItemMaxNum Item_myPsAdd cells from a list of goods, in the same way as
 * Item_PeiShiList. InitMaxNum must come first, because the cell array is sized once from
 * ItemMaxNum. Each cell is given its 1-based position when built, and SetData shows only the goods
 * the main player still owns.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_PsAddList : MonoBehaviour
{
    public int ItemMaxNum = 0;
    Item_myPsAdd[] Item_myPeiS;
    GoodsPosType thisGpt;
    bool bInit = false;

    private void InitComponent()
    {
        if (bInit == true)
        {
            return;
        }

        bInit = true;

        Item_myPeiS = new Item_myPsAdd[ItemMaxNum];
        for (int i = 0; i < ItemMaxNum; i++)
        {
            Item_myPeiS[i] = transform.FindChild("Item_myPsAdd_" + (i + 1)).GetComponent<Item_myPsAdd>();
            // Each cell gets its 1-based slot number, matching the child name suffix.
            Item_myPeiS[i].Init(thisGpt, i + 1, true);
        }
    }

    public void InitMaxNum(int num, GoodsPosType gpt)
    {
        ItemMaxNum = num;
        thisGpt = gpt;
    }

    public void SetData( List<Goods> molList, bool isDecompose)
    {
        gameObject.SetActive(true);
        InitComponent();
        for (int i = 0; i < ItemMaxNum; i++)
        {
            // Cells past the end of molList, and goods the player no longer owns, are shown empty.
            if (i < molList.Count)
            {
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGoods(molList[i].ID) == null)
                {
                    Item_myPeiS[i].ShowEmpty();
                }
                else
                {
                    // Renaming ties the cell's object name to the goods ID, e.g. "Item_Goods42".
                    Item_myPeiS[i].gameObject.name = "Item_Goods" + molList[i].ID;
                    Item_myPeiS[i].Show(molList[i]);
                }
            }
            else
            {
                Item_myPeiS[i].ShowEmpty();
            }
        }
    }

    public void Hide()
    {
        gameObject.SetActive(true);
        InitComponent();
        for (int i = 0; i < ItemMaxNum; i++)
        {
            Item_myPeiS[i].ShowEmpty();
        }
    }
}
