/*
 * Shows the successive-occupation battle rewards through five reusable rows inside a wrap content.
 * Show activates the panel, looks up children once, stores the world level, fetches the list and
 * lays out the rows. When the list is longer than five, the wrap content scrolls and
 * OnInitializeItem refills each recycled row from the entry at the absolute value of its real
 * index. Shorter lists hide the unused rows. RefreshItem and ShowAllotUI forward to the rows and
 * to the allot sub-panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UITradeBattleReward :MonoBehaviour
{
    /// <summary>
    /// Number of row objects, named "Item_Reward_1" to "Item_Reward_5". A list longer than this
    /// switches to recycling.
    /// </summary>
    private const int MaxItemNum = 5;
    private bool bInit = false;
    private UIBattleAllot uiBA = null;

    private int myWorldLv=0;
    private List<TradeBattleSuccessiveOccupation> showList = new List<TradeBattleSuccessiveOccupation>();
    private UIScrollView panelView =null;
    private UIMyWrapContent myWrap = null;
    private Item_TradeBattleR[] items = new Item_TradeBattleR[MaxItemNum];
    private SpringPanel springP;

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        panelView = transform.FindChild("PanelView").GetComponent<UIScrollView>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        myWrap.InitThis();
        // Registers the refill callback so recycled rows get new data as they scroll.
        myWrap.onInitializeItem = OnInitializeItem;
        springP = myWrap.GetComponent<SpringPanel>();
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i] = panelView.transform.FindChild("Item_Reward_" + (i + 1)).GetComponent<Item_TradeBattleR>();
        }
        uiBA = transform.FindChild("UIPanelAllot").GetComponent<UIBattleAllot>();
    }

    public void Show(int wLv)
    {
        gameObject.SetActive(true);
        InitComponent();
        myWorldLv = wLv;

        showList = UnitySingleton<TradeManager>.Instance.GetBattleSuccessiveReward();
        ShowUIListData();
    }

    public void Hide()
    {
        // uiBA stays null until InitComponent runs, so a Hide before any Show only deactivates the
        // panel.
        if(uiBA != null)
        {
            uiBA.Hide();
        }
        gameObject.SetActive(false);
    }

    public void RefreshItem()
    {
        InitComponent();
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].SetBtnState();
        }
    }

    public void ShowAllotUI()
    {
        InitComponent();
        uiBA.Show();
    }

    void ShowUIListData()
    {
        if (showList.Count > MaxItemNum)
        {
            myWrap.maxIndex = 0;
            // Real indices run from 0 down to 1 - Count. For example, 8 entries give max 0 and min
            // -7.
            myWrap.minIndex = (1 - showList.Count);

            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                items[i].SetData(myWorldLv, showList[i].Times, showList[i].RewardType);
                // Each row sits itemSize below the previous one, starting at 0.
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
            }
            panelView.ResetPosition();
        }
        else
        {
            // All five rows get their positions reset, including those hidden because the list is
            // shorter.
            myWrap.minIndex = (1 - showList.Count);
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                if (i >= showList.Count)
                {
                    items[i].Hide();
                }
                else
                {
                    items[i].SetData(myWorldLv, showList[i].Times, showList[i].RewardType);
                }
            }
            panelView.ResetPosition();
        }
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Refilling is needed only when rows recycle, which means six or more entries, and only
        // after the components exist.
        if (showList.Count < (MaxItemNum + 1) || bInit == false)
            return;
        if (go.name.StartsWith("Item_Reward_"))
        {
            int skillIndex = 0;
            // The row number comes from the name suffix; for example, "Item_Reward_3" gives 3 and
            // so items[2].
            int.TryParse(go.name.Replace("Item_Reward_", string.Empty), out skillIndex);
            // Positive real indices lie before the first entry, so that row is hidden.
            if (realIndex > 0)
            {
                items[skillIndex - 1].gameObject.SetActive(false);
                return;
            }

            // Entries go downward as negative real indices; for example, realIndex -6 maps to
            // entry 6. An index past the list end leaves the row unchanged.
            int nRealIndex = Mathf.Abs(realIndex);

            if (showList.Count > nRealIndex)
            {
                items[skillIndex - 1].SetData(myWorldLv, showList[nRealIndex].Times, showList[nRealIndex].RewardType);
            }
        }
    }
}
