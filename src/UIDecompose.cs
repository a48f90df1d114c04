/*
 * Collects items for decomposition into a shared static list of up to 80 entries (5 pages of 16
 * slots) and sends their IDs to the server. Items come in through static PutEquip and OutEquip, or
 * through quality toggles that add every package item of that quality or remove them all. Each
 * change redraws the current page through the static slot array. Page turns are requested
 * statically by changePage and applied in FixedUpdate. Show must run first, because Init fills the
 * slots that every redraw uses.
 */
using UnityEngine;

public class UIDecompose : MonoBehaviour {
    bool bInit = false;
    void Init() {
        if (bInit) {
            return;
        }
        bInit = true;

        tog1 = transform.FindChild("Toggles/Toggle_White").GetComponent<UIToggle>();
        tog2 = transform.FindChild("Toggles/Toggle_Green").GetComponent<UIToggle>();
        tog3 = transform.FindChild("Toggles/Toggle_Blue").GetComponent<UIToggle>();
        tog4 = transform.FindChild("Toggles/Toggle_Purple").GetComponent<UIToggle>();

        // Slot objects are numbered from 1, so slot i is found as Item_Goods(i+1).
        for (int i = 0; i < maxNum_Page; i++) {
            goodsList[i] = transform.FindChild("GoodsList/Item_Goods" + (i + 1)).GetComponent<Item_Good>();
            goodsList[i].Init(GoodsPosType.Decompose, true);
        }

        for (int i = 0; i < maxPage; i++) {
            sprPages[i] = transform.FindChild("sprPage" + (i + 1).ToString()).GetComponent<UISprite>();
        }
    }

    public void Show() {
        Init();
        gameObject.SetActive(true);

        tog1.value = false;
        tog2.value = false;
        tog3.value = false;
        tog4.value = false;
        
        curPage = 1;
        SetPageSpr();

        ClearGoods();
    }

    public void Hide() {
        gameObject.SetActive(false);
    }

    UIToggle tog1;
    UIToggle tog2;
    UIToggle tog3;
    UIToggle tog4;

    /// <summary>
    /// Static so that static callers such as PutEquip can redraw; it is filled by the first Init.
    /// </summary>
    static Item_Good[] goodsList = new Item_Good[16];

    public static System.Collections.Generic.List<Goods> equipList = new System.Collections.Generic.List<Goods>();

    static int curPage = 1;
    static int maxPage = 5;
    static int maxNum_Page = 16;

    UISprite[] sprPages = new UISprite[maxPage];

    static bool updatePage = false;
    static bool bPageUp = false;

    int curquality = 0;

    public static void PutEquip(Goods goods)
    {
        PutEquip_(goods);
        ShowPageGoods();
    }

    /// <summary>
    /// Ignores the item when the list already holds 80 entries or already holds an entry with the
    /// same ID.
    /// </summary>
    static void PutEquip_(Goods goods)
    {
        if (equipList.Count >= maxPage * maxNum_Page)
        {
            return;
        }

        for (int i = 0; i < equipList.Count; i++)
        {
            if (equipList[i].ID == goods.ID)
            {
                return;
            }
        }

        equipList.Add(goods);
    }

    public static void OutEquip(uint id)
    {
        OutEquip_(id);
        ShowPageGoods();
    }

    static void OutEquip_(uint id)
    {
        for (int i = 0; i < equipList.Count; i++)
        {
            if (equipList[i].ID == id)
            {
                equipList.RemoveAt(i);
                i--;
                break;
            }
        }
    }

    /// <summary>
    /// Shows one page of the list. Page 2 starts at index 16, so slot 0 shows equipList[16], and
    /// slots past the end of the list are emptied. It also flags UI_Package to refresh.
    /// </summary>
    static void ShowPageGoods() {
        int curID = (curPage - 1) * maxNum_Page;

        for (int i = 0; i < maxNum_Page; i++) {
            if (equipList.Count > curID + i) {
                goodsList[i].SetData(equipList[curID + i]);
            }
            else {
                goodsList[i].ShowEmpty();
            }
        }

        UI_Package.bRefreshCurShow = true;
    }

