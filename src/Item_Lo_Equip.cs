/*
 * Shows one goods entry as a name label plus an Item_Good slot, fetching the goods by index from
 * GoodsManager and hiding the whole object when that lookup returns null.
 */
using UnityEngine;

public class Item_Lo_Equip : MonoBehaviour {

    private UILabel labName;
    private Item_Good itemG;
    private bool bInit;

    /// <summary>
    /// Finds the two child components once; bInit makes later calls return at once, so SetData can
    /// call this every time.
    /// </summary>
    void InitComponetn()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labName = transform.FindChild("Label_Name").GetComponent<UILabel>();
        itemG = transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();
    }
    public void SetData(int GoodIndex)
    {
        InitComponetn();
        GoodsData info = UnitySingleton<GoodsManager>.Instance.GetGoods(GoodIndex);
        if (info == null)
        {
            Hide();
            return;
        }
        labName.text = info.GetName(true);
        itemG.SetData(info, 0);    
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 隐藏！
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
