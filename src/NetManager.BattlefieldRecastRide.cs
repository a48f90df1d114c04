/*
 * Handles server-to-client messages for several game systems: a cross-server arena, ornaments, a
 * PVP arena, equipment polishing, rides, treasures, a mine and a retrieval system. Each top-level
 * handler first deserializes cmd.body as a general message only to read msgtype, then either acts
 * inline or passes the same cmd to a helper that deserializes the body again as the specific
 * message type. Results are written into shared holders such as MyKFBattleFieldInfo, DataManager
 * and the PlayerManager players, and into static fields and refresh flags on window classes. Many
 * flags are raised only when UIManager reports that the matching window is open.
 */
using UnityEngine;

public partial class NetManager : UnitySingleton<NetManager>, IManager
{
    /// <summary>
    /// Handles the reply to an elder skill upgrade; the red-tip and can-do checks run whatever the
    /// reply code was.
    /// </summary>
    void OnElderSkillUpMsg(CmdInfo cmd)
    {
        MSGS2C_ELDER_POTENLEVELUPRET msg = MySerializer.Deserialize<MSGS2C_ELDER_POTENLEVELUPRET>(cmd.body);
        // Only a zero nRet writes result 2 into UIElderSkillUP.upSkillResult; any other code
        // leaves the earlier value in place.
        if (msg.nRet == 0)
        {
            UIElderSkillUP.upSkillResult = 2;
        }
        UIElderScrolls.CheckSkillUp();
        UIManager.Instance.ShowAllUIRedTip();
        DataManager.Instance.CheckOneThingCanDo((int)ThingCanDoType.ELDER_SYSTEM);
        // The list red flag is raised only while the elder scrolls window is open; the red-tip
        // checks above run either way.
        if (UIManager.Instance.HasThisUI(UI_ID_NAME.UIElderScrolls))
        {
            UIElderScrolls.bRefreshListRed = true;
        }
    }

