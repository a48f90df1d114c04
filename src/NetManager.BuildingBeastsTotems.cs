/*
 * Handles server-to-client messages for several game features: medals, mountable buildings, a boss
 * damage ranking, a league war, fashion, moling, dogz equipment and totem runes. Each feature has
 * a dispatcher that deserializes the command body as a base message only to read msgtype, then
 * passes the same CmdInfo to a handler that deserializes the body again as a more specific message
 * type. Handlers first update model state held by PlayerManager, BuildingManager or TradeManager.
 * They then set static flags and fields on UI classes instead of calling into open windows, and
 * many finish by recomputing red-dot tips once the data has changed.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Text;
using System.Collections.Generic;
/// <summary>
/// 一些没有归类的类放到这legency吧
/// </summary>
public partial class NetManager : UnitySingleton<NetManager>, IManager
{
    #region Medal

    /// <summary>
    /// msgtype 1 is the only value this dispatcher handles; every other value is dropped without
    /// any effect.
    /// </summary>
    private void OnMedalMsg(CmdInfo cmd)
    {
        MSGS2C_MEDAL MsgInfo = MySerializer.Deserialize<MSGS2C_MEDAL>(cmd.body);

        switch (MsgInfo.msgtype)
        {
            case 1:
                MedalRelevelup(cmd);
                break;         
        }

    }


    /// <summary>
    /// Applies a medal level and experience update to the main player. An owned medal is updated in
    /// place and an unowned one is added as a new MyPossessMedalInfo; the UI effects are queued
    /// only when the medal window is open.
    /// </summary>
    void MedalRelevelup(CmdInfo cmd)
    {
        MSGS2C_MEDAL_LEVELUP msgInfo = MySerializer.Deserialize <MSGS2C_MEDAL_LEVELUP>(cmd.body);

        bool FirstMakeLv1 = false;
        bool FirstMakeLv4 = false;

        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.ChickHaveMedal((int)msgInfo.nMedalIdx))
        {
            // The previous level is read before UpDateMedalLv overwrites it, so the comparisons
            // below use the old value.
            int pLastLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetActivateMedalLv(msgInfo.nMedalIdx);

            // The two flags exclude each other. From last level 0 to new level 1, FirstMakeLv1 is
            // set. From 2 to 3, FirstMakeLv4 is set. If the new level equals the old one, neither
            // flag is set.
            if (pLastLv == 0)
            {
                FirstMakeLv1 = msgInfo.nLevel > pLastLv;
            }
            else
            {
                FirstMakeLv4 = msgInfo.nLevel > pLastLv;
            }
            UnitySingleton<PlayerManager>.Instance.MainPlayer.UpDateMedalLv(msgInfo);
        }
        else
        {
            // A medal that is not yet owned takes this branch, so neither first-make flag is set
            // even when its level is above 0.
            MyPossessMedalInfo Mymedal = new MyPossessMedalInfo();
            Mymedal.MedalID = msgInfo.nMedalIdx;
            Mymedal.MedalLevel = msgInfo.nLevel;
            Mymedal.MedalExp = msgInfo.nExp;
            UnitySingleton<PlayerManager>.Instance.MainPlayer.AddMedalInfo(Mymedal);
        }

        // When UIMedal is not open, the player data above is still updated, but no effect flags
        // are raised and no red-tip recalculation runs.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIMedal))
        {
            
            // Level 0 still refreshes the panel but shows no fly effect.
            if (msgInfo.nLevel > 0)
            {
                UIMedal.bFlyEffect = true;
            }

            UIMedal.bRefreshUI = true;

            if (FirstMakeLv1)
            {
                UIMedal.bJiHuoEffect = true;              
            }
            if (FirstMakeLv4)
            {
                UIMedal.bShenJiEffect = true;
            }

            // Reward state and the check with argument 6 run after the flags are set and before
            // ShowAllUIRedTip, so the red tips are built from the recalculated data.
            UIMedal.CheckHaveReward();
            UnitySingleton<DataManager>.Instance.CheckOneThingCanDo(6);
            UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
        }


    }






    #endregion Medal===========================================






 

    #region Building



    /// <summary>
    /// Known message types go to their handlers, and unknown types fall through silently. Cases 5
    /// and 6 match literal values instead of MSGS2C_BUILDING constants.
    /// </summary>
    private void OnBuildMsg(CmdInfo cmd)
    {
        MSGS2C_BUILDING Msg = MySerializer.Deserialize<MSGS2C_BUILDING>(cmd.body);

        switch (Msg.msgtype)
        {
            case MSGS2C_BUILDING.CDKP_BUILDING_MOUNT:
                OnGoOnBuild(cmd);
                break;
            case MSGS2C_BUILDING.CDKP_BUILDING_DISMOUNT:
                OnGoDownBuild(cmd);
                break;
            case MSGS2C_BUILDING.CDKP_BUILDING_USESKILL:
                OnPlayBuildingSkill(cmd);
                break;
            case MSGS2C_BUILDING.CDKP_BUILDING_USESTATECHANGE:
                OnBuildStateChange(cmd);
                break;
            case 5: //建筑物属性变更消息
                OnBuildingChange(cmd);
                break;
            case 6://建筑物改变掉落消息
                OnBuildSkillGoodCHange(cmd);
                break;
          

        }
    }

    /// <summary>
    /// The InBuildingList check guards GetBuilding, so a material change for a building the client
    /// does not know about is dropped.
    /// </summary>
    void OnBuildSkillGoodCHange(CmdInfo cmd)
    {
        BUILDINGMATERIALCHANGE Msg = MySerializer.Deserialize<BUILDINGMATERIALCHANGE>(cmd.body);
        if (UnitySingleton<BuildingManager>.Instance.InBuildingList(Msg.buildingID))
        {
            UnitySingleton<BuildingManager>.Instance.GetBuilding(Msg.buildingID).changeGoodMat(Msg.materialname,Msg.num);
        }
        
    }
    

    //建筑物状态改变
    void OnBuildingChange(CmdInfo cmd)
    {
        MSGS2C_BUILDINGPROPERTYCHANGE Msg = MySerializer.Deserialize<MSGS2C_BUILDINGPROPERTYCHANGE>(cmd.body);

        if (UnitySingleton<BuildingManager>.Instance.InBuildingList(Msg.buildingID))
        {
            // The building index, level, state, hp and maxhp are all passed together to the
            // building in one call.
            UnitySingleton<BuildingManager>.Instance.GetBuilding(Msg.buildingID).ChangeTheBuilding(Msg.buildingIndex,Msg.level,Msg.state,Msg.hp,Msg.maxhp);
        }
    }

    //建筑物改变状态
    void OnBuildStateChange(CmdInfo cmd)
    {
        MSGS2C_BUILDINGSTATECHANGE Msg = MySerializer.Deserialize<MSGS2C_BUILDINGSTATECHANGE>(cmd.body);

        if (UnitySingleton<BuildingManager>.Instance.InBuildingList(Msg.buildingID))
        {
            // The numeric state from the message is cast straight to EBuildingState.
            UnitySingleton<BuildingManager>.Instance.GetBuilding(Msg.buildingID).ChangeState((EBuildingState)Msg.state);
        }
    }

    //搭乘
    void OnGoOnBuild(CmdInfo cmd)
    {
        MSGS2C_MOUNTBUILDING Msg = MySerializer.Deserialize<MSGS2C_MOUNTBUILDING>(cmd.body);

        // The seat assignment happens for any player, including other players. The main-player
        // steps below run only when the building is known.
        if (UnitySingleton<BuildingManager>.Instance.InBuildingList(Msg.nBuildingID))
        {
            UnitySingleton<BuildingManager>.Instance.GetBuilding(Msg.nBuildingID).SetPlayerInBuilding(Msg.nSeatID, Msg.nID);

            //主角
            if (Msg.nID == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
            {
                //同步面板按钮技能
                UnitySingleton<BuildingManager>.Instance.MainBuildingID = Msg.nBuildingID;
                // The ID and the building reference are set together so that both refer to the
                // same building. SetUseSkill is called on this reference right after.
                UnitySingleton<BuildingManager>.Instance.MainBuilding = UnitySingleton<BuildingManager>.Instance.GetBuilding(Msg.nBuildingID);
                
                //面板技能显示技能
                UnitySingleton<BuildingManager>.Instance.MainBuilding.SetUseSkill();
                // The three UI updates follow in order: skill buttons first, then hiding the other
                // UI, then the building hp.
                UnitySingleton<UIManager>.Instance.UpdateBuildingButton();

                //UI把其他东西暂时隐藏
                UnitySingleton<UIManager>.Instance.UpdateNeedShowBuild();

                //减掉里面建筑的血量
                UnitySingleton<UIManager>.Instance.UpdateBuildingHp();
            }
        }


    }


    //下机
    void OnGoDownBuild(CmdInfo cmd)
    {
        MSGS2C_DISMOUNTBUILDING Msg = MySerializer.Deserialize<MSGS2C_DISMOUNTBUILDING>(cmd.body);

        // The main-player cleanup runs before the building lookup and does not depend on it, so
        // the local state is reset even if the building has already left the list.
        if ( Msg.nID == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
        {
            //同步面板按钮技能
            UnitySingleton<BuildingManager>.Instance.MainBuildingID = 0;
            // The ID reset to 0 and the reference reset to null go together, mirroring the pair
            // set in OnGoOnBuild.
            UnitySingleton<BuildingManager>.Instance.MainBuilding = null;
            UnitySingleton<UIManager>.Instance.UpdateBuildingButton();

            //UI恢复
            UnitySingleton<UIManager>.Instance.UpdateNeedShowBuild();
            // Brings back the regular skill panel that was hidden while the player was mounted.
            UnitySingleton<UIManager>.Instance.ShowBottomRight_Skill();
        }

       
        if(UnitySingleton<BuildingManager>.Instance.InBuildingList(Msg.nBuildingID))
        {
            // The seat ID is cast to uint here; the mount path passes its seat ID without a cast.
            UnitySingleton<BuildingManager>.Instance.GetBuilding(Msg.nBuildingID).SetPlayerOutBuilding((uint)Msg.nSeatID,Msg.nID);
        }
      

        
    }


    

    //使用技能
    void OnPlayBuildingSkill(CmdInfo cmd)
    {
        MSGS2C_USERIDESKILL Msg = MySerializer.Deserialize<MSGS2C_USERIDESKILL>(cmd.body);
    }

    #endregion Building===============================







    #region TradeBoss

    /// <summary>
    /// Each case compares the byte msgtype with an FVEType value cast to byte. Unmatched types are
    /// ignored.
    /// </summary>
    void OnTradeBossMsg(CmdInfo cmd)
    {
        MSGS2C_FVE MsgInfo = MySerializer.Deserialize<MSGS2C_FVE>(cmd.body);
        switch (MsgInfo.msgtype)
        {
            case (byte)FVEType.s2c_rankinfo://获取伤害排行榜
                OnTBossRankMsg(cmd);
                break;
            case (byte)FVEType.s2c_roomplayerrank: //获取房间伤害排名榜
                OnTBossRoomScore(cmd);
                break;
            case (byte)FVEType.s2c_score://生成伤害积分
                OnUpdataTradeBossSocre(cmd);
                break;
            case (byte)FVEType.s2c_fightresult://通关
                OnTradeBossEnd(cmd);
                break;
            case (byte)FVEType.s2c_getrewardresult:
                OnUpdateTBossReward(cmd);
                break;
        }
    }

    /// <summary>
    /// The body of the reward result is not read. Only a refresh flag is raised.
    /// </summary>
    void OnUpdateTBossReward(CmdInfo cmd)
    {
        UITradeBoss.refreshRewardState = true;
    }

    void OnTBossRankMsg(CmdInfo cmd)
    {
        MSGS2C_FVE_RANKINFO MsgInfo = MySerializer.Deserialize<MSGS2C_FVE_RANKINFO>(cmd.body);

        // The whole ranking message replaces the one stored before, and the refresh flag tells
        // UITradeBoss to redraw.
        UITradeBoss.myRankInfo = MsgInfo;
        UITradeBoss.refreshUI = true;
    }

    void OnTBossRoomScore(CmdInfo cmd)
    {
        MSGS2C_FVE_ROOMPLAYERRANK MsgInfo = MySerializer.Deserialize<MSGS2C_FVE_ROOMPLAYERRANK>(cmd.body);

        // The room ranking is stored without any refresh flag being set.
        UITradeBossHurt.tradeBossScore = MsgInfo;
    }
    
    void OnUpdataTradeBossSocre(CmdInfo cmd)
    {
        MSGS2C_FVE_SCORE MsgInfo = MySerializer.Deserialize<MSGS2C_FVE_SCORE>(cmd.body);

        // Only the score field is kept from the message.
        UITradeBossHurt.tradeUpdateScore = MsgInfo.score; 
    }

    void OnTradeBossEnd(CmdInfo cmd)
    {
        MSGS2C_FVE_FIGHTRESULT msgInfo = MySerializer.Deserialize<MSGS2C_FVE_FIGHTRESULT>(cmd.body);

        // The text is fetched by its ID and filled in order as {0} currscore, {1} dayscore and {2}
        // dayfamilyscore. string.Format throws if the text uses a placeholder index above 2.
        string strs = UnitySingleton<DataManager>.Instance.GetString(100428);//战斗结束，本次击杀FVE boss 
        strs = string.Format(strs, msgInfo.currscore, msgInfo.dayscore, msgInfo.dayfamilyscore);
        // The tip is shown with MessageDisposType.AutoQuitRoom as its disposal type.
        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, strs, MessageDisposType.AutoQuitRoom);
    }

    

    #endregion TradeBoss =====================================





    #region KFTradeWar

    /// <summary>
    /// Each case deserializes the body inline as its own message type and hands the result straight
    /// to TradeManager or to a static UI field. Unmatched types are ignored.
    /// </summary>
    void OnKFTradeWarMsg(CmdInfo cmd)
    {
        MSGS2C_LEAGUE_WAR MsgInfo = MySerializer.Deserialize<MSGS2C_LEAGUE_WAR>(cmd.body);

        switch (MsgInfo.msgtype)
        {
            case (byte)LEAGUE_WARType.s2c_screen:
                UnitySingleton<TradeManager>.Instance.UpdateTradeLWInfoList(MySerializer.Deserialize<MSGS2C_LEAGUE_WAR_SCREEN>(cmd.body));//第一次进入联盟战场，派发联盟基本属性
                break;
            case (byte)LEAGUE_WARType.s2c_Operate:
                UnitySingleton<TradeManager>.Instance.UpdataIntDataKFList(MySerializer.Deserialize<MSGS2C_LEAGUE_WAR_OPERATE_LIST>(cmd.body));//联盟成员其他属性联
                break;
            case (byte)LEAGUE_WARType.s2c_SynList:
                UnitySingleton<TradeManager>.Instance.GetIntDataKFList(MySerializer.Deserialize<MSGS2C_LEAGUE_WAR_SYN_LIST>(cmd.body));//派发所有联盟成员属性
                break;
            case (byte)LEAGUE_WARType.s2c_MessageOperate:
                UnitySingleton<TradeManager>.Instance.UpdataIntDataKFMessageList(MySerializer.Deserialize<MSGS2C_LEAGUE_WAR_MESSAGE_OPERATE>(cmd.body));//联盟成员其他属性联
                break;
            case (byte)LEAGUE_WARType.s2c_SynMessage:
                UnitySingleton<TradeManager>.Instance.GetIntDataKFMessageList(MySerializer.Deserialize<MSGS2C_LEAGUE_WAR_SYN_MESSAGE>(cmd.body));//派发所有联盟成员属性
                break;
            case (byte)LEAGUE_WARType.s2c_UpdateList:
                UnitySingleton<TradeManager>.Instance.UpdateTradeInfoListValue(MySerializer.Deserialize<MSGS2C_LEAGUE_WAR_UPDATE>(cmd.body));//玩家属性变更
                break;
            case (byte)LEAGUE_WARType.s2c_FightList:
                UnitySingleton<TradeManager>.Instance.UpDateKFWarPlayerAttackFlag(MySerializer.Deserialize<MSGS2C_LEAGUE_WAR_FIGHT_ATTACK>(cmd.body));//玩家对世界boss攻击变成允许,
                break;
            case (byte)LEAGUE_WARType.s2c_KillRank:
                UnitySingleton<TradeManager>.Instance.UpDateTradeLeagueSkillRankList(MySerializer.Deserialize<MSGS2C_LEAGUE_WAR_KILL_RANK>(cmd.body));
                break;
            case (byte)LEAGUE_WARType.s2c_StateNpc:
                UnitySingleton<TradeManager>.Instance.UpdateTradeLeagueNpcState(MySerializer.Deserialize<MSGS2C_LEAGUE_WAR_NPC_STATE>(cmd.body));//NPC状态改变
                break;
            case (byte)LEAGUE_WARType.s2c_UseSkill:
                // The server's use count is stored first. The skill item's cooldown is then
                // restarted from the league skill's CoolTime. The multiplication by 1.0f converts
                // it to float, so a CoolTime of 30 gives a useTime of 30.0.
                UnitySingleton<TradeManager>.Instance.nSkillNowUseCount=   MySerializer.Deserialize<MSGS2C_LEAGUE_WAR_USE_SKILL>(cmd.body).nNowUseCount;//使用联盟战场技能
                Item_KFSkill.useTime = 1.0f * UnitySingleton<TradeManager>.Instance.tradeLeague.TradeLeaSkillInfo.CoolTime;
                Item_KFSkill.bCoolDown = false;
                Item_KFSkill.bRefrshNum = true;
                break;
            case (byte)LEAGUE_WARType.s2c_Time:
                // This message updates only the use count and leaves the cooldown fields
                // untouched.
                UnitySingleton<TradeManager>.Instance.nSkillNowUseCount = MySerializer.Deserialize<MSGS2C_LEAGUE_WAR_SKILL_USE_COUNT>(cmd.body).nNowUseCount;
                break;
            case (byte)LEAGUE_WARType.s2c_copyroomresult:
                OnShowLeagueWarResult(cmd);
                break;
            case (byte)LEAGUE_WARType.s2c_WaitTime:
                // The countdown is always stored, but the quest tip is flagged for refresh only
                // when UIRight is open.
                UIKFTWQuest.CountDownTime = MySerializer.Deserialize<MSGS2C_LEAGUE_WAR_WAIT_TIME>(cmd.body).nTime;
                if(UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRight))
                {
                    UIRight.bRefreshQuestTip = true;
                }
                break;
        }
    }

    //结算
    void OnShowLeagueWarResult(CmdInfo cmd)
    {
        MSGS2C_LEAGUE_WAR_COPY_ROOM_RESULT MsgInfo = MySerializer.Deserialize<MSGS2C_LEAGUE_WAR_COPY_ROOM_RESULT>(cmd.body);
        // The result data is assigned before Open is called, so it is in place when the window
        // opens.
        UITradeLeagueResult.ShowDataMsg = MsgInfo;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITradeLeagueResult);
    }
    #endregion=== KFTradeWar




    #region Fashion

    void OnFashionMsg(CmdInfo cmd)
    {
    }

    /// <summary>
    /// SetUpdate runs before the switch, so it runs for every msgtype, including values with no
    /// case. Type 3 also flags the decompose panel.
    /// </summary>
    void OnFashion(CmdInfo cmd)
    {
        MSGS2C_NEWFASHION msgInfo = MySerializer.Deserialize<MSGS2C_NEWFASHION>(cmd.body);

        UIRoleFashion.SetUpdate();
        switch (msgInfo.msgtype)
        {
            case 1:
                FashionOnWear(cmd);
                break;
            case 2:
                FashionStarUp(cmd);
                break;
            case 3:
                FashionExp(cmd);
                FashionDecompos.SetUpdate();
                break;
            case 4:
                FashionChange(cmd);
                break;
        }
        
    }

    void FashionOnWear(CmdInfo cmd)
    {
        MSGS2C_NEWFASHION_WEAR msgInfo = MySerializer.Deserialize<MSGS2C_NEWFASHION_WEAR>(cmd.body);

        // The numeric epos is cast to EFashionPos. The same slot in CurSelectIndex then takes the
        // worn index, so the panel's selection follows the worn item; the dictionary indexer adds
        // the key or overwrites it.
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetFashionWear((EFashionPos)msgInfo.epos, msgInfo.index);

        UIRoleFashion.CurSelectIndex[(EFashionPos)msgInfo.epos] = msgInfo.index;
    }


    void FashionStarUp(CmdInfo cmd)
    {
        MSGS2C_NEWFASHION_RANKUP msgInfo = MySerializer.Deserialize<MSGS2C_NEWFASHION_RANKUP>(cmd.body);

        // Sets the star level of the fashion item at the given index.
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetFashionStar(msgInfo.index, msgInfo.star);
    }

    void FashionExp(CmdInfo cmd)
    {
        MSGS2C_NEWFASHION_EXTRAEXP msgInfo = MySerializer.Deserialize<MSGS2C_NEWFASHION_EXTRAEXP>(cmd.body);

        // Passes the level and exp to the main player together.
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetFashionExp(msgInfo.level, msgInfo.exp);
    }

    void FashionChange(CmdInfo cmd)
    {        
        MSGS2C_NEWFASHION_CHANGE msgInfo = MySerializer.Deserialize<MSGS2C_NEWFASHION_CHANGE>(cmd.body);

        // Returns early for the main player, so only changes to other players' fashion are applied
        // here.
        if (msgInfo.playerid == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
            return;

        // A player that is not present on this client is skipped.
        Player player = UnitySingleton<PlayerManager>.Instance.GetPlayer(msgInfo.playerid);
        if (player != null)
        {
            Dictionary<EFashionPos, uint> dic = new Dictionary<EFashionPos, uint>();
            // fashion[0], fashion[1] and fashion[2] map to clothes, weapon and head. The array
            // must have at least three entries, or indexing throws.
            dic[EFashionPos.Clothes] = msgInfo.fashion[0];
            dic[EFashionPos.Weapon] = msgInfo.fashion[1];
            dic[EFashionPos.Head] = msgInfo.fashion[2];
            
            // SetFashionData returns a code. 1 refreshes the cuirass model, 2 refreshes the
            // weapon, and 3 refreshes both. Any other value refreshes nothing, and head changes
            // get no refresh of their own here.
            int rt = player.SetFashionData(dic,true);
            if (rt == 1)
            {
                player.SetModelShowUpdate(EQUIP_POS.EPOS_CUIRASS);
            }
            else if (rt == 2)
            {
                player.SetModelShowUpdate(EQUIP_POS.EPOS_WEAPON);
            }
            else if (rt == 3)
            {
                player.SetModelShowUpdate(EQUIP_POS.EPOS_CUIRASS);
                player.SetModelShowUpdate(EQUIP_POS.EPOS_WEAPON);
            }
        }

    }


    #endregion Fashion =======================




    #region Moling

    /// <summary>
    /// Types 1 to 4 run their handler and then the same red-tip sequence, so the tips are worked
    /// out after the data changes. Type 5 has no handler: it runs the red tips and raises
    /// bShowFCEffect. Types 6 and 7 skip the red-tip work.
    /// </summary>
    void OnMolMsg(CmdInfo cmd)
    {
        MSGS2C_MOLING MsgInfo = MySerializer.Deserialize<MSGS2C_MOLING>(cmd.body);

        switch (MsgInfo.msgtype)
        {
            case 1://添加魔灵信息
                OnAddMolingMsg(cmd);                
                UIMolInfo.CheckRedTip();
                UIMol.bRefreshRed = true;
                UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
                break;
            case 2://更新魔灵信息
                UpdateMolingMsg(cmd);
                UIMolInfo.CheckRedTip();
                UIMol.bRefreshRed = true;
                UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
                break;
            case 3://删除魔灵信息
                OnDelMolMsg(cmd);
                UIMolInfo.CheckRedTip();
                UIMol.bRefreshRed = true;
                UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
                break;
            case 4://更新魔灵位置信息
                OnMolPosChange(cmd);
                UIMolInfo.CheckRedTip();
                UIMol.bRefreshRed = true;
                UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
                break;
            case 5://修改锁状态
                UIMolInfo.CheckRedTip();
                UIMol.bRefreshRed = true;
                UIMolInfo.bShowFCEffect = true;
                UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
                break;
            case 6://魔灵合成
                OnMolingMakeMsg(cmd);
                break;
            case 7://魔灵分解
                OnMolingCF(cmd);
                break;
        }
    }

    /// <summary>
    /// The mol data is looked up by the message index. The decompose effect type is set only when
    /// that data exists and UIMoling is open.
    /// </summary>
    void OnMolingCF(CmdInfo cmd)
    {
        MSGS2C_MOLING_SPLIT msgInfo = MySerializer.Deserialize<MSGS2C_MOLING_SPLIT>(cmd.body);
        MolDInfo pInfo = UnitySingleton<DataManager>.Instance.GetMyMolInfoByID(msgInfo.nIndex);
        if (pInfo != null && UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIMoling))
        {
            UIMolInfo.ShowCFEffect = pInfo.MolDecEffectType;
        }
    }

    void OnMolingMakeMsg(CmdInfo cmd)
    {
        MSGS2C_MOLING_COMPOSE MsgInfo = MySerializer.Deserialize<MSGS2C_MOLING_COMPOSE>(cmd.body);
        // The compose result is copied as it is into the static success field.
        UIMolMake.bMakeSuccess = MsgInfo.result;

    }

    /// <summary>
    /// Adds the mol to the main player, then queues a fly-in tip using the icon, quality and name
    /// of the goods entry for nBaseIndex.
    /// </summary>
    void OnAddMolingMsg(CmdInfo cmd)
    {
        MSGS2C_MOLING_ADD msgInfo = MySerializer.Deserialize<MSGS2C_MOLING_ADD>(cmd.body);

        UnitySingleton<PlayerManager>.Instance.MainPlayer.AddOneMol(msgInfo);

        if (msgInfo != null)
        {
            GoodsData pinfo = UnitySingleton<GoodsManager>.Instance.GetGoods(msgInfo.nBaseIndex);
            UIAddGoodsTip.AddFlyEffect(pinfo.IconName, pinfo.Quality, pinfo.GetName(true));
          
        }

        UIMolInfo.bRefreshUI = true;
    }


    /// <summary>
    /// Applies the update through UpdateMolInfo, then flags the info panel for refresh.
    /// </summary>
    void UpdateMolingMsg(CmdInfo cmd)
    {
        MSGS2C_MOLING_UPDATE msgInfo = MySerializer.Deserialize<MSGS2C_MOLING_UPDATE>(cmd.body);
        int lastlevel = UnitySingleton<PlayerManager>.Instance.MainPlayer.UpdateMolInfo(msgInfo);

        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.MolingIsEquipOnMol( msgInfo.nID))
        {
        }

        UIMolInfo.bRefreshUI = true;
    }

    void OnDelMolMsg(CmdInfo cmd)
    {
        MSGS2C_MOLING_DEL msgInfo = MySerializer.Deserialize<MSGS2C_MOLING_DEL>(cmd.body);

        // A null id array means nothing is deleted, but the panel is still flagged for refresh.
        if (msgInfo.id != null)
        {
            for (int i = 0; i < msgInfo.id.Length; i++)
            {
                UnitySingleton<PlayerManager>.Instance.MainPlayer.DelOneMol(msgInfo.id[i]);
            }

        }
              
        UIMolInfo.bRefreshUI = true;
    }


    void OnMolPosChange(CmdInfo cmd)
    {
        MSGS2C_MOLING_UPDATEPOSINFO msgInfo = MySerializer.Deserialize<MSGS2C_MOLING_UPDATEPOSINFO>(cmd.body);

        // Moves the mol with the given ID to the new position, then flags the info panel for
        // refresh.
        UnitySingleton<PlayerManager>.Instance.MainPlayer.UpdateMolPosInMol(msgInfo.nID, msgInfo.nPos);
        UIMolInfo.bRefreshUI = true;
    }




    #endregion Moling =========================

    #region DOGZ

    /// <summary>
    /// Most types run their handler and then the same refresh sequence. Type 6 does not set
    /// UISSInfo.IsRefreshRed, type 10 only refreshes the global red tips, and types 1 and 11 do no
    /// refresh work here.
    /// </summary>
    void OnDogzMsg(CmdInfo cmd)
    {
        MSGS2C_MA MsgInfo = MySerializer.Deserialize<MSGS2C_MA>(cmd.body);

        switch (MsgInfo.msgtype)
        {
            case 1:
                OnDogzInfoMsg(cmd);
                break;
            case 2://添加
                OnAddGoodsMsg(cmd);     
                UIShenShou.IsRefreshRed = true;           
                UIShenShou.CheckRedTip();
                UISSInfo.IsRefreshRed = true;
                UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
                break;
            case 3://删除
                OnRemoveGoodsMsg(cmd);
                UIShenShou.IsRefreshRed = true;
                UIShenShou.CheckRedTip();
                UISSInfo.IsRefreshRed = true;
                UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
                break;
            case 4://领用装备
                OnUseEquipMsg(cmd);
                UIShenShou.IsRefreshRed = true;
                UIShenShou.CheckRedTip();
                UISSInfo.IsRefreshRed = true;
                UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
                break;
            case 5://卸下装备
                OnNoUseEquipMsg(cmd);
                UIShenShou.IsRefreshRed = true;
                UIShenShou.CheckRedTip();
                UISSInfo.IsRefreshRed = true;
                UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
                break;
            case 6://装备强化3
                OnIntensifyMsg(cmd);
                UIShenShou.IsRefreshRed = true;
                UIShenShou.CheckRedTip();
                UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
                break;
            case 7:
                OnActivateSSMsg(cmd);
                UIShenShou.IsRefreshRed = true;
                UIShenShou.CheckRedTip();
                UISSInfo.IsRefreshRed = true;
                UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
                break;
            case 8:
                OnUseSSMsg(cmd);
                UIShenShou.IsRefreshRed = true;
                UIShenShou.CheckRedTip();
                UISSInfo.IsRefreshRed = true;
                UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
                break;
            case 9://卸下所有
                OnAllEqDownMsg(cmd);
                UIShenShou.IsRefreshRed = true;
                UIShenShou.CheckRedTip();
                UISSInfo.IsRefreshRed = true;
                UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
                break;
            case 10://增加最大出战数量
                OnAddMaxMsg(cmd);
                UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
                break;
            case 11://合成灰色
                OnHCReturnMsg(cmd);
                break;
        }
    }

    void OnDogzInfoMsg(CmdInfo cmd)
    {
        MSGS2C_MA_INFO msgInfo = MySerializer.Deserialize<MSGS2C_MA_INFO>(cmd.body);

        if (msgInfo == null)
        {
            return;
        }

    }

    void OnAddGoodsMsg(CmdInfo cmd)
    {
        MSGS2C_MA_GOODS_ADD msgInfo = MySerializer.Deserialize<MSGS2C_MA_GOODS_ADD>(cmd.body);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.AddOneSSgoods(msgInfo);


        if (msgInfo != null)
        {
            GoodsData pinfo = UnitySingleton<GoodsManager>.Instance.GetGoods((int)msgInfo.nBaseIndex);
            // ucNotShow equal to 0 shows the fly-in tip; any other value adds the goods without
            // showing it.
            if (msgInfo.ucNotShow == 0)
            {
                UIAddGoodsTip.AddFlyEffect(pinfo.IconName, pinfo.Quality, pinfo.GetName(true));
            }
                     
        }

        UISSEquipBag.IsRefreshBag = true;
        UIShenShouQH.IsRefreshBag = true;
        UIShenShouQH.IsRefreshEq = true;
    }

    void OnRemoveGoodsMsg(CmdInfo cmd)
    {
        MSGS2C_MA_GOODS_REMOVE msgInfo = MySerializer.Deserialize<MSGS2C_MA_GOODS_REMOVE>(cmd.body);

        // The loop runs num times over data, so num must not exceed the length of data.
        for (int m = 0; m < msgInfo.num; m++)
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.DelSSgoods(msgInfo.data[m]);
        }

        UISSEquipBag.IsRefreshBag = true;
        UIShenShouQH.IsRefreshBag = true;
         
    }

    void OnUseEquipMsg(CmdInfo cmd)
    {
        MSGS2C_MA_EQUIP_UP msgInfo = MySerializer.Deserialize<MSGS2C_MA_EQUIP_UP>(cmd.body);
        // Equipping and unequipping raise the same four refresh flags on the bag, the info panel
        // and the enhance panel.
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetOneEqUse(msgInfo);
        UISSEquipBag.IsRefreshEq = true;
        UISSEquipBag.IsRefreshBag = true;
        UISSInfo.IsRefreshUI = true;
        UIShenShouQH.IsRefreshEq = true;
    }

    void OnNoUseEquipMsg(CmdInfo cmd)
    {
        MSGS2C_MA_EQUIP_DOWN msgInfo = MySerializer.Deserialize<MSGS2C_MA_EQUIP_DOWN>(cmd.body);
        UInt32 MienId = msgInfo.nMAID;
        int Pos = msgInfo.nPos;
        // The item is unequipped from the position nPos of the beast with ID nMAID.
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetOneEqNoUse(MienId, Pos);
        UISSEquipBag.IsRefreshEq = true;
        UISSEquipBag.IsRefreshBag = true;
        UISSInfo.IsRefreshUI = true;
        UIShenShouQH.IsRefreshEq = true;
    }


    void OnIntensifyMsg(CmdInfo cmd)
    {
        MSGS2C_MA_EQUIP_INTENSIFY msgInfo = MySerializer.Deserialize<MSGS2C_MA_EQUIP_INTENSIFY>(cmd.body);

        // After the enhanced equipment data is stored, the enhance panel refreshes both lists and
        // shows its upgrade effect.
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetIntensifyEq(msgInfo);

        UIShenShouQH.IsRefreshBag = true;
        UIShenShouQH.IsRefreshEq = true;
        UIShenShouQH.bShowUpEffect = true;
    }

    void OnActivateSSMsg(CmdInfo cmd)
    {
        MSGS2C_MA_IS_OPEN msgInfo = MySerializer.Deserialize<MSGS2C_MA_IS_OPEN>(cmd.body);

        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetNewSSOpen(msgInfo);
        // Only nIsOpen equal to 1 records the activation effect ID. Other values only update the
        // open state.
        if (msgInfo.nIsOpen == 1)
        {
            UISSEquipBag.bShowActiveEffectID = (int)msgInfo.nMAID;
        }
        
    }
    void OnUseSSMsg(CmdInfo cmd)
    {
        MSGS2C_MA_IS_USE msgInfo = MySerializer.Deserialize<MSGS2C_MA_IS_USE>(cmd.body);

        // The current count is applied before the use flag, and both run before the effect and
        // refresh flags are set.
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetNewSScurCZ(msgInfo);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetNewSSUse(msgInfo);

        // nIsUse equal to 1 records which beast shows the effect.
        if (msgInfo.nIsUse == 1)
        {
            UISSInfo.showZZEffectID = (int)msgInfo.nMAID;
        }

        UISSInfo.IsRefreshUI = true;
        UIShenShouQH.IsRefreshEq = true;
        UIShenShouQH.IsRefreshBag = true;
    }

    void OnAllEqDownMsg(CmdInfo cmd)
    {
        MSGS2C_MA_EQUIP_DOWN_ALL msgInfo = MySerializer.Deserialize<MSGS2C_MA_EQUIP_DOWN_ALL>(cmd.body);
        UInt32 MienId = msgInfo.nMAID;
        
        // Removes every equipped item from the one beast that nMAID identifies.
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetAllEqNoUse(MienId);
        UISSEquipBag.IsRefreshEq = true;
        UISSEquipBag.IsRefreshBag = true;
        UISSInfo.IsRefreshUI = true;

        UIShenShouQH.IsRefreshEq = true;
    }

    void OnAddMaxMsg(CmdInfo cmd)
    {
        MSGS2C_MA_ADD_MAX_COUNT msgInfo = MySerializer.Deserialize<MSGS2C_MA_ADD_MAX_COUNT>(cmd.body);
        // Stores the new maximum count, then refreshes the info and add panels.
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetNewCZnum(msgInfo);

        UISSInfo.IsRefreshUI = true;
        UISSAdd.IsRefreshUI = true;

    }

    #region ShenShouheCheng

    void OnHCReturnMsg(CmdInfo cmd)
    {
        MSGS2C_MA_COMPOSE msgInfo = MySerializer.Deserialize<MSGS2C_MA_COMPOSE>(cmd.body);

        if (msgInfo == null)
        {
            return;
        }
        
        // The window checked is UIshenshou, while the result is written to UISSHeCheng. The result
        // is dropped when that window is closed.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIshenshou))      
        {
            UISSHeCheng.equMakeResult = msgInfo.result;
        }
    }

    #endregion

    #endregion DOGZ          

    #region Totme

    /// <summary>
    /// CheckTotemRed and ShowAllUIRedTip run after the switch for every msgtype, including values
    /// with no case.
    /// </summary>
    void OnTotemMsg(CmdInfo cmd)
    {

        MSGS2C_TOTEM MsgInfo = MySerializer.Deserialize<MSGS2C_TOTEM>(cmd.body);

        switch (MsgInfo.msgtype)
        {
            case 1://添加神符信息
                OnRuneAdd(cmd);
                break;
            case 2://更新神符信息
                UpdateRuneMsg(cmd);
                break;
            case 3://删除神符信息
                OnDelRune(cmd);
                break;
            case 4://更新神符位置信息
                OnRunePosChange(cmd);
                break;
            case 5://请求神符商店抽
                OnRuneLottery(cmd);
                break;
            case 6://单个神符出售回执


                // Type 6 does not read the body. It only flags the decompose list, and only when
                // UITotem is open.
                if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITotem))
                {
                    UITotemDecompose.refreshDecompose = true;
                }

                break;
            case 7://合成神符回执

                OnRuneMake(cmd);

                break;
        }

        UITotem.CheckTotemRed();
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }


    void OnRuneMake(CmdInfo cmd)
    {
        MSGS2C_RUNE_COMPOSE MsgInfo = MySerializer.Deserialize<MSGS2C_RUNE_COMPOSE>(cmd.body);

        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITotem))
        {
            // result 1 maps to 1 and any other value maps to 2, so a result of 0 is stored as 2.
            UItotemMake.bMakeSuccess =  (MsgInfo.result== 1) ?1:2;
        }
    }


    void OnRuneLottery(CmdInfo cmd)
    {
        MSGS2C_TOTEM_LOTTERY msgInfo = MySerializer.Deserialize<MSGS2C_TOTEM_LOTTERY>(cmd.body);
        // DisposeMsg runs whether or not the lottery window is open. The message is stored only
        // when UILottery is open.
        msgInfo.DisposeMsg();
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UILottery))
        {
            UILottery.totemMsg = msgInfo;
        }
    }

    void OnRuneAdd(CmdInfo cmd)
    {
        MSGS2C_RUNE_ADD msgInfo = MySerializer.Deserialize<MSGS2C_RUNE_ADD>(cmd.body);

        // Adds the rune, queues a fly-in tip for its goods entry, and flags the rune count and the
        // exchange panel.
        UnitySingleton<PlayerManager>.Instance.MainPlayer.AddOneRune(msgInfo);

        if (msgInfo != null)
        {
            GoodsData pinfo = UnitySingleton<GoodsManager>.Instance.GetGoods(msgInfo.baseIndex);
            UIAddGoodsTip.AddFlyEffect(pinfo.IconName, pinfo.Quality, pinfo.GetName(true));
        }

        UITotemList.bRefreshRuneCount = true;
        UITotemExchange.bRefreshMe = true;
    }


    void UpdateRuneMsg(CmdInfo cmd)
    {
        MSGS2C_RUNE_UPDATE msgInfo = MySerializer.Deserialize<MSGS2C_RUNE_UPDATE>(cmd.body);

        // UpdateRuneInfo returns the level the rune had before the update. CheckTotemCanUp runs
        // after the rune data has changed.
        int lastlevel = UnitySingleton<PlayerManager>.Instance.MainPlayer.UpdateRuneInfo(msgInfo);
        UITotem.CheckTotemCanUp();
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.RuneIsEquipOnTotem(msgInfo.id))
        {
            UIMyTotem.bChangeRuneInfo = true;
            // Only a rise in level records UpRuneID. For example, going from 3 to 4 records it,
            // while an update at the same level only flags the change.
            if (lastlevel < msgInfo.level)
            {
                UIMyTotem.UpRuneID = msgInfo.id;
            }
        }

        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
        UITotem.bRefreshDecomposeList = true;
    }

    void OnDelRune(CmdInfo cmd)
    {
        MSGS2C_RUNE_DEL msgInfo = MySerializer.Deserialize<MSGS2C_RUNE_DEL>(cmd.body);

        // A null data array deletes nothing, but the rune count is still flagged for refresh.
        if (msgInfo.data != null)
        {
            for (int i = 0; i < msgInfo.data.Length; i++)
            {
                UnitySingleton<PlayerManager>.Instance.MainPlayer.DelOneRune(msgInfo.data[i]);
            }

        }

        UITotemList.bRefreshRuneCount = true;
    }


    void OnRunePosChange(CmdInfo cmd)
    {
        MSGS2C_TOTEM_UPDATEPOSINFO MsgInfo = MySerializer.Deserialize<MSGS2C_TOTEM_UPDATEPOSINFO>(cmd.body);
     
        // The position is updated first, so CheckAllRedTip and the panel flags see the new layout.
        UnitySingleton<PlayerManager>.Instance.MainPlayer.UpdateRunePosInTotem(MsgInfo.id, MsgInfo.pos);
        UITotem.CheckAllRedTip();
        UIMyTotem.bChangeRuneInfo = true;
        UITotemList.bRefreshRuneData = true;

        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }


    #endregion






}
