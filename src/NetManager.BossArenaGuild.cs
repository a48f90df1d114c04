/*
 * Handles server messages for world bosses, UIKFBoss bosses, ShenMo, the arena, the ThousandTower
 * mode and the family (guild) features. Each top-level handler deserializes cmd.body once to read
 * its type field, then calls a specific handler that deserializes the same body again as its
 * concrete message type. Handlers write the results into singleton managers such as DataManager,
 * ActiveManager, PlayerManager and TradeManager. They then pass data or refresh flags to UI
 * classes through those classes' static fields, often only when UIManager reports that the UI
 * exists. Type values that match no case are ignored.
 */
using UnityEngine;
using System;
using System.Diagnostics;
using System.Text;
using System.Linq;
public partial class NetManager : UnitySingleton<NetManager>,IManager
{
    /// <summary>
    /// Reads msgtype from the shared MSGS2C_LEADERWAR header and forwards the whole CmdInfo, so
    /// each handler below deserializes cmd.body again as its own message type; a msgtype with no
    /// case is dropped silently.
    /// </summary>
    void OnWorldBossMsg(CmdInfo cmd)
    {
        MSGS2C_LEADERWAR leaderwarMsg = MySerializer.Deserialize<MSGS2C_LEADERWAR>(cmd.body);
        switch (leaderwarMsg.msgtype)
        {
            case MSGS2C_LEADERWAR.CDKP_LEADERWAR_STATINFO://返回战斗状态
                OnWorldBossResult(cmd);
                break;
            case MSGS2C_LEADERWAR.CDKP_LEADERWAR_HURTINFO://刷新伤害血量信息
                OnUpdateWorldBossHurt(cmd);
                break;
            case MSGS2C_LEADERWAR.CDKP_LEADERWAR_ENTERREGION://进入世界boss
                OnPlayerEnterWorldBoss(cmd);
                break;
            case MSGS2C_LEADERWAR.CDKP_SETINTREST:
                OnBossGZMsg(cmd);
                break;
            case MSGS2C_LEADERWAR.CDKP_BOSS_REFRESH:
                OnBoss5Min(cmd);
                break;
            case MSGS2C_LEADERWAR.CDKP_BOSS_STATUS:
                OnUpdataBossInfo(cmd);
                break;
            case MSGS2C_LEADERWAR.CDKP_BOSS_DEATHLOG:
                OnBossKillLogMsg(cmd);
                break;
            case MSGS2C_LEADERWAR.CDKP_BOSS_DROPLOG:
                OnBossDropLogMsg(cmd);
                break;
        }
    }

    void OnBossDropLogMsg(CmdInfo cmd)
    {
        MSGS2C_BOSS_DROPLOG bossDropLogMsg = MySerializer.Deserialize<MSGS2C_BOSS_DROPLOG>(cmd.body);
        // SetMyData is applied to the message before it is stored in UIWorldLog.logMsg, so the
        // stored object already carries whatever SetMyData changes.
        bossDropLogMsg.SetMyData();
        // The drop log is kept only while UIWorldBOSS is present; otherwise nothing holds on to
        // it.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIWorldBOSS))
        {
            UIWorldLog.logMsg = bossDropLogMsg;
        }
    }

