/*
 * Selects runes for breakdown using star and quality ceilings. Each filter click reloads the main
 * player's rune pack, sorts it and rebuilds the shared static list CurrChoseFjYsRune from the two
 * ceilings. The sorted runes are drawn seven per row across six reusable row items. When there are
 * more than six rows, a wrap component recycles the items and calls OnInitializeItem to refill
 * them. Pressing btn_fj sends the selected ids to the server, after a confirmation dialog if any
 * selected rune is high grade. Init, run from Show and Hide, binds the child references every
 * other method uses.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIYsSkill_FenJie : MonoBehaviour
{
    /// <summary>
    /// With OneLineCount at 7, one page of six rows holds up to 42 runes.
    /// </summary>
    private const int MaxItemNum = 6;//一页最多按钮数

    private List<PlayerYsRuneInfo>                       myGoodsAllList = new List<PlayerYsRuneInfo>();    //玩家身上的符石
    /// <summary>
    /// This list is public and static, so all instances share it. SetCheckRune rebuilds it on every
    /// list refresh, Hide empties it, and wantFJ sends it.
    /// </summary>
    public static List<uint>                            CurrChoseFjYsRune = new List<uint>();               //当前已选中的 ID

    private bool                                                             bInit;                         //是否已经初始化过了

    /// <summary>
    /// This is a ceiling, not an exact match: a rune is selected when its star is at most checkStar
    /// and its quality at most checkQuality.
    /// </summary>
    private int                                                             checkStar = 0;                  //当前选中的星级
    private int                                                          checkQuality = 1;               //当前是否选中了品质

    private GameObject                                                     btn_ListStar;                    //没选之前按钮可以选择的界面
    private GameObject                                                  btn_ListQuality;                    //没选之前按钮可以选择的界面

    private GameObject                                                       objClose;                      //界面的点击关闭框

    private UISprite                                                     sprListStar;                       //引导图标的方向显示，可以选择的话就是右下，平时是左下
    private UISprite                                                  sprListQuality;                       //引导图标的方向显示，可以选择的话就是右下，平时是左下

    private UILabel                                                      labListStar;                       //选择星级图标显示
    private UILabel                                                   labListQuality;                       //选择品阶图标显示

    /// <summary>
    /// This records whether the star dropdown is open. Close0 resets it and choice2 to false.
    /// </summary>
    private bool                                                             choice1 = false;               //是否打开界面
    private bool                                                             choice2 = false;               //是否打开界面
    private List<PlayerYsRuneInfo>                                        FuShiGoods = new List<PlayerYsRuneInfo>();//当前自己玩家的符石列表
    /// <summary>
    /// The row count, rounded up and never below 6. For example, 50 runes give 8.
    /// </summary>
    private int                                                            MaxItemLine;                     //当前需要显示的信息的总行数

    private Item_YsFJGoodsList[]                                               items = new Item_YsFJGoodsList[MaxItemNum];                         //拖动界面需要的6个按钮
    private UIScrollView                                                   panelView;                       //拖动整个界面
    private UIMyWrapContent                                                   myWrap;                       //是否使用wrap
    private UIPanel                                                          uiPanel;                       //UIPanel
    private SpringPanel                                                       springP;                       //弹簧拉伸

    /// <summary>
    /// Runes per row. SetItemData and the row count in SetMyUIData both divide by this value.
    /// </summary>
    private int OneLineCount = 7;                                       //一行显示数据

    //初始化组件数据
    private void Init()
    {
        if (bInit) return;
        bInit = true;
        btn_ListStar = transform.FindChild("ObjOperaStar").gameObject;
        btn_ListQuality = transform.FindChild("ObjOperaQuality").gameObject;
        objClose = transform.FindChild("Close0").gameObject;
        objClose.SetActive(false);
        sprListStar = transform.FindChild("Btn_ChoseStar/sprFZ").GetComponent<UISprite>();
        sprListQuality = transform.FindChild("Btn_ChoseQuality/sprFZ").GetComponent<UISprite>();
        labListStar = transform.FindChild("Btn_ChoseStar/LabDes").GetComponent<UILabel>();
        labListQuality = transform.FindChild("Btn_ChoseQuality/LabDes").GetComponent<UILabel>();
        panelView = transform.FindChild("ObjGoods").GetComponent<UIScrollView>();
        uiPanel = panelView.GetComponent<UIPanel>();
        springP = panelView.GetComponent<SpringPanel>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        myWrap.InitThis();
        // Recycled rows are refilled through OnInitializeItem from the current FuShiGoods list.
        myWrap.onInitializeItem = OnInitializeItem;

        for (int i = 0; i < MaxItemNum; i++)
        {
            // Children carry suffixes 1 to 6, so items[i] is the child named i+1. OnInitializeItem
            // reverses this mapping from the object name.
            items[i] = transform.FindChild("ObjGoods/Item_YsFJGoodsList_" + (i + 1)).GetComponent<Item_YsFJGoodsList>();
            items[i].InitMaxNum(OneLineCount, GoodsPosType.UIYsSkillFJ);
        }
    }

    //初始化
    public void Show()
    {
        Init();

        // Filters go back to star 0 and quality 1 before the list is built, so every Show starts
        // from the default selection.
        ShowNormalBtn();
        SetMyUIData();
        this.gameObject.SetActive(true);
    }

    //保存并关闭
    public void Hide()
    {
        Init();
        ShowNormalBtn();
        // Empties the shared selection, so ids chosen here do not stay in the static list after
        // the panel closes.
        CurrChoseFjYsRune.Clear();
        this.gameObject.SetActive(false);
    }

    //按钮处理
    public void _OnClick(string btnName)
    {
        if (btnName.StartsWith("Btn_Star"))
        {
            // The button name must end in an integer: "Btn_Star2" gives 2, and a non-numeric
            // suffix makes int.Parse throw.
            int star = int.Parse(btnName.Replace("Btn_Star", string.Empty));
            btn_ListStar.SetActive(false);
            sprListStar.flip = UIBasicSprite.Flip.Nothing;
            objClose.SetActive(false);
            // The ceiling is stored before SetMyUIData so that the selection is recomputed with
            // the new star value.
            CheckStar(star);
            SetMyUIData();
        }
        else if (btnName.StartsWith("Btn_Quality"))
        {
            int quality = int.Parse(btnName.Replace("Btn_Quality", string.Empty));
            btn_ListQuality.SetActive(false);
            sprListQuality.flip = UIBasicSprite.Flip.Nothing;
            objClose.SetActive(false);
            CheckQuality(quality);
            SetMyUIData();
        }
        switch (btnName)
        {
            case "btn_fj":
                // With an empty selection the player only gets a tip, and no message is sent.
                if (CurrChoseFjYsRune.Count <= 0)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532918));
                }
                else
                {
                    bool bHighQuality = false;
                    //看看是否选中了高级别的装备
                    for (int i = 0; i < CurrChoseFjYsRune.Count; i++)
                    {
                        PlayerYsRuneInfo packInfo = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetmyYsRuneInfoByID(CurrChoseFjYsRune[i]);

                        // A rune counts as high grade when its quality is above 4, or its quality
                        // is 4 with at least 2 stars. Quality 4 with 1 star passes silently;
                        // quality 4 with 2 stars, or quality 5, triggers the prompt. The loop
                        // stops at the first match.
                        if (packInfo.RuneQuality >= 4)
                        {
                            if (packInfo.RuneQuality > 4) bHighQuality = true;

                            else
                            {
                                if (packInfo.RuneStar >= 2) bHighQuality = true;
                            }
                            if (bHighQuality) break;
                        }
                    }

                    //高级别符石，先弹出确认框
                    if (bHighQuality)
                    {
                        // Sending is deferred to OnMessageEvent, which calls wantFJ only when the
                        // player presses OK.
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, UnitySingleton<DataManager>.Instance.GetString(532919), MessageDisposType.YsSkillFJRune, OnMessageEvent, null);
                    }
                    //否则直接问要求分解消息
                    else  wantFJ();
                }
                break;
            case "Close0":
                Close0();
                break;
            case "ObjHelp":
                UnitySingleton<UIManager>.Instance.ShowHelp(121102, 100242, NGUIText.Alignment.Left);
                break;
            case "Btn_ChoseStar":
                // Each press toggles the star dropdown, its arrow flip and the close overlay
                // together, and choice1 tracks which state is showing.
                if (choice1)
                {
                    btn_ListStar.SetActive(false);
                    sprListStar.flip = UIBasicSprite.Flip.Nothing;
                    objClose.SetActive(false);
                    choice1 = false;
                }
                else
                {
                    btn_ListStar.SetActive(true);
                    sprListStar.flip = UIBasicSprite.Flip.Horizontally;
                    objClose.SetActive(true);
                    choice1 = true;
                }
                break;
            case "Btn_ChoseQuality":
                if (choice2)
                {
                    btn_ListQuality.SetActive(false);
                    sprListQuality.flip = UIBasicSprite.Flip.Nothing;
                    objClose.SetActive(false);
                    choice2 = false;
                }
                else
                {
                    btn_ListQuality.SetActive(true);
                    sprListQuality.flip = UIBasicSprite.Flip.Horizontally;
                    objClose.SetActive(true);
                    choice2 = true;
                }
                break;
        }
    }

    //高级别符石分解提示
    private void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        switch (messageType)
        {
            case MessageDisposType.YsSkillFJRune:
                // Any other button leaves the selection unsent.
                if (Event == EBtnType.OK)
                {
                    wantFJ();
                }
                break;
        }
    }

    //发起需求，分解符石操作
    private void wantFJ()
    {
        MSGC2S_ELESKILL_DECOMPOSE protoMsg = new MSGC2S_ELESKILL_DECOMPOSE();
        // num equals the array length, and the ids keep the order of CurrChoseFjYsRune.
        protoMsg.num = CurrChoseFjYsRune.Count;
        protoMsg.runeid = new uint[CurrChoseFjYsRune.Count];
        for (int i = 0; i < CurrChoseFjYsRune.Count; i++)
        {
            protoMsg.runeid[i] = CurrChoseFjYsRune[i];
        }
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_ELESKILL_DECOMPOSE>(protoMsg);
    }

    //层Update
    private void FixedUpdate()
    {

    }

    //显示刚开始的按钮显示
    private void ShowNormalBtn()
    {
        // Close0 runs first so both dropdowns close before the filters and labels return to their
        // defaults.
        Close0();
        checkStar = 0;
        checkQuality = 1;
        labListStar.text = UnitySingleton<DataManager>.Instance.GetString(532907);
        labListQuality.text = UnitySingleton<DataManager>.Instance.GetString(531212);
    }

    //关闭界面所有按钮的显示设置
    private void Close0()
    {
        btn_ListStar.SetActive(false);
        sprListStar.flip = UIBasicSprite.Flip.Nothing;
        btn_ListQuality.SetActive(false);
        sprListQuality.flip = UIBasicSprite.Flip.Nothing;
        choice1 = false;
        choice2 = false;
        objClose.SetActive(false);
    }

    //记录点击过的按钮
    private void CheckStar(int star)
    {
        checkStar = star;
        // A star outside 0 to 3 still sets checkStar but leaves the label unchanged.
        switch (star)
        {
            case 0:
                labListStar.text = UnitySingleton<DataManager>.Instance.GetString(532907);
                break;
            case 1:
                labListStar.text = UnitySingleton<DataManager>.Instance.GetString(532908);
                break;
            case 2:
                labListStar.text = UnitySingleton<DataManager>.Instance.GetString(532909);
                break;
            case 3:
                labListStar.text = UnitySingleton<DataManager>.Instance.GetString(532910);
                break;
        }
    }

    //记录点击过的按钮
    private void CheckQuality(int quality)
    {
        checkQuality = quality;
        // There is no case for 2 or for values above 6. Such values change checkQuality but leave
        // the label as it was.
        switch (quality)
        {
            case 1:
                labListQuality.text = UnitySingleton<DataManager>.Instance.GetString(531212);
                break;
            case 3:
                labListQuality.text = UnitySingleton<DataManager>.Instance.GetString(532911);
                break;
            case 4:
                labListQuality.text = UnitySingleton<DataManager>.Instance.GetString(532912);
                break;
            case 5:
                labListQuality.text = UnitySingleton<DataManager>.Instance.GetString(532913);
                break;
            case 6:
                labListQuality.text = UnitySingleton<DataManager>.Instance.GetString(532914);
                break;
        }
    }

    //根据筛选的条件得到最新的界面信息显示
    private void SetMyUIData()
    {
        myGoodsAllList.Clear();
        myGoodsAllList.AddRange(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetYsFuShiBeiPack());

        CheckShowGoodsList();

        // Ceiling division by OneLineCount. 15 runes give 15/7 = 2 with remainder 1, so 3 rows,
        // which is then raised to 6. 50 runes give 7 + 1 = 8.
        MaxItemLine = (FuShiGoods.Count % OneLineCount != 0) ? FuShiGoods.Count / OneLineCount + 1 : FuShiGoods.Count / OneLineCount;

        // Keeping at least six rows means all six row items stay laid out even for a short or
        // empty pack.
        if (MaxItemLine < 6)
        {
            MaxItemLine = 6;
        }
        ShowUIListData();
    }

    //过滤不符合要求的背包列表信息
    private void CheckShowGoodsList()
    {
        FuShiGoods.Clear();

        for (int i = 0; i < myGoodsAllList.Count; i++)
        {
            // Every pack entry is copied: the star and quality choices affect only which runes are
            // selected, not which are shown.
            FuShiGoods.Add(myGoodsAllList[i]);
        }
        SetCheckRune();
        FuShiGoods.Sort(ComperPackegPos);
    }

    //根据筛选条件得到当前被选中的物品ID
    private void SetCheckRune()
    {
        CurrChoseFjYsRune.Clear();
        for (int i = 0; i < FuShiGoods.Count; i++)
        {
            // Star is read from RuneStar, but quality from GetThisGoodsData().Quality. With the
            // defaults 0 and 1, only runes with star 0 and quality at most 1 are selected.
            if(checkStar>= FuShiGoods[i].RuneStar && checkQuality >= FuShiGoods[i].GetThisGoodsData().Quality)
            {
                CurrChoseFjYsRune.Add(FuShiGoods[i].RuneID);
            }
        }
    }

    //按符石的排序规则，排序显示
    private int ComperPackegPos(PlayerYsRuneInfo a, PlayerYsRuneInfo b)
    {
        // Sorts by RuneQuality descending, then RuneStar descending, then RuneID ascending. It
        // returns 0 only when all three are equal.
        if (a.RuneQuality > b.RuneQuality)
        {
            return -1;
        }
        else if (a.RuneQuality == b.RuneQuality)
        {
            if (a.RuneStar > b.RuneStar)
            {
                return -1;
            }
            else if (a.RuneStar == b.RuneStar)
            {
                if (a.RuneID < b.RuneID)
                {
                    return -1;
                }
                else if (a.RuneID == b.RuneID)
                {
                    return 0;
                }
            }
        }
        return 1;
    }

    //显示界面上6个按钮
    private void ShowUIListData()
    {
        // Wrap indices run from 1 - MaxItemLine up to 0. realIndex 0 is the top row, and with 8
        // rows, -7 is the last row.
        myWrap.maxIndex = 0;
        myWrap.minIndex = 1 - MaxItemLine;
        // Above six rows the wrap is enabled and the six items start on rows 0 to 5. Scrolling
        // then refills them through OnInitializeItem.
        if (MaxItemLine > MaxItemNum)
        {
            myWrap.enabled = true;
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                SetItemData(i, i);
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
            }
        }
        else
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                if (i >= MaxItemLine)
                {
                    items[i].Hide();
                }
                else
                {
                    SetItemData(i, i);
                }
            }
        }
        // Disabling the spring and resetting the panel position, clip offset and scroll view puts
        // the list back at its start after every rebuild. Otherwise a pending spring could pull it
        // elsewhere.
        springP.enabled = false;
        uiPanel.transform.localPosition = new Vector3(-312, 200, 0);
        uiPanel.clipOffset = Vector2.zero;
        panelView.ResetPosition();
    }

    //拖动界面时，设置某一行的数据
    private void SetItemData(int itemPos, int LinePos)
    {
        List<PlayerYsRuneInfo> datas = new List<PlayerYsRuneInfo>();
        for (int i = 0; i < OneLineCount; i++)
        {
            // This bound trims the last row. With 25 runes, row 3 spans indexes 21 to 27 but
            // receives only 21 to 24.
            if (OneLineCount * LinePos + i < FuShiGoods.Count)
            {
                datas.Add(FuShiGoods[OneLineCount * LinePos + i]);
            }
        }
        items[itemPos].SetData(datas);
    }

    //wrap方式时，刷新这一行要显示的信息
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // With six rows or fewer, ShowUIListData has already drawn everything, so wrap callbacks
        // are ignored. Calls before Init are ignored too.
        if (MaxItemLine < 7 || !bInit)
        {
            return;
        }

        if (go.name.StartsWith("Item_YsFJGoodsList_"))
        {
            int _showPos = 0;
            // The name suffix selects the row item: "Item_YsFJGoodsList_3" gives 3, which is
            // items[2].
            int.TryParse(go.name.Replace("Item_YsFJGoodsList_", string.Empty), out _showPos);
            // Positive indices fall outside the range 1 - MaxItemLine to 0 set in ShowUIListData,
            // so the item is hidden instead of filled.
            if (realIndex > 0)
            {
                items[_showPos - 1].gameObject.SetActive(false);
                return;
            }
            int _showNum = Mathf.Abs(realIndex);
            // An index at or beyond MaxItemLine leaves the item with its previous contents.
            if (MaxItemLine > _showNum)
            {
                SetItemData(_showPos - 1, _showNum);
            }
        }
    }
}
