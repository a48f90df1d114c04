/*
 * Drives the ornament screen: six fixed equipped-slot cells plus a scrolling bag list that can be
 * filtered by type, position and step through three drop-down lists. SetMyUIData copies the main
 * player's PackagePeiS, filters and sorts it into myPeiShiShowList, and pages it five goods per
 * row into six recycled row widgets owned by UIMyWrapContent. Other code requests work through
 * static flags (bRefreshUI, bRefreshCurShow, bRefreshRed, EquipPosChange), and FixedUpdate handles
 * each flag once. Static red-tip checks report whether an empty slot can be filled or an equipped
 * piece can be upgraded or stepped up.
 */
using UnityEngine;
using System.Collections.Generic;

////饰    挂    戒
////神    铠    套
public class UIPeiShi : MonoBehaviour
{
    /// <summary>
    /// Indexed by slot enum value minus one, so the ORNAMENT_POS_MASK..ORNAMENT_POS_MAXPOS range
    /// walked in SetPosItem has to fit these six entries.
    /// </summary>
    Item_PeiSInfo[] itemPeiSPos = new Item_PeiSInfo[6] ;//【神铠的：神铠，头盔，护腕 ；饰品的：项链，指环，挂饰】 6个固定位置
    /// <summary>
    /// Unfiltered copy of the bag, rebuilt on every SetMyUIData.
    /// </summary>
    List<Goods> myPeiShiAllList = new List<Goods>();
    /// <summary>
    /// Filtered and sorted subset that the rows page through, OneLineCount goods per row.
    /// </summary>
    List<Goods> myPeiShiShowList = new List<Goods>();
    /// <summary>
    /// Only MaxItemNum row widgets exist; when there are more lines, the wrap content reuses them
    /// and OnInitializeItem refills them.
    /// </summary>
    Item_PeiShiList[] items = new Item_PeiShiList[MaxItemNum];
    int OneLineCount = 5;
    /// <summary>
    /// Set elsewhere to ask FixedUpdate to redraw the equipped slots; cleared after one redraw.
    /// </summary>
    public static bool bRefreshUI = false;
    const int MaxItemNum = 6;
    /// <summary>
    /// Set elsewhere to ask FixedUpdate to rebuild the bag list with the current filters.
    /// </summary>
    public static bool bRefreshCurShow = false;

    /// <summary>
    /// Fills all widget fields once, guarded by bInit; they stay null until this runs, so every
    /// entry point calls it first.
    /// </summary>
    void InitComponent()
    {
        if (bInit)
            return;

        bInit = true;
        //装备栏6个形象位置
        for (int i = 0; i < MaxItemNum; ++i)
        {
            itemPeiSPos[i] = transform.FindChild("ItemPeiS/Item_PeiSInfo_" + (i + 1)).GetComponent<Item_PeiSInfo>();
            // Slot numbers passed to Init run 1..6, one more than the array index.
            itemPeiSPos[i].Init(GoodsPosType.UIPeiShiEquUI, i + 1, true);
        }

        //背包装备列表
        panelView = transform.FindChild("UIMyGoodsPanel").GetComponent<UIScrollView>();
        uiPanel     = panelView.GetComponent<UIPanel>();
        springP     = panelView.GetComponent<SpringPanel>();
        myWrap      = panelView.GetComponent<UIMyWrapContent>();
        myWrap.InitThis();
        // The wrap content calls this back when a row is moved to a new line while scrolling.
        myWrap.onInitializeItem = OnInitializeItem;//初始化每个items的时候的代理
        for (int i = 0; i < MaxItemNum; ++i)
        {
            items[i] = myWrap.transform.FindChild("Item_PeiS_" + (i + 1)).GetComponent<Item_PeiShiList>();
            // Each row holds OneLineCount (5) goods cells.
            items[i].InitMaxNum(OneLineCount, GoodsPosType.UIPeiShiPackage);
        }

        //btnlist
        Transform trans       = transform.FindChild("btnList");
        btn_ListType    = trans.FindChild("ObjOperaType").gameObject;
        btn_ListPos     = trans.FindChild("ObjOperaPos").gameObject;
        btn_ListStep    = trans.FindChild("ObjOperaStep").gameObject;
        objClose        = trans.FindChild("Close0").gameObject;
        sprListType     = trans.FindChild("Btn_ChoseType/sprFZ").GetComponent<UISprite>();
        sprListPos      = trans.FindChild("Btn_ChosePos/sprFZ").GetComponent<UISprite>();
        sprListStep     = trans.FindChild("Btn_ChoseStep/sprFZ").GetComponent<UISprite>();
        labListType     = trans.FindChild("Btn_ChoseType/LabDes").GetComponent<UILabel>();
        labListPos      = trans.FindChild("Btn_ChosePos/LabDes").GetComponent<UILabel>();
        labListStep     = trans.FindChild("Btn_ChoseStep/LabDes").GetComponent<UILabel>();
    }

