/*
 * Shows one activity card. SetData fills icon, name, lock text, reward slots, count text and a
 * state label from an ActiveInfo, and decides whether the card counts as open. When the activity
 * has a timed phase, _CheckTheTime works out seconds to start or seconds left, and FixedUpdate
 * ticks that counter down once a second, calling SetData again when it runs out so the card
 * reloads its state. Horizontal drags become page requests through the static UIActives.PageType,
 * and JoinGame uses the stored lock and open flags to either enter the activity or show a tip.
 */
using UnityEngine;
using System;
public class Item_GActive : MonoBehaviour
{
    private bool bInit;
    GameObject objItem;
    Item_Good[] itemgoods = new Item_Good[3];
    UISprite sprIcon;
    GameObject objLock;
    GameObject objHelp;
    UILabel labName;
    UILabel labActTime;
    UILabel labLockDesc;
    UILabel labState;
    UILabel labState1;
    UILabel labHYD;
    /// <summary>
    /// Prefix shown before the countdown; SetData clears it, so a time type other than 0 or 1 shows
    /// the count with no prefix.
    /// </summary>
    private string strTimeTip = string.Empty;
    UILabel labCount;
    int activeOpenLevel;
    ActiveInfo activeInfo;
    bool levelNotFull;
    bool isOpen;
    /// <summary>
    /// Remaining seconds of the current countdown, either to the start or to the end depending on
    /// which side of nextActiveTime the server clock is.
    /// </summary>
    int SYTime = 0;
    bool bTimeGo;
    bool canOpenOutTime;
    /// <summary>
    /// Seconds left until the next one-second tick of SYTime.
    /// </summary>
    float CalculateTime = 1f;
    bool canMove = true;

    public Item_GActive()
    {
    }

    void InitComponent()
    {
        // Hide and SetData both call this, so either may run first.
        if (bInit) return;
        bInit = true;
        objItem = transform.FindChild("ObjActive").gameObject;
        for (int i = 0; i < 3; ++i)
            itemgoods[i] = objItem.transform.FindChild("Item_Goods" + (i + 1).ToString()).GetComponent<Item_Good>();
        sprIcon = objItem.transform.FindChild("sprIcon").GetComponent<UISprite>();
        objLock = objItem.transform.FindChild("sprLock").gameObject;
        labName = objItem.transform.FindChild("LabName").GetComponent<UILabel>();
        labActTime = objItem.transform.FindChild("LabActTime").GetComponent<UILabel>();
        labLockDesc = objItem.transform.FindChild("LabLock").GetComponent<UILabel>();
        labState = objItem.transform.FindChild("LabState").GetComponent<UILabel>();
        labState1 = objItem.transform.FindChild("LabState1").GetComponent<UILabel>();
        labHYD = objItem.transform.FindChild("LabHYD").GetComponent<UILabel>();
        objHelp = objItem.transform.FindChild("Btn_Help").gameObject;
        labCount = objItem.transform.FindChild("MaxCount/LabCount").GetComponent<UILabel>();
    }

    public void Hide()
    {
        isOpen = false;
        activeInfo = null;
        bTimeGo = false;
        InitComponent();
        objItem.SetActive(false);
    }

    public void ShowHelp()
    {
        // The help window opens only once a card has been filled and its HelpIndex is positive.
        if (activeInfo != null && activeInfo.HelpIndex > 0)
            UnitySingleton<UIManager>.GetInstance().ShowHelp(activeInfo.HelpIndex, 100242, NGUIText.Alignment.Left);
    }

