/*
 * Keeps the player-side client state for several features on the partial Player class: fashion
 * props, the escort carriage, tower progress, pets and their equipment, fragments, hatching, the
 * shown pet, the genie, currency, titles, achievements, the trade board and wings. Most sections
 * follow one pattern. A Deserialize method reads a server byte payload positionally with
 * BinarySerializer and refills a collection, later Set/Update methods apply single server changes
 * to the same collection, and Get methods answer UI queries. Each reader's field order must match
 * what the server writes. Several updates raise static flags on UIPet, UIPetDetailInfo and
 * UIPetEquipStren for the UI to act on, and petShowData.PetID, the shown pet, is used across pet
 * lookups to exclude or select that pet.
 */
using System.Collections.Generic;
using UnityEngine;
public partial class Player : Role
{
    //获取装备加成属性
    private void AddListProp(ref Dictionary<int, FashionProp> all_data, List<FashionProp> list)
    {
        // A null list is a no-op, but all_data itself must be non-null since ContainsKey is called
        // on it. Values are summed per proIndex: an existing entry for index 7 with Value 10 plus
        // an incoming 7 with 5 becomes 15.
        if (list == null) return;
        for (int i = 0; i < list.Count; i++)
        {
            FashionProp prop = null;
            if (all_data.ContainsKey(list[i].proIndex))
            {
                // The entry already in all_data is changed in place, so that object carries the
                // running sum.
                prop = all_data[list[i].proIndex];
                prop.Value += list[i].Value;
            }
            else
            {
                // A fresh FashionProp is built instead of storing list[i], so later sums never
                // alter the caller's source items.
                prop = new FashionProp();
                prop.proIndex = list[i].proIndex;
                prop.Value = list[i].Value;
                prop.Desc = list[i].Desc;
            }
            // For a found key this stores the same object again; for a new key it inserts.
            all_data[list[i].proIndex] = prop;
        }
    }
    //是否显示时装show model
    public bool HasFashionShow(EFashionPos pos)
    {
        // True only when the slot holds a fashion (index above 0) and the fashion-show hotkey slot
        // is 0; any nonzero hotkey value hides the show model.
        return fashionData.GetFashionIndex(pos) > 0 && HotKey[(int)EHotKey.HotKeyFashionShow] == 0;
    }
}
public partial class Player : Role
{
    #region 押镖
    public void DeserializeCarriage(byte[] data)
    {
        // Payload is an int carriage type followed by a uint carriage ID; a CarriageID of 0 makes
        // UpdateCarriage skip all checks.
        BinarySerializer c_serializer = new BinarySerializer(data, 0);
        CarriageType = c_serializer.ReadInt();
        CarriageID = c_serializer.ReadUInt();
        c_serializer = null;
    }
    //每0.5秒检查一次与马车的距离.
    //距离过远就停止寻路并通知服务器,距离足够近就继续寻路.
    private void UpdateCarriage()
    {
        // Only the main player's carriage is tracked.
        if (!isMain) return;
        if (CarriageID != 0)
        {

            // Time.fixedDeltaTime is added on each call and the timer resets past 0.5, so with a
            // 0.02 step the check body runs once every 25 calls.
            update_carriage_time += Time.fixedDeltaTime;
            if (update_carriage_time < 0.5f) return;
            update_carriage_time = 0;

            bool needStopMove = false;
            bool needAutoFind = false;
            //马车位置
            Monster m = MonsterManager.Instance.GetMonster(CarriageID);
            Vector2 me;
            if(m != null)
            {
                Vector3 pos = m.GetPosition();
                // Distance is measured on the ground plane from x and z, ignoring height.
                me = new Vector2(pos.x, m.GetPosition().z);
                //我的位置
                Vector2 main_player_pos = PlayerManager.Instance.MainPlayer.GetPosition();
                // Assigning the Vector3 position to a Vector2 keeps x and y, so z is read again
                // from GetPosition for the second component.
                Vector2 mp = new Vector2(main_player_pos.x, PlayerManager.Instance.MainPlayer.GetPosition().z);
                float dis = Vector2.Distance(me, mp);
                // The extra 1 makes the stop trigger slightly early: with StopDistance 10, a
                // distance of 9.2 already stops (10.2 > 10). With NearDistance 5, a distance of 4
                // resumes path-finding. Between the two thresholds neither flag is set.
                if (dis + 1 > DataManager.Instance.carriageConfig.misc.StopDistance)
                    needStopMove = true;
                else if(dis <= DataManager.Instance.carriageConfig.misc.NearDistance)
                    needAutoFind = true;
            }
            else
            {
                // A carriage that is not present on the client is treated as too far away.
                needStopMove = true;
            }
            
            // Interrupts auto-movement only while the tracked quest is the carriage quest. The
            // stop message sends the current x/z and map ID to the server.
            if (bAutoMove && needStopMove && tragetquest.CurQuestGroupID == CarriageQuestGID && tragetquest.CurQuestID == CarriageQuestQID)
            {
                StopMove();
                MSGC2S_C2LOGIC_SHAPEMOVE_STOP msg = new MSGC2S_C2LOGIC_SHAPEMOVE_STOP();
                msg.fEndX = GetPosition().x;
                msg.fEndZ = GetPosition().z;
                msg.regionid = SceneManager.CurMapID;
                NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                UIManager.Instance.UpdateCarriage(needStopMove);
            }
            // Following restarts only when the player is not already moving, the carriage is
            // within NearDistance, and the tracked quest is the carriage quest.
            if (!bAutoMove)
            {
                if (needAutoFind && tragetquest.CurQuestGroupID == CarriageQuestGID && tragetquest.CurQuestID == CarriageQuestQID)
                {
                    _FindRole(false);
                }
            }
            // The UI receives the stop state on every check, including when nothing changed.
            UIManager.Instance.UpdateCarriage(needStopMove);
        }
    }
    #endregion
}
public partial class Player : Role
{
    //技能引导 
    public void UpdateSkillGuide()
    { 
    }
    //扫荡千层塔
    public void StartThousandSaoDang(uint time)
    {
    }

