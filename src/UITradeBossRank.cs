/*
 * Fills a scrolling rank list from an array of TradeBossRankInfo using six reusable row objects.
 * SetData copies the array. For type 1 it also sorts by score, highest first, and assigns ranks in
 * which tied scores share a rank. With more than six rows, the wrap content recycles rows through
 * OnInitializeItem, which maps non-positive realIndex values to list positions, and FixedUpdate
 * forces one wrap pass after such a fill. GetMyRank looks up the local player's rank in the
 * current list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UITradeBossRank : MonoBehaviour
{
    /// <summary>
    /// Six row objects that the wrap content repositions and refills as the list scrolls.
    /// </summary>
    ITem_TradeRank[] itemRanks = new ITem_TradeRank[MaxItemNum];

    const int MaxItemNum = 6;

    UIMyWrapContent myWrap;

    UIScrollView panelView;

    Transform tranCheck;
    List<TradeBossRankInfo> showList = new List<TradeBossRankInfo>();

    bool isPlayerData = false;

    bool bInit = false;

    bool bRefreshData = false;

    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        panelView = transform.FindChild("Panel_Rank").GetComponent<UIScrollView>();
        myWrap = panelView.transform.FindChild("Wrap").GetComponent<UIMyWrapContent>();
        myWrap.onInitializeItem = OnInitializeItem;
        myWrap.InitThis();
        tranCheck = transform.FindChild("Toggles/tranCheck");
        for (int i = 0; i < MaxItemNum; i++)
        {
            itemRanks[i] = myWrap.transform.FindChild("Item_Rank" + (i + 1)).GetComponent<ITem_TradeRank>();
        }
    }

    public void SetData(TradeBossRankInfo[] tbrs, int sType)
    {
        InitComponent();
        // The toggle marker moves 193 units per type: sType 1 puts it at x 0, sType 2 at x 193.
        tranCheck.localPosition = new Vector3((sType - 1) * 193, 0, 0);
        isPlayerData = sType == 1 ? true : false;
        if (tbrs == null)
        {
            ShowRankEmpty();
            return;
        }

        showList.Clear();
        for (int i = 0; i < tbrs.Length; i++)
        {
            showList.Add(tbrs[i]);
        }

        if (sType == 1)
        {
            showList.Sort(SortRank);
            ChangeTMeberRank();
        }

        ShowRankInfo();
    }

    void ShowRankEmpty()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            itemRanks[i].Hide();
        }
    }

    /// <summary>
    /// Works on the sorted list. A lower score takes rank i+1; an equal score keeps the previous
    /// rank. Example: scores 90, 90, 70 give ranks 1, 1, 3. Only sType 1 calls this; other types
    /// keep the ranks from the array.
    /// </summary>
    void ChangeTMeberRank()
    {
        int CompRank = 1;
        uint compStore = 0;
        for (int i = 0; i < showList.Count; i++)
        {
            if (i == 0)
            {
                compStore = showList[i].score;
                showList[i].rank = CompRank;
            }
            else
            {
                if (showList[i].score < compStore)
                {
                    compStore = showList[i].score;
                    CompRank = i + 1;
                    showList[i].rank = CompRank;
                }
                else if(showList[i].score == compStore)
                {
                    showList[i].rank = CompRank;
                }
            }
        }
    }

    int SortRank(TradeBossRankInfo tbrA, TradeBossRankInfo tbrB)
    {
        if (tbrA.score > tbrB.score)
        {
            return -1;
        }
        else if (tbrA.score < tbrB.score)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Returns 0 when the local player is not in showList.
    /// </summary>
    public int GetMyRank()
    {
        UInt32 myId = UnitySingleton<PlayerManager>.Instance.MainPlayerID;
        for (int i = 0; i < showList.Count; i++)
        {
            if (showList[i].id == myId)
            {
                return showList[i].rank;
            }
        }
        return 0;
    }

    public void ShowRankInfo()
    {
        InitComponent();

        // Wrap indices run from 0 down to -(Count-1), so list entry n sits at realIndex -n.
        myWrap.minIndex = -showList.Count + 1;

        if (showList.Count > MaxItemNum)
        {
            myWrap.maxIndex = 0;
            for (int i = 0; i < MaxItemNum; ++i)
            {
                itemRanks[i].gameObject.SetActive(true);
                itemRanks[i].transform.localPosition = new Vector3(0, -97 * i, 0);
                itemRanks[i].SetData(showList[i], isPlayerData);
            }

            panelView.ResetPosition();

            // The WrapContentForce call is deferred to the next FixedUpdate.
            bRefreshData = true;
        }
        else
        {
            myWrap.minIndex = -showList.Count + 1;

            for (int i = 0; i < MaxItemNum; ++i)
            {
                itemRanks[i].transform.localPosition = new Vector3(0, -97 * i, 0);

                // Rows past the end of the list are hidden. With six or fewer entries nothing is
                // recycled, because OnInitializeItem returns early.
                if (i >= showList.Count)
                {
                    itemRanks[i].Hide();
                }
                else
                {
                    itemRanks[i].SetData(showList[i], isPlayerData);
                }
            }
            panelView.ResetPosition();
        }
    }

    void FixedUpdate()
    {
        if (bRefreshData)
        {
            myWrap.WrapContentForce();
            bRefreshData = false;
        }
    }

    /// <summary>
    /// Gets the slot number from the object name: "Item_Rank3" means itemRanks[2]. A realIndex of
    /// -8 shows showList[8], and any positive realIndex hides the row.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (showList.Count < MaxItemNum + 1 || !bInit)
        {
            return;
        }
        if (go.name.StartsWith("Item_Rank"))
        {
            int index = 0;
            int.TryParse(go.name.Replace("Item_Rank", string.Empty), out index);
            if (realIndex > 0)
            {
                itemRanks[index - 1].Hide();
            }
            else
            {
                int cutNumIndex = Mathf.Abs(realIndex);
                if (showList.Count > cutNumIndex)
                {
                    itemRanks[index - 1].SetData(showList[cutNumIndex], isPlayerData);
                }
            }
        }
    }
}
