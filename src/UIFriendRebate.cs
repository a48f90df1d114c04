using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Friend-rebate page of the recharge activities: the gems the player earns when the friends they
/// invited recharge, one row (Item_Rebate) per recharge, each claimed on its own. The handlers keep
/// the server's list (myMsg), the latest added entry (addMsg) and the latest claim result (rMsg);
/// CheckRedTip folds the last two into the list, and IsRefreshList / IsRefreshUI ask the open page
/// to redraw on its next FixedUpdate.
/// </summary>
public class UIFriendRebate : MonoBehaviour
{
    public static MSGS2C_INVITECODE_REWARDLIST myMsg;
    public static MSGS2C_INVITECODE_ADDREWARD addMsg;
    public static MSGS2C_INVITECODE_GETREWARDRESULT rMsg;
    public static bool IsRefreshList = false;
    public static bool IsRefreshUI = false;
    public static bool HaveRedTip = false;

    /// <summary>
    /// MyFriendsRebateInfo.state: 0 the gems wait to be claimed, 1 claimed.
    /// </summary>
    public const byte STATE_CANGET = 0;
    public const byte STATE_GOT = 1;

    private bool bInit = false;
    private UILabel labActiveTime;
    private UIGrid grid;
    private GameObject itemTemplate;
    private GameObject objNo;
    private List<Item_Rebate> items = new List<Item_Rebate>();

    /// <summary>
    /// Folds addMsg and rMsg into myMsg, then red when any entry can be claimed.
    /// </summary>
    public static bool CheckRedTip()
    {
        MergeMsg();
        HaveRedTip = false;
        if (myMsg == null || myMsg.data == null)
            return HaveRedTip;
        for (int i = 0; i < myMsg.data.Length; i++)
        {
            if (myMsg.data[i] != null && myMsg.data[i].state == STATE_CANGET)
            {
                HaveRedTip = true;
                break;
            }
        }
        return HaveRedTip;
    }

    private static void MergeMsg()
    {
        if (myMsg == null)
            return;
        if (myMsg.data == null)
            myMsg.data = new MyFriendsRebateInfo[0];
        if (addMsg != null)
        {
            // An entry the list already holds (same seqid) is updated in place, so a resent add does
            // not show twice.
            MyFriendsRebateInfo info = FindInfo(addMsg.seqid);
            if (info == null)
            {
                info = new MyFriendsRebateInfo();
                MyFriendsRebateInfo[] data = new MyFriendsRebateInfo[myMsg.data.Length + 1];
                Array.Copy(myMsg.data, data, myMsg.data.Length);
                data[data.Length - 1] = info;
                myMsg.data = data;
                myMsg.num = data.Length;
            }
            info.seqid = addMsg.seqid;
            info.nRechargeTime = addMsg.nRechargeTime;
            info.nRoleID = addMsg.nRoleID;
            info.szRoleName = addMsg.szRoleName;
            info.nRewardGem = addMsg.nRewardGem;
            info.state = addMsg.state;
            addMsg = null;
        }
        if (rMsg != null)
        {
            MyFriendsRebateInfo info = FindInfo(rMsg.seqid);
            if (info != null)
                info.state = STATE_GOT;
            rMsg = null;
        }
    }

    private static MyFriendsRebateInfo FindInfo(int seqid)
    {
        for (int i = 0; i < myMsg.data.Length; i++)
        {
            if (myMsg.data[i] != null && myMsg.data[i].seqid == seqid)
                return myMsg.data[i];
        }
        return null;
    }

    private void Init()
    {
        if (bInit)
            return;
        bInit = true;
        labActiveTime = transform.FindChild("Lab_ActiveTime").GetComponent<UILabel>();
        grid = transform.FindChild("ScrollView/Grid").GetComponent<UIGrid>();
        itemTemplate = transform.FindChild("ScrollView/Item_Rebate").gameObject;
        itemTemplate.GetComponent<Item_Rebate>();
        itemTemplate.SetActive(false);
        objNo = transform.FindChild("Lab_No").gameObject;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        ShowUI();
    }

    public void ShowUI()
    {
        Init();
        CheckRedTip();
        if (myMsg == null)
        {
            labActiveTime.text = string.Empty;
            ShowList(new MyFriendsRebateInfo[0]);
            return;
        }
        DateTime sTime = Helper.GetServerUTCTime(myMsg.nBeginTime * 1000L);
        DateTime eTime = Helper.GetServerUTCTime(myMsg.nEndTime * 1000L);
        labActiveTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900156), new object[6]
        {
            sTime.Year,
            sTime.Month,
            sTime.Day,
            eTime.Year,
            eTime.Month,
            eTime.Day
        });
        ShowList(myMsg.data ?? new MyFriendsRebateInfo[0]);
    }

    /// <summary>
    /// Claimable rows first, then the newest recharge first.
    /// </summary>
    private void ShowList(MyFriendsRebateInfo[] data)
    {
        List<MyFriendsRebateInfo> showList = new List<MyFriendsRebateInfo>();
        for (int i = 0; i < data.Length; i++)
        {
            if (data[i] != null)
                showList.Add(data[i]);
        }
        showList.Sort((a, b) => a.state != b.state ? a.state.CompareTo(b.state) : b.nRechargeTime.CompareTo(a.nRechargeTime));

        while (items.Count < showList.Count)
        {
            GameObject obj = GameObject.Instantiate(itemTemplate);
            obj.transform.parent = grid.transform;
            obj.transform.localScale = Vector3.one;
            obj.name = "Item_Rebate" + items.Count;
            Item_Rebate item = obj.GetComponent<Item_Rebate>();
            if (item == null)
                item = obj.AddComponent<Item_Rebate>();
            items.Add(item);
        }
        for (int i = 0; i < items.Count; i++)
        {
            if (i < showList.Count)
                items[i].SetData(showList[i]);
            else
                items[i].Hide();
        }
        objNo.SetActive(showList.Count == 0);
        grid.repositionNow = true;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        if (IsRefreshList || IsRefreshUI)
        {
            IsRefreshList = false;
            IsRefreshUI = false;
            ShowUI();
        }
    }
}
