/*
 * Shows one limited-time sale goods row from a SeckillMallGoods record. SetData first runs Init,
 * which finds and caches the child widgets, then fills them and activates the row; Hide
 * deactivates it again.
 */
using UnityEngine;

/// <summary>
/// 限时购物的商品显示
/// </summary>
public class Item_SeckGoods : MonoBehaviour
{
    /// <summary>
    /// 原始数据
    /// </summary>
    public SeckillMallGoods curGoods;
    /// <summary>
    /// 已经初始化
    /// </summary>
    private bool bInit = false;
    /// <summary>
    /// 显示物品
    /// </summary>
    private Item_Good itemGoods;
    /// <summary>
    /// 物品名称
    /// </summary>
    private UILabel labGoodsName;
    /// <summary>
    /// 货币
    /// </summary>
    private UISprite currencyIcon;
    /// <summary>
    /// 原价
    /// </summary>
    private UILabel labPrice;
    /// <summary>
    /// 现价
    /// </summary>
    private UILabel labPriceNow;
    /// <summary>
    /// Vip
    /// </summary>
    private UILabel labVip;
    /// <summary>
    /// 限购
    /// </summary>
    private UILabel labLimit;

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        // The child lookups happen only on the first SetData call; later calls reuse the cached
        // widgets.
        if (bInit)
            return;

        bInit = true;

        itemGoods = transform.FindChild("Item_Goods").GetComponent<Item_Good>();
        labGoodsName = transform.FindChild("LabName").GetComponent<UILabel>();
        currencyIcon = transform.FindChild("SprCurrency").GetComponent<UISprite>();
        labPrice = transform.FindChild("LabPrice").GetComponent<UILabel>();
        labPriceNow = transform.FindChild("LabPriceNow").GetComponent<UILabel>();
        labVip = transform.FindChild("LabVip").GetComponent<UILabel>();
        labLimit = transform.FindChild("LabLimit").GetComponent<UILabel>();
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="goodInfo"></param>
    public void SetData(SeckillMallGoods goodInfo)
    {
        Init();

        curGoods = goodInfo;

        GoodsData goodData = GoodsManager.Instance.GetGoods((int)goodInfo.nGoodsIndex);
        // curGoods is already replaced here, but the row keeps its previous display and
        // visibility.
        if ( goodData == null )
            return;

        itemGoods.SetData(goodData, goodInfo.nGoodsCount,false );
        labGoodsName.text = goodData.GetName();
        currencyIcon.spriteName = GameCurrency.GetCurrencyIcon(goodInfo.nPriceType);
        // The original price is wrapped in NGUI's [s] strikethrough markup, while the current
        // price is shown plain.
        labPrice.text = string.Format("[s]{0}[/s]", goodInfo.nOrigPrice);
        labPriceNow.text = goodInfo.nNowPrice.ToString();
        // Cleared first so a reused row loses an earlier VIP text when this goods has no VIP
        // requirement.
        labVip.text = string.Empty;
        if (goodInfo.nVipLimit > 0)
        {
            labVip.text = string.Format(DataManager.Instance.GetString(150281), goodInfo.nVipLimit);
            labVip.color = goodInfo.nVipLimit <= MyVip.VipRealLV ? Color.green : Color.red;
        }
        // String 531905 gets the player's remaining count first and the server's remaining count
        // second.
        labLimit.text = string.Format(DataManager.Instance.GetString(531905), goodInfo.nPlayerRemainCount, goodInfo.nServerRemainCount);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