    private bool bInit = false;

    /// <summary>
    /// Active filters; 0 means no filter for that field, as CheckShowGoodsList treats it.
    /// </summary>
    private int checkType;
    private int checkPos;
    private int checkStep;

    GameObject btn_ListType;
    GameObject btn_ListPos;
    GameObject btn_ListStep;

    UILabel labListType;
    UILabel labListPos;
    UILabel labListStep;

    GameObject objClose;

    UISprite sprListType;
    UISprite sprListStep;
    UISprite sprListPos;

    /// <summary>
    /// Open state of the type, position and step drop-downs, toggled in _OnClick and reset by
    /// Close0.
    /// </summary>
    bool choice1 = false;
    bool choice2 = false;
    bool choice3 = false;
    /// <summary>
    /// A slot whose equipped item changed; FixedUpdate redraws only that slot and resets this to
    /// ORNAMENT_POS_UNKNOW, so any value greater than UNKNOW counts as pending.
    /// </summary>
    public static EQUIP_PeiShiPOS EquipPosChange = EQUIP_PeiShiPOS.ORNAMENT_POS_UNKNOW;
    //显示UI
    public void Show()
    {
        InitComponent();
        gameObject.SetActive(true);
        // Resets every filter to 0 and closes the drop-downs before the list is built, so each
        // opening starts unfiltered.
        ShowNormalBtn();
        SetMyUIData();
        SetPosItem();
        // Red tips are refreshed on the next FixedUpdate, not here.
        bRefreshRed = true;
	}

    //隐藏UI
    public void Hide()
    {
        InitComponent();
        ShowNormalBtn();
        this.gameObject.SetActive(false);
    }

    public static bool bRefreshRed = false;
    /// <summary>
    /// Polls the static flags each physics tick; each flag is cleared before its work, so one
    /// request is handled once.
    /// </summary>
    void FixedUpdate()
    {
        if (bRefreshUI)//UI显示是否要刷新
        {
            bRefreshUI = false;
            SetPosItem();
        }

        if (EquipPosChange > EQUIP_PeiShiPOS.ORNAMENT_POS_UNKNOW)//进化更换
        {
            ChangeEquip(EquipPosChange);
            EquipPosChange = EQUIP_PeiShiPOS.ORNAMENT_POS_UNKNOW;
        }

        if (bRefreshCurShow)//信息逻辑刷新
        {
            bRefreshCurShow = false;
            SetMyUIData();
            // Rebuilding the list also raises bRefreshRed, so the red tips below update in the
            // same tick.
            bRefreshRed = true;
        }
        if (bRefreshRed)//信息逻辑刷新
        {
            bRefreshRed = false;
            // bRefreshRed is public and static, so this block can run before Show has filled
            // itemPeiSPos.
            InitComponent();
            for (int i = 0; i < 6; i++)
            {
                itemPeiSPos[i].UpDataRedTip();
            }
        }
    }
    //设置装备栏位置数据
    void SetPosItem()
    {
        // Redraws all six slots from the main player's equipment: filled slots show the equipped
        // goods, the others their empty state.
        Player sMain = PlayerManager.Instance.MainPlayer;
        for (EQUIP_PeiShiPOS ePos = EQUIP_PeiShiPOS.ORNAMENT_POS_MASK; ePos < EQUIP_PeiShiPOS.ORNAMENT_POS_MAXPOS; ++ePos)
        {
            if (sMain.HavePeiShiEquipByPos(ePos))
            {
                itemPeiSPos[(int)ePos - 1].Show(sMain.GetPeiShiEquipmentByPos(ePos));
            }
            else
            {
                itemPeiSPos[(int)ePos - 1].ShowEmpty();
            }
        }
    }
    void ChangeEquip(EQUIP_PeiShiPOS EPos)
    {
        // Same per-slot logic as SetPosItem, applied to one slot; the widget index is the enum
        // value minus one.
        int Key = (int)EPos;
        Player sMain        = PlayerManager.Instance.MainPlayer;
        uint LastIndex      = itemPeiSPos[Key - 1].GIndex;
        if (sMain.HavePeiShiEquipByPos(EPos))
        {
            itemPeiSPos[Key - 1].Show(sMain.GetPeiShiEquipmentByPos(EPos));
        }
        else
        {
            itemPeiSPos[Key - 1].ShowEmpty();
        }
    }

