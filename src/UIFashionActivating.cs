/*
 * Popup for activating or raising the star of one fashion. Show only stores the index and raises
 * the static flag up_activating_show. The next Update clears the flag and calls UpdateInfo, which
 * reads the fashion, the player's owned count and star level. UpdateInfo then sets the flags that
 * the Equip and Activating buttons check. Setting the flag from elsewhere refreshes the popup.
 */
using UnityEngine;

public class UIFashionActivating : MonoBehaviour {
    public static bool up_activating_show = false;
    uint index = 0;

    public void _OnClick(string btnName){
        switch (btnName) {
            case "btnEquip":
                // Equipping needs at least one star.
                if (bHave) {
                    UIRoleFashion.Equip(index);
                }
                else {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(160627));
                }
                break;
            case "btnActivating":
                // Full is checked first and means no next star exists; otherwise the owned count
                // must meet the next star's need.
                if (isFull) {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(2460009));
                }
                else if(!canActivating) {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(2460008));
                }
                else {
                    UIRoleFashion.Activating_StarUp(index);
                }
                break;
            case "btnClose":
                Hide();
                break;
            default:
                break;
        }
    }

    Item_Good item1;
    Item_Good item2;
    UISprite uiStar;

    bool canActivating = false;
    bool isFull = false;
    bool bHave = false;

    bool bInit = false;
    void InitComponent() {
        if (bInit) {
            return;
        }
        bInit = true;

        item1 = transform.FindChild("Item_Goods1").GetComponent<Item_Good>();
        item2 = transform.FindChild("Item_Goods2").GetComponent<Item_Good>();
        uiStar = transform.FindChild("sprStar").GetComponent<UISprite>();
    }

    public void Show(uint fashion_index) {
        InitComponent();

        up_activating_show = true;

        index = fashion_index;

        gameObject.SetActive(true);
    }

    public void Hide() {
        index = 0;

        gameObject.SetActive(false);
    }

    void UpdateInfo() {
        // Before InitComponent has run there are no child references, so nothing is updated.
        if (bInit) {
            FashionInfo fashion = UnitySingleton<DataManager>.Instance.GetFashion(index);

            if (fashion == null) {
                Hide();
                return;
            }
            
            GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods(fashion.GoodsIndex);

            item1.SetData(goods);
            item2.SetData(goods);

            int ownedCount = 0;
            int lv = 0;
            UnitySingleton<PlayerManager>.Instance.MainPlayer.GetFashionState(index, fashion.GoodsIndex, out ownedCount, out lv);

            // The star strip widens by 35 per star, as in the list entries.
            uiStar.SetDimensions(35 * lv, 33);

            canActivating = false;
            isFull = false;
            // For example, lv 2 with 3 owned and a next-star need of 5 shows a red "3/5" on item2
            // and leaves canActivating false; with 5 owned, the count turns green and
            // canActivating becomes true.
            bHave = lv > 0;
            FashionStar star = fashion.GetStar(lv + 1);
            if (star != null) {
                string s = ownedCount + "/" + star.NeedCount;

                if (ownedCount >= star.NeedCount) {
                    s = MyColor.SetColor(s, EMyColor.Green);
                    canActivating = true;
                }
                else {
                    s = MyColor.SetColor(s, EMyColor.Red);
                    canActivating = false;
                }

                item2.SetNumString(s);
            }
            else {
                isFull = true;
            }
        }
    }

    /// <summary>
    /// Polling the flag defers the refresh to a frame after Show, and clearing it means each
    /// request runs once.
    /// </summary>
    void Update() {
        if (up_activating_show) {
            up_activating_show = false;
            UpdateInfo();


            up_activating_show = false;
        }
    }
}
