/*
 * A slot widget that shows one SSEquipServer item, an empty placeholder or a locked state, and
 * takes its display data from GoodsManager. InitComopnent caches the child references once, and
 * every public entry point calls it first, so the slot can be filled before Unity's Start runs.
 * SetGoods fills the slot. PutOut removes the item through UISSHeCheng.DelUpGood and returns the
 * slot to empty. A click on an unlocked, empty slot asks UISSHeCheng to open a pick list for this
 * slot's position, which IntPos must have set beforehand.
 */
using UnityEngine;

public class Item_SSFU : MonoBehaviour
{
    private GameObject objTip;
    private UISprite sprIcon;
    private UISprite sprQuan;
    private UISprite sprStar;
    private GameObject objBind;

    private GameObject btnPutOut;

    private SSEquipServer ssgd;

    public int GoodQuality;
    public int GoodStepLv;

    private GameObject sprLock;

    private UILabel labLv;

    private int itemPos;

    /// <summary>
    /// Stores the position that OnClick passes to UISSHeCheng.ShowPutList; it stays 0 until this is
    /// called.
    /// </summary>
    public void IntPos(int pos)
    {
        itemPos = pos;
    }

    private bool isLock = false;

    private bool bInit;
    /// <summary>
    /// The bInit guard makes this run once. The child names are fixed strings, so if a child is
    /// renamed in the prefab, FindChild returns null and the member access on that line throws.
    /// </summary>
    private void InitComopnent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        objTip = base.transform.FindChild("Lab_Tip").gameObject;
        sprIcon = base.transform.FindChild("SprIcon").GetComponent<UISprite>();
        sprQuan = base.transform.FindChild("sprQuan").GetComponent<UISprite>();
        sprStar = base.transform.FindChild("SprTL").GetComponent<UISprite>();
        objBind = base.transform.FindChild("SprBL").gameObject;
        btnPutOut = base.transform.FindChild("PutEquipOut").gameObject;
        sprLock = base.transform.FindChild("sprLock").gameObject;
        labLv = base.transform.FindChild("Lab_left").GetComponent<UILabel>();
    }

    /// <summary>
    /// ShowEmpty and ShowLock reset the same fields. They differ only in isLock and in which of the
    /// tip child and the lock child is visible.
    /// </summary>
    public void ShowEmpty()
    {
        InitComopnent();
        isLock = false;
        sprLock.SetActive(false);
        objTip.SetActive(true);
        sprQuan.enabled = sprIcon.enabled = false;
        sprStar.enabled = false;
        objBind.SetActive(false);
        btnPutOut.SetActive(false);
        GoodQuality = 0;
        GoodStepLv = 0;
        ssgd = null;
        labLv.text = string.Empty;
    }

    public void ShowLock()
    {
        InitComopnent();
        isLock = true;
        objTip.SetActive(false);
        sprLock.SetActive(true);
        sprQuan.enabled = sprIcon.enabled = false;
        sprStar.enabled = false;
        objBind.SetActive(false);
        btnPutOut.SetActive(false);
        GoodQuality = 0;
        GoodStepLv = 0;
        ssgd = null;
        labLv.text = string.Empty;
    }

    public void SetGoods(SSEquipServer good)
    {
        InitComopnent();
        ssgd = good;
        // A null argument is handled as a request to empty the slot.
        if (ssgd == null)
        {
            ShowEmpty();
            return;
        }
        objTip.SetActive(false);
        GoodsData gd = GoodsManager.Instance.GetGoods((int)ssgd.baseIndex);
        // When the base index has no goods entry, the tip is already hidden but the icon, quality
        // and star sprites keep whatever state they had before.
        if (gd == null)
        {
            return;
        }
        GoodQuality = gd.Quality;
        GoodStepLv = gd.StepLv;
        sprQuan.enabled = sprIcon.enabled = true;
        SetTLStar(gd.StarLv);
        objBind.SetActive(false);
        btnPutOut.SetActive(true);
		sprIcon.spriteName = gd.IconName;
        // For example, intensifyLevel 3 shows "+3", and 0 clears the label.
        if (good.intensifyLevel > 0)
        {
            labLv.text = "+" + good.intensifyLevel.ToString();
        }
        else
        {
            labLv.text = string.Empty;
        }
        Helper.SetGoodQualityName(sprQuan, gd.Quality);
    }

    private void SetTLStar(int star)
    {
        // Stars 1 to 3 select a sprite. Any other positive value enables the sprite but keeps its
        // previous spriteName.
        sprStar.enabled = star > 0;
        switch (star)
        {
            case 1:
                sprStar.spriteName = "Icon_0206";
                break;
            case 2:
                sprStar.spriteName = "Icon_0207";
                break;
            case 3:
                sprStar.spriteName = "Icon_0208";
                break;
        }
        if (star > 0)
        {
            sprStar.MakePixelPerfect();
        }
    }

    public void PutOut()
    {
        if (ssgd != null)
        {
            UISSHeCheng.DelUpGood(ssgd.EquipID);
            ssgd = null;
        }
        // After the first branch ssgd is null, so PutOut ends in ShowEmpty in every case.
        if (ssgd == null)
        {
            ShowEmpty();
            return;
        }
    }

    private void OnClick()
    {
        if (isLock)
        {
            return;
        }
        // A click on a filled slot does nothing here; removing its item goes through PutOut.
        if (ssgd == null)
        {
            UISSHeCheng.ShowPutList(PlayerManager.Instance.MainPlayer.GetSSEquipFoundryList(UISSHeCheng.UpGoodList, UISSHeCheng.CurrChildSetInfo), this.itemPos);
        }
    }
}