    void ShowNormalBtn()
    {
        Close0();
        checkType = 0;
        checkPos = 0;
        checkStep = 0;
 
        // Default labels use the same string entries as the 0 cases of CheckType, CheckPos and
        // CheckStep.
        labListType.text = DataManager.Instance.GetString(532101);
        labListPos.text = DataManager.Instance.GetString(532102);
        labListStep.text = DataManager.Instance.GetString(532103);
    }

    void Close0()
    {
        // Closes all three drop-downs, unflips their arrow sprites, clears the open flags and
        // hides Close0, which _OnClick also maps to this method.
        btn_ListType.SetActive(false);
        sprListType.flip = UIBasicSprite.Flip.Nothing;

        btn_ListPos.SetActive(false);
        sprListPos.flip = UIBasicSprite.Flip.Nothing;

        btn_ListStep.SetActive(false);
        sprListStep.flip = UIBasicSprite.Flip.Nothing;

        choice1 = false;
        choice2 = false;
        choice3 = false;

        objClose.SetActive(false);
    }

    void CheckType(int type)
    {
        // Only values 0, 3 and 5 have labels; any other value still filters by quality but leaves
        // the label text unchanged.
        checkType = type;

        switch (type)
        {
            case 0:
                labListType.text = DataManager.Instance.GetString(532101);
                break;
            case 3:
                labListType.text = DataManager.Instance.GetString(532105);
                break;
            case 5:
                labListType.text = DataManager.Instance.GetString(532104);
                break;
        }
    }

    void CheckPos(int pos)
    {
        // Positions 1..6 map to consecutive string entries; any other value still filters but
        // keeps the previous label.
        checkPos = pos;
        switch (pos)
        {
            case 0:
                labListPos.text = DataManager.Instance.GetString(532102);
                break;
            case 1:
                labListPos.text = DataManager.Instance.GetString(2470000);
                break;
            case 2:
                labListPos.text = DataManager.Instance.GetString(2470001);
                break;
            case 3:
                labListPos.text = DataManager.Instance.GetString(2470002);
                break;
            case 4:
                labListPos.text = DataManager.Instance.GetString(2470003);
                break;
            case 5:
                labListPos.text = DataManager.Instance.GetString(2470004);
                break;
            case 6:
                labListPos.text = DataManager.Instance.GetString(2470005);
                break;
        }
    }

