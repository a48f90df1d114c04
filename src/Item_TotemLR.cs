/*
 * Shows up to four goods in the fixed child slots ItemMyGoods1 to ItemMyGoods4, taking the goods
 * indexes from a string separated by full-width commas; slots without an index are emptied.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_TotemLR : MonoBehaviour {

    private bool bInit = false;
    private Item_Good[] itemG = new Item_Good[4];
    void InitComponet()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        for (int i = 0; i < 4; i++)
        {
            itemG[i] = transform.FindChild("ItemMyGoods" + (i+1)).GetComponent<Item_Good>();
        }
    }
    public void SetData(string strTotemList)
    {
        InitComponet();
        // Each piece must parse as an int or int.Parse throws; e.g. "12，34" fills the first two
        // slots and empties the last two, and entries past the fourth are ignored.
        string[] strList = strTotemList.Split('，');
        List<int> strIntList = new List<int>();
        for (int i = 0; i < strList.Length; i++ )
        {
            strIntList.Add(int.Parse(strList[i]));
        }
        for (int i = 0; i < 4; i++)
        {
            if (i < strIntList.Count)
            {
                itemG[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(strIntList[i]), 0);
            }
            else
            {
                itemG[i].ShowEmpty();
            }

        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