    #region zhanchang
    /// <summary>
    /// Dispatches cross-server arena messages on msgtype; a msgtype with no case is ignored. Every
    /// case reads the same cmd.body again as its own message type.
    /// </summary>
    public void KFzcSystemMsg(CmdInfo cmd)
    {
        MSGS2C_MSERVERARENA rMsg = MySerializer.Deserialize<MSGS2C_MSERVERARENA>(cmd.body);
        switch (rMsg.msgtype)
        {
            case (byte)MServerArenaType.s2c_honorscore:
                {
                    MSGS2C_MSERVERARENA_HONORSCORE hsMsg = MySerializer.Deserialize<MSGS2C_MSERVERARENA_HONORSCORE>(cmd.body);
                    MyKFBattleFieldInfo.UpdateHonourValue(hsMsg);
                }
                break;
            case (byte)MServerArenaType.s2c_top3:
                UpdateTop3DataInfo(cmd);
                break;
            case (byte)MServerArenaType.s2c_daytargetinfo:
                SetZcQuest(cmd);
                break;
            case (byte)MServerArenaType.s2c_buycount:
                {
                    if (UIManager.Instance.HasThisUI(UI_ID_NAME.UIKFBattleField))
                    {
                        UIKfbf_ZC.refresh = true;
                    }
                }
                break;
            case (byte)MServerArenaType.s2c_honortarget_list:
                {
                    var msgIP = MySerializer.Deserialize<MSGS2C_MSERVERARENA_HONORREWARD_LIST>(cmd.body);
                    MyKFBattleFieldInfo.UpdateHonourList(msgIP);
                }
                break;
            case (byte)MServerArenaType.s2c_gethonorreward:
                {
                    var msgGCR = MySerializer.Deserialize<MSGS2C_MSERVERARENA_GETHONORREWARD>(cmd.body);
                    // The claimed reward is added to the honour list only while UIKFBattleField is
                    // open; with the window closed this message changes nothing.
                    if (UIManager.Instance.HasThisUI(UI_ID_NAME.UIKFBattleField))
                    {
                        MyKFBattleFieldInfo.AddHonourList(msgGCR);
                    }
                }
                break;
            case (byte)MServerArenaType.s2c_matchresult:
                {
                    var msgMri = MySerializer.Deserialize<MSGS2C_MSERVERARENA_MATCHRESULT>(cmd.body);
                    // The match info is stored whether or not the window is open; only the redraw
                    // flag depends on the window.
                    MyKFBattleFieldInfo.CurrMatchInfo = msgMri;
                    if (UIManager.Instance.HasThisUI(UI_ID_NAME.UIKFBattleField))
                    {
                        UIKfbf_ZC.bUpdataMatchInfo = true;
                    }
                }
                break;
            case (byte)MServerArenaType.s2c_endmatch:
                {
                    // CurrRankMatchState is 0 after an end-match message and 1 after a begin-match
                    // message.
                    MyKFBattleFieldInfo.CurrRankMatchState = 0;
                    if (UIManager.Instance.HasThisUI(UI_ID_NAME.UIKFBattleField))
                    {
                        UIKfbf_ZC.bUpdataMatchState = true;
                    }
                }
                break;
            case (byte)MServerArenaType.s2c_sufferinfo:
                {
                    var msgSfI = MySerializer.Deserialize<MSGS2C_MSERVERARENA_SUFFERINFO>(cmd.body);
                    MyKFBattleFieldInfo.ArenaSufferInfo = msgSfI;
                    // This check asks GetUIByID for a non-null window rather than calling
                    // HasThisUI as the other cases do.
                    if (UIManager.Instance.GetUIByID(UI_ID_NAME.UIKfBattleField_Top) != null)
                    {
                        UIKfBattleField_Top.bRefreshData = true;
                    }
                }
                break;
            case (byte)MServerArenaType.s2c_fightctrl:
                {
                    var msgSfI = MySerializer.Deserialize<MSGS2C_MSERVERARENA_FIGHTCTRL>(cmd.body);
                    MyKFBattleFieldInfo.UpdataCurrMatchNum(msgSfI);
                }
                break;
            case (byte)MServerArenaType.s2c_totalresult:
                {
                    var msgMri = MySerializer.Deserialize<MSGS2C_MSERVERARENA_TOTALRESULT>(cmd.body);
                    MyKFBattleFieldInfo.CurrResult = msgMri;
                    // A round window still on screen is hidden before the total result window
                    // opens, so the two are not shown together.
                    if (UIManager.Instance.HasThisUI(UI_ID_NAME.UIKfBattleFRound))
                    {
                        UIManager.Instance.GetUIByID(UI_ID_NAME.UIKfBattleFRound).GetComponent<UIKfBattleFRound>().Hide();
                    }
                    UIManager.Instance.Open(UI_ID_NAME.UIKfBattleFResult);
                }
                break;
            case (byte)MServerArenaType.s2c_roundresult:
                {
                    var msgSfI = MySerializer.Deserialize<MSGS2C_MSERVERARENA_ROUNDRESULT>(cmd.body);
                    MyKFBattleFieldInfo.CurrRound = msgSfI;
                    // A round result freezes the main player's movement and skills; with no main
                    // player this is skipped but the round window still opens.
                    if (PlayerManager.Instance.MainPlayer != null)
                    {
                        PlayerManager.Instance.MainPlayer.SetBanMove();
                        PlayerManager.Instance.MainPlayer.SetBanSkill();
                    }
                    UIManager.Instance.Open(UI_ID_NAME.UIKfBattleFRound);
                }
                break;
            case (byte)MServerArenaType.s2c_worldtop100_list:
                {
                    var msgSfI = MySerializer.Deserialize<MSGS2C_MSERVERARENA_WORLDTOP100_LIST>(cmd.body);
                    // The top 100 list is stored even when the window is closed; bTop is raised
                    // only when it is open.
                    UIKfbf_MRT.topMSG = msgSfI;
                    if (UIManager.Instance.HasThisUI(UI_ID_NAME.UIKFBattleField))
                    {
                        UIKfbf_MRT.bTop = true;
                    }
                }
                break;
            case (byte)MServerArenaType.s2c_wininfo:
                {
                    MSGS2C_MSERVERARENA_WININFO mrMsg = MySerializer.Deserialize<MSGS2C_MSERVERARENA_WININFO>(cmd.body);
                    MyKFBattleFieldInfo.UpdateFightInfo(mrMsg);
                }
                break;
            case (byte)MServerArenaType.s2c_dtarget_reward:
                {
                    MSGS2C_MSERVERARENA_DAYTARGET_REWARD mrMsg = MySerializer.Deserialize<MSGS2C_MSERVERARENA_DAYTARGET_REWARD>(cmd.body);
                    UIKfZcQuest.UpdateValue(mrMsg);
                }
                break;

            case (byte)MServerArenaType.s2c_allseasonstate:
                {
                    var msg = MySerializer.Deserialize<MSGS2C_MSERVERARENA_ALLSEASONSTATE>(cmd.body);
                    MyKFBattleFieldInfo.UpdateRewardInfo(msg);
                }
                break;
            // This case has no braces, so msgRR, like evilMsg and buffMsg below, is scoped to the
            // whole switch and its name cannot be reused in another case.
            case (byte)MServerArenaType.s2c_worldtop100_reward:
                var msgRR = MySerializer.Deserialize<MSGS2C_MSERVERARENA_WORLDTOP100_REWARD>(cmd.body);
                MyKFBattleFieldInfo.UpdateSeasonRewardInfo(msgRR);
                break;
            case (byte)MServerArenaType.s2c_begin_match:
                {
                    MyKFBattleFieldInfo.CurrRankMatchState = 1;
                    if (UIManager.Instance.HasThisUI(UI_ID_NAME.UIKFBattleField))
                    {
                        UIKfbf_ZC.bUpdataMatchState = true;
                    }
                }
                break;
            case (byte)MServerArenaType.s2c_serverisland_ranklist:
                var evilMsg = MySerializer.Deserialize<MSGS2C_MSERVERISLAND_RANKLIST>(cmd.body);
                KFBossRankInfo.evilMSG = evilMsg;
                break;
            case (byte)MServerArenaType.s2c_serverisland_expbuff:
                var buffMsg = MySerializer.Deserialize<MSGS2C_MSERVERISLAND_EXPBUFF>(cmd.body);
                KFBossRankInfo.buffAddMSG = buffMsg;
                break;
        }
    }

