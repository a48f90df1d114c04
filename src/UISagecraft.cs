/*
 * Shows a panel that raises the two refine levels of the player's equipped gear and asks the
 * server to raise them. ShowUI collects the qualifying equipment into the static showList and
 * sorts it. It then fills the six-slot scrolling list and the selected equip's two tracks. Track 1
 * reads EGAP_REFINE_LEVEL_EQUIP and track 2 reads EGAP_REFINE_LEVEL_GEM. Button clicks check the
 * level cap and the material count, then send a request of type 1 or 2 for myEquipID. Outside code
 * drives redraws, selection changes and effects through static flags, which FixedUpdate polls and
 * clears.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UISagecraft : MonoBehaviour
{
    /// <summary>
    /// Number of slot objects Item_JL_1 to Item_JL_6. Lists longer than this are scrolled through
    /// the wrap, which reuses the same slots.
    /// </summary>
    private const int MaxItemNum = 6;

    /// <summary>
    /// Set by Init so the FindChild lookups run only once; OnInitializeItem ignores wrap callbacks
    /// until it is true.
    /// </summary>
    bool bInit;

    public static MSGS2C_MISC_REFINE_LEVEL_UP refMsg = new MSGS2C_MISC_REFINE_LEVEL_UP();

    /// <summary>
    /// Static, so it is shared by every instance and by the static CheckRedTip, which reads the
    /// list built by the last ShowUI.
    /// </summary>
    static List<Goods> showList = new List<Goods>();
    Item_JL[] items = new Item_JL[MaxItemNum];

    /// <summary>
    /// When above 0, FixedUpdate makes it the selection once and then resets it to 0.
    /// SetFirstUIData only picks the first equip while it is 0.
    /// </summary>
    public static int wantShowEquipID;
    /// <summary>
    /// ID of the selected equip. The requests send it, and SetAllData uses it to choose whose
    /// refine levels are shown.
    /// </summary>
    public static int myEquipID;
    /// <summary>
    /// Compared with GetEquipType() of each listed equip, not with an ID. When above 0 the panel
    /// opens on the equip of that type; otherwise it opens on the first sorted equip.
    /// </summary>
    public static int wantShowItemId;

    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        // Paths are relative to this panel's transform. A renamed child makes FindChild return
        // null and the GetComponent call then throws.
        myEquip = this.transform.FindChild("Equip_JL").GetComponent<Item_Good>();
        myStone = this.transform.FindChild("GoodStone").GetComponent<Item_Good>();
        myGem = this.transform.FindChild("GoodGem").GetComponent<Item_Good>();
        IconOne = this.transform.FindChild("Spr_icon1").gameObject;
        IconTwo = this.transform.FindChild("Spr_icon2").gameObject;
        proName1 = this.transform.FindChild("Lab_pro1").GetComponent<UILabel>();
        proName2 = this.transform.FindChild("Lab_pro2").GetComponent<UILabel>();
        proInfo1 = this.transform.FindChild("Lab_info1").GetComponent<UILabel>();
        proInfo2 = this.transform.FindChild("Lab_info2").GetComponent<UILabel>();
        proRatio1 = this.transform.FindChild("Lab_value1").GetComponent<UILabel>();
        proRatio2 = this.transform.FindChild("Lab_value2").GetComponent<UILabel>();
        steta1 = this.transform.FindChild("Lab_state1").GetComponent<UILabel>();
        steta2 = this.transform.FindChild("Lab_state2").GetComponent<UILabel>();
        labMaterialNum1 = this.transform.FindChild("Lab_num1").GetComponent<UILabel>();
        labMaterialNum2 = this.transform.FindChild("Lab_num2").GetComponent<UILabel>();
        proNextI1 = this.transform.FindChild("Lab_NextInfo1").GetComponent<UILabel>();
        proNextI2 = this.transform.FindChild("Lab_NextInfo2").GetComponent<UILabel>();
        objBtn1 = this.transform.FindChild("Btn_JL1").gameObject;
        objBtn2 = this.transform.FindChild("Btn_JL2").gameObject;
        btn_h1 = this.transform.FindChild("Btn_JL1/Spr_h").gameObject;
        btn_h2 = this.transform.FindChild("Btn_JL2/Spr_h").gameObject;
        spr_R1 = this.transform.FindChild("Frame/bg_R").gameObject;
        spr_R2 = this.transform.FindChild("Frame/bg_Ri").gameObject;

        panelView = this.transform.FindChild("Panel_JL").GetComponent<UIScrollView>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;
        springP = panelView.GetComponent<SpringPanel>();

        for (int i = 0; i < MaxItemNum; ++i)
        {
            // Slot names are 1-based, so "Item_JL_1" lands in items[0]. OnInitializeItem relies on
            // the same mapping.
            items[i] = panelView.transform.FindChild("Item_JL_" + (i + 1)).GetComponent<Item_JL>();
        }

        onClickEffect = this.transform.FindChild("effect_Sagecraft_1").GetComponent<ParticleSystem>();
        // The coroutine runs on App.Instance rather than on this panel, so deactivating the panel
        // does not stop the load.
        App.Instance.StartCoroutine(AssetBundleManager.loader.LoadUIEffect(EffectManager.Instance.GetEffectNameByID(100001), 1, LoadUIEffect));
    }
    ParticleSystem onClickEffect;
    ParticleSystem prosperityEffect;
    void LoadUIEffect(AssetBundleLoadAssetOperation request, int useType)
    {
        // Unity's overloaded == reports a destroyed component as null, so a load that finishes
        // after the panel is gone does nothing.
        if (this == null)
        {
            return;
        }

        if (request != null)
        {
            GameObject effObj = request.GetAsset<GameObject>();

            if (effObj != null)
            {
                // Destroys any earlier instance so repeated loads leave only one effect under the
                // panel.
                if (prosperityEffect != null)
                {
                    Destroy(prosperityEffect.gameObject);
                    prosperityEffect = null;
                }

                prosperityEffect = Instantiate(effObj).GetComponent<ParticleSystem>();
                if (prosperityEffect != null)
                {
                    prosperityEffect.transform.parent = this.transform;
                    prosperityEffect.transform.localPosition = Vector3.zero;
                    prosperityEffect.transform.localScale = Vector3.one;
                    prosperityEffect.gameObject.SetActive(true);
                }
            }
        }
    }

    public static bool HaveRedTip = false;

    /// <summary>
    /// Sets HaveRedTip when the equip whose type equals wantShowItemId can take a level on either
    /// track. With wantShowItemId at 0 nothing matches and the flag stays false.
    /// </summary>
    public static void CheckRedTip()
    {
        HaveRedTip = false;
        if (PlayerManager.Instance.MainPlayer == null)
        {
            return;
        }

        for (int i = 0; i < showList.Count; i++)
        {
            if (wantShowItemId > 0 && showList[i].GetEquipType() == wantShowItemId)
            {
                RefineProInfo refPI = DataManager.Instance.GetRefineDataByPos(showList[i].GetEquipType());
                if (refPI == null)
                {
                    // A missing position entry ends the whole check at once.
                    return;
                }

                int equipLv = showList[i].GetAddValue(EGOODS_ADDON_PRO.EGAP_REFINE_LEVEL_EQUIP);
                int gemLv = showList[i].GetAddValue(EGOODS_ADDON_PRO.EGAP_REFINE_LEVEL_GEM);

                RefineLevelInfo levelInfo1 = DataManager.Instance.GetRefineLvInfoByLv(equipLv, refPI.pos, 1);
                RefineLevelInfo levelInfo2 = DataManager.Instance.GetRefineLvInfoByLv(gemLv, refPI.pos, 2);

                // Example: below the cap, with costNum 5 and 5 matching goods held, the tip turns
                // on; with 4 held it does not.
                if (refPI.maxLv > levelInfo1.lv && PlayerManager.Instance.MainPlayer.GetSameGoodsNum(levelInfo1.goodId) >= levelInfo1.costNum)
                {
                    HaveRedTip = true;
                }

                if (refPI.maxLv > levelInfo2.lv && PlayerManager.Instance.MainPlayer.GetSameGoodsNum(levelInfo2.goodId) >= levelInfo2.costNum)
                {
                    HaveRedTip = true;
                }
            }
        }
    }

    public void ShowUI()
    {
        // Init must run first because every later step uses the widgets it looks up.
        Init();

        // The list is rebuilt from the current equipment on each show, then sorted before anything
        // reads index 0.
        showList.Clear();
        SetEquipGood();
        showList.Sort(SortEquip);

        if (wantShowItemId > 0)
        {
            SetUIData();
        }
        else
        {
            SetFirstUIData();
        }

        ShowUIListData();
        // Runs after the list is rebuilt, so the tip reflects the equipment just collected.
        CheckRedTip();
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// 首次刷新UI数据
    /// </summary>
    void SetFirstUIData()
    {
        // With no qualifying equipment, all three slots show empty, the placeholder icons show,
        // and the detail labels and buttons are hidden.
        if (showList.Count <= 0)
        {
            myEquip.ShowEmpty();
            myStone.ShowEmpty();
            myGem.ShowEmpty();

            IconOne.SetActive(true);
            IconTwo.SetActive(true);

            proName1.enabled = false;
            proName2.enabled = false;
            proInfo1.enabled = false;
            proInfo2.enabled = false;
            proRatio1.enabled = false;

            proRatio2.enabled = false;
            proNextI1.enabled = false;
            proNextI2.enabled = false;
            steta1.enabled = false;
            steta2.enabled = false;
            labMaterialNum1.enabled = false;
            labMaterialNum2.enabled = false;

            objBtn1.SetActive(false);
            objBtn2.SetActive(false);

            spr_R1.SetActive(false);
            spr_R2.SetActive(false);
        }
        else
        {
            // The first entry after sorting is the default selection; tracks 1 and 2 are looked up
            // for its position.
            refPI1 = DataManager.Instance.GetRefineDataByPosAndType(showList[0].GetEquipType(), 1);
            refPI2 = DataManager.Instance.GetRefineDataByPosAndType(showList[0].GetEquipType(), 2);
            if (refPI1 == null)
            {
                return;
            }
            if (refPI2 == null)
            {
                return;
            }

            for (int i = 0; i < MaxItemNum; ++i)
            {
                // Every pass writes the same value. The first equip becomes the selection only
                // when no equip was requested through wantShowEquipID.
                if (wantShowEquipID == 0)
                {
                    myEquipID = (int)showList[0].ID;
                    items[i].SetCheck((int)showList[0].ID);
                }
            }

            SetAllData(showList[0], refPI1, refPI2);
        }
    }

    void SetUIData()
    {
        // Each entry whose type matches redraws the tracks. If several match, the last one drawn
        // is what stays on screen.
        for (int i = 0; i < showList.Count; i++)
        {
            if (wantShowItemId > 0 && showList[i].GetEquipType() == wantShowItemId)
            {
                refPI1 = DataManager.Instance.GetRefineDataByPosAndType(showList[i].GetEquipType(), 1);
                if (refPI1 == null)
                {
                    return;
                }

                refPI2 = DataManager.Instance.GetRefineDataByPosAndType(showList[i].GetEquipType(), 2);
                if (refPI2 == null)
                {
                    return;
                }

                SetAllData(showList[i], refPI1, refPI1);
            }
        }
    }

    /// <summary>
    /// name is the clicked button's GameObject name. reLI1 and reLI2 come from the last SetAllData,
    /// so that must have run for the current selection.
    /// </summary>
    public void _OnClick(string name )
    {
        if (PlayerManager.Instance.MainPlayer == null)
        {
            return;
        }

        switch (name)
        {
            case "Btn_JL1":

                if (refPI1 == null)
                {
                    return;
                }

                // At or above the cap, a tip is shown and no request is sent.
                if (refPI1.maxLv <= reLI1.lv)
                {
                    UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(900179));

                    return;
                }

                if (PlayerManager.Instance.MainPlayer.GetSameGoodsNum(reLI1.goodId) < reLI1.costNum)
                {
                    UIManager.Instance.ShowNoGoodTip(600009);
                    return;
                }
                // The click effect plays in the next FixedUpdate, not here.
                IsShowEffect = true;
                SendMsg1();
                break;

            case "Btn_JL2":
                if (refPI2 == null)
                {
                    return;
                }

                if (refPI2.maxLv <= reLI2.lv)
                {
                    UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(900179));

                    return;
                }

                if (PlayerManager.Instance.MainPlayer.GetSameGoodsNum(reLI2.goodId) < reLI2.costNum)
                {
                    UIManager.Instance.ShowNoGoodTip(600010);
                    return;
                }

                IsShowEffect = true;
                SendMsg2();
                break;
    }
}

    public void SendMsg1()
    {
        var req = new MSGC2S_MISC_REFINE_LEVEL_UP();
        // The selected ID is narrowed to uint for the request. nType matches the track number used
        // in GetRefineDataByPosAndType.
        req.nGoodsID = (uint)myEquipID;
        req.nType = 1;
        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(req));
    }

    public void SendMsg2()
    {
        var req = new MSGC2S_MISC_REFINE_LEVEL_UP();
        req.nGoodsID = (uint)myEquipID;
        req.nType = 2;
        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(req));
    }

    public void ShowHelp()
    {
        UIManager.Instance.ShowHelp(1000024, 100242);
    }

    /// <summary>
    /// Draws one equip: the equip slot, the material goods for each track, and each track's labels,
    /// material counts and button state.
    /// </summary>
    private void SetAllData(Goods gds, RefineProInfo rePI1, RefineProInfo rePI2)
    {
        myEquip.SetData(gds);

        // The levels come from the listed entry whose ID equals myEquipID, not from gds, so
        // myEquipID must be set first. If no entry matches, the levels from the previous call
        // remain.
        for (int i = 0; i < showList.Count; i++)
        {
            if (showList[i].ID == myEquipID)
            {
                refineEquipLv = showList[i].GetAddValue(EGOODS_ADDON_PRO.EGAP_REFINE_LEVEL_EQUIP);
                refineGemLv = showList[i].GetAddValue(EGOODS_ADDON_PRO.EGAP_REFINE_LEVEL_GEM);
            }
        }

        // The level rows are looked up through the refPI1 and refPI2 fields, which callers assign
        // just before this call.
        reLI1 = DataManager.Instance.GetRefineLvInfoByLv(refineEquipLv, refPI1.pos, 1);
        reLI2 = DataManager.Instance.GetRefineLvInfoByLv(refineGemLv, refPI2.pos, 2);
        myStone.SetData(GoodsManager.Instance.GetGoods(reLI1.goodId));
        myGem.SetData(GoodsManager.Instance.GetGoods(reLI2.goodId));
        IconOne.SetActive(false);
        IconTwo.SetActive(false);
        if (refPI1 == null)
        {
            return;
        }
        if (refPI2 == null)
        {
            return;
        }

        // Only matching proType pairs are drawn. A pair of 1 and 2 leaves the name, info and state
        // labels as they were.
        if (refPI1.proType == 1 && refPI2.proType == 1)
        {
            proName1.text = string.Format(DataManager.Instance.GetString(refPI1.nameLanID), refineEquipLv);
            proName2.text = string.Format(DataManager.Instance.GetString(refPI2.nameLanID), refineGemLv);
            // The rates are stored in tenths of a percent. Example: curRate 125 gives 0.1f * 125 =
            // 12.5, shown as "12.5%".
            proInfo1.text = string.Format(DataManager.Instance.GetString(900170), 0.1f * reLI1.curRate + "%");
            proInfo2.text = string.Format(DataManager.Instance.GetString(900171), 0.1f * reLI2.curRate + "%");

            // At the cap, the next-rate and ratio labels are hidden, btn_h1 is shown, and the
            // count shows without the "/cost" part.
            if (refPI1.maxLv <= reLI1.lv)
            {
                steta1.text = DataManager.Instance.GetString(1000021);
                proNextI1.enabled = false;
                proRatio1.enabled = false;
                btn_h1.SetActive(true);
                labMaterialNum1.text = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(reLI1.goodId).ToString();
            }
            else
            {
                proNextI1.enabled = true;
                proRatio1.enabled = true;
                btn_h1.SetActive(false);
                if (PlayerManager.Instance.MainPlayer.GetSameGoodsNum(reLI1.goodId) >= reLI1.costNum)
                {
                    // The NGUI color markup shows the held count in green when it covers costNum
                    // and in red otherwise. Example: 3 held against 5 gives "[ff0000]3[-]/5".
                    labMaterialNum1.text = "[96ff00]" + PlayerManager.Instance.MainPlayer.GetSameGoodsNum(reLI1.goodId).ToString() + "[-]/" + reLI1.costNum;
                    btn_h1.SetActive(false);
                }
                else
                {
                    labMaterialNum1.text = "[ff0000]" + PlayerManager.Instance.MainPlayer.GetSameGoodsNum(reLI1.goodId).ToString() + "[-]/" + reLI1.costNum;
                    btn_h1.SetActive(false);
                }
                proNextI1.text = 0.1f * reLI1.nextRate + "%";
                proRatio1.text = string.Format(DataManager.Instance.GetString(900174), 0.1f * reLI1.winRate + "%");

                // A downLv of 0 or more is formatted into the state text; a negative downLv
                // selects a different fixed string.
                if (reLI1.downLv >= 0)
                {
                    steta1.text = string.Format(DataManager.Instance.GetString(900175), reLI1.downLv);
                }
                else
                {
                    steta1.text = DataManager.Instance.GetString(900176);
                }
            }

            if (refPI2.maxLv <= reLI2.lv)
            {
                steta2.text = DataManager.Instance.GetString(1000021);
                proNextI2.enabled = false;
                proRatio2.enabled = false;
                btn_h2.SetActive(true);
                labMaterialNum2.text = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(reLI2.goodId).ToString();
            }
            else
            {
                proNextI2.enabled = true;
                proRatio2.enabled = true;
                btn_h2.SetActive(false);
                if (PlayerManager.Instance.MainPlayer.GetSameGoodsNum(reLI2.goodId) >= reLI2.costNum)
                {
                    labMaterialNum2.text = "[96ff00]" + PlayerManager.Instance.MainPlayer.GetSameGoodsNum(reLI2.goodId).ToString() + "[-]/" + reLI2.costNum;
                    btn_h2.SetActive(false);
                }
                else
                {
                    labMaterialNum2.text = "[ff0000]" + PlayerManager.Instance.MainPlayer.GetSameGoodsNum(reLI2.goodId).ToString() + "[-]/" + reLI2.costNum;
                    btn_h2.SetActive(false);

                }
                proNextI2.text = 0.1f * reLI2.nextRate + "%";
                proRatio2.text = string.Format(DataManager.Instance.GetString(900174), 0.1f * reLI2.winRate + "%");

                if (reLI2.downLv >= 0)
                {
                    steta2.text = string.Format(DataManager.Instance.GetString(900175), reLI2.downLv);
                }
                else
                {
                    steta2.text = DataManager.Instance.GetString(900176);
                }
            }
        }

        // Same layout as the proType 1 branch; only the info strings 900172 and 900173 differ.
        if (refPI1.proType == 2 && refPI2.proType == 2)
        {
            proName1.text = string.Format(DataManager.Instance.GetString(refPI1.nameLanID), refineEquipLv);
            proName2.text = string.Format(DataManager.Instance.GetString(refPI2.nameLanID), refineGemLv);
            proInfo1.text = string.Format(DataManager.Instance.GetString(900172), 0.1f * reLI1.curRate + "%");
            proInfo2.text = string.Format(DataManager.Instance.GetString(900173), 0.1f * reLI2.curRate + "%");

            if (refPI1.maxLv <= reLI1.lv)
            {
                steta1.text = DataManager.Instance.GetString(1000021);
                proNextI1.enabled = false;
                proRatio1.enabled = false;
                btn_h1.SetActive(true);
                labMaterialNum1.text = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(reLI1.goodId).ToString();
            }
            else
            {
                proNextI1.enabled = true;
                proRatio1.enabled = true;
                btn_h1.SetActive(false);
                if (PlayerManager.Instance.MainPlayer.GetSameGoodsNum(reLI1.goodId) >= reLI1.costNum)
                {
                    labMaterialNum1.text = "[96ff00]" + PlayerManager.Instance.MainPlayer.GetSameGoodsNum(reLI1.goodId).ToString() + "[-]/" + reLI1.costNum;
                    btn_h1.SetActive(false);
                }
                else
                {
                    labMaterialNum1.text = "[ff0000]" + PlayerManager.Instance.MainPlayer.GetSameGoodsNum(reLI1.goodId).ToString() + "[-]/" + reLI1.costNum;
                    btn_h1.SetActive(false);
                }
                proNextI1.text = 0.1f * reLI1.nextRate + "%";
                proRatio1.text = string.Format(DataManager.Instance.GetString(900174), 0.1f * reLI1.winRate + "%");

                if (reLI1.downLv >= 0)
                {
                    steta1.text = string.Format(DataManager.Instance.GetString(900175), reLI1.downLv);
                }
                else
                {
                    steta1.text = DataManager.Instance.GetString(900176);
                }
            }

            if (refPI2.maxLv <= reLI2.lv)
            {
                steta2.text = DataManager.Instance.GetString(1000021);
                proNextI2.enabled = false;
                proRatio2.enabled = false;
                btn_h2.SetActive(true);
                labMaterialNum2.text = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(reLI2.goodId).ToString();
            }
            else
            {
                proNextI2.enabled = true;
                proRatio2.enabled = true;
                btn_h2.SetActive(false);
                if (PlayerManager.Instance.MainPlayer.GetSameGoodsNum(reLI2.goodId) >= reLI2.costNum)
                {
                    labMaterialNum2.text = "[96ff00]" + PlayerManager.Instance.MainPlayer.GetSameGoodsNum(reLI2.goodId).ToString() + "[-]/" + reLI2.costNum;
                    btn_h2.SetActive(false);
                }
                else
                {
                    labMaterialNum2.text = "[ff0000]" + PlayerManager.Instance.MainPlayer.GetSameGoodsNum(reLI2.goodId).ToString() + "[-]/" + reLI2.costNum;
                    btn_h2.SetActive(false);
                }
                proNextI2.text = 0.1f * reLI2.nextRate + "%";
                proRatio2.text = string.Format(DataManager.Instance.GetString(900174), 0.1f * reLI2.winRate + "%");

                if (reLI2.downLv >= 0)
                {
                    steta2.text = string.Format(DataManager.Instance.GetString(900175), reLI2.downLv);
                }
                else
                {
                    steta2.text = DataManager.Instance.GetString(900176);
                }
            }
        }

        objBtn1.SetActive(true);
        objBtn2.SetActive(true);
        // The red markers show only on tracks that are still below their cap.
        spr_R1.SetActive(refPI1.maxLv > reLI1.lv);
        spr_R2.SetActive(refPI2.maxLv > reLI2.lv);
    }

   
    void SetEquipGood()
    {
        // Walks the equip positions from EPOS_WEAPON while the enum value is below 11. It keeps
        // gear with a step level above 6 and an equip type other than 9.
        for (EQUIP_POS pos = EQUIP_POS.EPOS_WEAPON; (int)pos < 11; ++pos)
        {
            Goods equip = PlayerManager.Instance.MainPlayer.GetEquipment(pos);
            if (null != equip && equip.GetStepLV() > 6 && equip.GetEquipType() != 9)
            {
                showList.Add(equip);
            }
        }
    }

    /// <summary>
    /// The positions in sort order: weapon, ring, cuirass, helm, necklace, earring1, glove, legging.
    /// </summary>
    static readonly EQUIP_POS[] EquipSortOrder = { EQUIP_POS.EPOS_WEAPON, EQUIP_POS.EPOS_RING, EQUIP_POS.EPOS_CUIRASS,
        EQUIP_POS.EPOS_HELM, EQUIP_POS.EPOS_NECKLACE, EQUIP_POS.EPOS_EARRING1, EQUIP_POS.EPOS_GLOVE, EQUIP_POS.EPOS_LEGGING };

    /// <summary>
    /// The first position of EquipSortOrder that either item holds decides the order: the item in
    /// it comes first. The result is 0 when both share a position or neither is in the list.
    /// UIMastery sorts its list by this too.
    /// </summary>
    public static int SortEquip(Goods A, Goods B)
    {
        GoodsData AfindItem = GoodsManager.Instance.GetGoods(A.OrgName);
        GoodsData BfindItem = GoodsManager.Instance.GetGoods(B.OrgName);

        // Example: A in the ring and B in the weapon position. The weapon is checked first, only B
        // holds it, so the result is 1 and B sorts ahead.
        foreach (EQUIP_POS pos in EquipSortOrder)
        {
            if (AfindItem.EquipPos == pos || BfindItem.EquipPos == pos)
            {
                return AfindItem.EquipPos == BfindItem.EquipPos ? 0 : (AfindItem.EquipPos == pos ? -1 : 1);
            }
        }

        return 0;
    }

    void RefreshAllItem()
    {
        // Marks the selected equip in every slot. That is myEquipID when wantShowItemId is set,
        // else the first sorted entry.
        for (int i = 0; i < MaxItemNum; ++i)
        {
            if (wantShowItemId > 0)
            {
                items[i].SetCheck(myEquipID);
            }
            else
            {
                items[i].SetCheck((int)showList[0].ID);
            }
        }
    }

    void ShowUIListData()
    {
        // Example: with 9 entries, maxIndex is 0 and minIndex is -8. The wrap then gives realIndex
        // 0 down to -8, and OnInitializeItem turns that into list index 0 to 8.
        if (showList.Count > MaxItemNum)
        {
            myWrap.maxIndex = 0;
            myWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; ++i)
            {
                items[i].gameObject.SetActive(true);
                items[i].SetData(showList[i]);
                // Slots are stacked downward, one itemSize apart, before the scroll view resets.
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i);
            }
            panelView.ResetPosition();
            return;
        }
        else
        {
            myWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; ++i)
            {
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i);
                // Slots beyond the list are hidden; the rest show entries in sorted order.
                if (i >= showList.Count)
                {
                    items[i].Hide();
                    continue;
                }
                items[i].SetData(showList[i]);
            }
            panelView.ResetPosition();
        }
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Only runs for lists of 7 or more, where ShowUIListData set up the wrap. Shorter lists
        // are filled directly.
        if (showList.Count < 7 || !bInit)
        {
            return;
        }

        if (go.name.StartsWith("Item_JL_"))
        {
            int itemIndex = 0;
            // The slot number is parsed from the object name. Example: "Item_JL_4" gives 4, which
            // addresses items[3].
            int.TryParse(go.name.Replace("Item_JL_", string.Empty), out itemIndex);
            // A positive realIndex lies above the first entry, so that slot is hidden.
            if (realIndex > 0)
            {
                items[itemIndex - 1].gameObject.SetActive(false);
            }
            else
            {
                // realIndex counts down from 0, so its absolute value is the list index. Example:
                // -5 shows showList[5]; values past the end leave the slot unchanged.
                int itemdataIndex = Mathf.Abs(realIndex);
                if (showList.Count > itemdataIndex)
                {
                    items[itemIndex - 1].SetData(showList[itemdataIndex]);
                }
            }
        }
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    #region newUI
    UIScrollView panelView;
    UIMyWrapContent myWrap;
    SpringPanel springP;

    GameObject IconOne;
    GameObject IconTwo;

    UILabel proName1 = null;
    UILabel proName2 = null;
    UILabel proInfo1 = null;
    UILabel proInfo2 = null;
    UILabel proNextI1 = null;
    UILabel proNextI2 = null;
    UILabel proRatio1 = null;
    UILabel proRatio2 = null;
    UILabel steta1 = null;
    UILabel steta2 = null;
    UILabel labMaterialNum1 = null;
    UILabel labMaterialNum2 = null;

    GameObject btn_h1;
    GameObject btn_h2;
    GameObject objBtn1;
    GameObject objBtn2;
    GameObject spr_R1; 
    GameObject spr_R2; 

    RefineProInfo refPI1;
    RefineProInfo refPI2;
    RefineLevelInfo reLI1;
    RefineLevelInfo reLI2;
    int refineEquipLv;
    int refineGemLv;

    Item_Good myEquip;
    Item_Good myStone;
    Item_Good myGem;
    /// <summary>
    /// Set from outside this class. FixedUpdate redraws and clears it, and only runs while the
    /// panel is active, so a request made while hidden waits until the panel shows.
    /// </summary>
    public static bool IsRefreshUI = false; 
    #endregion

    void FixedUpdate()
    {
        // The flag is cleared before the redraw, so each request is handled once.
        if (IsRefreshUI)
        {
            IsRefreshUI = false;

            if (wantShowItemId == 0)
            {
                SetFirstUIData();
            }
            else
            {
                SetUIData();
            }
            RefreshAllItem();
        }

        if (wantShowEquipID > 0)
        {
            // Copies the requested equip into the selection, redraws it, and resets the request so
            // it runs once.
            myEquipID = wantShowEquipID;
            SetUIData();
            RefreshAllItem();
            wantShowEquipID = 0;
        }

        if (IsShowEffect)
        {
            onClickEffect.Play();
            IsShowEffect = false;
        }

        // The flag is cleared even when the effect has not loaded yet, so that request is dropped.
        if (IsShowProsperityEffect)
        {
            if (prosperityEffect != null)
            {
                prosperityEffect.Play();
            }
            IsShowProsperityEffect = false;
        }
    }

    /// <summary>
    /// Set by _OnClick after a request is sent and consumed by the next FixedUpdate.
    /// </summary>
    bool IsShowEffect;
    public static bool IsShowProsperityEffect;

    GoodsData gd;
}
