/*
 * Loads deserialized config assets into DataManager fields and answers lookups over them: function
 * and screen unlock limits, arena and ladder tiers, a packed magic-chain list, auction,
 * activities, ornament training, cross-server battlefield, mall, upgrades, activation thresholds,
 * inlay, drawings, enchanting and forging. Each Load method receives a UnityEngine.Object and
 * casts it with as. A few of them also build dictionary indexes: LoadFunctionLimit, LoadUpgrade
 * and LoadForging. The getters then either scan the config lists linearly or read those indexes,
 * so each loader must run before its getters are used. Limit checks also read live state from
 * PlayerManager, QuestManager, MyVip and AppConfig.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

/// <summary>
///  数据解析管理器
/// </summary>
public partial class DataManager : UnitySingleton<DataManager>, IManager
{
    /// <summary>
    /// Splits the entries by UIID. An entry with UIID &gt; 0 goes into UILimitIndex keyed by UIID;
    /// every other entry goes into FunctionLimitIndex keyed by FunctionID. All three dictionaries
    /// are recreated here, so a reload replaces earlier data.
    /// </summary>
    void LoadFunctionLimit( Object text )
	{
		FunctionLimitConfig cfg = text as FunctionLimitConfig;

		FunctionLimitIndex = new Dictionary<int, FunctionLimit>();
		UILimitIndex = new Dictionary<int, FunctionLimit>();
		ShowImmediately = new Dictionary<int,bool>();

		for( int i = 0; i < cfg.functionLimits.Count; i++ )
		{
			if( cfg.functionLimits[i].UIID > 0 )
			{
				// A duplicate key is only logged, and only when LOG.LogError is set. The indexer
				// assignment below then lets the later entry overwrite the earlier one.
				if( UILimitIndex.ContainsKey(cfg.functionLimits[i].UIID) && LOG.LogError )
					Debug.LogError( "拥有相同的界面限制ID " + cfg.functionLimits[i].UIID );

				UILimitIndex[cfg.functionLimits[i].UIID] = cfg.functionLimits[i];
			}
			else
			{
				if(  FunctionLimitIndex.ContainsKey(cfg.functionLimits[i].FunctionID) && LOG.LogError )
					Debug.LogError( "拥有相同的功能限制ID " + cfg.functionLimits[i].FunctionID );

				FunctionLimitIndex[cfg.functionLimits[i].FunctionID] = cfg.functionLimits[i];

				// ShowImmediately is keyed by level, not by function. Any function entry with
				// UseLevel > 0 and Immediately == 1 marks its level, so two such functions at
				// level 10 produce one key, 10. UI entries never feed this table.
				if( cfg.functionLimits[i].UseLevel > 0 && cfg.functionLimits[i].Immediately == 1 )
				{
					ShowImmediately[cfg.functionLimits[i].UseLevel] = true;
				}
			}
		}
	}

	/// <summary>
	/// Requests a function-button refresh only on an exact level match. A player jumping from level
	/// 9 to level 11 never hits a level-10 key.
	/// </summary>
	public void TryShowImmediately( int level )
	{
		// 有即时显示功能限制的等级
		if( ShowImmediately.ContainsKey(level) )
		{
			UnitySingleton<UIManager>.Instance.UpdateFunctionBtn();
		}
	}

	// 界面是否可以打开
	public bool _UICanOpen( int uiid, bool haveTip )
	{
		// When limiting is switched off, or the screen table has not been built, every screen
		// counts as openable.
		if( bLimitFunction == false || UILimitIndex == null  )
			return true;

		// A screen with no limit entry is unrestricted. Unlike _FunctionCanUse, no error is logged
		// for it.
		if( UILimitIndex.ContainsKey(uiid) == false )
			return true;

		return _checkUIOrFunction( UILimitIndex[uiid], haveTip );
	}

	// 功能是否可以使用
	public bool _FunctionCanUse( int funtionID, bool haveTip )
	{
		if( bLimitFunction == false || FunctionLimitIndex == null )
			return true;

		// A missing function id still returns true, but unlike screens it is logged as an error.
		if( FunctionLimitIndex.ContainsKey(funtionID) == false )
		{
			if( LOG.LogError )
				Debug.LogError( "没有功能限制 ID" + funtionID );

			return true;
		}

		return _checkUIOrFunction( FunctionLimitIndex[funtionID], haveTip );
	}

	// 检查功能限制
	bool _checkUIOrFunction( FunctionLimit fu, bool haveTip )
	{
		// playerLevel stays 0 while there is no main player. Level-based types 1 and 3 therefore
		// fail for any UseLevel > 0 until the player exists.
		int playerLevel = 0;
		
		//导师版本不能购买礼包
		if( fu.AppUseID > 0 && !AppConfig.FunctionCanUse(fu.AppUseID) )
			return false;
		
		if( UnitySingleton<PlayerManager>.Instance.MainPlayer != null )
			playerLevel = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;
		
		// Each case returns false only when its own condition fails, and shows GetString(fu.TipID)
		// first if haveTip is set. A Type outside 1–6 falls through to true. For example, Type 1
		// with UseLevel 20 and player level 15 returns false.
		switch( fu.Type )
		{
		case 1:// 等级限制
			if( playerLevel < fu.UseLevel )
			{
				if( haveTip )
					UnitySingleton<UIManager>.Instance.ShowTip( TIPS_TYPE._System, GetString(fu.TipID) );
				return false;
			}
			break;
		case 2:// 副本限制
			// Type 2 requires the quest log to exist and its nAlreadyDoneTimes to be above 0.
			// Having merely accepted the quest does not pass; that is what type 4 checks.
			QuestLogItem log = UnitySingleton<QuestManager>.Instance.GetQuestLog( fu.NeedQuestID, fu.NeedQuestGroup );
			// 没有副本信息或已经完成的次数为0
			if( log == null || log.nAlreadyDoneTimes == 0 )
			{
				if( haveTip )
					UnitySingleton<UIManager>.Instance.ShowTip( TIPS_TYPE._System, GetString(fu.TipID) );
				return false;
			}
			break;
		// Type 3 combines type 2's completion rule with type 1's level rule. Either failing blocks
		// with the same single tip.
		case 3:// 副本 等级 共同限制

			QuestLogItem log2 = UnitySingleton<QuestManager>.Instance.GetQuestLog( fu.NeedQuestID, fu.NeedQuestGroup );
			
			if( log2 == null || log2.nAlreadyDoneTimes == 0 || playerLevel < fu.UseLevel )
			{
				if( haveTip )
					UnitySingleton<UIManager>.Instance.ShowTip( TIPS_TYPE._System, GetString(fu.TipID) );

				return false;
			}
			break;
		case 4: // 副本限制（接取）
			// Type 4 passes as soon as QuestManager reports the quest as accepted, whether or not
			// it is completed.
			if( UnitySingleton<QuestManager>.Instance.QuestIsAccept(fu.NeedQuestID,fu.NeedQuestGroup) == false  )
			{
				if( haveTip )
					UnitySingleton<UIManager>.Instance.ShowTip( TIPS_TYPE._System, GetString(fu.TipID) );

				return false;
			}
			break;
		case 5:// VIP限制
			// Here UseLevel is compared against MyVip.VipRealLV instead of the player level.
			// UseLevel 3 with VIP level 2 fails.
			if( fu.UseLevel > MyVip.VipRealLV )
			{
				if( haveTip )
					UnitySingleton<UIManager>.Instance.ShowTip( TIPS_TYPE._System, GetString(fu.TipID) );

				return false;
			}
			break;
		case 6: // 外形等级限制
			// Unlike types 1 and 3, a missing main player makes type 6 pass instead of fail.
			if( UnitySingleton<PlayerManager>.Instance.MainPlayer == null )
				return true;
			// Requires MainPlayer.OccStage to be at least UseLevel.
			if( fu.UseLevel > UnitySingleton<PlayerManager>.Instance.MainPlayer.OccStage )
			{
				if( haveTip )
					UnitySingleton<UIManager>.Instance.ShowTip( TIPS_TYPE._System, GetString(fu.TipID) );
				
				return false;
			}
			break;
		}

		return true;
	}

	/// <summary>
	/// 界面能否打开
	/// </summary>
	/// <param name="UIID">界面的ID</param>
	/// <returns>false 不能打开</returns>
	public bool UICanOpen( int UIID )
	{
		// UICanOpen checks its id against the per-screen table (UILimitIndex) and always shows a
		// tip when the check fails.
		return _UICanOpen( UIID, true );
	}

	/// <summary>
	/// 功能是否开启
	/// </summary>
	/// <param name="funtionID">功能的ID</param>
	/// <returns>false 不能打开</returns>
	public bool FunctionCanUse( int funtionID, bool bShowTip = true )
	{
		// bShowTip defaults to true, so callers that omit it get a tip whenever the check fails.
		return _FunctionCanUse( funtionID, bShowTip );
	}

    //竞技场
    void LoadArenaPVP(UnityEngine.Object text)
    {
        // Only stores the config. The rank lookups below scan it again on every call.
        arenaPVPConfig = (text as ArenaPVPConfig);
    }

    //竞技场 排名对应的名称
    public string GetArenaPVPLevelString(int rank)
    {
        // Returns the first weekly band whose inclusive range minRank..maxRank contains rank, so
        // overlapping bands resolve to the earlier one. With bands 1–3 and 4–10, rank 4 gets the
        // second band's localized name.
        for (int i = 0; i < arenaPVPConfig.arenaWeekReward.arenaRewardList.Count; i++)
        {
            if (arenaPVPConfig.arenaWeekReward.arenaRewardList[i].minRank <= rank && arenaPVPConfig.arenaWeekReward.arenaRewardList[i].maxRank >= rank)
            {
                return GetString(arenaPVPConfig.arenaWeekReward.arenaRewardList[i].nameStringID);
            }
        }

        // A rank outside every band yields an empty string. The icon and weekly-reward lookups use
        // the same band test.
        return string.Empty;
    }

    //竞技场 排名对应的图标
    public string GetArenaPVPLevelIcon(int rank)
    {
        for (int i = 0; i < arenaPVPConfig.arenaWeekReward.arenaRewardList.Count; i++)
        {
            if (arenaPVPConfig.arenaWeekReward.arenaRewardList[i].minRank <= rank && arenaPVPConfig.arenaWeekReward.arenaRewardList[i].maxRank >= rank)
            {
                return arenaPVPConfig.arenaWeekReward.arenaRewardList[i].Icon;
            }
        }

        return string.Empty;
    }

    //竞技场 每日胜场奖励
    public List<ArenaReward> GetArenaPVPReward_Day(int win)
    {
        // Daily rewards match the exact win count only. A count with no entry of its own returns
        // null, not the nearest lower entry.
        for (int i = 0; i < arenaPVPConfig.dayRewardList.Count; i++)
        {
            if (arenaPVPConfig.dayRewardList[i].wincount == win)
            {
                return arenaPVPConfig.dayRewardList[i].RewardList;
            }
        }

        return null;
    }

    //竞技场 每周排名奖励
    public List<ArenaReward> GetArenaPVPReward_Week(int rank)
    {
        for (int i = 0; i < arenaPVPConfig.arenaWeekReward.arenaRewardList.Count; i++)
        {
            if (arenaPVPConfig.arenaWeekReward.arenaRewardList[i].minRank <= rank && arenaPVPConfig.arenaWeekReward.arenaRewardList[i].maxRank >= rank)
            {
                return arenaPVPConfig.arenaWeekReward.arenaRewardList[i].rewardList;
            }
        }

        // Returns null when no band covers the rank, so callers must check before iterating the
        // list.
        return null;
    }

    //天梯
    void LoadArena(UnityEngine.Object text)
    {
        arenaConfig = (text as ArenaConfig);
    }


    //天梯 分数对应的名称
    public string GetArenaLevelString(int score, int rank)
    {
        // Walks the ladder levels from last to first and returns the first whose score threshold
        // is ≤ score. With thresholds ordered ascending, that is the highest tier reached:
        // thresholds 0, 1000, 2000 and score 1500 give the 1000 tier. The rank argument is never
        // read.
        int Count = arenaConfig.arenaLevel.arenaLevelList.Count;
        for (int i = Count - 1; i >= 0; i--)
        {
            if (arenaConfig.arenaLevel.arenaLevelList[i].score <= score)
            {
                return GetString(arenaConfig.arenaLevel.arenaLevelList[i].stringID);
            }

        }

        // A score below every threshold gives an empty string.
        return string.Empty;
    }

    //天梯 分数对应的图标
    public string GetArenaLevelIcon(int score, int rank = 0)
    {
        // Uses the same backward threshold walk as GetArenaLevelString, but returns the icon name
        // instead of a localized string.
        int Count = arenaConfig.arenaLevel.arenaLevelList.Count;
        for (int i = Count - 1; i >= 0; i--)
        {


            if (arenaConfig.arenaLevel.arenaLevelList[i].score <= score)
            {
                return arenaConfig.arenaLevel.arenaLevelList[i].icon;
            }

        }
        return string.Empty;
    }


    //---------------------------------------竞技场天梯 魔法链
    public void SetMagicInfo(int strid, int num)
    {
        // Unpacks three decimal fields from one int. num 30512 gives index 3, maxNum 5 and num 12.
        MagicInfo magic = new MagicInfo();
        magic.index = num / 10000;         //序号1  
        magic.maxNum = (num%10000) / 100;     //连接最大限制
        magic.num = (num%100);              //序号2
        magic.stringid = strid;
        // Replaces the entry that has the same index, or else appends. magicInfo therefore keeps
        // at most one entry per index.
        bool same = false;
        for (int i = 0; i < magicInfo.Count; i++)
        {
            if (magic.index == magicInfo[i].index)
            {
                same = true;
                magicInfo[i] = magic;
                break;
            }
        }

        if (!same)
        {
            magicInfo.Add(magic);
        }

        // Re-sorted after every call so magicInfo stays in ascending index order.
        magicInfo.Sort(MagicCompare);
    }

    /// <summary>
    /// Orders entries by ascending index for SetMagicInfo's Sort. Equal indices do not arise
    /// between distinct entries, because SetMagicInfo keeps one entry per index.
    /// </summary>
    private int MagicCompare(MagicInfo a, MagicInfo b)
    {
        if (a.index < b.index)
        {
            return -1;
        }

        return 1;
    }

    void LoadAuction(UnityEngine.Object text)
    {
        auctionConfig = (text as AuctionConfig);
    }

    public int MaxSellNum()
    {
        // Reads MaxSell directly from the auction config's SellInfo.
        return auctionConfig.SellInfo.MaxSell;
    }

    /// <summary>
    /// 活动配置加载
    /// </summary>
    /// <param name="text"></param>
    void LoadBeginActive(UnityEngine.Object text)
    {
        BeginActiveConfig = (text as XMLBeginActive);

        // Registers every party activity id with UIPartyActive.UpdateRedTipList, passing 0. Each
        // configured activity therefore has a red-tip entry as soon as the config loads.
        for(int i = 0; i < BeginActiveConfig.PartyInfoList.ApPartyInfoList.Count;i++)
        {
            UIPartyActive.UpdateRedTipList(BeginActiveConfig.PartyInfoList.ApPartyInfoList[i].id, 0);
        }
    }


    //通过id获取队伍副本的数据
    public ApPartyInfo GetApPartyInfoByID(int id)
    {
        // This lookup and the one below delegate to the activity config's own lists. This class
        // adds no fallback or logging.
        return BeginActiveConfig.PartyInfoList.GetApPartyInfoByID(id);
    }

    //通过id获取矿洞的数据
    public AeElderInfo GetAeElderInfoByID(int id)
    {
        return BeginActiveConfig.ElderInfoList.GetAeElderInfoByID(id);
    }

    /// <summary>
    /// 获取队伍副本最后一个副本的结束时间
    /// </summary>
    /// <returns></returns>
    public int GetLastApPartyEndTime()
    {
        // Takes the EndDay of the last party entry in list order. Returns 0 only when the activity
        // config has not been loaded.
        if(BeginActiveConfig != null)
            return BeginActiveConfig.PartyInfoList.ApPartyInfoList[BeginActiveConfig.PartyInfoList.ApPartyInfoList.Count-1].EndDay;

        return 0;
    }

    //获取地下活动的 活动排序
    public int GetElderActiveLastid(int id)
    {
        // Linear search by id. Returns 0 when no elder entry matches.
        for (int i = 0; i < BeginActiveConfig.ElderInfoList.AeElderInfoList.Count; i++)
        {
            if (BeginActiveConfig.ElderInfoList.AeElderInfoList[i].id == id)
            {
                return BeginActiveConfig.ElderInfoList.AeElderInfoList[i].lastid;
            }
        }

        return 0;
    }


    void LoadPeiShiAdd(UnityEngine.Object text)
    {
        xmlPeiShiAdd = (text as XMLPeiShiAdd);
    }


    /// <summary>
    /// 获取培饰的信息 if 1 最大等级
    /// </summary>
    /// <param name="want"></param>
    /// <returns></returns>
    public int GetPeiShiMaxNum(int want)
    {
        // want selects the field: 1 returns AddMaxLv, 2 returns StepMaxLv, and any other value
        // returns DayCanAddNum.
        if (want == 1)
        {
            return xmlPeiShiAdd.peiShiRankUpList.AddMaxLv;
        }
        else if (want == 2)
        {
            return xmlPeiShiAdd.peiShiRankUpList.StepMaxLv;
        }
        return xmlPeiShiAdd.peiShiRankUpList.DayCanAddNum;
    }

    /// <summary>
    /// 通过等级获取培饰培养信息
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public PeiSRankUp GetPeiSRankUpInfoByID(int lv)
    {
        return xmlPeiShiAdd.peiShiRankUpList.GetPeiSRankUpInfoByID(lv);
    }

    /// <summary>
    /// 获取培饰阶位信息
    /// </summary>
    /// <param name="qui">品质</param>
    /// <param name="pos">部位</param>
    /// <param name="step">阶位</param>
    /// <param name="upLv">星级</param>
    /// <param name="exp">当前星级的最大经验值</param>
    /// <returns></returns>
    public OrnamentListGoodsUp  GetPeiShiGoodsStepUpInfo(int qui, int pos, int step, int upLv, int exp)
    {
        // Drills down from quality to position to (step, upLv, exp), returning null as soon as a
        // level has no entry. The final match is made by OrnamentListUpPos.
        OrnamentListUpQuality upQui = xmlPeiShiAdd.GetPeiSRankUpInfoByQui(qui);
        if (upQui == null)
        {
            return null;
        }

        OrnamentListUpPos upPos = upQui.GetPeiSRankUpInfoByPos(pos);
        if (upPos == null)
        {
            return null;
        }

        return upPos.GetPeiSRankUpInfoByRankLv(step, upLv, exp);
    }

    //获取培饰阶位信息的下一等级的经验值
    public int GetPeiSLvNextValue(int qui,int pos,int step,int upLv)
    {
        // Same quality-then-position drill-down as GetPeiShiGoodsStepUpInfo, but a miss at either
        // level yields 0.
        OrnamentListUpQuality upQui = xmlPeiShiAdd.GetPeiSRankUpInfoByQui(qui);
        if (upQui == null)
        {
            return 0;
        }

        OrnamentListUpPos upPos = upQui.GetPeiSRankUpInfoByPos(pos);
        if (upPos == null)
        {
            return 0;
        }

        return upPos.GetPeiSLvNextValue(step, upLv);
    }

    /// <summary>
    /// Same drill-down again. The overflow value itself comes from
    /// OrnamentListUpPos.GetPeiSOverFlowExp, and a missing quality or position gives 0.
    /// </summary>
    public int GetPeiSLvOverFlowExp(int qui, int pos, int step, int upLv, int exp)
    {
        OrnamentListUpQuality upQui = xmlPeiShiAdd.GetPeiSRankUpInfoByQui(qui);
        if (upQui == null)
        {
            return 0;
        }

        OrnamentListUpPos upPos = upQui.GetPeiSRankUpInfoByPos(pos);
        if (upPos == null)
        {
            return 0;
        }

        return upPos.GetPeiSOverFlowExp(step, upLv, exp);
    }

    void LoadKfBattleField(UnityEngine.Object text)
    {
        KfBattleFieldConfig = (text as XMLKfBattleField);
    }

    //通过时间获取赛季配置
    public KFSeasonList GetKFSeasonInfoByDay(int time)
    {
        // The season and dan lookups that follow all delegate to XMLKfBattleField and its lists.
        // Nothing here handles misses.
        return KfBattleFieldConfig.GetSeasonInfoByDay(time);
    }

    //通过ID获取赛季配置
    public KFSeasonList GetKFSeasonInfoByID(int id)
    {
        return KfBattleFieldConfig.GetSeasonInfoByID(id);
    }


    //通过服务器下发的段位获取段位信息
    public KfScoreDan GetKfScoreDanInfo(int num)
    {
        return KfBattleFieldConfig.kfScoreDanList.GetKfScoreDanInfo(num);
    }

    //获取下一个级位的配置信息
    public KfScoreDan GetKfScoreNextDanInfo(int num)
    {
        return KfBattleFieldConfig.kfScoreDanList.GetKfScoreNextDanInfo(num);
    }


    //获取每日任务的对应等级
    public KFDayTarget GetKFDayTargetByID(int id)
    {
        return KfBattleFieldConfig.kfScoreDayQuest.GetKFDayTargetByID(id);
    }


    //获取跨服战积分段位信息
    public string GetKfScoreDanIconByID(int id)
    {
        return KfBattleFieldConfig.kfScoreDanList.GetKfScoreDanIconByID(id);
    }


    //通过积分获取icon
    public string GetKfScoreDanIconByScore(int value)
    {
        return KfBattleFieldConfig.kfScoreDanList.GetKfScoreDanIconByScore(value);
    }

	void LoadMall( Object text )
	{
		mallConfig = (text as MallConfig);
	}

	/// <summary>
	/// The first mall entry whose type matches wins. Returns 0 when no entry matches.
	/// </summary>
	public int GetMallTypeStringID( byte type )
	{
		for( int i = 0; i < mallConfig.list.Count; i++ )
		{
			if( type == mallConfig.list[i].type )
			{
				return mallConfig.list[i].StringID;
			}
		}
		return 0;
	}

	/// <summary>
	/// Groups upgrade entries by Pos into upGradeInfo, keeping their config order within each list.
	/// </summary>
	void LoadUpgrade( Object text )
	{
		upgradeConfig = (text as UpgradeConfig);
		upGradeInfo = new Dictionary<int, List<GoodUpgradeInfo>>();
		for( int i = 0; i < upgradeConfig.upList.Count; i++ )
		{
			if( !upGradeInfo.ContainsKey(upgradeConfig.upList[i].Pos) )
			{
				upGradeInfo[upgradeConfig.upList[i].Pos] = new List<GoodUpgradeInfo>();
			}
			upGradeInfo[upgradeConfig.upList[i].Pos].Add( upgradeConfig.upList[i] );
		}

		// upList is cleared once grouped, so entries are reachable only through upGradeInfo.
		// upgradeConfig is still used later for its activateInfoList.
		upgradeConfig.upList = null;
	}

	public int UpgradeMaxLevel( int pos )
	{
		// The max level is the number of entries stored for pos, which counts one entry per level.
		// An unknown pos gives 0.
		if( !upGradeInfo.ContainsKey( pos ) )
			return 0;

		return upGradeInfo[pos].Count;
	}

	public GoodUpgradeInfo GetUpgradeInfo( int pos, int level )
	{
		if( !upGradeInfo.ContainsKey( pos ) )
			return null;

		List<GoodUpgradeInfo> list = upGradeInfo[pos];
		// Matches Level exactly instead of indexing by position, so the order of entries within
		// the list does not matter.
		for( int i = 0; i < list.Count; i++ )
		{
			if( list[i].Level == level )
				return list[i];
		}

		list = null;

		return null;
	}

	void LoadGoodsStar( Object text )
	{
        // _StarActivate supplies the Star activation list used by the routing methods below.
        _StarActivate = (text as GoodsStar);
	}

    void LoadEquipactive(UnityEngine.Object text)
    {
        equipactiveConfig = (text as XMLEquipactiveConfig);
    }

	/// <summary>
	/// Reads polishQuality straight from the equip-activation config.
	/// </summary>
	public int GetPolishQuality()
	{
		return equipactiveConfig.polishQuality;
	}



	/// <summary>
	/// Only Star and Upgrade have ActivateInfoList tables. Every other type, including Stone,
	/// Enchant and Polish, passes null and so gets null.
	/// </summary>
	public ActivateInfoList GetActivateInfo( int lv, EActivateType type )
	{
		switch ( type )
		{
		case EActivateType.Star:
			return GetActivateInfo(lv, _StarActivate.activateInfoList);
		case EActivateType.Upgrade:
			return GetActivateInfo(lv, upgradeConfig.activateInfoList);
		default:
			return GetActivateInfo(lv, null);
        }
     }

    /// <summary>
    /// Handles only Stone, Enchant and Polish. Star, Upgrade and any other type leave actInfo null.
    /// </summary>
    public ActCondition GetActivateInfo_New(int lv, EActivateType type)
    {
        ActCondition actInfo = null;
        switch (type)
        {
            case EActivateType.Stone:
                actInfo = GetEquipactiveCondition(lv, equipactiveConfig.stoneActList.conditionList);
                break;
            case EActivateType.Enchant:
                actInfo = GetEquipactiveCondition(lv, equipactiveConfig.enchantActList.conditionList);
                break;
            case EActivateType.Polish:
                actInfo = GetEquipactiveCondition(lv, equipactiveConfig.polishActList.conditionList);
                break;
        }
        return actInfo;
    }

	/// <summary>
	/// Routes Star and Upgrade to the ActivateInfoList helper, and Stone, Enchant and Polish to the
	/// _new helper, which ignores lv. Any other type returns 0.
	/// </summary>
	public int GetFirstActivateLevel( int lv, EActivateType type )
	{
		switch ( type )
		{
		case EActivateType.Star:
			return GetFirstActivateLevel(lv, _StarActivate.activateInfoList);
		case EActivateType.Upgrade:
			return GetFirstActivateLevel(lv, upgradeConfig.activateInfoList);
		case EActivateType.Stone:
            return GetFirstActivateLevel_new(equipactiveConfig.stoneActList.conditionList);
        case EActivateType.Enchant:
            return GetFirstActivateLevel_new(equipactiveConfig.enchantActList.conditionList);
        case EActivateType.Polish:
            return GetFirstActivateLevel_new(equipactiveConfig.polishActList.conditionList);

		default:
			return GetFirstActivateLevel(lv, null);
        }

    }
	/// <summary>
	/// Uses the same routing as GetFirstActivateLevel. A result of 0 means no higher threshold
	/// remains, or the type is not handled.
	/// </summary>
	public int GetNextActInfoLv( int lv, EActivateType type )
	{
		switch ( type )
		{
		case EActivateType.Star:
			return GetNextActInfoLv(lv, _StarActivate.activateInfoList);
		case EActivateType.Upgrade:
			return GetNextActInfoLv(lv, upgradeConfig.activateInfoList);
        case EActivateType.Stone:
            return GetNextActInfoLv_new(lv, equipactiveConfig.stoneActList.conditionList);
        case EActivateType.Enchant:
            return GetNextActInfoLv_new(lv, equipactiveConfig.enchantActList.conditionList);
        case EActivateType.Polish:
            return GetNextActInfoLv_new(lv, equipactiveConfig.polishActList.conditionList);
		default:
			return GetNextActInfoLv(lv, null);
        }

    }

	/// <summary>
	/// Scans from the end and returns the last entry whose level is ≤ lv, which is the highest
	/// threshold reached when levels ascend. With levels 5, 10, 15: lv 12 gives the 10 entry, and
	/// lv 3 gives null.
	/// </summary>
	ActivateInfoList GetActivateInfo( int lv, List<ActivateInfoList> activateInfoLis )
	{
		if ( activateInfoLis != null )
		{
			for ( int i = activateInfoLis.Count - 1; i >= 0; i-- )
			{
				if ( lv >= activateInfoLis[i].level )
				{
					return activateInfoLis[i];
				}
			}
		}
		return null;
	}

    /// <summary>
    /// Walks forward, keeping the last entry passed, and stops at the first needValue above lv.
    /// With needValues 2, 4, 6 and lv 5 the result is the 4 entry. lv below the first value gives
    /// null.
    /// </summary>
    ActCondition GetEquipactiveCondition(int lv, List<ActCondition> conditionList)
    {
        ActCondition actCondition = null;

        if (conditionList != null)
        {
            for (int i = 0;i < conditionList.Count; i++)
            {
               if(lv < conditionList[i].needValue)
                {
                    break;
                }
               actCondition = conditionList[i];
            }
        }

        return actCondition;
    }

	/// <summary>
	/// Returns the first entry's level whatever lv is. Returns 0 only when the list is null.
	/// </summary>
	int GetFirstActivateLevel( int lv, List<ActivateInfoList> activateInfoLis )
	{
		if ( activateInfoLis != null )
		{
			return activateInfoLis[0].level;
		}
		return 0;
	}

    int GetFirstActivateLevel_new(List<ActCondition> conditionList)
    {
        int value = 0;
        if (conditionList != null)
        {
            value = conditionList[0].needValue;
        }
        return value;
    }
    
	/// <summary>
	/// Returns the first level strictly above lv. With levels 5, 10, 15: lv 10 gives 15, and lv 15
	/// gives 0.
	/// </summary>
	int GetNextActInfoLv( int lv, List<ActivateInfoList> activateInfoLis )
	{
		if ( activateInfoLis != null )
		{
			for ( int i = 0; i < activateInfoLis.Count; i++ )
			{
				if ( lv < activateInfoLis[i].level )
				{
					return activateInfoLis[i].level;
				}
	
			}
		}
		return 0;
	}

    /// <summary>
    /// Same rule applied to needValue. With 2, 4, 6: lv 4 gives 6, and lv 6 or above gives 0.
    /// </summary>
    int GetNextActInfoLv_new(int lv, List<ActCondition> conditionList)
    {
        int value = 0;
        if (conditionList != null)
        {
            for (int i = 0; i < conditionList.Count; i++)
            {
                if (lv < conditionList[i].needValue)
                {
                    value = conditionList[i].needValue;
                    break;
                }
                
            }
        }
        return value;
    }

    void LoadInlay(UnityEngine.Object text)
    {
        inlayConfig = (text as InlayConfig);
    }

    /// <summary>
    /// Returns the first inlay equip entry with a matching EquipPos, or null.
    /// </summary>
    public InlayEInfo GetInlayStoneInfoByEquipPos(int pos)
    {
        for(int i = 0;i < inlayConfig.inlayEquip.Count;i++)
        {
            if (inlayConfig.inlayEquip[i].EquipPos == pos)
            {
                return inlayConfig.inlayEquip[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Matches stoneIndex against each entry's Sourse field. Returns null when none matches.
    /// </summary>
    public InlayUpInfo GetInlayUpInfo(int stoneIndex)
    {
        for (int i = 0; i < inlayConfig.inlayupList.Count; i++)
        {
            if(inlayConfig.inlayupList[i].Sourse == stoneIndex)
            {
                return inlayConfig.inlayupList[i];
            }
        }

        return null;
    }

    //通过装备Pos找到没开孔装备的提示语
    public string GetInlayNoStoneTip(int pos)
    {
        // Returns the localized no-hole tip for the position, or an empty string when the position
        // has no entry.
        for (int i = 0; i < inlayConfig.inlayEquip.Count; i++)
        {
            if (inlayConfig.inlayEquip[i].EquipPos == pos)
            {
                return GetString(inlayConfig.inlayEquip[i].NoStoneTip);
            }
        }

        return string.Empty;
    }


    /// <summary>
    /// Returns the entry's OpenStage. When no entry matches, the result is 99 rather than 0.
    /// </summary>
    public int GetGoodInlayStageByEquipPos(int pos)
    {
        for (int i = 0; i < inlayConfig.inlayEquip.Count; i++)
        {
            if (inlayConfig.inlayEquip[i].EquipPos == pos)
            {
                return inlayConfig.inlayEquip[i].OpenStage;
            }
        }

        return 99;
    }


    /// <summary>
    /// Returns the first hole entry with a matching Pos, or null. GetInalyGoodServerValueByPos
    /// below returns that entry's ServerVID, or 0.
    /// </summary>
    public InlayHoleInfo GetInlayHoleByPos(int pos)
    {
        for (int i = 0; i < inlayConfig.inlayHole.Count; i++)
        {
            if(inlayConfig.inlayHole[i].Pos == pos)
            {
                return inlayConfig.inlayHole[i];
            }
        }

        return null;
    }

    public int GetInalyGoodServerValueByPos(int pos)
    {
        for (int i = 0; i < inlayConfig.inlayHole.Count; i++)
        {
            if (inlayConfig.inlayHole[i].Pos == pos)
            {
                return inlayConfig.inlayHole[i].ServerVID;
            }
        }

        return 0;
    }

    void LoadDrawing(UnityEngine.Object text)
    {
        drawingConfig = (text as DrawingHCConfig);
    }

    //获取图纸转化的配方
    public DrawingCompose GetDrawing(int quality,int lv)
    {
        // Both quality and level must match. A miss is logged and returns null.
        for (int i = 0; i < drawingConfig.composes.Count; i++)
        {
            if(drawingConfig.composes[i].quality == quality && drawingConfig.composes[i].level == lv)
            {
                return drawingConfig.composes[i];
            }
        }

        if (LOG.LogError)
            Debug.LogError("没找到图纸转化配方 quality:" + quality + "  lv:" + lv);

        return null;
    }


    void LoadEnchant(UnityEngine.Object text)
    {
        enchantConfig = (text as EnchantConfig);
    }

    //通过等级获取该等级装备可以附魔的等级信息
    public EnchantLevel GetEnchantLv(int lvl)
    {
        // Returns the first band with MinLv ≤ lvl ≤ MaxLv. With bands 1–20 and 21–40, lvl 21 gets
        // the second band.
        for (int i = 0; i < enchantConfig.LevelList.Count; i++)
        {
            if (lvl >= enchantConfig.LevelList[i].MinLv && lvl <= enchantConfig.LevelList[i].MaxLv)
            {
                return enchantConfig.LevelList[i];
            }
        }

        if (LOG.LogError)
            Debug.LogError("没找到当前等级图纸的附魔信息:" + lvl);

        return null;
    }

    //获取品质比例
    public float GetEnchantRatio(int quality,int type)
    {
        // type 1 returns GoldRatio and type 2 returns QualityProp. For any other type a matching
        // quality is skipped, the scan continues, and the method ends with the error log and 0.0f.
        for (int i = 0; i < enchantConfig.qualityList.Count; i++)
        {
            if (quality == enchantConfig.qualityList[i].ID)
            {
                if (type == 1)
                {
                    return enchantConfig.qualityList[i].GoldRatio;
                }
                else if (type == 2)
                {
                    return enchantConfig.qualityList[i].QualityProp;
                }
            }
        }

        if (LOG.LogError)
            Debug.LogError("没找到当前品质的附魔信息:" + quality);

        return 0.0f;
    }

    /// <summary>
    /// Skill id and type must both match. A miss is logged and returns an empty string.
    /// </summary>
    public string GetEnchantSkillString(int skillid,int type)
    {
        for (int i = 0; i < enchantConfig.skillList.Count; i++)
        {
            if(skillid == enchantConfig.skillList[i].SkillID && type == enchantConfig.skillList[i].Type)
            {
                return GetString(enchantConfig.skillList[i].StringID);
            }
        }

        if (LOG.LogError)
            Debug.LogError("未找到当前技能附魔描述:skillid:" + skillid + "  type:"+ type);

        return string.Empty;
    }

    public string GetEnchantSkillString(int skillid, int type, string value)
    {
        // Places value into the localized template's {0}. A template that was not found formats to
        // an empty string.
        return string.Format(GetEnchantSkillString(skillid, type), value);
    }

    /// <summary>
    /// Builds coloured description lines for a goods item's enchantment: up to four property lines,
    /// then at most one skill line.
    /// </summary>
    public List<string> GetEnchantStringList(Goods goods,bool bNewline = false, int Quality = 0)
    {
        List<string> list = new List<string>();
        // A positive Quality argument overrides the quality stored on the goods. The chosen value
        // is also cast to EMyColor to pick the colour of every line.
        int quality = Quality <= 0 ? goods.GetAddValue(EGOODS_ADDON_PRO.EGAP_ECAT_QUALITY): Quality;
        //添加属性
        int index = 730;
        // Checks the four consecutive addon ids from index to index + 3, adding a formatted line
        // for each one present and skipping absent ones.
        for (int i = 0;i < 4;i++)
        {
            PropertyBase property = goods.GetAddon((EGOODS_ADDON_PRO)(index + i));
            if (property != null)
            {
                list.Add(MyColor.SetColor(GetAddtionProFomatString(property.Type, property.Value), (EMyColor)quality));
            }
        }
        //添加技能

        int skillId = goods.GetAddValue(EGOODS_ADDON_PRO.EGAP_ECAT_SKILL_ID);

        int skillType = 0;
        int skillvalue = 0;

        // Without an enchant skill id, only the property lines are returned.
        if (skillId == 0)
        {
            return list;
        }

        string str = string.Empty;

        // The first addon id from 721 to 728 with a nonzero value becomes skillType. If none is
        // nonzero, the loop leaves skillType at 728 and skillvalue at 0.
        for (int i = 721; i < 729; i++)
        {
            skillType = i;
            skillvalue = goods.GetAddValue((EGOODS_ADDON_PRO)i);
            if (skillvalue != 0)
            {
                break;
            }
        }

        if (skillvalue != 0)
        {
            
            str = GetEnchantSkillString(skillId, skillType, skillvalue.ToString());
        }
        else
        {
            // The fallback reads EGAP_ECAT_SKILL_EFFECT_CHANGE and looks the string up with type
            // 729.
            skillType = 729;
            skillvalue = goods.GetAddValue(EGOODS_ADDON_PRO.EGAP_ECAT_SKILL_EFFECT_CHANGE);
            str = GetEnchantSkillString(skillId, skillType, skillvalue.ToString());
        }

        if(bNewline)
            str = "\n" + str;

        str = MyColor.SetColor(str, (EMyColor)quality);

        // skillvalue is tested again after the fallback, so the skill line is left out when the
        // fallback value is also 0, even though its string was built.
        if (skillvalue != 0)
        {
            list.Add(str);
    }
    

        return list;
    }

    /// <summary>
    /// Builds forgingEquipList as nested dictionaries: occ, then equip level, then quality, then
    /// pos, mapping to dstindex. It adds to the existing forgingEquipList without clearing it, so
    /// that dictionary must already exist before loading.
    /// </summary>
    void LoadForging(UnityEngine.Object text)
    {
        forgingConfig = (text as ForgingConfig);

        for(int i = 0; i < forgingConfig.outList.Count;i++)
        {
            int occ = forgingConfig.outList[i].Occ;

            // A repeated occ is logged but reuses its existing subtree, so its levels merge in.
            // Repeated levels and qualities further down merge the same way.
            if (!forgingEquipList.ContainsKey(occ))
            {
                forgingEquipList.Add(occ, new Dictionary<int, Dictionary<int, Dictionary<int, int>>>());
            }
            else if (LOG.LogError)
            {
                Debug.LogError("打造产出配置 职业重复：" + occ);
            }


            for(int j = 0; j < forgingConfig.outList[i].equipLevelList.Count;j++)
            {
                int lvl = forgingConfig.outList[i].equipLevelList[j].equiplevel;
                if (!forgingEquipList[occ].ContainsKey(lvl))
                {
                    forgingEquipList[occ].Add(lvl, new Dictionary<int, Dictionary<int, int>>());
                }
                else if (LOG.LogError)
                {
                    Debug.LogError("打造产出配置 品质重复：职业:" + occ + "  quality:"+ lvl);
                }

                for(int z = 0;z<forgingConfig.outList[i].equipLevelList[j].qualityList.Count;z++)
                {
                    int quality = forgingConfig.outList[i].equipLevelList[j].qualityList[z].quality;
                    if (!forgingEquipList[occ][lvl].ContainsKey(quality))
                    {
                        forgingEquipList[occ][lvl].Add(quality, new Dictionary<int, int>());
                    }
                    else if (LOG.LogError)
                    {
                        Debug.LogError("打造产出配置 装备位置重复：职业:" + occ + "  quality:" + lvl + " pos:" + quality);
                    }

                    for (int t = 0; t < forgingConfig.outList[i].equipLevelList[j].qualityList[z].qualityList.Count; t++)
                    {
                        int pos = forgingConfig.outList[i].equipLevelList[j].qualityList[z].qualityList[t].pos;
                        int index = forgingConfig.outList[i].equipLevelList[j].qualityList[z].qualityList[t].dstindex;
                        // Unlike the indexer writes in LoadFunctionLimit, a repeated pos keeps its
                        // first dstindex; the later one is only logged.
                        if (!forgingEquipList[occ][lvl][quality].ContainsKey(pos))
                        {
                            forgingEquipList[occ][lvl][quality].Add(pos, index);
                        }
                        else if (LOG.LogError)
                        {
                            Debug.LogError("打造产出配置 等级重复：职业:" + occ + "  quality:" + lvl + " pos:" + quality +" lvl:" +pos);
                        }
                    }
                }

            }
        
        }

    }

    //打造信息
    public ForgingInfo GetForgingInfo(int lv)
    {
        // Matches EquipLevel exactly. A miss is logged and returns null.
        for (int i = 0; i < forgingConfig.infoList.Count; i++)
        {
            if(forgingConfig.infoList[i].EquipLevel == lv)
            {
                return forgingConfig.infoList[i];
            }
        }

        if (LOG.LogError)
            Debug.LogError("没找到当前等级的打造信息 EquipLevel:" + lv);

        return null;
    }


    //当前打造等级时，指定品质装备所消耗的材料信息
    public ForgingStuff GetForgingStuff(int Lv,int quality)
    {
        // Returns null both when the level has no forging info and when no stuff entry has
        // quality1 equal to quality. Only the first case is logged, by GetForgingInfo.
        ForgingInfo info =  GetForgingInfo(Lv);
        if (info == null)
        {
            return null;
        }

        for (int i = 0; i < info.StuffList.Count; i++)
        {
            if(info.StuffList[i].quality1 == quality)
            {
                return info.StuffList[i];
            }
        }

        return null;
    }


    //获取系数
    public float GetFrogingRatio(int pos,int type)
    {
        // type 1 returns GoldRatio and any other type returns CountRatio. An unknown pos gives
        // 0.0f.
        for (int i = 0; i < forgingConfig.ratioList.Count; i++)
        {
            if(forgingConfig.ratioList[i].pos == pos)
            {
                if (type == 1)
                {
                    return forgingConfig.ratioList[i].GoldRatio;
                }
                else
                {
                    return forgingConfig.ratioList[i].CountRatio;
                }
            }
        }

        return 0.0f;

    }

    /// <summary>
    /// Walks outList directly rather than forgingEquipList, and returns the whole goods list for
    /// that occ, level and quality. The first match at each nesting level wins.
    /// </summary>
    public List<ForgingOut_Goods> GetForgingOut(int occ,int lvl,int quality)
    {
        for (int i = 0; i < forgingConfig.outList.Count; i++)
        {
            if(forgingConfig.outList[i].Occ == occ)
            {
                for (int j = 0; j < forgingConfig.outList[i].equipLevelList.Count; j++)
                {
                    if(forgingConfig.outList[i].equipLevelList[j].equiplevel == lvl)
                    {
                        for (int z = 0; z < forgingConfig.outList[i].equipLevelList[j].qualityList.Count; z++)
                        {
                            if(forgingConfig.outList[i].equipLevelList[j].qualityList[z].quality == quality)
                            {
                                return forgingConfig.outList[i].equipLevelList[j].qualityList[z].qualityList;
                            }
                        }
                    }
                }
            }
        }

        if (LOG.LogError)
            Debug.LogError("未找到打造产出  职业:" + occ + "  lvl:" + lvl + " quality:" + quality);

        return null;
    }

    public int GetForgingGoodsIndex(int occ, int lvl, int quality,int pos)
    {
        // Each nesting level is checked before indexing, so a missing key logs and returns 0
        // instead of throwing KeyNotFoundException.
        if(forgingEquipList.ContainsKey(occ) && forgingEquipList[occ].ContainsKey(lvl) && forgingEquipList[occ][lvl].ContainsKey(quality) && forgingEquipList[occ][lvl][quality].ContainsKey(pos))
        {
            return forgingEquipList[occ][lvl][quality][pos];
        }

        if(LOG.LogError)
            Debug.LogError("未找到打造产出  职业:" + occ + "  lvl:" + lvl + " quality:" + quality + " pos:" + pos);

        return 0;
    }
}