    /// <summary>
    /// Hands only the data part of the top three message to MyKFBattleFieldInfo.
    /// </summary>
    void UpdateTop3DataInfo(CmdInfo cmd )
    {
        MSGS2C_MSERVERARENA_TOP3 rMsg = MySerializer.Deserialize<MSGS2C_MSERVERARENA_TOP3>(cmd.body);
        MyKFBattleFieldInfo.UpdateTopThreeInfo(rMsg.data);
    }

    void SetZcQuest(CmdInfo cmd)
    {
        MSGS2C_MSERVERARENA_DAYTARGET_LIST msg = MySerializer.Deserialize<MSGS2C_MSERVERARENA_DAYTARGET_LIST>(cmd.body);
        // Stores the daily target list without raising any refresh flag.
        UIKfZcQuest.MyQMsg = msg;
    }
    #endregion



    #region pei shi

    /// <summary>
    /// Dispatches ornament messages; msgtype 2 is written as a bare number rather than an
    /// ORNAMENTType member.
    /// </summary>
    public void PeiShiEquiMsg(CmdInfo cmd)
    {
        MSGS2C_ORNAMENT rMsg = MySerializer.Deserialize<MSGS2C_ORNAMENT>(cmd.body);
        switch (rMsg.msgtype)
        {
            case (byte)ORNAMENTType.s2c_upgrade:
                PeiShiGoodUpdate(cmd);
                break;
            // Refreshes red tips, flags the package and ornament views when the package window is
            // open, and hides the step-up window if it is open.
            case 2:
                UIManager.Instance.ShowAllUIRedTip();
                if (UIManager.Instance.HasThisUI(UI_ID_NAME.UIRolePackage))
                {
                    UIRolePackage.bRefreshRed = true;
                    UIPeiShi.bRefreshRed = true;
                }
                if (UIManager.Instance.HasThisUI(UI_ID_NAME.UIPeiShiStepUp))
                {
                    UIManager.Instance.GetUIByID(UI_ID_NAME.UIPeiShiStepUp).GetComponent<UIPeiShiStepUp>().Hide();
                }
                break;
        }
    }

