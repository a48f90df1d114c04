/*
 * Looks up static game configuration loaded from assets (forging, suits, teams, invitations,
 * adventure NPCs, carriages, stronger guides, fight-power comparison, battlefields and
 * achievements) and keeps the player's runtime invitation and social state. Each Load method casts
 * a loaded Unity object to its config type and stores it in a field. The getters then scan those
 * configs linearly and usually return the first match, or null, zero or an empty string when
 * nothing matches. Achievement loading also builds three lookup dictionaries and running totals,
 * which the achievement getters and the red-dot check read. The friend, temporary, foe and black
 * lists are shared mutable lists that the add, delete, update, sort and query methods edit in
 * place, often setting static UI flags so views refresh; ClearPlayerData resets this state
 * together with many other classes' cached data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// 数据管理
/// </summary>
public partial class DataManager : UnitySingleton<DataManager>, IManager
{

    //锻冶 ---------------------------------------

    /// <summary>
    /// 获得装备属性名
    /// </summary>
    public string GetFEleString(int element)
    {
        // Linear scan of the element list; the first entry whose ID equals element wins, and its
        // StringID is turned into text through GetString.
        for (int i = 0; i < forgingConfig.elementList.Count; i++)
        {
            if (forgingConfig.elementList[i].ID == element)
            {
                return GetString(forgingConfig.elementList[i].StringID);
            }
        }
        // When no entry matches, the result is an empty string rather than null, so callers can
        // display it directly.
        return string.Empty;
    }

    /// <summary>
    /// 获得装备部位名
    /// </summary>
    public string GetEquipPosStringID(int pos)
    {
        // Only positions 1 through 12 are accepted, and they map to consecutive string IDs
        // starting at 501250. Position 1 reads 501250, position 3 reads 501252 and position 12
        // reads 501261; 0, negatives and 13 or more give an empty string.
        if (pos > 0 && pos < 13)
        {
            return UnitySingleton<DataManager>.Instance.GetString(501250 + pos - 1);
        }
        return string.Empty;
    }

    /// <summary>
    /// 获得武器的激活位置（锻冶）
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public int ForgingActivation(int pos)
    {
        // Returns the ActPos of the first activation entry whose Pos matches, and 0 when no entry
        // matches.
        for (int i = 0; i < forgingConfig.activationList.Count; i++)
        {
            if (forgingConfig.activationList[i].Pos == pos)
            {
                return forgingConfig.activationList[i].ActPos;
            }
        }
        return 0;
    }

    //套装系统 -------------------------------
    private void LoadSuitConfig(UnityEngine.Object text)
    {
        // The as cast yields null if the asset is not an XMLSuit. In that case each suit getter
        // below throws a NullReferenceException when it dereferences MySuitConfig.
        MySuitConfig = text as XMLSuit;
    }

    /// <summary>
    /// 根据ID获取套装配置
    /// </summary>
    public SuitInfo GetSuitInfoByID(int id)
    {
        // The suit getters forward straight to the config object, so their lookup rules and
        // not-found results are the config's own.
        return MySuitConfig.GetSuitInfoByID(id);
    }

    /// <summary>
    /// 获取部位物品消耗
    /// </summary>
    public SuitPosCostStuff GetSuitPosStuff(int sType, int pos)
    {
        return MySuitConfig.GetSuitPosStuff(sType, pos);
    }

    /// <summary>
    /// 根据套装类型，类型（外观、属性），步骤，获取消耗
    /// </summary>
    public SuitStepCost GetSuitCost(int sType, int type, int step)
    {
        return MySuitConfig.GetSuitCost(sType, type, step);
    }

    /// <summary>
    /// 某个部位的装备是否能用来制作这个套装
    /// </summary>
    public bool EquipPosCanMakeSuit(int sType, int suitPos)
    {
        return MySuitConfig.EquipPosCanMakeSuit(sType, suitPos);
    }

    //组队 -------------------------------------
    private void LoadTeamConfig(UnityEngine.Object text)
    {
        // Same cast-and-store pattern as the suit loader; the team getters below all dereference
        // MyTeamConfig.
        MyTeamConfig = text as XMLTeam;
    }

    /// <summary>
    /// 根据玩家等级获取当前可用队伍类型List
    /// </summary>
    public List<TeamTargetInfo> GetTeamListByLv()
    {
        // The level is read from the main player at call time, so the returned list follows the
        // player's current level.
        return MyTeamConfig.TeamInfoByLv(UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel);
    }

    /// <summary>
    /// 根据房间类型获取队伍类型
    /// </summary>
    public TeamTargetInfo GetTeamInfoByType(int type)
    {
        return MyTeamConfig.TeamInfoByType(type);
    }

    /// <summary>
    /// 获取开服组队最低等级
    /// </summary>
    public int GetTeamSysMinLv()
    {
        return MyTeamConfig.MinLevelSys;
    }

    /// <summary>
    /// 获取开服组队最高等级
    /// </summary>
    public int GetTeamSysMaxLv()
    {
        return MyTeamConfig.MaxLevelSys;
    }

    /// <summary>
    /// /根据房间类型code获取队伍类型
    /// </summary>
    public TeamTargetInfo GetTeamInfoByRoomIndex(int RoomIndex)
    {
        return MyTeamConfig.TeamInfoByRoomIndex(RoomIndex);
    }

    //好友邀请系统 --------------------------

    private void LoadInvitation(UnityEngine.Object text)
    {
        // Same cast-and-store pattern; GetInvitationSet dereferences invitationConfig.list.
        invitationConfig = text as InvitationConfig;
    }
    /// <summary>
    /// 获取邀请对应配置
    /// </summary>
    public InvitationSet GetInvitationSet(int type)
    {
        // Returns the first entry whose ScriptEnum equals type. On a miss it logs (when
        // LOG.LogError is on) and returns null, so callers must check the result.
        for (int i = 0; i < invitationConfig.list.Count; i++)
        {
            if (invitationConfig.list[i].ScriptEnum == type)
            {
                return invitationConfig.list[i];
            }
        }
        if (LOG.LogError)
        {
            Debug.LogError("好友邀请配置未找到ScriptEnum :" + type);
        }
        return null;
    }
    /// <summary>
    /// 更新输入数据
    /// </summary>
    public void SetInvitationInfo(InvitationInfo[] data)
    {
        // Merges a server batch into two per-type tables: invitationValueList maps type to index
        // to count, and invitationRewardList maps type to the list of indices recorded as
        // rewarded.
        for (int i = 0; i < data.Length; i++)
        {
            // Only positive values are stored. An incoming value of 0 leaves the previous count
            // unchanged instead of resetting it; for example, an existing [2][5] of 3 stays 3.
            if (data[i].nInviteVal > 0)
            {
                if (invitationValueList.ContainsKey(data[i].nInviteType))
                {
                    if (invitationValueList[data[i].nInviteType].ContainsKey(data[i].nInviteIdx))
                    {
                        // An existing index has its count overwritten by the new value, not added
                        // to it.
                        invitationValueList[data[i].nInviteType][data[i].nInviteIdx] = data[i].nInviteVal;
                    }
                    else
                    {
                        invitationValueList[data[i].nInviteType].Add(data[i].nInviteIdx, data[i].nInviteVal);
                    }
                }
                else
                {
                    Dictionary<int, int> invv = new Dictionary<int, int>();
                    invv.Add(data[i].nInviteIdx, data[i].nInviteVal);
                    invitationValueList.Add(data[i].nInviteType, invv);
                }
            }
            // Any positive nReward appends the index to the type's list without looking for an
            // existing copy; GetinvitationReward only asks whether the index appears at all.
            if (data[i].nReward > 0)
            {
                if (invitationRewardList.ContainsKey(data[i].nInviteType))
                {
                    invitationRewardList[data[i].nInviteType].Add(data[i].nInviteIdx);
                }
                else
                {
                    List<int> invv = new List<int>();
                    invv.Add(data[i].nInviteIdx);
                    invitationRewardList.Add(data[i].nInviteType, invv);
                }
            }
        }
    }

    /// <summary>
    /// Records one index as rewarded for the type, creating the type's list on first use.
    /// </summary>
    public void UpdateInvitationReward(int type, int idx)
    {
        if (invitationRewardList.ContainsKey(type))
        {
            invitationRewardList[type].Add(idx);
        }
        else
        {
            List<int> invv = new List<int>();
            invv.Add(idx);
            invitationRewardList.Add(type, invv);
        }
    }

    /// <summary>
    /// Unlike SetInvitationInfo, stores the value as given, including zero or negative values,
    /// creating the inner dictionary on first use.
    /// </summary>
    public void UpdateInvitationValue(int type,int idx,int value)
    {
        if (invitationValueList.ContainsKey(type))
        {
            if (invitationValueList[type].ContainsKey(idx))
            {
                invitationValueList[type][idx] = value;
            }
            else
            {
                invitationValueList[type].Add(idx,value);
            }
        }
        else
        {
            Dictionary<int,int> invv = new Dictionary<int, int>();
            invv.Add(idx, value);
            invitationValueList.Add(type, invv);
        }
    }
    /// <summary>
    /// 获取奖励状态 0 未记录 1 已记录
    /// </summary>
    public int GetinvitationReward(int type, int idx)
    {
        // Returns 1 as soon as idx is found in the type's list, and 0 when either the type or the
        // index is missing.
        if(invitationRewardList.ContainsKey(type))
        {
            for(int i = 0;i < invitationRewardList[type].Count;i++)
            {
                if(invitationRewardList[type][i] == idx)
                {
                    return 1;
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取次数信息
    /// </summary>
    public int GetinvitationValue(int type, int idx)
    {
        // A missing type or index reads as 0, which cannot be told apart from a stored zero.
        if(invitationValueList.ContainsKey(type))
        {
            if(invitationValueList[type].ContainsKey(idx))
            {
                return invitationValueList[type][idx];
            }
        }
        return 0;
    }

    //奇遇任务系统 ----------------------------------
    private void LoadAdventure(UnityEngine.Object text)
    {
        // Same cast-and-store pattern; all adventure lookups below read adventureConfig.NpcList.
        adventureConfig = text as AdventureConfig;
    }

    /// <summary>
    /// 获取对应id奇遇npc数据
    /// </summary>
    public AdventureNPC GetAdventureNPC(int id)
    {
        // Returns the first NPC whose id matches; on a miss it logs and returns null.
        for (int i = 0; i < adventureConfig.NpcList.Count; i++)
        {
            if (adventureConfig.NpcList[i].id == id)
            {
                return adventureConfig.NpcList[i];
            }
        }
        if (LOG.LogError)
        {
            Debug.LogError("奇遇任务配置未找到NPC ID :" + id);
        }
        return null;
    }

    /// <summary>
    /// 获取对应等级奇遇NPC数据
    /// </summary>
    public AdventureNPC GetAdventureNPCByLv(int lv)
    {
        // Requires levellimit to equal lv exactly, with no range test, and returns null without
        // logging on a miss.
        for (int i = 0; i < adventureConfig.NpcList.Count; i++)
        {
            if (adventureConfig.NpcList[i].levellimit == lv)
            {
                return adventureConfig.NpcList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 奇遇任务是否存在
    /// </summary>
    public bool AdventureOpen(int lv)
    {
        // Uses the same exact-match test as GetAdventureNPCByLv, so it returns true exactly when
        // that method would return a non-null NPC.
        for (int i = 0; i < adventureConfig.NpcList.Count; i++)
        {
            if (adventureConfig.NpcList[i].levellimit == lv)
            {
                return true;
            }
        }
        return false;
    }

    //镖车系统 -------------------------
    private void LoadCarriage(UnityEngine.Object text)
    {
        carriageConfig = text as CarriageConfig;
    }

    /// <summary>
    /// 计算当前采集获得经验/绑金数
    /// type 镖车类型
    /// lvl  玩家当前等级
    /// etype 1 经验 2 绑金
    /// </summary>
    public ulong GetCarriageExp(int type, int lvl, int etype)
    {
        // Accumulates in a float; the final ulong cast drops any fraction.
        float rewardValue = 0;
        // For every carriage entry of the given type, it finds the level row equal to lvl and
        // multiplies ratio by base. The break leaves only the inner loop, so a later carriage
        // entry with the same type overwrites the earlier result.
        for (int i = 0; i < carriageConfig.carriageList.Count; i++)
        {
            if (carriageConfig.carriageList[i].Type == type)
            {
                for (int j = 0; j < carriageConfig.LevelList.Count; j++)
                {
                    if (carriageConfig.LevelList[j].Level == lvl)
                    {
                        // etype 1 selects experience, and any other value, not only 2, takes the
                        // gold branch. Example: ExpRatio 1.5 and BaseExp 1000 give 1500, while a
                        // product of 1499.7 returns 1499.
                        if (etype == 1)
                        {
                            rewardValue = carriageConfig.carriageList[i].ExpRatio * carriageConfig.LevelList[j].BaseExp;
                            break;
                        }
                        else
                        {
                            rewardValue = carriageConfig.carriageList[i].GoldRatio * carriageConfig.LevelList[j].BaseGold;
                            break;
                        }
                    }
                }
            }
        }
        // With no matching type or level row, rewardValue stays 0 and 0 is returned.
        return (ulong)rewardValue;
    }

    public string GetCarriageName(int type)
    {
        string name = string.Empty;
        // There is no break, so if several entries share the type, the last one's name is
        // returned; the result is an empty string when none match.
        for (int i = 0; i < carriageConfig.carriageList.Count; i++)
        {
            if (carriageConfig.carriageList[i].Type == type)
            {
                name = GetString(carriageConfig.carriageList[i].StringID);
            }
        }
        return name;
    }

    /// <summary>
    /// 获取等级对应的宝石图标
    /// </summary>
    public CarriageGem GetCarriageGem(int lvl)
    {
        for (int i = 0; i < carriageConfig.gemList.Count; i++)
        {
            // Bounds are inclusive and the first range containing lvl wins, so list order decides
            // between overlapping ranges. Example: MinLv 1 and MaxLv 50 match both lvl 1 and lvl
            // 50.
            if (lvl >= carriageConfig.gemList[i].MinLv && lvl <= carriageConfig.gemList[i].MaxLv)
            {
                return carriageConfig.gemList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 获取当前刷新次数的数据
    /// </summary>
    public CarriageRefreshCount GetCarriageRefresh(int count)
    {
        // Matches the refresh count exactly; on a miss it logs and returns null.
        for (int i = 0; i < carriageConfig.refreshInfo.countList.Count; i++)
        {
            if (count == carriageConfig.refreshInfo.countList[i].count)
            {
                return carriageConfig.refreshInfo.countList[i];
            }
        }
        if (LOG.LogError)
        {
            Debug.LogError("当前刷新次数配置未找到 :" + count);
        }
        return null;
    }
    //变强宝典 ----------------------------------------------

    private void LoadStrongerConfig(UnityEngine.Object text)
    {
        strongerConfig = text as StrongerConfig;
    }

    /// <summary>
    /// 根据等级和目录id获取可以显示的变强宝典menu
    /// </summary>
    public List<StrongerMenu> getStrongMenueByType(int type)
    {
        // A new list is built on each call, so callers may modify it without touching the config.
        List<StrongerMenu> markMenus = new List<StrongerMenu>();
        int lv = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;
        int occ = UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation;
        for (int i = 0; i < strongerConfig.strongs.Count; i++)
        {
            // An entry is kept when its ListType equals type and the player's level is at least
            // its Level. OccLinmit 0 means any occupation; any other value must equal the main
            // player's occupation.
            if (strongerConfig.strongs[i].ListType == type && lv >= strongerConfig.strongs[i].Level)
            {
                if (strongerConfig.strongs[i].OccLinmit == 0 || strongerConfig.strongs[i].OccLinmit == occ)
                {
                    markMenus.Add(strongerConfig.strongs[i]);
                }
            }
        }

        return markMenus;
    }


    //变强详情 ------------------------------
    private void LoadStrongerDetail(UnityEngine.Object text)
    {
        strongDetailConfig = text as StrongerDetail;
    }
    /// <summary>
    /// 获取变强详情信息
    /// </summary>
    public StrongDetailInfo GetStrongerDetailByLv(int Level)
    {
        // Compares each entry's ID with the Level argument and returns the first match, or null.
        for (int i = 0; i < strongDetailConfig.strongInfo.Count; i++)
        {
            if (strongDetailConfig.strongInfo[i].ID == Level)
            {
                return strongDetailConfig.strongInfo[i];
            }
        }
        return null;
    }

    //战力对比系统 ---------------------------
    private void LoadFightPowerConfig(UnityEngine.Object text)
    {
        fightPowerConfig = text as XMLFightPowerConfig;
    }
    public List<CompareFightType> GetCompareFightTypeByID(int occ, int num)
    {
        List<CompareFightType> cFightList = new List<CompareFightType>();
        // The occupation comes from PlayerManager's CheckPlayer rather than MainPlayer, so the
        // filter follows the player being inspected.
        int myOcc = UnitySingleton<PlayerManager>.Instance.CheckPlayer.byOccupation;
        
        // Keeps entries whose num matches and whose occ is 0 or equals that occupation, in config
        // order, in a new list.
        for (int i = 0; i < fightPowerConfig.cFightInfo.Count; i++)
        {
            if (fightPowerConfig.cFightInfo[i].num == num)
            {
                if (fightPowerConfig.cFightInfo[i].occ == 0 || fightPowerConfig.cFightInfo[i].occ == myOcc)
                {
                    cFightList.Add(fightPowerConfig.cFightInfo[i]);
                }
            }
        }
        return cFightList;
    }

    //战场系统 -----------------------------------------
    private void LoadBattle(UnityEngine.Object text)
    {
        battleConfig = text as BattleConfig;
    }

    /// <summary>
    /// 根据战场mapid获取战场信息
    /// </summary>
    public BattleInfo GetBattleInfoByMapID(int mapid)
    {
        // Returns the first battle whose mapid matches; on a miss it logs and returns null.
        for (int i = 0; i < battleConfig.list.Count; i++)
        {
            if (battleConfig.list[i].mapid == mapid)
            {
                return battleConfig.list[i];
            }
        }
        if (LOG.LogError)
        {
            Debug.LogError("未找到战场信息 ID:" + mapid);
        }
        return null;
    }

    /// <summary>
    /// 获取战场功勋奖励
    /// </summary>
    public BattleLvSetList GetBattleExpolitReward(int lv)
    {
        // Uses inclusive minlevel and maxlevel bounds and returns the first match. Example:
        // minlevel 30 and maxlevel 39 cover both lv 30 and lv 39.
        for (int i = 0; i < battleConfig.LvlSet.list.Count; i++)
        {
            if (battleConfig.LvlSet.list[i].minlevel <= lv &&
                battleConfig.LvlSet.list[i].maxlevel >= lv)
            {
                return battleConfig.LvlSet.list[i];
            }
        }
        if (LOG.LogError)
        {
            Debug.LogError("未找到战场功勋奖励 等级:" + lv);
        }
        return null;
    }

    /// <summary>
    /// 获取战场资源信息
    /// </summary>
    public BattleResourceInfo GetBattleResInfo(int mapid)
    {
        // Performs the same search as GetBattleInfoByMapID but returns ResourcePos, so a found
        // battle whose ResourcePos is null also yields null, without a log.
        for (int i = 0; i < battleConfig.list.Count; i++)
        {
            if (battleConfig.list[i].mapid == mapid)
            {
                return battleConfig.list[i].ResourcePos;
            }
        }
        if (LOG.LogError)
        {
            Debug.LogError("未找到战场的资源信息 mapid:" + mapid);
        }
        return null;
    }
    //成就系统 ----------------------------

    private void LoadAchievement(UnityEngine.Object text)
    {
        // Builds three indexes: achieve maps achievement type to attain type to list; achieveList
        // maps ScriptEnum to its AchieveList; and queueList maps ScriptEnum to queue Idx to queue
        // entry.
        achieveConfig = text as AchievementConfig;
        for (int i = 0; i < achieveConfig.achievementList.Count; i++)
        {
            int a = achieveConfig.achievementList[i].type;
            // Points are added before the duplicate-type check. As a result, achieveTotalPoint
            // sums every entry in achievementList, including entries whose type was already seen
            // and is otherwise skipped.
            achieveTotalPoint += achieveConfig.achievementList[i].Point;
            // Only the first entry of each achievement type is indexed; a later entry with the
            // same type is only logged.
            if (!achieve.ContainsKey(a))
            {
                achieve.Add(a, new Dictionary<int, List<AchieveList>>());
                
                for (int j = 0; j < achieveConfig.achievementList[i].attainList.Count; j++)
                {
                    int b = achieveConfig.achievementList[i].attainList[j].type;
                    if (!achieve[a].ContainsKey(b))
                    {
                        // The first attain list per attain type is kept. A duplicate is logged,
                        // but its achievements are still indexed by the loop below.
                        achieve[a].Add(b, achieveConfig.achievementList[i].attainList[j].achieveList);
                    }
                    else
                    {
                        if (LOG.LogError)
                        {
                            Debug.LogError("成就表Attain type重复: Achieve:" + achieveConfig.achievementList[i].type + "attain:" + achieveConfig.achievementList[i].attainList[j].type);
                        }
                    }
                    for (int k = 0; k < achieveConfig.achievementList[i].attainList[j].achieveList.Count; k++)
                    {
                        int c = achieveConfig.achievementList[i].attainList[j].achieveList[k].ScriptEnum;
                        // The first AchieveList per ScriptEnum is kept and stamped with its parent
                        // achievement and attain types, so callers of GetAchieveList can trace it
                        // back.
                        if (!achieveList.ContainsKey(c))
                        {
                            AchieveList d = achieveConfig.achievementList[i].attainList[j].achieveList[k];
                            d.AchieveSetType = a;
                            d.AttaintListType = b;
                            achieveList.Add(c, d);
                        }

                        // An existing ScriptEnum logs a duplicate but reuses the same inner
                        // dictionary, so queue entries from both places merge under one key.
                        if (!queueList.ContainsKey(c))
                        {
                            queueList.Add(c, new Dictionary<int, AchievementQueue>());
                        }
                        else
                        {
                            if (LOG.LogError)
                            {
                                Debug.LogError("成就表scriptIdx重复, scriptIdx:" + c);
                            }
                        }
                        for (int l = 0; l < achieveConfig.achievementList[i].attainList[j].achieveList[k].queue.Count; l++)
                        {
                            int d = achieveConfig.achievementList[i].attainList[j].achieveList[k].queue[l].Idx;
                            AchievementQueue ach = achieveConfig.achievementList[i].attainList[j].achieveList[k].queue[l];
                            // Each queue entry is stamped in place with its ScriptEnum and parent
                            // types; GetTypeAndPoint and GetReachRed read these stamped fields.
                            ach.ScriptEnum = achieveConfig.achievementList[i].attainList[j].achieveList[k].ScriptEnum;
                            ach.AchieveSetType = a;
                            ach.AttaintListType = b;
                            // The first queue entry per Idx wins within a ScriptEnum.
                            if (!queueList[c].ContainsKey(d))
                            {
                                queueList[c].Add(d, ach);

                            }
                            else
                            {
                                if (LOG.LogError)
                                {
                                    Debug.LogError("成就表queueid重复, scriptIdx:" + c + " queueid:" + d);
                                }
                            }
                            // The counter rises for every queue entry visited, whether or not it
                            // was added, so duplicates are counted too.
                            achieveTotalNum++;
                        }
                    }
                }
            }
            else
            {
                if (LOG.LogError)
                {
                    Debug.LogError("成就表Achieve type重复:" + achieveConfig.achievementList[i].type);
                }
            }
        }
    }
    /// <summary>
    /// 获取成就类型点数
    /// </summary>
    /// <param name="aType"></param>
    /// <returns></returns>
    public int GetAhieveTypePoint(int aType)
    {
        // Type 1 returns the grand total gathered in LoadAchievement instead of any single entry's
        // Point.
        if (aType == 1)
        {
            return achieveTotalPoint;
        }
        // Other types return the Point of the first entry with that type, or 0 if none exists.
        for (int i = 0; i < achieveConfig.achievementList.Count; i++)
        {
            if (achieveConfig.achievementList[i].type == aType)
            {
                return achieveConfig.achievementList[i].Point;
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取成就List
    /// </summary>
    /// <param name="type1"></param>
    /// <param name="type2"></param>
    /// <returns></returns>
    public List<AchieveList> GetAchievement(int type1, int type2)
    {
        // Two-level lookup; each missing level is logged separately and the method returns null.
        if (achieve.ContainsKey(type1))
        {
            if (achieve[type1].ContainsKey(type2))
            {
                return achieve[type1][type2];
            }
            else
            {
                if (LOG.LogError)
                {
                    Debug.LogError("成就表Not Find AttainType:" + type2 + "   in AchieveType:" + type1);
                }
            }
        }
        else
        {
            if (LOG.LogError)
            {
                Debug.LogError("成就表Not Find AchieveType:" + type1);
            }
        }
        return null;
    }
    /// <summary>
    /// Both outputs default to 0, so callers get zeros when the pair is missing.
    /// </summary>
    public void GetTypeAndPoint(int scriptIdx, int queueId, out int achieveType, out int achievePoint)
    {
        achieveType = 0;
        achievePoint = 0;
        if (queueList.ContainsKey(scriptIdx) && queueList[scriptIdx].ContainsKey(queueId))
        {
            achieveType = queueList[scriptIdx][queueId].AchieveSetType;
            achievePoint = queueList[scriptIdx][queueId].Point;
        }
        else
        {
            if (LOG.LogError)
            {
                Debug.LogError("未找到成就: scriptIdx:" + scriptIdx + "  queueId" + queueId);
            }
        }
    }

    public AchieveList GetAchieveList(int scriptIdx)
    {
        // Looks up the first AchieveList stored for this ScriptEnum by LoadAchievement; a miss
        // logs and returns null.
        if (achieveList.ContainsKey(scriptIdx))
        {
            return achieveList[scriptIdx];
        }
        else
        {
            if (LOG.LogError)
            {
                Debug.LogError("未找到成就: scriptIdx:" + scriptIdx);
            }
        }
        return null;
    }
    public AchievementQueue GetAchieveQueue(int scriptIdx, int queueId)
    {
        // Shared lookup used repeatedly by GetReachRed; a miss logs and returns null.
        if (queueList.ContainsKey(scriptIdx) && queueList[scriptIdx].ContainsKey(queueId))
        {
            return queueList[scriptIdx][queueId];
        }
        else
        {
            if (LOG.LogError)
            {
                Debug.LogError("未找到成就: scriptIdx:" + scriptIdx + "  queueId" + queueId);
            }
        }
        return null;

    }

    /// <summary>
    /// 获取是否显示红点
    /// </summary>
    public bool GetReachRed(int achieveType,int attaintType = 0)
    {
        // Each achieveReward value is a packed key equal to scriptIdx * 100 + queueId. The values
        // are copied into a new list before iterating.
        List<int> keyList = new List<int>(UnitySingleton<PlayerManager>.Instance.MainPlayer.achieveReward);
        for (int i = 0; i < keyList.Count; ++i)
        {
            int cacheKey = keyList[i];
            // Example: 123405 splits into scriptIdx 1234 and queueId 5. The split assumes queue
            // ids below 100.
            int scriptIdx = cacheKey / 100;
            int queueId = cacheKey % 100;
            // Keys with no queue entry are skipped, and GetAchieveQueue logs each such miss.
            if (GetAchieveQueue(scriptIdx, queueId) == null)
                continue;
            // The default attaintType of 0 matches on achievement type alone; otherwise both types
            // must match. The method returns true on the first match and false if none is found.
            if (attaintType == 0)
            {
                if (achieveType == GetAchieveQueue(scriptIdx, queueId).AchieveSetType)
                {
                    return true;
                }
            }
            else
            {
                if (achieveType == GetAchieveQueue(scriptIdx, queueId).AchieveSetType && attaintType == GetAchieveQueue(scriptIdx, queueId).AttaintListType)
                {
                    return true;
                }
            }
        }
        return false;
    }

    
    /// <summary>
    /// 清除玩家缓存数据 (切换角色，重新登录)
    /// </summary>
    public void ClearPlayerData()
    {
        // Resets flags, counters, cached messages and lists held by this manager, other singletons
        // and many UI classes' static fields. ClearAllSocialList empties the social lists and sets
        // their refresh flags.
        CanTouchMove = true;
        ClearAllSocialList();
        SceneManager.LastMapID = 0;
        WorldBossTiredAddNum = 0;
        MineTiredAddNum = 0;
        UILevelWelfare.LevelWelfareMsg = null;
        UIQMBuffSHow.haveActiveShow = false;
        otherSystemFPMsg = null;
        UIFourWord.ClearData();
        nStartServerDay = 0;
        KFBossRankInfo.ClearData();
        MoneyPurchaseMSG.ClearData();
        UIKFBoss.killLog = null;
        KFBossRankInfo.WordLevel = 0;
        ScSwRoomManager.ClearData();
        UIXuanShang.InitAutoState();
        UIXuanShang.bAutoLJState = false;
        UIWorldBoss.killLog = null;
        UIRechargeActive.ClearAllUIData();
        UnitySingleton<ActiveManager>.Instance.myBossInfo.Clear();
        UnitySingleton<TeamManager>.Instance.ClearTeamData();
        MyKFBattleFieldInfo.ClearData();
        UIPeiShiAdd.ClearData();
        UIPeiShiStepUp.ClearData();
        UIBottom_new.ShowChatBtn = 0;
        UIChat.curType = ECHATTYPE.CHAT_WORLD;
        UnitySingleton<TradeManager>.Instance.ClearKFData();
        ActiveManager.bCheckKFZTime = true;
        // This manager's own skill, vitality and achievement-key caches are emptied here.
        mianPlayerSkillIndex.Clear();
        mainPlayerSkillList.Clear();
        SkillListByMain.Clear();
        CurVitalityStage.Clear();
        CurVitalityInfo.Clear();
        achieveKeyList.Clear();
        UITopRight_Btn.ClearSpecialEffectState();
        serverGrandInfo = null;
        serverZGMsg = null;
        ClearRechargeZGInfo();
        ClearCloudBuyInfo();
        ClearMatchTime();
        ClearBackSys();
        newFunctionID = 0;
        nowFinishNewFuncitonQueue.Clear();
        NeedSearchList.Clear();
        UIWorldBoss.ClearData();
        UIKFBoss.ClearData();
        UISeckilling.ClearData();
        UIBindingID.ClearData();
        UnitySingleton<FBManager>.Instance.ClearData();
        UnitySingleton<FBManager>.Instance.FriendsStateList.Clear();
        UIDayWelfare.ClearData();
        UIViiTarget.ClearData();
        UIQmKamPo.ClearData();
        UIElderActive.ClearData();
        UIPartyActive.ClearData();
        UIMedal.ClearData();
        UIBeginGift.ClearData();
        UIOfflineExp.ClearData();
        UISingleGifts.UIMsg = null;
        UIEffect.ClearData();
        UITitleSystem.ClearData();
        UIRechargeSyetem.monthCardMsg = null;
        UIExperienceBox.ClearData();
        UnitySingleton<UIManager>.Instance.ClearRoomTimeShow();
        bHaveOneHongBao = false;
        UITopRight_Btn.bHaveNPGift = false;
        UITopRight_Btn.bHaveBEGift = false;
        UIManager.TimeForNPG = 0;
        UINewPlayerGift.ClearData();
        UIShenge.MyServerMsg = null;
        UIRevelry.RevelryMsg = null;
        UINewInviteF.ClearMsg();
        UIFriendRebate.myMsg = null;
        UITimingWelfare.msg = null;
        UnitySingleton<UIManager>.Instance.ClearAllData();
        UnitySingleton<UIManager>.Instance.StartCheck_gold = false;
        UnitySingleton<UIManager>.Instance.StartCheck_goods = false;
        UIAchieveReach.showList.Clear();
        UIRechargeMisc.RRebateList.Clear();
        UIRechargeMisc.RDRebateList.Clear();
        UIRechargeMisc.CRebateList.Clear();
        UIRechargeMisc.CDRebateList.Clear();
        UIRechargeMisc.LvFundGetList.Clear();
        UnitySingleton<PlayerManager>.Instance.MainPlayer.ClearSSData();
        GuideQueue.Clear();
        uiBattleMap = null;
        UITopLeft_New.giftBuyList.Clear();
        UITopLeft_New.giftMsgList.Clear();
        UITopLeft_New.nowGiftMsg = null;
        showHPPool = false;
        UIHongBao.Clear();
        UIDevilSealed.DataClear();
    }

    ////社交 ---------------------------
    public void SortFriends()
    {
        // Sorts FriendList in place using the comparator below.
        FriendList.Sort(SortFriends);
    }

    /// <summary>
    /// 好友排序规则
    /// </summary>
    int SortFriends(FriendInfo f1, FriendInfo f2)
    {
        // Larger OffLineTime comes first, and equal times fall back to ascending id; a null on
        // either side compares as equal. Example: OffLineTime 500 sorts before 200.
        if (f1 != null && f2 != null)
        {
            if (f1.OffLineTime < f2.OffLineTime)
            {
                return 1;
            }
            else if (f1.OffLineTime == f2.OffLineTime)
            {
                if (f1.id > f2.id)
                    return 1;
                else if (f1.id < f2.id)
                    return -1;
                else
                    return 0;
            }
            else
            {
                return -1;
            }
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// 通过类型返回对应列表
    /// </summary>
    public List<FriendInfo> GetSocialList(int type)
    {
        // Types 1 to 4 return the stored lists themselves, so callers that add or remove items
        // change stored state. An unknown type returns a fresh empty list, so the result is never
        // null.
        switch (type)
        {
            case 1:
                return FriendList;
            case 2:
                return TempList;
            case 3:
                return FoeList;
            case 4:
                return BlackList;
            default:
                if (LOG.LogError)
                {
                    Debug.LogError("社交类型错误 " + type);
                }
                return new List<FriendInfo>();
        }
    }
    /// <summary>
    /// 通过人物ID返回人物姓名
    /// </summary>
    public string GetSocialInfoName(int type, uint roleID)
    {
        // Linear scan by id; returns an empty string when the id is absent or the type is unknown.
        List<FriendInfo> li = GetSocialList(type);
        for (int i = 0; i < li.Count; ++i)
        {
            if (roleID == li[i].id)
            {
                return li[i].szName;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// 获取排序后的第一个角色ID 用于取消监视
    /// </summary>
    public uint GetSocialFirstID(int type)
    {
        // Returns the id of the last element, so the answer depends on how the list was last
        // sorted; returns 0 when the list is empty. Example: with 3 entries it reads index 2.
        List<FriendInfo> li = GetSocialList(type);
        int tempC = li.Count - 1;
        if (tempC >= 0)
        {
            return li[tempC].id;
        }
        return 0;
    }

    /// <summary>
    /// 增加临时玩家信息
    /// </summary>
    public void AddTempList(FriendInfo info)
    {
        // The flag is set before the search, so even an already-present player triggers a refresh.
        UISocialNew.up_social_temp = true;
        for (int i = 0; i < TempList.Count; i++)
        {
            // An existing entry is kept and only its level and knight are refreshed, and only when
            // the incoming level is positive; the other fields of info are discarded.
            if (TempList[i].id == info.id)
            {
                if (info.level > 0)
                {
                    TempList[i].level = info.level;
                    TempList[i].knight = info.knight;
                }
                return;
            }
        }
        TempList.Add(info);
    }

    /// <summary>
    /// 向好友邀请列表中添加好友
    /// </summary>
    public void AddFriendInvite(string playername)
    {
        // Names are compared with the list's default string equality, so each exact name is stored
        // once.
        if (!FriendInvite.Contains(playername))
        {
            FriendInvite.Add(playername);
        }
    }

    /// <summary>
    /// 清除缓存数据
    /// </summary>
    public void ClearAllSocialList()
    {
        // After clearing, the flags make the add, ask and bottom-bar views rebuild.
        FoeList.Clear();
        FriendList.Clear();
        BlackList.Clear();
        friendcensorList.Clear();
        TempList.Clear();
        friendrecommendList.Clear();
        UISocialAdd.SetUpdateList(false);
        UISocialAsk.up_need_lists = true;
        UIBottom_new.UpdateSocialBtn = true;
        
    }
    /// <summary>
    /// 添加请求好友列表的人员
    /// </summary>
    public void AddFriendCensor(FriendInfo info)
    {
        // Copies the friend fields into a FriendRecommendInfo and appends it without checking for
        // an existing charid; DelFriendCensor removes only the first match per call.
        FriendRecommendInfo data = new FriendRecommendInfo();
        data.charid = info.id;
        data.faceid = info.headid;
        data.level = info.level;
        data.occ = info.occupation;
        data.OfflineTime = info.OutTime;
        data.szCharName = info.szName;
        friendcensorList.Add(data);
        UISocialAsk.up_need_lists = true; 
        UIBottom_new.UpdateSocialBtn = true;
    }

    /// <summary>
    /// 判断指定id是否在线(好友)
    /// </summary>
    public bool FriendIsOnline(uint pID)
    {
        // OutTime 0 counts as online; an id not in the list reports false, the same as offline.
        for (int i = 0; i < FriendList.Count; ++i)
        {
            if (FriendList[i].id == pID)
            {
                return FriendList[i].OutTime == 0;
            }
        }
        return false;
    }

    /// <summary>
    /// 判断指定id是否在线(仇人)
    /// </summary>
    public bool FoeIsOnline(uint pID)
    {
        // Same rule as FriendIsOnline, applied to FoeList.
        for (int i = 0; i < FoeList.Count; ++i)
        {
            if (FoeList[i].id == pID)
            {
                return FoeList[i].OutTime == 0;
            }
        }
        return false;
    }

    /// <summary>
    /// 删除好友请求对象
    /// </summary>
    /// <param name="pID"></param>
    public void DelFriendCensor(uint pID)
    {
        // The refresh flags are set only when an entry is actually removed.
        for (int i = 0; i < friendcensorList.Count; i++)
        {
            if (friendcensorList[i].charid == pID)
            {
                friendcensorList.RemoveAt(i);
                UISocialAsk.up_need_lists = true; 
                UIBottom_new.UpdateSocialBtn = true;
                return;
            }
        }
    }

    /// <summary>
    /// 查询是否是自己的好友
    /// </summary>
    public bool IsMyFriend(uint id, uint level = 0, uint knight = 0)
    {
        // Besides answering, updates the stored level and knight when level is above 0; the
        // default of 0 makes the call read-only.
        for (int i = 0; i < FriendList.Count; i++)
        {
            if (id == FriendList[i].id)
            {
                if (level > 0)
                {
                    FriendList[i].level = level;
                    FriendList[i].knight = knight;
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Exact, case-sensitive name match via string.Equals.
    /// </summary>
    public bool IsMyFriend(string name)
    {
        for (int i = 0; i < FriendList.Count; i++)
        {
            if (FriendList[i].szName.Equals(name))
            {
                return true;
            }
        }
        return false;
    }

    public bool IsMyFoe(string name)
    {
        for (int i = 0; i < FoeList.Count; i++)
        {
            if (FoeList[i].szName.Equals(name))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 查询是否是自己的仇敌
    /// </summary>
    public bool IsMyFoe(uint id, uint level = 0, uint knight = 0)
    {
        // Same lookup and optional level and knight refresh as IsMyFriend, applied to FoeList.
        for (int i = 0; i < FoeList.Count; i++)
        {
            if (id == FoeList[i].id)
            {
                if (level > 0)
                {
                    FoeList[i].level = level;
                    FoeList[i].knight = knight;
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 查询是否是自己的黑名单
    /// </summary>
    public bool IsMyBlcak(uint id, uint level = 0, uint knight = 0)
    {
        // Same lookup and optional level and knight refresh, applied to BlackList.
        for (int i = 0; i < BlackList.Count; i++)
        {
            if (id == BlackList[i].id)
            {
                if (level > 0)
                {
                    BlackList[i].level = level;
                    BlackList[i].knight = knight;
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 删除好友
    /// </summary>
    public void DeleteFrendList(uint playerid)
    {
        // Removes only the first matching entry and sets no UI flag.
        for (int i = 0; i < FriendList.Count; ++i)
        {
            if (FriendList[i].id == playerid)
            {
                FriendList.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// 更新在线状态
    /// </summary>
    public void UpdateSocialInfo(MSGS2C_NRELATION_UPDATE msg)
    {
        // The friend list is searched first; when the id is found there, the foe list is not
        // examined and up_friend is set.
        for (int i = 0; i < FriendList.Count; ++i)
        {
            if (FriendList[i].id == msg.id)
            {
                FriendList[i].level = msg.level;
                FriendList[i].OffLineTime = msg.offtime;
                FriendList[i].hellotime = msg.hellotime;
                FriendList[i].behellotime = msg.behellotime;
                FriendList[i].applytime = msg.applytime;
                FriendList[i].addtime = msg.addtime;
                FriendList[i].bekillcount = msg.bekillcount;
                FriendList[i].killcount = msg.killcount;
                FriendList[i].mapid = msg.mapid;
                FriendList[i].switchid = msg.switchid;
                FriendList[i].knight = msg.knight;
                FriendList[i].intimacy = msg.intimacy;
                UISocialNew.up_friend = true;
                return;
            }
        }

        for (int i = 0; i < FoeList.Count; ++i)
        {
            if (FoeList[i].id == msg.id)
            {
                // Copies the same fields as the friend branch except knight, then sets up_foe. An
                // id found in neither list leaves everything unchanged.
                FoeList[i].level = msg.level;
                FoeList[i].OffLineTime = msg.offtime;
                FoeList[i].hellotime = msg.hellotime;
                FoeList[i].behellotime = msg.behellotime;
                FoeList[i].applytime = msg.applytime;
                FoeList[i].addtime = msg.addtime;
                FoeList[i].bekillcount = msg.bekillcount;
                FoeList[i].killcount = msg.killcount;
                FoeList[i].mapid = msg.mapid;
                FoeList[i].switchid = msg.switchid;
                FoeList[i].intimacy = msg.intimacy;
                UISocialNew.up_foe = true;
                return;
            }
        }
    }

    /// <summary>
    /// 删除仇敌
    /// </summary>
    public void DeleteFoeList(uint playerid)
    {
        // Removes only the first matching foe and sets no UI flag.
        for (int i = 0; i < FoeList.Count; ++i)
        {
            if (FoeList[i].id == playerid)
            {
                FoeList.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// 通过名字找好友
    /// </summary>
    public FriendInfo GetFriend(string name)
    {
        // Exact name match; returns the first friend found, or null.
        for (int i = 0; i < FriendList.Count; ++i)
        {
            if (FriendList[i].szName.Equals(name))
            {
                return FriendList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 通过任务ID找好友
    /// </summary>
    public FriendInfo GetFriend(uint playerid)
    {
        // Matches by id and returns null when absent.
        for (int i = 0; i < FriendList.Count; ++i)
        {
            if (FriendList[i].id == playerid)
            {
                return FriendList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 通过任务ID获取黑名单
    /// </summary>
    public FriendInfo GetBlack(uint playerid)
    {
        // Matches by id and returns null when absent.
        for (int i = 0; i < BlackList.Count; ++i)
        {
            if (BlackList[i].id == playerid)
            {
                return BlackList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 通过名字获取黑名单
    /// </summary>
    public FriendInfo GetBlack(string name)
    {
        // Matches by exact name and returns null when absent.
        for (int i = 0; i < BlackList.Count; ++i)
        {
            if (BlackList[i].szName.Equals(name))
            {
                return BlackList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 通过任务ID获取仇敌
    /// </summary>
    public FriendInfo GetFoe(uint playerid)
    {
        // Matches by id and returns null when absent.
        for (int i = 0; i < FoeList.Count; ++i)
        {
            if (FoeList[i].id == playerid)
            {
                return FoeList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 通过名字获取仇敌
    /// </summary>
    public FriendInfo GetFoe(string name)
    {
        // Matches by exact name and returns null when absent.
        for (int i = 0; i < FoeList.Count; ++i)
        {
            if (FoeList[i].szName.Equals(name))
            {
                return FoeList[i];
            }
        }
        return null;
    }

    ///////////////////////// 排序相关 /////////////////////////
    public void SortFoeList()
    {
        // FoeList uses its own ordering, while the friend and black lists share Comper.
        FoeList.Sort(ComperFoe);
    }
    public void SortFrendList()
    {
        FriendList.Sort(Comper);
    }

    public void SortBlackList()
    {
        BlackList.Sort(Comper);
    }

    /// <summary>
    /// Online entries (OutTime 0) come first; online pairs sort by earlier addtime, and offline
    /// pairs by smaller OutTime. Example: a.OutTime 300 and b.OutTime 0 fall through to the final
    /// return of 1, so b sorts first.
    /// </summary>
    int ComperFoe(FriendInfo a, FriendInfo b)
    {
        if (a.OutTime == 0 && b.OutTime > 0)//A在线但b不在线
        {
            return -1;
        }
        else if (a.OutTime == 0 && b.OutTime == 0)//同时在线
        {
            if (a.addtime < b.addtime)
            {
                return -1;
            }
            else if (a.addtime == b.addtime)
            {
                return 0;
            }
        }
        else//a不在线
        {
            if (a.OutTime < b.OutTime)
            {
                return -1;
            }
            else if (a.OutTime == b.OutTime)
            {
                return 0;
            }
        }
        return 1;
    }

    /// <summary>
    /// Equal OutTime falls back to descending level; otherwise ComperLine orders by ascending
    /// OutTime, so 0 sorts before any positive value.
    /// </summary>
    int Comper(FriendInfo a, FriendInfo b)
    {
        if (a.OutTime == b.OutTime)
            return ComperLevel(a, b);
        return ComperLine(a, b);
    }

    int ComperLevel(FriendInfo a, FriendInfo b)
    {
        if (a.level > b.level)
            return -1;
        else if (a.level < b.level)
            return 1;
        else
            return 0;
    }

    int ComperLine(FriendInfo a, FriendInfo b)
    {
        // Never returns 0; it is reached only when the two OutTime values differ.
        if (a.OutTime < b.OutTime)
            return -1;
        else
            return 1;
    }

    /// <summary>
    /// 删除黑名单
    /// </summary>
    public void DeleteBlackList(uint playerid)
    {

        // Removes only the first matching entry and sets no UI flag.
        for (int i = 0; i < BlackList.Count; ++i)
        {
            if (BlackList[i].id == playerid)
            {
                BlackList.RemoveAt(i);
                break;
            }
        }
    }
}
