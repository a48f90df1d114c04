/*
 * Keeps the client's copies of the player's medals, pokedex entries, ride progress and element
 * runes and skills in step with server data, and derives totals such as fight power and summed
 * properties from them together with DataManager tables. The Deserialize methods rebuild whole
 * collections from BinarySerializer buffers, reading fields in a fixed order. The single-event
 * handlers patch one entry and, when the matching window is open, set static refresh flags on it.
 * Ride properties are cached in MyRideProperty and rebuilt by _SetMyRideTotalProperty after each
 * change to level, soul counts or illusions; GetMyRideSystemFightPower reads that cache. Camera
 * view helpers and the per-tick FixedUpdate driver are also here.
 */
using UnityEngine;
using System.Collections.Generic;

//玩家
public partial class Player : Role
{
    //勋章系统

    /// <summary>
    /// 更新勋章升级信息
    /// </summary>
    /// <param name="msg"></param>
    public void UpDateMedalLv(MSGS2C_MEDAL_LEVELUP msg)
    {
        // Every entry whose MedalID matches is updated, not only the first. If no entry matches,
        // nothing is added, so a level-up for a medal missing from myMedalList is dropped.
        for (int i = 0; i < myMedalList.Count; i++)
        {
            if (myMedalList[i].MedalID == msg.nMedalIdx)
            {
                myMedalList[i].MedalLevel = msg.nLevel;
                myMedalList[i].MedalExp = msg.nExp;
            }
        }
    }
    /// <summary>
    /// 是否拥有某个勋章
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public bool ChickHaveMedal(int ID)
    {
        // Linear scan that returns true at the first matching MedalID and false for an empty list.
        for (int i = 0; i < myMedalList.Count; i++)
        {
            if (myMedalList[i].MedalID == ID)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 返回玩家拥有的勋章信息
    /// </summary>
    /// <returns></returns>
    public List<MedalInfo> listMedalInfo()
    {
        // Builds one result per owned medal, in myMedalList order, from the DataManager lookup.
        // Whatever GetMedalInfo returns for an ID is added unchanged.
        List<MedalInfo> mlist = new List<MedalInfo>();
        for (int i = 0; i < myMedalList.Count; i++)
        {
            mlist.Add(UnitySingleton<DataManager>.Instance.GetMedalInfo((int)myMedalList[i].MedalID));
        }
        return mlist;
    }

    /// <summary>
    /// 获得勋章战力
    /// </summary>
    /// <returns></returns>
    public int GetPlayerMedelPower()
    {
        // A null medal list gives zero power and logs an error instead of throwing.
        if (myMedalList == null)
        {
            UnityEngine.Debug.LogError("拥有勋章列表为空");
            return 0;
        }        
        // The occupation type is resolved once and passed to each medal lookup, so the same medal
        // can give different power for different classes.
        int ocType = Occupation.GetOccupationType(byOccupation);
        float fValue = 0;
        for (int i = 0; i < myMedalList.Count; i++)
        {
            // Sums as float and truncates once at the end with the int cast, e.g. 10.6 + 20.7 =
            // 31.3 gives 31.
            fValue += UnitySingleton<DataManager>.Instance.GetMedalFightPower((int)myMedalList[i].MedalID, myMedalList[i].MedalLevel, ocType);
        }
        return (int)fValue;
    }

    //图鉴系统

    public void DeserializePokedex(byte[] data)
    {
        // Buffer layout: a uint count, then per entry id uint, quality int, owned count int and
        // level uint. Then a uint stage count, then per stage quality int and num int. The reads
        // must stay in this order or every later field shifts.
        BinarySerializer view = new BinarySerializer(data, 0);
        uint tjNum = view.ReadUInt();
        // Cleared before reading, so a resent snapshot replaces the list instead of appending to
        // it.
        myPokedexInfo.Clear();
        for (int i = 0; i < tjNum; ++i)
        {
            PlayerPokedexInfo mPokedexInfo = new PlayerPokedexInfo();
            mPokedexInfo.TuJianID = view.ReadUInt();
            mPokedexInfo.TuJianQuality = view.ReadInt();
            mPokedexInfo.TuJianHaveNum = view.ReadInt();
            mPokedexInfo.TuJianLv = view.ReadUInt();
            myPokedexInfo.Add(mPokedexInfo);
        }

        // The stage section follows straight after the last pokedex entry in the same buffer.
        uint tjStageNum = view.ReadUInt();
        myPokedexQualityStageNum.Clear();
        for (int i = 0; i < tjStageNum; ++i)
        {
            PlayerPokedexQualityStageNum tjstage = new PlayerPokedexQualityStageNum();
            tjstage.Quality = view.ReadInt();
            tjstage.Num = view.ReadInt();
            myPokedexQualityStageNum.Add(tjstage);
        }
    }

    /// <summary>
    /// Returns a new list on each call with the owned entries of that quality, in stored order; it
    /// is empty when none match.
    /// </summary>
    public List<PlayerPokedexInfo> GetTJShouJiListByQuality(int quality)
    {
        List<PlayerPokedexInfo> tJsjList = new List<PlayerPokedexInfo>();
        for (int i = 0; i < myPokedexInfo.Count; i++)
        {
            if (myPokedexInfo[i].TuJianQuality == quality)
            {
                tJsjList.Add(myPokedexInfo[i]);
            }
        }
        return tJsjList;
    }

    /// <summary>
    /// The parameter is compared against TuJianID. Returns the first match, or null when the player
    /// does not own that entry.
    /// </summary>
    public PlayerPokedexInfo GetTjDataInfoByIndex(uint index)
    {
        for (int i = 0; i < myPokedexInfo.Count; i++)
        {
            if (myPokedexInfo[i].TuJianID == index)
            {
                return myPokedexInfo[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 当前等级获得的图鉴属性
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public List<PropertyBase> GetTjDataProByIndex(uint index)
    {
        // Both the config entry and the player's ownership record must exist. Otherwise an empty
        // list is returned, so callers can iterate without null checks.
        PokedexInfo BaseInfo = UnitySingleton<DataManager>.Instance.GetPokedexInfoByIndex(index);
        if (BaseInfo == null)
        {
            return new List<PropertyBase>();
        }
        PlayerPokedexInfo ownInfo = GetTjDataInfoByIndex(index);
        if (ownInfo == null)
        {
            return new List<PropertyBase>();
        }

        // Properties come from the config entry for the player's current level of that entry.
        return BaseInfo.GetCurrLvProByLv(ownInfo.TuJianLv);
    }
    /// <summary>
    /// 获得品质图鉴提供的所有总属性
    /// </summary>
    /// <param name="quality"></param>
    /// <returns></returns>
    public Dictionary<int, int> GetAllTjDataProByQuality(int quality)
    {
        // Sums property values by Type over every configured entry of the quality that the player
        // owns. E.g. two owned entries giving type 5 values 30 and 20 yield {5: 50}. Unowned
        // entries are skipped.
        Dictionary<int, int> proList = new Dictionary<int, int>();

        PokedexList BaseInfo = UnitySingleton<DataManager>.Instance.GetPokedexListByQuality(quality);

        // Iterates the config list, not the player's list, so owned entries missing from config
        // for this quality add nothing.
        for (int i = 0; i < BaseInfo.PokedexInfo.Count; i++)
        {
            PlayerPokedexInfo ownInfo = GetTjDataInfoByIndex(BaseInfo.PokedexInfo[i].index);
            if (ownInfo == null)
            {
                continue;
            }
            List<PropertyBase> thisProList = BaseInfo.PokedexInfo[i].GetCurrLvProByLv(ownInfo.TuJianLv);

            for (int j = 0; j < thisProList.Count; j++)
            {
                if (proList.ContainsKey(thisProList[j].Type))
                {
                    proList[thisProList[j].Type] += thisProList[j].Value;
                }
                else
                {
                    proList.Add(thisProList[j].Type, thisProList[j].Value);
                }
            }
        }
        return proList;
    }

    /// <summary>
    /// Returns Num of the first record with that quality, or 0 when no record exists.
    /// </summary>
    public int GetPokedexStageNum(int quality)
    {
        for (int i = 0; i < myPokedexQualityStageNum.Count; ++i)
        {
            if (myPokedexQualityStageNum[i].Quality == quality)
            {
                return myPokedexQualityStageNum[i].Num;
            }
        }
        return 0;
    }

    /// <summary>
    /// A null message is ignored.
    /// </summary>
    public void ChangeTuJianInfo(MSGS2C_POKEDEX_LEVELUP msg)
    {
        if (msg == null)
        {
            return;
        }

        // Upsert by id: every matching entry gets the new level and remaining count. When none
        // matches, a new entry is appended, and its quality is looked up in DataManager because
        // the message does not carry it.
        bool bFind = false;
        for (int i = 0; i < myPokedexInfo.Count; i++)
        {
            if (myPokedexInfo[i].TuJianID == msg.id)
            {
                myPokedexInfo[i].TuJianLv = msg.nLevel;
                myPokedexInfo[i].TuJianHaveNum = msg.nRemainCount;
                bFind = true;
            }
        }
        if (!bFind)
        {
            PlayerPokedexInfo mPokedexInfo = new PlayerPokedexInfo();
            mPokedexInfo.TuJianID = msg.id;
            mPokedexInfo.TuJianQuality = UnitySingleton<DataManager>.Instance.GetTuJianQualityByID(msg.id);
            mPokedexInfo.TuJianHaveNum = msg.nRemainCount;
            mPokedexInfo.TuJianLv = msg.nLevel;
            myPokedexInfo.Add(mPokedexInfo);
        }
        // Refresh flags and red tips are only touched while the pokedex window exists; otherwise
        // only the data changes.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITuJian))
        {
            UITuJian.bRefreshTuJianData = true;
            UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
        }
    }

    /// <summary>
    /// Same upsert pattern as ChangeTuJianInfo, keyed by quality instead of id.
    /// </summary>
    public void ChangeTuJianStageInfo(MSGS2C_POKEDEX_STAGE msg)
    {
        if (msg == null)
        {
            return;
        }

        bool bFind = false;
        for (int i = 0; i < myPokedexQualityStageNum.Count; i++)
        {
            if (myPokedexQualityStageNum[i].Quality == msg.nQuality)
            {
                myPokedexQualityStageNum[i].Num = msg.nStage;
                bFind = true;
            }
        }
        if (!bFind)
        {
            PlayerPokedexQualityStageNum tjStageNum = new PlayerPokedexQualityStageNum();
            tjStageNum.Quality = msg.nQuality;
            tjStageNum.Num = msg.nStage;
            myPokedexQualityStageNum.Add(tjStageNum);
        }
        // Only the stage refresh flag is set here; red tips are not refreshed, unlike the level-up
        // handler.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITuJian))
        {
            UITuJian.bRefreshTuJianStageData = true;
        }
    }

    //坐骑系统
    public void ChangeUseRide(uint rID)
    {
        // The new ID must be stored first, because SetRideModelID reads myRideUseFashionID to pick
        // the model and action fields.
        myRideUseFashionID = rID;
        SetRideModelID();
        ReloadDevilSealedEffect();
    }

    public List<PropertyBase> GetMyRideProperty()
    {
        return MyRideProperty;
    }

    /// <summary>
    /// Converts each cached ride property into power for the player's occupation and rounds up
    /// once, e.g. 12.2 + 3.1 = 15.3 gives 16. The result is only current once
    /// _SetMyRideTotalProperty has run after the latest ride change.
    /// </summary>
    public int GetMyRideSystemFightPower()
    {
        float fPowerValue = 0f;
        int mOccup = Occupation.GetOccupationType(byOccupation);
        for (int n = 0; n < MyRideProperty.Count; ++n)
        {
            fPowerValue += MySingleton<Helper>.Instance.GetFightPower(mOccup, MyRideProperty[n].Type, MyRideProperty[n].Value, false);
        }
        return Mathf.CeilToInt(fPowerValue);
    }

    public void OnRideSoulChange(uint sID, int changeNum)
    {
        // Overwrites the stored count for this soul rather than adding to it, then rebuilds the
        // cached totals.
        myRideSoulInfo[sID] = changeNum;
        _SetMyRideTotalProperty();
    }

    /// <summary>
    /// Unknown souls count as 0, which makes them contribute nothing in _SetMyRideTotalProperty.
    /// </summary>
    public int GetRideSoulNum(uint soulID)
    {
        if (myRideSoulInfo.ContainsKey(soulID))
        {
            return myRideSoulInfo[soulID];
        }
        return 0;
    }

    public bool OnRideRankLevel(uint RideLevel, uint exp)
    {
        // The upgrade effect is flagged only when the level actually rises and the ride window is
        // open. The return value reports whether the rank, which is derived from the level through
        // DataManager, went up.
        if (myRideLevel < RideLevel
            && UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRideSystem))
        {
            UIRideSystem.showEffect = true;
        }
        myRideLevel = RideLevel;
        myRideExp = exp;

        // The old rank is kept to compare, e.g. if level 9 maps to rank 1 and level 10 to rank 2,
        // moving to level 10 returns true.
        int oldRank = myRideRank;
        myRideRank = UnitySingleton<DataManager>.Instance.GetCurRideRankByLevel((int)myRideLevel);

        _SetMyRideTotalProperty();
        return oldRank < myRideRank;
    }

    /// <summary>
    /// 坐骑系统是否开启
    /// </summary>
    /// <returns></returns>
    public bool GetRideSystemIsOpen()
    {
        // A ride level of 0 is treated as the system not yet being open.
        return myRideLevel != 0;
    }

    public void OnChangeRideState(byte state)
    {
        // The new state is stored even when the method returns early, so later checks see the
        // latest server state.
        rideState = (RideState)state;
        // While GraphicsID is non-zero the ride model is left as it is.
        if (GraphicsID != 0)
        {
            return;
        }
        if (rideState == RideState.OnRide)
        {          
            // Mounting needs a chosen fashion ID; dismounting runs without that check.
            if (myRideUseFashionID == 0)
            {
                return;
            }
            Ride_Up();
        }
        else
        {
            Ride_Down();
        }
    }

    public int GetFightRide()
    {
        return 0;
    }

    private void SetRideModelID()
    {
        // When the ID is 0 or has no config, the previous model, action and name-height fields are
        // left unchanged.
        if (myRideUseFashionID > 0)
        {
            RideIllsionInfo info = UnitySingleton<DataManager>.Instance.GetRideIllusionInfo(myRideUseFashionID);
            if (info != null)
            {
                RideRunSoundID = 1;
                rideModelID = info.ModelID;
                RideRunActionID = info.RideRunActionID;
                RideStandActionID = info.RideStandActionID;
                RideNamePosY = info.RideNamePosY;
            }
        }
    }

    public void DeserializeRideOther(byte[] data)
    {
        // Layout: fashion ID as uint, then state as one byte.
        BinarySerializer view = new BinarySerializer(data, 0);

        myRideUseFashionID = view.ReadUInt();        
        rideState = (RideState)view.ReadByte();

        // Model fields are refreshed before mounting so that TryLoadRide sees the current fashion.
        SetRideModelID();

        // When not mounted, the ride is dropped and effects are shown again.
        if (rideState == RideState.OnRide)
        {
            TryLoadRide();
        }
        else
        {
            Ride_Down();

            ReShowEffect();
        }
    }

    public int GetMyRideRank()
    {
        return myRideRank;
    }

    public void DeserializeRideDetail(byte[] data)
    {
        // Soul and illusion maps are cleared first, so the buffer is treated as a full snapshot.
        myRideSoulInfo.Clear();
        BinarySerializer view = new BinarySerializer(data, 0);

        dicServerIllusion.Clear();

        // Layout: level, exp and fashion ID as uint, state as one byte, then an int soul count
        // with (id uint, count int) pairs, then an int illusion count with (id, level, exp) uint
        // triples.
        myRideLevel = view.ReadUInt();
        myRideExp = view.ReadUInt();
        myRideUseFashionID = view.ReadUInt();        
        rideState = (RideState)view.ReadByte();

        // Rank is not in the buffer; it is derived from the level.
        myRideRank = UnitySingleton<DataManager>.Instance.GetCurRideRankByLevel((int)myRideLevel);

        SetRideModelID();      

        // Mount or dismount happens before the soul and illusion sections are read. The property
        // totals are rebuilt only at the end, once all data is in.
        if (rideState == RideState.OnRide)
        {
            TryLoadRide();
        }
        else
        {
            Ride_Down();
           
            ReShowEffect();
        }
        int nSoulNum = view.ReadInt();
        for (int n = 0; n < nSoulNum; ++n)
        {
            uint sID = view.ReadUInt();
            myRideSoulInfo[sID] = view.ReadInt();
        }

        int nIllNum = view.ReadInt();
        for (int n = 0; n < nIllNum; ++n)
        {
            ServerRideIllusion xs = new ServerRideIllusion();
            xs.IllusionID = view.ReadUInt();
            xs.CurLevel = view.ReadUInt();
            xs.CurExp = view.ReadUInt();
            // Indexer assignment, so a repeated illusion ID keeps its last record instead of
            // throwing.
            dicServerIllusion[xs.IllusionID] = xs;
        }
        _SetMyRideTotalProperty();
    }

    public ServerRideIllusion GetMyRideIllusionByID(uint IllID)
    {
        // Returns null for illusions that have not been unlocked.
        if (dicServerIllusion.ContainsKey(IllID))
        {
            return dicServerIllusion[IllID];
        }
        return null;
    }

    public void UnLockMyRideIllusion(uint illusionID)
    {
        // Unlocking always writes a record at level 1 with 0 exp, replacing any record already
        // stored for that ID.
        ServerRideIllusion mIl = new ServerRideIllusion();
        mIl.IllusionID = illusionID;
        mIl.CurLevel = 1;
        mIl.CurExp = 0;
        dicServerIllusion[mIl.IllusionID] = mIl;
        _SetMyRideTotalProperty();
    }

    public bool RideIllusionIsActive(uint illusionID)
    {
        return dicServerIllusion.ContainsKey(illusionID);
    }

    public uint GetRideIllusionLevel(uint illusionID)
    {
        if (dicServerIllusion.ContainsKey(illusionID))
        {
            return dicServerIllusion[illusionID].CurLevel;
        }
        return 0;
    }

    public uint GetRideIllusionExp(uint illusionID)
    {
        if (dicServerIllusion.ContainsKey(illusionID))
        {
            return dicServerIllusion[illusionID].CurExp;
        }
        return 0;
    }

    public bool MyRideIllusionUp(uint illusionID,uint Level,uint curEX)
    {
        // Returns true when the level rises or the illusion is new. E.g. stored level 3 with Level
        // 4 gives true; Level 3 gives false even if the exp changed.
        bool bLvUp = false;
        if (dicServerIllusion.ContainsKey(illusionID))
        {
            dicServerIllusion[illusionID].CurExp = curEX;
            bLvUp = (dicServerIllusion[illusionID].CurLevel) < Level;
            dicServerIllusion[illusionID].CurLevel = Level;
        }
        else
        {
            ServerRideIllusion mIl = new ServerRideIllusion();
            mIl.IllusionID = illusionID;
            mIl.CurLevel = Level;
            mIl.CurExp = curEX;
            dicServerIllusion[mIl.IllusionID] = mIl;
            bLvUp = true;
        }
        _SetMyRideTotalProperty();
        return bLvUp;
    }

    void _SetMyRideTotalProperty()
    {
        // Rebuilds the cache from scratch by summing three sources by property type: the ride
        // level table, each soul's properties times the player's count for that soul, and the
        // level row of each unlocked illusion. If the ride level has no config the cache is left
        // empty.
        MyRideProperty.Clear();

        RideLevelInfo lvInfo = UnitySingleton<DataManager>.Instance.GetRideLevelInfo(myRideLevel);
        if (lvInfo == null)
        {
            return;
        }

        Dictionary<int, int> proData = new Dictionary<int, int>();
        // proIndex records the order in which each type is first seen, so the output lists level
        // types first, then new soul types, then new illusion types.
        List<int> proIndex = new List<int>();
        for(int n = 0;n < lvInfo.proList.Count;++n)
        {
            if (proData.ContainsKey(lvInfo.proList[n].Type))
            {
                proData[lvInfo.proList[n].Type] += lvInfo.proList[n].Value;
            }
            else
            {
                proData[lvInfo.proList[n].Type] = lvInfo.proList[n].Value;
                proIndex.Add(lvInfo.proList[n].Type);
            }
        }

        List<RideGenieSoul> allSoul = UnitySingleton<DataManager>.Instance.GetRildeSoulList();

        for (int n = 0; n < allSoul.Count; ++n)
        {
            // E.g. a soul whose config gives type 3 value 15, with a stored count of 4, adds 60.
            // An unowned soul adds 0 but still registers its type, so that type can appear with
            // value 0.
            int mSoulLevel = GetRideSoulNum(allSoul[n].SoulID);
            for (int k = 0; k < allSoul[n].proList.Count; ++k)
            {
                if (proData.ContainsKey(allSoul[n].proList[k].Type))
                {
                    proData[allSoul[n].proList[k].Type] += allSoul[n].proList[k].Value * mSoulLevel;
                }
                else
                {
                    proData[allSoul[n].proList[k].Type] = allSoul[n].proList[k].Value * mSoulLevel;
                    proIndex.Add(allSoul[n].proList[k].Type);
                }
            }
        }
        allSoul = null;

        List<RideIllsionInfo> allIllLv = UnitySingleton<DataManager>.Instance.GetRildeIllusionlist();
        for (int n = 0; n < allIllLv.Count; ++n)
        {
            // Only illusions present in dicServerIllusion contribute, matched by the config's
            // FashionID.
            if (dicServerIllusion.ContainsKey(allIllLv[n].FashionID))
            {
                RideIllusionLevelInfo illLvInfo = allIllLv[n].GetIllusionLevelInfoByLevel(dicServerIllusion[allIllLv[n].FashionID].CurLevel);
                // An illusion level with no row in the config contributes nothing.
                if (illLvInfo == null)
                {
                    continue;
                }
                for (int j = 0; j < illLvInfo.proList.Count; ++j)
                {
                    if (proData.ContainsKey(illLvInfo.proList[j].Type))
                    {
                        proData[illLvInfo.proList[j].Type] += illLvInfo.proList[j].Value;
                    }
                    else
                    {
                        proData[illLvInfo.proList[j].Type] = illLvInfo.proList[j].Value;
                        proIndex.Add(illLvInfo.proList[j].Type);
                    }
                }
                illLvInfo = null;
            }
        }
        allIllLv = null;
        // Every type in proIndex was written to proData, so this emits exactly one PropertyBase
        // per distinct type.
        for(int n = 0;n < proIndex.Count;++n)
        {
            if (proData.ContainsKey(proIndex[n]))
            {
                MyRideProperty.Add(new PropertyBase(proIndex[n], proData[proIndex[n]]));
            }
        }
    }

    /// <summary>
    /// 骑乘
    /// </summary>
    public void AutoRide(bool bRide = false)
    {
        // Auto-ride is never requested in this server scene type. Otherwise a request is sent only
        // with a ride model, not mounted, no pending auto request, no GraphicsID, no carriage,
        // peaceful state and bRide false. bAutoRide is set after sending, so repeated calls do not
        // resend while it stays set.
        if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA)
        {
            return;
        }
        //需要防止反复发请求
        if (rideModelID > 0 && rideState != RideState.OnRide && !bAutoRide && GraphicsID == 0 && 0 == CarriageID && RState == RoleState.STATE_PEACE && !bRide)
        {
            //骑行
            UnitySingleton<NetManager>.Instance.SendRideStateChange();
            //专门用于AI自动骑行
            bAutoRide = true;
        }
    }





    ///////////////////////// 元素

    /// <summary>
    /// 获得符石元素技能数据
    /// </summary>
    /// <param name="data"></param>
    public void DeserializeYsRune(byte[] data)
    {
        // Layout: uint rune count, and per rune id uint, quality, star, level and name id as int,
        // then the icon string. Then a uint count of base (type, value, next value) int triples,
        // and a uint count of extra triples in the same shape.
        BinarySerializer view = new BinarySerializer(data, 0);
        uint runeNum = view.ReadUInt();
        // Both lists are cleared before their sections are read, so the buffer fully replaces rune
        // and skill state.
        myYsRuneInfo.Clear();
        for (int i = 0; i < runeNum; ++i)
        {
            PlayerYsRuneInfo playYsData = new PlayerYsRuneInfo();
            playYsData.RuneID = view.ReadUInt();
            playYsData.RuneQuality = view.ReadInt();
            playYsData.RuneStar = view.ReadInt();
            playYsData.RuneLv = view.ReadInt();
            playYsData.RuneName = view.ReadInt();
            playYsData.RuneIconName = view.ReadString();

            uint baseProNum = view.ReadUInt();
            List<PropertyBase> baseProList = new List<PropertyBase>();
            for (int j = 0; j < baseProNum; j++)
            {
                PropertyBase basePro = new PropertyBase();
                basePro.Type = view.ReadInt();
                basePro.Value = view.ReadInt();
                basePro.YsRuneNextValue = view.ReadInt();
                baseProList.Add(basePro);
            }
            playYsData.BaseProList = baseProList;

            uint exceProNum = view.ReadUInt();
            List<PropertyBase> exceProList = new List<PropertyBase>();
            for (int j = 0; j < exceProNum; j++)
            {
                PropertyBase exceBasePro = new PropertyBase();
                exceBasePro.Type = view.ReadInt();
                exceBasePro.Value = view.ReadInt();
                exceBasePro.YsRuneNextValue = view.ReadInt();
                exceProList.Add(exceBasePro);
            }
            playYsData.ExceProList = exceProList;

            myYsRuneInfo.Add(playYsData);
        }

        // Skill section: uint count, and per skill id and index as uint, element and level as int.
        // Then a base-property count with (type, value) pairs, an all-property count with pairs,
        // and a uint slot count with (position int, rune id uint) pairs.
        uint skillNum = view.ReadUInt();
        myYsSkillInfo.Clear();
        for (int i = 0; i < skillNum; ++i)
        {
            PlayerYsSkillInfo play = new PlayerYsSkillInfo();
            play.ID = view.ReadUInt();
            play.SkillIndex = view.ReadUInt();
            play.ElementType = view.ReadInt();
            play.Lv = view.ReadInt();

            uint skBaseProNum = view.ReadUInt();
            List<PropertyBase> baseProList = new List<PropertyBase>();
            for (int j = 0; j < skBaseProNum; j++)
            {
                PropertyBase basePro = new PropertyBase();
                basePro.Type = view.ReadInt();
                basePro.Value = view.ReadInt();
                baseProList.Add(basePro);
            }
            play.BaseProList = baseProList;

            uint thisProNum = view.ReadUInt();
            List<PropertyBase> thisProList = new List<PropertyBase>();

            for (int j = 0; j < thisProNum; j++)
            {
                PropertyBase basePro = new PropertyBase();
                basePro.Type = view.ReadInt();
                basePro.Value = view.ReadInt();
                thisProList.Add(basePro);
            }
            play.AllProList = thisProList;

            uint fsListCount = view.ReadUInt();
            // Slots 1 to 4 are pre-filled with 0, so each skill always ends with exactly four
            // slots. Pairs with other positions are still read, keeping the stream aligned, but
            // ignored. E.g. pairs (2, 55) and (7, 9) give slots 1–4 as 0, 55, 0, 0.
            Dictionary<int, uint> tjODic = new Dictionary<int, uint>();
            for (int i2 = 0; i2 < 4; i2++)
            {
                tjODic.Add(i2 + 1, 0);
            }

           
            for (int i2 = 0; i2 < fsListCount; ++i2)//循环装备符石
            {
                int posIndex = view.ReadInt();//哪个位置
                uint runeID = view.ReadUInt();
                if (tjODic.ContainsKey(posIndex))
                {
                    tjODic[posIndex] = runeID;
                }
            }
            // The slot list is built in position order 1 to 4, whatever order the server sent.
            List<PlayerYsSkillFsPosInfo> tjList = new List<PlayerYsSkillFsPosInfo>();
            for (int i2 = 0; i2 < 4; i2++)
            {
                PlayerYsSkillFsPosInfo mtj = new PlayerYsSkillFsPosInfo();
                mtj.Pos = i2 + 1;
                mtj.ID = tjODic[i2 + 1];
                tjList.Add(mtj);
            }
            play.RuneList = tjList;

            myYsSkillInfo.Add(play);
        }
    }
    /// <summary>
    /// 查看符石是否装备在技能上
    /// </summary>
    /// <returns></returns>
    public uint GetYsSkillIDbyRuneID(uint runeID)
    {
        // Returns the ID, not the SkillIndex, of the first skill holding the rune in any slot, or
        // 0 when no skill holds it.
        for (int i = 0; i < myYsSkillInfo.Count; ++i)
        {
            for (int j = 0; j < myYsSkillInfo[i].RuneList.Count; j++)
            {
                if (myYsSkillInfo[i].RuneList[j].ID == runeID)
                {
                    return myYsSkillInfo[i].ID;
                }
            }
        }
        return 0;
    }

    public void GetYsSkillIDAndPosbyRuneID(uint runeID,ref uint skillID,ref int pos)
    {
        // Outputs are reset first and the scan does not stop early, so the last matching slot
        // wins, unlike GetYsSkillIDbyRuneID; both stay 0 when nothing matches.
        skillID = 0;
        pos = 0;
        for (int i = 0; i < myYsSkillInfo.Count; ++i)
        {
            for (int j = 0; j < myYsSkillInfo[i].RuneList.Count; j++)
            {
                if (myYsSkillInfo[i].RuneList[j].ID == runeID)
                {
                    skillID = myYsSkillInfo[i].ID;
                    pos = myYsSkillInfo[i].RuneList[j].Pos;
                }
            }
        }
    }

    /// <summary>
    /// 查找技能信息
    /// </summary>
    /// <returns></returns>
    public PlayerYsSkillInfo GetmyYsSkillInfoByID(int id)
    {
        // Matches on SkillIndex, not ID. A miss returns a new empty object instead of null, so
        // callers need to check its fields.
        for (int i = 0; i < myYsSkillInfo.Count; ++i)
        {
            if (myYsSkillInfo[i].SkillIndex == id)
            {
                return myYsSkillInfo[i];
            }
        }
        return new PlayerYsSkillInfo();
    }
    /// <summary>
    /// 查询符石信息
    /// </summary>
    /// <returns></returns>
    public PlayerYsRuneInfo GetmyYsRuneInfoByID(uint id)
    {
        // A miss returns a new empty object instead of null.
        for (int i = 0; i < myYsRuneInfo.Count; ++i)
        {
            if (myYsRuneInfo[i].RuneID == id)
            {
                return myYsRuneInfo[i];
            }
        }
        return new PlayerYsRuneInfo();
    }
    /// <summary>
    /// 获取未装备的符石背包
    /// </summary>
    /// <returns></returns>
    public List<PlayerYsRuneInfo> GetYsFuShiBeiPack()
    {
        // Gathers every rune ID sitting in any skill slot, then returns the runes not in that set,
        // in myYsRuneInfo order.
        List<uint> idList = new List<uint>();
        for (int i = 0; i < myYsSkillInfo.Count; ++i)
        {
            for (int j = 0; j < myYsSkillInfo[i].RuneList.Count; j++)
            {
                if (!idList.Contains(myYsSkillInfo[i].RuneList[j].ID))
                {
                    idList.Add(myYsSkillInfo[i].RuneList[j].ID);
                }
            }
        }
        List<PlayerYsRuneInfo> _list = new List<PlayerYsRuneInfo>();
        for (int i = 0; i < myYsRuneInfo.Count; ++i)
        {
            if (!idList.Contains(myYsRuneInfo[i].RuneID))
            {
                _list.Add(myYsRuneInfo[i]);
            }
        }
        return _list;
    }
    /// <summary>
    /// 镶嵌符石
    /// </summary>
    /// <param name="msg"></param>
    public void YsFuShiXQReturn(MSGS2C_ELESKILL_INLAY msg)
    {
        // Finds the skill by ID. If none matches, the freshly built placeholder remains, and the
        // method stops when its ID is 0.
        PlayerYsSkillInfo thisSkillInfo = new PlayerYsSkillInfo();
        for (int i = 0; i < myYsSkillInfo.Count; ++i)
        {
            if (myYsSkillInfo[i].ID == msg.skillid)
            {
                thisSkillInfo = myYsSkillInfo[i];
                break;
            }
        }
        if (thisSkillInfo.ID == 0)
        {
            return;
        }
        // Only the first slot with the message's position gets the new rune.
        for (int i = 0; i < thisSkillInfo.RuneList.Count; ++i)
        {
            if (thisSkillInfo.RuneList[i].Pos == msg.position)
            {
                thisSkillInfo.RuneList[i].ID = msg.runeid;
                break;
            }
        }
        // UI refresh and red tips happen only while the skill window exists.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UISkill))
        {
            UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
            UISkill.bRefreshRed = true;
            UIYsSkill.bRefreshXQReturn = true;
        }
    }
    /// <summary>
    /// 符石装备状态处理
    /// </summary>
    /// <param name="msg"></param>
    public void YsFuShiZCReturn(MSGS2C_ELESKILL_REMOVE msg)
    {
        // Same lookup as the inlay handler, but the matching slot is emptied by setting its rune
        // ID to 0.
        PlayerYsSkillInfo thisSkillInfo = new PlayerYsSkillInfo();
        for (int i = 0; i < myYsSkillInfo.Count; ++i)
        {
            if (myYsSkillInfo[i].ID == msg.skillid)
            {
                thisSkillInfo = myYsSkillInfo[i];
                break;
            }
        }
        if (thisSkillInfo.ID == 0)
        {
            return;
        }
        for (int i = 0; i < thisSkillInfo.RuneList.Count; ++i)
        {
            if (thisSkillInfo.RuneList[i].Pos == msg.position)
            {
                thisSkillInfo.RuneList[i].ID = 0;
                break;
            }
        }
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UISkill))
        {
            UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
            UISkill.bRefreshRed = true;
            UIYsSkill.bRefreshXQReturn = true;
        }
    }
    /// <summary>
    /// 符石获取
    /// </summary>
    /// <param name="msg"></param>
    public void GetNewYsRune(MSGS2C_ELESKILL_GETRUNE msg)
    {
        // A new rune starts at level 0. Properties are split by type: values 7180–7199 go to the
        // base list and 7101–7177 to the extra list. Other types such as 7100, 7178, 7179 or 7200
        // are dropped.
        PlayerYsRuneInfo play = new PlayerYsRuneInfo();
        play.RuneID = msg.runeid;
        play.RuneQuality = msg.quailty;
        play.RuneStar = msg.nStar;
        play.RuneLv = 0;
        play.RuneName = msg.nameID;
        play.RuneIconName = msg.iconName;

        List<PropertyBase> baseProList = new List<PropertyBase>();
        List<PropertyBase> exceProList = new List<PropertyBase>();

        if (msg.data != null)
        {
            // Reads msg.num entries from msg.data, so num must not exceed the array length.
            for (int i = 0; i < msg.num; i++)
            {
                PropertyBase basePro = new PropertyBase();
                basePro.Type = msg.data[i].Type;
                basePro.Value = msg.data[i].Value;
                basePro.YsRuneNextValue = msg.data[i].YsRuneNextValue;
                if (msg.data[i].Type > 7179 && msg.data[i].Type < 7200)
                {
                    baseProList.Add(basePro);
                }
                else if (msg.data[i].Type > 7100 && msg.data[i].Type < 7178)
                {
                    exceProList.Add(basePro);
                }
            }
        }
        play.BaseProList = baseProList;
        play.ExceProList = exceProList;

        myYsRuneInfo.Add(play);
    }
    /// <summary>
    /// 符石技能激活
    /// </summary>
    /// <param name="msg"></param>
    public void GetNewYsSkill(MSGS2C_ELESKILL_ACTIVE msg)
    {
        PlayerYsSkillInfo play = new PlayerYsSkillInfo();
        play.ID = msg.skillid;
        play.SkillIndex = msg.skillindex;
        play.ElementType = msg.ElementType;
        play.Lv = msg.level;

        List<PlayerYsSkillFsPosInfo> tjList = new List<PlayerYsSkillFsPosInfo>();
        // A new skill gets four empty slots numbered 1 to 4, the same shape DeserializeYsRune
        // builds.
        for (int i2 = 0; i2 < 4; i2++)
        {
            PlayerYsSkillFsPosInfo mtj = new PlayerYsSkillFsPosInfo();
            mtj.Pos = i2 + 1;
            mtj.ID = 0;
            tjList.Add(mtj);
        }
        play.RuneList = tjList;
        myYsSkillInfo.Add(play);
    }
    /// <summary>
    /// 分解符石
    /// </summary>
    /// <param name="id"></param>
    public void DeleteYsRune(uint id)
    {
        // Removes entries with the given rune ID from the owned rune list.
        for (int i = 0; i < myYsRuneInfo.Count; ++i)
        {
            if (myYsRuneInfo[i].RuneID == id)
            {
                myYsRuneInfo.RemoveAt(i);
            }
        }
    }
    /// <summary>
    /// 强化符石返回
    /// </summary>
    /// <param name="msg"></param>
    public void QhRuneReturn(MSGS2C_ELESKILL_INTENSIFY msg)
    {
        // If no rune matches, the add window receives this empty GoodsData; otherwise it receives
        // the data of the last matching rune after its update.
        GoodsData runeGoodsData = new GoodsData();
        for (int i = 0; i < myYsRuneInfo.Count; ++i)
        {
            if (myYsRuneInfo[i].RuneID == msg.runeid)
            {
                myYsRuneInfo[i].RuneLv = msg.level;

                List<PropertyBase> baseProList = new List<PropertyBase>();
                List<PropertyBase> exceProList = new List<PropertyBase>();

                // Properties are replaced wholesale with the same type ranges as GetNewYsRune:
                // 7180–7199 as base, 7101–7177 as extra, the rest dropped.
                if (msg.data != null)
                {
                    for (int j = 0; j < msg.num; j++)
                    {
                        PropertyBase basePro = new PropertyBase();
                        basePro.Type = msg.data[j].Type;
                        basePro.Value = msg.data[j].Value;
                        basePro.YsRuneNextValue = msg.data[j].YsRuneNextValue;
                        if (msg.data[j].Type > 7179 && msg.data[j].Type < 7200)
                        {
                            baseProList.Add(basePro);
                        }
                        else if (msg.data[j].Type > 7100 && msg.data[j].Type < 7178)
                        {
                            exceProList.Add(basePro);
                        }
                    }
                }

                myYsRuneInfo[i].BaseProList = baseProList;
                myYsRuneInfo[i].ExceProList = exceProList;

                runeGoodsData = myYsRuneInfo[i].GetThisGoodsData();
            }
        }
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UISkill))
        {
            UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
            UISkill.bRefreshRed = true;
            UIYsSkill.bRefreshQHReturn = true;

            UIYsFuShi_Add.ThisGD = runeGoodsData;
            UIYsFuShi_Add.bUpdata = true;
        }
    }

