/*
 * Fills one daily sign-in reward cell. SetRewardData looks up the child widgets, writes the day
 * and VIP texts, then resolves the goods by index and either shows its icon and quality frame or
 * hides them when no goods is found. OnClick opens a goods tip for the goods that the last
 * SetRewardData stored. ClearData blanks the widgets and drops that goods, so later clicks do
 * nothing.
 */
using UnityEngine;
/// <summary>
/// 每日签到的条目
/// </summary>
public class Item_DayWelfare : MonoBehaviour
{
    bool bInit = false;
    UISprite sprIcon = null;
    UISprite sprQuan = null;

    UILabel labDay = null;
    UILabel labNum = null;
    GameObject objGet = null;

    GoodsData gdata = null;

    void InitComponent()
    {
        if(bInit)
        {
            return;
        }
        // Each lookup is a fixed child path under this cell; a missing child makes GetComponent or
        // gameObject fail here.
        sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
        sprQuan = transform.FindChild("sprQua").GetComponent<UISprite>();
        labDay = transform.FindChild("Lab_Day").GetComponent<UILabel>();
        labNum = transform.FindChild("Lab_GNum").GetComponent<UILabel>();
        objGet = transform.FindChild("objGet").gameObject;
    }


    /// <summary>
    /// 显示图标信息
    /// </summary>
    /// <param name="reward"></param>
    public void SetRewardData(SignDayReward reward, int day, bool bget)
    {
        InitComponent();
        labDay.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(190602), day.ToString());
        // The VIP line stays empty when ucVipLevel is 0 or below; otherwise string 102030 gets the
        // level and nFactor converted by NumToChinese.
        transform.FindChild("Lab_Vip").GetComponent<UILabel>().text = reward.ucVipLevel <= 0 ? string.Empty : string.Format(UnitySingleton<DataManager>.Instance.GetString(102030),reward.ucVipLevel, MySingleton<Helper>.Instance.NumToChinese(reward.nFactor));
        
        // Re-enabled on every call because ClearData or an earlier missing goods may have switched
        // these sprites off.
        sprIcon.enabled = true;
        sprQuan.enabled = true;

        // A count of 1 or less shows nothing, so 1 gives a blank label and 3 gives "3".
        labNum.text = reward.nGoodsNum <= 1 ? string.Empty : reward.nGoodsNum.ToString();        
        objGet.SetActive(bget);

       gdata = UnitySingleton<GoodsManager>.Instance.GetGoods((int)reward.nGoodsIndex);
        // When the index resolves to no goods, the icon, frame and count are all cleared,
        // overriding the values set above.
        if (gdata == null)
        {
            sprIcon.enabled = false;
            sprQuan.enabled = false;
            labNum.text = string.Empty;
        }
        else
        {
            sprIcon.spriteName = gdata.IconName;
            Helper.SetGoodQualityName(sprQuan, gdata.Quality);
        }
    }

    /// <summary>
    /// 更新
    /// </summary>
    public void UpdateState(bool bshow)
    {
        objGet.SetActive(true);
    }

    void OnClick()
    {
        // gdata is null after ClearData or when the goods lookup failed, and then a click opens no
        // tip.
        if(gdata != null)
        {
            UnitySingleton<UIManager>.Instance.ShowGoodsTip(gdata, GoodsPosType.OtherDefault, null);
        }
    }


    public void ClearData()
    {
        InitComponent();
        labDay.text = string.Empty;
        sprQuan.enabled = false;
        sprIcon.enabled = false;
        labNum.text = string.Empty;
        transform.FindChild("Lab_Vip").GetComponent<UILabel>().text = string.Empty;
        objGet.SetActive(false);
        gdata = null;
    }
}