    //重置千层塔
    public void ResetThousand()
    {
        // Layer 1 is the starting layer after a reset.
        m_ThousandCurLayer = 1;
    }
    //千层塔领取奖励返回.离线奖励更新.
    public void ThousandRewardGet(byte isOver,int curLayer)
    {
        // isOver is not consulted; the server's current layer is taken as is.
        m_ThousandCurLayer = curLayer;
    }
    //千层塔领取奖励返回.在线奖励更新.
    public void SetThousandPass(int maxLayer, byte isOver)
    {
        // While the run is still open (0), the current layer is one past the highest cleared one:
        // maxLayer 5 gives current 6. Once over, current stays 5. Both cases record 5 as the
        // cleared layer.
        if (isOver == 0)
            m_ThousandCurLayer = maxLayer + 1;
        else  //0未结束 ,大于0结束
            m_ThousandCurLayer = maxLayer;
        m_ThousandOverLayer = maxLayer;
    }
    //载入玩家千层塔信息
    public void DeserializeThousandTower(byte[] data)
    {
        // Payload is two ints: the current layer, then the cleared layer.
        BinarySerializer c_serializer = new BinarySerializer(data, 0);
        m_ThousandCurLayer = c_serializer.ReadInt();
        m_ThousandOverLayer = c_serializer.ReadInt();
        c_serializer = null;
    }

}
public partial class Player : Role
{
    //装载宠物数据
    public void DeserializePet(byte[] data)
    {
        // The pet list is rebuilt from scratch. Layout is a uint shown-pet ID, an int count, then
        // that many pet records read by PetData.SetBaseInfo, which must consume exactly one record
        // for the next to line up.
        pets.Clear();
        BinarySerializer c_serializer = new BinarySerializer(data, 0);
        // Only the shown pet's ID is set here; its name, quality, star and model fields come from
        // DeserializePetShow or SetPetShow.
        petShowData.PetID = c_serializer.ReadUInt();
        int petSize = c_serializer.ReadInt();
        for (int i = 0; i < petSize; i++)
        {
            PetData petData = new PetData();
            petData.SetBaseInfo(c_serializer);
            pets.Add(petData);
        }
        c_serializer = null;
    }
    //增加宠物
    public void AddPet(byte[] data)
    {
        // Record layout: uint ID, uint index, int name index, int quality, int star rank, byte
        // level, byte max level, uint exp, uint max exp, uint talent points. Then come an
        // int-counted list of (talent ID, level) uint pairs and an int-counted list of (skill ID,
        // level) uint pairs. ReshPet reads the same layout.
        BinarySerializer s = new BinarySerializer(data, 0);
        PetData pd = new PetData();
        pd.ID = s.ReadUInt();
        pd.Index = s.ReadUInt();
        pd.NameIndex = s.ReadInt();
        pd.Quality = s.ReadInt();
        pd.startRank = s.ReadInt();
        pd.level = s.ReadByte();
        pd.maxLevel = s.ReadByte();
        pd.CurExp = s.ReadUInt();
        pd.CurMaxExp = s.ReadUInt();
        pd.TalentPoint = s.ReadUInt();
        int petTalentNum = s.ReadInt();
        for (int i = 0; i < petTalentNum; i++)
        {
            PetTalentAddInfo pat = new PetTalentAddInfo();
            pat.TalentID = s.ReadUInt();
            pat.TalentLv = s.ReadUInt();
            pd.petTalents.Add(pat);
        }
        int petSkillNum = s.ReadInt();
        for (int i = 0; i < petSkillNum; i++)
        {
            PetSkillT ps = new PetSkillT();
            ps.skillID = s.ReadUInt();
            ps.skillLv = s.ReadUInt();
            pd.PetCurSkill.Add(ps);
        }
        // Appended without looking up the ID, unlike ReshPet, which goes through UpdatePetData and
        // replaces by ID.
        pets.Add(pd);
        s = null;
    }
    //刷新宠物
    public void ReshPet(byte[] data)
    {
       if (data == null || this == null || this.gameObject == null || this.transform == null)
            return;
        BinarySerializer s = new BinarySerializer(data, 0);
        PetData pd = new PetData();
        pd.ID = s.ReadUInt();
        pd.Index = s.ReadUInt();
        pd.NameIndex = s.ReadInt();
        pd.Quality = s.ReadInt();
        pd.startRank = s.ReadInt();
        pd.level = s.ReadByte();
        pd.maxLevel = s.ReadByte();
        pd.CurExp = s.ReadUInt();
        pd.CurMaxExp = s.ReadUInt();
        pd.TalentPoint = s.ReadUInt();
        int petTalentNum = s.ReadInt();
        for (int i = 0; i < petTalentNum; i++)
        {
            PetTalentAddInfo pat = new PetTalentAddInfo();
            pat.TalentID = s.ReadUInt();
            pat.TalentLv = s.ReadUInt();
            pd.petTalents.Add(pat);
        }
        int petSkillNum = s.ReadInt();
        for (int i = 0; i < petSkillNum; i++)
        {
            PetSkillT ps = new PetSkillT();
            ps.skillID = s.ReadUInt();
            ps.skillLv = s.ReadUInt();
            pd.PetCurSkill.Add(ps);
        }
        // The pet window holds its own PetData reference. It is swapped for the new object so the
        // window sees the fresh data, and the detail view is flagged to redraw.
        if (UIPet.CurShowPet != null && UIPet.CurShowPet.ID == pd.ID)
        {
            UIPet.CurShowPet = pd;
            UIPetDetailInfo.bPetUpRefresh = true;
        }
        // Replaces the stored pet with the same ID, or appends it if the ID is new.
        UpdatePetData(pd);
        // When the genie UI is open, it is told which pet ID needs refreshing.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIGenie))
        {
            UIPet.needRefreshPetID = pd.ID;
        }
        s = null;
    }
    //更新宠物数据
    private void UpdatePetData(PetData pd)
    {
        // Matches by ID and replaces the stored object; an unknown ID is appended at the end.
        for (int i = 0; i < pets.Count; i++)
        {
            if (pets[i].ID == pd.ID)
            {
                if (pd.ID == petShowData.PetID)
                {
                    // Power must be read from the old object before it is overwritten: old 1200
                    // and new 1350 report a change of 150 along with the old 1200. Only the shown
                    // pet's change is reported.
                    int oldPetPower = pets[i].GetFightPower();
                    int newPetPower = pd.GetFightPower();
                    UnitySingleton<UIManager>.Instance.UpdatePetPower(newPetPower - oldPetPower, true, oldPetPower);
                }
                pets[i] = pd;
                return;
            }
        }
        pets.Add(pd);
    }
    #region 果粉装备
    #region 果粉装备
    /// <summary>
    /// 登陆初始化宠物装备
    /// </summary>
    /// <param name="data"></param>
    public void DeserializePetEquip(byte[] data)
    {
        // Layout: an int count, then per item five uints in order: ID, index, upgrade level, slot
        // position, owning pet ID (0 for unequipped).
        petEquips.Clear();
        BinarySerializer c_serializer = new BinarySerializer(data, 0);
        int nSize = c_serializer.ReadInt();
        for (int i = 0; i < nSize; i++)
        {
            PetEquipSever petEquip = new PetEquipSever();
            petEquip.eID = c_serializer.ReadUInt();
            petEquip.eIndex = c_serializer.ReadUInt();
            petEquip.upLevel = c_serializer.ReadUInt();
            petEquip.EquipPos = c_serializer.ReadUInt();
            petEquip.masterPetID = c_serializer.ReadUInt();
            // Quality is looked up from config at load time; AddPetEquipServer does the same.
            petEquip.Quality = UnitySingleton<DataManager>.Instance.GetPetEQuipQuality((int)petEquip.eIndex);
            petEquips.Add(petEquip);
        }
    }
    /// <summary>
    /// 增加宠物装备
    /// </summary>
    /// <param name="aQP"></param>
    public void AddPetEquipServer(MSGS2C_ADDEQUIPPET aQP)
    {
        // New equipment has no owner (masterPetID 0), so GetPetEquipByPos lists it as available.
        PetEquipSever petEquip = new PetEquipSever();
        petEquip.eID = aQP.equipid;
        petEquip.eIndex = aQP.equipindex;
        petEquip.upLevel = aQP.uplevel;
        petEquip.EquipPos = aQP.equipos;
        petEquip.masterPetID = 0;
        petEquip.Quality = UnitySingleton<DataManager>.Instance.GetPetEQuipQuality((int)petEquip.eIndex);
        petEquips.Add(petEquip);
    }
    /// <summary>
    /// 改变宠物装备主人
    /// </summary>
    /// <param name="eID"></param>
    /// <param name="petID"></param>
    public void UpdateaPetEquipMaster(uint eID, uint petID)
    {
        // Every entry with this ID is updated. Passing 0 as petID leaves the item with no owner,
        // which GetPetEquipByPos treats as free.
        for (int i = 0; i < petEquips.Count; i++)
        {
            if (petEquips[i].eID == eID)
            {
                petEquips[i].masterPetID = petID;
            }
        }
    }
    //更新宠物装备强化等级
    public void UpdatePetEquip(uint eID, uint upLevel)
    {
        for (int i = 0; i < petEquips.Count; i++)
        {
            if (petEquips[i].eID == eID)
            {
                // UIPetEquipStren.UpdateThis is raised on every upgrade of a matching item so the
                // strengthen window refreshes.
                petEquips[i].upLevel = upLevel;
                UIPetEquipStren.UpdateThis = true;
                // The detail refresh applies only when a pet is selected in the pet UI.
                if (UIPet.CurShowPet != null && petEquips[i].masterPetID == UIPet.CurShowPet.ID)
                {
                    UIPetDetailInfo.bNeedRefreshPetData = true;
                }
            }
        }
    }
    //获取没有被装备的宠物装备
    public List<PetEquipSever> GetPetEquipByPos(PETEQUIP_POS pos)
    {
        // Returns a new list holding the stored PetEquipSever references, so changes to an item
        // also change petEquips. Only free items (masterPetID 0) at the given slot are included.
        List<PetEquipSever> tempList = new List<PetEquipSever>();
        for (int i = 0; i < petEquips.Count; i++)
        {
            if (petEquips[i].EquipPos == (uint)pos && petEquips[i].masterPetID == 0)
            {
                tempList.Add(petEquips[i]);
            }
        }
        return tempList;
    }
    //根据装备ID获取装备
    public PetEquipSever GetPetEquipByID(uint EID)
    {
        // The first match wins; returns null when the ID is unknown.
        for (int i = 0; i < petEquips.Count; i++)
        {
            if (petEquips[i].eID == EID)
            {
                return petEquips[i];
            }
        }
        return null;
    }
    //删除宠物装备
    public void DelPetEquip(uint equipID)
    {
        // Removing inside the loop skips nothing because the method returns right after the first
        // removal.
        for (int i = 0; i < petEquips.Count; i++)
        {
            if (petEquips[i].eID == equipID)
            {
                // Both branches set bSelEquip. The extra detail refresh applies only when the
                // removed item belonged to the pet open in the pet UI, and CurShowPet is
                // null-checked before its ID is read.
                if (UIPet.CurShowPet != null && petEquips[i].masterPetID == UIPet.CurShowPet.ID)
                {
                    UIPetDetailInfo.bNeedRefreshPetData = true;
                    UIPet.bSelEquip = true;
                }
                else
                    UIPet.bSelEquip = true;
                petEquips.RemoveAt(i);
                return;
            }
        }  
    }
    //获取该宠物装配上的装备列表
    public List<PetEquipSever> GetPetEquip(uint petID)
    {
        // Passing 0 returns every unequipped item, since those carry masterPetID 0.
        List<PetEquipSever> tempList = new List<PetEquipSever>();
        for (int i = 0; i < petEquips.Count; i++)
        {
            if (petEquips[i].masterPetID == petID)
            {
                tempList.Add(petEquips[i]);
            }
        }
        return tempList;
    }
    #endregion
    #region 图鉴
    //初始化碎片
    public void DeserializePetFragments(byte[] data)
    {
        // Layout: a uint count, then (pet index, fragment count) uint pairs added with Add.
        PetFragments.Clear();
        BinarySerializer c_serializer = new BinarySerializer(data, 0);
        uint fragmentNum = c_serializer.ReadUInt();
        for (uint i = 0; i < fragmentNum; i++)
        {
            uint pID = c_serializer.ReadUInt();
            uint fNum = c_serializer.ReadUInt();
            PetFragments.Add(pID, fNum);
        }
        c_serializer = null;
    }
    /// <summary>
    /// 碎片数量变化
    /// </summary>
    /// <param name="fragment"></param>
    public void UpdateFragment(MSGS2C_FRAGMENTCOUNTCHANGEPET fragment)
    {
        // The indexer inserts a new fragment ID or overwrites the stored count with the absolute
        // count sent by the server.
        PetFragments[fragment.fragmentid] = fragment.count;
    }
    /// <summary>
    /// 得到自己的碎片数
    /// </summary>
    /// <param name="pID"></param>
    /// <returns></returns>
    public uint GetPetFragment(uint pID)
    {
        // A missing ID counts as 0 fragments.
        if (PetFragments.ContainsKey(pID))
        {
            return PetFragments[pID];
        }
        return 0;
    }
    /// <summary>
    /// 获取可制作的宠物类型
    /// </summary>
    /// <returns></returns>
    public List<int> GetPetCanMakeTypeList()
    {
        // Scans all pet configs; pets with NeedFragments 0 cannot be made from fragments and are
        // skipped.
        List<OnePetInfo> petList = UnitySingleton<DataManager>.Instance.petBaseConfig.Pets;
        List<int> canMakeType = new List<int>();
        for (int i = 0; i < petList.Count; i++)
        {
            if (petList[i].baseinfo.NeedFragments == 0)
                continue;
            // Fragments are keyed by petIndex. Example: a pet needing 30 fragments with 35 owned
            // adds its BookType 2, and a later pet also of type 2 is not added again. Each book
            // type therefore appears once, in config order.
            if (GetPetFragment(petList[i].baseinfo.petIndex) >= petList[i].baseinfo.NeedFragments && !canMakeType.Contains(petList[i].baseinfo.BookType))
            {
                canMakeType.Add(petList[i].baseinfo.BookType);
            }
        }
        petList = null;
        return canMakeType;
    }
    #endregion
    #endregion
    #region 宠物孵化
    public void DeserializePetFeed(byte[] data)
    {
        // Layout: an int count, then (feed ID, count) uint pairs. The map is cleared after the
        // count is read and before any entry goes in.
        BinarySerializer c_serializer = new BinarySerializer(data, 0);
        int feedCount = c_serializer.ReadInt();
        petFeeds.Clear();
        for (int i = 0; i < feedCount; i++)
        {
            uint FID = c_serializer.ReadUInt();
            uint FNum = c_serializer.ReadUInt();
            petFeeds.Add(FID, FNum);
        }
    }
    /// <summary>
    /// 是否有孵化中的蛋
    /// </summary>
    /// <returns></returns>
    public bool HaveAnyRaise()
    {
        // Only feed IDs 1, 2 and 3 are checked; no other ID ever counts as hatching.
        for (uint i = 1; i <= 3; i++)
        {
            if (petFeeds.ContainsKey(i) && petFeeds[i] > 0)
                return true;
        }
        return false;
    }
    public void SetFeedNum(uint feedID, uint feedNum)
    {
        // Inserts or overwrites the count for this feed ID.
        petFeeds[feedID] = feedNum;
    }
    public int GetPetFeedNum(uint feedID)
    {
        if (petFeeds.ContainsKey(feedID))
        {
            // The count is stored as uint and cast to int for callers.
            return (int)petFeeds[feedID];
        }
        return 0;
    }
    #endregion
    #region 宠物展示
    //载入创建玩家宠物特征
    public void DeserializePetShow(byte[] data)
    {
        // Layout: a uint pet ID, then, only when it is above 0, four ints: name index, quality,
        // star and model ID. With ID 0 nothing more is read.
        BinarySerializer c_serializer = new BinarySerializer(data, 0);
        petShowData.PetID = c_serializer.ReadUInt();
        if (petShowData.PetID > 0)
        {
            petShowData.NameIndex = c_serializer.ReadInt();
            petShowData.Quanity = c_serializer.ReadInt();
            petShowData.Star = c_serializer.ReadInt();
            petShowData.ModelID = c_serializer.ReadInt();
            //如果宠物主人是主角.把宠物的主人设置为自己
            UnitySingleton<PetManager>.Instance.FindPetMaster(this);
        }
        else
        {
            petShowData.PetID = 0;
        }
        c_serializer = null;
    }
    /// <summary>
    /// 得到宠物展示数据
    /// </summary>
    public PetShowData GEtPetShowData()
    {
        return petShowData;
    }
    /// <summary>
    /// 显示宠物
    /// </summary>
    public void ShowPet()
    {
    }
    public uint GetPlayerFightPetID()
    {
        return petShowData.PetID;
    }
    public PetData GetPlayerFightPet()
    {
        // Returns null both when no pet is shown (ID 0) and when the shown ID is not in pets.
        if (petShowData.PetID > 0)
        {
            PetData pd = GetPetData(petShowData.PetID);
            return pd;
        }
        return null;
    }
    public uint GetFightPetID()
    {
        return petShowData.PetID;
    }
    public int GetFightPetTalentFightPower()
    {
        // For each talent of the shown pet, every property the talent adds at its level is
        // converted to power for the player's occupation type and summed. Talents with no level
        // config are skipped. The float total is truncated: 10.6 + 20.7 = 31.3 gives 31.
        float fightPower = 0;
        if (petShowData.PetID > 0)
        {
            PetData fightPetD = GetPetData(petShowData.PetID);
            if (fightPetD != null)
            {
                for (int i = 0; i < fightPetD.petTalents.Count; i++)
                {
                    PetTalentLevel ptl = UnitySingleton<DataManager>.Instance.GetPetTalentLevelInfo((int)fightPetD.petTalents[i].TalentID, (int)fightPetD.petTalents[i].TalentLv);
                    if (ptl == null)
                        continue;
                    int occu = Occupation.GetOccupationType(byOccupation);
                    for (int j = 0; j < ptl.petTalentAdd.Count; j++)
                    {
                        fightPower += MySingleton<Helper>.Instance.GetFightPower(occu, ptl.petTalentAdd[j].Type, ptl.petTalentAdd[j].Value, false);
                    }
                }
            }
        }
        return (int)fightPower;
    }
    public int GetFightPetFightPower()
    {
        // Returns 0 when no pet is shown or its ID is missing from pets.
        float fightPower = 0;
        if (petShowData.PetID > 0)
        {
            PetData fightPetD = GetPetData(petShowData.PetID);
            if (fightPetD != null)
            {
                return fightPetD.GetFightPower();
            }
        }
        return (int)fightPower;
    }
    public void SetPetShow(uint pID)
    {
        // Selecting the pet that is already shown changes nothing.
        if (petShowData.PetID == pID)
            return;
        PetData pd = GetPetData(pID);
        // An ID not in pets sets the shown ID to 0 and leaves the other show fields as they were.
        if (pd == null)
        {
            petShowData.PetID = 0;
            return;
        }
        // Copies the display fields from the pet record, including the scale, which
        // DeserializePetShow does not read.
        petShowData.PetID = pID;
        petShowData.NameIndex = pd.NameIndex;
        petShowData.Quanity = pd.Quality;
        petShowData.Star = pd.startRank;
        petShowData.ModelID = pd.ModelID;
        petShowData.fScale = pd.fScale;
    }

