/*
 * One foundry input slot, shown in one of three states: empty, locked, or holding a piece of
 * equipment. ShowEmpty and ShowLock hide the item visuals and zero the exposed quality and step
 * level. SetGoods fills icon, quality frame, star badge and bind marker from the goods table, and
 * exposes quality and step level for other code to read. Clicking an empty slot opens the put list
 * for this slot's position. Clicking a filled slot opens the goods tip. PutOut removes the goods
 * from UIEquFoundry by ID and returns the slot to empty.
 */
using UnityEngine;

public class Item_FoundryUp : MonoBehaviour
{
    private GameObject objTip;
    private UISprite sprIcon;
    private UISprite sprQuan;
    private UISprite sprStar;
    private GameObject objBind;
    private GameObject btnPutOut;
    private Goods gs;

    /// <summary>
    /// Public copies of the placed item's table quality and step level, reset to 0 whenever the
    /// slot is emptied or locked.
    /// </summary>
    public int GoodQuality = 0;
    public int GoodStepLv = 0;

    private GameObject sprLock;

    /// <summary>
    /// Slot position given by IntPos and passed to ShowPutList, so the chosen goods go back to this
    /// slot.
    /// </summary>
    private int itemPos = 0;

    public void IntPos(int pos)
    {
        itemPos = pos;
    }

    /// <summary>
    /// While locked, OnClick does nothing.
    /// </summary>
    private bool isLock = false;
    private bool bInit = false;

    public Item_FoundryUp()
    {

    }

    /// <summary>
    /// Looks up the child widgets once. SetGoods with a non-null item does not call this itself, so
    /// ShowEmpty or ShowLock must have run first.
    /// </summary>
    private void InitComopnent()
    {
        if (bInit)
            return;
        bInit = true;

        objTip = transform.FindChild("Lab_Tip").gameObject;
        sprIcon = transform.FindChild("SprIcon").GetComponent<UISprite>();
        sprQuan = transform.FindChild("sprQuan").GetComponent<UISprite>();
        sprStar = transform.FindChild("SprTL").GetComponent<UISprite>();
        objBind = transform.FindChild("SprBL").gameObject;
        btnPutOut = transform.FindChild("PutEquipOut").gameObject;

        sprLock = transform.FindChild("sprLock").gameObject;
    }

    /// <summary>
    /// 显示未放置装备
    /// </summary>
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

    /// <summary>
    /// 显示锁定
    /// </summary>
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
    /// 设置装备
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

        // If the goods table has no entry, the method stops here: the tip is hidden, gs stays set,
        // and the icons and quality fields keep their earlier values.
        GoodsData oneGoodData = UnitySingleton<GoodsManager>.Instance.GetGoods(gs.OrgName);
        if (null == oneGoodData)
        {
            return;
        }

        GoodQuality = oneGoodData.Quality;
        GoodStepLv = oneGoodData.StepLv;

        sprIcon.enabled = sprQuan.enabled = true;

        SetTLStar(oneGoodData.StarLv);

        // The bind marker shows only when the bind-state add-on value is above 0.
        objBind.SetActive(gs.GetAddValue(EGOODS_ADDON_PRO.EGAP_BIND_STATE) > 0);

        btnPutOut.SetActive(true);

        sprIcon.spriteName = oneGoodData.IconName;

        Helper.SetGoodQualityName(sprQuan, oneGoodData.Quality);

    }


    /// <summary>
    /// 设置星级图标
    /// </summary>
    private void SetTLStar(int star)
    {
        // Only stars 1, 2 and 3 map to a sprite name. A star of 0 or less hides the badge.
        sprStar.enabled = star > 0;
        switch (star)
        {
            case 1:
                {
                    sprStar.spriteName = "Icon_0206";
                }
                break;
            case 2:
                {
                    sprStar.spriteName = "Icon_0207";
                }
                break;
            case 3:
                {
                    sprStar.spriteName = "Icon_0208";
                }
                break;
        }

        // Resizes the badge to the native size of the sprite just chosen.
        if (star > 0)
            sprStar.MakePixelPerfect();
    }

    /// <summary>
    /// With goods present, the item is removed from UIEquFoundry's up list by ID. Either way the
    /// slot ends up empty.
    /// </summary>
    public void PutOut()
    {
        if (gs != null)
        {
            UIEquFoundry.DelUpGood(gs.ID);
            gs = null;
        }

        if (gs == null)
        {
            ShowEmpty();
            return;
        }

    }

    private void OnClick()
    {
        if (isLock)
            return;

        if (gs == null)
        {
            // The candidate list is built from the goods already placed (UpGoodList) and the
            // current set info, so the picker can offer items that suit this slot.
            UIEquFoundry.ShowPutList(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEqueFoundryList(UIEquFoundry.UpGoodList,UIEquFoundry.CurrChildSetInfo),itemPos);
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowGoodsTip(gs, GoodsPosType.OtherDefault);
        }
    }

}