    public void SetSkillInfo(byte[] data)
    {
        // Layout: int count, then per skill id, level and cooldown as int and last time as ulong.
        // Each skill is handed to DataManager, and the main skill list and auto-fight list are
        // rebuilt once after all are added.
        BinarySerializer view = new BinarySerializer(data, 0);

        int listNum = view.ReadInt();

        for (int i = 0; i < listNum; ++i)
        {
            SkillInfo mSkill = new SkillInfo();
            mSkill.SkillID = view.ReadInt();
            mSkill.SkillLv = view.ReadInt();
            mSkill.SkillCoolDownTime = view.ReadInt();
            mSkill.SkillLastTime = view.ReadULong();
            UnitySingleton<DataManager>.Instance.AddSkillInfo(mSkill);
        }

        UnitySingleton<DataManager>.Instance.UpdateAllMainSkillInfo();//更新主界面技能列表UI
        UnitySingleton<DataManager>.Instance.InitPlayerAutoFightSkillList();

        view = null;
        data = null;
    }
    public void SetCameraView(float scale)
    {
        // The main player in the ride-building state ignores camera changes.
        if (isMain && RState == RoleState.STATE_RIDEBUILDING)
        {
            return;
        }
        // Scale is clamped to 0–1 before interpolating distance from 9 to max_d and height from 7
        // to max_h. E.g. scale 0.5 with max_d 15 and max_h 11 gives distance 12 and height 9.
        if (scale > 1f)
        {
            scale = 1f;
        }
        else if (scale < 0)
        {
            scale = 0;
        }
        SetCameraView(Mathf.Lerp(9f, max_d, scale), Mathf.Lerp(7f, max_h, scale));
    }
    public void SetCameraView(float distance, float height)
    {
        // Without a camera controller the call does nothing.
        if (cameraController != null)
        {
            cameraController.distance = distance;
            cameraController.height = height;
        }
    }

