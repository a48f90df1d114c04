/*
 * Shows one cost item for a wing step. SetData stores the item ID from wng.gdID, draws that item
 * and reads the main player's held count into the label. ShowMyHaveNum can be called again to
 * refresh the count, and SetSelect turns the marker on only for a matching ID.
 */
using UnityEngine;

public class Item_WingJLGood : MonoBehaviour
{
    Item_Good itemCost = null;
    UILabel labNum = null;
    GameObject objIsSelect = null;

    uint CostID = 0;
    uint haveNum = 0;

    bool bInit = false;

    /// <summary>
    /// The child lookups run only once. Every public method calls this first, so the methods can be
    /// called in any order.
    /// </summary>
    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        labNum = transform.FindChild("Label_CostNum").GetComponent<UILabel>();
        itemCost = transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();
        objIsSelect = transform.FindChild("ObjSelect").gameObject;
    }

    public void SetData(WingNeedGood wng)
    {
        InitComponent();
        CostID = wng.gdID;

        itemCost.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods((int)wng.gdID));
        ShowMyHaveNum();
    }

    public void ShowMyHaveNum()
    {
        InitComponent();

        // Until SetData has run, CostID is 0, so no count is read and the label is left as it is.
        if (CostID == 0) { return; }
        haveNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum((int)CostID);

        labNum.text = haveNum.ToString();
    }

    public uint GethaveNum()
    {
        return haveNum;
    }

    public uint GetUpGoodID()
    {
        return CostID;
    }

    public void SetSelect(uint id)
    {
        InitComponent();
        objIsSelect.SetActive(id == CostID);
    }
}
