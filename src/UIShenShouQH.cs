/*
 * Drives the strengthening panel, where equipped items level up by consuming bag items. ShowUI
 * loads the sorted equipped list into six recycled rows and picks the current item. The filtered
 * bag list goes into five recycled rows of three slots each. Selected material IDs collect in the
 * static listQHCL. SetAllEatEqExp turns them into a preview of gained exp, reachable level,
 * property gain and gem cost, and SendQHMsg sends that selection. Other code sets the static
 * flags, and FixedUpdate polls them to redraw the parts that changed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


//------------- 神兽强化主界面
public class UIShenShouQH : MonoBehaviour {

    //data
    const int maxItemNum = 6;
    /// <summary>
    /// Number of pooled bag row objects; each row holds OneLineCount items.
    /// </summary>
    const int clMaxItemNum = 5;

    bool bInit = false;
    /// <summary>
    /// These static flags are each cleared by FixedUpdate after it handles them.
    /// </summary>
    public static bool IsRefreshBag = false;//是否刷新背包
    public static bool IsRefreshEq = false;
    public static bool IsRefreshBase = false;
    /// <summary>
    /// A positive value asks FixedUpdate to switch to that equipment ID; it is reset to 0
    /// afterwards.
    /// </summary>
    public static int wantQHEqId = 0;

    /// <summary>
    /// Pooled row widgets that the wrap content reuses while the list scrolls.
    /// </summary>
    Item_curEq[] items_eq = new Item_curEq[maxItemNum];

    ParticleSystem upEffect;

    /// <summary>
    /// Equipped items, kept sorted by SortEquip, or by SortItem when curQHEq is present.
    /// </summary>
    List<SSEquipServer> curSSEqList = new List<SSEquipServer>();


	public bool IsfromUISSInfo = false;
	
    #region cur
	
    //强化界面
    UILabel nextPro;
    UILabel barValue;
    UISprite uiBar;

    UILabel curLv;
    UILabel nextLv;

    //cur button
    GameObject addSS;
    UILabel gemNum;
    UILabel labQH;
    GameObject objst;

    GameObject check_all;
    GameObject check_dou;//是否多倍强化

    Item_SSGoods curIntensifyEq;//当前装备

    EquipLvInfo myEqNextExp;//装备下级经验
    EquipLvPro mySSLvPro;//某部位描述
    SSEqQHPro mySSEqPro;//当前属性值

    SSEquipServer curEqInfo;
        
    #endregion
    #region cur_panel_control

    UISprite sprQ;
    UILabel labThisQ;

    GameObject objChose;
    Transform checkPanel;
    GameObject btnChose;
    GameObject spr_btn_huise;

    #endregion
    #region curEq

    /// <summary>
    /// If this item is still equipped when ShowUI runs, it stays selected and is sorted to the top.
    /// </summary>
    public SSEquipServer curQHEq = null;
    /// <summary>
    /// A value of 0 means no equipment is selected, and SendQHMsg refuses to send in that case.
    /// </summary>
    public static int curEqid = 0;

	int baseIndex;//base index

    public static bool bShowUpEffect = false;//强化成功特效

    //QH Gem
    int QHGemNeedCost = 0;

    //CurEq
    UIPanel uiPanelEq;
    UIScrollView uiSVEq;
    UIMyWrapContent uiMyWCEq;
    SpringPanel uiSpringEq;

    #endregion

    /// <summary>
    /// 10 together with filterOnlyMatial false is the default filter set by CheckQuality(0).
    /// </summary>
    int filterQuality = 10;//非材料
    bool filterOnlyMatial = false;

    bool bSelectAll = false;
    //item
    UIPanel uiPanelMa;
    UIScrollView uiSVMa;
    UIMyWrapContent uiMyWCMa;
    SpringPanel uiSpringMa;

	List<SSEquipServer> curBagList = new List<SSEquipServer>();
    Item_SSBagList[] item_bags = new Item_SSBagList[clMaxItemNum];
    int OneLineCount = 3;//一行几个
    /// <summary>
    /// Rows needed for curBagList, rounded up and never below clMaxItemNum.
    /// </summary>
    int MaxItemLine = 0;

    /// <summary>
    /// IDs of the bag items chosen as material. It is static, so it survives hiding the panel.
    /// SetCurQHEquip and SetShowEmpty clear it, and SelectAllEQ replaces it.
    /// </summary>
    public static List<uint> listQHCL = new List<uint>();

    /// <summary>
    /// Runs once and caches the child widgets. Every path must exist in the panel's hierarchy,
    /// since each lookup result is used directly.
    /// </summary>
    void Init() {
        if (bInit)
            return;
        bInit = true;
        //init cur panel
        nextPro = gameObject.transform.FindChild("Lab_pro").GetComponent<UILabel>();
        barValue = gameObject.transform.FindChild("Lab_Bar").GetComponent<UILabel>();
        curLv = gameObject.transform.FindChild("Lab_ cur").GetComponent<UILabel>();
        nextLv = gameObject.transform.FindChild("Lab_ next").GetComponent<UILabel>();
        uiBar = gameObject.transform.FindChild("Spr_Bar").GetComponent<UISprite>();
        uiPanelEq = gameObject.transform.FindChild("ScrollView").GetComponent<UIPanel>();
        addSS = gameObject.transform.FindChild("objText").gameObject;

        uiSVEq = uiPanelEq.transform.GetComponent<UIScrollView>();
        uiMyWCEq = uiPanelEq.transform.GetComponent<UIMyWrapContent>();
        uiSpringEq = uiPanelEq.transform.GetComponent<SpringPanel>();

        for (int i = 0; i < maxItemNum; i++) {
            items_eq[i] = gameObject.transform.FindChild("ScrollView/Item_eq" + (i + 1)).GetComponent<Item_curEq>();
        }

        // InitThis runs before the callback is attached, so any initial wrap pass does not reach
        // OnInitializeItem1.
        uiMyWCEq.InitThis();
        uiMyWCEq.onInitializeItem = OnInitializeItem1;


        //item    
        uiPanelMa = gameObject.transform.FindChild("panel_packbag").GetComponent<UIPanel>();
        uiSVMa = uiPanelMa.transform.GetComponent<UIScrollView>();
        uiMyWCMa = uiPanelMa.transform.GetComponent<UIMyWrapContent>();
        uiSpringMa = uiPanelMa.transform.GetComponent<SpringPanel>();

        uiMyWCMa.InitThis();
        uiMyWCMa.onInitializeItem = OnInitializeItem2;

        for (int i = 0; i < clMaxItemNum; i++) {
            item_bags[i] = gameObject.transform.FindChild("panel_packbag/Item_goodsList" + (i + 1)).GetComponent<Item_SSBagList>();
            // Each bag row is given room for OneLineCount item slots.
            item_bags[i].InitMaxNum(OneLineCount);
        }

        //button
        spr_btn_huise = gameObject.transform.FindChild("Btn_its/Spr_huise").gameObject;
        objst = gameObject.transform.FindChild("Btn_its/obj_st").gameObject;
        gemNum = gameObject.transform.FindChild("Btn_its/obj_st/Lab_value").GetComponent<UILabel>();
        labQH = gameObject.transform.FindChild("Btn_its/Lab_name").GetComponent<UILabel>();
        check_all = gameObject.transform.FindChild("check_all/_Spr").gameObject;
        check_dou = gameObject.transform.FindChild("check_double/_Spr").gameObject;

        curIntensifyEq = gameObject.transform.FindChild("curSSeq").GetComponent<Item_SSGoods>();
        curIntensifyEq.myGoodType(5);

        checkPanel = transform.FindChild("panel");

        sprQ = checkPanel.transform.FindChild("ItemChose/sprFZ").GetComponent<UISprite>();
        labThisQ = checkPanel.transform.FindChild("ItemChose/LabDes").GetComponent<UILabel>();

        objChose = checkPanel.transform.FindChild("ObjOpera").gameObject;
        btnChose = checkPanel.transform.FindChild("ItemChose").gameObject;

        upEffect = this.transform.FindChild("effect_upgrade_1").GetComponent<ParticleSystem>();
    }

    /// <summary>
    /// Passes curEqid to every equipment row so each row can mark whether it is the selected one.
    /// </summary>
    void CheckAllItemSelect() {
        for(int i = 0; i < maxItemNum; i++) {
            items_eq[i].SetCheck(curEqid);
        }
    }

    #region show and hide

    public void ShowUI() {

        Init();

        bSelectAll = false;
        check_all.SetActive(bSelectAll);

        uint curSSID = PlayerManager.Instance.MainPlayer.curSSCZ;

        curSSEqList = PlayerManager.Instance.MainPlayer.GetALLSSUseEq();

        // This first load uses quality 7. CheckQuality(0) at the end of ShowUI reloads the list
        // with the default filter.
        curBagList = PlayerManager.Instance.MainPlayer.CheckShowGoodsList(false, 7);
        // Rounds up to whole rows. For example, 7 items with 3 per row give 7/3 = 2 with a
        // remainder, so 3 rows, which the next check raises to 5.
        MaxItemLine = curBagList.Count % OneLineCount != 0 ? curBagList.Count / OneLineCount + 1 : curBagList.Count / OneLineCount;
        if (MaxItemLine < clMaxItemNum)
            MaxItemLine = clMaxItemNum;

        curSSEqList.Sort(SortEquip);
        curBagList.Sort(SortBag);


        //有装备
        if (curSSEqList.Count > 0) {
            // On the first show curQHEq is null and not in the list, so the first sorted item is
            // chosen instead.
            if (curSSEqList.Contains(curQHEq)) {
                SetCurQHEquip((int)curQHEq.EquipID);
                curEqid = (int)curQHEq.EquipID;
                // Sorts again with SortItem so the kept item moves to the first row.
                curSSEqList.Sort(SortItem);
                SetBaseData(PlayerManager.Instance.MainPlayer.GetSSUseEqInfoByID((int)curQHEq.EquipID));
                CheckAllItemSelect();
            }
            else {
                SetCurQHEquip((int)curSSEqList[0].EquipID);
                curEqid = (int)curSSEqList[0].EquipID;
                SetBaseData(curSSEqList[0]);
            }
            addSS.SetActive(false);
        }
        //无装备
        else {
            // With nothing equipped, the preview is blanked and the add hint is shown.
            curEqid = 0;
            curIntensifyEq.SetgoodEmpty();
            addSS.SetActive(true);
            SetShowEmpty();
        }

        ShowUIListData();

        //item
        ShowUIListDatas();

        //init data
        check_dou.SetActive(false);
        check_all.SetActive(false);

        // Resets the filter to its first option, which reloads and redraws the bag list.
        CheckQuality(0);
        this.gameObject.SetActive(true);
    }
    #endregion

    #region sort

    /// <summary>
    /// Orders by quality from high to low, then EquipPos from low to high, then SSID from high to
    /// low.
    /// </summary>
    int SortEquip(SSEquipServer deA, SSEquipServer deB) {
        if (deA.Quality > deB.Quality)
            return -1;
        else if (deA.Quality == deB.Quality) {
            if (deA.EquipPos > deB.EquipPos)
                return 1;
            else if (deA.EquipPos == deB.EquipPos)
                return deA.SSID <= deB.SSID ? 1 : -1;
            return -1;
        }
        return 1;
    }

    int SortItem(SSEquipServer deA, SSEquipServer deB) {
        // The current equipment sorts ahead of everything else; only it compared with itself
        // gives 0.
        if ((curQHEq == deA) && (curQHEq != deB))
            return -1;
        else if ((curQHEq != deA) && (curQHEq != deB)) {
            if (deA.Quality > deB.Quality)
                return -1;
            else if (deA.Quality == deB.Quality) {
                if (deA.EquipPos > deB.EquipPos)
                    return 1;
                else if (deA.EquipPos == deB.EquipPos) {
                    return deA.SSID <= deB.SSID ? 1 : -1;
                }
                return -1;
            }
            return 1;
        }
        else if ((curQHEq != deA) && (curQHEq == deB))
            return 1;

        return 0;
    }


    /// <summary>
    /// Orders by quality from low to high, then EquipPos from high to low; it returns 0 when both
    /// match.
    /// </summary>
    int SortBag(SSEquipServer deA, SSEquipServer deB) {
        if (deA.Quality > deB.Quality)
            return 1;
        else if (deA.Quality == deB.Quality) {
            if (deA.EquipPos == deB.EquipPos)
                return 0;
            if (deA.EquipPos > deB.EquipPos)
                return -1;
            else
                return 1;
        }
        else
            return -1;
    }
    #endregion

    #region send msg

    /// <summary>
    /// The checks run in order: an equipment must be selected, at least one material must be
    /// chosen, and the gems must cover QHGemNeedCost from the last SetAllEatEqExp. Only then is the
    /// request built.
    /// </summary>
    void SendQHMsg() {
        if(curEqid == 0) {
            UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(500202));
            return;
        }

        if(listQHCL.Count == 0) {
            UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(500201));
            return;
        }


        if(GameCurrency.Gem < QHGemNeedCost) {
            UIManager.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM), 0, null);
            return;
        }

        MSGC2S_MA_EQUIP_INTENSIFY info = new MSGC2S_MA_EQUIP_INTENSIFY();
        info.nEquipIndex = (uint)curEqid;
        info.nMAID = curEqInfo.SSID;
        info.nPos = (uint)curEqInfo.EquipPos;
        // The double flag follows whether the checkmark sprite is visible.
        if (check_dou.activeSelf)
            info.nDoubleFlag = 1;
        else
            info.nDoubleFlag = 0;

        // The count and the array both mirror listQHCL in selection order.
        info.num = listQHCL.Count;
        info.data = new uint[listQHCL.Count];
        for (int i = 0; i < listQHCL.Count; i++)
            info.data[i] = listQHCL[i];
        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(info));
    }

    /// <summary>
    /// Collects every nonzero EquipID in the current filtered bag list; select-all uses it.
    /// </summary>
    public List<uint> GetCurBagListAllID() {
        List<uint> result = new List<uint>();

        for (int i = 0; i < curBagList.Count; i++) {
            if (curBagList[i].EquipID != 0)
                result.Add(curBagList[i].EquipID);
        }
        return result;
    }

    /// <summary>
    /// Returns null instead of an empty list when nothing is locked; the Btn_its handler tests for
    /// null.
    /// </summary>
    public List<uint> GetNeedLockGoodsList() {
        List<uint> lockgood = new List<uint>();

        for(int i = 0; i < listQHCL.Count; i++) {
            SSEquipServer ssserver = PlayerManager.Instance.MainPlayer.GetSSEqBagInfos((int)listQHCL[i]);
            GoodsData goodtableinfo = GoodsManager.Instance.GetGoods((int)ssserver.baseIndex);
            // A material counts as locked when its goods table row has isSafeLcok equal to 1.
            if (goodtableinfo.isSafeLcok == 1)
                lockgood.Add(listQHCL[i]);
        }
        return lockgood.Count>0?lockgood:null;
    }
    #endregion

    #region cur data
    /// <summary>
    /// Does nothing before Init. Otherwise it clears the current item, the selection and all
    /// preview labels, and greys the button.
    /// </summary>
    void SetShowEmpty() {
        if (!bInit)
            return;

        curEqInfo = null;

        curLv.text = "+0";
        nextLv.text = "+0";
        listQHCL.Clear();
        nextPro.text = string.Empty;
        uiBar.fillAmount = 0;
        barValue.text = "0/0";

        labQH.enabled = true;//强化
        objst.SetActive(false);

        spr_btn_huise.SetActive(true);
    }

    /// <summary>
    /// curEqInfo is stored before the table lookups. A missing exp, description or property row
    /// therefore stops the label update but still leaves this item current for later calls.
    /// </summary>
    void SetBaseData(SSEquipServer cEqInfo) {
        if (!bInit)
            return;
        if (cEqInfo == null)
            return;
        curEqInfo = cEqInfo;

        // The row for the current level supplies nextExp, the exp needed to reach the next level.
        myEqNextExp = DataManager.Instance.GetLvValuebylv((int)cEqInfo.intensifyLevel);
        if (myEqNextExp == null)
            return;

        mySSLvPro = DataManager.Instance.GetEqPropBypos(cEqInfo.EquipPos);
        if (mySSLvPro == null)
            return;

        mySSEqPro = DataManager.Instance.GetEqPropByPosLv((int)cEqInfo.intensifyLevel, cEqInfo.EquipPos);
        if (mySSEqPro == null)
            return;

        curLv.text = "+" + cEqInfo.intensifyLevel;
        nextLv.text = "+" + (cEqInfo.intensifyLevel + 1);

        labQH.enabled = true;//强化
        objst.SetActive(false);

        spr_btn_huise.SetActive(true);


        // The current item may have changed, so the row checkmarks are refreshed.
        CheckAllItemSelect();

        barValue.text = cEqInfo.intensifyExp.ToString() + "/" + myEqNextExp.nextExp;
        // The float cast avoids integer division. For example, exp 30 with nextExp 120 gives a
        // fill of 0.25.
        uiBar.fillAmount = cEqInfo.intensifyExp / (float)myEqNextExp.nextExp;
        // [96FF00] is an NGUI colour tag that tints the added value.
        nextPro.text = string.Format(DataManager.Instance.GetString(mySSLvPro.lanId), mySSEqPro.value.ToString() + "+" + "[96FF00]" + mySSEqPro.addVlue.ToString());
    }

    #endregion

    #region QH icon active

    /// <summary>
    /// Adds up the exp of every selected material. Double mode doubles only materials at intensify
    /// level 0 and adds their DoubleGemCost; strengthened materials always give FJExp once. For
    /// example, with double on, materials of FJExp 10 at level 0 and 10 at level 2 give 20 + 10 =
    /// 30 exp and one DoubleGemCost.
    /// </summary>
    void SetAllEatEqExp() {
        uint nAddExp = 0;
        // The cost is reset before the null check, so with no current item it stays 0.
        QHGemNeedCost = 0;

        if (curEqInfo == null)
            return;

        for (int i = 0; i < listQHCL.Count; i++) {
            SSEquipServer ssInfo = PlayerManager.Instance.MainPlayer.GetEqServerByID(listQHCL[i]);
            if (ssInfo == null)
                continue;
            if (ssInfo.intensifyLevel > 0)
                nAddExp += ssInfo.FJExp;
            else if (check_dou.activeSelf) {
                nAddExp += ssInfo.FJExp * 2;
                QHGemNeedCost += ssInfo.DoubleGemCost;
            }
            else
                nAddExp += ssInfo.FJExp;
        }

        // With 30 current, 30 added and 120 needed, the text reads 30+[96ff00]30[-]/120.
        barValue.text = curEqInfo.intensifyExp.ToString();
        if (nAddExp > 0)
            barValue.text += ("+" + "[96ff00]" + nAddExp + "[-]/" + myEqNextExp.nextExp);
        else
            barValue.text += ("/" + myEqNextExp.nextExp);
        uiBar.fillAmount = (curEqInfo.intensifyExp + nAddExp) / (float)myEqNextExp.nextExp;

        gemNum.text = QHGemNeedCost.ToString();


        //计算提升后的等级
        int newLv = 0;
        // GetShenShouFJExp turns the current level into exp, and the current and added exp are
        // added to it. GetShenshouEqLv then maps that total back to a level.
        newLv = DataManager.Instance.GetShenshouEqLv(DataManager.Instance.GetShenShouFJExp((int)curEqInfo.intensifyLevel) + curEqInfo.intensifyExp + nAddExp);
        // The preview always shows at least the next level, even when the added exp falls short.
        if (newLv <= (curEqInfo.intensifyLevel + 1))
        {
            newLv = (int)curEqInfo.intensifyLevel + 1; 
        }

        // At the cap, newLv falls back to the current level. For example, level 10 with a maximum
        // of 10 is raised to 11 and then clamped to 10, which matches and shows Max.
        int QHMaxLv = GoodsManager.Instance.GetGoodsMaxUpLevel((int)curEqInfo.baseIndex);
        if (newLv > QHMaxLv)
        {
            newLv = QHMaxLv;
        }

        if(newLv == curEqInfo.intensifyLevel) {

            nextLv.text = "Max";
            spr_btn_huise.SetActive(true);
            
            nextPro.text = string.Format(DataManager.Instance.GetString(mySSLvPro.lanId), mySSEqPro.value.ToString());
            // Returning here skips the code below, so the button stays grey at maximum level.
            return;
        }
        else {
            // The property gain shown is the table value at newLv minus the value at the current
            // level.
            int checkvalue = DataManager.Instance.GetShenShouProValueByLv(curEqInfo.EquipPos, newLv);
            int curcheckvalue = DataManager.Instance.GetShenShouProValueByLv(curEqInfo.EquipPos,(int)curEqInfo.intensifyLevel);

            nextLv.text = "+" + newLv;
            nextPro.text = string.Format(DataManager.Instance.GetString(mySSLvPro.lanId), mySSEqPro.value.ToString() + "+" + "[96FF00]" + (checkvalue - curcheckvalue).ToString());
        }

        // The grey cover is lifted only when materials are selected. Otherwise it keeps its
        // earlier state.
        if (listQHCL.Count > 0)
            spr_btn_huise.SetActive(false);

        // In double mode the gem cost block replaces the plain button label.
        objst.SetActive(check_dou.activeSelf);
        labQH.enabled = !check_dou.activeSelf;
    }

    /// <summary>
    /// Clears the selection, then searches for the matching ID and stores it as current. Every
    /// non-matching entry before it blanks the preview widget. If no ID matches, the widget ends up
    /// blank and curEqInfo keeps its previous value.
    /// </summary>
    void SetCurQHEquip(int EqId) {
        listQHCL.Clear();
        for (int i = 0; i < curSSEqList.Count; i++) {
            if (curSSEqList[i].EquipID == EqId) {

                curEqInfo = curSSEqList[i];
                curIntensifyEq.SetData((uint)EqId, (int)curSSEqList[i].baseIndex, (int)curSSEqList[i].intensifyLevel);
				baseIndex = (int)curSSEqList[i].baseIndex;
                return;
            }
            else
                curIntensifyEq.SetgoodEmpty();
        }
    }

    /// <summary>
    /// Redraws every equipment row and refreshes the selection marks in every bag row.
    /// </summary>
    void RefreshAllQHItem() {
        for (int i = 0; i < maxItemNum; i++) {
            items_eq[i].RefreshMe();
        }
        for (int i = 0; i < clMaxItemNum; i++) {
            item_bags[i].CheckItemSelect();
        }
    }
    #endregion

    #region CurEqItem 
    /// <summary>
    /// Runs only when the list has more than maxItemNum entries and scrolls. The widget comes from
    /// the name suffix, so Item_eq3 maps to slot 2. realIndex ranges from 0 down to minIndex, and
    /// its absolute value is the list position.
    /// </summary>
    void OnInitializeItem1(GameObject go, int wrapIndex, int realIndex) {
        if ((curSSEqList.Count < maxItemNum + 1) || (!bInit))
            return;

        if (go.name.StartsWith("Item_eq")) {
            int clindex = 0;
            int.TryParse(go.name.Replace("Item_eq", string.Empty), out clindex);
            int index =Mathf.Abs(realIndex);
            if (index > (curSSEqList.Count- 1))
                items_eq[(clindex - 1)].Hide();
            else {
                items_eq[(clindex - 1)].SetData(curSSEqList[index]);
            }
        }
    }


    /// <summary>
    /// The index range runs from 0 down to 1 - count. For example, 8 items allow realIndex 0 to -7.
    /// The rows are stacked downward by itemSize.
    /// </summary>
    public void ShowUIListData() {
        uiMyWCEq.maxIndex = 0;
        uiMyWCEq.minIndex = 1 - curSSEqList.Count;
        if (curSSEqList.Count > maxItemNum) {           
            
            for (int i = 0; i < maxItemNum; i++) {
                items_eq[i].gameObject.SetActive(true);
                items_eq[i].transform.localPosition = new Vector3(0, -uiMyWCEq.itemSize * i, 0);
                items_eq[i].SetData(curSSEqList[i]);
            }
            uiSVEq.ResetPosition();
        }
        else {
            for (int i = 0; i < maxItemNum; i++) {
                items_eq[i].transform.localPosition = new Vector3(0, -uiMyWCEq.itemSize * i, 0);
                if (i >= curSSEqList.Count) {
                    items_eq[i].Hide();
                }
                else {
                    items_eq[i].SetData(curSSEqList[i]);
                }
            }
            uiSVEq.ResetPosition();
        }

        // The spring is stopped, and the panel position and clip offset are restored, so the list
        // starts at its top. The coordinates must match the layout.
        uiSpringEq.enabled = false;
        uiPanelEq.transform.localPosition = new Vector3(521, 190);
        uiPanelEq.clipOffset = Vector2.zero;
    }

    #endregion

    #region button

    public void ShowSSQHhlep() {
        UIManager.Instance.ShowHelp(900124, 100242, NGUIText.Alignment.Left);
    }

    /// <summary>
    /// Cases 0 and 1 both use quality 10, but case 1 limits the list to materials. Cases 3 to 6
    /// filter by that quality. Any other index keeps the old label and quality, but
    /// filterOnlyMatial is still reset to false.
    /// </summary>
    public void CheckQuality(int index) {
        filterOnlyMatial = false;

        switch (index) {
            case 0:
                labThisQ.text = DataManager.Instance.GetString(150213);
                filterQuality = 10;
                break;
            case 1:
                labThisQ.text = DataManager.Instance.GetString(500200);
                filterQuality = 10;
                filterOnlyMatial = true;
                break;
            case 3:
                labThisQ.text = DataManager.Instance.GetString(500199);
                filterQuality = 3;
                break;
            case 4:
                labThisQ.text = DataManager.Instance.GetString(500198);
                filterQuality = 4;
                break;
            case 5:
                labThisQ.text = DataManager.Instance.GetString(500197);
                filterQuality = 5;
                break;
            case 6:
                labThisQ.text = DataManager.Instance.GetString(500196);
                filterQuality = 6;
                break;
            default:
                break;
        }

        curBagList = PlayerManager.Instance.MainPlayer.CheckShowGoodsList(filterOnlyMatial, filterQuality);
        MaxItemLine = curBagList.Count % OneLineCount != 0 ? curBagList.Count / OneLineCount + 1 : curBagList.Count / OneLineCount;
        if (MaxItemLine < clMaxItemNum)
            MaxItemLine = clMaxItemNum;
        ShowUIListDatas();
    }


    /// <summary>
    /// Select-all replaces listQHCL with the IDs in the current filtered bag list. Clearing it
    /// empties the selection. Both paths then recompute the preview and the checkmarks.
    /// </summary>
    void SelectAllEQ(bool bAll) {

        if (bAll) {
            listQHCL = GetCurBagListAllID();
        }
        else
            listQHCL.Clear();
        SetAllEatEqExp();
        SetAllItemCheck();
    }

    void SetAllItemCheck() {
        for (int i = 0; i < clMaxItemNum; i++) {
            item_bags[i].CheckItemSelect();
        }
    }
    public void _OnClick(string name) {
        // Filter buttons carry their option number after the Btn_Q prefix. Picking one closes the
        // dropdown, resets the arrow, refilters the bag and redraws the equipment list.
        if (name.StartsWith("Btn_Q")) {
            int index = int.Parse(name.Replace("Btn_Q", string.Empty));
            objChose.SetActive(false);
            sprQ.flip = UIBasicSprite.Flip.Nothing;
            CheckQuality(index);
            ShowUIListData();
        }
        else {
            switch(name) {

                case "check_all":
                    bSelectAll = !bSelectAll;
                    check_all.SetActive(bSelectAll);
                    SelectAllEQ(bSelectAll);
                    break;
                // Toggling double changes the exp and gem cost, so the preview is recomputed.
                case "check_double":
                    if (check_dou.activeSelf)
                        check_dou.SetActive(false);
                    else
                        check_dou.SetActive(true);
                    SetAllEatEqExp();
                    break;

                case "Btn_its":
                    // When the player's SafeFlag is 1 and any selected material is lock-flagged,
                    // the unlock window opens instead of sending the request.
                    if(PlayerManager.Instance.MainPlayer.GetIntData("SafeFlag") == 1 &&GetNeedLockGoodsList() != null) {
                        UIManager.Instance.Open(UI_ID_NAME.UIUnLock);
                    }
                    else {
                    SendQHMsg();
                    }

                    break;
                // Toggles the filter dropdown; the arrow sprite is flipped while it is open.
                case "ItemChose":
                    if (!objChose.activeSelf) {
                        objChose.SetActive(true);
                        sprQ.flip = UIBasicSprite.Flip.Horizontally;
                    }
                    else {
                        objChose.SetActive(false);
                        sprQ.flip = UIBasicSprite.Flip.Nothing;
                    }
                    break;
                case "Close":
                    objChose.SetActive(false);
                    sprQ.flip = UIBasicSprite.Flip.Nothing;
                    break;
                default:
                    break;
            }

            
        }
    }

    #endregion

    #region data Item

    /// <summary>
    /// Uses the same wrap setup as ShowUIListData, but counts rows of items. Wrapping is enabled
    /// only when the rows exceed the five pooled objects.
    /// </summary>
    void ShowUIListDatas() {
        uiMyWCMa.maxIndex = 0;
        uiMyWCMa.minIndex = 1 - MaxItemLine;
        if (MaxItemLine > clMaxItemNum) {
            uiMyWCMa.enabled = true;

            for (int i = 0; i < clMaxItemNum; i++) {
                item_bags[i].gameObject.SetActive(true);
                SetItemData(i, i);
                item_bags[i].transform.localPosition = new Vector3(0, -uiMyWCMa.itemSize * i, 0);
            }
        }
        else {
            for (int i = 0; i < clMaxItemNum; i++) {
                item_bags[i].transform.localPosition = new Vector3(0, -uiMyWCMa.itemSize * i, 0);
                if (i >= MaxItemLine) {
                    item_bags[i].Hide();
                }
                else {
                    SetItemData(i, i);
                }
            }
        }

        uiSVMa.ResetPosition();
        uiSpringMa.enabled = false;
        uiPanelMa.clipOffset = Vector2.zero;
        uiPanelMa.transform.localPosition = new Vector3(170, 157);
    }

    /// <summary>
    /// Row LinePos takes the items at positions OneLineCount*LinePos through the next two. For
    /// example, row 2 takes 6, 7 and 8. It stops at the end of the list, so the last row may be
    /// partial, and rows past the end get an empty list.
    /// </summary>
    void SetItemData(int itemPos, int LinePos) {
        List<SSEquipServer> linedata = new List<SSEquipServer>();

        for(int i=0;i<OneLineCount;i++) {
            if ((OneLineCount * LinePos + i) >= curBagList.Count)
                break;
            linedata.Add(curBagList[OneLineCount * LinePos + i]);
        }

        item_bags[itemPos].SetData(linedata);      
    }

    /// <summary>
    /// A positive realIndex lies outside the 0..minIndex range, so that row is hidden. Otherwise
    /// the row number is its absolute value, and it is filled only while it is below MaxItemLine.
    /// </summary>
    void OnInitializeItem2(GameObject go, int wrapIndex, int realIndex) {
        if ((MaxItemLine < (clMaxItemNum + 1)) || (!bInit))
            return;

        if (go.name.StartsWith("Item_goodsList")) {
            int clindex = 0;
            int.TryParse(go.name.Replace("Item_goodsList", string.Empty), out clindex);


            if(realIndex > 0) {
                item_bags[(clindex - 1)].gameObject.SetActive(false);
            }
            else {
                int index = Mathf.Abs(realIndex);
                if (MaxItemLine > index)
                    SetItemData((clindex - 1), index);
            }
           
        }
    }
    #endregion
    #region cc
    public void Hide() {
        this.gameObject.SetActive(false);
    }

    #endregion
    #region Update
    /// <summary>
    /// The flags are checked in a fixed order: bag reload, equipment refresh, requested equipment
    /// switch, base data, then the effect. Several can be handled in one step.
    /// </summary>
    private void FixedUpdate() {
        if (IsRefreshBag) {
            IsRefreshBag = false;
            curBagList = PlayerManager.Instance.MainPlayer.CheckShowGoodsList(filterOnlyMatial, filterQuality);
            MaxItemLine = curBagList.Count % OneLineCount != 0 ? curBagList.Count / OneLineCount + 1 : curBagList.Count / OneLineCount;
            if (MaxItemLine < clMaxItemNum)
                MaxItemLine = clMaxItemNum;
            ShowUIListDatas();                  
        }

        if (IsRefreshEq) {
            IsRefreshEq = false;
            SetCurQHEquip(curEqid);
            SetBaseData(curEqInfo);
            SetAllEatEqExp();
            RefreshAllQHItem();
        }

        // Makes the requested ID current, rebuilds the whole preview and then clears the request.
        if(wantQHEqId > 0) {
            curEqid = wantQHEqId;
            SetCurQHEquip(curEqid);
            SetBaseData(curEqInfo);
            SetAllEatEqExp();
            RefreshAllQHItem();
            wantQHEqId = 0;
        }
        if (IsRefreshBase) {
            IsRefreshBase = false;
            SetBaseData(curEqInfo);
            SetAllEatEqExp();
        }
        if (bShowUpEffect) {
            bShowUpEffect = false;
            upEffect.Play();
        }
    }
#endregion
}
