/*
 * Shows one goods template, chosen by its index, in the forging list: icon, name and position
 * name. Init sets up the icon once as a Forging-type goods. Releasing a press sets
 * UIForging.RefreshArrow for that screen to handle.
 */
using UnityEngine;

public class Item_ForgingGoods : MonoBehaviour
{
    private bool bInit = false;
    private Item_Good itemGood;
    private UILabel labName;
    private UILabel labPos;
    void Init()
    {
        if (bInit)//only init once
            return;
        bInit = true;

        itemGood = transform.FindChild("Item_Goods").GetComponent<Item_Good>();
        labName = transform.FindChild("Labe_Name").GetComponent<UILabel>();
        labPos = transform.FindChild("Label_Pos").GetComponent<UILabel>();

        itemGood.Init( GoodsPosType.Forging, true ); 
    }
    public void SetData(int index)
    {
        Init();
        gameObject.SetActive(true);
        // The GameObject is renamed after the goods index, so each row's name follows its data.
        name = "ItemGoods_" + index;
        
        GoodsData data = UnitySingleton<GoodsManager>.Instance.GetGoods(index);
        itemGood.SetData( data, 0, false );
        labName.text = data.GetName(true);
        // Ornaments use a separate position name lookup from other goods types.
        labPos.text = data.Type == GOODS_TYPE.GT_ORNAMENT ? data.GetGoodsPeiShiPosName() : data.GetGoodsPosName();
        data = null;
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    void OnPress(bool isPressed)
    {
        // Acts only on release, not on the press itself.
        if (!isPressed)
            UIForging.RefreshArrow = true;
    }
}
