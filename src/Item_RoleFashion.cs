/*
 * Drives one fashion entry in a list. SetData looks up the fashion by index and works out a
 * numeric state. That state comes either from the buy view or from the main player's fashion
 * state, and it can be raised to 1 when enough pieces are owned for the next star. SetData then
 * shows the goods icon with an owned/needed count and turns on the button or label group for that
 * state. Clicks forward FashionIndex to UIRoleFashion.
 */
using UnityEngine;

public class Item_RoleFashion : MonoBehaviour {
    bool bInit = false;

    /// <summary>
    /// Display state set by SetState and SetData and read by SetBtnState: 0 none, 1 activate, 2
    /// equip, 3 unequip plus equipped marker, 10 buy, 11 acquisition text.
    /// </summary>
    int state = 0;

    /// <summary>
    /// Owned piece count and current star level, filled by GetFashionState and reset to 0 at the
    /// start of SetState.
    /// </summary>
    int own_num = 0;
    int star_lv = 0;

    public uint FashionIndex = 0;

    FashionInfo fashionInfo;

    GameObject objNone;

    GameObject btnActiving;
    GameObject btnEquip;
    GameObject btnUnEquip;
    GameObject objBuy;

    UILabel labPrice;
    UISprite spPriceType;

    UILabel labOutput;

    GameObject hasEquip;

    UILabel labName;

    UISprite uiStar;

    Transform tranCheck;

    Item_Good item;

    /// <summary>
    /// Looks children up by path once. The bInit guard makes repeated calls free, so Hide and
    /// SetData both call it before touching any child reference.
    /// </summary>
    void InitComponent() {
        if (bInit) {
            return;
        }
        bInit = true;

        item = transform.FindChild("Item_Goods").GetComponent<Item_Good>();

        objNone = transform.FindChild("objNone").gameObject;

        btnActiving = transform.FindChild("btnActivating").gameObject;
        btnEquip = transform.FindChild("btnEquip").gameObject;
        btnUnEquip = transform.FindChild("btnUnEquip").gameObject;
        objBuy = transform.FindChild("objBuy").gameObject;

        labPrice = transform.FindChild("objBuy/labGem").GetComponent<UILabel>();
        spPriceType = transform.FindChild("objBuy/spGem").GetComponent<UISprite>();

        labOutput = transform.FindChild("labOutput").GetComponent<UILabel>();

        hasEquip = transform.FindChild("sprEquip").gameObject;

        labName = transform.FindChild("labName").GetComponent<UILabel>();
        uiStar = transform.FindChild("sprStar").GetComponent<UISprite>();

        tranCheck = transform.FindChild("check").transform;

    }
    
    public void SetCheck() {

        if (UIRoleFashion.IsSelected(FashionIndex)) {
            tranCheck.gameObject.SetActive(true);
        }
        else {
            tranCheck.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A hidden item keeps state 0 and FashionIndex 0, so SetCheck then reports the selection for
    /// index 0.
    /// </summary>
    public void Hide() {
        InitComponent();
        gameObject.SetActive(false);

        state = 0;
        FashionIndex = 0;
        SetCheck();
    }

    public void SetData(uint fashion_index) {
        InitComponent();

        // An unknown index hides the item instead of leaving stale data visible.
        fashionInfo = UnitySingleton<DataManager>.Instance.GetFashion(fashion_index);

        if (fashionInfo == null) {
            Hide();
            return;
        }

        FashionIndex = fashionInfo.Index;

        SetCheck();


        gameObject.SetActive(true);

        SetState();

        GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods(fashionInfo.GoodsIndex);

        item.SetData(goods, 0);

        // A count is shown only when pieces are owned, measured against the need of the next star.
        // For example, star_lv 2, own_num 3 and NeedCount 5 give a red "3/5". With own_num 5 it is
        // a green "5/5", and state is overridden to 1 so the activate button appears. With no next
        // star, the count and state are left untouched.
        if (own_num > 0) {
            FashionStar star = fashionInfo.GetStar(star_lv + 1);

            if (star != null) {
                string s = own_num + "/" + star.NeedCount;

                if (own_num >= star.NeedCount) {
                    state = 1;
                    s = MyColor.SetColor(s, EMyColor.Green);
                }
                else {
                    s = MyColor.SetColor(s, EMyColor.Red);
                }

                item.SetNumString(s);
            }
        }

        SetBtnState();

        labName.text = goods.GetName();

        // Star strip width grows by 35 per star: star_lv 3 gives 105 by 33, and star_lv 0
        // collapses it to zero width.
        uiStar.SetDimensions(35 * star_lv, 33);
    }

    void SetState() {
        if (fashionInfo == null) {
            return;
        }

        own_num = 0;
        star_lv = 0;
        // In the buy view the player's ownership is not queried, so own_num stays 0 and no count
        // is shown.
        if (UIRoleFashion.ShowBuyInfo == 1) {
            if (fashionInfo.CanBuy == 1) {
                state = 10;
            }
            else {
                state = 11;
            }
        }
        else {
            state = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetFashionState(FashionIndex, fashionInfo.GoodsIndex, out own_num, out star_lv);
        }
    }

    /// <summary>
    /// Everything is switched off first so only the current state's objects stay visible; an
    /// unknown state leaves all of them hidden.
    /// </summary>
    void SetBtnState() {
        objNone.SetActive(false);
        btnActiving.SetActive(false);
        btnEquip.SetActive(false);
        btnUnEquip.SetActive(false);

        hasEquip.SetActive(false);

        objBuy.SetActive(false);
        labOutput.text = string.Empty;

        switch (state) {
            case 0:
                objNone.SetActive(true);
                break;
            case 1:
                btnActiving.SetActive(true);
                break;
            case 2:
                btnEquip.SetActive(true);
                break;
            case 3:
                btnUnEquip.SetActive(true);
                hasEquip.SetActive(true);
                break;
            case 10:
                objBuy.SetActive(true);
                labPrice.text = fashionInfo.Price.ToString();
                spPriceType.spriteName = GameCurrency.GetCurrencyIcon(fashionInfo.PriceType);
                break;
            case 11:
                labOutput.text = UnitySingleton<DataManager>.Instance.GetString(fashionInfo.GetWay);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// btnName is the clicked child's name; the activate popup is skipped when no UIRoleFashion
    /// instance exists.
    /// </summary>
    public void _OnClick(string btnName){
        switch (btnName) {
            case "btnEquip":
                UIRoleFashion.Equip(FashionIndex);
                break;
            case "btnUnEquip":
                UIRoleFashion.UnEquip(FashionIndex);
                break;
            case "btnActivating":
                if (UIRoleFashion.Instance != null) {
                    UIRoleFashion.Instance.ShowActivating(FashionIndex);
                }
                break;
            case "btnBuy":
                UIRoleFashion.Buy(FashionIndex);
                break;
            default:
                break;
        }
    }
}
