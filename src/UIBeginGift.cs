/*
 * Drives a daily gift panel from a server message held in static fields. Show builds the widgets
 * once, finds today's day and the scroll offset, then fills the progress bar and the selected
 * day's rewards. A wrap content calls OnInitializeItem to fill four recycled day cells, shifted by
 * need. Other code sets the static flags, and FixedUpdate polls them to redraw or change the
 * selected day. The Get button sends a claim for choiceDay. In newAreaInfo, state 0 shows the get
 * button, 1 shows the claimed marker, and -1 shows the tomorrow label for the next day.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public class UIBeginGift : MonoBehaviour {
    private UILabel lab_Manual;
    private UISlider slider;
    private UILabel reduced_value;
    private GameObject btn_Get;
    private GameObject alreadyGet;
    private GameObject labtomor;
    private UIScrollView originalPanel;
    private SpringPanel mySpring;
    private UIPanel myPanel;
    private UIMyWrapContent uiWrap;
    /// <summary>
    /// Four day cells recycled by the wrap; Init fills them from the children DayInfo0 to DayInfo3.
    /// </summary>
    private Item_BeginGift[] ItembGList = new Item_BeginGift[4];
    private Item_Good[] GoodsList = new Item_Good[4];

    private bool bInit = false;
    /// <summary>
    /// One-based index of the current day, capped at msgBeginGift.num; 0 means no day is known.
    /// </summary>
    private int todayID = 0;
    private int alreadyGift = 0;
    private int choiceDay = 0;
    private List<BGiftDayInfo> BeginGiftInfo = new List<BGiftDayInfo>();

    private bool bIsAlready = false;
    private int DayAlready = 0;
    private bool bWrap = false;
    /// <summary>
    /// Offset added to the wrap's realIndex to get a day index, so the first cell can start at a
    /// later day.
    /// </summary>
    private int need = 0;

    public static MSGS2C_MISC_NEWAREAGIFT_INFO msgBeginGift = new MSGS2C_MISC_NEWAREAGIFT_INFO();
    public static bool bRefreshUI = false;
    public static bool bNewDay = false;
    public static int nowShowDay = 0;
    public static bool bHaveReword = false;
    public static bool bHaveActive = false;   

    /// <summary>
    /// With msgBeginGift set to null, both Check methods leave their flags false and Show logs an
    /// error and stops, until a new message is assigned.
    /// </summary>
    public static void ClearData()
    {
        msgBeginGift = null;
        bRefreshUI = false;
        nowShowDay = 0;
        bHaveReword = false;
        bNewDay = false;
    }

    /// <summary>
    /// Sets bHaveReword when feature 1022 is usable and any of the first num entries has state 0.
    /// </summary>
    public static void CheckHaveReword()
    {
        bHaveReword = false;
        if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(1022, false))
        {
            return;
        }

        if (msgBeginGift == null)
        {
            return;
        }
        if (msgBeginGift.num <= 0)
        {
            return;
        }
        for (int i = 0; i < msgBeginGift.num; i++ )
        {
            if (msgBeginGift.newAreaInfo[i].state == 0)
            {
                bHaveReword = true;
                break;
            }
        }
    }

    /// <summary>
    /// Sets bHaveActive when feature 1022 is usable and any entry has state -1 or 0; the count is
    /// compared only against zero.
    /// </summary>
    public static void CheckHaveActive()
    {
        bHaveActive = false;
        if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(1022, false))
        {
            return;
        }
        int ayLast = 0;
        if (msgBeginGift == null)
        {
            return;
        }
        if (msgBeginGift.num <= 0)
        {
            return;
        }
        for (int i = 0; i < msgBeginGift.num; i++)
        {
            if (msgBeginGift.newAreaInfo[i].state == -1 || msgBeginGift.newAreaInfo[i].state == 0)
            {
                ayLast++;
            }
        }
        bHaveActive = ayLast > 0;
    }

    /// <summary>
    /// Runs once. The child names must match the prefab, and the wrap callback is attached after
    /// InitThis.
    /// </summary>
    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        lab_Manual = this.transform.FindChild("Lab_Manual").GetComponent<UILabel>();
        slider = this.transform.FindChild("Slider").GetComponent<UISlider>();
        reduced_value = slider.transform.FindChild("Reduced_value").GetComponent<UILabel>();
        btn_Get = this.transform.FindChild("Btn_Get").gameObject;
        alreadyGet = this.transform.FindChild("AlreadyGet").gameObject;
        labtomor = this.transform.FindChild("labtomor").gameObject;
        Transform panel = this.transform.FindChild("Panel_Info");
        myPanel = panel.GetComponent<UIPanel>();
        originalPanel = panel.GetComponent<UIScrollView>();
        mySpring = panel.GetComponent<SpringPanel>();
        uiWrap = originalPanel.transform.FindChild("drag").GetComponent<UIMyWrapContent>();
        for (int i = 0; i < 4; i++)
        {
            GoodsList[i] = this.transform.FindChild("GoodsList/Item_Goods" + i).GetComponent<Item_Good>();
            ItembGList[i] = originalPanel.transform.FindChild("drag/DayInfo" + i).GetComponent<Item_BeginGift>();
        }
        uiWrap.InitThis();
        uiWrap.onInitializeItem = OnInitializeItem;
    }

    public void Show()
    {
        Init();
        // Runs before the null checks below because SetDayAndPos has its own guard on
        // msgBeginGift.
        SetDayAndPos();
        if (msgBeginGift == null)
        {
            Debug.LogError("消息：MSG_LOGIC2C_NEWAREAGIFT_INFO为空");
            return;
        }
        if (msgBeginGift.newAreaInfo == null)
        {
            Debug.LogError("消息：MSG_LOGIC2C_NEWAREAGIFT_INFO为空");
            return;
        }
        BeginGiftInfo = UnitySingleton<DataManager>.Instance.GetBeginGift();
        lab_Manual.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(190900), BeginGiftInfo.Count);
        ShowAllGiftInfo();
        this.gameObject.SetActive(true);
    }

    //每次显示状态改变都会调用的地方，用于显示正确的数据
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (go.name.StartsWith("DayInfo"))
        {// 这里不要用item.name.Contains("item");会占用大量的GC
            // Reads the cell slot from the name, for example DayInfo2 gives 2; if parsing fails, v
            // stays 0.
            int v = 0;
            int.TryParse(go.name.Replace("DayInfo", string.Empty), out v);

            // With need 3 and realIndex 0, i is 3, the fourth day. The same i indexes both the
            // configured days and the server entries.
            int i = Mathf.Abs(realIndex + need);
            // Cells past the last configured day are hidden rather than filled.
            if (i > BeginGiftInfo.Count - 1)
            {
                ItembGList[v].Hide();
            }
            else
            {
                ItembGList[v].ShowGiftInfo(BeginGiftInfo[i], msgBeginGift.newAreaInfo[i], choiceDay);
            }
        }
    }

    /// <summary>
    /// Sets todayID to the smaller of the player's NewAreaStatis and num. If today's entry is
    /// claimed, it picks DayAlready: the latest earlier unclaimed day, otherwise the next day
    /// capped at the array length. Example: todayID 4 with states [1,0,1,1] scans index 2
    /// (claimed), then index 1 (state 0), giving DayAlready 2. The method returns early with no
    /// player, no message or todayID 0, leaving earlier values in place.
    /// </summary>
    void SetDayAndPos()
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return;
        }
        int NewAreaStatis = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("NewAreaStatis");


        if (msgBeginGift == null || msgBeginGift.num == 0)
        {
            return;
        }
        if (NewAreaStatis >= msgBeginGift.num)
        {
            todayID = msgBeginGift.num;
        }
        else
        {
            todayID = NewAreaStatis;
        }
        if (todayID == 0)
        {
           return;
        }
        if (msgBeginGift.newAreaInfo[todayID - 1].state == 1)
        {
            bIsAlready = true;
            if (todayID + 1 > msgBeginGift.newAreaInfo.Length)
            {
                DayAlready = msgBeginGift.newAreaInfo.Length;
            }
            else
            {
                DayAlready = todayID + 1;
            }
            if (todayID != 1)
            {
                for (int q = 1; q < todayID; q++)
                {
                    if (msgBeginGift.newAreaInfo[todayID - 1 - q].state == 0)
                    {
                        DayAlready = todayID - q;
                        break;
                    }
                }
            }
        }
        else
        {
            bIsAlready = false;
        }
        SetItembeginGPos();
    }

    /// <summary>
    /// Counts claimed entries; ShowAllGiftInfo uses the count for the progress label and slider.
    /// </summary>
    void CheckDayAndAlready()
    {
        alreadyGift = 0;
        for (int i = 0; i < msgBeginGift.num; i++ )
        {
            if (msgBeginGift.newAreaInfo[i].state == 1)
            {
                alreadyGift++;
            }
        }
    }

    /// <summary>
    /// Chooses need so the focused day is the second visible cell, or so the last three days are in
    /// view near the end. Example: 7 days with day 7 focused gives need 4, so indexes 4 to 6 are
    /// visible. When the focused day is 1 or 2, need keeps its previous value.
    /// </summary>
    void SetItembeginGPos()
    {
        if (bIsAlready)
        {
            if (DayAlready > 2)
            {
                int itemNum1 = UnitySingleton<DataManager>.Instance.GetBeginGift().Count;
                if (DayAlready == itemNum1 || DayAlready == (itemNum1 - 1))
                {
                    need = itemNum1 - 3;
                }
                else
                {
                    need = DayAlready - 2;
                }
            }
        }
        else
        {
            if (todayID > 2)
            {
                int itemNum1 = UnitySingleton<DataManager>.Instance.GetBeginGift().Count;
                if (todayID == itemNum1 || todayID == (itemNum1 - 1))
                {
                    need = itemNum1 - 3;
                }
                else
                {
                    need = todayID - 2;
                }
            }
        }
    }

    void CheckMe()
    {
        for (int i = 0; i < ItembGList.Length; i++)
        {
            ItembGList[i].CheckMe(choiceDay);
        }
    }

    /// <summary>
    /// Sets the wrap range to minus need through count minus 1 minus need, so realIndex plus need
    /// covers 0 to count minus 1. The label reads claimed/total, and 3 of 7 gives a slider value
    /// near 0.43. bWrap makes FixedUpdate force a wrap on the next fixed step. The scroll view is
    /// then reset to a fixed position with a zero clip offset.
    /// </summary>
    void ShowAllGiftInfo()
    {
        CheckDayAndAlready();
        uiWrap.maxIndex = BeginGiftInfo.Count - 1 - need;
        uiWrap.minIndex = 0 - need;
        bWrap = true;
        reduced_value.text = alreadyGift + "/" + BeginGiftInfo.Count;
        slider.value = alreadyGift / (float)BeginGiftInfo.Count;

        // 如果是第一天，不是领取
        if (todayID == 1 && !bIsAlready)
        {
            uiWrap.transform.localPosition = new Vector3(-214, 35, 0);
        }

        if (bIsAlready)
        {
            ShowGiftInfo(DayAlready);
        }
        else if (todayID > 0)
        {
            ShowGiftInfo(todayID);
        }
        mySpring.enabled = false;
        originalPanel.ResetPosition();
        this.transform.FindChild("Panel_Info").transform.localPosition = new Vector3(108, -22, 0);
        myPanel.clipOffset = Vector2.zero;
    }

    /// <summary>
    /// dayid is one-based and must be within newAreaInfo. choiceDay set here is the day SendGetMsg
    /// claims and the day each cell's CheckMe receives.
    /// </summary>
    void ShowGiftInfo(int dayid)
    {
        choiceDay = dayid;
        btn_Get.SetActive(msgBeginGift.newAreaInfo[dayid - 1].state == 0);
        alreadyGet.SetActive(msgBeginGift.newAreaInfo[dayid - 1].state == 1);
        // The tomorrow label appears only for the day right after todayID while it is still in
        // state -1.
        labtomor.SetActive(msgBeginGift.newAreaInfo[dayid - 1].state == -1 && dayid == (todayID + 1));
        BGiftDayInfo item = UnitySingleton<DataManager>.Instance.GetBeginGiftInfo(dayid);
        if(item == null)
        {
            Debug.LogError("得到开服大礼天数礼包信息错误，天数为" + dayid);
            return;
        }
        // All four reward slots are hidden first, then up to four rewards are filled; any rewards
        // past the fourth are not shown.
        for(int i = 0; i < 4; ++i)
        {
            GoodsList[i].gameObject.SetActive(false);
        }
        List<BeginGoodsInfo> gitlist = item.GoodsList.myGoodsInfo;
        for (int i = 0; i < 4; ++i)
        {
            if (i < gitlist.Count)
            {
                
                GoodsList[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(gitlist[i].GoodsID), gitlist[i].GoodsNum, false);
            }
           
        }
        CheckMe();
    }

    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Hide();
                break;
            case "Btn_Get":
                SendGetMsg();
                break;
        }
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sends the claim but leaves the panel unchanged; it redraws only when bRefreshUI or bNewDay
    /// is set.
    /// </summary>
    void SendGetMsg()
    {
        MSGC2S_MISC_AREAGIFT_GET msg = new MSGC2S_MISC_AREAGIFT_GET();
        msg.day = choiceDay;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    /// <summary>
    /// The redraw branches set bWrap again, so their forced wrap runs on the following fixed step.
    /// nowShowDay selects a day once and is then reset to 0.
    /// </summary>
    void FixedUpdate()
    {
        if (bWrap)
        {
            bWrap = false;
            uiWrap.WrapContentForce();
        }
        if (bRefreshUI)
        {
            bRefreshUI = false;
            SetDayAndPos();
            ShowAllGiftInfo();
        }
        if (bNewDay)
        {
            bNewDay = false;
            SetDayAndPos();
            ShowAllGiftInfo();
        }
        if (nowShowDay > 0)
        {
            bIsAlready = false;
            ShowGiftInfo(nowShowDay);
            nowShowDay = 0;
        }
    }
}
