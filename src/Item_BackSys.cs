using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Return-player activity data.
/// </summary>
public class _BackSInfo
{
    public struct GoodRI
    {
        public int gindex;
        public ulong rewardNum;
    }
    public int nID;
    public int nActivityID;
    public int remainnormalcount;
    public int remainvipcount;
	public int nGoldPerCost;
	public int nGemPerCost;
	public int nGemVipPerCost;
	public int nGoldGoodsNum;
	public int nGemGoodsNum;
	public List<GoodRI> nGoldgoodList = new List<GoodRI>();
	public List<GoodRI> nGemgoodList = new List<GoodRI>();
    /// <summary>
    /// Returns 1 only when both the normal and VIP remaining counts are zero, and 0 otherwise.
    /// </summary>
    public int nGemState
    {
        get
        {
            if (remainnormalcount ==0 && remainvipcount ==0)
            {
                return 1;
            }
            return 0;
        }
    }

    /// <summary>
    /// Returns 1 when the normal remaining count is zero; the VIP count is ignored.
    /// </summary>
    public int nGoldState
    {
        get
        {
            if (remainnormalcount ==0)
            {
                return 1;
            }
            return 0;
        }
    }
}

/// <summary>
/// One row of the return-player buy-back list (UIBackActive): the activity's name, the buy-backs
/// left and the rewards of the tab being shown (UIBackActive.Backtype 1 gems, 2 gold); its button
/// opens the count slider (UISendBackSlider) for that activity.
/// </summary>
public class Item_ActBack : MonoBehaviour
{
    const int MaxRewardNum = 4;

    bool bInit = false;
    UILabel labName;
    UILabel labNum;
    UIButton btnGet;
    Item_Good[] itemRewards = new Item_Good[MaxRewardNum];

    _BackSInfo info = null;
    string strName = string.Empty;

    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labNum = transform.FindChild("Lab_Num").GetComponent<UILabel>();
        btnGet = transform.FindChild("Btn_Get").GetComponent<UIButton>();
        EventDelegate.Set(btnGet.onClick, OnClickGet);
        for (int i = 0; i < MaxRewardNum; i++)
        {
            itemRewards[i] = transform.FindChild("Item_Good" + (i + 1)).GetComponent<Item_Good>();
        }
    }

    public void SetData(_BackSInfo bInfo)
    {
        Init();
        info = bInfo;
        ActiveInfo act = UnitySingleton<ActiveManager>.Instance.GetActiveByID(info.nActivityID);
        strName = act != null ? UnitySingleton<DataManager>.Instance.GetString(act.NameIndex) : string.Empty;
        gameObject.SetActive(true);
        UpdateData();
    }

    /// <summary>
    /// Redraws the row for the current tab; the counts come from the shared record, which
    /// DataManager.UpdateBackSystemInfo patches after a buy-back.
    /// </summary>
    public void UpdateData()
    {
        if (info == null)
            return;
        Init();
        bool bGem = UIBackActive.Backtype == 1;
        labName.text = strName;
        // The gold tab buys back only the normal count; VIP buy-backs are paid in gems.
        labNum.text = bGem ? (info.remainnormalcount + info.remainvipcount).ToString() : info.remainnormalcount.ToString();
        List<_BackSInfo.GoodRI> rewards = bGem ? info.nGemgoodList : info.nGoldgoodList;
        for (int i = 0; i < MaxRewardNum; i++)
        {
            if (i < rewards.Count)
            {
                itemRewards[i].gameObject.SetActive(true);
                itemRewards[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(rewards[i].gindex), (long)rewards[i].rewardNum, false);
            }
            else
            {
                itemRewards[i].gameObject.SetActive(false);
            }
        }
        btnGet.isEnabled = (bGem ? info.nGemState : info.nGoldState) == 0;
    }

    /// <summary>
    /// The row's Btn_Get (wired in Init).
    /// </summary>
    public void OnClickGet()
    {
        if (info == null)
            return;
        bool bGem = UIBackActive.Backtype == 1;
        if ((bGem ? info.nGemState : info.nGoldState) != 0)
            return;
        UnitySingleton<UIManager>.Instance.ShowBackNumInfo(strName, UIBackActive.Backtype, info.remainnormalcount, bGem ? info.remainvipcount : 0,
            info.nGemPerCost, info.nGoldPerCost, info.nGemVipPerCost, info.nID);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