    /// <summary>
    /// Applies an ornament upgrade to the main player's goods: finds the goods and its index by
    /// nMainGoodsID, reads rMsg.data from offset 0 and lets the goods update itself at that index.
    /// With no main player or no matching goods, nothing below runs.
    /// </summary>
    void PeiShiGoodUpdate(CmdInfo cmd)
    {
        MSGS2C_ORNAMENT_UPGRADE rMsg = MySerializer.Deserialize<MSGS2C_ORNAMENT_UPGRADE>(cmd.body);

        int needIndex = 0;
        if (PlayerManager.Instance.MainPlayer != null)
        {
            Goods needGoods = PlayerManager.Instance.MainPlayer.GetPlayerGoods((int)rMsg.nMainGoodsID, out needIndex);
            // The serializer wraps the message's data bytes starting at offset 0.
            BinarySerializer bs = new BinarySerializer(rMsg.data, 0);
            if (needGoods == null)
            {
                return;
            }
            needGoods.GoodsUpdate(bs, needIndex);
            UIManager.Instance.ShowAllUIRedTip();
            if (UIManager.Instance.HasThisUI(UI_ID_NAME.UIRolePackage))
            {
                UIRolePackage.bRefreshRed = true;
                UIPeiShi.bRefreshRed = true;
            }
            if (UIManager.Instance.HasThisUI(UI_ID_NAME.UIPeiShiAdd))
            {
                // When the upgrade level reaches GetPeiShiMaxNum(1) the add window is hidden. For
                // example, with a maximum of 10 a level of 10 hides it, while a level of 9 clears
                // the current choices, points the window at this goods and asks for a full redraw.
                if (needGoods.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL) >= DataManager.Instance.GetPeiShiMaxNum(1))
                {
                    UIManager.Instance.GetUIByID(UI_ID_NAME.UIPeiShiAdd).GetComponent<UIPeiShiAdd>().Hide();
                }
                else
                {
                    // The previous choice data is cleared before the window is retargeted at this
                    // goods and redrawn.
                    CurrMyPSAddChioceInfo.ClearData();
                    UIPeiShiAdd.CurrWantAddGoodsID = needGoods.ID;
                    UIPeiShiAdd.bRefreshAllUI = true;
                }
            }
        }
    }

    #endregion

    #region 
    /// <summary>
    /// Dispatches PVP arena messages; types 1 to 4 go to helpers, and type 5 marks the reward as no
    /// longer available and asks for the button to update.
    /// </summary>
    private void OnArena_PVP(CmdInfo cmd)
    {
        MSGS2C_PVP rMsg = MySerializer.Deserialize<MSGS2C_PVP>(cmd.body);
        switch (rMsg.msgtype)
        {
            case 1:
                OnArenaP_MainInfo(cmd);
                break;
            case 2:
                OnArenaP_RegionState(cmd);
                break;
            case 3:
                OnArenaP_Kill(cmd);
                break;
            case 4:
                OnArenaP_Result(cmd);
                break;
            case 5:
                UIArena_PVP.canReward = false;
                UIArena_PVP.updateBtn = true;
                break;
        }
    }

    private void OnArenaP_MainInfo(CmdInfo cmd)
    {
        MSGS2C_PVP_MAININFO rMsg = MySerializer.Deserialize<MSGS2C_PVP_MAININFO>(cmd.body);
        UIArena_PVP.mainInfo = rMsg;
        UIArena_PVP.bUpdateData = true;
    }

    private void OnArenaP_RegionState(CmdInfo cmd)
    {
        MSGS2C_PVP_REGIONSTATE rMsg = MySerializer.Deserialize<MSGS2C_PVP_REGIONSTATE>(cmd.body);
        // State 1 bans movement and skills and state 2 restores both; any other state leaves the
        // player as is, but the top bar data is still updated.
        if (rMsg.state == 1)
        {
            PlayerManager.Instance.MainPlayer.SetBanMove();
            PlayerManager.Instance.MainPlayer.SetBanSkill();
        }
        else if (rMsg.state == 2)
        {
            PlayerManager.Instance.MainPlayer.SetMove();
            PlayerManager.Instance.MainPlayer.SetSkill();            
        }
        UIArenaPVP_Top.msgInfo = rMsg;
        UIArenaPVP_Top.bRefreshData = true;
    }

    private void OnArenaP_Kill(CmdInfo cmd)
    {
        MSGS2C_PVP_KILLERCOUNT rMsg = MySerializer.Deserialize<MSGS2C_PVP_KILLERCOUNT>(cmd.body);
        UIArenaPVP_Top.numInfo = rMsg;
        UIArenaPVP_Top.bRefreshNum = true;
    }
  
    private void OnArenaP_Result(CmdInfo cmd)
    {
        MSGS2C_PVP_RESULT rMsg = MySerializer.Deserialize<MSGS2C_PVP_RESULT>(cmd.body);
        // The result window is opened before its data is set; bRefresh is raised only after
        // msgInfo and countdownTime are assigned.
        UIManager.Instance.Open(UI_ID_NAME.UIArenaPVPResult);
        UIArenaPVPResult.msgInfo = rMsg;
        // Each new result resets the countdown to 10.
        UIArenaPVPResult.countdownTime = 10;
        UIArenaPVPResult.bRefresh = true;
    }
    #endregion

    #region zb
    /// <summary>
    /// Dispatches polishing messages; the refine check and red tips run after every message,
    /// including a msgtype with no case.
    /// </summary>
    private void OnRecastMsg(CmdInfo cmd)
    {
        MSGS2C_POLISH rMsg = MySerializer.Deserialize<MSGS2C_POLISH>(cmd.body);
        switch (rMsg.msgtype)
        {
            case 1:
                {
                    PosAddRecastMsg(cmd);
                }
                break;
            case 2:
                {
                    GoodRecast(cmd);
                }
                break;
        }
        UIRefine.CheckEquipCanRefine();
        UIManager.Instance.ShowAllUIRedTip();
    }
    void PosAddRecastMsg(CmdInfo cmd)
    {
        MSGS2C_POLISH_DRILL rMsg = MySerializer.Deserialize<MSGS2C_POLISH_DRILL>(cmd.body);
        // The drill message is kept only while the equipment window is open; otherwise it is
        // dropped.
        if (UIManager.Instance.HasThisUI(UI_ID_NAME.UIEquipment))
        {
            UIRefine.drillMsg = rMsg;
        }
    }
    void GoodRecast(CmdInfo cmd)
    {
        MSGS2C_POLISH_GOODS rMsg = MySerializer.Deserialize<MSGS2C_POLISH_GOODS>(cmd.body);
        // Only raises the current-item refresh flag, and only while the equipment window is open.
        if (UIManager.Instance.HasThisUI(UI_ID_NAME.UIEquipment))
        {
            UIRefine.bRefreshCur = true;
        }
    }

    #endregion

    #region zuoqi
    /// <summary>
    /// Dispatches ride messages. Literal cases 1, 2 and 3 sit beside STOCGID members, so those
    /// members must hold other values or the switch would not compile.
    /// </summary>
    void OnRideMsg(CmdInfo cmd)
    {
        MSGS2C_RIDES rMsg = MySerializer.Deserialize<MSGS2C_RIDES>(cmd.body);
        switch (rMsg.msgtype)
        {
            case 1:
                {
                    ChangeRideState(cmd);
                }
                break;
            case 3:
                {
                    RideLevelUpNew(cmd);
                }
                break;
            case (byte)STOCGID.FEED_SOUL:
                {
                    RideSoulUse(cmd);
                }
                break;
            case 2:
                {
                    ChangeRideUse(cmd);
                }
                break;
            case (byte)STOCGID.ACTIVE_SKIN:
                {
                    UnLockRideIllusion(cmd);
                }
                break;
            case (byte)STOCGID.LEVELUP_SKIN:
                {
                    RideIllusionUp(cmd);
                }
                break;
        }
    }

    /// <summary>
    /// Unlocks a ride skin on the main player, then refreshes red tips before the ride window flags
    /// are set.
    /// </summary>
    void UnLockRideIllusion(CmdInfo cmd)
    {
        MSGS2C_RIDES_SKIN_ACTIVE msg = MySerializer.Deserialize<MSGS2C_RIDES_SKIN_ACTIVE>(cmd.body);
        PlayerManager.Instance.MainPlayer.UnLockMyRideIllusion(msg.nSkinID);
        UIRideSystem.CheckIllusionRed();
        UIManager.Instance.ShowAllUIRedTip();
        UIManager.Instance.ShowTopLRedTip();
        if (UIManager.Instance.HasThisUI(UI_ID_NAME.UIRideSystem))
        {
            UIRideIllusion.refreshID = msg.nSkinID;
            UIRideSystem.refreshData = true;
            UIRideSystem.bRefreshRed = true;
        }
    }

    void RideIllusionUp(CmdInfo cmd)
    {
        MSGS2C_RIDES_SKIN_LEVELUP msg = MySerializer.Deserialize<MSGS2C_RIDES_SKIN_LEVELUP>(cmd.body);
        // The return value tells whether a real level was gained; only then is effect type 1 set
        // for the illusion view.
        bool isLevelUp = PlayerManager.Instance.MainPlayer.MyRideIllusionUp(msg.nSkinID, msg.nLevel, msg.nCurPoint);
        UIRideSystem.CheckRed();
        UIManager.Instance.ShowAllUIRedTip();
        DataManager.Instance.CheckOneThingCanDo(3);
        UIManager.Instance.ShowTopLRedTip();
        if (UIManager.Instance.HasThisUI(UI_ID_NAME.UIRideSystem))
        {
            UIRideIllusion.refreshID = msg.nSkinID;
            UIRideSystem.bRefreshRed = true;
            UIRideSystem.refreshData = true;
            if (isLevelUp)
            {
                UIRideIllusion.EffectType = 1;
            }
        }
    }

    void ChangeRideUse(CmdInfo cmd)
    {
        MSGS2C_RIDES_CHANGE_MODEL rMsg = MySerializer.Deserialize<MSGS2C_RIDES_CHANGE_MODEL>(cmd.body);
        // For the main player the ride change also updates the ride button and the open ride
        // window; for any other player it is applied only if that player is in the player list.
        if (PlayerManager.Instance.MainPlayerID == rMsg.nPlayerID)
        {
            PlayerManager.Instance.MainPlayer.ChangeUseRide(rMsg.nModelID);
            UIManager.Instance.UpdateShowRideBtn();
            if (UIManager.Instance.HasThisUI(UI_ID_NAME.UIRideSystem))
            {
                // isIllusion 0 points the fashion view at the model; any other value points the
                // illusion view at it.
                if (rMsg.isIllusion == 0)
                {
                    UIRideFashion.refreshID = rMsg.nModelID;
                }
                else
                {
                    UIRideIllusion.refreshID = rMsg.nModelID;
                }
            }
        }
        else
        {
            if (PlayerManager.Instance.InPlayerList(rMsg.nPlayerID))
            {
                PlayerManager.Instance.GetPlayer(rMsg.nPlayerID).ChangeUseRide(rMsg.nModelID);
            }
        }
    }

    /// <summary>
    /// Updates the main player's soul count. refreshData and the soul id are set only while the
    /// ride window is open, but the soul red check and bRefreshRed run always.
    /// </summary>
    void RideSoulUse(CmdInfo cmd)
    {
        MSGS2C_RIDES_FEED_SOUL rMsg = MySerializer.Deserialize<MSGS2C_RIDES_FEED_SOUL>(cmd.body);
        if (PlayerManager.Instance.MainPlayer != null)
        {
            PlayerManager.Instance.MainPlayer.OnRideSoulChange(rMsg.nSoulID, rMsg.nCurCount);
        }
        if (UIManager.Instance.HasThisUI(UI_ID_NAME.UIRideSystem))
        {
            UIRideSystem.refreshData = true;
            UIRideJP.CurRefreshSoulID = rMsg.nSoulID;
        }
        UIRideSystem.CheckJpRed();
        UIRideSystem.bRefreshRed = true;
        UIManager.Instance.ShowAllUIRedTip();
    }
    
    /// <summary>
    /// Applies a ride rank level. If the main player reports that a new tip should open and the
    /// current rank is above zero, the rank's model info is looked up and a success popup is shown
    /// with its model, position, scale and unlock text.
    /// </summary>
    void RideLevelUpNew(CmdInfo cmd)
    {
        MSGS2C_RIDES_LEVELUP rMsg = MySerializer.Deserialize<MSGS2C_RIDES_LEVELUP>(cmd.body);
        bool isOpenNewTip = false;
        int currI = 0;
        if (PlayerManager.Instance.MainPlayer != null)
        {
            isOpenNewTip = PlayerManager.Instance.MainPlayer.OnRideRankLevel(rMsg.nLevel, rMsg.nCurPoint);
            currI = PlayerManager.Instance.MainPlayer.GetMyRideRank();
        }
        UIRideSystem.CheckRed();
        DataManager.Instance.CheckOneThingCanDo(3);
        UIManager.Instance.ShowTopLRedTip();
        if (UIManager.Instance.HasThisUI(UI_ID_NAME.UIRideSystem))
        {
            UIRideSystem.refreshData = true;
            UIRideSystem.bRefreshRed = true;
        }
        // For example, a true tip flag with rank 3 looks up model info 3; a null lookup returns
        // with no popup, and rank 0 never reaches the lookup.
        if(isOpenNewTip && currI>0)
        {
            RideIllsionInfo currInfo = DataManager.Instance.GetRideModelInfo((uint)currI);
            if (currInfo == null)
            {
                return;
            }
            // Rank 1 uses one string id for the title and every later rank uses another.
            UIManager.Instance.ShowSuccessInfo(DataManager.Instance.GetString((currI==1)?500160:501535),
                                           currInfo.ModelID,
                                           currInfo.ModelPosY, currInfo.ModelScale,
                                           DataManager.Instance.GetString(currInfo.UnLockTip),
                                           135);          
                
        }
        
    }

    /// <summary>
    /// Applies a ride state change to any listed player; the ride window button is refreshed only
    /// for the main player and only when that window is open.
    /// </summary>
    void ChangeRideState(CmdInfo cmd)
    {
        MSGS2C_RIDES_CHANGE_STATE rMsg = MySerializer.Deserialize<MSGS2C_RIDES_CHANGE_STATE>(cmd.body);
        if (PlayerManager.Instance.InPlayerList(rMsg.nPlayerID))
        {
            PlayerManager.Instance.GetPlayer(rMsg.nPlayerID).OnChangeRideState(rMsg.nState);
        }
        if ((rMsg.nPlayerID == PlayerManager.Instance.MainPlayerID)&& UIManager.Instance.HasThisUI(UI_ID_NAME.UIRideSystem))
        {
            UIRideSystem.refreshBtn = true;
        }
    }
    /// <summary>
    /// Limits ride state requests to one per five frames: a call goes through only when the current
    /// frame is more than five past the last accepted one. With the last at frame 100, a call at
    /// 105 is skipped and one at 106 is accepted.
    /// </summary>
    public void SendRideStateChange()
    {
        if (ride_last_frame_count + 5 < Time.frameCount)
        {
            // The frame is recorded before the ride system check, so a call made while the ride
            // system is closed still starts a new five-frame wait.
            ride_last_frame_count = Time.frameCount;
            if (PlayerManager.Instance.MainPlayer.GetRideSystemIsOpen())
            {
                this.SendMsg<MSGC2S_RIDES_CHANGE_STATE>();
            }      
        }
    }
    #endregion

    #region ancentTreasures

    /// <summary>
    /// Dispatches treasure messages: full list, reward state and current position.
    /// </summary>
    void OnMsgTreasures(CmdInfo cmd)
    {
        var rMsg = MySerializer.Deserialize<MSGS2C_TREASURE>(cmd.body);
        switch (rMsg.msgtype)
        {
            case (byte)TreasureConst.S2C_TREASURE_LIST:
                {
                    OnRefreshAllTreasures(cmd);
                }
                break;
            case (byte)TreasureConst.S2C_REWARDSTATE:
                {
                    if (UIManager.Instance.HasThisUI(UI_ID_NAME.UIAncientTreasures))
                    {
                        UIAncientTreasures.bRefreshReward = true;
                    }
                }
                break;
            case (byte)TreasureConst.S2C_CURRENTPOS:
                {
                    OnChangeTreasuresQ(cmd);
                }
                break;
        }
    }

    /// <summary>
    /// Moves the main player's current treasure position. Position 0 updates the open treasure
    /// window; any position above 0 closes that window, finds the treasure quest and opens the
    /// quest window.
    /// </summary>
    void OnChangeTreasuresQ(CmdInfo cmd)
    {
        var rMsg = MySerializer.Deserialize<MSGS2C_TREASURE_UPDATECURPOS>(cmd.body);
        if (PlayerManager.Instance.MainPlayer != null)
        {
            PlayerManager.Instance.MainPlayer.ChangeCUrTreasuresQPos(rMsg.pos);
        }
        if (UIManager.Instance.HasThisUI(UI_ID_NAME.UIAncientTreasures))
        {
            if (rMsg.pos == 0)
            {
                // In this branch rMsg.pos is 0, so doingPos is reset to 0.
                UIAncientTreasures.doingPos = rMsg.pos;
            }
            else
            {
                UIManager.Instance.CloseWindowByID(UI_ID_NAME.UIAncientTreasures, false);
            }
        }
        // For example, position 3 closes the treasure window if it is open, then always sets up
        // and opens the quest window.
        if (rMsg.pos > 0)
        {
            QuestManager.Instance.FindAndSetTreasuresQuest();
            UIManager.Instance.Open(UI_ID_NAME.UITreasuresQuest);
        }
    }

    /// <summary>
    /// Replaces all treasures on the main player, then asks the treasure window to redraw if it is
    /// open.
    /// </summary>
    void OnRefreshAllTreasures(CmdInfo cmd)
    {
        var rMsg = MySerializer.Deserialize<MSGS2C_TREASURE_LIST>(cmd.body);
        if (PlayerManager.Instance.MainPlayer != null)
        {
            PlayerManager.Instance.MainPlayer.RefreshAllTreasures(rMsg);
        }
        if (UIManager.Instance.HasThisUI(UI_ID_NAME.UIAncientTreasures))
        {
            UIAncientTreasures.bRefreshUI = true;
        }
    }
