/*
 * Shows one row of four rune cells, the children Item_Rune_1 to Item_Rune_4: SetData gives cell i
 * the list entry i and hides the rest, and the effect and check calls are forwarded to every cell.
 */
using UnityEngine;

public class Item_Totem_Decompose : MonoBehaviour
{
    private bool bInit;
    private Item_Totem_D[] items = new Item_Totem_D[4];
    private void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        for (int i = 0; i < 4; ++i)
        {
            items[i] = transform.FindChild("Item_Rune_" + (i+1)).GetComponent<Item_Totem_D>();
        }
    }
    public void SetData(System.Collections.Generic.List<MyTotemRuneInfo> mtri) 
    {
        InitComponent();

        for (int i = 0; i < 4; ++i)
        {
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

    public void ShowDecomposeEffect()
    {
        InitComponent();
        for (int i = 0; i < 4; ++i)
        {
            items[i].ShowEffect();
        }
    }

    public void UpdateCheck()
    {
        // Before InitComponent the cell array is empty, so the call does nothing.
        if (!bInit)
            return;
        for (int i = 0; i < 4; ++i)
        {
            items[i]._UpdateTheCheck();
        }
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
