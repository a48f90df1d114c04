/*
 * Notification settings panel. The left side holds a pause switch and two times, A and B, which
 * are stored in LocalSetting.SysSetting as "hour_minute" strings. The right side lists the entries
 * from NotificationManager in six pooled item views. Show initializes once, then fills the list
 * and reads the stored times. Time edits go through UINotificationTime with type code 1 or 2. The
 * callback uses that code to update and save the matching time. Because NotHaveVip returns false,
 * its guards never block.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UINotificationSetting : MonoBehaviour
{

    /// <summary>
    /// The number of pooled item views. It is also the count above which the list recycles views
    /// while scrolling.
    /// </summary>
    private const int MaxItemNum = 6;
    private bool bInit = false;
    private UILabel labVipTime;
    private UISprite sprNoTip;
    private UINotificationTime uiNT;    //设置推送时间段
    private bool bNoTipOn = false;  //暂停通知
    private UILabel labNotifiPH;        //当前暂停通知时间.小时
    private UILabel labNotifiPM;        //当前暂停通知时间.分钟
    private UILabel labNotifiNH;
    private UILabel labNotifiNM;
    private int preHour = 0;
    private int preMinite = 0;
    private int nextHour = 0;
    private int nextMinite = 0;
    private UIToggle togBossReborn;

    /// <summary>
    /// 通知视图列表 
    /// </summary>
    private List<NotificationInfo> showList = new List<NotificationInfo>();
    private UIScrollView panelView;
    private UIMyWrapContent myWrap;
    private SpringPanel springP;

    private void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        panelView = this.transform.FindChild("PanelRight").GetComponent<UIScrollView>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        myWrap.InitThis();
        // The wrap content calls OnInitializeItem as views are recycled during scrolling.
        myWrap.onInitializeItem = OnInitializeItem;

        springP = panelView.GetComponent<SpringPanel>();
        uiNT = this.transform.FindChild("UITimeSet").GetComponent<UINotificationTime>();
        labVipTime = this.transform.FindChild("LabTimeTip").GetComponent<UILabel>();

        for (int i = 0; i < MaxItemNum; i++)
        {
            // Expects children named Item_Notifi_1 to Item_Notifi_6. OnInitializeItem reads this
            // suffix back as a 1-based array slot.
            items[i] = panelView.transform.FindChild("Item_Notifi_" + (i + 1)).GetComponent<Item_SettingNotification>();
        }
        Transform root = this.transform.FindChild("PanelLeft");
        sprNoTip = root.FindChild("ObjNoTipTime/Toggle_B/sprCheck").GetComponent<UISprite>();
        labNotifiPH = root.FindChild("ObjNoTipTime/Label_P_H").GetComponent<UILabel>();
        labNotifiPM = root.FindChild("ObjNoTipTime/Label_P_M").GetComponent<UILabel>();
        labNotifiNH = root.FindChild("ObjNoTipTime/Label_N_H").GetComponent<UILabel>();
        labNotifiNM = root.FindChild("ObjNoTipTime/Label_N_M").GetComponent<UILabel>();
    }
    /// <summary>
    /// Field initializers run when the object is constructed, so this array exists before
    /// InitComponent fills it.
    /// </summary>
    private Item_SettingNotification[] items = new Item_SettingNotification[MaxItemNum];

    public void Show()
    {
        InitComponent();
        ShowUIListData();
        SetNotipTimeData();
        labVipTime.text = string.Empty;
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    private void SetNotipTimeData()
    {
        bNoTipOn = LocalSetting.SysSetting.NotipNotificationOn;

        // "kaiguan_01" is shown when pausing is off and "kaiguan_00" when it is on.
        sprNoTip.spriteName = !bNoTipOn ? "kaiguan_01" : "kaiguan_00";
        // The time is split on '_'. For example, "22_30" gives hour 22 and minute 30. int.Parse
        // throws if a part is missing or not numeric.
        string[] arr = LocalSetting.SysSetting.NTipNotifationTimeA.Split('_');
        preHour = int.Parse(arr[0]);
        preMinite = int.Parse(arr[1]);
        string[] arrB = LocalSetting.SysSetting.NTipNotifationTimeB.Split('_');
        nextHour = int.Parse(arrB[0]);
        nextMinite = int.Parse(arrB[1]);
        labNotifiPH.text = preHour.ToString();
        labNotifiPM.text = preMinite.ToString();
        labNotifiNH.text = nextHour.ToString();
        labNotifiNM.text = nextMinite.ToString();
    }

    public void ChangeNotifiSwith()
    {
        if (NotHaveVip())
            return;
        // The switch is flipped and saved at once, with no confirm step.
        bNoTipOn = !bNoTipOn;
        sprNoTip.spriteName = !bNoTipOn ? "kaiguan_01" : "kaiguan_00";
        LocalSetting.SysSetting.NotipNotificationOn = bNoTipOn;
    }

    private bool NotHaveVip()
    {
        return false;
    }

    public void ShowTimeUILeft()
    {
        if (NotHaveVip()) return;
        // Type 1 edits the A time (Label_P_*) and type 2 edits the B time (Label_N_*). The type
        // comes back through the callback.
        uiNT.Show(preHour, preMinite, 1, OnChangeNoticationTime);
    }

    public void ShowTimeUIRight()
    {
        if (NotHaveVip()) return;
        uiNT.Show(nextHour, nextMinite, 2, OnChangeNoticationTime);
    }

    private void OnChangeNoticationTime(int Hour, int Minite, int type)
    {
        if (type == 1)
        {
            preHour = Hour;
            preMinite = Minite;
            // Saved in the same format that SetNotipTimeData parses, without zero padding. For
            // example, 7 and 5 become "7_5".
            LocalSetting.SysSetting.NTipNotifationTimeA = Hour + "_" + Minite;
            labNotifiPH.text = preHour.ToString();
            labNotifiPM.text = preMinite.ToString();
        }
        else
        {
            nextHour = Hour;
            nextMinite = Minite;
            LocalSetting.SysSetting.NTipNotifationTimeB = Hour + "_" + Minite;
            labNotifiNH.text = nextHour.ToString();
            labNotifiNM.text = nextMinite.ToString();
        }
    }

    /// <summary>
    /// The list is fetched again on every Show.
    /// </summary>
    private void ShowUIListData()
    {
        showList = UnitySingleton<NotificationManager>.Instance.GetNotificationList();
        if (showList.Count > MaxItemNum)//Item的个数大于显示的数量，使用开启循环开启
        {
            // With more than six entries, all six views start with entries 0 to 5. minIndex = 1 -
            // Count lets the wrap scroll to the last entry. For example, 10 entries give minIndex
            // -9.
            myWrap.maxIndex = 0;
            myWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                items[i].SetData(showList[i]);
                // Views are stacked downward, one itemSize apart.
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
            }
            panelView.ResetPosition();
        }
        else
        {
            // With six or fewer entries, the views past the list end are hidden. For example, with
            // 4 entries, views 5 and 6 are hidden.
            myWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                if (i >= showList.Count)
                {
                    items[i].Hide();
                    continue;
                }
                items[i].SetData(showList[i]);
            }
            panelView.ResetPosition();
        }
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Recycling applies only when the list has more than six entries and the components are
        // set up. Otherwise the views stay as ShowUIListData left them.
        if (showList.Count < MaxItemNum + 1 || !bInit) return;
        if (go.name.StartsWith("Item_Notifi_"))
        {
            int itemIndex = 0;
            int.TryParse(go.name.Replace("Item_Notifi_", string.Empty), out itemIndex);
            // A positive realIndex hides the view. A zero or negative one maps through its
            // absolute value to a list position; for example, -7 shows showList[7]. A position at
            // or past Count leaves the view unchanged.
            if (realIndex > 0)
            {
                items[itemIndex - 1].gameObject.SetActive(false);
            }
            else
            {
                int curIndex = Mathf.Abs(realIndex);
                if (showList.Count > curIndex)
                {
                    items[itemIndex - 1].SetData(showList[curIndex]);
                }
            }
        }
    }
}