    void CheckStep(int step)
    {
        // Steps 1..13 format one shared string with the step number, so step 4 shows that text
        // with 4 substituted; 0 restores the default label.
        checkStep = step;
        switch (step)
        {
            case 0:
                labListStep.text = DataManager.Instance.GetString(532103);
                break;
            case 1:
                labListStep.text = string.Format(DataManager.Instance.GetString(101422), 1);
                break;
            case 2:
                labListStep.text = string.Format(DataManager.Instance.GetString(101422), 2);
                break;
            case 3:
                labListStep.text = string.Format(DataManager.Instance.GetString(101422), 3);
                break;
            case 4:
                labListStep.text = string.Format(DataManager.Instance.GetString(101422), 4);
                break;
            case 5:
                labListStep.text = string.Format(DataManager.Instance.GetString(101422), 5);
                break;
            case 6:
                labListStep.text = string.Format(DataManager.Instance.GetString(101422), 6);
                break;
            case 7:
                labListStep.text = string.Format(DataManager.Instance.GetString(101422), 7);
                break;
            case 8:
                labListStep.text = string.Format(DataManager.Instance.GetString(101422), 8);
                break;
            case 9:
                labListStep.text = string.Format(DataManager.Instance.GetString(101422), 9);
                break;
            case 10:
                labListStep.text = string.Format(DataManager.Instance.GetString(101422), 10);
                break;
            case 11:
                labListStep.text = string.Format(DataManager.Instance.GetString(101422), 11);
                break;
            case 12:
                labListStep.text = string.Format(DataManager.Instance.GetString(101422), 12);
                break;
            case 13:
                labListStep.text = string.Format(DataManager.Instance.GetString(101422), 13);
                break;
        }
    }

    public void _OnClick(string btnName)
    {
        // Handles every button by name. Filter entries are a prefix plus a number, so Btn_Pos3
        // parses to 3 and filters position 3; int.Parse throws if the suffix is not an integer. A
        // name matched by neither a prefix nor the dictionary does nothing.
        if (btnName.StartsWith("Btn_Type"))
        {
            int type = int.Parse(btnName.Replace("Btn_Type", string.Empty));
            // Closes this drop-down and its overlay before the label and list update.
            btn_ListType.SetActive(false);
            sprListType.flip = UIBasicSprite.Flip.Nothing;
            objClose.SetActive(false);

            CheckType(type);
            // The list is rebuilt at once with the new filter, then sorted and paged by
            // SetMyUIData.
            SetMyUIData();
        }
        else if (btnName.StartsWith("Btn_Pos"))
        {
            int pos = int.Parse(btnName.Replace("Btn_Pos", string.Empty));
            btn_ListPos.SetActive(false);
            sprListPos.flip = UIBasicSprite.Flip.Nothing;
            objClose.SetActive(false);

            CheckPos(pos);
            SetMyUIData();
        }
        else if (btnName.StartsWith("Btn_Step"))
        {
            int step = int.Parse(btnName.Replace("Btn_Step", string.Empty));
            btn_ListStep.SetActive(false);
            sprListStep.flip = UIBasicSprite.Flip.Nothing;
            objClose.SetActive(false);

            CheckStep(step);
            SetMyUIData();
        }
        else
        {
            // Maps the fixed buttons to the switch cases below.
            Dictionary<string, int> dict = new Dictionary<string, int>(6)
            {
                {"Btn_ChoseType", 0},
                {"Btn_ChosePos", 1},
                {"Btn_ChoseStep", 2},
                {"Close0", 3},
                {"Btn_Help", 4},//规则
                {"Btn_HQ", 5},//获取
            };
            int option;
            if (dict.TryGetValue(btnName, out option))
            {
                switch (option)
                {
                    // Cases 0 to 2 toggle one drop-down each, flipping its arrow sprite
                    // horizontally while the list is open.
                    case 0:
                        {
                            if (choice1)
                            {
                                btn_ListType.SetActive(false);
                                sprListType.flip = UIBasicSprite.Flip.Nothing;
                                objClose.SetActive(false);
                                choice1 = false;
                            }
                            else
                            {
                                btn_ListType.SetActive(true);
                                sprListType.flip = UIBasicSprite.Flip.Horizontally;
                                objClose.SetActive(true);
                                choice1 = true;
                            }
                        }
                        break;
                    case 1:
                        {
                            if (choice2)
                            {
                                btn_ListPos.SetActive(false);
                                sprListPos.flip = UIBasicSprite.Flip.Nothing;
                                objClose.SetActive(false);
                                choice2 = false;
                            }
                            else
                            {
                                btn_ListPos.SetActive(true);
                                sprListPos.flip = UIBasicSprite.Flip.Horizontally;
                                objClose.SetActive(true);
                                choice2 = true;
                            }
                        }
                        break;
                    case 2:
                        {
                            if (choice3)
                            {
                                btn_ListStep.SetActive(false);
                                sprListStep.flip = UIBasicSprite.Flip.Nothing;
                                objClose.SetActive(false);
                                choice3 = false;
                            }
                            else
                            {
                                btn_ListStep.SetActive(true);
                                sprListStep.flip = UIBasicSprite.Flip.Horizontally;
                                objClose.SetActive(true);
                                choice3 = true;
                            }
                        }
                        break;
                    case 3:
                        {
                            Close0();
                        }
                        break;
                    case 4:
                        {
                            UIManager.Instance.ShowHelp(2470082, 100242, NGUIText.Alignment.Left);
                        }
                        break;
                    case 5:
                        {
                            // Does nothing while the function is locked; otherwise it stores
                            // reopen data for UIRolePackage with UIJLLC, presets the page values
                            // of both screens, then opens UIJLLC.
                            if (DataManager.Instance.FunctionCanUse(FunctionID.PeiShiUpgrade))
                            {
                                UIRolePackage.wantShowUI = 4;
                                UIManager.SetUIReOpenData(UI_ID_NAME.UIRolePackage, UI_ID_NAME.UIJLLC, null);
                                UIJLLC.wanShowLCID = 3201;
                                UIManager.Instance.Open(UI_ID_NAME.UIJLLC);
                            }
                        }
                        break;
                }
            }
        }
    }

