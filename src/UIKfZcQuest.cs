/*
 * Shows the cross-server daily target list in a wrapped scroll view, using a pool of five
 * Item_ZcQuest rows. The server's list is kept in the static MyQMsg. ShowList turns each target ID
 * into its definition through DataManager and gives each row that definition plus its progress
 * record. UpdateValue marks a claimed target in MyQMsg and, while the window exists, sets the
 * static refresh flag; FixedUpdate then makes every row recompute its claim state. CheckRedTip
 * sets bRedTip when any unclaimed target has reached its required value.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIKfZcQuest : UIWindow
{
    //gameobject
    UIMyWrapContent uiWrapSe;
    UIScrollView uiScrollViewSe;
    UIPanel panelSe;
    SpringPanel springP;
    //bool
    bool bInit = false;
    //itenms
    Item_ZcQuest[] item_ZcQuest = new Item_ZcQuest[MaxItemNum];
    //other
    List<KFDayTarget> showList = new List<KFDayTarget>();
    const int MaxItemNum = 5;

    /// <summary>
    /// Last target list from the server, shared by all instances; ClearData replaces it with an
    /// empty message.
    /// </summary>
    public static MSGS2C_MSERVERARENA_DAYTARGET_LIST MyQMsg = new MSGS2C_MSERVERARENA_DAYTARGET_LIST();
    public static bool refresh = false;
    public static bool bRedTip = false;

    //funcC
    public static void UpdateValue(MSGS2C_MSERVERARENA_DAYTARGET_REWARD msg)
    {
        if(MyQMsg == null || msg == null)
        {
            return;
        }
        // With no targets or no data array, nothing is marked and no refresh is requested.
        if(MyQMsg.num <= 0 )
        {
            return;
        }
        if(MyQMsg.data == null)
        {
            return;
        }

        // Every entry with the claimed target ID gets isget 1, so duplicates are all marked.
        for (int i = 0; i < MyQMsg.data.Length; i++)
        {
            if (MyQMsg.data[i].targetid == msg.targetid)
            {
                MyQMsg.data[i].isget = 1;
            }
        }

        // A refresh is requested only while this window exists; FixedUpdate consumes the flag.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIKfZcQuest))
        {
            refresh = true;
        }
    }

    public static void ClearData()
    {
        MyQMsg = new MSGS2C_MSERVERARENA_DAYTARGET_LIST();
    }

    public static void CheckRedTip()
    {
        // bRedTip is cleared first, so any early return leaves it false.
        bRedTip = false;
        List<KFDayTarget> lst = new List<KFDayTarget>();

        if(MyQMsg == null)
        {
            return;
        }
        if (MyQMsg.num == 0)
        {
            return;
        }
        if(MyQMsg.data == null)
        {
            return;
        }
        
        for(int i = 0; i < MyQMsg.num; i++)
        {
            lst.Add(UnitySingleton<DataManager>.Instance.GetKFDayTargetByID(MyQMsg.data[i].targetid));
        }

        // Entries with no progress record, or already claimed, are skipped. The first remaining
        // one whose curvalue reaches NeedValue sets the tip; curvalue 10 against NeedValue 10
        // counts.
        for(int i = 0; i< lst.Count; i++)
        {
            KFZCDayTarget msg = MyQMsg.GetnFlagBynItemID(lst[i].ID);
            if(msg == null)
            {
                continue;
            }
            if(msg.isget == 1)
            {
                continue;
            }
            if(msg.curvalue>= lst[i].NeedValue)
            {
                bRedTip = true;
                return;
            }
        }
    }

    //func
    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        uiWrapSe = transform.FindChild("Panel").GetComponent<UIMyWrapContent>();
        uiScrollViewSe = transform.FindChild("Panel").GetComponent<UIScrollView>();
        panelSe = transform.FindChild("Panel").GetComponent<UIPanel>();
        springP = uiScrollViewSe.GetComponent<SpringPanel>();

        for(int i=0; i<MaxItemNum;i++)
        {
            item_ZcQuest[i] = transform.FindChild("Panel/Item_ZcQuest" + (i+1).ToString()).GetComponent<Item_ZcQuest>();
        }

        // From here on, OnInitializeItem fills rows as the wrap content recycles them.
        uiWrapSe.InitThis();
        uiWrapSe.onInitializeItem = OnInitializeItem;
    }

    public override void Show()
    {
        Init();

        // With no targets, base.Show is skipped and the window does not open.
        if(MyQMsg == null)
        {
            return;
        }
        if (MyQMsg.num <= 0)
        {
            return;
        }

        ShowList();

        base.Show();
    }

    public override void Hide()
    {
        // When the battlefield window exists, closing this list sets UIKfbf_ZC.RefreshTip.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIKFBattleField))
        {
            UIKfbf_ZC.RefreshTip = true;
        }

        base.Hide();
    }

    void FixedUpdate()
    {
        if (refresh)
        {
            refresh = false;

            Init();
            for (int i = 0; i < MaxItemNum; i++)
            {
                item_ZcQuest[i].ShowState();
            }
        }
    }

    /// <summary>
    /// The pool index comes from the row's name suffix, so Item_ZcQuest3 maps to item_ZcQuest[2].
    /// The absolute value of realIndex indexes showList, which matches minIndex 1 - count: with 7
    /// targets, realIndex -6 maps to the last one. Indices past the end hide the row.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (go.name.StartsWith("Item_ZcQuest"))
        {
            int id = 0;
            int.TryParse(go.name.Replace("Item_ZcQuest", string.Empty), out id);

            int trueIndex = Mathf.Abs(realIndex);
            if (trueIndex > (showList.Count - 1))
            {
                item_ZcQuest[id - 1].Hide();
            }
            else
            {
                if (MyQMsg != null)
                {
                    item_ZcQuest[id - 1].SetData(showList[trueIndex], MyQMsg.GetnFlagBynItemID(showList[trueIndex].ID));
                }
            }
        }
    }

    void ShowList()
    {
        showList.Clear();
        for (int i = 0; i < MyQMsg.num; i++)
        {
            // A null data array returns before the wrap or any row is set up.
            if (MyQMsg.data == null)
            {
                return;
            }
            showList.Add(UnitySingleton<DataManager>.Instance.GetKFDayTargetByID(MyQMsg.data[i].targetid));
        }

        // minIndex 1 - count gives count indices from 0 downward; 3 targets give -2.
        uiWrapSe.minIndex = 1 - showList.Count;
        // With more targets than rows, all five rows are shown and placed 145 units apart, and
        // recycling fills in the rest while scrolling.
        if (showList.Count > MaxItemNum)
        {
            uiWrapSe.maxIndex = 0;
            uiWrapSe.minIndex = 1 - showList.Count;

            for (int i = 0; i < MaxItemNum; i++)
            {
                item_ZcQuest[i].gameObject.SetActive(true);
                item_ZcQuest[i].SetData(showList[i], MyQMsg.GetnFlagBynItemID(showList[i].ID));
                item_ZcQuest[i].transform.localPosition = new Vector3(0, 0 - i * 145, 0);
            }
        }
        else
        {
            uiWrapSe.minIndex = 1 - showList.Count;

            // With five or fewer targets, each row is placed and any unused row is hidden.
            for (int i = 0; i < MaxItemNum; i++)
            {
                item_ZcQuest[i].transform.localPosition = new Vector3(0, 0 - i * 145, 0);
                if (i >= showList.Count)
                {
                    item_ZcQuest[i].Hide();
                }
                else
                {
                    item_ZcQuest[i].SetData(showList[i], MyQMsg.GetnFlagBynItemID(showList[i].ID));
                }
            }
        }

        // Stops spring motion and resets the scroll view before setting the panel position and
        // clip offset, so each ShowList starts from the same view.
        springP.enabled = false;
        uiScrollViewSe.ResetPosition();
        panelSe.transform.localPosition = new Vector3(0, 160, 0);
        panelSe.clipOffset = Vector2.zero;
    }

    /// <summary>
    /// Button handler chosen by object name; only Btn_Close is handled.
    /// </summary>
    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_Close":
                Hide();
                break;
        }
    }
}
