/*
 * Schedules local push notifications through an INotification backend, which Init creates as
 * AndroidNotification and then clears. OnReadNotificationConfig stores the loaded config.
 * SetLocalNotificationByConfig turns each enabled entry's time list into daily repeating or weekly
 * one-shot notifications. Every notification goes through Register, which uses the app's product
 * name as its title.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;
using System;


//本地推送

class DefaultNotification : IDisposable, INotification
{
    /// <summary>
    /// Every member of this class is empty, so registering through it has no effect.
    /// </summary>
    public void Register(int id, string name, string title, string content, DateTime triggerTime, bool repeat)
    {
    }

    public void Unregister(int id)
    {
    }

    public void ClearAll()
    {
    }

    public void Dispose()
    {
    }
}

public class NotificationManager : UnitySingleton<NotificationManager>, IManager
{
    private INotification m_notification;

    public NotificationConfig noConfig;

    public bool Init()
    {
        m_notification = CreateObj();
        ClearAll();
        return true;
    }

    private INotification CreateObj()
    {
        // Always returns the Android backend; DefaultNotification is not used here.
        INotification obj = new AndroidNotification();
        return obj;
    }

    public void Register(int id, string content, DateTime triggerTime, bool repeat)
    {
        // Empty content throws ArgumentException, and so does an empty product name.
        if (string.IsNullOrEmpty(content))
        {
            throw new ArgumentException("content");
        }

        string title = Application.productName;

        if (string.IsNullOrEmpty(title))
        {
            throw new ArgumentException("title");
        }

        // content fills both the name and the content arguments.
        m_notification.Register(id, content, title, content, triggerTime, repeat);

        if(LOG.LogError)
        {
            Debug.LogError(string.Format("local push, id: {0}, title: {1},  content: {2},  Time: {3}  repeat: {4}", 
                id, title, content, triggerTime, repeat));
        }
    }

    public void Unregister(int id)
    {
        m_notification.Unregister(id);
    }

    public void ClearAll()
    {
        m_notification.ClearAll();
    }


    public void Dispose()
    {
        m_notification.Dispose();
    }
    /// <summary>
    /// 读取配置数据返回的方法
    /// </summary>
    /// <param name="ta"></param>
    public void OnReadNotificationConfig(UnityEngine.Object ta)
    {
        noConfig = ta as NotificationConfig;
    }

    public List<NotificationInfo> GetNotificationList()
    {
        // Throws if called before the config has been read, because noConfig is still null.
        return noConfig.niList;
    }

    /// <summary>
    /// 根据本地推送配置设置推送数据
    /// </summary>
    public void SetLocalNotificationByConfig()
    {
        if (noConfig == null || UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
            return;

        DateTime now = Helper.GetServerUTCTime();

        // Skips entries the player has turned off in local settings. The first time entry is registered
        // under the entry ID; further time entries get IDs above the largest entry ID.
        int extraId = 0;
        for (int i = 0; i < noConfig.niList.Count; i++)
            extraId = Math.Max(extraId, noConfig.niList[i].ID);

        for (int i = 0; i < noConfig.niList.Count; i++)
        {
            int firstExtra = extraId;
            // extraId advances even for entries skipped below, so IDs stay the same whichever
            // settings are on. Example: entry IDs 1, 2 and 3 with 3, 1 and 2 times get IDs 1, 4,
            // 5; 2; and 3, 6.
            extraId += Math.Max(0, noConfig.niList[i].timeList.Count - 1);

            if (!LocalSetting.GetActiveNotificationState(noConfig.niList[i].scriptStr))
                continue;

            for (int j = 0; j < noConfig.niList[i].timeList.Count; j++)
            {
                NotificationTime ntime = noConfig.niList[i].timeList[j];
                int notifyId = j == 0 ? noConfig.niList[i].ID : firstExtra + j;

                //每天通知
                if (ntime.WeekDay < 0)
                {
                    DateTime settTime = new DateTime(now.Year, now.Month, now.Day, ntime.Hour, ntime.Minite, 0);
                    int leftTime = (int)settTime.Subtract(now).TotalSeconds;

                    // A time that has already passed today moves to tomorrow, and the notification
                    // repeats from there.
                    if (leftTime < 0)
                    {
                        settTime = settTime.AddDays(1);
                    }

                    Register(notifyId, UnitySingleton<DataManager>.Instance.GetString(noConfig.niList[i].DescID), settTime, true);
                }
                else//每周通知
                {
                    DateTime settTime = new DateTime(now.Year, now.Month, now.Day, ntime.Hour, ntime.Minite, 0);

                    if (ntime.WeekDay != (int)now.DayOfWeek)
                    {
                        // DayOfWeek uses 0 for Sunday; mapping it to 7 makes Monday 1 through
                        // Sunday 7. Example: today Friday (5) and target Monday (1) give 1 + 7 - 5
                        // = 3 days ahead, while target Saturday gives 1.
                        int settDay = ntime.WeekDay == 0 ? 7 : ntime.WeekDay;

                        int nowDay = now.DayOfWeek == 0 ? 7 : (int)now.DayOfWeek;
                        int day = nowDay < settDay ? settDay - nowDay : settDay + 7 - nowDay;

                        settTime = settTime.AddDays(day);
                    }
                    else
                    {
                        int leftTime = (int)settTime.Subtract(now).TotalSeconds;

                        // Same weekday with the time already passed: moved one week later. Weekly
                        // entries are registered without repeat.
                        if (leftTime < 0)
                        {
                            settTime = settTime.AddDays(7);
                        }
                    }

                    Register(notifyId, UnitySingleton<DataManager>.Instance.GetString(noConfig.niList[i].DescID), settTime, false);
                }
            }
        }
    }
}