    /// <summary>
    /// Type 1 adds package goods of the given quality until the 80-entry cap is reached. Any other
    /// type removes every listed item of that quality, stepping i back after each removal so the
    /// entry that shifts into place is not skipped.
    /// </summary>
    void OnePut(int quality, int type) {
        curquality = quality;

        if (type == 1)
        {
            System.Collections.Generic.List<Goods> goods = UnitySingleton<PlayerManager>.Instance.MainPlayer.PackegGoods;

            for (int i = 0; i < goods.Count; i++)
            {
                if (goods[i].GetQuality() == quality)
                {
                    PutEquip_(goods[i]);
                }

                if (equipList.Count >= maxPage * maxNum_Page)
                {
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < equipList.Count; i++)
            {
                if (equipList[i].GetQuality() == quality)
                {
                    equipList.RemoveAt(i);
                    i--;
                }
            }
        }

        ShowPageGoods();
    }

    /// <summary>
    /// Only records the request; the instance's FixedUpdate performs the turn, which lets static
    /// callers trigger it without an instance.
    /// </summary>
    public static void changePage(bool bUp) {
        bPageUp = bUp;
        updatePage = true;
    }

    /// <summary>
    /// Up goes to the previous page, and turning past either end wraps: down from 5 gives 1, and up
    /// from 1 gives 5.
    /// </summary>
    void PageChange(bool bPageUp) {
        curPage += bPageUp ? -1 : 1;

        if (curPage > maxPage) {
            curPage = 1;
        }
        else if (curPage <= 0) {
            curPage = maxPage;
        }

        SetPageSpr();

        ShowPageGoods();
    }

    void SetPageSpr() {
        for (int i = 0; i < maxPage; i++) {
            if (i + 1 != curPage) {
                sprPages[i].spriteName = "server_State03";
            }
            else {
                sprPages[i].spriteName = "server_State00";
            }
        }
    }

    void ClearGoods() {
        curquality = 0;
        equipList.Clear();

        for (int i = 0; i < maxNum_Page; i++) {
            goodsList[i].ShowEmpty();
        }
    }

    public void ToggleClick(string name, UIToggle toggle) {
        switch (name) {
            case "Toggle_White":
                // Turning a toggle on adds that quality and turning it off removes it; qualities
                // run from 1 to 4, white to purple.
                OnePut(1, toggle.value ? 1 : 2);
                break;
            case "Toggle_Green":
                OnePut(2, toggle.value ? 1 : 2);
                break;
            case "Toggle_Blue":
                OnePut(3, toggle.value ? 1 : 2);
                break;
            case "Toggle_Purple":
                OnePut(4, toggle.value ? 1 : 2);
                break;
        }
    }

    public void _OnClick(string name) {
        switch (name) {
            case "Btn_DecomposeOne":
                // Any listed item of quality 4 or more, or with an upgrade level above 0, stops
                // the loop and asks for confirmation; the send then happens in OnMessageEvent.
                // Otherwise the collected IDs are sent and the list is cleared.
                if (equipList.Count > 0) {
                    System.Collections.Generic.List<uint> equipID = new System.Collections.Generic.List<uint>();

                    for (int i = 0; i < equipList.Count; i++)
                    {
                        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGoods(equipList[i].ID).GetQuality() >= 4)
                        {
                            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 150332, MessageDisposType.Decompose, OnMessageEvent, null);
                            return;
                        }

                        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGoods(equipList[i].ID).GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL)>0)
                        {
                            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 150603, MessageDisposType.Decompose, OnMessageEvent, null);
                            return;
                        }
                        equipID.Add(equipList[i].ID);
                    }

                    DecomposeMsg(equipID);

                    ClearGoods();
                }
                break;
            default:
                break;
        }
    }

    public static void DecomposeMsg(uint id) {
        System.Collections.Generic.List<uint> ids = new System.Collections.Generic.List<uint>();
        ids.Add(id);

        DecomposeMsg(ids);
    }
    /// <summary>
    /// With no list given, the IDs are taken from equipList; an empty list sends nothing. The
    /// message carries the count and the IDs in list order.
    /// </summary>
    public static void DecomposeMsg(System.Collections.Generic.List<uint> list = null) {
        if (list == null) {
            list = new System.Collections.Generic.List<uint>();
            for (int i = 0; i < equipList.Count; i++) {
                list.Add(equipList[i].ID);
            }
        }

        if (list.Count <= 0) {
            return;
        }

        MSGC2S_DECOMPOSE_OPT msg = new MSGC2S_DECOMPOSE_OPT();
        msg.num = (uint)list.Count;
        msg.data = new uint[list.Count];

        for (int i = 0; i < list.Count; i++) {
            msg.data[i] = list[i];
        }
        UnitySingleton<NetManager>.Instance.SendMsg(msg);
    }

    /// <summary>
    /// A confirmed decompose sends the whole current list, including the items that raised the
    /// warning, and then clears it.
    /// </summary>
    void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (Event == EBtnType.OK)
        {
            if (messageType == MessageDisposType.Decompose)
            {
                DecomposeMsg();
                ClearGoods();

            }

        }
    }

    /// <summary>
    /// Consumes a page request from changePage, at most once per fixed step.
    /// </summary>
    void FixedUpdate() {
        if (updatePage) {
            updatePage = false;

            PageChange(bPageUp);
        }
    }
}
