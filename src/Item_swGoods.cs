/*
 * One goods slot that shows an item with its amount, plus a highlight when the item's ID is in
 * UISwFJ.fjIDList. A click toggles the shared goodID in or out of that list and asks that window
 * to redraw. Each public method calls Init first, so the child lookups happen once, whichever
 * method runs first.
 */
using UnityEngine;
using System;

//道具背包的单元
public class Item_swGoods : MonoBehaviour
{
    /// <summary>
    /// 初始化标识
    /// </summary>
    private bool bInit = false;
    /// <summary>
    /// 道具单元
    /// </summary>
    private Item_Good goods;
    private GameObject objCK;
    public static uint goodID = 0;

    private void Init()
    {
        if (bInit) { return; }
        bInit = true;
        goods = transform.FindChild("Item_Goods").GetComponent<Item_Good>();  
        objCK = transform.FindChild("light").gameObject;
        objCK.SetActive(false);
    }

    public void InitPos(GoodsPosType gpt, bool bClick = true)
    {
        Init();
        goods.Init(gpt, bClick);
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="gds">道具信息</param>
    public void SetData(Goods gds)
    {
        Init();
        //显示数量
        int Num = gds.Amount;
        goods.SetData(gds, Num, false);
        objCK.SetActive(UISwFJ.fjIDList.Contains(gds.ID));
        gameObject.SetActive(true);
    }

    public void _OnClickUpdate()
    {
        Init();
        // A goodID of 0 changes no list but still asks for a redraw.
        if (goodID != 0)
        {
            if (UISwFJ.fjIDList.Contains(goodID))
            {
                UISwFJ.SetDeleteFJList(goodID);
            }
            else
            {
                UISwFJ.SetAddFJList(goodID);
            }
        }
        UISwFJ.IsRefreshUI = true;
    }

    public void SetEmpty()
    {
        Init();
        goods.ShowEmpty(null);
        // An empty slot is highlighted only when ID 0 itself is in the list.
        objCK.SetActive(UISwFJ.fjIDList.Contains(0));
        gameObject.SetActive(true);
    }
}
