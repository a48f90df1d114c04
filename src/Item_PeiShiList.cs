/*
 * Fills a row of ItemMaxNum Item_Good cells from a list of goods. InitMaxNum must run before the
 * first SetData or Hide, because InitComponent builds the cell array once from ItemMaxNum and
 * thisGpt. Later InitMaxNum calls change the loop bound but not the array. SetData shows the goods
 * the main player still owns and shows the other cells empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_PeiShiList : MonoBehaviour
{
    public int ItemMaxNum = 0;
    Item_Good[] Item_myPeiS;
    GoodsPosType thisGpt;
    bool bInit = false;

    private void InitComponent()
    {
        if (bInit == true)
        {
            return;
        }

        bInit = true;

        Item_myPeiS = new Item_Good[ItemMaxNum];
        for (int i = 0; i < ItemMaxNum; i++)
        {
            // Cells are found by 1-based child name, "Item_myPeiS_1" to "Item_myPeiS_N".
            Item_myPeiS[i] = transform.FindChild("Item_myPeiS_" + (i + 1)).GetComponent<Item_Good>();
            Item_myPeiS[i].Init(thisGpt, true);
        }
    }

    public void InitMaxNum(int num, GoodsPosType gpt)
    {
        ItemMaxNum = num;
        thisGpt = gpt;
    }

    public void SetData(List<Goods> molList, bool isDecompose)
    {
        gameObject.SetActive(true);
        InitComponent();
        for (int i = 0; i < ItemMaxNum; i++)
        {
            // A list shorter than the row leaves the trailing cells empty, and goods beyond
            // ItemMaxNum are not shown.
            if (i < molList.Count)
            {
                // Goods whose ID the main player no longer has are shown as empty rather than
                // stale.
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGoods(molList[i].ID) == null)
                {
                    Item_myPeiS[i].ShowEmpty();
                }
                else
                {
                    // The cell is renamed after the goods ID, e.g. "Item_Goods42".
                    Item_myPeiS[i].gameObject.name = "Item_Goods" + molList[i].ID;
                    Item_myPeiS[i].SetData(molList[i], molList[i].Amount, false);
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
