using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Charm value window (UI_ID_NAME.UICharmValue), opened by the server's thumb-up reply for the player
/// UIRank chose (CurrID, CurrName). Lists the flowers (charm config type 2) and eggs (type 1) the player
/// can give; the chosen entries (set by Item_CharmValue.ClickBG) are sent with Btn_Flower and Btn_Egg.
/// The server's reply updates CurrValue and raises bRefreshgood or bRefreshbad.
/// </summary>
public class UICharmValue : UIWindow
{
    /// <summary>
    /// Charm config type of the egg (bad) items; Item_CharmValue treats every other type as flowers.
    /// </summary>
    const int BadType = 1;
    const int GoodType = 2;
    public static long CurrValue = 0;
    public static string CurrName = string.Empty;
    public static uint CurrID = 0;
    public static int NowGoodUpGoodsID = 0;
    public static int NowBadUpGoodsID = 0;
    public static bool bGoodChick = false;
    public static bool bBadChick = false;
    public static bool bRefreshgood = false;
    public static bool bRefreshbad = false;

    private UILabel labName;
    private UILabel labValue;
    private UIGrid gridGood;
    private UIGrid gridBad;
    private GameObject objItem;
    private List<Item_CharmValue> goodItems = new List<Item_CharmValue>();
    private List<Item_CharmValue> badItems = new List<Item_CharmValue>();
    private bool bInit = false;

    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labValue = transform.FindChild("Lab_Value").GetComponent<UILabel>();
        gridGood = transform.FindChild("GoodList/Grid").GetComponent<UIGrid>();
        gridBad = transform.FindChild("BadList/Grid").GetComponent<UIGrid>();
        objItem = transform.FindChild("Item_CharmValue").gameObject;
        objItem.SetActive(false);
    }

    public override void InitUI()
    {
        Init();
        base.InitUI();
    }

    public override void Show()
    {
        base.Show();
        Init();
        labName.text = CurrName;
        ShowValue();
        NowGoodUpGoodsID = ShowList(GoodType, gridGood, goodItems);
        NowBadUpGoodsID = ShowList(BadType, gridBad, badItems);
    }

    void ShowValue()
    {
        labValue.text = CurrValue.ToString();
    }

    /// <summary>
    /// Fills one list from the charm config; returns the goods of its first entry, which starts chosen.
    /// </summary>
    int ShowList(int type, UIGrid grid, List<Item_CharmValue> items)
    {
        CharmValueDataInfo info = UnitySingleton<DataManager>.Instance.GetCharmValueByID(type);
        int count = info == null ? 0 : info.GoodsDateInfo.Count;
        while (items.Count < count)
        {
            GameObject obj = Object.Instantiate(objItem);
            obj.name = "Item_CharmValue" + items.Count;
            obj.transform.parent = grid.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            items.Add(obj.GetComponent<Item_CharmValue>());
        }
        for (int i = 0; i < items.Count; i++)
        {
            if (i < count)
                items[i].Show(info.GoodsDateInfo[i], type);
            else
                items[i].Hide();
        }
        int first = count > 0 ? info.GoodsDateInfo[0].GoodsID : 0;
        for (int i = 0; i < count; i++)
        {
            items[i].CheckMe(first);
        }
        grid.Reposition();
        return first;
    }

    /// <summary>
    /// Sends the chosen flower (good) or egg (bad) to the player; nothing is sent while none is held.
    /// </summary>
    void Send(bool bGood)
    {
        int goodsID = bGood ? NowGoodUpGoodsID : NowBadUpGoodsID;
        if (goodsID == 0 || CurrID == 0)
            return;
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(goodsID) == 0)
        {
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(goodsID);
            return;
        }
        if (bGood)
        {
            MSGC2LOGIC_PLACE_FLOWERS msg = new MSGC2LOGIC_PLACE_FLOWERS();
            msg.id = CurrID;
            msg.goodsid = goodsID;
            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2LOGIC_PLACE_FLOWERS>(msg);
        }
        else
        {
            MSGC2LOGIC_THROW_EGG msg = new MSGC2LOGIC_THROW_EGG();
            msg.id = CurrID;
            msg.goodsid = goodsID;
            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2LOGIC_THROW_EGG>(msg);
        }
    }

    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Flower":
                Send(true);
                break;
            case "Btn_Egg":
                Send(false);
                break;
            case "Btn_Close":
                Hide();
                break;
        }
    }

    void FixedUpdate()
    {
        if (bGoodChick)
        {
            bGoodChick = false;
            for (int i = 0; i < goodItems.Count; i++)
                goodItems[i].CheckMe(NowGoodUpGoodsID);
        }
        if (bBadChick)
        {
            bBadChick = false;
            for (int i = 0; i < badItems.Count; i++)
                badItems[i].CheckMe(NowBadUpGoodsID);
        }
        // A reply changed the value and used up a flower or an egg: redraw the value and the counts.
        if (bRefreshgood || bRefreshbad)
        {
            bRefreshgood = false;
            bRefreshbad = false;
            ShowValue();
            int good = NowGoodUpGoodsID;
            int bad = NowBadUpGoodsID;
            ShowList(GoodType, gridGood, goodItems);
            ShowList(BadType, gridBad, badItems);
            NowGoodUpGoodsID = good;
            NowBadUpGoodsID = bad;
            for (int i = 0; i < goodItems.Count; i++)
                goodItems[i].CheckMe(good);
            for (int i = 0; i < badItems.Count; i++)
                badItems[i].CheckMe(bad);
        }
    }
}
