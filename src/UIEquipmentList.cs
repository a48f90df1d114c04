/*
 * Builds the scrolling list of the main player's equipped items for the inlay, upgrade and suit
 * screens. ShowByType collects the equipment, filters it for the screen, sorts it and picks a
 * first selection. It then fills a pool of six Item_EQList rows that UIMyWrapContent reuses while
 * scrolling through OnInitializeItem. Other code talks to it through static fields that
 * FixedUpdate reads. A selection change is passed on to the open screen's static field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIEquipmentList : MonoBehaviour
{
    /// <summary>
    /// Pool size; the panel needs children Item_EquipL_1 to Item_EquipL_6.
    /// </summary>
    private const int MaxItemNum = 6;
    //Tab翻页的物品更换逻辑;
    public static uint WantPutInGoodID = 0;
    /// <summary>
    /// Set elsewhere; the next FixedUpdate redraws every row and clears it.
    /// </summary>
    public static bool refreshAllItem = false;
    /// <summary>
    /// Goods ID of one row to redraw; zero means no request.
    /// </summary>
    public static uint refreshID = 0;

    private bool bInit = false;
    private EquipUIType curShowType;
    /// <summary>
    /// Selected goods ID; zero means no selection.
    /// </summary>
    private uint CurCheckGood;
    public static uint qSuitGoodID = 0;
    //wraplist
    private UIScrollView panelView;
    private UIMyWrapContent myWrap;
    private SpringPanel springP;

    //UI 显示列表
    private List<Goods> showList = new List<Goods>();
    private Item_EQList[] items = new Item_EQList[MaxItemNum];

    public void ShowByType(EquipUIType type)
    {
        InitComponent();
        _SetShowGoods(type);
        gameObject.SetActive(true);
    }
    /// <summary>
    /// SetListType runs before the rows are filled, because rows branch on their mode in SetData.
    /// DoSpecial runs before ShowUIListData, so rows are drawn with the right check ID.
    /// </summary>
    void _SetShowGoods(EquipUIType type)
    {
        showList.Clear();
        curShowType = type;

        SetEquipGood();
        // The enum's integer value is what Item_EQList.SetData compares with 1, 2 and 3.
        SetListType((int)type);

        // Screen types without a case here keep all equipped items.
        switch (curShowType)
        {
            case EquipUIType.Inlay:
                FilterInlay();
                break;
            case EquipUIType.Upgrade:
                FilterQiangHua();
                break;
            case EquipUIType.Suit:
                FilterSuitInfo();
                break;
        }
        showList.Sort(Compare);
        DoSpecial();
        ShowUIListData();
    }
    /// <summary>
    /// Upgrade selects the first item directly and asks the server for its upgrade info. Inlay and
    /// suit post the first ID to WantPutInGoodID instead. Because CurCheckGood was just reset to
    /// zero, FixedUpdate sees a new ID and runs EquipPutIn. An empty list selects nothing.
    /// </summary>
    void DoSpecial()
    {
        CurCheckGood = 0;
        if (curShowType == EquipUIType.Upgrade)
        {
            if (showList.Count > 0)
            {
                MSGC2S_QUESTUPGRADEINFO tmpPack = new MSGC2S_QUESTUPGRADEINFO();
                tmpPack.goodid = showList[0].ID;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(tmpPack));
                CurCheckGood = showList[0].ID;
            }
        }
        else if (curShowType == EquipUIType.Inlay || curShowType == EquipUIType.Suit)
        {
            if (showList.Count > 0)
                WantPutInGoodID = showList[0].ID;
        }
    }
    void SetEquipGood()
    {
        // Walks positions from EPOS_WEAPON while their integer value stays below 11, skipping
        // empty slots.
        for (EQUIP_POS i = EQUIP_POS.EPOS_WEAPON; (int)i < 11; i++)
        {
            Goods gs = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipment(i);
            if (gs != null)
                showList.Add(gs);
        }
    }
    /// <summary>
    /// Upgrade puts items below their max upgrade level before maxed items. Suit orders by equip
    /// position. Otherwise it returns -1 when a has the higher LevelLimit, then when a has the
    /// higher Quality. On equal quality for upgrade, inlay and refine it goes on to upgrade level,
    /// then EquipType 1 first, then the smaller EquipType. Example: LevelLimit 40 against 30
    /// returns -1, so a goes first.
    /// </summary>
    int Compare(Goods a, Goods b)
    {
        GoodsData ga = UnitySingleton<GoodsManager>.Instance.GetGoods(a.OrgName);
        GoodsData gb = UnitySingleton<GoodsManager>.Instance.GetGoods(b.OrgName);

        if (curShowType == EquipUIType.Upgrade)
        {
            if (a.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL) >= ga.MaxUpgradeLevel && b.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL) < gb.MaxUpgradeLevel)
                return 1;
            else if (a.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL) < ga.MaxUpgradeLevel && b.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL) >= gb.MaxUpgradeLevel)
                return -1;
        }
        if (curShowType == EquipUIType.Suit)
        {
            return (int)ga.EquipPos >= (int)gb.EquipPos ? 1 : -1;
        }

        if (ga.LevelLimit > gb.LevelLimit)
            return -1;
        else if (ga.LevelLimit == gb.LevelLimit)
        {
            if (ga.Quality > gb.Quality)
                return -1;
            else if (ga.Quality == gb.Quality)
            {
                if (curShowType == EquipUIType.Upgrade || curShowType == EquipUIType.Inlay || curShowType == EquipUIType.UIRefine)
                {
                    if (a.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL) > b.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL))
                        return -1;
                    else if (a.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL) == b.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL))
                    {
                        if (ga.EquipType == 1 && gb.EquipType != 1)
                            return -1;
                        else if (ga.EquipType != 1 && gb.EquipType == 1)
                            return 1;
                        else if (ga.EquipType != 1 && gb.EquipType != 1)
                        {
                            if (ga.EquipType < gb.EquipType)
                                return -1;
                        }
                    }

                }
                // Equal-quality pairs that the tests above did not decide return 1.
                return 1;
            }
        }
        return 0;
    }

    //过滤洗炼
    void FilterXiLian()
    {
        // Removes goods of quality 1 or less and goods whose template cannot be recast. The i--
        // makes the loop check the element that moved into the removed index.
        for (int i = 0; i < showList.Count; i++)
        {
            GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(showList[i].OrgName);
            if (showList[i].GetQuality() <= 1 || gd.bCanRecast == 0)
            {
                showList.RemoveAt(i);
                i--;
            }
        }
    }
    //过滤镶嵌
    void FilterInlay()
    {
        // Keeps only goods whose template allows inlay.
        for (int i = 0; i < showList.Count; i++)
        {
            GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(showList[i].OrgName);
            if (!gd.bCanInlay)
            {
                showList.RemoveAt(i);
                i--;
            }
        }
    }
    //过滤强化
    void FilterQiangHua()
    {
        // Removes goods whose template has a MaxUpgradeLevel of zero.
        for (int i = 0; i < showList.Count; i++)
        {
            GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(showList[i].OrgName);
            if (gd.MaxUpgradeLevel == 0)
            {
                showList.RemoveAt(i);
                i--;
            }
        }
    }
    //过滤套装
    void FilterSuitInfo()
    {
        // Removes goods without template data and goods whose position cannot form a suit on the
        // current suit page.
        for (int i = 0; i < showList.Count; i++)
        {
            GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(showList[i].OrgName);
            if (gd == null || !UnitySingleton<DataManager>.Instance.EquipPosCanMakeSuit(UIEquipSuit.CurSuitUIType, (int)gd.EquipPos))
            {
                showList.RemoveAt(i);
                i--;
            }
        }
    }

    //改变物品的勾选物品
    public void GoodsChecked(uint id)
    {
        // Each row compares id with its own goods ID, so at most the matching rows show a check.
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].SetCheck(id);
        }
    }

    /// <summary>
    /// Linear search over the filtered list; returns null when the ID is not shown.
    /// </summary>
    public Goods GetShowGoods(uint GID)
    {
        for (int i = 0; i < showList.Count; i++)
        {
            if (showList[i].ID == GID)
                return showList[i];
        }
        return null;
    }
    /// <summary>
    /// The upgrade screen receives the ID, while the inlay and suit screens receive the Goods
    /// object found in showList.
    /// </summary>
    void EquipPutIn()
    {
        GoodsChecked(CurCheckGood);
        switch (curShowType)
        {
            case EquipUIType.Upgrade:
                UIUpgrade.WantShowGoodID = CurCheckGood;
                break;
            case EquipUIType.Inlay:
                UIInlay.wantShowGood = GetShowGoods(CurCheckGood);
                break;
            case EquipUIType.Suit:
                UIEquipSuit.WantShowGoods = GetShowGoods(CurCheckGood);
                break;
        }

    }
    //刷新选中物品，在升级成功时使用
    public void RefreshCurGood()
    {
        // Each row reloads its own goods and redraws the check for the current selection.
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].RefreshItem(CurCheckGood);
        }
    }

    void InitComponent()
    {
        if (bInit)//only init once
            return;
        bInit = true;

        // InitComponent sets the wrap callback and fills the row pool once. Rows are found by name
        // under the scroll panel.
        panelView = transform.FindChild("Panel").GetComponent<UIScrollView>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;
        springP = panelView.GetComponent<SpringPanel>();
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i] = panelView.transform.FindChild("Item_EquipL_" + (i + 1)).GetComponent<Item_EQList>();
        }
    }
    void SetListType(int type)
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].SetUIType(type);
        }
    }
    void RefreshAllItem()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].RefreshItem(CurCheckGood);
        }
    }
    /// <summary>
    /// The wrap index range runs from 0 down to 1 - count, and OnInitializeItem maps it back with
    /// Mathf.Abs. Example: 9 items give minIndex -8. With more than six items all six rows are
    /// filled with the first entries. Otherwise rows past the count are hidden. In both cases rows
    /// are spaced itemSize apart going down.
    /// </summary>
    void ShowUIListData()
    {
        if (showList.Count > MaxItemNum)
        {
            myWrap.maxIndex = 0;
            myWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                items[i].SetData(showList[i], CurCheckGood);
                items[i].transform.localPosition = new Vector3(0, myWrap.itemSize * (-i), 0);
            }
            // Scrolls back to the start, so the rows match the first entries just drawn.
            panelView.ResetPosition();
        }
        else
        {
            myWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].transform.localPosition = new Vector3(0, myWrap.itemSize * (-i), 0);
                if (i >= showList.Count)
                    items[i].Hide();
                else
                    items[i].SetData(showList[i], CurCheckGood);
            }
            panelView.ResetPosition();
        }
    }
    /// <summary>
    /// Used only when the list is longer than the pool. The row index comes from the name suffix,
    /// so Item_EquipL_3 maps to items[2]. A positive realIndex lies above the first entry and hides
    /// the row. Otherwise -realIndex is the list index, so -7 shows showList[7].
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (showList.Count < MaxItemNum + 1)
            return;
        if (!bInit)
            return;

        if (go.name.StartsWith("Item_EquipL_"))
        {
            int curIndex = 0;
            int.TryParse(go.name.Replace("Item_EquipL_", string.Empty), out curIndex);
            if (realIndex > 0)
                items[curIndex - 1].gameObject.SetActive(false);//最后一个.
            else
            {
                int thisRI = Mathf.Abs(realIndex);

                if (showList.Count > thisRI)
                    items[curIndex - 1].SetData(showList[thisRI], CurCheckGood);
            }
        }
    }
    /// <summary>
    /// Handles the three static requests once per physics tick. A posted ID equal to the current
    /// selection does nothing. The request is cleared in either case, so clicking the selected row
    /// again does not resend it.
    /// </summary>
    void FixedUpdate()
    {
        if (WantPutInGoodID > 0)
        {
            if (CurCheckGood != WantPutInGoodID)
            {
                CurCheckGood = WantPutInGoodID;
                EquipPutIn();
            }
            WantPutInGoodID = 0;
        }
        if (refreshAllItem)
        {
            refreshAllItem = false;
            RefreshAllItem();
        }
        if (refreshID > 0)
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                if (refreshID == items[i].GetGoodID())
                    items[i].RefreshItem(CurCheckGood);
            }
            refreshID = 0;
        }

    }
}
