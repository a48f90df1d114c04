/********************************************************************
	filename: 	UIWingSystemJP.cs
	created:	2017/04/25
	
	purpose:	神翼进阶界面
*********************************************************************/

using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scrolling list of wing soul entries drawn with five reused Item_WingSoul rows inside a wrap
/// content. Other code sets the static fields below to ask for refreshes, and FixedUpdate carries
/// them out on its next step.
/// </summary>
public  class UIWingSystemJP : MonoBehaviour
{
    /// <summary>
    /// Number of pooled rows. Child objects Item_WingJP_1 to Item_WingJP_5 must exist under
    /// UIPanel_JP.
    /// </summary>
    private const int MaxItemNum =5;
    private bool bInit = false;
    /// <summary>
    /// Written by CheckJPRed and read by UIWingSystemUpgrade.ShowRed to show or hide the red dot.
    /// </summary>
    public static bool HaveRedTip = false;
    /// <summary>
    /// A nonzero soul ID asks FixedUpdate to refresh the rows for that ID once. FixedUpdate then
    /// sets it back to 0, so 0 means no request is pending.
    /// </summary>
    public static uint CurRefreshSoulID = 0;
    public static bool bRefreshRed = false;

    UIScrollView panelView;
    UIPanel uiPanel;
    UIMyWrapContent myWrap;
    SpringPanel springP;
    List<WingSoulInfo> showList = new List<WingSoulInfo>();
    Item_WingSoul[] items = new Item_WingSoul[MaxItemNum];

    /// <summary>
    /// Sets HaveRedTip as soon as one soul entry is both below its MaxUseNum and has at least
    /// StuffCount of its Stuffid goods owned, then stops searching. When there is no main player
    /// the flag stays false.
    /// </summary>
    public static void CheckJPRed()
    {
        HaveRedTip = false;
        var dataList = UnitySingleton<DataManager>.Instance.GetWingSoulList();
        Player mainP = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (mainP == null)
        {
            return;
        }
        for (int i = 0; i < dataList.Count; i++)
        {
            UInt32 curNum = mainP.GetWingSoulUseNum(dataList[i].SoulID);
            if (curNum >= dataList[i].MaxUseNum)
            {
                continue;
            }
            UInt32 ownGoodNum = mainP.GetSameGoodsNum(dataList[i].Stuffid);
            if (ownGoodNum >= dataList[i].StuffCount)
            {
                HaveRedTip = true;
                return;
            }
        }
    }

    /// <summary>
    /// Returns before InitComponent has run, because until then the items slots are still null.
    /// </summary>
    public void RefreshRed()
    {
        if (!bInit)
        {
            return;
        }
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].RefreshBySelf();
        }
    }

    /// <summary>
    /// Must run before any method uses items, myWrap or panelView, so Show calls it first. The
    /// onInitializeItem hook is attached after InitThis.
    /// </summary>
    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        panelView = this.transform.FindChild("UIPanel_JP").GetComponent<UIScrollView>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        uiPanel = panelView.GetComponent<UIPanel>();
        myWrap.InitThis();
        myWrap.onInitializeItem = this.OnInitializeItem;
        springP = panelView.GetComponent<SpringPanel>();
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i] = panelView.transform.FindChild("Item_WingJP_" + (i + 1).ToString()).GetComponent<Item_WingSoul>();
        }
    }

    public void Show()
    {
        InitComponent();

        showList = null;
        showList = UnitySingleton<DataManager>.Instance.GetWingSoulList();
        ShowUIListData();
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Places the rows top to bottom, itemSize apart, and fills them starting at showItemPos.
    /// minIndex = 1 - Count and maxIndex 0 limit the wrap to real indices -(Count-1)..0. For
    /// example, 8 entries give -7..0, which OnInitializeItem maps to list positions 7..0.
    /// </summary>
    void ShowUIListData(int showItemPos = 0)
    {
        myWrap.maxIndex = 0;
        myWrap.minIndex = 1 - showList.Count;

        // With more entries than rows, all five rows stay active and the wrap content recycles
        // them as the list scrolls.
        if (showList.Count > MaxItemNum)
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                if (i + showItemPos >= showList.Count)
                {
                    continue;
                }
                items[i].SetData(showList[i + showItemPos]);
            }
            panelView.ResetPosition();
        }
        else
        {
            // With five or fewer entries no recycling is needed, so the unused rows are hidden.
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                if (i >= showList.Count)
                {
                    items[i].Hide();
                    continue;
                }
                items[i].SetData(showList[i]);
            }
            panelView.ResetPosition();
        }
        // Resets the panel offset and clip and turns off SpringPanel, so each Show starts the list
        // at the top without a spring animation.
        this.uiPanel.transform.localPosition = new Vector3(2f, 94f, 0);
        this.uiPanel.clipOffset = Vector2.zero;
        this.springP.enabled = false;
    }

    /// <summary>
    /// Wrap callback. It only acts when the list has more than five entries, matching the recycling
    /// branch. The row's slot comes from its name suffix, e.g. Item_WingJP_3 maps to items[2].
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (showList.Count < (MaxItemNum + 1) || !bInit)
        {
            return;
        }
        if (go.name.StartsWith("Item_WingJP_"))
        {
            int pos = 0;
            int.TryParse(go.name.Replace("Item_WingJP_", string.Empty), out pos);
            int showIndex = realIndex;
            // A positive real index lies above the first entry, so that row is hidden.
            if (showIndex > 0)
            {
                items[pos - 1].gameObject.SetActive(false);
                return;
            }
            // Real index -k maps to showList[k].
            showIndex = Mathf.Abs(showIndex);
            if (showList.Count > showIndex)
            {
                items[pos - 1].SetData(showList[showIndex]);
            }
        }
    }

    /// <summary>
    /// Handles the static requests once per physics step. Each flag is cleared here, so each
    /// request runs only once.
    /// </summary>
    void FixedUpdate()
    {
        if (CurRefreshSoulID > 0 && bInit)
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].RefreshByID(CurRefreshSoulID);
            }
            CurRefreshSoulID = 0;
        }
        if (bRefreshRed)
        {
            bRefreshRed = false;

            RefreshRed();
        }
    }
}
