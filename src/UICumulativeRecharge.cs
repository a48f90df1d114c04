/*
 * Shows a cumulative-recharge reward list built from the static UIMsg. Show binds the child
 * widgets once, SetMyData copies the message's Info entries into showList, and ShowUIListData
 * fills five reusable item views inside a wrap-scrolling panel. When the list has more than five
 * entries, UIMyWrapContent calls OnInitializeItem during scrolling to rebind views to later
 * entries. Public static fields act as a mailbox: FixedUpdate reads bResetData, gerRewardID and
 * NewRechargeNum, handles each one and clears it, while CheckRed computes HaveRedTip without
 * needing an instance.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 破晓时光
/// </summary>
public class UICumulativeRecharge : MonoBehaviour
{
    /// <summary>
    /// Number of pooled item views; it must match the Item_Recharge1..Item_Recharge5 children found
    /// in InitComponent.
    /// </summary>
    private const int MaxItemNum = 5;
    public static MSGS2C_CFG_CUMURECHARGE UIMsg;
    public static bool bResetData;
    public static int gerRewardID;
    public static uint NewRechargeNum;
    private bool bInit;
    private UILabel labActiveTime;
    private uint curRechargeNum;
    public static bool HaveRedTip;

    private UIScrollView panelView;
    private UIPanel uPanel;
    UIMyWrapContent myWrap;
    SpringPanel springP;
    List<AccumulateInfo> showList = new List<AccumulateInfo>();
    Item_CumulativeR[] items = new Item_CumulativeR[MaxItemNum];

    #region 数据
    /// <summary>
    /// HaveRedTip stays false on every early return. It becomes true only for an entry already
    /// reached by nTotalRecharge that still has flag 0, e.g. a total of 500 with an entry needing
    /// 300 and flag 0. Players below level 30 qualify only with a positive PayGem value.
    /// </summary>
    public static void CheckRed()
    {
        HaveRedTip = false;
        if (UIMsg == null || UIMsg.Info == null) return;
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null || UnitySingleton<DataManager>.Instance.nCumuRechargeEndDay <= 0 || !DataManager.AppConfig.FunctionCanUse(21)) return;
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < 30 && UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("PayGem") <= 0) return;
        for (int i = 0; i < UIMsg.Info.Length; i++)
        {
            //未领取的
            if (UIMsg.Info[i].nNeedRecharge <= UIMsg.nTotalRecharge && UIMsg.Info[i].flag == 0)
            {
                HaveRedTip = true;
                return;
            }
        }
    }
    #endregion

    #region 界面
    private void InitComponent()
    {
        // Guard so the child lookups and the wrap callback registration run once per instance,
        // even though Show calls this every time.
        if (bInit) return;
        bInit = true;

        labActiveTime = transform.FindChild("Lab_ActiveTime").GetComponent<UILabel>();

        panelView = transform.FindChild("Panel").GetComponent<UIScrollView>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        uPanel = panelView.GetComponent<UIPanel>();
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;
        springP = myWrap.GetComponent<SpringPanel>();

        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i] = myWrap.transform.FindChild("Item_Recharge" + (i + 1)).GetComponent<Item_CumulativeR>();
        }

    }

    public void Show()
    {
        gameObject.SetActive(true);
        InitComponent();
        // Without a message the list panel is hidden and the time label is cleared, so no old data
        // is bound.
        if (UIMsg != null)
        {
            SetMyData();
        }
        else
        {
            panelView.gameObject.SetActive(false);
            labActiveTime.text = string.Empty;
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void ShowUIListData()
    {
        // Wrap mode: realIndex runs from 0 down to minIndex. With 8 entries minIndex is -7, so
        // Mathf.Abs(realIndex) in OnInitializeItem covers entries 0..7.
        if (showList.Count > MaxItemNum)
        {
            myWrap.maxIndex = 0;
            myWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                items[i].SetData(showList[i], curRechargeNum);
                // Views are stacked downward by itemSize so the wrap starts from a known layout.
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
            }
        }
        else
        {
            myWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                if (i >= showList.Count)
                {
                    items[i].Hide();
                }
                else
                {
                    items[i].SetData(showList[i], curRechargeNum);
                }
            }
        }
        // Stops any running spring motion and resets the scroll and clip offset so a refilled list
        // starts at the top.
        springP.enabled = false;
        panelView.ResetPosition();
        uPanel.transform.localPosition = new Vector3(185, 245);
        uPanel.clipOffset = Vector2.zero;
    }
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Views are rebound only in wrap mode, with six or more entries; with five or fewer,
        // ShowUIListData has already bound every view.
        if (showList.Count < (MaxItemNum + 1) || !bInit) return;
        if (go.name.StartsWith("Item_Recharge"))
        {
            int ItemIndex = 0;
            // The view's number comes from its name, e.g. Item_Recharge3 maps to items[2].
            int.TryParse(go.name.Replace("Item_Recharge", string.Empty), out ItemIndex);
            // Positive indices lie before the first entry, so that view is hidden.
            if (realIndex > 0)
            {
                items[ItemIndex - 1].gameObject.SetActive(false);
                return;
            }

            int tempReIndex = Mathf.Abs(realIndex);
            if (showList.Count > tempReIndex)
            {
                items[ItemIndex - 1].SetData(showList[tempReIndex], curRechargeNum);
            }
        }
    }
    #endregion

    private void SetMyData()
    {
        if (UIMsg == null) return;
        curRechargeNum = UIMsg.nTotalRecharge;
        if (UIMsg.nDueDay > 0)
        {
            labActiveTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(502202), UIMsg.nDueDay);
        }
        else
        {
            labActiveTime.text = UnitySingleton<DataManager>.Instance.GetString(500039);
        }
        // showList holds the same AccumulateInfo objects as UIMsg.Info, not copies.
        showList.Clear();
        if (UIMsg.Info != null)
        {
            for (int i = 0; i < UIMsg.Info.Length; i++)
            {
                showList.Add(UIMsg.Info[i]);
            }
        }
        panelView.gameObject.SetActive(true);
        ShowUIListData();
    }

    public void ShowHelp()
    {
        UnitySingleton<UIManager>.Instance.ShowHelp(502201, 100242, NGUIText.Alignment.Left);
    }

    #region 领取奖励后
    private void RefreshRewradGet(int getID)
    {
        if (UIMsg == null) return;
        for (int i = 0; i < showList.Count; i++)
        {
            if (showList[i].nID == getID)
            {
                // Elements are modified through the list indexer, so AccumulateInfo is a reference
                // type. This also marks the entry in UIMsg.Info that CheckRed reads, and every
                // entry with the matching ID is marked.
                showList[i].flag = 1;
            }
        }
        for (int j = 0; j < MaxItemNum; j++)
        {
            items[j].MakeGet(getID);
        }
    }
    private void RefreshRechargeNum(uint rechN)
    {
        if (UIMsg == null) return;
        // curRechargeNum is taken from UIMsg, while the pushed value rechN goes only to the item
        // views.
        curRechargeNum = UIMsg.nTotalRecharge;
        for (int j = 0; j < MaxItemNum; j++)
        {
            items[j].SetNewRecharNum(rechN);
        }
    }
    #endregion

    void FixedUpdate()
    {
        // Unity calls FixedUpdate only while the object is active, so flags raised while it is
        // hidden wait until it is shown again.
        if (!bInit) return;
        if (bResetData)
        {
            SetMyData();
            bResetData = false;
        }

        if (gerRewardID > 0)
        {
            // The ID is cleared before refreshing so the same reward is applied only once.
            int tempId = gerRewardID;
            gerRewardID = 0;
            RefreshRewradGet(tempId);
        }

        if (NewRechargeNum > 0)
        {
            RefreshRechargeNum(NewRechargeNum);
            NewRechargeNum = 0;
        }
    }
}
