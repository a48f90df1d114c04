/*
 * Shows the main player's equipment in a recycled scroll list, and for the selected piece shows
 * its current and next level data from ZhuanJingType tables. It also fills a progress bar and
 * sends an MSGC2S_SPEC_LEVUEUP request. ShowUI calls Init, then SetEquipGood fills the static
 * showList, which is sorted before ShowUIListData and SetBaseData draw it. Other code drives
 * refreshes through static fields (wantShowEquipID, wantShowItemID, IsRefreshUI, IsRefreshRed),
 * which FixedUpdate polls and clears. The static CheckRedTip and CheckAllRedTip set the red-dot
 * flags, and SetBaseData reads them. Hide clears showList, and it must run before the next ShowUI
 * because SetEquipGood only appends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// class to edit ui
/// </summary>
public class UIMastery : MonoBehaviour
{
    /// <summary>
    /// One list entry: an equipped goods plus whether its row shows a red dot.
    /// </summary>
    public class ShowGoods
    {
        public bool redtip;
        public Goods good;
    }

    /// <summary>
    /// The pooled row counts of the two scroll lists. Longer lists reuse these rows through the
    /// wrap callbacks.
    /// </summary>
    private const int MaxItemNum = 6;
    private const int MaxItemNum2 = 5;

    // object to manage
    private Item_Good curEquip;
    private Item_zjZB[] items = new Item_zjZB[MaxItemNum];
    private bool bInit = false;

    private List<ZhuanJingSP> ProshowList = new List<ZhuanJingSP>();
    private Item_zjSX[] itemPro = new Item_zjSX[6];

    private GameObject objNext;

    private UILabel labJJ;
    private UILabel labVaule;
    private UILabel labCurLv;
    private UILabel labCurPro;
    private UILabel labPrice;
    private UILabel labState;
    private UILabel labNextLv;
    private UILabel labNextPro;
    private UILabel labBtn;
    private UISprite sprBar;

    private UIZJFoster uizjF;
    private GameObject objRed;

    public static bool HaveRedTip = false;
    public static bool HaveAllRedTip = false;
    /// <summary>
    /// Requested equipment ID, set from outside. FixedUpdate applies it to curEquipID and then
    /// resets it to 0.
    /// </summary>
    public static int wantShowEquipID = 0;
    public static int wantShowItemID = 0;
    /// <summary>
    /// The ID of the goods drawn in curEquip. ShowUI sets it to the first sorted entry when nothing
    /// is requested.
    /// </summary>
    public static int curEquipID = 0;

    /// <summary>
    /// A 1-based index into showList for the entry whose level data is shown.
    /// </summary>
    private int curItemID = 0;
    private int curLv;

    /// <summary>
    /// needValue is the cost of the current level, which _SendMsg checks. num is
    /// MiracleIslandMumber plus one, used for the barrier test.
    /// </summary>
    private int needValue;
    private int num;

    public static bool IsRefreshUI = false;
    public static bool IsRefreshRed = false;
    /// <summary>
    /// Static, so it keeps its contents between ShowUI calls until Hide clears it.
    /// </summary>
    public static List<ShowGoods> showList = new List<ShowGoods>();

    /// <summary>
    /// init inner data
    /// </summary>
    private void Init()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;

        curEquip = transform.FindChild("Equip_zb").GetComponent<Item_Good>();
        objNext = transform.FindChild("obj_next").gameObject;

        labJJ = transform.FindChild("Lab_jieji").GetComponent<UILabel>();
        labVaule = transform.FindChild("Lab_value").GetComponent<UILabel>();
        labCurLv = transform.FindChild("Lab_cLv").GetComponent<UILabel>();
        labCurPro = transform.FindChild("Lab_cNum").GetComponent<UILabel>();
        labPrice = transform.FindChild("Lab_price").GetComponent<UILabel>();
        labState = transform.FindChild("Lab_state").GetComponent<UILabel>();
        labNextLv = objNext.transform.FindChild("Lab_nLv").GetComponent<UILabel>();
        labNextPro = objNext.transform.FindChild("Lab_nNum").GetComponent<UILabel>();

        panelView = transform.FindChild("Panel_ZB").GetComponent<UIScrollView>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        myWrap.InitThis();
        // The wrap component calls OnInitializeItem whenever it recycles a row while scrolling.
        myWrap.onInitializeItem = this.OnInitializeItem;

        for (int i = 0; i < MaxItemNum; i++)
        {
            // Rows are named Item_ZB_1 to Item_ZB_6. OnInitializeItem parses that suffix back into
            // an array index.
            items[i] = panelView.transform.FindChild("Item_ZB_" + (i + 1)).GetComponent<Item_zjZB>();
        }

        panelViewPro = transform.FindChild("Panel_SX").GetComponent<UIScrollView>();
        myWrapPro = panelViewPro.GetComponent<UIMyWrapContent>();
        myWrapPro.InitThis();
        myWrapPro.onInitializeItem = this.OnInitializeItem2;

        springPro = panelViewPro.GetComponent<SpringPanel>();
        for (int i = 0; i < MaxItemNum2; i++)
        {
            itemPro[i] = panelViewPro.transform.FindChild("item_sx" + (i + 1)).GetComponent<Item_zjSX>();
        }


        uizjF = transform.FindChild("UIZJFoster").GetComponent<UIZJFoster>();

        labBtn = transform.FindChild("Btn_OK/Lab_Btn").GetComponent<UILabel>();
        sprBar = transform.FindChild("spr_bar").GetComponent<UISprite>();

        objRed = transform.FindChild("Btn_XH/Spr_Red").gameObject;
    }

    public static void CheckRedTip()
    {
        // Reset first so a true value from an earlier check does not survive.
        HaveRedTip = false;

        Int32 zjType = 0;
        List<Goods> goodList = new List<Goods>();
        // Visits positions from EPOS_WEAPON up to, but not including, EPOS_EARRING2, skipping
        // goods whose GetEquipType() returns 9.
        for (EQUIP_POS i = EQUIP_POS.EPOS_WEAPON; i < EQUIP_POS.EPOS_EARRING2; ++i)
        {
            Goods good = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipment(i);
            if (good != null && good.GetEquipType() != 9)
            {
                goodList.Add(good);
            }
        }
        for (int i = 0; i < goodList.Count; i++)
        {
            if (goodList.Count > 0)
            {
                // The type looked up is the list index plus one, not the goods' own equip type.
                // The third collected goods looks up type 3.
                zjType = i + 1;
                var zjTypeInfo = UnitySingleton<DataManager>.Instance.GetOneZJTypeByType(zjType);
				if (zjTypeInfo == null)
				{
					// A missing table entry ends the whole scan, leaving HaveRedTip false for the
					// remaining goods.
					return;
				}

                var lv = goodList[i].GetAddValue(EGOODS_ADDON_PRO.EGAP_SPEC_LEVEL);
                var nextLvInfo = zjTypeInfo.GetZJLvInfoBylv(lv);
                if (nextLvInfo == null)
                {
                    return;
                }

                // The first goods whose cost fits the EML_SPCE_GOLD balance and whose barrier is
                // within MiracleIslandMumber sets the flag and stops the scan.
                if ((uint)nextLvInfo.ndVaule <= GameCurrency.GetCurrency(EMoneyList.EML_SPCE_GOLD) &&
                    nextLvInfo.barrier <= UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("MiracleIslandMumber"))
                {
                    HaveRedTip = true;
                    return;
                }
            }
        }
    }

    public static void CheckAllRedTip()
    {
        HaveAllRedTip = false;
        // HaveAllRedTip becomes true if any equipment qualifies, or else if the current foster
        // level is affordable and below the config's maxLv.
        CheckRedTip();
        if (!HaveRedTip)
        {
            var list = UnitySingleton<DataManager>.Instance.zhuanjingConfig.hlInfos;
            int fLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.zjFosterLv;
            HuLingList foInfo = UnitySingleton<DataManager>.Instance.GetZJHLOneInfoByID(fLv);
			if (foInfo == null)
			{
				return;
			}

            // For example, ndNum 100 with a balance of 150 and fLv 3 under maxLv 10 sets the flag.
            if ((uint)foInfo.ndNum <= GameCurrency.GetCurrency(EMoneyList.EML_SPCE_GOLD) && fLv < list.maxLv)
            {
                HaveAllRedTip = true;
            }
        }
        else
        {
            HaveAllRedTip = true;
        }
    }

    public void ShowUI()
    {
        Init();

        SetEquipGood();

        #region find my equipgood

        // With no eligible equipment, a tip is shown and the panel stays inactive.
        if (showList.Count == 0)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900335));
            return;
        }

        showList.Sort(SortEquip);
        #endregion

        // When no equipment was requested, select the first entry after sorting.
        if (wantShowEquipID == 0)
        {
            curEquipID = (int)showList[0].good.ID;
        }

        ShowUIListData();
        SetBaseData();

        gameObject.SetActive(true);
    }
	
    /// <summary>
    /// set ui data
    /// </summary>
    private void SetBaseData()
    {
        // wantShowItemID is matched against each goods' equip type, and the last match wins. If
        // nothing matches, curItemID keeps its previous value.
        if (wantShowItemID == 0)
        {
            curItemID = 1;
        }
        else
        {
            for (int i = 0; i < showList.Count; i++)
            {
                if (showList[i].good.GetEquipType() == wantShowItemID)
                {
                    curItemID = i + 1;
                }
            }
        }

        // Any missing table entry below stops the refresh part way, leaving the remaining labels
        // as they were.
        zjType = UnitySingleton<DataManager>.Instance.GetOneZJTypeByType(showList[curItemID - 1].good.GetEquipType());
		if (zjType == null)
		{
			return;
		}

        curLv = showList[curItemID - 1].good.GetAddValue(EGOODS_ADDON_PRO.EGAP_SPEC_LEVEL);
        lvInfo = zjType.GetZJLvInfoBylv(curLv); 
		if (lvInfo == null)
		{
			return;
		}

        // The property rows come from the type table and are drawn with the current level.
        ProshowList = zjType.zjProList;
        ShowUIListData2();

        for (int i = 0; i < showList.Count; i++)
        {
            // curEquip shows the goods whose ID equals curEquipID. If none matches, it keeps its
            // old data.
            if (curEquipID == showList[i].good.ID)
            {
                curEquip.SetData(showList[i].good, 0L, false);
            }
        }

        needValue = lvInfo.ndVaule;
        labVaule.text = needValue.ToString();
        labCurLv.text = lvInfo.lv.ToString();
        // IProp is shown divided by ten as a percent, so 125 displays as "12.5%".
        labCurPro.text = (lvInfo.IProp / 10f).ToString() + "%";
        if (curLv < zjType.maxLv)
        {
            // Next-level data is read only below maxLv. At maxLv, nextLvInfo is null and the next
            // panel is hidden below.
            nextLvInfo = zjType.GetZJLvInfoBylv(curLv + 1);
            labNextLv.text = nextLvInfo.lv.ToString();
            labNextPro.text = (nextLvInfo.IProp / 10f).ToString() + "%";
        }
        else
        {
            nextLvInfo = null;
        }


        if (nextLvInfo == null || nextLvInfo.lv < lvInfo.lv)
        {
            objNext.SetActive(false);
        }
        else
        {
            objNext.SetActive(true);
        }

        labJJ.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(lvInfo.cLanID),
            string.Format(UnitySingleton<DataManager>.Instance.GetString(900267), lvInfo.lv));

        var zjInfolist = zjType.GetZJCurClassAllListByClass(lvInfo.zjClass);
		if (zjInfolist == null)
		{
			return;
		}

        num = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("MiracleIslandMumber") + 1;

        // Being at the last level of the current class while num is below the level's barrier
        // shows the gated state with a full bar.
        if (zjInfolist[zjInfolist.Count - 1].lv == lvInfo.lv && num < lvInfo.barrier)
        {
            labState.text = UnitySingleton<DataManager>.Instance.GetString(900300);
            labBtn.text = UnitySingleton<DataManager>.Instance.GetString(900301);
            sprBar.fillAmount = 1;
        }
        else
        {
            // When the class list starts at level 0, its first entry is not counted. With 11
            // entries and lv 4, the label gets 6 and the fill is 0.4. When it does not start at 0,
            // 10 entries with lv 4 also give 6 and 0.4.
            if (zjInfolist[0].lv == 0)
            {
                labState.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900299), zjInfolist.Count - 1 - lvInfo.lv);
                sprBar.fillAmount = lvInfo.lv / (float)(zjInfolist.Count - 1);
            }
            else
            {
                labState.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900299), zjInfolist.Count - lvInfo.lv);
                sprBar.fillAmount = lvInfo.lv / (float)zjInfolist.Count;
            }
            labBtn.text = UnitySingleton<DataManager>.Instance.GetString(900302);
        }

        labPrice.text = Helper.GetNumShowString(GameCurrency.GetCurrency(EMoneyList.EML_SPCE_GOLD), 0);

        // Btn_XH shows a red dot only when no equipment qualifies but HaveAllRedTip is set,
        // meaning only the foster condition holds.
        if (HaveRedTip || !HaveAllRedTip)
        {
            objRed.SetActive(false);
        }
        else
        {
            objRed.SetActive(true);
        }
    }

    /// <summary>
    /// Appends one entry per eligible worn goods. The red dot needs enough EML_SPCE_GOLD, a level
    /// below maxLv and a barrier no higher than MiracleIslandMumber.
    /// </summary>
    private void SetEquipGood()
    {
        for (EQUIP_POS i = EQUIP_POS.EPOS_WEAPON; i < EQUIP_POS.EPOS_EARRING2; ++i)
        {
            ShowGoods showGood = new ShowGoods();
            Goods good = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipment(i);
            if (good != null && good.GetEquipType() != 9)
            {
                showGood.good = good;
                var have = GameCurrency.GetCurrency(EMoneyList.EML_SPCE_GOLD);
                var tInfo = UnitySingleton<DataManager>.Instance.GetOneZJTypeByType(good.GetEquipType());
                // A missing type table also leaves nextInfo null, so the final test sets redtip
                // false anyway.
                if (tInfo == null)
                {
                    showGood.redtip = false;
                }

                int lv = good.GetAddValue(EGOODS_ADDON_PRO.EGAP_SPEC_LEVEL);
                var nextInfo = tInfo != null ? tInfo.GetZJLvInfoBylv(lv) : null;
                if (nextInfo == null)
                {
                    showGood.redtip = false;
                }

                if (nextInfo != null && have >= nextInfo.ndVaule && lv < tInfo.maxLv && nextInfo.barrier <= UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("MiracleIslandMumber"))
                {
                    showGood.redtip = true;
                }
                else
                {
                    showGood.redtip = false;
                }

                showList.Add(showGood);
            }
        }
    }

    /// <summary>
    /// Puts each listed position (weapon, ring, cuirass, helm, necklace, earring1, glove, legging)
    /// ahead of any other position, in UISagecraft's order.
    /// </summary>
    int SortEquip(ShowGoods A, ShowGoods B)
    {
        // Hand the comparison of the two goods to UISagecraft.SortEquip.
        return UISagecraft.SortEquip(A.good, B.good);
    }

    /// <summary>
    /// Each row's highlight gets curEquipID when an item type was requested, otherwise the first
    /// entry's ID.
    /// </summary>
    private void RefreshAllItem()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            if (wantShowItemID > 0)
            {
                items[i].SetCheck(curEquipID);
            }
            else
            {
                items[i].SetCheck((int)showList[0].good.ID);
            }
        }
    }

    /// <summary>
    /// Every pooled row receives the same entry: the selected one while curEquipID is positive,
    /// else the first.
    /// </summary>
    private void RefreshItemInfo()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            if (curEquipID > 0)
            {
                items[i].SetInfo(showList[curItemID - 1].good, showList[curItemID - 1].redtip);
            }
            else
            {
                items[i].SetInfo(showList[0].good, showList[0].redtip);
            }
        }
    }

    /// <summary>
    /// Recomputes each entry's red dot with the same rule as SetEquipGood, then asks every row to
    /// redraw its dot.
    /// </summary>
    private void RefreshAllRed()
    {
        for (int i = 0; i < showList.Count; i++)
        {
            if (showList.Count > 0)
            {
                var tInfo = UnitySingleton<DataManager>.Instance.GetOneZJTypeByType(showList[i].good.GetEquipType());
                if (tInfo == null)
                {
                    showList[i].redtip = false;
                }

                var zj = tInfo != null ? tInfo.GetZJLvInfoBylv(showList[i].good.GetAddValue(EGOODS_ADDON_PRO.EGAP_SPEC_LEVEL)) : null;
                if (zj == null)
                {
                    showList[i].redtip = false;
                }

                if (zj != null && GameCurrency.GetCurrency(EMoneyList.EML_SPCE_GOLD) >= zj.ndVaule &&
                showList[i].good.GetAddValue(EGOODS_ADDON_PRO.EGAP_SPEC_LEVEL) < tInfo.maxLv &&
                zj.barrier <= UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("MiracleIslandMumber"))
                {
                    showList[i].redtip = true;
                }
                else
                {
                    showList[i].redtip = false;
                }
            }
        }

        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].SetRedShow();
        }
    }

    private UIScrollView panelView;
    private UIMyWrapContent myWrap;

    /// <summary>
    /// Wrap indices run negative: minIndex 1-Count lets realIndex range from 0 down to -(Count-1),
    /// so nine goods give -8 to 0.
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
                items[i].SetData(showList[i].good, showList[i].redtip);
                items[i].transform.localPosition = new Vector3(0, (-myWrap.itemSize) * (i), 0);
            }
            panelView.ResetPosition();
        }
        else
        {
            // For a short list, rows past the count are hidden and the rest are filled directly,
            // with no recycling.
            myWrap.minIndex = 1 - showList.Count;

            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].transform.localPosition = new Vector3(0, (-myWrap.itemSize) * (i), 0);
                if (i >= showList.Count)
                {
                    items[i].Hide();
                }
                else
                {
                    items[i].SetData(showList[i].good, showList[i].redtip);
                }
            }
            panelView.ResetPosition();
        }
    }



    /// <summary>
    /// Recycling only applies when the list outgrows the pool. The row's name suffix picks the
    /// pooled widget, and the absolute value of realIndex picks the entry. realIndex -7 shows
    /// showList[7], and a positive realIndex hides the row.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (showList.Count <= MaxItemNum || !bInit)
        {
            return;
        }

        if (go.name.StartsWith("Item_ZB_"))
        {
            int index = 0;
            int.TryParse(go.name.Replace("Item_ZB_", string.Empty), out index);
            if (realIndex > 0)
            {
                items[index - 1].gameObject.SetActive(false);
                return;
            }

            int mindex = Mathf.Abs(realIndex);
            if (showList.Count > mindex)
            {
                items[index - 1].SetData(showList[mindex].good, showList[mindex].redtip);
            }
        }
    }

    /// <summary>
    /// The same recycling scheme as OnInitializeItem, for the property rows, which also receive
    /// curLv and curItemID.
    /// </summary>
    private void OnInitializeItem2(GameObject go, int wrapIndex, int realIndex)
    {
        if (ProshowList.Count <= MaxItemNum2 || !bInit)
        {
            return;
        }

        if (go.name.StartsWith("item_sx"))
        {
            int index = 0;
            int.TryParse(go.name.Replace("item_sx", string.Empty), out index);
            if (realIndex > 0)
            {
                itemPro[index - 1].gameObject.SetActive(false);
                return;
            }

            int mindex = Mathf.Abs(realIndex);
            if (ProshowList.Count > mindex)
            {
                itemPro[index - 1].SetData(ProshowList[mindex], curLv, curItemID);
            }
        }
    }

    /// <summary>
    /// Lays out the property rows the same way as ShowUIListData, using MaxItemNum2 pooled rows.
    /// </summary>
    void ShowUIListData2()
    {
        if (ProshowList.Count > MaxItemNum2)
        {
            myWrapPro.maxIndex = 0;
            myWrapPro.minIndex = 1 - ProshowList.Count;

            for (int i = 0; i < MaxItemNum2; i++)
            {
                itemPro[i].gameObject.SetActive(true);
                itemPro[i].SetData(ProshowList[i], curLv, curItemID);
                itemPro[i].transform.localPosition = new Vector3(0, (-myWrapPro.itemSize) * (i), 0);
            }
            panelViewPro.ResetPosition();
        }
        else
        {
            myWrapPro.minIndex = 1 - ProshowList.Count;

            for (int i = 0; i < MaxItemNum2; i++)
            {
                itemPro[i].transform.localPosition = new Vector3(0, (-myWrapPro.itemSize) * (i), 0);
                if (i >= ProshowList.Count)
                {
                    itemPro[i].Hide();
                }
                else
                {
                    itemPro[i].SetData(ProshowList[i], curLv, curItemID);
                }
            }
            panelViewPro.ResetPosition();
        }
    }

    #region function

    SpringPanel springPro;

    UIScrollView panelViewPro;
    UIMyWrapContent myWrapPro;
    ZhuanJingType zjType;
    ZhuanJingLevel nextLvInfo;
    ZhuanJingLevel lvInfo;

    #endregion

    /// <summary>
    /// Dispatches by the clicked button's name; unknown names are ignored.
    /// </summary>
    public void _Onclick(string name)
    {
        switch (name)
        {
            case "Btn_XH":
                uizjF.ShowUI();
                break;
            case "Btn_OK":
                _SendMsg();
                break;
            case "Btn_Help":
                ShowHelp();
                break;
        }
    }

    private void ShowHelp()
    {
        UnitySingleton<UIManager>.Instance.ShowHelp(11101405, 100242, NGUIText.Alignment.Left);
    }
    private void _SendMsg()
    {
        // Three checks run in order: the type's barrier, the balance against needValue, and the
        // level's barrier. The first that fails shows its tip and stops the request.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("MiracleIslandMumber") < zjType.barrier)
        {
            string str = string.Format(UnitySingleton<DataManager>.Instance.GetString(11101873), zjType.barrier);
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, str);
            return;
        }

        if (GameCurrency.GetCurrency(EMoneyList.EML_SPCE_GOLD) < (uint)needValue)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900317));
            return;
        }

        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("MiracleIslandMumber") < lvInfo.barrier)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900328));
            return;
        }

        MSGC2S_SPEC_LEVUEUP msg = new MSGC2S_SPEC_LEVUEUP();
        // The request carries the requested item type, or else the first entry's equip type.
        if (wantShowItemID > 0)
        {
            msg.m_type = wantShowItemID;
        }
        else
        {
            msg.m_type = showList[0].good.GetEquipType();
        }

        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    /// <summary>
    /// hide ui
    /// </summary>
    public void Hide()
    {
        // Remembers the first entry as curEquipID and empties the static list, so the next ShowUI
        // rebuilds it from scratch.
        wantShowItemID = 0;
        if (showList.Count != 0)
        {
            curEquipID = (int)showList[0].good.ID;
        }
        showList.Clear();
        gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        // Each flag is cleared before its work runs, so setting it once triggers exactly one
        // refresh on the next fixed step.
        if (IsRefreshUI)
        {
            IsRefreshUI = false;
            RefreshItemInfo();
            SetBaseData();
        }


        if (wantShowEquipID > 0)
        {
            curEquipID = wantShowEquipID;
            RefreshAllItem();
            SetBaseData();
            wantShowEquipID = 0;
        }

        if (IsRefreshRed)
        {
            IsRefreshRed = false;
            RefreshAllRed();
        }
    }
}
