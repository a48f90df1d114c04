/*
 * A four-slot ready check for a matched team. Show binds widgets once and titles the window from
 * the room config for the player's room index. It then renders members from the static infoMSG
 * through ShowData and starts a 30-second countdown. FixedUpdate rerenders when the static bFlash
 * is set, and ticks the countdown once per second until it hides the window. Btn_Yes and Btn_No
 * send an enter acknowledgement with result 1 or 0. Hide sends one with result 2 and restores the
 * matching indicator before closing.
 */
using UnityEngine;

public class UIMatchTeam : UIWindow
{
    /// <summary>
    /// Widget handles for one member slot, bound from the paths P1 to P4 in InitCompent.
    /// </summary>
    public struct MatchPlayerInfo
    {
        public uint Playerid;
        public UILabel NameLabel;
        public UISprite sprHead;
        public UISprite state;
        public UILabel LabLV;
        public UILabel LabNobility;
        public GameObject myselfIcon;
        public GameObject CaptainIcon;
    }

    /// <summary>
    /// Slot 0 is reserved for the team leader, and other members take slots from 1 upward in
    /// ShowData.
    /// </summary>
    MatchPlayerInfo[] playerInfo = new MatchPlayerInfo[4];

    int showTime = 0;
    bool bInit;

    int index;
    int enterEndTime = 0;

    GameObject Btn_Yes;


    GameObject Btn_YetYes;




    UISlider Slider;
    UILabel labSlider;

    UILabel Name;
    /// <summary>
    /// ShowData reads only this message. While it is null, ShowData returns without touching any
    /// slot.
    /// </summary>
    public static MSGS2C_MATCHROOM_UPDATEENTERCHECK infoMSG;

    bool bTime = false;
    /// <summary>
    /// Seconds left until the next countdown tick. It is reset to 1 on each tick.
    /// </summary>
    float fTime = 1;

    /// <summary>
    /// Must run before ShowData, which writes to the widgets cached here.
    /// </summary>
    public void InitCompent()
    {
        if (bInit)
            return;
        bInit= true;
        Name = this.transform.FindChild("Name").GetComponent<UILabel>();

        Btn_Yes = this.transform.FindChild("Btn_Yes").gameObject;

        Btn_YetYes = this.transform.FindChild("Btn_YetYes").gameObject;
        Slider = this.transform.FindChild("Slider").GetComponent<UISlider>();
        labSlider = Slider.transform.FindChild("Reduced_value").GetComponent<UILabel>();

        for (int i = 0; i < 4; i++)
        {
            string desc = (i + 1).ToString();

            playerInfo[i].NameLabel = this.transform.FindChild("P" + desc + "/Label_Name").GetComponent<UILabel>();
            playerInfo[i].sprHead = this.transform.FindChild("P" + desc + "/PlayerIcon").GetComponent<UISprite>();
            playerInfo[i].state = this.transform.FindChild("P" + desc + "/state").GetComponent<UISprite>();

            playerInfo[i].LabLV = this.transform.FindChild("P" + desc + "/Label_Lv").GetComponent<UILabel>();
            playerInfo[i].LabNobility = this.transform.FindChild("P" + desc + "/Label_nobility").GetComponent<UILabel>();

            playerInfo[i].myselfIcon = this.transform.FindChild("P" + desc + "/myselfIcon").gameObject;
            playerInfo[i].CaptainIcon = this.transform.FindChild("P" + desc + "/CaptainIcon").gameObject;
        }
    }

