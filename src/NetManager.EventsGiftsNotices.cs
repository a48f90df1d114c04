/*
 * Handles server messages for many game features: recharge and VIP investment, talents, world
 * level, adventures, opening-server gifts, activities, offline experience, carriages, lottery and
 * the safe lock. Each handler turns cmd.body into a typed message with MySerializer.Deserialize.
 * It then writes the data into static fields of UI classes or into singleton managers and raises
 * static flags such as bRefreshRed or bRefreshUI. Many flags are only set when UIManager reports
 * the matching window through HasThisUI or UIisOpen; most handlers finish by calling
 * ShowAllUIRedTip. Several follow-up handlers edit a message stored by an earlier info handler
 * (monthCardMsg, vipInvestMsg, msgBeginGift, onlineMsg), so the info message must arrive first; if
 * nothing is stored yet, their edit is skipped.
 */
using UnityEngine;

public partial class NetManager : UnitySingleton<NetManager>, IManager
{
    #region Notice
    /// <summary>
    /// Takes no payload and relies on the month-card status already stored in
    /// UIRechargeSyetem.monthCardMsg. It appends that status's curday to its getDay collection,
    /// then recomputes red tips. With no stored status, the append is skipped but the red-tip
    /// refresh still runs.
    /// </summary>
    void OnGetMonthCardRe()
    {
        if(UIRechargeSyetem.monthCardMsg != null)
        {
            UIRechargeSyetem.monthCardMsg.getDay.Add(UIRechargeSyetem.monthCardMsg.curday);
        }
        // CheckRed runs after the append so the red tip is computed from the updated getDay.
        UIMonthRecharge.CheckRed();
        UIMonthRecharge.bRefreshItem = true;
        // bRefreshRed is only raised while the recharge window exists; otherwise the global
        // ShowAllUIRedTip below is the only refresh.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRechargeSystem))
        {
            UIRechargeSyetem.bRefreshRed = true;
        }
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }
    /// <summary>
    /// Replaces the stored VIP investment status as a whole. OnBuyVipInvestSu and OnGetVipvesetRe
    /// later edit this same stored object rather than receiving a full status.
    /// </summary>
    void OnVipInvestMSg(CmdInfo cmd)
    {
        var msg = MySerializer.Deserialize<MSGS2C_MISC_VIPINVEST_STATUS>(cmd.body);
        UIRechargeSyetem.vipInvestMsg = msg;
        UIRechargeSyetem.vipInvestMsg.Dispose();
        UIVipInvest.CheckRed();
        if(UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRechargeSystem))
        {
            UIRechargeSyetem.bRefreshRed = true;
        }
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }
    /// <summary>
    /// Resets the stored investment's curday to 1 after a purchase. A claim handled by
    /// OnGetVipvesetRe then appends that value. For example, after buying, curday is 1, and the
    /// next claim adds 1 to getDay.
    /// </summary>
    void OnBuyVipInvestSu()
    {
        if(UIRechargeSyetem.vipInvestMsg != null)
        {
            UIRechargeSyetem.vipInvestMsg.curday = 1;
        }
        UIVipInvest.CheckRed();
        UIVipInvest.bRefreshUI = true;
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRechargeSystem))
        {
            UIRechargeSyetem.bRefreshRed = true;
        }
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }
    /// <summary>
    /// Same pattern as the month-card claim: the stored curday is appended to getDay, then CheckRed
    /// and bRefreshItem pick up the change. Nothing is appended if no investment status has arrived
    /// yet.
    /// </summary>
    void OnGetVipvesetRe()
    {
        if(UIRechargeSyetem.vipInvestMsg != null)
        {
            UIRechargeSyetem.vipInvestMsg.getDay.Add(UIRechargeSyetem.vipInvestMsg.curday);
        }
        UIVipInvest.CheckRed();
        UIVipInvest.bRefreshItem = true;
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRechargeSystem))
        {
            UIRechargeSyetem.bRefreshRed = true;
        }
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }

    /// <summary>
    /// Applies a new cooldown value for one talent skill to the main player first. DataManager then
    /// refreshes the skill info for that same skill id, with the flag set to true.
    /// </summary>
    void OnTalentSkillProC(CmdInfo cmd)
    {
        var msg = MySerializer.Deserialize<MSGS2C_MISC_SKILLCD_CHANGE>(cmd.body);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.ChangeRoleTalentPro(msg.skillid, msg.cd);
        UnitySingleton<DataManager>.Instance.UpdateMainPlayerSkillInfoByRoleTalent(msg.skillid, true);
    }

    /// <summary>
    /// Clears every talent skill value on the main player, then has DataManager refresh all main
    /// skills instead of a single id.
    /// </summary>
    void OnAllTalentSkillProClean()
    {
        UnitySingleton<PlayerManager>.Instance.MainPlayer.ClearAllRoleTalentPro();
        UnitySingleton<DataManager>.Instance.UpdateAllMainSkillByRoleTalent();
    }


    /// <summary>
    /// The world level is cast from the message to int and always stored in
    /// KFBossRankInfo.WordLevel. UIRoleProperty and UITradeBattle only receive the values while
    /// their windows exist, so a window opened later does not get them from this message.
    /// </summary>
    void OnGetWorldLvInfo(CmdInfo cmd)
    {
        var msg = MySerializer.Deserialize<MSGS2C_MISC_WORLDLEVEL>(cmd.body);
        KFBossRankInfo.WordLevel = (int)msg.nWorldLevel;
        UnitySingleton<UIManager>.Instance.UpdateFunctionBtn();
        if(UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRoleProperty))
        {
            UIRoleProperty.nFactor = msg.nFactor;
            UIRoleProperty.myWorldLv = (int)msg.nWorldLevel;
        }
        if(UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITradeBattle))
        {
            UITradeBattle.WolrdLv = (int)(msg.nWorldLevel);
        }
    }

    /// <summary>
    /// Copies the server's remaining seconds into the top-right countdown and starts it, then
    /// clears the room time display.
    /// </summary>
    void OnRoomLeaveYouShangJiao(CmdInfo cmd)
    {
        MSGS2C_MISC_FBENDCOUTDOWN info = MySerializer.Deserialize<MSGS2C_MISC_FBENDCOUTDOWN>(cmd.body);

        UITopRight_Btn.ExitCountdown = info.nSec;
        UITopRight_Btn.bStartCountDown = true;
        UnitySingleton<UIManager>.Instance.ClearRoomTimeShow();
    }
    #endregion
    #region  extends

    /// <summary>
    /// showEffect is set to nType plus one, so an nType of 0 is stored as 1. refreshUI and the
    /// welfare red-tip reset are raised on every message.
    /// </summary>
    void OnWelPrayMsg(CmdInfo cmd)
    {
        MSGS2C_MISC_WELPRAY msg = MySerializer.Deserialize<MSGS2C_MISC_WELPRAY>(cmd.body);
        UIPrayWelfare.showEffect = msg.nType + 1;
        UIPrayWelfare.refreshUI = true;
        UIWelfare.ReSetRedTipShow = true;
    }
    /// <summary>
    /// Rebuilds the rank title list from scratch: it is cleared, then the first msg.num entries of
    /// msg.data are copied. msg.num must not exceed the length of msg.data. A num of 0 leaves the
    /// list empty.
    /// </summary>
    void OnRankTitle(CmdInfo cmd)
    {
        MSGS2C_MISC_RANKTITLEINFO msg = MySerializer.Deserialize<MSGS2C_MISC_RANKTITLEINFO>(cmd.body);
        UnitySingleton<DataManager>.Instance.rankTitleList.Clear();
        for (int i = 0;i < msg.num;i++)
        {
            UnitySingleton<DataManager>.Instance.rankTitleList.Add(msg.data[i]);
        }
        UIRankTitle.CheckRedTip();
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
        // The rank window flags are only raised while UIRank is open; the red tip check and the
        // global refresh above run in every case.
        if(UnitySingleton<UIManager>.Instance.UIisOpen(UI_ID_NAME.UIRank))
        {
            UIRank.bRefreshRedTip = true;
            UIRankTitle.bRefresh = true;
        }
    }
    #endregion

    #region Cailè–‡

    /// <summary>
    /// A full adventure list goes to SerializerAdventure, while the two handlers below pass single
    /// updates to UpdateAdventureInfo.
    /// </summary>
    void OnAdventureInfo(CmdInfo cmd)
    {
        MSGS2C_MISC_ADVENTURE_UPDATEALL msg = MySerializer.Deserialize<MSGS2C_MISC_ADVENTURE_UPDATEALL>(cmd.body);
        UnitySingleton<QuestManager>.Instance.SerializerAdventure(msg.data);
    }

    void OnUpdateAdventureInfo(CmdInfo cmd)
    {
        MSGS2C_MISC_ADVENTURE_UPDATE msg = MySerializer.Deserialize<MSGS2C_MISC_ADVENTURE_UPDATE>(cmd.body);
        UnitySingleton<QuestManager>.Instance.UpdateAdventureInfo(msg);
    }

    /// <summary>
    /// A reward result uses the same QuestManager update call as a plain update, then always asks
    /// the reward window to refresh.
    /// </summary>
    void OnAdventureReward(CmdInfo cmd)
    {
        MSGS2C_MISC_ADVENTURE_REWARDRESULT msg = MySerializer.Deserialize<MSGS2C_MISC_ADVENTURE_REWARDRESULT>(cmd.body);
        UnitySingleton<QuestManager>.Instance.UpdateAdventureInfo(msg);

        UIAdventureReward.bRefresh = true;
        // A result id of 0 also raises bRefreshAll, on top of bRefresh.
        if (msg.id == 0)
        {
            UIAdventureReward.bRefreshAll = true;
        }
    }
    void OnAdventureID(CmdInfo cmd)
    {
        MSGS2C_MISC_ADVENTURE_CURID msg = MySerializer.Deserialize<MSGS2C_MISC_ADVENTURE_CURID>(cmd.body);

        UnitySingleton<QuestManager>.Instance.adventureID = msg.id;
    }

    /// <summary>
    /// Starts the main player pathing to the role named in orgName, with false as the second
    /// argument. The adventure quest window is then closed if it is open.
    /// </summary>
    void OnAdventureFindWay(CmdInfo cmd)
    {
        MSGS2C_MISC_ADVENTURE_PATHWAYNPC msg = MySerializer.Deserialize<MSGS2C_MISC_ADVENTURE_PATHWAYNPC>(cmd.body);

        UnitySingleton<PlayerManager>.Instance.MainPlayer.FindRole(msg.orgName, false);
        if (UnitySingleton<UIManager>.Instance.UIisOpen(UI_ID_NAME.UIAdventureQuest))
        {
            UnitySingleton<UIManager>.Instance.CloseWindowByID(UI_ID_NAME.UIAdventureQuest, false);
        }
    }


    void OnTradeBiaoChePosMsg(CmdInfo cmd)
    {
    }
    void ChangeTradeBiaoCheState(CmdInfo cmd)
    {
    }
    #endregion
    #region CheckList

    /// <summary>
    /// Any player's stage and level icon are updated. The window close, text lookup, success panel
    /// and occupation name and icon refresh only happen when the player is the main player.
    /// GetPlayer is called once per line, both times with nPlayerID.
    /// </summary>
    void OnPlayerOccStageUp(CmdInfo cmd)
    {
        MSGS2C_MISC_OCCSTAGEUP msg = MySerializer.Deserialize<MSGS2C_MISC_OCCSTAGEUP>(cmd.body);
        UnitySingleton<PlayerManager>.Instance.GetPlayer(msg.nPlayerID).OccStage = msg.nOccStage;
        UnitySingleton<PlayerManager>.Instance.GetPlayer(msg.nPlayerID).UpdateSupLVIcon(msg.nOccStage);
        if (msg.nPlayerID == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
        {
            if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIAwakeSystem))
            {
                UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIAwakeSystem);
            }

            string strName = string.Empty;
            // Stages 1 to 4 each pick a text id for the stage name. Any other stage leaves strName
            // empty, and the empty text is still passed to ShowSuccessInfo.
            switch (msg.nOccStage)
            {
                case 1:
                    strName = UnitySingleton<DataManager>.Instance.GetString(530804); 
                    break;
                case 2:
                    strName = UnitySingleton<DataManager>.Instance.GetString(530805);
                    break;
                case 3:
                    strName = UnitySingleton<DataManager>.Instance.GetString(530806);
                    break;
                case 4:
                    strName = UnitySingleton<DataManager>.Instance.GetString(530808);
                    break;
                default:
                    break;
            }

            OccstageupStageModel model = UnitySingleton<DataManager>.Instance.GetMyModelByStage(msg.nOccStage);
            // IsSkillUp is true only for stage 1; IsAwake is set to true for every stage.
            UIOccSuccess.IsSkillUp = msg.nOccStage == 1 ? true : false;
            UIOccSuccess.IsAwake = true;
            // The success panel is only shown when DataManager has a model for the stage; the
            // name, icon and up_occ_step updates below run either way.
            if (null != model)
                UnitySingleton<UIManager>.Instance.ShowSuccessInfo(UnitySingleton<DataManager>.Instance.GetString(530828), model.mID, model.PosY, model.fScale, strName,180);
            UnitySingleton<UIManager>.Instance.UpdateOccName();
            UnitySingleton<UIManager>.Instance.UpdateOccIcon();
            UITopRight_Btn.up_occ_step = true;
        }
    }

    /// <summary>
    /// The opened and ready counts are always stored. The five-stage refresh flag is only raised
    /// when bIsLogin is non-zero and the awake window exists.
    /// </summary>
    void OnPlayer5ZhuanNumInfo(CmdInfo cmd)
    {
        MSGS2C_MISC_FIVEOCCSTAGE_INFO msg = MySerializer.Deserialize<MSGS2C_MISC_FIVEOCCSTAGE_INFO>(cmd.body);
        UIAwakeSystem.Curr5HaveStar = msg.nOpened;
        UIAwakeSystem.Curr5WantStar = msg.nReadyOpen;
        if(msg.bIsLogin != 0)
        {
            if(UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIAwakeSystem))
            {
                UIAwakeSystem.bFiveRefresh = true;
            }
        }
    }
    #endregion
    #region ShowBattle
    void OnCrystalDialReward(CmdInfo cmd)
    {
        MSGS2C_MISC_CRYSTALDIAL_RESULT result = MySerializer.Deserialize<MSGS2C_MISC_CRYSTALDIAL_RESULT>(cmd.body);
        // The dial result is kept only while the recharge activity window exists; otherwise it is
        // dropped.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRechargeActivity))
        {
            UICrystalDial.RewardMsg = result;
        }
    }
    #endregion

    #region  begin
    /// <summary>
    /// A negative num is logged and ignored. The scan looks for any day whose state is not 1. For
    /// example, states [1, 1, 0] stop at the third entry and set haveReward. If every day is 1, or
    /// num is 0, the method returns before storing the message, so msgBeginGift keeps its previous
    /// value, which may be null.
    /// </summary>
    void NewAreaGiftInfo(CmdInfo cmd)
    {
        MSGS2C_MISC_NEWAREAGIFT_INFO msg = MySerializer.Deserialize<MSGS2C_MISC_NEWAREAGIFT_INFO>(cmd.body);
        if (msg.num < 0)
        {
            Debug.LogError("开服好礼消息为：" + msg.num);
            return;
        }
        bool haveReward = false;
        for (int iLoop = 0; iLoop < msg.num; ++iLoop)
        {
            if (msg.newAreaInfo[iLoop].state != 1)
            {
                UITopRight_Btn.bHaveBEGift = true;
                haveReward = true;
                break;
            }
        }
        if (!haveReward)
        {
            return;
        }
        // The message is stored only when at least one day is pending. The return and unlock
        // handlers below then edit this stored copy by dayid.
        UIBeginGift.msgBeginGift = msg;
        UIBeginGift.CheckHaveReword();
        for (int iLoop = 0; iLoop < msg.num; ++iLoop)
        {
            if (msg.newAreaInfo[iLoop].state != 1)
            {
                UITopRight_Btn.bHaveBEGift = true;
                break;
            }
        }
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }

    /// <summary>
    /// Does nothing unless the gift info was stored by NewAreaGiftInfo. The first day whose dayid
    /// matches is set to state 1. For example, states [1, 0] with the second day returned become
    /// [1, 1]. The flag is then cleared and the rescan finds no pending day, so bHaveBEGift stays
    /// false.
    /// </summary>
    void NewAreaGiftReturn(CmdInfo cmd)
    {
        MSGS2C_MISC_NEWAREAGIFT_RETURN msg = MySerializer.Deserialize<MSGS2C_MISC_NEWAREAGIFT_RETURN>(cmd.body);
        if (UIBeginGift.msgBeginGift != null)
        {
            for (int iLoop = 0; iLoop < UIBeginGift.msgBeginGift.num; ++iLoop)
            {
                if (UIBeginGift.msgBeginGift.newAreaInfo[iLoop].dayid == msg.dayid)
                {
                    UIBeginGift.msgBeginGift.newAreaInfo[iLoop].state = 1;
                    break;
                }
            }
            // The flag is reset before the rescan so it ends up true only if some day is still not
            // 1 after this update.
            UITopRight_Btn.bHaveBEGift = false;
            for (int iLoop = 0; iLoop < UIBeginGift.msgBeginGift.num; ++iLoop)
            {
                if (UIBeginGift.msgBeginGift.newAreaInfo[iLoop].state != 1)
                {
                    UITopRight_Btn.bHaveBEGift = true;
                    break;
                }
            }
            if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIBeginActive))
            {
                UIBeginGift.bRefreshUI = true;
                UIBeginActive.UpdateRedTip = true;
            }
            UIBeginGift.CheckHaveReword();
            UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
            UnitySingleton<UIManager>.Instance.UpdateFunctionBtn();
        }
    }

    /// <summary>
    /// Sets the first day with a matching dayid back to state 0. Because 0 is not 1, the
    /// pending-day scans in the handlers above count that day as pending. bHaveBEGift is not
    /// recalculated here.
    /// </summary>
    void NewAreaGiftLockday(CmdInfo cmd)
    {
        MSGS2C_NEWAREAGIFT_UNLOCKDAY msg = MySerializer.Deserialize<MSGS2C_NEWAREAGIFT_UNLOCKDAY>(cmd.body);
        if (UIBeginGift.msgBeginGift != null)
        {
            for (int iLoop = 0; iLoop < UIBeginGift.msgBeginGift.num; ++iLoop)
            {
                if (UIBeginGift.msgBeginGift.newAreaInfo[iLoop].dayid == msg.nDayNewArea)
                {
                    UIBeginGift.msgBeginGift.newAreaInfo[iLoop].state = 0;
                    break;
                }
            }
            if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIBeginActive))
            {
                UIBeginGift.bNewDay = true;
                UIBeginActive.UpdateRedTip = true;
            }
            UIBeginGift.CheckHaveReword();
            UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
            UnitySingleton<UIManager>.Instance.UpdateFunctionBtn();
        }
    }

    /// <summary>
    /// The body is read once as the shared envelope only to get msgtype. The chosen handler reads
    /// the same body again as its own message type. Types other than 1 to 4 are ignored.
    /// </summary>
    void OnBeginPartyMsg(CmdInfo cmd)
    {

        MSGS2C_BEGINACT msg = MySerializer.Deserialize<MSGS2C_BEGINACT>(cmd.body);
        switch (msg.msgtype)
        {
            case 1:
                OnBeginActInfo(cmd);
                break;
            case 2:
                OnBeginActReward(cmd);
                break;
            case 3:
                OnBeginActRankList(cmd);
                break;
            case 4:
                OnBeginActRedTip(cmd);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The message is stored, and bMsg raised, only while the activity window exists. The null
    /// check sits inside that branch.
    /// </summary>
    void OnBeginActInfo(CmdInfo cmd)
    {
        MSGS2C_BEGINACT_INFO msg = MySerializer.Deserialize<MSGS2C_BEGINACT_INFO>(cmd.body);

        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIBeginActive))
        {
            if (msg == null)
            {
                Debug.LogError("收到的MSGS2C_BEGINACT_INFO消息为空");
                return;
            }
            UIBeginActive.msg = msg;
            UIBeginActive.bMsg = true;
        }
    }

    /// <summary>
    /// Sets the flag of entry nListID in the stored activity message to 2, then asks the window to
    /// redraw its flags.
    /// </summary>
    void OnBeginActReward(CmdInfo cmd)
    {
        MSGS2C_BEGINACT_REWARD msg = MySerializer.Deserialize<MSGS2C_BEGINACT_REWARD>(cmd.body);

        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIBeginActive))
        {
            UIBeginActive.msg.UpdatenFlag(msg.nListID, 2);
            UIBeginActive.UpdateFlag = true;
        }
    }

    /// <summary>
    /// A null message is logged. An empty list (num 0 or null data) shows a system tip and keeps
    /// the previously stored rank message. Only a non-empty list replaces UIBeginRank.msg and
    /// raises bCheckRank.
    /// </summary>
    void OnBeginActRankList(CmdInfo cmd)
    {
        MSGS2C_BEGINACT_RANKINFO msg = MySerializer.Deserialize<MSGS2C_BEGINACT_RANKINFO>(cmd.body);

        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIBeginActive))
        {
            if (msg == null)
            {
                Debug.LogError("收到的MSGS2C_BEGINACT_INFO消息为空");
                return;
            }
            if (msg.num == 0 || msg.data == null)
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531124));
                return;
            }
            UIBeginRank.msg = msg;
            UIPartyActive.bCheckRank = true;
        }
    }

    /// <summary>
    /// The red tip list is rebuilt from every message, even when the activity window is closed.
    /// Only the window's own flag depends on the window existing.
    /// </summary>
    void OnBeginActRedTip(CmdInfo cmd)
    {
        MSGS2C_BEGINACT_REDPOINT msg = MySerializer.Deserialize<MSGS2C_BEGINACT_REDPOINT>(cmd.body);
        UIPartyActive.GetRedTipListByMSG(msg);
        UITopRight_Btn.up_red_tip = true;
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIBeginActive))
        {
            UIBeginActive.UpdateRedTip = true;
        }
    }
    #endregion

    #region  NewPlayerGift
    /// <summary>
    /// Stores the gift info and its time, marks the top-right gift button as available, and
    /// triggers SetNewPlayerGift on every message. bFlash is only raised while the gift window
    /// exists.
    /// </summary>
    void OnNewPlayerGiftInfo(CmdInfo cmd)
    { 
        MSGS2C_MISC_FIRSTREWARDINFO msg = MySerializer.Deserialize<MSGS2C_MISC_FIRSTREWARDINFO>(cmd.body);

        UINewPlayerGift.MsgNPlayerGiftInfo = msg;
        UIManager.TimeForNPG = msg.time;
        UITopRight_Btn.bHaveNPGift = true;
        UnitySingleton<UIManager>.Instance.SetNewPlayerGift();
        if(UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UINewPlayerGift))
        {
            UINewPlayerGift.bFlash = true;
        }
    }
    #endregion

    #region OfflineExperience
    /// <summary>
    /// Experience of zero or less is ignored, so the previously stored amount and the offline
    /// display stay unchanged.
    /// </summary>
    void OnOfflineExperience(CmdInfo cmd)
    {
        MSGS2C_OFFLINEFOREXP_INFO msg = MySerializer.Deserialize<MSGS2C_OFFLINEFOREXP_INFO>(cmd.body);
        if(msg.nExp <= 0)
        {
            return;
        }
        UIOfflineExp.MsgForOfflineExp = msg.nExp;
        UnitySingleton<UIManager>.Instance.UpdateOffline();
    }

    /// <summary>
    /// A success value of 1 clears the stored experience to 0, refreshes the offline display and
    /// closes the window if present. Any other value only shows a system tip.
    /// </summary>
    void OnSuccessReceive(CmdInfo cmd)
    {
        MSGS2C_OFFLINEFOREXP_RETURNINFO msg = MySerializer.Deserialize<MSGS2C_OFFLINEFOREXP_RETURNINFO>(cmd.body);
        if (msg.nSuccess == 1)
        {
            UIOfflineExp.MsgForOfflineExp = 0;
            UnitySingleton<UIManager>.Instance.UpdateOffline();
            if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIOfflineExp))
            {
                UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIOfflineExp);
            }
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(190749));
        }
    }
    #endregion
    #region ExperienceRoom

    /// <summary>
    /// The box data is assigned before the window is opened.
    /// </summary>
    void OnExpRoomBox(CmdInfo cmd)
    {
        MSGS2C_MISC_EXPROOMBOX msg = MySerializer.Deserialize<MSGS2C_MISC_EXPROOMBOX>(cmd.body);
        UIExperienceBox.msgInfo = msg;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIExperienceBox);
    }
    #endregion

    #region Trade
    /// <summary>
    /// Each entry in the owner list is passed to TradeManager one by one. A null list changes
    /// nothing.
    /// </summary>
    void OnTradeOccuipedListMsg(CmdInfo cmd)
    {
        MSGS2C_MISC_TERRITOY_OWNER_LIST msg = MySerializer.Deserialize<MSGS2C_MISC_TERRITOY_OWNER_LIST>(cmd.body);
        if(msg.data != null)
        {
            for (int i = 0; i < msg.data.Length; i++)
            {
                UnitySingleton<TradeManager>.Instance.SetMyOccupiedInfo(msg.data[i]);
            }
        }
    }

    /// <summary>
    /// A single ownership change goes through the same TradeManager call as the full list. The tip
    /// window is flagged only if it exists.
    /// </summary>
    void OnTradeOccupiedChange(CmdInfo cmd)
    {
        MSGS2C_MISC_TERRITOY_OWNER_UPDATE msg = MySerializer.Deserialize<MSGS2C_MISC_TERRITOY_OWNER_UPDATE>(cmd.body);
        UnitySingleton<TradeManager>.Instance.SetMyOccupiedInfo(msg.changeOccupied);
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITradeOccupiedTip))
        {
            UITradeOccupiedTip.refreshOwn = true;
        }
    }
    #endregion
    /// <summary>
    /// nID is cast to int before being reported as a finished function to DataManager.
    /// </summary>
    void NewFMsg(CmdInfo cmd)
    {
        MSGS2C_MISC_NEWFUNC_ACHIEVE msg = MySerializer.Deserialize<MSGS2C_MISC_NEWFUNC_ACHIEVE>(cmd.body);
        UnitySingleton<DataManager>.Instance.NewFunctionFinished((int)msg.nID);
    }

    void ShowEmoLaiMsg(CmdInfo cmd)
    {
    }


    void ShowNoCarMsg(CmdInfo cmd)
    {
    }

    void UpdateEMOHP(CmdInfo cmd)
    {
        MSGS2C_MISC_DEVILLACEY_STATUEHP msg = MySerializer.Deserialize<MSGS2C_MISC_DEVILLACEY_STATUEHP>(cmd.body);
        ScSwRoomManager.UpdateNpcState(msg);
    }


    void ShowEmoMn(CmdInfo cmd)
    {
    }
    #region lover
    void OnBlessList(CmdInfo cmd)
    {
    }
    void OnBlessedList(CmdInfo cmd)
    {
       
    }

    void OnBlessBack(CmdInfo cmd)
    {
    }
    void OnBlessedBack(CmdInfo cmd)
    {
    }
    void OnBlessClear()
    {
    }
    #endregion
    #region OnLine
    /// <summary>
    /// The reward info is stored directly into the static field, and ChangeData is then called on
    /// that stored object.
    /// </summary>
    void OnReciveOnlineRMsg(CmdInfo cmd)
    {
        UIOnlineWelfare.onlineMsg = MySerializer.Deserialize<MSGS2C_MISC_ONLINEREWARDINFO>(cmd.body);
        UIOnlineWelfare.onlineMsg.ChangeData();
    }

    /// <summary>
    /// Only isget equal to 1 is handled; any other result is ignored. The first showList entry
    /// whose uTime equals msg.time gets nState 1. msg.time, cast to int, is also stored as
    /// getRewradIndex.
    /// </summary>
    void OnGetOnlineRMsg(CmdInfo cmd)
    {
        MSGS2C_MISC_GETONLINERESULT msg = MySerializer.Deserialize<MSGS2C_MISC_GETONLINERESULT>(cmd.body);
        if(msg.isget == 1)
        {
            if(UIOnlineWelfare.onlineMsg != null)
            {
                for(int i=0;i<UIOnlineWelfare.onlineMsg.showList.Count;i++)
                {
                    if(UIOnlineWelfare.onlineMsg.showList[i].uTime == msg.time)
                    {
                        UIOnlineWelfare.onlineMsg.showList[i].nState = 1;
                        break;
                    }
                }
            }
            UIOnlineWelfare.getRewradIndex = (int)msg.time;
            UIOnlineWelfare.CheckHaveReward();
            if(UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIWelfare))
            {
                UIWelfare.ReSetRedTipShow = true;
            }
            UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
        }
    }
    #endregion

    #region Items
    void OnGoodTip_BR(CmdInfo cmd)
    {
        MSGS2C_MISC_GETID_BYORIG msg = MySerializer.Deserialize<MSGS2C_MISC_GETID_BYORIG>(cmd.body);
        // Looks up the goods by id in the main player's items and adds a tip for it with 1 as the
        // first argument.
        UnitySingleton<UIManager>.Instance.AddGTip_BR(1, UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGoods(msg.nGoodID));
    }

    /// <summary>
    /// Players that the PlayerManager cannot find are skipped. A found player gets the target id as
    /// CarriageID and has its carriage icon shown.
    /// </summary>
    void OnCarriage(CmdInfo cmd)
    {
        MSGS2C_MISC_CARRIAGE msg = MySerializer.Deserialize<MSGS2C_MISC_CARRIAGE>(cmd.body);
        if (PlayerManager.Instance.GetPlayer(msg.nRoleID) != null)
        {
            PlayerManager.Instance.GetPlayer(msg.nRoleID).CarriageID = msg.nTargetID;
            PlayerManager.Instance.GetPlayer(msg.nRoleID).UpdateCarriageIcon(true);
        }
    }

    void OnCarriageRefresh(CmdInfo cmd)
    {
        MSGS2C_MISC_CARRIAGE_REFRESH msg = MySerializer.Deserialize<MSGS2C_MISC_CARRIAGE_REFRESH>(cmd.body);
        // Stores the carriage type on the main player and asks the carriage window to refresh.
        UnitySingleton<PlayerManager>.Instance.MainPlayer.CarriageType = msg.nCarriageType;
        UICarriage.bRefresh = true;
    }

    /// <summary>
    /// Resets CarriageID to 0 and hides the icon for a known player; unknown ids are ignored.
    /// </summary>
    void OnCarriageDel(CmdInfo cmd)
    {
        MSGS2C_MISC_CARRIAGE_DEL msg = MySerializer.Deserialize<MSGS2C_MISC_CARRIAGE_DEL>(cmd.body);
        if (PlayerManager.Instance.GetPlayer(msg.RoleID) != null)
        {
            PlayerManager.Instance.GetPlayer(msg.RoleID).CarriageID = 0;
            PlayerManager.Instance.GetPlayer(msg.RoleID).UpdateCarriageIcon(false);
        }
    }  
  
    void OnFindCarriage(CmdInfo cmd)
    {
        MSGS2C_MISC_CARRIAGE_PATHWAY msg = MySerializer.Deserialize<MSGS2C_MISC_CARRIAGE_PATHWAY>(cmd.body);
        // The target position uses the message's X and Z with Y fixed at 1. The map id is cast to
        // uint.
        PlayerManager.Instance.MainPlayer.FindCarriage((uint)msg.nMapID, new Vector3(msg.fTitleX, 1, msg.fTitleZ));
    }

    void OnMianZhan(CmdInfo cmd)
    {
        // The PK state is stored before the cancel prompt is shown.
        MSGS2C_MISCNOWAR msg = MySerializer.Deserialize<MSGS2C_MISCNOWAR>(cmd.body);
        UI_Message.cPkState = msg.cPKState;
        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 100300, MessageDisposType.CancelFreeWar, null, null);
    }

    void GoodRecastMsg(CmdInfo cmd)
    {
        // The result contents are not read; only a sound is played.
        MSGS2C_MISC_RECASTRET msg = MySerializer.Deserialize<MSGS2C_MISC_RECASTRET>(cmd.body);

        UnitySingleton<SoundManager>.Instance.PlaySoundForce(2009, false);
    }
    #endregion

    #region New_Year
    void OnCloseNewYear(CmdInfo cmd)
    {
    }
    void OnNewYear(CmdInfo cmd)
    {
    }
    #endregion
    #region Zone

    void ReturnZoneID(CmdInfo cmd)
    {
        MSGS2C_MISC_GETZONEINFO msg = MySerializer.Deserialize<MSGS2C_MISC_GETZONEINFO>(cmd.body);
    }
    #endregion

    #region GodsCemtery

    void OnGodsCemteryEnter(CmdInfo cmd)
    {
        MSGS2C_MISC_OPEN_GODCEMETERY msg = MySerializer.Deserialize<MSGS2C_MISC_OPEN_GODCEMETERY>(cmd.body);
    }

    void OnGodsCemteryRaids(CmdInfo cmd)
    {
        MSGS2C_MISC_OPEN_GODCEMETERY_RAIDS msg = MySerializer.Deserialize<MSGS2C_MISC_OPEN_GODCEMETERY_RAIDS>(cmd.body);
    }

    void OnGodsCemteryRaidsUpdate(CmdInfo cmd)
    {
        MSGS2C_MISC_GODCEMETERY_RAIDSCENG msg = MySerializer.Deserialize<MSGS2C_MISC_GODCEMETERY_RAIDSCENG>(cmd.body);
    }

    #endregion
    void RechargeReward(CmdInfo cmd)
    {
    }
    #region Shenge
    /// <summary>
    /// A null message is ignored. The red tip checks and the UIGameActive refresh flag run before
    /// SetData hands the new info to UIShenge.
    /// </summary>
    void OnShenge(CmdInfo cmd)
    {
        MSGS2C_MISC_SPIRIT_INFO info = MySerializer.Deserialize<MSGS2C_MISC_SPIRIT_INFO>(cmd.body);
        if (info == null)
            return;
        
        UIShenge.CheckRedTip();
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
        UIGameActive.bRefreshTip = true;
        UIShenge.SetData(info);
    }
    #endregion

    #region lottery
    void OnLottery(CmdInfo cmd)
    {
        MSGS2C_MISC_LOTTERY msg = MySerializer.Deserialize<MSGS2C_MISC_LOTTERY>(cmd.body);
        // The result is passed to the UILottery component only when that window exists. Red tips
        // are refreshed in every case.
        if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UILottery) != null)
        {
            UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UILottery).GetComponent<UILottery>().Reward(msg);
        }
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }
    /// <summary>
    /// The same log message is shared by the record window and the UIXBLog view. IsCanOpenXBLOG is
    /// then set.
    /// </summary>
    void OnLotteryRecord(CmdInfo cmd)
    {
        MSGS2C_MISC_LOTTERY_LOG msg = MySerializer.Deserialize<MSGS2C_MISC_LOTTERY_LOG>(cmd.body);
        UILotteryRecord.record = msg;
        UILotteryRecord.updateDate = true;
        UIXBLog.msg = msg;
        UILottery.IsCanOpenXBLOG = true;
    }
    void OnLotteryTime(CmdInfo cmd)
    {
        MSGS2C_MISC_LOTTERYTIME msg = MySerializer.Deserialize<MSGS2C_MISC_LOTTERYTIME>(cmd.body);
    }
    #endregion
    #region monthcharge
    void OnMonthyCharge(CmdInfo cmd)
    {
        MSGS2C_MISC_FIRSTRECHARGE_PERMONTH msg = MySerializer.Deserialize<MSGS2C_MISC_FIRSTRECHARGE_PERMONTH>(cmd.body);
    }
    #endregion
    #region forsale
    void OnGoodsOnSale(CmdInfo cmd)
    {
    }
    void OnRechargeReward(CmdInfo cmd)
    {
    }

    #endregion
    #region InOutProtect
    void OnFashionChange(CmdInfo cmd)
    {
        MSGS2C_MISC_FASHION msg = MySerializer.Deserialize<MSGS2C_MISC_FASHION>(cmd.body);
    }
    void OnProtectStateChange(CmdInfo cmd)
    {
        MSGS2C_MISC_YUNBIAOID msg = MySerializer.Deserialize<MSGS2C_MISC_YUNBIAOID>(cmd.body);
        Player target = PlayerManager.Instance.GetPlayer(msg.nTargetID);
        if (target != null)
        {
        }
    }
    #endregion
    #region safelock
    void OnSafeLockUseMsg(CmdInfo cmd)
    {
        // Types 1, 2 and 3 each raise their own window flag and show their own tip. Any other type
        // only raises the safe lock refresh below.
        MSGS2C_MISC_SAFE_LOCK msg = MySerializer.Deserialize<MSGS2C_MISC_SAFE_LOCK>(cmd.body);
        if (msg == null) return;

        if(msg.nType == 1)
        {
            UILockSet.IsSetOK = true;
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900194));
        }
        else if(msg.nType == 2)
        {
            UILockChange.IsChangOK = true;
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900195));
        }
        else if(msg.nType == 3)
        {
            UILockClear.IsClearOK = true;
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900196));
        }

        UISafeLock.IsRefreshUI = true;
    }

    /// <summary>
    /// Any non-null unlock message counts as success: it raises the unlock flag, shows a tip and
    /// refreshes the safe lock window.
    /// </summary>
    void OnSafeLockUnuseMsg(CmdInfo cmd)
    {
        MSGS2C_MISC_SAFE_UNLOCK msg = MySerializer.Deserialize<MSGS2C_MISC_SAFE_UNLOCK>(cmd.body);

        if (msg == null) return;

        UIUnlcok.IsUnLockOK = true;
        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900193));
        UISafeLock.IsRefreshUI = true;
    }
    #endregion

    #region 世界大战
    void OnWorldWarReport(CmdInfo cmd)
    {
    }
    #endregion

    #region Preferences

    void OnRefreshProtectGood(CmdInfo cmd)
    {
    }

    #endregion

    #region othersystem
    /// <summary>
    /// Flips bLimitFunction on each call, so two calls restore the original value.
    /// </summary>
    void CancelFunctionLimit()
    {
        UnitySingleton<DataManager>.Instance.bLimitFunction = !UnitySingleton<DataManager>.Instance.bLimitFunction;
    }

    void MISCNOWAR(CmdInfo cmd)
    {
    }

    void GodsCemteryReward(CmdInfo cmd)
    {
        MSGS2C_MISCGODCENETERYREWARD reward = MySerializer.Deserialize<MSGS2C_MISCGODCENETERYREWARD>(cmd.body);
    }
    #endregion
}
