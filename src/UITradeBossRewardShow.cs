/*
 * Shows one of two reward tables in a scroll view with six recycled rows. sType 1 uses
 * TradeManager's score help list, and sType 2 uses the configured stage rewards. ShowReward picks
 * the list and the matching header object, then ShowUIListData sets the wrap bounds from that list
 * and fills rows spaced by itemSize. When the active list has more than six entries,
 * OnInitializeItem refills rows as they wrap, reading whichever list curShowType selects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UITradeBossRewardShow:MonoBehaviour
{

    const int MaxItemNum = 6;
    bool bInit = false;

    Item_TradeBReward[] items = new Item_TradeBReward[MaxItemNum];

    GameObject objStage;
    GameObject objScore;

    UIScrollView panelView;
    UIMyWrapContent myWrap;

    SpringPanel springP;

    /// <summary>
    /// Selects which of the two lists every later step reads. It is 0 until the first ShowReward
    /// call.
    /// </summary>
    int curShowType = 0;
    //1 积分；2 阶段
    List<TradeBossScroeInfo> showList = new List<TradeBossScroeInfo>();

    List<TradeBossStageReward> showList2 = new List<TradeBossStageReward>();

    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        objStage = transform.FindChild("objStage").gameObject;
        objScore = transform.FindChild("objScore").gameObject;

        panelView = transform.FindChild("PanelV").GetComponent<UIScrollView>();
        myWrap = panelView.transform.FindChild("wrap").GetComponent<UIMyWrapContent>();
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;
        springP = panelView.GetComponent<SpringPanel>();
        for (int i = 0; i < MaxItemNum; ++i)
        {
            items[i] = myWrap.transform.FindChild("Item_TBRewards" + (i + 1)).GetComponent<Item_TradeBReward>();
        }

    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void ShowReward(int sType)
    {
        InitComponent();

        gameObject.SetActive(true);

        objStage.SetActive(sType == 2);
        objScore.SetActive(sType == 1);

        curShowType = sType;

        // Any other sType leaves both lists unchanged. ShowUIListData then reads showList2, as it
        // does for type 2.
        if (sType == 1)
        {
            showList = UnitySingleton<TradeManager>.Instance.GetTradeBossScoreHelpList();
        }
        else if (sType == 2)
        {
            showList2 = UnitySingleton<TradeManager>.Instance.tradeConfig.tradeBossC.tbStageInfo;
        }
        ShowUIListData();
    }

    void ShowUIListData()
    {
        // Bounds run from 0 down to -(Count-1); for example, 10 entries give a minIndex of -9.
        myWrap.maxIndex = 0;
        if (curShowType == 1)
        {
            myWrap.minIndex = -showList.Count + 1;
        }
        else
        {
            myWrap.minIndex = -showList2.Count + 1;
        }

        // With more than six entries, all six rows take the first six entries and recycling
        // handles the rest. Otherwise, rows past the list's end are hidden.
        if ((showList.Count > MaxItemNum && curShowType == 1) || (showList2.Count > MaxItemNum && curShowType == 2))
        {
            for (int i = 0; i < MaxItemNum; ++i)
            {
                items[i].gameObject.SetActive(true);
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                if (curShowType == 1)
                {
                    items[i].SetData(showList[i]);
                }
                else
                {
                    items[i].SetData(showList2[i]);
                }
            }
            panelView.ResetPosition();
        }
        else
        {
            for (int i = 0; i < MaxItemNum; ++i)
            {
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);

                if (i >= (curShowType == 1 ? showList.Count : showList2.Count))
                {
                    items[i].Hide();
                }
                else if (curShowType == 1)
                {
                    items[i].SetData(showList[i]);
                }
                else
                {
                    items[i].SetData(showList2[i]);
                }
            }
            panelView.ResetPosition();
        }
    }

    /// <summary>
    /// Gets the slot from the name suffix: "Item_TBRewards4" means items[3]. A positive realIndex
    /// deactivates the row. A realIndex of -n shows entry n of the active list when that entry
    /// exists.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if ((showList.Count < MaxItemNum + 1 && curShowType == 1) || (showList2.Count < MaxItemNum + 1 && curShowType == 2) ||!bInit)
        {
            return;
        }

        if (go.name.StartsWith("Item_TBRewards"))
        {
            int index = 0;
            int.TryParse(go.name.Replace("Item_TBRewards", string.Empty), out index);
            if (realIndex > 0)
            {
                items[index - 1].gameObject.SetActive(false);
            }
            else
            {
                int cutNumIndex = Mathf.Abs(realIndex);
                if ((showList.Count > cutNumIndex && curShowType == 1) || (showList2.Count > cutNumIndex && curShowType == 2))
                {
                    if (curShowType == 1)
                    {
                        items[index - 1].SetData(showList[cutNumIndex]);
                    }
                    else
                    {
                        items[index - 1].SetData(showList2[cutNumIndex]);
                    }
                }
            }
        }
    }
}
