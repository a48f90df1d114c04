/*
 * Filter option entries for the equipment filter screen. The base class has one empty SetData
 * overload per settings type, and each subclass overrides the overload for its own type. Every
 * override hides the entry when info is null or the value is not positive. Otherwise it shows the
 * localized name and places the entry at y = -80 - 75 * index, so index 2 sits at y = -230.
 */
using UnityEngine;

// 装备品阶，装备筛选界面筛选项对象;
public class UIEqu_Item_Base : MonoBehaviour
{
    /// <summary>
    /// Last value given to SetData. It is kept even when a value of zero or less hides the entry,
    /// but it is not set when info is null.
    /// </summary>
    public int value;
    /// <summary>
    /// Calling an overload that a subclass does not override does nothing.
    /// </summary>
    public virtual void SetData(int value,int index, EquFComposetype info)
    {

    }
    public virtual void SetData(int value, int index, EquFUISetting info)
    {

    }
    public virtual void SetData(int value, int index, UISettingChild info)
    {

    }
    //物品筛选，选中效果
    public virtual void SelectThis()
    {

    }
}


public class UIEqu_Item_Goods : UIEqu_Item_Base
{
    public override void SetData(int goodsindex, int index, UISettingChild info)
    {
        if (info == null)
        {
            gameObject.SetActive(false);
            return;
        }
        value = goodsindex;
        if (value > 0)
        {
            transform.FindChild("lab").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(info.Language);
            gameObject.SetActive(true);
            transform.localPosition = new Vector3(0, -80 - 75 * index, 0);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}


public class UIEqu_Item_SubType : UIEqu_Item_Base
{
    public override void SetData(int type, int index, EquFUISetting info)
    {
        if (info == null)
        {
            gameObject.SetActive(false);
            return;
        }
        value = type;
        if (type > 0)
        {
            transform.FindChild("lab").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(info.Language);
            gameObject.SetActive(true);
            transform.localPosition = new Vector3(0, -80 - 75 * index, 0);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}

public class UIEqu_Item_Type : UIEqu_Item_Base
{
    public override void SetData(int type, int index, EquFComposetype info)
    {
        if (info == null)
        {
            gameObject.SetActive(false);
            return;
        }
        value = type;
        if (type > 0)
        {
            transform.FindChild("lab").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(info.Language);
            gameObject.SetActive(true);
            transform.localPosition = new Vector3(0, -80 - 75 * index, 0);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
