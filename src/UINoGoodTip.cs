/*
 * Window telling the player an item is lacking and listing up to four ways to get it. Callers set
 * the static ShowGoodIndex, and optionally desc or strDesc, before it opens. Show reads the item's
 * NoGoodInfo, picks the tip text, fills the Item_GWay slots and stores each way's GoWayInfo in
 * openUIID. Clicking a slot calls OpenUITYpe, which runs that way and hides the window; Hide
 * resets the static index and the slot data.
 */
using UnityEngine;


public partial class UINoGoodTip : UIWindow
{
    /// <summary>
    /// String table ID of the default tip text, which is formatted with the item name.
    /// </summary>
    private const int tipLanguageID = 160100;
    public static int desc = 0;
    public static string strDesc = string.Empty;
    public static int ShowGoodIndex = 0;

    public GoWayInfo[] openUIID = new GoWayInfo[4];
    static UI_ID_NAME reOpenID;
    static object reOpenData;

    public static void SetReOpen(UI_ID_NAME id, object data)
    {
        reOpenID = id;
        reOpenData = data;
    }


    void ClearUIData()
    {
        for (int i = 0; i < 4; i++)
        {
            openUIID[i] = null;
        }
    }

    public override void Show()
    {
        if (ShowGoodIndex == 0)
        {
            Hide();
            return;
        }

        NoGoodInfo noInfo = UnitySingleton<DataManager>.Instance.GetNoGoodInfo(ShowGoodIndex);
        if (noInfo == null)//必然不应该发生的错误
        {
            Debug.LogError("未找到当前GoodIndex配置，ID：" + ShowGoodIndex);
            Hide(); return;
        }

        ClearUIData();

        string strName = UnitySingleton<GoodsManager>.Instance.GetGoodsName((uint)ShowGoodIndex, true);
        bool hasDesc = desc > 0;
        if(hasDesc)
        {
            transform.FindChild("Lab_GTip").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(desc);
            // desc is cleared once used so the next opening does not repeat it. If strDesc is also
            // set, this text is replaced just below.
            desc = 0;
        }
        // A non-empty strDesc wins over desc; the default text is used only when neither is set.
        if (!string.IsNullOrEmpty(strDesc))
        {
            transform.FindChild("Lab_GTip").GetComponent<UILabel>().text = strDesc;
            strDesc = string.Empty;
        }
        else if (!hasDesc)
        {
            transform.FindChild("Lab_GTip").GetComponent<UILabel>().text = string.Format(UnitySingleton<DataManager>.Instance.GetString(tipLanguageID), strName);
        }

        for (int j = 0; j < 4; j++)
        {
            // Slots past the configured ways are hidden, and ways beyond the fourth are never
            // shown.
            if (j >= noInfo.Ways.Count)
            {
                transform.FindChild("Item_GWay" + (j + 1).ToString()).gameObject.SetActive(false);
                this.openUIID[j] = null;
            }
            else
            {
                transform.FindChild("Item_GWay" + (j + 1).ToString()).gameObject.SetActive(true);
                transform.FindChild("Item_GWay" + (j + 1).ToString() + "/sprIcon").GetComponent<UISprite>().spriteName = noInfo.Ways[j].IconName;
                transform.FindChild("Item_GWay" + (j + 1).ToString() + "/Lab_Name").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(noInfo.Ways[j].WayName);
                this.openUIID[j] = noInfo.Ways[j].goWay;
            }
        }

        base.Show();
    }

    public override void Hide()
    {
        ShowGoodIndex = 0;
        ClearUIData();
        ClearReOpenInfo();
        base.Hide();
    }

    public void OpenUITYpe(string strpos)
    {
        int index = 0;
        // The trailing number of the slot name picks the entry: "Item_GWay3" gives 3 and so
        // openUIID[2]. Text that does not parse leaves index at 0, which the next check rejects.
        int.TryParse(strpos.Replace("Item_GWay", string.Empty), out index);

        if (index - 1 >= openUIID.Length || index <= 0)
            return;

        if (openUIID[index - 1] != null)
        {
            openUIID[index - 1].GoWay(0, null);
            Hide();
        }
    }
}
