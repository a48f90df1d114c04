/*
 * Holds the lookups that read configuration assets kept on the shared DataManager. Each read
 * handler casts a UnityEngine.Object to its config type and either stores it or indexes it into a
 * dictionary on fields of this partial class. The query methods then scan those fields in list
 * order and return the first entry that matches. Most queries give null, 0, an empty string or a
 * fresh empty list when nothing matches, and most use their config without a null check, so the
 * matching read handler has to run first. The file also decodes a binary retrieve-system payload
 * into MyBackSData and keeps a map from world-boss participant uid to name, which
 * ClearFightSceneInfo empties.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class DataManager : UnitySingleton<DataManager>, IManager
{
    #region 长老界面
    /// <summary>
    /// 通过长老ID查询长老中文名字
    /// </summary>
    public string GetElderNameByEID(uint id)
    {
        // Linear scan where the first elder whose ElderID matches wins, and its name index is
        // resolved through GetString.
        for (int i = 0; i < elderC.elders.Count; i++)
        {
            if (elderC.elders[i].ElderID == id)
            {
                return GetString(elderC.elders[i].ElderNameIndex);
            }
        }
        // An unknown ID gives an empty string rather than null, so callers can show the result
        // directly.
        return string.Empty;
    }
    /// <summary>
    /// 通过长老ID查询特殊技能信息
    /// </summary>
    public SpecialSkill GetSpecialSkillByID(int id)
    {
        // The int id is compared with skillID, and the first match is returned as stored in the
        // config.
        for (int i = 0; i < elderC.elderSS.SpecicalS.Count; i++)
        {
            if (elderC.elderSS.SpecicalS[i].skillID == id)
            {
                return elderC.elderSS.SpecicalS[i];
            }
        }
        return null;
    }
    #endregion

    #region 紫色传说装备
    public void LegendRead(UnityEngine.Object text)
    {
        // The asset must be a LegendConfig. The four fields below keep references to its lists, so
        // every legend and ornament-legend lookup reads from this one asset until it is read
        // again.
        LegendConfig leCon = text as LegendConfig;
        legendC = leCon.quaList;
        JueInfoL = leCon.JueInfoList;
        JueBanL = leCon.JueList;
        PeiShiLegend = leCon.ornamentLegend;
    }
    public List<PropertyBase> GetLegendListByConfig(int quality, int pos, int stage)
    {
        for (int i = 0; i < legendC.Count; i++)
        {
            if (legendC[i].Quality == quality)
            {
                for (int j = 0; j < legendC[i].lep.Count; j++)
                {
                    if (legendC[i].lep[j].Pos == pos)
                    {
                        // In a config entry, stage 0 acts as a wildcard that matches any requested
                        // stage. The first pos match in list order wins, so a stage-0 entry placed
                        // before a stage-specific one shadows it. Example: if pos 3 has a stage-0
                        // entry followed by a stage-2 entry, a request for stage 2 returns the
                        // stage-0 list.
                        if (legendC[i].lep[j].stage == 0 || legendC[i].lep[j].stage == stage)
                        {
                            // Returns the config's own list object, so a caller that changes it
                            // changes what later lookups return.
                            return legendC[i].lep[j].proList;
                        }
                    }

                }
            }
        }
        // When nothing matches, a new empty list lets callers iterate without a null check.
        return new List<PropertyBase>();
    }

    public List<PropertyBase> GetJueBanInfoListByConfig(int quality, int pos, int stage)
    {
        for (int i = 0; i < JueInfoL.Count; i++)
        {
            // Unlike the legend lookup, step must equal stage exactly and there is no wildcard. If
            // a group with matching quality and step has no entry for pos, the scan moves on to
            // later groups with the same quality and step.
            if (JueInfoL[i].Quality == quality && JueInfoL[i].step == stage)
            {
                for (int j = 0; j < JueInfoL[i].lep.Count; j++)
                {
                    if (JueInfoL[i].lep[j].Pos == pos)
                    {
                        return JueInfoL[i].lep[j].proList;
                    }
                }
            }
        }
        return new List<PropertyBase>();
    }
    /// <summary>
    /// 根据种类部分追加筛选一条配置信息
    /// </summary>
    public JuebanProperty GetLegendJueInfoByType(int _type)
    {
        // The first entry with that Type is returned, or null if none has it.
        for (int i = 0; i < JueBanL.Count; i++)
        {
            if (JueBanL[i].Type == _type)
            {
                return JueBanL[i];
            }
        }
        return null;
    }
    #endregion
    #region 配饰传奇
    /// <summary>
    /// 获取传奇配饰信息列表
    /// </summary>
    public List<PropertyBase> GetPeiShiLegendPropertyList(int quality, int pos, int step)
    {
        // Starts from a fresh instance, so when no entry has the requested quality the checks
        // below run on this object instead of on null.
        OrnamentLegend ol = new OrnamentLegend();
        for (int i = 0; i < PeiShiLegend.Count; i++)
        {
            if (PeiShiLegend[i].EquipQuality == quality)
            {
                ol = PeiShiLegend[i];
                break;
            }
        }
        // Each level of the chain (quality, then pos, then step, then property list) that is
        // missing or empty ends in a new empty list. The method therefore returns null from none
        // of its paths, and its last return only happens when the list is non-empty.
        if (ol.ornamentLegendPos.Count <= 0)
        {
            return new List<PropertyBase>();
        }
        // pos is resolved by the quality entry's GetOrLegend, and step is then resolved by the
        // position entry's own GetOrLegend.
        OrnamentLegendPos olpos = ol.GetOrLegend(pos);
        if (olpos == null)
        {
            return new List<PropertyBase>();
        }
        if (olpos.ornamentLegend.Count <= 0)
        {
            return new List<PropertyBase>();
        }
        OrnamentLegendRankUp olru = olpos.GetOrLegend(step);
        if (olru == null)
        {
            return new List<PropertyBase>();
        }
        if (olru.proList.Count <= 0)
        {
            return new List<PropertyBase>();
        }
        return olru.proList;
    }
    #endregion
    #region 推荐点信息
    void OnReadCommandPointConfig(UnityEngine.Object text)
    {
        // GetRecommandInfo and GetRemmandFunByOcc both read this stored config.
        recommandCon = text as RecommandPointConfig;
    }
    public int[] GetRecommandInfo(int occ, int level)
    {
        for (int i = 0; i < recommandCon.rpi.Count; i++)
        {
            // Both occ and level must match exactly. There is no fallback to a nearby level.
            if (recommandCon.rpi[i].Occ == occ && recommandCon.rpi[i].level == level)
            {
                return recommandCon.rpi[i].GetCommandPoindGroup();
            }
        }
        // With no match, the array comes from a newly built RecommandPointInfo, so callers get
        // that default group instead of null.
        RecommandPointInfo n = new RecommandPointInfo();
        return n.GetCommandPoindGroup();
    }
    public string GetRemmandFunByOcc(int occ)
    {
        // occ 1 selects strZS and occ 2 selects strGS. Every other value, including 0 and
        // negatives, falls through to strFS.
        if (occ == 1)
        {
            return recommandCon.strZS;
        }
        else if (occ == 2)
        {
            return recommandCon.strGS;
        }
        else
        {
            return recommandCon.strFS;
        }
    }
    #endregion
    #region 炼金术
    void OnAlchemyRead(UnityEngine.Object ta)
    {
        alchemyConfig = ta as AlchemyConfig;
    }
    public int MaxAlchemyNum()
    {
        // The upper bound is read straight from the config field, with no player-specific
        // adjustment.
        return alchemyConfig.getgoldcount;
    }
    public AlchemyTouch GetalchemyTouchInfo(int uNum)
    {
        int count = alchemyConfig.touchInfo.Count;
        // The count is cached once. The first touch entry whose useNumber equals uNum is returned,
        // or null if none does.
        for (int i = 0; i < count;i++ )
        {
            if (alchemyConfig.touchInfo[i].useNumber == uNum)
            {
                return alchemyConfig.touchInfo[i];
            }
        }
        return null;
    }
    public int GetAlchemyGoldValue()
    {
        // Keyed on the main player's current level by exact match. A level missing from the golds
        // table yields 0.
        int _lv = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;
        for (int i = 0; i < alchemyConfig.golds.Count; i++)
        {
            if(alchemyConfig.golds[i].level == _lv)
            {
                return alchemyConfig.golds[i].value;
            }
        }
        return 0;
    }
    #endregion
    #region 回收系统
    /// <summary>
    /// 清空数据
    /// </summary>
    public void ClearBackSys()
    {
        // The list is emptied rather than replaced, so other holders of the same list reference
        // see the cleared state.
        MyBackSData.Clear();
    }
    public void DeseriseBackSystemData(byte[] data)
    {
        // Clearing first makes each payload replace the previous data instead of appending to it.
        ClearBackSys();
        BinarySerializer bs = new BinarySerializer(data, 0);
        // The layout is an int record count, then for each record seven ints, a gold-goods count
        // with that many (int index, ulong amount) pairs, and a gem-goods count with its pairs.
        // Example: one record with two gold goods and no gem goods reads 1 + 7 + 1 + 2×2 + 1 = 14
        // values. The read order must match the sender exactly, or every later field shifts.
        int n = bs.ReadInt();
        for (int i = 0; i < n; i++)
        {
            _BackSInfo b = new _BackSInfo();
            b.nID = bs.ReadInt();
            b.nActivityID = bs.ReadInt();
            b.remainnormalcount = bs.ReadInt();
            b.remainvipcount = bs.ReadInt();
            b.nGoldPerCost = bs.ReadInt();
            b.nGemPerCost = bs.ReadInt();
            b.nGemVipPerCost = bs.ReadInt();
            b.nGoldGoodsNum = bs.ReadInt();
            // The loop bound is the count just read, and the same count is kept on the record.
            // Zero or a negative count adds no entries.
            for (int j = 0; j < b.nGoldGoodsNum; j++)
            {
                // Each reward entry starts from its default value, is filled from the next int and
                // ulong, and is then appended to the gold list.
                _BackSInfo.GoodRI gori = default(_BackSInfo.GoodRI);
                gori.gindex = bs.ReadInt();
                gori.rewardNum = bs.ReadULong();
                b.nGoldgoodList.Add(gori);
            }
            // The gem section comes straight after the gold pairs and uses the same pair layout.
            b.nGemGoodsNum = bs.ReadInt();
            for (int j = 0; j < b.nGemGoodsNum; j++)
            {
                _BackSInfo.GoodRI gori = default(_BackSInfo.GoodRI);
                gori.gindex = bs.ReadInt();
                gori.rewardNum = bs.ReadULong();
                b.nGemgoodList.Add(gori);
            }
            MyBackSData.Add(b);
        }
        bs = null;
    }
    //单个数据更新
    public void UpdateBackSystemInfo(MSGS2C_RETRIEVE_UPDATEINFO upMsg)
    {
        // With no list there is nothing to update, and the method returns before the UI refresh
        // below.
        if (MyBackSData == null)
        {
            return;
        }
        for (int i = 0; i < MyBackSData.Count; i++)
        {
            // seqid is matched against nID, and only the first matching record's remaining counts
            // are overwritten.
            if (MyBackSData[i].nID == upMsg.seqid)
            {
                MyBackSData[i].remainnormalcount = upMsg.remainnormalcount;
                MyBackSData[i].remainvipcount = upMsg.remainvipcount;
                break;
            }
        }
        // The refresh flag is set and the slider window, if open, is closed, whether or not a
        // record matched.
        UIBackActive.bRefresh = true;
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UISendBackSlider))
        {
            UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UISendBackSlider);
        }
    }
    #endregion
    #region 千重楼
    void OnThousandConfigRead(UnityEngine.Object ta)
    {
        // MaxResetNum and every tower-floor lookup below read this stored config.
        thousandConfig = ta as ThousandConfig;
    }
    /// <summary>
    /// 返回千重楼配置文件中最大扫荡次数
    /// </summary>
    public int MaxResetNum()
    {
        return thousandConfig.MaxResetNum;
    }
    public int GetThousandFloorGIndex(int floor)
    {
        // Floors are matched by Schedule, and the first match's main goods index is returned. An
        // absent floor gives 0.
        for (int i = 0; i < thousandConfig.towerInfo.Count; i++)
        {
            if (thousandConfig.towerInfo[i].Schedule == floor)
            {
                return thousandConfig.towerInfo[i].mainGoodsIndex;
            }
        }
        return 0;
    }
    /// <summary>
    /// 返回传入层是否是boss层
    /// </summary>
    public bool GetThousandFloorIsBoss(int floor)
    {
        for (int i = 0; i < thousandConfig.towerInfo.Count; i++)
        {
            if (thousandConfig.towerInfo[i].Schedule == floor)
            {
                // Only an IAmBoss value of 1 counts as a boss. Any other value, or an absent
                // floor, gives false.
                return thousandConfig.towerInfo[i].IAmBoss == 1;
            }
        }
        return false;
    }
    /// <summary>
    /// 从开始层到结束层，获取扫荡奖励（主要是银币奖励）
    /// </summary>
    /// <param name="numList">返回数量列表</param>
    public List<int> GetThousandSaodangGoods(int beginFloor, int endFloor, out List<long> numList)
    {
        List<int> gIndexList = new List<int>();
        numList = new List<long>();
        // The floor range is inclusive on both ends, and only type-1 rewards are collected.
        // gIndexList and numList are parallel, so numList[k] is the summed amount for
        // gIndexList[k]. Example: floors 3 and 4 each give ID 500 ×100 and floor 4 also gives ID
        // 600 ×20, so the method returns [500, 600] with amounts [200, 20]. If beginFloor is
        // greater than endFloor, both lists are empty.
        for (int i = 0; i < thousandConfig.towerInfo.Count; i++)
        {
            if (thousandConfig.towerInfo[i].Schedule >= beginFloor && thousandConfig.towerInfo[i].Schedule <= endFloor)
            {
                for (int j = 0; j < thousandConfig.towerInfo[i].rewards.Count; j++)
                {
                    if (thousandConfig.towerInfo[i].rewards[j].type == 1) //银币
                    {
                        int gIndex = thousandConfig.towerInfo[i].rewards[j].ID;
                        int findIndex = gIndexList.IndexOf(gIndex);
                        if (findIndex == -1)
                        {
                            gIndexList.Add(gIndex);
                            numList.Add(thousandConfig.towerInfo[i].rewards[j].Count);
                        }
                        else
                        {
                            // Repeat IDs add into the same slot, and the sum is kept as long.
                            numList[findIndex] += thousandConfig.towerInfo[i].rewards[j].Count;
                        }
                    }
                }
            }
        }
        return gIndexList;
    }

    /// <summary>
    /// 计算剩余时间可扫荡千重楼当前的层数
    /// </summary>
    /// <param name="lastTime">剩余时间</param>
    /// <param name="maxfloor">当前已达到最大层数</param>
    public int CalculationCurSaoD(int lastTime, int maxfloor)
    {
        int costTime = 0;
        // Walks towerInfo from its end, adding raidstime for floors at or below maxfloor, and
        // returns the floor where the running total first reaches lastTime. The result depends on
        // list order. With floors 1–3 in ascending order at 10 each, maxfloor 3 and lastTime 15,
        // floor 3 gives a total of 10, then floor 2 gives 20 ≥ 15, so the result is 2. If lastTime
        // exceeds the whole total, the result is 0.
        for (int i = thousandConfig.towerInfo.Count - 1; i >= 0; i--)
        {
            if (thousandConfig.towerInfo[i].Schedule <= maxfloor)
            {
                costTime += thousandConfig.towerInfo[i].raidstime;
                if (lastTime <= costTime)
                {
                    return thousandConfig.towerInfo[i].Schedule;
                }
            }
        }
        return 0;
    }

    public ThousandTowerInfo GetThousandFloorInfo(int floor)
    {
        for (int i = 0; i < thousandConfig.towerInfo.Count; i++)
        {
            // The first entry whose Schedule equals floor is returned, or null if none does.
            if (thousandConfig.towerInfo[i].Schedule == floor)
            {
                return thousandConfig.towerInfo[i];
            }
        }

        return null;
    }
    /// <param name="floor">第几层</param>
    /// <param name="isPassReward">是否是第一次通关奖励</param>
    public List<TowerReward> GetThousandRewardByFloor(int floor, byte isPassReward = 0)
    {
        // Delegates to the config. isPassReward defaults to 0 when omitted.
        return thousandConfig.GetRewardByFloor(floor, isPassReward);
    }
    #endregion
    #region 单人BOSS副本和世界BOSS+精英和BOSS之家部分
    public int GetWorldBossMaxTired()
    {
        // The configured base count plus the extra held in WorldBossTiredAddNum.
        return bossConfig.KillLeaderNum + WorldBossTiredAddNum;
    }
    public int GetMineBossMaxTired()
    {
        // The configured mine-boss base count plus MineTiredAddNum.
        return bossConfig.MineBossNum + MineTiredAddNum;
    }
    public int GetEvilMaxBoom()
    {
        return bossConfig.EvilMaxBoom;
    }
    /// <summary>
    /// 获取狂暴地图的等级
    /// </summary>
    public int GetEvilMaplevel()
    {
        return bossConfig.EvilMaplevel;
    }
    public void AddPlayerInBossFight(worldBossJoin[] joinInfo)
    {
        // A null array is ignored, so the map keeps its current contents.
        if (joinInfo == null)
        {
            return;
        }
        for (int i = 0; i < joinInfo.Length; i++)
        {
            // Stores through the indexer, so a uid that appears again keeps the latest name. The
            // map lasts until ClearFightSceneInfo.
            leaderwarjoinplayers[joinInfo[i].uid] = joinInfo[i].szName;
        }
    }
    public XWCostInfo GetXWCost(int enterNum)
    {
        for (int i = 0; i < bossConfig.xwCost.Count; i++)
        {
            // enterNum must equal EnterCount exactly, so an entry count beyond the table gives
            // null.
            if (bossConfig.xwCost[i].EnterCount == enterNum)
            {
                return bossConfig.xwCost[i];
            }
        }
        return null;
    }
    public XWCostInfo GetGRBossCost(int enterNum)
    {
        for (int i = 0; i < bossConfig.grCost.Count; i++)
        {
            // Same exact-count lookup as GetXWCost, but over grCost.
            if (bossConfig.grCost[i].EnterCount == enterNum)
            {
                return bossConfig.grCost[i];
            }
        }
        return null;
    }
    public SLCostInfo GetSLCost(int enterNum)
    {
        for (int i = 0; i < bossConfig.slCost.Count; i++)
        {
            // Same exact-count lookup, over slCost.
            if (bossConfig.slCost[i].EnterCount == enterNum)
            {
                return bossConfig.slCost[i];
            }
        }
        return null;
    }
    public string GetPlayerNameInWorldBoss(uint pID)
    {
        // An unknown pID gives an empty string.
        if (leaderwarjoinplayers.ContainsKey(pID))
        {
            return leaderwarjoinplayers[pID];
        }
        return string.Empty;
    }
    public void ClearFightSceneInfo()
    {
        // Empties only the participant-name map. The boss config is untouched.
        leaderwarjoinplayers.Clear();
    }
    public MyBossInfo GetMyBOSSInfo(int id)
    {
        for (int i = 0; i < bossConfig.bossInfo.Count; i++)
        {
            if (bossConfig.bossInfo[i].Index == id)
            {
                return bossConfig.bossInfo[i];
            }
        }
        return null;
    }
    public int GetMyBossID(string orgName)
    {
        for (int i = 0; i < bossConfig.bossInfo.Count; i++)
        {
            // Exact string comparison on OrcName. The first match's Index is returned, or 0 if
            // none matches.
            if (bossConfig.bossInfo[i].OrcName.Equals(orgName))
            {
                return bossConfig.bossInfo[i].Index;
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取BOSS列表，主副本
    /// </summary>
    /// <param name="SType">为0：不分子类型</param>
    public List<MyBossInfo> GetMyBossList(int BType, int SType)
    {
        List<MyBossInfo> bL = new List<MyBossInfo>();
        for (int i = 0; i < bossConfig.bossInfo.Count; i++)
        {
            if (bossConfig.bossInfo[i].BossType == BType)
            {
                // An entry whose own SType is 0 matches any requested SType. A requested SType of
                // 0 matches only entries whose SType is also 0.
                if (bossConfig.bossInfo[i].SType == 0 || SType == bossConfig.bossInfo[i].SType)
                {
                    // BType 6 and 7 skip the map-unlock check. Every other type is listed only
                    // when MapIsUnlock accepts the boss's MapID. Config order is kept.
                    if (BType == 6 || BType == 7)
                    {
                        bL.Add(bossConfig.bossInfo[i]);
                    }
                    else if (MapIsUnlock(bossConfig.bossInfo[i].MapID))
                    {
                        bL.Add(bossConfig.bossInfo[i]);
                    }
                }
            }
        }
        return bL;
    }
    void OnBossConfigRead(UnityEngine.Object ta)
    {
        // Every boss cost, tiredness and list lookup above reads this stored config.
        bossConfig = ta as WorldBossConfig;
    }
    #endregion
    #region 属性增加部分
    /// <summary>
    /// 通过ID获取基础属性增加项目的信息
    /// 客户端判定增加值时使用
    /// </summary>
    public GameBasePropertyInfo GetGameBaseProInfo(int id)
    {
        // Matched on AddId, with the first hit returned and null otherwise.
        for (int i = 0; i < gameBaseProList.Count; i++)
        {
            if (gameBaseProList[i].AddId == id)
            {
                return gameBaseProList[i];
            }
        }
        return null;
    }
    public string GetGameBaseProName(int id)
    {
        for (int i = 0; i < gameBaseProList.Count; i++)
        {
            if (gameBaseProList[i].AddId == id)
            {
                // Same AddId match as GetGameBaseProInfo, with the entry's name index resolved
                // through GetString.
                return GetString(gameBaseProList[i].NameIndex);
            }
        }
        return string.Empty;
    }
    public List<GameBasePropertyInfo> GetGameBaseProListByType(int type)
    {
        List<GameBasePropertyInfo> gL = new List<GameBasePropertyInfo>();
        for (int i = 0; i < gameBaseProList.Count; i++)
        {
            // Collects every entry of that Type in list order. No match gives an empty list.
            if (gameBaseProList[i].Type == type)
            {
                gL.Add(gameBaseProList[i]);
            }
        }
        return gL;
    }
    public int GetBasePropertyUpAddtionID(int GetBasePropertyUpAddtionID)
    {
        for (int i = 0; i < gameBaseProList.Count; i++)
        {
            // The key here is ServerAddID, not AddId. The method returns UpAdditionID, or 0 if
            // nothing matches.
            if (gameBaseProList[i].ServerAddID == GetBasePropertyUpAddtionID)
            {
                return gameBaseProList[i].UpAdditionID;
            }
        }
        return 0;
    }
    /// <summary>
    /// 该属性是否是表示百分数
    /// </summary>
    public bool BasePropertyIsFloatData(int proID)
    {
        for (int i = 0; i < gameBaseProList.Count; i++)
        {
            // Also keyed by ServerAddID. Only an isFloat value of 1 counts as a percentage.
            if (gameBaseProList[i].ServerAddID == proID)
            {
                return gameBaseProList[i].isFloat == 1;
            }
        }
        return false;
    }
    /// <summary>
    /// 通过类型获取属性增加项目的信息
    /// </summary>
    public AddtionCInfo GetAddtionInfo(int addType)
    {
        // addtionIndex is filled by OnAddtionRead. An unknown type yields a new AddtionCInfo
        // rather than null.
        if (addtionIndex.ContainsKey(addType))
        {
            return addtionIndex[addType];
        }
        return new AddtionCInfo();
    }
    /// <summary>
    /// 通过类型获取属性增加项目的属性名字
    /// </summary>
    public string GetAddtionProName(int addType)
    {
        if (addtionIndex.ContainsKey(addType))
        {
            return GetString(addtionIndex[addType].NameIndex);
        }
        return string.Empty;
    }
    /// <summary>
    /// 通过类型获取属性增加项目的增加值
    /// </summary>
    public int GetAddtionValueInt(int addType, int nValue, int GetType = 0)
    {
        if (addtionIndex.ContainsKey(addType))
        {
            // Only integer-typed entries produce a value here. Float-typed and unknown types give
            // 0.
            if (addtionIndex[addType].isFloatData == 0)
            {
                // A GetType of 0 truncates toward zero, and any other value adds 0.5 first.
                // Example: a scale of 0.5 and an nValue of 3 give 1.5, which becomes 1 when
                // truncated and 2 when rounded.
                if (GetType == 0)
                {
                    return (int)(addtionIndex[addType].GetValueScale * nValue);
                }
                else
                {
                    return (int)(addtionIndex[addType].GetValueScale * nValue + 0.5f);
                }
            }
        }
        return 0;
    }
    public float GetAddtionValueFloat(int addType, int nValue)
    {
        if (addtionIndex.ContainsKey(addType))
        {
            // Only float-typed entries give a value here. Integer-typed and unknown types give 0.
            if (addtionIndex[addType].isFloatData == 1)
            {
                return (float)addtionIndex[addType].GetValueScale * nValue;
            }
        }
        return 0.0f;
    }
    public bool AddtionIsFloatData(int addType)
    {
        if (addtionIndex.ContainsKey(addType))
        {
            return addtionIndex[addType].isFloatData == 1;
        }
        return false;
    }
    public bool GetIsHaveAddtionData(int addType)
    {
        return addtionIndex.ContainsKey(addType);
    }
    /// <summary>
    /// 获取格式化字符串，通过类型获取属性增加项目的属性字符串
    /// </summary>
    /// <param name="addValue">为整数（0~10000）</param>
    public string GetAddtionProFomatString(int addType, int addValue)
    {
        if (addtionIndex.ContainsKey(addType))
        {
            // Float entries are scaled, nudged by 0.00001 to absorb float error, multiplied by
            // 100, truncated, then divided by 100, which keeps at most two decimals without
            // rounding up. Example: 1234 × 0.01 becomes 12.34, then 1234, then "12.34". A value of
            // 1200 prints as "12".
            if (addtionIndex[addType].isFloatData == 1)
            {
                int tempValue = (int)(100 * (addValue * addtionIndex[addType].GetValueScale + 0.00001f));
                return string.Format(GetString(addtionIndex[addType].ProIndex), (tempValue / 100.0f).ToString());
            }
            // Integer entries use the truncated scaled value with the same epsilon. Either result
            // fills the template found at ProIndex.
            return string.Format(GetString(addtionIndex[addType].ProIndex), ((int)(addValue * addtionIndex[addType].GetValueScale + 0.00001f)).ToString());
        }
        return string.Empty;
    }
    public string GetAddtionProFomatWantString(int addType, string str)
    {
        if (addtionIndex.ContainsKey(addType))
        {
            // The caller's string fills the template as is, with no scaling.
            return string.Format(GetString(addtionIndex[addType].ProIndex), str);
        }
        return string.Empty;
    }
    public string GetAddtionProValue(int addType, int addValue, int ValueType = 1)
    {
        string str = string.Empty;
        if (addtionIndex.ContainsKey(addType))
        {
            if (addtionIndex[addType].isFloatData == 0)
            {
                // With ValueType 0, integer entries are truncated. Any other ValueType rounds half
                // up.
                if (ValueType == 0) //只有属性界面才会有区分显示
                {
                    int showV = ((int)(addtionIndex[addType].GetValueScale * addValue));
                    str = showV.ToString();
                }
                else
                {
                    str = ((int)(addtionIndex[addType].GetValueScale * addValue + 0.5f)).ToString();
                }

            }
            else
            {
                // With ValueType 0, float entries print the raw float. Otherwise they use the "F"
                // fixed-point format, which takes the current culture's default decimal digits.
                if (ValueType == 0)
                {
                    float showV = (float)(addtionIndex[addType].GetValueScale * addValue);
                    str = showV.ToString();
                }
                else
                {
                    str = (addtionIndex[addType].GetValueScale * addValue).ToString("F");
                }
            }
            // ShowPercent 1 appends "%" after either form. An unknown type returns an empty
            // string.
            if (addtionIndex[addType].ShowPercent == 1)
            {
                str += "%";
            }
        }
        return str;
    }
    public string GetATKAddtionProString(string str, int addValue1, int addValue2)
    {
        int cFromIndex = Occupation.GetOccupationType(UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation);
        // Occupation type 1 picks one prefix string and every other type picks the other. Example:
        // str ":" with values 10 and 20 gives the prefix followed by ":10-20".
        int index = cFromIndex == 1 ? 98901 : 98902;
        return GetString(index) + str + addValue1 + "-" + addValue2;
    }

    /// <summary>
    /// 获取格式化字符串，通过类型获取属性增加项目的属性字符串
    /// </summary>
    public string GetAddtionProFomatString(int addType, float addValue)
    {
        if (addtionIndex.ContainsKey(addType))
        {
            // This float overload fills the template with addValue unscaled. A missing type logs
            // only when LOG.LogError is on.
            return string.Format(GetString(addtionIndex[addType].ProIndex), addValue.ToString());
        }
        else
        {
            if (LOG.LogError)
            {
                Debug.LogError("没有找到属性" + addType + "的配置");
            }
        }
        return string.Empty;
    }

    public string GetAddtionProFomatString(int addType, string addValue)
    {
        if (addtionIndex.ContainsKey(addType))
        {
            // Same as the float overload but with a preformatted string, and no log when the type
            // is missing.
            return string.Format(GetString(addtionIndex[addType].ProIndex), addValue);
        }
        return string.Empty;
    }
    public string GetAddtionProStringSub(int addType, int nV1, int nV2)
    {
        // Each operand is scaled separately before subtracting. In the integer path each side is
        // truncated first, with the default truncating GetType.
        if (AddtionIsFloatData(addType))
        {
            return (GetAddtionValueFloat(addType, nV1) - GetAddtionValueFloat(addType, nV2)).ToString();
        }
        else
        {
            return (GetAddtionValueInt(addType, nV1) - GetAddtionValueInt(addType, nV2)).ToString();
        }
    }
    void OnAddtionRead(UnityEngine.Object ta)
    {
        // addtc keeps the whole config. Each info entry is indexed by its index through the
        // indexer, so a later duplicate overwrites an earlier one, and addtionIndex is not cleared
        // here, so keys are only added or overwritten.
        AddtionConfig aC = (ta as AddtionConfig);
        addtc = aC;
        for (int i = 0; i < aC.infos.Count; i++)
        {
            addtionIndex[aC.infos[i].index] = aC.infos[i];
        }
        // The base-property list is replaced by reference on each read.
        gameBaseProList = aC.baseInfo;
    }
    #endregion
    #region 评分相关
    /// <summary>
    /// 获取某属性计入的评分数值
    /// </summary>
    public float GetPropertyScore(int proIndex, float proValue)
    {
        float s = 0;
        AddtionCInfo ai = GetAddtionInfo(proIndex);
        if (ai != null)
        {
            // Score is proValue times the type's MathScore. Example: 50 × 2 gives 100.
            s += 1.0f * proValue * ai.MathScore;
        }
        ai = null;
        return s;
    }
    #endregion
    #region 神魔激活部分
    public OneShenMo GetShenMoInfo(uint index)
    {
        for (int i = 0; i < shenMoConfigs.Count; i++)
        {
            if (shenMoConfigs[i].Index == index)
            {
                return shenMoConfigs[i];
            }
        }
        // A missing index logs only when LOG.LogError is on, then returns null.
        if (LOG.LogError)
        {
            Debug.LogError("Can't Find ShenMo By Index :" + index);
        }
        return null;
    }
    public ShenMoLevelInfo GetShenMoLevelInfo(uint index, int level)
    {
        for (int i = 0; i < shenMoConfigs.Count; i++)
        {
            if (shenMoConfigs[i].Index == index)
            {
                // The level is resolved by the matched entry's own GetShenMoLevelInfo. An absent
                // index gives null without logging.
                return shenMoConfigs[i].GetShenMoLevelInfo(level);
            }
        }
        return null;
    }
    public int GetShenMoMaxLevel(uint index)
    {
        for (int i = 0; i < shenMoConfigs.Count; i++)
        {
            if (shenMoConfigs[i].Index == index)
            {
                // An absent index gives 0 here and in the fragment and skill lookups below.
                return shenMoConfigs[i].MaxStarLv;
            }
        }
        return 0;
    }
    public int GetShenMoActiveNeedFragments(uint index)
    {
        for (int i = 0; i < shenMoConfigs.Count; i++)
        {
            if (shenMoConfigs[i].Index == index)
            {
                return shenMoConfigs[i].NeedFragments;
            }
        }
        return 0;
    }
    public int GetShenMoSkillID(uint index)
    {
        for (int i = 0; i < shenMoConfigs.Count; i++)
        {
            if (shenMoConfigs[i].Index == index)
            {
                return shenMoConfigs[i].SkillID;
            }
        }
        return 0;
    }
    void OnShenMoRead(UnityEngine.Object ta)
    {
        ShenMoConfig shenMoC = (ta as ShenMoConfig);
        for (int i = 0; i < shenMoC.shenMoList.Count; i++)
        {
            // Entries are appended without clearing. Because the lookups take the first match,
            // entries already present win over later ones with the same Index.
            shenMoConfigs.Add(shenMoC.shenMoList[i]);
        }

        shenMoC = null;
    }
    #endregion
    public static VipInfo GetVipInfo(int vip_lv)
    {
        // vips is static and keyed by VipInfo.Level, and is filled by OnVipReadCount.
        if (vips.ContainsKey(vip_lv))
        {
            return vips[vip_lv];
        }
        else
        {
            if (LOG.LogError)
            {
                Debug.LogError("获取Vip信息错误: " + vip_lv);
            }
        }
        return null;
    }

    // 结构化数据序列化后的数据源
    void OnVipReadCount(UnityEngine.Object ta)
    {
        // vips is emptied first so that it reflects only this asset.
        vips.Clear();
        xmlvip = ta as XMLVip;
        if (xmlvip != null && xmlvip.VipList != null)
        {
            foreach (VipInfo vipInfo in xmlvip.VipList)
            {
                vips.Add(vipInfo.Level, vipInfo);
            }
        }
        // After keying, SetVipFunDic is run on every level entry and then on every card entry.
        for (int i = 0; i < xmlvip.VipList.Count; i++)
        {
            xmlvip.VipList[i].SetVipFunDic();
        }
        for (int i = 0; i < xmlvip.VipCardList.Count; i++)
        {
            xmlvip.VipCardList[i].SetVipFunDic();
        }
    }
    /// <summary>
    /// vip增值表
    /// </summary>
    public VipGrowUpInfo GetGrowUpInfo()
    {
        return xmlvip.vipGrowUpInfo;
    }
    /// <summary>
    /// 获取之前累计的所有经验值，在增值表中使用
    /// </summary>
    public int GetBeforeLvAllValue()
    {
        // Passes the current player's vipLV to the config's BeforeCuLvAllValue.
        return xmlvip.BeforeCuLvAllValue(MyVip.vipLV);
    }
    /// <summary>
    /// 根据类型获取VIP特权卡片信息
    /// </summary>
    public VipCardInfo GetCardInfoByType(int type)
    {
        for (int i = 0; i < xmlvip.VipCardList.Count; i++)
        {
            // The first card whose Type matches is returned, or null if none does.
            if (xmlvip.VipCardList[i].Type == type)
            {
                return xmlvip.VipCardList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 获取处于激活的VIP卡片列表
    /// </summary>
    public List<VipCardInfo> GetVipCardInfoList()
    {
        List<VipCardInfo> tmp = new List<VipCardInfo>();
        for (int i = 0; i < xmlvip.VipCardList.Count; i++)
        {
            // Only cards with a positive Type are listed. Zero and negative types are left out.
            if (xmlvip.VipCardList[i].Type > 0)
            {
                tmp.Add(xmlvip.VipCardList[i]);
            }
        }
        return tmp;
    }


    // 获取VIP最大等级
    public static int GetVipMaxLevel()
    {
        if (vips == null)
        {
            Debug.LogError("错误：获取vip等级总共等级为0个");
            return 0;
        }
        // The maximum level is taken as the number of entries in vips.
        return vips.Count;
    }
    public VipInfo GetVipLevelByValue(int cvalue)
    {
        for (int i = 0; i < xmlvip.VipList.Count; i++)
        {
            // Returns entry i when AccValue[i] ≤ cvalue < AccValue[i+1], or the last entry once
            // cvalue reaches its AccValue. Example with thresholds 0, 60 and 200: a cvalue of 100
            // gives the 60 entry and 500 gives the last entry. A value below the first threshold
            // gives null.
            if (cvalue >= xmlvip.VipList[i].AccValue)
            {
                if (i == xmlvip.VipList.Count - 1)
                {
                    return xmlvip.VipList[i];
                }
                else
                {
                    if (cvalue < xmlvip.VipList[i + 1].AccValue)
                    {
                        return xmlvip.VipList[i];
                    }
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 获取下一个特权数量提升的VIP等级
    /// </summary>
    public int GetNextPrivilegeNum(int privilege)
    {
        // The baseline is the current player's count for the privilege. The first level in list
        // order that offers more is returned, or 0 if none does.
        int cCount = MyVip.GetVipCountByIndex(privilege);

        for (int i = 0; i < xmlvip.VipList.Count; i++)
        {
            if (xmlvip.VipList[i].GetVipCountByIndex(privilege) > cCount)
            {
                return xmlvip.VipList[i].Level;
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取下一个特权数量提升的VIP特权点
    /// </summary>
    public int GetNextPrivilegeValue(int privilege)
    {
        int cCount = MyVip.GetVipCountByIndex(privilege);

        for (int i = 0; i < xmlvip.VipList.Count; i++)
        {
            // Same scan as GetNextPrivilegeNum, but returns that higher count instead of the
            // level.
            if (xmlvip.VipList[i].GetVipCountByIndex(privilege) > cCount)
            {
                return xmlvip.VipList[i].GetVipCountByIndex(privilege);
            }
        }
        return 0;
    }

    /// <summary>
    /// 获取能买的最低VIP
    /// </summary>
    public int GetFirstPrivilegeNum(int privilege)
    {
        for (int i = 0; i < xmlvip.VipList.Count; i++)
        {
            // Uses the OutTime count. The first level with a positive count wins, or 0 if none has
            // one.
            if (xmlvip.VipList[i].GetVipCountByIndexOutTime(privilege) > 0)
            {
                return xmlvip.VipList[i].Level;
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取能买的最低VIP特权
    /// </summary>
    public int GetFirstPrivilegeValue(int privilege)
    {
        for (int i = 0; i < xmlvip.VipList.Count; i++)
        {
            if (xmlvip.VipList[i].GetVipCountByIndexOutTime(privilege) > 0)
            {
                // Same scan as GetFirstPrivilegeNum, returning the count itself.
                return xmlvip.VipList[i].GetVipCountByIndexOutTime(privilege);
            }
        }
        return 0;
    }


    /// <summary>
    /// 判断是否能升级
    /// </summary>
    public bool JudgeVipUpgrade(int vipValueBefore, int vipValueAfter)
    {
        // Moving from 0 to at least 60 counts as an upgrade without a table lookup. Otherwise, if
        // vipValueBefore is below every threshold, reaching any level counts as an upgrade.
        if (vipValueBefore == 0 && vipValueAfter >= 60)
        {
            return true;
        }
        // Example with thresholds 60 and 200: moving from 10 to 70 maps the after value to the 60
        // entry and the before value to null, so the result is true.
        if (GetVipLevelByValue(vipValueAfter) == null)
        {
            return false;
        }
        if (GetVipLevelByValue(vipValueBefore) == null)
        {
            return true;
        }
        // Both values are resolved again and compared by Level, so staying within one tier gives
        // false.
        if (GetVipLevelByValue(vipValueAfter).Level > GetVipLevelByValue(vipValueBefore).Level)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 获取最后一级VIP服务信息,用于判断
    /// </summary>
    public VipInfo GetLastVipInfo()
    {
        return xmlvip.VipList[xmlvip.VipList.Count - 1];
    }
    /// <summary>
    /// 返回当前VIP服务
    /// </summary>
    public VipInfo GetInfoByCurrLv(int currLv)
    {
        // Levels below 2, including 0, map to the first entry, and level n maps to index n − 1.
        // Example: level 5 reads VipList[4].
        if (currLv < 2)
            return xmlvip.VipList[0];
        return xmlvip.VipList[currLv - 1];
    }
    /// <summary>
    /// 返回下一级总值
    /// </summary>
    public int NextVipAccValue(int currLv)
    {
        // Level n reads VipList[n], the entry after the current one under GetInfoByCurrLv's
        // mapping. At the top level it returns the last entry's own AccValue.
        if (currLv == xmlvip.VipList.Count)
        {
            return xmlvip.VipList[xmlvip.VipList.Count - 1].AccValue;
        }
        return xmlvip.VipList[currLv].AccValue;
    }
    /// <summary>
    /// 获取当前VIP等级
    /// </summary>
    public int GetVipLevel(int cvalue)
    {
        for (int i = 0; i < xmlvip.VipList.Count; i++)
        {
            // Same tier search as GetVipLevelByValue, but returns Level, with 0 below the first
            // threshold.
            if (cvalue >= xmlvip.VipList[i].AccValue)
            {
                if (i == xmlvip.VipList.Count - 1)
                {
                    return xmlvip.VipList[i].Level;
                }
                else
                {
                    if (cvalue < xmlvip.VipList[i + 1].AccValue)
                    {
                        return xmlvip.VipList[i].Level;
                    }
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取能开启离线设置的最低VIP等级
    /// </summary>
    public int GetOfflineNum()
    {
        for (int i = 0; i < xmlvip.VipList.Count; i++)
        {
            // The first level in list order with a positive count for privilege 13, or 0 if none
            // has one.
            if (xmlvip.VipList[i].GetVipCountByIndex(13) > 0)
            {
                return xmlvip.VipList[i].Level;
            }
        }
        return 0;
    }

    /// <summary>
    /// A currLv below 2 reads the first entry's count.
    /// </summary>
    public int GetOfflineValue(int currLv)
    {
        // Uses the same level-to-entry mapping as GetInfoByCurrLv.
        return GetInfoByCurrLv(currLv).GetVipCountByIndex(13);
    }
    #region 首日礼包

    void OnBeginGiftRead(UnityEngine.Object ta)
    {
        // GetBeginGift and GetBeginGiftInfo both read this stored config.
        xmlBeginGift = ta as XMLBeginGift;
    }

    public List<BGiftDayInfo> GetBeginGift()
    {
        // Returns the config's list object itself.
        return xmlBeginGift.DayInfoList;

    }

    public BGiftDayInfo GetBeginGiftInfo(int dayID)
    {
        // The first day whose DayID matches is returned, or null if none does.
        for (int i = 0; i < xmlBeginGift.DayInfoList.Count; i++)
        {
            if (xmlBeginGift.DayInfoList[i].DayID == dayID)
            {
                return xmlBeginGift.DayInfoList[i];
            }
        }
        return null;
    }
    #endregion
    void OnFacebookInviteRead(UnityEngine.Object ta)
    {
        // GetFBInivteRewardList reads the nested InviteList of this stored config.
        FaceBookInConfig = ta as XMLFaceBookInConfig;
    }

    public List<FBInviteInfo> GetFBInivteRewardList()
    {
        return FaceBookInConfig.FbInFrInfoList.InviteList;
    }

    #region 我的限量神装部分

    private void ClearCloudBuyInfo()
    {
        // Resets the server info to null and empties both collections, leaving the collections
        // themselves in place.
        cloudBuyServerInfo = null;
        CloudBuyPlayers.Clear();
        cloudBuyLogs.Clear();
    }

    #endregion


    /// <summary>
    /// 读取七日目标活动列表
    /// </summary>
    public void OnReadViiTarget(UnityEngine.Object ta)
    {
        // The map is cleared and rebuilt. With a duplicate TargetType, the first entry is kept and
        // the later one is only logged.
        viiTargets.Clear();
        xmlviiTarget = ta as XMLViiTarget;
        if (xmlviiTarget != null && xmlviiTarget.targetInfo != null)
        {
            for (int i = 0; i < xmlviiTarget.targetInfo.Count; i++)
            {
                if (viiTargets.ContainsKey(xmlviiTarget.targetInfo[i].TargetType))
                {
                    if (LOG.LogError)
                    {
                        Debug.LogError("Key Have Same In " + xmlviiTarget.targetInfo[i].TargetType);
                    }
                }
                else
                {
                    viiTargets.Add(xmlviiTarget.targetInfo[i].TargetType, xmlviiTarget.targetInfo[i]);
                }
            }
        }
    }
    /// <summary>
    /// 获取目标活动信息
    /// </summary>
    public TargetInfo GetTargetInfo(int type_ID)
    {
        // An unknown type logs when LOG.LogError is on, then returns null.
        if (viiTargets.ContainsKey(type_ID))
        {
            return viiTargets[type_ID];
        }
        else
        {
            if (LOG.LogError)
            {
                Debug.LogError("获取7日目标枚举ID错误: " + type_ID);
            }
        }
        return null;
    }

    #region 翅膀系统
    public void OnWingConfigRead(UnityEngine.Object ta)
    {
        wingConfig = ta as WingConfig;

        for (int i = 0; i < wingConfig.makeList.Count; i++)
        {
            // DisPos is run once on every make entry each time the config is read.
            wingConfig.makeList[i].DisPos();
        }
    }

    /// <summary>
    /// 获取翅膀制作信息
    /// </summary>
    /// <param name="mID">制作列表ID</param>
    public WingMakeInfo GetWingMakeInfo(int mID)
    {
        for (int i = 0; i < wingConfig.makeList.Count; i++)
        {
            // The first entry whose ListID matches is returned, or null if none does.
            if (wingConfig.makeList[i].ListID == mID)
            {
                return wingConfig.makeList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 获取翅膀等级对应的翅膀系统升级信息
    /// </summary>
    public WingSystemLevelInfo GetWingSystemLevelInfo(int level)
    {
        for (int i = 0; i < wingConfig.wsi.wsli.Count; i++)
        {
            // Exact level match, with null when the level is absent.
            if (wingConfig.wsi.wsli[i].level == level)
            {
                return wingConfig.wsi.wsli[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 获取翅膀魂的列表
    /// </summary>
    public List<WingSoulInfo> GetWingSoulList()
    {
        return wingConfig.wsi.wingSoulList;
    }
    /// <summary>
    /// 获取翅膀魂信息列表
    /// </summary>
    public WingSoulInfo GetWingSoulByID(uint id)
    {
        // Delegates to the wing system info held in the config.
        return wingConfig.wsi.GetWingSoulByID(id);
    }
    /// <summary>
    /// 获取是否有翅膀升级的材料
    /// </summary>
    public bool HaveOneWingUpGoods()
    {
        for (int i = 0; i < wingConfig.wsi.wgi.Count; i++)
        {
            // Returns true as soon as the player holds any amount of any upgrade stuff. stuffID is
            // cast to int for the goods query.
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum((int)wingConfig.wsi.wgi[i].stuffID) > 0)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 获取某装备爆炸后的界面
    /// </summary>
    public WingRefineInfo GetWingRefineInfo(int Index)
    {
        for (int i = 0; i < wingConfig.wingReInfo.Count; i++)
        {
            // The first refine entry whose GoodIndex matches is returned, or null if none does.
            if (wingConfig.wingReInfo[i].GoodIndex == Index)
            {
                return wingConfig.wingReInfo[i];
            }
        }
        return null;
    }

    #endregion

    #region 获取离线经验
    /// <summary>
    /// 获取离线经验配置表
    /// </summary>
    public void OnReadOfflineExp(UnityEngine.Object ta)
    {
        XMLOfflineExp exp = ta as XMLOfflineExp;
        // Only offlineInfo is kept from the asset.
        offline = exp.offlineInfo;
    }
    /// <summary>
    /// 获取离线经验
    /// </summary>
    public OfflineInfo GetOfflineInfo()
    {
        if (offline == null)
        {
            // offline stays null until a read stores a value. This error log is not gated by
            // LOG.LogError.
            Debug.LogError("读取离线经验配置表错误");
            return null;
        }

        return offline;
    }
    #endregion

    #region 勋章
    public void OnReadMedalList(UnityEngine.Object ta)
    {
        XMLMedal config = ta as XMLMedal;
        // Keeps the asset's MedalList as medalInfo.
        medalInfo = config.MedalList;
    }
    #endregion
}
