/*
 * Shows five blwark items. Show caches Item_WarBlwark1 to Item_WarBlwark5 once and initializes
 * item n from the blwark info at position n. Afterward, the static refreshUI flag, polled and
 * cleared in FixedUpdate, makes every item refresh its own data.
 */
using UnityEngine;

public class UITradeWarBlwark : UIWindow
{
    private const int TradeBlwarkCount = 5;

    private bool bInit;

    public static bool refreshUI;

    Item_TradeBlwark[] items = new Item_TradeBlwark[TradeBlwarkCount];

    void InitComponet()
    {
        if (bInit)
            return;
        bInit = true;
        for(int ix = 0; ix < TradeBlwarkCount; ++ix)
        {
            items[ix] = transform.FindChild("Item_WarBlwark" + (ix + 1)).GetComponent<Item_TradeBlwark>();
        }
    }

    public override void Show()
    {
        base.Show();
        InitComponet();
        for (int i = 1; i <= TradeBlwarkCount; ++i)
        {
            items[i-1].InitItem(UnitySingleton<DataManager>.Instance.GetTradeWarBlwarkInfoByPos(i));
        }
    }

    void SetItemData()
    {
        for(int ix = 0; ix < TradeBlwarkCount; ++ix)
        {
            items[ix].RefreshData();
        }
    }

    void FixedUpdate()
    {
        if (!bInit)
            return;
        if (refreshUI)
        {
            refreshUI = false;
            SetItemData();
        }
    }
}