    #region 数据
    UIScrollView panelView;//实际滚动面板
    UIMyWrapContent myWrap;
    UIPanel uiPanel;
    SpringPanel springP;
    /// <summary>
    /// Number of list lines needed; SetMyUIData never leaves it below MaxItemNum.
    /// </summary>
    int MaxItemLine;

    /// <summary>
    /// Order: copy the bag, filter and sort, count lines, then lay out rows. For example, 12
    /// matching goods give 12 / 5 = 2 with remainder 2, so 3 lines, raised to 6. 33 goods give 7
    /// lines, which makes ShowUIListData scroll.
    /// </summary>
    void SetMyUIData()//确定排序后，整理信息
    {
        myPeiShiAllList.Clear();
        myPeiShiAllList.AddRange(PlayerManager.Instance.MainPlayer.PackagePeiS);
        CheckShowGoodsList();//点击类型后的刷新
        // Ceiling division by OneLineCount.
        MaxItemLine = (myPeiShiShowList.Count % OneLineCount == 0) ? myPeiShiShowList.Count / OneLineCount : myPeiShiShowList.Count / OneLineCount + 1;

        if (MaxItemLine < MaxItemNum)
        {
            MaxItemLine = MaxItemNum;
        }
        ShowUIListData();
    }

    void CheckShowGoodsList()
    {
        myPeiShiShowList.Clear();
        for (int i = 0; i < myPeiShiAllList.Count; i++)
        {
            Goods thisEquip = myPeiShiAllList[i];
            // A goods item passes when each non-zero filter matches its quality, slot position or
            // step level.
            if ((checkType == 0 || thisEquip.GetQuality() == checkType) &&
                (checkPos == 0 || (int)thisEquip.GetPeiShiPos() == checkPos) &&
                (checkStep == 0 || thisEquip.GetStepLV() == checkStep))
            {
                myPeiShiShowList.Add(myPeiShiAllList[i]);
            }
        }

        myPeiShiShowList.Sort(ComperPackegPos);
    }

