using UnityEngine;

/// <summary>
/// An entry of the friend-rebate list (UIFriendRebate): who recharged, when, and the gems it gives;
/// its button claims them (MSGC2S_INVITECODE_GETREWARD). The latest reward result is shared by every
/// entry.
/// </summary>
public class Item_Rebate : MonoBehaviour
{
    public static MSGS2C_INVITECODE_GETREWARDRESULT msg = null;

    private bool bInit = false;
    private UILabel labName;
    private UILabel labTime;
    private UILabel labGem;
    private UIButton btnGet;
    private MyFriendsRebateInfo info;

    private void Init()
    {
        if (bInit)
            return;
        bInit = true;
        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labTime = transform.FindChild("Lab_Time").GetComponent<UILabel>();
        labGem = transform.FindChild("Lab_Gem").GetComponent<UILabel>();
        btnGet = transform.FindChild("Btn_Get").GetComponent<UIButton>();
    }

    public void SetData(MyFriendsRebateInfo rebateInfo)
    {
        Init();
        info = rebateInfo;
        labName.text = info.szRoleName;
        labTime.text = Helper.GetServerUTCTime(info.nRechargeTime * 1000L).ToString("yyyy-MM-dd HH:mm");
        labGem.text = info.nRewardGem.ToString();
        // Claimed once the server's result names this entry, even before the list is redrawn.
        btnGet.isEnabled = info.state == UIFriendRebate.STATE_CANGET && !(msg != null && msg.seqid == info.seqid);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// The entry's Btn_Get (wired by the prefab).
    /// </summary>
    public void OnClickGet()
    {
        if (info == null || !btnGet.isEnabled)
            return;
        MSGC2S_INVITECODE_GETREWARD msgC2S = new MSGC2S_INVITECODE_GETREWARD();
        msgC2S.seqid = info.seqid;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msgC2S));
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
