/*
 * Shows and edits social and auto-fight preferences as toggles. SetSettingData fills them from the
 * player's autoFightSetting, from DataManager.FriendNeedCensor and from HotKey slots 21 to 24.
 * Each change handler either sends one setting through PlayerManager.SendSetKey or writes the
 * fight options back to autoFightSetting locally. The static RefreshFriendCencer flag lets other
 * code make FixedUpdate re-read the friend-censor toggle.
 */
using UnityEngine;
public class UISocialSetting : MonoBehaviour {
    UIToggle tog_NoCencerFriend;

    UIToggle tog_Team;
    UIToggle tog_Reborn;
    UIToggle tog_Gem;
    UIToggle tog_ShenMo;
    UIToggle tog_FriendReQ;//好友申请拒绝设置
    UIToggle tog_TeamReQ;//组队设置
    UIToggle tog_TradeReQ;//交易请求设置

    public static bool RefreshFriendCencer = false;
    bool binit = false;

    void InitComponent()
    {
        if (binit)
        {
            return;
        }
        binit = true;

        tog_Team = transform.FindChild("Check_AutoAcceptTeam").GetComponent<UIToggle>();
        tog_Reborn = transform.FindChild("Check_AutoRelive").GetComponent<UIToggle>();
        tog_Gem = transform.FindChild("Check_ReliveUseGem").GetComponent<UIToggle>();
        tog_NoCencerFriend = transform.FindChild("Check_AutoAcceptFriend").GetComponent<UIToggle>();
        tog_ShenMo = transform.FindChild("Check_AutoUseShenMo").GetComponent<UIToggle>();

        tog_FriendReQ = transform.FindChild("Check_BanFriend").GetComponent<UIToggle>();
        tog_TeamReQ = transform.FindChild("Check_BanTeam").GetComponent<UIToggle>();
        tog_TradeReQ = transform.FindChild("Check_BanTrade").GetComponent<UIToggle>();
    }

    void SetSettingData()
    {
        AutoFightSetting autoSettingData = UnitySingleton<PlayerManager>.Instance.MainPlayer.autoFightSetting;
        tog_Team.Set(autoSettingData.agreeTeam);
        tog_Reborn.Set(autoSettingData.AutoReborn);
        tog_Gem.Set(autoSettingData.UseGem);
        tog_NoCencerFriend.Set(UnitySingleton<DataManager>.Instance.FriendNeedCensor);

        // HotKey slots 21 to 23 hold the refusal flags, with 1 meaning checked. Slot 24 is
        // inverted: 0 means the ShenMo toggle is checked.
        tog_FriendReQ.Set((UnitySingleton<PlayerManager>.Instance.MainPlayer.HotKey[21] == 1));
        tog_TeamReQ.Set((UnitySingleton<PlayerManager>.Instance.MainPlayer.HotKey[22] == 1));
        tog_TradeReQ.Set((UnitySingleton<PlayerManager>.Instance.MainPlayer.HotKey[23] == 1));
        tog_ShenMo.Set((UnitySingleton<PlayerManager>.Instance.MainPlayer.HotKey[24] == 0));


    }

    public void ChangeFriendRSet()
    {
        PlayerManager.SendSetKey((byte)ENUM_SOCIALSET_ID.SOCIALSET_ID_ALLOW_RFRIEND, (uint)(tog_FriendReQ.value ? 1 : 0));
    }
    public void ChangeTeamRSet()
    {
        PlayerManager.SendSetKey((byte)ENUM_SOCIALSET_ID.SOCIALSET_ID_ALLOW_RTEAM, (uint)(tog_TeamReQ.value ? 1 : 0));
    }
    public void ChangeTradeRSet()
    {
        PlayerManager.SendSetKey((byte)ENUM_SOCIALSET_ID.SOCIALSET_ID_ALLOW_RTRADE, (uint)(tog_TradeReQ.value ? 1 : 0));
    }
    public void ChangeShenMoUse()
    {
        // Inverted like SetSettingData: a checked toggle sends 0.
        int tmpKey = (int)ENUM_SOCIALSET_ID.SOCIALSET_ID_USE_SHENMO;
        int tmpValue = tog_ShenMo.value ? 0 : 1;
        PlayerManager.SendSetKey((byte)tmpKey, (uint)tmpValue);
    }

    /// <summary>
    /// Gem use depends on auto reborn. Unchecking reborn also unchecks gem and disables its
    /// collider so it cannot be clicked, and then all three fight options are saved.
    /// </summary>
    public void ChangeAutoFight()
    {
        if (tog_Reborn.value)
        {
            tog_Gem.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            tog_Gem.value = false;
            tog_Gem.GetComponent<BoxCollider>().enabled = false;
        }
        SaveAutoFight();
    }
    public void SetNoCencerFriend()
    {
        // The message is sent with no fields assigned after construction.
        MSGC2S_NRELATION_FRIEND_APPLYALLOWED msg = new MSGC2S_NRELATION_FRIEND_APPLYALLOWED();
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    /// <summary>
    /// Writes to the player's autoFightSetting only; nothing is sent to the server here.
    /// </summary>
    void SaveAutoFight()
    {
        UnitySingleton<PlayerManager>.Instance.MainPlayer.autoFightSetting.agreeTeam = tog_Team.value;
        UnitySingleton<PlayerManager>.Instance.MainPlayer.autoFightSetting.AutoReborn = tog_Reborn.value;
        UnitySingleton<PlayerManager>.Instance.MainPlayer.autoFightSetting.UseGem = tog_Gem.value;
    }
    public void Show()
    {
        this.gameObject.SetActive(true);
        InitComponent();
        SetSettingData();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
    void FixedUpdate()
    {
        // Set elsewhere when the friend-censor setting changes; the toggle re-reads it from
        // DataManager on the next fixed step.
        if(RefreshFriendCencer)
        {
            tog_NoCencerFriend.Set(UnitySingleton<DataManager>.Instance.FriendNeedCensor);
            RefreshFriendCencer = false;
        }
    }
}
