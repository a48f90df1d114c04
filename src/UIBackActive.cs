/*
 * Shows the rebate activity list. On Show it caches references once, puts the check mark under the
 * active tab, sorts the DataManager list in place and lays out six pooled item slots, which the
 * wrap content then recycles while scrolling. Other code can read or set the static Backtype,
 * bRefresh and HaveRedTip. bRefresh is polled every FixedUpdate, while HaveRedTip changes only
 * when CheckHaveRedTip is called. Tab clicks switch Backtype and ask each slot to refresh itself,
 * with no re-sort or new layout. Init must run before anything touches the cached references, and
 * Show makes sure of this.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIBackActive : MonoBehaviour {

    /// <summary>
    /// Number of pooled slots. Init looks them up by name, so Panel must have children
    /// Item_ActBack1 through Item_ActBack6.
    /// </summary>
    const int MaxItemNum = 6;
    UIMyWrapContent uiWrapSe;
    private UIScrollView uiScrollViewSe;
    private UIPanel panelSe;//下面的panel
    private SpringPanel springP;//滑动放缩组件

    Transform check;
    Transform btnChoice1;
    Transform btnChoice2;
    GameObject objLabNo;

    bool bInit = false;

    Item_ActBack[] item_ActBack = new Item_ActBack[MaxItemNum];

    List<_BackSInfo> showList = new List<_BackSInfo>();
    public static int Backtype = 0;          //消耗的钱得类型
    public static int BackEnumID = 0;
    public static bool bRefresh = false;     //某个活动领完了，需要刷新
    public static bool HaveRedTip = false;
    public static void CheckHaveRedTip()
    {
        // The flag becomes true when at least one non-null entry still has nGemState 0. Only the
        // gem state is checked, not nGoldState, and an empty list leaves the flag false.
        HaveRedTip = false;
        for (int i = 0; i < UnitySingleton<DataManager>.Instance.MyBackSData.Count; i++)
        {
            _BackSInfo BSInfo = UnitySingleton<DataManager>.Instance.MyBackSData[i];
            if (BSInfo != null && BSInfo.nGemState == 0)
            {
                HaveRedTip = true;
                break;
            }
        }
    }   
    
    void Init()
    {
        // Lookups run once per component, and later Show calls reuse the cached references.
        if (bInit)
            return;
        bInit = true;

        uiWrapSe = transform.FindChild("Panel").GetComponent<UIMyWrapContent>();
        uiScrollViewSe = transform.FindChild("Panel").GetComponent<UIScrollView>();
        panelSe = transform.FindChild("Panel").GetComponent<UIPanel>();
        springP = transform.FindChild("Panel").GetComponent<SpringPanel>();
        check = transform.FindChild("ChoiceType");
        btnChoice1 = transform.FindChild("btn_Choice1");
        btnChoice2 = transform.FindChild("btn_Choice2");
        objLabNo = transform.FindChild("Frame/_Lab_no").gameObject;

        for (int i = 0; i < MaxItemNum; i++)
        {
            item_ActBack[i] = panelSe.transform.FindChild("Item_ActBack" + (i + 1).ToString()).GetComponent<Item_ActBack>();
        }
        uiWrapSe.InitThis();
        uiWrapSe.onInitializeItem = OnInitializeItem;
    }
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)   //拖动下面的json表
    {
        if (go.name.StartsWith("Item_ActBack"))
        {
            // The slot comes from the numeric suffix of the object name, so Item_ActBack3 maps to
            // item_ActBack[2].
            int _tmpindex = 0;
            int.TryParse(go.name.Replace("Item_ActBack", string.Empty), out _tmpindex);
            // realIndex runs from 0 down to 1 - Count because of the range set in _ShowBackInfo,
            // so Mathf.Abs turns it into a list index. With 10 entries, realIndex -7 shows
            // showList[7]. Indices past the end hide the slot.
            int _tmprealindex = Mathf.Abs(realIndex);
            if (_tmprealindex > showList.Count - 1)
            {
                item_ActBack[_tmpindex - 1].Hide();
                return;
            }
            item_ActBack[_tmpindex - 1].SetData(showList[_tmprealindex]);
        }
    }

    public void Show()
    {
        Init();
        // Every Show goes back to the first tab (type 1), whatever tab was active when the panel
        // was last hidden.
        if (Backtype != 1)
        {
            Backtype = 1;
        }
        CheckPos();
        ShowBackInfo();
        gameObject.SetActive(true);
    }

    void CheckPos()
    {
        if (Backtype == 1)
        {
            check.parent = btnChoice1;
        }
        else
        {
            check.parent = btnChoice2;
        }
        // The check mark is reparented to the active button and then given a fixed local offset
        // and unit scale, because setting Transform.parent keeps the old world position.
        check.transform.localPosition = new Vector3(-113, 0, 0);
        check.transform.localScale = Vector3.one;
    }

    void ShowBackInfo()
    {
        showList = null;     //初始化
        // showList is the same list object as DataManager.MyBackSData, so the Sort below reorders
        // the shared data.
        showList = UnitySingleton<DataManager>.Instance.MyBackSData;
        
        // With no entries the empty-state label replaces the scroll panel, and no layout is done.
        if (showList.Count <= 0)
        {
            objLabNo.SetActive(true);
            panelSe.gameObject.SetActive(false);
        }
        else
        {
            objLabNo.SetActive(false);
            panelSe.gameObject.SetActive(true);
            if (Backtype == 1)
            {
                showList.Sort((a, b) => CompareGem(a, b));
            }
            else
            {
                showList.Sort((a, b) => CompareGold(a, b));
            }

            _ShowBackInfo();
        }
    }

    void _ShowBackInfo()
    {
        // Indices run from 1 - Count up to 0, one per entry. For 10 entries that is -9 to 0.
        uiWrapSe.minIndex = 1 - showList.Count;    //因为是之前正数minindex是120   x轴从下往上为正数   y轴从左往右为负
        if (showList.Count > MaxItemNum)
        {
            uiWrapSe.maxIndex = 0;
            uiWrapSe.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; i++)
            {
                item_ActBack[i].gameObject.SetActive(true);
                item_ActBack[i].SetData(showList[i]);
                // Slots are stacked 117 units apart, going down from y 0: slot 0 is at 0 and slot
                // 5 at -585.
                item_ActBack[i].transform.localPosition = new Vector3(0, 0 - i * 117);
            }
        }
        else
        {
            uiWrapSe.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; i++)
            {
                item_ActBack[i].transform.localPosition = new Vector3(0, 0 - i * 117);
                // With six or fewer entries the extra slots are hidden. For example, with 4
                // entries slots 4 and 5 are hidden.
                if (i >= showList.Count)
                {
                    item_ActBack[i].Hide();
                    continue;
                }
                item_ActBack[i].SetData(showList[i]);
            }
        }
        // The spring is turned off before the reset so a running spring animation cannot pull the
        // panel away from the position set below.
        springP.enabled = false;
        uiScrollViewSe.ResetPosition();//复位
        panelSe.transform.localPosition = new Vector3(-3, 218, 0);
        panelSe.clipOffset = Vector2.zero;

    }

    /// <summary>
    /// Claimable (state 0) before claimed (state 1), and among claimable the higher nID first. Equal
    /// items return 0, so their order depends on the sort.
    /// </summary>
    int CompareGem(_BackSInfo a, _BackSInfo b)
    {
        if (a.nGemState == 0 && b.nGemState == 1)    //领取位的时候需要优先显示
        {
            return -1;
        }
        if (a.nGemState == 1 && b.nGemState == 0)
        {
            return 1;
        }
        if (a.nGemState == 0 && b.nGemState == 0)
        {
            return b.nID.CompareTo(a.nID);
        }
        else
            return 0;
    }
    /// <summary>
    /// Same ordering as CompareGem, but it uses nGoldState for the second tab.
    /// </summary>
    int CompareGold(_BackSInfo a, _BackSInfo b)
    {
        if (a.nGoldState == 0 && b.nGoldState == 1)    //领取位的时候需要优先显示
        {
            return -1;
        }
        if (a.nGoldState == 1 && b.nGoldState == 0)
        {
            return 1;
        }
        if (a.nGoldState == 0 && b.nGoldState == 0)
        {
            return b.nID.CompareTo(a.nID);
        }
        else
            return 0;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "btn_Choice1":
                // Clicking the tab that is already active does nothing.
                if (Backtype != 1)
                {
                    Backtype = 1;
                    CheckPos();
                    UpdateShowList();
                }
                break;
            case "btn_Choice2":
                if (Backtype != 2)
                {
                    Backtype = 2;
                    CheckPos();
                    UpdateShowList();
                }
                break;
            case "ObjHelp":
                UnitySingleton<UIManager>.Instance.ShowHelp(106007, 100242);//ShowHelp(tipId, _RuleTitleId);系统提示：回馈活动
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 切换了活动消耗货币类型后的刷新
    /// </summary>
    void UpdateShowList()
    {
        // This only re-reads the shared list and calls UpdateData on every slot. Nothing is
        // sorted, hidden or repositioned here, so the order stays the one made by the last
        // ShowBackInfo.
        showList = UnitySingleton<DataManager>.Instance.MyBackSData;
        for (int i = 0; i < MaxItemNum; i++)
        {
            item_ActBack[i].UpdateData();
        }
    }

    void FixedUpdate()
    {
        if (bRefresh)
        {
            // The flag is cleared before the refresh, so each request causes one refresh.
            bRefresh = false;
            UpdateShowList();
        }
    }
}
