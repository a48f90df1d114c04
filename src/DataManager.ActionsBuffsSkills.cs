/*
 * Part of the DataManager singleton: it turns loaded config assets into lookup tables and answers
 * queries against them. The tables cover map transmit points, monster positions, buffs, animation
 * actions, refine data, the new-function guide and lottery data. For skills, SkillIndex holds the
 * static definitions and mianPlayerSkillIndex holds the main player's learned skills, while
 * mainPlayerSkillList keeps their IDs in order. The Update methods rebuild cooldown and MP cost
 * from the level tables plus player modifiers, then ask the UI to refresh. Matching and room
 * methods keep the current room indices and match timers, and they send the enter or cancel
 * messages that use those indices.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏中所有的信息管理器
/// </summary>
public partial class DataManager : UnitySingleton<DataManager>,IManager
{
    /// <summary>
    /// Builds two tables from the transmit config. MapTransmitInfo is rebuilt on every call and
    /// maps a map ID to its transmit points. MapAreaInfo is only added to, never reset, and maps a
    /// map ID to area ID to area points.
    /// </summary>
    void OnMapTranmitRead(UnityEngine.Object text)
    {
        XMLTransmitConfig TransmitXML = text as XMLTransmitConfig;
        MapTransmitInfo = new Dictionary<uint, List<TransmitItem>>();
        for (int i = 0; i < TransmitXML.mapitemlist.Count; i++)
        {
            List<TransmitItem> tempv = new List<TransmitItem>();
            for (int j = 0; j < TransmitXML.mapitemlist[i].mapitemlist.Count; j++)
            {
                TransmitItem item = new TransmitItem();
                item.nextid = TransmitXML.mapitemlist[i].mapitemlist[j].nextid;
                item.posx = TransmitXML.mapitemlist[i].mapitemlist[j].posx;
                item.posz = TransmitXML.mapitemlist[i].mapitemlist[j].posz;
                item.camp = TransmitXML.mapitemlist[i].mapitemlist[j].camp;
                tempv.Add(item);
                item = null;
            }
            // On a duplicate map ID the first list is kept and the new one is dropped after
            // logging.
            if (!(MapTransmitInfo.ContainsKey(TransmitXML.mapitemlist[i].id)))
            {
                MapTransmitInfo.Add(TransmitXML.mapitemlist[i].id, tempv);
            }
            else if (LOG.LogError) UnityEngine.Debug.LogError("Map ID 重复 "+TransmitXML.mapitemlist[i].id+"   "+i);
            tempv = null;
            // The per-map area dictionary is created once and reused, so when a map ID repeats,
            // its areas merge into the existing entry and only area IDs that repeat are rejected.
            if (!(MapAreaInfo.ContainsKey(TransmitXML.mapitemlist[i].id)))
            {
                MapAreaInfo.Add(TransmitXML.mapitemlist[i].id, new Dictionary<int, List<AreaItem>>());
            }
            for (int s = 0; s < TransmitXML.mapitemlist[i].arealist.Count; s++)
            {
                List<AreaItem> tempa = new List<AreaItem>();
                for (int j = 0; j < TransmitXML.mapitemlist[i].arealist[s].areaitemlist.Count; j++)
                {
                    AreaItem item = new AreaItem();
                    item.nextid = TransmitXML.mapitemlist[i].arealist[s].areaitemlist[j].nextid;
                    item.posx = TransmitXML.mapitemlist[i].arealist[s].areaitemlist[j].posx;
                    item.posz = TransmitXML.mapitemlist[i].arealist[s].areaitemlist[j].posz;
                    item.camp = TransmitXML.mapitemlist[i].arealist[s].areaitemlist[j].camp;
                    tempa.Add(item);
                    item = null;
                }
                // A duplicate area ID within one map keeps the first point list and logs the rest.
                if (!(MapAreaInfo[TransmitXML.mapitemlist[i].id].ContainsKey(TransmitXML.mapitemlist[i].arealist[s].id)))
                {
                    MapAreaInfo[TransmitXML.mapitemlist[i].id].Add(TransmitXML.mapitemlist[i].arealist[s].id, tempa);
                }
                else if (LOG.LogError) UnityEngine.Debug.LogError("Area ID 重复 :map:" + TransmitXML.mapitemlist[i].id+" area: "+ TransmitXML.mapitemlist[i].arealist[s].id);

                tempa = null;
            }
        }

        TransmitXML = null;
    }

    /// <summary>
    /// Resolves the monster's map through GetMonsterPosInfo, which prefers the current map when
    /// several are listed, and then asks MapIsUnlock about that map. An empty name or an unknown
    /// monster gives false.
    /// </summary>
    public bool JudgePosMapUnlock(string oriName) 
    {
        if (String.IsNullOrEmpty(oriName))
        {
            return false;
        }

        PosItem mpI = GetMonsterPosInfo(oriName);
        if (mpI == null)
        {
            return false;
        }

        return MapIsUnlock((int)mpI.mapid);
    }


    /// <summary>
    /// Replaces MonsterPosList with a fresh dictionary keyed by the monster name. When a name
    /// appears twice, the first entry wins.
    /// </summary>
    void OnMonsterPosInfoRead(UnityEngine.Object text)
    {
        MonsterPosList = new Dictionary<string, PosItem>();
        MonsterPos Temp = text as MonsterPos;
        for (int i = 0; i < Temp.mapitemlist.Count; i++)
        {
            PosItem item = new PosItem();
            item.mapidinfo = Temp.mapitemlist[i].mapidinfo;
            item.name = Temp.mapitemlist[i].name;
            item.posx = Temp.mapitemlist[i].posx;
            item.posz = Temp.mapitemlist[i].posz;
            if (!(MonsterPosList.ContainsKey(item.name)))
            {
                MonsterPosList.Add(item.name, item);
            }
            else if (LOG.LogError) UnityEngine.Debug.LogError("重复的原始名 " + item.name);
            item = null;
        }

    }

    /// <summary>
    /// Returns the stored PosItem itself, not the new instance made on the next lines, with mapid
    /// filled in. mapidinfo is either a single number or a list separated by underscores. For
    /// "101_205" while CurMapID is 205, mapid becomes 205. On any other map it falls back to the
    /// first value, 101. uint.Parse throws if a segment is not numeric.
    /// </summary>
    public PosItem GetMonsterPosInfo(string oldname)
    {
        if (MonsterPosList.ContainsKey(oldname))
        {
            // This new PosItem is replaced right away by the dictionary entry, so the mapid
            // written below lands on the shared stored object.
            PosItem Temp = new PosItem();
            Temp = MonsterPosList[oldname];
            Temp.mapid = 0;
            if (Temp.mapidinfo.IndexOf("_") !=-1)
            {
                string[] mapidarr = Temp.mapidinfo.Split('_');
                for (int i = 0; i < mapidarr.Length; i++)
                {
                    // The match is a string comparison against the current map ID's text, so a
                    // segment like "0205" would not match map 205.
                    if (SceneManager.CurMapID.ToString().Equals(mapidarr[i]))
                    {
                        Temp.mapid = uint.Parse(mapidarr[i]);
                        break;
                    }
                }

                if (Temp.mapid == 0)
                {
                    Temp.mapid = uint.Parse(mapidarr[0]);
                }
            }
            else
            {
                Temp.mapid = uint.Parse(Temp.mapidinfo);
            }
            return Temp;
        }
        else
        {
            if (LOG.LogError) UnityEngine.Debug.LogError("Can not find Monster " + oldname);
            return null;
        }

    }

    /// <summary>
    /// Uses the same resolution of mapidinfo as GetMonsterPosInfo, preferring the current map and
    /// otherwise taking the first listed ID. It returns the localized name of that map, or an empty
    /// string when the monster is unknown.
    /// </summary>
    public string GetMonsterInMapName(string oldname)
    {
        if (MonsterPosList.ContainsKey(oldname))
        {
            PosItem Temp = new PosItem();
            Temp = MonsterPosList[oldname];
            Temp.mapid = 0;
            if (Temp.mapidinfo.IndexOf("_") != -1)
            {
                string[] mapidarr = Temp.mapidinfo.Split('_');
                for (int i = 0; i < mapidarr.Length; i++)
                {
                    if (SceneManager.CurMapID.ToString().Equals(mapidarr[i]))
                    {
                        Temp.mapid = uint.Parse(mapidarr[i]);
                        break;
                    }
                }

                if (Temp.mapid == 0)
                {
                    Temp.mapid = uint.Parse(mapidarr[0]);
                }
            }
            else
            {
                Temp.mapid = uint.Parse(Temp.mapidinfo);
            }
            // SceneManager gives a text key for the map, and GetString turns that key into the
            // displayed name.
            return GetString(UnitySingleton<SceneManager>.Instance.GetMapName((int)Temp.mapid));
        }
        else
        {
            if (LOG.LogError) UnityEngine.Debug.LogError("Can not find Monster " + oldname);
            return string.Empty;
        }

    }
    /// <summary>
    /// Copies the other-settings asset into the static OtherSetting fields.
    /// </summary>
    void LoadedOtherSetting(UnityEngine.Object text)
    {
        XMLOtherSetting Temp = text as XMLOtherSetting;
        OtherSetting.ChatLevelLimit = Temp.ChatLevelLimit;
		OtherSetting.ChatLevelLimitPrivate = Temp.ChatLevelLimitPrivate;
        OtherSetting.AutoChangeDis = Temp.AutoChangeDis;
        OtherSetting.PKLevel = Temp.PKLevel;
        OtherSetting.ChatTimeLimit = Temp.ChatTimeLimit;
        OtherSetting.ChatVipLimit = Temp.ChatVipLimit;
        OtherSetting.AutoClearAssetTime = Temp.AutoClearAssetTime;
        OtherSetting.LoginBgID = Temp.LoginBG;
        OtherSetting.SetDropGoldNames(Temp.DropGoldName);
        OtherSetting.WelcomeScriptID = Temp.WelcomeScriptID;
        OtherSetting.ExpRuneIndex = Temp.ExpRune;
        OtherSetting.DianJinMapID = Temp.DianJinMapID;
        OtherSetting.BindRewardIndex = Temp.BindRewardIndex;
        OtherSetting.BindRewardNum = Temp.BindRewardNum;
        OtherSetting.DrawingIndex = Temp.DrawingIndex;
        OtherSetting.BuQianCost = Temp.BuQianCost;
        OtherSetting.MaxHongBao = Temp.MaxHongBao;
        OtherSetting.DiscountedType = Temp.DiscountedType;
        OtherSetting.LevelFunNoBuyLv = Temp.LevelFunNoBuyLv;
        // Light map entries are keyed by map ID, so a later entry with the same mapid overwrites
        // an earlier one.
        for (int i = 0; i < Temp.LightMaps.Count; i++)
        {
            OtherSetting.maps_light[(uint)Temp.LightMaps[i].mapid] = Temp.LightMaps[i];
        }

        // Loading backgrounds are appended without clearing first, so calling this again adds the
        // names a second time.
        for (int i = 0; i < Temp.LoadingBG.Count; i++)
        {
            OtherSetting.LoadingBG.Add(Temp.LoadingBG[i].BgName);
        }
        OtherSetting._StatueInfo = Temp._StatueInfo;
        OtherSetting.StatuePos = Temp.statuePos;
        OtherSetting.skillGuide = Temp.skillGuide;
        OtherSetting.chatSpeaker = Temp.chatSpeaker;
        OtherSetting.AutoHPList = Temp.AutoHPList;
        OtherSetting.AutoMPList = Temp.AutoMPList;
        OtherSetting.specialString1 = Temp.specialString1;
        OtherSetting.collectActiveList = Temp.collectActiveList;
        Temp = null;
    }
    #region BUFF配置
    /// <summary>
    /// Merges every BuffConfigure asset in the batch into BuffDatas, then increments unity3dCount
    /// once for the whole batch rather than once per asset.
    /// </summary>
    private void Load_Buff(UnityEngine.Object[] oo)
    {
        for (int i = 0; i < oo.Length; i++)
        {
            OnBuffRead(oo[i] as BuffConfigure);
        }
        ++unity3dCount;
    }
    /// <summary>
    /// Adds each buff by ID. When an ID repeats, whether within one asset or across assets, the
    /// first definition is kept and the later one is only logged.
    /// </summary>
    void OnBuffRead(BuffConfigure buffs)
    {
        List<BuffData> data = buffs.GetBuffList();
        for (int i = 0; i < data.Count; i++)
        {
            if (BuffDatas.ContainsKey(data[i].ID))
            {
                if (LOG.LogError)
                {
                    UnityEngine.Debug.LogError("Buff id 重复. ID:" + data[i].ID);
                }
            }
            else
            {
                BuffDatas.Add(data[i].ID, data[i]);
            }
        }
        buffs = null;
    }

    /// <summary>
    /// Unknown IDs do not return null: the caller receives a newly constructed default BuffData,
    /// and the miss is logged when error logging is enabled.
    /// </summary>
    public BuffData GetBuffData(int id)
    {
        if (!BuffDatas.ContainsKey(id))
        {
            if (LOG.LogError)
            {
                UnityEngine.Debug.LogError("Not found this buff:" + id);
            }
        }
        else
            return BuffDatas[id];

        return new BuffData();
    }
    #endregion

    /// <summary>
    /// pkbuff is cleared and then pointed at the config's own list, so from then on it refers to
    /// the asset's list object.
    /// </summary>
    void LoadPK(UnityEngine.Object text)
    {
        pkbuff.Clear();
        pkInfo = text as PKConfig;

        pkbuff = pkInfo.pkBuffList;
        OtherSetting.PKYellow = pkInfo.pkInfo.white;
        OtherSetting.PKRed = pkInfo.pkInfo.yellow;

    }

    #region 动作设置
    //动作
    void OnAnimationDataLoaded(UnityEngine.Object text)
    {
        // Fills two maps that mirror each other: action ID to MyActionInfo, and Animator state
        // hash to action ID. Dictionary.Add throws ArgumentException if an action ID or a name
        // hash repeats.
        int nHash = 0;
        XMLActions act = text as XMLActions;
        if (act != null && act.actions != null)
        {
            foreach (MyAction action in act.actions)
            {
                // Animator.StringToHash produces the same integer the Animator uses for a state
                // name, so GetActionID can map an Animator state back to an action ID.
                nHash = Animator.StringToHash(action.Name);
                actions.Add(action.ID, new MyActionInfo(action.ID, nHash, action.MyWrapMode));
                actions_hash_id.Add(nHash, action.ID);
            }
        }
    }

    /// <summary>
    /// Turns an Animator hash back into an action ID. An unknown hash gives 0.
    /// </summary>
    public static int GetActionID(int hash)
    {
        if (actions_hash_id.ContainsKey(hash))
        {
            return actions_hash_id[hash];
        }
        else if (LOG.LogError)
        {
            UnityEngine.Debug.LogError("not found this action hash:" + hash);
        }
        return 0;
    }

    /// <summary>
    /// An unknown ID gives null, so callers must check before using the result.
    /// </summary>
    public static MyActionInfo GetAction(int id)
    {
        if (actions.ContainsKey(id))
        {
            return actions[id];
        }
        else if (LOG.LogError)
        {
            UnityEngine.Debug.LogError("not found this action id:" + id);
        }
        return null;
    }

    /// <summary>
    /// An unknown ID gives 0, and the same value comes back for an action whose wrap mode really is
    /// 0.
    /// </summary>
    public static int GetActionWrapMode(int id)
    {
        if (actions.ContainsKey(id))
        {
            return actions[id].MyWrapMode;
        }
        else if (LOG.LogError)
        {
            UnityEngine.Debug.LogError("not found this action id:" + id);
        }
        return 0;
    }

    /// <summary>
    /// An unknown ID gives 0 instead of a real state hash.
    /// </summary>
    public static int GetActionHash(int id)
    {
        if (actions.ContainsKey(id))
        {
            return actions[id].HashName;
        }
        else if (LOG.LogError)
        {
            UnityEngine.Debug.LogError("not found this action id:" + id);
        }
        return 0;
    }

    #endregion

    #region 精炼数据

    /// <summary>
    /// Keeps the whole refine config. The lookups below scan its ReProInfo list linearly each time.
    /// </summary>
    void OnLoadRefineConfig(UnityEngine.Object text)
    {
        refineConfig = text as SagecraftConfig;        
    }

    /// <summary>
    /// Matches on position only, so when several types share a position, the first entry in config
    /// order is returned.
    /// </summary>
    public RefineProInfo GetRefineDataByPos(int pos)
    {
        for (int i = 0; i < refineConfig.ReProInfo.Count; i++)
        {
            if (refineConfig.ReProInfo[i].pos == pos)
            {
                return refineConfig.ReProInfo[i];
            }
        }

        return null;
    }

    public RefineProInfo GetRefineDataByPosAndType(int pos, int type)
    {
        for (int i = 0; i < refineConfig.ReProInfo.Count; i++)
        {
            if (refineConfig.ReProInfo[i].pos == pos && refineConfig.ReProInfo[i].type == type)
            {
                return refineConfig.ReProInfo[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Finds the first entry matching both pos and type whose level list holds lv. If that entry
    /// has no such level, the search moves on to later entries with the same pos and type before
    /// returning null.
    /// </summary>
    public RefineLevelInfo GetRefineLvInfoByLv(int lv, int pos, int type)
    {
        for (int i = 0; i < refineConfig.ReProInfo.Count; i++)
        {
            if (refineConfig.ReProInfo[i].pos == pos && refineConfig.ReProInfo[i].type == type)
            {
                for (int j = 0; j < refineConfig.ReProInfo[i].ReLvInfo.Count; j++)
                {
                    if (refineConfig.ReProInfo[i].ReLvInfo[j].lv == lv)
                    {
                        return refineConfig.ReProInfo[i].ReLvInfo[j];
                    }
                }
            }
        }

        return null;
    }

#endregion

    #region 技能
    /// <summary>
    /// Rebuilds AutoUseSkillList from the occupation's skill list. The skill in hotkey slot 0 is
    /// skipped, as is any skill with a negative UseRandom, passive (type 5), suit (type 100), any
    /// skill that needs transfiguration, any skill locked to a different stage, and any skill not
    /// learned at level 1 or higher.
    /// </summary>
    public void InitPlayerAutoFightSkillList()
    {
        int stage = UnitySingleton<PlayerManager>.Instance.MainPlayer.OccStage;
        // SkillListByMain is filled lazily on first use. It stays empty if MainPlayer is null,
        // since InitPlayerSkillList returns early in that case.
        if (SkillListByMain.Count == 0)
        {
            InitPlayerSkillList();
        }
        AutoUseSkillList.Clear();
        int nMainSkillID = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.HotKey[0];
        for (int i = 0; i < SkillListByMain.Count; i++)
        {
            if (SkillListByMain[i] == nMainSkillID)
            {
                continue;
            }

            SkillOne one = GetSkillByID(SkillListByMain[i]);
            if (one == null)
            {
                continue;
            }

            if (one.UseRandom < 0)
            {
                continue;
            }

            if (one.SkillType != 5 && one.SkillType != 100 &&  one.NeedTransfiguration == 0) //SkillType 5是被动技能和100是套装技能
            {
                // StageExclusive counts from 1 while OccStage counts from 0. A skill with
                // StageExclusive 2 is kept only when stage is 1.
                if (one.StageExclusive == 0 || one.StageExclusive - 1 == stage)//等于0是不区分 不等于0是区分转职 
                {
                    if (mianPlayerSkillIndex.ContainsKey(SkillListByMain[i]) && mianPlayerSkillIndex[SkillListByMain[i]].SkillLv > 0)
                    {
                        AutoUseSkillList.Add(one.SKILL_ID);
                    }
                }
            }
        }
    }

    public int GetNoNormalSkill(byte byOccupation)
    {
        int skillID = 0;
        return skillID;
    }

    /// <summary>
    /// Adds or replaces the learned-skill entry. The ID list gains the ID only once, so learning a
    /// skill again updates its data without duplicating its position in mainPlayerSkillList.
    /// </summary>
    public void AddSkillInfo(SkillInfo skill)
    {
        mianPlayerSkillIndex[skill.SkillID] = null;
        mianPlayerSkillIndex[skill.SkillID] = skill;
        if (!mainPlayerSkillList.Contains(skill.SkillID))
        {
            mainPlayerSkillList.Add(skill.SkillID);
        }
    }

    /// <summary>
    /// Only the index entry is removed. The ID stays in mainPlayerSkillList, which is why the loops
    /// over that list check ContainsKey first.
    /// </summary>
    public void DelSkill(int skillID)
    {
        if (mianPlayerSkillIndex.ContainsKey(skillID))
        {
            mianPlayerSkillIndex.Remove(skillID);
        }
    }

    public bool PlayerHasThisSkill(int sID)
    {
        return mianPlayerSkillIndex.ContainsKey(sID);
    }

    public int GetMainSkillLV(int sID)
    {
        if (mianPlayerSkillIndex.ContainsKey(sID))
        {
            return mianPlayerSkillIndex[sID].SkillLv;
        }

        return 0;
    }

    /// <summary>
    /// 获取主角已学习的技能战力
    /// </summary>
    /// <returns></returns>
    public int GetMainPlayerSkillFightPower()
    {
        int nFightPower = 0;
        for (int i = 0; i < mainPlayerSkillList.Count; i++)
        {
            int nSID = mainPlayerSkillList[i];

            if (!mianPlayerSkillIndex.ContainsKey(nSID))
            {
                continue;
            }
                

            int nlv = mianPlayerSkillIndex[nSID].SkillLv;

            if (!SkillIndex.ContainsKey(nSID))
            {
                continue;
            }
            nFightPower += SkillIndex[nSID].GetSkillFightPower(nlv);
        }

        return nFightPower;
    }

    /// <summary>
    /// 更新玩家技能CD等信息
    /// </summary>
    /// <param name="sID"></param>
    /// <param name="sLv"></param>
    /// <param name="needRefresh"></param>
    /// ps: 为了加快技能更新效率，去掉了sLv根据进入副本后临时变更的技能等级，后续需要改变技能等级可以考虑其他方式
    public void UpdateMainPlayerSkillInfo(int sID, bool needRefresh = true, int sLv = -1)
    {
        // A level of 0 means there is nothing to compute. The default of -1 means the stored
        // learned level is used instead.
        if (sLv == 0)
        {
            return;
        }

        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return;
        }

        if (mianPlayerSkillIndex.ContainsKey(sID))
        {
            SkillProInfo pro = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSkillPro(sID);
            int curSkillLv = (sLv != -1) ? sLv : mianPlayerSkillIndex[sID].SkillLv;
            // When there is no level row for this skill and level, the stored cooldown and cost
            // are left unchanged.
            Skill_Lv level = GetSkillLVInfo(sID, curSkillLv);
            if (level == null)
            {
                return;
            }
            mianPlayerSkillIndex[sID].SkillCoolDownTime = level.CoolDownTime;
            mianPlayerSkillIndex[sID].costMp = level.sConst.constMP.MValue;
            if (pro != null)
            {
                // The reduction is rounded up. With a 10000 cooldown and CDF 0.15 the result is
                // 10000 - 1500 = 8500.
                mianPlayerSkillIndex[sID].SkillCoolDownTime = level.CoolDownTime - Mathf.CeilToInt(level.CoolDownTime * pro.CDF);
                // A percentage cut below 0.01 is ignored. With base MP 100, MPF 0.2 and MPValue 5,
                // the cost becomes 100 - 20 - 5 = 75.
                if (pro.MPF >= 0.01f)
                {
                    mianPlayerSkillIndex[sID].costMp = level.sConst.constMP.MValue - Mathf.CeilToInt(level.sConst.constMP.MValue * pro.MPF);
                }
                if (pro.MPValue > 0)
                {
                    mianPlayerSkillIndex[sID].costMp -= pro.MPValue;
                }
            }
            if (needRefresh)
            {
                UnitySingleton<UIManager>.Instance.RefreshMainPlayerSkill();
            }
        }
    }
    
    /// <summary>
    /// 改变主角的技能参数
    /// </summary>
    /// <param name="sID"></param> 
    /// <param name="needRefresh"></param>
    public void UpdateMainPlayerSkillInfoByRoleTalent(int sID, bool needRefresh = true)
    {
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (player == null)
        {
            return;
        }

        if (!mianPlayerSkillIndex.ContainsKey(sID))
        {
            return;
        }

        Skill_Lv level = GetSkillLVInfo(sID, 1);
        if (level == null)
        {
            return;
        }
        mianPlayerSkillIndex[sID].SkillCoolDownTime = level.CoolDownTime;

        if (player.fAllSkillCDProReduce > 0f)
        {
            // The percentage result is truncated by the int cast, not rounded up as in
            // UpdateMainPlayerSkillInfo.
            mianPlayerSkillIndex[sID].SkillCoolDownTime = (int)((1f - player.fAllSkillCDProReduce) * level.CoolDownTime);
        }

        if (player.nAllSkillCDValReduce > 0)
        {
            mianPlayerSkillIndex[sID].SkillCoolDownTime -= player.nAllSkillCDValReduce;
        }

        mianPlayerSkillIndex[sID].costMp = level.sConst.constMP.MValue;

        TalentSkillProInfo info = player.GetRoleTalentProInfo(sID);
        // When the player has no talent entry for this skill, the method returns here, so neither
        // the clamp to zero nor the UI refresh below runs.
        if (info == null)
        {
            return;
        }

        mianPlayerSkillIndex[sID].SkillCoolDownTime -= info.CDDown;

        if (mianPlayerSkillIndex[sID].SkillCoolDownTime < 0)
        {
            mianPlayerSkillIndex[sID].SkillCoolDownTime = 0;
        }
        if (needRefresh)
        {
            UnitySingleton<UIManager>.Instance.RefreshMainPlayerSkill();
        }
    }

    /// <summary>
    /// Updates each learned skill without a per-skill refresh and then refreshes the UI once,
    /// provided the ID list is not empty.
    /// </summary>
    public void UpdateAllMainSkillByRoleTalent()
    {
        for (int i = 0; i < mainPlayerSkillList.Count; i++)
        {
            if (mianPlayerSkillIndex.ContainsKey(mainPlayerSkillList[i]))
            {
                UpdateMainPlayerSkillInfoByRoleTalent(mainPlayerSkillList[i], false);
            }
        }

        if (mainPlayerSkillList.Count > 0)
        {
            UnitySingleton<UIManager>.Instance.RefreshMainPlayerSkill();
        }
    }

    public int GetMainCostMp(int sID)
    {
        if (mianPlayerSkillIndex.ContainsKey(sID))
        {
            return mianPlayerSkillIndex[sID].costMp;
        }

        return 0;
    }

    /// <summary>
    /// Same batching as UpdateAllMainSkillByRoleTalent: each skill is recalculated with needRefresh
    /// false, and a single UI refresh follows.
    /// </summary>
    public void UpdateAllMainSkillInfo()
    {
        for (int i = 0; i < mainPlayerSkillList.Count; i++)
        {
            if (mianPlayerSkillIndex.ContainsKey(mainPlayerSkillList[i]))
            {
                UpdateMainPlayerSkillInfo(mainPlayerSkillList[i], false);
            }
        }

        if (mainPlayerSkillList.Count > 0)
        {
            UnitySingleton<UIManager>.Instance.RefreshMainPlayerSkill();
        }
    }

    public SkillInfo GetMainPlayerSkill(int sID)
    {
        if (mianPlayerSkillIndex.ContainsKey(sID))
        {
            return mianPlayerSkillIndex[sID];
        }
        return null;
    }

    public int GetSkillChargeCount(int sID)
    {
        if (mianPlayerSkillIndex.ContainsKey(sID))
        {
            return mianPlayerSkillIndex[sID].nChargeCount;
        }

        return 0;
    }

    public ulong GetSkillUseServeTime(int sID)
    {
        if (mianPlayerSkillIndex.ContainsKey(sID))
        {
            return mianPlayerSkillIndex[sID].SkillLastTime;
        }
        return 0;
    }

    /// <summary>
    /// Stamps the mapped skill's last-use time with the current server time. This is the same field
    /// that UpdateSkillUseTime sets and ClearAllSKillCD resets to 0.
    /// </summary>
    public void ChangeMainShenMo(uint newIndex)
    {
        int skillID = GetShenMoSkillID(newIndex);
        if (skillID > 0)
        {
            if (mianPlayerSkillIndex.ContainsKey(skillID))
            {
                mianPlayerSkillIndex[skillID].SkillLastTime = Global.ServerTime;
            }
        }
    }

    /// <summary>
    /// Stores the new level first, because UpdateMainPlayerSkillInfo reads SkillLv when no level is
    /// passed to it.
    /// </summary>
    public void UpdateMainPlayerSkill(int sID, int sLv)
    {
        if (mianPlayerSkillIndex.ContainsKey(sID))
        {
            mianPlayerSkillIndex[sID].SkillLv = sLv;
            UpdateMainPlayerSkillInfo(sID, true);
        }
    }

    /// <summary>
    /// Rebuilds SkillListByMain from every static skill whose SkillOcc equals the main player's
    /// occupation. Its order follows the order in which SkillIndex enumerates its values.
    /// </summary>
    public void InitPlayerSkillList()
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return;
        }

        SkillListByMain.Clear();
        int nOCC = UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation;
        foreach (SkillOne sone in SkillIndex.Values)
        {
            if (sone.SkillOcc == nOCC)
            {
                SkillListByMain.Add(sone.SKILL_ID);
            }
        }
    }

    /// <summary>
    /// Setting every last-use time to 0 is the whole reset. No cooldown durations are touched.
    /// </summary>
    public void ClearAllSKillCD()
    {
        foreach (SkillInfo skill in mianPlayerSkillIndex.Values)
        {
            skill.SkillLastTime = 0;
        }
    }

    public void UpdateSkillUseTime(ulong time, int skillID)
    {
        if (mianPlayerSkillIndex.ContainsKey(skillID))
        {
            mianPlayerSkillIndex[skillID].SkillLastTime = time;
        }
    }
    #endregion

    #region 副本 活动相关

    /// <summary>
    /// 预备进入副本网络消息中保存的位置
    /// </summary>
    public int equipPos = -1;

    /// <summary>
    /// 设置相关信息
    /// </summary>
    public void SetEquipPos(int pos)
    {
        equipPos = pos;
    }

    /// <summary>
    /// 更新副本进入时候的索引
    /// </summary>
    /// <param name="index"></param>
    /// <param name="matchindex"></param>
    public void UpdatePlayerRoomIDInfo(int index, int matchindex)
    {
        // These two indices are what SendSingleIntoRoom and the cancel branch of
        // OnAloneMessageEvent send, so this must run before either one.
        PlayerRoomIndex = index;
        PlayerRoomMatchIndex = matchindex;
    }

    /// <summary>
    /// 清理副本id
    /// </summary>
    public void ClearPlayerRoomIDInfo()
    {
        PlayerRoomIndex = 0;
        PlayerRoomMatchIndex = 0;
    }

    /// <summary>
    /// 发送单人进入副本的消息
    /// </summary>
    public void SendSingleIntoRoom()
    {
        MSGC2S_MATCHROOM_ENTER_SINGLE single = new MSGC2S_MATCHROOM_ENTER_SINGLE();
        single.index = PlayerRoomIndex;
        single.matchindex = PlayerRoomMatchIndex;
        single.oper = 1; //0为进入多人匹配队列 1 为单人
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(single));
    }

    /// <summary>
    /// 显示单人进入副本界面
    /// </summary>
    public void ShowAloneIntoFuben()
    {
        // Shows a confirm/cancel prompt, and OnAloneMessageEvent receives which button was
        // pressed.
        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 531015, MessageDisposType.RoomHaveTeamOnlyOne, OnAloneMessageEvent);
    }

    /// <summary>
    /// 接受单人进入副本消息的回调
    /// </summary>
    void OnAloneMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        // OK only sends anything for the RoomHaveTeamOnlyOne prompt. Every other button sends a
        // match cancel for the stored room indices.
        if (Event == EBtnType.OK)
        {
            MessageDisposType temptype = messageType;
            switch (temptype)
            {
                case MessageDisposType.RoomHaveTeamOnlyOne:
                    SendSingleIntoRoom();
                    break;
                default:
                    break;
            }
        }
        else
        {
            MSGC2S_MATCHROOM_CANCEL send = new MSGC2S_MATCHROOM_CANCEL();
            send.index = PlayerRoomIndex;
            send.matchindex = PlayerRoomMatchIndex;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(send));
        }
    }
    /// <summary>
    /// 更新匹配时间
    /// </summary>
    /// <param name="msg"></param>
    public void UpdateMatchTime(MSGS2C_SYNCMATCHINFO msg)
    {
        // matchBeginTime is set only by the first sync after ClearMatchTime, so later syncs keep
        // the original start.
        if (matchBeginTime == 0)
        {
            matchBeginTime = Global.ServerTime;
        }
        MatchTime = msg.time;
        matchRoomID = msg.index;
        playerNum = msg.number;
        // Global.ServerTime is divided by 1000 and 40 is added before the reported time is
        // subtracted. For a ServerTime of 1000000 and a time of 15 this gives 1000 + 40 - 15 =
        // 1025.
        matchEndTime = (int)(Global.ServerTime / 1000 + 40) - MatchTime;
    }

    /// <summary>
    /// 匹配时间(神魔战场)
    /// </summary>
    /// <param name="msg"></param>
    public void UpdateGodsDuskMatchTime(MSGS2C_GODSTWILIGHT_SYNCMATCHSTATUS msg)
    {
        if (matchBeginTime == 0)
        {
            matchBeginTime = Global.ServerTime;
        }
        MatchTime = msg.time;
        matchRoomID = msg.index;
        playerNum = msg.number;
        LeaderID = msg.leaderID;
        // Unlike UpdateMatchTime, the reported time is added here. A ServerTime of 1000000 and a
        // time of 15 give 1015.
        matchEndTime = (int)(Global.ServerTime / 1000) + MatchTime;
    }

    /// <summary>
    /// 清理匹配时间
    /// </summary>
    public void ClearMatchTime()
    {
        // Resetting matchBeginTime to 0 lets the next sync message record a fresh start time.
        matchBeginTime = 0;
        MatchTime = 0;
        matchRoomID = 0;
        matchEndTime = 0;
        matchSuccess = 0;
        matchState = MatchState.MatchState_Free;
        matchType = GameMatchType.MatchType_NULL;
        // The UI refresh runs before the remaining fields below are reset, so whatever it reads
        // from them still holds the old values.
        UnitySingleton<UIManager>.Instance.SetMatchingShow();

        playerNum = 0;
        MatchType = 0;
        LeaderID = 0;
        battleMapID = 0;
        battleMatchiInfo = null;
        battleMatchSuccess = null;
        WarPlayerTemInfo.Clear();
        WarPlayerPos.Clear();
    }

    /// <summary>
    /// 获取当前阶段的时间
    /// </summary>
    /// <param name="stage"></param>
    /// <returns></returns>
    public uint GetCurrStageTime(int stage)
    {
        // Stages that are not configured return 0.
        if (ChallRoomAllStage.ContainsKey(stage))
        {
            return ChallRoomAllStage[stage];
        }
        return 0;
    }
    #endregion

    /// <summary>
    /// 引导系统有关.
    /// </summary>

    #region 新手引导
    /// <summary>
    /// 设置需要引导的操作. 以任务未参数
    /// </summary>
    /// <param name="finishList"></param>
    public void SetNeedFindNewFList(List<int> finishList)
    {
        // Builds NeedSearchList from the configured functions, skipping IDs already in finishList
        // and those whose AppFID feature is switched off. It then enqueues the ones that are now
        // met and takes the first as the current newFunctionID.
        NeedSearchList.Clear();
        for (int i = 0; i < newFunction.Count; i++)
        {
            if (finishList.Contains(newFunction[i].ID))
            {
                continue;
            }

            if (newFunction[i].AppFID > 0 && !AppConfig.FunctionCanUse(newFunction[i].AppFID))
            {
                continue;
            }

            NeedSearchList.Add(newFunction[i]);
        }

        CheckALlNewFunctionIsFinishi();

        if (nowFinishNewFuncitonQueue.Count > 0)
        {
            newFunctionID = nowFinishNewFuncitonQueue.Dequeue();
        }
    }

    /// <summary>
    /// 等级变化. 查询新功能开启.
    /// </summary>
    public void SearchNewFUn()
    {
        CheckALlNewFunctionIsFinishi();

        if (nowFinishNewFuncitonQueue.Count > 0)
        {
            newFunctionID = nowFinishNewFuncitonQueue.Dequeue();
        }
    }

    /// <summary>
    /// Checks each pending function and enqueues its ID once met. Type 1 is met when the player's
    /// level reaches openLvl, so level 30 against openLvl 25 counts. Type 2 is met when the quest
    /// state is at or below QuestState. The Contains check keeps an ID from being queued twice
    /// while it waits.
    /// </summary>
    void CheckALlNewFunctionIsFinishi()
    {
        int level = 0;
        // With no main player the level stays 0, so only type 1 entries with openLvl 0 or below
        // can be met.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
        {
            level = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;
        }

        for (int i = 0; i < NeedSearchList.Count; i++)
        {
            if (NeedSearchList[i].FinishType == 1)
            {
                if (level >= NeedSearchList[i].openLvl && !nowFinishNewFuncitonQueue.Contains(NeedSearchList[i].ID))
                {
                    nowFinishNewFuncitonQueue.Enqueue(NeedSearchList[i].ID);
                }
            }
            else if (NeedSearchList[i].FinishType == 2)
            {
                int state = (int)UnitySingleton<QuestManager>.Instance.GetQuestState(NeedSearchList[i].QuestID, NeedSearchList[i].GroupID);
                if (state <= NeedSearchList[i].QuestState && !nowFinishNewFuncitonQueue.Contains(NeedSearchList[i].ID))
                {
                    nowFinishNewFuncitonQueue.Enqueue(NeedSearchList[i].ID);
                }
            }
        }

        // When nothing is met yet, the current ID points at the first pending function as a
        // preview, or at 0 when none are left.
        if (nowFinishNewFuncitonQueue.Count == 0)
        {
            if (NeedSearchList.Count > 0)
            {
                newFunctionID = NeedSearchList[0].ID;

            }
            else
            {
                newFunctionID = 0;
            }
        }
    }

    void LoadNewFunction(UnityEngine.Object text)
    {
        NewFunctionConfig temp = text as NewFunctionConfig;
        // The config's list is used directly as newFunction, so GetNewFunction and TiaoGuoGuide
        // see the asset's own list.
        newFunction = temp.functionList;
        temp = null;
    }

    /// <summary>
    /// Clears newFunctionID and, only when a main player exists, recomputes it from the queue.
    /// </summary>
    public void InitNewFunctionID()
    {
        newFunctionID = 0;

        if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
        {
            CheckALlNewFunctionIsFinishi();
            if (nowFinishNewFuncitonQueue.Count > 0)
            {
                newFunctionID = nowFinishNewFuncitonQueue.Dequeue();
            }
        }
    }

    public NewFunction GetNewFunction(int id)
    {
        for (int i = 0; i < newFunction.Count; i++)
        {
            if (newFunction[i].ID == id)
            {
                return newFunction[i];
            }
        }

        if (LOG.LogError)
        { 
            UnityEngine.Debug.LogError("未找到新功能预告 BY ID"+id);
        }

        return null;
    }

    /// <summary>
    /// Sends one achieve message for every configured function, whether finished or not.
    /// </summary>
    public void TiaoGuoGuide()
    {
        if (newFunction != null)
        {
            for (int i = 0; i < newFunction.Count; ++i)
            {
                MSGC2S_MISC_NEWFUNC_ACHIEVE msg = new MSGC2S_MISC_NEWFUNC_ACHIEVE();
                msg.nID = (uint)newFunction[i].ID;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
            }
        }
    }

    /// <summary>
    /// Marks the function finished on the main player, moves newFunctionID to the next queued ID if
    /// there is one, and then shows the new-function UI.
    /// </summary>
    public void NewFunctionFinished(int id)
    {
        UnitySingleton<PlayerManager>.Instance.MainPlayer.NewFunctionFinish(id);
        if (nowFinishNewFuncitonQueue.Count > 0)
        {
            newFunctionID = nowFinishNewFuncitonQueue.Dequeue();
        }
        UnitySingleton<UIManager>.Instance.ShowNewFunction();
    }
    #endregion
    #region 抽奖
    void LoadLottery(UnityEngine.Object text)
    {
        lotteryConfig = text as LotteryConfig;
    }

    /// <summary>
    /// When several entries share a type, the last one in the list is used. Its item list is sorted
    /// in place by position, ascending, on every call, so all callers share the sorted order.
    /// </summary>
    public Lottery_NewBase GetLotteryConfigByType(int type)
    {
        Lottery_NewBase temp = null;
        for (int i = 0; i < lotteryConfig.newBaseList.Count; i++)
        {
            if (lotteryConfig.newBaseList[i].type == type)
            {
                temp = lotteryConfig.newBaseList[i];
            }
        }
        temp.list.Sort((LotteryItem l1, LotteryItem l2) =>
        {
            if (l1.position > l2.position)
            {
                return 1;
            }
            return -1;
        });
        return temp;
    }

    public List<LotteryItem> GetAllLotteryItem(int type)
    {
        return GetLotteryConfigByType(type).list;
    }

    /// <summary>
    /// Reward fields such as count and effect come from the item whose position matches. When no
    /// position matches they keep their defaults. Name, quality and icon always come from the goods
    /// data for goodsIndex.
    /// </summary>
    public LotteryReward GetLotteryItemByIndex(int type, int position, int goodsIndex)
    {
        LotteryReward temp = new LotteryReward();
        List<LotteryItem> config = GetAllLotteryItem(type);
        GoodsData data = UnitySingleton<GoodsManager>.Instance.GetGoods(goodsIndex);
        for (int i = 0; i < config.Count; i++)
        {
            if (config[i].position == position)
            {
                temp.position = config[i].position;
                temp.count = config[i].count;
                temp.effectID = config[i].effectID;
                break;
            }
        }

        temp.nameIndex = data.TextName;
        temp.qualityID = data.Quality;
        temp.iconName = data.IconName;
        return temp;
    }

    /// <summary>
    /// Returns the configured item at the given position for that lottery type, or null when no
    /// item sits there.
    /// </summary>
    public LotteryItem GetLotteryItemInfoByIndex(int type, int position)
    {
        LotteryReward temp = new LotteryReward();
        List<LotteryItem> config = GetAllLotteryItem(type);
        for (int i = 0; i < config.Count; i++)
        {
            if (config[i].position == position)
            {
                return config[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Finds the repository by index, then walks its list in order while unLockLayer allows. With
    /// layers 1, 3, 5 and goods 10, 20, 30, an unLockLayer of 4 returns 20.
    /// </summary>
    public int GetTotemRepositoryItem(int repository, int unLockLayer)
    {
        int id = 0;
        Repository rep = null;
        for (int i = 0; i < lotteryConfig.totemRepository.repositoryList.Count; i++)
        {
            if (lotteryConfig.totemRepository.repositoryList[i].index == repository)
            {
                rep = lotteryConfig.totemRepository.repositoryList[i];
                break;
            }
        }

        if (rep != null)
        {
            for (int i = 0; i < rep.list.Count; i++)
            {
                // The walk stops at the first entry above the unlocked layer, so the list is read
                // as ascending by unLockLayer. If the first entry is already too high, or no
                // repository matches, the result is 0.
                if (rep.list[i].unLockLayer > unLockLayer)
                    break;
                id = rep.list[i].goodsIndex;
            }
        }

        return id;
    }
    #endregion
}
