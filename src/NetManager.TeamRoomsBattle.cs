/*
 * Handles incoming server messages for room results, chat, ranking, team rooms and matching,
 * achievements, the payment lock and battle and arena matches, and sends outgoing messages. Each
 * dispatcher deserializes the CmdInfo body as a header type only to read msgtype (or reads
 * info.Param), then passes the same CmdInfo on to a handler that deserializes the body again as
 * the specific message type. Results go into shared singletons (DataManager match state, map ids
 * and war player tables; the main player's achievement collections; TeamManager's room team list)
 * or into static fields and refresh flags on UI classes, and windows are opened, refreshed or
 * closed through UIManager. The match handlers move DataManager.matchState between Matching,
 * Success and Free. Team data stored by OnWarTemMsg is later read by OnTankWar and OnBattleNotify.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public partial class NetManager : UnitySingleton<NetManager>, IManager
{
    /// <summary>
    /// Dispatches room statistics messages by msgtype. The header is read only for msgtype. Each
    /// branch parses the same body again as its own type. Any msgtype other than the four listed is
    /// ignored.
    /// </summary>
    void OnDuplicateRewardsMsg(CmdInfo cmd)
    {
        MSGS2C_ROOMSTATIS msg = MySerializer.Deserialize<MSGS2C_ROOMSTATIS>(cmd.body);
        switch (msg.msgtype)
        {
            case (byte)OPERATEENUM.DETAIL:
                OnShowDuplicateR(cmd);
                break;
            case (byte)OPERATEENUM.REWARD:
                OnShowAllRewards(cmd);
                break;
            case (byte)OPERATEENUM.SELECT:
                {
                    ShowOneCardMsg(cmd);
                    break;
                }
            case (byte)OPERATEENUM.BLOOD_DROPSTAT:
                {
                    // The blood-drop statistics go straight into DataManager. No window is opened
                    // or checked here.
                    MSGS2C_BLOOD_DROPSTAT menuR = MySerializer.Deserialize<MSGS2C_BLOOD_DROPSTAT>(cmd.body);
                    UnitySingleton<DataManager>.Instance.UpdataBloodDrop(menuR);
                    break;
                }
            default:
                break;
        }
    }
    void ShowOneCardMsg(CmdInfo cmd)
    {
        // The selection is stored only while the room-finish window exists. If that window is
        // absent, the message is dropped.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRoom_Finish))
        {
            UIRoomResult.openOneMsg = MySerializer.Deserialize<MSGS2C_ROOMSTATISSELECT>(cmd.body);
        }
    }
    void OnShowDuplicateR(CmdInfo cmd)
    {
       
        MSGS2C_ROOMSTATISINFO menu = MySerializer.Deserialize<MSGS2C_ROOMSTATISINFO>(cmd.body);
        // The data is assigned to the static field before Open, so it is already in place when the
        // window is opened.
        UINoCardResult.ShowDataMsg = menu;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UINoCardResult);
    }

    void OnShowAllRewards(CmdInfo cmd)
    {
        MSGS2C_ROOMSTATISS_ALLGOODS rewards = MySerializer.Deserialize<MSGS2C_ROOMSTATISS_ALLGOODS>(cmd.body);
        // The rewards are parsed first. They are shown only if the room-finish window is present;
        // otherwise they are discarded.
        if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIRoom_Finish) != null)
        {
            UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIRoom_Finish).GetComponent<UIRoomResult>().ShowAllReward(rewards);
        }
    }

    void OnTalk(CmdInfo info)
    {
        MSGS2C_NEWCHAT msg = MySerializer.Deserialize<MSGS2C_NEWCHAT>(info.body);
        UIChat.OnChat(msg);
    }

    void OnRankMessage(CmdInfo info)
    {
        // The rank subtype comes from info.Param rather than from the body. Only the value 1 is
        // handled.
        byte msgType = info.Param;
        switch (msgType)
        {
            case 1:
                {
                    OnRank(info.body);
                }
                break;
        }
    }

    void OnRank(byte[] data)
    {
        // The data is assigned before the flag is raised, so any code that checks bRefresh finds
        // the new list already in place.
        UIRank.info = MySerializer.Deserialize<RelationUserListCmd>(data);
        UIRank.bRefresh = true;
    }

    void SetStatueBaseInfo(GodsTwilghtReplyStatueCmd msg)
    {
    }

    void OnDuskOtherPlayerInfo(CmdInfo cmd)
    {
    }

    void OnFeedBackMsg(CmdInfo info)
    {
    }

    void OnPlayAction(CmdInfo cmd)
    {
        // This plays a server-driven action on a role found by type and id. If no such role
        // exists, the message does nothing.
        MSGS2C_SHRAPPLAYACTION cmd1 = MySerializer.Deserialize<MSGS2C_SHRAPPLAYACTION>(cmd.body);
        Role role = MySingleton<ObjectManager>.Instance.GetRole(cmd1.type, cmd1.id);
        if (role != null)
        {
            // needLoop maps to true only when it equals 1; any other value means no loop. The
            // duration is converted by dividing by 1000, e.g. 1500 becomes 1.5f.
            role.ServerPlayAction((int)cmd1.nActionID, cmd1.needLoop == 1 ? true : false, cmd1.millisecond / 1000f);
        }
    }

    /// <summary>
    /// Builds a default instance of T and serializes it. When gameNet is null, nothing is sent and
    /// no error is raised.
    /// </summary>
    public void SendMsg<T>() where T : new()
    {
        T t = new T();
        if (gameNet != null)
        {
            gameNet.Send(MySerializer.Serialize(t));
        }
    }
    /// <summary>
    /// Same as the parameterless overload, but sends the caller's instance. It is also dropped
    /// silently when gameNet is null.
    /// </summary>
    public void SendMsg<T>(T t) where T : new()
    {
        if (gameNet != null)
        {
            gameNet.Send(MySerializer.Serialize(t));
        }
    }
    void OnSetting(CmdInfo info)
    {
        MSGS2C_SYSSETTING cmd = MySerializer.Deserialize<MSGS2C_SYSSETTING>(info.body);
        // Only the escape subtype is handled. Its remaining-time value is copied into the local
        // system settings, and every other msgtype is ignored.
        switch (cmd.msgtype)
        {
            case (byte)SystemSettingConst.S2CMSG_SYSSETTING_ESCAPE:
                MSGS2C_SYSSETTING_ESCAPE cmd1 = MySerializer.Deserialize<MSGS2C_SYSSETTING_ESCAPE>(info.body);
                LocalSetting.SysSetting.lastSettingTime = cmd1.nLeftsysEscapeTime;
                break;
        }
    }
    #region 组队


    /// <summary>
    /// The msgtype values 5, 6, 7 and 8 route to single entry, enter-check update, match time sync
    /// and match end. Other values are ignored.
    /// </summary>
    private void OnTeamRoom(CmdInfo info)
    {
        MSGS2C_MATCHROOM msg = MySerializer.Deserialize<MSGS2C_MATCHROOM>(info.body);
        switch (msg.msgtype)
        {
            case MSGS2C_MATCHROOM.CDKP_MATCHROOM_ENTERCHECK:
                UpdateEnterCheck(info);
                break;
            case MSGS2C_MATCHROOM.CDKP_MATCHROOM_SYNC:
                UpdateMatchTime(info);
                break;
            case MSGS2C_MATCHROOM.CDKP_MATCHROOM_END:
                MatchEnd(info);
                break;
            case MSGS2C_MATCHROOM.CDKP_MATCHROOM_ENTER_ONE:
                AloneIntoRoom(info);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Records the room index and match index in DataManager, then stores the full message in a
    /// static field on UIMatchTeam. An already open window is told to refresh through bFlash;
    /// otherwise the window is opened, and it can read infoMSG because that field was assigned
    /// first.
    /// </summary>
    void UpdateEnterCheck(CmdInfo cmd)
    {
        MSGS2C_MATCHROOM_UPDATEENTERCHECK Msgdata = MySerializer.Deserialize<MSGS2C_MATCHROOM_UPDATEENTERCHECK>(cmd.body);
        UnitySingleton<DataManager>.Instance.UpdatePlayerRoomIDInfo(Msgdata.index, Msgdata.matchindex);
        UIMatchTeam.infoMSG = Msgdata;
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIMatchTeam))
        {
            UIMatchTeam.bFlash = true;
        }
        else
        {
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIMatchTeam);
        }
    }
    /// <summary>
    /// Ends team matching. The state is reset to Free and the type to NULL, and the match-team
    /// window is closed.
    /// </summary>
    void MatchEnd(CmdInfo cmd)
    {
        MSGS2C_ENDMATCHROOM msg = MySerializer.Deserialize<MSGS2C_ENDMATCHROOM>(cmd.body);
        UnitySingleton<DataManager>.Instance.matchState = MatchState.MatchState_Free;
        UnitySingleton<DataManager>.Instance.matchType = GameMatchType.MatchType_NULL;
        UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIMatchTeam);
    }
    void AloneIntoRoom(CmdInfo cmd)
    {
        // Entering alone records the same index pair as the enter-check update, then asks
        // DataManager to show the solo entry.
        MSGS2C_MATCHROOM_ENTER_SIGNLE msg = MySerializer.Deserialize<MSGS2C_MATCHROOM_ENTER_SIGNLE>(cmd.body);
        UnitySingleton<DataManager>.Instance.UpdatePlayerRoomIDInfo(msg.index, msg.matchindex);
        UnitySingleton<DataManager>.Instance.ShowAloneIntoFuben();
    }

    void OnRoomTeamClear(CmdInfo cmd)
    {
        MSGS2C_TEAMWAR_DELETETEAM msg = MySerializer.Deserialize<MSGS2C_TEAMWAR_DELETETEAM>(cmd.body);
        // The whole room team list is emptied, then the team display is refreshed.
        UnitySingleton<TeamManager>.Instance.roomTeamMember.Clear();
        UnitySingleton<UIManager>.Instance.UpdateTeam();
    }

    void OnRoomTeamDel(CmdInfo cmd)
    {
        MSGS2C_TEAMWAR_DELMEMBER msg = MySerializer.Deserialize<MSGS2C_TEAMWAR_DELMEMBER>(cmd.body);
        // Removes only the first member whose dwUserID matches, and the loop stops there. If no
        // member matches, the list is unchanged, but UpdateTeam is still called.
        for (int i = 0; i < UnitySingleton<TeamManager>.Instance.roomTeamMember.Count; ++i)
        {
            if (UnitySingleton<TeamManager>.Instance.roomTeamMember[i].dwUserID == msg.userid)
            {
                UnitySingleton<TeamManager>.Instance.roomTeamMember.RemoveAt(i);
                break;
            }
        }
        UnitySingleton<UIManager>.Instance.UpdateTeam();
    }

    void OnRoomTeam(CmdInfo cmd)
    {

    }


    void UpdateRoomTeamMember(CmdInfo cmd)
    {

    }

    void UpdateMatchTip(CmdInfo cmd)
    {
        // MatchCmd is shared with ShowMatchTip. It must be stored before either branch runs,
        // because the callback reads it later.
        MatchCmd = cmd;
        if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIMatchTip) != null)
        {
            UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIMatchTip).GetComponent<UIMatchTip>().ShowMessage(MatchCmd);
        }
        else
        {
            // When the tip window is not open yet, it is opened and ShowMatchTip is registered
            // with id 37. The message is then shown from that callback instead of immediately.
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIMatchTip);
            UnitySingleton<UIManager>.Instance.AddOpenEvent(37, ShowMatchTip);
        }
    }

    /// <summary>
    /// Open-event callback that shows the saved MatchCmd. The id argument is not read. The window
    /// is checked again because it may already be gone.
    /// </summary>
    void ShowMatchTip(int id)
    {
        
        if(UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIMatchTip) != null )
        {
            UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIMatchTip).GetComponent<UIMatchTip>().ShowMessage(MatchCmd);
        }
    }

    void UpdateMatchTime(CmdInfo cmd)
    {
        // Every sync sets the state to Matching and the type to Duplication, then passes the
        // timing data to DataManager. The match window is refreshed if it exists, or opened
        // otherwise.
        MSGS2C_SYNCMATCHINFO msg = MySerializer.Deserialize<MSGS2C_SYNCMATCHINFO>(cmd.body);
        UnitySingleton<DataManager>.Instance.matchState = MatchState.MatchState_Matching;
        UnitySingleton<DataManager>.Instance.matchType = GameMatchType.MatchType_Duplication;
        UnitySingleton<DataManager>.Instance.UpdateMatchTime(msg);

        if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIRoomMatch) != null)
        {
            UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIRoomMatch).GetComponent<UIRoomMatch>().Show();
        }
        else
        {
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRoomMatch);
        }
    }
    #endregion

    /// <summary>
    /// Dispatches achievement messages by msgtype: 1 reached, 2 variable refresh, 3 single reward
    /// claimed, 4 bulk claim. Other values are ignored.
    /// </summary>
    void OnAchievement(CmdInfo info)
    {
        MSGS2C_ACHIEVEMENT msg = MySerializer.Deserialize<MSGS2C_ACHIEVEMENT>(info.body);
        switch (msg.msgtype)
        {
            case 1:
                OnAchievementReach(info);
                break;
            case 2:
                OnAchievementRefresh(info);
                break;
            case 3:
                OnAchieveReward(info);
                break;
            case 4:
                OnFlashReceive(info);
                break;
            default:
                break;
        }
    }

    void OnAchievementReach(CmdInfo info)
    {
        MSGS2C_ACHIEVEMENT_REACH msg = MySerializer.Deserialize<MSGS2C_ACHIEVEMENT_REACH>(info.body);
        // This updates the main player first. MainPlayer is used without a null check here, unlike
        // in OnAchievementRefresh.
        UnitySingleton<PlayerManager>.Instance.MainPlayer.AchieveReached(msg.nScriptIdx, msg.nQueueIdx, msg.nCurPoint);
        // nReward of 0 marks the entry as reached but not yet claimed, so its key joins
        // achieveReward. The Contains check keeps the key from being added twice.
        if (msg.nReward == 0)
        {
            // Key encoding used by all three achievement handlers is script index × 100 + queue
            // index, e.g. script 12, queue 3 gives 1203. Keys stay distinct only while the queue
            // index is 0–99.
            int key = msg.nScriptIdx * 100 + msg.nQueueIdx;
            if (!UnitySingleton<PlayerManager>.Instance.MainPlayer.achieveReward.Contains(key))
            {
                UnitySingleton<PlayerManager>.Instance.MainPlayer.achieveReward.Add(key);
            }
        }
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIAchievement))
        {
            UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIAchievement).GetComponent<UIAchievement>().UpdateAchievement(msg.nScriptIdx, msg.nQueueIdx, true);
        }
        // The reach is queued with UIManager. Then the red tips are recomputed, since
        // achieveReward may have changed above.
        UnitySingleton<UIManager>.Instance.AddAchieveReach(UnitySingleton<DataManager>.Instance.GetAchieveQueue(msg.nScriptIdx, msg.nQueueIdx));
        UIAchievement.CheckRedTip();
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }

    void OnAchievementRefresh(CmdInfo info)
    {
        MSGS2C_ACHIEVEMENT_VAR_REFRESH msg = MySerializer.Deserialize<MSGS2C_ACHIEVEMENT_VAR_REFRESH>(info.body);
        // A missing main player or a failed parse ends the handler before any collection is
        // touched.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null || null == msg)
        {
            return;
        }
        // A scriptValue of 0 means no change: the stored value is left as it is. Otherwise the
        // value is inserted or overwritten under nScriptIdx.
        if (msg.scriptValue != 0)
        {
            if (!UnitySingleton<PlayerManager>.Instance.MainPlayer.achieveValue.ContainsKey(msg.nScriptIdx))
            {
                UnitySingleton<PlayerManager>.Instance.MainPlayer.achieveValue.Add(msg.nScriptIdx, msg.scriptValue);
            }
            else
            {
                UnitySingleton<PlayerManager>.Instance.MainPlayer.achieveValue[msg.nScriptIdx] = msg.scriptValue;
            }
        }
        // A condition index of 0 also means no change. Condition values are kept in a two-level
        // map of script index to condition index to value. The inner dictionary is created on the
        // first condition seen for a script.
        if (msg.nCondIdx != 0)
        {
            if (!UnitySingleton<PlayerManager>.Instance.MainPlayer.achieveCondValue.ContainsKey(msg.nScriptIdx))
            {
                Dictionary<int, int> cond = new Dictionary<int, int>();
                cond.Add(msg.nCondIdx, msg.condValue);
                UnitySingleton<PlayerManager>.Instance.MainPlayer.achieveCondValue.Add(msg.nScriptIdx, cond);
            }
            else
            {
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.achieveCondValue[msg.nScriptIdx].ContainsKey(msg.nCondIdx))
                {
                    UnitySingleton<PlayerManager>.Instance.MainPlayer.achieveCondValue[msg.nScriptIdx][msg.nCondIdx] = msg.condValue;
                }
                else
                {
                    UnitySingleton<PlayerManager>.Instance.MainPlayer.achieveCondValue[msg.nScriptIdx].Add(msg.nCondIdx, msg.condValue);
                }
            }
        }
        if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIAchievement) != null)
        {
            // The window is refreshed for the whole script, with queue index 0 and false, because
            // a variable change is not tied to one queue entry.
            UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIAchievement).GetComponent<UIAchievement>().UpdateAchievement(msg.nScriptIdx, 0, false);
        }
    }

    void OnAchieveReward(CmdInfo cmd)
    {
        MSGS2C_MISC_ACHIEVEMENT_REWARD msg = MySerializer.Deserialize<MSGS2C_MISC_ACHIEVEMENT_REWARD>(cmd.body);
        // Only nReward == 1 clears the pending-claim key built by the same ×100 encoding. A key
        // that is not present is simply skipped.
        if (msg.nReward == 1)
        {
            int key = msg.nScriptIdx * 100 + msg.nQueueIdx;
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.achieveReward.Contains(key))
            {
                UnitySingleton<PlayerManager>.Instance.MainPlayer.achieveReward.Remove(key);
            }
        }
        if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIAchievement) != null)
        {
            UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIAchievement).GetComponent<UIAchievement>().UpdateAchievement(msg.nScriptIdx, msg.nQueueIdx, false);
        }
        // Red tips are recomputed even when nothing was removed, so the indicators always match
        // achieveReward after a claim message.
        UIAchievement.CheckRedTip();
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }

    void OnFlashReceive(CmdInfo cmd)
    {
        MSGS2C_ACHIEVEMENT_ALLREWARD msg = MySerializer.Deserialize<MSGS2C_ACHIEVEMENT_ALLREWARD>(cmd.body);
        // A null list ends the handler early, and in that case the red tips are not refreshed.
        if (msg.achieveInfo == null)
        {
            return;
        }
        for (int i = 0; i < msg.achieveInfo.Length; ++i)
        {
            // Each claimed entry is removed from achieveReward with the same key encoding, e.g.
            // script 5, queue 10 gives 510. The achievement window, if open, is updated entry by
            // entry.
            int key = msg.achieveInfo[i].nScriptIdx * 100 + msg.achieveInfo[i].nQueueIdx;
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.achieveReward.Contains(key))
            {
                UnitySingleton<PlayerManager>.Instance.MainPlayer.achieveReward.Remove(key);
            }
            if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIAchievement) != null)
            {
                UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIAchievement).GetComponent<UIAchievement>().UpdateAchievement(msg.achieveInfo[i].nScriptIdx, msg.achieveInfo[i].nQueueIdx, false);
            }
        }
        UIAchievement.CheckRedTip();
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }


    void SocialInfoChange(CmdInfo info)
    {
        // Only social msgtype 1 is routed; every other value is ignored.
        MSGS2C_SOCIAL msg = MySerializer.Deserialize<MSGS2C_SOCIAL>(info.body);
        switch (msg.msgtype)
        {
            case 1:
                UpdateSocialInfo(info);
                break;
            default:
                break;
        }
    }

    void UpdateSocialInfo(CmdInfo info)
    {
    }

    void OnPayLock(CmdInfo cmd)
    {
        MSGS2C_MISC_RECHARGELOCKSTATE msg = MySerializer.Deserialize<MSGS2C_MISC_RECHARGELOCKSTATE>(cmd.body);
        // A lock state of 0 enables purchases; any other value disables them.
        IAPManager.SetCanPay(msg.state == 0);
    }

    #region 副本对战
    void OnBattleMsg(CmdInfo cmd)
    {
        // Dispatches battle and arena messages by msgtype. Values 1–5 and 7–8 are battleground
        // events and 9–12 are arena PVP events. Value 6 and any other unlisted value are ignored.
        MSGS2C_BATTLE msg = MySerializer.Deserialize<MSGS2C_BATTLE>(cmd.body);
        switch (msg.msgtype)
        {
            case 1:
                OnBattleInfo(cmd);
                break;
            case 2:
                OnBattleSuccess(cmd);
                break;
            case 3:
                OnBattleMatchEnd(cmd);
                break;
            case 4:
                OnWarTemMsg(cmd);
                break;
            case 5:
                OnBattleResult(cmd);
                break;
            case 7:
                OnBattleNotify(cmd);
                break;
            case 8:
                OnBattleTeamPos(cmd);
                break; 
                case 9:
                    OnPVPMatch(cmd);
                break;
                case 10:
                    OnPVPMatchSuccess(cmd);
                break; 
                case 11:
                    OnPVPMatchEnd(cmd);
                break; 
                case 12:
                    OnPVPMatchInfo(cmd);
                break;
            default:
                break;
        }

    }
    void OnPVPMatch(CmdInfo cmd)
    {
        // Arena PVP matching has started or been updated. The tip and info windows are closed, so
        // only the matching window is left. That window is opened only if it is not already open,
        // and it then picks up the new data through msgInfo and bRefresh.
        MSGS2C_PVP_MATCHINFO msg = MySerializer.Deserialize<MSGS2C_PVP_MATCHINFO>(cmd.body);
        UnitySingleton<DataManager>.Instance.matchState = MatchState.MatchState_Matching;
        UnitySingleton<DataManager>.Instance.matchType = GameMatchType.MatchType_ArenaPVP;
        UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIArenaPVPMatchTip);
        UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIArenaPVPMatchInfo);
        if (!UnitySingleton<UIManager>.Instance.UIisOpen(UI_ID_NAME.UIArenaPVPMatch))
        {
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIArenaPVPMatch);
        }
        UIArenaMatch.msgInfo = msg;
        UIArenaMatch.bRefresh = true;
        // Raising updateBtn lets the arena panel refresh its buttons for the new matching state.
        UIArena_PVP.updateBtn = true;
    }

    void OnPVPMatchSuccess(CmdInfo cmd)
    {
        MSGS2C_PVP_INVITEENTER msg = MySerializer.Deserialize<MSGS2C_PVP_INVITEENTER>(cmd.body);
        UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIArenaPVPMatch);
        UnitySingleton<DataManager>.Instance.matchState = MatchState.MatchState_Success;
        UIArenaMatchTip.curMapID = msg.mapid;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIArenaPVPMatchTip);
        // The match-success deadline is stored in whole seconds. ServerTime is divided by 1000 and
        // 60 is added, e.g. 1,700,000,500 gives 1,700,000 + 60 = 1,700,060.
        UnitySingleton<DataManager>.Instance.matchSuccess  = (int)(Global.ServerTime / 1000) + 60;
    }

    void OnPVPMatchEnd(CmdInfo cmd)
    {
        // Cancelling arena matching resets the state to Free and the type to NULL. It closes all
        // three arena matching windows and refreshes the matching indicator.
        MSGS2C_PVP_ENDMATCH msg = MySerializer.Deserialize<MSGS2C_PVP_ENDMATCH>(cmd.body);
        UnitySingleton<DataManager>.Instance.matchState = MatchState.MatchState_Free;
        UnitySingleton<DataManager>.Instance.matchType = GameMatchType.MatchType_NULL;
        UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIArenaPVPMatch);
        UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIArenaPVPMatchTip);
        UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIArenaPVPMatchInfo);
        UnitySingleton<UIManager>.Instance.SetMatchingShow();
        UIArena_PVP.updateBtn = true;
    }
	
	  void OnPVPMatchInfo(CmdInfo cmd)
    {
        // The player list arrives once a match is formed, so the state is set to Success for
        // ArenaPVP. The info window is opened once, and later messages only replace msgInfo and
        // raise bRefresh.
        MSGS2C_PVP_PLAYERLIST msg = MySerializer.Deserialize<MSGS2C_PVP_PLAYERLIST>(cmd.body);
        UnitySingleton<DataManager>.Instance.matchState = MatchState.MatchState_Success;
        UnitySingleton<DataManager>.Instance.matchType = GameMatchType.MatchType_ArenaPVP;
        if (!UnitySingleton<UIManager>.Instance.UIisOpen(UI_ID_NAME.UIArenaPVPMatchInfo))
         {
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIArenaPVPMatchInfo);
            }
        UIArenaMatchInfo.msgInfo = msg;
        UIArenaMatchInfo.bRefresh = true;
    }


    void OnBattleInfo(CmdInfo cmd)
    {
        // Battleground matching info: the map id and the full message are kept in DataManager for
        // the match window. A window that is already open is updated in place rather than
        // reopened.
        MSGS2C_BATTLE_MATCHINFO msg = MySerializer.Deserialize<MSGS2C_BATTLE_MATCHINFO>(cmd.body);
        UnitySingleton<DataManager>.Instance.battleMapID = msg.mapid;
        UnitySingleton<DataManager>.Instance.matchState = MatchState.MatchState_Matching;
        UnitySingleton<DataManager>.Instance.matchType = GameMatchType.MatchType_Battle;
        UnitySingleton<DataManager>.Instance.battleMatchiInfo = msg;
        if (!UnitySingleton<UIManager>.Instance.UIisOpen(UI_ID_NAME.UIBattleMatch))
        {
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIBattleMatch);
        }
        else
        {
            UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIBattleMatch).GetComponent<UIBattleMatch>().UpdateData();
        }
        // The bare if treats the returned window as a condition, so the active-game window is
        // hidden only when it is present.
        if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIGameActive))
        {
            UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIGameActive).GetComponent<UIGameActive>().Hide();
        }
    }

    void OnBattleSuccess(CmdInfo cmd)
    {
        // A match was found. The map id and invite are stored and the state becomes Success. The
        // matching window is replaced by the match tip window.
        MSGS2C_BATTLE_INVITEENTER msg = MySerializer.Deserialize<MSGS2C_BATTLE_INVITEENTER>(cmd.body);
        UnitySingleton<DataManager>.Instance.battleMapID = msg.mapid;
        UnitySingleton<DataManager>.Instance.battleMatchSuccess = msg;
        UnitySingleton<DataManager>.Instance.matchState = MatchState.MatchState_Success;
        UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIBattleMatch);
        if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIGameActive))
        {
            UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIGameActive).GetComponent<UIGameActive>().Hide();
        }
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIBattleMatchTip);
    }

    void OnBattleMatchEnd(CmdInfo cmd)
    {
        // Cancelling the battleground match clears everything OnBattleInfo and OnBattleSuccess
        // stored: state, type, map id, match info and invite.
        MSGS2C_BATTLE_ENDMATCH msg = MySerializer.Deserialize<MSGS2C_BATTLE_ENDMATCH>(cmd.body);
        UnitySingleton<DataManager>.Instance.matchState = MatchState.MatchState_Free;
        UnitySingleton<DataManager>.Instance.matchType = GameMatchType.MatchType_NULL;
        UnitySingleton<UIManager>.Instance.SetMatchingShow();
        UnitySingleton<DataManager>.Instance.battleMapID = 0;
        UnitySingleton<DataManager>.Instance.battleMatchiInfo = null;
       UnitySingleton<DataManager>.Instance.battleMatchSuccess = null;
    }

    void OnBattleResult(CmdInfo cmd)
    {
        // The team info and personal result windows are hidden before the result window opens over
        // them.
        if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIBattle_TInfo) != null)
        {
            UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIBattle_TInfo).GetComponent<UIBattle_TInfo>().Hide();
        }
        if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIBattle_ResP) != null)
        {
            UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIBattle_ResP).GetComponent<UIBattle_ResP>().Hide();
        }
        MSGS2C_BATTLE_RESULT msg = MySerializer.Deserialize<MSGS2C_BATTLE_RESULT>(cmd.body);
        // The result is assigned to the static field before Open. Afterwards matching resets to
        // Free and NULL and the map id is cleared.
        UIBattleResult.msg = msg;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIBAttle_Result);
        UnitySingleton<DataManager>.Instance.matchType = GameMatchType.MatchType_NULL;
        UnitySingleton<DataManager>.Instance.matchState = MatchState.MatchState_Free;
        UnitySingleton<UIManager>.Instance.SetMatchingShow();
        UnitySingleton<DataManager>.Instance.battleMapID = 0;
    }

    void OnBattleNotify(CmdInfo cmd)
    {
        MSGS2C_BATTLE_KILLORASSISTNOTIFY msg = MySerializer.Deserialize<MSGS2C_BATTLE_KILLORASSISTNOTIFY>(cmd.body);
        // Notify type 4 creates an effect at one of two fixed screen positions: one for
        // CrystalTeam 1, the other for any other team value. CrystalTeam comes from OnWarTemMsg.
        // Every other type is passed to the notify window, and only if that window exists.
        if (msg.type == 4)
        {
            Vector3 pos;
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.CrystalTeam == 1)
            {
                pos = new Vector3(153f, 350f, 0f);
            }
            else
            {
                pos = new Vector3(377f, 350f, 0f);
            }
            UnitySingleton<UIManager>.Instance.CreateTankEffect(pos);
        }
        else
        {
            if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIBattleNotify))
            {
                UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIBattleNotify).GetComponent<UIBattleNotify>().AddNotify(msg.type);
            }
        }


    }
    void OnBattleTeamPos(CmdInfo cmd)
    {
        MSGS2C_BATTLE_SYNCPLAYERPOS msg = MySerializer.Deserialize<MSGS2C_BATTLE_SYNCPLAYERPOS>(cmd.body);
        // The position table is rebuilt from scratch on each message. The main player is skipped,
        // so the table only holds other players.
        UnitySingleton<DataManager>.Instance.WarPlayerPos.Clear();
        if (msg.data != null)
        {
            for (int i = 0; i < msg.data.Length; ++i)
            {
                if (msg.data[i].playerid == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
                {
                    continue;
                }
                // The server's x and z become the vector's x and y, giving a flat map position
                // with z fixed at 0.
                Vector3 pos = new Vector3(msg.data[i].posx, msg.data[i].posz, 0f);
                // After the Clear, a key can already exist only if the same player id appears
                // twice in one message; the later entry wins.
                if (UnitySingleton<DataManager>.Instance.WarPlayerPos.ContainsKey(msg.data[i].playerid))
                {
                    UnitySingleton<DataManager>.Instance.WarPlayerPos[msg.data[i].playerid] = pos;
                }
                else
                {
                    UnitySingleton<DataManager>.Instance.WarPlayerPos.Add(msg.data[i].playerid, pos);
                }
            }
        }
        // The map redraws all positions only while it is open. Otherwise the table just waits for
        // the next time the map reads it.
        if (UnitySingleton<UIManager>.Instance.UIisOpen(UI_ID_NAME.UIMap))
        {
            UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIMap).GetComponent<UIMap>().ShowCurMapAllPos();
        }
    }
    void OnTankWar(CmdInfo cmd)
    {
        MSGS2C_TANKBATTLE msg = MySerializer.Deserialize<MSGS2C_TANKBATTLE>(cmd.body);
        // Only tank battle msgtype 2 is handled. Its body carries every resource circle's owning
        // team plus the tank's position, team and driver.
        switch (msg.msgtype)
        {
            case 2:
                MSGS2C_TANKBATTLE_SYNC_ALLRESCIRCLESTATUS tanklsit1 = MySerializer.Deserialize<MSGS2C_TANKBATTLE_SYNC_ALLRESCIRCLESTATUS>(cmd.body);
                if (tanklsit1 != null)
                {
                    if (tanklsit1.data != null)
                    {
                        for (int i = 0; i < tanklsit1.data.Length; ++i)
                        {
                            // Upserts circle id to owning team in battleResState, so ids missing
                            // from this message keep their last known team.
                            if (!UnitySingleton<DataManager>.Instance.battleResState.ContainsKey(tanklsit1.data[i].id))
                            {
                                UnitySingleton<DataManager>.Instance.battleResState.Add(tanklsit1.data[i].id, tanklsit1.data[i].team);
                            }
                            else
                            {
                                UnitySingleton<DataManager>.Instance.battleResState[tanklsit1.data[i].id] = tanklsit1.data[i].team;
                            }
                        }
                    }
                }
                // The tank marker and resource display are updated first. The map window, if
                // present, gets a refresh flag and the new tank position.
                UnitySingleton<UIManager>.Instance.UpdateBattleTank(tanklsit1.tankposx, tanklsit1.tankposz, tanklsit1.tankteam);
                UnitySingleton<UIManager>.Instance.UpdateBattleRes();
                if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIMap))
                {
                    UIMap.refreshBattleRes = true;
                    UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIMap).GetComponent<UIMap>().UpdateTankPos(tanklsit1.tankposx, tanklsit1.tankposz, tanklsit1.tankteam);
                }
                // Tank team 0 hides the bottom tip. Teams 1 and 2 each format their own text with
                // the driver's name. That name is looked up in WarPlayerTemInfo, which OnWarTemMsg
                // fills. An unknown driver or any other team value leaves the tip unchanged.
                switch (tanklsit1.tankteam)
                {
                    case 0:
                        UnitySingleton<UIManager>.Instance.HideBottomTip(false);
                        break;
                    case 1:
                        {
                            if (UnitySingleton<DataManager>.Instance.WarPlayerTemInfo.ContainsKey(tanklsit1.tankdriverid))
                            {
                                UnitySingleton<UIManager>.Instance.ShowBottomTip_(string.Format(UnitySingleton<DataManager>.Instance.GetString(150547), UnitySingleton<DataManager>.Instance.WarPlayerTemInfo[tanklsit1.tankdriverid].name));
                            }
                        }
                        break;
                    case 2:
                        {
                            if (UnitySingleton<DataManager>.Instance.WarPlayerTemInfo.ContainsKey(tanklsit1.tankdriverid))
                            {
                                UnitySingleton<UIManager>.Instance.ShowBottomTip_(string.Format(UnitySingleton<DataManager>.Instance.GetString(150548), UnitySingleton<DataManager>.Instance.WarPlayerTemInfo[tanklsit1.tankdriverid].name));
                            }
                        }
                        break;
                }

                break;
        }


         

    }
    void OnWarTemMsg(CmdInfo cmd)
    {
        MSGS2C_BATTLE_SYNC_TEAMINFO msg = MySerializer.Deserialize<MSGS2C_BATTLE_SYNC_TEAMINFO>(cmd.body);

        // The loop runs to msg.num rather than to the length of data. Each entry upserts the
        // player's team and name in WarPlayerTemInfo, creating a CrystalWar the first time.
        for (int i = 0; i < msg.num; ++i)
        {
            if (UnitySingleton<DataManager>.Instance.WarPlayerTemInfo.ContainsKey(msg.data[i].playerid))
            {
                UnitySingleton<DataManager>.Instance.WarPlayerTemInfo[msg.data[i].playerid].team = msg.data[i].team;
                UnitySingleton<DataManager>.Instance.WarPlayerTemInfo[msg.data[i].playerid].name = msg.data[i].name;
            }
            else
            {
                UnitySingleton<DataManager>.Instance.WarPlayerTemInfo[msg.data[i].playerid] = new CrystalWar();
                UnitySingleton<DataManager>.Instance.WarPlayerTemInfo[msg.data[i].playerid].team = msg.data[i].team;
                UnitySingleton<DataManager>.Instance.WarPlayerTemInfo[msg.data[i].playerid].name = msg.data[i].name;
            }
            // The main player, or any other player currently loaded, also gets its CrystalTeam and
            // team icon updated. Players not loaded are kept only in the table.
            if (msg.data[i].playerid == UnitySingleton<PlayerManager>.Instance.MainPlayer.ID)
            {
                UnitySingleton<PlayerManager>.Instance.MainPlayer.CrystalTeam = msg.data[i].team;
                UnitySingleton<PlayerManager>.Instance.MainPlayer.ShowWarTemIcon(msg.data[i].team);
            }
            else if (UnitySingleton<PlayerManager>.Instance.GetPlayer(msg.data[i].playerid) != null)
            {
                UnitySingleton<PlayerManager>.Instance.GetPlayer(msg.data[i].playerid).CrystalTeam = msg.data[i].team;
                UnitySingleton<PlayerManager>.Instance.GetPlayer(msg.data[i].playerid).ShowWarTemIcon(msg.data[i].team);
            }
        }

    }

    #endregion
}