#endregion

    #region thesaurus
    /// <summary>
    /// Dispatches mine messages. The red-tip check runs after the full, partial and reward
    /// messages, but not after stage reach or clear.
    /// </summary>
    void OnMineMsg(CmdInfo cmd)
    {
        var rMsg = MySerializer.Deserialize<MSGS2C_MINE>(cmd.body);
        switch (rMsg.msgtype)
        {
            case (byte)MINEType.s2c_All:
                {
                    OnMineAllInfo(cmd);
                    UIThesaurus.ChechRedTip();
                }
                break;
            case (byte)MINEType.s2c_Var:
                {
                    OnMineRefresh(cmd);
                    UIThesaurus.ChechRedTip();
                }
                break;
            case (byte)MINEType.s2c_Stage_Reach:
                {
                    OnMineStageReach(cmd);
                }
                break;
            case (byte)MINEType.s2c_Reward:
                {
                    OnMineReward(cmd);
                    UIThesaurus.ChechRedTip();
                }
                break;
            case (byte)MINEType.s2c_Clear:
                {
                    OnMineClear(cmd);
                }
                break;
        }
    }

    void OnMineAllInfo(CmdInfo cmd)
    {
        MSGS2C_MINE_ALLINFO rMsg = MySerializer.Deserialize<MSGS2C_MINE_ALLINFO>(cmd.body);
        // A null message returns before any data change or refresh flag.
        if (rMsg == null)
        {
            return;
        }
        DataManager.Instance.DeserializeMineInfo(rMsg.data);
        UIThesaurus.IsRefreshUI = true;
    }

    void OnMineRefresh(CmdInfo cmd)
    {
        MSGS2C_MINE_VAR_REFRESH rMsg = MySerializer.Deserialize<MSGS2C_MINE_VAR_REFRESH>(cmd.body);
        if (rMsg == null)
        {
            return;
        }
        UIThesaurus.IsRefreshUI = true;
        DataManager.Instance.SetRefrshMineActInfo(rMsg);
    }

    void OnMineStageReach(CmdInfo cmd)
    {
        MSGS2C_MINE_STAGE_REACH rMsg = MySerializer.Deserialize<MSGS2C_MINE_STAGE_REACH>(cmd.body);
        if (rMsg == null)
        {
            return;
        }
        UIThesaurus.IsRefreshUI = true;
        DataManager.Instance.SetMineAwardIsCanGet(rMsg);
    }

    void OnMineReward(CmdInfo cmd)
    {
        MSGS2C_MINE_REWARD rMsg = MySerializer.Deserialize<MSGS2C_MINE_REWARD>(cmd.body);
        if (rMsg == null)
        {
            return;
        }  
        UIThesaurus.IsRefreshUI = true;
        DataManager.Instance.SetMineAwardIsGet(rMsg);
    }

    void OnMineClear(CmdInfo cmd)
    {
        MSGS2C_MINE_CLEAR rMsg = MySerializer.Deserialize<MSGS2C_MINE_CLEAR>(cmd.body);
        if (rMsg == null)
        {
            return;
        }
        // Clearing updates only DataManager and raises no refresh flag.
        DataManager.Instance.SetMineClearInfo();
    }
