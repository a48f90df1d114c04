/*
 * Shows a points screen with two separately scrolling lists, awards and activities, each backed by
 * five pooled item views in a UIMyWrapContent panel. ShowUI binds the widgets once, takes both
 * lists from DataManager, sorts them, fills the views and then activates the object. The two
 * OnInitializeItem callbacks rebind views during scrolling when a list has more than five entries.
 * FixedUpdate handles two public static signals: wantShowActID passes an activity ID to the
 * UIBKActiveState child, and IsRefreshUI reruns the same load, sort and fill steps as ShowUI.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 牛牛点灯
/// </summary>
public class UIThesaurus : MonoBehaviour
{
    /// <summary>
    /// Pool sizes; each must match the Item_Award1..5 and Item_Active1..5 children found in Init.
    /// </summary>
    private const int MaxAwardItemNum = 5;
    private const int MaxActiveItemNum = 5;
    private bool bInit;
    private UILabel curCount;
    private UIBKActiveState uiBKAS;
    public static int wantShowActID;
    public static bool IsRefreshUI;
    public static bool HaveRedTip;

    List<MineServerAwardList> showAwardList = new List<MineServerAwardList>();
    private UIPanel uPanelAward;
    private UIScrollView panelViewAward;
    UIMyWrapContent myWrapAward;
    SpringPanel springPAward;
    Item_BKAward[] items_Award = new Item_BKAward[MaxAwardItemNum];


    List<MineServerActiveList> showActiveList = new List<MineServerActiveList>();
    private UIPanel uPanelAct;
    private UIScrollView panelViewAct;
    UIMyWrapContent myWrapAct;
    SpringPanel springPAct;
    Item_BKActive[] items_ActRev = new Item_BKActive[MaxActiveItemNum];

    #region 界面得到
    private void Init()
    {
        // Runs once per instance. Here each wrap and spring is looked up on the UIPanel, and the
        // views are found under the panel's own transform.
        if (bInit) return;
        bInit = true;

        curCount = transform.FindChild("Lab_curCount").GetComponent<UILabel>();
        uiBKAS = transform.FindChild("UIBKActiveState").GetComponent<UIBKActiveState>();

        uPanelAward = transform.FindChild("Panel").GetComponent<UIPanel>();
        panelViewAward = uPanelAward.GetComponent<UIScrollView>();
        myWrapAward = uPanelAward.GetComponent<UIMyWrapContent>();
        myWrapAward.InitThis();
        myWrapAward.onInitializeItem = OnInitializeItemAwa;
        springPAward = uPanelAward.GetComponent<SpringPanel>();

        for (int i = 0; i < MaxAwardItemNum; i++)
        {
            items_Award[i] = uPanelAward.transform.FindChild("Item_Award" + (i + 1)).GetComponent<Item_BKAward>();
        }

        uPanelAct = transform.FindChild("ScrollView").GetComponent<UIPanel>();
        panelViewAct = uPanelAct.GetComponent<UIScrollView>();
        myWrapAct = uPanelAct.GetComponent<UIMyWrapContent>();
        myWrapAct.InitThis();
        myWrapAct.onInitializeItem = OnInitializeItemAct;
        springPAct = uPanelAct.GetComponent<SpringPanel>();

        for (int i = 0; i < MaxActiveItemNum; i++)
        {
            items_ActRev[i] = uPanelAct.transform.FindChild("Item_Active" + (i + 1)).GetComponent<Item_BKActive>();
        }
    }
    #endregion

    #region 数据处理
    /// <summary>
    /// The red tip is on when any award has nState 1; the loop keeps scanning, but the result is
    /// the same.
    /// </summary>
    public static void ChechRedTip()
    {
        HaveRedTip = false;
        var awaList = UnitySingleton<DataManager>.Instance.GetMineAwaredList();
        for (int i = 0; i < awaList.Count; i++)
        {
            if (awaList[i].nState == 1)
            {
                HaveRedTip = true;
            }
        }
    }

    public void ShowUI()
    {
        Init();

        SetBaseData();

        // Sorting happens after SetBaseData so both lists are ordered before the views are filled.
        showAwardList.Sort(SortAward);
        showActiveList.Sort(SortActive);

        ShowAwardListData();
        ShowActiveListData();

        // The object is activated only after the views are filled.
        gameObject.SetActive(true);
    }

    private void SetBaseData()
    {
        int CPoint = UnitySingleton<DataManager>.Instance.CurAllPoint;
        curCount.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900185), CPoint.ToString());

        // Both fields take DataManager's lists by reference, so the sorts in ShowUI and
        // FixedUpdate reorder those shared lists in place.
        showAwardList = UnitySingleton<DataManager>.Instance.mineAwardList;

        showActiveList = UnitySingleton<DataManager>.Instance.mineActList;

    }

    //receAwd
    private void ShowAwardListData()
    {
        // With more than five awards, realIndex spans 0 down to 1 - count, e.g. -7 for 8 awards,
        // and OnInitializeItemAwa maps Mathf.Abs(realIndex) to the list index.
        if (showAwardList.Count > MaxAwardItemNum)
        {
            myWrapAward.maxIndex = 0;
            myWrapAward.minIndex = 1 - showAwardList.Count;
            for (int i = 0; i < MaxAwardItemNum; i++)
            {
                items_Award[i].gameObject.SetActive(true);
                items_Award[i].SetData(showAwardList[i]);
                items_Award[i].transform.localPosition = new Vector3(0, -myWrapAward.itemSize * i, 0);
            }
        }
        else
        {
            myWrapAward.minIndex = 1 - showAwardList.Count;
            for (int i = 0; i < MaxAwardItemNum; i++)
            {
                items_Award[i].transform.localPosition = new Vector3(0, -myWrapAward.itemSize * i, 0);
                if (i >= showAwardList.Count)
                {
                    items_Award[i].Hide();
                }
                else
                {
                    items_Award[i].SetData(showAwardList[i]);
                }
            }
        }
        // Stops spring motion and resets scroll position and clip offset so the list starts at the
        // top after each refill.
        springPAward.enabled = false;
        panelViewAward.ResetPosition();
        uPanelAward.transform.localPosition = new Vector3(291, 201);
        uPanelAward.clipOffset = Vector2.zero;
    }
    private void OnInitializeItemAwa(GameObject go, int wrapIndex, int realIndex)
    {
        // Rebinds only when the list is larger than the pool. The view number comes from the name
        // (Item_Award4 maps to items_Award[3]), and positive indices, which lie before the first
        // award, hide the view.
        if (showAwardList.Count < (MaxAwardItemNum + 1) || !bInit) return;
        if (go.name.StartsWith("Item_Award"))
        {
            int ItemIndex = 0;
            int.TryParse(go.name.Replace("Item_Award", string.Empty), out ItemIndex);
            if (realIndex > 0)
            {
                items_Award[ItemIndex - 1].gameObject.SetActive(false);
                return;
            }

            int tempReIndex = Mathf.Abs(realIndex);
            if (showAwardList.Count > tempReIndex)
            {
                items_Award[ItemIndex - 1].SetData(showAwardList[tempReIndex]);
            }
        }
    }

    //activeRev
    private void ShowActiveListData()
    {
        // Same wrap scheme as the award list, sized by showActiveList.
        if (showActiveList.Count > MaxActiveItemNum)
        {
            myWrapAct.maxIndex = 0;
            myWrapAct.minIndex = 1 - showActiveList.Count;
            for (int i = 0; i < MaxActiveItemNum; i++)
            {
                items_ActRev[i].gameObject.SetActive(true);
                items_ActRev[i].SetData(showActiveList[i]);
                items_ActRev[i].transform.localPosition = new Vector3(0, -myWrapAct.itemSize * i, 0);
            }
        }
        else
        {
            myWrapAct.minIndex = 1 - showActiveList.Count;
            for (int i = 0; i < MaxActiveItemNum; i++)
            {
                items_ActRev[i].transform.localPosition = new Vector3(0, -myWrapAct.itemSize * i, 0);
                if (i >= showActiveList.Count)
                {
                    items_ActRev[i].Hide();
                }
                else
                {
                    items_ActRev[i].SetData(showActiveList[i]);
                }
            }
        }
        springPAct.enabled = false;
        panelViewAct.ResetPosition();
        uPanelAct.transform.localPosition = new Vector3(-369, 192);
        uPanelAct.clipOffset = Vector2.zero;
    }
    private void OnInitializeItemAct(GameObject go, int wrapIndex, int realIndex)
    {
        // Same rebinding as OnInitializeItemAwa for the activity pool, using the Item_Active name
        // prefix.
        if (showActiveList.Count < (MaxActiveItemNum + 1) || !bInit) return;
        if (go.name.StartsWith("Item_Active"))
        {
            int ItemIndex = 0;
            int.TryParse(go.name.Replace("Item_Active", string.Empty), out ItemIndex);
            if (realIndex > 0)
            {
                items_ActRev[ItemIndex - 1].gameObject.SetActive(false);
                return;
            }

            int tempReIndex = Mathf.Abs(realIndex);
            if (showActiveList.Count > tempReIndex)
            {
                items_ActRev[ItemIndex - 1].SetData(showActiveList[tempReIndex]);
            }
        }
    }

    #endregion

    #region 其他界面调用
    public void ShowHelp()
    {
        UnitySingleton<UIManager>.Instance.ShowHelp(950499, 100242, NGUIText.Alignment.Left);//help
    }
    #region 排序
    /// <summary>
    /// Unfinished activities (curSWVal below nPerCount) come before finished ones, and each group
    /// is ordered by ascending nActID; e.g. unfinished ID 7 comes before finished ID 2.
    /// </summary>
    private int SortActive(MineServerActiveList MAa, MineServerActiveList MAb)
    {
        //curSWVal<nPerCount 去按ID排序 未完成
        if (MAa.curSWVal < MAa.nPerCount && MAb.curSWVal < MAb.nPerCount)
        {
            return MAa.nActID >= MAb.nActID ? 1 : -1;
        }
        else if (MAa.curSWVal < MAa.nPerCount && MAb.curSWVal >= MAb.nPerCount)
        {
            return -1;
        }
        else if (MAa.curSWVal >= MAa.nPerCount && MAb.curSWVal >= MAb.nPerCount)
        {
            return MAa.nActID >= MAb.nActID ? 1 : -1;
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// Awards with nState 1 come first, then nState 0, then nState 2, each group by ascending
    /// nNeedCount; e.g. a state-0 award needing 10 sorts after a state-1 award needing 50.
    /// </summary>
    private int SortAward(MineServerAwardList MSWa, MineServerAwardList MSWb)
    {
        if (MSWa.nState == 1 && MSWb.nState == 1)
        {
            return MSWa.nNeedCount >= MSWb.nNeedCount ? 1 : -1;
        }
        else if (MSWa.nState == 1 && MSWb.nState != 1)
        {
            return -1;
        }
        else if (MSWa.nState == 0 && MSWb.nState == 0)
        {
            return MSWa.nNeedCount >= MSWb.nNeedCount ? 1 : -1;
        }
        else if (MSWa.nState == 0 && MSWb.nState > 1)
        {
            return -1;
        }
        else if (MSWa.nState == 2 && MSWb.nState == 2)
        {
            return MSWa.nNeedCount >= MSWb.nNeedCount ? 1 : -1;
        }
        else
        {
            return 1;
        }
    }
    #endregion
    #endregion

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        // Applied once and then cleared, so the activity panel is updated only for a new request.
        if (wantShowActID > 0)
        {
            uiBKAS.SetUIData(wantShowActID);
            wantShowActID = 0;
        }

        if (IsRefreshUI)
        {
            // The flag is cleared first, then the same load, sort and fill steps as ShowUI run
            // without changing visibility.
            IsRefreshUI = false;
            SetBaseData();
            showAwardList.Sort(SortAward);
            showActiveList.Sort(SortActive);

            ShowAwardListData();
            ShowActiveListData();
        }
    }
}