    //显示活动数据
    public void SetData(ActiveInfo act)
    {
        InitComponent();
        objItem.SetActive(true);
        activeInfo = act;
        sprIcon.spriteName = act.IconName;
        // ActiveState 0 means locked: it drives the lock icon, the lock text and the flag JoinGame
        // checks.
        levelNotFull = act.ActiveState == 0;
        objLock.SetActive(levelNotFull);
        activeOpenLevel = act.LevelLimit;
        canOpenOutTime = (act.CanEnterOutOfTime == 1);
        objHelp.SetActive(act.HelpIndex != 0);
        labLockDesc.text = act.ActiveState == 0 ? UnitySingleton<DataManager>.GetInstance().GetString(act.LimitIndex) : string.Empty;
        labName.text = UnitySingleton<DataManager>.GetInstance().GetString(act.NameIndex);
        if (act.HYDcount == 0)
            labHYD.text = string.Empty;
        else
            labHYD.text = string.Format(UnitySingleton<DataManager>.GetInstance().GetString(150641), act.HYDcount);
        labState1.text = string.Empty;
        // MaxCount -1 shows the count string alone, -2 hides it, and any other value puts a
        // localized prefix in front.
        if (act.MaxCount == -1)
            labCount.text = UnitySingleton<ActiveManager>.GetInstance().GetActiveCountStr(act.ID);
        else if (act.MaxCount == -2)
            labCount.text = string.Empty;
        else
            labCount.text = UnitySingleton<DataManager>.GetInstance().GetString(150638) + UnitySingleton<ActiveManager>.GetInstance().GetActiveCountStr(act.ID);
        {//奖励物品
            // Clearing the countdown here stops any earlier ticking before the new state decides
            // whether to start one.
            bTimeGo = false;
            strTimeTip = string.Empty;
            // Up to three reward slots; a slot is hidden past the end of the reward list or when
            // GoodsManager returns no goods for its index.
            for (int i = 0; i < 3; ++i)
            {
                if (i >= act.rewardgoods.goodsitem.Count)
                    itemgoods[i].gameObject.SetActive(false);
                else
                {
                    GoodsData tempGoods = UnitySingleton<GoodsManager>.GetInstance().GetGoods(act.rewardgoods.goodsitem[i].Index);
                    itemgoods[i].gameObject.SetActive(tempGoods != null);
                    if (tempGoods != null)
                        itemgoods[i].SetData(tempGoods, act.rewardgoods.goodsitem[i].num, false);
                }
            }
        }
        if (act.ActiveState == 0)//锁定
        {
            isOpen = false;
            labActTime.text = string.Empty;
            labState.text = UnitySingleton<DataManager>.GetInstance().GetString(100290);
        }
        else
        {
            // Daily activities count as open once unlocked; their state only chooses the label
            // text.
            if (act.isOpenOneDay)//每天开放
            {
                isOpen = true;
                labActTime.text = string.Empty;
                switch (act.ActiveState)
                {
                    case -1: labState.text = UnitySingleton<DataManager>.GetInstance().GetString(100265); break;
                    case 1:
                    case 2:
                    case 3:
                        labState.text = UnitySingleton<DataManager>.GetInstance().GetString(100262);
                        break;
                    case 4:
                        labState.text = UnitySingleton<DataManager>.GetInstance().GetString(100261);
                        break;
                }
                // Only states 2 to 4 get a countdown; state -1 and 1 show none.
                if (act.ActiveState > 1)
                {
                    _CheckTheTime(act.nextActiveTime, act.LastTime, act.SpecialType);
                }
            }
            else
            {
                switch (act.ActiveState)
                {
                    // State 1 shows the schedule text from timeIndex and returns without a
                    // countdown.
                    case 1:
                        isOpen = false;
                        labActTime.text = UnitySingleton<DataManager>.GetInstance().GetString(act.timeIndex);
                        labState.text = UnitySingleton<DataManager>.GetInstance().GetString(100259);
                        return;
                    case 2:
                    case 3:
                        isOpen = false;
                        labState.text = UnitySingleton<DataManager>.GetInstance().GetString(100259);
                        break;
                    case 4:
                        isOpen = true;
                        labState.text = UnitySingleton<DataManager>.GetInstance().GetString(100260);
                        break;
                    // Any other state, including -1, leaves the card closed and labState keeps
                    // whatever text it had.
                    default:
                        isOpen = false;
                        break;
                }
                //活动倒计时
                if (act.ActiveState > 1)
                {
                    _CheckTheTime(act.nextActiveTime, act.LastTime, act.SpecialType);
                }
            }
        }
    }