    //添加品质比较
    int ComperPackegPos(Goods a, Goods b)
    {
        if (a == null || b == null)
            return 1;

        if ((int)a.GetPeiShiPos() < (int)b.GetPeiShiPos())
            return -1;
        else if (a.GetPeiShiPos() == b.GetPeiShiPos())
        {
            if (a.GetQuality() > b.GetQuality()) return -1;
            else if (a.GetQuality() == b.GetQuality()) 
            {
                if(a.GetStepLV() > b.GetStepLV()) return -1;
                else if(a.GetStepLV() == b.GetStepLV())
                {
                    if (a.TotalScore > b.TotalScore)
                        return -1;
                    else if (a.TotalScore == b.TotalScore)
                        return ( a.PackegPos >= b.PackegPos)? 1 : -1;
                }
            }
        }
        return 1;
    }

    void ShowUIListData()
    {
        // Lines run from 0 down to 1 - MaxItemLine as realIndex, so 7 lines give minIndex -6.
        myWrap.maxIndex = 0;
        myWrap.minIndex = 1 - MaxItemLine;

        // SetMyUIData keeps MaxItemLine at 6 or more, so this branch runs with exactly 6 lines,
        // and each row shows the line with its own index.
        if (MaxItemLine <= MaxItemNum)//MaxItemLine这么设置是为了防止MaxItemLine为0
        {
            for (int i = 0; i < MaxItemNum; ++i)
            {
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                if(i >= MaxItemLine)
                {
                    items[i].Hide();
                }
                else
                {
                    SetItemData(i, i);
                }
            }
        }
        else
        {
            myWrap.enabled = true;
            for (int i = 0; i < MaxItemNum ; ++i)
            {
                items[i].gameObject.SetActive(true);
                SetItemData(i, i);
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
            }
        }
        // Stops any spring motion and returns the panel to a fixed resting position with zero clip
        // offset, so the list starts at the top.
        springP.enabled = false;
        uiPanel.transform.localPosition = new Vector3(173, 244, 0);
        uiPanel.clipOffset = Vector2.zero;

        panelView.ResetPosition();
    }

	private void SetItemData(int itemPos, int LinePos)
	{
	    List<Goods> mList = new List<Goods>();
        for (int i = 0; i < OneLineCount; i++)
        {
            if (OneLineCount * LinePos + i < myPeiShiShowList.Count)
                mList.Add(myPeiShiShowList[OneLineCount * LinePos + i]);
        }

        items[itemPos].SetData(mList, false);
	}

