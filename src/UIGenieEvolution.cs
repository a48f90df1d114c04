/*
 * Drives the genie evolution panel: a scrolling list of evolution forms and, for the selected
 * form, its model, skills, lock or level state and action buttons. Show sorts the form list,
 * selects the form the player is using, draws its details and fills the seven reusable list slots.
 * _ShowMyEvoInfo redraws the detail area and records in EvoUpErrorType which request the up and
 * unlock buttons may send. Other code drives an open panel through the public static flags and
 * IDs, which FixedUpdate polls and clears. The static red-tip checks need no instance and read
 * only player and table data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGenieEvolution : MonoBehaviour
{
    private UILabel labName;
    private UILabel labExp;
    private UIProgressBar expBar;
    private UILabel labCurStage;
    private UILabel labNextStage;
    private UILabel labCurFight;
    private UILabel labNextFight;
    private UILabel labLockTip;
    private UILabel labUseTip;
    private UILabel labSocre;

    private Item_GenieSkill[] skills = new Item_GenieSkill[6];

    private List<GenieEvo> showList = new List<GenieEvo>();
    private bool bInit = false;

    /// <summary>
    /// Number of list slot objects; when showList is longer, the wrap content recycles these seven
    /// slots through OnInitializeItem.
    /// </summary>
    private const int MaxItemNum = 7;

    /// <summary>
    /// Form whose details are drawn. _ShowMyEvoInfo returns at once when asked for this same ID, so
    /// Show, Hide and FixedUpdate set it to 0 first when a full redraw is needed.
    /// </summary>
    private uint CurShowEvoID = 0;
    private uint CurPlayerUseEvoID = 0;

    /// <summary>
    /// Written by other code and read by FixedUpdate. A nonzero WantShowEvoID selects that form, a
    /// nonzero refreshID redraws it and reloads the used form, and refreshUI redraws the current
    /// one. Each is cleared once handled.
    /// </summary>
    public static uint WantShowEvoID = 0;
    public static uint refreshID = 0;
    public static bool refreshUI = false;
    public static bool showExpUpEffect = false;
    public static bool showEvoUpEffect = false;

    GameObject objExpInfo;
    GameObject objLock;
    GameObject objUnlock;

    GameObject btnChangeEvo;
    GameObject btnUp;
    GameObject btnUnLock;

    GameObject objUpRed;
    GameObject objFJRed;
    GameObject objUnLockRed;

    ParticleSystem evoUpEffect;
    ParticleSystem expUpEffect;

    Item_UIModelShow itemModel;

    Item_Good itemUnlockGood;
    /// <summary>
    /// Result of the last _ShowMyEvoInfo: 0 level up allowed, 1 max level, 2 unlock prerequisite
    /// not met, 3 not enough exp, 4 unlock allowed, 5 unlock goods missing. Locked forms with any
    /// other unlock type keep 0.
    /// </summary>
    int EvoUpErrorType = 0;
    int UnLockNeedGoodIndex = 0;

    /// <summary>
    /// Reflects only the last CheckRed, CheckUpRed or CheckEvoEatRed run, not live player data.
    /// </summary>
    static public bool HaveRedTip { get { return haveEatRed || haveEveUpRed; } }

    static bool haveEatRed = false;
    static bool haveEveUpRed = false;

    static public void CheckRed()
    {
        CheckUpRed();
        CheckEvoEatRed();
    }

    static public void CheckEvoEatRed()
    {
        // Cleared before the feature check, so a disabled feature always leaves the tip off.
        haveEatRed = false;
        if (!UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionSwitchType.Type_Genie_Evolution)) return;
        // Any held evolution goods turn on the tip on the goods button (objFJRed).
        haveEatRed = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerGenieEvoGoods().Count > 0;
    }

    static public void CheckUpRed()
    {
        haveEveUpRed = false;
        if (!UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionSwitchType.Type_Genie_Evolution)) return;
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        List<GenieEvo> evoList = UnitySingleton<DataManager>.Instance.GetGenieEvoList();
        // Level 0 and max-level forms are skipped. All forms draw on the single GenieEvoExp pool,
        // so the first unlocked form whose next step it can pay for sets the tip and stops the
        // scan.
        for (int i = 0; i < evoList.Count; i++)
        {
            uint Lv = player.GetGenieEvoLv(evoList[i].ID);
            if (Lv == 0)            continue;
            if (Lv == evoList[i].GetEvoMaxLevel())            continue;
            uint GetExp = evoList[i].GetUpNeedExp(Lv);

            if (player.GenieEvoExp >= GetExp)
            {
                haveEveUpRed = true;
                return;
            }
        }
    }
    private ItemGenieEvo[] items = new ItemGenieEvo[MaxItemNum];


    UIScrollView panelView;
    UIMyWrapContent myWrap;
    UIPanel uiPanel;
    SpringPanel springP;
    /// <summary>
    /// Runs once per instance; every child path below must exist in the prefab or FindChild returns
    /// null and the GetComponent call throws.
    /// </summary>
    private void InitComponent()
    {
        if (bInit) return;
        bInit = true;
        labName = this.transform.FindChild("Label_Name").GetComponent<UILabel>();

        panelView = this.transform.FindChild("Panels").GetComponent<UIScrollView>();
        uiPanel = panelView.GetComponent<UIPanel>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;
        springP = panelView.GetComponent<SpringPanel>();

        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i] = panelView.transform.FindChild("Item_Genie_" + (i + 1).ToString()).GetComponent<ItemGenieEvo>();
        }
        for (int i = 0; i < 6; i++)
        {
            skills[i] = this.transform.FindChild("Skills/ItemGenieSkill" + (i + 1).ToString()).GetComponent<Item_GenieSkill>();
        }

        objLock = this.transform.FindChild("ObjLock").gameObject;
        labLockTip = objLock.transform.FindChild("LabLockTIp").GetComponent<UILabel>();
        labUseTip = this.transform.FindChild("LabCMTip").GetComponent<UILabel>();
        itemUnlockGood = objLock.transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();

        objUnlock = this.transform.FindChild("ObjUnLock").gameObject;
        labCurStage = objUnlock.transform.FindChild("Lab_CurStage").GetComponent<UILabel>();
        labNextStage = objUnlock.transform.FindChild("Lab_NextStage").GetComponent<UILabel>();
        labCurFight = objUnlock.transform.FindChild("Lab_CurFight").GetComponent<UILabel>();
        labNextFight = objUnlock.transform.FindChild("Lab_NextFight").GetComponent<UILabel>();
        objExpInfo = this.transform.FindChild("ObjEvoExpInfo").gameObject;
        labExp = objExpInfo.transform.FindChild("LabUpExp").GetComponent<UILabel>();
        expBar = objExpInfo.transform.FindChild("sliExp").GetComponent<UIProgressBar>();

        btnChangeEvo = this.transform.FindChild("Btn_SetUseModel").gameObject;
        btnUnLock = this.transform.FindChild("Btn_JS").gameObject;
        btnUp = this.transform.FindChild("Btn_JH").gameObject;
        objUpRed = btnUp.transform.FindChild("sprRed").gameObject;
        objFJRed = this.transform.FindChild("Btn_FJ/sprRed").gameObject;
        objUnLockRed = btnUnLock.transform.FindChild("sprRed").gameObject;
        labSocre = this.transform.FindChild("LabPetSocre").GetComponent<UILabel>();
        itemModel = this.transform.Find("ModelPos/MPos").GetComponent<Item_UIModelShow>();

        evoUpEffect = this.transform.FindChild("ModelPos/Effeve_EveUp").GetComponent<ParticleSystem>();
        expUpEffect = this.transform.FindChild("Effect_ExpUp").GetComponent<ParticleSystem>();
    }

    public void Show()
    {
        InitComponent();
        CheckRed();
        gameObject.SetActive(true);
        SetRedShow();
        // Cleared so _ShowMyEvoInfo below cannot skip the redraw when the used form equals the one
        // shown before Hide.
        CurShowEvoID = 0;
        showList = UnitySingleton<DataManager>.Instance.GetGenieEvoList();
        CurPlayerUseEvoID = UnitySingleton<PlayerManager>.Instance.MainPlayer.GenieUseEvoID;
        // Sorts in place the list returned by DataManager, so slot order follows SortIndex then
        // ID.
        showList.Sort(SortGenie);
        uint iSelectID = CurPlayerUseEvoID;

        _ShowMyEvoInfo(iSelectID);

        // Chooses the first list entry to show so the used form is visible. Example: 10 forms,
        // used form at index 8, FindIllusionInListPos gives 9, 9 - 6 = 3, so slots show entries 3
        // to 9 and the used form sits in the sixth slot. With seven or fewer forms, or the form
        // not found (-1), the list starts at 0.
        int showPos = 0;
        if (showList.Count > 0)
        {
            int pageNum = MaxItemNum - 1;
            int listSelectPos = FindIllusionInListPos(iSelectID);

            if (showList.Count > MaxItemNum)
            {
                if (listSelectPos > 0)
                {
                    showPos = (listSelectPos - pageNum) <= 0 ? 0 : listSelectPos - pageNum;
                }
            }

            ShowUIListData(showPos);
        }
    }

    void SetRedShow()
    {
        objFJRed.SetActive(haveEatRed);
    }

    public void Hide()
    {
        CurShowEvoID = 0;
        CurPlayerUseEvoID = 0;
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Orders by SortIndex, then by ID.
    /// </summary>
    int SortGenie(GenieEvo gea, GenieEvo geb)
    {
        if (gea.SortIndex < geb.SortIndex)
        {
            return -1;
        }
        else if (gea.SortIndex > geb.SortIndex)
        {
            return 1;
        }

        return gea.ID.CompareTo(geb.ID);
    }

    /// <summary>
    /// Handles the up button from the code left by _ShowMyEvoInfo. Only 0 sends an evolution
    /// request for the shown form; 1 and 3 show the max-level or short-of-exp tips. Other codes do
    /// nothing.
    /// </summary>
    public void TryUpEvo()
    {
        switch (EvoUpErrorType)
        {
            case 0:
                MSGC2S_PET_EVOLUTION msg = new MSGC2S_PET_EVOLUTION();
                msg.nEvoID = CurShowEvoID;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                break;
            case 1:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501522));
                break;
            case 3:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501523));
                break;
            case 5:
                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(UnLockNeedGoodIndex);
                break;
        }
    }
    /// <summary>
    /// Handles the unlock button: 4 sends the unlock request, 5 opens the missing-goods tip for
    /// UnLockNeedGoodIndex, and 2 and every other code do nothing.
    /// </summary>
    public void TryUnlockEvo()
    {
        switch (EvoUpErrorType)
        {
            case 2:
                break;
            case 4:
                MSGC2S_PET_EVOUNLOCK msg = new MSGC2S_PET_EVOUNLOCK();
                msg.nEvoID = CurShowEvoID;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                break;
            case 5:
                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(UnLockNeedGoodIndex);
                break;
        }
    }

    /// <summary>
    /// Redraws everything for one form and recomputes EvoUpErrorType, the red dots and which
    /// buttons show. Locked forms show the unlock panel and return early. Unlocked forms show
    /// level, attack and, below max level, the exp bar.
    /// </summary>
    void _ShowMyEvoInfo(uint EvoID)
    {
        if (CurShowEvoID == EvoID) return;
        CurShowEvoID = EvoID;
        EvoUpErrorType = 0;
        UnLockNeedGoodIndex = 0;
        GenieEvo ge = UnitySingleton<DataManager>.Instance.GetGenieEvoInfo(EvoID);
        uint Lv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGenieEvoLv(EvoID);
        objExpInfo.SetActive(false);
        if (ge != null)
        {
            itemModel.ShowModel(ge.ModelID, ge.ModelPosY, ge.ModelScale, 0, 3);
        }

        labName.text = UnitySingleton<DataManager>.Instance.GetString(ge.strQuality) + UnitySingleton<DataManager>.Instance.GetString(ge.NameIndex);
        labUseTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501339), ge.UseModeNeedLevel);
        for (int i = 0; i < 6; i++)
        {
            if (i < ge.skills.Count)
            {
                skills[i].SetData(Lv, ge.skills[i], ge.NameIndex);
            }
            else
            {
                skills[i].Hide();
            }
        }

        // True when the form is still locked; it switches between the lock and unlock panels and
        // buttons.
        bool bUnLock = !UnitySingleton<PlayerManager>.Instance.MainPlayer.GenieEvoIsUnlock(EvoID);

        objLock.SetActive(bUnLock);
        objUnlock.SetActive(!bUnLock);
        btnUnLock.SetActive(bUnLock);
        objUnLockRed.SetActive(false);
        btnUp.SetActive(!bUnLock);
        btnChangeEvo.SetActive(false);
        objUpRed.SetActive(false);
        if (bUnLock)
        {
            labLockTip.text = UnitySingleton<DataManager>.Instance.GetString(ge.UnLockIndex);
            labSocre.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501350), ge.MaxSocre);
            itemUnlockGood.gameObject.SetActive(ge.UnLockType == 2);

            // Unlock type 1 needs another form (UnLockPreID) at level UnLockPreLv or higher.
            // Example: prerequisite at 4 with 5 required gives code 2; at 5 gives code 4 and
            // lights the unlock dot.
            if (ge.UnLockType == 1)
            {
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGenieEvoLv(ge.UnLockPreID) >= ge.UnLockPreLv)
                {
                    objUnLockRed.SetActive(true);
                    EvoUpErrorType = 4;
                }
                else
                {
                    EvoUpErrorType = 2;
                }
            }
            else if (ge.UnLockType == 2)
            {
                // Unlock type 2 needs UnLockStuffCount of one item. Holding that many gives code 4
                // and the red dot; fewer gives 5, so the unlock button opens the missing-goods tip
                // for that item.
                itemUnlockGood.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(ge.UnLockStuffID), 0);
                UnLockNeedGoodIndex = ge.UnLockStuffID;
                uint HaveNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(ge.UnLockStuffID);
                itemUnlockGood.SetNumShow(ge.UnLockStuffCount, (int)HaveNum);
                EvoUpErrorType = HaveNum >= ge.UnLockStuffCount ? 4 : 5;
                if (EvoUpErrorType == 4) objUnLockRed.SetActive(true);
            }

            objExpInfo.SetActive(false);

            return;
        }
        else
        {
            objExpInfo.SetActive(false);
            if (Lv < ge.MLevel)
            {
                objExpInfo.SetActive(true);
            }
            // The change-model button appears only once the form reaches UseModeNeedLevel.
            btnChangeEvo.SetActive(Lv < ge.UseModeNeedLevel ? false : true);
            labSocre.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501351), ge.GetCurScore(Lv));

            // At max level only current attack shows, and the stage label holds a fixed string
            // instead of a number.
            if (Lv >= ge.MLevel)
            {
                EvoUpErrorType = 1;
                labNextFight.gameObject.SetActive(false);
                labNextStage.gameObject.SetActive(false);
                labCurFight.text = ge.GetPropertyStr(EGOODS_ADDON_PRO.EGAP_PET_ATK, Lv);
                labCurStage.text = UnitySingleton<DataManager>.Instance.GetString(501521);
            }
            else
            {
                labNextFight.gameObject.SetActive(true);
                labNextStage.gameObject.SetActive(true);
                labCurFight.text = ge.GetPropertyStr(EGOODS_ADDON_PRO.EGAP_PET_ATK, Lv);
                labCurStage.text = Lv.ToString();
                labNextFight.text = ge.GetPropertyStr(EGOODS_ADDON_PRO.EGAP_PET_ATK, Lv + 1);
                labNextStage.text = (Lv + 1).ToString();
                objExpInfo.SetActive(true);
                uint playerExp = UnitySingleton<PlayerManager>.Instance.MainPlayer.GenieEvoExp;
                uint needExp = ge.GetUpNeedExp(Lv);
                // Bar fill is the shared pool over the next step cost. Example: 50 of 200 gives
                // 0.25 and the text 50/200, with 50 wrapped in NGUI red colour markup because it
                // falls short, leaving code 3.
                expBar.value = (float)playerExp / needExp;
                if (playerExp < needExp)
                {
                    EvoUpErrorType = 3;
                    labExp.text = "[ff0000]" + playerExp + "[-]/" + needExp;
                }
                else
                {
                    labExp.text = playerExp + "/" + needExp;
                    // Enough exp leaves EvoUpErrorType at 0 and lights the up-button dot, so
                    // TryUpEvo will send the request.
                    objUpRed.SetActive(true);
                }
            }
        }

    }

    public void SendChangeMsg()
    {
        // Shows a tip instead of sending when the shown form is already in use.
        if (CurShowEvoID == CurPlayerUseEvoID)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501534));
            return;
        }

        MSGC2S_PET_CHANGE_EVO msg = new MSGC2S_PET_CHANGE_EVO();
        msg.nModelID = CurShowEvoID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    /// <summary>
    /// Returns the 1-based position of the ID in showList, or -1 when absent; Show relies on this
    /// offset in its page arithmetic.
    /// </summary>
    private int FindIllusionInListPos(uint iID)
    {
        int listSelectPos = -1;
        for (int i = 0; i < showList.Count; i++)
        {
            if (showList[i].ID == iID)
            {
                listSelectPos = i + 1;
                break;
            }
        }
        return listSelectPos;
    }

    /// <summary>
    /// Updates only each slot's selection state; ItemRefreshAll below also passes the used form so
    /// slots can redraw both marks.
    /// </summary>
    void CheckAllItem()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].SetCheckState(CurShowEvoID);
        }
    }

    void ItemRefreshAll()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].refreshMe(CurPlayerUseEvoID, CurShowEvoID);
        }
    }

    int curMoveNum = 0;

    /// <summary>
    /// Fills slots starting at list entry showItemPos and sets the wrap range so real indices map
    /// to data by subtraction. Example: 10 forms, showItemPos 3 gives minIndex -6 and maxIndex 3.
    /// OnInitializeItem turns real index r into data index 3 - r, so 3 is entry 0 and -6 is entry
    /// 9.
    /// </summary>
    private void ShowUIListData(int showItemPos)
    {
        curMoveNum = showItemPos;
        myWrap.minIndex = 1 - showList.Count + showItemPos;
        myWrap.maxIndex = 0 + showItemPos;

        if (showList.Count > MaxItemNum)
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i);
                // Slots past the end of the list are not given data in this branch.
                if ((i + showItemPos) < showList.Count)
                {
                    items[i].SetData(showList[i + showItemPos], CurPlayerUseEvoID, CurShowEvoID);
                }
            }

            panelView.ResetPosition();
        }
        else
        {
            // With seven or fewer forms nothing scrolls, so unused slots are hidden and
            // OnInitializeItem ignores callbacks.
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i);
                if (i >= showList.Count)
                {
                    items[i].Hide();
                }
                else
                {
                    items[i].SetData(showList[i], CurPlayerUseEvoID, CurShowEvoID);
                }
            }
            panelView.ResetPosition();
        }

        // Puts the panel back at its fixed base position with no clip offset, and turns off the
        // spring so a running scroll animation does not move it away again.
        uiPanel.transform.localPosition = new Vector3(421, 236);
        uiPanel.clipOffset = Vector2.zero;
        springP.enabled = false;
    }

    /// <summary>
    /// Wrap content callback while scrolling. The slot is found by the number after Item_Genie_ in
    /// its name (1-based, hence index - 1). A real index above curMoveNum would map before the
    /// first entry, so that slot is hidden.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (showList.Count < MaxItemNum + 1 || !bInit) return;
        if (go.name.StartsWith("Item_Genie_"))
        {
            int index = 0;
            int.TryParse(go.name.Replace("Item_Genie_", string.Empty), out index);
            int playerOffRealIndex = realIndex - curMoveNum;

            if (playerOffRealIndex > 0)
            {
                items[index - 1].gameObject.SetActive(false);
                return;
            }
            int dataIndex = Mathf.Abs(playerOffRealIndex);

            // Data indices at or past the list end leave the slot's old data in place.
            if (showList.Count > dataIndex)
            {
                items[index - 1].SetData(showList[dataIndex], CurPlayerUseEvoID, CurShowEvoID);
            }
        }
    }

    public void ShowHelp()
    {
        UnitySingleton<UIManager>.Instance.ShowHelp(UnitySingleton<DataManager>.Instance.GetString(501349), 100242);
    }

    /// <summary>
    /// Requests are handled in a fixed order each physics tick; if WantShowEvoID and refreshID are
    /// set together, refreshID is drawn last and wins. Each flag is cleared so the work runs once.
    /// </summary>
    void FixedUpdate()
    {
        if (WantShowEvoID > 0)
        {
            _ShowMyEvoInfo(WantShowEvoID);
            CheckAllItem();
            WantShowEvoID = 0;
        }
        if (refreshID > 0)
        {
            CurShowEvoID = 0;
            CurPlayerUseEvoID = UnitySingleton<PlayerManager>.Instance.MainPlayer.GenieUseEvoID;
            _ShowMyEvoInfo(refreshID);
            ItemRefreshAll();
            SetRedShow();
            refreshID = 0;
        }
        if (refreshUI)
        {
            refreshUI = false;
            // Keeps the shown form but clears CurShowEvoID, so _ShowMyEvoInfo redraws it with
            // fresh player data.
            uint cur = CurShowEvoID;
            CurPlayerUseEvoID = UnitySingleton<PlayerManager>.Instance.MainPlayer.GenieUseEvoID;
            CurShowEvoID = 0;
            _ShowMyEvoInfo(cur);
            ItemRefreshAll();
            SetRedShow();
        }
        if (showEvoUpEffect)
        {
            showEvoUpEffect = false;
            evoUpEffect.Play();
        }
        if (showExpUpEffect)
        {
            showExpUpEffect = false;
            expUpEffect.Play();
        }
    }
}