    void OnBossKillLogMsg(CmdInfo cmd)
    {
        MSGS2C_BOSS_DEATHLOG bossDeathLogMsg = MySerializer.Deserialize<MSGS2C_BOSS_DEATHLOG>(cmd.body);
        // The boss entry from DataManager, looked up by ucIndex cast to int, decides which boss UI
        // gets the log; an unknown index yields null and the message is ignored.
        MyBossInfo thisInfo = UnitySingleton<DataManager>.Instance.GetMyBOSSInfo((int)bossDeathLogMsg.ucIndex);
        if (thisInfo != null)
        {
            // BossType 6 routes to UIKFBoss and every other type to UIWorldBoss; in both branches
            // the log is stored only if that UI is present.
            if (thisInfo.BossType != 6)
            {
                if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIWorldBOSS))
                {
                    UIWorldBoss.killLog = bossDeathLogMsg;
                }
            }
            else
            {
                if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIKFBoss))
                {
                    UIKFBoss.killLog = bossDeathLogMsg;
                }
            }
        }
    }

    void OnUpdataBossInfo(CmdInfo cmd)
    {
        MSGS2C_BOSS_STATUS bossStatus = MySerializer.Deserialize<MSGS2C_BOSS_STATUS>(cmd.body);
        // A null data array skips the update loop, but the refresh flags below are still raised.
        if (bossStatus.data != null)
        {
            for (int i = 0; i < bossStatus.data.Length; ++i)
            {
                // Entries are applied one by one in array order; an empty array applies nothing.
                UnitySingleton<ActiveManager>.Instance.SetBossInfo(bossStatus.data[i]);
            }
        }
        // The three checks are independent, so each boss-related UI that is present gets its
        // refresh flag set for the same status update.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIKFBoss))
        {
            UIKFBoss.refreshAll = true;
        }
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIWorldBOSS))
        {
            UIWorldBoss.refreshAll = true;
        }
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIMap))
        {
            UIMap.refreshMapBoss = true;
        }
    }

    void OnBoss5Min(CmdInfo cmd)
    {
        MSGS2C_BOSS_REFRESH bossFresh = MySerializer.Deserialize<MSGS2C_BOSS_REFRESH>(cmd.body);
        // Only the boss index, converted to int, is passed on; DataManager decides what tip to
        // show for it.
        UnitySingleton<DataManager>.Instance.ShowWorldBossTip((int)bossFresh.ucIndex);
    }

    void OnBossGZMsg(CmdInfo cmd)
    {
        MSGS2C_SETINTREST setIntrestMsg = MySerializer.Deserialize<MSGS2C_SETINTREST>(cmd.body);
        // ActiveManager records the new interest flag first; the matching boss UI is then told
        // which entry to refresh through NeedRefreshID.
        UnitySingleton<ActiveManager>.Instance.UpdateBossGZ(setIntrestMsg.ucIndex, setIntrestMsg.bIsinterest);
        MyBossInfo thisInfo = UnitySingleton<DataManager>.Instance.GetMyBOSSInfo((int)setIntrestMsg.ucIndex);
        if (thisInfo != null)
        {
            // Same routing as the kill log: BossType 6 goes to UIKFBoss, any other type to
            // UIWorldBoss, each only while that UI is present.
            if (thisInfo.BossType != 6)
            {
                if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIWorldBOSS))
                {
                    UIWorldBoss.NeedRefreshID = setIntrestMsg.ucIndex;
                }
            }
            else
            {
                if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIKFBoss))
                {
                    UIKFBoss.NeedRefreshID = setIntrestMsg.ucIndex;
                }
            }
        }
        // Only the value 1 shows the message tip with text 500121; any other value, including 0,
        // shows the system tip built from string 500122.
        if (setIntrestMsg.bIsinterest == 1)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 500121, MessageDisposType.NULL);
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(500122));
        }
    }

    void OnPlayerEnterWorldBoss(CmdInfo cmd)
    {
        MSGS2C_LEADERWAR_ENTERREGION enterWorldBossMsg = MySerializer.Deserialize<MSGS2C_LEADERWAR_ENTERREGION>(cmd.body);
        // The data payload of the enter message is handed to DataManager as a whole.
        UnitySingleton<DataManager>.Instance.AddPlayerInBossFight(enterWorldBossMsg.data);
    }

    void OnUpdateWorldBossHurt(CmdInfo cmd)
    {
        MSGS2C_LEADERWAR_HURTINFO hurtInfoMsg = MySerializer.Deserialize<MSGS2C_LEADERWAR_HURTINFO>(cmd.body);
        // Stored without any UI presence check, unlike most handlers here, so the latest hurt info
        // replaces the previous one whether or not the UI exists.
        UIBossHurt.hurtInfo = hurtInfoMsg;
    }

    void OnWorldBossResult(CmdInfo cmd)
    {
        MSGS2C_LEADERWAR_STATINFO statiInfoMsg = MySerializer.Deserialize<MSGS2C_LEADERWAR_STATINFO>(cmd.body);
    }
    /// <summary>
    /// Dispatches on the numeric msgtype of MSGS2C_GODRAGE: 1 sets the default, 2 ranks up, 3
    /// activates, 4 updates a fragment count and 5 changes EP; other values do nothing.
    /// </summary>
    void OnShenMoMsg(CmdInfo cmd)
    {
        MSGS2C_GODRAGE godRageMsg = MySerializer.Deserialize<MSGS2C_GODRAGE>(cmd.body);
        switch (godRageMsg.msgtype)
        {
            case 1:
                OnSetDefulteShenMo(cmd);
                break;
            case 2:
                OnShenMoUp(cmd);
                break;
            case 3:
                OnShenMoActive(cmd);
                break;
            case 4:
                OnChangeShenMoFragment(cmd);
                break;
            case 5:
                ChangeNuQi(cmd);
                break;
        }
    }

    void OnSetDefulteShenMo(CmdInfo cmd)
    {
        MSGS2C_GODRAGE_SETDEFAULT setDefaultMsg = MySerializer.Deserialize<MSGS2C_GODRAGE_SETDEFAULT>(cmd.body);
        // MainPlayer is updated whether or not UIDeityDemon is open; the UI receives the new
        // default index only when it exists.
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetDefaultShenMo(setDefaultMsg.rageindex);
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIDeityDemon))
        {
            UIDeityDemon.defaultDeityID = setDefaultMsg.rageindex;
        }
    }

    void OnShenMoUp(CmdInfo cmd)
    {
        MSGS2C_GODRAGE_RANKUP upmsg = MySerializer.Deserialize<MSGS2C_GODRAGE_RANKUP>(cmd.body);
        // The flag returned by SetShenMoUp picks which UIDeityDemon field gets the rage id: true
        // sets UpID, false sets changeInfoID; exactly one is written, and only while the UI
        // exists.
        bool needRefresh = UnitySingleton<PlayerManager>.Instance.MainPlayer.SetShenMoUp(upmsg.rageid, upmsg.starlv, upmsg.bpoint);
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIDeityDemon))
        {
            if (needRefresh)
            {
                UIDeityDemon.UpID = upmsg.rageid;
            }
            else
            {
                UIDeityDemon.changeInfoID = upmsg.rageid;
            }
        }
    }

    void OnShenMoActive(CmdInfo cmd)
    {
        MSGS2C_GODRAGE_ACTIVATION activeMsg = MySerializer.Deserialize<MSGS2C_GODRAGE_ACTIVATION>(cmd.body);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetShenMoactive(activeMsg.rageindex);
        // The system tip with string 100285 is shown even when UIDeityDemon is not open.
        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100285));
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIDeityDemon))
        {
            UIDeityDemon.ActiveDeityID = activeMsg.rageindex;
        }
    }

    void OnChangeShenMoFragment(CmdInfo cmd)
    {
        MSGS2C_GODRAGE_FRAGMENTCOUNT_UPDATE changeFragmentMsg = MySerializer.Deserialize<MSGS2C_GODRAGE_FRAGMENTCOUNT_UPDATE>(cmd.body);
        // Only the fragment update is guarded against a missing MainPlayer; the activation check
        // and red-tip refresh below run in either case.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.SetShenMoFragment(changeFragmentMsg.fragmentid, changeFragmentMsg.count);
        }
        // Runs after the fragment count is stored and is followed by a red-tip refresh across all
        // UIs.
        UIDeityDemon.CheckHaveDeityDemonCanActive();
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }

    void ChangeNuQi(CmdInfo cmd)
    {
        MSGS2C_GODRAGE_SETEP setEPMsg = MySerializer.Deserialize<MSGS2C_GODRAGE_SETEP>(cmd.body);
        // The new EP value goes to MainPlayer first; the effect is then created for the monsterID
        // carried in the same message.
        UnitySingleton<PlayerManager>.Instance.MainPlayer.ChangeEP(setEPMsg.unEp);
        UnitySingleton<UIManager>.Instance.CreateNuQiEffect(setEPMsg.monsterID);
    }

    /// <summary>
    /// Routes MSGS2C_NEWARENA by msgtype 1 to 10 as labelled in the cases; values outside that
    /// range are ignored.
    /// </summary>
    void OnArena(CmdInfo cmd)
    {
        MSGS2C_NEWARENA arenaMsg = MySerializer.Deserialize<MSGS2C_NEWARENA>(cmd.body);
        switch (arenaMsg.msgtype)
        {
            case 1://匹配信息
                OnArenaMatchInfo(cmd);
                break;
            case 2://排行榜信息
                OnArenaRankInfo(cmd);
                break;
            case 3://个人排名信息
                OnArenaRankSelf(cmd);
                break;
            case 4://挑战次数
                OnArenaSufferInfo(cmd);
                break;
            case 5://查看战报
                OnArenaRecord(cmd);
                break;
            case 6://战斗结算信息
                OnArenaResult(cmd);
                break;
            case 7://快照信息
                OnArenaStatue(cmd);
                break;
            case 8://刷新CD
                OnArenaClearCD(cmd);
                break;
            case 9://奖励
                OnArenaReward(cmd);
                break;
            case 10://领取
                OnGetReward(cmd);
                break;
        }
    }
    void OnArenaMatchInfo(CmdInfo cmd)
    {
        MSGS2C_NEWARENA_MATCHRESULT matchResultMsg = MySerializer.Deserialize<MSGS2C_NEWARENA_MATCHRESULT>(cmd.body);
        // Kept only in DataManager; no UI flag is raised for match info.
        UnitySingleton<DataManager>.Instance.arenaMatchInfo = matchResultMsg;
    }
    void OnArenaRankInfo(CmdInfo cmd)
    {
        MSGS2C_NEWARENA_RANKLIST rankListMsg = MySerializer.Deserialize<MSGS2C_NEWARENA_RANKLIST>(cmd.body);
        // The rank list is stored before bUpdateData is raised, so a UIArena acting on the flag
        // finds the new list already in DataManager.
        UnitySingleton<DataManager>.Instance.arenaRankInfo = rankListMsg;
        UIArena.bUpdateData = true;
    }
    void OnArenaRankSelf(CmdInfo cmd)
    {
        MSGS2C_NEWARENA_BUYCOUNTRESULT buyCountResult = MySerializer.Deserialize<MSGS2C_NEWARENA_BUYCOUNTRESULT>(cmd.body);
    }
    void OnArenaSufferInfo(CmdInfo cmd)
    {
        MSGS2C_NEWARENA_SUFFERINFO sufferInfoMsg = MySerializer.Deserialize<MSGS2C_NEWARENA_SUFFERINFO>(cmd.body);
        // Same order as the rank list: data first, then UIArena_Top.bRefreshData.
        UnitySingleton<DataManager>.Instance.arenaSufferInfo = sufferInfoMsg;
        UIArena_Top.bRefreshData = true;
    }
    void OnArenaRecord(CmdInfo cmd)
    {
        MSGS2C_NEWARENA_RECORDLIST recordListMsg = MySerializer.Deserialize<MSGS2C_NEWARENA_RECORDLIST>(cmd.body);
        // The records go straight to the UIArena component through ShowRecord; if that UI is not
        // present the list is dropped.
        if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIArena) != null)
        {
            UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIArena).GetComponent<UIArena>().ShowRecord(recordListMsg);
        }
    }
    void OnArenaResult(CmdInfo cmd)
    {
        MSGS2C_NEWARENA_WARRESULT warResultMsg = MySerializer.Deserialize<MSGS2C_NEWARENA_WARRESULT>(cmd.body);
        // The result is stored before UIArenaResult is opened, so it is already in DataManager
        // when the UI is created.
        UnitySingleton<DataManager>.Instance.arenaResult = warResultMsg;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIArenaResult);
    }
    void OnArenaClearCD(CmdInfo cmd)
    {
    }
    void OnArenaReward(CmdInfo cmd)
    {
    }
    void OnGetReward(CmdInfo cmd)
    {
        // No payload is read; only the reward flag on UIArena is raised.
        UIArena.up_reward = true;
    }
    void OnArenaStatue(CmdInfo cmd)
    {
        // Rebuilds the arena statue in three steps. A fresh Player replaces any earlier
        // ArenaStatue, its fields are filled from an LZW-compressed record stream, and its model
        // is created last.
        MSGS2C_NEWARENA_SNAPDATA statueData = MySerializer.Deserialize<MSGS2C_NEWARENA_SNAPDATA>(cmd.body);
        UnitySingleton<PlayerManager>.Instance.ArenaStatue = new Player();
        UnitySingleton<PlayerManager>.Instance.CreateArenaStatue();
        //解压缩
        LZW.Instance.Init();
        // Init runs before the input is set, and both precede lzw_decode, which writes into
        // decode_data and reports the decoded length in outLen.
        LZW.Instance.SetEncoderData(statueData.data, (uint)statueData.num);
        int outLen;
        LZW.Instance.lzw_decode(decode_data, 524288, out outLen);
        //解析数据
        uint dataLen = (uint)Math.Max(0, Math.Min(outLen, decode_data.Length));
        // The stream starts with two 4-byte header values, so records begin at offset 8.
        uint offset = 0;
        uint unused_cnt = BitConverter.ToUInt32(decode_data, (int)offset);
        offset += 4;
        uint tag_num = BitConverter.ToUInt32(decode_data, (int)offset);
        offset += 4;
        uint info_len = 0;
        uint info_type = 0;
        // Each record is a 4-byte type, a 4-byte length and that many payload bytes; offset moves
        // past the header inside the loop and past the payload in the increment. Example: a record
        // at offset 8 with length 100 has its type read at 8 and its length at 12, bytes 16 to 115
        // are copied, and offset becomes 116. The loop continues while offset is below tag_num.
        for (; offset < tag_num; offset += info_len)
        {
            // Stops when fewer than 8 bytes remain for a record header; widening to ulong keeps
            // offset + 8 from wrapping around.
            if ((ulong)offset + 8 > dataLen)
                break;
            info_type = BitConverter.ToUInt32(decode_data, (int)offset);
            offset += 4;
            info_len = BitConverter.ToUInt32(decode_data, (int)offset);
            offset += 4;
            // A type value of 1000 ends parsing before its payload is read.
            if (info_type == 1000)
                break;
            // Compares info_len with the bytes remaining instead of adding it to offset, so a very
            // large length cannot overflow the sum; such a record ends parsing.
            if (info_len > dataLen - offset)
                break;
            // Each payload is copied into its own array, so the Player methods receive only that
            // record's bytes.
            byte[] tempByte = new byte[info_len];
            Array.Copy(decode_data, offset, tempByte, 0, info_len);
            // Only base properties and the equipment snapshot are applied; other record types are
            // stepped over by their length.
            switch ((ECBINARYDATAWITHCLIENT)info_type)
            {
                case ECBINARYDATAWITHCLIENT.ECB_BASEPROPERTY:
                    UnitySingleton<PlayerManager>.Instance.ArenaStatue.SetBaseInfo(tempByte);
                    break;
                case ECBINARYDATAWITHCLIENT.ECB_EQUIPMENTSNAPSHOT:
                    UnitySingleton<PlayerManager>.Instance.ArenaStatue.DeserializeEquipQuick(tempByte);
                    break;
                default:
                    break;
            }
        }
        // Looked up by byOccupation after all records have been applied; when no setting matches,
        // the rotation and action fields are not set here.
        StatueSetting statueInfo = OtherSetting.GetSatueInfo(UnitySingleton<PlayerManager>.Instance.ArenaStatue.byOccupation);
        if (statueInfo != null)
        {
            UnitySingleton<PlayerManager>.Instance.ArenaStatue.cRotation = Quaternion.Euler(new Vector3(0, statueInfo._Rotation, 0));
            UnitySingleton<PlayerManager>.Instance.ArenaStatue.statueAction = statueInfo._Action;
            UnitySingleton<PlayerManager>.Instance.ArenaStatue.statueActionTime = statueInfo._Time;
        }
        // CreateModel is the last step, after state, full HP and pose have been set on the statue.
        UnitySingleton<PlayerManager>.Instance.ArenaStatue.RState = RoleState.STATE_FIGHT;
        UnitySingleton<PlayerManager>.Instance.ArenaStatue.Hp = UnitySingleton<PlayerManager>.Instance.ArenaStatue.MaxHP;
        UnitySingleton<PlayerManager>.Instance.ArenaStatue.CreateModel();
    }

    /// <summary>
    /// Dispatches MSGS2C_THOUSAND by its named msgtype constants; unmatched values are ignored.
    /// </summary>
    void OnThousandTowerMsg(CmdInfo cmd)
    {
        MSGS2C_THOUSAND thousandMsg = MySerializer.Deserialize<MSGS2C_THOUSAND>(cmd.body);
        switch (thousandMsg.msgtype)
        {
            case MSGS2C_THOUSAND.CDKP_S2C_FIGHTRESULT://结束
                OnThousandEnd(cmd);
                break;
            case MSGS2C_THOUSAND.CDKP_S2C_NEXTLAYER://闯关开始
                OnStartThousand(cmd);
                break;
            case MSGS2C_THOUSAND.CDKP_S2C_RESET_RESULT://重置层数
                OnThousandResetMsg(cmd);
                break;
            case MSGS2C_THOUSAND.CDKP_S2C_RAIDS_RETURN://扫荡时间
                OnThousandSDTime(cmd);
                break;
            case MSGS2C_THOUSAND.CDKP_S2C_RAIDS_REWARDRESULT://领取奖励
                OnThousandSDMsg(cmd);
                break;
        }
    }

    void OnThousandSDMsg(CmdInfo cmd)
    {
        MSGS2C_THOUSAND_RAIDS_REWARDRESULT getReward = MySerializer.Deserialize<MSGS2C_THOUSAND_RAIDS_REWARDRESULT>(cmd.body);
        // The layer range is logged through LogError only when LOG.LogError is enabled.
        if (LOG.LogError)
            UnityEngine.Debug.LogError(getReward.beginlayer + "  end " + getReward.endlayer);
        // Compares the end layer with the number of configured tower entries. Example: with 30
        // entries, endlayer 30 calls ThousandRewardGet(1, 30), while endlayer 12 calls
        // ThousandRewardGet(0, 13) with the next layer number.
        if (getReward.endlayer == UnitySingleton<DataManager>.Instance.thousandConfig.towerInfo.Count)
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.ThousandRewardGet(1, getReward.endlayer);
        }
        else
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.ThousandRewardGet(0, getReward.endlayer + 1);
        }
    }

    void OnThousandSDTime(CmdInfo cmd)
    {
        MSGS2C_RIDES_RAIDSRETURN leaveTime = MySerializer.Deserialize<MSGS2C_RIDES_RAIDSRETURN>(cmd.body);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.StartThousandSaoDang(leaveTime.raidsenttime);
    }

    void OnThousandResetMsg(CmdInfo cmd)
    {
        // No payload is read; the reset is applied directly to MainPlayer.
        UnitySingleton<PlayerManager>.Instance.MainPlayer.ResetThousand();
    }

    void OnThousandEnd(CmdInfo cmd)
    {
        MSGS2C_RIDES_FIGHTRESULT fightEndMsg = MySerializer.Deserialize<MSGS2C_RIDES_FIGHTRESULT>(cmd.body);
        // Only result 1 records the current layer and isover flag; any other result still stores
        // the message for UIPassTower and opens the result UI.
        if (fightEndMsg.result == 1)
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.SetThousandPass(fightEndMsg.curlayer, fightEndMsg.isover);
        }
        UIPassTower.refreshInfo = fightEndMsg;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIPassThousandTower);
        // The room time display is cleared after the result UI is opened, whatever the result.
        UnitySingleton<UIManager>.Instance.ClearRoomTimeShow();
    }

    void OnStartThousand(CmdInfo cmd)
    {
        MSGS2C_RIDES_NEXTLAYER nextLayerMsg = MySerializer.Deserialize<MSGS2C_RIDES_NEXTLAYER>(cmd.body);
        ThousandSceneOperate.ThousandTowerFloor = nextLayerMsg.curLayer;
        // needeffect 1 turns on the scene animation and 0 turns on the floor display; any other
        // value leaves both off.
        ThousandSceneOperate.NeedPlaySceneAnimation = nextLayerMsg.needeffect == 1;
        ThousandSceneOperate.needshowFloor = nextLayerMsg.needeffect == 0;
    }

    /// <summary>
    /// Dispatches MSGS2C_FAMILY by msgsubtype. The cases are not in numeric order. Subtypes 9, 32,
    /// 37 and 51 have no case, so like any other unmatched value they do nothing, and 54 is matched
    /// but also does nothing.
    /// </summary>
    void OnTradeMsg(CmdInfo cmd)
    {
        MSGS2C_FAMILY tradeMsg = MySerializer.Deserialize<MSGS2C_FAMILY>(cmd.body);
        switch (tradeMsg.msgsubtype)
        {
            case 1://军团推荐
                OnGetRecommonTrade(cmd);
                break;
            case 2://本军团信息
                OnGetMyTraadeInfoMsg(cmd);
                break;
            case 3://军团成员信息
                OnTradeMembersMsg(cmd);
                break;
            case 4://修改职务返回
                OnUpdateOneMember(cmd);
                break;
            case 20://创建
                TradeCreate(cmd);
                break;
            case 5://有新申请
                TradeApplyList(cmd);
                break;
            case 6://一个申请的
                TradeOneApplyList(cmd);
                break;
            case 7://撤消
                OnTradeCensorDel(cmd);
                break;
            case 14://被移除军团
                OnDelTradeMmember(cmd);
                break;
            case 15://说明
                OnTradeNotcieMsg(cmd);
                break;
            case 18://军团日志
                OnTradeLogs(cmd);
                break;
            case 19://新日志
                OnTradeLogOne(cmd);
                break;
            case 10://解散
                OnTradeDestroy(cmd);
                break;
            case 21://加入
                OnJoinTrade(cmd);
                break;
            case 8://被邀请加入
                OnReciveTradeInvite(cmd);
                break;
            case 12://上线
                OnTradeMemberOn(cmd);
                break;
            case 13://下线
                OnTradeMenberOff(cmd);
                break;
            case 11://转让
                OnWantChangeTradeLeader(cmd);
                break;
            case 16://军团建设
                OnTradeBuildMsg(cmd);
                break;
            case 17://军团建设
                OnTradeBuildUpdate(cmd);
                break;
            case 22://回复请求
                OnReplyTradeList(cmd);
                break;
            case 23://贡献
                OnRefreshTradePay(cmd);
                break;
            case 24://科技
                OnGetTradeSkillInfo(cmd);
                break;
            case 25://升级
                OnTradeSkillUp(cmd);
                break;
            case 26://召集
                OnZhaojiMsg(cmd);
                break;
            case 27://酒会信息,通过酒会
                UpdateTradeWine(cmd);
                break;
            case 28://酒会结果
                TradeWindResult(cmd);
                break;
            case 29://骰子结果
                OnTradeDiceEnd(cmd);
                break;
            case 30://骰子奖励
                OnTradeDiceReward(cmd);
                break;
            case 31://骰子排行
                OnTDiceRank(cmd);
                break;
            case 38://从骰子活动阶段奖励
                // Some subtypes are handled inline by setting static flags, without reading a
                // payload.
                UITradeDice.StageRewardGet = true;
                break;
            case 33://军团每日奖励
                UIMyTrade.bRefreshDayReward = true;
                UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
                break;
            case 34://boss信息改变
                OnTOwnBoss(cmd);
                break;
            case 35://boss信息改变
                OnOpenTradeOwnBoss(cmd);
                break;
            case 36://boss信息改变
                OnOwnBossTime(cmd);
                break;
            case 39://军团外交
                OnTradeSocialMsg(cmd);
                break;
            case 40://结盟请求
                OnTradeAllianceRequest(cmd);
                break;
            case 41://改变外交状态
                OnUpdateTradeTotoalSocialMsg(cmd);
                break;
            case 42://结盟 解除改变
                UpdateAlliceMsg(cmd);
                break;
            case 43://增加仇敌
                OnAddTradeFoe(cmd);
                break;
            case 44://减少仇敌
                OnDelTradeFoe(cmd);
                break;
            case 45://进度条信息
                OnTradeVitalityInfo(cmd);
                break;
            case 46://任务完成
                OnTradeVitalityRech(cmd);
                break;
            case 47://达到阶段
                OnTradeVitalityStageReach(cmd);
                break;
            case 48://领取某一阶段奖励
                OnTradeVialityGet(cmd);
                break;
            case 49:
                OnTradeVialityUpdate(cmd);
                break;
            case 50:
                ClearTradeVitaLity();
                break;
            case 53:
                OnFamilyHuntState(cmd);
                break;
            case 52:
                OnFamilyRandomReward(cmd);
                break;
            case 54: //服务器无操作
                break;
            case 55:
                // Subtypes 55 and 56 hand the raw CmdInfo to UITradeDepot instead of a
                // deserialized message.
                UITradeDepot.SetData(cmd);
                break;
            case 56:
                UITradeDepot.SetDataUpdate(cmd);
                break;
            case 57:
                UITradeDepotGoods.up_data_info = true;
                break;
        }
    }

    void OnFamilyRandomReward(CmdInfo cmd)
    {
        MSGS2C_FAMILY_TURNTABLEQUEST randomMsg = MySerializer.Deserialize<MSGS2C_FAMILY_TURNTABLEQUEST>(cmd.body);
        // nFamilyExp is cast to int before it is stored, and the effect flag is set after it, so
        // ExpNum already holds the value when bePlayEffect becomes true.
        UIQuest.ExpNum = (int)randomMsg.nFamilyExp;
        UIQuest.bePlayEffect = true;
    }

    void OnFamilyHuntState(CmdInfo cmd)
    {
        MSGS2C_FAMILY_HUNT_STATUS familyHunt = MySerializer.Deserialize<MSGS2C_FAMILY_HUNT_STATUS>(cmd.body);
        // Hunt count and status are stored before CheckTradeBossTip runs; the red tips are
        // rechecked last whether or not UITrade is present.
        UnitySingleton<TradeManager>.Instance.SetHuntData(familyHunt.count, familyHunt.status);
        TradeManager.CheckTradeBossTip();
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITrade))
        {
            UITradeHuntBoss.refreshActiveData = true;
            UIMyTrade.bRefreshTradeBoss = true;
        }
        UnitySingleton<UIManager>.Instance.CheckAllRedTip();
    }

    void OnTradeVitalityInfo(CmdInfo cmd)
    {
        MSGS2C_FAMILY_VITALITY_LIST vitalityInfo = MySerializer.Deserialize<MSGS2C_FAMILY_VITALITY_LIST>(cmd.body);
        UnitySingleton<TradeManager>.Instance.SetVitalityData(vitalityInfo.data);
    }

    void OnTradeVitalityRech(CmdInfo cmd)
    {
        MSGS2C_FAMILY_VITALITY_REACH vitalityReach = MySerializer.Deserialize<MSGS2C_FAMILY_VITALITY_REACH>(cmd.body);
        // Reaching a task sets its status to 1 in TradeManager, and the same ID looks up the name
        // that is formatted into string 100299 for the tip.
        UnitySingleton<TradeManager>.Instance.UpdateVitality(vitalityReach.nVitalityID, 1);
        string name=UnitySingleton<DataManager>.Instance.GetDayVitalityName(vitalityReach.nVitalityID);
        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, string.Format(UnitySingleton<DataManager>.Instance.GetString(100299), name));
        // The point total comes from the message. The reward check then runs even if UITrade is
        // closed; only the refresh flag depends on UIisOpen.
        UnitySingleton<TradeManager>.Instance.CurGameVitality = vitalityReach.nCurPoint;
        UITradeTarget.CheckHaveDayVitalityReward();
        if (UnitySingleton<UIManager>.Instance.UIisOpen(UI_ID_NAME.UITrade))
        {
            UITradeTarget.bRefreshData = true;
        }
    }

    void OnTradeVitalityStageReach(CmdInfo cmd)
    {
        MSGS2C_FAMILY_VITALITY_STAGE_REACH vitalityStageReach = MySerializer.Deserialize<MSGS2C_FAMILY_VITALITY_STAGE_REACH>(cmd.body); 
        // Reaching a stage sets its entry to 0; claiming that stage in OnTradeVialityGet with
        // nType 1 later sets it to 1.
        UnitySingleton<TradeManager>.Instance.CurVitalityStage[vitalityStageReach.nStageID] = 0;
        UITradeTarget.CheckHaveDayVitalityReward();
        if (UnitySingleton<UIManager>.Instance.UIisOpen(UI_ID_NAME.UITrade))
        {
            UITradeTarget.bRefreshData = true;
        }
    }

    void OnTradeVialityGet(CmdInfo cmd)
    {
        MSGS2C_FAMILY_VITALITY_REWARD vitalityRewrdGet = MySerializer.Deserialize<MSGS2C_FAMILY_VITALITY_REWARD>(cmd.body);
        // nType 0 sets the task's status to 2, and nType 1 sets the stage entry to 1. Any other
        // nType changes no data but still reruns the check and refresh.
        if (vitalityRewrdGet.nType == 0)
        {
            UnitySingleton<TradeManager>.Instance.UpdateVitality(vitalityRewrdGet.nVitalityID, 2);
        }
        else if (vitalityRewrdGet.nType == 1)
        {
            UnitySingleton<TradeManager>.Instance.CurVitalityStage[vitalityRewrdGet.nVitalityID] = 1;
        }
        UITradeTarget.CheckHaveDayVitalityReward();
        if (UnitySingleton<UIManager>.Instance.UIisOpen(UI_ID_NAME.UITrade))
        {
            UITradeTarget.bRefreshData = true;
        }
    }

    void OnTradeVialityUpdate(CmdInfo cmd)
    {
        MSGS2C_FAMILY_VITALITY_REFRESH vitalityupdate = MySerializer.Deserialize<MSGS2C_FAMILY_VITALITY_REFRESH>(cmd.body);
        // Only one task's current value is replaced; the same check-then-flag sequence as the
        // other vitality handlers follows.
        UnitySingleton<TradeManager>.Instance.UpdateVitalityDo(vitalityupdate.nVitalityID, vitalityupdate.nCurVal);
        UITradeTarget.CheckHaveDayVitalityReward();
        if (UnitySingleton<UIManager>.Instance.UIisOpen(UI_ID_NAME.UITrade))
        {
            UITradeTarget.bRefreshData = true;
        }
    }

    void ClearTradeVitaLity()
    {
        // No payload is read for this subtype; TradeManager resets its vitality data, then the
        // reward check and refresh follow.
        UnitySingleton<TradeManager>.Instance.ResetVitality();
        UITradeTarget.CheckHaveDayVitalityReward();
        if (UnitySingleton<UIManager>.Instance.UIisOpen(UI_ID_NAME.UITrade))
        {
            UITradeTarget.bRefreshData = true;
        }
    }

    void OnDelTradeFoe(CmdInfo cmd)
    {
        // Removal reads the same MSGS2C_FAMILY_ADD_ENMITY layout as adding; only the TradeManager
        // call differs.
        MSGS2C_FAMILY_ADD_ENMITY dleEnmity = MySerializer.Deserialize<MSGS2C_FAMILY_ADD_ENMITY>(cmd.body);
        UnitySingleton<TradeManager>.Instance.DelTradeFoe(dleEnmity.familyid);
        // After the foe list changes, PlayerManager is asked to update players by that family id,
        // as in the other relation handlers.
        UnitySingleton<PlayerManager>.Instance.UpdateAllPlayerByTradeID(dleEnmity.familyid);
    }

    void OnAddTradeFoe(CmdInfo cmd)
    {
        MSGS2C_FAMILY_ADD_ENMITY addEnmity = MySerializer.Deserialize<MSGS2C_FAMILY_ADD_ENMITY>(cmd.body);
        UnitySingleton<TradeManager>.Instance.AddTradeFoe(addEnmity.familyid);
        UnitySingleton<PlayerManager>.Instance.UpdateAllPlayerByTradeID(addEnmity.familyid);
    }

    void OnUpdateTradeTotoalSocialMsg(CmdInfo cmd)
    {
        MSGS2C_FAMILY_RELATION relationMsg = MySerializer.Deserialize<MSGS2C_FAMILY_RELATION>(cmd.body);
        // The whole relation message goes to TradeManager, but only alliancefamilyid is used for
        // the player update.
        UnitySingleton<TradeManager>.Instance.UpdateAllTradeSocial(relationMsg);
        UnitySingleton<PlayerManager>.Instance.UpdateAllPlayerByTradeID(relationMsg.alliancefamilyid);
    }

    void UpdateAlliceMsg(CmdInfo cmd)
    {
        MSGS2C_FAMILY_ALLIANCEINFO allincceInfo = MySerializer.Deserialize<MSGS2C_FAMILY_ALLIANCEINFO>(cmd.body);
        // Both ids are stored in TradeManager before the player update for alliancefamilyid.
        UnitySingleton<TradeManager>.Instance.UpdateAllianceInfo(allincceInfo.alliancefamilyid, allincceInfo.allianceid);
        UnitySingleton<PlayerManager>.Instance.UpdateAllPlayerByTradeID(allincceInfo.alliancefamilyid);
    }
    //你被邀请结盟
    void OnTradeAllianceRequest(CmdInfo cmd)
    {
        MSGS2C_FAMILY_APPLY_ALLIANCE inviteMsg = MySerializer.Deserialize<MSGS2C_FAMILY_APPLY_ALLIANCE>(cmd.body);
        // No prompt is shown when no alliance cost is available. Otherwise string 102105 is filled
        // with the inviting family name, the price and the currency name, and srcfamilyid is
        // passed along with MessageDisposType.TradeAlliance.
        TradeSocialCostInfo costInfo = UnitySingleton<TradeManager>.Instance.GetAliianceCost(); 
        if (costInfo != null)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, string.Format(UnitySingleton<DataManager>.Instance.GetString(102105), inviteMsg.srcfamilyname,
            costInfo.Price, GameCurrency.GetCurrencyName(costInfo.PriceType)), MessageDisposType.TradeAlliance, null, inviteMsg.srcfamilyid);
        }
    }

    void OnTradeSocialMsg(CmdInfo cmd)
    {
        MSGS2C_FAMILY_ALLLIST socialListMsg = MySerializer.Deserialize<MSGS2C_FAMILY_ALLLIST>(cmd.body);
        UnitySingleton<TradeManager>.Instance.SetTradeSocialInfo(socialListMsg);
        // Social data is always stored; the refresh flag is raised only while UITrade is present.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITrade))
        {
            UIMyTrade.bRefreshSocialData = true;
        }
    }

    void OnTOwnBoss(CmdInfo cmd)
    {
        MSGS2C_FAMILY_HUNT_TOTALSTATE totatBossStateMsg = MySerializer.Deserialize<MSGS2C_FAMILY_HUNT_TOTALSTATE>(cmd.body);
        UnitySingleton<TradeManager>.Instance.ownBossID = totatBossStateMsg.id;
        // An id of 0 closes UIOwnBossScore. ownBossID is stored first in both cases, and red tips
        // refresh every time.
        if (totatBossStateMsg.id == 0)
        {
            UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIOwnBossScore);
        }
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }

    void OnOwnBossTime(CmdInfo cmd)
    {
        MSGS2C_FAMILY_HUNT_STARTTIME stateMsg = MySerializer.Deserialize<MSGS2C_FAMILY_HUNT_STARTTIME>(cmd.body);
        // The start time is stored before UIOwnBossScore is opened.
        UnitySingleton<TradeManager>.Instance.ownBossSTime = stateMsg.starttime;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIOwnBossScore);
    }

    void OnOpenTradeOwnBoss(CmdInfo cmd)
    {
        MSGS2C_FAMILY_HUNT_OPEN stateMsg = MySerializer.Deserialize<MSGS2C_FAMILY_HUNT_OPEN>(cmd.body);
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIOwnBoss);
    }

    void OnTDiceRank(CmdInfo cmd)
    {
    }

    void OnTradeDiceReward(CmdInfo cmd)
    {
        MSG_LOGIC2C_FAMILYDICE_SCOREINFO scoreMsg = MySerializer.Deserialize<MSG_LOGIC2C_FAMILYDICE_SCOREINFO>(cmd.body);
        // The dice score here and the dice result below are stored on UITradeDice static fields
        // without checking that the UI exists.
        UITradeDice.diceSore = scoreMsg;
    }

    void OnTradeDiceEnd(CmdInfo cmd)
    {
        MSGS2C_FAMILY_DICE diceMsg = MySerializer.Deserialize<MSGS2C_FAMILY_DICE>(cmd.body);
        UITradeDice.diceResultmsg= diceMsg;
    }

    void UpdateTradeWine(CmdInfo cmd)
    {
        MSGS2C_FAMILY_WINEDATA upMsg = MySerializer.Deserialize<MSGS2C_FAMILY_WINEDATA>(cmd.body);
        // The wine data is stored before ShowCocktailParty(true). TradeWindResult instead calls
        // ShowCocktailParty(false) and stores its result before opening the result UI.
        UICocktailParty.upMsg = upMsg;
        UnitySingleton<UIManager>.Instance.ShowCocktailParty(true);
    }
    void TradeWindResult(CmdInfo cmd)
    {
        MSGS2C_FAMILY_WINERESULT wineResultMsg = MySerializer.Deserialize<MSGS2C_FAMILY_WINERESULT>(cmd.body);
        UnitySingleton<UIManager>.Instance.ShowCocktailParty(false);
        UICocktailPartyResult.resultMsg = wineResultMsg;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UICocktailPartyResult);
    }
}
