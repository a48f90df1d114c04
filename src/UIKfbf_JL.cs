/*
 * Shows the cross-server season honor reward list. Show reads the current season's honor targets
 * from DataManager and sorts them so claimable rewards come first and claimed ones last. It then
 * fills six reusable rows inside a wrap-content scroll list. While scrolling, OnInitializeItem
 * maps each recycled row back to an entry of showList by its real index. The static CheckRedTip
 * sets bHaveTip when any target of the season can be claimed. The static refresh flag is polled in
 * FixedUpdate to make the rows update their state and ask UIKfzcSystem to redraw its red tips.
 */
using UnityEngine;
using System.Collections.Generic;
//跨服战-荣耀奖励
public class UIKfbf_JL : MonoBehaviour
{
    bool bInit = false;
    /// <summary>
    /// Six row components reused for every entry; their objects must be named Item_JLGlory1 to
    /// Item_JLGlory6 under Panel, and that trailing number is how OnInitializeItem finds a row's
    /// array slot.
    /// </summary>
    Item_JLGlory[] Item_JLGlory = new Item_JLGlory[6];
    UILabel labGloryNum;
    UILabel labTime;
    /// <summary>
    /// Set only by CheckRedTip: true when at least one honor target of the current season is in the
    /// CanHave state.
    /// </summary>
    public static bool bHaveTip = false;
    /// <summary>
    /// Polled and cleared by FixedUpdate; setting it true makes the next fixed step refresh the six
    /// rows.
    /// </summary>
    public static bool refresh = false;
    List<KFSeaHonorTarget> showList = new List<KFSeaHonorTarget>();
    #region UI控件
    UIMyWrapContent uiWrap;
    SpringPanel springP;
    UIScrollView uiScrollViewSe;
    UIPanel panelSe;
    #endregion
    /// <summary>
    /// Copies the season's targets into a local list and stops at the first CanHave entry; when the
    /// season is not found, bHaveTip stays false.
    /// </summary>
    public static void CheckRedTip()
    {
        bHaveTip = false;
        List<KFSeaHonorTarget> temp = new List<KFSeaHonorTarget>();
        KFSeasonList currSeason = UnitySingleton<DataManager>.Instance.GetKFSeasonInfoByID(MyKFBattleFieldInfo.CurrSeason);
        if (currSeason == null) return;
        List<KFSeaHonorTarget> currList = currSeason.kfSeaHonorReward.kfSeaHonorTarget;
        for (int i = 0; i < currList.Count; i++)
        {
            temp.Add(currList[i]);
        }
        for (int i = 0; i < temp.Count; i++)
        {
            //领取红点
            if (temp[i].RewardState == (uint)KFSeaGetSeasonRewardData.KFSeaGetSeasonRewardState_CanHave)
            {
                bHaveTip = true;
                break;
            }
        }
    }

