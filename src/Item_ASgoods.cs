/*
 * One row of the activity shop list, holding two Item_ShopGood children named Item_MallGoods1 and
 * Item_MallGoods2. Each public method first looks the children up lazily, then forwards to both
 * slots.
 */
using UnityEngine;
using System.Collections.Generic;
public class Item_ASgoods : MonoBehaviour
{
    private bool bInit = false;

    private Item_ShopGood[] items = new Item_ShopGood[2];

    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        for (int i = 0; i < 2; i++)
        {
            items[i] = transform.FindChild("Item_MallGoods" + (i + 1)).GetComponent<Item_ShopGood>();
        }
    }

    /// <summary>
    /// Fills slot i from list[i]. A list with fewer than two entries hides the spare slot, and an
    /// empty list hides both.
    /// </summary>
    public void SetData(List<ActiveShopGood> list)
    {
        Init();
        for (int i = 0; i < 2; i++)
        {
            if (i < list.Count)
            {
                items[i].SetData(list[i]);
            }
            else
            {
                items[i].Hide();
            }
        }
    }

    public void SetItemCheck(byte lidx)
    {
        Init();
        for (int i = 0; i < 2; i++)
        {
            items[i].CheckMe(lidx);
        }
    }

    public void RefreshItemNum()
    {
        Init();
        for (int i = 0; i < 2; i++)
        {
            items[i].RefreshMe();
        }
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