    /// <summary>
    /// 检查是否有可以上阵特定宠物的宠物
    /// </summary>
    /// <param name="petID"></param>
    /// <param name="needPetIndex"></param>
    /// <param name="petNeedQuality"></param>
    /// <returns></returns>
    public bool CheckHavePetToUp(uint petID, int needPetIndex, int needPetRank, int petNeedQuality, int needLv)
    {
        List<PetData> pdList = new List<PetData>();
        // Looks for a material pet of the given index, excluding the shown pet and petID itself.
        // The pet must reach needLv, then have either the same quality with a star rank of at
        // least needPetRank or any higher quality. When quality 3 with rank 2 is needed, a 3/2 or
        // a 4/0 pet qualifies but a 3/1 does not.
        for (int i = 0; i < pets.Count; i++)
        {
            if (pets[i].ID == petShowData.PetID)
                continue;
            if (pets[i].ID == petID)
                continue;
            if (pets[i].Index == needPetIndex)
            {
                if (pets[i].level < needLv)
                    continue;
                if ((pets[i].Quality == petNeedQuality && pets[i].startRank >= needPetRank) || pets[i].Quality > petNeedQuality)
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 获取符合升品的宠物
    /// </summary>
    /// <returns></returns>
    public List<PetData> GetPetToUp()
    {
        // Reads UIPet.CurShowPet and UIPetUp.petConsume without null checks, so both must be set
        // before calling. Returns pets of the consumed index other than the shown pet and the pet
        // being upgraded.
        List<PetData> pdList = new List<PetData>();
        for (int i = 0; i < pets.Count; i++)
        {
            if (pets[i].ID == petShowData.PetID)
                continue;
            if (pets[i].ID == UIPet.CurShowPet.ID)
            {
                continue;
            }
            if (pets[i].Index == UIPetUp.petConsume.petindex)
            {
                pdList.Add(pets[i]);
            }
        }
        return pdList;
    }
    /// <summary>
    /// 获取所有某种品质的宠物
    /// </summary>
    /// <param name="nQuality"></param>
    /// <returns></returns>
    public List<PetData> GetPetsByQuality(int nQuality, bool haveFightPet)
    {
        List<PetData> pdList = new List<PetData>();
        for (int i = 0; i < pets.Count; i++)
        {
            // With haveFightPet true, the shown pet is included like any other.
            if (!haveFightPet && pets[i].ID == petShowData.PetID)
                continue;
            if (pets[i].Quality == nQuality)
            {
                pdList.Add(pets[i]);
            }
        }
        return pdList;
    }
    /// <summary>
    /// 列表里除出战宠物
    /// </summary>
    /// <returns></returns>
    public List<PetData> GetPetWithoutFight()
    {
        // When no pet is shown (ID 0), every pet with a nonzero ID is returned.
        List<PetData> tempList = new List<PetData>();
        for (int i = 0; i < pets.Count; i++)
        {
            if (pets[i].ID != petShowData.PetID)
                tempList.Add(pets[i]);
        }
        return tempList;
    }
    /// <summary>
    /// 拿到所有的宠物
    /// </summary>
    /// <returns></returns>
    public List<PetData> GetAllPetList()
    {
        // The copy is a new list, so adding or removing entries in it leaves pets unchanged.
        List<PetData> tempList = new List<PetData>();
        for (int i = 0; i < pets.Count; i++)
        {
            tempList.Add(pets[i]);
        }
        return tempList;
    }
    /// <summary>
    /// 隐藏宠物
    /// </summary>
    public void HidePet()
    {
        // Only the pet in the scene is removed; petShowData.PetID keeps its value.
        if (petShowData.PetID != 0)
        {
            UnitySingleton<PetManager>.Instance.DelPet(petShowData.PetID);
        }
    }
    public PetData GetPetData(uint petID)
    {
        // Linear search by ID; returns null when the ID is absent.
        for (int i = 0; i < pets.Count; i++)
        {
            if (pets[i].ID == petID)
            {
                return pets[i];
            }
        }
        return null;
    }

    public void DeletPet(uint petid)
    {
        // Removes the first pet with this ID, then stops.
        for (int i = 0; i < pets.Count; i++)
        {
            if (pets[i].ID == petid)
            {
                pets.RemoveAt(i);
                break;
            }
        }
    }
    #endregion
}
public partial class Player : Role
{
    #region 精灵
    /// <summary>
    /// 载入角色 精灵信息
    /// </summary>
    /// <param name="data"></param>
    public void DeserializeGenie(byte[] data)
    {
        // Layout: uints for level, level-up exp, evolution in use and evolution exp. Then come an
        // int-counted list of (uint soul ID, int count) pairs, an int-counted list of (uint
        // evolution ID, uint level) pairs and an int-counted list of (int property ID, int value)
        // pairs. Each map is cleared before its section, and a repeated key keeps the later value.
        BinarySerializer c_serializer = new BinarySerializer(data, 0);
        GenieLevel = c_serializer.ReadUInt();
        GenieUpExp = c_serializer.ReadUInt();
        GenieUseEvoID = c_serializer.ReadUInt();
        GenieEvoExp = c_serializer.ReadUInt();
        DicGenieSoul.Clear();
        int soulnum = c_serializer.ReadInt();
        for (int i = 0; i < soulnum; i++)
        {
            uint soulID = c_serializer.ReadUInt();
            DicGenieSoul[soulID] = c_serializer.ReadInt();
        }
        GenieEvoInfo.Clear();
        int evonum = c_serializer.ReadInt();
        for (int i = 0; i < evonum; i++)
        {
            uint evoID = c_serializer.ReadUInt();
            GenieEvoInfo[evoID] = c_serializer.ReadUInt();
        }
        myGenieProInfo.Clear();
        int pronum = c_serializer.ReadInt();
        for (int i = 0; i < pronum; i++)
        {
            int proID = c_serializer.ReadInt();
            myGenieProInfo[proID] = c_serializer.ReadInt();
        }
        // Runs last, after every soul count is loaded, because the totals are built from those
        // counts.
        _SetMyGenieTotalProperty();
        c_serializer = null;
    }
    /// <summary>
    /// 设置精灵属性
    /// </summary>
    public void SetGeniePro(int proID, int proV)
    {
        // Only the raw property map changes; MyGenieProperty is not rebuilt here, since it is
        // derived from soul counts alone.
        myGenieProInfo[proID] = proV;
    }
    /// <summary>
    /// 获取精灵战力
    /// </summary>
    /// <returns></returns>
    public int GetGenieFightPower()
    {
        // Power is always computed with the physical-attack occupation type. It adds the ride-max
        // and ride-progress properties when present, plus every soul-derived total, and rounds the
        // sum up, so 99.2 gives 100.
        float fightPower = 0;
        int proKey = (int)SeverPropEnum.GENIEMAXRIDEVALUE;
        if (myGenieProInfo.ContainsKey(proKey))
        {
            fightPower += MySingleton<Helper>.Instance.GetFightPower((int)Occupation.EOccupationType.PhysicalAttack, proKey, myGenieProInfo[proKey], false);
        }
        proKey = (int)SeverPropEnum.GENIERIDEPROGRESS;
        if (myGenieProInfo.ContainsKey(proKey))
        {
            fightPower += MySingleton<Helper>.Instance.GetFightPower((int)Occupation.EOccupationType.PhysicalAttack, proKey, myGenieProInfo[proKey], false);
        }
        for (int i = 0; i < MyGenieProperty.Count; i++)
        {
            fightPower += MySingleton<Helper>.Instance.GetFightPower((int)Occupation.EOccupationType.PhysicalAttack, MyGenieProperty[i].Type, MyGenieProperty[i].Value, false);
        }
        return Mathf.CeilToInt(fightPower);
    }
    public int GetGenieProValue(int proID)
    {
        // A missing property reads as 0.
        if (myGenieProInfo.ContainsKey(proID))
        {
            return myGenieProInfo[proID];
        }
        return 0;
    }
    /// <summary>
    /// 设置精灵额外总属性
    /// </summary>
    private void _SetMyGenieTotalProperty()
    {
        // For every soul in config, each listed property value is multiplied by the owned soul
        // count and summed per property type. Example: soul A owned 3 times with type 5 value 10
        // and soul B owned twice with type 5 value 4 give type 5 a total of 38.
        MyGenieProperty.Clear();
        Dictionary<int, int> totalPro = new Dictionary<int, int>();
        List<int> ProID = new List<int>();
        List<RideGenieSoul> riSoulList = UnitySingleton<DataManager>.Instance.GetGenieSoulList();
        for (int i = 0; i < riSoulList.Count; i++)
        {
            int soulCount = GetGenieSoulNum(riSoulList[i].SoulID);
            for (int j = 0; j < riSoulList[i].proList.Count; j++)
            {
                if (totalPro.ContainsKey(riSoulList[i].proList[j].Type))
                {
                    totalPro[riSoulList[i].proList[j].Type] += riSoulList[i].proList[j].Value * soulCount;
                }
                else
                {
                    totalPro[riSoulList[i].proList[j].Type] = riSoulList[i].proList[j].Value * soulCount;
                    // ProID records types in first-seen order, so MyGenieProperty follows config
                    // order. Souls with no owned count still add their types with a value of 0.
                    ProID.Add(riSoulList[i].proList[j].Type);
                }
            }
        }
        for (int i = 0; i < ProID.Count; i++)
        {
            if (totalPro.ContainsKey(ProID[i]))
            {
                MyGenieProperty.Add(new PropertyBase(ProID[i], totalPro[ProID[i]]));
            }
        }
    }
    /// <summary>
    /// 设置精灵进阶等级
    /// </summary>
    /// <param name="evoID"></param>
    /// <param name="lv"></param>
    public void SetGenieEvoLv(uint evoID, uint lv)
    {
        // Stores the level, then rebuilds the soul totals.
        GenieEvoInfo[evoID] = lv;
        _SetMyGenieTotalProperty();
    }
    /// <summary>
    /// 获取魂数量
    /// </summary>
    /// <param name="soulID"></param>
    /// <returns></returns>
    public int GetGenieSoulNum(uint soulID)
    {
        // An unknown soul ID counts as 0.
        if (DicGenieSoul.ContainsKey(soulID))
        {
            return DicGenieSoul[soulID];
        }
        return 0;
    }
    /// <summary>
    /// 获取精灵进阶等级
    /// </summary>
    /// <param name="evoID"></param>
    /// <returns></returns>
    public uint GetGenieEvoLv(uint evoID)
    {
        if (GenieEvoInfo.ContainsKey(evoID))
        {
            return GenieEvoInfo[evoID];
        }
        return 0;
    }
    /// <summary>
    /// 设置魂数量
    /// </summary>
    /// <param name="soulID"></param>
    /// <param name="num"></param>
    public void SetGenieSoulInfo(uint soulID, int num)
    {
        DicGenieSoul[soulID] = num;
        _SetMyGenieTotalProperty();
    }
    /// <summary>
    /// 精灵进阶等级是否解锁
    /// </summary>
    /// <param name="evoID"></param>
    /// <returns></returns>
    public bool GenieEvoIsUnlock(uint evoID)
    {
        // A level of 0, or no entry at all, means locked.
        if (GenieEvoInfo.ContainsKey(evoID) && GenieEvoInfo[evoID] != 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 设置精灵进阶信息
    /// </summary>
    /// <param name="evoID"></param>
    /// <param name="Level"></param>
    /// <param name="exp"></param>
    public void SetGenieEvoInfo(uint evoID, uint Level, uint exp)
    {
        // One evolution exp value is shared by all evolution IDs and is overwritten here.
        GenieEvoInfo[evoID] = Level;
        GenieEvoExp = exp;
        _SetMyGenieTotalProperty();
    }
    public bool OnPetUp(uint level, uint exp)
    {
        // Compared before GenieLevel is overwritten: going from 5 to 6 returns true, while an exp
        // change at level 5 returns false. Exp and level are stored in both cases.
        bool isGetExp = GenieLevel < level;
        GenieUpExp = exp;
        GenieLevel = level;
        _SetMyGenieTotalProperty();
        return isGetExp; // 不相等即有经验增加
    }
    #endregion
    #region 成就
    //载入玩家经济信息
    public void DeserializeCurrency(byte[] data)
    {
        // Clears the currency data, then reads gold, coupons and gem as uints. An int count
        // follows, and each extra currency is stored by its position 0, 1, 2 and so on through
        // SetCurrency.
        BinarySerializer c_serializer = new BinarySerializer(data, 0);
        GameCurrency.Clear();
        GameCurrency.Gold = c_serializer.ReadUInt();
        GameCurrency.Coupons = c_serializer.ReadUInt();
        GameCurrency.Gem = c_serializer.ReadUInt();
        int Num = c_serializer.ReadInt();
        for (int i = 0; i < Num; i++)
        {
            GameCurrency.SetCurrency(i, c_serializer.ReadUInt());
        }
    }
    //载入称号信息
    public void DeserializeTitle(byte[] data)
    {
        // Layout: two uints, the title in use, then the title shown.
        BinarySerializer c_serializer = new BinarySerializer(data, 0);
        UseTitleID = c_serializer.ReadUInt();
        ShowTitleID = c_serializer.ReadUInt();
        c_serializer = null;
    }
    /// <summary>
    /// 获取主角称号
    /// </summary>
    /// <param name="data"></param>
    public void DeserializeMainTitleInfo(byte[] data)
    {
        // Layout: an int count, then (title ID, end time) uint pairs; the ID is cast to int for
        // the key.
        BinarySerializer c_serializer = new BinarySerializer(data, 0);
        activationTitleList.Clear();
        int titleCount = c_serializer.ReadInt();
        for (int i = 0; i < titleCount; i++)
        {
            uint titleID = c_serializer.ReadUInt();
            uint endTime = c_serializer.ReadUInt();
            activationTitleList.Add((int)titleID, endTime);
        }
    }
         //载入图鉴
    public void DeserializeCollect(byte[] data)
    {
    }

    //获取成就信息
    public void DeserializeAchievement(byte[] data)
    {
        // All achievement state is reset first. Section one holds, per script, an int count of
        // (queue index, state) pairs. Each pair is recorded as reached, and pairs in state
        // eHaveFinish also go into achieveReward. Section two holds (script index, value) pairs,
        // section three holds per script an int-counted map of condition ID to value, and the
        // current point total comes last.
        BinarySerializer c_serializer = new BinarySerializer(data, 0);
        achieveReward.Clear();
        achieveFinishList.Clear();
        achieveCondValue.Clear();
        achieveValue.Clear();
        AhieveTypeCPoint.Clear();
        achieveFinishNum = 0;
        int entryCount = c_serializer.ReadInt();
        for (int i = 0; i < entryCount; i++)
        {
            int ScriptEnum = c_serializer.ReadInt();
            int Num = c_serializer.ReadInt();
            if (Num > 0)
            {
                for (int j = 0; j < Num; j++)
                {
                    int QueueIdx = c_serializer.ReadInt();
                    int States = c_serializer.ReadInt();
                    if (States == (int)AchieveStates.eHaveFinish)
                    {
                        // The reward key packs script and queue: script 12 with queue 3 gives
                        // 1203, and HaveAchieveReward builds the same key. Distinct pairs give
                        // distinct keys only while the queue index stays within 0..99.
                        int hIdx = ScriptEnum * 100 + QueueIdx;
                        if (!achieveReward.Contains(hIdx))
                        {
                            achieveReward.Add(hIdx);
                        }
                    }
                    // Every listed pair counts as reached whatever its state. CPoint 0 sets
                    // AchieveCurPoint to 0, which the final read of the payload then replaces.
                    AchieveReached(ScriptEnum, QueueIdx, 0);
                }
            }
            else if (!achieveFinishList.ContainsKey(ScriptEnum))
            {
                // A count of 0 still registers the script with an empty list. A repeated script
                // with count 0 is only logged.
                achieveFinishList.Add(ScriptEnum, new List<int>());
            }
            else if (LOG.LogError) Debug.LogError("成就解码ScriptEnum重复:" + ScriptEnum);
        }
        entryCount = c_serializer.ReadInt();
        for (int i = 0; i < entryCount; i++)
        {

            int ScriptIdx = c_serializer.ReadInt();
            int Value = c_serializer.ReadInt();
            // A repeated script index keeps the first value and logs an error.
            if (!achieveValue.ContainsKey(ScriptIdx))
            {
                achieveValue.Add(ScriptIdx, Value);
            }
            else if (LOG.LogError) Debug.LogError("成就解码ScriptIdx重复:" + ScriptIdx);
        }

        entryCount = c_serializer.ReadInt();
        for (int i = 0; i < entryCount; i++)
        {
            int ScriptIdx = c_serializer.ReadInt();
            // The condition map is created the first time a script is seen. A repeated script
            // index merges its conditions into the same map, where a repeated condition ID keeps
            // the first value.
            if (!achieveCondValue.ContainsKey(ScriptIdx))
                achieveCondValue.Add(ScriptIdx, new Dictionary<int, int>());
            int DicNum = c_serializer.ReadInt();
            for (int j = 0; j < DicNum; j++)
            {
                int achieveCondID = c_serializer.ReadInt();
                int Value = c_serializer.ReadInt();
                if (!achieveCondValue[ScriptIdx].ContainsKey(achieveCondID))
                {
                    achieveCondValue[ScriptIdx].Add(achieveCondID, Value);
                }
                else if (LOG.LogError) Debug.LogError("成就解码condid重复: ScriptIdx" + ScriptIdx + "  condid:" + achieveCondID);
            }

        }
        // Must stay after the AchieveReached calls, which set AchieveCurPoint to 0.
        AchieveCurPoint = c_serializer.ReadInt();
        c_serializer = null;
    }
    //成就是否完成
    public bool HaveAchieveFinish(int scriptIdx, int queuiId)
    {
        if (achieveFinishList.ContainsKey(scriptIdx) && achieveFinishList[scriptIdx].Contains(queuiId))
        {
            return true;
        }
        return false;
    }
    //总成就点
    public int GetAchieveTypePoint(int aType)
    {
        // Type 1 returns the overall point total. Any other type returns the points summed per
        // type in AchieveReached, or 0 when none have been added.
        if (aType == 1)
        {
            return AchieveCurPoint;
        }
        if (AhieveTypeCPoint.ContainsKey(aType))
        {
            return AhieveTypeCPoint[aType];
        }
        return 0;
    }

    public void AchieveReached(int nScriptIdx, int nQueueIdx, int CPoint)
    {
        // Adds the queue index under its script without checking for duplicates, and counts one
        // more finished achievement.
        if (!achieveFinishList.ContainsKey(nScriptIdx))
        {
            List<int> m_ast = new List<int>();
            m_ast.Add(nQueueIdx);
            achieveFinishList.Add(nScriptIdx, m_ast);
        }
        else
        {
            achieveFinishList[nScriptIdx].Add(nQueueIdx);
        }
        achieveFinishNum++;
        // CPoint replaces the total instead of adding to it.
        AchieveCurPoint = CPoint;

        int AchieveType = 0;
        int sPoint = 0;
        // Config supplies the achievement's type and points, which are added to that type's
        // bucket: a bucket at 40 gaining 10 becomes 50.
        UnitySingleton<DataManager>.Instance.GetTypeAndPoint(nScriptIdx, nQueueIdx, out AchieveType, out sPoint);
        if (AhieveTypeCPoint.ContainsKey(AchieveType))
        {
            AhieveTypeCPoint[AchieveType] += sPoint;
        }
        else
        {
            AhieveTypeCPoint[AchieveType] = sPoint;
        }
    }
    public bool HaveAchieveReward(int scriptIdx, int queueId)
    {
        // Uses the same packing as DeserializeAchievement: script 12 with queue 3 gives 1203.
        int hIdx = scriptIdx * 100 + queueId;
        if (achieveReward.Contains(hIdx))
        {
            return true;
        }
        return false;
    }
    #endregion

    public void DeserializeTradeBoardInfo(byte[] data)
    {
        // Layout: an int count, then per message a uint message ID, a uint role ID, the role name
        // string, the message string and a uint time.
        ListTradeBoardInfo.Clear();
        BinarySerializer c_serializer = new BinarySerializer(data, 0);
        int messageCount = c_serializer.ReadInt();
        for (int i = 0; i < messageCount; i++)
        {
            TradeBoardInfo temp = new TradeBoardInfo();
            temp.msgid = c_serializer.ReadUInt();
            temp.roleid = c_serializer.ReadUInt();
            temp.rolename = c_serializer.ReadString();
            temp.msg = c_serializer.ReadString();
            temp.time = c_serializer.ReadUInt();
            ListTradeBoardInfo.Add(temp);
            temp = null;
        }
    }
    #region 
    public void DeserializeWingWit(byte[] data)
    {
        // Layout: an int count, then (type, level) uint pairs; a repeated type keeps the later
        // level.
        playerWingWitInfo.Clear();
        BinarySerializer c_serializer = new BinarySerializer(data, 0);
        int typeCount = c_serializer.ReadInt();
        for (int i = 0; i < typeCount; i++)
        {
            uint type = c_serializer.ReadUInt();
            uint Level = c_serializer.ReadUInt();
            playerWingWitInfo[type] = Level;
        }
    }
    public uint GetWingWitLevel(uint type)
    {
        // An unknown type reads as level 0.
        if (playerWingWitInfo.ContainsKey(type))
        {
            return playerWingWitInfo[type];
        }
        return 0;
    }
    public uint GetMaxWingLevel()
    {
        // Only wing types 1 to 6 are considered; returns 0 when none is present.
        uint MaxLevel = 0;
        for (uint i = 1; i <= 6; i++)
        {
            if (playerWingWitInfo.ContainsKey(i) && MaxLevel < playerWingWitInfo[i])
            {
                MaxLevel = playerWingWitInfo[i];
            }
        }
        return MaxLevel;
    }
    public void ChangeWingWitLevel(uint type, uint Level)
    {
        // Inserts or overwrites the level for this type.
        playerWingWitInfo[type] = Level;
    }
    #endregion
    #region 
    public void DeserializeWingSystem(byte[] data)
    {
        // Layout: a uint level, a ulong exp, an int count, then (uint soul ID, int count) pairs.
        // The soul map is cleared only after level and exp have been read.
        BinarySerializer c_serializer = new BinarySerializer(data, 0);
        WingSystemUpLevel = c_serializer.ReadUInt();
        WingSystemUpExp = c_serializer.ReadULong();
        int Num = c_serializer.ReadInt();
        dicWingSoul.Clear();
        for (int i = 0; i < Num; i++)
        {
            uint Sid = c_serializer.ReadUInt();
            dicWingSoul[Sid] = c_serializer.ReadInt();
        }
    }
    public void ChangeMyWingSoulUSe(uint SID, int sNum)
    {
        dicWingSoul[SID] = sNum;
    }
    public void ChangeWingSystemUpInfo(uint Level, ulong Exp)
    {
        WingSystemUpLevel = Level;
        WingSystemUpExp = Exp;
    }
    public uint GetWingSoulUseNum(uint soulID)
    {
        if (dicWingSoul.ContainsKey(soulID))
        {
            // The stored int count is cast to uint for callers.
            return (uint)dicWingSoul[soulID];
        }
        return 0;
    }
    #endregion
    //翅膀精炼
    public void DeserializeWingSysJinLian(byte[] data)
    {
        // Layout: a uint count, then per wing a uint ID, a uint level and a ulong exp. The list is
        // cleared after the count is read.
        BinarySerializer c_serializer = new BinarySerializer(data, 0);
        uint Num = c_serializer.ReadUInt();
        mySerWIList.Clear();
        for (int i = 0; i < Num; i++)
        {
            ServerWingInfo sw = new ServerWingInfo();
            sw.ID = c_serializer.ReadUInt();
            sw.curLv = c_serializer.ReadUInt();
            sw.curExp = c_serializer.ReadULong();
            mySerWIList.Add(sw);
        }

    }
    /// <summary>
    /// 翅膀精练
    /// </summary>
    /// <param name="jlMsg"></param>
    public void SetWingOneProInfo(MSGS2C_WING_JINGLIAN jlMsg)
    {
        // Refining sets both level and exp on every matching entry; an unknown ID adds nothing.
        for (int i = 0; i < mySerWIList.Count; i++)
        {
            if (jlMsg.listid == mySerWIList[i].ID)
            {
                mySerWIList[i].curLv = jlMsg.level;
                mySerWIList[i].curExp = jlMsg.exp;
            }
        }
    }
    /// <summary>
    /// 翅膀激活
    /// </summary>
    /// <param name="jhMsg"></param>
    public void SetWingOneProInfo(MSGS2C_WING_JIHUO jhMsg)
    {
        // Activation sets only the level; exp keeps its previous value.
        for (int i = 0; i < mySerWIList.Count; i++)
        {
            if (jhMsg.listid == mySerWIList[i].ID)
            {
                mySerWIList[i].curLv = jhMsg.level;
            }
        }
    }
    /// <summary>
    /// 自己所有的精炼翅膀信息
    /// </summary>
    /// <param name="id"></param>
    /// <summary>
    /// Wings in the bags whose goods index is one of wingIndex (the wings a wing make takes).
    /// </summary>
    public List<Goods> GetWingMakeNeedW(List<int> wingIndex)
    {
        List<Goods> list = new List<Goods>();
        // Only bag equipment returned by GetBagEquipList is searched, and the result keeps bag
        // order.
        List<Goods> bagList = GetBagEquipList();
        for (int i = 0; i < bagList.Count; i++)
        {
            if (wingIndex.Contains(bagList[i].GoodIndex))
                list.Add(bagList[i]);
        }
        return list;
    }

    /// <summary>
    /// Wings in the bags that the refine table lists (GetWingRefineInfo by goods index); picking one
    /// equips it for refining.
    /// </summary>
    public List<Goods> GetMyWingToRefine()
    {
        List<Goods> list = new List<Goods>();
        List<Goods> bagList = GetBagEquipList();
        for (int i = 0; i < bagList.Count; i++)
        {
            // Goods data is looked up by OrgName. Items with no goods data, items not in the wing
            // slot, and items absent from the refine table are skipped.
            GoodsData gData = UnitySingleton<GoodsManager>.Instance.GetGoods(bagList[i].OrgName);
            if (gData != null && gData.EquipPos == EQUIP_POS.EPOS_WINGS && UnitySingleton<DataManager>.Instance.GetWingRefineInfo(gData.GoodIndex) != null)
                list.Add(bagList[i]);
        }
        return list;
    }

    public ServerWingInfo GetOneSWIByListID(int id)
    {
        // An empty list returns null at once. Otherwise the first entry whose ID equals id is
        // returned, or null when none matches.
        if (mySerWIList.Count == 0)
            return null;
        for (int i = 0; i < mySerWIList.Count; i++)
        {
            if (id == mySerWIList[i].ID)
            {
                return mySerWIList[i];
            }
        }
        return null;
    }
}
