/*
 * Drives the team window: it shows either a solo card with create-team buttons or up to four
 * member slots with leader-only controls, and it turns button clicks into network messages. Each
 * refresh goes through ShowMainTeamInfo, which hides every optional control and then shows the
 * right subset. TeamManager and DataManager supply the state, and the static flags let other code
 * request refreshes, team creation or matching. FixedUpdate acts on each flag once and clears it.
 * Two static start times drive the broadcast and hurry cooldowns, and the countdowns survive the
 * window being destroyed and rebuilt.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using System.Linq;


public class UITeamAdmin : UIWindow
{
    /// <summary>
    /// Local online-setting key for the help-fight prompt. OnMessageTip stores 1 here when the box
    /// is ticked, and the btn_IntoFuben branch shows the prompt only while the stored value is
    /// below zero.
    /// </summary>
    private const string Key_HelpFight = "Active_HF";

    /// <summary>
    /// Gem cost of clearing a room cooldown; the same number goes into the prompt text and the
    /// currency check in SendFlash.
    /// </summary>
    const int GemNum = 50;
    /// <summary>
    /// Cooldown length for the speech (broadcast) button, compared against the elapsed ServerTime
    /// difference divided by 1000.
    /// </summary>
    const int _ClearUpCDTime = 20;
    /// <summary>
    /// Cooldown length for the hurry button, measured the same way as _ClearUpCDTime.
    /// </summary>
    const int _ClearUpCCTime = 10;

    #region interface


    /// <summary>
    /// Guards Init so the child lookups run only once, even if InitUI is called again.
    /// </summary>
    bool bInit = false;

    GameObject teamTarget;

    GameObject btnIntoFuben;

    GameObject btnMatchedInfo;
    GameObject btnCancelMatched;
    GameObject btnConveniTeam;
    GameObject item_AddExp;
    
    Team_ApplyTeam applyForTeam;
    Team_OtherInfo otherInformation;

    GameObject btnList;
    GameObject btnAskList;
    GameObject btnSpeech;
    UILabel labSpeech;
    GameObject btnInvite;

    GameObject btnInviteList;

    GameObject notTeam;
    GameObject btnCreateTeam;

    GameObject btnHurry;
    UILabel labHurry;

    UILabel labtarDes;
    UILabel labExAdd;

    GameObject redTip;

    /// <summary>
    /// Four member slots, matching the team size of four that Show and CheckBtnListShow treat as
    /// full.
    /// </summary>
    Item_TeamMsg[] item_TeamMsgArray = new Item_TeamMsg[4];
    UISprite[] item_AddPlayer = new UISprite[4];
    /// <summary>
    /// Three "waiting for match" placeholders. Init binds index 0 to Item_matched2, so index i
    /// stands for team slot i + 2.
    /// </summary>
    Team_Matched[] item_matchedArray = new Team_Matched[3];
    /// <summary>
    /// Caches child objects by hierarchy path. Any renamed child in the prefab makes FindChild
    /// return null here and throws on the chained call.
    /// </summary>
    void Init()
    {

        if (bInit) return;
        bInit = true;

        teamTarget = transform.FindChild("TeamTarget").gameObject;

        btnIntoFuben = transform.FindChild("btn_IntoFuben").gameObject;

        btnMatchedInfo = transform.FindChild("btn_MatchedInfo").gameObject;
        btnCancelMatched = transform.FindChild("btn_CancelMatched").gameObject;

        btnConveniTeam = transform.FindChild("btn_ConveniTeam").gameObject;

        btnHurry = transform.FindChild("btn_Hurry").gameObject;
        labHurry = btnHurry.transform.FindChild("LabHurry").GetComponent<UILabel>();

        applyForTeam = transform.FindChild("ApplyForTeam").GetComponent<Team_ApplyTeam>();
        otherInformation = transform.FindChild("OtherInformation").GetComponent<Team_OtherInfo>();

        btnList = transform.FindChild("BtnList").gameObject;
        btnAskList = btnList.transform.FindChild("btnAskList").gameObject;
        btnSpeech = btnList.transform.FindChild("btnSpeech").gameObject;
        labSpeech = btnSpeech.transform.FindChild("Lab").GetComponent<UILabel>();
        btnInvite = btnList.transform.FindChild("btnInvite").gameObject;

        btnInviteList = transform.FindChild("BtnInviteList").gameObject;

        notTeam = transform.FindChild("NotTeam").gameObject;
        btnCreateTeam = transform.FindChild("btn_CreateTeam").gameObject;

        labtarDes = teamTarget.transform.FindChild("lab_tarDes").GetComponent<UILabel>();

        item_AddExp = transform.FindChild("Item_AddExp").gameObject;

        for (int i = 0; i < 4; i++)
        {
            item_TeamMsgArray[i] = transform.FindChild("Item_TeamMsg" + (i + 1)).GetComponent<Item_TeamMsg>();
            item_AddPlayer[i] = item_AddExp.transform.FindChild("Player" + (i + 1)).GetComponent<UISprite>();
        }
        labExAdd = item_AddExp.transform.FindChild("Label_ExAdd").GetComponent<UILabel>();

        for (int i = 0; i < 3; i++)
        {
            // The names are offset by two, because the first slot always holds a real member and
            // no matched placeholder exists for it.
            item_matchedArray[i] = transform.FindChild("Item_matched" + (i + 2)).GetComponent<Team_Matched>();
        }
        redTip = btnAskList.transform.FindChild("Icon_red").gameObject;
    }

    /// <summary>
    /// Binds the widgets before anything else, so Show and the refresh paths can assume the cached
    /// fields are set. It also syncs the red dot and the speech label with the current cooldown.
    /// </summary>
    public override void InitUI()
    {
        base.InitUI();

        Init();

        ShowIviteRedTip();

        // Runs even when no cooldown is active. The else branch then writes the idle label and
        // re-enables the speech button.
        UpdateClearUpCD();
    }

    /// <summary>
    /// Always closes the apply panel. The other-info panel stays open only when it shows the
    /// request list, the team is not full and requests are still pending.
    /// </summary>
    public override void Show()
    {
        base.Show();

        applyForTeam.Hide();

        if (otherInformation.currType == ETeamOtherType.ETEAM_APPLY)
        {
            if (UnitySingleton<TeamManager>.Instance.teamMember.Count == 4 ||
                UnitySingleton<TeamManager>.Instance.teamquest.Count == 0)
            {

                otherInformation.Hide();
            }
        }
        else
        {
            otherInformation.Hide();
        }

        ShowMainTeamInfo();
    }

    /// <summary>
    /// The red dot on the request-list button is shown exactly while TeamManager holds at least one
    /// pending request.
    /// </summary>
    void ShowIviteRedTip()
    {
        redTip.SetActive(UnitySingleton<TeamManager>.Instance.teamquest.Count > 0);
    }

    /// <summary>
    /// Builds the two-line target text: a green description, then a level line. This reads the
    /// tarInfo field, not a parameter, so callers must set tarInfo before calling.
    /// </summary>
    void ShowlabtarDes(int teamRectype)
    {
        TeamTargetInfo targetInfo = UnitySingleton<DataManager>.Instance.GetTeamInfoByType(teamRectype);

        // With no team target, the level line comes from the table entry. Otherwise it comes from
        // the team's own Minlevel and Maxlevel, each passed through Helper.SupremeLvOtherNum.
        if (tarInfo == null)
        {
            labtarDes.text = string.Format("{0}\n{1}", MyColor.GetColor(targetInfo.InfoDes(), EMyColor.Green), targetInfo.InfoLvDes());
        }
        else
        {
            labtarDes.text = string.Format("{0}\n{1}",
                MyColor.GetColor(targetInfo.InfoDes(), EMyColor.Green),
                string.Format("({0}-{1})", Helper.SupremeLvOtherNum(tarInfo.Minlevel), Helper.SupremeLvOtherNum(tarInfo.Maxlevel)));
        }
    }

    /// <summary>
    /// Comparison for Sort. It returns -1 only when member1 is the leader and member2 is not, and 1
    /// in every other case, including equal pairs. This ranks the leader ahead of non-leaders.
    /// </summary>
    int sorteMyteam(TeamMemberInfo member1, TeamMemberInfo member2)
    {
        if (member1.dwUserID == UnitySingleton<TeamManager>.Instance.teamLeaderID &&
            member2.dwUserID != UnitySingleton<TeamManager>.Instance.teamLeaderID)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// teamList and tarInfo are overwritten with TeamManager's references on every ShowMainTeamInfo
    /// call. The initial objects matter only before the first refresh.
    /// </summary>
    List<TeamMemberInfo> teamList = new List<TeamMemberInfo>();
    TeamDetailsInfo tarInfo = new TeamDetailsInfo();

    /// <summary>
    /// Full redraw of the window from TeamManager state. The order is: hide all optional controls,
    /// fill the member slots, the exp-bonus row, the button list and the match buttons, then the
    /// enter or hurry button, and finally the target text.
    /// </summary>
    void ShowMainTeamInfo()
    {
        // Starting from everything hidden lets each branch below simply switch on what it needs.
        // Without this, controls from a previous state, such as the create buttons after joining a
        // team, would stay visible.
        HideAllNeedBtn();

        teamList = UnitySingleton<TeamManager>.Instance.teamMember;

        // teamList refers to TeamManager's own list, so this sort reorders the manager's member
        // list in place. It does not sort a copy.
        teamList.Sort(sorteMyteam);

        tarInfo = UnitySingleton<TeamManager>.Instance.teamTargetInfo;

        // The solo view is used when either the target or the member list is missing.
        if (tarInfo == null || teamList.Count == 0)
        {
            ShowAlonePlayer();

            // Falls back to target type 0 when there is no team target.
            ShowlabtarDes(UnitySingleton<TeamManager>.Instance.teamTargetInfo != null ? UnitySingleton<TeamManager>.Instance.teamTargetInfo.TeamRectype : 0);

            return;
        }

        // Only filled slots are set; SetDataInfo is expected to activate them. The rest stay
        // hidden from HideAllNeedBtn.
        for (int i = 0; i < teamList.Count; i++)
        {
            item_TeamMsgArray[i].SetDataInfo(teamList[i]);
        }

        SetTeamAddInfo(teamList);

        CheckBtnListShow();

        IsMatchNow(teamList, tarInfo);

        TeamTargetInfo ttinfo = UnitySingleton<DataManager>.Instance.GetTeamInfoByType(tarInfo.TeamRectype);

        // For targets flagged bRoomInto == 1, the leader gets the enter button and other members
        // get the hurry button instead.
        if (ttinfo.bRoomInto == 1)
        {
            if (UnitySingleton<TeamManager>.Instance.teamLeaderID == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
            {
                btnIntoFuben.SetActive(true);
            }
            else
            {
                labHurry.text = UnitySingleton<DataManager>.Instance.GetString(530658);
                btnHurry.SetActive(true);
            }
        }

        ShowlabtarDes(tarInfo.TeamRectype);
    }

    /// <summary>
    /// The request list and speech buttons are leader-only. Invite shows whenever the team has
    /// other than four members.
    /// </summary>
    void CheckBtnListShow()
    {
        uint leader = UnitySingleton<PlayerManager>.Instance.MainPlayerID;
        uint mainleader = UnitySingleton<TeamManager>.Instance.teamLeaderID;

        btnAskList.SetActive(leader == mainleader);
        btnSpeech.SetActive(leader == mainleader);
        // Uses TeamManager's count directly; since teamList refers to the same list, it matches
        // the slots just filled.
        btnInvite.SetActive(UnitySingleton<TeamManager>.Instance.teamMember.Count != 4);

        btnList.SetActive(true);
    }

    /// <summary>
    /// Sets the match buttons from the global match state. Both start hidden from HideAllNeedBtn,
    /// so the early return for AutoMatch 0 leaves them hidden.
    /// </summary>
    public void IsMatchNow(List<TeamMemberInfo> teamList, TeamDetailsInfo tarInfo)
    {
        //是否匹配中
        if (UnitySingleton<DataManager>.Instance.matchState == MatchState.MatchState_Matching)
        {
            // While matching, the empty slots show placeholders and only the leader gets a cancel
            // button.
            ShowMatching(teamList);

            if (UnitySingleton<PlayerManager>.Instance.MainPlayerID == UnitySingleton<TeamManager>.Instance.teamLeaderID)
            {
                btnMatchedInfo.SetActive(false);
                btnCancelMatched.SetActive(true);
            }
            else
            {
                btnMatchedInfo.SetActive(false);
                btnCancelMatched.SetActive(false);
            }
        }
        else
        {
            TeamTargetInfo ttinfo = UnitySingleton<DataManager>.Instance.GetTeamInfoByType(tarInfo.TeamRectype);

            if (ttinfo.AutoMatch == 0) return;   //玩法类型无需匹配


            // Not matching on an auto-match target: only the leader gets the button that starts
            // matching.
            if (UnitySingleton<PlayerManager>.Instance.MainPlayerID == UnitySingleton<TeamManager>.Instance.teamLeaderID)
            {
                btnCancelMatched.SetActive(false);
                btnMatchedInfo.SetActive(true);
            }
            else
            {
                btnCancelMatched.SetActive(false);
                btnMatchedInfo.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows placeholders for the empty slots. For example, with 2 members the loop runs i = 2 and
    /// 3, showing indices 1 and 2 (Item_matched3 and 4). With 4 members the loop does not run. This
    /// is called only with at least one member, so i - 1 never goes below 0.
    /// </summary>
    void ShowMatching(List<TeamMemberInfo> teamList)
    {
        for (int i = teamList.Count; i < 4; i++)
        {
            item_matchedArray[i - 1].ShowGameObject();
        }

    }

    /// <summary>
    /// Sets a status sprite for each of the four slots and counts nearby teammates to choose the
    /// exp-bonus text.
    /// </summary>
    void SetTeamAddInfo(List<TeamMemberInfo> list)
    {
        int nearbyNum = 0;

        for (int i = 0; i < 4; i++)
        {

            // Empty slot: server_State03.
            if (i >= list.Count)
            {
                item_AddPlayer[i].spriteName = "server_State03";
                continue;
            }

            // The local player always gets server_State00 and is not counted, so nearbyNum is at
            // most 3, which matches the switch cases.
            if (list[i].dwUserID == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
            {
                item_AddPlayer[i].spriteName = "server_State00";
                continue;
            }


            bool IsNomal = false;
            // Other members get server_State00 when nearby and server_State02 otherwise. Example:
            // self, one nearby and one distant member give sprites 00, 00, 02, 03 and nearbyNum 1,
            // so string 530627 is used.
            IsNomal = UnitySingleton<TeamManager>.Instance.IsNearby(list[i].dwUserID);
            item_AddPlayer[i].spriteName = IsNomal == false ? "server_State02" : "server_State00";

            if (IsNomal)
            {
                nearbyNum++;
            }

        }

        switch (nearbyNum)
        {
            case 0:
                labExAdd.text = UnitySingleton<DataManager>.Instance.GetString(530626);
                break;
            case 1:
                labExAdd.text = UnitySingleton<DataManager>.Instance.GetString(530627);
                break;
            case 2:
                labExAdd.text = UnitySingleton<DataManager>.Instance.GetString(530628);
                break;
            case 3:
                labExAdd.text = UnitySingleton<DataManager>.Instance.GetString(530629);
                break;
        }


        item_AddExp.SetActive(true);
    }

    /// <summary>
    /// Fills the solo card from the main player's data. The nobility label appears only when the
    /// player has a knight entry.
    /// </summary>
    void ShowMainPlayerInfo()
    {
        Player mainPlayerInfo = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        KnightInfo knightInfo = UnitySingleton<DataManager>.Instance.GetKnightInfo(mainPlayerInfo.KnightID);

        notTeam.transform.FindChild("Label_nobility").gameObject.SetActive(knightInfo != null);
        notTeam.transform.FindChild("Label_nobility").gameObject.GetComponent<UILabel>().text =
            knightInfo == null ? string.Empty : UnitySingleton<DataManager>.Instance.GetKnightName(knightInfo.KnightID);

        // Without a nobility label, the name moves left into the space the label would use.
        notTeam.transform.FindChild("Label_Name").localPosition =
            knightInfo == null ? new Vector3(-185.9f, 25, 0) : new Vector3(-72, 25, 0);

        notTeam.transform.FindChild("Label_Occ").gameObject.GetComponent<UILabel>().text = Occupation.GetOccName(mainPlayerInfo.byOccupation, mainPlayerInfo.OccStage);
        notTeam.transform.FindChild("Label_Name").gameObject.GetComponent<UILabel>().text = mainPlayerInfo.DisName;


        UILabel tempLabelLv = notTeam.transform.FindChild("Label_Lv").gameObject.GetComponent<UILabel>();
        UISprite tempIconLv = notTeam.transform.FindChild("IconLv").gameObject.GetComponent<UISprite>();
        // The level display is positioned through Helper.ShowSupremeLvIcon with two fixed anchor
        // points and the "Lv." prefix.
        Helper.ShowSupremeLvIcon((uint)mainPlayerInfo.byLevel, tempLabelLv, tempIconLv, new Vector3(-72, -25, 0), new Vector3(-37, -25, 0), "Lv.");

        notTeam.transform.FindChild("PlayerIcon").gameObject.GetComponent<UISprite>().spriteName = Helper.GetHeadIcon(mainPlayerInfo.byOccupation, mainPlayerInfo.OccStage);
        notTeam.SetActive(true);
    }

    /// <summary>
    /// Solo view: the player card plus the create-team and convenient-team buttons.
    /// </summary>
    void ShowAlonePlayer()
    {
        ShowMainPlayerInfo();

        btnCreateTeam.SetActive(true);
        btnConveniTeam.SetActive(true);
    }

    /// <summary>
    /// Resets every optional control to hidden, including all four member slots and all three
    /// placeholders, so each refresh starts from a known state.
    /// </summary>
    void HideAllNeedBtn()
    {
        btnList.SetActive(false);
        btnIntoFuben.SetActive(false);
        btnCreateTeam.SetActive(false);
        btnMatchedInfo.SetActive(false);
        btnCancelMatched.SetActive(false);
        btnConveniTeam.SetActive(false);
        
        item_AddExp.SetActive(false);

        notTeam.SetActive(false);

        btnInviteList.SetActive(false);
        btnHurry.SetActive(false);

        for (int i = 0; i < 3; i++)
        {
            item_matchedArray[i].HideGameObject();
        }

        for (int i = 0; i < 4; i++)
        {
            item_TeamMsgArray[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Entry check for btn_IntoFuben. It has a side effect: it stores wantGoRoomIndex, which
    /// SendFlash later sends if the player pays to clear the cooldown.
    /// </summary>
    bool checkIntoQualification
    {
        get
        {
            // teamTargetInfo is dereferenced without a null check here. The enter button shows
            // only when a team target exists.
            wantGoRoomIndex = UnitySingleton<DataManager>.Instance.GetTeamInfoByType
                (UnitySingleton<TeamManager>.Instance.teamTargetInfo.TeamRectype).RoomIndex;

            AcCopyInfo acInfo = UnitySingleton<DataManager>.Instance.GetAcCopyinfoByID(wantGoRoomIndex);
            // A room with no AcCopyInfo entry has no usage rules, so entry is allowed.
            if (acInfo == null)
            {
                return true;
            }

            // value is the player's use count from the room's script variable. useLimit is the
            // table limit plus, for VIP players, the purchased extra uses. Example: Num 3 and 2
            // bought give a limit of 5.
            int value = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(acInfo.scriptvar);
            int useLimit = acInfo.Num;

            if (MyVip.VipRealLV > 0)
            {
                useLimit += UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(acInfo.buyData);
            }

            // The cooldown check is skipped when the room has no cooldown variable or when value
            // has reached useLimit. In that case only the ticket item is required.
            if (string.IsNullOrEmpty(acInfo.cooldownscriptvar) || value >= useLimit)
            {
                // A ticket is required only when ticketGoodsNum is above zero. With none owned, a
                // no-goods tip is shown and entry is refused.
                if (acInfo.ticketGoodsNum > 0)
                {
                    uint ticketCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(acInfo.ticketGoodsID);
                    if (ticketCount <= 0)
                    {
                        UnitySingleton<UIManager>.Instance.ShowNoGoodTip(acInfo.ticketGoodsID, 0);
                        return false;
                    }
                }

                return true;
            }

            // The cooldown variable holds a time that is compared with Global.ServerTimeForSecond.
            // While that time is in the future, the player is offered a paid clear, and
            // OnMessageEvent handles the answer.
            int cooldTime = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(acInfo.cooldownscriptvar);
            if (cooldTime > Global.ServerTimeForSecond)
            {
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip
                    (MessageTipType.MessageCanel,
                     string.Format(UnitySingleton<DataManager>.Instance.GetString(531053), GemNum),
                     MessageDisposType.ClearRoomCDT,
                     OnMessageEvent);

                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Only an OK answer to the ClearRoomCDT prompt sends the clear request; other buttons and
    /// message types do nothing.
    /// </summary>
    private void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (Event == EBtnType.OK)
        {
            switch (messageType)
            {
                case MessageDisposType.ClearRoomCDT:
                    SendFlash();
                    break;
            }
        }

    }

    /// <summary>
    /// Sends the cooldown clear for wantGoRoomIndex, which checkIntoQualification set just before
    /// the prompt. Either 50 gems or 50 coupons is enough. Otherwise the no-goods tip names the gem
    /// currency item.
    /// </summary>
    void SendFlash()
    {
        if (GameCurrency.GetCurrencyEnough(EMoneyList.EML_GEM, GemNum)
            || GameCurrency.GetCurrencyEnough(EMoneyList.EML_COUPONS, GemNum))
        {
            MSGC2S_COPYROOM_CLEARCOOLDOWN sGemClearCoolCD = new MSGC2S_COPYROOM_CLEARCOOLDOWN();
            sGemClearCoolCD.index = wantGoRoomIndex;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sGemClearCoolCD));
            return;
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM), 0);
        }
    }

    /// <summary>
    /// Asks the server for team entry into the given room index. The client does not change any UI
    /// here.
    /// </summary>
    void _SendIntoRoom(int roomIndex)
    {
        MSGC2S_MATCHROOM_TEAMENTER sTeamEnter = new MSGC2S_MATCHROOM_TEAMENTER();
        sTeamEnter.index = roomIndex;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sTeamEnter));
    }

    /// <summary>
    /// Handles the help-fight prompt. Ticking the box stores 1 under Key_HelpFight so later clicks
    /// skip the prompt, and OK then enters the room of the current target.
    /// </summary>
    private void OnMessageTip(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        switch (messageType)
        {
            case MessageDisposType.ActiveHelpFight:
                if (Event == EBtnType.OK)
                {
                    if (bCheck)
                    {
                        LocalSetting.SetOnlineSetting(Key_HelpFight, 1);
                    }

                    TeamTargetInfo teamInfo = UnitySingleton<DataManager>.Instance.GetTeamInfoByType(
                        UnitySingleton<TeamManager>.Instance.teamTargetInfo.TeamRectype);

                    if (teamInfo == null)
                    {
                        return;
                    }

                    _SendIntoRoom(teamInfo.RoomIndex);
                }
                break;


        }

    }

    /// <summary>
    /// Single click dispatcher keyed by the clicked object's name. Names not listed here are
    /// ignored.
    /// </summary>
    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_Close":
                Hide();
                break;

            case "btn_IntoFuben":

                // checkIntoQualification may already have shown a tip or a paid-clear prompt
                // before returning false.
                if (checkIntoQualification == false)
                {
                    return;
                }

                TeamTargetInfo teamInfo = UnitySingleton<DataManager>.Instance.GetTeamInfoByType(UnitySingleton<TeamManager>.Instance.teamTargetInfo.TeamRectype);
                if (teamInfo == null)
                {
                    return;
                }

                // With no activity entry, or an activity not in the EBS_FEVER state, entry is sent
                // at once. In the fever state, the help-fight prompt comes first unless it was
                // turned off.
                ActiveInfo activeInfo = UnitySingleton<ActiveManager>.Instance.GetActiveByID(teamInfo.ActiveID);
                if (activeInfo == null)
                {
                    _SendIntoRoom(teamInfo.RoomIndex);
                }
                else if (activeInfo.btnState == (int)ActiveBtnState.EBS_FEVER)
                {
                    if (LocalSetting.GetOnlineSetting(Key_HelpFight) < 0)
                    {
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel, UnitySingleton<DataManager>.Instance.GetString(531652),
                            MessageDisposType.ActiveHelpFight, OnMessageTip);
                    }
                    else
                    {
                        _SendIntoRoom(teamInfo.RoomIndex);
                    }
                }
                else
                {
                    _SendIntoRoom(teamInfo.RoomIndex);
                }

                teamInfo = null;
                activeInfo = null;
                break;

            case "btn_CancelMatched":

                // Matching is leader-only. Non-leaders get tip 530656, even though the buttons are
                // normally hidden for them.
                if (UnitySingleton<TeamManager>.Instance.teamLeaderID != UnitySingleton<PlayerManager>.Instance.MainPlayerID)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(530656));
                    return;
                }

                // rectype 0 stops matching, while btn_MatchedInfo sends rectype 1 to start it.
                MSGC2S_TEAMRECMATCH sendMsg1 = new MSGC2S_TEAMRECMATCH();
                sendMsg1.rectype = 0;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sendMsg1));
                break;

            case "btn_MatchedInfo":

                if (UnitySingleton<TeamManager>.Instance.teamLeaderID != UnitySingleton<PlayerManager>.Instance.MainPlayerID)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(530656));
                    return;
                }

                MSGC2S_TEAMRECMATCH sendMsg2 = new MSGC2S_TEAMRECMATCH();
                sendMsg2.rectype = 1;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sendMsg2));
                break;

            case "btn_ConveniTeam":   /////瞬移至需要组队的玩法内

                MSGC2S_TEAMRECQUEST vsMsg = new MSGC2S_TEAMRECQUEST();
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(vsMsg));
                break;

            case "btnAskList":
                otherInformation.SetDate(ETeamOtherType.ETEAM_APPLY);
                break;

            case "btnSpeech":
                // 发送队伍寻找小喇叭！
                TrySortOut();
                break;

            case "btn_Hurry":
                TryCuiCu();
                break;

            // Opens the invite source picker; btnInvFriend, btnInvNearby and btnInvGuild each open
            // the matching list and close the picker.
            case "btnInvite":

                btnInviteList.SetActive(true);
                break;

            case "BtnInviteList":

                break;

            case "btnInvFriend":

                otherInformation.SetDate(ETeamOtherType.ETEAM_FRIEND);
                btnInviteList.SetActive(false);
                break;

            case "btnInvNearby":

                otherInformation.SetDate(ETeamOtherType.ETEAM_NEARBY);
                btnInviteList.SetActive(false);
                break;

            case "btnInvGuild":

                otherInformation.SetDate(ETeamOtherType.ETEAM_GUILD);
                btnInviteList.SetActive(false);
                break;

            case "btnHideInvite":
                btnInviteList.SetActive(false);
                break;

            // Changing the target is allowed with no team, or for the leader. Other members get
            // tip 530654.
            case "btn_ChangeTarget":
                if (UnitySingleton<TeamManager>.Instance.teamMember.Count != 0 &&
                    UnitySingleton<TeamManager>.Instance.teamLeaderID != UnitySingleton<PlayerManager>.Instance.MainPlayerID)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(530654));
                }
                else
                {
                    otherInformation.SetDate(ETeamOtherType.ETEAM_TARGET);
                }

                break;


            case "btn_CreateTeam":   ///创建队伍

                // tarInfo was captured by the last refresh. A null value means no target was
                // chosen, so type 0's current level range is used.
                if (tarInfo != null)
                {
                    TeamTargetInfo teamtarInfo = UnitySingleton<DataManager>.Instance.GetTeamInfoByType(tarInfo.TeamRectype);
                    if (teamtarInfo == null)
                    {
                        return;
                    }

                    // The room may come from Room_List or, failing that, from AcCopyInfo. Either
                    // way, GetRoomNumState == 1 blocks creation with tip 531066 unless the linked
                    // activity is in the fever state.
                    Room_List sRoom_ListInfo = UnitySingleton<DataManager>.Instance.GetRoom_ListInfo(teamtarInfo.RoomIndex);

                    ActiveInfo targetActiveInfo = UnitySingleton<ActiveManager>.Instance.GetActiveByID(teamtarInfo.ActiveID);

                    // When neither table has the room, no limit applies and creation goes ahead.
                    if (sRoom_ListInfo == null)
                    {
                        AcCopyInfo acCopyinfoInfo = UnitySingleton<DataManager>.Instance.GetAcCopyinfoByID(teamtarInfo.RoomIndex);

                        if (acCopyinfoInfo != null)
                        {
                            if (targetActiveInfo != null)
                            {
                                if (targetActiveInfo.btnState != (int)ActiveBtnState.EBS_FEVER && acCopyinfoInfo.GetRoomNumState == 1)
                                {
                                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531066));
                                    return;
                                }
                            }
                            else
                            {
                                if (acCopyinfoInfo.GetRoomNumState == 1)
                                {
                                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531066));
                                    return;
                                }
                            }
                        }


                    }
                    else
                    {
                        if (targetActiveInfo != null)
                        {
                            if (targetActiveInfo.btnState != (int)ActiveBtnState.EBS_FEVER && sRoom_ListInfo.GetRoomNumState == 1)
                            {
                                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531066));
                                return;
                            }
                        }
                        else
                        {
                            if (sRoom_ListInfo.GetRoomNumState == 1)
                            {
                                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531066));
                                return;
                            }
                        }
                    }

                    // Creation keeps the team's chosen type and level range, not the table
                    // defaults.
                    MSGC2S_CREATETEAM sendMsg = new MSGC2S_CREATETEAM();
                    sendMsg.rectype = tarInfo.TeamRectype;
                    sendMsg.minlevel = tarInfo.Minlevel;
                    sendMsg.maxlevel = tarInfo.Maxlevel;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sendMsg));
                }
                else
                {

                    // The type-0 entry is dereferenced directly, so it must exist in the table.
                    TeamTargetInfo teamInfo2 = UnitySingleton<DataManager>.Instance.GetTeamInfoByType(0);

                    MSGC2S_CREATETEAM sendMsg = new MSGC2S_CREATETEAM();
                    sendMsg.rectype = teamInfo2.Type;
                    sendMsg.minlevel = (uint)teamInfo2.CurrTeamMinLv();
                    sendMsg.maxlevel = (uint)teamInfo2.CurrTeamMaxLv();
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sendMsg));
                }
                break;

        }
    }

    /// <summary>
    /// Handles a bwantMatchType request. The target message is sent before the start-match message
    /// (rectype 1), using the table's current level range for wantMatchType.
    /// </summary>
    void SendWantMatchType()
    {
        TeamTargetInfo teamInfo = UnitySingleton<DataManager>.Instance.GetTeamInfoByType(wantMatchType);
        MSGC2S_SETTARGETTYPE sendMsg = new MSGC2S_SETTARGETTYPE();
        sendMsg.rectype = teamInfo.Type;
        sendMsg.minlevel = (uint)teamInfo.CurrTeamMinLv();
        sendMsg.maxlevel = (uint)teamInfo.CurrTeamMaxLv();
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sendMsg));
        MSGC2S_TEAMRECMATCH sendMsg1 = new MSGC2S_TEAMRECMATCH();
        sendMsg1.rectype = 1;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sendMsg1));
    }

    /// <summary>
    /// Static request flags. Other code sets them, and FixedUpdate acts on each one once and clears
    /// it.
    /// </summary>
    public static bool bRefreshTar = false;
    public static bool bRefresh = false;
    public static bool bFreshRecommend = false;
    public static bool bRefreTip = false;
    public static bool BchaRoomN = false;

    public static bool bInviteRedTip = false;

    /// <summary>
    /// Room index saved by checkIntoQualification for a later SendFlash.
    /// </summary>
    private int wantGoRoomIndex;


    /// <summary>
    /// wantMatchType and wantCreateType are the payloads for their matching b-flags and are read
    /// only when that flag is set.
    /// </summary>
    public static int wantMatchType = 0;
    public static bool bwantMatchType = false;

    public static int wantCreateType = 0;
    public static bool bwantCreateType = false;

    /// <summary>
    /// Processes the pending requests in a fixed order. Each flag is cleared before it is acted on,
    /// so one request causes one action even if the handler throws.
    /// </summary>
    void FixedUpdate()
    {
        if (bwantCreateType)
        {
            bwantCreateType = false;

            TeamTargetInfo teamInfo = UnitySingleton<DataManager>.Instance.GetTeamInfoByType(wantCreateType);
            if (teamInfo == null)
            {
                // An unknown create type returns from the whole method, so the later flags wait
                // until the next FixedUpdate.
                return;
            }

            MSGC2S_CREATETEAM sendMsg = new MSGC2S_CREATETEAM();
            sendMsg.rectype = teamInfo.Type;
            sendMsg.minlevel = (uint)teamInfo.CurrTeamMinLv();
            sendMsg.maxlevel = (uint)teamInfo.CurrTeamMaxLv();
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sendMsg));
        }

        if (bwantMatchType)
        {
            bwantMatchType = false;
            SendWantMatchType();
        }

        // BchaRoomN and bFreshRecommend both reopen the apply panel; bFreshRecommend also re-reads
        // the team state.
        if (BchaRoomN)
        {
            BchaRoomN = false;
            applyForTeam.Show();
        }

        // Full redraw. ShowMainTeamInfo re-reads the same two fields itself.
        if (bRefresh)
        {
            bRefresh = false;
            teamList = UnitySingleton<TeamManager>.Instance.teamMember;
            tarInfo = UnitySingleton<TeamManager>.Instance.teamTargetInfo;
            ShowMainTeamInfo();
        }

        // Only the target text is redrawn. tarInfo must be set first, because ShowlabtarDes reads
        // that field.
        if (bRefreshTar)
        {
            bRefreshTar = false;
            teamList = UnitySingleton<TeamManager>.Instance.teamMember;
            tarInfo = UnitySingleton<TeamManager>.Instance.teamTargetInfo;
            ShowlabtarDes(UnitySingleton<TeamManager>.Instance.teamTargetInfo.TeamRectype);
        }

        if (bFreshRecommend)
        {
            bFreshRecommend = false;
            teamList = UnitySingleton<TeamManager>.Instance.teamMember;
            tarInfo = UnitySingleton<TeamManager>.Instance.teamTargetInfo;
            applyForTeam.Show();
        }

        // bRefreTip and bInviteRedTip both refresh the same red dot.
        if (bRefreTip)
        {
            bRefreTip = false;
            ShowIviteRedTip();
        }

        if (bInviteRedTip)
        {
            bInviteRedTip = false;
            ShowIviteRedTip();
        }
    }

    #endregion

    #region timecon

    //小喇叭
    static ulong clearUpCDStartTime = 0;
    /// <summary>
    /// Sends the team broadcast only when the 20-unit cooldown has passed. Clicks during the
    /// cooldown are ignored here, and the button is also disabled by UpdateClearUpCD.
    /// </summary>
    void TrySortOut()
    {
        // Remaining time is _ClearUpCDTime minus the elapsed ServerTime divided by 1000. Example:
        // 5000 elapsed gives 20 - 5 = 15, so nothing is sent. With a start time of 0, the elapsed
        // value is the whole ServerTime, so the result is negative and the send goes ahead.
        int countInterval = _ClearUpCDTime - (int)((Global.ServerTime - clearUpCDStartTime) / 1000);
        if (countInterval <= 0)
        {
            MSGC2S_TEAMRECCHATNOTIFY req = new MSGC2S_TEAMRECCHATNOTIFY();

            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(req));
            // The start time is static, so the cooldown carries over when this window is destroyed
            // and created again; Start resumes the countdown.
            clearUpCDStartTime = Global.ServerTime;
            // LoopOne runs immediately and then once per second, updating the label until
            // UpdateClearUpCD cancels it.
            InvokeRepeating("LoopOne", 0, 1);
        }
    }

    //催猝
    static ulong clearUpCCStartTime = 0;
    /// <summary>
    /// Same pattern as TrySortOut for the hurry button, with the 10-unit cooldown and its own
    /// static start time and loop.
    /// </summary>
    void TryCuiCu()
    {
        int countInterval = _ClearUpCCTime - (int)((Global.ServerTime - clearUpCCStartTime) / 1000);
        if (countInterval <= 0)
        {
            MSGC2S_TEAMHURRYUP req = new MSGC2S_TEAMHURRYUP();
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(req));
            clearUpCCStartTime = Global.ServerTime;
            InvokeRepeating("LoopOneCuiCu", 0, 1);
        }
    }

    /// <summary>
    /// Shows the remaining seconds on the speech button and disables its collider while the count
    /// is positive. Otherwise it resets the cooldown, stops the loop and restores the button.
    /// </summary>
    void UpdateClearUpCD()
    {
        int countInterval = _ClearUpCDTime - (int)((Global.ServerTime - clearUpCDStartTime) / 1000);

        // The displayed count is capped at 99.
        countInterval = countInterval <= 99 ? countInterval : 99;

        if (countInterval > 0)
        {
            labSpeech.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530637), countInterval);
            btnSpeech.GetComponent<BoxCollider>().enabled = false;
            btnSpeech.GetComponent<UISprite>().spriteName = "button_26";
        }
        else
        {
            // Resetting to 0 makes LoopOne stop calling this and lets the next TrySortOut send at
            // once.
            clearUpCDStartTime = 0;
            labSpeech.text = UnitySingleton<DataManager>.Instance.GetString(530602);
            CancelInvoke("LoopOne");
            btnSpeech.GetComponent<BoxCollider>().enabled = true;
            btnSpeech.GetComponent<UISprite>().spriteName = "button_24";
        }
    }

    /// <summary>
    /// Hurry-button counterpart of UpdateClearUpCD, using label 530659 while counting and 530658
    /// when idle.
    /// </summary>
    void UpdateClearUpCC()
    {
        int countInterval = _ClearUpCCTime - (int)((Global.ServerTime - clearUpCCStartTime) / 1000);
        countInterval = countInterval <= 99 ? countInterval : 99;

        if (countInterval > 0)
        {
            labHurry.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530659), countInterval);
            btnHurry.GetComponent<BoxCollider>().enabled = false;
            btnHurry.GetComponent<UISprite>().spriteName = "button_26";
        }
        else
        {
            clearUpCCStartTime = 0;
            labHurry.text = UnitySingleton<DataManager>.Instance.GetString(530658);
            CancelInvoke("LoopOneCuiCu");
            btnHurry.GetComponent<BoxCollider>().enabled = true;
            btnHurry.GetComponent<UISprite>().spriteName = "button_24";
        }
    }

    /// <summary>
    /// Resets only the broadcast cooldown; the hurry cooldown keeps running.
    /// </summary>
    public static void ClearOnEnter()
    {
        clearUpCDStartTime = 0;
    }

    /// <summary>
    /// The loop does nothing once the start time is 0, even if a late call arrives.
    /// </summary>
    void LoopOne()
    {
        if (clearUpCDStartTime > 0)
            UpdateClearUpCD();
    }

    void LoopOneCuiCu()
    {
        if (clearUpCCStartTime > 0)
            UpdateClearUpCC();
    }

    /// <summary>
    /// Resumes any countdown that was still running when a previous instance of the window was
    /// destroyed. CancelInvoke first ensures only one repeating call is active.
    /// </summary>
    void Start()
    {
        if (clearUpCDStartTime > 0)
        {
            CancelInvoke("LoopOne");
            InvokeRepeating("LoopOne", 0.1f, 1);
        }

        if (clearUpCCStartTime > 0)
        {
            CancelInvoke("LoopOneCuiCu");
            InvokeRepeating("LoopOneCuiCu", 0.1f, 1);
        }
    }


    #endregion

}
