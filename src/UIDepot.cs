/*
 * Pages through the player's depot, with 20 Item_Good slots per page across six pages and one
 * indicator sprite per page. Slot array and page state are static, so ShowPageGoods and changePage
 * run without an instance. Other code requests redraws through bUpdate, bRefreshPage or
 * changePage, and FixedUpdate applies each request once. Init must have run through Show before
 * any redraw. The sort button sends a clear-up request and then ignores presses for about two
 * seconds.
 */
using UnityEngine;

public class UIDepot : MonoBehaviour {

    bool bInit = false;
    UISprite[] sprPages = new UISprite[6];
    public static bool bRefreshPage = false;

    /// <summary>
    /// 清理背包时间
    /// </summary>
    bool canClear = true;
    float clearTime = 0f;
    /// <summary>
    /// 仓库中的物品
    /// </summary>
    private static Item_Good[] goodsList = new Item_Good[20];
    private static int curPage = 1;
    private static int maxPage = 6;
    private static int maxNum_Page = 20;
    public static bool bUpdate = false;
    private static bool updatePage = false;
    private static bool bPageUp = false;

    private void Init() {
        if (bInit) {
            return;
        }
        bInit = true;
        for (int i = 0; i < maxNum_Page; i++) {
            goodsList[i] = transform.FindChild("GoodsList/Item_Goods" + (i + 1).ToString()).GetComponent<Item_Good>();
            goodsList[i].Init(GoodsPosType.Depot, true);

        }
        for (int i = 0; i < maxPage; i++) {
            sprPages[i] = transform.FindChild("sprPage" + (i + 1).ToString()).GetComponent<UISprite>();
        }
    }

    public void Show() {
        Init();
        this.gameObject.SetActive(true);
        curPage = 1;
        SetPageSpr();
        // Show resets to page 1 and blanks the slots; goods appear only after a refresh flag
        // triggers ShowPageGoods.
        ClearGoods();
    }

    public void Hide() {
        this.gameObject.SetActive(false);
    }

    public static void ShowPageGoods() {
        int MaxPackageNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMaxPackageNum(PackageTYPE.P_Depot);
        // For example, on page 2 Index is 20, so slot i shows depot entry 20+i. Positions at or
        // past the player's depot capacity are locked, and ShowLock gets the 1-based position,
        // such as 21 for the first slot.
        int Index = (curPage - 1) * maxNum_Page;
        for (int i = 0; i < maxNum_Page; i++) {
            if (Index + i >= MaxPackageNum) {
                goodsList[i].ShowLock(Index + i + 1,PackageTYPE.P_Depot);
            } else if (UnitySingleton<DataManager>.Instance.DepotGoods.Count > Index + i) {
                goodsList[i].SetData(UnitySingleton<DataManager>.Instance.DepotGoods[Index + i], UnitySingleton<DataManager>.Instance.DepotGoods[Index + i].Amount, false);
            } else {
                goodsList[i].ShowEmpty(null);
            }
        }
    }

    public static void changePage(bool bUp) {
        bPageUp = bUp;
        updatePage = true;
    }

    private void PageChange(bool bPageUp) {
        // A true bPageUp moves back a page. Stepping past page 6 wraps to 1, and stepping below 1
        // wraps to 6.
        curPage += bPageUp ? -1 : 1;
        if (curPage > maxPage) {
            curPage = 1;
        } else if (curPage <= 0) {
            curPage = maxPage;
        }

        SetPageSpr();
        ShowPageGoods();
    }

    private void SetPageSpr() {
        for (int i = 0; i < maxPage; i++) {
            if (i + 1 != curPage) {
                sprPages[i].spriteName = "server_State03";
            } else {
                sprPages[i].spriteName = "server_State00";
            }
        }
    }

    private void ClearGoods() {
        clearTime = 0f;
        canClear = true;
        for (int i = 0; i < maxNum_Page; i++) {
            goodsList[i].ShowEmpty(null);
        }
    }

    public void _OnClick(string name) {
        MSGC2S_CLEARUPPACKET msg;
        switch (name) {
            case "Btn_SortOutStore":
                if (canClear) {
                    msg = new MSGC2S_CLEARUPPACKET();
                    msg.nType = 9;
                    UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_CLEARUPPACKET>(msg);
                    clearTime = 2f;
                    canClear = false;
                }
                break;
        }
    }

    void FixedUpdate() {
        if (bUpdate) {
            bUpdate = false;
            ShowPageGoods();
        }
        if (bRefreshPage) {
            bRefreshPage = false;
            ShowPageGoods();
        }
        if (updatePage) {
            updatePage = false;
            PageChange(bPageUp);
        }
        if (!canClear) {
            // clearTime counts down by frame time, so the button accepts presses again once the 2
            // seconds since the last request have passed.
            clearTime -= Time.deltaTime;
            if (clearTime < 0) {
                canClear = true;
            }
        }
    }
}
