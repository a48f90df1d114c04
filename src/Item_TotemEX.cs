/*
 * Shows one row of two exchange cells, the children Item_T_Exchange1 and Item_T_Exchange2, found
 * once by InitComponent. SetData gives cell i the list entry i and hides cells past the end of the
 * list, and RefreshMe forwards to both cells.
 */
using UnityEngine;

public class Item_TotemEX : MonoBehaviour {

    private bool bInit;
    private Item_TotemExchange[] items = new Item_TotemExchange[2];
    private void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        for (int i = 0; i < 2; ++i)
        {
            items[i] = transform.FindChild("Item_T_Exchange" + (i+1)).GetComponent<Item_TotemExchange>();
        }
    }
    public void SetData(System.Collections.Generic.List<TotemExchange> mtri)
    {
        InitComponent();

        for (int i = 0; i < 2; ++i)
        {
            // Entries after the second are not shown.
            if (i < mtri.Count)
            {
                items[i].SetData(mtri[i]);
            }
            else
            {
                items[i].Hide();
            }
        }
    }
    public void RefreshMe()
    {
        for (int i = 0; i < 2; ++i)
        {
            items[i].RefreshMe();
        }
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
