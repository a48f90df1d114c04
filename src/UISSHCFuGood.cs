/*
 * Shows a scrolling chooser of equipment rows that reuses five row objects. Other code fills the
 * static showList and itemPos before ShowData runs. Init caches the scroll components under the
 * "Pan" child and the five rows, and hooks the wrap content's item callback. ShowData binds the
 * first rows, spaces them 100 units apart, resets the scroll position and activates the panel. As
 * the list scrolls, OnInitializeItem rebinds each recycled row to the list entry at the absolute
 * value of its real index.
 */
using UnityEngine;
using System.Collections.Generic;


public class UISSHCFuGood : MonoBehaviour
{
    /// <summary>
    /// Number of physical row objects; longer lists scroll by rebinding these rows instead of
    /// creating more.
    /// </summary>
    private const int MAXFC = 5;
    bool bInit = false;
    public static int itemPos;
    private UIMyWrapContent uiWrap;
    private SpringPanel springP;
    private UIScrollView uiScrollViewSe;
    private UIPanel panelSe;
    /// <summary>
    /// Rows are found by the names "Pan/Item_EquFoC1" to "5", so a row's array slot is its name
    /// suffix minus one, which OnInitializeItem relies on.
    /// </summary>
    private Item_SSHCgood[] item_EquFoC = new Item_SSHCgood[MAXFC];
    void Init()
    {
        if (bInit)
            return;
        bInit = true;

        uiWrap = transform.FindChild("Pan").GetComponent<UIMyWrapContent>();
        springP = transform.FindChild("Pan").GetComponent<SpringPanel>();
        uiScrollViewSe = transform.FindChild("Pan").GetComponent<UIScrollView>();
        panelSe = transform.FindChild("Pan").GetComponent<UIPanel>();

        for (int i = 0; i < MAXFC; i++ )
        {
            item_EquFoC[i] = transform.FindChild("Pan/Item_EquFoC"+(i+1)).GetComponent<Item_SSHCgood>();
        }
        uiWrap.onInitializeItem = OnInitializeItem;
    }
    //打开UI
    public void ShowData()
    {
        Init();
        // The wrap content counts real indices down from 0, so with maxIndex 0 this gives one slot
        // per entry; for example, 7 entries give indices 0 to -6.
        uiWrap.minIndex = 1 - showList.Count;
        if (showList.Count > MAXFC)
        {
            uiWrap.maxIndex = 0;
            uiWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MAXFC; i++)
            {
                 item_EquFoC[i].SetData(showList[i]);
                 item_EquFoC[i].transform.localPosition = new Vector3(0, 0 - i * 100, 0);
            }
        }
        else
        {
            uiWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MAXFC; i++)
            {
                item_EquFoC[i].transform.localPosition = new Vector3(0, 0 - i * 100, 0);
                if (i >= showList.Count)
                {
                    item_EquFoC[i].Hide();
                    continue;
                }
                item_EquFoC[i].SetData(showList[i]);
            }
        }
        // The spring is turned off before ResetPosition so that leftover spring motion does not
        // move the panel after the reset.
        springP.enabled = false;
        uiScrollViewSe.ResetPosition();
        panelSe.transform.localPosition = new Vector3(0, 74, 0);
        panelSe.clipOffset = new Vector2(0,0);
        gameObject.SetActive(true);
    }
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (go.name.StartsWith("Item_EquFoC"))
        {
            int eqIndex = 0;
            // Gets the row slot from the object name: "Item_EquFoC3" parses to 3, which is array
            // slot 2.
            int.TryParse(go.name.Replace("Item_EquFoC",string.Empty),out eqIndex);
            // Real indices are zero or negative, so their absolute value is the list position; a
            // position past the last entry hides the row.
            int index = Mathf.Abs(realIndex);
            if (index > showList.Count - 1)
            {
                item_EquFoC[eqIndex - 1].Hide();
                return;
            }
            item_EquFoC[eqIndex - 1].SetData(showList[index]);
        }
    }
    /// <summary>
    /// UISSHeCheng.ShowPutList replaces this whole list reference before the chooser is shown.
    /// </summary>
    public static List<SSEquipServer> showList = new List<SSEquipServer>();
    /// <summary>
    /// 关闭UI
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
