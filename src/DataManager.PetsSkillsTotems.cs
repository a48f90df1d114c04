/*
 * Holds config tables loaded as Unity assets and answers lookups over them for medals, upgrades,
 * pets, skills, talents, soul items, beasts, runes and treasures. Reader callbacks cast each asset
 * to its config type and either keep it in a field or copy its entries into lists and dictionaries
 * keyed by ID. The Get methods then scan those lists in order or look up the dictionaries, and
 * return the first match. A miss returns null, 0, 1, 999, an empty string or a new empty list,
 * depending on the method, and a few misses are also logged through Debug.LogError when
 * LOG.LogError is set. A lookup that reads a config field only works after that config's reader
 * has run.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public partial class DataManager :UnitySingleton<DataManager>, IManager
{
    /// <summary>
    /// Scans medalInfo in order and returns the first entry whose MedalID matches. On a miss it
    /// logs when LOG.LogError is set and returns null, and GetMedalFightPower turns that null into
    /// 0.
    /// </summary>
    public MedalInfo GetMedalInfo(int medalID)
    {
        for (int i = 0; i < medalInfo.Count; i++)
        {
            if (medalInfo[i].MedalID == medalID)
            {
                return medalInfo[i];
            }
        }
        if (LOG.LogError)
            global::UnityEngine.Debug.LogError("获取称号ID错误: " + medalID);
        return null;
    }
    /// <summary>
    /// Uses the same scan as GetMedalInfo but returns the entry's NameID passed through GetString.
    /// A miss returns string.Empty and is not logged.
    /// </summary>
    public string GetMedalInfoName(int medalID)
    {
        for (int i = 0; i < medalInfo.Count; i++)
        {
            if (medalInfo[i].MedalID == medalID)
            {
                return GetString(medalInfo[i].NameID);
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// 获取称号的战灵
    /// </summary>
    /// <param name="medal">称号id</param>
    /// <param name="medalLv">称号等级</param>
    /// <param name="occFightType">职业战力类型</param>
    /// <returns></returns>
    public float GetMedalFightPower(int medal, int medalLv, int occFightType)
    {
        // Each property of the medal adds Helper's fight power for its proIndex and for the value
        // GetAddValueByLv gives at medalLv. For example, two properties worth 10 and 25 at that
        // level give 35. A medal with no properties also sums to 0.
        MedalInfo thisMedal = GetMedalInfo(medal);
        if (thisMedal == null)
            return 0f;
        // Levels of 0 or below count as not owned, so the property loop is skipped.
        if (medalLv <= 0)
            return 0f;
        float result = 0f;
        for (int i = 0; i < thisMedal.medalProperty.Count; i++)
        {
            result += MySingleton<Helper>.Instance.GetFightPower(occFightType, thisMedal.medalProperty[i].proIndex, thisMedal.GetAddValueByLv(medalLv, thisMedal.medalProperty[i].ValueIndex), false);
        }
        return result;
    }
    #region 元神列表
    /// <summary>
    /// The asset is cast with as, so an asset of any other type leaves SLConfig null, and
    /// GetSpiritInfo then cannot read lists.
    /// </summary>
    public void OnReadShenGe(UnityEngine.Object ta)
    {
        SLConfig = ta as SpiritlistConfig;
    }
    /// <summary>
    /// Returns the first list entry whose level equals lv, or null when no level matches.
    /// </summary>
    public SpiritlistInfo GetSpiritInfo(int lv)
    {
        for (int i = 0; i < SLConfig.lists.Count; i++)
        {
            if (SLConfig.lists[i].level == lv)
            {
                return SLConfig.lists[i];
            }
        }
        return null;
    }
    #endregion
    #region 升级系统
    /// <summary>
    /// The lookups in this region read the sub-tables of shConfig (shLvCf, starCf, skillCf,
    /// shFJInfo) directly. GetSHLevelList is the only one that checks them for null first.
    /// </summary>
    void LoadShengHenConfig(UnityEngine.Object ta)
    {
        shConfig = ta as ShengHenConfig;
    }
    /// <summary>
    /// Scans the level table in order and returns the first entry whose lv equals Lv, or null.
    /// </summary>
    public LevelInfos GetSHLvInfoByLv(int Lv)
    {
        for (int i = 0; i < shConfig.shLvCf.LvInfo.Count; i++)
        {
            if (Lv == shConfig.shLvCf.LvInfo[i].lv)
            {
                return shConfig.shLvCf.LvInfo[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Returns null instead of throwing when the config or its level table has not been set.
    /// </summary>
    public SHLvConfig GetSHLevelList()
    {
        if (shConfig != null && shConfig.shLvCf != null)
        {
            return shConfig.shLvCf;
        }
        return null;
    }
    /// <summary>
    /// Both keys must match. For example, a query for stairs 2 and starLv 3 skips an entry with
    /// stairs 2 and starLv 4.
    /// </summary>
    public StarInfos GetStarInfoByLv(int stairs, int starLv)
    {
        for (int i = 0; i < shConfig.starCf.starInfo.Count; i++)
        {
            if (stairs == shConfig.starCf.starInfo[i].stairs && starLv == shConfig.starCf.starInfo[i].starLv)
            {
                return shConfig.starCf.starInfo[i];
            }
        }
        return null;
    }
    public StarInfos GetStarInfoByID(int id)
    {
        for (int i = 0; i < shConfig.starCf.starInfo.Count; i++)
        {
            if (id == shConfig.starCf.starInfo[i].id)
            {
                return shConfig.starCf.starInfo[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Matches on the entry's id field and returns the first hit, or null.
    /// </summary>
    public SHSkillInfo GetSHSkillInfoByLv(int id)
    {
        for (int i = 0; i < shConfig.skillCf.skillInfo.Count; i++)
        {
            if (id == shConfig.skillCf.skillInfo[i].id)
            {
                return shConfig.skillCf.skillInfo[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Returns the config's own list object, so anything a caller changes in it also changes the
    /// loaded config.
    /// </summary>
    public List<SHCaiLiaoInfo> GetSHFenJieCLInfoByID()
    {
        return shConfig.shFJInfo.SHFJCaiLiaoInfo;
    }
    #endregion
    #region 宠物系统                                     
    /// <summary>
    /// Appends equips, talents and feed entries to petEquips, petTalentIndex and petFeeds on top of
    /// whatever those lists already hold. The scans below return the first entry with a matching
    /// ID.
    /// </summary>
    void PetMiscRead(UnityEngine.Object ta)
    {
        PetMiscConfig tempMC = ta as PetMiscConfig;
        for (int i = 0; i < tempMC.petEquipConfig.petEquipInfo.Count; i++)
        {
            petEquips.Add(tempMC.petEquipConfig.petEquipInfo[i]);
        }
        for (int i = 0; i < tempMC.petTalent.petTalens.Count; i++)
        {
            petTalentIndex.Add(tempMC.petTalent.petTalens[i]);
        }
        for (int i = 0; i < tempMC.petFeedD.petFeedInfo.Count; i++)
        {
            petFeeds.Add(tempMC.petFeedD.petFeedInfo[i]);
        }
        // The three EP values fill slots 0 to 2 of PetDrugExp, so that array needs at least three
        // slots.
        PetDrugExp[0] = tempMC.petFeedD.EP1;
        PetDrugExp[1] = tempMC.petFeedD.EP2;
        PetDrugExp[2] = tempMC.petFeedD.EP3;
        tempMC = null;
    }
    /// <summary>
    /// Indexes every pet by baseinfo.petIndex. If two pets share an index, the later one replaces
    /// the earlier in PetsIndex.
    /// </summary>
    void OnPetConfigRead(UnityEngine.Object ta)
    {
        petBaseConfig = ta as PetConfig;
        // A failed cast is logged when LOG.LogError is set.
        if (petBaseConfig == null)
        {
            if (LOG.LogError)
                global::UnityEngine.Debug.LogError("宠物配置表挂了");
            
        }
        // SetProData runs on the whole config before any pet is put into PetsIndex.
        petBaseConfig.SetProData();
        for (int i = 0; i < petBaseConfig.Pets.Count; i++)
        {
            PetsIndex[petBaseConfig.Pets[i].baseinfo.petIndex] = petBaseConfig.Pets[i];
        }
    }
    /// <summary>
    /// Finds the pet through GetPetInfoByIndex, which logs unknown pets, and then returns the first
    /// quality entry whose quality equals PetQuality. It returns null when either the pet or the
    /// quality is missing.
    /// </summary>
    public PetQualityInfo GetPetQuality(uint petIndex, int PetQuality)
    {
        OnePetInfo onePet = GetPetInfoByIndex(petIndex);
        if (onePet == null)
        {
            return null;
        }
        for (int i = 0; i < onePet.petConfigQuality.petQuanlitys.Count; i++)
        {
            if (onePet.petConfigQuality.petQuanlitys[i].quality == PetQuality)
            {
                return onePet.petConfigQuality.petQuanlitys[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Chains on GetPetQuality and then matches the star entry by rank. It returns null when the
    /// pet, the quality or the rank is not configured.
    /// </summary>
    public PetSarInfo GetPetStar(uint petIndex, int petQuality, int petStar)
    {
        PetQualityInfo onePetQ = GetPetQuality(petIndex, petQuality);
        if (onePetQ == null)
        {
            return null;
        }
        for (int i = 0; i < onePetQ.petstars.Count; i++)
        {
            if (onePetQ.petstars[i].rank == petStar)
            {
                return onePetQ.petstars[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Passes the check to the pet's own HaveThisSkillAndLv. An unknown pet gives false, and
    /// GetPetInfoByIndex logs it.
    /// </summary>
    public bool PetHaveThisSkillAndLv(uint petIndex, int sID, int sLv)
    {
        OnePetInfo pI = GetPetInfoByIndex(petIndex);
        if (pI != null)
        {
            return pI.HaveThisSkillAndLv(sID, sLv);
        }
        return false;
    }
    /// <summary>
    /// Returns true when any entry in petEquips has this ID. No level data is checked.
    /// </summary>
    public bool GameHaveThisPetGood(int gIndex)
    {
        for (int i = 0; i < petEquips.Count; i++)
        {
            if (petEquips[i].ID == gIndex)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Searches the level list of the equip it is given, and logs a miss together with the equip's
    /// ID.
    /// </summary>
    public PetEquipLv GetPetGoodLvInfo(PetEquipInfo pEquips, int Level)
    {
        for (int i = 0; i < pEquips.petELv.Count; i++)
        {
            if (pEquips.petELv[i].level == Level)
            {
                return pEquips.petELv[i];
            }
        }
        if (LOG.LogError)
            global::UnityEngine.Debug.LogError("not find petgood " + pEquips.ID + " have level " + Level);
        return null;
    }
    /// <summary>
    /// Unlike the overload above, this one keeps scanning if an equip with the right ID lacks the
    /// level, so a later entry with the same ID can still supply it. The miss is logged only after
    /// every entry has been tried.
    /// </summary>
    public PetEquipLv GetPetGoodLvInfo(int gIndex, int Level)
    {
        for (int i = 0; i < petEquips.Count; i++)
        {
            if (petEquips[i].ID == gIndex)
            {
                for (int a = 0; a < petEquips[i].petELv.Count; a++)
                {
                    if (petEquips[i].petELv[a].level == Level)
                    {
                        return petEquips[i].petELv[a];
                    }
                }
            }
        }
        if (LOG.LogError)
            global::UnityEngine.Debug.LogError("not find petgood " + gIndex + " have level " + Level);
        return null;
    }
    /// <summary>
    /// Returns the quality of the first equip with this ID. Because 0 is returned for an unknown
    /// ID, a configured quality of 0 cannot be told apart from a miss.
    /// </summary>
    public int GetPetEQuipQuality(int gIndex)
    {
        for (int i = 0; i < petEquips.Count; i++)
        {
            if (petEquips[i].ID == gIndex)
            {
                return petEquips[i].quality;
            }
        }
        return 0;
    }
    public PetEquipInfo GetPetGood(int gIndex)
    {
        for (int i = 0; i < petEquips.Count; i++)
        {
            if (petEquips[i].ID == gIndex)
            {
                return petEquips[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Returns the first talent entry whose ID equals tID, or null.
    /// </summary>
    public PetTalentInfo GetPetTalentInfo(int tID)
    {
        for (int i = 0; i < petTalentIndex.Count; i++)
        {
            if (petTalentIndex[i].ID == tID)
            {
                return petTalentIndex[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Every talent entry whose ID equals index is searched for the level, in list order. The
    /// result is null if none of them has that level.
    /// </summary>
    public PetTalentLevel GetPetTalentLevelInfo(int index, int lv)
    {
        for (int i = 0; i < petTalentIndex.Count; i++)
        {
            if (petTalentIndex[i].ID == index)
            {
                for (int a = 0; a < petTalentIndex[i].petTLevel.Count; a++)
                {
                    if (petTalentIndex[i].petTLevel[a].Level == lv)
                    {
                        return petTalentIndex[i].petTLevel[a];
                    }
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Searches only the level list of the talent it is given, so no ID lookup happens here.
    /// </summary>
    public PetTalentLevel GetPetTalentLevelInfo(PetTalentInfo pTI, int lv)
    {
        for (int i = 0; i < pTI.petTLevel.Count; i++)
        {
            if (pTI.petTLevel[i].Level == lv)
            {
                return pTI.petTLevel[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Returns true when any talent entry has this ID.
    /// </summary>
    public bool GameHaveThisPetTalent(int index)
    {
        for (int i = 0; i < petTalentIndex.Count; i++)
        {
            if (petTalentIndex[i].ID == index)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Appends string-table entry 150592, formatted with star as its argument, to the name. The
    /// whole text is then coloured by quality, which is cast directly to EMyColor and so must match
    /// one of that enum's values.
    /// </summary>
    public string GetPetName(string name, int quality, int star)
    {
        name += string.Format(GetString(150592), star);
        return MyColor.GetColor(name, (EMyColor)quality);
    }
    /// <summary>
    /// The pet accessors below call this before indexing PetsIndex, so an unknown pet returns a
    /// default value instead of raising KeyNotFoundException.
    /// </summary>
    public bool HasThisPetInfo(uint petIndex)
    {
        return PetsIndex.ContainsKey(petIndex);
    }
    /// <summary>
    /// Returns 0 for a pet that is not configured.
    /// </summary>
    public int GetPetAttackType(uint pIndex)
    {
        if (HasThisPetInfo(pIndex))
        {
            return PetsIndex[pIndex].baseinfo.AttType;
        }
        return 0;
    }
    public string GetPetIconName(uint petIndex)
    {
        if (HasThisPetInfo(petIndex))
        {
            return PetsIndex[petIndex].baseinfo.IconName;
        }
        return string.Empty;
    }
    /// <summary>
    /// Scans the pet's level data for an entry whose petLevel equals Level and returns its petExp
    /// cast to int. A level that is not configured returns 0.
    /// </summary>
    public int GetPetLevelExp(OnePetInfo oPI, int Level)
    {
        for (int i = 0; i < oPI.levelData.petConfigLevelData.Count; i++)
        {
            if (oPI.levelData.petConfigLevelData[i].petLevel == Level)
            {
                return (int)oPI.levelData.petConfigLevelData[i].petExp;
            }
        }
        return 0;
    }
    //从配置中得到宠物升级需要的经验
    public int GetPetLevelExp(uint petIndex, int Level)
    {
        OnePetInfo onePet = GetPetInfoByIndex(petIndex);
        if (onePet == null)
        {
            return 0;
        }
        for (int i = 0; i < onePet.levelData.petConfigLevelData.Count; i++)
        {
            if (onePet.levelData.petConfigLevelData[i].petLevel == Level)
            {
                return (int)onePet.levelData.petConfigLevelData[i].petExp;
            }
        }
        return 0;
    }
    //根据宠物ID得到基础属性
    public OnePetInfo GetPetInfoByIndex(uint petIndex)
    {
        if (HasThisPetInfo(petIndex))
        {
            return PetsIndex[petIndex];
        }
        if (LOG.LogError)
            global::UnityEngine.Debug.LogError("Pet Not Find:" + petIndex);
        return null;
    }
    //根据品质ID得到宠物品质的属性及资质
    public PetSarInfo GetPetStarInfo(uint quality, uint petIndex, int rank)
    {
        if (HasThisPetInfo(petIndex) == false)
        {
            return null;
        }
        OnePetInfo petI = GetPetInfoByIndex(petIndex);
        for (int i = 0; i < petI.petConfigQuality.petQuanlitys.Count; i++)
        {
            if (petI.petConfigQuality.petQuanlitys[i].quality == quality)
            {
                for (int o = 0; o < petI.petConfigQuality.petQuanlitys[i].petstars.Count; o++)
                {
                    if (petI.petConfigQuality.petQuanlitys[i].petstars[o].rank == rank)
                    {
                        return petI.petConfigQuality.petQuanlitys[i].petstars[o];
                    }
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Builds a new list on each call from every pet whose BookType equals type. The list follows
    /// PetsIndex enumeration order and is empty when no pet matches.
    /// </summary>
    public List<OnePetInfo> GetPetInfoByType(int type)
    {
        List<OnePetInfo> returnLists = new List<OnePetInfo>();
        foreach (var item in PetsIndex)
        {
            if (item.Value.baseinfo.BookType == type)
            {
                returnLists.Add(item.Value);
            }
        }
        return returnLists;
    }
    #endregion
    #region 特殊素材
    /// <summary>
    /// 读取特殊素材
    /// </summary>
    void OnLoadMaterialsEx(UnityEngine.Object text)
    {
        // A failed cast leaves ExMaterialsC null, and both lookups in this region then fail when
        // they read ExMaterials.
        ExMaterialsC = text as MExConfig;
    }
    /// <summary>
    /// Matches on textnameid and returns the first hit, or null.
    /// </summary>
    public MexMaterials GetMaterialExInfo(int materialIndex)
    {
        for (int i = 0; i < ExMaterialsC.ExMaterials.Count; i++)
        {
            if (ExMaterialsC.ExMaterials[i].textnameid == materialIndex)
            {
                return ExMaterialsC.ExMaterials[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Returns the config's own list rather than a copy.
    /// </summary>
    public List<MexMaterials> GEtMaterialList()
    {
        return ExMaterialsC.ExMaterials;
    }
    #endregion
    #region LoadingTips
    void OnLoadingTipsRead(UnityEngine.Object ta)
    {
        loadingTipsList = ta as LoadingTips;
    }
    /// <summary>
    /// Unity's int Random.Range excludes its upper bound, so the index runs from 0 to Count - 1.
    /// For example, with 4 tips the index is 0, 1, 2 or 3. The method returns an empty string when
    /// no config is loaded, when the list is empty, or when the chosen tip's string is empty.
    /// </summary>
    public string GetLoadingTips()
    {
        if (loadingTipsList != null && loadingTipsList.TipsList.Count > 0)
        {
            int random = UnityEngine.Random.Range(0, loadingTipsList.TipsList.Count);
            string result = GetString(loadingTipsList.TipsList[random].strid);
            if (!result.Equals(string.Empty))
            {
                return result;
            }
            return string.Empty;
        }
        return string.Empty;
    }
    #endregion
    #region 技能数据
    /// <summary>
    /// 加载所有技能信息
    /// </summary>
    void Load_Skill(UnityEngine.Object[] oo)
    {
        for (int i = 0; i < oo.Length; i++)
        {
            OnSkillDataRead(oo[i] as SkillConfig);
        }
        unity3dCount += 1;
    }
    /// <summary>
    /// The first skill read for an ID is kept. Any later skill with the same SKILL_ID, from this
    /// config or from one read earlier, is logged and dropped.
    /// </summary>
    void OnSkillDataRead(SkillConfig config)
    {
        for (int i = 0; i < config.skills.Count; i++)
        {
            if (SkillIndex.ContainsKey(config.skills[i].SKILL_ID) == false)
            {
                SkillIndex.Add(config.skills[i].SKILL_ID, config.skills[i]);
            }
            else
            {
                if (LOG.LogError)
                    global::UnityEngine.Debug.LogError("相同技能ID " + config.skills[i].SKILL_ID);
            }
        }
    }
    /// <summary>
    /// Returns 1 for an unknown skill, not 0.
    /// </summary>
    public int GetSkillRandoms(int sID)
    {
        if (SkillIndex.ContainsKey(sID))
        {
            return SkillIndex[sID].UseRandom;
        }
        return 1;
    }
    /// <summary>
    /// Returns 0 for an unknown skill.
    /// </summary>
    public ulong GetSkillAutoCDTime(int sID)
    {
        if (SkillIndex.ContainsKey(sID))
        {
            return SkillIndex[sID].AutoCDTime;
        }
        return 0;
    }
    public bool GameHaveThisSkill(int sID)
    {
        return SkillIndex.ContainsKey(sID);
    }
    /// <summary>
    /// 根据技能ID及等级得到技能等级
    /// </summary>
    /// <param name="skillID">技能ID</param>
    /// <param name="sLV">等级</param>
    /// <returns></returns>
    public Skill_Lv GetSkillLVInfo(int skillID, int sLV)
    {
        Skill_Lv retS = null;
        if (SkillIndex.ContainsKey(skillID))
        {
            List<Skill_Lv> listS = SkillIndex[skillID].skilllvSet.skill_lv;
            for (int i = 0; i < listS.Count; i++)
            {
                if (listS[i].Level == sLV)
                {
                    retS = listS[i];
                    break;
                }
            }
            listS = null;
        }
        return retS;
    }
    /// <summary>
    /// Logs unknown IDs when LOG.LogError is set. Because the two skill-list builders below call
    /// this, an unknown ID in SkillListByMain logs an error and is then skipped.
    /// </summary>
    public SkillOne GetSkillByID(int skillID)
    {
        if (SkillIndex.ContainsKey(skillID))
        {
            return SkillIndex[skillID];
        }
        if (LOG.LogError)
            global::UnityEngine.Debug.LogError("NO Skill In ID: " + skillID);
        return null;
    }
    public string GetSkillIconByID(int skillID)
    {
        if (SkillIndex.ContainsKey(skillID))
        {
            return SkillIndex[skillID].IconName;
        }
        return string.Empty;
    }
    //获取战斗技能
    public List<SkillOne> GetZDSkillList()
    {
        List<SkillOne> resultList = new List<SkillOne>();
        // MainPlayer is read before the list is built, so a main player has to exist when this
        // method is called.
        int normalType = UnitySingleton<PlayerManager>.Instance.MainPlayer.OccStage;
        // Fills SkillListByMain on first use when it is still empty.
        if (SkillListByMain.Count == 0)
        {
            InitPlayerSkillList();
        }
        for (int i = 0; i < SkillListByMain.Count; i++)
        {
            SkillOne temS = GetSkillByID(SkillListByMain[i]);
            if (temS == null || temS.NotShowInUI == 1)
            {
                continue;
            }
            if (temS.SkillType != 5)
            {
                if (temS.StageExclusive == 0 || (temS.StageExclusive - 1) == normalType)
                {
                    resultList.Add(temS);
                }
            }
        }
        return resultList;
    }
    //获取被动技能
    public List<SkillOne> GetBDSkillList()
    {
        List<SkillOne> resultList = new List<SkillOne>();
        for (int i = 0; i < SkillListByMain.Count; i++)
        {
            SkillOne temS = GetSkillByID(SkillListByMain[i]);
            if (temS == null||temS.NotShowInUI==1)
            {
                continue;
            }
            if (temS.SkillType == 5)
            {
                resultList.Add(temS);
            }
        }
        return resultList;
    }
    /// <summary>
    /// Copies each tree's TalentBranchID onto every talent in the tree, and then indexes the talent
    /// by TalentID. A later talent with the same ID replaces the earlier one.
    /// </summary>
    void OnRoleTalentRead(UnityEngine.Object text)
    {
        myTalents = text as talentskillconfig;
        for (int i = 0; i < myTalents.talents.Count; i++)
        {
            for (int k = 0; k < myTalents.talents[i].talents.Count; k++)
            {
                // GetTalentBranchIDByTalnetID reads the value stamped here.
                myTalents.talents[i].talents[k].TalentBranchID = myTalents.talents[i].TalentBranchID;
                DicMyTalent[myTalents.talents[i].talents[k].TalentID] = myTalents.talents[i].talents[k];
            }
        }
    }
    public MyTalentSkill GetTalentSkillInfoByID(int talentID)
    {
        if (DicMyTalent.ContainsKey(talentID))
        {
            return DicMyTalent[talentID];
        }
        return null;
    }
    /// <summary>
    /// 根据天赋ID得到对应的技能树ID
    /// </summary>
    /// <param name="talentID"></param>
    /// <returns></returns>
    public int GetTalentBranchIDByTalnetID(int talentID)
    {
        // Returns 0 for an unknown talent.
        if (DicMyTalent.ContainsKey(talentID))
        {
            return DicMyTalent[talentID].TalentBranchID;
        }
        return 0;
    }

    public string GetMyTalentSkillNameByID(int talentID)
    {
        if (DicMyTalent.ContainsKey(talentID))
        {
            return GetString(DicMyTalent[talentID].SkillName);
        }
        return string.Empty;
    }
    /// <summary>
    /// Scans the trees in order and returns the first one with this TalentBranchID, or null.
    /// </summary>
    public TalentSkillTree GetTalentTreeByID(int treeID)
    {
        for (int a = 0; a < myTalents.talents.Count; a++)
        {
            if (myTalents.talents[a].TalentBranchID == treeID)
            {
                return myTalents.talents[a];
            }
        }
        return null;
    }
    /// <summary>
    /// 其它职业树ID
    /// </summary>
    /// <param name="occ"></param>
    /// <param name="brachType"></param>
    /// <param name="curProType"></param>
    /// <returns></returns>
    public int GetOtherTalentTreeIDByOcc(int occ, int brachType, int curProType)
    {
        for (int a = 0; a < myTalents.talentOcc.Count; a++)
        {
            if (myTalents.talentOcc[a].occ == occ)
            {
                for (int b = 0; b < myTalents.talentOcc[a].brachInfo.Count; b++)
                {
                    if (myTalents.talentOcc[a].brachInfo[b].type == brachType)
                    {
                        return curProType == 1 ? myTalents.talentOcc[a].brachInfo[b].TalentBranchID_1 : myTalents.talentOcc[a].brachInfo[b].TalentBranchID_2;

                    }
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// Only curProType 1 and 2 return a name. Any other value lets the scan run on and end with
    /// string.Empty.
    /// </summary>
    public string GetTalentProNameOccPro(int occ, int curProType)
    {
        for (int a = 0; a < myTalents.talentOcc.Count; a++)
        {
            if (myTalents.talentOcc[a].occ == occ)
            {
                if (curProType == 1)
                {
                    return GetString(myTalents.talentOcc[a].NameIndex1);
                }
                else if (curProType == 2)
                {
                    return GetString(myTalents.talentOcc[a].NameIndex2);
                }
            }
        }
        return string.Empty;
    }
    #endregion
    #region 附魂系统
    /// <summary>
    /// Clears myMolInfoList before filling it, so a reread replaces the old entries.
    /// ResposeLevelData runs on each entry before it is stored under its GIndex, and a later entry
    /// with the same GIndex replaces the earlier one.
    /// </summary>
    void OnMolingRead(UnityEngine.Object text)
    {
        molConfig = text as MolConfig;
        myMolInfoList.Clear();
        for (int i = 0; i < molConfig.molList.Count; i++)
        {
            molConfig.molList[i].ResposeLevelData();
            myMolInfoList[molConfig.molList[i].GIndex] = molConfig.molList[i];
        }
    }
    /// <summary>
    /// 根据魔灵ID及经验得到魔灵等级
    /// </summary>
    /// <param name="mIndex"></param>
    /// <param name="molExp"></param>
    /// <returns></returns>
    public int GetMolLevelByExp(int mIndex, uint molExp)
    {
        if (myMolInfoList.ContainsKey(mIndex))
        {
            return myMolInfoList[mIndex].GetlevelByExp(molExp);
        }
        return 1;
    }
    public MolLevelInfo GetMolLevelInfoByIndexLv(int mIndex, int level)
    {
        if (myMolInfoList.ContainsKey(mIndex))
        {
            return myMolInfoList[mIndex].GetLevelInfo(level);
        }
        return null;
    }
    /// <summary>
    /// Returns the first make entry whose ListID equals makeID, or null.
    /// </summary>
    public MolMakeInfo GetMolMakeInfoByID(int makeID)
    {
        for (int i = 0; i < molConfig.makeList.Count; i++)
        {
            if (molConfig.makeList[i].ListID == makeID)
            {
                return molConfig.makeList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Returns the config's own tag list.
    /// </summary>
    public List<MolComTag> GetMolMakeTagList()
    {
        return molConfig.tagInfo;
    }

    /// <summary>
    /// An unknown pos returns 0, which cannot be told apart from an OpenLv of 0.
    /// GetRunePosLevelLimit returns 999 for a miss instead.
    /// </summary>
    public int GetMolPosLevelByPos(int pos)
    {
        for (int i = 0; i < molConfig.molPosList.Count; i++)
        {
            if (molConfig.molPosList[i].Pos == pos)
            {
                return molConfig.molPosList[i].OpenLv;
            }
        }
        return 0;
    }
    /// <summary>
    /// Returns 0 when pos is not configured.
    /// </summary>
    public int GetMolPosETypeByPos(int pos)
    {
        for (int i = 0; i < molConfig.molPosList.Count; i++)
        {
            if (molConfig.molPosList[i].Pos == pos)
            {
                return molConfig.molPosList[i].MolEquipType;
            }
        }
        return 0;
    }
    /// <summary>
    /// Uses the entry's GetLevelFJExp and returns 0 for an unknown mIndex.
    /// </summary>
    public int GetMyMolFJExpByIndexLv(int mIndex, int lv)
    {
        if (myMolInfoList.ContainsKey(mIndex))
        {
            return myMolInfoList[mIndex].GetLevelFJExp(lv);
        }
        return 0;
    }
    public MolDInfo GetMyMolInfoByID(int index)
    {
        if (myMolInfoList.ContainsKey(index))
        {
            return myMolInfoList[index];
        }
        return null;
    }
    /// <summary>
    /// Uses the entry's GetNameWithQuality and returns string.Empty for an unknown index.
    /// </summary>
    public string GetMyMolNameByID(int index)
    {
        if (myMolInfoList.ContainsKey(index))
        {
            return myMolInfoList[index].GetNameWithQuality();
        }
        return string.Empty;
    }
    #endregion
    #region 神兽系统
    public void ReadDogzConfig(UnityEngine.Object text)
    {
        // The lookups in this region read dogzConfig directly and do not check it for null.
        dogzConfig = text as ShenShouConfig;
    }
    /// <summary>
    /// Returns the first dogzInfos entry whose id matches, or null.
    /// </summary>
    public SSInfoThis GetOneSSInfo(int id)
    {
        for (int i = 0; i < dogzConfig.dogzInfos.Count; i++)
        {
            if (dogzConfig.dogzInfos[i].id == id)
            {
                return dogzConfig.dogzInfos[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 神兽等级信息
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public EquipLvInfo GetLvValuebylv(int lv)
    {
        for (int i = 0; i < dogzConfig.SSEqExps.Count; i++)
        {
            if (dogzConfig.SSEqExps[i].lv == lv)
            {
                return dogzConfig.SSEqExps[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 根据部位及等级得到相应的属性增量
    /// </summary>
    /// <param name="lv"></param>
    /// <param name="pos"></param>
    /// <returns></returns>
    public SSEqQHPro GetEqPropByPosLv(int lv, int pos)
    {
        for (int i = 0; i < dogzConfig.SSEqLvPros.Count; i++)
        {
            if (dogzConfig.SSEqLvPros[i].pos == pos)
            {
                for (int k = 0; k < dogzConfig.SSEqLvPros[i].SSEqPros.Count; k++)
                {
                    if (dogzConfig.SSEqLvPros[i].SSEqPros[k].lve == lv)
                    {
                        return dogzConfig.SSEqLvPros[i].SSEqPros[k];
                    }
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 读取神兽类型及品质对应的炼化配置表
    /// </summary>
    /// <param name="type"></param>
    /// <param name="quality"></param>
    /// <returns></returns>
    public SSQHDoubleEat GetShenShouBaseFJInfo(int type, int quality)
    {
        for (int i = 0; i < dogzConfig.ssDoubelEats.Count; i++)
        {
            if (dogzConfig.ssDoubelEats[i].type == type && dogzConfig.ssDoubelEats[i].quality == quality)
            {
                return dogzConfig.ssDoubelEats[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Returns the TotalPoint of the first SSEqExps entry with this lv, or 0 when that level is not
    /// configured.
    /// </summary>
    public uint GetShenShouFJExp(int sLv)
    {
        for (int i = 0; i < dogzConfig.SSEqExps.Count; i++)
        {
            if (dogzConfig.SSEqExps[i].lv == sLv)
            {
                return dogzConfig.SSEqExps[i].TotalPoint;
            }
        }
        return 0;
    }
    /// <summary>
    /// Scans from the end and returns the lv of the last entry whose TotalPoint is at most exp.
    /// This gives the highest level reached only if TotalPoint rises through the list. For example,
    /// with TotalPoints 0, 100 and 300 for levels 1, 2 and 3, an exp of 150 gives level 2 and an
    /// exp of 300 gives level 3. An exp below every entry gives 0.
    /// </summary>
    public int GetShenshouEqLv(uint exp)
    {
        for (int i = dogzConfig.SSEqExps.Count - 1; i >= 0; i--)
        {
            if (exp >= dogzConfig.SSEqExps[i].TotalPoint)
            {
                return dogzConfig.SSEqExps[i].lv;
            }
        }
        return 0;
    }
    /// <summary>
    /// 神兽装备强化属性加成
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="lv"></param>
    /// <returns></returns>
    public int GetShenShouProValueByLv(int pos, int lv)
    {
        for (int i = 0; i < dogzConfig.SSEqLvPros.Count; i++)
        {
            if (dogzConfig.SSEqLvPros[i].pos == pos)
            {
                for (int a = 0; a < dogzConfig.SSEqLvPros[i].SSEqPros.Count; a++)
                {
                    if (dogzConfig.SSEqLvPros[i].SSEqPros[a].lve == lv)
                    {
                        return dogzConfig.SSEqLvPros[i].SSEqPros[a].value;
                    }
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// 神兽装备强化属性该增加类型
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public int GetShenShouProTypeBypos(int pos)
    {
        for (int i = 0; i < dogzConfig.SSEqLvPros.Count; i++)
        {
            if (dogzConfig.SSEqLvPros[i].pos == pos)
            {
                return dogzConfig.SSEqLvPros[i].UpType;
            }
        }
        return 0;
    }
    /// <summary>
    /// Returns the first entry for pos, or null.
    /// </summary>
    public EquipLvPro GetEqPropBypos(int pos)
    {
        for (int i = 0; i < dogzConfig.SSEqLvPros.Count; i++)
        {
            if (dogzConfig.SSEqLvPros[i].pos == pos)
            {
                return dogzConfig.SSEqLvPros[i];
            }
        }
        return null;
    }
    /// <summary>
    /// num is cast to int before the comparison, so values above int.MaxValue become negative and
    /// match nothing.
    /// </summary>
    public SSAddCount GetSSCZKCountByID(uint num)
    {
        for (int i = 0; i < dogzConfig.ssCZKs.addCounts.Count; i++)
        {
            if (dogzConfig.ssCZKs.addCounts[i].curNum == (int)num)
            {
                return dogzConfig.ssCZKs.addCounts[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Returns the creature's own skill list, or null when the id is unknown.
    /// </summary>
    public List<SSskillInfos> GetSSSkillListByID(int id)
    {
        for (int i = 0; i < dogzConfig.dogzInfos.Count; i++)
        {
            if (dogzConfig.dogzInfos[i].id == id)
            {
                return dogzConfig.dogzInfos[i].skillInfos;
            }
        }
        return null;
    }
    /// <summary>
    /// 神兽每个部位装备开启ID
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public SSCanEqQuality GetSSCanEqQuality(int id, int pos)
    {

        for (int i = 0; i < dogzConfig.dogzInfos.Count; i++)
        {
            if (dogzConfig.dogzInfos[i].id == id)
            {
                for (int j = 0; j < dogzConfig.dogzInfos[i].dQualistyList.Count; j++)
                {
                    if (dogzConfig.dogzInfos[i].dQualistyList[j].pos == pos)
                    {
                        return dogzConfig.dogzInfos[i].dQualistyList[j];
                    }
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 根据神兽ID及技能ID获取技能
    /// </summary>
    /// <param name="ssID"></param>
    /// <param name="sID"></param>
    /// <returns></returns>
    public SSskillInfos GetSSSkillINfoByID(int ssID, int sID)
    {
        for (int i = 0; i < dogzConfig.dogzInfos.Count; i++)
        {
            if (dogzConfig.dogzInfos[i].id == ssID)
            {
                for (int j = 0; j < dogzConfig.dogzInfos[i].skillInfos.Count; j++)
                {
                    if (dogzConfig.dogzInfos[i].skillInfos[j].id == sID)
                    {
                        return dogzConfig.dogzInfos[i].skillInfos[j];
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Uses the same pos and lve match as GetShenShouProValueByLv but returns lvGrade, or 0 on a
    /// miss.
    /// </summary>
    public int GetQHGradeByLv(int pos, int lv)
    {
        for (int i = 0; i < dogzConfig.SSEqLvPros.Count; i++)
        {
            if (dogzConfig.SSEqLvPros[i].pos == pos)
            {
                for (int a = 0; a < dogzConfig.SSEqLvPros[i].SSEqPros.Count; a++)
                {
                    if (dogzConfig.SSEqLvPros[i].SSEqPros[a].lve == lv)
                    {
                        return dogzConfig.SSEqLvPros[i].SSEqPros[a].lvGrade;
                    }
                }
            }
        }
        return 0;
    }
    #endregion
    #region 符文系统
    /// <summary>
    /// ResetData runs on the config first. totemRunes is then cleared and refilled by index, and a
    /// later rune with the same index replaces the earlier one.
    /// </summary>
    void OnTotemCRead(UnityEngine.Object text)
    {
        totemC = text as TotemCon;
        totemC.ResetData();
        totemRunes.Clear();
        for (int i = 0; i < totemC.TotemRunes.Count; i++)
        {
            totemRunes[totemC.TotemRunes[i].index] = totemC.TotemRunes[i];
        }
    }
    /// <summary>
    /// Returns the config's own tag list.
    /// </summary>
    public List<MolComTag> GetTotemMakeTagList()
    {
        return totemC.tagInfo;
    }
    /// <summary>
    /// 根据符文索引得到符文属性 根据1级走
    /// </summary>
    /// <param name="RID"></param>
    /// <returns></returns>
    public List<PropertyBase> GetRuneProListTypeByIndex(int RID)
    {
        if (totemRunes.ContainsKey(RID))
        {
            return totemRunes[RID].GetProListByLevel(1);
        }
        return new List<PropertyBase>();
    }
    /// <summary>
    /// 根据符文索引及等级得到分解经验
    /// </summary>
    /// <param name="mIndex"></param>
    /// <param name="lv"></param>
    /// <returns></returns>
    public int GetMyTotemFJExpByIndexLv(int mIndex, int lv)
    {
        if (totemRunes.ContainsKey(mIndex))
        {
            return totemRunes[mIndex].GetLevelFJExp(lv);
        }
        return 0;
    }
    /// <summary>
    /// 根据符文ID及经验得到符文等级
    /// </summary>
    /// <param name="totemIndex"></param>
    /// <param name="toExp"></param>
    /// <returns></returns>
    public int GetTotemLevelByExp(int totemIndex, uint toExp)
    {
        if (totemRunes.ContainsKey(totemIndex))
        {
            return totemRunes[totemIndex].GetlevelByExp(toExp);
        }
        return 1;
    }
    /// <summary>
    /// Returns the first make entry whose ListID equals makeID, or null.
    /// </summary>
    public TotemMakeInfo GetTotemMakeInfoByID(int makeID)
    {
        for (int i = 0; i < totemC.makeList.Count; i++)
        {
            if (totemC.makeList[i].ListID == makeID)
            {
                return totemC.makeList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 得到经验分解的比率
    /// </summary>
    /// <returns></returns>
    public float GetRuneExpToExp()
    {
        return totemC.ExpToExp;
    }
    /// <summary>
    /// 根据符文品质ID得到符文信息
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public TotemRuneInfo GetTotemRuneByIndex(int index)
    {
        if (totemRunes.ContainsKey(index))
        {
            return totemRunes[index];
        }
        return null;
    }
    /// <summary>
    /// Uses the rune's GetRuneLevelInfo and returns null for an unknown index.
    /// </summary>
    public RuneLevelInfo GetTotemRuneLevelInfo(int index, int level)
    {
        if (totemRunes.ContainsKey(index))
        {
            return totemRunes[index].GetRuneLevelInfo(level);
        }
        return null;
    }
    //根据符文ID等级得到战力
    public float GetRuneLevelFightPower(int occT, int index, int Level)
    {
        if (totemRunes.ContainsKey(index))
        {
            return totemRunes[index].GetFightPower(occT, Level);
        }
        return 0f;
    }
    /// <summary>
    /// 根据玩家等级得到符文穿戴数量
    /// </summary>
    /// <returns></returns>
    public int GetRuneMaxCanEquipNum(int mLv)
    {
        int isOpenNum = 0;
        for (int i = 0; i < totemC.posInfos.Count; i++)
        {
            if (totemC.posInfos[i].openlevel <= mLv)
            {
                isOpenNum++;
            }
        }
        return isOpenNum;
    }
    /// <summary>
    /// 得到符文最大等级
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int GetTotemRuneMaxLevelByIndex(int index)
    {
        
        if (totemRunes.ContainsKey(index))
        {
            int leng = totemRunes[index].levels.Count;
            if (leng > 1)
                return totemRunes[index].levels[leng - 1].level;
        }
        return 1;
    }
    /// <summary>
    /// 得到符文是否可以直接自动分解
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public bool GetRuneCanAutoDecomose(int index)
    {
        if (totemRunes.ContainsKey(index))
            return totemRunes[index].AutoDecompose == 1;
        return false;
    }
    /// <summary>
    /// 根据符文品质ID得到符文品质
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int GetTotemRuneQualityByIndex(int index)
    {
        if (totemRunes.ContainsKey(index))
        {
            return totemRunes[index].quality;
        }
        return 0;
    }
    /// <summary>
    /// 根据符文品质ID得到符文类型
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int GetTotemRuneTypeByIndex(int index)
    {
        if (totemRunes.ContainsKey(index))
        {
            return totemRunes[index].RuneType;
        }
        return 0;
    }
    /// <summary>
    /// Returns the rune's isSafeLock value as stored, or 0 for an unknown index.
    /// </summary>
    public int GetTotemRuneIsSafeLockIDByIndex(int index)
    {
        if (totemRunes.ContainsKey(index))
        {
            return totemRunes[index].isSafeLock;
        }
        return 0;
    }
    /// <summary>
    /// 根据符文品质ID得到符文属性
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public List<PropertyBase> GetTotemRuneProIDByIndex(int index)
    {
        if (totemRunes.ContainsKey(index))
        {
            return totemRunes[index].GetProListByLevel(1);
        }
        return new List<PropertyBase>();
    }
    /// <summary>
    /// Returns baseexp, or 0 for an unknown index.
    /// </summary>
    public int GetTotemRuneBaseExp(int index)
    {
        if (totemRunes.ContainsKey(index))
        {
            return totemRunes[index].baseexp;
        }
        return 0;
    }
    /// <summary>
    /// Returns the config's own exchange list.
    /// </summary>
    public List<TotemExchange> GetTotemExchangeList()
    {
        return totemC.exchangeList;
    }
    /// <summary>
    /// A pos that is not configured returns 999, so the slot counts as locked for any level below
    /// 999.
    /// </summary>
    public int GetRunePosLevelLimit(int pos)
    {
        for (int i = 0; i < totemC.posInfos.Count; i++)
        {
            if (totemC.posInfos[i].pos == pos)
            {
                return totemC.posInfos[i].openlevel;
            }
        }
        return 999;
    }
    #endregion
    #region 远古遗迹相关
    void OnAncientTreasuresRead(UnityEngine.Object ta)
    {
        // The accessors in this region pass straight through to ancientreasuresC and do not check
        // it for null.
        ancientreasuresC = ta as TreasuresConfig;
    }
    /// <summary>
    /// The config's GetQualityInfo does the lookup for this quality.
    /// </summary>
    public TreasuresQualityInfo GetTreasuresQualityInfo(int quan)
    {
        return ancientreasuresC.GetQualityInfo(quan);
    }
    /// <summary>
    /// Returns the config's TenReward field.
    /// </summary>
    public int GetTreasuresOtherReward()
    {
        return ancientreasuresC.TenReward;
    }
    public int GetTreasuresCount()
    {
        return ancientreasuresC.totalcount;
    }
    /// <summary>
    /// GeTreasuresFreeCount returns the same freeCount field.
    /// </summary>
    public int GetTreasuresFreeCount()
    {
        return ancientreasuresC.freeCount;
    }
    /// <summary>
    /// The config's GetReInfo does the lookup for this count.
    /// </summary>
    public TreasuresReInfo GeTreasuresReInfo(int cout)
    {
        return ancientreasuresC.GetReInfo(cout);
    }
    public int GeTreasuresFreeCount()
    {
        return ancientreasuresC.freeCount;
    }
    /// <summary>
    /// The config's GetLevelInfo does the lookup for this level.
    /// </summary>
    public TreasuresLevelInfo GetTresauresLevelInfo(int Level)
    {
        return ancientreasuresC.GetLevelInfo(Level);
    }
    #endregion
}
