/*
 * List entries that store an int in value: the goods entry shows a goods name and stacks downward
 * by index, and the type entry shows a compose type only when the player's level reaches that
 * type's limit. SelectThis does nothing in the shown types.
 */
using UnityEngine;

public class UIHC_Item_Base : MonoBehaviour
{
    public int value;

    public virtual void SetData(int value, int index)
    {

    }

    public virtual void SelectThis()
    {

    }
}

public class UIHC_Item_Goods : UIHC_Item_Base
{
    public override void SetData(int goodsindex, int idex)
    {
        value = goodsindex;
        if (value > 0)
        {
            transform.FindChild("lab").GetComponent<UILabel>().text = UnitySingleton<GoodsManager>.Instance.GetGoodsName((uint)value, true);
            gameObject.SetActive(true);
            // Each row is 75 lower than the last, starting at -80; for example index 2 gives y =
            // -230.
            transform.localPosition = new Vector3(0, -80 - 75 * idex, 0);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}

public class UIHC_Item_Type : UIHC_Item_Base
{
    public override void SetData(int type, int index)
    {
        value = type;
        int l = UnitySingleton<DataManager>.Instance.GetHeChengLevelLimit(type);
        // A type of 0 or below, or a player level under the type's limit, hides the entry, but
        // value still keeps the type.
        if (type > 0 && UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= l)
        {
            transform.FindChild("lab").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(DataManager.GetComposeUIInfo(type));
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