    #region 代理
    //初始化item[0]  item[0]初始化位置
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Refills rows only when scrolling is possible (7 or more lines) and the widgets exist.
        if (MaxItemLine < 7 || !bInit)
            return;
        if (go.name.StartsWith("Item_PeiS_")) 
        {
            int PosNum = 0;
            // The row number comes from the widget name, so Item_PeiS_3 is items[2].
            int.TryParse(go.name.Replace("Item_PeiS_", string.Empty), out PosNum);
            // realIndex counts down from 0, so a positive value lies above the first line and the
            // row is hidden.
            if (realIndex > 0)
            {
                items[PosNum - 1].gameObject.SetActive(false);
                return;
            }
            int realNum = Mathf.Abs(realIndex);
            if (MaxItemLine > realNum)
            {
                SetItemData(PosNum - 1, realNum);
            }
        }
    }
    #endregion

    #endregion

    #region 小红点
    /// <summary>
    /// Cached results of the three checks below; HaveRedTip recomputes them on every read.
    /// </summary>
    static bool HaveUpTip = false;
    static bool HaveEquipTip = false;
    static bool HaveAddTip = false;
    public static bool HaveRedTip
    {
        get
        {
            CheckRedTip();
            return HaveUpTip || HaveEquipTip || HaveAddTip;
        }
    }

    public static void CheckRedTip()
    {
        CheckEquipRed();
        CheckAddRed();
        CheckRedUpTip();
    }

    public static void CheckEquipRed()
    {
        // The tip is set only when the function is unlocked, the bag is not empty, and some slot
        // is empty while CheckHaveCanEqueByPos finds an item for it. The loop stops at the first
        // such slot.
        HaveEquipTip = false;
        if (!DataManager.Instance.FunctionCanUse(FunctionID.PeiShiEquip))
            return;
        Player mPlayer = PlayerManager.Instance.MainPlayer;
        if (mPlayer == null)
            return;
        if (mPlayer.PackagePeiS.Count <= 0)
            return;
        for (EQUIP_PeiShiPOS ePos = EQUIP_PeiShiPOS.ORNAMENT_POS_MASK; ePos < EQUIP_PeiShiPOS.ORNAMENT_POS_MAXPOS; ++ePos)
        {
            if (!mPlayer.HavePeiShiEquipByPos(ePos) && mPlayer.CheckHaveCanEqueByPos(ePos))
            {
                HaveEquipTip = true;
                return;
            }
        }
    }

    public static void CheckAddRed()
    {
        // This check resets and sets HaveUpTip. It gives up when OrnamentUpgradeNum has reached
        // its cap, then looks for an equipped piece that can still gain exp and whose upgrade
        // level is below GetPeiShiMaxNum(1).
        HaveUpTip = false;
        if (!DataManager.Instance.FunctionCanUse(FunctionID.PeiShiEquip))
            return;
        Player mPlayer = PlayerManager.Instance.MainPlayer;
        if (mPlayer == null)
            return;
        if (mPlayer.GetIntData("OrnamentUpgradeNum") >= DataManager.Instance.GetPeiShiMaxNum(3))//饰品升星 >= 饰品最大升星级别，则不能使用
            return;
        if (mPlayer.PackagePeiS.Count <= 0)
            return;
        int MAX = DataManager.Instance.GetPeiShiMaxNum(1);//升级上限
        for (EQUIP_PeiShiPOS ePos = EQUIP_PeiShiPOS.ORNAMENT_POS_MASK; ePos < EQUIP_PeiShiPOS.ORNAMENT_POS_MAXPOS; ++ePos)
        {
            if (mPlayer.HavePeiShiEquipByPos(ePos))
            {
                Goods equip = mPlayer.GetPeiShiEquipmentByPos(ePos);
                if (equip == null)
                    continue;
                if (equip.GetPeiShiExpCanAdd() == 0)
                    continue;
                if (equip.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL) >= MAX)
                    continue;
                HaveUpTip = true;
                return;
            }
        }
    }

    public static void CheckRedUpTip()
    {
        // This check sets HaveAddTip. Slots are walked in enum order, and the first equipped piece
        // below the step cap that can still gain exp decides the result: the tip is set if the
        // player holds at least GoodsCount of its rank-up GoodsIndex, and the walk ends either
        // way.
        HaveAddTip = false;
        if (!DataManager.Instance.FunctionCanUse(FunctionID.PeiShiEquip))
            return;
        Player mPlayer = PlayerManager.Instance.MainPlayer;
        if (mPlayer == null)
            return;
        int stepLevelMax = DataManager.Instance.GetPeiShiMaxNum(2);//饰品攀升最大级别
        for (EQUIP_PeiShiPOS ePos = EQUIP_PeiShiPOS.ORNAMENT_POS_MASK; ePos < EQUIP_PeiShiPOS.ORNAMENT_POS_MAXPOS; ++ePos)
        {
            if (mPlayer.HavePeiShiEquipByPos(ePos))
            {
                Goods equip = mPlayer.GetPeiShiEquipmentByPos(ePos);
                if (equip == null)
                    continue;
                if (equip.GetStepLV() >= stepLevelMax)//此位置攀升到最高级
                    continue;
                if (equip.GetPeiShiExpCanAdd() == 0)//此位置满级
                    continue;
                // Rank-up requirements are looked up by the current step level; a missing entry
                // skips the slot.
                PeiSRankUp rankInfo = DataManager.Instance.GetPeiSRankUpInfoByID(equip.GetStepLV());
                if (rankInfo == null)
                    continue;
                uint haveNum = mPlayer.GetSameGoodsNum(rankInfo.GoodsIndex);
                if (haveNum >= rankInfo.GoodsCount)
                {
                    HaveAddTip = true;
                    return;
                }
                else
                {
                    return;
                }
            }
        }
    }
    #endregion
}
