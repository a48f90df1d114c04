/*
 * Lists the enchant addon lines of one goods. ShowData uses the enchant quality addon, or the
 * goods' own quality when that is zero, to get a string list from DataManager. ShowAddon writes
 * each string into the next of five attribute labels, and shows a tip label instead when the list
 * is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class Item_EnchantAdd : MonoBehaviour
{
    private List<string> addStringList = new List<string>();
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Null goods hides the panel instead of clearing its labels.
    /// </summary>
    public void ShowData( Goods goods )
    {
        if(goods == null)
        {
            Hide();
            return;
        }
        addStringList.Clear();

        int quality = goods.GetAddValue(EGOODS_ADDON_PRO.EGAP_ECAT_QUALITY);
        if (quality == 0)
            quality = goods.GetQuality();

        addStringList = UnitySingleton<DataManager>.Instance.GetEnchantStringList(goods, false, quality);

        ShowAddon();
    }
    void ShowAddon()
    {
        gameObject.SetActive(true);
        transform.FindChild("Addon").gameObject.SetActive(addStringList.Count > 0);
        transform.FindChild("_LabelTip1").gameObject.SetActive(addStringList.Count <= 0);
        // Clears all five labels first, so a shorter list leaves no text from a previous item.
        for (int i = 0; i < 5; i++)
        {
            transform.FindChild("Addon/Lab_Attribute" + (i + 1)).GetComponent<UILabel>().text = string.Empty;
        }
        // String i goes to label Lab_Attribute(i+1).
        for (int i = 0; i < addStringList.Count; i++)
        {
            transform.FindChild("Addon/Lab_Attribute" + (i + 1)).GetComponent<UILabel>().text = addStringList[i];
        }
    }
    public void ShowTip( int strID )
    {
        transform.FindChild("_LabelTip").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(strID);
    }
}