#endregion

#region back system
    /// <summary>
    /// Dispatches retrieval messages: type 1 replaces all data, type 2 updates one entry.
    /// </summary>
    void BackMsg(CmdInfo cmd)
    {
        var rMsg = MySerializer.Deserialize<MSGS2C_RETRIEVE>(cmd.body);
        switch (rMsg.msgtype)
        {
            case 1:
                {
                    UpdateAllBackSys(cmd);
                }
                break;
            case 2:
                {
                    BackSysUpdateOneMsg(cmd);
                }
                break;
        }
    }

    void UpdateAllBackSys(CmdInfo cmd )
    {
        MSGS2C_RETRIEVE_ALLINFO rMsg = MySerializer.Deserialize<MSGS2C_RETRIEVE_ALLINFO>(cmd.body);
        // The full retrieval data is handed to DataManager as the raw data part of the message.
        DataManager.Instance.DeseriseBackSystemData(rMsg.data);
    }

    void BackSysUpdateOneMsg( CmdInfo cmd )
    {
        MSGS2C_RETRIEVE_UPDATEINFO rMsg = MySerializer.Deserialize<MSGS2C_RETRIEVE_UPDATEINFO>(cmd.body);
        DataManager.Instance.UpdateBackSystemInfo(rMsg);
        // Red tips and the tip flag are updated only while the game activity window is open; the
        // data update above runs either way.
        if (UIManager.Instance.HasThisUI(UI_ID_NAME.UIGameActive))
        {
            UIBackActive.CheckHaveRedTip();
            UIGameActive.bRefreshTip = true;
        }
    }
#endregion
}
