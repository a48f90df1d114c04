/*
 * Shows one upgrade material slot. SetData fills the icon, quality frame, owned/needed count and
 * ratio text from an ElderUpGood, then shows the slot. RefreshCount later re-reads the owned count
 * against the stored requirement. Hide clears the good index and deactivates the slot. isEnough is
 * recomputed in both SetData and RefreshCount, so callers can read it after either one.
 */
using UnityEngine;

public class ItemElderChoseBook : MonoBehaviour {

    UILabel labNum;
    UILabel labRadio;
    UISprite sprIcon;
    UISprite sprQuan;
    /// <summary>
    /// Zero means no material is loaded: RefreshCount returns early in that state, and Hide resets
    /// the index to zero.
    /// </summary>
    public int curGoodIndex = 0; 
    public int mPos = 0;    //选的是第几个材料库位
    private bool bInit = false;
    public bool isEnough = false;
    int NeedCount = 0;

    void InitComponet()
    {
        // Child lookups run only once per instance; SetData calls this before it touches any label
        // or sprite.
        if (bInit) return;
        bInit = true;
        labNum = transform.FindChild("LabNum").GetComponent<UILabel>();
        labRadio = transform.FindChild("LabRadio").GetComponent<UILabel>();
        sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
        sprQuan = transform.FindChild("sprQuan").GetComponent<UISprite>();
    }

    public void SetData(ElderUpGood eug)
    {
        InitComponet();
        curGoodIndex = eug.GoodIndex;
        GoodsData good =UnitySingleton<GoodsManager>.Instance.GetGoods(eug.GoodIndex);
        if(good != null)
        {
            sprIcon.spriteName = good.IconName;
            Helper.SetGoodQualityName(sprQuan, good.Quality);
        }
        uint myCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(curGoodIndex);
        NeedCount = eug.UpStuffCount;
        isEnough = myCount >= NeedCount;

        labNum.text = myCount+"/"+NeedCount;
        labNum.color = !isEnough ? Color.red : Color.white;
        // UpaDDStuffRatio is divided by 100 and truncated before formatting, so 2550 becomes 25.
        labRadio.text =string.Format(UnitySingleton<DataManager>.Instance.GetString(501044),(int)(eug.UpaDDStuffRatio/100.0f));
        gameObject.SetActive(true);
    }

    public void RefreshCount()
    {
        if (curGoodIndex == 0) return;
        uint myCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(curGoodIndex);
        isEnough = myCount >= NeedCount;
        labNum.text = myCount + "/" + NeedCount;
        labNum.color = !isEnough ? Color.red : Color.white;
    }

    public void Hide()
    {
        curGoodIndex = 0; 
        gameObject.SetActive(false);
    }
}
