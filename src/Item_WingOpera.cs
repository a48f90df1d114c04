/*
 * Shows one row in the wing picker. ShowGoods draws a Goods with its name and makes the row
 * visible. A click passes that Goods, along with the picker's current mode and slot position from
 * static fields on UIWingOpera, to UIWingSystem.GoodOperate, and then sets UIWingSystem.bHideMe.
 */
using UnityEngine;

public class Item_WingOpera : MonoBehaviour
{
    Item_Good itemG = null;
    UILabel labname = null;
    bool bInit = false;
    Goods gs = null;
    int type = 0;

    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        itemG = transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();
        labname = transform.FindChild("LabName").GetComponent<UILabel>();
    }

    public void Hide()
    {
        gs = null;
        gameObject.SetActive(false);
    }

    public void ShowGoods(Goods good)
    {
        InitComponent();
        gs = good;

        GoodsData goodData = UnitySingleton<GoodsManager>.Instance.GetGoods(good.OrgName);
        // With no item data, gs is already replaced but the row's visibility is left unchanged.
        if (goodData == null)
        {
            return;
        }

        itemG.SetData(good);

        labname.text = goodData.GetName(true);

        gameObject.SetActive(true);
    }

    public void OnClick()
    {
        if (gs != null)
        {
            UIWingSystem.GoodOperate(UIWingOpera.curShowType, gs, UIWingOpera.itemPos);
        }

        UIWingSystem.bHideMe = true;
    }
}
