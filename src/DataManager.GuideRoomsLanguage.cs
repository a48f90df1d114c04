/*
 * Holds the game's loaded configuration tables and exposes lookups over them for pets, rides,
 * recharge, guides, dungeon rooms, equipment exchange, occupation stages, talk movies, language
 * text, links and activities. Each loader receives a Unity asset, casts it to its config type and
 * stores it in a field. The getters read those fields directly, so each loader must run before its
 * getters. Most getters scan a list for a matching ID and return null, 0 or an empty string when
 * nothing matches. Language packs are counted as they arrive, and the last one triggers
 * dynamic-font preparation and the common UI load. Room finding is throttled to one attempt per
 * 0.2 seconds, with Update running a deferred attempt.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public partial class DataManager : UnitySingleton<DataManager>, IManager
{
    #region 宠物原灵配置
    public void PetGenieConfig(Object ta)
    {
        // The as-cast gives null for any other asset type, and every genie getter below reads
        // pgenie without a check.
        pgenie = ta as PetGenieConfig;
    }

    public List<GenieSkill> GetGenieFinalSkill()
    {
        return pgenie.genInfo.zjSkill;
    }

    public List<GenieEvo> GetGenieEvoList()
    {
        return pgenie.evoInfo;
    }

    //由宠物技能ID 获取技能
    public RideGenieSoul GetGenieSoulBySoulID(uint sID)
    {
        return pgenie.GetGenieSoulInfo(sID);
    }
    public List<RideGenieSoul> GetGenieSoulList()
    {
        return pgenie.genieSoul;
    }

    public GenieEvo GetGenieEvoInfo(uint evoID)
    {
        // Linear scan that returns the first evolution whose ID matches, or null when none does.
        for (int i = 0; i < pgenie.evoInfo.Count; i++)
        {
            if (pgenie.evoInfo[i].ID == evoID)
                return pgenie.evoInfo[i];
        }
        return null;    
    }

    public string GetGenieEvoName(uint evoID)
    {
        // Resolves the name through GetString, which also returns an empty string for an unknown
        // text index, so an empty result can mean either a missing evolution or missing text.
        for (int i = 0; i < pgenie.evoInfo.Count; i++)
        {
            if (pgenie.evoInfo[i].ID == evoID)
                return GetString(pgenie.evoInfo[i].NameIndex);
        }

        return string.Empty;
    }


    public GenieEvoLevel GetGenieELv(uint EvoID, uint evoLv)
    {
        for (int i = 0; i < pgenie.evoInfo.Count; i++)
        {
            // Only the first evolution with this ID is asked for the level entry, and its own
            // lookup decides what an unknown level returns.
            if (pgenie.evoInfo[i].ID == EvoID)
                return pgenie.evoInfo[i].GetEvoLevelInfo(evoLv);
        }

        return null;
    }

    public bool GetGenieIsLevelMax(uint EvoID, uint evoLv)
    {
        for (int i = 0; i < pgenie.evoInfo.Count; i++)
        {
            if (pgenie.evoInfo[i].ID == EvoID)
                return pgenie.evoInfo[i].GetEvoMaxLevel() == evoLv;
        }

        return false;
    }

    public uint GetGenieUpLevelExp(uint upLevel)
    {
        for (int i = 0; i < pgenie.genInfo.level.Count; i++)
        {
            // Returns the Exp of the first row with this level; 0 means either no row or a row
            // whose Exp is 0.
            if (pgenie.genInfo.level[i].Level == upLevel)
                return pgenie.genInfo.level[i].Exp;
        }

        return 0;
    }

    #endregion

    #region 骑乘系统配置
    public void OnRideSysConfigRead(Object ta)
    {
        // Same as-cast pattern as the genie loader; every ride getter below dereferences
        // rideSysConfig.
        rideSysConfig = ta as RideConfig;
    }

    public List<RideGenieSoul> GetRildeSoulList()
    {
        return rideSysConfig.rideISoul;
    }

    public List<RideIllsionInfo> GetRildeFashionList()
    {
        return rideSysConfig.rideFashionList;
    }

    public List<RideIllsionInfo> GetRildeIllusionlist()
    {
        return rideSysConfig.rideIllusionList;
    }

    //由技能ID 获取技能
    public RideGenieSoul GetRideSoulBySoulID(uint sID)
    {
        return rideSysConfig.GetRideSoulInfo(sID);
    }

    public RideLevelInfo GetRideLevelInfo(uint rideLevel)
    {
        // Level 0 never reaches the config lookup and always gives null.
        if (rideLevel > 0)
        {
            return rideSysConfig.GetRideLevelInfo(rideLevel);
        }

        return null;
    }

    public RideIllsionInfo GetRideModelInfo(uint illusionID)
    {
        return rideSysConfig.GetRideModelInfo(illusionID);
    }

    public RideIllsionInfo GetRideIllusionInfo(uint illusionID)
    {
        // Model entries take priority: an ID present in both tables returns the model entry, and
        // the illusion table is only searched when the model lookup yields null.
        RideIllsionInfo i = rideSysConfig.GetRideModelInfo(illusionID);
            if (i == null)
        {
            i = rideSysConfig.GetRideIllusionInfo(illusionID);
        }
        return i;
    }
   
    public RideIllsionInfo GetRideIllusionInfOnly(uint illusionID)
    {
        // Skips the model table and searches only the illusion table.
        RideIllsionInfo i = rideSysConfig.GetRideIllusionInfo(illusionID);
        return i;
    }

    public int GetCurRideRankByLevel(int lv)
    {
       return  rideSysConfig.GetCurRideRankByLevel(lv);
    }
    public string GetRideRankSlvBylv(uint lv)
    {
        return rideSysConfig.GetRideRankSlvBylv(lv);
    }
    public Vector3 GetDevislSealedEffectScaleByRide(int modelId)
    {
        // Defaults to unit scale, which is returned when no fashion entry has this ModelID or its
        // scale text cannot be parsed.
        Vector3 offset = Vector3.one;
        foreach (RideIllsionInfo i in rideSysConfig.rideFashionList)
        {
            if (modelId == i.ModelID)
            {
                if (!string.IsNullOrEmpty(i.DevilSealedEffectScale))
                {
                    // The scale text is comma-separated integers: "2,2,3" gives (2,2,3), "1.5,1,1"
                    // fails int parsing and keeps (1,1,1), and anything past the third field is
                    // ignored.
                    string[] s = i.DevilSealedEffectScale.Split(',');
                    int x, y, z;
                    if (s.Length >= 3 && int.TryParse(s[0], out x) && int.TryParse(s[1], out y) && int.TryParse(s[2], out z))
                    {
                        offset = new Vector3(x, y, z);
                    }
                }
                // Stops at the first fashion entry with this model even when its scale text was
                // empty or invalid, so later entries with the same ModelID are never read.
                break;
            }
        }
        return offset;
    }
    #endregion


    #region 周卡相关

    public bool NeedShowZGInfo
    {
        get
        {
            // An end time equal to the current server second already counts as expired.
            if (serverZGMsg == null || 
                (serverZGMsg.nEndTime <= Global.ServerTimeForSecond))
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }

	#region 充值相关

	private void LoadRecharge(Object text)
	{
		// The config is stored first because the recharge setters below all write into
		// rechargeConfig.
		rechargeConfig = text as RechargeConfig;

            SDKManager.sdk.RequestRechargeCurrencyInfo();
	}
    //充值接口
	public RechargeInfo GetGameRechargeInfo(string productID)
	{
        return rechargeConfig.GetGameRechargeInfo(productID);
	}

    public RechargeInfo GetGameRechargeInfoByID(int rechargeID)
    {
        return rechargeConfig.GetGameRechargeInfoByID(rechargeID);
    }

    public string GetProductNameByGem(int gem)
    {
        return rechargeConfig.GetProductNameByGem(gem);
    }

    public int GetGameRechargeSDKBuyTag(string productID)
    {
        return rechargeConfig.GetGameRechargeSDKBuyTag(productID);
    }

    public void SetGameRechargeSDKBuyTag(string productID, int tag)
    {
        rechargeConfig.SetGameRechargeSDKBuyTag(productID, tag);
    }

    public void SetGameRechargeCurrency(string productID, string CurrencySymbol, float CurrencyPrice)
    {
        rechargeConfig.SetGameRechargeCurrency(productID, CurrencySymbol, CurrencyPrice);
    }

    public void SetRechargeZGInfo(MSGS2C_MC_REALMONEYBUY_INFO zgMsg)
    {
        serverZGMsg = zgMsg;
        // A message that has already expired on arrival is dropped: serverZGMsg goes back to null,
        // so NeedShowZGInfo reads false, and the config is not updated.
        if (serverZGMsg.nEndTime <= Global.ServerTimeForSecond)
        {
            serverZGMsg = null;
            return;
        }
        rechargeConfig.SetGameZGRechargeInfo(zgMsg);
    }

    //清除段时间内游戏服发给调用平台充值接口的内容.
    public void ClearRechargeZGInfo()
    {
        rechargeConfig.ClearGameZGRechargeInfo();
    }

	#endregion

	#endregion

    #region 引导表

    public void SetGuideRangeData(MSGS2C_GUIDELISTANSWER msg)
    {
        // Replaces the whole list with the first msg.num entries of msg.data rather than merging.
        GuideRangeList.Clear();
        for (int i = 0; i < msg.num; i++)
        {
            GuideRangeList.Add(msg.data[i]);
        }
    }

    public SkillGuideData GetSkillGuide(int skillID)
    {
        // Returns the first skill guide with this skill ID, and otherwise logs and returns null.
        for (int i = 0; i < skillGuideList.Count; i++)
        {
            if (skillGuideList[i].skillID == skillID)
            {
                return skillGuideList[i];
            }
        }

        if (LOG.LogError)
        {
            Debug.LogError("未找到技能引导  skillID" + skillID);
        }

        return null;
    }

    private void LoadGuide(Object text)
    {
        GuideSet gset = text as GuideSet;

        foreach (GuideData g in gset.GuideList)
        {
            // The first guide with a given Index wins; later duplicates are logged and not stored
            // at all.
            if (GuideDataList.ContainsKey(g.Index))
            {
                if (LOG.LogError)
                {
                    Debug.LogError("引导ID重复：" + g.Index);
                }
                continue;
            }
            
            GuideDataList.Add(g.Index, g);

            // Only the first guide per trigger key is indexed. A later guide with the same key
            // still exists in GuideDataList by Index but cannot be found by key. GetGuideKey
            // builds keys from the trigger type's integer value, so lookups only hit when
            // g.TriggerType renders the same way here.
            if (!GuideIndexList.ContainsKey(g.TriggerType + "_" + g.Trigger))
            {
                GuideIndexList.Add(g.TriggerType + "_" + g.Trigger, g.Index);
            }
        }

        this.skillGuideList = gset.skillGuideList;
    }

	public GuideData GetGuideData(int Index)
    {
        // Dictionary lookup by guide Index, with a logged null when absent.
        if (GuideDataList.ContainsKey(Index))
        {
            return GuideDataList[Index];
        }

        if (LOG.LogError)
        {
            Debug.LogError("not found this guide index: " + Index.ToString());
        }

        return null;
    }

    public GuideData GetGuideData(string key)
    {
        if (GuideIndexList.ContainsKey(key))
        {
            // Two-step lookup: the trigger key gives an Index, and that Index gives the guide
            // data, so both maps must agree.
            return GetGuideData(GuideIndexList[key]);
        }

        if (LOG.LogError)
        {
            Debug.LogError("not found this guide: " + key);
        }
        return null;
    }

    public int GetGuideIndex(string key)
    {
        if (GuideIndexList.ContainsKey(key))
        {
            // Returns 0 for an unknown key, which cannot be told apart from a real guide whose
            // Index is 0.
            return GuideIndexList[key];
        }

        if (LOG.LogError)
        {
            Debug.LogError("not found this guide: " + key);
        }
        return 0;
    }

    public bool HasThisGuideIndex(int index)
    {
        if (GuideDataList == null)
        {
            return false;
        }

        return GuideDataList.ContainsKey(index);
    }

    public bool HasThisGuide(int level)
    {
        if (GuideIndexList == null)
        {
            return false;
        }

        // Checks only for a level-triggered guide at this level, using the same key format as the
        // loader.
        return GuideIndexList.ContainsKey(GetGuideKey(level));
    }

    public bool HasThisGuide(GuideTriggerType tType, int group, int task)
    {
        if (GuideIndexList == null)
        {
            return false;
        }

        return GuideIndexList.ContainsKey(GetGuideKey(tType, group, task));
    }
    
    public string GetGuideKey(int lv)
    {
        // Level keys look like the Level enum's integer, an underscore and the level, for example
        // "<Level value>_15" for level 15.
        return ((int)GuideTriggerType.Level).ToString() + "_" + lv.ToString();
    }

    public string GetGuideKey(GuideTriggerType tType, int group, int task)
    {
        // Task keys add group and task separated by a comma: group 2 and task 7 give "<type
        // value>_2,7", so a guide's Trigger text must be "2,7" to match.
        return ((int)tType).ToString() + "_" + group.ToString() + "," + task.ToString();
    }

    public void SetGuideOver(int index)
    {
    }
    #endregion

    #region 副本相关

    	private void LoadRoom(Object ta)
	{
		roomConfig = ta as XMLRoomConfig;

        // Caches the room list so the room getters can read it without going through roomConfig.
        roomList = roomConfig.roomList;
	}

    public int GetBestRoomLv()
    {
        int id = 0;
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return id;
        }

        // Keeps the LevelLimit of the last room in list order that the player's level meets. With
        // limits 10, 20, 30 and level 25 the result is 20. It is the highest met limit only when
        // the list is ascending, and 0 when no limit is met.
        for (int i = 0; i < roomList.Count; i++)
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= roomList[i].LevelLimit)
            {
                id = roomList[i].LevelLimit;
            }
        }
        return id;
    }

    public int GetBestJLLCLv()
    {
        int id = 0;
        Player mainPlayer = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (mainPlayer == null)
        {
            return id;
        }

        for (int i = 0; i < roomConfig.jllcList.Count; i++)
        {
            JLLCInfo j = roomConfig.jllcList[i];
            if (mainPlayer.byLevel >= j.LevelLimit)
            {
                // A dungeon with a prerequisite needs two things: the prerequisite entry's
                // ScoreScript must name a player int value, and that value must reach NeedLCScore.
                // Otherwise the dungeon is skipped.
                if (j.NeedLCSID > 0)
                {
                    string s = GetJLLCScoreInfo(j.NeedLCSID);
                    if (string.IsNullOrEmpty(s) || mainPlayer.GetIntData(s) < j.NeedLCScore)
                    {
                        continue;
                    }
                    else
                    {
                        // Unlike GetBestRoomLv, this returns the dungeon id rather than its level
                        // limit, again taking the last qualifying entry in list order.
                        id = j.id;
                    }
                }
                else
                {
                    id = j.id;
                }
            }
        }

        mainPlayer = null;
        return id;
    }

    public int GetCanChallengeNum()
    {
        // The base challenge count is extended by the player's stored value under ItemVar when
        // ItemVar is set, which needs a main player at that point.
        return string.IsNullOrEmpty(roomConfig.ItemVar) ? roomConfig.challengeNum :
            roomConfig.challengeNum + UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(roomConfig.ItemVar); 
    }

    //挑战副本获取副本信息
    public Room_List GetRoom_List(int id)
    {
        // Matches on id and logs when nothing is found; GetRoom_ListInfo below matches on
        // RoomIndex instead and returns null silently.
        for (int i = 0; i < roomList.Count; i++)
        {
            if (id == roomList[i].id)
            {
                return roomList[i];
            }
        }

        if (LOG.LogError)
        {
            Debug.LogError("没有在配置表找到这个挑战副本，副本id：" + id);
        }
        return null;
    }

    public JLLCInfo GetJLLCInfo(int id)
    {
        for (int i = 0; i < roomConfig.jllcList.Count; i++)
        {
            if (id == roomConfig.jllcList[i].id)
            {
                return roomConfig.jllcList[i];
            }
        }

        if (LOG.LogError)
        {
            Debug.LogError("没有在配置表找到这个龙巢副本，副本id：" + id);
        }
        return null;
    }

    public string GetJLLCScoreInfo(int id)
    {
        // Returns the ScoreScript of the dungeon with this id, used by GetBestJLLCLv as the key of
        // the player's score value. An empty string makes that dungeon count as not unlocked.
        for (int i = 0; i < roomConfig.jllcList.Count; i++)
        {
            if (id == roomConfig.jllcList[i].id)
            {
                return roomConfig.jllcList[i].ScoreScript;
            }
        }
        return string.Empty;
    }

    public Room_List GetRoom_ListInfo(int roomIndex)
    {
        for (int i = 0; i < roomList.Count; i++)
        {
            if (roomIndex == roomList[i].RoomIndex)
            {
                return roomList[i];
            }
        }

        return null;
    }

    public AcCopyInfo GetAcCopyinfoByID(int index)
    {
        return roomConfig.GetAcCopyinfoByID(index);
    }

    public AcCopyInfo GetMyActiveRoomInfo()
    {
        // Every room index from 3201 to 3207 is collapsed to 3201 and written back to
        // PlayerRoomIndex, so the later spawn, map and revive getters also see 3201.
        if (PlayerRoomIndex >= 3201 && PlayerRoomIndex <= 3207)
        {
            PlayerRoomIndex = 3201;
        }
        return roomConfig.GetAcCopyinfoByID(PlayerRoomIndex);
    }

    public int GetCurLvLimitsByRoomIndex(int id)
    {
        int CurLvLimits = 0;
        // Every entry with this RoomIndex is scanned, so a later duplicate entry overrides an
        // earlier one.
        for (int i = 0; i < roomConfig.AcCopyInfoList.Count; i++)
        {
            if (id == roomConfig.AcCopyInfoList[i].RoomIndex)
            {
                for (int j = 0; j < roomConfig.AcCopyInfoList[i].hierarchyList.Count; j++)
                {
                    // Keeps the last tier in list order whose Levellimits the player meets; 0 when
                    // none is met.
                    if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >=
                        roomConfig.AcCopyInfoList[i].hierarchyList[j].Levellimits)
                    {
                        CurLvLimits = roomConfig.AcCopyInfoList[i].hierarchyList[j].Levellimits;
                    }
                }
            }
        }

        return CurLvLimits;
    }

    public List<ActiveRoomHierarchy> GetMyActRHLisByType(int type)
    {
        for (int i = 0; i < roomConfig.AcCopyInfoList.Count; i++)
        {
            // Only the first entry of this type is returned, even if several share the type.
            if (roomConfig.AcCopyInfoList[i].bHieraList == type)
            {
                return roomConfig.AcCopyInfoList[i].hierarchyList;
            }
        }

        return null;
    }

    public ActiveRoomHierarchy GetMyActRoomHInfoByTypeAndLv(int type)
    {
        for (int i = 0; i < roomConfig.AcCopyInfoList.Count; i++)
        {
            if (roomConfig.AcCopyInfoList[i].bHieraList == type)
            {
                // Walks the tiers backwards and returns the first one the player qualifies for.
                // With limits 10, 30, 50 and level 35 this is the 30 tier. If no tier of one entry
                // fits, the search moves on to the next entry of the same type.
                for (int j = roomConfig.AcCopyInfoList[i].hierarchyList.Count - 1; j >= 0; j--)
                {
                    if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >=
                        roomConfig.AcCopyInfoList[i].hierarchyList[j].Levellimits)
                    {
                        return roomConfig.AcCopyInfoList[i].hierarchyList[j];
                    }
                }
            }
        }

        return null;
    }


    public int GetNeedGemByID(int id)
    {
        // A missing id gives a cost of 0.
        for (int i = 0; i < roomConfig.gwList.Count; i++)
        {
            if (id == roomConfig.gwList[i].id)
            {
                return roomConfig.gwList[i].nGem;
            }
        }
        return 0;
    }

    //获取当前房间名
    public string GetRoomNameByRoomIndex(int index)
    {
        return roomConfig.GetRoomNameByIndex(index);
    }

    public int GetRoomSpawnCDT()
    {
        // These three getters all read the room the player is currently in through
        // PlayerRoomIndex.
        return roomConfig.GetRoomSpawnCDTByIndex(PlayerRoomIndex);
    }

    public int GetRoombOpenMap()
    {
        return roomConfig.GetRoombOpenMapByIndex(PlayerRoomIndex);
    }

    public int GetRoombFreeRevive()
    {
        return roomConfig.GetRoombFreeReviveByIndex(PlayerRoomIndex);
    }

    public Room_Info GetAllRoom_Info(int id)
    {
        return null;
    }

    #endregion

    void Update()
    {
        // Runs a deferred find once 0.2 seconds have passed since the last attempt. The flag is
        // cleared first so the attempt happens only once.
        if (up_room_find && lastRoomFindTime + 0.2f <= Time.realtimeSinceStartup)
        {
            up_room_find = false;
            TryRoomFind();
        }
    }

    //寻找房间
    public void RoomFindRole(bool OnClick = false)
    {
        // A click bypasses the throttle. Other calls inside the 0.2 second window only set the
        // flag, so any number of them collapse into one retry from Update. For example, a call at
        // 10.05 s after an attempt at 10.00 s runs at or after 10.20 s.
        if (OnClick)
        {
            TryRoomFind(OnClick);
        }
        else
        {
            if (lastRoomFindTime + 0.2f > Time.realtimeSinceStartup)
            {
                up_room_find = true;
            }
            else
            {
                TryRoomFind();
            }
        }
    }

    /// <summary>
    /// 找房间，防止频繁操作，0.2秒一次
    /// </summary>
    void TryRoomFind(bool OnClick=false)
    {
        // The timestamp is refreshed before any checks, so attempts with no target or with the
        // leave target still restart the throttle window.
        lastRoomFindTime = Time.realtimeSinceStartup;
        if (roomTargetStr != string.Empty)
        {
            // The leave-dungeon target never starts pathing; only a click on it shows the leave
            // confirmation message.
            if (roomTargetStr.Equals("离开副本"))
            {
                if (OnClick)
                {
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel,
             150137, MessageDisposType.LeaveRoom, null);
                }
                return;
            }
            UnitySingleton<PlayerManager>.Instance.MainPlayer.RoomFindRole(roomTargetStr, roomTargetNum);
        }
    }

    #region 装备兑换配置
    private void LoadSealChangeConfig(Object ta)
    {
        SealChangeConfig = ta as XMLSealChange;
    }

    public int GetBestEquiStage(int pos)
    {
        // Collects the exchange entries for this slot whose level limit the player meets.
        List<SealExchangeInfo> CanuseEqui = new List<SealExchangeInfo>(); //可兑换装备表
        CanuseEqui.Clear();

        int mLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;
        for (int i = 0; i < SealChangeConfig.SealExchangeInfoList.Count; i++)
        {
            if (mLv >= SealChangeConfig.SealExchangeInfoList[i].LvLimits &&
                pos == SealChangeConfig.SealExchangeInfoList[i].Equip_Pos)
            {
                CanuseEqui.Add(SealChangeConfig.SealExchangeInfoList[i]);
            }
        }
        if (CanuseEqui.Count == 0)
            return 0;

        if (CanuseEqui.Count == 1)
        {
            return CanuseEqui[0].q_id;
        }
        else
        {
            // maxScore starts at 0. When several candidates all score below zero, no score equals
            // it and the method falls through to return 0.
            int maxScore = 0;
            for (int i = 0; i < CanuseEqui.Count; i++)
            {
                if (CanuseEqui[i].BaseScore > maxScore)
                {
                    maxScore = CanuseEqui[i].BaseScore;
                }
            }
            for (int i = 0; i < CanuseEqui.Count; i++)
            {
                // Ties on the top BaseScore go to the first entry in list order. With scores 100,
                // 250 and 250, the first 250 entry's q_id is returned.
                if (CanuseEqui[i].BaseScore == maxScore)
                {
                    return CanuseEqui[i].q_id;
                }
            }
        }
        return 0;
    }

    public bool GetbHaveExcehange()
    {
        for (int i = 0; i < SealChangeConfig.SealExchangeInfoList.Count; i++)
        {
            // True as soon as any exchange entry has a positive bChangeEnough.
            if (SealChangeConfig.SealExchangeInfoList[i].bChangeEnough > 0)
                return true;
        }
        return false;
    }

    #endregion
    #region 转职配置
    private void LoadAwakeConfig(Object ta)
    {
        AwakeConfig = ta as XMLOccstageup;
    }
    public int GetFlashCurrencytype()
    {
        return AwakeConfig.UpCostType;
    }
    public int GetFirstOccLv()
    {
        return AwakeConfig.GetFirstOccLv();
    }
    public int GetFlashCurrencyNum()
    {
        return AwakeConfig.UpCostVal;
    }
    public int GetFirstSkillUpDesID()
    {
        return AwakeConfig.firstSkillDes;
    }

    public OccstageupStageInfo GetAwakeStepInfo(int CurrStep)
    {
        return AwakeConfig.GetNowAwakeStepInfo(CurrStep);
    }
    public int GetMaxAwakeStage()
    {
        // The maximum stage equals the number of configured stage entries.
        return AwakeConfig.occstageupStageList.Count;
    }
    public OccstageupStageModel GetMyModelByStage(int stage)
    {
        return AwakeConfig.GetMyModel(stage);
    }

    public OccFiveSSmallStage GetFiveSSmallStage(int id)
    {
        return AwakeConfig.FiveStageInfo.GetFiveSSmallStage(id);
    }

    public OccFiveSBigStage GetFiveSBigStage(int id)
    {
        return AwakeConfig.FiveStageInfo.GetFiveSBigStage(id);
    }
    #endregion

	private void LoadTalkMovie(Object ta)
	{
        TalkMovieConfig tmconfig = ta as TalkMovieConfig;
        // Only movies with a unique ID and at least one chat line are stored, so GetTalkMovieRD
        // can index the list without an empty-list problem.
        for (int i = 0; i < tmconfig.talkMovieList.Count; i++)
        {
            List<TalkChat> tList = tmconfig.talkMovieList[i].chatList;
            // The first movie with an ID wins; later duplicates are logged and skipped.
            if (talkMovieList.ContainsKey(tmconfig.talkMovieList[i].ID))
            {
                if (LOG.LogError)
                {
                    Debug.LogError("小电影ID重复：" + tmconfig.talkMovieList[i].ID);
                }
                continue;
            }

            // A movie with no chat lines is logged and left out, so HasThisTalkMovie reports false
            // for it.
            if (tList.Count == 0)
            {
                if (LOG.LogError)
                {
                    Debug.LogError("小电影ID：" + tmconfig.talkMovieList[i].ID + "没有对白");
                }
                continue;
            }

            talkMovieList.Add(tmconfig.talkMovieList[i].ID, tList);
        }       
	}

    public List<TalkChat> GetTalkMovie(int id)
    {
        if (talkMovieList.ContainsKey(id))
        {
            return talkMovieList[id];
        }

        if (LOG.LogError)
        {
            Debug.LogError("Not find TalkMovie by id:" + id.ToString());
        }
        return null;
    }

    public bool HasThisTalkMovie(int id)
    {
        return talkMovieList.ContainsKey(id);
    }

    public int GetTalkMovieRD(int id)
    {
        if (talkMovieList.ContainsKey(id))
        {
            int i = talkMovieList[id].Count;

            if (i > 0)
            {
                // Random.Range with int bounds excludes the maximum, so this picks a line from 0
                // to i-1 and returns its text ID.
                return talkMovieList[id][Random.Range(0, i)].stringID;
            }
        }

        if (LOG.LogError)
        {
            Debug.LogError("Not find TalkMovie by id:" + id.ToString());
        }
        return 0;
    }

	private void Load_Language(Object[] oo)
    {
        // languageCount is the completion target that OnLanguageLoadEnd compares its running
        // tempNum against.
        languageCount = oo.Length;

        for (int i = 0; i < oo.Length; i++)
        {
            // Entries that are not Language assets arrive as null but still count towards
            // completion.
            OnLanguageLoadEnd(oo[i] as Language);
        }

        unity3dCount++;

        // After a restart, the labels already on screen are refreshed to the newly loaded text,
        // and the flag is cleared so this happens once.
        if (UICheckData.IsReStart)
        {
            UnitySingleton<UIManager>.Instance.RefreshAllUILabelLocation();
            UICheckData.IsReStart = false; 
        } 
    }

    void OnLanguageLoadEnd(Language language)
    {
        if (language != null && language.tiplist.Count != 0)
        {
            for (int i = 0; i < language.tiplist.Count; i++)
            {
                // The first pack to define an id wins; later duplicates are logged and skipped.
                if (LanguageData.ContainsKey(language.tiplist[i].id))
                {
                    if (LOG.LogError)
                    {
                        Debug.LogError("语言包ID重复 id:" + language.tiplist[i].id);
                    }
                    continue;
                }

                LanguageData.Add(language.tiplist[i].id, language.tiplist[i].str);
            }
        }
        
        language = null;
        
        tempNum++;
        
        // Only the pack that brings tempNum up to languageCount triggers font preparation and the
        // common UI load, so both need every pack to have arrived.
        if (tempNum == languageCount )
        {
            PrepareString();
            UnitySingleton<UIManager>.Instance.LoadCommonUI();
        }
    }

    public void PrepareString()
    {
        // Concatenates language text in dictionary enumeration order so the dynamic font can
        // prepare its characters. The 65000 only sets the builder's initial capacity.
        StringBuilder str = new StringBuilder(65000);
        int index = 0;
        foreach (var oo in LanguageData.Values)
        {
            index += oo.Length;
            // Stops before the first string that would take the running length past 75000. With
            // lengths 50000, 20000 and 10000, the first two are appended (70000) and the third
            // gives 80000 and ends the loop.
            if (index > 75000)
            {
                break;
            }
            str.Append(oo);
        }

        NGUIText.Prepare(str.ToString());
        if (LOG.Log)
        {
            Debug.Log("动态字体初始化成功.");
        }
    }

    public string Format(int id, params object[] para)
    {
        if (LanguageData.ContainsKey(id))
        {
            // Formats the raw stored text. Unlike GetString, no '@' truncation, line-break
            // conversion or special substitution is applied.
            return string.Format(LanguageData[id], para);
        }
        else
        {
            if(LOG.LogError)
            {
                Debug.LogError("Not find this id string "+id);
            }
        }
        return string.Empty;
    }

    #region MyRegion
   

    public List<int> GetStringListByID(int minID,int maxID)
    {
        List<int> list = new List<int>();
        // Both bounds are inclusive: with minID 100, maxID 105 and only 101 and 103 defined, the
        // result is [101, 103]. A minID above maxID gives an empty list.
        for (int i = minID; i <= maxID; i++)
        {
            if (LanguageData.ContainsKey(i))
            {
                list.Add(i);
            }
        }
        return list;
    }

    #endregion

    #region 读取表情


    public string GetString(int id)
    {
        if (LanguageData.ContainsKey(id))
        {
            string str = LanguageData[id];
            // Everything from the first '@' to the end is dropped, so "Text@extra" becomes "Text".
            if (str.IndexOf("@") != -1)
            {
                int index = str.IndexOf("@");
                str = str.Remove(index, str.Length - index);
            }
            if (str.IndexOf(@"\n") != -1)
            {
                // The literal two-character sequence backslash-n becomes a real newline through a
                // ^ marker, so a ^ already in the text also turns into a line break. For example,
                // "A\nB" written literally yields A, a newline, then B.
                str = str.Replace(@"\n", "^");
                string[] st = str.Split('^');
                str = string.Empty;
                for (int i = 0; i < st.Length; i++)
                {
                    if (i != st.Length - 1)
                    {
                        str += st[i] + "\n";
                    }
                    else
                    {
                        str += st[i];
                    }
                }
            }
            str = DoSpecialString1(id, str);
            return str;
        }
		else
	    {
		    // Id 0 returns an empty string without logging.
		    if (id != 0)
		    {
				if (LOG.LogError)
				{
					Debug.LogError("Not find this id string " + id.ToString());
				}
		    }
	    }
        return string.Empty;
    }

    /// <summary>
    /// 仙界尊重老人
    /// </summary>
    /// <param name="id"></param>
    /// <param name="str"></param>
    /// <returns></returns>
    string DoSpecialString1(int id, string str)
    {
        // Applies only when a main player exists and the id is in specialString1.id_list; any
        // other text is returned unformatted.
        if (UnitySingleton<PlayerManager>.Instance == null)
        {
            return str;
        }
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return str;
        }
        int index = -1;
        for (int i = 0; i < OtherSetting.specialString1.id_list.Count; i++)
        {
            if (id == OtherSetting.specialString1.id_list[i])
            {
                index = i;
                break;
            }
        }
        if (index == -1)
        {
            return str;
        }
        string strFinal = string.Empty;
        // Occupations 1, 2 and 3 select elder 14, 45 and 76; any other occupation keeps 14.
        int elderID = 14;
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation == 1)
        {
            elderID = 14;
        }
        else if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation == 2)
        {
            elderID = 45;
        }
        else if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation == 3)
        {
            elderID = 76;
        }
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetElderIsOpen(elderID))
        {
            int baseValue = OtherSetting.specialString1.base_list[index];
            int mLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;
            // Picks the first lv_list entry above the player's level, or the last entry when none
            // is above it. With base 500, lv_list [30, 60], lv_value_list [10000, 20000] and level
            // 45, the second entry is chosen and 20000 * 500 / 10000 = 1000 is formatted into text
            // 510013.
            index = OtherSetting.specialString1.lv_list.Count - 1;
            for (int i = 0; i < OtherSetting.specialString1.lv_list.Count; i++)
            {
                if (mLv < OtherSetting.specialString1.lv_list[i])
                {
                    index = i;
                    break;
                }
            }
            strFinal = string.Format(GetString(510013), (int)(OtherSetting.specialString1.lv_value_list[index] * baseValue / 10000.0f));
        }

        // Listed texts always pass through string.Format. When the elder is not open, {0} is
        // filled with an empty string.
        return string.Format(str, strFinal);
    }

    public string GetOrgString(int id)
    {
        if (LanguageData.ContainsKey(id))
        {
            // Returns the stored text exactly as loaded, with none of GetString's processing.
            return LanguageData[id];
        }
        return string.Empty;
    }

    public string GetStringFormat(int id,string strReplay)
    {
        if (id == 0)
            return string.Empty;
        string str = GetString(id);
        if (string.IsNullOrEmpty(strReplay))
            return str;
        // Arguments are separated by the full-width comma '，', so "3，5" fills {0} with 3 and {1}
        // with 5.
        string[] sReplay = strReplay.Split('，');
        if (sReplay.Length < 1)
            return str;
        str = string.Format(str, sReplay);
        return str;
    }

    string IManager.GetString(int id)
    {
        // The explicit IManager implementation forwards to the public overload, so both paths
        // share the same processing.
        return GetString(id);
    }


    public string GetString(int id, params string[] newstr)
    {
        string str = string.Empty;

        // With no arguments the result is an empty string, not the plain text; use GetString(id)
        // for that.
        if (id == 0 || newstr == null || newstr.Length == 0)
        {
            return str;
        }
        int index = 0;
        str = GetString(id);
        for (int i = 0; i < newstr.Length; i++)
        {
            // Each argument fills the next '%' from the start of the string. A '%' followed by any
            // other letter is left unchanged and found again for every later argument, so those
            // arguments have no effect.
            index = str.IndexOf('%');
            if (index != -1)
            {
                int nid;
                char ll = str[index + 1];

                if (ll.Equals('s'))
                {
                    // %s inserts the argument text after Helper.TrimEnd.
                    str = str.Remove(index, 2);
                    str = str.Insert(index, Helper.TrimEnd(newstr[i]));
                }
                else if (str[index + 1].Equals('d'))
                {
                    str = str.Remove(index, 2);
                    nid = 0;
                    // %d treats the argument as a language id and inserts that text. A non-numeric
                    // argument removes the placeholder and inserts nothing.
                    if (int.TryParse(newstr[i], out nid))
                    {
                        str = str.Insert(index, GetString(nid));
                    }
                    else if (LOG.LogError)
                    {
                        Debug.LogError("Tips Get Error ");
                    }
                }
                else if (str[index + 1].Equals('g'))
                {
                    str = str.Remove(index, 2);
                    if (newstr[i] != null)
                    {
                        // %g inserts the goods name that GoodsManager returns for the argument.
                        str = str.Insert(index, UnitySingleton<GoodsManager>.Instance.GetGoodsName(newstr[i], true));
                    }
                    else if (LOG.LogError)
                    {
                        Debug.LogError("Tips Get Error ");
                    }
                }
            }
        }
        return str;
    }

    public string GetString(int id,string str)
    {
        if (id == 0)
        {
            // Id 0 returns the given text itself as the result.
            return str;
        }
        else if (str.Equals(string.Empty))
        {
            return GetString(id);
        }
       
        // Arguments are separated by the ideographic space U+3000 and fed to the '%' placeholder
        // overload.
        return GetString(id, str.Split('\u3000'));
    }
    #endregion

    #region 玩家角色LV_EXP读取信息
    private void LoadRoleLVRead(Object ta)
    {
        CharacterExpConfig Expconfig = ta as CharacterExpConfig;
        for (int i = 0; i < Expconfig.Levels.Count; i++)
        {
            // Both tables are keyed by the configured LEVEL: one holds Experience and the other
            // RExperience.
            RolelV.Add(Expconfig.Levels[i].LEVEL, Expconfig.Levels[i].Experience);
            RoleExp.Add(Expconfig.Levels[i].LEVEL, Expconfig.Levels[i].RExperience);
        }
    }
    #endregion
    #region 链接表
    void OnLoadLinkInfo(UnityEngine.Object text)
    {
        links_info = text as XMLLinkConfig;
    }

    public LinkConfig GetLinkInfoById(int id)
    {
        // Returns the first link with this ID, or null without logging.
        for(int i = 0;i < links_info._links.Count;i++)
        {
            if(id == links_info._links[i].ID)
            {
                return links_info._links[i];
            }
        }

        return null;
    }

    public int GetLinkLanID(int id)
    {
        for (int i = 0; i < links_info._links.Count; i++)
        {
            if (id == links_info._links[i].ID)
            {
                // An unknown link logs and returns language id 0.
                return links_info._links[i].LanguageID;
            }
        }
        if (LOG.LogError)
        {
            Debug.LogError("not found this link id " + id.ToString());
        }
        return 0;
    }

    public bool Link_Click(int id)
    {
        for (int i = 0; i < links_info._links.Count; i++)
        {
            if (id == links_info._links[i].ID)
            {
               // Runs the link's navigation action and returns its result; an unknown link logs
               // and returns false.
               return links_info._links[i].goWay.GoWay(0,null);
            }
        }
        if (LOG.LogError)
        {
            Debug.LogError("not found this link id " + id.ToString());
        }
        return false;
    }


    #endregion

    void OnMineConfigLoad(Object text)
    {
        mineConfig = text as MineConfig;
    }

    #region 活动表

    public BKActiveList GetListByActiveID(int id)
    {
        // Returns null when the config is not loaded yet as well as when no activity has this id.
        if (mineConfig == null)
        {
            return null;
        }

        for (int i = 0; i < mineConfig.bkList.Count; i++)
        {
            if (mineConfig.bkList[i].id == id)
            {
                return mineConfig.bkList[i];
            }
        }
        return null;
    }

    #endregion
}
