/*
 * Tracks scheduled activities against server UTC time and the main player's level. OnActiveRead
 * loads the config lists. CheckActive runs SetActiveInfo on each entry to set its ActiveState,
 * all-day flag, next time and end time, and SetActiveInfo also queues millisecond timestamps in
 * RefreshTime. After StartCheck, FixedUpdate wakes about once a second and reruns CheckActive
 * whenever server time passes the earliest queued stamp. Query methods read the results of the
 * latest pass. A separate list of boss server entries keyed by ucIndex is kept alongside.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 活动管理器
/// </summary>
public class ActiveManager : UnitySingleton<ActiveManager>, IManager
{
    /// <summary>
    /// Values of ActiveInfo.ActiveState that GetActiveState returns: SetActiveInfo sets 1 when no
    /// slot is open today or today's slot has run its LastTime (4 is open, 2 and 3 still to come).
    /// </summary>
    public static class EState
    {
        public const int ST_END = 1;
    }

    //活动时间间隔
    private float LoopTime = 1f;

    //关注活动数组
    public List<ActiveInfo> actives = new List<ActiveInfo>();

    public List<ActiveItemInfo> itemInfos = new List<ActiveItemInfo>();

    private bool TimeGo = false;
    /// <summary>
    /// Static flag that keeps FixedUpdate's trade league join check running; it is cleared the
    /// first time CheckCanJoin succeeds, and this class never sets it back to true.
    /// </summary>
    public static bool bCheckKFZTime = true;

    /// <summary>
    /// Pending recheck moments as milliseconds since 1970-01-01. AddRefrshTime keeps them unique
    /// and SetActiveInfo sorts them ascending, so FixedUpdate only needs to look at index 0.
    /// </summary>
    public List<ulong> RefreshTime = new List<ulong>();

    //首领服务器数据列表
    public List<BossServerInfo> myBossInfo = new List<BossServerInfo>();

    /// <summary>
    /// Upserts by ucIndex. A matching entry is removed and the new one appended, so a replaced
    /// entry moves to the end of the list; with no match the new entry is simply appended.
    /// </summary>
    public void SetBossInfo(BossServerInfo bsi)
    {
        for (int i = 0; i < myBossInfo.Count; ++i)
        {
            if (myBossInfo[i].ucIndex == bsi.ucIndex)
            {
                myBossInfo.RemoveAt(i);
                myBossInfo.Add(bsi);
                return;
            }
        }
        myBossInfo.Add(bsi);
    }

    /// <summary>
    /// Sets bIsinterest on the matching entry; when none matches, a new entry with this index and
    /// value is appended so the flag is kept for later lookups.
    /// </summary>
    public void UpdateBossGZ(uint index, byte gz)
    {
        for (int i = 0; i < myBossInfo.Count; ++i)
        {
            if (myBossInfo[i].ucIndex == index)
            {
                myBossInfo[i].bIsinterest = gz;
                return;
            }
        }
        myBossInfo.Add(new BossServerInfo(index, gz));
    }

    //找到某一个协助BOSS的服务器数据
    public BossServerInfo GetBossServerData(uint index)
    {
        for (int i = 0; i < myBossInfo.Count; ++i)
        {
            if (myBossInfo[i].ucIndex == index)
            {
                return myBossInfo[i];
            }
        }
        // A miss returns a fresh entry with bIsinterest 0 that is not added to myBossInfo, so
        // changes made to it are not stored here.
        return new BossServerInfo(index, 0);
    }

    /// <summary>
    /// 获取某个活动的信息
    /// </summary>
    /// <param name="actID"></param>
    /// <returns></returns>
    public ActiveInfo GetActiveByID(int actID)
    {
        // Linear search where the first match wins. Every miss logs an error, including misses
        // reached through the other methods that call this one.
        for (int i = 0; i < actives.Count; i++)
        {
            if (actives[i].ID == actID)
                return actives[i];
        }

        UnityEngine.Debug.LogError("活动配置错误：" + actID);
        return null;
    }

    public int GetActiveSpecialType(int actID)
    {
        for (int i = 0; i < actives.Count; i++)
        {
            if (actives[i].ID == actID)
                return actives[i].SpecialType;
        }
        return 0;
    }

    //获得某个活动是否开启
    public bool GetActiveIsOpen(int actID)
    {
        for (int i = 0; i < actives.Count; i++)
        {
            // Reflects the flags from the most recent CheckActive pass; unknown IDs give false.
            if (actives[i].ID == actID)
                return actives[i].isOpenOneDay || actives[i].ActiveState == 4;
        }
        return false;
    }

    /// <summary>
    /// Keeps activities with ShowInDay 1 whose app function is usable (AppFID 0 means no
    /// restriction). showType 0 keeps all of them; any other value keeps only the IDs listed for
    /// that type, so a type with no matching row yields an empty list.
    /// </summary>
    public List<ActiveInfo> GetActiveListByDay(int showType)
    {
        List<ActiveInfo> infos = new List<ActiveInfo>();
        List<int> acIDList = GetShowActiveListByType(showType);

        for (int i = 0; i < actives.Count; i++)
        {
            if (actives[i].ShowInDay == 1) //固定时间
            {
                if (showType == 0 || acIDList.Contains(actives[i].ID))
                {
                    if (actives[i].AppFID == 0 || DataManager.AppConfig.FunctionCanUse(actives[i].AppFID))
                        infos.Add(actives[i]);
                }
            }
        }

        return infos;
    }

    private List<int> GetShowActiveListByType(int type)
    {
        if (type == 0)
            return new List<int>();

        List<int> acIDList = new List<int>();

        int actID = 0;

        for (int i = 0; i < itemInfos.Count; i++)
        {
            if (itemInfos[i].Index == type)
            {
                // IDs are split on the full-width comma '，'; an ASCII ',' is not a separator, so
                // "3,5" stays one piece and fails to parse.
                string[] idList = itemInfos[i].ActiveSList.Split('，');

                for (int j = 0; j < idList.Length; j++)
                {
                    // TryParse leaves actID at 0 on failure, so unparsable and non-positive pieces
                    // are skipped, as are repeats: "3，5，3，x" gives [3, 5].
                    int.TryParse(idList[j], out actID);
                    if (actID > 0 && !acIDList.Contains(actID))
                        acIDList.Add(actID);
                }

                return acIDList;
            }
        }

        return new List<int>();
    }

    /// <summary>
    /// 开启活动检测
    /// </summary>
    public void StartCheck()
    {
        // Runs one check at once instead of waiting a second for FixedUpdate; polling then
        // continues until EndCheck.
        LoopTime = 1f;
        TimeGo = true;

        CheckActive();

        UnitySingleton<UIManager>.Instance.ShowQAState();
    }

    /// <summary>
    /// 结束检测
    /// </summary>
    public void EndCheck()
    {
        TimeGo = false;
    }

    public void OnActiveRead(UnityEngine.Object ta)
    {
        // ta must be an ActiveConfig, since the as-cast gives null otherwise and the next line
        // throws. The lists are taken by reference, and their states are filled in only by the
        // next CheckActive.
        ActiveConfig config = ta as ActiveConfig;
        actives = config.activeiList;
        itemInfos = config.aItems;
    }

    /// <summary>
    /// 获取该活动是否在开启中，不在开启中的活动将无法开启该UI
    /// </summary>
    /// <param name="activeID"></param>
    /// <returns></returns>
    public int GetActiveState(int activeID)
    {
        ActiveInfo activeInfo = GetActiveByID(activeID);

        // Returns 0 for an unknown ID. SetActiveInfo also stores 0 when the player is below
        // LevelLimit, so callers cannot tell the two cases apart.
        if (activeInfo != null)
            return activeInfo.ActiveState;

        return 0;
    }

    /// <summary>
    /// 获取活动剩余时间（活动中有效）
    /// </summary>
    /// <param name="activeID"></param>
    /// <returns></returns>
    public int GetActiveEndTime(int activeID)
    {
        ActiveInfo activeInfo = GetActiveByID(activeID);

        // Only counts down while the state is 4, clamped at 0. Example: end 20:30:00, now 20:10:15
        // gives 1185.
        if (activeInfo != null && activeInfo.ActiveState == 4)
        {
            DateTime dt = Helper.GetServerUTCTime();
            int leftTime = (int)activeInfo.ActiveEndTime.Subtract(dt).TotalSeconds;

            if (leftTime <= 0)
                leftTime = 0;
            return leftTime;
        }

        return 0;
    }

    #region 活动时间

    /// <summary>
    /// 检测时间
    /// </summary>
    public int GetActiveNextTimeByDay(int activeID)
    {
        // Returns the seconds left on the current run if ActiveEndTime is still ahead. Otherwise
        // it returns the seconds until the first of today's slots, in list order, that is still
        // ahead, which is not necessarily the earliest one. It returns 0 if no slot remains today.
        // Week is not consulted.
        int leftTime = 0;
        ActiveInfo activeInfo = GetActiveByID(activeID);
        DateTime now = Helper.GetServerUTCTime();

        if (activeInfo == null)
            return leftTime;

        leftTime = (int)activeInfo.ActiveEndTime.Subtract(now).TotalSeconds;

        if (leftTime <= 0)
            leftTime = 0;

        if (leftTime != 0)
            return leftTime;

        TimeInfo timeInfo;
        DateTime settTime = now;

        for (int j = 0; j < activeInfo.time.timeinfo.Count; j++)
        {
            timeInfo = activeInfo.time.timeinfo[j];

            settTime = new DateTime(now.Year, now.Month, now.Day, timeInfo.Hour, timeInfo.Min, 0);
            leftTime = (int)settTime.Subtract(now).TotalSeconds;

            if (leftTime > 0)
            {
                break;
            }
        }

        if (leftTime <= 0)
            leftTime = 0;

        return leftTime;
    }

    /// <summary>
    /// 天天活动时间
    /// </summary>
    /// <returns></returns>
    public string GetActiveNextTime(int activeID)
    {
        // Finds the soonest slot still ahead today by clock time, and tries the same clock times
        // tomorrow when none remains. Week is ignored. minTime 0 means "none yet" because only
        // positive gaps are kept.
        ActiveInfo activeInfo = GetActiveByID(activeID);

        if (activeInfo == null)
            return string.Empty;

        bool haveTime = false;
        int minTime = 0;
        DateTime now = Helper.GetServerUTCTime();
        DateTime settTime = now;
        TimeInfo timeInfo;

        for (int j = 0; j < activeInfo.time.timeinfo.Count; j++)
        {
            timeInfo = activeInfo.time.timeinfo[j];

            DateTime time = new DateTime(now.Year, now.Month, now.Day, timeInfo.Hour, timeInfo.Min, 0);
            int leftTime = (int)time.Subtract(now).TotalSeconds;

            if (leftTime > 0)
            {
                haveTime = true;

                if (minTime == 0 || minTime > leftTime)
                {
                    settTime = time;
                    minTime = leftTime;
                }
            }
        }

        // Example: slots 12:00 and 20:00, now 21:00. Both have passed today, so tomorrow's 12:00
        // (15 h away) beats 20:00 (23 h) and is chosen.
        if (!haveTime)//判断明天的
        {
            for (int j = 0; j < activeInfo.time.timeinfo.Count; j++)
            {
                timeInfo = activeInfo.time.timeinfo[j];

                DateTime time = new DateTime(now.Year, now.Month, now.Day, timeInfo.Hour, timeInfo.Min, 0);
                time = time.AddDays(1);
                int leftTime = (int)time.Subtract(now).TotalSeconds;

                if (leftTime > 0)
                {
                    haveTime = true;

                    if (minTime == 0 || minTime > leftTime)
                    {
                        settTime = time;
                        minTime = leftTime;
                    }
                }
            }
        }

        if (haveTime)
        {
            string timeStr = Helper.IntToString(settTime.Hour, 2) + ":" + Helper.IntToString(settTime.Minute, 2);

            // A slot tomorrow always has a different Day value, even across a month end, so this
            // picks text 100379 for today and 100380 for tomorrow.
            if (now.Day == settTime.Day)
                return string.Format(UnitySingleton<DataManager>.Instance.GetString(100379), timeStr);
            else
                return string.Format(UnitySingleton<DataManager>.Instance.GetString(100380), timeStr);
        }

        return string.Empty;
    }

    /// <summary>
    /// 设置是否开启
    /// </summary>
    /// <param name="info"></param>
    /// <param name="pos"></param>
    private void SetActiveInfo(ActiveInfo info, int pos)
    {
        // Clears the previous flags. The local activeState mirrors what earlier slots in this pass
        // have set, so later slots can defer to it. With no main player the state stays -1, and
        // the button update and sort at the end are skipped.
        actives[pos].ActiveSpcial = 0;
        actives[pos].isOpenOneDay = false;
        int activeState = -1;

        actives[pos].ActiveState = -1;

        int sec = 0;

        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
            return;

        if (info.LevelLimit > UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel)//等级判断
        {
            // Below the level limit: state 0, and no slots are examined.
            actives[pos].ActiveState = 0;
            return;
        }

        // No slots means open all day, and ActiveState stays -1.
        if (info.time == null || info.time.timeinfo.Count == 0)
        {
            actives[pos].isOpenOneDay = true;
        }
        else
        {
            for (int j = 0; j < info.time.timeinfo.Count; j++)
            {
                TimeInfo timeInfo = info.time.timeinfo[j];

                //固定开启
                if (timeInfo.Week == -1 && timeInfo.Hour == -1 && timeInfo.Min == -1)
                {
                    actives[pos].isOpenOneDay = true;
                }
                else
                {
                    DateTime curr = Helper.GetServerUTCTime();

                    // Slot for another weekday: stores ended (1) only if no earlier slot has set a
                    // state.
                    if (timeInfo.Week != -1 && (int)curr.DayOfWeek != timeInfo.Week)
                    {
                        if (activeState == -1)
                        {
                            actives[pos].ActiveState = 1;
                            activeState = 1;
                        }
                    }
                    else if (timeInfo.Week == (int)curr.DayOfWeek && timeInfo.Hour == -1 && timeInfo.Min == -1)
                    {
                        actives[pos].isOpenOneDay = true;
                    }
                    else
                    {
                        // The slot applies today (Week -1 or today's weekday). leftSec is the
                        // signed number of seconds from now to today's Hour:Min; for example, now
                        // 10:00 and slot 12:00 give 7200.
                        DateTime settTime = new DateTime(curr.Year, curr.Month, curr.Day, timeInfo.Hour, timeInfo.Min, 0);
                        int leftSec = (int)settTime.Subtract(curr).TotalSeconds;

                        // Starts within 10 minutes: state 3, with a recheck at the start time.
                        // This branch and the running branch overwrite whatever an earlier slot
                        // set; states 1 and 2 only apply when nothing higher is set.
                        if (leftSec <= 600 && leftSec > 0)
                        {
                            actives[pos].ActiveState = 3;
                            activeState = 3;

                            AddRefrshTime(settTime);
                            actives[pos].nextActiveTime = settTime;

                            actives[pos].ActiveSpcial = timeInfo.IsTips;
                        }
                        else if (leftSec < 0 && Mathf.Abs(leftSec) < info.LastTime)//开启
                        {
                            // ActiveState was reset to -1 at the top of this call, so this flag is
                            // raised unless an earlier slot in this same pass already stored 4.
                            if (actives[pos].ActiveState != 4)
                            {
                                UIDayTargetActive.bRefresh = true;
                            }

                            //如果是合服活动则进行时间判断
                            if (actives[pos].ID == 56)
                            {
                                // For this ID, a nonzero nStartServerDay below 4 stores 1 instead
                                // of 4, although the local activeState still becomes 4.
                                if (DataManager.Instance.nStartServerDay != 0 &&
                                    DataManager.Instance.nStartServerDay < 4)
                                {
                                    actives[pos].ActiveState = 1;
                                }
                                else
                                {
                                    actives[pos].ActiveState = 4;
                                }
                            }
                            else
                            {
                                actives[pos].ActiveState = 4;
                            }
                            activeState = 4;
                            actives[pos].ActiveSpcial = timeInfo.IsTips;

                            actives[pos].nextActiveTime = settTime;

                            // The run ends LastTime seconds after the start, and that moment is
                            // queued. Example: start 20:00 with LastTime 1800 gives 20:30.
                            actives[pos].ActiveEndTime = settTime.AddSeconds(info.LastTime);
                            AddRefrshTime(settTime.AddSeconds(info.LastTime));
                        }
                        else if (leftSec < 0 && Mathf.Abs(leftSec) >= info.LastTime)
                        {
                            // Ended slot: stores 1 only when no slot has set 2, 3 or 4.
                            if (activeState > 1)
                                continue;

                            activeState = 1;
                            actives[pos].ActiveState = 1;
                        }
                        else
                        {
                            // Reached when the start is more than 10 minutes away or exactly now.
                            // Stores 2 unless 3 or 4 is set, and sec tracks the nearest such slot
                            // for nextActiveTime.
                            if (activeState > 2)
                                continue;

                            actives[pos].ActiveState = 2;
                            activeState = 2;

                            if (sec == 0 || sec > leftSec)
                            {
                                sec = leftSec;
                                actives[pos].nextActiveTime = settTime;
                            }

                            // Queues both the start and 10 minutes before it, so later checks move
                            // the state to 3 and then 4. Example: slot 12:00 queues 11:50 and
                            // 12:00.
                            AddRefrshTime(settTime);
                            AddRefrshTime(settTime.AddSeconds(-600));
                        }
                    }
                }
            }
        }

        actives[pos].TrySetBtnState();
        // Keeps RefreshTime ascending so that RefreshTime[0] is the earliest pending moment.
        RefreshTime.Sort();
    }

    private void AddRefrshTime(DateTime times)
    {
        DateTime d1 = new DateTime(1970, 1, 1, 0, 0, 0);

        // Ticks are 100-ns units, so dividing by 10000 gives milliseconds since 1970-01-01; for
        // example, 00:00:01 on that day gives 1000. Stamps already present are not added again.
        ulong lt = (ulong)(times.Ticks - d1.Ticks) / 10000;

        if (!RefreshTime.Contains(lt))
            RefreshTime.Add(lt);
    }

    private void DelRefrshTime(ulong times)
    {
        RefreshTime.Remove(times);
    }

    /// <summary>
    /// 检测活动是否开启
    /// </summary>
    public void CheckActive()
    {
        // Recomputes every activity, then passes to ShowLimitActive the ID of the last activity in
        // list order that is running (state 4) with ShowInBottomRight 1, or 0 when none qualifies.
        int theLast = 0;

        for (int i = 0; i < actives.Count; i++)
        {
            SetActiveInfo(actives[i], i);

            //判断限时类UI
            if (actives[i].ActiveState == 4 && actives[i].ShowInBottomRight == 1)
            {
                theLast = actives[i].ID;
            }
        }

        //规则说明界面 预告时间
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIAcitveYuGao))
        {
            UIActiveYuGao.bRefresh = true;
        }

        //右下角活动
        UnitySingleton<UIManager>.Instance.ShowLimitActive(theLast);

        UnitySingleton<TradeManager>.Instance.ShowTradeWarStartTip();
    }

    #endregion

    #region 活动次数

    /// <summary>
    /// 获取活动最大次数
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public int GetActiveMaxCount(int id)
    {
        int count = 0;
        ActiveInfo activeInfo = GetActiveByID(id);

        if (activeInfo == null)
        {
            if (LOG.LogError)
            {
                UnityEngine.Debug.LogError("未找到该活动 ID:" + id);
            }
            return 0;
        }

        // The ID is cast straight to ActiveType. Only Arena adds the player's
        // "NewArenaBuyCount_Day" value to MaxCount.
        ActiveType at = (ActiveType)id;

        switch (at)
        {
            case ActiveType.Arena:
                count = activeInfo.MaxCount + UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("NewArenaBuyCount_Day");
                break;
            default:
                count = activeInfo.MaxCount;
                break;
        }

        activeInfo = null;
        return count;
    }

    //获取活动最大次数（不加VIP次数）
    public int GetActiveMaxCountWithOutVip(int id)
    {
        ActiveInfo activeInfo = GetActiveByID(id);

        if (activeInfo == null)
        {
            if (LOG.LogError)
            {
                UnityEngine.Debug.LogError("未找到该活动 ID:" + id);
            }
            return 0;
        }
        return activeInfo.MaxCount;
    }

    /// <summary>
    /// 获得最大次数的字符串
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetActiveCountStr(int id)
    {
        string str = string.Empty;
        ActiveInfo activeInfo = GetActiveByID(id);

        if (activeInfo == null)
            return string.Empty;

        int maxCount = GetActiveMaxCount(id);
        int useCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(activeInfo.Script);

        // A max count of -1 returns fixed text 150637 instead of a ratio.
        if (maxCount == -1)
            return UnitySingleton<DataManager>.Instance.GetString(150637);

        // Usage is read from the player's int data under the activity's Script key and capped at
        // the max. Example: 2 of 5 shows green "2/5", and 7 of 5 shows red "5/5".
        if (useCount >= maxCount)
        {
            str = maxCount + "/" + maxCount;
        }
        else
        {
            str = useCount + "/" + maxCount;
        }

        if (useCount < maxCount)
        {
            str = MyColor.GetColor(str, EMyColor.Green);
        }
        else
        {
            str = MyColor.GetColor(str, EMyColor.Red);
        }

        activeInfo = null;
        return str;
    }

    /// <summary>
    /// 额外增加次数提示
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetVipCountStr(int id)
    {
        string str = string.Empty;
        ActiveInfo activeInfo = GetActiveByID(id);

        if (activeInfo == null)
            return str;

        int maxCount = GetActiveMaxCount(id);
        int useCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(activeInfo.Script);

        if (maxCount == -1 || activeInfo.VipIndex == 0)
        {
            return str;
        }

        int vipCount = 0;
        if (vipCount <= 0)
        {
            return str;
        }

        int otherCount = 0;

        if (useCount > maxCount)
        {
            otherCount = useCount - maxCount;
        }

        str = UnitySingleton<DataManager>.Instance.GetString(199003) + otherCount + "/" + vipCount;

        if (otherCount < vipCount)
        {
            str = MyColor.GetColor(str, EMyColor.Green);
        }
        else
        {
            str = MyColor.GetColor(str, EMyColor.Red);
        }

        activeInfo = null;

        return str;
    }

    #endregion

    #region 活动红点

    /// <summary>
    /// Maps RedTipType to ActiveRedTip. Only Arena has a check, so every other type and a null info
    /// give false.
    /// </summary>
    public bool RedTip(ActiveInfo info)
    {
        if (info == null) return false;

        ActiveRedTip art = (ActiveRedTip)info.RedTipType;
        switch (art)
        {
            case ActiveRedTip.Arena:
                return UIArena.ChechRedTip();
            default:
                break;
        }

        return false;
    }

    public bool RedTip(ActiveRedTip type)
    {
        switch (type)
        {
            case ActiveRedTip.Arena:
                return UIArena.ChechRedTip();
            default:
                break;
        }

        return false;
    }

    #endregion

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so LoopTime counts down about
    /// one second of game time between checks.
    /// </summary>
    void FixedUpdate()
    {
        if (TimeGo)//判断那些未开启的活动是否开启
        {
            LoopTime -= Time.deltaTime;
            if (LoopTime <= 0.01f)
            {
                // While the flag is set, league state is 3 and the player's league info exists,
                // this checks whether the KFZ fight for the player's grade can be joined. Once it
                // can, UITopRight_Btn.bShowKFA is raised and the check stops.
                if (bCheckKFZTime && UnitySingleton<TradeManager>.Instance.GetCurrTimeLeagueState() == 3 && UnitySingleton<TradeManager>.Instance.myTradeLWInfo != null)
                {
                    KFGHZFightTimeInfo kkfinfo = UnitySingleton<TradeManager>.Instance.GetKFZFightTimeInfoByID((int)UnitySingleton<TradeManager>.Instance.myTradeLWInfo.nGrade);
                    // Returning here skips the refresh step and leaves LoopTime unreset, so the
                    // lookup is retried on the next fixed step.
                    if (kkfinfo == null)
                    {
                        //还没有得到数据
                        return;
                    }
                    if (kkfinfo.CheckCanJoin())
                    {
                        UITopRight_Btn.bShowKFA = true;
                        ActiveManager.bCheckKFZTime = false;
                    }
                }

                // Handles at most one expired stamp per check. CheckActive recomputes the states
                // and re-sorts RefreshTime, and then its first entry is removed. Global.ServerTime
                // is compared directly with the millisecond stamps.
                if (RefreshTime.Count > 0 && Global.ServerTime > RefreshTime[0])
                {
                    CheckActive();
                    DelRefrshTime(RefreshTime[0]);
                    UnitySingleton<UIManager>.Instance.ShowQAState();
                    UnitySingleton<DataManager>.Instance.GetTimeActInfoRemind();
                }

                LoopTime = 1f;
            }
        }
    }
    #region IManagerImplementation
    public bool Init()
    {
        return true;
    }
    #endregion
}
