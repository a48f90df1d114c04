/*
 * Shows one of four reward lists for daily recharge, cumulative recharge, daily gem cost or
 * cumulative gem cost, each read from a static server message, with red-dot flags and a countdown
 * to the activity end. Other code writes the static messages, sets refreshType to ask for a
 * rebuild and calls SetRewardIsGet to report a claimed reward; FixedUpdate polls these and
 * rebuilds or patches the list. Show must run first, because it calls InitComponent, and
 * FixedUpdate does nothing until that has happened. Five pooled item widgets are reused by a wrap
 * content when a list has more than five entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIRecActives : MonoBehaviour
{
    /// <summary>
    /// Number of pooled slots, named Item_Recharge1 to Item_Recharge5, and the list length above
    /// which the wrap content recycles them.
    /// </summary>
    const int MaxItemNum = 5;
    public static MSGS2C_PRE_CUMURECHARGE UIDayCumu;
    public static MSGS2C_PRE_CUMURECHARGE UITotalCumu;
    public static MSGS2C_PRE_CUMUCOST UIDayCost;
    public static MSGS2C_PRE_CUMUCOST UITotalCost;

    /// <summary>
    /// Holds a UIRecAcitve_Type value. FixedUpdate rebuilds only when it matches the shown type,
    /// then resets it to 0 either way, so a request for another tab is dropped.
    /// </summary>
    public static int refreshType;

    /// <summary>
    /// A pending claim recorded by SetRewardIsGet and used up on the next FixedUpdate.
    /// </summary>
    private static int gerRewardID;
    private static int getRewardType;
    private static bool bRewardIsGet;

    public static uint NewRechargeNum = 0;
    private bool bInit;
    //开服活动时间
    private UILabel labActiveTime;
    private uint curAcitveNum = 0;
    private UIRecAcitve_Type curShowType = UIRecAcitve_Type.NULL;

    private List<AccumulateInfo> showList = new List<AccumulateInfo>();

    /// <summary>
    /// True if any of the four messages exists, or if rank, revelry or rebate activity data is
    /// present.
    /// </summary>
    public static bool HaveRecActive
    {
        get
        {
            return UIDayCumu != null || UITotalCumu != null ||
            UIDayCost != null || UITotalCost != null ||
            UIRecARank.rechargeRankMsg != null || UIRecARank.costRankMsg != null ||
            UIRevelry.HaveRevelryActive || UIFriendRebate.myMsg != null ;
        }
    }

    /// <summary>
    /// Only records the claim. A second call before the next FixedUpdate overwrites the first.
    /// </summary>
    public static void SetRewardIsGet(int gType, int gID)
    {
        gerRewardID = gID;
        getRewardType = gType;
        bRewardIsGet = true;
    }

    //红点
    public static bool bDayCumuRed = false;
    public static bool bTCumuRed = false;
    public static bool bDayCostRed = false;
    public static bool bTCostRed = false;

    public static bool HaveRedTip
    {
        get { return bDayCumuRed || bTCumuRed || bDayCostRed || bTCostRed; }
    }

    /// <summary>
    /// Recomputes all four flags, which HaveRedTip then ORs together.
    /// </summary>
    public static void CheckAllRed()
    {
        CheckDayCostRed();
        CheckDayCumuRed();
        CheckTCumuRed();
        CheckTCostRed();
    }

    /// <summary>
    /// Sets the flag at the first entry that is flagged CanGet and whose threshold is met. Example:
    /// a total of 300 with entries needing 100 (Done) and 300 (CanGet) gives true. If the message
    /// or its Info is null, the flag stays false.
    /// </summary>
    public static void CheckDayCumuRed()
    {
        bDayCumuRed = false;
        if (UIDayCumu == null || UIDayCumu.Info == null)
            return;
        for (int i = 0; i < UIDayCumu.Info.Length; i++)
        {
            if (UIDayCumu.Info[i].flag == (int)UIItemAwardBtn_State.CanGet) //可以领取
            {
                if (UIDayCumu.nTotalRecharge >= UIDayCumu.Info[i].nNeedRecharge)
                {
                    bDayCumuRed = true;
                    return;
                }
            }
        }
    }

    public static void CheckTCumuRed()
    {
        bTCumuRed = false;
        if (UITotalCumu == null || UITotalCumu.Info == null)
            return;
        for (int i = 0; i < UITotalCumu.Info.Length; i++)
        {
            if (UITotalCumu.Info[i].flag == (int)UIItemAwardBtn_State.CanGet) //可以领取
            {
                if (UITotalCumu.nTotalRecharge >= UITotalCumu.Info[i].nNeedRecharge)
                {
                    bTCumuRed = true;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// The cost checks compare nTotalCostGem against the same nNeedRecharge field that the recharge
    /// checks use.
    /// </summary>
    public static void CheckDayCostRed()
    {
        bDayCostRed = false;
        if (UIDayCost == null || UIDayCost.Info == null)
            return;
        for (int i = 0; i < UIDayCost.Info.Length; i++)
        {
            if (UIDayCost.Info[i].flag == (int)UIItemAwardBtn_State.CanGet) //可以领取
            {
                if (UIDayCost.nTotalCostGem >= UIDayCost.Info[i].nNeedRecharge)
                {
                    bDayCostRed = true;
                    return;
                }
            }
        }
    }
    public static void CheckTCostRed()
    {
        bTCostRed = false;
        if (UITotalCost == null || UITotalCost.Info == null)
            return;
        for (int i = 0; i < UITotalCost.Info.Length; i++)
        {
            if (UITotalCost.Info[i].flag == (int)UIItemAwardBtn_State.CanGet) //可以领取
            {
                if (UITotalCost.nTotalCostGem >= UITotalCost.Info[i].nNeedRecharge)
                {
                    bTCostRed = true;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Runs once, guarded by bInit. Slot i gets the child named Item_Recharge(i+1);
    /// OnInitializeItem reverses this mapping by parsing the name.
    /// </summary>
    private void InitComponent()
    {
        if (bInit) return;
        bInit = true;
        labActiveTime = transform.FindChild("Lab_ActiveTime").GetComponent<UILabel>();
        panelView = transform.FindChild("Panel").GetComponent<UIScrollView>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        uPanel = panelView.GetComponent<UIPanel>();

        // The wrap is initialised before the callback is assigned, so it is not invoked during
        // InitThis.
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;

        springP = myWrap.GetComponent<SpringPanel>();

        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i] = myWrap.transform.FindChild("Item_Recharge" + (i + 1)).GetComponent<Item_RecActive>();
        }
    }


    /// <summary>
    /// The NULL type hides the list and clears the time label. Any other type rebuilds the list
    /// from the static messages.
    /// </summary>
    public void Show(UIRecAcitve_Type sType)
    {
        gameObject.SetActive(true);
        InitComponent();
        curShowType = sType;
        switch (curShowType)
        {
            case UIRecAcitve_Type.NULL:
                panelView.gameObject.SetActive(false);
                labActiveTime.text = string.Empty;
                break;

            default:
                SetMyData();
                break;
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    #region 展示数据
    /// <summary>
    /// Places the five slots one itemSize apart, going downward. minIndex = 1 - Count lets
    /// realIndex run from 0 down to -(Count-1). For example, 8 entries give minIndex -7, and
    /// realIndex 0..-7 maps to showList 0..7 through Abs.
    /// </summary>
    private void ShowUIListData()
    {
        if (showList.Count > MaxItemNum)
        {
            myWrap.maxIndex = 0;
            myWrap.minIndex = 1 - showList.Count;

            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                items[i].SetData(showList[i], curAcitveNum, (int)curShowType);
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
            }
        }
        else
        {
            myWrap.minIndex = 1 - showList.Count;

            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                // With five or fewer entries, the slots past the list end are hidden and no
                // recycling takes place.
                if (i >= showList.Count)
                {
                    items[i].Hide();
                    continue;
                }
                else
                {
                    items[i].SetData(showList[i], curAcitveNum, (int)curShowType);
                }
            }
        }

        // Stops any spring motion and snaps the view back to the top, with a fixed panel position
        // and a zero clip offset, so a scroll from the previous tab does not carry over.
        springP.enabled = false;
        panelView.ResetPosition();
        uPanel.transform.localPosition = new Vector3(185, 245);
        uPanel.clipOffset = Vector2.zero;
    }
    


    /// <summary>
    /// Wrap callback. It is ignored for five or fewer entries because the fixed slots already show
    /// everything.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (showList.Count < MaxItemNum+1 )
        {
            return;
        }
        
        if (!bInit)
            return;
        if (go.name.StartsWith("Item_Recharge"))
        {
            int iNum = 0;
            // The slot number comes from the object name; for example, "Item_Recharge3" gives iNum
            // 3, which selects items[2].
            int.TryParse(go.name.Replace("Item_Recharge", string.Empty), out iNum);

            // A positive realIndex lies above the first entry, so that slot is hidden.
            if (realIndex > 0)
            {
                items[iNum - 1].gameObject.SetActive(false);
                return;
            }
            
            int index = Mathf.Abs(realIndex);
            // An index past the list end leaves the slot's previous data in place.
            if (showList.Count > index)
            {
                items[iNum - 1].SetData(showList[index], curAcitveNum, (int)curShowType);
            }
        }
    }
    #endregion

    Item_RecActive[] items = new Item_RecActive[MaxItemNum];

    UIScrollView panelView;
    UIMyWrapContent myWrap;
    UIPanel uPanel;
    private SpringPanel springP;

    /// <summary>
    /// Copies the chosen message's entries into showList and sets curAcitveNum to the amount
    /// recharged or the gems spent. If the message is null, the list is shown empty, while
    /// curAcitveNum and the time label keep their previous values.
    /// </summary>
    void SetMyData()
    {
        showList.Clear();
        switch (curShowType)
        {
            case UIRecAcitve_Type.DayCumulative:
                
                if (UIDayCumu != null)
                {
                    curAcitveNum = UIDayCumu.nTotalRecharge;
                    SetShowEndTime(UIDayCumu.nEndTime);
                    for (int i = 0; UIDayCumu.Info != null && i < UIDayCumu.Info.Length;i++)
                    {
                        showList.Add(UIDayCumu.Info[i]);
                    }
                }
                break;
            case UIRecAcitve_Type.CumulativeRecharge:
                if (UITotalCumu != null)
                {
                    curAcitveNum = UITotalCumu.nTotalRecharge;
                    SetShowEndTime(UITotalCumu.nEndTime);
                    for (int i = 0; UITotalCumu.Info != null && i < UITotalCumu.Info.Length; i++)
                    {
                        showList.Add(UITotalCumu.Info[i]);
                    }
                }
                break;
            case UIRecAcitve_Type.DayCost:
                if (UIDayCost != null)
                {
                    curAcitveNum = UIDayCost.nTotalCostGem;
                    SetShowEndTime(UIDayCost.nEndTime);
                    for (int i = 0; UIDayCost.Info != null && i < UIDayCost.Info.Length; i++)
                    {
                        showList.Add(UIDayCost.Info[i]);
                    }
                }
                break;
            case UIRecAcitve_Type.TotalCost:
                if (UITotalCost != null)
                {
                    curAcitveNum = UITotalCost.nTotalCostGem;
                    SetShowEndTime(UITotalCost.nEndTime);
                    for (int i = 0; UITotalCost.Info != null && i < UITotalCost.Info.Length; i++)
                    {
                        showList.Add(UITotalCost.Info[i]);
                    }
                }
                break;
            
        }
        
        // The list is reactivated here because Show with NULL hides it.
        panelView.gameObject.SetActive(true);
        ShowUIListData();
    }
    

    public void ShowHelp()
    {
        UnitySingleton<UIManager>.Instance.ShowHelp(502201, 100242, NGUIText.Alignment.Left);
    }
    #region 时间啊

    /// <summary>
    /// Assigning a field through a List indexer compiles only for a reference type, so marking an
    /// entry Done also changes it inside the static message that the red-dot checks read.
    /// </summary>
    void RefreshRewradGet(int getID)
    {
        for (int i = 0; i < showList.Count; i++)
        {
            if (showList[i].nID == getID)
            {
                showList[i].flag = (int)UIItemAwardBtn_State.Done;
            }
        }
        // Every slot receives the ID, including hidden ones.
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].MakeGet(getID);
        }
    }
    
    /// <summary>
    /// Stores the new total and pushes it to all five slots.
    /// </summary>
    void RefreshRechargeNum(uint rechN, int type)
    {
        curAcitveNum = rechN;

        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].SetNewRecharNum(rechN);
        }
    }
    uint EndTime;
    bool bTimeGo = false;
    /// <summary>
    /// If the end has passed, string 500039 is shown and the countdown stops. Otherwise a remaining
    /// time of one day or more is shown as whole days; for example, 200000 seconds gives 2 by
    /// integer division. Anything shorter is shown as a formatted time inside NGUI colour tags.
    /// </summary>
    void SetShowEndTime(uint ETime)
    {
        if (Global.ServerTimeForSecond >= ETime)
        {
            labActiveTime.text = UnitySingleton<DataManager>.Instance.GetString(500039);
            bTimeGo = false;
            return;
        }
        else
        {
            // ETime is greater than the server time here, so this unsigned subtraction cannot
            // wrap.
            EndTime = ETime - Global.ServerTimeForSecond;
            bTimeGo = true;
        }

        if (EndTime >= 86400)
        {
            labActiveTime.text = ( string.Format(UnitySingleton<DataManager>.Instance.GetString(502202),EndTime/86400));
        }
        else
        {
            labActiveTime.text = "[96ff00]" + MySingleton<Helper>.Instance.SetLastTimeShow((int)EndTime) + "[-]";
        }
        
    }
    float useTime = 1f;
    /// <summary>
    /// Counts down using fixedDeltaTime, so it depends on being called from FixedUpdate. While
    /// EndTime stays at a day or more, the day label is not redrawn.
    /// </summary>
    void _UpdateShowEndTime()
    {
        if (bTimeGo)
        {
            useTime -= Time.fixedDeltaTime;
            // The small tolerance absorbs float error after repeated subtraction, for example
            // fifty steps of 0.02.
            if (useTime <= 0.0001f)
            {
                useTime = 1f;
                EndTime -= 1;
                // EndTime is unsigned, so reaching zero is the only case that stops the countdown;
                // after that bTimeGo blocks any further decrement.
                if (EndTime < 86400 && EndTime > 0)
                {
                    labActiveTime.text = "[96ff00]" + MySingleton<Helper>.Instance.SetLastTimeShow((int)EndTime) + "[-]";
                }
                else if (EndTime <= 0)
                {
                    labActiveTime.text = UnitySingleton<DataManager>.Instance.GetString(500039);
                    bTimeGo = false;
                }
            }
        }
    }
    #endregion
    /// <summary>
    /// Each tick advances the countdown first, then handles a pending refresh request, then applies
    /// a pending claim.
    /// </summary>
    void FixedUpdate()
    {
        if (!bInit) return;
        _UpdateShowEndTime();
        if (refreshType > 0)
        {
            if (refreshType == (int)curShowType)
            {
                SetMyData();
            }
            refreshType = 0;
        }

        if (bRewardIsGet)
        {
            bRewardIsGet = false;
            // A claim for a type other than the one shown is discarded, and the pending values are
            // cleared.
            if ((int)curShowType == getRewardType)
            {
                int ID = gerRewardID;
                RefreshRewradGet(ID);
            }
            getRewardType = 0;
            gerRewardID = 0;
        }
    }
}
