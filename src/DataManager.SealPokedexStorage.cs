/*
 * Extends the DataManager singleton with lookups over loaded config objects (dungeon room limits,
 * equipment split rewards, the KFQY activity, devil sealing, crystal towers, charm values,
 * pokedex, element skills). It also holds client-side state for the storage and temple storage
 * lists and for pokedex exchange info. Each Init or load callback casts a loaded
 * UnityEngine.Object with 'as' and stores it, sometimes also building an index dictionary, and
 * most getters then read that field without a null check, so the callback must run first. Storage
 * methods turn server bytes into Goods, keep IDs unique and sort by package position. Two language
 * helpers pull '@'-delimited markers out of LanguageData strings to get an original name or a UI
 * target.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;


public partial class DataManager : UnitySingleton<DataManager>, IManager
{
    /// <summary>
    /// Passes only when a Radis config exists for the room and its levelLimit is at most
    /// playerLevel. For example, with levelLimit 30, a level of 30 passes, 29 fails, and the
    /// default 0 fails for any positive limit. A missing room config also counts as a failure.
    /// </summary>
    public bool DungeonLevelLimitCheck(int roomIndex, int playerLevel = 0)
    {
        bool result = true;
        Radis radis = GetRadisConfigByRoomIndex(roomIndex);
        if (radis == null || radis.levelLimit > playerLevel)
        {
            result = false;
        }
        return result;
    }

	/// <summary>
	/// Replaces splitList with the list carried by the loaded EquipSplitConfig. CanSplit and
	/// GetClientShowBySplitIndex both read splitList.
	/// </summary>
	void InitSplitList(UnityEngine.Object text)
	{
		EquipSplitConfig temp = text as EquipSplitConfig;
		splitList =  temp.spliteList;
	}
	/// <summary>
	/// 是否可以分解
	/// </summary>
	/// <param name="index">分解索引</param>
	/// <returns></returns>
	public bool CanSplit(int index)
	{
		bool bResult = false;
		// The loop has no break, so the result is true if any entry has the index; duplicate
		// entries change nothing.
		foreach(EquipSplit es in splitList)
		{
			if(es.index == index)
			{
				bResult = true;
			}
		}
		return bResult;
	}
	public List<SplitReward> GetClientShowBySplitIndex(int index)
	{
		// Returns null when splitList is unset or no entry matches, so callers must handle null.
		// On a match it returns the config's own rewardList object, so changes made by a caller
		// change the stored config.
		List<SplitReward> tempList = null;
		if(splitList != null)
		{
			foreach(EquipSplit t1 in splitList)
			{
				if(t1.index == index)
				{
					tempList = t1.show.rewardList;
					break;
				}
			}
		}
		return tempList;
	}
	
    #region 外域乾坤副本
    /// <summary>
    /// Stores the KFQY config; every KFQY_ getter below dereferences kfqyConfig directly.
    /// </summary>
    private void Init_KFQY_Config(UnityEngine.Object text)
    {
        XMLKFQYConfig temp = text as XMLKFQYConfig;
        kfqyConfig = temp.kfqyConfig;
    }

    public int KFQY_ActiveID()
    {
        return kfqyConfig.activeID;
    }
    public KFQY_Config KFQY_Config()
    {
        return kfqyConfig;
    }
    public KFQY_Active_Config KFQY_GetActiveConfigByID(int id)
    {
        KFQY_Active_Config result = null;
        // An id of 0 returns null without searching; otherwise the first entry with a matching ID
        // is returned.
        if (id != 0)
        {

            for (int i = 0; i < kfqyConfig.activeConfig.Count; i++)
            {
                if (kfqyConfig.activeConfig[i].ID == id)
                {
                    result = kfqyConfig.activeConfig[i];
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Runs the same search as KFQY_GetActiveConfigByID but returns durationTime. It returns 0 for
    /// id 0 or no match, which cannot be told apart from a configured zero duration.
    /// </summary>
    public uint KFQY_GetActionDurationTime(int id)
    {
        uint result = 0;
        if (id != 0)
        {

            for (int i = 0; i < kfqyConfig.activeConfig.Count; i++)
            {
                if (kfqyConfig.activeConfig[i].ID == id)
                {
                    result = kfqyConfig.activeConfig[i].durationTime;
                    break;
                }
            }
        }
        return result;
    }

    public int KFQY_GetPreEnterSeconds()
    {
        int temp = 0;
        // beforehandTime is stored as a string and multiplied by 60 to get seconds. "5" gives 300,
        // and text that does not parse leaves temp at 0, so the result is 0.
        int.TryParse(kfqyConfig.beforehandTime, out temp);
        temp *= 60;

        return temp;
    }

    public int[] KFQY_RankLengthSetting()
    {
        // Builds a fresh two-slot array each call: slot 0 is leftRankLength and slot 1 is
        // bigRankLength, so callers read by position.
        int[] temp = new int[2];
        temp[0] = kfqyConfig.leftRankLength;
        temp[1] = kfqyConfig.bigRankLength;
        return temp;
    }
    #endregion


    #region 封魔
    void InitDevilSealed(UnityEngine.Object ta)
    {
        // 'as' leaves devilSealedConfig null if the loaded object is not an XMLDevilSealedConfig.
        devilSealedConfig = ta as XMLDevilSealedConfig;
    }

    public uint GetFirstDevilSealedId()
    {
        // Reads element 0 of SeadledList, so the list must be non-empty.
        return devilSealedConfig.SeadledList[0].Id;
    }

    public DevilSealed GetDevilSealedById(uint index)
    {
        DevilSealed devilSealed = null;
        foreach(var item in devilSealedConfig.SeadledList)
        {
            if(item.Id == index)
            {
                devilSealed = item;
                break;
            }
        }
        return devilSealed;
    }

    /// <summary>
    /// Looks for the seal whose Id is currentIndex + 1 and checks that its UnlockLevel equals
    /// currentLevel exactly, not at least. With currentIndex 3 and level 20, the result is true
    /// only if the entry with Id 4 has UnlockLevel 20; at level 21 it is false.
    /// </summary>
    public bool CanUnlockNextDevilSealed(uint currentIndex, int currentLevel)
    {
        bool result = false;
        ++currentIndex;
        foreach(var item in devilSealedConfig.SeadledList)
        {
            if(item.Id == currentIndex && item.UnlockLevel == currentLevel)
            {
                result = true;
                break;
            }
        }
        return result;
    }

    public List<DevilSealed> GetAllDevilSealed()
    {
        return devilSealedConfig.SeadledList;
    }

    /// <summary>
    /// Returns the last upgrade-goods entry whose Level is at most currentLevel. The loop stops at
    /// the first higher Level, so it relies on GoodsList going up by Level. With levels 1, 5, 10
    /// and currentLevel 7, it returns the level-5 entry. If the first entry is already above the
    /// level, or the seal is unknown, it returns null.
    /// </summary>
    public SealedUpgradeGoods GetCurrentUpgradeGoods(uint sealedIndex,int currentLevel)
    {
        SealedUpgradeGoods result = null;
        DevilSealed sealedConfig = GetDevilSealedById(sealedIndex);
        // A level of 0 is treated as 1, so a seal that has not been leveled shows the level-1
        // cost.
        currentLevel = currentLevel == 0 ? 1 : currentLevel;
        if (sealedConfig == null)
        {
            return result;
        }
        foreach (var item in sealedConfig.SealedUpGreade.GoodsList)
        {
            if(item.Level > currentLevel)
            {
                break;
            }
            else
            {
                result = item;
            }
        }

        return result;
    }


    /// <summary>
    /// For each property, builds int[3]: [0] the value at the highest level not above currentLevel,
    /// [1] the value of the next tier when not in preview, [2] the level of the next tier. Levels
    /// 1, 5, 10 with values 10, 20, 30 at level 5 give [20, 30, 10]; level 0 (preview) gives [10,
    /// 0, 5]. Dictionary.Add throws if two properties share a PropIndex.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, int[]> GetSealedProperty(uint sealedIndex, int currentLevel)
    {
        Dictionary<int, int[]> result = new Dictionary<int, int[]>();

        DevilSealed sealedConfig = GetDevilSealedById(sealedIndex);
        if (sealedConfig == null)
        {
            return result;
        }
        // isPreview must be taken before the next line maps level 0 to 1, or the preview case
        // could not be detected.
        bool isPreview = currentLevel == 0;
        currentLevel = currentLevel == 0 ? 1 : currentLevel;
        foreach(var item in sealedConfig.SealedProperties)
        {
            // A zero slot means there is no such value; at the last tier, [1] and [2] stay 0.
            int[] valueArray = new int[3];
            for (int i = 0; i < item.PropList.Count;++i )
            {
                if (item.PropList[i].Level <= currentLevel)
                {
                    valueArray[0] = item.PropList[i].Value;
                    // The i + 1 check keeps the lookahead inside the list, and the Level test only
                    // fills [1] from the entry that actually starts the next tier.
                    if (!isPreview && i + 1 < item.PropList.Count && item.PropList[i + 1].Level > currentLevel)
                    {
                        valueArray[1] = item.PropList[i + 1].Value;
                    }
                }
                else
                {
                    valueArray[2] = item.PropList[i].Level;
                    break;
                }
            }
            // Every property gets an entry, even one whose first tier is above the current level;
            // then [0] stays 0.
            result.Add(item.PropIndex, valueArray);
        }

        return result;
    }

    public SealedSkill GetSealedSKillBySealedId(uint sealedIndex)
    {
        SealedSkill sealedSkill = null;
        DevilSealed sealedConfig = GetDevilSealedById(sealedIndex);
        if(sealedConfig != null)
        {
            sealedSkill = sealedConfig.SealedSkill;
        }
        return sealedSkill;
    }

    /// <summary>
    /// Returns a map of level to value holding the current level, the next level unless current
    /// equals TopLevel, and TopLevel itself. With levels 1 to 5 and TopLevel 5, level 3 gives {3,
    /// 4, 5} and level 5 gives only {5}. A level not in the list yields only the TopLevel entry.
    /// </summary>
    public Dictionary<int, int> GetSealedSkillDetail(SealedSkill sealedSkill, int currentLevel)
    {
        Dictionary<int, int> result = new Dictionary<int, int>();
        // Here isPreview is true only when the skill is already at TopLevel, which suppresses both
        // the next-level entry and the top entry.
        bool isPreview = sealedSkill.TopLevel == currentLevel ? true : false;
        for (int i = 0; i < sealedSkill.SkillLevelList.Count; ++i)
    
        {
            if (sealedSkill.SkillLevelList[i].Level == currentLevel)
            {
                result.Add(currentLevel, sealedSkill.SkillLevelList[i].Value);
                if (!isPreview && i + 1 < sealedSkill.SkillLevelList.Count)
                {
                    result.Add(currentLevel + 1, sealedSkill.SkillLevelList[i+1].Value);
                }
            }
        }
        int count = sealedSkill.SkillLevelList.Count;
        // The ContainsKey guard covers the case where the next level is TopLevel and was already
        // added, since Add would throw on a duplicate key. The top value is read from the last
        // SkillLevelList entry.
        if (!isPreview && !result.ContainsKey(sealedSkill.TopLevel))
        {
            result.Add(sealedSkill.TopLevel, sealedSkill.SkillLevelList[count - 1].Value);
        }
        return result;
    }

    /// <summary>
    /// Uses the same floor search as GetCurrentUpgradeGoods: it takes the color of the last stage
    /// whose FireStage is at most fireStage, and stage 0 is mapped to 1. It stays white when the
    /// list is empty or the first stage is already higher.
    /// </summary>
    public Color DevilSealed_GetCurrentFireStageColor(int fireStage)
    {
        Color result = UnityEngine.Color.white;
        fireStage = fireStage == 0 ? 1 : fireStage;
        var stageColorList = devilSealedConfig.fireColor.stageColors;
        foreach(var item in stageColorList)
        {
            if(item.FireStage > fireStage)
            {
                break;
            }
            else
            {
                // The config components go straight into Unity's Color constructor, which takes
                // floats for red, green, blue and alpha.
                result = new Color(item.Red, item.Green, item.Blue, item.Alpha);
            }
        }

        return result;
    }

    public Color DevilSealed_GetTopFireStageColor()
    {
        // Takes the FireStage of the last stageColors entry and reuses the floor search. The list
        // must be non-empty.
        int count = devilSealedConfig.fireColor.stageColors.Count;
        int fireStage = devilSealedConfig.fireColor.stageColors[count - 1].FireStage;
        return DevilSealed_GetCurrentFireStageColor(fireStage);
    }
    #endregion



    #region 转晶相关
    void OnZhuanJingConfigLoad(UnityEngine.Object text)
    {
        // Stores the crystal config; GetOneZJTypeByType checks it for null, but GetZJHLOneInfoByID
        // does not.
        zhuanjingConfig = text as ZhuanJingConfig;
    }

    /// <summary>
    /// 获取一坐晶体
    /// </summary>
    /// <param name="type">0--转晶塔，1--助晶塔，2--护晶塔</param>
    /// <returns></returns>
    public ZhuanJingType GetOneZJTypeByType(int type)
    {
		// A config that is not loaded and an unknown type both give null.
		if(zhuanjingConfig == null)
		{
			return null;
		}
        for (int i = 0; i < zhuanjingConfig.zjTypeList.Count; i++)
        {
            if (type == zhuanjingConfig.zjTypeList[i].type)
            {
                return zhuanjingConfig.zjTypeList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 获取护灵总属性
    /// </summary>
    /// <param name="id">护灵ID</param>
    /// <returns></returns>
    public HuLingList GetZJHLOneInfoByID(int id)
    {
        // The id argument is compared with each entry's lv field, and the first match wins; no
        // match gives null.
        for (int i = 0; i < zhuanjingConfig.hlInfos.hlList.Count; i++)
        {
            if (id == zhuanjingConfig.hlInfos.hlList[i].lv)
            {
                return zhuanjingConfig.hlInfos.hlList[i];
            }
        }
        return null;
    }
    #endregion


    #region 强化时装
	
	void InitcharmValue(UnityEngine.Object ta)
	{
		// Stores the charm config; GetCharmValueByID delegates to it without a null check.
		charmValueConfig = ta as XMLCharmValueConfig;
	}
	public CharmValueDataInfo GetCharmValueByID(int ID)
	{
		return charmValueConfig.GetCharmValueByID (ID);
	}
	#endregion

    #region 图鉴
    //****************
    //  图鉴   ********
    //****************
    void InitTuJian(UnityEngine.Object ta)
    {
        // Rebuilds allPoPokedexList as a flat index keyed by PokedexInfo.index across all quality
        // groups. It is cleared first so that a reload does not hit duplicate keys; an index
        // repeated across groups would still make Add throw.
        tuJianConfig = ta as XMLTuJianConfig;
        allPoPokedexList.Clear();
        for (int i = 0; i < tuJianConfig.PokedexList.Count; i++)
        {
            for (int j = 0; j < tuJianConfig.PokedexList[i].PokedexInfo.Count; j++)
            {
                allPoPokedexList.Add(tuJianConfig.PokedexList[i].PokedexInfo[j].index, tuJianConfig.PokedexList[i].PokedexInfo[j]);
            }

        }
        
    }

    public PokedexList GetPokedexListByQuality(int quality)
    {
        return tuJianConfig.GetPokedexListByQuality(quality);
    }

    public PokedexInfo GetPokedexInfoByIndex(uint index)
    {
        // Returns null for unknown indexes rather than throwing, as the dictionary indexer would.
        if(allPoPokedexList.ContainsKey(index))
        {
            return allPoPokedexList[index];
        }
        return null;
    }

    /// <summary>
    /// Red-dot test for one quality group: true as soon as an entry the player has data for holds
    /// at least the count needed for its next level. With TuJianLv 2, a next-level need of 3 and
    /// TuJianHaveNum 4, it returns true. Entries the player has no data for, and entries where
    /// GetNextLvCountByLv returns -1, are skipped.
    /// </summary>
    public bool CheckTuJianRedQuality(int quality)
    {
        PokedexList temp = GetPokedexListByQuality(quality);

        Player player = PlayerManager.Instance.MainPlayer;
        for (int i = 0 ; i < temp.PokedexInfo.Count ; i++)
        {
            PlayerPokedexInfo info = player.GetTjDataInfoByIndex(temp.PokedexInfo[i].index);
            if (info == null)
            {
                continue;
            }
            
            int n = temp.PokedexInfo[i].GetNextLvCountByLv(info.TuJianLv);
            if (n == -1)
            {
                continue;
            }
            else if (info.TuJianHaveNum >= n)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// True if any quality group passes CheckTuJianRedQuality; it stops at the first one.
    /// </summary>
    public bool CheckAllTuJianRed()
    {
        for (int i = 0; i < tuJianConfig.PokedexList.Count; i++)
        {
            if (CheckTuJianRedQuality(tuJianConfig.PokedexList[i].Quality))
            {
                return true;
            }
        }
        return false;
    }
    public void InitPokedexDHInfo(MSGS2C_POKEDEX_BUY_OPEN msg)
    {
        // A null message or payload leaves the existing exchange list untouched instead of
        // clearing it.
        if (msg == null || msg.data == null)
            return;


        PokedexDHInfo.Clear();
        for (int i = 0; i < msg.data.Length; i++)
        {
            PokedexDHInfo.Add(msg.data[i]);
        }
        // Sets the static flag on UITuJian only while that UI exists, so the open window picks up
        // the new exchange data.
        if (UIManager.Instance.HasThisUI(UI_ID_NAME.UITuJian))
        {
            UITuJian.bDuiHuanOpen = true;
        }
    }

    public void ChengePokedexDHInfo(MSGS2C_POKEDEX_BUY msg)
    {
        if (msg == null)
        {
            return;
        }
        // Overwrites nAmountLimit with the server value and shows the success tip once for each
        // matching entry. An id not in the list changes nothing, but the refresh flag below is
        // still set.
        for (int i = 0; i < PokedexDHInfo.Count; i++)
        {
            if (PokedexDHInfo[i].id == msg.id)
            {
                PokedexDHInfo[i].nAmountLimit = msg.nAmountLimit;
                UIManager.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532713));//兑换成功
            }
        }

        if (UIManager.Instance.HasThisUI(UI_ID_NAME.UITuJian))
        {
            UITuJian.bRefreshDuiHuan = true;
        }
    }

    /// <summary>
    /// Returns 0 both for an id that is not listed and for a listed id with a zero limit.
    /// </summary>
    public int GetPokedexDHNum(uint ID)
    {
        for (int i = 0; i < PokedexDHInfo.Count; i++)
        {
            if (PokedexDHInfo[i].id == ID)
            {
                return PokedexDHInfo[i].nAmountLimit;
            }
        }
        return 0;
    }


    /// <summary>
    /// Builds a new list each call of pokedex entries with a positive BuyCost, in the dictionary's
    /// enumeration order.
    /// </summary>
    public List<PokedexInfo> GetPoPokedexDHList()
    {
        List<PokedexInfo> temp = new List<PokedexInfo>();

		foreach(PokedexInfo val in allPoPokedexList.Values)
		{
			if(val.BuyCost > 0)
			{
				temp.Add(val);
			}
		}
        return temp;
    }


    /// <summary>
    /// Unknown IDs give quality 0.
    /// </summary>
    public int GetTuJianQualityByID(uint ID)
    {
        if (allPoPokedexList.ContainsKey(ID))
        {
            return allPoPokedexList[ID].Quality;
        }
        return 0;
    }

    #endregion

    #region 元素之力

    void InitYsSkill(UnityEngine.Object ta)
    {
        // Groups ysSkillInfo by elementType into ysSkillConfigList under keys 1 to elementTypeNum.
        // With elementTypeNum 3, skills of type 4 or 0 end up in no group. The dictionary is
        // cleared first so that Add does not throw on a reload.
        ysSkillConfig = ta as XMLYsSkillConfig;
        ysSkillConfigList.Clear();
        for (int i = 0; i < ysSkillConfig.elementTypeNum; i++)
        {
            List<YsSkillInfo> temp = new List<YsSkillInfo>();
            for (int j = 0; j < ysSkillConfig.ysSkillInfo.Count; j++)
            {
                if (ysSkillConfig.ysSkillInfo[j].elementType == i + 1)
                {
                    temp.Add(ysSkillConfig.ysSkillInfo[j]);
                }
            }
            ysSkillConfigList.Add(i + 1, temp);
        }
    }
    /// <summary>
    /// 获取玩家孔位的解锁等级
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="lv"></param>
    /// <returns></returns>
    public bool CheckYsPlayerLvbyHoleID(int pos, out int lv)
    {
        return ysSkillConfig.CheckYsPlayerLvbyHoleID(pos, out lv);
    }

    
    public List<YsSkillInfo> GetYsSkillListByType(int type)
    {
        // A known type returns the stored list itself; an unknown type returns a new empty list,
        // so callers can iterate without a null check.
        if (ysSkillConfigList.ContainsKey(type))
        {
            return ysSkillConfigList[type];
        }
        else
        {
            return new List<YsSkillInfo>();
        }
    }

    public YsSkillInfo GetYsSkillInfoByID(int id)
    {
        // A miss returns a new default YsSkillInfo rather than null, so callers must check its
        // fields rather than test for null.
        for (int j = 0; j < ysSkillConfig.ysSkillInfo.Count; j++)
        {
            if (ysSkillConfig.ysSkillInfo[j].index == id)
            {
                    return ysSkillConfig.ysSkillInfo[j];
            }
        }
        return new YsSkillInfo();
    }

    public YsSkillRuneInfoUpGrade GetYsSkillRuneUpInfoByQuailty(int quailty)
    {
       return ysSkillConfig.ysSkillRuneInfo.GetYsSkillRuneUpInfoByQuailty(quailty);
    }

    public int GetYsSkillColorID(int type)
    {
        return ysSkillConfig.GetYsSkillColorID(type);
    }

    public string GetYsSkillColorDesString(int type)
    {
        return ysSkillConfig.GetYsSkillColorDesString(type);
    }

    public string GetYsSkillNameID(int id)
    {
        // The config gives a string id, which GetString turns into display text.
        return GetString(ysSkillConfig.GetYsSkillNameID(id));
    }

    #endregion
    /// <summary>
    ///  等级经验系数
    /// </summary>
    /// <returns></returns>
    public int GetExpCoefficient(int level)
    {
        // The table is read at level + 1: level 10 reads RoleExp[11]. A missing key gives 0.
        ++level;
        if(RoleExp.ContainsKey(level))
        {
            return RoleExp[level];
        }
        return 0;
    }

    /// <summary>
    /// 圣痕吞噬 系数加成
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public int GetSHMWExpCoefficient(int lv)
    {
        // Finds the entry whose lv equals lv exactly and returns its expF; a null list or no match
        // gives 0.
        List<LevelInfos> temp = UnitySingleton<DataManager>.Instance.shConfig.shLvCf.LvInfo;
        if (temp == null)
            return 0;
        for (int i = 0; i < temp.Count; i++)
        {
            if (lv == temp[i].lv)
            {
                return temp[i].expF;
            }
        }
        
        return 0;
    }

    public void Present(uint accid, int price, string productId)
    {
    }

    public int MonthCardDay()
    {
        // month_card_day is treated as an end time in seconds, since it is compared with the
        // server time in seconds. The remaining seconds are rounded up to whole days: 90000
        // seconds is about 1.04 days, which becomes 2. An expired or missing card gives 0.
        long time = PlayerManager.Instance.MainPlayer.GetIntData("month_card_day");
        time -= Global.ServerTimeForSecond;
        if (time > 0)
        {
            return Mathf.CeilToInt(1f * time / 3600f / 24f);
        }
        return 0;
    }
    public void DeserializeStorage(byte[] data)
    {
        // Byte layout: int capacity, int item count, then for each item an int package position
        // followed by the fields read by Goods.SetBaseInfo. The read order must match this layout.
        BinarySerializer bis = new BinarySerializer(data, 0);
        MaxStorageNum = bis.ReadInt();
        DepotGoods.Clear();
        int tt = bis.ReadInt();
        for (int i = 0; i < tt; i++)
        {
            Goods goods = new Goods();
            goods.PackegPos = bis.ReadInt();
            goods.SetBaseInfo(bis);
            // AddStorageGoods drops and logs a goods whose ID is already in the list, so
            // duplicates in the data are lost. The list is sorted by position once, after all
            // items are read.
            AddStorageGoods(goods);
            goods = null;
        }
        SortStorage();
        bis = null;
    }

    public void DeserializeTemStorage(byte[] data)
    {
        // Same layout as DeserializeStorage, but it fills templeStorageGoods. It also writes
        // MaxStorageNum, the same field that StorageIsFull compares against DepotGoods.
        BinarySerializer bis = new BinarySerializer(data, 0);
        MaxStorageNum = bis.ReadInt();
        templeStorageGoods.Clear();
        int tt = bis.ReadInt();
        for (int i = 0; i < tt; i++)
        {
            Goods goods = new Goods();
            goods.PackegPos = bis.ReadInt();
            goods.SetBaseInfo(bis);
            AddTemStorageGoods(goods);
            goods = null;
        }
        SortTemStorage();
        bis = null;
    }


    public bool StorageIsFull()
    {
        // The storage counts as full only when the count equals MaxStorageNum exactly.
        if (DepotGoods.Count == MaxStorageNum)
        {
            return true;
        }
        return false;
    }
    public Goods GetSGoods(uint goodsid)
    {
        for(int i = 0; i < DepotGoods.Count; i++)
        {
            if (DepotGoods[i].ID == goodsid)
            {
                return DepotGoods[i];
            }
        }
        return null;
    }
    public Goods GetTempleGoods(uint goodsid)
    {
        for (int i = 0; i < templeStorageGoods.Count; i++)
        {
            if (templeStorageGoods[i].ID == goodsid)
            {
                return templeStorageGoods[i];
            }
        }
        return null;
    }
    public void AddStorageGoods(Goods goods)
    {
        // Keeps DepotGoods IDs unique; the lookup, change and delete methods all act on the first
        // ID match.
        if (GetSGoods(goods.ID) == null)
            DepotGoods.Add(goods);
        else
        {
            if (LOG.LogError)
                Debug.LogError("该物品已经存在,ID重复或者错误 " + goods.ID + "   " + goods.OrgName);
        }
    }
    public void AddStorageGoods(Goods goods,bool bDes)
    {
        if (GetSGoods(goods.ID) == null)
            DepotGoods.Add(goods);
        else
        {
            if (LOG.LogError)
                Debug.LogError("该物品已经存在,ID重复或者错误 " + goods.ID + "   " + goods.OrgName);
        }
    }
    public void AddTemStorageGoods(Goods goods)
    {
        // Applies the same unique-ID rule to the temple list, checked through GetTempleGoods.
        if (GetTempleGoods(goods.ID) == null)
            templeStorageGoods.Add(goods);
        else
        {
            if (LOG.LogError)
                Debug.LogError("该物品已经存在,ID重复或者错误 " + goods.ID + "   " + goods.OrgName);
        }
    }
    /// <summary>
    /// Removes only the first match; an unknown id does nothing.
    /// </summary>
    public void DeleteStorageGoods(uint goodsid)
    {
        for (int i = 0; i < DepotGoods.Count; i++)
        {
            if (DepotGoods[i].ID == goodsid)
            {
                DepotGoods.RemoveAt(i);
                break;
            }
        }
    }
    public void DeleteTempleGoods(uint goodsid)
    {
        for (int i = 0; i < templeStorageGoods.Count; i++)
        {
            if (templeStorageGoods[i].ID == goodsid)
            {
                templeStorageGoods.RemoveAt(i);
                break;
            }
        }
    }
    /// <summary>
    /// Sets Amount to num outright rather than adding to it; an unknown id is ignored.
    /// </summary>
    public void ChangeSGoodsNum(uint goodsid,int num)
    {
        for (int i = 0; i < DepotGoods.Count; i++)
        {
            if (DepotGoods[i].ID == goodsid)
            {
                DepotGoods[i].Amount = num;
                break;
            }
        }
    }
    /// <summary>
    /// Changing a position does not re-sort DepotGoods; only SortStorage restores the order.
    /// </summary>
    public void ChangeGoodsPos(uint goodsid, int pos)
    {
        for (int i = 0; i < DepotGoods.Count; i++)
        {
            if (DepotGoods[i].ID == goodsid)
            {
                DepotGoods[i].PackegPos = pos;
                break;
            }
        }
    }
    public void ChangeTemGoodsPos(uint goodsid, int pos)
    {
        for (int i = 0; i < templeStorageGoods.Count; i++)
        {
            if (templeStorageGoods[i].ID == goodsid)
            {
                templeStorageGoods[i].PackegPos = pos;
                break;
            }
        }
    }

    public void ChangeTemGoodsCount(uint goodsid, int num)
    {
        for (int i = 0; i < templeStorageGoods.Count; i++)
        {
            if (templeStorageGoods[i].ID == goodsid)
            {
                templeStorageGoods[i].Amount = num;
                break;
            }
        }
    }

    public void SortStorage()
    {
        // Sorts in place using ComperStoragePos, which gives ascending PackegPos.
        DepotGoods.Sort(ComperStoragePos);
    }

    public void SortTemStorage()
    {
        templeStorageGoods.Sort(ComperStoragePos);
    }

    /// <summary>
    /// Comparison for List.Sort: the goods with the lower PackegPos comes first.
    /// </summary>
    int ComperStoragePos(Goods a, Goods b)
    {
        return (a.PackegPos >= b.PackegPos) ? 1 : -1;
    }


    /// <summary>
    /// Filters the spawns on a map by each monster's show condition. A monster with no condition is
    /// always listed. A quest condition lists it when the quest's state equals the configured var,
    /// and it is checked ahead of a script-variable condition when both are set. A script-variable
    /// condition lists it when the player's value matches. Spawns whose monster GetMonster cannot
    /// find are dropped.
    /// </summary>
    public List<MonsterDistribute> GetMapMonsterInfo(int mapId)
    {
        // Without a main player the conditions cannot be evaluated, so an empty list is returned.
        if (PlayerManager.Instance.MainPlayer == null)
		{
			return new List<MonsterDistribute>();
		}

        List<MonsterDistribute> distribute = new List<MonsterDistribute>();
        if (MonsterDistributeInfo.ContainsKey(mapId))
        {
            for (int i = 0; i < MonsterDistributeInfo[mapId].Count; i++)
            {
                MonsterBase m = GetMonster(MonsterDistributeInfo[mapId][i].orgname);
                if (m != null)
                {
                    if ((m.checkShowByVar.checkvar != null&& !string.IsNullOrEmpty(m.checkShowByVar.checkvar.Name))
                        || (m.checkShowByVar.questvar != null && m.checkShowByVar.questvar.groupid != 0
                        && m.checkShowByVar.questvar.questid != 0))
                    {
                        if (m.checkShowByVar != null && m.checkShowByVar.questvar != null && m.checkShowByVar.questvar.groupid != 0 && m.checkShowByVar.questvar.questid != 0)
						{
							if(UnitySingleton<QuestManager>.Instance.GetQuestState(m.checkShowByVar.questvar.questid,m.checkShowByVar.questvar.groupid) == (EQuestState)m.checkShowByVar.questvar.var)
							{
								distribute.Add(MonsterDistributeInfo[mapId][i]);
							}
						}
						else
						{
	                        string key = m.checkShowByVar.checkvar.Name;
	                        string value = PlayerManager.Instance.MainPlayer.GetScriptDataValue(key);
	                        // A missing or empty player value counts as a match only when the
	                        // configured value is "0". For example, configured "0" with no stored
	                        // value shows the monster, while configured "1" hides it.
	                        if ((!string.IsNullOrEmpty(value) && value.Equals(m.checkShowByVar.checkvar._Value))
	                            || (string.IsNullOrEmpty(value) && m.checkShowByVar.checkvar._Value == "0"))
	                        {
	                            distribute.Add(MonsterDistributeInfo[mapId][i]);
	                        }
                        }
                    }
                    else
                    {
                        distribute.Add(MonsterDistributeInfo[mapId][i]);
                    }
                }
            }
        }
        else
        {
            if (LOG.LogError)
                Debug.LogError("Not found this map ID:" + mapId);
        }
        return distribute;
    }
    int ComperFountion(MonsterDistribute a, MonsterDistribute b)
    {
        if (string.Compare(a.IconName, b.IconName) == 1)
            return -1;
        else
            return 1;
    }

    public string GetOldName(int id)
    {
        if (LanguageData.ContainsKey(id))
        {
            string content = LanguageData[id];
            string result;
            if (content.IndexOf("@") != -1)
            {
                int startIndex = content.IndexOf("@");
                if (startIndex == content.Length - 1)
                {
                    if (LOG.LogError)
                    {
                        Debug.LogError("@ 匹配错误");
                    }
                    return string.Empty;
                }
                int endindex = content.IndexOf("@", startIndex + 1);
                if (startIndex == endindex || endindex == -1)
                {
                    if (LOG.LogError)
                    {
                        Debug.LogError("任务目标原始名获取错误 " + id);
                    }
                    return string.Empty;
                }
                // The slice includes both '@' signs, which Replace then removes.
                result = content.Substring(startIndex, endindex - startIndex + 1);
                result = result.Replace("@", string.Empty);
                if (result.IndexOf("_") != -1)
                {
                    return string.Empty;
                }
                return result;
            }
            else
            {
                return string.Empty;
            }
        }
        else
        {
            if (LOG.LogError)
            {
                Debug.LogError("Not find this id string " + id);
            }
            return string.Empty;
        }
    }

    public INTERFACE_TYPE GetQuestUI(int id, out int dType, out int dIndex)
    {
        dType = -1;
        dIndex = -1;
        if (LanguageData.ContainsKey(id))
        {
            string content = LanguageData[id];
            if (content.IndexOf("@") != -1)
            {
                int startIndex = content.IndexOf("@");
                content = content.Substring(startIndex + 1);
                string[] temp = content.Split(new char[] { '@' });
                if (temp.Length == 3)
                {
                    if (!int.TryParse(temp[1], out dType))
                        dType = -1;
                    if (!int.TryParse(temp[2], out dIndex))
                        dIndex = -1;
                }
                // Only a first part that starts with the INTERFACE_TYPE prefix is parsed; anything
                // else falls through to UNKNOWN, even though dType and dIndex may already be set.
                if (temp[0].StartsWith("INTERFACE_TYPE"))
                {
                    return (INTERFACE_TYPE)System.Enum.Parse(typeof(INTERFACE_TYPE), temp[0]);
                }
            }
            else
            {
                if(LOG.LogError)
                {
                    Debug.LogError("任务目标原始名获取错误 " + id);
                }
            }
        }
        else
        {
            if (LOG.LogError)
            {
                Debug.LogError("Not find this id string " + id);
            }
        }
        return INTERFACE_TYPE.INTERFACE_TYPE_UNKNOWN;
    }
    
    public string GetEleTypeName(int value)
    {
        // The int is cast to EElementType and mapped to a fixed language string id; values outside
        // the six cases give an empty string.
        switch ((EElementType)value)
        {
            case EElementType.ELEMENT_COLD:
                return GetString(160467);//寒
            case EElementType.ELEMENT_FIRE:
                return GetString(160465);//炎
            case EElementType.ELEMENT_WIND:
                return GetString(160464);//风
            case EElementType.ELEMENT_THUNDER:
                return GetString(160466);//雷
            case EElementType.ELEMENT_LIGHTNING:
                return GetString(160468);//电
            case EElementType.ELEMENT_DARK:
                return GetString(160469);//暗
            default:
                return string.Empty;
        }
    }

    public string GetEleAckTypeName(int value)
    {
        // Same mapping as GetEleTypeName, but it returns the name of each element's attack effect.
        switch ((EElementType)value)
        {
            case EElementType.ELEMENT_COLD:
                return GetString(160474);//冻结
            case EElementType.ELEMENT_FIRE:
                return GetString(160472);//燃烧
            case EElementType.ELEMENT_WIND:
                return GetString(160471);//缠绕
            case EElementType.ELEMENT_THUNDER:
                return GetString(160473);//感电
            case EElementType.ELEMENT_LIGHTNING:
                return GetString(160475);//眩晕
            case EElementType.ELEMENT_DARK:
                return GetString(160476);//封印
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Comparison that orders LotteryItem by ascending position; equal positions return -1.
    /// </summary>
    static int th(LotteryItem left, LotteryItem right)
    {
        return left.position <= right.position ? -1 : 1;
    }
}

/// <summary>
/// Plain data holder pairing an index with a delay time in float units; both default to 0.
/// </summary>
public class DelayEffectList
{
    public int index = 0;
    public float delayTime = 0;
}
