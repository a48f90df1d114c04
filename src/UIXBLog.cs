using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scrolling list of recent draws that reuses nine rows through a wrap content.
/// </summary>
public class UIXBLog : MonoBehaviour
{
    const int MaxItemNum = 9;
    private bool bInit;
    
    public static MSGS2C_MISC_LOTTERY_LOG msg;

    private UIScrollView panelView;
    private UIMyWrapContent myWrap;
    private UIPanel uiPanel;
    private SpringPanel springP;

    private List<LotteryRecord> showList = new List<LotteryRecord>();
    private Item_XBLog[] items = new Item_XBLog[MaxItemNum];

    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        uiPanel = transform.FindChild("Panel").GetComponent<UIPanel>();
        panelView = uiPanel.transform.GetComponent<UIScrollView>();
        myWrap = uiPanel.transform.GetComponent<UIMyWrapContent>();
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;

        for (int i = 0; i < MaxItemNum; i++)
            items[i] = uiPanel.transform.FindChild("Item_log" + (i + 1)).GetComponent<Item_XBLog>();

        springP = uiPanel.transform.GetComponent<SpringPanel>();
    }

    void ShowUIListData()
    {
        if (showList.Count > MaxItemNum)
        {
            myWrap.maxIndex = 0;
            // Wrap indices run from 1 - count up to 0; OnInitializeItem turns a negative real
            // index into a list position.
            myWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                items[i].SetData(showList[i]);
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
            }
            panelView.ResetPosition();
        }
        else
        {
            myWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                if(i >= showList.Count)
                {
                    items[i].Hide();
                }
                else
                {
                    items[i].SetData(showList[i]);
                }
            }
            // With nine entries or fewer nothing scrolls, so the panel returns to its fixed start
            // position and the spring stops.
            uiPanel.transform.localPosition = new Vector3(0, 232, 0);
            uiPanel.clipOffset = Vector2.zero;
            springP.enabled = false;
            panelView.ResetPosition();
        }
    }

    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Rows are only refilled when the list is longer than the nine rows.
        if (showList.Count < MaxItemNum + 1 || !bInit)
            return;
        if (go.name.StartsWith("Item_log"))
        {
            int index = 0;
            // The row number comes from the object name, so Item_log3 maps to items[2].
            int.TryParse(go.name.Replace("Item_log", string.Empty), out index);
            // Positive indices fall outside the data and are hidden.
            if (realIndex > 0)
            {
                items[index - 1].gameObject.SetActive(false);
                return;
            }
            int dataIndex = Mathf.Abs(realIndex);
            if(showList.Count > dataIndex)
            {
                items[index - 1].SetData(showList[dataIndex]);
            }
        }
    }

    public void ShowUI()
    {
        Init();
        if(msg != null)
        {
            showList.Clear();
            for(int i=0;i<msg.num;i++)
            {
                // Only entries whose nameindex is greater than zero are listed.
                if (msg.data[i].nameindex > 0)
                    showList.Add(msg.data[i]);
            }
        }
        else
        {
            return;
        }

        ShowUIListData();
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
