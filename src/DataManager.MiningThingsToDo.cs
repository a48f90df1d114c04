/*
 * Keeps client-side state for several game features on the shared DataManager. It parses the
 * mining activity snapshot from a binary server payload and keeps it current from refresh, stage
 * and reward messages. It answers lookups against the misc config (grand fund, trade war, pray
 * costs, package unlock, crystal dial, magic rewards), which OnMiscConfigRead stores, so that
 * handler has to run before any of them. It also picks a recommended auto-fight map and spot from
 * the player's level and defence, and keeps the "things to do" list. It raises bottom-right tips
 * whose type numbers are the keys that DisposClickBRTip switches on when a tip is clicked.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using System.Xml.Serialization;

public partial class DataManager : UnitySingleton<DataManager>,IManager
{
    /// <summary>
    /// Reads the payload strictly in sequence, so the field order here must match the server
    /// layout. The layout is an activity count, then five ints per activity (id, final value, total
    /// point, per count, current value), then an award count. Each award has a need count, a state,
    /// a goods count and that many index/number pairs. The total point count comes last. Both lists
    /// are cleared and refilled in place, so any list reference a caller already holds sees the new
    /// contents.
    /// </summary>
    public void DeserializeMineInfo(byte[] data)
    {
        BinarySerializer serializer = new BinarySerializer(data, 0);
        int mActCount = serializer.ReadInt();
        mineActList.Clear();
        for (int i = 0; i < mActCount; i++)
        {
            MineServerActiveList mSVL = new MineServerActiveList();
            mSVL.nActID = serializer.ReadInt();
            mSVL.nFinalVal = serializer.ReadInt();
            mSVL.nTotalPoint = serializer.ReadInt();
            mSVL.nPerCount = serializer.ReadInt();
            mSVL.nCurVal = serializer.ReadInt();

            // The step size is nFinalVal / nPerCount in integer division, and curSWVal is the
            // number of whole steps done, clamped to 0..nPerCount. Example: final 100 and per 5
            // give a step of 20. Current 45 gives 45/20 = 2, current 130 gives 6, clamped to 5,
            // and current 10 gives 0.
            if (mSVL.nCurVal / (mSVL.nFinalVal / mSVL.nPerCount) < 1)
                mSVL.curSWVal = 0;
            else if (mSVL.nCurVal / (mSVL.nFinalVal / mSVL.nPerCount) > mSVL.nPerCount)
                mSVL.curSWVal = mSVL.nPerCount;
            else
                mSVL.curSWVal = mSVL.nCurVal / (mSVL.nFinalVal / mSVL.nPerCount);

            // curShowVal is the progress inside the current step. With a step of 20: current 10
            // shows 10, current 45 shows 45 % 20 = 5, and current 40 shows 0. A current value at
            // or above the final value shows a full step (20).
            if (mSVL.nCurVal < mSVL.nFinalVal)
            {
                if (mSVL.nCurVal < mSVL.nFinalVal / mSVL.nPerCount)
                    mSVL.curShowVal = mSVL.nCurVal;
                else if (mSVL.nCurVal % (mSVL.nFinalVal / mSVL.nPerCount) == 0)
                    mSVL.curShowVal = 0;
                else
                    mSVL.curShowVal = mSVL.nCurVal % (mSVL.nFinalVal / mSVL.nPerCount);
            }
            else
                mSVL.curShowVal = mSVL.nFinalVal / mSVL.nPerCount;
            mineActList.Add(mSVL);
        }

        int mAwardCount = serializer.ReadInt();
        mineAwardList.Clear();
        for (int i = 0; i < mAwardCount; i++)
        {
            MineServerAwardList sMAL = new MineServerAwardList();
            sMAL.nNeedCount = serializer.ReadInt();
            sMAL.nState = serializer.ReadInt();
            sMAL.goodsCount = serializer.ReadInt();
            sMAL.mineSeverGoods.Clear();
            for (int j = 0; j < sMAL.goodsCount; j++)
            {
                ServerShowGood item = new ServerShowGood();
                item.nGoodsIndex = serializer.ReadInt();
                item.nGoodsNum = serializer.ReadInt();
                sMAL.mineSeverGoods.Add(item);
            }
            mineAwardList.Add(sMAL);
        }

        // The total point count trails the award section, so it is read only after every award's
        // goods have been consumed.
        CurAllPoint = serializer.ReadInt();
    }

    /// <summary>
    /// Updates each activity whose id matches, using the same step rules as DeserializeMineInfo.
    /// The progress part here has no at-or-above-final branch: with a step of 20, a current value
    /// of 100 gives curShowVal 0 here but 20 after deserializing. When no id matches, only
    /// CurAllPoint changes.
    /// </summary>
    public void SetRefrshMineActInfo(MSGS2C_MINE_VAR_REFRESH msg)
    {
        for (int i = 0; i < mineActList.Count; i++)
        {
            if (mineActList[i].nActID == msg.nMineID)
            {
                mineActList[i].nCurVal = msg.nMineVal;

                if (mineActList[i].nCurVal / (mineActList[i].nFinalVal / mineActList[i].nPerCount) < 1)
                    mineActList[i].curSWVal = 0;
                else if (mineActList[i].nCurVal / (mineActList[i].nFinalVal / mineActList[i].nPerCount) > mineActList[i].nPerCount)
                    mineActList[i].curSWVal = mineActList[i].nPerCount;
                else
                    mineActList[i].curSWVal = mineActList[i].nCurVal / (mineActList[i].nFinalVal / mineActList[i].nPerCount);

                if (mineActList[i].nCurVal < mineActList[i].nFinalVal / mineActList[i].nPerCount)
                    mineActList[i].curShowVal = mineActList[i].nCurVal;
                else if (mineActList[i].nCurVal % (mineActList[i].nFinalVal / mineActList[i].nPerCount) == 0)
                    mineActList[i].curShowVal = 0;
                else
                    mineActList[i].curShowVal = mineActList[i].nCurVal % (mineActList[i].nFinalVal / mineActList[i].nPerCount);
            }
        }
        CurAllPoint = msg.nCurPoint;
    }

    /// <summary>
    /// Resets all mining state, so later lookups find no activities or awards until the next
    /// DeserializeMineInfo.
    /// </summary>
    public void SetMineClearInfo()
    {
        CurAllPoint = 0;
        mineActList.Clear();
        mineAwardList.Clear();
    }

    /// <summary>
    /// Returns the first award whose threshold equals needP, as the live list entry, so changing it
    /// changes the shared state. Returns null when none matches.
    /// </summary>
    public MineServerAwardList GetOneMineAwardInfo(int needP)
    {
        for (int i = 0; i < mineAwardList.Count; i++)
        {
            if (mineAwardList[i].nNeedCount == needP)
            {
                return mineAwardList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Sets nState to 2 on every award whose threshold equals the message goal, not only the first.
    /// SetMineAwardIsCanGet below uses 1 with the same matching.
    /// </summary>
    public void SetMineAwardIsGet(MSGS2C_MINE_REWARD msg)
    {
        for (int i = 0; i < mineAwardList.Count; i++)
        {
            if (mineAwardList[i].nNeedCount == msg.nGoal)
            {
                mineAwardList[i].nState = 2;
            }
        }
    }

    public void SetMineAwardIsCanGet(MSGS2C_MINE_STAGE_REACH msg)
    {
        for (int i = 0; i < mineAwardList.Count; i++)
        {
            if (mineAwardList[i].nNeedCount == msg.nGoal)
            {
                mineAwardList[i].nState = 1;
            }
        }
    }

    /// <summary>
    /// Hands out the live list rather than a copy; DeserializeMineInfo and SetMineClearInfo clear
    /// it in place.
    /// </summary>
    public List<MineServerAwardList> GetMineAwaredList()
    {
        return mineAwardList;
    }

    /// <summary>
    /// Stores the config and copies its sub-sections into fields. _SetMMapDic then builds the
    /// monster-map dictionary and sorts monsterMIList, and the auto-fight searches below depend on
    /// that ordering.
    /// </summary>
    void OnMiscConfigRead(UnityEngine.Object text)
    {
        miscConfig = text as MiscConfig;
        createRoleOccInfo = miscConfig.crInfo;

        pakageC = miscConfig.packageC;
        shopTagConfig = miscConfig.myShopT;
        GameCanDoList = miscConfig.candoList;
        _SetMMapDic();
    }

    /// <summary>
    /// The ratio drops by ReduceRatio for each level above MinLv and is applied in millionths of
    /// the next level's exp. Example: Ratio 50000, MinLv 40, ReduceRatio 1000 and level 45 give
    /// 45000. A next-level need of 2,000,000 then gives 2,000,000 × 45000 / 1,000,000 = 90000.
    /// Returns "0" when no calc entry covers the level.
    /// </summary>
    public string GetExpPrayExp()
    {
        int nLV = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;
        PrayExpCalc pec = miscConfig.WPI.GetExpCalcInfo(nLV);
        if (pec == null)
        {
            return "0";
        }
        ulong nextLVNeedExp = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetNextLvNeedExp();
        uint nCalR = pec.Ratio - (uint)(nLV - pec.MinLv) * pec.ReduceRatio;
        ulong nPrayExp = nextLVNeedExp * nCalR;
        return (nPrayExp / 1000000ul).ToString();
    }

    public bool BuffIsNoWar(int bID)
    {
        for (int i = 0; i < miscConfig.NoWarBuffList.Count; i++)
        {
            if (miscConfig.NoWarBuffList[i].ID == bID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the quest type of the first entry with the group id, or 0 when none has it.
    /// </summary>
    public int GetQuestTypeByGID(int gID)
    {
        for (int i = 0; i < miscConfig.questSInfo.Count; i++)
        {
            if (miscConfig.questSInfo[i].GruopID == gID)
            {
                return miscConfig.questSInfo[i].QuestType;
            }
        }
        return 0;
    }

    /// <summary>
    /// Records the coupons taken at a fund level. It overwrites an existing record for that level
    /// or appends a new one, so each level keeps at most one record through this path. It does
    /// nothing before serverGrandInfo exists.
    /// </summary>
    public void GrandFundIsGet(int Level, int Gem)
    {
        if (serverGrandInfo == null)
        {
            return;
        }
        for (int i = 0; i < serverGrandInfo.serverData.Count; i++)
        {
            if (serverGrandInfo.serverData[i].level == Level)
            {
                serverGrandInfo.serverData[i].coupons = Gem;
                return;
            }
        }
        serverGrandInfo.serverData.Add(new ServerGrandFund(Level, Gem));
    }

    public void GrandFundBuy(int Gem)
    {
        if (serverGrandInfo == null)
        {
            return;
        }
        serverGrandInfo.nLvFundGem = Gem;
    }

    /// <summary>
    /// Yields 0 both when the level has no record and when no fund info has arrived.
    /// </summary>
    public int GetGrandFundGetedGemNum(int level)
    {
        if (serverGrandInfo == null)
        {
            return 0;
        }
        for (int i = 0; i < serverGrandInfo.serverData.Count; i++)
        {
            if (serverGrandInfo.serverData[i].level == level)
            {
                return serverGrandInfo.serverData[i].coupons;
            }
        }
        return 0;
    }

    public GrandFundInfo GetGrandFundInfoBytType(int type)
    {
        for (int i = 0; i < miscConfig.levelRecharge.Count; i++)
        {
            if (miscConfig.levelRecharge[i].type == type)
            {
                return miscConfig.levelRecharge[i];
            }
        }
        return null;
    }

    public GrandFundInfo GetGrandFundInfoBytGem(int gem)
    {
        for (int i = 0; i < miscConfig.levelRecharge.Count; i++)
        {
            if (miscConfig.levelRecharge[i].gemcost == gem)
            {
                return miscConfig.levelRecharge[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Falls back to type 1 when no tier costs the given gem amount, unlike the two lookups above,
    /// which return null.
    /// </summary>
    public int GetGrandFundTypeBytGEM(int gem)
    {
        for (int i = 0; i < miscConfig.levelRecharge.Count; i++)
        {
            if (miscConfig.levelRecharge[i].gemcost == gem)
            {
                return miscConfig.levelRecharge[i].type;
            }
        }
        return 1;
    }

    /// <summary>
    /// Builds a new list of every tier whose type is at least nowType, in config order.
    /// </summary>
    public List<GrandFundInfo> GetGrandFundListWithBuyType(int nowType)
    {
        List<GrandFundInfo> getGrandFundInfos = new List<GrandFundInfo>();
        for (int i = 0; i < miscConfig.levelRecharge.Count; i++)
        {
            if (miscConfig.levelRecharge[i].type >= nowType)
            {
                getGrandFundInfos.Add(miscConfig.levelRecharge[i]);
            }
        }
        return getGrandFundInfos;
    }

    /// <summary>
    /// Rebuilds the name-to-info dictionary. On a duplicate OrgName it logs an error, and the later
    /// entry replaces the earlier one. The list is sorted after the dictionary is filled, which
    /// does not affect the dictionary because it holds the same objects.
    /// </summary>
    void _SetMMapDic()
    {
        DicMonsterMInfo.Clear();
        for (int i = 0; i < miscConfig.monsterMIList.Count; i++)
        {
            if (DicMonsterMInfo.ContainsKey(miscConfig.monsterMIList[i].OrgName))
            {
                if (LOG.LogError)
                    Debug.LogError("有重复的地图怪物信息 " + miscConfig.monsterMIList[i].OrgName);
            }
            DicMonsterMInfo[miscConfig.monsterMIList[i].OrgName] = miscConfig.monsterMIList[i];
        }

        miscConfig.monsterMIList.Sort(SortMonsterMInfoList);
    }

    /// <summary>
    /// Orders by CommandDefense ascending, and on equal defence by CommandMinLevel ascending. Pairs
    /// equal in both keys get 1; the method never returns 0.
    /// </summary>
    int SortMonsterMInfoList(MonsterMInfo mA, MonsterMInfo mB)
    {
        if (mA.CommandDefense < mB.CommandDefense)
        {
            return -1;
        }
        else if (mA.CommandDefense == mB.CommandDefense)
        {
            return mA.CommandMinLevel >= mB.CommandMinLevel ? 1 : -1;
        }
        return 1;
    }

    /// <summary>
    /// Logs an error and returns null for names missing from the dictionary, including names from
    /// other tables looked up in GetPlayerCurrRecommendPos.
    /// </summary>
    public MonsterMInfo GetMonsterMapInfoByName(string strName)
    {
        if (DicMonsterMInfo.ContainsKey(strName))
        {
            return DicMonsterMInfo[strName];
        }
        if (LOG.LogError)
            Debug.LogError("没有找到怪物地图信息 " + strName);
        return null;
    }

    /// <summary>
    /// The defence score is defence × 1.15 + level × 2, truncated. Example: defence 1000 at level
    /// 50 gives 1150 + 100 = 1250. The loop walks the sorted list from the highest CommandDefense
    /// down and returns the first normal-map entry the player's level and score meet whose map is
    /// unlocked. That is the hardest qualifying entry. Returns an empty string when none qualifies.
    /// </summary>
    public string GetPlayerCommandAutoFightName()
    {
        int nPlayerLevel = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;
        ulong curFinalDefence = (ulong)(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightProperty((int)EFightingProperty.Property_defence) * 1.15f + nPlayerLevel * 2f);
        for (int i = miscConfig.monsterMIList.Count - 1; i >= 0; i--)
        {
            MonsterMInfo currMI = miscConfig.monsterMIList[i];
            if (currMI == null)
            {
                continue;
            }
            if (nPlayerLevel < currMI.CommandMinLevel)
            {
                continue;
            }
            if (currMI.bNormalMap == 0)
            {
                continue;
            }
            if (curFinalDefence >= (ulong)currMI.CommandDefense && MapIsUnlock(currMI.MapID))
            {
                return currMI.OrgName;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Applies the same filters and score as GetPlayerCommandAutoFightName but returns the map id,
    /// or 0 when none qualifies. The two must be changed together to stay consistent.
    /// </summary>
    public int GetPlayerCommandAutoFightMapID()
    {
        int nPlayerLevel = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;
        ulong curFinalDefence = (ulong)(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightProperty((int)EFightingProperty.Property_defence) * 1.15f + nPlayerLevel * 2f);
        for (int i = miscConfig.monsterMIList.Count - 1; i >= 0; i--)
        {
            MonsterMInfo currMI = miscConfig.monsterMIList[i];
            if (currMI == null)
            {
                continue;
            }
            if (currMI.bNormalMap == 0)
            {
                continue;
            }
            if (nPlayerLevel < currMI.CommandMinLevel)
            {
                continue;
            }
            if (curFinalDefence >= (ulong)currMI.CommandDefense && MapIsUnlock(currMI.MapID))
            {
                return currMI.MapID;
            }
        }
        return 0;
    }

    /// <summary>
    /// Takes the spots of the chosen auto-fight map and keeps the visible ones of monster type 0.
    /// It sorts them by level and scans from the highest level down. The first spot whose monster
    /// info passes the normal-map, level and defence checks is returned. Map unlock is not checked
    /// again because every spot is on the already chosen map.
    /// </summary>
    public string GetPlayerCurrRecommendPos()
    {
        List<MonsterDistribute> md = GetMapMonsterInfo(GetPlayerCommandAutoFightMapID());
        List<MonsterDistribute> newMD = new List<MonsterDistribute>();
        for (int i = 0; i < md.Count; i++)
        {
            if (!md[i].ShowInMap)
            {
                continue;
            }
            if (md[i].monstertype == 0)
            {
                newMD.Add(md[i]);
            }
        }
        if (newMD.Count <= 0)
        {
            return string.Empty;
        }
        newMD.Sort(SortPoint);
        int nPlayerLevel = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;
        ulong curFinalDefence = (ulong)(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightProperty((int)EFightingProperty.Property_defence) * 1.15f + nPlayerLevel * 2f);
        int nSelectIndx = -1;
        for (int i = newMD.Count - 1; i >= 0; i--)
        {
            MonsterMInfo mmi = GetMonsterMapInfoByName(newMD[i].orgname);
            if (mmi == null || mmi.bNormalMap == 0)
            {
                continue;
            }
            if (nPlayerLevel < mmi.CommandMinLevel)
            {
                continue;
            }
            if (curFinalDefence >= (ulong)mmi.CommandDefense)
            {
                // The index is stored plus one and read back minus one, so it names the same spot.
                // Example: spots at levels 10, 20 and 30 with the player qualifying only up to 20
                // stop at i = 1, store 2 and return newMD[1].
                nSelectIndx = i + 1;
                break;
            }
        }
        // nSelectIndx stays -1 when no spot qualifies, and then no spot is recommended.
        if (nSelectIndx < 0)
        {
            return string.Empty;
        }
        return newMD[nSelectIndx - 1].orgname;
    }

    /// <summary>
    /// Sorts spots by level ascending. List.Sort is not stable, so spots of equal level may end up
    /// in any order.
    /// </summary>
    int SortPoint(MonsterDistribute mdA, MonsterDistribute mdB)
    {
        if (mdA.level < mdB.level)
        {
            return -1;
        }
        else if (mdA.level == mdB.level)
        {
            return 0;
        }
        return 1;
    }

    /// <summary>
    /// A map missing from the scene table counts as unlocked. Otherwise the player must meet a
    /// positive UnLockLv and SpecialFunctionLimit must be non-zero. After that, an empty
    /// UnlockElder unlocks the map, and otherwise at least one listed elder must be open.
    /// </summary>
    bool MapIsUnlock(int mapID)
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return false;
        }
        MapRegion mr = SceneManager.GetMapInfoByID(mapID);
        if (mr == null)
        {
            return true;
        }
        if (mr.UnLockLv > 0 && UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < mr.UnLockLv)
        {
            return false;
        }
        if (mr.SpecialFunctionLimit == 0)
        {
            return false;
        }
        string unlockElder = mr.UnlockElder;
        if (!string.IsNullOrEmpty(unlockElder))
        {
            // The elder list is split on the full-width comma, so ASCII commas do not separate
            // entries. Entries that fail to parse become 0 and are skipped. Example: "3，7" unlocks
            // when elder 3 or elder 7 is open.
            string[] elders = unlockElder.Split(new char[] { '，' });
            if (elders.Length > 0)
            {
                for (int i = 0; i < elders.Length; i++)
                {
                    int elderID = 0;
                    int.TryParse(elders[i], out elderID);
                    if (elderID > 0 && UnitySingleton<PlayerManager>.Instance.MainPlayer.GetElderIsOpen(elderID))
                    {
                        return true;
                    }
                }
            }
        }
        else
        {
            return true;
        }
        return false;
    }

	/// <summary>
	/// Finds the property entry, then the occupation inside it. When the occupation is missing from
	/// one entry, it keeps scanning later entries with the same property id before returning null.
	/// </summary>
	public List<ProAddFormula> GetProAddInfoByOccProID(int Occ ,int PID)
    {
        for (int i = 0; i < miscConfig.proAList.Count; i++)
        {
            if (miscConfig.proAList[i].ProID == PID)
            {
                for (int j = 0; j < miscConfig.proAList[i].proOcc.Count; j++)
                {
                    if (miscConfig.proAList[i].proOcc[j].Occ == Occ)
                    {
                        return miscConfig.proAList[i].proOcc[j].ProAddFormulas;
                    }
                }
            }
        }
        return null;
    }

    public TradeWarBlwarkC GetTradeWarBlwarkInfoByPos(int index)
    {
        for (int i = 0; i < miscConfig.TradeWarInfo.blwarks.Count; i++)
        {
            if (miscConfig.TradeWarInfo.blwarks[i].Index == index)
            {
                return miscConfig.TradeWarInfo.blwarks[i];
            }
        }
        return null;
    }

    public string GetTradeWarBlwarkNameByPos(int index)
    {
        for (int i = 0; i < miscConfig.TradeWarInfo.blwarks.Count; i++)
        {
            if (miscConfig.TradeWarInfo.blwarks[i].Index == index)
            {
                return GetString(miscConfig.TradeWarInfo.blwarks[i].NameIndex);
            }
        }
        return string.Empty;
    }

    public TradeWarBlwarkC GetTradeWarOtherBlwarkByPos(int index)
    {
        for (int i = 0; i < miscConfig.TradeWarInfo.blwarksOther.Count; i++)
        {
            if (miscConfig.TradeWarInfo.blwarksOther[i].Index == index)
            {
                return miscConfig.TradeWarInfo.blwarksOther[i];
            }
        }
        return null;
    }

    public string GetTradeWarOtherBlwarkOrgName(int index)
    {
        for (int i = 0; i < miscConfig.TradeWarInfo.blwarksOther.Count; i++)
        {
            if (miscConfig.TradeWarInfo.blwarksOther[i].Index == index)
            {
                return miscConfig.TradeWarInfo.blwarksOther[i].OrgName;
            }
        }
        return string.Empty;
    }

    public int GetTradeWarLastTime()
    {
        return miscConfig.TradeWarInfo.ActiveLastTime;
    }

    public GoWayInfo GetTradeWarTokenGem()
    {
        return miscConfig.TradeWarInfo.shopGo;
    }

    public GoWayInfo GetTradeWarTokenQuest()
    {
        return miscConfig.TradeWarInfo.questGo;
    }

    /// <summary>
    /// Picks the first token tier whose inclusive range Mincount..Maxcount holds tokenNum, so 5
    /// matches a 1–5 tier. It formats the localized text with DescStr as its first argument.
    /// </summary>
    public string GetTradeWarTokenBuffString(int tokenNum)
    {
        for (int i = 0; i < miscConfig.TradeWarInfo.tokenInfo.Count; i++)
        {
            if (miscConfig.TradeWarInfo.tokenInfo[i].Mincount <= tokenNum && tokenNum <= miscConfig.TradeWarInfo.tokenInfo[i].Maxcount)
            {
                return string.Format(GetString(miscConfig.TradeWarInfo.tokenInfo[i].DescID),miscConfig.TradeWarInfo.tokenInfo[i].DescStr);
            }
        }
        return string.Empty;
    }

    public string GetTradeWarCampBuff(int type)
    {
        for (int i = 0; i < miscConfig.TradeWarInfo.campBuff.Count; i++)
        {
            if (miscConfig.TradeWarInfo.campBuff[i].type == type)
            {
                return string.Format(GetString(miscConfig.TradeWarInfo.campBuff[i].DescID), miscConfig.TradeWarInfo.campBuff[i].DescStr);
            }
        }
        return string.Empty;
    }

    public uint GetTradeWarRewardIndex()
    {
        return miscConfig.TradeWarInfo.RewardIndex;
    }

    public RoleTitleInfo GetTradeWarRewardTitleInfo()
    {
        // The title index is stored as uint and cast to int for the title lookup.
        return GetRoleTitleByID((int)miscConfig.TradeWarInfo.RewardTitelIndex);
    }

    /// <summary>
    /// Type 1 searches the gold costs and type 2 the exp costs by count. Any other type, or a count
    /// with no entry, yields a new default PrayCInfo, so callers get a non-null object either way.
    /// </summary>
    public PrayCInfo GetWelfarePrayCost(int type, int num)
    {
        if (type == 1)
        {
            for (int i = 0; i < miscConfig.WPI.golds.Count; i++)
            {
                if (miscConfig.WPI.golds[i].Num == num)
                {
                    return miscConfig.WPI.golds[i];
                }
            }
        }
        else if (type == 2)
        {
            for (int i = 0; i < miscConfig.WPI.exps.Count; i++)
            {
                if (miscConfig.WPI.exps[i].Num == num)
                {
                    return miscConfig.WPI.exps[i];
                }
            }
        }
        return new PrayCInfo();
    }

    public bool NowHaveSomthingCanDo()
    {
        return nowCanDoList.Count > 0;
    }

    public List<GameCanDoInfo> GetNowCanDoList()
    {
        return nowCanDoList;
    }

    /// <summary>
    /// Re-evaluates one config entry against the current list. The entry is added when it now
    /// qualifies and is absent, and removed when it no longer qualifies and is present. The list
    /// therefore holds each index at most once as long as it was built by SetNowCanDoList. The tip
    /// display is refreshed in every case that reaches the end.
    /// </summary>
    public void CheckOneThingCanDo(int thingID)
    {
        if (thingID <= 0)
            return;
        GameCanDoInfo gcii = new GameCanDoInfo();
        for (int i = 0; i < GameCanDoList.Count; i++)
        {
            if (thingID == GameCanDoList[i].Index)
            {
                gcii = GameCanDoList[i];
                break;
            }
        }
        if (gcii == null)
        {
            return;
        }
        bool nowIsRightType = _CheckThingCanDo(gcii);
        bool hasOne = false;
        for (int i = 0; i < nowCanDoList.Count; i++)
        {
            if (nowCanDoList[i].Index == gcii.Index)
            {
                hasOne = true;
                if (!nowIsRightType)
                {
                    nowCanDoList.RemoveAt(i);
                    break;
                }
            }
        }
        if (!hasOne)
        {
            if (nowIsRightType)
                nowCanDoList.Add(gcii);
        }
        UnitySingleton<UIManager>.Instance.ShowGameAtipShow();
    }

    public void UpdateMJExpFull()
    {
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_UNCHARTED)
        {
        }
    }

    /// <summary>
    /// Rebuilds the whole list in config order. Without a main player the list stays empty, and the
    /// tip display is not refreshed.
    /// </summary>
    public void SetNowCanDoList()
    {
        nowCanDoList.Clear();
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return;
        }
        Player mP = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        for (int i = 0; i < GameCanDoList.Count; i++)
        {
            if (_CheckThingCanDo(GameCanDoList[i]))
            {
                nowCanDoList.Add(GameCanDoList[i]);
            }
        }
        UnitySingleton<UIManager>.Instance.ShowGameAtipShow();
    }

    /// <summary>
    /// Checks in a fixed precedence. A non-zero FLimitID must pass first, and then the first
    /// non-zero id among ActiveID, RedDisposeID and SpecialDisposeID alone decides. An entry with
    /// none of these is false.
    /// </summary>
    private bool _CheckThingCanDo(GameCanDoInfo gcdi)
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return false;
        }
        if (gcdi.FLimitID != 0)
        {
            if (!FunctionCanUse(gcdi.FLimitID, false))
            {
                return false;
            }
        }
        if (gcdi.ActiveID != 0)
        {
            // The entry is under its limit while the count the player stores under EnterScrip is
            // below the activity's non-VIP maximum.
            bool isTimeLimit = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(gcdi.EnterScrip) < UnitySingleton<ActiveManager>.Instance.GetActiveMaxCountWithOutVip(gcdi.ActiveID);
            // Activities of special type 0 must be open. Other types must be in the preparation
            // state instead, and both kinds must also be under the limit.
            if (UnitySingleton<ActiveManager>.Instance.GetActiveSpecialType(gcdi.ActiveID) == 0)
            {
                if (!UnitySingleton<ActiveManager>.Instance.GetActiveIsOpen(gcdi.ActiveID))
                {
                    return false;
                }
                return isTimeLimit;
            }
            return isTimeLimit
                && UnitySingleton<ActiveManager>.Instance.GetActiveState(gcdi.ActiveID) == ACTIVE_TYPE.ACT_InPrepare;
        }
        if (gcdi.RedDisposeID != 0)
        {
            return GetSystemsRedTip(gcdi.RedDisposeID);
        }
        if (gcdi.SpecialDisposeID != 0)
        {
            return GetGameCanDoSpecial(gcdi.SpecialDisposeID);
        }
        return false;
    }

    public bool GetGameCanDoSpecial(int spID)
    {
        return false;
    }

    /// <summary>
    /// Maps each red-tip id to the flag of its system. Any id outside 1–9 yields false.
    /// </summary>
    public bool GetSystemsRedTip(int redID)
    {
        switch (redID)
        {
            case 1:
                return UIElderScrolls.bRed;
            case 2:
                return UIUpgrade.RedTip;
            case 3:
                return UIRideSystem.HaveRedTip;
            case 4:
                return UnitySingleton<PlayerManager>.Instance.MainPlayer.SurplusPropPoint >= 30; //属性点
            case 5:
                return TradeManager.SkillRedTip;
            case 6:
                return UIMedal.HaveRedTip;
            case 7:
                return UIKnight.HaveRedTip;
            case 8:
                return UIGenieUp.HaveRedTip;
            case 9:
                return UILevelWelfare.HaveRedTip;
        }
        return false;
    }

    /// <summary>
    /// Runs every bottom-right tip check for the main player. It stops early when there is none.
    /// </summary>
    public void CheckAllSystemTip()
    {
        Player mP = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (mP == null)
        {
            return;
        }

        // The package-full tip is added or removed on each run, so it follows the current package
        // state.
        ShowPlayerPackageFull(mP.PackegIsFull(PackageTYPE.P_Normal));
        // The like and rating prompts open on the first map entry (FirstEnterScene sets NeedCheckTip): opened on the
        // region-enter reply, still in the login scene, they were closed again by EnterMap_Pre's CloseAllUI.
        if (mP.byLevel >= 39 && DataManager.AppConfig.FunctionCanUse((int)SystemOpenId.SId_FBThumbsUpReward) && mP.GetIntData("FBThumbsUpReward") == 0)
        {
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIFBDianZan);
        }
        else if (mP.byLevel >= 100 && DataManager.AppConfig.FunctionCanUse((int)SystemOpenId.SId_AppStoreEvaluateReward) && mP.GetIntData("AppstoreEvaluateReward") == 0)
        {
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIFiveStar);
        }
        // A stored offline auto-fight time under 3600 at level 60 or above raises tip type 5,
        // which opens the mall on tab 3 when clicked.
        if (mP.GetIntData("OFFLINEAF_TIME") < 3600 && mP.byLevel >= 60)
        {
            UnitySingleton<UIManager>.Instance.AddGTip_BR(5, "Goods_00068", 503001,150194, UnitySingleton<DataManager>.Instance.GetString(503002), DisposClickBRTip);
        }

        CheckSHOverdue(mP);
        // The VIP tip appears only when a VIP time was set, that time has passed, and the VIP
        // level is still above 0.
        if (mP.m_VipTime > 0 && mP.m_VipTime < Global.ServerTimeForSecond && mP.m_Vip > 0)
        {
            //设置为处于VIP关闭状态,提示红点
            UnitySingleton<UIManager>.Instance.AddGTip_BR(8, "Icon_0140", 503006, 150194, string.Empty, DisposClickBRTip);
        }

        // Function 22 gates both the return-activity tip and the timed-activity reminder.
        if (FunctionCanUse(22, false))
        {
            UIBackActive.CheckHaveRedTip();
            if (UIBackActive.HaveRedTip)
            {
                UnitySingleton<UIManager>.Instance.AddGTip_BR(6, "ziyuanzhaohui", 101802, 150194, string.Empty,DisposClickBRTip);
            }

            GetTimeActInfoRemind();
        }
        // At 84 or more items in that bag the type 14 tip is shown; below that, it is removed.
        ShowPlayerShenShouBagFull(UnitySingleton<PlayerManager>.Instance.MainPlayer.SSBagEquipList.Count >= 84);
    }

    /// <summary>
    /// Passes the boss id as the tip's special index, which the click handler reads to open that
    /// boss.
    /// </summary>
    public void ShowWorldBossTip(int bossID)
    {
        MyBossInfo mbi = GetMyBOSSInfo(bossID);
        if(mbi == null)
        {
            return;
        }
        string showTxt = GetString(mbi.NameIndex) + " " + "LV." + mbi.BossLv;
        UnitySingleton<UIManager>.Instance.AddGTip_BR(7, mbi.BossIconName, 503004,503005 , showTxt, DisposClickBRTip,bossID);
    }

    /// <summary>
    /// When nothing is in the fly slot, the player's overdue item is used instead. When the
    /// equipped item is no longer effective, that item is used. The goods id is passed as the tip's
    /// special index so a click can open the rebuy for it.
    /// </summary>
    void CheckSHOverdue(Player pMain)
    {
        Goods g = pMain.GetEquipment(EQUIP_POS.EPOS_FLY);
        if(g == null || !g.GoodsIsEffective)
        {
            if(g == null)
            {
                g = pMain.GetPlayerOverdueSH();
            }
            if(g != null)
            {
                GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(g.OrgName);
                if (gd != null)
                {
                    UnitySingleton<UIManager>.Instance.AddGTip_BR(4, gd.IconName, 503003, 150194, string.Empty, DisposClickBRTip, (Int32)g.ID);
                }
            }
        }
    }

    public void ShowGenieEatExp()
    {
        UnitySingleton<UIManager>.Instance.AddGTip_BR(12, "Icon_0123", 500137, 150194, string.Empty, DisposClickBRTip);
    }

    public void ShowPlayerPackageFull(bool bShowFull)
    {
        if(bShowFull)
        {
            UnitySingleton<UIManager>.Instance.AddGTip_BR(11, "beibao", 500123, 150194, string.Empty, DisposClickBRTip);
        }
        else
        {
            UnitySingleton<UIManager>.Instance.DelOneGTipBR(11);
        }
    }

    /// <summary>
    /// Round 1 uses one announcement text and every other round uses the second one.
    /// </summary>
    public void AddTradeBattleStarTip(int round)
    {
        if (round == 1)
        {
            UnitySingleton<UIManager>.Instance.AddGTip_BR(9, "gonghui", 501659, 501660, GetString(502105), DisposClickBRTip);
        }
        else
        {
            UnitySingleton<UIManager>.Instance.AddGTip_BR(9, "gonghui", 501659, 501660, GetString(502106), DisposClickBRTip);
        }
    }

    public void ShowPlayerShenShouBagFull(bool bShowFull)
    {
        if (bShowFull)
        {
            UnitySingleton<UIManager>.Instance.AddGTip_BR(14, "beibao", 900266, 150194, string.Empty, DisposClickBRTip);
        }
        else
        {
            UnitySingleton<UIManager>.Instance.DelOneGTipBR(14);
        }
    }

    /// <summary>
    /// Skips activities whose app function is off or whose button state is 3. It reminds about the
    /// first remaining one that wants tips and is in preparation, so at most one reminder is raised
    /// per call.
    /// </summary>
    public void GetTimeActInfoRemind()
    {
        List<ActiveInfo> actList = UnitySingleton<ActiveManager>.Instance.GetActiveListByDay(2);
        if (actList.Count == 0 || actList == null)
        {
            return;
        }
        for (int i = 0; i < actList.Count; i++)
        {
            if (actList[i].AppFID > 0 && !AppConfig.FunctionCanUse(actList[i].AppFID))
            {
                continue;
            }
            if (actList[i].btnState == 3)
            {
                continue;
            }
            if (actList[i].NeedTips == 1 && actList[i].ActiveState == ACTIVE_TYPE.ACT_InPrepare)
            {
                ShowTimeActiveRemind(actList[i]);
                break;
            }
        }
    }

    public void ShowTimeActiveRemind(ActiveInfo actInfo)
    {
        UnitySingleton<UIManager>.Instance.AddGTip_BR(13, actInfo.spriteName, actInfo.NameIndex, 191029, string.Empty, DisposClickBRTip, actInfo.ID);
    }
    /// <summary>
    /// Dispatches on the tip type. specialIndex carries the goods id for 4, the boss id for 7 and
    /// the activity id for 13. Types without a case do nothing.
    /// </summary>
    void DisposClickBRTip(GoodsTip_BR br)
    {
        switch (br.type)
        {
            case 4:
                Goods g = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerGoods(br.specialIndex);
                if (g != null)
                {
                    GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(g.OrgName);
                    if (gd != null)
                    {
                        // Rebuys through RebuyGIndex when it is set, otherwise through the item's
                        // own GoodIndex.
                        UIRebuyGood.OpenRebuy(g.ID, gd.RebuyGIndex == 0 ? gd.GoodIndex : gd.RebuyGIndex);
                    }
                }
                break;
            case 5:
                UIMall.wantOpenType = 3;
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIMall);
                break;
            case 6:
                UIGameActive.wanShowUI = UIGACITVE_TYPE.BACKSYSTEM;
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIGameActive);
                break;
            case 7:
                UIWorldBoss.WantShowBossID = br.specialIndex;
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIWorldBOSS);
                break;
            case 8:
                UIRechargeSyetem.wantOpenUI = UIRecSyetem_Type.VIP;
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRechargeSystem);
                break;
            case 9:
                UIMyTrade.wanShowUI = TradeUIType.TWar;
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITrade);
                break;
            case 11:
                UIRolePackage.wantShowUI = 1;
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRolePackage);
                break;
            case 12:
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIGenieEatNotice);
                break;
            case 13:
                int actID = br.specialIndex;
                ActiveInfo actInfo = UnitySingleton<ActiveManager>.Instance.GetActiveByID(actID);
                if (actInfo == null)
                {
                    return;
                }
                // Community activities need the player to belong to a trade; without one, a system
                // tip is shown instead of sending the player to the activity.
                if (actInfo.IsCommunity == 1 && UnitySingleton<TradeManager>.Instance.GetMainTradeID() == 0)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, GetString(199001));
                }
                else
                {
                    actInfo.goWay.GoWay();
                }
                break;
            case 14:
                // Opens the beast window on page 2 when curSSCZ is at least 1, otherwise on page
                // 1.
                if(UnitySingleton<PlayerManager>.Instance.MainPlayer.curSSCZ >= 1)
                {
                    UIShenShou.curShowType = 2;
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIshenshou);
                }
                else
                {
                    UIShenShou.curShowType = 1;
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIshenshou);
                }
                break;
        }
    }

    //仓库解锁参数
    public int GetUnlockSuffid()
    {
        return pakageC.stuffid;
    }
    /// <summary>
    /// unlockNum is the number of slots between the current maximum and the clicked slot. Example:
    /// a maximum of 40 and a click on 45 give 5. The cost comes from the package config for that
    /// same range.
    /// </summary>
    public int GetUnLockPackageCostGoodNum(PackageTYPE pt, int ClickPos,out int unlockNum)
    {
        int nowMax = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMaxPackageNum(pt);
        unlockNum = ClickPos - nowMax;
        return pakageC.GetCost(pt, nowMax, ClickPos);
    }

    public PackageVipInfo GetUnlockNextVipInfo(PackageTYPE pt)
    {
        return pakageC.GetNextVip(pt);
    }

    public CrystalDialInfo GetCrystalDialInfo(int dialNum)
    {
        for (int i = 0; i < miscConfig.cdc.cdiList.Count; i++)
        {
            if (miscConfig.cdc.cdiList[i].count == dialNum)
            {
                return miscConfig.cdc.cdiList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the final dial entry in config order, or null when the list is empty.
    /// </summary>
    public CrystalDialInfo GetCrystalDialLastInfo()
    {
        int n = miscConfig.cdc.cdiList.Count;
        if (n > 0)
        {
            return miscConfig.cdc.cdiList[n - 1];
        }
        return null;
    }

    /// <summary>
    /// Logs an error before returning null for an occupation with no create-role entry.
    /// </summary>
    public CreateRInfo GetCRoccInfo(int occ)
    {
        for (int i = 0; i < createRoleOccInfo.Count; i++)
        {
            if (createRoleOccInfo[i].occ == occ)
            {
                return createRoleOccInfo[i];
            }
        }
        if (LOG.LogError)
        {
            Debug.LogError("not find Occ Info by occ id:" + occ);
        }
        return null;
    }
    /// <summary>
    /// Returns the first reward group of the given type and logs an error when none exists.
    /// </summary>
    public List<MagicGoods> GetMagicReward(int type)
    {
        for (int i = 0; i < miscConfig.magicInfo.magicReward.Count; i++)
        {
            if(type ==  miscConfig.magicInfo.magicReward[i].type)
            {
                return miscConfig.magicInfo.magicReward[i].magicGoods;
            }
        }
        if (LOG.LogError)
        {
            Debug.LogError("未找到当前魔法门类型的奖励 type:" + type);
        }
        return null;
    }

    /// <summary>
    /// Returns the entry whose map id matches, or null when none does.
    /// </summary>
    public MiJingInfo GetMijingInfo(uint mapID)
    {
        for (int i = 0; i < miscConfig.mjInfos.Count; i++)
        {
            if(miscConfig.mjInfos[i].mapID == mapID)
            {
                return miscConfig.mjInfos[i];
            }
        }
        return null;
    }
}
