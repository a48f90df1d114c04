/*
 * A selection panel that feeds goods into one of two operations, chosen by the type passed to
 * Show: type 1 (吞噬) consumes goods for experience, and type 2 (聚魂) decomposes them into essence.
 * SetShowList pulls the goods from the main player and caps them at 54, which is three pages of
 * 18. It then preselects IDs into the list for the current mode, totals their value and renders
 * the current page into the 18 Item_Good slots. Clicks arrive as button names through _OnClick:
 * item clicks toggle one ID and adjust the running total, and filter buttons rebuild the consume
 * selection. The Send methods serialize up to 54 selected IDs into a network message and call
 * HideMe, which clears both selection lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGenieDecompose : MonoBehaviour
{
    /// <summary>
    /// Set from outside the panel. FixedUpdate reads it on every fixed step: 1 pages up, any other
    /// positive value pages down. It is then reset to 0, so each request is handled only once.
    /// </summary>
    public static int pageType = 0;

    int ShowType;  //1 吞噬 2 聚魂

    UILabel labTitle;
    UILabel labExpTip;
    int curEatExp;

    bool bInit = false;

    List<uint> ChoiesEatList = new List<uint>();
    

    /// <summary>
    /// Quality ceiling for equipment in consume mode: equipment whose Quality is at or below it can
    /// be preselected. GCT_NULL excludes all equipment.
    /// </summary>
    int ChoiseQuaity = (int)GOODS_COLOR_TYPE.GCT_PURPLE;  //筛选颜色
    /// <summary>
    /// 0 accepts any stage, -1 excludes all equipment, and a positive n keeps equipment with StepLv
    /// at most n.
    /// </summary>
    int ChoiseStage = 0;  //进阶

    GameObject objEvo;
    GameObject objEat;

    int curEvoAddExp = 0;
    UILabel labEvoExp;
    UILabel labEvoExpAdd;

    UILabel labVIP;

    List<uint> ChoiesEvoList = new List<uint>();

    UILabel labChoiceQ;
    UILabel labChoiceStage;


    UISprite sprCQ;
    UISprite sprCS;

    bool isShowFilterQ = false;
    bool isShowFilterStage = false;

    GameObject objFilterQ;
    GameObject objFilterStage;

    /// <summary>
    /// items and objSelect are parallel arrays indexed by slot 0..17. On page p, slot i shows
    /// showList[18*(p-1)+i].
    /// </summary>
    Item_Good[] items = new Item_Good[18];

    List<Goods> showList = new List<Goods>();

    GameObject[] objSelect = new GameObject[18];  //选中

    GameObject objUp;
    GameObject objUDown;

    /// <summary>
    /// 3 pages of 18 give the 54-entry cap used in SetShowList and in both Send methods. The page
    /// count stays fixed at 3 whatever the list length, so later pages can consist only of empty
    /// slots.
    /// </summary>
    int MAX_PAGE = 3;
    int OnePageNum = 18;
    int CurShowPage = 1;  

    UISprite sprOneStar;
    
    /// <summary>
    /// When false, only equipment with StarLv 0 is preselected; when true, StarLv 0 or 1 is
    /// allowed.
    /// </summary>
    bool ChoiceOneStar = false;  //时候仅筛选1体的

    #region 基础操作

    /// <summary>
    /// sType 1 吞噬精华 2 提取聚魂
    /// </summary>
    /// <param name="sType"></param>
    public void Show(int sType)
    {
        // Component lookup must happen before any label or sprite is touched below. Filter fields
        // are not reset here, so the last quality, stage and star choices carry over between
        // openings.
        InitComponent();
        this.gameObject.SetActive(true);

        ShowType = sType;
        sprOneStar.enabled = ChoiceOneStar;
        // Rebuilds the list and the preselection and returns to page 1.
        SetShowList();
        SetQualityFilterTip();
        SetFilterQShow(false);
        SetStageFilterTip();
        SetStageFilterTip();
    }

    /// <summary>
    /// The bInit guard makes the child lookups run only once. Slot children are named with 1-based
    /// numbers, Item_De_1 to Item_De_18, which is the number _OnClick parses back out.
    /// </summary>
    void InitComponent()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;
        labTitle = this.transform.FindChild("LabOperaTip").GetComponent<UILabel>();

        objUp = this.transform.FindChild("ObjUp").gameObject;
        objUDown = this.transform.FindChild("ObjDown").gameObject;

        for (int i = 0; i < OnePageNum; i++)
        {
            items[i] = this.transform.FindChild("Items/Item_De_" + (i + 1).ToString()).GetComponent<Item_Good>();
            items[i].Init(GoodsPosType.UIGenieUpDecompose, true);
            objSelect[i] = this.transform.FindChild("Checks/CheckGood_" + (i + 1).ToString()).gameObject;
        }

        objEat = this.transform.FindChild("ObjEat").gameObject;

        objFilterQ = objEat.transform.FindChild("ObjOperaQ").gameObject;
        objFilterStage = objEat.transform.FindChild("ObjStage").gameObject;

        labChoiceQ = objEat.transform.FindChild("ItemChoseQuality/LabQuality").GetComponent<UILabel>();
        labChoiceStage = objEat.transform.FindChild("ItemChoseStage/LabStage").GetComponent<UILabel>();

        sprCQ = objEat.transform.FindChild("ItemChoseQuality/sprFZ").GetComponent<UISprite>();
        sprCS = objEat.transform.FindChild("ItemChoseStage/sprFZ").GetComponent<UISprite>();

        sprOneStar = objEat.transform.FindChild("ObjCheckStarOne/ObjChecrOne").GetComponent<UISprite>();

        labExpTip = objEat.transform.FindChild("LabExp").GetComponent<UILabel>();
        labVIP = objEat.transform.FindChild("LabVIP").GetComponent<UILabel>();


        objEvo = this.transform.FindChild("ObjEvo").gameObject;

        labEvoExp = objEvo.transform.FindChild("LabCurEvoExp").GetComponent<UILabel>();
        labEvoExpAdd = objEvo.transform.FindChild("LabAddEvoExp").GetComponent<UILabel>();
    }

    /// <summary>
    /// Returns early when the dropdown is already in the requested state. The arrow sprite is
    /// flipped vertically while the dropdown is open.
    /// </summary>
    void SetFilterQShow(bool bShow)
    {
        if (bShow == isShowFilterQ)
        {
            return;
        }

        isShowFilterQ = !isShowFilterQ;

        objFilterQ.SetActive(isShowFilterQ);

        sprCQ.flip = isShowFilterQ ? UIBasicSprite.Flip.Vertically : UIBasicSprite.Flip.Nothing;

    }

    void SetFilterStageShow(bool bShow)
    {
        if (bShow == isShowFilterStage)
        {
            return;
        }

        isShowFilterStage = !isShowFilterStage;

        objFilterStage.SetActive(isShowFilterStage);

        sprCS.flip = isShowFilterStage ? UIBasicSprite.Flip.Vertically : UIBasicSprite.Flip.Nothing;

    }

    /// <summary>
    /// Maps the quality choice to a string ID. A value outside the four cases leaves colTip at 0
    /// and looks up string 0.
    /// </summary>
    void SetQualityFilterTip()
    {
        int colTip = 0;

        switch (ChoiseQuaity)
        {
            case (int)GOODS_COLOR_TYPE.GCT_NULL:
                colTip = 501513;
                break;
            case (int)GOODS_COLOR_TYPE.GCT_PURPLE:
                colTip = 501520;
                break;
            case (int)GOODS_COLOR_TYPE.GCT_GOLD:
                colTip = 501510;
                break;
            case (int)GOODS_COLOR_TYPE.GCT_BGOLD:
                colTip = 501511;
                break;
        }

        labChoiceQ.text = UnitySingleton<DataManager>.Instance.GetString(colTip);
    }

    void SetStageFilterTip()
    {
        string tip = string.Empty;

        // Stage -1 shows the same string as the GCT_NULL quality. Stage 1 uses its own format
        // string, and any other positive stage, such as 3, is formatted into string 501500.
        switch (ChoiseStage)
        {
            case -1:  //白色
                tip = UnitySingleton<DataManager>.Instance.GetString(501513);
                break;
            case 0:  //全部
                tip = UnitySingleton<DataManager>.Instance.GetString(501512);
                break;
            case 1:  //一阶
                tip = string.Format(UnitySingleton<DataManager>.Instance.GetString(101422), ChoiseStage);
                break;
            default:
                tip = string.Format(UnitySingleton<DataManager>.Instance.GetString(501500), ChoiseStage);
                break;
        }

        labChoiceStage.text = tip;
    }

    void SetShowList()
    {
        showList.Clear();

        objEat.SetActive(ShowType == 1);
        objEvo.SetActive(ShowType == 2);

        if (ShowType == 1)  //吞噬
        {
            labTitle.text = UnitySingleton<DataManager>.Instance.GetString(501507);
            // Consume candidates are sorted by descending experience before trimming, so the cap
            // keeps the highest-value goods.
            showList = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerGenieUpGoods();
            showList.Sort(SortExpGood);
        }
        else  //聚魂
        {
            labTitle.text = UnitySingleton<DataManager>.Instance.GetString(501515);
            showList = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerGenieEvoGoods();
        }

        // Trims from the end down to 54 entries. For example, 60 goods lose indices 59 down to 54.
        for (int i = showList.Count; i > 54; i--)
        {
            showList.RemoveAt(i - 1);
        }

        CurShowPage = 1;

        if (ShowType == 1)
        {
            // The experience label is shown as 0 first, then FilterEatGoodList overwrites it with
            // the real total.
            labExpTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501527), 0);
            labVIP.text=string.Empty;
            FilterEatGoodList();
        }
        else
        {
            labEvoExp.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.GenieEvoExp.ToString();
            labEvoExpAdd.text = string.Empty;
            FilterEvoGoodList();
        }

        ShowPageGoods();
    }


    /// <summary>
    /// gPos is the 1-based slot on the current page, not an index into showList. It is 0 when
    /// parsing failed, and an empty slot yields ID 0; both are ignored.
    /// </summary>
    void DisposeClickItem(int gPos)
    {
        if (gPos <= 0) return;
        uint itemID = items[gPos - 1].GetGoodRealID();

        if (itemID == 0) return;

        if (ShowType == 1)  //吞噬 = 1
        {
            DisposEatInfo(gPos, itemID);
        }
        else  //聚魂 = 2，直接提示聚魂
        {
            DisposEvoInfo(gPos, itemID);
        }
    }

    #region 聚魂


    /// <summary>
    /// In decompose mode every shown good starts selected. The total is essence value × Amount
    /// summed over the list; for example, 5×3 plus 2×1 gives 17, shown as "+17".
    /// </summary>
    void FilterEvoGoodList()
    {
        ChoiesEvoList.Clear();

        curEvoAddExp = 0;
        for (int i = 0; i < showList.Count; i++)
        {
            ChoiesEvoList.Add(showList[i].ID);
            curEvoAddExp += showList[i].GetAddValue(EGOODS_ADDON_PRO.EGAP_PET_ESSE) * showList[i].Amount;
        }

        labEvoExpAdd.text = curEvoAddExp <= 0 ? string.Empty : "+" + curEvoAddExp;
    }


    /// <summary>
    /// Toggles one ID. The per-slot value comes from the Item_Good, so the running total returns to
    /// its starting value only if that value equals the amount-weighted value used in
    /// FilterEvoGoodList. A total of 0 or less shows an empty label.
    /// </summary>
    void DisposEvoInfo(int gPos, uint gID)
    {
        int itemExp = items[gPos - 1].GetGoodsGenieEvoExp();

        if (ChoiesEvoList.Contains(gID))
        {
            ChoiesEvoList.Remove(gID);
            curEvoAddExp -= itemExp;

            objSelect[gPos - 1].SetActive(false);
        }
        else
        {
            ChoiesEvoList.Add(gID);
            curEvoAddExp += itemExp;

            objSelect[gPos - 1].SetActive(true);
        }

        labEvoExpAdd.text = curEvoAddExp <= 0 ? string.Empty : "+" + curEvoAddExp;
    }

    /// <summary>
    /// 聚魂操作
    /// </summary>
    public void SendEvoMsg()
    {
            // With nothing selected, a tip is shown and nothing is sent. Otherwise at most the
            // first 54 IDs are copied into the message.
            if (ChoiesEvoList.Count > 0)
            {
                MSGC2S_PET_ESSEDECOMPOSE msg = new MSGC2S_PET_ESSEDECOMPOSE();

                int sendNum = ChoiesEvoList.Count <= 54 ? ChoiesEvoList.Count : 54;

                msg.nGoodList = new uint[sendNum];
                msg.num = sendNum;
                for (int i = 0; i < sendNum; i++)
                {
                    msg.nGoodList[i] = ChoiesEvoList[i];
                }

                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                HideMe();
            }
            else
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,UnitySingleton<DataManager>.Instance.GetString(501533));
            }
    }
    #endregion

    #endregion

    #region 吞噬

    /// <summary>
    /// 吞噬操作
    /// </summary>
    public void SendEatMsg()
    {
        // When the player's SafeFlag is 1 and any shown good is safe-locked, selected or not, the
        // unlock window opens and no message is sent.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeFlag") == 1 && GetLockIDbyList(showList) != null)
        {
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIUnLock);

        }
        else
        {
            if (ChoiesEatList.Count > 0)
            {
                MSGC2S_PET_DEVOUR msg = new MSGC2S_PET_DEVOUR();

                int sendNum = ChoiesEatList.Count <= 54 ? ChoiesEatList.Count : 54;

                msg.nGoodList = new uint[sendNum];
                msg.num = sendNum;
                for (int i = 0; i < sendNum; i++)
                {
                    msg.nGoodList[i] = ChoiesEatList[i];
                }

                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                HideMe();
            }
            else
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501532));
            }
        }
    }


    /// <summary>
    /// Looks up each good's data by GoodIndex and collects those with isSafeLcok set to 1. It
    /// returns null rather than an empty list when none are locked, so callers test for null.
    /// </summary>
    public List<Goods> GetLockIDbyList(List<Goods> list)
    {
        List<Goods> goodList = new List<Goods>();
        for (int i = 0; i < list.Count; i++)
        {
            GoodsData data;
            data = UnitySingleton<GoodsManager>.Instance.GetGoods(list[i].GoodIndex);

            if (data.isSafeLcok == 1)
            {
                goodList.Add(list[i]);
            }
        }
        if (goodList.Count > 0)
        {
            return goodList;
        }
        return null;
    }

    /// <summary>
    /// Rebuilds the consume selection from the current filters. Non-equipment goods are always
    /// selected. Equipment must pass, in order: not excluded by quality or stage, star level,
    /// quality ceiling and stage limit.
    /// </summary>
    void FilterEatGoodList()
    {
        ChoiesEatList.Clear();

        curEatExp = 0;

		// Without a main player the selection stays empty and the labels are left as they were.
		Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
		if(player == null)
		{
			return;
		}
        for (int i = 0; i < showList.Count; i++)
        {
            GoodsData data = UnitySingleton<GoodsManager>.Instance.GetGoods(showList[i].OrgName);
            if (data == null)
            {
                continue;
            }

            if (data.Type == GOODS_TYPE.GT_EQUIPMENT)  //装备类型
            {
                if (ChoiseQuaity == (int)GOODS_COLOR_TYPE.GCT_NULL || ChoiseStage == -1)  //没有筛选到品质，或者阶数-1；则直接下面
                    continue;

                if (!ChoiceOneStar && data.StarLv > 0)
                    continue;

                if (ChoiceOneStar && data.StarLv > 1)
                    continue;

                if (data.Quality <= ChoiseQuaity)  //品质过滤
                {
                    if (ChoiseStage == 0 || data.StepLv <= ChoiseStage)  //阶段过
                    {
                        // Equipment the player's occupation can use is dropped when its BaseScore
                        // beats the piece worn in the same slot. It is kept when that slot is
                        // empty. Equipment for other occupations skips this comparison.
                        if (data.OccLimit == 0 || data.OccLimit == player.byOccupation)  //职业过滤，非通用装备
                        {
                            Goods playerEquip = player.GetEquipment(data.EquipPos);

                            if (playerEquip != null && playerEquip.BaseScore < showList[i].BaseScore)  //身上装备评分过低
                            {
                                continue;
                            }
                        }

                        ChoiesEatList.Add(showList[i].ID);
                        curEatExp += showList[i].GetAddValue(EGOODS_ADDON_PRO.EGAP_PET_EXP) * showList[i].Amount;
                    }
                }
            }
            else
            {
                ChoiesEatList.Add(showList[i].ID);
                curEatExp += showList[i].GetAddValue(EGOODS_ADDON_PRO.EGAP_PET_EXP) * showList[i].Amount;
            }
        }

        float vipExp = MyVip.GetVipCountByIndex((int)FUNCTION_TYPE.AdvancedDevourExp);

        // The displayed gain is ceil(total × (1 + vip/100)). For example, 250 with a VIP value of
        // 10 gives 275, and 33 gives ceil(36.3), which is 37.
        labExpTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501527), Mathf.CeilToInt(curEatExp * (1 + vipExp / 100f)));
        labVIP.text = vipExp > 0f ? string.Format(UnitySingleton<DataManager>.Instance.GetString(530718), (int)vipExp) : string.Empty;


        player = null;
    }

    /// <summary>
    /// 排序经验吞噬由大到小
    /// </summary>
    /// <param name="ga"></param>
    /// <param name="gb"></param>
    /// <returns></returns>
    int SortExpGood(Goods ga, Goods gb)
    {
        // Sorts higher experience first; ties fall back to ascending ID so the order stays
        // deterministic.
        int ga_value = ga.GetAddValue(EGOODS_ADDON_PRO.EGAP_PET_EXP);
        int gb_value = gb.GetAddValue(EGOODS_ADDON_PRO.EGAP_PET_EXP);

        if (ga_value > gb_value)
        {
            return -1;
        }
        else if (ga_value == gb_value)
        {
            return ga.ID.CompareTo(gb.ID);
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// Same toggle as the decompose case. The VIP bonus is applied again to the whole running total
    /// on every click.
    /// </summary>
    void DisposEatInfo(int gPos, uint gID)
    {
        int itemExp = items[gPos - 1].GetGoodsGenieExp();

        if (ChoiesEatList.Contains(gID))
        {
            ChoiesEatList.Remove(gID);
            curEatExp -= itemExp;

            objSelect[gPos - 1].SetActive(false);
        }
        else
        {
            ChoiesEatList.Add(gID);
            curEatExp += itemExp;

            objSelect[gPos - 1].SetActive(true);
        }
        float vipExp = MyVip.GetVipCountByIndex((int)FUNCTION_TYPE.AdvancedDevourExp);
        labExpTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501527), Mathf.CeilToInt(curEatExp * (1 + vipExp / 100f)));
        labVIP.text = vipExp > 0f ? string.Format(UnitySingleton<DataManager>.Instance.GetString(530718), (int)vipExp) : string.Empty;
    }

    public void changePage(bool bPageUp)
    {
        if (bPageUp)
        {
            PageUp();
        }
        else
        {
            PageDown();
        }
    }

    /// <summary>
    /// 下一页
    /// </summary>
    void PageDown()
    {
        // Stops at the last page; PageUp below stops at page 1.
        if (CurShowPage == MAX_PAGE)
            return;

        CurShowPage++;

        ShowPageGoods();
    }

    /// <summary>
    /// 上一页
    /// </summary>
    void PageUp()
    {
        if (CurShowPage == 1)
            return;

        CurShowPage--;

        ShowPageGoods();
    }

    void SetUpDownTip()
    {
        // The up arrow is hidden on page 1 and the down arrow on the last page.
        objUp.SetActive(CurShowPage != 1);
        objUDown.SetActive(CurShowPage != MAX_PAGE && MAX_PAGE > 1);
    }
    void ShowPageGoods()
    {
        for (int i = 0; i < OnePageNum; i++)
        {
            // For example, page 2 slot 0 gives realPos 18. Positions past the end of showList
            // become empty, unmarked slots.
            int realPos = OnePageNum * (CurShowPage - 1) + i;
            if (OnePageNum * (CurShowPage - 1) + i > showList.Count - 1)
            {
                items[i].ShowEmpty();
                objSelect[i].SetActive(false);
                continue;
            }
            items[i].SetData(showList[realPos], showList[realPos].Amount);

            if (ShowType == 1)
            {
                // Markers follow ID membership rather than the slot, so selections survive page
                // changes.
                objSelect[i].SetActive(ChoiesEatList.Contains(showList[realPos].ID));
            }
            else
            {
                objSelect[i].SetActive(ChoiesEvoList.Contains(showList[realPos].ID));
            }
        }

        SetUpDownTip();
    }






    /// <summary>
    /// Closes both dropdowns and clears both selections. The filter values themselves are kept.
    /// </summary>
    public void HideMe()
    {
        SetFilterQShow(false);
        SetFilterStageShow(false);

        ChoiesEatList.Clear();
        ChoiesEvoList.Clear();
        this.gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        if (pageType > 0)
        {
            changePage(pageType == 1);
            pageType = 0;
        }

    }

    #endregion



    public void _OnClick(string btnName)
    {
        if (btnName.StartsWith("Item_De_"))
        {
            int gPos = 0;
            // TryParse sets gPos to 0 on failure, which DisposeClickItem ignores.
            int.TryParse(btnName.Replace("Item_De_", string.Empty), out gPos);

            DisposeClickItem(gPos);
        }

        if (btnName.StartsWith("Btn_Q"))
        {
            int curQ = -1;
            // On a failed parse TryParse sets curQ to 0, not the initial -1.
            int.TryParse(btnName.Replace("Btn_Q", string.Empty), out curQ);

            ChoiseQuaity = curQ;

            // Choosing GCT_NULL forces stage -1 so all equipment is excluded. Choosing a real
            // quality while the stage is -1 restores stage 0 (all stages).
            if (curQ == (int)GOODS_COLOR_TYPE.GCT_NULL)  //全部颜色
            {
                ChoiseStage = -1;  //一锁，锁白色以下
                SetStageFilterTip();
                SetFilterStageShow(false);
            }
            else if (ChoiseStage == -1)  //不为0，且阶数为没限定，则默认为选择全部
            {
                ChoiseStage = 0;
                SetStageFilterTip();
            }

            SetQualityFilterTip();
            SetFilterQShow(false);

            FilterEatGoodList();  //刷新

            ShowPageGoods();
        }

        if (btnName.StartsWith("Btn_S"))
        {
            int curS = -1;
            int.TryParse(btnName.Replace("Btn_S", string.Empty), out curS);

            // Picking a stage while quality is GCT_NULL switches quality back to purple; otherwise
            // equipment would stay excluded and the stage choice would have no effect.
            if (ChoiseQuaity == (int)GOODS_COLOR_TYPE.GCT_NULL)  //全颜色要求，颜色选取一下
            {
                ChoiseQuaity = (int)GOODS_COLOR_TYPE.GCT_PURPLE;
                SetQualityFilterTip();
            }

            ChoiseStage = curS;
            SetStageFilterTip();
            SetFilterStageShow(false);

            FilterEatGoodList();  //刷新

            ShowPageGoods();
        }


        switch (btnName)
        {
            case "ItemChoseQuality":  //打开或者关闭品质选择
                SetFilterQShow(!isShowFilterQ);
                break;
            case "ItemChoseStage":
                SetFilterStageShow(!isShowFilterStage);
                break;
            case "ObjCheckStarOne":
                // Toggling the one-star option rebuilds the selection and redraws the page,
                // because the star check sits inside FilterEatGoodList.
                ChoiceOneStar = !ChoiceOneStar;

                sprOneStar.enabled = ChoiceOneStar;

                FilterEatGoodList();  //刷新

                ShowPageGoods();
                break;
        }
    }


}
