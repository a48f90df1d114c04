/*
 * Keeps the player's state for several game systems (moling, ShenShou beasts and their equipment,
 * ancient treasures, elder scrolls, ShenMo, a map light and fashion). It fills that state from
 * server byte buffers and then updates it from single server messages. Each Deserialize or
 * Set...Data method reads fields through BinarySerializer in a fixed order, so its reads must
 * match the buffer layout exactly; most clear their target collection first, so a call replaces
 * the old state rather than merging with it. ShenShou equipment lives in three places that must
 * stay in step: the bag list SSBagEquipList, each beast's dicEquip inside dicShenShouSeverInfo,
 * and the flat AllSSEquipList of worn pieces. Handlers that change any of these rerun CheckSSRed
 * afterwards.
 */
using System.Collections.Generic;

using UnityEngine;



public partial class Player : Role
{
    #region 魔灵
    /// <summary>
    /// Buffer layout: a uint count of moling records, each made of four ints (molID, MolIndex,
    /// MolLevel, molExp), then a byte count of slot entries, each a byte position and an int moling
    /// id. After parsing, the equip flags are derived before the other two follow-up steps run.
    /// </summary>
    public void DeserializeMoling(byte[] data)
    {
        BinarySerializer serializer = new BinarySerializer(data, 0);

        uint molingNum = serializer.ReadUInt();
        // The list is cleared so a repeated sync replaces the old records instead of appending
        // duplicates.
        myMolList.Clear();
        for (int i = 0; i < molingNum; i++)
        {
            MyMolServerInfo info = new MyMolServerInfo();
            info.molID = serializer.ReadInt();

            info.MolIndex = serializer.ReadInt();

            info.MolLevel = serializer.ReadInt();

            // Exp is read as a signed int and cast, so its bits are reinterpreted as uint.
            info.molExp = (uint)serializer.ReadInt();

            // Config rows are keyed by MolIndex, not molID; when no row exists, the type, quality
            // and equip-type fields keep their defaults and the record is still added.
            MolDInfo serverConfigInfo = UnitySingleton<DataManager>.Instance.GetMyMolInfoByID(info.MolIndex);

            if (serverConfigInfo != null)
            {
                info.MolFJType = serverConfigInfo.FJType;
                info.MolingType = serverConfigInfo.MolingType;
                info.MolQuality = serverConfigInfo.Quality;
                info.MolEquipType = serverConfigInfo.MolEquipType;
            }

            myMolList.Add(info);
        }


        // The slot count is a single byte, so at most 255 entries; a repeated position keeps the
        // last id read.
        int posNum = serializer.ReadByte();
        myUseMolPosInfo.Clear();
        for (int i = 0; i < posNum; i++)
        {
            int pos = serializer.ReadByte();

            int moId = serializer.ReadInt();

            myUseMolPosInfo[pos] = moId;
        }

        // This runs only after both myMolList and myUseMolPosInfo are rebuilt, because it reads
        // the second to set flags on the first.
        SetMolEquipInfo();

        SetMolingProp();

        SetMolCanEquip();

    }

    /// <summary>
    /// Marks IsEquip on each moling whose id is held in slots 1 to 7; ids under any other key are
    /// ignored. Example: slots {1:50, 3:72, 9:80} mark 50 and 72 as equipped and leave 80
    /// unequipped.
    /// </summary>
    void SetMolEquipInfo()
    {
        List<int> molEquipIds = new List<int>();

        for (int i = 1; i <= 7; i++)
        {
            if (myUseMolPosInfo.ContainsKey(i))
                molEquipIds.Add(myUseMolPosInfo[i]);
        }

        for (int i = 0; i < myMolList.Count; i++)
        {
            // Every entry is assigned, so flags from an earlier sync are cleared as well as set.
            myMolList[i].IsEquip = molEquipIds.Contains(myMolList[i].molID);
        }
        molEquipIds = null;
    }

    /// <summary>
    /// Moves the equipped flag for one slot: the slot's current occupant is cleared and newID is
    /// set. It reads myUseMolPosInfo but does not write it. With an empty slot oldID stays 0. If
    /// oldID equals newID, the set runs after the clear in the same pass, so the entry ends up
    /// equipped.
    /// </summary>
    void SetTheMolEquip(int pos, int newID)
    {
        int oldID = 0;
        if (myUseMolPosInfo.ContainsKey(pos))
        {
            oldID = myUseMolPosInfo[pos];
        }

        for (int i = 0; i < myMolList.Count; i++)
        {
            if (myMolList[i].molID == oldID)
            {
                myMolList[i].IsEquip = false;
            }
            if (myMolList[i].molID == newID)
            {
                myMolList[i].IsEquip = true;
            }
        }

    }

    #endregion

    #region 守护
    /// <summary>
    /// Empties the three ShenShou collections; MaxSSCZ and curSSCZ keep their values.
    /// </summary>
    public void ClearSSData()
    {
        dicShenShouSeverInfo.Clear();
        SSBagEquipList.Clear();
        AllSSEquipList.Clear();
    }

    /// <summary>
    /// The bag counts as full at 84 pieces, the same threshold AddOneSSgoods and DelSSgoods use for
    /// the full notice.
    /// </summary>
    public bool SSPackageIsFull 
    {
         get{ return SSBagEquipList.Count >= 84; } 
    }

    /// <summary>
    /// Compares the number of assisting beasts with the server-given limit.
    /// </summary>
    public bool SSZZIsFull
    {
        get { return curSSCZ >= MaxSSCZ; }
    }

