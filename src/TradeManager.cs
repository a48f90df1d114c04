/*
 * Caches the client-side state of the player's guild (the messages call it a family) and answers
 * lookups on it: the roster, log, applications, invites, social relations, guild war and league
 * war data, daily vitality targets, and prayer, boss and dice config. Server messages come in
 * through the Set/Update methods, which replace or upsert cached lists, and UI code reads them
 * back through getters and static red-tip flags that the Check methods recompute. Init must run
 * before anything touches the roster, censor, invite, log or player caches, because it creates
 * them. OnReadTradeConfig and OnReadTradeLeagueConfig must load the config before any config
 * lookup. ClearTradeInfo resets the guild state when the player leaves.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TradeManager : UnitySingleton<TradeManager>,IManager
{
	#region 联盟OL战
	/// <summary>
	/// Chooses which league UI panel UpdateTradeInfoListValue flags for refresh. That method sets
	/// it back to 0 after each update, so the caller must set it again before the next update.
	/// </summary>
	public static int CurrKFZRefreshID;

	/// <summary>
	/// 积分神将NPC信息
	/// </summary>
	public Dictionary<uint, TradeWarOffcialInfo> TradeWaroffcials = new Dictionary<uint, TradeWarOffcialInfo>();
	 public List<TradeWarBidListInfo> TradeWarBidList = new List<TradeWarBidListInfo>(); // 公会驻地
    public List<TradeWarJDInfo> tradeWarJDList = new List<TradeWarJDInfo>(); // 公会驻地
    public string TradeWarOwnerFamilyName = string.Empty; // 上届公会名称
	 /// <summary>
	 /// Only checked by CheckTradeHaveCenser: while it is false, that method requests the
	 /// application list instead of counting censors. ClearTradeInfo sets it back to false.
	 /// </summary>
	 public static bool isReQuestTradeCencerList = false;
    public List<TradeWarScoreRInfo> TradeWarScoreRank = new List<TradeWarScoreRInfo>();//公会攻占城池积分
    public List<TradeWarKillRInfo> TradeWarKillRank = new List<TradeWarKillRInfo>();//公会击杀英雄排名
	
	#region 军团信息
	public List<TradeMemberInfo> myMembers; // 公会成员信息
    public TradeInfo myTradeInfo; // 原公会推荐时候的结构体，里面的成员含义有点变化，只用于公会创建，90%保存华信息无用
	public List<TradeLog> myTradeLog; // 公会日志
    public List<TradeCensorInfo> censors; // 审批列表
    public List<RecommendTrade> recommonList; // 推荐列表
    public List<MSGS2C_FAMILY_INVITE> inviteList; // 邀请信息
    public MyTradeSacrificeInfo myTradePayInfo;//公会祈祷信息
    /// <summary>
    /// ClearTradeInfo resets this to 0 and ownBossSTime is left unchanged.
    /// </summary>
    public byte ownBossID;
    public uint ownBossSTime;
    public MSGS2C_NEWFVF_MAPBUFFINFO tradeWarCampInfo;//三个svr个选择阵营信息
    public byte TradeWarSelectCamp;//玩家所选择的服
    public uint TradeWarOwnerFamilyID; // 本届公会ID 城主
    public uint TradeWarOccupyCount; // 占领次数
    public int MyTradeWarTokenNum = 0; // 我的奖章数量
    public bool TradeWarRewardIsAllot = false; // 奖励是否分配
    public uint TradeWarTime1 = 0; // 公会战时间
    public uint TradeWarTime2 = 0; // 公会战时间2
    public uint TradeWarCityOwnerPlayerID = 0; // 城主人物ID
    /// <summary>
    /// Kept as raw bytes and only returned by GetTradeWarCityOwner, so decoding is left to the
    /// reader. ClearTradeWarInfo wipes it only when asked to clear city info.
    /// </summary>
    byte[] TradeWarCityOwnerData = null; // 城主人物信息
	
	public int CurGameMaxVitality = 0;
	public int CurGameVitality = 0;
    public XMLTradeConfig tradeConfig;
    /// <summary>
    /// Assigned from tradeConfig.tbi by OnReadTradeConfig. The war-round and red-tip methods read
    /// FirAct and SecAct from it, so they need the config loaded first.
    /// </summary>
    private TradeBattleInfo myBattleXMl;
    public byte myTradeCarriageFlag = 0;
    #endregion
	
	#region OL战公会信息
	public XMLTradeLeague tradeLeague;
	#endregion
	
	
	/// <summary>
	/// Guild summary per player id, filled by SetPlayerTradeInfo and UpdatePlayerTradeInfo. Lookups
	/// of unknown ids fall back to 0 or to a blank TradeSimpleInfo that is not stored.
	/// </summary>
	Dictionary<uint, TradeSimpleInfo> PlayersTradeInfo;
    /// <summary>
    /// Holds the invite whose dialog is on screen. It is null when no invite dialog is showing,
    /// which is how OnAddTradeInvite decides whether to open a dialog at once.
    /// </summary>
    MSGS2C_FAMILY_INVITE curHandleMsg;
    /// <summary>
    /// Holds the pending request to take over as leader. SendBeToShaikh answers it and sets it back
    /// to null, and ReciveToLearder ignores a repeat from the same leader while it is set.
    /// </summary>
    MSGS2C_FAMILY_QUESTCHANGESHAIKH qChangeMsg;
    /// <summary>
    /// These static red-tip flags are plain fields: each is only as fresh as the last call to its
    /// Check method (CheckTradeBuildCanUp, CheckTradeHaveCenser, CheckTradeSkill,
    /// CheckTradeBossTip, CheckWarTip).
    /// </summary>
    public  static bool CheckTradeBuildUp = false;
    public static bool CheckTradeCencer = false;
    public static bool SkillRedTip = false;
    public static bool HaveBossTip = false;
    public static bool TradeWarTip = false;

    /// <summary>
    /// Per-skill levels as the server reports them. Init creates the list, SetTradeSkill upserts
    /// into it and ClearTradeInfo empties it.
    /// </summary>
    List<TradeServerskill> TradeSkillServer;
    int TradeSkillBuildLv = 0;
    /// <summary>
    /// Taken from tradeConfig.diceConfig in OnReadTradeConfig. Every dice lookup below reads it, so
    /// they fail before the config is loaded.
    /// </summary>
    DiceConfig diceC;
    public byte TradeWeekHuntCount = 0;
    public byte TradeHuntStatus = 2;

    public bool SendTSocialCD = false;

    public TradeManager()
    {

    }
    #region Trade War 
	/// <summary>
	/// At most one entry per map id, because SetMyOccupiedInfo drops any entry with the same mapid
	/// before it appends.
	/// </summary>
	private System.Collections.Generic.List<MyTradeOccupiedInfo> mTradeOccupiedI = new System.Collections.Generic.List<MyTradeOccupiedInfo>();
	
    public Vector3 MyTradeBiaoChePos = Vector3.zero;
    /// <summary>
    /// Map ids parsed from the config string in OnReadTradeConfig, without duplicates and without
    /// 0.
    /// </summary>
    private List<uint> BiaoCheMapList = new List<uint>();
    /// <summary>
    /// Resets the war caches to their empty state. With clearCityInfo false, the city owner id and
    /// raw data survive, which is what ClearTradeInfo does by default.
    /// </summary>
    public void ClearTradeWarInfo(bool clearCityInfo)
    {
		TradeWaroffcials.Clear();
        TradeWarBidList.Clear();
        tradeWarJDList.Clear();
        TradeWarKillRank.Clear();//公会击杀英雄排名
        TradeWarScoreRank.Clear();//公会攻占城池积分
        tradeWarCampInfo = null;//三个svr个选择阵营信息
        TradeWarSelectCamp = 0;//玩家所选择的服
        TradeWarOwnerFamilyID = 0; // 本届公会ID 城主
        TradeWarOwnerFamilyName = string.Empty; // 本届公会ID 城主名字
        TradeWarOccupyCount = 0; // 占领次数
        MyTradeWarTokenNum = 0; // 我的奖章数量
        TradeWarRewardIsAllot = false; // 奖励是否分配
        TradeWarTime1 = 0; // 公会战时间
        TradeWarTime2 = 0; // 公会战时间2
        if (clearCityInfo)
        {
            TradeWarCityOwnerPlayerID = 0; // 城主人物ID
            TradeWarCityOwnerData = null; // 城主人物信息
        }

    }
    /// <summary>
    /// The order matters: CheckWarTip recomputes TradeWarTip before the red tips are redrawn and
    /// the guild panel is flagged. The star tips are only added while the war tip is on. For each
    /// round, a LocalSetting key set to 1 stops the same tip from being added again while it stays
    /// 1.
    /// </summary>
    public void ShowTradeWarStartTip()
    {
        CheckWarTip();
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITrade))
        {
            UIMyTrade.bRefreshTradeWar = true;
        }
        if (!TradeWarTip)
        {
            return;
        }
        if (UnitySingleton<ActiveManager>.Instance.GetActiveState(this.myBattleXMl.FirAct) == 4 && LocalSetting.GetOnlineSetting("THE_T_B_F_A") != 1)
        {
            UnitySingleton<DataManager>.Instance.AddTradeBattleStarTip(1);
            LocalSetting.SetOnlineSetting("THE_T_B_F_A", 1);
        }
        if (UnitySingleton<ActiveManager>.Instance.GetActiveState(myBattleXMl.SecAct) == 4 && LocalSetting.GetOnlineSetting("THE_T_B_F_S") != 1)
        {
            UnitySingleton<DataManager>.Instance.AddTradeBattleStarTip(2);
            LocalSetting.SetOnlineSetting("THE_T_B_F_S", 1);
        }
    }

    /// <summary>
    /// When both activities report state 4, the first one wins. Returns 1 or 2 and puts that
    /// activity's end time in LastTime. Returns 0 with LastTime 0 when neither is in state 4.
    /// </summary>
    public int GetTradeWarRound(out int LastTime)
    {
        LastTime = 0;
        if (UnitySingleton<ActiveManager>.Instance.GetActiveState(this.myBattleXMl.FirAct) == 4)
        {
            LastTime = UnitySingleton<ActiveManager>.Instance.GetActiveEndTime(this.myBattleXMl.FirAct);
            return 1;
        }
        if (UnitySingleton<ActiveManager>.Instance.GetActiveState(this.myBattleXMl.SecAct) == 4)
        {
            LastTime = UnitySingleton<ActiveManager>.Instance.GetActiveEndTime(this.myBattleXMl.SecAct);
            return 2;
        }
        return 0;
    }

    public byte[] GetTradeWarCityOwner()
    {
        return TradeWarCityOwnerData;
    }
    //公会积分排名信息
    public void SetTradeWarScoreRank(MSGS2C_NEWFVF_FAMILYRANKLIST Msg)
    {
        TradeWarScoreRank.Clear();
        if (Msg.twsInfo != null)
        {
            for (int i = 0; i < Msg.twsInfo.Length; i++)
            {
                TradeWarScoreRank.Add(Msg.twsInfo[i]);
            }
        }
    }

    /// <summary>
    /// Builds two parallel newline-joined columns. Example: entries (A, 120) and (B, 80) return
    /// "A\nB" with strScore "120\n80". With no entries both strings are empty.
    /// </summary>
    public string GetTradeWarScoreRankStr(out string strScore)
    {
        string str = string.Empty;
        string strScoreR = string.Empty; // 积分
        for (int i = 0; i < TradeWarScoreRank.Count; ++i)
        {
            if (i > 0)
            {
                str += "\n";
                strScoreR += "\n";
            }
            str += TradeWarScoreRank[i].familyname;
            strScoreR += TradeWarScoreRank[i].score.ToString();
        }
        strScore = strScoreR;
        return str;
    }
    /// <summary>
    /// Works like SetTradeWarScoreRank, but for the kill ranking.
    /// </summary>
    public void SetTradeWarKillRank(MSGS2C_CRYSTAL_KILLRANKLIST Msg)
    {
        TradeWarKillRank.Clear();
        if (Msg.twrInfo != null)
        {
            for (int i = 0; i < Msg.twrInfo.Length; i++)
            {
                TradeWarKillRank.Add(Msg.twrInfo[i]);
            }
        }
    }
    /// <summary>
    /// Builds the same two-column layout from role names and kill counts. The out parameter holds
    /// the counts even though it is named strScore.
    /// </summary>
    public string GetTradeWarKillStr(out string strScore)
    {
        string str = string.Empty;
        string strScoreR = string.Empty; // 积分
        for (int i = 0; i < TradeWarKillRank.Count; ++i)
        {
            if (i > 0)
            {
                str += "\n";
                strScoreR += "\n";
            }
            str += TradeWarKillRank[i].rolename;
            strScoreR += TradeWarKillRank[i].killnum.ToString();
        }
        strScore = strScoreR;
        return str;
    }
    public TradeWarOffcialInfo GetOffcialInfoByType(uint type)
    {
        if (TradeWaroffcials.ContainsKey(type))
            return TradeWaroffcials[type];
        return null;
    }
    public uint GetOffcialPlayerIDByType(uint type)
    {
        if (TradeWaroffcials.ContainsKey(type))
            return TradeWaroffcials[type].nRoleID;
        return 0;
    }
    // 获得当前警戒位等级 
    public TradeWarJDInfo GetTradeWarJD(int JD_ID)
    {
        for (int i = 0; i < tradeWarJDList.Count; i++)
        {
            if (tradeWarJDList[i].id == JD_ID)
                return tradeWarJDList[i];
        }
        return null;
    }
    /// <summary>
    /// Replaces the cached list from the message. A null array leaves it empty.
    /// </summary>
    public void SetTradeWarJDInfo(MSGS2C_NEWFVF_SRONGHOLDINFO msg)
    {
        tradeWarJDList.Clear();
        if (msg.tradeJDInfo != null)
        {
            for (int i = 0; i < msg.tradeJDInfo.Length; i++)
            {
                tradeWarJDList.Add(msg.tradeJDInfo[i]);
            }
        }

    }
    /// <summary>
    /// Stores the owner guild, occupy count and reward state, and empties the official and bid
    /// caches without filling them. Only ucAssignStatus 1 counts as allotted; any other value means
    /// not allotted.
    /// </summary>
    public void SetTradeWarBaseData(MSGS2C_NEWFVF_ALLINFO MsgInfo)
    {


        TradeWarOwnerFamilyID = MsgInfo.nOwnerFamilyID;
        TradeWarOwnerFamilyName = MsgInfo.szOwnerFamilyName;
        TradeWarOccupyCount = MsgInfo.nOccupyCount;
        TradeWaroffcials.Clear();
        TradeWarBidList.Clear();


        TradeWarRewardIsAllot = MsgInfo.ucAssignStatus == 1;

        // 城主信息
        TradeWarCityOwnerPlayerID = MsgInfo.nRoleID;
        SetTradeWarCityOwner(MsgInfo.data);
    }

    public void SetTradeWarCityOwner(byte[] p)
    {
        TradeWarCityOwnerData = p;
    }


    #endregion
    #region Vitality
    /// <summary>
    /// Maps reward stage index to its state value (see EStageState). Stages missing from the map
    /// read as -1 through GetVitalityStageState.
    /// </summary>
    public Dictionary<int, int> CurVitalityStage = new Dictionary<int, int>();
    public List<MyDayActiveInfo> CurVitalityInfo = new List<MyDayActiveInfo>();

    /// <summary>
    /// MyDayActiveInfo.state of a guild daily target: 0 while it is being done, then complete.
    /// </summary>
    public enum EDayActiveState
    {
        Going = 0,
        Complete = 1,
    }

    /// <summary>
    /// CurVitalityStage value of a reward stage: 0 not yet claimed, 1 claimed.
    /// </summary>
    public enum EStageState
    {
        NoReward = 0,
        GetComplete = 1,
    }

    /// <summary>
    /// nType of MSGC2S_FAMILY_VITALITYREWARD: claims a stage not yet taken (1, as the personal
    /// activity's reward request sends).
    /// </summary>
    public enum EMSG_GethyjlType
    {
        EM_GethyjlType_NoGet = 1,
    }

    /// <summary>
    /// Reads a fixed binary layout, and the order must match the sender: an int count, then that
    /// many (scriptidx, curval, state) int triples; a second int count, then that many (stage
    /// index, state) int pairs; then the current vitality as an int. A repeated stage index keeps
    /// its last value.
    /// </summary>
    public void SetVitalityData(byte[] data)
    {
        CurVitalityInfo.Clear();
        CurVitalityStage.Clear();
        BinarySerializer Serializer = new BinarySerializer(data, 0);
        int totalC = Serializer.ReadInt();
        for (int i = 0; i < totalC; i++)
        {
            MyDayActiveInfo vI = new MyDayActiveInfo();
            vI.scriptidx = Serializer.ReadInt();
            vI.curval = Serializer.ReadInt();
            vI.state = Serializer.ReadInt();
            CurVitalityInfo.Add(vI);
        }
        totalC = Serializer.ReadInt();
        for (int i = 0; i < totalC; i++)
        {
            int idx = Serializer.ReadInt();
            CurVitalityStage[idx] = Serializer.ReadInt();
        }
        CurGameVitality = Serializer.ReadInt();
    }
	
    /// <summary>
    /// Returns -1 for an unknown stage, which is neither EStageState value, so callers can tell "no
    /// data" apart from "not claimed".
    /// </summary>
    public int GetVitalityStageState(int index)
    {
        if (CurVitalityStage.ContainsKey(index))
            return CurVitalityStage[index];
        return -1;
    }

    /// <summary>
    /// Upsert by script index. It updates only the progress value. A new entry starts in state 0
    /// with the given progress.
    /// </summary>
    public void UpdateVitalityDo(int vitalityID,int num)
    {
        for(int i=0;i<CurVitalityInfo.Count;i++)
        {
            if(CurVitalityInfo[i].scriptidx == vitalityID)
            {
                CurVitalityInfo[i].curval = num;
                return;
            }
        }
        MyDayActiveInfo vI = new MyDayActiveInfo();
        vI.scriptidx = vitalityID;
        vI.state = 0;
        vI.curval = num;
        CurVitalityInfo.Add(vI);
    }

    /// <summary>
    /// Mirrors UpdateVitalityDo, but for the state. A new entry starts with progress 0.
    /// </summary>
    public void UpdateVitality(int vitalityID,int state)
    {
        for(int i=0;i<CurVitalityInfo.Count;i++)
        {
            if(CurVitalityInfo[i].scriptidx == vitalityID)
            {
                CurVitalityInfo[i].state = state;
                return;
            }
        }
        MyDayActiveInfo vI = new MyDayActiveInfo();
        vI.scriptidx = vitalityID;
        vI.state = state;
        vI.curval = 0;
        CurVitalityInfo.Add(vI);
    }

    /// <summary>
    /// Keeps the target entries but zeroes them. It also clears the stage map, so every stage reads
    /// -1 until new data arrives.
    /// </summary>
    public void ResetVitality()
    {
        CurGameVitality = 0 ;
        CurVitalityStage.Clear();
        for(int i=0;i<CurVitalityInfo.Count;i++)
        {
            CurVitalityInfo[i].curval = 0;
            CurVitalityInfo[i].state = 0;
        }
    }

    /// <summary>
    /// When nothing is cached for the index, returns a new zeroed entry that is not added to the
    /// list, so changes to it are not kept.
    /// </summary>
    public MyDayActiveInfo GetMyDayActiveInfo(int index)
    {
        for(int i=0;i<CurVitalityInfo.Count;i++)
        {
            if (CurVitalityInfo[i].scriptidx == index)
                return CurVitalityInfo[i];
        }
        MyDayActiveInfo vI = new MyDayActiveInfo();
        vI.scriptidx = index;
        vI.curval = 0;
        vI.state = 0;
        return vI;
    }

    /// <summary>
    /// Linear search in the vitality config by script enum. Returns an empty string when the config
    /// has no such entry.
    /// </summary>
    public string GetDayVitalityName(int scrindex)
    {
        for(int i=0;i<vitalityConfig.Count;i++)
        {
            if(vitalityConfig[i].ScriptEnum == scrindex)
            {
                return UnitySingleton<DataManager>.Instance.GetString(vitalityConfig[i].StringID);
            }
        }
        return string.Empty;
    }
   
    #endregion
   
    #region All Config About Fm
   public List<VitalityInfo> vitalityConfig = new List<VitalityInfo>();
   public List<VitalityStageInfo> vitalityStage = new List<VitalityStageInfo>();
    /// <summary>
    /// Must run before any config lookup, since it sets tradeConfig, diceC, vitalityConfig, the max
    /// vitality and myBattleXMl.
    /// </summary>
    public void OnReadTradeConfig(UnityEngine.Object ta)
    {
        tradeConfig = ta as XMLTradeConfig;
        diceC = tradeConfig.diceConfig;
        vitalityConfig = tradeConfig.tradeTarV.tradeVI;
        CurGameMaxVitality = tradeConfig.tradeTarV.vstage.MaxGoal;
        myBattleXMl = tradeConfig.tbi;

        // Splits on the full-width comma. Entries that fail to parse, or that parse to 0, are
        // skipped, and so are repeats. Example: "1001，1002，x，1001" adds 1001 and 1002.
        string[] PlaceList = tradeConfig.strBiaoCheMapID.Split(new char[]{'，'});
        for(int i=0;i<PlaceList.Length;i++)
        {
            uint placeID = 0;
            uint.TryParse(PlaceList[i], out placeID);
            if (placeID > 0 && !this.BiaoCheMapList.Contains(placeID))
                BiaoCheMapList.Add(placeID);
        }
    }

    public List<TradeBattleReward> GetTradeBattleDailyReward()
    {
        return this.myBattleXMl.rewards;
    }

    public string GetBattleLSBuffString(int Times)
    {

        return myBattleXMl.GetBuffString(Times);
    }

    public List<TradeBattleReward> GetKillOwenrRewardInfo(int times, int worldLV)
    {
        return myBattleXMl.GetKillOwenrRewardInfo(times, worldLV);
    }

    public List<TradeBattleSuccessiveOccupation> GetBattleSuccessiveReward()
    {
        return myBattleXMl.tbso;
    }

    public List<TradeBattleReward> GetBattleSRRewardInfo(int type, int worldLV)
    {
        return this.myBattleXMl.GetRewardInfo(type, worldLV);
    }

    /// <summary>
    /// Turns a match value from 1 to 5 into a localized string. Any other value gives an empty
    /// string.
    /// </summary>
    public string GetTradeLeagueMatchName(int pj)
    {
        switch (pj)
        {
            case 1:
                return UnitySingleton<DataManager>.Instance.GetString(502061);
            case 2:
                return UnitySingleton<DataManager>.Instance.GetString(502062);
            case 3:
                return UnitySingleton<DataManager>.Instance.GetString(502063);
            case 4:
                return UnitySingleton<DataManager>.Instance.GetString(502064);
            case 5:
                return UnitySingleton<DataManager>.Instance.GetString(502065);
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// True when the current scene's map id is one of the ids parsed from the config.
    /// </summary>
    public bool MapHaveBiaoChe()
    {
        return BiaoCheMapList.Contains(SceneManager.CurMapID);
    }

    public void ChangeMyTradeMemberCarrageHead()
    {
    }

    /// <summary>
    /// Returns the boss entry price row whose enterCount equals the given count, or null when no
    /// row matches.
    /// </summary>
    public TrandeBECInfo GetTradeBossEnterPrice(int enterTime)
    {
        for (int i = 0; i < tradeConfig.tradeBossC.tbEnter.Count; i++)
        {
            if (tradeConfig.tradeBossC.tbEnter[i].enterCount == enterTime)
                return tradeConfig.tradeBossC.tbEnter[i];
        }
        return null;
    }

    /// <summary>
    /// Builds a new list of the score rows not flagged NotShowHelp, sorted by level from highest to
    /// lowest.
    /// </summary>
    public List<TradeBossScroeInfo> GetTradeBossScoreHelpList()
    {
        List<TradeBossScroeInfo> scList = new List<TradeBossScroeInfo>();
        
        for (int i = 0; i < tradeConfig.tradeBossC.tbScroeInfo.Count; i++)
        {
            if (tradeConfig.tradeBossC.tbScroeInfo[i].NotShowHelp == 0)
            {
                scList.Add(tradeConfig.tradeBossC.tbScroeInfo[i]);
            }
        }

        scList.Sort(_SortTradeBossScroeInfoList);
        return scList;
    }

    /// <summary>
    /// Comparison for List.Sort. A negative result when tA's level is higher puts higher levels
    /// first. Equal levels return 0.
    /// </summary>
    private int _SortTradeBossScroeInfoList(TradeBossScroeInfo tA, TradeBossScroeInfo tB)
    {
        return (tA.level > tB.level) ? (-1) : ((tA.level == tB.level) ? 0 : 1);
    }


    /// <summary>
    /// Returns the first row whose min to max range holds the score. If no row holds it, the last
    /// row is still returned when the score is at least its min. Example: rows 0–99 and 100–199
    /// give the second row for 150, and for 500 as well. It returns null only when the score is
    /// below every matching range.
    /// </summary>
    public TradeBossScroeInfo GetMyScoreInfo(uint myScore)
    {
        for (int i = 0; i < tradeConfig.tradeBossC.tbScroeInfo.Count; i++)
        {
            if (tradeConfig.tradeBossC.tbScroeInfo[i].minscore <= myScore && myScore <= tradeConfig.tradeBossC.tbScroeInfo[i].maxscore)
            {
                return tradeConfig.tradeBossC.tbScroeInfo[i];
            }
            else
            {
                if (i == tradeConfig.tradeBossC.tbScroeInfo.Count - 1)
                {
                    if (tradeConfig.tradeBossC.tbScroeInfo[i].minscore <= myScore)
                    {
                        return tradeConfig.tradeBossC.tbScroeInfo[i];
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first stage whose Score is above myScore, which is the next stage to reach. When
    /// every stage has been passed, the last stage is returned. Example: stages 100, 300 and 600
    /// give 300 for 150, and 600 for 900.
    /// </summary>
    public TradeBossStageReward GetMyNextStageInfo(uint myScore)
    {
        for (int j = 0; j < tradeConfig.tradeBossC.tbStageInfo.Count; j++)
        {
            if (myScore < tradeConfig.tradeBossC.tbStageInfo[j].Score)
            {
                return tradeConfig.tradeBossC.tbStageInfo[j];
            }
            else
            {
                if (j == tradeConfig.tradeBossC.tbStageInfo.Count - 1)
                {
                    if (tradeConfig.tradeBossC.tbStageInfo[j].Score <= myScore)
                    {
                        return tradeConfig.tradeBossC.tbStageInfo[j];
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Finds the score's row the same way as GetMyScoreInfo, then returns the row after it. When
    /// the score is already in the last row, that row is returned.
    /// </summary>
    public TradeBossScroeInfo GetMyNextScoreInfo(uint myScore)
    {
        for (int i = 0; i < tradeConfig.tradeBossC.tbScroeInfo.Count; i++)
        {
            if (tradeConfig.tradeBossC.tbScroeInfo[i].minscore <= myScore && myScore <= tradeConfig.tradeBossC.tbScroeInfo[i].maxscore)
            {
                if ((i + 1) < tradeConfig.tradeBossC.tbScroeInfo.Count)
                {
                    return tradeConfig.tradeBossC.tbScroeInfo[i + 1];
                }
                return tradeConfig.tradeBossC.tbScroeInfo[i];
            }
            else
            {
                if (i == tradeConfig.tradeBossC.tbScroeInfo.Count - 1)
                {
                    if (tradeConfig.tradeBossC.tbScroeInfo[i].minscore <= myScore)
                    {
                        return tradeConfig.tradeBossC.tbScroeInfo[i];
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Replaces this map's entry with newOcc, which moves it to the end of the list. An id that is
    /// not yet present is simply appended.
    /// </summary>
    public void SetMyOccupiedInfo(MyTradeOccupiedInfo newOcc)
    {
        for (int i = 0; i < mTradeOccupiedI.Count; i++)
        {
            if (mTradeOccupiedI[i].mapid == newOcc.mapid)
            {
                mTradeOccupiedI.RemoveAt(i);
                break;
            }
        }
        mTradeOccupiedI.Add(newOcc);
    }

    public MyTradeOccupiedInfo GetOneMapOccupiedInfo(int mapID)
    {
        for (int i = 0; i < mTradeOccupiedI.Count; i++)
        {
            if (mTradeOccupiedI[i].mapid == mapID)
            {
                return mTradeOccupiedI[i];
            }
        }
        return null;
    }


    public void ClearTradeOccInfo()
    {
        mTradeOccupiedI.Clear();
    }

    /// <summary>
    /// Returns the live list, not a copy, so callers that change it change the cache.
    /// </summary>
    public List<MyTradeOccupiedInfo> GetMyTradeOccupiedList()
    {
        return mTradeOccupiedI;
    }
    /// <summary>
    /// 检查当前地图是否有公会占领的标志
    /// </summary>
    public uint GetMapOccTradeID(int mapID)
    {
        for (int i = 0; i < mTradeOccupiedI.Count; i++)
        {
            if (mTradeOccupiedI[i].mapid == mapID)
            {
                return mTradeOccupiedI[i].occupyfamilyid;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns 0 for a map with no entry, which is the same value an entry may hold.
    /// </summary>
    public byte GetMapOccTradeState(int mapID)
    {
        for (int i = 0; i < mTradeOccupiedI.Count; i++)
        {
            if (mTradeOccupiedI[i].mapid == mapID)
            {
                return mTradeOccupiedI[i].state;
            }
        }
        return 0;
    }
    /// <summary>
    /// 检查当前地图是否有公会占领的标志
    /// </summary>
    public string GetMapOccTradeName(int mapID)
    {
        for (int i = 0; i < mTradeOccupiedI.Count; i++)
        {
            if (mTradeOccupiedI[i].mapid == mapID && mTradeOccupiedI[i].occupyfamilyid != 0)
            {
                return mTradeOccupiedI[i].familyname;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// True for any entry of the map, even one with guild id 0. CurMapIsOccupied also requires a
    /// nonzero guild id.
    /// </summary>
    public bool CurMapHaveTradeOccupied(int mapID)
    {
        for (int i = 0; i < mTradeOccupiedI.Count; i++)
        {
            if (mTradeOccupiedI[i].mapid == mapID)
            {
                return true;
            }
        }
        return false;
    }

    public bool CurMapIsOccupied(int mapID)
    {
        for (int i = 0; i < mTradeOccupiedI.Count; i++)
        {
            if (mTradeOccupiedI[i].mapid == mapID && mTradeOccupiedI[i].occupyfamilyid != 0)
            {
                return true;
            }
        }
        return false;
    }
    public TradeBuildConfig GetTradeBuildByType(byte type)
    {
        for (int i = 0; i < tradeConfig.tradeBuild.builds.Count; i++)
        {
            if (tradeConfig.tradeBuild.builds[i].type == type)
                return tradeConfig.tradeBuild.builds[i];
        }
        return null;
    }

    public List<TradeBuildConfig> GetAllTradeBuilds()
    {
        return tradeConfig.tradeBuild.builds;
    }

    /// <summary>
    /// Reads the daily cost row for the cached guild level. Returns 0 when the config has no row
    /// for that level.
    /// </summary>
    public int GetMyTradeCost()
    {
        int level = UnitySingleton<TradeManager>.Instance.myTradeInfo.familylevel;
        for (int i = 0; i < tradeConfig.tradeBase.Count; i++)
        {
            if (tradeConfig.tradeBase[i].level == level)
                return tradeConfig.tradeBase[i].daycostres;
        }
        return 0;
    }


    public TradeBaseInfo GetTradeBaseInfo(int level)
    {
        for (int i = 0; i < tradeConfig.tradeBase.Count; i++)
        {
            if (tradeConfig.tradeBase[i].level == level)
                return tradeConfig.tradeBase[i];
        }
        return null;
    }

    /// <summary>
    /// Returns null when the build type is missing, and otherwise leaves the level lookup to the
    /// build config.
    /// </summary>
    public TradebuildLevelInfo GetTradeBuildLevel(byte type,int level)
    {
        TradeBuildConfig tB = GetTradeBuildByType(type);
        if (tB == null)
            return null;
        return tB.GetTradeBuildLevelInfo(level);
    }

    /// <summary>
    /// Score must be set before SetMaxPrayScole and GetPrayLevel, because both read
    /// myTradePayInfo.scole. With no reached level, scoleLevell and buffAdd are 0.
    /// </summary>
    public void SetPrayInfo(MSGS2C_FAMILY_PRAYINFO TradePrayMsg)
    {
        myTradePayInfo.scole = (int)TradePrayMsg.prayscore;
        myTradePayInfo.nomalCount = (int)TradePrayMsg.goldcount;
        myTradePayInfo.highCount = (int)TradePrayMsg.gemcount;
        SetMaxPrayScole(myTradePayInfo.scole);
        TradePrayLevel level = GetPrayLevel();
        myTradePayInfo.scoleLevell = level == null ? 0 : level.scorelevel;
        myTradePayInfo.buffAdd = level == null ? 0 : level.addexp;
    }

    public int GetPrayMaxCount()
    {
       return tradeConfig.pray.MaxBuyNum;
    }

    /// <summary>
    /// True while the main player's counter under the config's script key is below MaxBuyNum.
    /// Without a main player it returns false.
    /// </summary>
    public bool HavePrayBunNum()
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
            return false;

        return UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(tradeConfig.pray.NumScript) < GetPrayMaxCount();
    }

    public int GetPrayUseCount()
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
            return 0;

        return UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(tradeConfig.pray.NumScript);
    }

    public int GetPrayVipCount()
    {
        return  0;
    }

    /// <summary>
    /// Type 1 selects the gold cost, and any other type selects the gem cost. Returns 0 when no row
    /// has that use count.
    /// </summary>
    public int GetPayCost(int times,int type)
    {
        for (int i = 0; i < tradeConfig.pray.tradeJisiInfo.Count; ++i)
        {
            if (tradeConfig.pray.tradeJisiInfo[i].count == times)
            {
                if (type == 1)
                {
                    return tradeConfig.pray.tradeJisiInfo[i].goldcost;
                }
                else
                {
                    return tradeConfig.pray.tradeJisiInfo[i].gemcost;
                }
                 
            }
        }
        return 0;
    }

    

    /// <summary>
    /// Sets startScore to the needscore of the last level already reached and maxscole to the first
    /// needscore above the score, assuming ascending needscore. Example: needs of 0, 100 and 300
    /// with a score of 150 give start 100 and max 300. Past the top level, max stays 0.
    /// </summary>
    public void SetMaxPrayScole(int nowScore)
    {
        int scount = tradeConfig.pray.tradePayLevel.Count;
        myTradePayInfo.startScore = 0;
        myTradePayInfo.maxscole = 0;
        for (int i = 0; i < scount; i++)
        {
            if (tradeConfig.pray.tradePayLevel[i].needscore > nowScore)
            {
                myTradePayInfo.maxscole = tradeConfig.pray.tradePayLevel[i].needscore;
                return;
            }
            else
            {
                myTradePayInfo.startScore = tradeConfig.pray.tradePayLevel[i].needscore;
            }
        }
    }

    /// <summary>
    /// Scans every level and keeps the last index whose needscore the score meets, so the highest
    /// index reached wins. Example: needs of 0, 100 and 300 with a score of 150 return index 1. It
    /// returns null when even the first need is unmet.
    /// </summary>
    public TradePrayLevel GetPrayLevel()
    {
        int tradeLv = tradeConfig.pray.tradePayLevel.Count;
        int curScore = myTradePayInfo.scole;
        int inLevel = -1;

        for (int i = 0; i < tradeLv; i++)
        {
            if (curScore >= tradeConfig.pray.tradePayLevel[i].needscore)
            {
                inLevel = i;
            }
        }
        if (inLevel != -1)
            return tradeConfig.pray.tradePayLevel[inLevel];
        return null;
    }
    #region 公会技能
    public TradeSkillInfo GetTradeSkillByID(int skillID)
    {
        for (int i = 0; i < tradeConfig.tradeSkillList.SkillList.Count; i++)
        {
            if (tradeConfig.tradeSkillList.SkillList[i].Skillid == skillID)
                return tradeConfig.tradeSkillList.SkillList[i];
        }
        return null;
    }

    public uint GetTradeSkillCost(int sID,int lv)
    {
        return tradeConfig.tradeSkillList.GetSkillCost(sID ,lv);
    }

    public string GetSkillPro(int sID,int lv)
    {

        return tradeConfig.tradeSkillList.GetSkillPro(sID, lv);
    }
    #endregion

#endregion
    #region 联盟OL战公会信息
    /// <summary>
    /// Replaced whole by UpdateTradeLWInfoList and merged by nID in UpdateTradeInfoListValue.
    /// ClearKFData swaps in a new list.
    /// </summary>
    public List<TradeLeagueWarInfo> tradeLeagueInfoList = new List<TradeLeagueWarInfo>();
    public TradeLeagueWarInfo myTradeLWInfo = new TradeLeagueWarInfo();
    public List<TradeWarPhaseQuest> KFQuestInfoList = new List<TradeWarPhaseQuest>();
    /// <summary>
    /// Loads the league config, and the quest list points at the config's own list rather than a
    /// copy.
    /// </summary>
    public void OnReadTradeLeagueConfig(UnityEngine.Object ta)
    {
        tradeLeague = ta as XMLTradeLeague;
        KFQuestInfoList = this.tradeLeague.KFQuestInfoList;
    }
    public int GetCurrTimeLeagueState()
    {
        return tradeLeague.tradeBuild.CurrTimeState;
    }
    public string GetKFttLevelDes(uint level)
    {
        switch (level)
        {
            case 1:
                return UnitySingleton<DataManager>.Instance.GetString(532365);
            case 2:
                return UnitySingleton<DataManager>.Instance.GetString(532366);
            case 3:
                return UnitySingleton<DataManager>.Instance.GetString(532367);
            case 4:
                return UnitySingleton<DataManager>.Instance.GetString(532368);
            default:
                return string.Empty;
        }
    }
    public List<CallWarReward> GetCWRewardByRank(int Rank)
    {
        return tradeLeague.GetCWRewardByRank(Rank);
    }
    public KFGHZFightTimeInfo GetKFZFightTimeInfoByID(int ID)
    {
        return tradeLeague.GetFightTimeInfoByID(ID);
    }
    public TradeLeaWarPhase GetWarPhaseByPhase(int ID)
    {
        return tradeLeague.GetWarPhaseByPhase(ID);
    }
    /// <summary>
    /// Returns the id of the first skill-using quest whose NPC is cached with nonzero HP and is
    /// within RangeMax of the main player. Quests whose NPC state is missing are skipped. Returns 0
    /// when none is in range. It needs a main player.
    /// </summary>
    public int GetKFQuestCanUse()
    {
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        float dis = tradeLeague.TradeLeaSkillInfo.RangeMax;
        for (int i = 0; i < KFQuestInfoList.Count; i++)
        {
            if (KFQuestInfoList[i].UseSkill == 0)
                continue;
            TradeLeagueNpcState diednpc = GetTradeLeagueNpcState(KFQuestInfoList[i].ID);
            if (diednpc == null || diednpc.ulHP == 0)
                    continue;
            Vector3 vec = new Vector3(KFQuestInfoList[i].posX, KFQuestInfoList[i].posY, KFQuestInfoList[i].posZ);
            float distance = Vector3.Distance(player.transform.position, vec);
            if (distance <= dis)
                return KFQuestInfoList[i].ID;
        }
        return  0;
    }
    public bool FindMonstNameByName(string name, int checkState = 0)
    {
        return tradeLeague.FindMonstNameByName(name, checkState);
    }
    /// <summary>
    /// Passes the cached use count to the league config to get the cost of the next use.
    /// </summary>
    public int GetLeaSkillCostByNum()
    {
        return tradeLeague.GetLeaSkillCostByNum(this.nSkillNowUseCount);
    }
    public uint GetTLDeclarationNum(int first)
    {
        return tradeLeague.GetTLDeclarationNum(first);
    }
    #endregion


    /// <summary>
    /// Reads the guild id cached for a player. Returns 0 for an unknown player, which is the same
    /// value as "no guild".
    /// </summary>
    public uint GetPlayerTradeID(uint pID)
    {
        if(PlayersTradeInfo.ContainsKey(pID))
        {
            return PlayersTradeInfo[pID].familyid;
        }
        return 0;
    }

    /// <summary>
    /// On the island server scene type it always returns a blank info, hiding every player's guild.
    /// Missing players also get a new blank object that is not cached.
    /// </summary>
    public TradeSimpleInfo GetPlayerTradeInfo(uint pID)
    {
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND)
        {
            return new TradeSimpleInfo();
        }
        if (PlayersTradeInfo.ContainsKey(pID))
        {
            return PlayersTradeInfo[pID];
        }
        return new TradeSimpleInfo();
    }

    /// <summary>
    /// Binary layout: a uint guild id, and only when that id is nonzero, a string name, a byte job
    /// and a uint level. The entry is overwritten whole. For the main player it also joins the
    /// guild voice channel keyed by the id as text.
    /// </summary>
    public void SetPlayerTradeInfo(uint pID,byte[] data)
    {
        TradeSimpleInfo info = new TradeSimpleInfo();
        BinarySerializer dSerial = new BinarySerializer(data, 0);
        info.familyid = dSerial.ReadUInt();
        if(info.familyid != 0)
        {
            info.strFamilyName = dSerial.ReadString();
            info.uFamilyJob = dSerial.ReadByte();
            info.familylevel = dSerial.ReadUInt();
        }
        PlayersTradeInfo[pID] = info;
        // 联系房间
        if (pID == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
	    {
		    VoiceManager.sdk.TryEnterChannel(EVoiceChannel.Gonghui, info.familyid.ToString());
	    }
        dSerial = null;
    }

    /// <summary>
    /// Upserts every guild field from the sync message. For the main player it also rejoins the
    /// voice channel, refreshes the head info and red tips, and sets friend approval:
    /// friendapplyallow 0 means friend requests need approval.
    /// </summary>
    public void UpdatePlayerTradeInfo(MSGS2C_RELTAION_SYNC sync)
    {
        if(PlayersTradeInfo.ContainsKey(sync.id))
        {
            PlayersTradeInfo[sync.id].familyid = sync.familyID ;
            PlayersTradeInfo[sync.id].strFamilyName = sync.szFamilyName ;
            PlayersTradeInfo[sync.id].uFamilyJob = sync.szFamilyJob ;
            PlayersTradeInfo[sync.id].familylevel = sync.familylevel;
        }
        else
        {
            TradeSimpleInfo info = new TradeSimpleInfo();
            info.familyid = sync.familyID ;
            info.strFamilyName = sync.szFamilyName ;
            info.uFamilyJob = sync.szFamilyJob ;
            info.familylevel = sync.familylevel;
            PlayersTradeInfo[sync.id] = info;
        }
        if (sync.id == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
        {
            VoiceManager.sdk.TryEnterChannel(EVoiceChannel.Gonghui, sync.familyID.ToString());
            UnitySingleton<PlayerManager>.Instance.MainPlayer.UpDateHeadInfo();
            UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
            UnitySingleton<DataManager>.Instance.FriendNeedCensor = (sync.friendapplyallow == 0); // 1允许自动添加
        }
        
    }

    /// <summary>
    /// Changes only an already cached entry. When the main player has none, nothing is added.
    /// </summary>
    public void UpdateMainTradeID(uint myTradeID)
    {
        uint mID = UnitySingleton<PlayerManager>.Instance.MainPlayerID;
        if(PlayersTradeInfo.ContainsKey(mID))
        {
            PlayersTradeInfo[mID].familyid = myTradeID;
        }
    }

    /// <summary>
    /// Keyed by GetMainUserID, while UpdateMainTradeID uses MainPlayerID. Returns 0 when there is
    /// no entry.
    /// </summary>
    public uint GetMainTradeID()
    {
        uint mID = UnitySingleton<PlayerManager>.Instance.GetMainUserID();
        if (PlayersTradeInfo.ContainsKey(mID))
        {
            return PlayersTradeInfo[mID].familyid ;
        }
        return 0;
    }

    public byte GetPlayerTradeJob(uint pID)
    {
        if (PlayersTradeInfo.ContainsKey(pID))
        {
            return PlayersTradeInfo[pID].uFamilyJob;
        }
        return 0;
    }

    public byte GetMianTradeJob()
    {
        uint mID = UnitySingleton<PlayerManager>.Instance.GetMainUserID();
        if (PlayersTradeInfo.ContainsKey(mID))
        {
            return PlayersTradeInfo[mID].uFamilyJob;
        }
        return 0;
    }

    /// <summary>
    /// Formats "Name(Job)". A job value outside the four cases gives "Name()", and a player with no
    /// guild gives an empty string.
    /// </summary>
    public string GetTreadName(uint pID)
    {
        TradeSimpleInfo info = GetPlayerTradeInfo(pID);
        if (info.familyid != 0)
        {
            string jobStr = string.Empty;
            switch (info.uFamilyJob)
            {
                case (byte)FAMILYJOB.FAMILYJOB_MASS: // 群众
                    jobStr = UnitySingleton<DataManager>.Instance.GetString(100191);
                    break;
                case (byte)FAMILYJOB.FAMILYJOB_ADJUTANT: // 副会长
                    jobStr = UnitySingleton<DataManager>.Instance.GetString(100190);
                    break;
                case (byte)FAMILYJOB.FAMILYJOB_ELITE: // 精英
                    jobStr = UnitySingleton<DataManager>.Instance.GetString(500042);
                    break;
                case (byte)FAMILYJOB.FAMILYJOB_SHAIKH: // 会长 
                    jobStr = UnitySingleton<DataManager>.Instance.GetString(100189);
                    break;
            }
            return info.strFamilyName + "(" + jobStr + ")";
        }
        return string.Empty;
    }

	public string GetTradeJobName(byte job)
    {
        string jobStr = string.Empty;
        switch (job)
        {
            case (byte)FAMILYJOB.FAMILYJOB_MASS: // 群众
                jobStr = UnitySingleton<DataManager>.Instance.GetString(100191);
                break;
            case (byte)FAMILYJOB.FAMILYJOB_ADJUTANT: // 副会长
                jobStr = UnitySingleton<DataManager>.Instance.GetString(100190);
                break;
            case (byte)FAMILYJOB.FAMILYJOB_SHAIKH: // 会长 
                jobStr = UnitySingleton<DataManager>.Instance.GetString(100189);
                break;
			case (byte)FAMILYJOB.FAMILYJOB_ELITE: // 精英
			    jobStr = UnitySingleton<DataManager>.Instance.GetString(500042);
			    break;
        }
        return jobStr;
    }

    public string GetTradeNameByPlayerID(uint pID)
    {

        TradeSimpleInfo info = GetPlayerTradeInfo(pID);
        if(info.familyid != 0)
        {
            return info.strFamilyName ;
        }
        return string.Empty;
    }

    /// <summary>
    /// Rebuilds the recommended list from bytes read in this exact order: an int count, then per
    /// guild a uint id, a string name, bytes for level, member count and max members, a uint leader
    /// id, a string leader name, uint knight id, power and grade, and a string notice.
    /// </summary>
    public void SetTradeTJData(byte[] data)
    {
        BinarySerializer dSerial = new BinarySerializer(data, 0);
        recommonList.Clear();
        int rCount = dSerial.ReadInt();
        for(int i=0;i<rCount;i++)
        {
            RecommendTrade rTT = new RecommendTrade();
            rTT.familyid = dSerial.ReadUInt();
            rTT.familyName = dSerial.ReadString();
            rTT.familylevel = dSerial.ReadByte();
            rTT.number = dSerial.ReadByte();
            rTT.maxnumber = dSerial.ReadByte();
            rTT.leaderid = dSerial.ReadUInt();
            rTT.szLeaderName = dSerial.ReadString();
            rTT.knightID = dSerial.ReadUInt();
            rTT.FightPower = dSerial.ReadUInt();
            rTT.TradeGrade = dSerial.ReadUInt();
            rTT.notice = dSerial.ReadString();
            recommonList.Add(rTT);
        }
    }

    /// <summary>
    /// Appends an unknown member and updates the cached member count, but only while a guild id is
    /// set. The count is cast to byte. A known member has every entry with that role id replaced.
    /// </summary>
    public void UpdateMyTradeMember(TradeMemberInfo mem)
    {
        if(!TradeHaveThisMember(mem.roleid))
        {
            myMembers.Add(mem);
            if (myTradeInfo.familyid != 0)
            {
                myTradeInfo.number = (byte)(myMembers.Count);
            }
        }
        else
        {
            for(int i=0;i< myMembers.Count;i++)
            {
                if(mem.roleid == myMembers[i].roleid)
                {
                    myMembers[i] = mem;
                }
            }
        }
    }

    /// <summary>
    /// Returns a new list holding every member except the main player.
    /// </summary>
    public List<TradeMemberInfo> GetTradeMemberWithOutMain()
    {
        uint mID = UnitySingleton<PlayerManager>.Instance.MainPlayerID;
        List<TradeMemberInfo> otherMembers = new List<TradeMemberInfo>();
        for (int i = 0; i < myMembers.Count; i++)
        {
            if (myMembers[i].roleid != mID)
                otherMembers.Add(myMembers[i]);
        }
        return otherMembers;
    }

    public TradeMemberInfo GetTradeMemberByID(uint mID)
    {
        for (int i = 0; i < myMembers.Count; i++)
        {
            if (myMembers[i].roleid == mID)
                return myMembers[i];
        }
        return null;
    }

    /// <summary>
    /// Online sets offlinetime to 0. Offline stores (ServerTime - 2000) / 1000, for example
    /// 5,000,000 gives 4998. Only the first matching member changes.
    /// </summary>
    public void UpdateTradeMemberOnline(uint pID,bool bOnline)
    {
        for (int i = 0; i < myMembers.Count; i++)
        {
            if(pID == myMembers[i].roleid)
            {
                if (bOnline)
                {
                    myMembers[i].offlinetime = 0;
                }
                else
                {
                    myMembers[i].offlinetime = (uint)((Global.ServerTime - 2000) / 1000);
                }
                 
                return;
            }
        }
    }

    /// <summary>
    /// Returns the member's OutTime field, which UpdateTradeMemberOnline does not write. Returns 0
    /// for an unknown id.
    /// </summary>
    public uint GetTreadeMemberOffTime(uint pID)
    {
        for (int i = 0; i < myMembers.Count; i++)
        {
            if (pID == myMembers[i].roleid)
            {
                return myMembers[i].OutTime;
            }
        }
        return 0;
    }


    /// <summary>
    /// Removes the first member with that id, then syncs the cached count the same way
    /// UpdateMyTradeMember does.
    /// </summary>
    public void DelTradeMember(uint pID)
    {
        for (int i = 0; i < myMembers.Count; i++)
        {
            if (pID == myMembers[i].roleid)
            {
                myMembers.RemoveAt(i);

                if (myTradeInfo.familyid != 0)
                {
                    myTradeInfo.number = (byte)(myMembers.Count);
                }

                return;
            }
        }
    }

    public bool TradeHaveThisMember(uint pID)
    {
        for (int i = 0; i < myMembers.Count; i++)
        {
            if (pID == myMembers[i].roleid)
            {
                return true;
            }
        }
        return false;
    }

    public string GetMyTradeMemberName(uint pID)
    {
        for (int i = 0; i < myMembers.Count; i++)
        {
            if (pID == myMembers[i].roleid)
            {
                return myMembers[i].szRoleName ;
            }
        }
        return string.Empty;
    }

    public byte GetMyTradeMemberJob(uint pID)
    {
        for (int i = 0; i < myMembers.Count; i++)
        {
            if (pID == myMembers[i].roleid)
            {
                return myMembers[i].job ;
            }
        }
        return  0;
    }

    /// <summary>
    /// Upsert keyed by role id, so one applicant has at most one application.
    /// </summary>
    public void AddCensorData(TradeCensorInfo cen)
    {
        for (int i = 0; i < censors.Count; i++)
        {
            if (cen.roleid == censors[i].roleid)
            {
                censors[i] = cen;
                return;
            }
        }
        censors.Add(cen);
    }

    public void DelCensor(uint pID)
    {
        for (int i = 0; i < censors.Count; ++i)
        {
            if (pID == censors[i].roleid)
            {
                censors.RemoveAt(i);
                return;
            }
        }
    }
    /// <summary>
    /// 解析增加公会日志
    /// </summary>
    public void AddTradeLog(bool addOne,byte[] datas)
    {
        int total = 0;
        BinarySerializer dSerial = new BinarySerializer(datas, 0);
        if(addOne)
        {
            total = 1;
        }
        else
        {
            total = dSerial.ReadInt();
        }
     
        for (int i = 0; i < total; i++)
        {
            TradeLog tL = new TradeLog();
            tL.times = dSerial.ReadUInt();
            tL.strID = dSerial.ReadUInt();
            tL.strParma = dSerial.ReadString();
            myTradeLog.Add(tL);
        }
    }

    /// <summary>
    /// 设置公会消息，原信息是为了公会推荐和创建，现在公会推荐暂时不考虑，于是只保存成员的信息
    /// </summary>
    public void SetMyTradeInfo(MSGS2C_FAMILY_REFRESHINFO info)
    {
        myTradeInfo.familyid = info.familyid;
        myTradeInfo.szFamilyName = info.szFamilyName;
        myTradeInfo.familylevel = info.familylevel;
        myTradeInfo.leaderid = info.leaderid;
        myTradeInfo.szLeaderName = info.szLeaderName;
        myTradeInfo.number = info.number;
        myTradeInfo.maxnumber = info.maxnumber;
        myTradeInfo.familyFightPower = info.familyFightPower;
        myTradeInfo.rank = info.rank;
        myTradeInfo.money = (uint)info.money;
        myTradeInfo.flcontributeweek = info.flcontributeweek;
        myTradeInfo.maxmoney = info.maxmoney;
        myTradeInfo.autojoin = info.ucautojoin;
        myTradeInfo.TradeGrade = info.tradegrade;

        myTradeInfo.foodscount = info.foodscount;

        VoiceManager.sdk.TryEnterChannel(EVoiceChannel.Gonghui, info.familyid.ToString());
    }

    public void SetNotice(string str)
    {
        myTradeInfo.strNotice = str;
    }

    /// <summary>
    /// Invites queue up in arrival order. A dialog opens only when none is showing, and later
    /// invites wait for CheckInvite after the current one is answered.
    /// </summary>
    public void OnAddTradeInvite(MSGS2C_FAMILY_INVITE inMsg)
    {
        inviteList.Add(inMsg);

        if (curHandleMsg == null)
        {
            curHandleMsg = inMsg;
            string mStr = string.Format(UnitySingleton<DataManager>.Instance.GetString(100201), inMsg.szInviterName, inMsg.szFamilyName, inMsg.famliyLevel);
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, mStr, MessageDisposType.InviteEnterTrade, OnMessageEvent);		
        }
    }
    /// <summary>
    /// Answers the invite in curHandleMsg, so callers must check that it is not null first, as
    /// OnMessageEvent does.
    /// </summary>
    void SendAnserInvite(byte answer)
    {
        MSGC2S_FAMILY_INVITEANSWER inviteAnswer = new MSGC2S_FAMILY_INVITEANSWER();
        inviteAnswer.answer = answer;
        inviteAnswer.inviterid = curHandleMsg.inviterid;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(inviteAnswer));
    }

    /// <summary>
    /// Drops the head of the queue, which is the invite just answered, and shows the next one if
    /// any is left.
    /// </summary>
    void CheckInvite()
    {
        if (inviteList.Count > 0)
            inviteList.RemoveAt(0);
        if(inviteList.Count > 0)
        {
            curHandleMsg = inviteList[0];
            string mStr = string.Format(UnitySingleton<DataManager>.Instance.GetString(100201), curHandleMsg.szInviterName, curHandleMsg.szFamilyName, curHandleMsg.famliyLevel);
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, mStr, MessageDisposType.InviteEnterTrade, OnMessageEvent);
        }
    }

    /// <summary>
    /// Does nothing when no leader request is pending. After sending, it clears the request so that
    /// the same leader can ask again.
    /// </summary>
    void SendBeToShaikh(byte anserType)
    {
        if (qChangeMsg == null)
            return;
        MSGC2S_FAMILY_CHANGESHAIKHANSWER swMsg = new MSGC2S_FAMILY_CHANGESHAIKHANSWER();
        swMsg.leaderid = qChangeMsg.leaderid;
        swMsg.answer = anserType;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(swMsg));
        qChangeMsg = null;
    }


    public void ReciveToLearder(MSGS2C_FAMILY_QUESTCHANGESHAIKH msg)
    {
        if (qChangeMsg != null && qChangeMsg.leaderid == msg.leaderid)
            return;
        qChangeMsg = msg;

        string mStr = string.Format(UnitySingleton<DataManager>.Instance.GetString(100202), qChangeMsg.szLeaderName);
        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, mStr, MessageDisposType.BeTradeLeader, OnMessageEvent);
    }

    /// <summary>
    /// Requires a main player and a guild. Then it is true when any cached tip flag is set or the
    /// player's "familydayrewardstate" data is 0. The static flags are not recomputed here.
    /// </summary>
    public static bool RedTip
    {
        get
        {
            bool haveTrade = (UnitySingleton<TradeManager>.Instance.GetMainTradeID() != 0);
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
                return false;
            if (!haveTrade)
                return false;
            return (haveTrade && (HaveBossTip || SkillRedTip || UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("familydayrewardstate") == 0 || TradeWarTip || UIMyTrade.HaveMessageRed || UIMyTrade.HaveInviteRed));
        }
    }

    /// <summary>
    /// Recomputes four static tip flags. CheckTradeHaveCenser is not part of this group.
    /// </summary>
    public static void CheckAllTip()
    {
        CheckTradeSkill();
        CheckTradeBuildCanUp();
        CheckTradeBossTip();
        TradeManager.CheckWarTip();
    }

    /// <summary>
    /// Starts from false, so leaving the guild or both activities being outside state 4 turns the
    /// tip off.
    /// </summary>
    public static void CheckWarTip()
    {
        TradeManager.TradeWarTip = false;
        if (UnitySingleton<TradeManager>.Instance.GetMainTradeID() == 0)
        {
            return;
        }
        if (UnitySingleton<ActiveManager>.Instance.GetActiveState(UnitySingleton<TradeManager>.Instance.myBattleXMl.FirAct) == 4 || UnitySingleton<ActiveManager>.Instance.GetActiveState(UnitySingleton<TradeManager>.Instance.myBattleXMl.SecAct) == 4)
        {
            TradeManager.TradeWarTip = true;
        }
    }

    /// <summary>
    /// Checks run in this order: no guild gives no tip; hunt status 1 gives the tip at once; a job
    /// below 2, the boss activity not in state 4, the weekly count reached or guild food below the
    /// cost each give no tip; otherwise the tip shows.
    /// </summary>
    public static void CheckTradeBossTip()
    {
        HaveBossTip = false;
        if(UnitySingleton<TradeManager>.Instance.GetMainTradeID() == 0)
        {
            return;
        }

        if(UnitySingleton<TradeManager>.Instance.TradeHuntStatus == 1)
        {
            HaveBossTip = true;
            return;
        }

        if (UnitySingleton<TradeManager>.Instance.GetMianTradeJob() < 2)
        {
            return;
        }

        TradeOwnBoss tOB = UnitySingleton<TradeManager>.Instance.GetOwnBossInfo();
        if(UnitySingleton<ActiveManager>.Instance.GetActiveState(tOB.activeID) != 4)
        {
            return;
        }

        uint curFood = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(tOB.costfoodid);
        int huntHas = UnitySingleton<TradeManager>.Instance.TradeWeekHuntCount;
        bool useBagFood = (huntHas < tOB.weekcount);
        if(huntHas >= tOB.weekcount)
        {
            return;
        }
        if (UnitySingleton<TradeManager>.Instance.myTradeInfo.foodscount < tOB.cost)
        {
            return;
        }
        HaveBossTip = true;
    }

    /// <summary>
    /// Checks skill ids 1 to 3 and stops at the first learnable upgrade: player level at least
    /// LearnLv, server level below MaxLevel, and enough contribution for the next level. Example:
    /// skill 2 at level 3 with max 5 checks the cost of level 4.
    /// </summary>
    public static void CheckTradeSkill()
    {
        SkillRedTip = false;
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
            return;
        uint myCon = GameCurrency.GetCurrency(EMoneyList.EML_FAMILYCONT);
        int mlv = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;

        for (int i = 1; i <= 3; i++)
        {
            int buildLV = UnitySingleton<TradeManager>.Instance.GetTradeLevelInServer(i);
            TradeSkillInfo skillI = UnitySingleton<TradeManager>.Instance.GetTradeSkillByID(i);
            if (skillI.LearnLv > mlv)
                continue;
            if (skillI.MaxLevel <= buildLV)
                continue;
            if(!GameCurrency.GetCurrencyEnough(EMoneyList.EML_FAMILYCONT, (int)UnitySingleton<TradeManager>.Instance.GetTradeSkillCost(i, buildLV + 1)))
            {
                continue;
            }
            SkillRedTip = true;
            return; 
        }
    }

    public static void CheckTradeBuildCanUp()
    {
        CheckTradeBuildUp = false;

        if (UnitySingleton<TradeManager>.Instance.GetMainTradeID() == 0)
        {
            return;
        }
        if (UnitySingleton<TradeManager>.Instance.GetMianTradeJob() == 0)
        {
            return;
        }
    }


    /// <summary>
    /// Jobs up to 1 get no tip. When the application list has not been requested yet, it sends the
    /// request and returns with the tip off, so a later call has to read the result.
    /// </summary>
    public static void CheckTradeHaveCenser()
    {
        CheckTradeCencer = false;
        if (UnitySingleton<TradeManager>.Instance.GetMianTradeJob() <= 1)
            return;

        if (!TradeManager.isReQuestTradeCencerList)
        {
            SendReQuestCensor();
            return;
        }
        CheckTradeCencer = UnitySingleton<TradeManager>.Instance.censors.Count > 0;
    }

    public static void SendReQuestCensor()
    {
        MSGC2S_FAMILY_QUESTAPPLYLIST quest = new MSGC2S_FAMILY_QUESTAPPLYLIST();
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(quest));
    }

    /// <summary>
    /// Requests the skill list only while nothing is cached and TradeSkillBuildLv is 0, so repeated
    /// calls after data arrives send nothing.
    /// </summary>
    public void TryToSendTradeSkillQuest()
    {
        if (TradeSkillBuildLv == 0 && TradeSkillServer.Count == 0)
        {
            MSGC2S_FAMILY_GETSKILLLIST skillL = new MSGC2S_FAMILY_GETSKILLLIST();
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(skillL));
        }
    }


    public int GetTradeLevelInServer(int sID)
    {
        for(int i=0;i< TradeSkillServer.Count;i++)
        {
            if (TradeSkillServer[i].skillID == sID)
                return TradeSkillServer[i].SkillLV;
        }
        return 0;
    }

    /// <summary>
    /// Upsert by skill id. A known skill gets its level and both property values copied in place.
    /// </summary>
    public void SetTradeSkill(TradeServerskill ts)
    {
        for (int i = 0; i < TradeSkillServer.Count; i++)
        {
            if (TradeSkillServer[i].skillID == ts.skillID)
            {
                TradeSkillServer[i].SkillLV = ts.SkillLV;
                TradeSkillServer[i].basePropValue = ts.basePropValue;
                TradeSkillServer[i].basePropValue2 = ts.basePropValue2;
                return;
            }
        }
        TradeSkillServer.Add(ts);
    }

    /// <summary>
    /// Shows a range "a-b" when the second value is positive. Example: 10 and 20 give "10-20".
    /// Otherwise it shows the first value alone, and an uncached skill gives an empty string.
    /// </summary>
    public string GetTradeSkillBasePro(int sID)
    {
        for (int i = 0; i < TradeSkillServer.Count; i++)
        {
            if (TradeSkillServer[i].skillID == sID)
            {
                if(TradeSkillServer[i].basePropValue2 > 0)
                    return TradeSkillServer[i].basePropValue + "-" + TradeSkillServer[i].basePropValue2;
                return TradeSkillServer[i].basePropValue.ToString();
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Falls back to 1 when the re-roll cost block is missing from the config.
    /// </summary>
    public int GetDiceDayMax()
    {
        if(diceC.reDiceCost == null)
        {
            return 1;
        }
        return diceC.reDiceCost.daiylycount;
    }

    public int GetDicePersonalReward(int myRank)
    {
        for(int i=0;i< diceC.rankInfo.Count;i++)
        {
            if(myRank == diceC.rankInfo[i].index)
            {
                return diceC.rankInfo[i].gold;
            }
        }
        return 0;
    }


    public TradeDiceScoreReward GetDiceTradeInfo(int stage)
    {
        for(int i=0;i< diceC.scoreRInfos.Count;i++)
        {
            if (diceC.scoreRInfos[i].index == stage)
                return diceC.scoreRInfos[i];
        }
        return null;
    }

    /// <summary>
    /// The index is 1-based: 1 maps to the first rule. An index of 0, below 0 or past the rule
    /// count returns null.
    /// </summary>
    public TradeDiceRule GetDiceRule(int index)
    {
        if (index <= diceC.ruLeInfos.Count && index > 0)
        {
            return diceC.ruLeInfos[index - 1];
        }
        return null;
    }

    /// <summary>
    /// Takes the last score row's tradeScore as the maximum, or 1 when there are no rows.
    /// </summary>
    public int GetStateMaxScore()
    {
        if(diceC.scoreRInfos.Count > 0)
        {
            return diceC.scoreRInfos[diceC.scoreRInfos.Count - 1].tradeScore;
        }
        return 1;
    }

    /// <summary>
    /// Counts at or beyond the number of rows are charged the last row's cost. Example: with 3
    /// rows, count 5 uses row 3. Lower counts look up the row whose index equals the count and give
    /// 0 when none does.
    /// </summary>
    public int GetDiceGem(int num)
    {
        int reC = diceC.reDiceCost.infos.Count;
        if(num >= reC)
        {
            return diceC.reDiceCost.infos[diceC.reDiceCost.infos.Count - 1].costGem;
        }
        for (int i = 0; i < diceC.reDiceCost.infos.Count; i++)
        {
            if (diceC.reDiceCost.infos[i].index == num)
            {
                return diceC.reDiceCost.infos[i].costGem;
            }
        }
        return 0;
    }

    public int GetFirstDiceGem(int num)
    {
        for(int i=0;i< diceC.CostInfo.infos.Count;i++)
        {
            if(diceC.CostInfo.infos[i].count == num)
            {
                return  diceC.CostInfo.infos[i].costbindgem;
            }
        }
        return 0;
    }

    public void SetHuntData(byte mCount,byte st)
    {
        TradeWeekHuntCount = mCount;
        TradeHuntStatus = st;
    }

    public TradeOwnBoss GetOwnBossInfo()
    {
        return tradeConfig.ownBoss ;
    }

     private uint allianceID = 0;
     /// <summary>
     /// Setting 0 leaves the alliance voice channel by passing an empty name. A new nonzero id
     /// joins that channel, and setting the same id again makes no voice call.
     /// </summary>
     public uint AllianceID 
    {
         get { return allianceID; } 
         set 
         {
             if (value==0) 
             { 
                 VoiceManager.sdk.TryEnterChannel(EVoiceChannel.TongMeng, string.Empty);                 
             }
             else if(value!=allianceID)
             {
                VoiceManager.sdk.TryEnterChannel(EVoiceChannel.TongMeng, value.ToString());
             }
             allianceID = value;

         } 
     }

     public uint AllianceTradeID = 0;
     public List<uint> FoeTradeList = new List<uint>();

     private void ClearAllSocialInfo()
     {
         AllianceID = 0;
         AllianceTradeID = 0;
         FoeTradeList.Clear();
     }

     public TradeSocialType GetTradeSocialByPlayer(uint pID)
     {
         uint tradeID = GetPlayerTradeID(pID);
         return GetTradeSocial(tradeID);
     }


     /// <summary>
     /// An alliance match is checked first, and only when an alliance id is set, so guild id 0 is
     /// not taken as an ally. A guild that is neither ally nor in the foe list is neutral.
     /// </summary>
     public TradeSocialType GetTradeSocial(uint fID)
     {
         if(fID == AllianceTradeID && AllianceTradeID > 0)
         {
             return TradeSocialType.ALLIANCE_TRADE;
         }
         else if(FoeTradeList.Contains(fID))
         {
             return TradeSocialType.ENEMY_TRADE;
         }
         return TradeSocialType.NEUTRAL_TRADE;
     }

     public List<TradeSocialInfo> myTradeSocialInfoList = new List<TradeSocialInfo>();
     /// <summary>
     /// Replacing the list starts a 180-second resend cooldown: SendTSocialCD stays true until
     /// FixedUpdate counts refreshSocialTime down.
     /// </summary>
     public void SetTradeSocialInfo(MSGS2C_FAMILY_ALLLIST mfaMsg)
     {
         myTradeSocialInfoList.Clear();
         SendTSocialCD = true;
         refreshSocialTime = 180.0f;

         if (mfaMsg.data != null)
         {
             for (int i = 0; i < mfaMsg.data.Length; i++)
             {
                 myTradeSocialInfoList.Add(mfaMsg.data[i]);
             }
         }
     }

     float refreshSocialTime = 180.0f;

     /// <summary>
     /// Returns the alliance cost row whose Count is 0, or null when there is none.
     /// </summary>
     public TradeSocialCostInfo GetAliianceCost()
     {
         for(int i=0;i< tradeConfig.tradesocialC.allianceCost.Count;i++)
         {
             if (0 == tradeConfig.tradesocialC.allianceCost[i].Count)
                 return tradeConfig.tradesocialC.allianceCost[i];
         }
         return null;
     }

     /// <summary>
     /// Picks the row whose Count equals the current number of foes, and falls back to the last
     /// row. Example: rows 0, 1 and 2 with two foes give row 2, and with five foes give the last
     /// row.
     /// </summary>
     public TradeSocialCostInfo GetToBeFoeCost()
     {
         for (int i = 0; i < tradeConfig.tradesocialC.EnemyCost.Count; i++)
         {
             if (this.FoeTradeList.Count == tradeConfig.tradesocialC.EnemyCost[i].Count)
                 return tradeConfig.tradesocialC.EnemyCost[i];
         }
         return tradeConfig.tradesocialC.EnemyCost[tradeConfig.tradesocialC.EnemyCost.Count-1];
     }

     public string GetTradeSocialLan(TradeSocialType type)
     {
         switch(type)
         {
             case TradeSocialType.NEUTRAL_TRADE:
                 return UnitySingleton<DataManager>.Instance.GetString(102102);
             case TradeSocialType.ALLIANCE_TRADE:
                 return UnitySingleton<DataManager>.Instance.GetString(169003) ;
             case TradeSocialType.ENEMY_TRADE:
                 return UnitySingleton<DataManager>.Instance.GetString(102104);
         }
         return string.Empty;
     }

     /// <summary>
     /// Sets the alliance fields through the AllianceID setter, so voice channels follow, then
     /// rebuilds the foe list from the message.
     /// </summary>
     public void UpdateAllTradeSocial(MSGS2C_FAMILY_RELATION faMsg)
     {
         AllianceTradeID = faMsg.alliancefamilyid;
         AllianceID = faMsg.allianceid;

         FoeTradeList.Clear();
         if(faMsg.foeList != null)
         {
             for(int i=0;i < faMsg.foeList.Length;i++)
             {
                 FoeTradeList.Add(faMsg.foeList[i]);
             }
         }
     }

     /// <summary>
     /// Adds the foe id without checking for a repeat, and marks the matching social list entry
     /// with relation 2.
     /// </summary>
     public void AddTradeFoe(uint faID)
     {
         FoeTradeList.Add(faID);
         for (int i = 0; i < myTradeSocialInfoList.Count; i++)
         {
             if (myTradeSocialInfoList[i].familyid == faID)
             {
                 myTradeSocialInfoList[i]._relation = 2;
                 return;
             }
         }
     }

     public void DelTradeFoe(uint faID)
     {
         if (FoeTradeList.Contains(faID))
             FoeTradeList.Remove(faID);
         for (int i = 0; i < myTradeSocialInfoList.Count; i++)
         {
             if (myTradeSocialInfoList[i].familyid == faID)
             {
                 myTradeSocialInfoList[i]._relation = 0;
                 return;
             }
         }
     }

     /// <summary>
     /// A nonzero alliance id makes fID the allied guild and marks its entry with relation 1. Zero
     /// clears the ally and marks the entry 0.
     /// </summary>
     public void UpdateAllianceInfo(uint fID, uint allianceID)
     {
         AllianceID = allianceID;
         AllianceTradeID = (AllianceID != 0) ? fID : 0;
         for (int i = 0; i < myTradeSocialInfoList.Count; i++)
         {
             if (myTradeSocialInfoList[i].familyid == fID)
             {
                 myTradeSocialInfoList[i]._relation = (allianceID != 0) ? (byte)1 : (byte)0;
                 return;
             }
         }
     }

     public List<TradeSocialInfo> GetTradeAllianceList()
     {
         List<TradeSocialInfo> list = new List<TradeSocialInfo>();
         for (int i = 0; i < myTradeSocialInfoList.Count; i++)
         {
             if (myTradeSocialInfoList[i].relation == TradeSocialType.ALLIANCE_TRADE)
             {
                 list.Add(myTradeSocialInfoList[i]);
             }
         }
         return list;
     }

     public List<TradeSocialInfo> GetTradeHostileList()
     {
         List<TradeSocialInfo> list = new List<TradeSocialInfo>();
         for (int i = 0; i < myTradeSocialInfoList.Count; i++)
         {
             if (myTradeSocialInfoList[i].relation == TradeSocialType.ENEMY_TRADE)
             {
                 list.Add(myTradeSocialInfoList[i]);
             }
         }
         return list;
     }

    /// <summary>
    /// For an invite, OK accepts and then empties the whole queue, so no other invite is shown.
    /// Cancel declines, and CheckInvite then shows the next invite. For the leader request, OK
    /// answers 1 and Cancel answers 0.
    /// </summary>
    void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (messageType == MessageDisposType.InviteEnterTrade)
        {
            if (Event == EBtnType.OK)
            {
                if (curHandleMsg != null)
                {
                    SendAnserInvite(1);
                    inviteList.Clear();
                }
                curHandleMsg = null;
            }
            else if (Event == EBtnType.Cancel)
            {
                if (curHandleMsg != null)
                    SendAnserInvite(0);
                curHandleMsg = null;
            }

            CheckInvite();
        }
        else if(messageType == MessageDisposType.BeTradeLeader)
        {
            if (Event == EBtnType.OK)
            {
                SendBeToShaikh(1);
            }
            else if (Event == EBtnType.Cancel)
            {
                SendBeToShaikh(0);
            }
        }
    }
    public static void InviteEnterTrade(uint inviteID)
    {
        MSGC2S_FAMILY_INVITE inMsg = new MSGC2S_FAMILY_INVITE();
        inMsg.beInvitedID = inviteID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(inMsg));
    }

    /// <summary>
    /// Clears the war state first, then the cached main guild id, the lists, social relations and
    /// skills. It also leaves the guild voice channel. City owner data is kept unless clearCityInfo
    /// is true.
    /// </summary>
    public void ClearTradeInfo(bool clearCityInfo = false)
    {
        ClearTradeWarInfo(clearCityInfo);
        UpdateMainTradeID(0);

        isReQuestTradeCencerList = false;
        recommonList.Clear();
        censors.Clear();
        myTradeLog.Clear();
        myMembers.Clear();
        this.ClearAllSocialInfo();
        myTradeInfo.Clear();
        MyTradeBiaoChePos = Vector2.zero;
        VoiceManager.sdk.TryEnterChannel(EVoiceChannel.Gonghui, string.Empty);
        inviteList.Clear();
        this.TradeSkillServer.Clear();
        myTradeCarriageFlag = 0;
        TradeSkillBuildLv = 0;
        ownBossID = 0;
        SendTSocialCD = false;
        myTradeSocialInfoList.Clear();
        UIHongBao.Clear();
    }

    /// <summary>
    /// Counts the social cooldown down by Unity's fixed step. At the default 0.02 seconds, 180
    /// seconds takes about 9000 calls. The cooldown ends once 0.01 or less is left.
    /// </summary>
    public void FixedUpdate()
    {
        if (SendTSocialCD)
        {
            refreshSocialTime -= Time.fixedDeltaTime;
            if (refreshSocialTime <= 0.01f)
            {
                SendTSocialCD = false;
            }

        }
    }
    

    /// <summary>
    /// Creates the caches the rest of the class uses without null checks, then resets the league
    /// data. It always returns true.
    /// </summary>
    public bool Init()
    {
        TradeSkillServer = new List<TradeServerskill>();

        myMembers = new List<TradeMemberInfo>();
        myTradeInfo = new TradeInfo();
        myTradeLog = new List<TradeLog>();
        censors = new List<TradeCensorInfo>();
        PlayersTradeInfo = new Dictionary<UInt32, TradeSimpleInfo>();
        recommonList = new List<RecommendTrade>();
        inviteList = new List<MSGS2C_FAMILY_INVITE>();
        myTradePayInfo = new MyTradeSacrificeInfo();

        ClearKFData();
        return true;
    }

    public void ClearKFData()
    {
        tradeLeagueInfoList = new List<TradeLeagueWarInfo>();
        myTradeLWInfo = new TradeLeagueWarInfo();
        AskKFInviteList = new List<uint>();
        TradeMessageList = new List<TradeLeagueWarMessageInfo>();
        TradeLeagueSkillRankList = new List<TradeLeagueSkillRank>();
        CurrMySkillInfo = new TradeLeagueSkillRank();
        KFWarPlayerAttackFlag = new Dictionary<uint, int>();
        tradeLeagueNpcState = new List<TradeLeagueNpcState>();
        this.nSkillNowUseCount = 0;
    }

    /// <summary>
    /// A null message or a count of 0 or less leaves the list untouched. Otherwise the list is
    /// replaced and the player's own entry found again. While the league state is 0, a tip is shown
    /// and no panel is flagged.
    /// </summary>
    public void UpdateTradeLWInfoList(MSGS2C_LEAGUE_WAR_SCREEN msg)
    {
        if (msg == null || msg.num <= 0) return;
        tradeLeagueInfoList.Clear();
        for (int i = 0; i < msg.data.Length; i++)
        {
            tradeLeagueInfoList.Add(msg.data[i]);
        }
        GetMyTradeLeagueInfo();
        if (GetCurrTimeLeagueState() == 0)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532382));
            // 提示，现在未开启，状态停止
            return;
        }
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIKFBoss))
        {
            UIKFBoss.bOpenGHZ = true;
        }
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITrade))
        {
            UIMyTrade.bOpenGHZ = true;
        }
    }

    /// <summary>
    /// Merges by nID into entries that are already cached: ids the list does not have are not
    /// added. Each nID may appear only once per message, because Dictionary.Add throws on a repeat.
    /// </summary>
    public void UpdateTradeInfoListValue(MSGS2C_LEAGUE_WAR_UPDATE msg)
    {
        if (msg == null || msg.num <= 0) return;
        Dictionary<uint, TradeLeagueWarInfo> temp = new Dictionary<uint, TradeLeagueWarInfo>();
        for (int i = 0; i < msg.data.Length; i++)
        {
            temp.Add(msg.data[i].nID, msg.data[i]);
        }
        for (int i = 0; i < tradeLeagueInfoList.Count; i++)
        {
            if (temp.ContainsKey(tradeLeagueInfoList[i].nID))
            {
                tradeLeagueInfoList[i] = temp[tradeLeagueInfoList[i].nID];
            }
        }
        if (msg.nHaveSelfInfo == 1)
        {
            GetMyTradeLeagueInfo();
        }
        switch (CurrKFZRefreshID)
        {

            case 1:
            case 2:
                UIKFjiemeng.bRefreshTM = true;
                break;
            case 3:
                UIKfbxzlb.bRefresh = true;
                break;
        }
        CurrKFZRefreshID = 0;
    }

    /// <summary>
    /// Clears the player's own entry when there is no guild or no list. Otherwise it takes the
    /// entry matching both the chosen server and the guild id, and the last match wins.
    /// </summary>
    public void GetMyTradeLeagueInfo()
    {
        if (myTradeInfo == null || myTradeInfo.familyid <= 0)
        {
            myTradeLWInfo = new TradeLeagueWarInfo();
            return;
        }
        if (tradeLeagueInfoList.Count <= 0)
        {
            myTradeLWInfo = new TradeLeagueWarInfo();
            return;
        }
        for (int i = 0; i < tradeLeagueInfoList.Count; i++)
        {
            if (LoginInfo.CurChoseServerId == tradeLeagueInfoList[i].nServerID && myTradeInfo.familyid == tradeLeagueInfoList[i].nFamilyID)
            {
                myTradeLWInfo = tradeLeagueInfoList[i];
            }
        }
    }
    /// <summary>
    /// Never returns null: an unknown id or an empty list gives a new blank entry.
    /// </summary>
    public TradeLeagueWarInfo GetTradeLeagueInfoByID(uint nID)
    {
        if (tradeLeagueInfoList.Count <= 0)
        {
            return new TradeLeagueWarInfo();
        }
        for (int i = 0; i < tradeLeagueInfoList.Count; i++)
        {
            if (nID == tradeLeagueInfoList[i].nID)
            {
                return tradeLeagueInfoList[i];
            }
        }
        return new TradeLeagueWarInfo();
    }
    /// <summary>
    /// Looks up the entry, then returns the entry whose nID is that entry's nUnionID. A blank entry
    /// is returned when the first lookup finds no guild.
    /// </summary>
    public TradeLeagueWarInfo GetUnionInfoByID(uint nID)
    {
        if (tradeLeagueInfoList.Count <= 0)
        {
            return new TradeLeagueWarInfo();
        }
        TradeLeagueWarInfo info = GetTradeLeagueInfoByID(nID);
        if (info == null || info.nFamilyID == 0)
        {
            return new TradeLeagueWarInfo();
        }
        return GetTradeLeagueInfoByID(info.nUnionID);
    }
    /// <summary>
    /// Keeps only the entries at the given grade whose nAttackFlag is 0.
    /// </summary>
    public List<TradeLeagueWarInfo> GetTLWListByLv(uint lv)
    {
        List<TradeLeagueWarInfo> temp = new List<TradeLeagueWarInfo>();
        if (tradeLeagueInfoList.Count > 0)
        {
            for (int i = 0; i < tradeLeagueInfoList.Count; i++)
            {
                if (tradeLeagueInfoList[i].nGrade == lv && tradeLeagueInfoList[i].nAttackFlag == 0)
                {
                    temp.Add(tradeLeagueInfoList[i]);
                }
            }
        }
        return temp;
    }

    /// <summary>
    /// 公会联盟争霸求情列表
    /// </summary>
    public List<uint> AskKFInviteList = new List<uint>();
    public void GetIntDataKFList(MSGS2C_LEAGUE_WAR_SYN_LIST msg)
    {
        if (msg == null || msg.num <= 0) return;
        AskKFInviteList.Clear();
        for (int i = 0; i < msg.data.Length; i++)
        {
            AskKFInviteList.Add(msg.data[i]);
        }
    }
    /// <summary>
    /// nType 1 adds an id once, 2 removes it and 3 clears the list. Any other type changes nothing,
    /// but the red tips and panel flags are refreshed anyway.
    /// </summary>
    public void UpdataIntDataKFList(MSGS2C_LEAGUE_WAR_OPERATE_LIST msg)
    {
        if (msg == null) return;
        switch (msg.nType)
        {
            case 1:
                if (!AskKFInviteList.Contains(msg.nID))
                {
                    AskKFInviteList.Add(msg.nID);
                }
                break;
            case 2:
                if (AskKFInviteList.Contains(msg.nID))
                {
                    AskKFInviteList.Remove(msg.nID);
                }
                break;
            case 3:
                AskKFInviteList.Clear();
                break;
        }
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITrade))
        {
            UIKFInvite.bRefresh = true;
            UIMyTrade.bRefreshKFTip = true;
            UIKFjiemeng.bRefreshRed = true;
        }

    }
    /// <summary>
    /// 公会联盟邮件
    /// </summary>
    public List<TradeLeagueWarMessageInfo> TradeMessageList = new List<TradeLeagueWarMessageInfo>();
    public void GetIntDataKFMessageList(MSGS2C_LEAGUE_WAR_SYN_MESSAGE msg)
    {
        if (msg == null || msg.num <= 0) return;
        TradeMessageList.Clear();
        for (int i = 0; i < msg.data.Length; i++)
        {
            TradeMessageList.Add(msg.data[i]);
        }
    }
    /// <summary>
    /// Type 1 appends a message built from the operation's fields, type 2 removes by message id,
    /// and any other type changes nothing. The red tips and panels are refreshed in every case.
    /// </summary>
    public void UpdataIntDataKFMessageList(MSGS2C_LEAGUE_WAR_MESSAGE_OPERATE msg)
    {
        if (msg == null) return;
        if (msg.nType == 1)
        {
            TradeLeagueWarMessageInfo data = new TradeLeagueWarMessageInfo();
            data.nMessageID = msg.nMessageID;
            data.nFromID = msg.nID;
            data.cMessage = msg.cMessage;
            data.nTime = msg.nTime;
            TradeMessageList.Add(data);
        }
        else if (msg.nType == 2)
        {
            for (int i = 0; i < TradeMessageList.Count; i++)
            {
                if (TradeMessageList[i].nMessageID == msg.nMessageID)
                {
                    TradeMessageList.Remove(TradeMessageList[i]);
                }
            }
        }

        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITrade))
        {
            UIKFMessage.bRefresh = true;
            UIMyTrade.bRefreshKFTip = true;
            UIKFjiemeng.bRefreshRed = true;
        }

    }

    public List<TradeLeagueSkillRank> TradeLeagueSkillRankList = new List<TradeLeagueSkillRank>();
    public TradeLeagueSkillRank CurrMySkillInfo = new TradeLeagueSkillRank();
    /// <summary>
    /// Replaces the rank list and keeps the main player's own row separately. That row is blank
    /// when the player is not in the list.
    /// </summary>
    public void UpDateTradeLeagueSkillRankList(MSGS2C_LEAGUE_WAR_KILL_RANK msg)
    {
        if (msg == null || msg.num <= 0) return;
        TradeLeagueSkillRankList.Clear();
        this.CurrMySkillInfo = new TradeLeagueSkillRank();
        uint mPID = UnitySingleton<PlayerManager>.Instance.MainPlayerID;
        for (int i = 0; i < msg.data.Length; ++i)
        {
            if (msg.data[i].nPlayerID == mPID)
            {
                this.CurrMySkillInfo = msg.data[i];
            }
            TradeLeagueSkillRankList.Add(msg.data[i]);
        }
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UILeft))
        {
            UILeftKFTradeRank.bRefresh = true;
        }
    }

    public Dictionary<uint, int> KFWarPlayerAttackFlag = new Dictionary<uint, int>();
    /// <summary>
    /// Upserts each player's attack flag. Players the message leaves out keep their old flags,
    /// since the dictionary is only reset by ClearKFData.
    /// </summary>
    public void UpDateKFWarPlayerAttackFlag(MSGS2C_LEAGUE_WAR_FIGHT_ATTACK msg)
    {
        if (msg == null || msg.num <= 0) return;
        for (int i = 0; i < msg.data.Length; i++)
        {
            if (KFWarPlayerAttackFlag.ContainsKey(msg.data[i].nPlayerID))
            {
                KFWarPlayerAttackFlag[msg.data[i].nPlayerID] = msg.data[i].nAttackFlag;
            }
            else
            {
                KFWarPlayerAttackFlag.Add(msg.data[i].nPlayerID, msg.data[i].nAttackFlag);
            }
        }
    }


    /// <summary>
    /// Players can attack each other only when their flags differ. Unknown players read as 0, so
    /// two players with no flags cannot attack each other.
    /// </summary>
    public bool KFPlayerCanAttack(uint ID)
    {
        int targetFlag = this.GetKFZAttackFlagByID(ID);
        int myFlag = GetKFZAttackFlagByID(UnitySingleton<PlayerManager>.Instance.MainPlayerID);
        return !(targetFlag == myFlag);
    }

    public int GetKFZAttackFlagByID(uint ID)
    {
        if (KFWarPlayerAttackFlag.ContainsKey(ID))
        {
            return KFWarPlayerAttackFlag[ID];
        }
        return 0;
    }
    public int MyKFZAttackFlag
    {
        get { return GetKFZAttackFlagByID(UnitySingleton<PlayerManager>.Instance.MainPlayerID); }
    }

    public System.Collections.Generic.List<TradeLeagueNpcState> tradeLeagueNpcState = new List<TradeLeagueNpcState>();
    /// <summary>
    /// Replaces the NPC states whole. A null message or a count of 0 or less keeps the old states.
    /// </summary>
    public void UpdateTradeLeagueNpcState(MSGS2C_LEAGUE_WAR_NPC_STATE msg)
    {
        if (msg == null || msg.num <= 0) return;
        tradeLeagueNpcState.Clear();
        for (int i = 0; i < msg.data.Length; i++)
        {
            tradeLeagueNpcState.Add(msg.data[i]);
        }
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRight))
        {
            UIRight.bRefreshQuestTip = true;
        }
    }
    public TradeLeagueNpcState GetTradeLeagueNpcState(int id)
    {
        for (int i = 0; i < tradeLeagueNpcState.Count; i++)
        {
            if (tradeLeagueNpcState[i].nNPCIndex == id)
            {
                return tradeLeagueNpcState[i];
            }
        }
        return null;
    }
    #endregion 联盟OL战
	
	/// <summary>
	/// Reset by ClearKFData and passed to the league config when pricing the next skill use.
	/// </summary>
	public int nSkillNowUseCount = 0;
}