    //玩家更新
    void FixedUpdate()
    {
        // The special model type is updated even while the player is inactive or not yet
        // initialised.
        if (specialType != ModelSpecialType.None)
        {
            UpdateSpecialType();
        }
        if (!bActive || !bInit)
        {
            return;
        }
        //清理空引用
        if (Time.frameCount % 100 == 0)
        {
            // Time.frameCount counts rendered frames while FixedUpdate can run zero or several
            // times per frame, so this cleanup can run more than once in a qualifying frame or be
            // skipped.
            ClearNullEffect();
        }

        UpdatePos();
        UpdateMove();
        OtherMove();

        UpdateAotoMovingRiding();
        UpdateAutoFightExp();
        if (Time.frameCount % 10 == 0)
        {
            // Every tenth frame a position below y 0 is snapped back to the scene height at the
            // same x and z.
            Vector3 pos = transform.position;
            if (pos.y < 0)
            {
                transform.position = SceneManager.CurSceneInfo.GetRealVec(transform.position.x, transform.position.z);
            }
        }
        // Order matters: movement and riding update first, then skill state, target search, AI and
        // normal attack, so each step sees this tick's position.
        UpdateSkillWait();
        UpdateSkillMove();

        FindRloe();
        AutoFightAI();
        UseNomalAttck();

        UpdateSkillCambom();

        UpdateCarriage();
        UpdateModelShow();

        // Potions, pickup, auto-sell, auto-fight and fashion red tips only run for the main
        // player.
        if (IsMain)
        {
            UpdateSkillGuide();
            UpdateAutoHP_MP();
            UpdatePick();
            UpdateAutoSellEatGood();
            UpdateAutoFightTemp();
            UIRoleFashion.UpdateRedTip();
        }
    }

    void UpdatePick()
    {
        if (isMain == false)
        {
            return;
        }
        // Accumulates fixed-step time, and once it passes 1 second tries a pickup and resets to 0,
        // dropping the remainder, so attempts come slightly over a second apart.
        pickup_time += Time.fixedDeltaTime;
        if (pickup_time > 1)
        {
            pickup_time = 0;
            TryPickUp();
        }
    }
}
