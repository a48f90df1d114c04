/*
 * Browses the player's runes in a scrollable grid filtered by exact star and quality, where 0
 * means any. A filter click, or the static bRefresh flag being raised, reloads the main player's
 * rune pack. It keeps the entries matching both filters, sorts them and redraws. The grid works
 * like the breakdown panel: seven runes per row, six reusable row items, and wrap recycling
 * through OnInitializeItem once there are more than six rows. Init, run from Show, binds the child
 * references the other methods use.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIYsSkill_Pack : MonoBehaviour
{
    private const int MaxItemNum = 6;//一页最多按钮数

    private bool bInit;//是否已经初始化过了
    /// <summary>
    /// 0 disables this filter. Any other value keeps only runes whose star equals it exactly.
    /// </summary>
    private int checkStar = 0;//当前选中的星级
    /// <summary>
    /// 0 disables this filter. Any other value keeps only runes whose goods-data Quality equals it
    /// exactly.
    /// </summary>
    private int checkQuality = 0;//当前是否选中了品质

    private GameObject btn_ListStar;//没选之前按钮可以选择的界面
    private GameObject btn_ListQuality;//没选之前按钮可以选择的界面

    private GameObject objClose;//界面的点击关闭框

    private UISprite sprListStar;//引导图标的方向显示，可以选择的话就是右下，平时是左下
    private UISprite sprListQuality;//引导图标的方向显示，可以选择的话就是右下，平时是左下

    private UILabel labListStar;//选择星级图标显示
    private UILabel labListQuality;//选择品阶图标显示

    /// <summary>
    /// Any code can set this flag to true. The next FixedUpdate of an active instance rebuilds the
    /// list once and clears the flag.
    /// </summary>
    public static bool bRefresh = false;    //是否刷新界面
    private bool choice1 = false; //是否打开界面
    private bool choice2 = false; //是否打开界面

    private List<PlayerYsRuneInfo> myGoodsAllList = new List<PlayerYsRuneInfo>();//玩家身上的符石
    private List<PlayerYsRuneInfo> FuShiGoods = new List<PlayerYsRuneInfo>();//当前自己玩家的符石列表
    private int MaxItemLine;//当前需要显示的信息的总行数

    private Item_YsBBGoodsList[] items = new Item_YsBBGoodsList[MaxItemNum];    //拖动界面需要的6个按钮
    private UIScrollView panelView;                                             //拖动整个界面
    private UIMyWrapContent myWrap;                                             //是否使用wrap
    private UIPanel uiPanel;                                                    //UIPanel
    private SpringPanel springP;                                                //弹簧拉伸

    private int OneLineCount = 7;       //一行显示数据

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
        myWrap.onInitializeItem = OnInitializeItem;

        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i] = transform.FindChild("ObjGoods/Item_YsBBGoodsList_" + (i + 1)).GetComponent<Item_YsBBGoodsList>();
            items[i].InitMaxNum(OneLineCount, GoodsPosType.UIYsSkillBB);
        }
    }

    //初始化
    public void Show()
    {
        Init();

        // Both filters reset to 0 here, so each Show starts with the full pack.
        ShowNormalBtn();
        SetMyUIData();
        this.gameObject.SetActive(true);
    }
    
    //保存并关闭
    public void Hide()
    {
        // Only deactivates the panel. Filters and lists stay as they were until the next Show
        // resets them.
        this.gameObject.SetActive(false);
    }

    //按钮处理
    public void _OnClick(string btnName)
    {
        if (btnName.StartsWith("Btn_Star"))
        {
            // The suffix must parse as an integer: "Btn_Star3" gives 3, and anything else makes
            // int.Parse throw.
            int star = int.Parse(btnName.Replace("Btn_Star", string.Empty));
            btn_ListStar.SetActive(false);
            sprListStar.flip = UIBasicSprite.Flip.Nothing;
            objClose.SetActive(false);
            CheckStar(star);
            // The list is rebuilt right after the filter changes, so the grid always reflects the
            // current filters.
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
            case "Close0":
                Close0();
                break;
            case "ObjHelp":
                UnitySingleton<UIManager>.Instance.ShowHelp(121114, 100242, NGUIText.Alignment.Left);
                break;
            case "Btn_ChoseStar":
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

    //层Update
    private void FixedUpdate()
    {
        // Unity calls FixedUpdate only while this object is active, so a refresh requested while
        // the panel is hidden waits until it is shown. Show rebuilds the list anyway.
        if (bRefresh)
        {
            bRefresh = false;
            this.SetMyUIData();
        }
    }

    //显示刚开始的按钮显示
    private void ShowNormalBtn()
    {
        Close0();
        checkStar = 0;
        checkQuality = 0;
        labListStar.text = UnitySingleton<DataManager>.Instance.GetString(500195);
        labListQuality.text = UnitySingleton<DataManager>.Instance.GetString(531209);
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
        // A star outside 0 to 3 updates the filter but leaves the label unchanged.
        switch (star)
        {
            case 0:
                labListStar.text = UnitySingleton<DataManager>.Instance.GetString(500195);
                break;
            case 1:
                labListStar.text = UnitySingleton<DataManager>.Instance.GetString(532902);
                break;
            case 2:
                labListStar.text = UnitySingleton<DataManager>.Instance.GetString(532903);
                break;
            case 3:
                labListStar.text = UnitySingleton<DataManager>.Instance.GetString(532904);
                break;
        }
    }

    //记录点击过的按钮
    private void CheckQuality(int quality)
    {
        checkQuality = quality;
        // Quality 2, and values above 7, set the filter but leave the label as it was.
        switch (quality)
        {
            case 0:
                labListQuality.text = UnitySingleton<DataManager>.Instance.GetString(531209);
                break;
            case 1:
                labListQuality.text = UnitySingleton<DataManager>.Instance.GetString(531212);
                break;
            case 3:
                labListQuality.text = UnitySingleton<DataManager>.Instance.GetString(531213);
                break;
            case 4:
                labListQuality.text = UnitySingleton<DataManager>.Instance.GetString(531214);
                break;
            case 5:
                labListQuality.text = UnitySingleton<DataManager>.Instance.GetString(531215);
                break;
            case 6:
                labListQuality.text = UnitySingleton<DataManager>.Instance.GetString(531216);
                break;
            case 7:
                labListQuality.text = UnitySingleton<DataManager>.Instance.GetString(532921);
                break;
        }
    }

    //根据筛选的条件得到最新的界面信息显示
    private void SetMyUIData()
    {
        myGoodsAllList.Clear();
        myGoodsAllList.AddRange(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetYsFuShiBeiPack());

        CheckShowGoodsList();

        // The same ceiling division as the breakdown panel. 8 matching runes give 2 rows, which is
        // raised to 6.
        MaxItemLine = (FuShiGoods.Count % OneLineCount != 0) ? FuShiGoods.Count / OneLineCount + 1 : FuShiGoods.Count / OneLineCount;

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
            PlayerYsRuneInfo checkPack = myGoodsAllList[i];
            // Both filters must pass. For example, quality 4 with star 0 keeps every quality-4
            // rune regardless of its star.
            if (checkQuality == 0 || checkPack.GetThisGoodsData().Quality == checkQuality)
            {
                if (checkStar == 0 || checkPack.RuneStar == checkStar)
                {
                    FuShiGoods.Add(myGoodsAllList[i]);
                }
            }
        }
        // Sorting after filtering means only the kept entries are ordered.
        FuShiGoods.Sort(ComperPackegPos);
    }

    //按符石的排序规则，排序显示
    private int ComperPackegPos(PlayerYsRuneInfo a, PlayerYsRuneInfo b)
    {
        // Same order as the breakdown panel: quality descending, star descending, ID ascending; it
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
                if (a.RuneID  <  b.RuneID )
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
        myWrap.maxIndex = 0;
        // With 8 rows the wrap range is -7 to 0, and realIndex -n shows row n.
        myWrap.minIndex = 1 - MaxItemLine;
        if (MaxItemLine > MaxItemNum)
        {
            // The wrap is enabled only when the six items cannot hold every row, and
            // OnInitializeItem then refills them while scrolling.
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
        // Resets the spring, panel position, clip offset and scroll view so each rebuild shows the
        // list from its start.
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
            // Indexes past the filtered list are skipped, so the last row may hold fewer than
            // seven runes.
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
        // Wrap callbacks do nothing when six rows or fewer exist, or before Init has bound the
        // items.
        if (MaxItemLine < 7 || !bInit)
        {
            return;
        }

        if (go.name.StartsWith("Item_YsBBGoodsList_"))
        {
            int _showPos = 0;
            // "Item_YsBBGoodsList_5" gives 5, which selects items[4].
            int.TryParse(go.name.Replace("Item_YsBBGoodsList_", string.Empty), out _showPos);
            // Indices above 0 are outside the wrap range, so that item is hidden.
            if (realIndex > 0)
            {
                items[_showPos - 1].gameObject.SetActive(false);
                return;
            }
            int _showNum = Mathf.Abs(realIndex);
            // An item whose index is past the last row keeps its old contents.
            if (MaxItemLine > _showNum)
            {
                SetItemData(_showPos - 1, _showNum);
            }
        }
    }
}
