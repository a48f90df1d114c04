/*
 * Sub-panel for appointing a trade-war official. Show records the job type, looks up that job's
 * current officer, loads the member list from GetTradeMemberWithOutMain, sorts it and binds it to
 * six reusable rows in a wrap content. The job and officer IDs are passed to every row, and Hide
 * resets both to 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class UITradeWarAppoint : MonoBehaviour {
    private const int MaxItemNum = 6;
    private bool bInit;

    private UIScrollView panelView;
    private UIMyWrapContent myWrap;
    private SpringPanel springP;

    Item_TWAppM[] items = new Item_TWAppM[MaxItemNum];
    private int NowOffcialJobID = 0;
    private uint ThisOfficalPlayerID = 0;
    private List<TradeMemberInfo> showList;

    void InitComponent() {
        if (bInit)
            return;
        bInit = true;

        panelView = transform.FindChild("Panel").GetComponent<UIScrollView>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        springP = panelView.GetComponent<SpringPanel>();
        for (int i = 0; i < MaxItemNum; ++i)
        {
            items[i] = panelView.transform.FindChild("Item_TradeOM" + (i + 1)).GetComponent<Item_TWAppM>();
        }

        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;
    }

    public void Show(int OffcialJobID = 0) {
        InitComponent();
        gameObject.SetActive(true);
        NowOffcialJobID = OffcialJobID;
        ThisOfficalPlayerID = UnitySingleton<TradeManager>.Instance.GetOffcialPlayerIDByType((uint)NowOffcialJobID);
        showList = UnitySingleton<TradeManager>.Instance.GetTradeMemberWithOutMain();
        showList.Sort(SortShow);
        ShowUIListData();
    }

    public void Hide() {
        NowOffcialJobID = 0;
        ThisOfficalPlayerID = 0;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Puts the job's current officer first when there is one, then orders by laskWeekContribute,
    /// highest first. With no officer, contribution alone decides, so 50 goes before 20.
    /// </summary>
    int SortShow(TradeMemberInfo ta, TradeMemberInfo tb)
    {
        if (ThisOfficalPlayerID == 0)
        {
            if (ta.laskWeekContribute > tb.laskWeekContribute)
                return -1;
            else if (ta.laskWeekContribute == tb.laskWeekContribute)
                return 0;
            else
                return 1;
        }
        else
        {
            if (ta.roleid == ThisOfficalPlayerID && tb.roleid != ThisOfficalPlayerID)
                return -1;
            else if (ta.roleid != ThisOfficalPlayerID && tb.roleid == ThisOfficalPlayerID)
                return 1;
            else
            {
                if (ta.laskWeekContribute > tb.laskWeekContribute)
                    return -1;
                else if (ta.laskWeekContribute == tb.laskWeekContribute)
                    return 0;
                else
                    return 1;
            }
        }
    }

    /// <summary>
    /// minIndex is 1 minus the count, so 9 members give real indices 0 to -8. With more than six
    /// members the wrap is enabled, and all rows are reactivated and bound to the first six
    /// entries. Otherwise rows past the count are hidden, and the spring panel is switched off
    /// before the scroll position resets.
    /// </summary>
    public void ShowUIListData()
    {
        myWrap.maxIndex = 0;
        myWrap.minIndex = 1 - showList.Count;
        if (showList.Count > MaxItemNum)
        {
            myWrap.enabled = true;
            for (int i = 0; i < MaxItemNum; ++i)
            {
                items[i].gameObject.SetActive(true);
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i);
                items[i].SetData(showList[i], NowOffcialJobID, ThisOfficalPlayerID);
            }

            panelView.ResetPosition();
        }
        else
        {
            for (int i = 0; i < MaxItemNum; ++i)
            {
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i);
                if (i >= showList.Count)
                {
                    items[i].Hide();
                    continue;
                }
                items[i].SetData(showList[i], NowOffcialJobID, ThisOfficalPlayerID);
            }

            springP.enabled = false ;
            panelView.ResetPosition();
        }
    }


    /// <summary>
    /// Acts only after initialization with seven or more members. The digit in the Item_TradeOM
    /// name picks the row, and a positive realIndex hides it. Otherwise the absolute realIndex is
    /// the list index, and an out-of-range index leaves the row unchanged.
    /// </summary>
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (showList.Count < MaxItemNum + 1 || !bInit)
            return;
        if (go.name.StartsWith("Item_TradeOM"))
        {
            int pos = 0;
            int.TryParse(go.name.Replace("Item_TradeOM", string.Empty), out pos);
            if (realIndex > 0)
            {
                items[pos -1].gameObject.SetActive(false);
                return;
            }
            int realPos = Mathf.Abs(realIndex);
            if (showList.Count > realPos)
            {
                items[pos - 1].SetData(showList[realPos], NowOffcialJobID, ThisOfficalPlayerID);
            }
        }
    }
}
