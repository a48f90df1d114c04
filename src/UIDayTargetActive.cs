using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The activity list page of UIGameActive (its child "UIDayTarget"): showType 1 lists the daily
/// activities, 2 the timed ones (ActiveManager.GetActiveListByDay), one Item_DayTargetactive row each.
/// The static red-dot checks use the same rule as a row's own red dot. bRefresh and _update_btn_state,
/// raised by the activity and vitality handlers, redraw the list on the next FixedUpdate; jumpID (set by
/// a guide) brings that activity's row to the top once.
/// </summary>
public class UIDayTargetActive : MonoBehaviour
{
    public static bool bHaveTimeRedTip = false;
    public static bool bNoTimeRedTip = false;
    public static bool bRefresh = false;
    public static bool _update_btn_state = false;
    public static int jumpID = 0;
    /// <summary>
    /// 1 daily activities, 2 timed activities; set by UIGameActive before Show.
    /// </summary>
    public int showType = 1;

    private UIGrid uiGrid;
    private UIScrollView uiScroll;
    private GameObject objItem;
    private List<Item_DayTargetactive> items = new List<Item_DayTargetactive>();
    private List<ActiveInfo> showList = new List<ActiveInfo>();
    private bool bInit = false;

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        uiScroll = transform.FindChild("ScrollView").GetComponent<UIScrollView>();
        uiGrid = uiScroll.transform.FindChild("Grid").GetComponent<UIGrid>();
        objItem = transform.FindChild("Item_DayTargetactive").gameObject;
        objItem.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        InitComponent();
        bRefresh = false;
        _update_btn_state = false;
        SetData();
        uiScroll.ResetPosition();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void SetData()
    {
        UnitySingleton<ActiveManager>.Instance.CheckActive();
        showList = UnitySingleton<ActiveManager>.Instance.GetActiveListByDay(showType);
        showList.Sort(Compare);
        if (jumpID > 0)
        {
            int index = showList.FindIndex(a => a.ID == jumpID);
            if (index > 0)
            {
                ActiveInfo jump = showList[index];
                showList.RemoveAt(index);
                showList.Insert(0, jump);
            }
            jumpID = 0;
        }
        while (items.Count < showList.Count)
        {
            GameObject obj = Object.Instantiate(objItem);
            obj.transform.parent = uiGrid.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            items.Add(obj.GetComponent<Item_DayTargetactive>());
        }
        for (int i = 0; i < items.Count; i++)
        {
            if (i < showList.Count)
                items[i].SetData(showList[i]);
            else
                items[i].Hide();
        }
        uiGrid.Reposition();
    }

    /// <summary>
    /// By LevelLimit, then ID, as UIActives orders its cards.
    /// </summary>
    int Compare(ActiveInfo a, ActiveInfo b)
    {
        if (a.LevelLimit != b.LevelLimit)
            return a.LevelLimit < b.LevelLimit ? -1 : 1;
        return a.ID.CompareTo(b.ID);
    }

    /// <summary>
    /// The red-dot rule of an Item_DayTargetactive row: activity 7 while its uses are below MaxCount,
    /// any other while it can be joined at the player's level.
    /// </summary>
    static bool HaveRedTip(int type)
    {
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (player == null)
            return false;
        List<ActiveInfo> list = UnitySingleton<ActiveManager>.Instance.GetActiveListByDay(type);
        for (int i = 0; i < list.Count; i++)
        {
            ActiveInfo act = list[i];
            if (act.ID == 7)
            {
                if (player.GetIntData(act.Script) < act.MaxCount)
                    return true;
            }
            else if (act.isJoinState && player.byLevel >= act.LevelLimit)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 限时活动红点
    /// </summary>
    public static void CheckRedTipHaveTime()
    {
        bHaveTimeRedTip = HaveRedTip(2);
    }

    /// <summary>
    /// 每日活动红点
    /// </summary>
    public static void CheckRedTipNoTime()
    {
        bNoTimeRedTip = HaveRedTip(1);
    }

    void FixedUpdate()
    {
        if (bRefresh || _update_btn_state)
        {
            bRefresh = false;
            _update_btn_state = false;
            SetData();
        }
    }
}
