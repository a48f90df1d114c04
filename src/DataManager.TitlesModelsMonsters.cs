/*
 * Answers lookups over game configuration and server state for the DataManager singleton: shop
 * item prices, activity reward progress, role titles and knight bonuses, character model and head
 * ids, asset name tables, random character names, monster data, per-map monster spawns and map
 * teleport points. Load callbacks take loaded assets or byte arrays and fill the class's lists and
 * dictionaries, and the getters then read those tables. Lookups are linear scans where the first
 * match wins, or dictionary lookups. A miss gives 0, an empty string or null, and sometimes a log
 * line. Revelry reward and activity lists are built by DeserializeRevelryActive and then changed
 * in place by later server messages. Title flags are rebuilt from the main player by
 * UpdateTitleInfo before they are read.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System;

public partial class DataManager : UnitySingleton<DataManager>, IManager
{
    /// <summary>
    /// The four price and info lookups below all read noGoodConfig, so they depend on this having
    /// run with a NoGoodConfig asset; the as-cast gives null for any other object type.
    /// </summary>
    private void OnNoGoodConfigRead(UnityEngine.Object text)
    {
        noGoodConfig = text as NoGoodConfig;
    }
    /// <summary>
    /// 获取物品价格
    /// </summary>
    /// <param name="gindex"></param>
    /// <param name="price"></param>
    /// <returns></returns>
    public bool GetGoodPrice(int gindex,out uint price)
    {
        // Linear scan in list order: the first entry whose GoodIndex matches wins, so if an index
        // appears twice the earlier price is returned.
        for (int i = 0; i < noGoodConfig.nogoods.Count; i++)
        {
            if (noGoodConfig.nogoods[i].GoodIndex == gindex)
            {
                price = noGoodConfig.nogoods[i].Price;
                return true;
            }
        }

        // Price is set to 0 and false returned when the index is absent, so callers can tell a
        // missing item from a free one.
        price = 0;
        if (LOG.Log)
        {
            UnityEngine.Debug.LogError("NoGoodConfig 未找到该道具 index：" + gindex);
        }
        return false;
    }
    /// <summary>
    /// Matches on the GoodOrc name rather than the numeric index, and returns 0 for an unknown
    /// name. Unlike GetGoodPrice, a missing item therefore looks the same as a free one, and
    /// nothing is logged.
    /// </summary>
    public uint GetGoodGemPrice(string orcName)
    {
        for (int i = 0; i < noGoodConfig.nogoods.Count; i++)
        {
            // Only the first item with this name is used; a null GoodOrc in the config would throw
            // here.
            if (noGoodConfig.nogoods[i].GoodOrc.Equals(orcName))
            {
                return noGoodConfig.nogoods[i].Price;
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取物品信息
    /// </summary>
    /// <param name="orcName"></param>
    /// <returns></returns>
    public NoGoodInfo GetNoGoodInfo(string orcName)
    {
        // Returns the stored config entry for the first item whose GoodOrc equals orcName, or null
        // when none does. Callers must check for null before using it.
        for (int i = 0; i < noGoodConfig.nogoods.Count; i++)
        {
            if (noGoodConfig.nogoods[i].GoodOrc.Equals(orcName))
            {
                return noGoodConfig.nogoods[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 获取商品价格
    /// </summary>
    /// <param name="gIndex"></param>
    /// <returns></returns>
    public uint GetNoGoodPrice(int gIndex)
    {
        // Same index match as GetGoodPrice, but a miss quietly returns 0 with no log and no found
        // flag.
        for (int i = 0; i < noGoodConfig.nogoods.Count; i++)
        {
            if (noGoodConfig.nogoods[i].GoodIndex == gIndex)
            {
                return noGoodConfig.nogoods[i].Price;
            }
        }
        return 0;
    }
    /// <summary>
    /// 获取商品信息
    /// </summary>
    /// <param name="gIndex"></param>
    /// <returns></returns>
    public NoGoodInfo GetNoGoodInfo(int gIndex)
    {
        // Index-based counterpart of the name lookup above: it returns the first entry with this
        // GoodIndex, or null.
        for (int i = 0; i < noGoodConfig.nogoods.Count; i++)
        {
            if (noGoodConfig.nogoods[i].GoodIndex == gIndex)
            {
                return noGoodConfig.nogoods[i];
            }
        }
        return null;
    }
    #region//奖励活动基础信息
    public ActShowList GetActShowInfoByID(int aID)
    {        
        // The activity id is compared with each entry's sortIndex, not its list position, and the
        // first match is returned.
        for (int i = 0; i < miscConfig.actLists.Count; i++)
        {
            if (miscConfig.actLists[i].sortIndex == aID)
            {
                return miscConfig.actLists[i];
            }
        }
        return null;

    }
        
    public int GetGoldRoomConst(int count)
    {
        // Only an exact count match counts: with tiers for counts 1 and 5, a count of 3 finds
        // nothing and the cost is 0.
        for (int i = 0; i < miscConfig.goldRoomC.cdiList.Count; i++)
        {
            if (miscConfig.goldRoomC.cdiList[i].count == count)
            {
                return miscConfig.goldRoomC.cdiList[i].costbindgem;
            }
        }
        return 0;
    }
    #endregion

    //血包scriptID
    public BloodBtnScriptInfo FindBBScriptInfoByIndex(int index)
    {
        // Passes the lookup straight through to miscConfig.FindBBSInfoByIndex.
        return miscConfig.FindBBSInfoByIndex(index);
    }
    //服务器返回的切磋血瓶节点信息
    public  void    UpdataBloodDrop(MSGS2C_BLOOD_DROPSTAT msg)
    {
        // The list is cleared and refilled rather than appended to, so bloodDrop always holds
        // exactly the latest message's slots in server order. GetBloodDropDes relies on that order
        // to pick each slot's text id.
        bloodDrop.Clear();

        for (int i = 0; i < msg.bloodstat.Length; i++)
        {
            bloodDrop.Add(msg.bloodstat[i]);
        }
        UITopRight_Btn.bDropDes = true;
    }
    //切磋PVP血瓶结果描述
    public  string  GetBloodDropDes(out int count)
    {
        // Worked example: bloodDrop [2, 0, 1] skips slot 1 and gives count 3, with text made from
        // GetString(530052) formatted with 2, then a newline, then GetString(530054) formatted
        // with 1.
        int Sumcount = 0;
        string tipdes = string.Empty;
        for (int i = 0; i < bloodDrop.Count; i++)
        {
            if (bloodDrop[i] == 0)
            {
                continue;
            }
            if (!string.IsNullOrEmpty(tipdes))
            {
                tipdes += "\n";
            }
            Sumcount += bloodDrop[i];
            // Each slot i maps to its own text id starting at 530052, so slot order from the
            // server decides which message is used. Zero-count slots are skipped, and newlines go
            // only between non-empty lines.
            tipdes += string.Format(GetString(530052 + i), bloodDrop[i]);
        }
        // With an empty list or all-zero slots, count is 0 and the returned text is empty.
        count = Sumcount;
        return tipdes;

    }

    #region//活动反序列
    
    /// <summary>
    /// The field order here must match the server's byte layout exactly: start, end, total points,
    /// reward count, rewards, activity count, activities. Any mismatch shifts every later read.
    /// </summary>
    public void DeserializeRevelryActive(byte[] data)
    {
        // The serializer starts at offset 0 and each Read call moves past the value it returns.
        // The two time fields are read as unsigned, and the point total as signed.
        BinarySerializer bDeAct = new BinarySerializer(data, 0);
        nStartTime = bDeAct.ReadUInt();
        nEndTime = bDeAct.ReadUInt();
        nCurTotalPoint  = bDeAct.ReadInt();

        // A count of zero or less adds no rewards, but the reward list is still cleared, so any
        // earlier data is dropped.
        int nCount      = bDeAct.ReadInt();
        SerRewardList.Clear();
        for (int i = 0; i < nCount;++i )
        {
            RewardServerList reward = new RewardServerList();
            reward.nTargetPoint     = bDeAct.ReadInt();
            reward.isGet            = bDeAct.ReadInt();
            reward.serverGoods.Clear();

            // Each reward always carries exactly five goods entries, each an index and a count,
            // even when some are unused.
            for (int j = 0; j < 5;++j )
            {
                ServerShowGood g = new ServerShowGood();
                g.nGoodsIndex = (int)bDeAct.ReadUInt();
                g.nGoodsNum = (int)bDeAct.ReadUInt();
                reward.serverGoods.Add(g);
            }

            SerRewardList.Add(reward);
        }

        // The activity block follows straight after the last reward's goods. Each activity is four
        // ints read in the order type, nCurCount, nDayCount, nPerPoint.
        int nActivCount = bDeAct.ReadInt();
        SerActiveList.Clear();
        for (int i = 0; i < nActivCount;++i )
        {
            ActiveServerList activ  = new ActiveServerList();
            activ.type = bDeAct.ReadInt();
            activ.nCurCount = bDeAct.ReadInt();
            activ.nDayCount = bDeAct.ReadInt();
            activ.nPerPoint = bDeAct.ReadInt();
            SerActiveList.Add(activ);
        }
    }

    #endregion


    #region//接收服务器的Revelry活动命令

    /// <summary>
    /// Marks rewards as claimed by setting isGet to 1; SetRevelryClearAllData resets it to 0. A
    /// target point that is not in the list changes nothing.
    /// </summary>
    public void SetRewardIsGet(MSGS2C_MC_AQUEST_GETREWARD gMsg)
    {
        for (int i = 0; i < SerRewardList.Count;++i )
        {
            // Every reward with a matching target point is marked, not just the first.
            if (gMsg.nTargetPoint ==  SerRewardList[i].nTargetPoint)
            {
                SerRewardList[i].isGet = 1;
            }
        }
    }

    /// <summary>
    /// Only the current count of each activity whose type matches is overwritten; nCurTotalPoint is
    /// not touched here.
    /// </summary>
    public void SetTargetCountUpdate(MSGS2C_MC_AQUEST_TARGETCOUNTUPDATE udtMsg)
    {
        for (int i = 0; i < SerActiveList.Count; ++i)
        {
            if (udtMsg.nQuestType == SerActiveList[i].type)
            {
                SerActiveList[i].nCurCount = udtMsg.nCurCount;
            }
        }
    }
    #region//清闲活动状态
    /// <summary>
    /// Only points, claim flags and current counts are reset; the reward and activity lists
    /// themselves and their targets stay in place.
    /// </summary>
    public void SetRevelryClearAllData()
    {
        // Progress is zeroed but nStartTime and nEndTime keep their values.
        nCurTotalPoint = 0;
        for (int i = 0; i < SerRewardList.Count; ++i)
        {
            if (SerRewardList[i].isGet > 0)
            {
                SerRewardList[i].isGet = 0;
            }
        }

        for (int i = 0; i < SerActiveList.Count; ++i)
        {
            if (SerActiveList[i].nCurCount > 0)
            {
                SerActiveList[i].nCurCount = 0;
            }
        }
    }
    #endregion
    #endregion

    //获取某阶奖励的服务器数据
    public RewardServerList GetSRewardListByPoint(int targetP)
    {
        // The first reward with this target point is returned. The result is null before
        // DeserializeRevelryActive has filled the list, or when no tier matches.
        for (int i = 0; i < SerRewardList.Count;++i )
        {
            if (SerRewardList[i].nTargetPoint == targetP)
            {
                return SerRewardList[i];
            }
        }
        return null;
    }

    #region//根据ID得到条目信息
    public RevelryActiv GetReActInfosByID(int id)
    {
        // Searches the config-side activity entries, matching their type field against id. The
        // server-side state for the same type lives in SerActiveList.
        for (int i = 0; i < miscConfig.revelryA.Count;++i )
        {
            if (miscConfig.revelryA[i].type == id)
            {
                return miscConfig.revelryA[i];
            }
        }
        return null;
    }
    #endregion

    #region//获取称号

   

    public RankTitleServerInfo GetRankTitle(int type)
    {
        // The first title whose ranktype equals type is returned, or null when no entry matches.
        for (int i = 0; i < rankTitleList.Count; i++)
        {
            if (rankTitleList[i].ranktype == type)
            {
                return rankTitleList[i];
            }
        }
        return null;
    }
   

    private void RoleTitleRead(UnityEngine.Object text)
    {
        // knightInfoList takes the config's knight list itself, replacing any earlier list, while
        // titles are copied one by one into roleTitleIndex.
        XMLRoleTitleConfig titleConfig = text as XMLRoleTitleConfig;
        // roleTitleIndex is appended to, not cleared, so reading the config twice duplicates
        // titles.
        knightInfoList = titleConfig.knight;

        for (int i = 0; i < titleConfig.infoList.Count; i++)
        {
            roleTitleIndex.Add(titleConfig.infoList[i]);
        }
    }

    public string GetPlayerNameWithKnigt(string strName, int kID)
    {
        // Example: strName "Name" with kID 3 gives "Name·" followed by knight 3's text. If kID is
        // positive but unknown, GetKnightName returns empty and the result ends with the
        // separator.
        string playerName = strName;   
        if (kID > 0)
        {
            // A kID of 0 or less means no knight, and the name is returned unchanged.
            playerName =strName + "·" + GetKnightName(kID);
        }
     
        return  playerName ;
    }

    /// <summary>
    /// Derives the per-title flags from the main player: IsActivation and UseTime come from
    /// activationTitleList, IsCheck from UseTitleID and IsShow from ShowTitleID. Any code that
    /// reads these flags needs this to have run against the current player state.
    /// </summary>
    public void UpdateTitleInfo()
    {
        // Every title's flags are reset to 0 before being set, so titles no longer activated or
        // selected are cleared.
        Dictionary<int, uint> activationTitle = PlayerManager.Instance.MainPlayer.activationTitleList;

        for (int i = 0; i < roleTitleIndex.Count; i++)
        {
            roleTitleIndex[i].IsCheck = 0;
            roleTitleIndex[i].IsActivation = 0;
            roleTitleIndex[i].IsShow = 0;

            if (activationTitle.ContainsKey(roleTitleIndex[i].TitleID))
            {
                roleTitleIndex[i].IsActivation = 1;
                // UseTime is written only for activated titles. The reset above touches only the
                // three flags, so a title that is no longer activated keeps its last UseTime.
                roleTitleIndex[i].UseTime = activationTitle[roleTitleIndex[i].TitleID];

            }

            // The used and shown ids are checked separately, so one title can be both checked and
            // shown at once.
            if (roleTitleIndex[i].TitleID == (int)PlayerManager.Instance.MainPlayer.UseTitleID)
            {
                roleTitleIndex[i].IsCheck = 1;
            }

            if (roleTitleIndex[i].TitleID == (int)PlayerManager.Instance.MainPlayer.ShowTitleID)
            {
                roleTitleIndex[i].IsShow = 1;
            }
        }
    }

    /// <summary>
    /// Returns the first title's name, or empty for an unknown id, and logs nothing, unlike
    /// GetRoleTitleByID.
    /// </summary>
    public string GetTitleNameWithID(int tID)
    {
        for (int i = 0; i < roleTitleIndex.Count; i++)
        {
            if (roleTitleIndex[i].TitleID == tID)
            {
                return roleTitleIndex[i].Name;
            }
        }
        return string.Empty;
    }

    //获取称号的称谓
    public RoleTitleInfo GetRoleTitleByID(int tID)
    {
        for (int i = 0; i < roleTitleIndex.Count; i++)
        {
            if (roleTitleIndex[i].TitleID == tID)
            {
                return roleTitleIndex[i];
            }
        }

        // An id of 0 returns null silently, while any other unknown id is logged as an error.
        if (tID != 0)
        {
            Debug.LogError("RoleTitleInfo IS NULL " + tID);
        }
        return null;
    }
  //获取所有已激活的称号加成战斗力
    public int GetHaveTitleFightPower()
    {
        // UpdateTitleInfo runs first so IsActivation reflects the main player's current activated
        // titles before the sum.
        List<RoleTitleInfo> ActivationRoleTitle = new List<RoleTitleInfo>();
        UpdateTitleInfo();

        for (int i = 0; i < roleTitleIndex.Count; i++)
        {
            // GetRoleTitleByID looks up the same list entry again, so tInfo is never null here.
            RoleTitleInfo tInfo = GetRoleTitleByID(roleTitleIndex[i].TitleID);
            if (tInfo.IsActivation == 1)
            {
                ActivationRoleTitle.Add(roleTitleIndex[i]);
            }
        }

        if (ActivationRoleTitle != null)
        {
            // Example: two activated titles whose GetFightPower values are 50 and 30 give 80. With
            // no activated titles the loop does not run and 0 is returned.
            int fbAll = 0;
            for (int i = 0; i < ActivationRoleTitle.Count;i++)
            {                
                RoleTitleInfo tInfo = GetRoleTitleByID(ActivationRoleTitle[i].TitleID);
                fbAll += tInfo.GetFightPower();
            }
            return fbAll;
        }
        else
        {
            return 0;
        }
    }
    #endregion

    #region//获取骑士的信息


    public KnightInfo GetKnightInfo(int kID)
    {
        // Returns the first knight with this id, or null; GetKnightPower and
        // GetCheckPlayerKnightPower treat null as zero power.
        for (int i = 0; i < knightInfoList.Count;i++)
        {
            if (knightInfoList[i].KnightID == kID)
            {
                return knightInfoList[i];
            }
        }

        return null;
    }

    public string  GetKnightName(int kID)
    {
        for (int i = 0; i < knightInfoList.Count; i++)
        {
            if (knightInfoList[i].KnightID == kID)
            {
                // The display name comes from the string table through the knight's NameIndex; an
                // unknown knight id gives an empty string.
                return GetString(knightInfoList[i].NameIndex); 
            }
        }

        return string.Empty;

    }

    /// <summary>
    /// Each bonus in the knight's addList is turned into fight power by Helper for the main
    /// player's occupation, and the results are summed as floats.
    /// </summary>
    public int GetKnightPower()
    {
        KnightInfo kInfo = GetKnightInfo(PlayerManager.Instance.MainPlayer.KnightID);
        if (kInfo == null)
        {
            return 0;
        }

        float fightP = 0f;
        for (int i = 0; i < kInfo.addList.Count; i++)
        {
            fightP = fightP + Helper.Instance.GetFightPower(
                             Occupation.GetOccupationType(PlayerManager.Instance.MainPlayer.byOccupation),
                             kInfo.addList[i].Type,
                             kInfo.addList[i].Value,
                             false);
        }
        // The fractional sum is truncated toward zero, e.g. 12.7 gives 12.
        return (int)fightP;
    }

    /// <summary>
    /// Same sum as GetKnightPower, but the knight id and occupation are read from
    /// PlayerManager.Instance.CheckPlayer instead of MainPlayer.
    /// </summary>
    public int GetCheckPlayerKnightPower()
    {
        KnightInfo kInfo = GetKnightInfo(PlayerManager.Instance.CheckPlayer.KnightID);
        if (kInfo == null)
        {
            return 0;
        }

        float fightP = 0f;
        for (int i = 0; i < kInfo.addList.Count; i++)
        {
            fightP = fightP + Helper.Instance.GetFightPower(
                             Occupation.GetOccupationType(PlayerManager.Instance.CheckPlayer.byOccupation),
                             kInfo.addList[i].Type,
                             kInfo.addList[i].Value,
                             false);
        }
        return (int)fightP;
    }
    #endregion

    //model

    public int GetChaModelID(int sex, int occid, int equipType, bool bDefault = true)
    {

        //0 0 000
        int key = sex << 7 | occid << 5 | equipType;

        // The key packs equipType into bits 0–4, occid into bits 5–6 and sex into bit 7 and up.
        // For example sex 1, occid 2, equipType 3 gives 128 | 64 | 3 = 195. Keys stay distinct
        // only while equipType is below 32 and occid below 4. bDefault picks _default, otherwise
        // _max, and a missing key gives 0.
        if (ChaEquip.ContainsKey(key))
        {
            if (bDefault)
            {
                return ChaEquip[key]._default;
            }
            else
            {
                return ChaEquip[key]._max;
            }
        }
        else
        {
            return 0;
        }

    }
    /// <summary>
    /// 获取物品模型  返回对应物品的最右升级后的模型
    /// </summary>
    /// <param name="sex"></param>
    /// <param name="occ"></param>
    /// <param name="equipType"></param>
    /// <returns></returns>
    public int GetChaMaxModelID(int sex, int occ, int equipType, out int modelID)
    {
        // This overload returns the entry's _index and puts the _max model in modelID, while the
        // six-argument overload below returns _max. Callers must not mix up which value comes back
        // as the return and which as the out.
        int key = sex << 7 | occ << 5 | equipType;
        if (ChaEquip.ContainsKey(key))
        {
            modelID = ChaEquip[key]._max;
            return ChaEquip[key]._index;
        }
        modelID = 0;
        return 0;
    }
    /// <summary>
    /// 获取多少星的装备
    /// </summary>
    /// <param name="sex"></param>
    /// <param name="occ"></param>
    /// <param name="equipType"></param>
    /// <param name="goodsindex"></param>
    /// <param name="star_lv"></param>
    /// <param name="suit_lv"></param>
    /// <returns></returns>
    public int GetChaMaxModelID(int sex, int occ, int equipType, out int goodsindex, out int star_lv, out int suit_lv)
    {
        // All outputs are preset to 0, so a missing key leaves the star, suit and goods outputs at
        // 0 and returns 0.
        star_lv = 0;
        suit_lv = 0;
        goodsindex = 0;
        int key = sex << 7 | occ << 5 | equipType;
        if (ChaEquip.ContainsKey(key))
        {
            star_lv = ChaEquip[key].star_lv;
            suit_lv = ChaEquip[key].suit_lv;
            goodsindex = ChaEquip[key]._index;
            return ChaEquip[key]._max;
        }
        return 0;
    }
    
    public string GetChaName(int sex, int occid)
    {
        // The equip slot bits are left at zero here, so this key equals the base key written by
        // LoadLoadSetEnd, e.g. sex 1, occid 2 gives 192.
        int key = sex << 7 | occid << 5;

        if (ChaName.ContainsKey(key))
        {
            return ChaName[key];
        }
        else
        {
            if (LOG.LogError)
            {
                Debug.LogError("not found this mode sex-occid:" + sex + "-" + occid);
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Uses the same bit packing as GetChaModelID, with the head id in the low bits. It returns the
    /// stored head value, or 0 with an error log when the key is missing.
    /// </summary>
    public int GetHead(int sex, int occid, int head)
    {
        int key = sex << 7 | occid << 5 | head;

        if (ChaHeads.ContainsKey(key))
        {
            return ChaHeads[key];
        }
        else
        {
            if (LOG.LogError)
            {
                Debug.LogError("not found this mode sex-occid-head:" + sex + "-" + occid + "-" + head);
            }
            return 0;
        }
    }


    private void LoadLoadSetEnd(UnityEngine.Object text)
    {
        LoadSet set = text as LoadSet;

        // A null or wrong-type asset leaves every table untouched. Tables are added to rather than
        // cleared, so on a second run ModelSet skips and logs repeated ids while the Add calls
        // below throw.
        if (set != null)
        {
            for (int i = 0; i < set.ModelSet.Count; i++)
            {
                if (ModelSet.ContainsKey(set.ModelSet[i].ID))
                {
                    if (LOG.LogError)
                    {
                        Debug.LogError("Key Have Same In " + set.ModelSet[i].ID);
                    }
                }
                else
                {
                    ModelSet.Add(set.ModelSet[i].ID, set.ModelSet[i].Name);
                }

            }

            // Unlike ModelSet, these Add calls throw on a duplicate id, which stops the rest of
            // the load.
            for (int i = 0; i < set.IconSet.Count; i++)
            {
                IconSet.Add(set.IconSet[i].IconID, set.IconSet[i].IconName);
            }

            for (int i = 0; i < set.SoundSet.Count; i++)
            {
                SoundSet.Add(set.SoundSet[i].ID, set.SoundSet[i].Name);
            }

            for (int i = 0; i < set.RoleSoundSet.Count; i++)
            {
                // Indexer assignment, so a repeated SoundIndex keeps the last entry instead of
                // throwing.
                RoleSoundSet[set.RoleSoundSet[i].SoundIndex] = set.RoleSoundSet[i];
            }

            //map
            for (int i = 0; i < set.maps.Count; i++)
            {
                mapSet.Add(set.maps[i].ID, set.maps[i].Name);
            }

            //texture
            for (int i = 0; i < set.textures.Count; i++)
            {
                textureSet.Add(set.textures[i].ID, set.textures[i].Value);
            }

            //color
            for (int i = 0; i < set.ColorSet.Count; i++)
            {
                // Colour and currency entries are not stored in this class; each entry is handed
                // on to MyColor.Init or GameCurrency.SetCurrencyInfo.
                MyColor.Init(set.ColorSet[i].ID, set.ColorSet[i].Value);
            }

            //currency
            for (int i = 0; i < set.currencys.Count; i++)
            {
                GameCurrency.SetCurrencyInfo(set.currencys[i]);
            }

            // Character
            for (int j = 0; j < set.ChaSet.Count; j++)
            {
                // Base key for this sex and occupation; equip ids and head ids are OR-ed into the
                // low bits below, so they share the same key space as GetChaModelID and GetHead.
                // Later entries with the same key overwrite earlier ones.
                int key = set.ChaSet[j].Sex << 7 | set.ChaSet[j].OccID << 5;
                ChaName[key] = set.ChaSet[j].baseMode;

                for (int k = 0; k < set.ChaSet[j].Equips.Count; k++)
                {
                    // Example: sex 0, occupation 1 and equip id 4 give key 32 | 4 = 36, the same
                    // key GetChaModelID(0, 1, 4) builds.
                    ChaEquip[key | set.ChaSet[j].Equips[k]._id] = set.ChaSet[j].Equips[k];
                }

                for (int k = 0; k < set.ChaSet[j].Heads.Count; k++)
                {
                    ChaHeads[key | set.ChaSet[j].Heads[k].ID] = set.ChaSet[j].Heads[k].Value;
                }

            }
            
            // transferInfo and occEquipIcon keep the lists from the loaded set, so clearing the
            // local variable afterwards does not drop this data.
            this.transferInfo = set.transferInfo;

            //equip icon
            occEquipIcon = set.equipIcon;
        }


        set = null;

    }

    //get icon
    //职业， icon口， 装备icon
    public string GetOccEquipIcon(byte occ, int pos)
    {
        // An occupation may appear in several groups. If the first group lacks the slot, the
        // search goes on into later groups with the same occupation before logging a miss and
        // returning empty.
        for (int i = 0; i < occEquipIcon.Count; i++)
        {
            if (occEquipIcon[i].Occ == occ)
            {
                for (int k = 0; k < occEquipIcon[i].iconList.Count; k++)
                {
                    if (occEquipIcon[i].iconList[k].pos == pos)
                    {
                        return occEquipIcon[i].iconList[k].icon;
                    }
                }
            }
        }

        if (LOG.LogError)
        {
            Debug.LogError("未找到Icon by occ:" + occ + " pos:" + pos);
        }

        return string.Empty;
    }




    public string GetMapNameByID(int id)
    {
        // A missing map id gives an empty string with no log, unlike GetModelName and GetIconName.
        if (mapSet.ContainsKey(id))
        {
            return mapSet[id];
        }
        else
        {
            return string.Empty;
        }
    }

    public string GetSoundNameByID(int id)
    {
        // Same as the map lookup: a missing sound id gives an empty string without logging.
        if (SoundSet.ContainsKey(id))
        {
            return SoundSet[id];
        }
        else
        {
            return string.Empty;
        }
    }

    public int GetRoleSoundByIndex(int index, EGENDER gen)
    {
        // Only GENDER_FEMALE selects the female sound FS; every other gender value gets MS, and an
        // unknown index gives 0.
        if (RoleSoundSet.ContainsKey(index))
        {
            if (gen == EGENDER.GENDER_FEMALE)
            {
                return RoleSoundSet[index].FS;
            }
            else
            {
                return RoleSoundSet[index].MS;
            }
        }
        else
        {
            return 0;
        }
    }

    public string GetModelName(int id)
    {
        if (ModelSet.ContainsKey(id))
        {
            return ModelSet[id];
        }
        else
        {
            if (LOG.LogError)
            {
                Debug.LogError("Can not find Model " + id);
            }
            return string.Empty;
        }
    }
    /// <summary>
    /// The id is cast to int, so values above int.MaxValue turn negative before the lookup.
    /// </summary>
    public string GetModelName(uint id)
    {
        return GetModelName((int)id);
    }
    public string GetMonsterModelName(string monsterName)
    {
        // GetMonster runs twice here. A missing name is logged by GetMonster when LOG.LogError is
        // set, and this method then returns an empty string.
        if (GetMonster(monsterName) != null)
        {
            return GetModelName(GetMonster(monsterName).baseProperty.ModelID);
        }
        return string.Empty;
    }

    public string GetIconName(int id)
    {
        if (IconSet.ContainsKey(id))
        {
            return IconSet[id];
        }
        else
        {
            if (LOG.LogError)
            {
                Debug.LogError("Can not find Icon " + id);
            }

            return string.Empty;
        }
    }

    public string GetTextureName(int id)
    {
        if (textureSet.ContainsKey(id))
        {
            return textureSet[id];
        }
        else
        {
            if (LOG.LogError)
            {
                Debug.LogError("Can not find Texture " + id);
            }

            return string.Empty;
        }
    }

    //Words
    private void LoadWords(byte[] bytes, ref List<string> words)
    {
        // Lines are appended to the list passed in, so entries already in words are kept in front
        // of the new ones. Reading starts from the stream's beginning because of the Seek below.
        StreamReader sr = null;
        try
        {

            // Empty lines are dropped and the reader is closed by the using block; a read failure
            // is logged and leaves what was already added in words.
            using (sr = MyFile.LoadFile(bytes, false))
            {
                if (sr != null)
                {
                    sr.BaseStream.Seek(0, SeekOrigin.Begin);

                    string str = string.Empty;

                    while (true)
                    {
                        str = sr.ReadLine();
                        if (str == null)
                        {
                            break;
                        }
                        else
                        {
                            if (str != string.Empty)
                            {
                                words.Add(str);
                            }
                        }
                    }
                }
            }

        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
        }
    }

    private int ComperLength(string strA, string strB)
    {
        // Returns 1 for equal lengths too, so as a sort comparison it orders longer strings first
        // but is not consistent for equal lengths.
        if (strA.Length <= strB.Length)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }

    private void Load_Words(UnityEngine.Object[] oo)
    {
        if (this.words != null)
        {
            this.words.Clear();
        }

        // Only the first object is used; unity3dCount counts completed bundle loads.
        this.words = oo[0] as MyWords;
        unity3dCount++;

    }

    public string GetFirstName()
    {
        if (this.words.surname.Count == 0)
        {
            return string.Empty;
        }
        // UnityEngine.Random.Range with int arguments excludes the upper bound, so the index
        // always falls within 0 to Count - 1.
        return this.words.surname[UnityEngine.Random.Range(0, this.words.surname.Count)];
    }

    public string GetLastName(CONST.SexType sex)
    {
        // Any sex value other than Male draws from the female list.
        if (sex == CONST.SexType.Male)
        {
            if (this.words.male.Count == 0)
            {
                return string.Empty;
            }
            return this.words.male[UnityEngine.Random.Range(0, this.words.male.Count)];
        }
        else
        {
            if (this.words.female.Count == 0)
            {
                return string.Empty;
            }
            return this.words.female[UnityEngine.Random.Range(0, this.words.female.Count)];
        }
    }

    public string GetName(CONST.SexType sex)
    {
        // The given-name part comes first, then the surname part; either can be empty when its
        // list is empty.
        return GetLastName(sex) + GetFirstName();
    }

    //怪物配置
    #region//怪物配置
    private void Load_Monster(UnityEngine.Object[] oo)
    {
        // Every object in the loaded bundle is treated as a MonsterSet and merged into the same
        // monster tables, and the bundle counts as one completed load.
        for (int i = 0; i < oo.Length; i++)
        {
            OnMonsterXmlRead(oo[i] as MonsterSet);
        }
        unity3dCount++;
    }

    //xml
    private void OnMonsterXmlRead(MonsterSet npcSet)
    {
        for (int i = 0; i < npcSet.npcConfigs.Count; i++)
        {
            // The first entry for an index or name wins; later duplicates are only logged.
            // MonsterList is keyed by name, so a monster is retrievable by name only if its name
            // was unique.
            if (!MonsterListIndex.ContainsKey(npcSet.npcConfigs[i].baseProperty.Index))
            {
                MonsterListIndex.Add(npcSet.npcConfigs[i].baseProperty.Index, npcSet.npcConfigs[i].baseProperty.Name);
            }
            else
            {
                if (LOG.LogError)
                {
                    Debug.LogError("Monsterlist, this index has been exists.  Index: " + npcSet.npcConfigs[i].baseProperty.Index);
                }
            }

            if (!MonsterListName.ContainsKey(npcSet.npcConfigs[i].baseProperty.Name))
            {
                MonsterListName.Add(npcSet.npcConfigs[i].baseProperty.Name, npcSet.npcConfigs[i].baseProperty.Index);
                this.MonsterList.Add(npcSet.npcConfigs[i].baseProperty.Name, npcSet.npcConfigs[i]);
            }
            else
            {
                if (LOG.LogError)
                {
                    Debug.LogError("Monsterlist, this name has been exists.  Name: " + npcSet.npcConfigs[i].baseProperty.Name);
                }
            }
        }

        // Class HP values and kind string ids also keep the first entry, but repeats are skipped
        // silently rather than logged.
        for (int i = 0; i < npcSet.monsterClass.Count; i++)
        {
            if (!MonsterListClass.ContainsKey(npcSet.monsterClass[i].nClass))
            {
                MonsterListClass.Add(npcSet.monsterClass[i].nClass, npcSet.monsterClass[i].nHp);
            }
        }
        for (int i = 0; i < npcSet.monsterKind.monsterKindList.Count; i++)
        {
            if (!MonsterListKind.ContainsKey(npcSet.monsterKind.monsterKindList[i].Kind))
            {
                MonsterListKind.Add(npcSet.monsterKind.monsterKindList[i].Kind, npcSet.monsterKind.monsterKindList[i].SringID);
            }
        }
        npcSet = null;
    }
    /// <summary>
    /// Each loaded object describes one map's monster spawns and is turned into that map's
    /// MonsterDistribute list.
    /// </summary>
    private void Load_MonsterConfig(UnityEngine.Object[] oo)
    {
        for (int i = 0; i < oo.Length; i++)
        {
            OnMonsterDistributeRead(oo[i] as MonsterList_Server);
        }
        unity3dCount++;
    }
    private void OnMonsterDistributeRead(MonsterList_Server monsertinfo)
    {
        List<MonsterDistribute> _monsterList = new List<MonsterDistribute>();
        // The map id is taken from the asset name by removing "_monster_config" and "map", e.g.
        // "map1001_monster_config" gives 1001. int.Parse throws if anything else remains.
        string mapid = monsertinfo.name.Replace("_monster_config", string.Empty);
        mapid = mapid.Replace("map", string.Empty);

        int mid = int.Parse(mapid);
        for (int nPos = 0; nPos < monsertinfo.NpcList.Count; nPos++)
        {
            MonsterRole mon = monsertinfo.NpcList[nPos].monsterlist.monster;
            // Entries with a non-zero notShowInMap are dropped before any monster lookup, so they
            // neither appear in the list nor cause a missing-monster log.
            if (mon.notShowInMap == 0)
            {
                MonsterDistribute monDis = new MonsterDistribute();
                monDis.mapid = mid;

                MonsterBase mb = GetMonster(mon.name);
                if (mb == null)
                {
                    if (LOG.LogError)
                    {
                        Debug.LogError("not found monster:[" + mon.name + "]" + " in this map:" + mid);
                    }
                    // Monsters missing from MonsterList are skipped, so monster data must load
                    // before distribution data.
                    continue;
                }
                monDis.ShowInMap = mb.baseProperty.ShowMapPoint;
                monDis.disnameid = mb.baseProperty.nDisName;
                monDis.monstertype = mb.NPCType;

                // A positive FunctionTag gives the marker an icon string from
                // Helper.GetIconString; zero or negative leaves IconName empty.
                if (mb.baseProperty.FunctionTag > 0)
                {
                    monDis.IconName = Helper.GetIconString(mb.baseProperty.FunctionTag);
                }
                else
                {
                    monDis.IconName = string.Empty;
                }

                // Map position is the centre of the spawn rectangle, e.g. left 10 and right 30
                // give x 20.
                float x_f = float.Parse(monsertinfo.NpcList[nPos].left) + (float.Parse(monsertinfo.NpcList[nPos].right) - float.Parse(monsertinfo.NpcList[nPos].left)) / 2;
                float y_f = float.Parse(monsertinfo.NpcList[nPos].bottom) + (float.Parse(monsertinfo.NpcList[nPos].top) - float.Parse(monsertinfo.NpcList[nPos].bottom)) / 2;

                monDis.pos = new Vector2((float)x_f, (float)y_f);
                monDis.level = mb.baseProperty.Level;
                monDis.orgname = mb.baseProperty.Name;
                _monsterList.Add(monDis);
                mb = null;
            }
        }
        _monsterList.Sort(ComperFountion);

        // Add throws if a second config yields the same map id.
        this.MonsterDistributeInfo.Add(mid, _monsterList);
        _monsterList = null;
    }


    /// <summary>
    /// 根据怪物名称获取血条数量
    /// </summary>
    /// <param name="_name"></param>
    /// <returns></returns>
    public int GetMonsterHPNum(string _name)
    {
        if (this.MonsterList.ContainsKey(_name))
        {
            return this.MonsterList[_name].baseProperty.HPBarNum;
        }
        else
        {
            if (LOG.LogError)
            {
                Debug.LogError("Not found this Monster name:" + _name);
            }

            // An unknown monster defaults to one HP bar.
            return 1;
        }
    }
    /// <summary>
    /// 获取怪物数据
    /// </summary>
    /// <param name="index"></param>
    public MonsterBase GetMonster(uint index)
    {
        // A lookup by index goes index → name through MonsterListIndex, then name → data through
        // MonsterList. If two monsters share a name, the second one's index resolves to the first
        // one's data, because only the first was stored under that name.
        if (MonsterListIndex.ContainsKey(index))
        {
            return GetMonster(MonsterListIndex[index]);
        }
        else
        {
            if (LOG.LogError)
            {
                Debug.LogError("Not found this Monster.    index:" + index);
            }
            return null;
        }
    }
    public MonsterBase GetMonster(string _name)
    {
        if (this.MonsterList.ContainsKey(_name))
        {
            return this.MonsterList[_name];
        }
        else
        {
            if (LOG.LogError)
            {
                Debug.LogError("Not found this Monster name:" + _name);
            }

            return null;
        }
    }
    /// <summary>
    /// 获取称号ID
    /// </summary>
    /// <param name="_name"></param>
    /// <returns></returns>
    public int GetMonsterTitleIndex(string _name)
    {
        // An unknown name gives 0 with no log, unlike most getters here.
        if (this.MonsterList.ContainsKey(_name))
        {
            return this.MonsterList[_name].baseProperty.Titleid;
        }
        else
        {
            return 0;
        }

    }
    /// <summary>
    /// 获取怪物名称偏移
    /// </summary>
    /// <param name="_name"></param>
    /// <returns></returns>
    public float GetMonsterNameOffset(string _name)
    {
        if (this.MonsterList.ContainsKey(_name))
        {
            return this.MonsterList[_name].baseProperty.NameOffset;
        }
        else
        {
            if (LOG.LogError)
            {
                Debug.LogError("Not found this Monster name:" + _name);
            }

            return 0f;
        }
    }
    /// <summary>
    /// 根据怪物名称获取怪物特效
    /// </summary>
    /// <param name="_name"></param>
    /// <returns></returns>
    public int GetMonsterEffectID(string _name)
    {
        return 0;
    }
    /// <summary>
    /// 根据怪物名称获取怪物Class
    /// </summary>
    /// <param name="_name"></param>
    /// <returns></returns>
    public MONSTER_CLASS GetMonsterClass(string _name)
    {
        if (this.MonsterList.ContainsKey(_name))
        {
            // The stored integer MClass is cast straight to MONSTER_CLASS, and an unknown monster
            // gets Normal.
            return (MONSTER_CLASS)(this.MonsterList[_name].baseProperty.MClass);
        }
        else
        {
            if (LOG.LogError)
            {
                Debug.LogError("Not found this Monster name:" + _name);
            }

            return MONSTER_CLASS.Normal;
        }
    }
    /// <summary>
    /// 怪物刷新时间
    /// </summary>
    /// <param name="_name"></param>
    /// <returns></returns>
    public int GetMonsterBornTime(string _name)
    {
        if (this.MonsterList.ContainsKey(_name))
        {
            return this.MonsterList[_name].baseProperty.BornTime;
        }
        else
        {
            if (LOG.LogError)
            {
                Debug.LogError("Not found this Monster name:" + _name);
            }
            return 0;
        }
    }

    public MONSTER_KIND GetMonsterKind(string _name)
    {
        if (this.MonsterList.ContainsKey(_name))
        {
            return (MONSTER_KIND)this.MonsterList[_name].baseProperty.Kind;
        }
        else
        {
            if (LOG.LogError)
            {
                Debug.LogError("Not found this Monster name:" + _name);
            }
            return MONSTER_KIND.None;
        }
    }

    public int GetMonsterAngerValue(string _name)
    {
        if (this.MonsterList.ContainsKey(_name))
        {
            return this.MonsterList[_name].baseProperty.AngerValue;
        }
        else
        {
            if (LOG.LogError)
            {
                Debug.LogError("Not found this Monster name:" + _name);
            }
            return 0;
        }
    }
    public string GetMonsterKindString(int kind)
    {
        // Kind maps to a string id loaded from the monster kind table, which GetString turns into
        // text; an unknown kind gives empty.
        if (MonsterListKind.ContainsKey(kind))
        {
            return GetString(MonsterListKind[kind]);
        }
        else
        {
            return string.Empty;
        }
    }

    public int GetMonsterQuestType(string _name)
    {
        // No log on a miss; 0 is returned both for an unknown monster and for a stored value of 0.
        if (this.MonsterList.ContainsKey(_name))
            return this.MonsterList[_name].baseProperty.NewQuestNpc;
        else return 0;

    }
    public int GetMonsterNPCType(string _name)
    {
        if (this.MonsterList.ContainsKey(_name))
            return this.MonsterList[_name].NPCType;
        else return 0;
    }

    #endregion


    #region//MonsterName

    //获取怪物名称
    public string GetMonsterDisName(uint ID)
    {
        // Resolves the monster through GetMonster, then gets its display name via nDisName; any
        // miss along the way ends as an empty string.
        return GetMonsterDisName(GetMonster(ID));
    }
    public string GetMonsterDisName(string orgName)
    {
        return GetMonsterDisName(GetMonster(orgName));
    }
    private string GetMonsterDisName(MonsterBase mon)
    {
        if (mon == null)
        {
            return string.Empty;
        }

        return GetString(mon.baseProperty.nDisName);
    }
    #endregion


    /// <summary>
    /// 获取怪物特效
    /// </summary>
    /// <param name="_name"></param>
    /// <returns></returns>
    public void GetMonsterEffect(string _name, out int effectID, out float effectSize)
    {
        if (this.MonsterList.ContainsKey(_name))
        {
            effectID = this.MonsterList[_name].baseProperty.BossEffect;
            effectSize = this.MonsterList[_name].baseProperty.BossEffectSize;

            // An unset or near-zero size falls back to 1, and an unknown monster gets effect 0
            // with size 1.
            if (effectSize <= 0.0001f)
            {
                effectSize = 1.0f;
            }
        }
        else
        {
            effectID = 0;
            effectSize = 1.0f;
        }
    }

    #region//地图传送点

    /// <summary>
    /// 获取地图区域传送信息列表
    /// </summary>
    /// <param name="mapid"></param>
    /// <returns></returns>
    public List<AreaItem> GetMapAreaList(uint mapid, int areaid)
    {
        // MapAreaInfo is nested: map id first, then area id, which leads to that area's list of
        // transfer items.
        if (MapAreaInfo.ContainsKey(mapid))
        {
            if (MapAreaInfo[mapid].ContainsKey(areaid))
            {
                return MapAreaInfo[mapid][areaid];
            }
            else
            {
                // A missing map or area is logged only as info and gives null; callers must check
                // for null.
                if (LOG.Log)
                {
                    Debug.Log("not find this mapid" + mapid + "   area:" + areaid);
                }
                return null;
            }
        }
        else
        {
            if (LOG.Log)
            {
                Debug.Log("not find this mapid" + mapid);
            }
            return null;
        }
    }

    /// <summary>
    /// 获取map传送点
    /// </summary>
    /// <param name="mapid"></param>
    /// <param name="areaid"></param>
    /// <returns></returns>
    public AreaItem GetMapAreaTransmitInfo(uint mapid, int areaid, int nextid)
    {
        List<AreaItem> areaList = GetMapAreaList(mapid, areaid);
        if (areaList == null)
        {
            return null;
        }
        // Of the area's items, the first whose nextid equals the requested destination is
        // returned.
        for (int i = 0; i < areaList.Count; i++)
        {
            if (nextid == areaList[i].nextid)
            {
                return areaList[i];
            }
        }
        if (LOG.Log)
        {
            Debug.Log("not find this mapid" + mapid + "   area:" + areaid + "  nextid:" + nextid);
        }
        return null;
    }
    public TransmitItem GetMapTransmitInfo(uint Curmapid, uint tragetmapid, int camp)
    {
        // An unknown current map, or no item for this camp and target, gives null with no log.
        if (MapTransmitInfo.ContainsKey(Curmapid))
        {
            for (int i = 0; i < MapTransmitInfo[Curmapid].Count; i++)
            {
                // A camp of 0 marks a teleport point open to every camp; the first match in list
                // order is returned.
                if (MapTransmitInfo[Curmapid][i].camp == camp || MapTransmitInfo[Curmapid][i].camp == 0)
                {
                    if (tragetmapid == MapTransmitInfo[Curmapid][i].nextid)
                    {
                        return MapTransmitInfo[Curmapid][i];
                    }
                }
            }
        }

        return null;
    }

    #endregion

}
