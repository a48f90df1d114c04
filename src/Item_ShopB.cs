/*
 * Groups two Item_ShopUI cells into one row and forwards data, selection and stock calls to both,
 * resolving the cells by child name before first use.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_ShopB : MonoBehaviour 
{    
    private bool bInit = false;
    private Item_ShopUI[] items = new Item_ShopUI[2];

    private void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        items[0] = transform.FindChild("ItemShop1").GetComponent<Item_ShopUI>();
        items[1] = transform.FindChild("ItemShop2").GetComponent<Item_ShopUI>();
    }

    /// <summary>
    /// Fills cells from the first two entries of the list; entries past the second are ignored. A
    /// cell with no entry is hidden, which also clears its record.
    /// </summary>
    public void SetData(List<ShopGoods> mtri, byte lIdx, uint goodIndex)
    {
        InitComponent();
        for (int i = 0; i < 2; i++)
        {
            if (i < mtri.Count)
            {
                items[i].SetData(mtri[i], lIdx, goodIndex);
            }
            else
            {
                items[i].Hide();
            }
        }
    }

	public void UpdateNum()
	{
        InitComponent();
        for (int i = 0; i < 2; i++)
		{
			items[i].UpdateNum();
		}
	}

    public void RefreshMe()
    {
    }

    public void JudgeCheck(byte CurSelectIdx, uint CurSelectGoodIndex)
    {
        InitComponent();
        for (int i = 0; i < 2; i++)
        {
            items[i].JudgeCheck(CurSelectIdx, CurSelectGoodIndex);
        }
    }

    /// <summary>
    /// Both cells receive the update, but each changes only when its own record matches lIdx and
    /// goodIndex.
    /// </summary>
    public void UpdateData(byte lIdx, uint goodIndex, int amoutNum)
    {
        InitComponent();
        for (int i = 0; i < 2; i++)
        {
            items[i].UpdateData(lIdx, goodIndex, amoutNum);
        }
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