    /// <summary>
    /// Buffer layout: uint MaxSSCZ, uint beast count, each beast parsed by
    /// ShenShouServerInfo.SetData, then a byte count of bag pieces, each parsed by
    /// SSEquipServer.SetData. The bag list is cleared only when that last section is reached.
    /// </summary>
    public void DeserializeShenShou(byte[] data)
    {        
        BinarySerializer serializer = new BinarySerializer(data,0);

        MaxSSCZ = serializer.ReadUInt();

        int dogzNum = (int)serializer.ReadUInt();

        // The assisting count is recomputed from each beast's isUse flag rather than read from the
        // buffer.
        curSSCZ = 0;

        dicShenShouSeverInfo.Clear();
        AllSSEquipList.Clear();

        for (int i = 0; i < dogzNum; i++)
        {
            ShenShouServerInfo info = new ShenShouServerInfo();
            info.SetData(serializer);

            // Worn pieces in slots 1 to 5 go into AllSSEquipList as the objects GetEquipByPos
            // returns, so later level changes made through that list are seen on the beast too.
            for (int z = 1; z <= 5; z++)
            {
                SSEquipServer zbInfo = info.GetEquipByPos(z);
                if(zbInfo != null)
                    AllSSEquipList.Add(zbInfo);
            }
            if (info.isUse == 1)
            {
                curSSCZ++;
            }
            // A repeated dogzID overwrites the earlier beast in the dictionary, but the earlier
            // beast's pieces stay in AllSSEquipList and its isUse has already been counted.
            dicShenShouSeverInfo[(int)info.dogzID] = info;
        }
        byte eqNum = serializer.ReadByte();
        SSBagEquipList.Clear();
        for (int i = 0; i < eqNum; i++)
        {
            SSEquipServer eqInfo = new SSEquipServer();
            eqInfo.SetData(serializer);
            // Bag pieces are marked as not worn, whatever SetData read.
            eqInfo._isEquip = 0;
            SSBagEquipList.Add(eqInfo);
        }
    }

    /// <summary>
    /// Returns the live dictionary, so changes made by callers change the player's state.
    /// </summary>
    public Dictionary<int, ShenShouServerInfo> GetAllSSDictionary()
    {
        return dicShenShouSeverInfo;
    }

    public ShenShouServerInfo GetSSInfos(int SSID)
    {
        if (dicShenShouSeverInfo.ContainsKey(SSID))
        {
            return dicShenShouSeverInfo[SSID];
        }
        return null;
    }

    /// <summary>
    /// A beast assists only when isUse is exactly 1; an unknown id gives false.
    /// </summary>
    public bool GetSSIsAssist(int SSID)
    {
        return dicShenShouSeverInfo.ContainsKey(SSID) && dicShenShouSeverInfo[SSID].isUse == 1;
    }

    /// <summary>
    /// Builds a bag piece from the add message. SetBaseInfo runs before the num properties from
    /// data are attached. The red markers are then rechecked, and the full notice is raised again
    /// on every add while the bag holds 84 or more.
    /// </summary>
    public void AddOneSSgoods(MSGS2C_MA_GOODS_ADD addMsg)
    {
        SSEquipServer eqInfo = new SSEquipServer();
        eqInfo.baseIndex = addMsg.nBaseIndex;
        eqInfo.EquipID = addMsg.nIndex;
        eqInfo.intensifyExp = addMsg. nPoint;
        eqInfo.intensifyLevel = addMsg.nLevel;
        eqInfo.SetBaseInfo();
        for (int i = 0; i < addMsg.num; i++)
        {
            PropertyBase shuxing = new PropertyBase(addMsg.data[i].nId, addMsg.data[i].nValue);
            eqInfo.pro.Add(shuxing);
        }
        
        SSBagEquipList.Add(eqInfo);

        CheckSSRed();

        if (SSBagEquipList.Count >= 84)
        {
            UnitySingleton<DataManager>.Instance.ShowPlayerShenShouBagFull(true);
        }
    }

    /// <summary>
    /// Removes only the first piece with that EquipID. The full notice is hidden whenever fewer
    /// than 84 remain, even if nothing matched.
    /// </summary>
    public void DelSSgoods(uint eqID)
    {
        for (int i = 0; i < SSBagEquipList.Count; i++)
        {
            if (SSBagEquipList[i].EquipID == eqID)
            {
                SSBagEquipList.Remove(SSBagEquipList[i]);
                break;
            }
        }
        CheckSSRed();
        if (SSBagEquipList.Count < 84)
        {
            UnitySingleton<DataManager>.Instance.ShowPlayerShenShouBagFull(false);
        }
    }

    /// <summary>
    /// The slot must match exactly and the quality must be at least the given one; with Quality 3,
    /// pieces of quality 3 and 4 qualify.
    /// </summary>
    public List<SSEquipServer> GetEquipListByPosQuality(int pos, int Quality)
    {
        List<SSEquipServer> temp = new List<SSEquipServer>();
        for (int i = 0; i < SSBagEquipList.Count; i++)
        {
            if (pos == SSBagEquipList[i].EquipPos && SSBagEquipList[i].Quality >= Quality)
            {
                temp.Add(SSBagEquipList[i]);
            }
        }
        return temp;
    }

    /// <summary>
    /// Bag pieces the ShenShou foundry recipe takes, skipping ids already in withoutList. A 0 star
    /// or colour in the recipe accepts any value. Example: nEqStar 0 and nEqColor 4 keep every
    /// unlisted piece whose base goods quality is 4. A null recipe gives an empty list.
    /// </summary>
    public List<SSEquipServer> GetSSEquipFoundryList(List<uint> withoutList, SSHCInfo CurrSetting)
    {
        List<SSEquipServer> result = new List<SSEquipServer>();
        if (CurrSetting == null)
            return result;
        for (int i = 0; i < SSBagEquipList.Count; i++)
        {
            if (withoutList.Contains(SSBagEquipList[i].EquipID))
                continue;
            // Star and quality come from the goods table entry for baseIndex, not from fields on
            // the piece itself.
            GoodsData equipBase = UnitySingleton<GoodsManager>.Instance.GetGoods((int)SSBagEquipList[i].baseIndex);
            if (CurrSetting.sshcgood.nEqStar != 0 && equipBase.StarLv != CurrSetting.sshcgood.nEqStar)
                continue;
            if (CurrSetting.sshcgood.nEqColor != 0 && equipBase.Quality != CurrSetting.sshcgood.nEqColor)
                continue;
            result.Add(SSBagEquipList[i]);
        }
        return result;
    }

