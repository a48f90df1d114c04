/*
 * Presents one prayer offering with its price, icon and texts, and handles buying it. SetData
 * caches the offering's index, price type and price. Buy first checks that prayers remain. Coupon
 * prices go through a confirmation flow from the UI manager; other currencies are checked locally.
 * Only after that is the prayer message sent with the cached index.
 */
using UnityEngine;

public class Item_TradeSacrifice : MonoBehaviour {

    private UISprite sprPrice = null;
    private UISprite sprIcon = null;
    private UILabel labName = null;
    private UILabel labPrice = null;
    private UILabel labTip = null;
    private UILabel labFun = null;

    private bool bInit = false;

    private int mPrice = 0;

    private int mPriceType = 0;

    private int curPayIndex = 0;

    void InitComponent()
    {
        if (bInit == true)
            return;
        bInit = true;
        sprPrice = gameObject.transform.FindChild("sprCost").GetComponent<UISprite>();
        sprIcon = gameObject.transform.FindChild("icon").GetComponent<UISprite>();
        labName = gameObject.transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labPrice = gameObject.transform.FindChild("Lab_Cost").GetComponent<UILabel>();
        labTip = gameObject.transform.FindChild("Lab_Tip").GetComponent<UILabel>();
        labFun = gameObject.transform.FindChild("Lab_Fun").GetComponent<UILabel>();
    }

    public void SetData(TPrayGInfo tpgi)
    {
        InitComponent();
        sprPrice.spriteName = GameCurrency.GetCurrencyIcon(tpgi.PriceType);
        labPrice.text = tpgi.Price.ToString();
        sprIcon.spriteName = tpgi.sprIcon;
        labName.text = UnitySingleton<DataManager>.Instance.GetString(tpgi.NameIndex);
        labTip.text = UnitySingleton<DataManager>.Instance.GetString(tpgi.TipIndex);
        labFun.text = UnitySingleton<DataManager>.Instance.GetString(tpgi.LabTip);
        curPayIndex = tpgi.index;
        mPriceType = tpgi.PriceType;
        mPrice = tpgi.Price;
    }

    /// <summary>
    /// An index of 0 sends nothing, so an item that never received data cannot trigger a prayer.
    /// </summary>
    private void _SendBuyMsg()
    {
        if (curPayIndex != 0)
        {
            MSGC2S_FAMILY_PRAY buyMsg = new MSGC2S_FAMILY_PRAY();
            buyMsg.prayType = (byte)curPayIndex;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(buyMsg));
        }
    }

    public void Buy()
    {
        // This runs before any price check, so with no prayers left the player sees the refusal
        // tip even when they could pay.
        if (UnitySingleton<TradeManager>.Instance.HavePrayBunNum() == false)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100623));
            return;
        }
        if (mPriceType == (int)EMoneyList.EML_COUPONS)
        {
            // For coupon prices, _SendBuyMsg is passed to the UI manager as a callback. The
            // message goes out only if that flow invokes it.
            UnitySingleton<UIManager>.Instance.TryGoodsTip_Coupon(mPrice, 100575, KeyType.Carriage, _SendBuyMsg);
        }
        else
        {
            if (GameCurrency.GetCurrencyEnough((EMoneyList)mPriceType,mPrice) == true)
            {
                _SendBuyMsg();
                return;
            }
            else
            {
                // When the player is short of the currency, the UI shows a tip for the goods index
                // mapped from the price type, and nothing is sent.
                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex(mPriceType));
                return;
            }
        }
    }
}
