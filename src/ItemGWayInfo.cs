using UnityEngine;

/// <summary>
/// One row of UIGoodsWay (ObjGo/Item_GoWay1..6): a way to obtain an item from the link table (name,
/// description, icon); clicking it follows the link's GoWay jump.
/// </summary>
public class ItemGWayInfo : MonoBehaviour
{
    UILabel labName;
    UILabel labDesc;
    UISprite sprIcon;
    LinkConfig myLink;
    bool bInit = false;

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labDesc = transform.FindChild("Lab_Desc").GetComponent<UILabel>();
        sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
    }

    /// <summary>
    /// A link missing from the table hides the row.
    /// </summary>
    public void SetData(LinkConfig link)
    {
        InitComponent();
        myLink = link;
        if (link == null)
        {
            Hide();
            return;
        }
        labName.text = UnitySingleton<DataManager>.Instance.GetString(link.LanguageID);
        labDesc.text = UnitySingleton<DataManager>.Instance.GetString(link.DescID);
        sprIcon.spriteName = link.IconName;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        myLink = null;
        gameObject.SetActive(false);
    }

    void OnClick()
    {
        if (myLink != null && myLink.goWay != null)
        {
            myLink.goWay.GoWay(0, null);
        }
    }
}
