/*
 * Shows the main player's entries of one type, chosen by tab, in a scroll list of seven reused
 * item slots, and shows the selected entry's model, name and skill panels, with an optional
 * enchant upgrade panel. Other code talks to the window through static fields: OpenElderByID and
 * SetGoWayInfo store an entry and type to open on the next Show, while WantShowElderID,
 * bRefreshListRed and bRefreshListState are read and reset in FixedUpdate. CheckSkillUp rebuilds a
 * static flag and list of entries that have an enchant the player can upgrade now. Show calls it
 * before picking a tab, so _ShowElderInfo can open the upgrade panel for those entries.
 * SetNewElder arms an effect that LateUpdate starts: a pooled model flies across the window, and
 * when it lands the lock overlay is cleared and the new entry ID is reset. InitComponent must run
 * before any cached child reference is used.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIElderScrolls : UIWindow
{
    /// <summary>
    /// Number of slot objects; the list shows at most this many at once, and wrap scrolling is used
    /// only when there are more entries than this.
    /// </summary>
    private const int MaxItemNum = 7;
    private string curElderModleName = string.Empty;
    /// <summary>
    /// Set by CheckSkillUp when any open entry has at least one enchant that can be upgraded now.
    /// </summary>
    public static bool bRed;
    /// <summary>
    /// Entry to select on the next FixedUpdate; zero means no request.
    /// </summary>
    public static uint WantShowElderID = 0;
    /// <summary>
    /// Tab requested by OpenElderByID for the next Show; zero makes Show fall back to tab 1.
    /// </summary>
    private static int WantShowType = 0;
    /// <summary>
    /// Entry requested by OpenElderByID; _ShowElderType selects it, scrolls toward it, then clears
    /// it.
    /// </summary>
    private static uint WantShowOpenElderID = 0;
    /// <summary>
    /// Show resets this to 0 so _ShowElderType does not return early when the window reopens on the
    /// same tab.
    /// </summary>
    private int curShowType;
    private Transform tranCheck;

    private bool bInit;
    private GameObject objLock;
    private UILabel labElderName;

    private UIElderBaseSkill uiEBS;
    private UIElderSkillUP uiESU;
    private UIElderVipSkill uiEVA;

    private Transform tranFly;
    private GameObject objFly;
    private TweenPosition tp;
    public static bool bRefreshListRed = false;
    public static bool bRefreshListState = false;
    /// <summary>
    /// Each entry ID is added at most once per CheckSkillUp pass, because the enchant loop breaks
    /// after adding it.
    /// </summary>
    public static List<uint> BookCanUpList=new List<uint>();

    private List<ElderInfo> showList = new List<ElderInfo>();

    private uint CurShowElderID;
    private int EnchantOpenLv;
    private bool ThisElderIsOpen;

    private Transform tranModel;
    private GameObject objModel;
    private int curshowModleID;

    private UIScrollView panelView;
    private UIMyWrapContent myWrap;
    private SpringPanel springP;
    /// <summary>
    /// Offset of the first shown entry in showList; OnInitializeItem adds it to wrap indices.
    /// </summary>
    private int curMoveNum;

    Item_Elder[] items = new Item_Elder[MaxItemNum];
    
    public static uint NewElderID = 0;//新卷轴ID
    /// <summary>
    /// Set by SetNewElder and consumed by LateUpdate, so the static call can start an effect on the
    /// window instance.
    /// </summary>
    private static bool up_new_elder_effect = false;

    /// <summary>
    /// Walks every open entry for the player's occupation and, for each enchant, checks that a next
    /// level exists and that its role level, prerequisite enchant, currency and materials are all
    /// satisfied. With no main player it returns before clearing BookCanUpList, so the previous
    /// list remains.
    /// </summary>
    public static void CheckSkillUp()
    {
        bRed = false;
        if (PlayerManager.Instance.MainPlayer == null)
        {
            return;
        }
        List<ElderInfo> levelUpList = DataManager.Instance.GetGameElderUpSkillListByOcc(PlayerManager.Instance.MainPlayer.byOccupation);
        BookCanUpList.Clear();
        for (int i = 0; i < levelUpList.Count; i++)
        {
            ElderInfo kInfo = levelUpList[i];

            if (!PlayerManager.Instance.MainPlayer.GetElderIsOpen((int)kInfo.ElderID))
            {
                continue;
            }
            for (int k = 0; k < kInfo.enchant.Count; k++)
            {
                int EnchantID = kInfo.enchant[k].EnchantID;
                int NowEnchangtLv = PlayerManager.Instance.MainPlayer.GetElderEnchantLv((int)kInfo.ElderID, EnchantID);
                ElderEnchant NowEnchantInfo=kInfo.GetEnchantLvInfo(EnchantID, NowEnchangtLv);
                // A missing row for a level above zero skips the enchant; at level 0 a missing row
                // is allowed, since nothing is learned yet.
                if (NowEnchantInfo==null && NowEnchangtLv>0)
                {
                    continue;
                }
                ElderEnchant UpEnchantInfo = kInfo.GetEnchantLvInfo(EnchantID, NowEnchangtLv+1);
                if (NowEnchantInfo == null && UpEnchantInfo == null)
                {
                    continue;
                }
                // No row for the next level means the enchant is at its last level.
                if (UpEnchantInfo == null)
                {
                    continue;
                }

                // NeedRoleLevel of zero means no level requirement.
                if (UpEnchantInfo.NeedRoleLevel>0 && PlayerManager.Instance.MainPlayer.byLevel<UpEnchantInfo.NeedRoleLevel)
                {
                    continue;
                }

                // The prerequisite is another enchant of the same entry that must be at least
                // PreEnchantLv.
                if (UpEnchantInfo.PreEnchantID>0)
                {
                    int needPreEnchant = PlayerManager.Instance.MainPlayer.GetElderEnchantLv((int)kInfo.ElderID, UpEnchantInfo.PreEnchantID);
                    if (needPreEnchant<UpEnchantInfo.PreEnchantLv)
                    {
                        continue;
                    }
                }

                uint nowLilian = GameCurrency.GetCurrency(EMoneyList.EML_LILIAN);
                if (nowLilian<UpEnchantInfo.NeedLiLian)
                {
                    continue;
                }

                // With one material option only the held count is checked. With several, an option
                // passes only if enough is held and BaseRatio plus its UpaDDStuffRatio reaches
                // 8000. For example, BaseRatio 5000 with option ratios 2000 and 3000 passes only
                // through the second option. With no options there is no material check.
                if (UpEnchantInfo.elderUpG.Count==1)
                {
                    uint nowUseItemNum=PlayerManager.Instance.MainPlayer.GetSameGoodsNum(UpEnchantInfo.elderUpG[0].GoodIndex);
                    if (nowUseItemNum<UpEnchantInfo.elderUpG[0].UpStuffCount)
                    {
                        continue;
                    }
                }
                else if(UpEnchantInfo.elderUpG.Count>1)
                {
                    bool bPass = false;
                    for (int q = 0; q < UpEnchantInfo.elderUpG.Count; q++)
                    {

                        uint nowUseItemNum = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(UpEnchantInfo.elderUpG[q].GoodIndex);
                        if (nowUseItemNum<UpEnchantInfo.elderUpG[q].UpStuffCount)
                        {
                            continue;
                        }

                        if (UpEnchantInfo.BaseRatio+UpEnchantInfo.elderUpG[q].UpaDDStuffRatio>=8000)
                        {
                            bPass = true;
                            break;
                        }
                    }

                    if (!bPass)
                    {
                        continue;
                    }
                }
                //标记可升级
                bRed = true;
                BookCanUpList.Add(kInfo.ElderID);
                // One upgradable enchant is enough to mark the entry, so the remaining enchants
                // are skipped.
                break;
            }
        }
    }

    /// <summary>
    /// An unknown ID only logs and leaves the stored requests as they were; otherwise the entry's
    /// type and ID are kept for Show to use.
    /// </summary>
    public static void OpenElderByID(uint EID)
    {
        ElderInfo tableData = DataManager.Instance.GetElderByEID(EID);
        if (tableData == null)
        {
            Debug.LogError("策划又配错了,没有找到卷轴信息 "+EID);
            return;
        }

        WantShowType = tableData.ElderType;
        WantShowOpenElderID = tableData.ElderID;

        UIManager.Instance.Open(UI_ID_NAME.UIElderScrolls);
    }

    /// <summary>
    /// Runs once per window instance; the tab 2 and 3 lock icons are set here from FunctionCanUse
    /// and are not refreshed on later Show calls.
    /// </summary>
    private void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        tranCheck = transform.FindChild("Toggles/TranSlect");
        transform.FindChild("Toggles/Toggle2/Lock").gameObject.SetActive(
            !DataManager.Instance.FunctionCanUse(77, false));
        transform.FindChild("Toggles/Toggle3/Lock").gameObject.SetActive(
            !DataManager.Instance.FunctionCanUse(78, false));

        Transform tranLeft = transform.FindChild("Elder");

        tranModel = tranLeft.FindChild("TranModel/ModelPos");
        panelView = tranLeft.FindChild("PanelElders").GetComponent<UIScrollView>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        springP = panelView.GetComponent<SpringPanel>();
         labElderName = tranLeft.FindChild("LabElderName").GetComponent<UILabel>();

         for (int i = 0; i < MaxItemNum; i++)
         {
             items[i] = panelView.transform.FindChild("Item_Elder" + (i+1)).GetComponent<Item_Elder>();
         }

         myWrap.InitThis();
         myWrap.onInitializeItem = OnInitializeItem;

         uiEBS = tranLeft.FindChild("ObjBaseSkill").GetComponent<UIElderBaseSkill>();
        uiESU = tranLeft.FindChild("ObjUpSkill").GetComponent<UIElderSkillUP>();
        objLock = tranLeft.FindChild("unlock").gameObject;
        tranFly = tranLeft.FindChild("TranFly/ModelPos");
        tp = tranLeft.FindChild("TranFly").GetComponent<TweenPosition>();
        uiEVA= tranLeft.FindChild("ObjVipAtk").GetComponent<UIElderVipSkill>();
    }
    
    /// <summary>
    /// Reloads showList for the tab, sorted by ElderID, selects either the requested entry or the
    /// first one, then lays out the slots from showItemPos. Asking for the tab already shown does
    /// nothing.
    /// </summary>
    void _ShowElderType(int type)
    {
            if (type==curShowType)
            {
                return;
            }

            curShowType = type;
            // The selection marker moves 90 units down per tab, so tab 3 sits at y = -180.
            tranCheck.localPosition = new Vector3(0f, -90f*(type-1), 0f);

            showList = DataManager.Instance.GetGameElderListByType(curShowType,PlayerManager.Instance.MainPlayer.byOccupation);
            showList.Sort(SortElderList);

            int showItemPos = 0;

            if (WantShowOpenElderID > 0)
            {
                int poxedBack = MaxItemNum - 1;

                _ShowElderInfo(WantShowOpenElderID);

                int wantpos = FindElderInListPos(WantShowOpenElderID);

                if (showList.Count > MaxItemNum && wantpos > 0)
                {
                    // wantpos is 1-based. With more than seven entries, position 10 gives
                    // showItemPos 10 - 6 = 4: slots show indices 4 to 10, with the requested index
                    // 9 in the sixth slot. Positions up to 6 keep the start at 0, and -1 (not
                    // found) is ignored.
                    showItemPos = ((wantpos - poxedBack) <= 0) ? 0 : wantpos - poxedBack;
                }
                
                // Cleared so later tab switches open on the first entry instead.
                WantShowOpenElderID = 0;
            }
            else
            {
                if (showList.Count > 0)
                {
                    _ShowElderInfo(showList[0].ElderID);
                }

            }
            
            ShowUIListData(showItemPos);
    }

    /// <summary>
    /// Returns a 1-based position, or -1 if absent; _ShowElderType relies on the 1-based value.
    /// </summary>
    int FindElderInListPos(uint eID)
    {
        for (int i = 0; i < showList.Count; i++)
        {
            if (showList[i].ElderID == eID)
            {
                return i + 1;
            }
        }
        return -1;
    }

    /// <summary>
    /// Ascending by ElderID; it never returns 0, not even for equal IDs.
    /// </summary>
    int SortElderList(ElderInfo ea, ElderInfo eb)
    {
        if (ea.ElderID >= eb.ElderID)
        {
            return 1;
        }
        return -1;
    }


    /// <summary>
    /// Upgrade state is recomputed before the tab is chosen, because _ShowElderInfo reads
    /// BookCanUpList to decide whether to open the upgrade panel.
    /// </summary>
    public override void Show()
    {
        base.Show();

        InitComponent();
        CheckSkillUp();
        curShowType = 0;
        if (WantShowType>0)
        {
            _ShowElderType(WantShowType);
            WantShowType = 0;
        }
        else
        {
            _ShowElderType(1);
        }
        
        SetAllRed();
    }

    void LateUpdate()
    {
        if (up_new_elder_effect)
        {
            UpdateNewElderEffect();
            up_new_elder_effect = false;
        }
    }

    /// <summary>
    /// IDs 1, 32 and 63 become zero, so they never start the flying effect or keep the lock overlay
    /// on. UIRight.up_new_elder is set on every call, zero included; Hide and FlyEnd pass zero to
    /// clear the effect.
    /// </summary>
    public static void SetNewElder(uint id)
    {
        switch (id)
        {
            case 1:
            case 32:
            case 63:
                id = 0;
                break;
        }
        NewElderID = id;
        if (id > 0)
        {
            up_new_elder_effect = true;
        }

        UIRight.up_new_elder = true;
    }

    /// <summary>
    /// Loads the new entry's model from the pool asynchronously after destroying any previous
    /// flying model; an unknown ID does nothing.
    /// </summary>
    void UpdateNewElderEffect()
    {
        if (NewElderID > 0)
        {
            ElderInfo newElderInfo = DataManager.Instance.GetElderByEID(NewElderID);
            if (newElderInfo == null)
            {
                return;
            }
            ClearFlyModel();
            PoolManager.Instance.TryGetPoolObjct(DataManager.Instance.GetModelName(newElderInfo.ModelID), AssetType.Model, OnFlyModelLoadEnd, true);
        }
    }

    void OnFlyModelLoadEnd(Pool modelPool)
    {
        if (modelPool == null)
        {
            return;
        }

        // Unity's destroyed-object check: the load may finish after the window was destroyed.
        if (this == null)
        {
            return;
        }

        objFly = modelPool.GetObject();
        SetFlyModel();
    }

    void ClearFlyModel()
    {
        if (objFly!=null)
        {
            // The flying model is destroyed, not returned to the pool as in ClearModel.
            DestroyObject(objFly);
            objFly = null;
        }
    }

    /// <summary>
    /// Parents the model under the fly anchor, tilted 90 degrees about X, with render offset 8 so
    /// it draws relative to the UI widgets, then starts the tween.
    /// </summary>
    void SetFlyModel()
    {
        objFly.SetActive(true);
        objFly.transform.parent = tranFly;
        objFly.transform.localPosition = Vector3.zero;
        objFly.transform.localScale = Vector3.one;
        objFly.transform.localRotation =Quaternion.Euler(90f, 00f, 00f);
        SZUIRenderQueueToWidget zTest = objFly.AddComponent<SZUIRenderQueueToWidget>();
        zTest.renderoffset = 8;
        zTest.CHangeWIthNew();

        Fly();
    }

    /// <summary>
    /// Tweens from (380, 120, -1000) to (-310, -40, -1000) in 1.2 seconds; ResetToBeginning before
    /// enabling makes each run replay from the start.
    /// </summary>
    void Fly()
    {
        tp.gameObject.SetActive(true);
        tp.from = new Vector3(380, 120, -1000);
        tp.to = new Vector3(-310, -40, -1000);
        tp.SetOnFinished(FlyEnd);
        tp.duration = 1.2f;
        tp.ResetToBeginning();
        tp.enabled = true;
    }

    void FlyEnd()
    {
        // Runs before SetNewElder(0) because UpdateLock reads NewElderID.
        UpdateLock();
        tp.gameObject.SetActive(false);
        objLock.SetActive(false);
        SetNewElder(0);
    }

    /// <summary>
    /// The lock overlay is updated on every call, even for the entry already shown, and stays on
    /// for the new entry until its flight ends. A different entry switches to the base skill panel,
    /// loads its model only if ModelID changed, marks the selected slot, opens the upgrade panel if
    /// the entry is in BookCanUpList, and refreshes the special skill panel.
    /// </summary>
    void _ShowElderInfo(uint eID)
    {
        ThisElderIsOpen = PlayerManager.Instance.MainPlayer.GetElderIsOpen((int)eID);
        objLock.SetActive(!ThisElderIsOpen||((eID==NewElderID)&&(eID!=0)));

        if (CurShowElderID == eID)
        {
            return;
        }

        ElderInfo tableData = DataManager.Instance.GetElderByEID(eID);
        if (tableData == null)
        {
            return;
        }
        uiESU.Hide();
        uiEBS.Show(tableData);

        EnchantOpenLv = tableData.EnchantOpenLv;

        // Must be set before CheckAllItem and ShowSKillUP, which read CurShowElderID.
        CurShowElderID = eID;
        labElderName.text = DataManager.Instance.GetString(tableData.ElderNameIndex);

         if (curshowModleID != tableData.ModelID)
        {
            ClearModel();
            curshowModleID = tableData.ModelID;
            curElderModleName = DataManager.Instance.GetModelName(tableData.ModelID);

            PoolManager.Instance.TryGetPoolObjct(curElderModleName, AssetType.Model, OnModelLoadEnd, true);
        }

        CheckAllItem();

         if (BookCanUpList.Contains(eID))
         {
             ShowSKillUP();
         }

         ShowEVA(eID);
    }

    /// <summary>
    /// The special skill panel appears only for open entries with SpecialSkillID above zero, and
    /// then replaces the base panel's label.
    /// </summary>
    public void ShowEVA(uint eId)
    {
        uiEVA.HideSelf();

        ElderInfo tableData = DataManager.Instance.GetElderByEID(eId);
        if (tableData == null)
        {
            return ;
        }
        uiEBS.ShowLable();
        if (ThisElderIsOpen)
        {
            if (tableData.SpecialSkillID > 0)
            {
                uiEVA.Show(tableData.SpecialSkillID);
                uiEBS.HideLabel();
            }
        }
    }

    /// <summary>
    /// Needs an open entry and a player level of at least EnchantOpenLv; otherwise a tip is shown
    /// and the panels stay as they are.
    /// </summary>
    public void ShowSKillUP()
    {
        if (!ThisElderIsOpen)
        {
            UIManager.Instance.ShowTip(TIPS_TYPE._System, string.Format(DataManager.Instance.GetString(501049), DataManager.Instance.GetElderNameByEID(CurShowElderID)));
            return;
        }

        if (PlayerManager.Instance.MainPlayer.byLevel >= EnchantOpenLv)
        {
            uiEBS.Hide();
            uiESU.Show(CurShowElderID);
        }
        else
        {
            UIManager.Instance.ShowTip(TIPS_TYPE._System, string.Format(DataManager.Instance.GetString(501050), EnchantOpenLv));
        }
    }

    public void BackToSkillBase()
    {
        uiESU.Hide();
        uiEBS.gameObject.SetActive(true);
    }

    /// <summary>
    /// Clears any pending new-entry effect before the base class hides the window.
    /// </summary>
    public override void Hide()
    {
        SetNewElder(0);
        base.Hide();
    }

    public void OnModelLoadEnd(Pool modelPool)
    {
        if (modelPool == null)
        {
            if (LOG.LogError)
            { Debug.LogError("创建模型错误："+curElderModleName); }
            return;
        }

        if (this == null)
        {
            return;
        }

        // A load that finishes after the selection changed is dropped, since curElderModleName
        // already names the newer model.
        if (curElderModleName != modelPool.name)
        {
            if (LOG.LogError)
            { Debug.LogError("当前显示的模型过时了"); }
            return;
        }

        objModel = modelPool.GetObject();
        SetModel();
    }

    /// <summary>
    /// Called before curElderModleName is overwritten, so the model goes back to the pool under its
    /// own name. Resetting curshowModleID makes the next model always load.
    /// </summary>
    void ClearModel()
    {
        curshowModleID = 0;
        if (objModel != null)
        {
            if (string.IsNullOrEmpty(curElderModleName))
            {
                DestroyObject(objModel);
            }
            else
            {
                PoolManager.Instance.BackPool(curElderModleName, objModel);
            }
            objModel = null;
        }
    }

    void SetModel()
    {
        objModel.gameObject.SetActive(true);
        objModel.transform.parent = tranModel;
        objModel.transform.localPosition = Vector3.zero;
        objModel.transform.localScale = Vector3.one;
        tranModel.transform.localRotation = Quaternion.Euler(75f, 135f, 0f);
        objModel.transform.localRotation = Quaternion.identity;
        SZUIRenderQueueToWidget zTest = objModel.AddComponent<SZUIRenderQueueToWidget>();
        zTest.renderoffset = 8;
        zTest.CHangeWIthNew();
    }


    void CheckAllItem()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].CheckMe(CurShowElderID);
        }
    }

    /// <summary>
    /// Wrap bounds are offset so realIndex 0 maps to showItemPos: with 10 entries and offset 4,
    /// minIndex is -4 and maxIndex is 5. Slots are placed itemSize apart.
    /// </summary>
    void ShowUIListData(int showItemPos)
    {
        curMoveNum = showItemPos;

        myWrap.minIndex = -showItemPos;
        myWrap.maxIndex = showList.Count - showItemPos - 1;

        // With more entries than slots all seven stay active; with fewer, the extra slots are
        // hidden.
        if (showList.Count>MaxItemNum)
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                items[i].transform.localPosition = new Vector3(myWrap.itemSize*i, 0f, 0f);
                if (i + showItemPos < showList.Count)
                {
                    items[i].SetData(showList[i + showItemPos], CurShowElderID);
                }
            }
            panelView.ResetPosition();
        }
        else
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].transform.localPosition = new Vector3(myWrap.itemSize*i, 0f, 0f);
                if (i >= showList.Count)
                {
                    items[i].Hide();
                }
                else
                {
                    items[i].SetData(showList[i], CurShowElderID);
                }
            }
        
            panelView.ResetPosition();
        }

        // A list that starts scrolled is sprung to a fixed panel target.
        if (curMoveNum > 0)
        {
            springP.target = new Vector3(-350f, -247f, 0f);
            springP.enabled = true;
        }


    }

    /// <summary>
    /// Works only after InitComponent and when the list has more than seven entries. The slot is
    /// found from the name suffix, so Item_Elder3 maps to items[2]. The entry index is realIndex
    /// plus curMoveNum: a negative index hides the slot, and an index past the end leaves it
    /// unchanged.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (showList.Count<MaxItemNum+1||!bInit)
        {
            return;
        }

        if (go.name.StartsWith("Item_Elder"))
        {
            int parse = 0;
            int.TryParse(go.name.Replace("Item_Elder", string.Empty), out parse);

            int myIndex = realIndex + curMoveNum;
            if (myIndex < 0)
            {
                items[parse-1].gameObject.SetActive(false);
                return;
            }
            
            int readArray=Mathf.Abs(myIndex);
            if (showList.Count>readArray)
            {
                items[parse-1].SetData(showList[readArray], CurShowElderID);
            }
        }
    }

    void SetAllRed()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].RefreshRedTip();
        }
    }

    void UpdataState()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].RefreshState();
        }
    }

    /// <summary>
    /// Stops at the first slot whose UpdateLock returns true.
    /// </summary>
    void UpdateLock()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            if (items[i].UpdateLock(NewElderID))
            {
                return;
            }
        }
    }
    

    /// <summary>
    /// Tabs 2 and 3 need FunctionCanUse to pass; tabs 1 and 4 are always allowed.
    /// </summary>
    public void _OnClick(string btnName) 
    {
        switch (btnName)
        {
            case "Toggle1": 
                _ShowElderType(1);
                break; 			
            case "Toggle2": 
                if (DataManager.Instance.FunctionCanUse(77, true))
                {
                    _ShowElderType(2);
                }
                break; 			
            case "Toggle3":
                if (DataManager.Instance.FunctionCanUse(78, true))
                {
                    _ShowElderType(3);
                }
                break; 
            case "Toggle4":
                _ShowElderType(4);
                break; 			
        }
    }

    /// <summary>
    /// Applies requests that other code left in static fields; each flag is cleared so it is
    /// handled once.
    /// </summary>
    void FixedUpdate()
    {
        if (WantShowElderID>0)
        {
            _ShowElderInfo(WantShowElderID);
            WantShowElderID = 0;
        }

        if (bRefreshListRed)
        {
            bRefreshListRed = false;
            SetAllRed();
        }

        if (bRefreshListState)
        {
            bRefreshListState = false;
            UpdataState();
        }
    }

    /// <summary>
    /// A positive SpecialType is used as the entry ID to open.
    /// </summary>
    internal static void SetGoWayInfo(GoWayInfo gwInfo)
    {
        if (gwInfo.SpecialType > 0)
        {
            OpenElderByID((uint)gwInfo.SpecialType);
        }
    }
}
