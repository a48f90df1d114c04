/*
 * Displays one rune that can be bought with sigil currency and sends the purchase request. SetData
 * caches the price, the required layer and the rune index, fills the labels from the rune's
 * level-1 data, then calls RefreshMe to color the price against the current sigil balance.
 * TryToBuy checks the layer first and the balance second, so a player short on both sees only the
 * layer tip. Hide zeroes the index and price, which turns later RefreshMe calls into no-ops.
 */
using UnityEngine;

public class Item_TotemExchange : MonoBehaviour {

    private int ExchangePrice;
    private int curRuneID;

    private UILabel labPrice;
    private UILabel labNameLv;
    private UILabel labPro;
    private UILabel labNeed;
    private UISprite sprIcon;

    private int NeedLayer;
    private bool bInit;

    private void InitComponent()
    {
        if (bInit)
            return;

        bInit = true;

        labNameLv = transform.FindChild("Label_Name").GetComponent<UILabel>();
        labPro = transform.FindChild("Label_Pro").GetComponent<UILabel>();
        labNeed = transform.FindChild("Label_Need").GetComponent<UILabel>();
        sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
        labPrice = transform.FindChild("Btn_Exchange/LabPrice").GetComponent<UILabel>();
    }


    public void SetData(TotemExchange teInfo)
    {
        InitComponent();
        gameObject.SetActive(true);
        ExchangePrice = teInfo.Price;
        labPrice.text = ExchangePrice.ToString();
        // An OpenLayer of 0 means no requirement, so the label is left empty.
        labNeed.text = teInfo.OpenLayer != 0 ? string.Format(UnitySingleton<DataManager>.Instance.GetString(501566), teInfo.OpenLayer) : string.Empty;
        NeedLayer = teInfo.OpenLayer;
        // Red when the requirement is above the player's m_ThousandOverLayer; with OpenLayer 30
        // and a value of 25 it is red, with 30 it is green.
        labNeed.color = NeedLayer > UnitySingleton<PlayerManager>.Instance.MainPlayer.m_ThousandOverLayer ? Color.red : Color.green;

        curRuneID = teInfo.Index;
        
        TotemRuneInfo ti = UnitySingleton<DataManager>.Instance.GetTotemRuneByIndex(curRuneID);
        if (ti != null)
        {
            sprIcon.spriteName = ti.iconName;
            labNameLv.text = ti.GetName() + "LV.1";
            RuneLevelInfo rI = ti.GetRuneLevelInfo(1);
            if (rI != null)
            {
                string _pro = string.Empty;
                for (int pI = 0; pI < rI.proList.Count; ++pI)
                {
                    // The separator goes only between entries, so the text has no leading newline.
                    if (!string.IsNullOrEmpty(_pro))
                        _pro += "\n";
                    _pro += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(rI.proList[pI].Type, rI.proList[pI].Value);
                }
                labPro.text = _pro;
            }
        }
        RefreshMe();
    }

    public void RefreshMe()
    {
        if (curRuneID > 0)
        {
            uint mC = GameCurrency.GetCurrency(EMoneyList.EML_SIGIL);
            // Red when the sigil balance is below the price, e.g. 80 against a price of 100.
            labPrice.color = mC < ExchangePrice ? Color.red : Color.white;
        }
    }

    public void TryToBuy()
    {
        if (NeedLayer > UnitySingleton<PlayerManager>.Instance.MainPlayer.m_ThousandOverLayer)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, string.Format(UnitySingleton<DataManager>.Instance.GetString(501566),NeedLayer));
            return;
        }
        if (GameCurrency.GetCurrency(EMoneyList.EML_SIGIL) >= ExchangePrice)
        {
            // The request carries only the rune index; price and layer are not sent.
            MSGC2S_RUNE_EXCHANGE pMsg = new MSGC2S_RUNE_EXCHANGE();
            pMsg.nIndex = curRuneID;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(pMsg));
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(170038));
        }
    }
    public void Hide()
    {
        curRuneID = 0;
        ExchangePrice = 0;
        gameObject.SetActive(false);
    }
}
