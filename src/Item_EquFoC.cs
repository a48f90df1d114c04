/*
 * A single row of the equipment pick list. SetData fills the child goods display from the goods
 * index and shows the row. A click passes the row's goods and the slot position held in
 * UIEquFouPut.itemPos to UIEquFoundry, then flags that screen to hide.
 */
using UnityEngine;

public class Item_EquFoC : MonoBehaviour
{
    private bool bInit = false;
    private Item_Good goods;
    private Goods curGd;
    int pos;
    public Item_EquFoC()
    {

    }
    private void Init()
    {
        if (bInit && goods != null)
            return;

        bInit = true;
       
        goods = transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();   
       
    }

    public void SetData(Goods gd)
    {

        Init(); 
        curGd = gd;
        goods.gameObject.SetActive(false);
        goods.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(gd.GoodIndex));

        gameObject.SetActive(true);
    }

    public void Hide()
    {
        // Clearing goods makes OnClick skip placement, and makes the next Init look the child up
        // again.
        goods = null;
        gameObject.SetActive(false);
    }

    public void OnClick()
    {
        if (goods != null)
            UIEquFoundry.PutInGoodsByPos(curGd, UIEquFouPut.itemPos);

        UIEquFoundry.bHideMe = true;
    }
}