    /// <summary>
    /// Bag equipment the foundry's current recipe (CurrSetting) takes, leaving out the goods ids
    /// already put in (withoutList) and worn gear. A 0 star, colour, step, occupation or slot in the
    /// setting takes any value; bAngelArms 1 takes only angel arms. A null setting gives an empty list.
    /// </summary>
    public List<Goods> GetEqueFoundryList(List<uint> withoutList, UISettingChild CurrSetting)
    {
        List<Goods> result = new List<Goods>();
        if (CurrSetting == null)
            return result;
        List<Goods> bagList = GetBagEquipList();
        for (int i = 0; i < bagList.Count; i++)
        {
            if (withoutList.Contains(bagList[i].ID) || BInEquip(bagList[i].ID))
                continue;
            // Base data is looked up by OrgName; goods without a table entry are skipped before
            // any filter is checked.
            GoodsData equipBase = UnitySingleton<GoodsManager>.Instance.GetGoods(bagList[i].OrgName);
            if (equipBase == null)
                continue;
            if (CurrSetting.equipStar != 0 && equipBase.StarLv != CurrSetting.equipStar)
                continue;
            if (CurrSetting.equipColor != 0 && equipBase.Quality != CurrSetting.equipColor)
                continue;
            if (CurrSetting.equipStep != 0 && equipBase.StepLv != CurrSetting.equipStep)
                continue;
            if (CurrSetting.equipOcc != 0 && equipBase.OccLimit != CurrSetting.equipOcc)
                continue;
            if (CurrSetting.equipPosition != 0 && (int)equipBase.EquipPos != CurrSetting.equipPosition)
                continue;
            if (CurrSetting.bAngelArms != 0 && equipBase.IsAngelArms == 0)
                continue;
            result.Add(bagList[i]);
        }
        return result;
    }

    /// <summary>
    /// Searches the bag only, so worn pieces are not found; the first match wins.
    /// </summary>
    public SSEquipServer GetEqServerByID(uint id)
    {
        for (int i = 0; i < SSBagEquipList.Count; i++)
        {
            if (SSBagEquipList[i].EquipID == id)
                return SSBagEquipList[i];
        }
        return null;
    }

    /// <summary>
    /// Changes only the beast's isUse flag. The assisting count is adjusted separately by
    /// SetNewSScurCZ, which takes the same message type.
    /// </summary>
    public void SetNewSSUse(MSGS2C_MA_IS_USE ssUseMsg)
    {
        if (dicShenShouSeverInfo.ContainsKey((int)ssUseMsg.nMAID))
        {
            dicShenShouSeverInfo[(int)ssUseMsg.nMAID].isUse = (int)ssUseMsg.nIsUse;
        }
        CheckSSRed();
    }

    /// <summary>
    /// Any positive nIsUse adds one and zero subtracts one; for example curSSCZ 2 with nIsUse 1
    /// becomes 3. Unknown beasts leave the count unchanged.
    /// </summary>
    public void SetNewSScurCZ(MSGS2C_MA_IS_USE ssMsg)
    {
        if (dicShenShouSeverInfo.ContainsKey((int)ssMsg.nMAID))
        {
            uint czNum = 0;
            czNum = curSSCZ;
            if (ssMsg.nIsUse > 0)
            {
                czNum += 1;
            }
            else
            {
                czNum -= 1;
            }
            curSSCZ = czNum;
        }
    }

    /// <summary>
    /// Builds a worn piece from the message and records it both in AllSSEquipList and in the
    /// beast's dicEquip under nPos. It does not remove the piece from the bag list, and nothing is
    /// recorded for an unknown beast.
    /// </summary>
    public void SetOneEqUse(MSGS2C_MA_EQUIP_UP upMsg)
    {
        if (dicShenShouSeverInfo.ContainsKey(upMsg.nID))
        {
            SSEquipServer info = new SSEquipServer();
            info.EquipID = upMsg.nIndex;
            info.baseIndex = upMsg.nBaseIndex;
            info.intensifyExp = upMsg.nPoint;
            info.intensifyLevel = upMsg.nLevel;
            info.SSID = (uint)upMsg.nID;
            info._isEquip = 1;

            info.SetBaseInfo();
            AllSSEquipList.Add(info);
            for (int i = 0; i < upMsg.num; i++)
            {
                PropertyBase shuxing = new PropertyBase(upMsg.data[i].nId, upMsg.data[i].nValue);
                info.pro.Add(shuxing);
            }
            // Dictionary.Add throws if nPos is already taken, so the old piece must be removed
            // first, for example through SetOneEqNoUse.
            dicShenShouSeverInfo[upMsg.nID].dicEquip.Add(upMsg.nPos, info);
        }
        CheckSSRed();
    }

    /// <summary>
    /// Only beasts listed in the dogz config are rechecked; beasts present only in the dictionary
    /// are skipped.
    /// </summary>
    public void CheckSSRed()
    {
        List<SSInfoThis> dogzShuju = UnitySingleton<DataManager>.Instance.dogzConfig.dogzInfos;
        for (int i = 0; i < dogzShuju.Count; i++)
        {
            if (dicShenShouSeverInfo.ContainsKey(dogzShuju[i].id))
            {
                dicShenShouSeverInfo[dogzShuju[i].id].CheckRed();
            }
        }
    }

    /// <summary>
    /// Drops the worn piece from AllSSEquipList by reference, then from the beast's slot. The piece
    /// is not returned to the bag list.
    /// </summary>
    public void SetOneEqNoUse(uint id, int pos)
    {
        if (dicShenShouSeverInfo.ContainsKey((int)id))
        {
            SSEquipServer ssEqInfo = dicShenShouSeverInfo[(int)id].GetEquipByPos(pos);
            if (ssEqInfo != null)
            {
                AllSSEquipList.Remove(ssEqInfo);
            }
            dicShenShouSeverInfo[(int)id].RemoveEquipByPos(pos);
        }
        CheckSSRed();
    }