    private void _CheckTheTime(DateTime actTime, int actLastTime, int actType)
    {
        CalculateTime = 1f;
        // Negative means the start time is still ahead. Example: a start 90 s away gives -90, so
        // SYTime becomes 90.
        int tempTime = (int)(Helper.GetServerUTCTime() - actTime).TotalSeconds;
        if (tempTime < 0)
        {
            labState1.text = string.Empty;
            SYTime = Mathf.Abs(tempTime);
            switch (actType)//活动时间类型0、表示活动开始倒计时   1、表示距离下一次活动开启时间 其他暂定为活动开始倒计时
            {
                case 0: strTimeTip = UnitySingleton<DataManager>.GetInstance().GetString(100227); break;
                case 1: strTimeTip = UnitySingleton<DataManager>.GetInstance().GetString(100263); break;
            }
            labActTime.text = strTimeTip + MySingleton<Helper>.Instance.SetLastTimeShow(SYTime);
            bTimeGo = true;
        }
        else
        {
            labState1.text = UnitySingleton<DataManager>.GetInstance().GetString(150640);
            // Otherwise elapsed seconds come off the duration: LastTime 3600 with 600 s elapsed
            // leaves 3000; past the end the counter stops and the ended text is shown.
            SYTime = actLastTime - Mathf.Abs(tempTime);
            if (SYTime < 0)
            {
                bTimeGo = false;
                labActTime.text = UnitySingleton<DataManager>.GetInstance().GetString(100231);
            }
            else
            {
                switch (actType)//活动时间类型0、表示活动开始倒计时   1、表示距离下一次活动开启时间
                {
                    case 0: strTimeTip = UnitySingleton<DataManager>.GetInstance().GetString(100226); break;
                    case 1: strTimeTip = UnitySingleton<DataManager>.GetInstance().GetString(100264); break;
                }
                labActTime.text = strTimeTip + MySingleton<Helper>.Instance.SetLastTimeShow(SYTime);
                bTimeGo = true;
            }
        }
    }

    //倒计时
    void FixedUpdate()
    {
        if (bTimeGo)
        {
            // Inside FixedUpdate Time.deltaTime is the fixed step, so roughly one second of steps
            // takes CalculateTime from 1 down to 0.01.
            CalculateTime -= Time.deltaTime;
            if (CalculateTime <= 0.01f)
            {
                SYTime -= 1;
                // When the count passes zero the card is rebuilt from the same ActiveInfo, which
                // re-reads server time and may start the next phase's countdown.
                if (SYTime < 0)
                {
                    bTimeGo = false;
                    SetData(activeInfo);
                    return;
                }
                labActTime.text = strTimeTip + MySingleton<Helper>.Instance.SetLastTimeShow(SYTime);
                CalculateTime = 1f;
            }
        }
    }

    float DragX;
    bool IsDrag;
    public void OnDragStart()
    {
        IsDrag = true;
        canMove = true;
    }

    public void OnDrag(Vector2 detail)
    {
        if (!canMove) return;
        DragX += detail.x;
    }

    void OnPress(bool isPressed)
    {
        // On release after a drag, more than 10 units right asks for the previous page (PageType
        // 1) and more than 10 left for the next (PageType 2); the total is then reset.
        if (!isPressed && IsDrag)
        {
            IsDrag = false;
            if (DragX > 10f)
            {
                PageChange(true);
            }
            if (DragX < -10f)
            {
                PageChange(false);
            }
            DragX = 0f;
        }
    }

    void PageChange(bool bPageUp)
    {
        if (bPageUp)
            UIActives.PageType = 1;
        else
            UIActives.PageType = 2;
    }

    //进入活动
    public void JoinGame()
    {
        // Locked cards only show a tip with the required level.
        if (levelNotFull)
        {
            UnitySingleton<UIManager>.GetInstance().ShowTip(TIPS_TYPE._System, string.Format(UnitySingleton<DataManager>.GetInstance().GetString(100448), activeOpenLevel));
            return;
        }
        // Open cards, or closed ones that allow entry out of time, go through goWay and close the
        // activity window only when GoWay returns true.
        if (isOpen || canOpenOutTime)
        {
            if (activeInfo.goWay.GoWay(62))
                UnitySingleton<UIManager>.GetInstance().CloseUIByID(UI_ID_NAME.UIGameActive);
        }
        else
        {
            UnitySingleton<UIManager>.GetInstance().ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.GetInstance().GetString(100449));
        }
    }

    public void Clone(Item_GActive item)
    {
        // Takes over another card's ActiveInfo and marks this one open without refreshing labels
        // or countdown; nothing happens if the other card holds no data.
        if (item == null) return;
        if (item.activeInfo == null) return;
        isOpen = true;
        activeInfo = item.activeInfo;
    }
}