    /// <summary>
    /// Looks up every child by name once; later calls return at once, so Show and FixedUpdate can
    /// both call it in either order.
    /// </summary>
    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        labGloryNum = transform.FindChild("Lab_GloryNum").GetComponent<UILabel>();
        labTime = transform.FindChild("Lab_Time").GetComponent<UILabel>();
        uiWrap = transform.FindChild("Panel").GetComponent<UIMyWrapContent>();
        springP = transform.FindChild("Panel").GetComponent<SpringPanel>();
        uiScrollViewSe = transform.FindChild("Panel").GetComponent<UIScrollView>();
        panelSe = transform.FindChild("Panel").GetComponent<UIPanel>();
        for (int i = 0; i < 6; i++)
        {
            Item_JLGlory[i] = transform.FindChild("Panel/Item_JLGlory" + (i + 1)).GetComponent<Item_JLGlory>();
        }
        uiWrap.onInitializeItem = OnInitializeItem;
    }

    /// <summary>
    /// The wrap content uses a max index of 0 and a negative min index, so real indices run 0, -1,
    /// -2 and Mathf.Abs turns them into list positions; for example row Item_JLGlory3 receiving
    /// real index -8 shows showList[8], and hides itself when the list is shorter than that.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (IsTarget(go.name))
        {
            int iPos = 0;
            int.TryParse(go.name.Replace(heroItemCountName, string.Empty), out iPos);
            int curIndex = Mathf.Abs(realIndex);
            if(curIndex > showList.Count-1)
            {
                Item_JLGlory[iPos - 1].Hide();
                return;
            }
            Item_JLGlory[iPos - 1].SetData(showList[curIndex]);
        }
    }
    public void Show()
    {
        Init();
        labGloryNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532010), MyKFBattleFieldInfo.CurrKFHonour);
        //赛季末月底23:59:59
        System.DateTime dateTime = Helper.GetServerUTCTime();
        System.DateTime nowT = new System.DateTime(dateTime.Year, dateTime.Month, 1);
        System.DateTime endT = nowT.AddMonths(1).AddDays(-1);
        labTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532009), endT.Year, endT.Month, endT.Day);
        GetCurrShowList();
        // With 10 entries the min index is -9, so the list scrolls through real indices 0 to -9;
        // rows are placed 130 units apart.
        uiWrap.minIndex = -(showList.Count - 1);
        if (showList.Count > 6)
        {
            uiWrap.maxIndex = 0;
            uiWrap.minIndex = -(showList.Count - 1);
            for (int i = 0; i < 6; i++)
            {
                Item_JLGlory[i].SetData(showList[i]);
                Item_JLGlory[i].transform.localPosition = new Vector3(0, 0 - i * 130, 0);
            }
        }
        else
        {
            uiWrap.minIndex = -(showList.Count - 1);
            // Six rows or fewer fit without recycling, so rows past the end of the list are
            // hidden.
            for (int i = 0; i < 6; i++)
            {
                Item_JLGlory[i].transform.localPosition = new Vector3(0, 0 - i * 130, 0);
                if (i >= showList.Count)
                {
                    Item_JLGlory[i].Hide();
                    continue;
                }
                Item_JLGlory[i].SetData(showList[i]);
            }
        }
        // Stops any running spring motion and returns the scroll view, panel position and clip
        // offset to the top, so a reopened panel starts at the first entry.
        springP.enabled = false;
        uiScrollViewSe.ResetPosition();
        panelSe.transform.localPosition = new Vector3(104, 225, 0);
        panelSe.clipOffset = Vector2.zero;
        gameObject.SetActive(true);
    }
    void GetCurrShowList()
    {
        showList.Clear();
        KFSeasonList currSeason = UnitySingleton<DataManager>.Instance.GetKFSeasonInfoByID(MyKFBattleFieldInfo.CurrSeason);
        if (currSeason == null) return;
        List<KFSeaHonorTarget> currList = currSeason.kfSeaHonorReward.kfSeaHonorTarget;
        for (int i = 0; i < currList.Count; i++)
        {
            showList.Add(currList[i]);
        }
        showList.Sort(Compare);
    }

    /// <summary>
    /// Comparison for Sort: a CanHave entry goes before any other state, none goes before HaveGet,
    /// and equal states compare by Honor ascending; any other pair returns 1. For example CanHave
    /// with 300 honor, none with 100 and HaveGet with 50 sort in that order whatever their honor.
    /// </summary>
    private int Compare(KFSeaHonorTarget a, KFSeaHonorTarget b)
    {
        if (a.RewardState == (uint)KFSeaGetSeasonRewardData.KFSeaGetSeasonRewardState_CanHave && b.RewardState != (uint)KFSeaGetSeasonRewardData.KFSeaGetSeasonRewardState_CanHave)
        {
            return -1;
        }
        //已领置尾
        else if (a.RewardState == (uint)KFSeaGetSeasonRewardData.KFSeaGetSeasonRewardState_none && b.RewardState == (uint)KFSeaGetSeasonRewardData.KFSeaGetSeasonRewardState_HaveGet)
        {
            return -1;
        }
        //领取状态一样
        else if (a.RewardState == (uint)KFSeaGetSeasonRewardData.KFSeaGetSeasonRewardState_none && b.RewardState == (uint)KFSeaGetSeasonRewardData.KFSeaGetSeasonRewardState_none)
        {
            //荣耀值少的在前
            return a.Honor.CompareTo(b.Honor);
        }
        else if (a.RewardState == (uint)KFSeaGetSeasonRewardData.KFSeaGetSeasonRewardState_CanHave && b.RewardState == (uint)KFSeaGetSeasonRewardData.KFSeaGetSeasonRewardState_CanHave)
        {
            //荣耀值少的在前
            return a.Honor.CompareTo(b.Honor);
        }
        else if (a.RewardState == (uint)KFSeaGetSeasonRewardData.KFSeaGetSeasonRewardState_HaveGet && b.RewardState == (uint)KFSeaGetSeasonRewardData.KFSeaGetSeasonRewardState_HaveGet)
        {
            //荣耀值少的在前
            return a.Honor.CompareTo(b.Honor);
        }
        return 1;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    static bool IsTarget(string name)
    {
        return name.StartsWith(heroItemCountName);
    }
    //这个控件的名字
    static string heroItemCountName = "Item_JLGlory";

    /// <summary>
    /// Calls Init first because the flag may be raised before Show has ever looked up the rows.
    /// </summary>
    void FixedUpdate()
    {
        if (refresh)
        {
            refresh = false;
            Init();
            for(int i = 0; i < 6 ;i++)
            {
                Item_JLGlory[i].UpdateState();
            }
            UIKfzcSystem.bRefurbishRedTip = true;
        }
    }
}
