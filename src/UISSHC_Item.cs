/*
 * Defines the rows of a two-level menu: subtype rows show a synthesis setting's label and goods
 * rows show a recipe's label. Each SetData stores the value so click handlers and GetTran can find
 * the row later. A row is hidden when info is null or the value is not positive. Otherwise the
 * "lab" label is filled and the row is placed 75 units below the previous one, starting at -80.
 */
using UnityEngine;

public class UISSHC_Item_Base : MonoBehaviour
{
    /// <summary>
    /// Identifier that the row stands for; 0 marks an unused, hidden row.
    /// </summary>
    public int value;

    /// <summary>
    /// The base overloads do nothing, so each subclass overrides only the overload that matches its
    /// info type, and calls to the other overload have no effect.
    /// </summary>
    public virtual void SetData(int value,int index,SSHCSetting info)
    {
    }

    public virtual void SetData(int value, int index, SSHCInfo info)
    {

    }
    public virtual void SelectThis()
    {
    }

}

public class UISSHC_Item_Goods : UISSHC_Item_Base
{
    public override void SetData(int goodsindex,int index,SSHCInfo info)
    {
        if (info == null)
        {
            gameObject.SetActive(false);
            return;
        }
        value = goodsindex;

        if (value > 0)
        {
            transform.FindChild("lab").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(info.lanid);
            gameObject.SetActive(true);
            // For example, index 2 gives y = -80 - 150 = -230.
            transform.localPosition = new Vector3(0, -80 - 75 * index, 0);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}

public class UISSHC_Item_SubType : UISSHC_Item_Base
{
    public override void SetData(int type, int index, SSHCSetting info)
    {
        if (info == null)
        {
            gameObject.SetActive(false);
            return;
        }
        value = type;
        if (type > 0)
        {
            transform.FindChild("lab").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(info.lanID);
            gameObject.SetActive(true);
            transform.localPosition = new Vector3(0, -80 - 75 * index, 0);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
