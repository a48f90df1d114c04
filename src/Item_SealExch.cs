/*
 * Fills one seal exchange row from a SealExchangeInfo and decides what its exchange action does.
 * SetData caches the child widgets once through Init and shows the offered goods, the required
 * goods, a level or equipment hint and the owned/needed count. It also stores a state in
 * canExchange. SendExchangeMsg reads that state: a level that is too low or too few goods only
 * shows a tip, and only the ready state sends the exchange message with the stored id.
 */
using UnityEngine;

/// <summary>
/// 封印兑换
/// </summary>
public class Item_SealExch : MonoBehaviour
{
    bool bInit = false;
    UILabel labName;
    UILabel labDes;
    UILabel labNum;
    Item_Good endGoods;
    Item_Good startGoods;
    UISprite exchange;
   
    /// <summary>
    /// canExchange is 0 when the level is below LvLimits, 1 when the level is met but bChangeEnough
    /// is not 1, and 2 when the exchange is ready; SendExchangeMsg switches on this value.
    /// </summary>
    int canExchange = 0;
    int ExchangeGoodsID = 0;
    string ExchangeGoodsName = string.Empty;

    void Init()
    {
        // This guard makes the FindChild lookups run once per object, even though SetData calls
        // Init every time.
        if (bInit)
        {
            return;
        }
        bInit = true;
        labName = transform.FindChild("LabName").GetComponent<UILabel>();
        labDes = transform.FindChild("LabDes").GetComponent<UILabel>();
        labNum = transform.FindChild("LabNum").GetComponent<UILabel>();
        endGoods = transform.FindChild("EndGoods").GetComponent<Item_Good>();
        startGoods = transform.FindChild("StartGoods").GetComponent<Item_Good>();
        exchange = transform.FindChild("BtnExchange/bg").GetComponent<UISprite>();
    }
        

    public void SetData(SealExchangeInfo info)
    {
        Init();
        GoodsData exchangeGoodsD = UnitySingleton<GoodsManager>.Instance.GetGoods(info.GetMyGoodsID);
        // Either missing goods returns before gameObject.SetActive(true) and before any widget is
        // filled.
        if (exchangeGoodsD == null)
        {
            return;
        }
        ExchangeGoodsID = info.q_id;
        GoodsData myGoodsD = UnitySingleton<GoodsManager>.Instance.GetGoods(info.NeedGoodsID);
        if (myGoodsD == null)
        {
            return;
        }
        endGoods.SetData(exchangeGoodsD);
        startGoods.SetData(myGoodsD);
        labName.text = exchangeGoodsD.GetName();
        ExchangeGoodsName = myGoodsD.GetName();
        // The button sprite is reset on every call, so a reused row loses a previous entry's ready
        // look unless the new entry is ready too.
        exchange.spriteName = "button_26";
        // Example: player level 40 with LvLimits 50 formats string 531403 with 50 and leaves
        // canExchange at 0.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < info.LvLimits)
        {
            labDes.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531403), info.LvLimits);
            canExchange = 0;
        }
        else
        {
            if(info.bChangeEnough == 1)
            {
                //直接兑换
                exchange.spriteName = "button_24";
                canExchange = 2;
            }
            else
            {
                canExchange = 1;
            }

            var equip = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipment((EQUIP_POS)info.Equip_Pos);
            if (equip == null)
            {
                labDes.text = UnitySingleton<DataManager>.Instance.GetString(531401);
            }
            else
            {
                // Only a strictly higher equipped BaseScore gets the score text; an equal or lower
                // score shows the same string as an empty slot.
                if(equip.BaseScore > info.BaseScore)
                {
                    labDes.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531402), equip.BaseScore);
                }
                else
                {
                    labDes.text = UnitySingleton<DataManager>.Instance.GetString(531401);
                }               
            }
        }
        int myGoodsNum = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(info.NeedGoodsID);//背包同名物品数量
        labNum.text = myGoodsNum + "/" + info.NeedNum;
        // The count turns red while owned is below needed, e.g. 3/5, and green from 5/5 on; the
        // label is rewritten with a coloured version of the same text.
        labNum.text = myGoodsNum < info.NeedNum ? MyColor.GetColor(labNum.text, EMyColor.Red) : MyColor.GetColor(labNum.text, EMyColor.Green);

        gameObject.SetActive(true);

        exchangeGoodsD = null;
        myGoodsD = null;
    }

    /// <summary>
    /// 发送兑换消息
    /// </summary>
    public void SendExchangeMsg()
    {
        switch (canExchange)
        {
            case 0:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531404));
                break;
            case 1:
                // The tip names the required goods, whose name SetData stored in
                // ExchangeGoodsName.
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, string.Format(UnitySingleton<DataManager>.Instance.GetString(531405), ExchangeGoodsName));
                break;
            case 2:
                MSGC2S_SEALEXCHANGE_TODO msg = new MSGC2S_SEALEXCHANGE_TODO();
                msg.nID = (uint)ExchangeGoodsID;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                break;
        }

    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

}
