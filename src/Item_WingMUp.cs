/*
 * Drives one slot that holds an item placed for the wing upgrade. The slot is in one of three
 * states: empty with a tip, locked, or filled with a Goods whose icon, quality frame, star badge
 * and bind mark are drawn. Clicking an empty slot opens the picker with the player's candidates,
 * filtered through UIWingMake.UpGoodList, and passes this slot's position. Clicking a filled slot
 * shows the item tip. PutOut removes the item from UIWingMake's list by ID and then resets the
 * slot to empty.
 */
using UnityEngine;

public class Item_WingMUp : MonoBehaviour
{
    GameObject objTip = null;
    UISprite sprIcon = null;
    UISprite sprQuan = null;
    UISprite sprStar = null;
    GameObject objBind = null;
    GameObject btnPutOut = null;

    Goods gs = null;
    public int GoodQuality = 0;
    public int GoodStepLv = 0;

    GameObject sprLock = null;
    int itemPos = 0;   //道具在左侧的位置
    /// <summary>
    /// ShowEmpty and ShowLock are the only methods that set this flag, and while it is true OnClick
    /// does nothing.
    /// </summary>
    bool isLock = false;
    bool bInit = false;

    public void IntPos(int pos)
    {
        itemPos = pos;
    }

    void InitComopnent()
    {
        if (bInit) {return;}
        bInit = true;

        objTip =  transform.FindChild("Lab_Tip").gameObject;
        sprIcon = transform.FindChild("SprIcon").GetComponent<UISprite>();
        sprQuan = transform.FindChild("sprQuan").GetComponent<UISprite>();
        sprStar = transform.FindChild("SprTL").GetComponent<UISprite>();
        objBind = transform.FindChild("SprBL").gameObject;

        btnPutOut = transform.FindChild("PutEquipOut").gameObject;

        sprLock = transform.FindChild("sprLock").gameObject;
    }

    public void ShowEmpty()
    {
        InitComopnent();
        isLock = false;
        sprLock.SetActive(false);

        objTip.SetActive(true);
        sprIcon.enabled = sprQuan.enabled = false;
        sprStar.enabled = false;
        objBind.SetActive(false);

        btnPutOut.SetActive(false);

        GoodQuality = 0;
        GoodStepLv = 0;

        gs = null;
    }

    public void ShowLock()
    {
        InitComopnent();
        isLock = true;
        objTip.SetActive(false);
        sprLock.SetActive(true);
        sprIcon.enabled = sprQuan.enabled = false;
        sprStar.enabled = false;
        objBind.SetActive(false);
        btnPutOut.SetActive(false);
        GoodQuality = 0;
        GoodStepLv = 0;
        gs = null;
    }

    /// <summary>
    /// A null good falls back to ShowEmpty. If the data lookup by OrgName fails, the tip is already
    /// hidden but the icon, quality and step values keep what they held before.
    /// </summary>
    public void SetGoods(Goods good)
    {
        gs = good;

        if (gs == null)
        {
            ShowEmpty();
            return;
        }
        objTip.SetActive(false);
        GoodsData goodData = UnitySingleton<GoodsManager>.Instance.GetGoods(gs.OrgName);
        if (goodData == null)
        {
            return;
        }
        GoodQuality = goodData.Quality;
        GoodStepLv = goodData.StepLv;
        sprIcon.enabled = sprQuan.enabled = true;
        SetTLStar(goodData.StarLv);
        // The bind mark shows only when the bind-state add-on value is above zero.
        objBind.SetActive(gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_BIND_STATE)>0);
        btnPutOut.SetActive(true);
        sprIcon.spriteName = goodData.IconName;
        Helper.SetGoodQualityName(sprQuan, goodData.Quality);
    }

    /// <summary>
    /// Stars 1 to 3 each pick a sprite. A star of 0 or less hides the badge. Any larger value
    /// enables the badge but keeps the previous sprite name.
    /// </summary>
    void SetTLStar(int star)
    {
        sprStar.enabled = star > 0;
        switch (star)
        {
            case 1: sprStar.spriteName = "Icon_0206"; break;
            case 2: sprStar.spriteName = "Icon_0207"; break;
            case 3: sprStar.spriteName = "Icon_0208"; break;
            default: break;
        }
        if (star > 0)
        {
            sprStar.MakePixelPerfect();
        }
    }

    public void PutOut()
    {
        if (gs != null)
        {
            // The shared list is updated by gs.ID, so this call must come before gs is cleared.
            UIWingMake.DelUpGood(gs.ID);
            gs = null;
        }

        if (gs == null)
        {
            ShowEmpty();
            return;
        }
    }

    void OnClick()
    {
        if (isLock) { return; }
        if (gs == null)
        {
            UIWingSystem.ShowOperate(UIWingOpera.opType.WingMake_Up, UnitySingleton<PlayerManager>.Instance.MainPlayer.GetWingUpEquipList(UIWingMake.UpGoodList), itemPos);
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowGoodsTip(gs);
        }
    }
}
