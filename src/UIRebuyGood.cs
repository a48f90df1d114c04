/*
 * Window for buying back an item with gems. OpenRebuy stores the item ID and goods index in
 * statics and opens the window. Show loads that item and its XFCost. TryRebuy sends
 * MSGC2S_MISC_GOODS_REBUY when GameCurrency.Gem covers the cost, and Hide clears the statics.
 */
using UnityEngine;

public class UIRebuyGood : UIWindow
{
    static int myGIndex = 0;
    static uint myGoodID = 0;
    public static void OpenRebuy(uint rGID, int goodIndex)
    {
        myGoodID = rGID;
        myGIndex = goodIndex;

        // If either value is zero, the statics are still overwritten but no window opens.
        if (rGID != 0 && myGIndex != 0)
        {
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRebuyGood);
        }

    }

    bool bInit = false;
    Item_Good itemG;
    UILabel labGem;
    int buyGem = 0;
    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        itemG = transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();
        labGem = transform.FindChild("LabGem").GetComponent<UILabel>();
    }

    public override void Show()
    {
        base.Show();
        InitComponent();
        SetData();
    }

    void SetData()
    {
        GoodsData Good = UnitySingleton<GoodsManager>.Instance.GetGoods(myGIndex);

        // If no goods are found at the stored index, the window closes.
        if (Good == null)
        {
            Hide(); return;
        }

        itemG.SetData(Good, 0L, false);
        buyGem = Good.XFCost;
        labGem.text = buyGem.ToString();
    }

    public void TryRebuy()
    {
        if (GameCurrency.Gem >= buyGem)
        {
            MSGC2S_MISC_GOODS_REBUY msg = new MSGC2S_MISC_GOODS_REBUY();
            msg.nGoodID = myGoodID;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
            Hide();
        }
        else
        {
            // With too few gems, nothing is sent; the lacking-item tip for the gem currency opens
            // instead.
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM), 0, null);
        }
    }

    public override void Hide()
    {
        myGoodID = 0;
        myGIndex = 0;
        base.Hide();
    }

}
