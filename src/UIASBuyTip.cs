/*
 * Buy confirmation panel of the activity shop. ShowUI snapshots each nonzero price together with
 * the player's owned amount of that currency, then draws totals for the chosen count, in red where
 * the player is short. _SendMsg re-checks that snapshot and only then sends the buy request, so
 * ShowUI must run before it. Price currency types and the activity id come from the static mMsg.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIASBuyTip : MonoBehaviour
{
    public static MSGS2C_ACTIVITYSHOPOPEN mMsg = new MSGS2C_ACTIVITYSHOPOPEN();

    private bool bInit = false;

    private GameObject objadd;

    private GameObject objPrice;

    private UILabel labState;

    private UISprite[] spr_priceIcon = new UISprite[2];
    private UILabel[] lab_priceValue = new UILabel[2];

    private byte lindex;

    private uint goodId;
    private uint goodNum;

    private List<int> priceValues = new List<int>();
    /// <summary>
    /// Parallel to priceValues: entry i is the owned count of the currency charged at
    /// priceValues[i], taken when ShowUI ran.
    /// </summary>
    private List<uint> playerPriceValues = new List<uint>();


    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        objadd = this.transform.FindChild("Spr_Add").gameObject;
        objPrice = this.transform.FindChild("NeedPrice2").gameObject;
        labState = this.transform.FindChild("Lab_state").GetComponent<UILabel>();

        for (int i = 0; i < 2; i++)
        {
            spr_priceIcon[i] = this.transform.FindChild("NeedPrice" + (i + 1) + "/Icon").GetComponent<UISprite>();
            lab_priceValue[i] = this.transform.FindChild("NeedPrice" + (i + 1) + "/Lab_value").GetComponent<UILabel>();
        }
    }

    /// <summary>
    /// value is the number of goods to buy, and the totals below are per-unit prices times value.
    /// </summary>
    public void ShowUI(ActiveShopGood info,uint value)
    {
        Init();
        this.gameObject.SetActive(true);
        GoodsData data = UnitySingleton<GoodsManager>.Instance.GetGoods((int)info.dwGoodsIndex);
        lindex = info.lIdx;
        goodId = info.dwGoodsIndex;
        goodNum = value;
        List<GoodsData> goodsDatas = new List<GoodsData>();
        goodsDatas.Clear();

        priceValues.Clear();
        playerPriceValues.Clear();


        // Each nonzero price adds one entry to all three lists at once, which keeps their indexes
        // aligned.
        if (info.pricenum1 > 0)
        {
            GoodsData data1 = new GoodsData();
            data1 = UnitySingleton<GoodsManager>.Instance.GetGoods((int)mMsg.GoodsPriceType1);
            uint ownedCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(data1.GoodsName);
            priceValues.Add(info.pricenum1);
            goodsDatas.Add(data1);
            playerPriceValues.Add(ownedCount);
        }

        if (info.pricenum2 > 0)
        {
            GoodsData data2 = new GoodsData();
            data2 = UnitySingleton<GoodsManager>.Instance.GetGoods((int)mMsg.GoodsPriceType2);
            uint ownedCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(data2.GoodsName);
            priceValues.Add(info.pricenum2);
            goodsDatas.Add(data2);
            playerPriceValues.Add(ownedCount);
        }

        if (info.pricenum3 > 0)
        {
           GoodsData data3 = new GoodsData();
           data3 = UnitySingleton<GoodsManager>.Instance.GetGoods((int)mMsg.GoodsPriceType3);
           uint ownedCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(data3.GoodsName);
           priceValues.Add(info.pricenum3);
           goodsDatas.Add(data3);
           playerPriceValues.Add(ownedCount);
        }

        for (int i = 0; i < 2; i++)
        {
            if (i < goodsDatas.Count)
            {
                spr_priceIcon[i].spriteName = goodsDatas[i].IconName;
            }
            if (i < priceValues.Count)
            {
                // int times uint is evaluated as long in C#, so the total cannot wrap in uint.
                // Example: price 20, value 3 gives 60; owning 50 shows "60" in red, owning 60
                // shows it plainly.
                if (playerPriceValues[i] >= (priceValues[i] * value ))
                {
                    lab_priceValue[i].text = (priceValues[i] * value).ToString();
                }
                else
                {
                    lab_priceValue[i].text = MyColor.SetColor((priceValues[i] * value).ToString(),EMyColor.Red);
                }
            }
        }

        // The format is filled with the goods name, coloured by its quality, and the chosen count.
        labState.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900262), MyColor.SetColor(UnitySingleton<DataManager>.Instance.GetString(data.TextName), (EMyColor)data.Quality), value);

        objadd.SetActive(priceValues.Count >= 2);
        objPrice.SetActive(priceValues.Count >= 2);
    }

    /// <summary>
    /// Only the first two collected prices are checked, matching the two drawn slots. The owned
    /// counts are the ones stored by ShowUI, not re-read here. If any is short, a system tip is
    /// shown and nothing is sent.
    /// </summary>
    public void _SendMsg()
    {
        for (int i = 0; i < 2;i++)
        {
            if (i < priceValues.Count)
            {
                if (playerPriceValues[i] < (priceValues[i] * goodNum))
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900261));
                    return;
                }
            }
        }
        MSGC2S_ACTIVITYSHOPBUY sentMsg = new MSGC2S_ACTIVITYSHOPBUY();
        sentMsg.nACTIVITYID = mMsg.nACTIVITYID;
        sentMsg.lIdx = lindex;
		sentMsg.dwGoodsIndex = goodId;
        sentMsg.dwAmount = goodNum;
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_ACTIVITYSHOPBUY>(sentMsg);
    }



    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

}
