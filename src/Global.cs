/*
 * Holds static state shared across the game. It keeps a server clock extrapolated from the local
 * clock, and two FIFO queues of pending message tips that the UI drains head-first. It also caches
 * a screen scale relative to a 1334x750 reference layout. The queues are meant to be read with
 * GetOne… for the current entry and HaveNext… to drop it, in that order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Global
    {
        public static int LifeTime = 0;

     public static uint WaitFightTime = 0;
     
     public static bool ChatUIIsOpen = false;

     public static ulong TimePing = 0;

     public static uint AccontMaxPlayerLevel = 0;

     public static EGAMETYPE GameType = EGAMETYPE.Beta;

     public static int GameType_ = 1; //0alpha, 1beta, 2release..
    private static ulong servertime = 0;
    
    private static ulong LoginStartTime = 0;

    public static bool FontFixed = false;

    /// <summary>
    /// The setter records the server time in milliseconds together with the local clock (DateTime
    /// ticks / 10000, also in ms); the getter adds the local time elapsed since then. Example: set
    /// to 1,000,000 when the local clock reads 5,000; a read at local 7,500 returns 1,002,500.
    /// Reading before any set just returns the local ms count.
    /// </summary>
    public static ulong ServerTime
    {
        get { return servertime + (ulong)(System.DateTime.Now.Ticks / 10000) - LoginStartTime; }
        set
        {
            servertime = value;
            LoginStartTime = (ulong)(System.DateTime.Now.Ticks / 10000);
        }
    }

    public static uint ServerTimeForSecond
    {
        get 
        {
            // Integer division truncates, so 1,002,999 ms reads as 1002 seconds.
            uint seconds = (uint)(ServerTime / 1000);
            return seconds;
        }
    }

    private const int NormalWidth = 1334;
    private const int NormalHeight = 750;
    private static float screenScale = -1f;

    //世界时间
    public static ulong WorldTime
    {
        get            
        {
            //console与世界时间相差8小时
            ulong times = 28800000;
            // 28,800,000 ms is exactly eight hours, taken off the extrapolated server time.
            return ServerTime - times;
        }
    }

    public static CreateType MainCreateType = CreateType.Unknow;
    public static bool NeedCreateAction = false;

    /// <summary>
    /// A tip whose dpType is already queued is not added again, but the UI is still asked to show
    /// tips. Entries with dpType NULL are never treated as duplicates, so any number of them can
    /// queue.
    /// </summary>
    public static void AddMessage(MyMessageInfo info)
    {
        for(int i = 0; i < messageList.Count; i ++)
        {
            if (messageList[i].dpType == info.dpType && info.dpType != MessageDisposType.NULL)
            {
                UnitySingleton<UIManager>.Instance.TryToShowMessageTip(false);
                return;
            }
        }
        messageList.Add(info);
        UnitySingleton<UIManager>.Instance.TryToShowMessageTip(false);
    }
    public static void ClearAllMessageTip()
    {
        messageList.Clear();
    }
    /// <summary>
    /// Discards the current head first and then reports whether another entry is waiting. Calling
    /// it before GetOneMessage would lose the first message unread. On an empty list it removes
    /// nothing and returns false.
    /// </summary>
    public static bool HaveNextMessage()
    {
        if (messageList.Count > 0)
        {
            messageList.RemoveAt(0);
        }
        return messageList.Count > 0;
        
    }

    /// <summary>
    /// Peeks at the head without removing it, so repeated calls return the same entry until
    /// HaveNextMessage runs; returns null when the queue is empty.
    /// </summary>
    public static MyMessageInfo GetOneMessage()
    {
        if (messageList.Count > 0)
        {
            MyMessageInfo mInfo = new MyMessageInfo();
            mInfo = messageList[0];
            return mInfo;
        }
        return null;
    }

    
    /// <summary>
    /// Same dedup rule as AddMessage, applied to need-goods tips; both branches open the
    /// UITipNeedGoods window, so a duplicate still brings the window up.
    /// </summary>
    public static void AddNeedGoodsMessage(MyMessageNeedGoodsInfo info)
    {
        for (int i = 0; i < messageNeedGoodsList.Count; i++)
        {
            if (messageNeedGoodsList[i].dpType == info.dpType && info.dpType != MessageNeedGoodsType.NULL)
            {
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITipNeedGoods);
                return;
            }
        }
        messageNeedGoodsList.Add(info);
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITipNeedGoods);
    }
    public static void ClearAllNeedGoodsMessageTip()
    {
        messageNeedGoodsList.Clear();
    }
    public static bool HaveNextNeedGoodsMessage()
    {
        if (messageNeedGoodsList.Count > 0)
        {
            messageNeedGoodsList.RemoveAt(0);
        }
        return messageNeedGoodsList.Count > 0;
        
    }

    public static MyMessageNeedGoodsInfo GetOneNeedGoodsMessage()
    {
        if (messageNeedGoodsList.Count > 0)
        {
            MyMessageNeedGoodsInfo mInfo = new MyMessageNeedGoodsInfo();
            mInfo = messageNeedGoodsList[0];
            return mInfo;
        }
        return null;
    }

    private static List<MyMessageInfo> messageList = new List<MyMessageInfo>();

    private static List<MyMessageNeedGoodsInfo> messageNeedGoodsList = new List<MyMessageNeedGoodsInfo>();

    /// <summary>
    /// Computed on first read only; the -1 initial value marks it as unset. Takes the smaller of
    /// the width and height ratios so the layout fits both ways: at 1920x1080, 1920/1334 ≈ 1.439
    /// and 1080/750 = 1.44, so it returns ≈ 1.439. Later resolution changes are not picked up.
    /// </summary>
    public static float ScreenScale
    {
        get
        {
            if (screenScale < 0)
            {
                float xScale = 1f * Screen.width / NormalWidth;
                float yScale = 1f * Screen.height / NormalHeight;

                screenScale = (yScale < xScale ? yScale : xScale);
            }
            return screenScale;
        }
    }  

    public static Queue<List<TalkChat>> talkMovieList = new Queue<List<TalkChat>>();

}
