/*
 * Builds the weekly activity timetable. Each Item_ActShow row is one time slot with seven day
 * labels, and clicking a day opens that day's help entry. UIWeekActivity sorts the configured rows
 * by sortIndex and places them in a wrap list of seven recycled rows. It also moves a marker over
 * today's column. Show must run first: it sets up the widgets, loads and sorts the list, and then
 * lays the rows out.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_ActShow : MonoBehaviour
{
    private const int maxNum = 7;
    private bool bInit;
    private UILabel labTime;
    private UILabel[] labInfos = new UILabel[maxNum];
    /// <summary>
    /// Filled anew on every SetData so only the current row's days have help. Days with no activity
    /// get no entry.
    /// </summary>
    Dictionary<int, int> getHelpNum = new Dictionary<int, int>(); //根据天数储存 活动文字颜色编号

    /// <summary>
    /// Looks up the time label and the seven day labels once and sets each to width 104.
    /// </summary>
    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labTime = transform.FindChild("Button_DayTime/Lab").GetComponent<UILabel>();
        labTime.width = 104;
        for (int i = 1; i <= maxNum; i++)
        {
            labInfos[i - 1] = transform.FindChild("Button_Day_" + i + "/Lab").GetComponent<UILabel>();
            labInfos[i - 1].width = 104;
        }
    }


    /// <summary>
    /// Label i shows the activity for day i + 1, and an empty day gets blank text. Help numbers are
    /// stored by the entry's own dayID.
    /// </summary>
    public void SetData(ActShowList actList)
    {
        Init();
        labTime.text = actList.strTime;
        getHelpNum.Clear();
        for (int i = 0; i < maxNum;i++)
        {
            ActTime actLabelInfo = actList.GetActiTimeByDay(i + 1);
            if (null == actLabelInfo)
            {
                labInfos[i].text = string.Empty;
                continue;
            }
            getHelpNum[actLabelInfo.dayID] = actLabelInfo.helpIndex; //颜色方案编号
            labInfos[i].text = UnitySingleton<DataManager>.Instance.GetString(actLabelInfo.activeName); //活动名称
        }
    }
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// "Button_Day_N" opens the help for day N. Empty names are ignored.
    /// </summary>
    public void _OnClick(string btnName)
    {
        if (string.IsNullOrEmpty(btnName))
        {
            return;
        }
        if (btnName.StartsWith("Button_Day_"))
        {
            ShowHelp(int.Parse(btnName.Replace("Button_Day_", string.Empty)));
        }
    }
    //根据编号打开 编号帮助
    public void ShowHelp(int day)
    {
        if (getHelpNum.ContainsKey(day))
        {
            UnitySingleton<UIManager>.Instance.ShowHelp(getHelpNum[day], 100242, NGUIText.Alignment.Left);
        }
    }
}

public class UIWeekActivity : MonoBehaviour
{
    #region 控件
    private const int maxItemNum = 7;   //时间列表 每日开启数量

    private bool bInit;

    private UIPanel panelWA;
    private UIMyWrapContent uiWrapWA;
    private UIScrollView uiScrollViewWA;
    private Transform select;
    private UILabel labState;

    private Item_ActShow[] item_ActShow = new Item_ActShow[maxItemNum];

    private List<ActShowList> showList = new List<ActShowList>();

    #endregion

    #region 内置函数
    /// <summary>
    /// Row objects are named Item_Active0 to Item_Active6, matching the array index directly. The
    /// wrap list is initialised before its item callback is set.
    /// </summary>
    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        panelWA = transform.FindChild("MyScrollView").GetComponent<UIPanel>();
        uiWrapWA = transform.FindChild("MyScrollView/Panel_IA").GetComponent<UIMyWrapContent>();
        uiScrollViewWA = transform.FindChild("MyScrollView").GetComponent<UIScrollView>();
        select = transform.FindChild("Spr_Select");
        for(int i =0; i< maxItemNum;i++)
        {
            item_ActShow[i] = uiWrapWA.transform.FindChild("Item_Active" + i).GetComponent<Item_ActShow>();
        }
        uiWrapWA.InitThis();
        uiWrapWA.onInitializeItem = OnInitializeItem;
    }
    /// <summary>
    /// Does nothing until Init has run, and also does nothing while the list has seven or fewer
    /// rows, since those all fit without recycling. Otherwise the row slot comes from the object
    /// name, and the absolute realIndex picks the list entry. Indices past the end hide the row.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (showList.Count < 8 || !bInit)
        {
            return;
        } 
        if (go.name.StartsWith("Item_Active"))
        {
            int itemSlot = 0;
            int.TryParse(go.name.Replace("Item_Active", string.Empty),out itemSlot);

            int i = Mathf.Abs(realIndex);
            if (i > showList.Count - 1)
            {
                item_ActShow[itemSlot].Hide();
                return;
            }
            item_ActShow[itemSlot].SetData(showList[i]);
        }
    }
    /// <summary>
    /// An empty list leaves the rows as they were. Rows are spaced by the wrap list's itemSize.
    /// With more than seven entries the first seven are filled and scrolling recycles them;
    /// otherwise unused rows are hidden. Both paths reset the scroll position.
    /// </summary>
    public void ShowUIListData()
    {
        if (showList.Count == 0)
        {
            return;
        }     
        if (showList.Count > maxItemNum)
        {
            uiWrapWA.maxIndex = 0;
            uiWrapWA.minIndex = 1 - showList.Count;
            for (int i = 0; i < maxItemNum; i++)
            {
                item_ActShow[i].gameObject.SetActive(true);
                item_ActShow[i].transform.localPosition = new Vector3(0, -uiWrapWA.itemSize * i, 0);
                item_ActShow[i].SetData(showList[i]);
            }
            uiScrollViewWA.ResetPosition();
        }
        else
        {
            uiWrapWA.minIndex = 1 - showList.Count;
            for (int i = 0; i < maxItemNum; i++)
            {
                item_ActShow[i].transform.localPosition = new Vector3(0, -uiWrapWA.itemSize * i, 0);
                if (i >= showList.Count)
                {
                    item_ActShow[i].Hide();
                }
                else
                {
                    item_ActShow[i].SetData(showList[i]);
                }
            }
            uiScrollViewWA.ResetPosition();
        }
    }
    #endregion

    #region show
    public void Show()
    {
        Init();
        SelectPos();
        // This is the config's own list, and Sort orders it in place, so the config list is
        // reordered too.
        showList = UnitySingleton<DataManager>.Instance.miscConfig.actLists;
        showList.Sort(sortList);
        ShowUIListData();
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Sorts by sortIndex in ascending order, and equal values compare as equal.
    /// </summary>
    int sortList(ActShowList ASLa,ActShowList ASLb)
    {
        if(ASLa.sortIndex < ASLb.sortIndex)
        {
            return -1;
        }
        if(ASLa.sortIndex == ASLb.sortIndex)
        {
            return 0;
        }
        return 1;
    }
    //查询是周几
    private void SelectPos()
    {
        System.DateTime nowDt = Helper.GetServerUTCTime();
        int x = nowDt.DayOfWeek == System.DayOfWeek.Sunday ? 7 : (int)nowDt.DayOfWeek;
        select.localPosition = new Vector3(-436 + x * 124.7f, 19, 0);
    }

    public void HideUI()
    {
        this.gameObject.SetActive(false);
    }
    #endregion
}