    /// <summary>
    /// When true, the next FixedUpdate clears it and rerenders from infoMSG.
    /// </summary>
    public static bool bFlash = false;
    public void ShowData()
    {

        if(infoMSG == null)
        {
            return;
        }

        index = infoMSG.index;

       


        // Next free slot for a non-leader member. It starts at 1 because slot 0 belongs to the
        // leader.
        int curPlayer = 1;


        for (int i = 0; i < playerInfo.Length; i++)
        {
            // The loop index walks message entries and slots together. With num 3, i = 3 is past
            // the member count, so slot 3 is blanked.
            if (i + 1 > infoMSG.num)
            {
                // With no team leader among them the members fill slots 1 to num: a slot below curPlayer holds one.
                if (i < curPlayer) continue;
                playerInfo[i].myselfIcon.SetActive(false);
                playerInfo[i].CaptainIcon.SetActive(false);
                playerInfo[i].sprHead.gameObject.SetActive(false);
                playerInfo[i].state.gameObject.SetActive(false);
                playerInfo[i].LabLV.text = string.Empty;
                playerInfo[i].LabNobility.text = string.Empty;
                playerInfo[i].NameLabel.text = string.Empty;

            }
            else
            {
               

                // For the local player the buttons swap: Yes stays visible until their result is
                // 1, then YetYes replaces it.
                if(infoMSG.data[i].id == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
                {                
                    Btn_Yes.SetActive(infoMSG.data[i].result != 1);
                    Btn_YetYes.SetActive(infoMSG.data[i].result == 1);

                }
                
                // The leader always goes to slot 0 with the agree sprite, whatever their result.
                // Slot 0's myselfIcon is hidden even when the leader is the local player.
                if(infoMSG.data[i].id == UnitySingleton<TeamManager>.Instance.teamLeaderID)
                {
                    playerInfo[0].myselfIcon.SetActive(false);
                    playerInfo[0].sprHead.spriteName =  Helper.GetHeadIcon(infoMSG.data[i].occ, infoMSG.data[i].occstage);
                    playerInfo[0].sprHead.gameObject.SetActive(true);
                    playerInfo[0].state.spriteName = "agree_btn_00";
                    playerInfo[0].state.gameObject.SetActive(true);
                    // The level is passed as the first argument to format string 531025.
                    playerInfo[0].LabLV.text = string.Format( UnitySingleton<DataManager>.Instance.GetString(531025), infoMSG.data[i].level);
                    KnightInfo knight_info = UnitySingleton<DataManager>.Instance.GetKnightInfo((int)infoMSG.data[i].knight);
                    // The nobility label is empty when no knight info exists for the member's
                    // knight id.
                    playerInfo[0].LabNobility.text = knight_info != null ? UnitySingleton<DataManager>.Instance.GetKnightName(knight_info.KnightID) : string.Empty;
                    playerInfo[0].NameLabel.text = infoMSG.data[i].szName;
                    
                }
                else
                {
                    if (infoMSG.data[i].id == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
                    {
                        playerInfo[curPlayer].myselfIcon.SetActive(true);
                    }
                    else
                    {
                        playerInfo[curPlayer].myselfIcon.SetActive(false);
                    }
                    
                    playerInfo[curPlayer].CaptainIcon.SetActive(false);
                    playerInfo[curPlayer].sprHead.spriteName = Helper.GetHeadIcon(infoMSG.data[i].occ, infoMSG.data[i].occstage);
                    playerInfo[curPlayer].sprHead.gameObject.SetActive(true);
                    // A result of 1 shows the agree sprite, and any other value shows the close
                    // sprite.
                    playerInfo[curPlayer].state.spriteName = infoMSG.data[i].result != 1 ? "close_btn_00" : "agree_btn_00";
                    playerInfo[curPlayer].state.gameObject.SetActive(true);
                    playerInfo[curPlayer].LabLV.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531025), infoMSG.data[i].level);
                    KnightInfo knight_info = UnitySingleton<DataManager>.Instance.GetKnightInfo((int)infoMSG.data[i].knight);
                    playerInfo[curPlayer].LabNobility.text = knight_info != null ? UnitySingleton<DataManager>.Instance.GetKnightName(knight_info.KnightID) : string.Empty;
                    playerInfo[curPlayer].NameLabel.text = infoMSG.data[i].szName;
                    // Suppose the leader is entry 2. Then entries 0 and 1 fill slots 1 and 2. If
                    // the leader is entry 0, entries 1 and 2 fill those slots instead.
                    curPlayer++;
                }
            }
        }

    }