    /// <summary>
    /// Clears slots 1 to 5 of one beast the same way SetOneEqNoUse clears a single slot.
    /// </summary>
    public void SetAllEqNoUse(uint id)
    {
        if (dicShenShouSeverInfo.ContainsKey((int)id))
        {
            for (int i = 1; i <= 5; i++)
            {
                SSEquipServer ssEqInfo = dicShenShouSeverInfo[(int)id].GetEquipByPos(i);
                if (ssEqInfo != null)
                {
                    AllSSEquipList.Remove(ssEqInfo);
                }
                dicShenShouSeverInfo[(int)id].RemoveEquipByPos(i);
            }            
        }

        // The recheck runs over the main player's beast dictionary, which matches CheckSSRed when
        // this player is the main player.
        Dictionary<int, ShenShouServerInfo> pDicSSinfor = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetAllSSDictionary();
        if (pDicSSinfor == null)
        {
            return;
        }
        List<SSInfoThis> dogzShuju = UnitySingleton<DataManager>.Instance.dogzConfig.dogzInfos;
        for (int i = 0; i < dogzShuju.Count; i++)
        {
            if (pDicSSinfor.ContainsKey(dogzShuju[i].id))
            {
                pDicSSinfor[dogzShuju[i].id].CheckRed();
            }
        }
        
    }

    /// <summary>
    /// Finds the worn piece matching beast, base index and equip id; only the first match gets the
    /// new exp and level, and SetBaseInfo reruns so its derived values follow the new level. Bag
    /// pieces are not searched.
    /// </summary>
    public void SetIntensifyEq(MSGS2C_MA_EQUIP_INTENSIFY iMsg)
    {
        for (int i = 0; i < AllSSEquipList.Count; i++)
        {
            if (AllSSEquipList[i].SSID != iMsg.nID) 
                continue;

            if (AllSSEquipList[i].baseIndex != iMsg.nBaseIndex)
                continue;

            if (AllSSEquipList[i].EquipID != iMsg.nIndex) 
                continue;

            AllSSEquipList[i].intensifyExp = iMsg.nPoint;
            AllSSEquipList[i].intensifyLevel = iMsg.nLevel;
            AllSSEquipList[i].SetBaseInfo();
            return;
        }
    }

    public void SetNewSSOpen(MSGS2C_MA_IS_OPEN oMsg)
    {
        if (dicShenShouSeverInfo.ContainsKey((int)oMsg.nMAID))
        {
            dicShenShouSeverInfo[(int)oMsg.nMAID].isOpen = (int)oMsg.nIsOpen;
        }
    }

    /// <summary>
    /// Only the limit changes; curSSCZ is left as it is, so SSZZIsFull is reevaluated against the
    /// new limit.
    /// </summary>
    public void SetNewCZnum(MSGS2C_MA_ADD_MAX_COUNT addMsg)
    {
        MaxSSCZ = addMsg.nMaxUseCount;
    }

    /// <summary>
    /// Worn pieces of beasts whose isUse is 1; pieces whose SSID has no entry in the dictionary are
    /// skipped.
    /// </summary>
    public List<SSEquipServer> GetALLSSUseEq()
    {
        List<SSEquipServer> ssu = new List<SSEquipServer>();
        for (int i = 0; i < AllSSEquipList.Count; i++)
        {
            if (dicShenShouSeverInfo.ContainsKey((int)AllSSEquipList[i].SSID))
            {
                if (dicShenShouSeverInfo[(int)AllSSEquipList[i].SSID].isUse == 1)
                {
                    ssu.Add(AllSSEquipList[i]);
                }
            }
        }
        return ssu;
    }
    
    /// <summary>
    /// Returns the live bag list itself; the null result happens only when the field is null.
    /// </summary>
    public List<SSEquipServer> GetSSBagInfo()
    {
        if (SSBagEquipList != null)
        {
            return SSBagEquipList;
        }
        return null;
    }

