/*
 * Shows one selectable cost material for a wing upgrade. SetData takes the ID from wgi.stuffID,
 * draws the item and reads the main player's held count into the label. ShowMyHaveNum refreshes
 * that count, GethaveNum and GetUpGoodID expose the count and the ID, and SetSelect marks the row
 * only when it is passed this ID.
 */
using UnityEngine;

public class Item_WingSUpCost : MonoBehaviour
{
    Item_Good itemCost = null;
    UILabel labNum = null;
    GameObject objIsSelect = null;

    uint CostID = 0;
    uint haveNum = 0;

    bool bInit = false;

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

    public void SetData(wingUpGoodInfo wgi)
    {
        InitComponent();
        CostID = wgi.stuffID;

        itemCost.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods((int)wgi.stuffID));
        ShowMyHaveNum();
    }

    public void ShowMyHaveNum()
    {
        InitComponent();

        // Until SetData runs, CostID is 0 and no count is read, so GethaveNum returns 0.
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
        // When one id is sent to every row, only rows whose CostID equals it are marked.
        objIsSelect.SetActive(id == CostID);
    }
}