    void ShowTime()
    {
        // The bar shows the remaining seconds over 30, so 15 seconds left fills it to 0.5.
        Slider.value = TimeForNPG / 30f;
        labSlider.text = TimeForNPG.ToString(); ;
    }

    /// <summary>
    /// Seconds remaining in the ready check. Show sets it to 30 and FixedUpdate lowers it.
    /// </summary>
    int TimeForNPG = 0;

    public override void Show()
    {

        InitCompent();

        // Without room config this returns before base.Show, so the window does not open and the
        // countdown does not start.
        TeamTargetInfo curInfo = UnitySingleton<DataManager>.Instance.GetTeamInfoByRoomIndex(UnitySingleton<DataManager>.Instance.PlayerRoomIndex);
        if(curInfo == null)
        {
            return;
        }

        // The title is the room description string followed by its level range, e.g.
        // "·(Lv.30-Lv.40)" after the name.
        Name.text = string.Format("{0}·(Lv.{1}-Lv.{2})",UnitySingleton<DataManager>.Instance.GetString(curInfo.DesID),curInfo.LevelMinLimit,curInfo.LevelMaxLimit);

        ShowData();
        TimeForNPG = 30;
        ShowTime();
        // Enables ticking in FixedUpdate.
        bTime = true;
        base.Show();
    }

    void FixedUpdate()
    {
        if(bFlash)
        {
            bFlash = false;
            ShowData();
        }

        if(bTime)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so these steps add up to one
            // tick about every second.
            fTime -= Time.deltaTime;
            if(fTime <= 0.01f)
            {
                fTime = 1;
                // The window shows "0" for one more second before hiding. Starting from 30, it
                // therefore closes about 31 seconds after Show.
                if(TimeForNPG <= 0)
                {
                    Hide();
                    // Cleared so no further ticks run after the window closes.
                    bTime = false;
                }
                else
                {
                    TimeForNPG--;
                    ShowTime();
                }
            }
        }
    }

    public void _OnClick(string name)
    {
        switch(name)
        {
            case "Btn_Yes":
                {
                     // Accepts with result 1 and leaves the window open. ShowData swaps the
                     // buttons when a later infoMSG carries result 1 for this player.
                     MSGC2S_MATCHROOM_ENTER_ACK msg = new MSGC2S_MATCHROOM_ENTER_ACK();

                    msg.index = UnitySingleton<DataManager>.Instance.PlayerRoomIndex;
                    msg.matchindex = UnitySingleton<DataManager>.Instance.PlayerRoomMatchIndex;

                    msg.result = 1;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                }
                break;
            case "Btn_No":
                {
                    // Declines with result 0. The window also stays open here until the countdown
                    // or another close.
                    MSGC2S_MATCHROOM_ENTER_ACK msg = new MSGC2S_MATCHROOM_ENTER_ACK();

                    msg.index = UnitySingleton<DataManager>.Instance.PlayerRoomIndex;
                    msg.matchindex = UnitySingleton<DataManager>.Instance.PlayerRoomMatchIndex;

                    msg.result = 0;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));

                }
                break;
        }
    }

    /// <summary>
    /// Every close through this override, including the countdown timeout, sends result 2 and
    /// refreshes the matching indicator.
    /// </summary>
    public override void Hide()
    {
        UnitySingleton<UIManager>.Instance.SetMatchingShow();
        MSGC2S_MATCHROOM_ENTER_ACK msg = new MSGC2S_MATCHROOM_ENTER_ACK();

        msg.index = UnitySingleton<DataManager>.Instance.PlayerRoomIndex;
        msg.matchindex = UnitySingleton<DataManager>.Instance.PlayerRoomMatchIndex;

        msg.result = 2;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        base.Hide();

        
    }
}