    /// <summary>
    /// Same filter as GetEquipListByPosQuality, but it stops at the first match instead of building
    /// a list.
    /// </summary>
    public bool HaveSSEquipToUse(int pos, int quality)
    {
        for (int i = 0; i < SSBagEquipList.Count; i++)
        {
            if (SSBagEquipList[i].EquipPos == pos && SSBagEquipList[i].Quality >= quality)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// With onlyMatal only pieces with EquipPos 0 are kept; the quality bound is an upper limit, so
    /// Quality 3 keeps qualities 1 to 3 and drops 4.
    /// </summary>
    public List<SSEquipServer> CheckShowGoodsList(bool onlyMatal, int Quality)
    {
        List<SSEquipServer> temp = new List<SSEquipServer>();
        for (int i = 0; i < SSBagEquipList.Count; i++)
        {
            if (onlyMatal && SSBagEquipList[i].EquipPos != 0)
                continue;

            if (SSBagEquipList[i].Quality > Quality)
                continue;
            temp.Add(SSBagEquipList[i]);

        }
        return temp;
    }

    /// <summary>
    /// Here onlyMatal drops pieces with EquipPos 0, whereas CheckShowGoodsList keeps only those.
    /// Quality is a lower bound, and the star must equal filterStar unless isAllStar is set.
    /// </summary>
    public List<SSEquipServer> CheckShowEquipListInBag(int filterQuality, int filterStar,bool onlyMatal,bool isAllStar)
    {
        List<SSEquipServer> temp = new List<SSEquipServer>();
        for (int i = 0; i < SSBagEquipList.Count; i++)
        {
            if (onlyMatal && SSBagEquipList[i].EquipPos == 0)
                continue;
            if (SSBagEquipList[i].Quality < filterQuality)
                continue;

            if (!isAllStar && SSBagEquipList[i].StarLv != filterStar)
                continue;

            temp.Add(SSBagEquipList[i]);
        }
        return temp;
    }

    /// <summary>
    /// Returns 0 both when no bag piece has the id and when the matching piece sits in position 0.
    /// </summary>
    public int GetEqPosByID(uint id)
    {
        for (int i = 0; i < SSBagEquipList.Count; i++)
        {
            if (SSBagEquipList[i].EquipID == id)
            {
                return SSBagEquipList[i].EquipPos;
            }
        }
        return 0;
    }

    /// <summary>
    /// Scans the whole bag and keeps the last match. When nothing matches, it returns the newly
    /// created empty SSEquipServer rather than null; null comes only when the list field is null.
    /// </summary>
    public SSEquipServer GetSSEqBagInfos(int id)
    {
        SSEquipServer newInfo = new SSEquipServer();
        if (SSBagEquipList == null)
        {
            return null;
        }

        for (int i = 0; i < SSBagEquipList.Count; i++)
        {
            if (SSBagEquipList[i].EquipID == id)
            {
                newInfo = SSBagEquipList[i];
            }
        }
        return newInfo;
    }

    /// <summary>
    /// Looks only at worn pieces; the first EquipID match wins.
    /// </summary>
    public SSEquipServer GetSSUseEqInfoByID(int id)
    {
        for (int i = 0; i < AllSSEquipList.Count; i++)
        {
            if (AllSSEquipList[i].EquipID == id)
            {
                return AllSSEquipList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// First worn piece on the given beast in the given slot, or null.
    /// </summary>
    public SSEquipServer GetSSUseEqInfoByPos(int ssID, int eqPos)
    {
        for (int i = 0; i < AllSSEquipList.Count; i++)
        {
            if (AllSSEquipList[i].SSID == ssID && AllSSEquipList[i].EquipPos == eqPos)
            {
                return AllSSEquipList[i];
            }
        }
        return null;
    }
    #endregion

    #region 古代宝藏
    /// <summary>
    /// Stores the group and quest ids for SetTreasureQuest to hand back.
    /// </summary>
    public void SetPlayerTreasureQuest(int GID, int QID)
    {
        TreasureQuestID = QID;

        TreasureQeustGroup = GID;
    }

    /// <summary>
    /// Reads the stored ids back through out parameters; it changes nothing on the player.
    /// </summary>
    public void SetTreasureQuest(out int gID ,out int qID)
    {
        qID = TreasureQuestID;

        gID = TreasureQeustGroup;
    }

    /// <summary>
    /// Buffer layout: int current position, int count, then three ints per treasure (pos, index,
    /// quality). The list is cleared before the buffer is read.
    /// </summary>
    public void DeserializeTreasuresData(byte[] data)
    {
        myTreasuresInfo.Clear();

        BinarySerializer serializer = new BinarySerializer(data, 0);

        m_curtreasurepos = serializer.ReadInt();

        int num = serializer.ReadInt();
        for (int i = 0; i < num; i++)
        {
            MyAncientTreasuresInfo one = new MyAncientTreasuresInfo();

            one.pos = serializer.ReadInt();

            one.index = serializer.ReadInt();

            one.quality = serializer.ReadInt();

            myTreasuresInfo.Add(one);
        }
    }

    /// <summary>
    /// The list is cleared first, so a message with null data leaves it empty; the message's own
    /// objects are stored.
    /// </summary>
    public void RefreshAllTreasures(MSGS2C_TREASURE_LIST reMsg)
    {
        myTreasuresInfo.Clear();

        if (reMsg.data == null)
            return;

        for (int i = 0; i < reMsg.data.Length; i++)
        {
            myTreasuresInfo.Add(reMsg.data[i]);
        }
    }

    public void ChangeCUrTreasuresQPos(int pos)
    {
        m_curtreasurepos = pos;
    }

    public int GetCurTreasuresPos()
    {
        return m_curtreasurepos;
    }

    public List<MyAncientTreasuresInfo> GetMyTreasures()
    {
        return myTreasuresInfo;
    }
    #endregion

    #region 神魔
    /// <summary>
    /// The buffer holds a single uint, the remaining prop points.
    /// </summary>
    public void SetPlayerPropPointData(byte[] data)
    {
        BinarySerializer serializer = new BinarySerializer(data, 0);

        SurplusPropPoint = serializer.ReadUInt();

        serializer = null;
    }
    #endregion

    #region 古卷符文相关

    /// <summary>
    /// Buffer layout: int scroll count; each scroll is an int id, an int enchant count and that
    /// many pairs of enchant id and level. myElderScroll is not cleared, so scrolls missing from
    /// the buffer keep their old entries, while each listed id gets a fresh dictionary.
    /// </summary>
    public void SetElderScrollData(byte[] data)
    {
        BinarySerializer serializer = new BinarySerializer(data, 0);

        int scrollCount = serializer.ReadInt();
        for (int i = 0; i < scrollCount; i++)
        {
            int elderId = serializer.ReadInt();

            Dictionary<int, int> enchantLevels = new Dictionary<int, int>();
            int enchantCount = serializer.ReadInt();
            for (int j = 0; j < enchantCount; j++)
            {
                int k = serializer.ReadInt();
                enchantLevels[k] = serializer.ReadInt();
            }
            myElderScroll[elderId] = enchantLevels;
        }

    }

    public void SetElderEquipData(byte[] data)
    {
        // The equipped set is rebuilt from scratch on each call.
        myElderEquip.Clear();

        BinarySerializer serializer = new BinarySerializer(data, 0);

        int equipCount = serializer.ReadInt();
        for (int i = 0; i < equipCount; i++)
        {
            int elderId = serializer.ReadInt();

            myElderEquip.Add(elderId);
        }
    }

    public bool GetElderIsEquip(int elderID)
    {
        return myElderEquip.Contains(elderID);
    }

    /// <summary>
    /// State 1 adds the id; any other value removes it if present.
    /// </summary>
    public void ElderEquipState(int elderID, int state)
    {
        if (state == 1)
        {
            myElderEquip.Add(elderID);
        }
        else
        {
            if (myElderEquip.Contains(elderID))
            {
                myElderEquip.Remove(elderID);
            }
        }
    }

    /// <summary>
    /// Gives 0 both for a scroll that is not open and for an enchant with no recorded level.
    /// </summary>
    public int GetElderEnchantLv(int elderID, int enchantID)
    {
        if(!myElderScroll.ContainsKey(elderID))
        {
            return 0;
        }

        if(myElderScroll[elderID].ContainsKey(enchantID))
        {
            return myElderScroll[elderID][enchantID];            
        }
        return 0;
    }

    /// <summary>
    /// A scroll counts as open once it has an entry, even an empty one created by ElderActived.
    /// </summary>
    public bool GetElderIsOpen(int elderID)
    {
        return myElderScroll.ContainsKey(elderID);
    }

    /// <summary>
    /// Opens a scroll with no enchant levels; an already open scroll keeps its levels.
    /// </summary>
    public void ElderActived(int elderID)
    {
        if (myElderScroll.ContainsKey(elderID))
        {
            return;
        }

        Dictionary<int, int> temp = new Dictionary<int, int>();
        myElderScroll[elderID] = temp;
    }

    /// <summary>
    /// Sets one enchant level and opens the scroll if needed, so callers need not call ElderActived
    /// first.
    /// </summary>
    public void ElderSkillUp(int elderID, int enchantID, int level)
    {
        if (myElderScroll.ContainsKey(elderID))
        {
            myElderScroll[elderID][enchantID] = level;
        }
        else
        {
            Dictionary<int, int> temp = new Dictionary<int, int>();
            temp[enchantID] = level;
            myElderScroll[elderID] = temp;
        }
    }
    #endregion

    #region 灯塔相关
    /// <summary>
    /// Looks for a child named LightName under UpObj. When turning on and none exists, it
    /// instantiates the Resources prefab of the same name under UpObj at zero local position and
    /// unit scale. Turning off never creates a light, and any value other than 1 disables it.
    /// Nothing happens while UpObj is null.
    /// </summary>
    public void SetLight(byte OnOrOff, MapLight mapLight = null)
    {
        if (null != UpObj)
        {
            Light pLight = null;
            if (null != UpObj.transform.FindChild(LightName))
                pLight = UpObj.transform.FindChild(LightName).GetComponent<Light>();

            if (OnOrOff == 1 && null == pLight)
            {
                pLight = (Object.Instantiate(Resources.Load(LightName)) as GameObject).GetComponent<Light>();
                // Naming the instance LightName lets the FindChild lookup find it next time, so
                // repeated calls reuse one light.
                pLight.gameObject.name = LightName;
                pLight.transform.parent = UpObj.transform;
                pLight.transform.localPosition = Vector3.zero;
                pLight.transform.localScale = Vector3.one;
            }
            if (null != pLight)
                pLight.enabled = 1 == OnOrOff;

            pLight = null;
        }
    }
    #endregion

    #region 神魔系统相关

    /// <summary>
    /// Buffer layout: int count of active entries (uint id, int star level, int lucky point each),
    /// int count of fragment pairs (uint id, uint amount), then the uint default index. Both
    /// collections are cleared first, and the cached default skill id is refreshed last, once the
    /// active list exists.
    /// </summary>
    public void DeserializeShenMoData(byte[] data)
    {
        BinarySerializer serializer = new BinarySerializer(data, 0);

        shenMoActives.Clear();
        ShenMoFragment.Clear();
        int shenNum = serializer.ReadInt();

        for (int i = 0; i < shenNum; i++)
        {
            ShenMoActiveInfo info = new ShenMoActiveInfo();
            info.ShenMoID = serializer.ReadUInt();
            info.StarLevel = serializer.ReadInt();

            info.LuckyPoint = serializer.ReadInt();

            shenMoActives.Add(info);
        }
        shenNum = serializer.ReadInt();

        for (int i = 0; i < shenNum; i++)
        {
            uint fshenID = serializer.ReadUInt();
            uint num = serializer.ReadUInt();
            ShenMoFragment[fshenID] = num;
        }

        defaultShenMoIndex = serializer.ReadUInt();
        SetShenMoDefaultSkillID();
    }
    
    public uint GetDefaultShenMo()
    {
        return defaultShenMoIndex;
    }

    /// <summary>
    /// Looks the skill id up in config on each call; it gives 0 when there is no default or the
    /// default is not among the active entries.
    /// </summary>
    public int GetdefaultShenMoSkillID()
    {
        if (defaultShenMoIndex == 0)
        {
            return 0;
        }
        
        for (int i = 0; i < shenMoActives.Count; i++)
        {
            if (shenMoActives[i].ShenMoID == defaultShenMoIndex)
            {
                return UnitySingleton<DataManager>.Instance.GetShenMoInfo(defaultShenMoIndex).SkillID;
            }
        }
        return 0;
    }

    /// <summary>
    /// Caches the default's skill id in defualtShenMoSkillID. It sets 0 when no default is set, and
    /// leaves the cached value unchanged when the default is not active.
    /// </summary>
    void SetShenMoDefaultSkillID()
    {
        if (defaultShenMoIndex == 0)
        {
            defualtShenMoSkillID = 0;
            return;
        }

        for (int i = 0; i < shenMoActives.Count; i++)
        {
            if (shenMoActives[i].ShenMoID == defaultShenMoIndex)
            {
                defualtShenMoSkillID = (uint)UnitySingleton<DataManager>.Instance.GetShenMoInfo(defaultShenMoIndex).SkillID;
                return;
            }
        }
    }

    /// <summary>
    /// Sums each active entry's power for its star level and the player's occupation type, then
    /// truncates; for example 120.6 plus 80.7 gives 201. Entries without config are skipped.
    /// </summary>
    public int GetFightShenMo()
    {
        float curPower = 0;

        int OccType = Occupation.GetOccupationType(this.byOccupation);

        for (int i = 0; i < shenMoActives.Count; i++)
        {
            OneShenMo myShenMoInfo = UnitySingleton<DataManager>.Instance.GetShenMoInfo(shenMoActives[i].ShenMoID);

            if (null != myShenMoInfo)
            {
                curPower += myShenMoInfo.GetShenMoFightPower(shenMoActives[i].StarLevel, OccType);
            }
        }
        return (int)curPower;
    }

    /// <summary>
    /// Adds up property values by type over all active entries' level data. keyIds keeps types in
    /// first-seen order, so the output order is stable: entry A with {1:10, 2:5} and entry B with
    /// {1:7} give [(1,17), (2,5)].
    /// </summary>
    public List<PropertyBase> GetMyAllShenMoProperty()
    {
        Dictionary<int, int> proPertys = new Dictionary<int, int>();
        List<int> keyIds = new List<int>();

        for (int i = 0; i < shenMoActives.Count; i++)
        {
            ShenMoLevelInfo tempPower = UnitySingleton<DataManager>.Instance.GetShenMoLevelInfo(shenMoActives[i].ShenMoID, shenMoActives[i].StarLevel);

            if (tempPower == null)
                continue;

            for (int j = 0; j < tempPower.proList.Count; j++)
            {
                if (proPertys.ContainsKey(tempPower.proList[j].Type))
                {
                    proPertys[tempPower.proList[j].Type] += tempPower.proList[j].Value;
                }
                else
                {
                    keyIds.Add(tempPower.proList[j].Type);
                    proPertys[tempPower.proList[j].Type] = tempPower.proList[j].Value;
                }
            }
        }

        List<PropertyBase> pvalues = new List<PropertyBase>();
        for (int i = 0; i < keyIds.Count; i++)
        {
            if (proPertys.ContainsKey(keyIds[i]))
            {
                pvalues.Add(new PropertyBase(keyIds[i], proPertys[keyIds[i]]));
            }
        }
        proPertys.Clear();
        keyIds.Clear();

        return pvalues;
    }

    /// <summary>
    /// Returns 0 both when no default is set and when the default is not active.
    /// </summary>
    public int GetdefaultShenMoLv()
    {
        if (defaultShenMoIndex == 0)
        {
            return 0;
        }

        for (int i = 0; i < shenMoActives.Count; i++)
        {
            if (shenMoActives[i].ShenMoID == defaultShenMoIndex)
            {
                return shenMoActives[i].StarLevel;
            }
        }

        return 0;
    }

    /// <summary>
    /// ChangeMainShenMo is called only when a default existed before and the new index is nonzero;
    /// the first default set from 0 does not trigger it.
    /// </summary>
    public void SetDefaultShenMo(uint index)
    {
        bool flag = defaultShenMoIndex != 0;
        defaultShenMoIndex = index;
        SetShenMoDefaultSkillID();
        if (defaultShenMoIndex > 0)
        {
            if (flag)
            {
                UnitySingleton<DataManager>.Instance.ChangeMainShenMo(defaultShenMoIndex);
            }
        }

    }

    /// <summary>
    /// An existing entry is reset to star 0 and lucky 0; otherwise a new entry at 0 is appended.
    /// </summary>
    public void SetShenMoactive(uint index)
    {
        for (int i = 0; i < shenMoActives.Count; i++)
        {
            if (index == shenMoActives[i].ShenMoID)
            {
                shenMoActives[i].StarLevel = 0;
                shenMoActives[i].LuckyPoint = 0;
                return;
            }
        }

        ShenMoActiveInfo info = new ShenMoActiveInfo();
        info.StarLevel = 0;
        info.ShenMoID = index;
        info.LuckyPoint = 0;
        shenMoActives.Add(info);
    }

    public void SetShenMoFragment(uint index, uint fNum)
    {
        ShenMoFragment[index] = fNum;
    }

    /// <summary>
    /// Returns true only when the new level is higher than the stored one; an unknown id returns
    /// false and adds no entry.
    /// </summary>
    public bool SetShenMoUp(uint index, int level,int lucky)
    {
        bool isNew = false;
        for (int i = 0; i < shenMoActives.Count; i++)
        {
            if (index == shenMoActives[i].ShenMoID)
            {
                isNew = shenMoActives[i].StarLevel < level;
                shenMoActives[i].StarLevel = level;
                shenMoActives[i].LuckyPoint = lucky;
                return isNew;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns 0 for an id with no recorded fragments.
    /// </summary>
    public uint GetShenMoFragment(uint ID)
    {
        if (ShenMoFragment.ContainsKey(ID))
        {
            return ShenMoFragment[ID];
        }
        return 0;
    }

    public int GetShenMoZhuFu(uint ID)
    {
        for (int i = 0; i < shenMoActives.Count; i++)
        {
            if (ID == shenMoActives[i].ShenMoID)
            {
                return shenMoActives[i].LuckyPoint;
            }
        }
        return 0;
    }

    public int GetShenMoLevel(uint ID)
    {
        for (int i = 0; i < shenMoActives.Count; i++)
        {
            if (ID == shenMoActives[i].ShenMoID)
            {
                return shenMoActives[i].StarLevel;
            }
        }
        return 0;
    }

    public ShenMoActiveInfo GetShenMoInfo(uint ShenMoID)
    {
        for (int i = 0; i < shenMoActives.Count; i++)
        {
            if (ShenMoID == shenMoActives[i].ShenMoID)
            {
                return shenMoActives[i];
            }
        }
        return null;
    }

    public bool ShenMoIsActive(uint shenMoID)
    {
        for (int i = 0; i < shenMoActives.Count; i++)
        {
            if (shenMoID == shenMoActives[i].ShenMoID)
            {
                return true;
            }
        }
        return false;
    }

    #endregion

    #region 时装
    // 服务器数据
    public void DeserializeMyFashion(byte[] data)
    {
        BinarySerializer serializer = new BinarySerializer(data, 0);
        
        serializer = null;
    }

    // 装备或移除的时装
    public void DeserializeFashion(byte[] data)
    {
        BinarySerializer serializer = new BinarySerializer(data, 0);
        // fashionData reads its own fields from the buffer.
        fashionData.Deserialize(serializer);
        serializer = null;
    }

    /// <summary>
    /// Stores each nonzero position, or every position when force is set, and returns a change
    /// code: 1 if only head or clothes changed, 2 if only the weapon changed, 3 if both did. For
    /// example, Head changing and then Weapon changing gives 1 and then 3. Other positions are
    /// stored but do not affect the code, and without force a 0 value never clears a slot.
    /// </summary>
    public int SetFashionData(Dictionary<EFashionPos, uint> data, bool force = false)
    {
        int changed = 0;
        if (data != null)
        {
            foreach (var pos in data)
            {
                if (force || pos.Value > 0)
                {
                    bool is_flag = false;
                    if (!fashionData.fashion_equip.ContainsKey(pos.Key))
                    {
                        is_flag = true;
                    }
                    else if (fashionData.fashion_equip[pos.Key] != pos.Value)
                    {
                        is_flag = true;
                    }

                    if (is_flag)
                    { 
                        if (pos.Key == EFashionPos.Head || pos.Key == EFashionPos.Clothes)
                        {
                            if (changed >= 2)
                            {
                                changed = 3;
                            }
                            else
                            {
                                changed = 1;
                            }
                        }
                        else if (pos.Key == EFashionPos.Weapon)
                        {
                            if (changed >= 1)
                            {
                                changed = 3;
                            }
                            else
                            {
                                changed = 2;
                            }
                        }
                    }
                    fashionData.fashion_equip[pos.Key] = pos.Value;
                }
            }
        }

        return changed;
    }

    public int GetFashionState(uint fashion_index, int goodsindex, out int num, out int star_lv)
    {
        return fashionData.GetFashionState(fashion_index, goodsindex, out num, out star_lv);
    }

    /// <summary>
    /// Any position other than the weapon refreshes the cuirass model slot. For the main player it
    /// also flags the fashion UI to reload its model.
    /// </summary>
    public void SetFashionWear(EFashionPos pos, uint index)
    {
        fashionData.fashion_equip[pos] = index;
        if (pos == EFashionPos.Weapon)
            SetModelShowUpdate(EQUIP_POS.EPOS_WEAPON);
        else
            SetModelShowUpdate(EQUIP_POS.EPOS_CUIRASS);
        if (IsMain)
        {
            UIRoleFashion.up_model = true;
            if (pos == EFashionPos.Weapon)
                UIRoleFashion.last_weapon_index = uint.MaxValue - 1;
        }
    }

    public void SetFashionStar(uint index, int star)
    {
        fashionData.fashion_own[index] = star;
    }

    public void SetFashionExp(int level, int exp)
    {
        fashionData.ExtraLv = level;
        fashionData.ExtraExp = exp;
    }

    /// <summary>
    /// A goods item can be broken down when it maps to a fashion restricted to another occupation
    /// (Occ nonzero and different), or to an owned fashion already at or above its maximum star.
    /// Goods with no fashion index give false.
    /// </summary>
    bool CanFashionDecompos(int goodsIndex)
    {
        uint index = UnitySingleton<DataManager>.Instance.GetFashionIndex(goodsIndex);
        if (index > 0)
        {
            FashionInfo info = UnitySingleton<DataManager>.Instance.GetFashion(index);
            if (info != null)
            {
                if (info.Occ != 0 && info.Occ != byOccupation)//无法装备
                {
                    return true;
                }
                if (fashionData.fashion_own.ContainsKey(index))
                {
                    int star = fashionData.fashion_own[index];
                    if (star >= info.GetMaxStarLv())
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public List<Goods> GetFashionDecompos()
    {
        List<Goods> list = new List<Goods>();

        for (int i = 0; i < PackegGoods.Count; i++)
        {
            if (CanFashionDecompos(PackegGoods[i].GoodIndex))
            {
                list.Add(PackegGoods[i]);
            }
        }

        return list;
    }

    /// <summary>
    /// Returns false when there is no extra config for ExtraLv + 1, so no level remains to gain;
    /// otherwise it returns true if any package goods item can be broken down.
    /// </summary>
    public bool HaveFashionDecompos()
    {
        if (UnitySingleton<DataManager>.Instance.GetFashionExtra(fashionData.ExtraLv + 1) == null)
        {
            return false;
        }
        for (int i = 0; i < PackegGoods.Count; i++)
        {
            if (CanFashionDecompos(PackegGoods[i].GoodIndex))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Starts from the default properties, then merges the star-level properties of each owned
    /// fashion and the properties of the current extra level, all through AddListProp into one
    /// dictionary keyed by int. Owned fashions without config, or whose star has no entry, add
    /// nothing.
    /// </summary>
    public List<FashionProp> GetAllFashionInfo()
    {
        Dictionary<int, FashionProp> props = new Dictionary<int, FashionProp>();
        AddListProp(ref props, UnitySingleton<DataManager>.Instance.DefaultProperty);

        FashionInfo pInfo = null;
        FashionStar pStar = null;
        foreach (var d in fashionData.fashion_own)
        {
            pInfo = UnitySingleton<DataManager>.Instance.GetFashion(d.Key);
            if (pInfo != null)
            {
                pStar = pInfo.GetStar(d.Value);
                if (pStar != null)
                {
                    AddListProp(ref props, pStar.prop_list);
                }
            }
        }

        FashionExtra pFExtra = UnitySingleton<DataManager>.Instance.GetFashionExtra(fashionData.ExtraLv);
        if (pFExtra != null)
        {
            AddListProp(ref props, pFExtra.prop_list);
        }

        List<FashionProp> res = new List<FashionProp>(props.Values);
        props.Clear();

        pInfo = null;
        pStar = null;
        pFExtra = null;
        props = null;
        
        return res;
    }
    #endregion
}
