/*
 * Shows up to six route entries for an item, driven by a list of route IDs given as strings.
 */
using UnityEngine;

public class UIGoodsWay : MonoBehaviour {

    bool bInit = false;
    ItemGWayInfo[] items = new ItemGWayInfo[6];
    private void InitComponent() {
        if (bInit) {
            return;
        }
        bInit = true;
        for (int i = 0; i < 6; i++) {
            items[i] = transform.FindChild("ObjGo/Item_GoWay" + (i + 1)).GetComponent<ItemGWayInfo>();
        }
    }

    /// <summary>
    /// 显示物品途径
    /// </summary>
    public void ShowLinkWay() {
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// 关闭物品途径
    /// </summary>
    public void HideLinkWay() {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 展示物品途径
    /// </summary>
    public void SetData(string[] showL) {
        InitComponent();
        // A null list returns after init without touching the entries, so they keep what they
        // showed before.
        if (showL == null) {
            return;
        }
        for (int i = 0; i < 6; i++) {
            if (i < showL.Length) {
                int showId = 0;
                // An entry is hidden when its string does not parse, parses to zero or below, or
                // lies past the list end. For example, {"12","x"} shows one entry and hides five.
                int.TryParse(showL[i], out showId);
                if (showId > 0) {
                    items[i].SetData(UnitySingleton<DataManager>.Instance.GetLinkInfoById(showId));
                    continue;
                }
            }
            items[i].Hide();
        }
    }
}
