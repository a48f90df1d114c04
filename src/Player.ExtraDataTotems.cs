/*
 * Keeps the player's client-side copies of server state: divine weapons (sSwList), the seal
 * effect, equipment quick slots, script key/value data, item cooldowns, hotkeys, fight properties,
 * social and temple records, unlocked functions, totem runes and medals. The Deserialize methods
 * each read a BinarySerializer blob in a fixed field order, so a read order that differs from the
 * blob's layout shifts every later field; message handlers then patch single entries by ID. Rune
 * equip state is held twice: myUseRunePosInfo maps totem positions 1 to 8 to rune IDs, and each
 * rune's IsEquip flag is derived from it, by SetRuneEquipInfo after a full load and by
 * SetTheRuneEquip before a position changes. Item cooldowns live in two lists, one keyed by goods
 * index and one by cooldown type; AddNewGoodCD picks the list, and GetGoodsCD reads the per-item
 * list first and prunes expired entries as it goes.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class Player : Role
{
    #region ShengWu

    /// <summary>
    /// Linear search by swID that returns the first matching entry; null when sSwList is null or no
    /// entry matches.
    /// </summary>
    public ServerSWInfo GetServerSwInfoByID(int id)
    {
        if (null == sSwList)
        {
            return null;
        }
        for (int i = 0; i < sSwList.Count; i++)
        {
            if (id == sSwList[i].swID)
            {
                return sSwList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first matching entry's sSwhlInfo property list, or null when no swID matches.
    /// </summary>
    public List<SwPropertyBase> GetSWProListByID(int swID)
    {
        for (int k = 0; k < sSwList.Count; k++)
        {
            if (swID == sSwList[k].swID)
            {
                return sSwList[k].sSwhlInfo;
            }
        }
        return null;
    }

    /// <summary>
    /// 0 covers a null or empty list and an ID that is not found, so callers cannot tell a missing
    /// entry from an entry whose type is 0.
    /// </summary>
    public int GetSWTypeByInfoID(int id)
    {
        if (null == sSwList || sSwList.Count == 0)
        {
            return 0;
        }
        for (int i = 0; i < sSwList.Count; i++)
        {
            if (id == sSwList[i].swID)
            {
                return sSwList[i].type;
            }
        }
        return 0;
    }

    /// <summary>
    /// A missing entry and an empty list both give false, the same result as an entry whose
    /// GetIsLock returns false.
    /// </summary>
    public bool GetSWIsLockByID(int id)
    {
        if (null == sSwList || sSwList.Count == 0)
        {
            return false;
        }
        for (int i = 0; i < sSwList.Count; i++)
        {
            if (id == sSwList[i].swID)
            {
                return sSwList[i].GetIsLock();
            }
        }
        return false;
    }

    //激活神武
    public void SetShengWuJHInfo(MSGS2C_SHENGWU_ACTIVATE msg)
    {
        // The loop does not break, so every entry with this swID is updated. isLock follows the
        // level: level 3 gives isLock 1, level 0 gives isLock 0.
        for (int n = 0; n < sSwList.Count; n++)
        {
            if (msg.index == sSwList[n].swID)
            {
                sSwList[n].swLv = msg.level;
                if (sSwList[n].swLv > 0)
                {
                    sSwList[n].isLock = 1;
                }
                else
                {
                    sSwList[n].isLock = 0;
                }
            }
        }
    }

    //升级神武
    public void SetShengwuLvInfo(MSGS2C_SHENGWU_LVUP msg)
    {
        // Only the level changes here; isLock keeps the value that the activation message set.
        for (int n = 0; n < sSwList.Count; n++)
        {
            if (msg.index == sSwList[n].swID)
            {
                sSwList[n].swLv = msg.level;
            }
        }
    }

    //升级神武幻灵
    public void SetShengwuHLInfo(MSGS2C_SHENGWU_HUANLING msg)
    {
        // Rebuilds the matching entry's property list from the first msg.num items of msg.data.
        // Items with Type 0 or less are dropped, so types {5, 0, 2} leave two properties.
        for (int n = 0; n < sSwList.Count; n++)
        {
            if (msg.index == sSwList[n].swID)
            {
                sSwList[n].sSwhlInfo.Clear();
                for (int k = 0; k < msg.num; k++)
                {
                    if (msg.data[k].Type > 0)
                    {
                        SwPropertyBase SswhlPro = new SwPropertyBase();
                        SswhlPro.Type = msg.data[k].Type;
                        SswhlPro.Value = msg.data[k].Value;
                        sSwList[n].sSwhlInfo.Add(SswhlPro);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Score for the entry whose swID equals the argument: the level score from the DataManager
    /// table plus a score for each property with a positive Value. For example, a level score of
    /// 100 and properties scoring 20 and 30 give 150. iScore is assigned again at each match, so
    /// when two entries share the swID, the last one decides the result.
    /// </summary>
    public int GetAllScoreByType(int type)
    {
        int iScore = 0;
        for (int n = 0; n < sSwList.Count; n++)
        {
            if (type == sSwList[n].swID)
            {
                ShengWuInfo swinfo = UnitySingleton<DataManager>.Instance.GetOneSWInfoByID(sSwList[n].type, sSwList[n].swID);
                if (null == swinfo)
                {
                    // A missing table entry ends the whole method with 0 rather than skipping to
                    // the next entry.
                    return iScore = 0;
                }
                if (sSwList[n].swLv > 0)
                {
                    SWlevelInfo swlvinfo = swinfo.GetOneSWLvInfoByLv(sSwList[n].swLv);
                    if (null == swlvinfo)
                    {
                        return iScore = 0;
                    }
                    iScore = swlvinfo.iScore;
                }
                else
                {
                    // Level 0 scores nothing for the level part, but properties can still add to
                    // the total below.
                    iScore = 0;
                }

                for (int i = 0; i < sSwList[n].sSwhlInfo.Count; i++)
                {
                    if (sSwList[n].sSwhlInfo[i].Value > 0)
                    {
                        // Each property's score is cast to int on its own before it is summed, so
                        // fractions are dropped per property.
                        iScore += (int)UnitySingleton<DataManager>.Instance.GetOneHLScore(sSwList[n].sSwhlInfo[i].Type, sSwList[n].sSwhlInfo[i].Value);
                    }
                }
            }

        }
        return iScore;
    }

    #endregion

    #region 魔神封印

    /// <summary>
    /// The serializer is built before the length check; an empty blob returns at once and leaves
    /// the current seal and its effect as they were. The blob holds two uints, the seal id and then
    /// its level.
    /// </summary>
    public void DeserializeSealInfo(byte[] data)
    {
        BinarySerializer br = new BinarySerializer(data);
        if (data.Length == 0)
        {
            return;
        }

        uint usedSeal 			= br.ReadUInt();
        uint usedSealLevel 		= br.ReadUInt();
        LoadDevilSealedEffect(usedSeal, usedSealLevel);
    }

    public void ReloadDevilSealedEffect()
    {
        // UsedSeal 0 means no seal has been stored, so there is nothing to reapply.
        if (this.UsedSeal == 0)
        {
            return;
        }
        LoadDevilSealedEffect(this.UsedSeal, this.UsedSealLevel);
    }

	public void LoadDevilSealedEffect(uint usedSeal, uint usedSealLevel)
	{
        // An unknown seal, or a level below EffectLevelLimit, removes any shown effect and returns
        // before UsedSeal and UsedSealLevel are written, so the stored values keep the previous
        // seal.
        DevilSealed 		devilSealedInfo = UnitySingleton<DataManager>.Instance.GetDevilSealedById(usedSeal);
        if (null == devilSealedInfo
            || usedSealLevel < devilSealedInfo.EffectLevelLimit)
        {
			if (null != this._devilSealedEffectGo)
			{
				GameObject.Destroy(this._devilSealedEffectGo);
			}
            return;        
		}
		
		this.UsedSeal = usedSeal;
		this.UsedSealLevel = usedSealLevel;
        _effectId = devilSealedInfo.EffectID;
        // The load runs as a coroutine on App.Instance; the effect object appears only later, in
        // OnDevilSealedEffectLoaded, and the final true is passed through to LoadEffect as given.
        App.Instance.StartCoroutine(AssetBundleManager.loader.LoadEffect(
            EffectManager.Instance.GetEffectNameByID(devilSealedInfo.EffectID), OnDevilSealedEffectLoaded, true));
	}

    /// <summary>
    /// Load callback. It replaces any existing effect instance with a new one and attaches it at
    /// the root bind point with zero local offset. The scale is Vector3.one, or the ride-specific
    /// scale while isOnRide. When two loads finish, the later callback's instance is the one kept.
    /// </summary>
    private void OnDevilSealedEffectLoaded(AssetBundleLoadAssetOperation request)
    {
        if (request == null)
        {
            return;
        }

        GameObject go = request.GetAsset<GameObject>();

        // The old instance is destroyed first so that this callback never leaves two seal effects
        // parented to the player.
        if (null != this._devilSealedEffectGo)
        {
            GameObject.Destroy(this._devilSealedEffectGo);
            this._devilSealedEffectGo = null;
        }

        this._devilSealedEffectGo = GameObject.Instantiate(go);
        
        if (null != this._devilSealedEffectGo)
        {
            Vector3 scale = Vector3.one;
            if (isOnRide)
            {
                scale = UnitySingleton<DataManager>.Instance.GetDevislSealedEffectScaleByRide(rideModelID); 
            }
            this._devilSealedEffectGo.transform.SetParent(GetBindPos((int)EBodyPart.EBIND_ROOT));
            this._devilSealedEffectGo.transform.localPosition = Vector3.zero;
            this._devilSealedEffectGo.transform.localScale = scale;
            this._devilSealedEffectGo.SetActive(true);
        }
    }

    #endregion

    #region 专精系统

    /// <summary>
    /// The blob holds a single int, the foster level.
    /// </summary>
    public void DeserializeZhuanJingSystem(byte[] data)
    {
        BinarySerializer br = new BinarySerializer(data);

        this.zjFosterLv = br.ReadInt();
    }

    public void SetZJFoseterLevel(MSG_LOGIC2C_ZHULING_LEVEUP msg)
    {
        // A message with level 0 is ignored, so this handler cannot reset the level to zero.
        if (msg.levuep != 0)
        {
            this.zjFosterLv = msg.levuep;
        }
    }
    #endregion

    #region 装备信息

    /// <summary>
    /// Layout: an int count, then for each entry a uint slot index followed by ten ints (equip id,
    /// level, hole count, six hole values, suit id), then three uints for the clothes, weapon and
    /// head fashion. The slot index is used directly as the array index, so it must be below the
    /// length of the EquipQuick arrays.
    /// </summary>
    public void DeserializeEquipQuick(byte[] data)
    {
        BinarySerializer br = new BinarySerializer(data);

        int iTempCount = br.ReadInt();
        uint iType;
        for (int i = 0; i < iTempCount; i++)
        {
            iType = br.ReadUInt();
            EquipQuick.CharEuipID[iType] = br.ReadInt();
            EquipQuick.CharQuipLevel[iType] = br.ReadInt();
            EquipQuick.InlayHoleNum[iType] = br.ReadInt();
            EquipQuick.InlayHole1[iType] = br.ReadInt();
            EquipQuick.InlayHole2[iType] = br.ReadInt();
            EquipQuick.InlayHole3[iType] = br.ReadInt();
            EquipQuick.InlayHole4[iType] = br.ReadInt();
            EquipQuick.InlayHole5[iType] = br.ReadInt();
            EquipQuick.InlayHole6[iType] = br.ReadInt();
            EquipQuick.SuitID[iType] = br.ReadInt();
        }
        // These three reads follow the slot entries, so the count must be exact for the fashion
        // ids to line up.
        SetFashionWear(EFashionPos.Clothes, br.ReadUInt());
        SetFashionWear(EFashionPos.Weapon, br.ReadUInt());
        SetFashionWear(EFashionPos.Head, br.ReadUInt());
    }

    public void ChangeEuqipQuick(int pos, int index, int level, byte[] data)
    {
        // updateEquipEffect is false only when the item id in the slot changes and the slot is 1,
        // 3 or 4. For example, a new item in slot 4 rebuilds the model through SetModelShowUpdate,
        // while a level-only change in slot 4 updates only the equip effect.
        bool updateEquipEffect = true;
        if (EquipQuick.CharEuipID[pos] != index)
        {
            if (pos == 4 || pos == 3 || pos == 1)
            {
                updateEquipEffect = false;
            }
        }
        EquipQuick.CharEuipID[pos] = index;
        EquipQuick.CharQuipLevel[pos] = level;
        if (data != null)
        {
            // Reads the same eight ints, in the same order, as the tail of each entry in
            // DeserializeEquipQuick.
            BinarySerializer br = new BinarySerializer(data);
            EquipQuick.InlayHoleNum[pos] = br.ReadInt();
            EquipQuick.InlayHole1[pos] = br.ReadInt();
            EquipQuick.InlayHole2[pos] = br.ReadInt();
            EquipQuick.InlayHole3[pos] = br.ReadInt();
            EquipQuick.InlayHole4[pos] = br.ReadInt();
            EquipQuick.InlayHole5[pos] = br.ReadInt();
            EquipQuick.InlayHole6[pos] = br.ReadInt();
            EquipQuick.SuitID[pos] = br.ReadInt();
        }
        else
        {
            // Without data, the hole and suit values are zeroed, so nothing from the previous item
            // remains in the slot.
            EquipQuick.InlayHoleNum[pos] = 0;
            EquipQuick.InlayHole1[pos] = 0;
            EquipQuick.InlayHole2[pos] = 0;
            EquipQuick.InlayHole3[pos] = 0;
            EquipQuick.InlayHole4[pos] = 0;
            EquipQuick.InlayHole5[pos] = 0;
            EquipQuick.InlayHole6[pos] = 0;
            EquipQuick.SuitID[pos] = 0;
        }
        
        if (updateEquipEffect)
        {
            SetUpdateEquipEffect();
        }
        else
        {
            SetModelShowUpdate((EQUIP_POS)pos);
        }
    }

    /// <summary>
    /// Shows a changed equipment or fashion slot on the model: the weapon is rebuilt on its bone, any
    /// other slot rebuilds the whole model, whose AfterModelCreaete adds weapon and wings again. Nothing
    /// is done before the model exists or while it loads, nor for a transformed model (GraphicsID).
    /// </summary>
    public void SetModelShowUpdate(EQUIP_POS pos)
    {
        if (objMainModel == null || IsModelState(ModelState.Creating) || GraphicsID > 0)
            return;
        if (pos == EQUIP_POS.EPOS_WEAPON)
        {
            CreateWeapon();
        }
        else
        {
            DestroyWpn();
            DestroyMainModel();
            _CreateModel();
        }
    }

    /// <summary>
    /// Shows an equipment change on a model whose EquipQuick already holds the new gear (the role
    /// screen's clone): the slot is rebuilt only when the change gives it another model id.
    /// </summary>
    public void SetModelChange(int preModelID, int curModelID, EQUIP_POS pos)
    {
        // Equal model ids mean the model would look the same, so no rebuild is done.
        if (preModelID == curModelID)
            return;
        SetModelShowUpdate(pos);
    }

    /// <summary>
    /// Adds a new key quietly; an existing key goes through ChangeDataValue, which also runs the UI
    /// hooks. The two methods cannot call each other in a loop, because each delegates only in the
    /// branch where the other's check succeeds.
    /// </summary>
    public void AddScripData(string key, string strvalue)
    {
        if (false == ScriptData.ContainsKey(key))
        {
            ScriptData.Add(key, strvalue);
        }
        else
        {
            ChangeDataValue(key, strvalue);
        }
    }

    /// <summary>
    /// Unlike AddScripData, this method always runs the key hooks below, whether the key was new or
    /// already stored.
    /// </summary>
    public void ChangeDataValue(string key, string strvalue)
    {
        if (ScriptData.ContainsKey(key))
        {
            ScriptData[key] = strvalue;
        }
        else
        {
            AddScripData(key, strvalue);
        }

        // Key names are matched exactly and case-sensitively; keys not listed here are only
        // stored.
        if ("RewardQ_Day" == key)
        {
            UIXuanShang.SetDataUpdate();
        }
        else if ("AskAndAnswer" == key)
        {
            // Only the value "1" closes the question UI; other values are stored with no UI
            // action.
            if ("1" == strvalue)
            {
                UIQABtn.TryHide();
                UIQA.TryOver();
            }
        }
        else if ("idplaybindstate" == key)
        {
            UIBindingID.bRefresh = true;

            // The welfare red-tip flag is set only while that UI exists, but red tips are
            // refreshed on every UI in any case.
            if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIWelfare))
            {
                UIWelfare.ReSetRedTipShow = true;
            }

            UIManager.Instance.ShowAllUIRedTip();
        }
        else if ("MServerIslandBoom" == key)
        {
            // The boom-value refresh flag is set only while the KFBoss UI exists.
            if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIKFBoss))
            {
                UIKFBoss.bRefreshBoomValue = true;
            }
        }
    }

    public string GetScriptDataValue(string key)
    {
        // A null or empty key and a missing key both give string.Empty.
        if (string.IsNullOrEmpty(key))
        {
            return string.Empty;
        }
        if (ScriptData.ContainsKey(key))
        {
            return ScriptData[key];
        }
        return string.Empty;
    }

	/// <summary>
	/// A missing key, an empty value and a non-numeric value all give 0, the same as a stored "0".
	/// </summary>
	public int GetIntData(string key)
	{
		string str = GetScriptDataValue(key);
		int intValue = 0;
		if (int.TryParse(str, out intValue))
			return intValue;
		return 0;
	}
    #endregion

    #region 物品CD

    public void DeserializeGoodsCDListData(byte[] data)
    {
        // Clearing first makes the blob the whole per-item cooldown state.
        GoodsCDList.Clear();

        BinarySerializer br = new BinarySerializer(data);

        // The count is followed by pairs of an int InType and a uint UseTime; AddGoodsCD keeps one
        // entry per InType, so a later duplicate in the blob replaces an earlier one.
        int iTempCount = br.ReadInt();
        for (int i = 0; i < iTempCount; i++)
        {
            CDGoods cdGoods = new CDGoods();
            cdGoods.InType = br.ReadInt();
            cdGoods.UseTime = br.ReadUInt();
            AddGoodsCD(cdGoods);
        }
    }

    /// <summary>
    /// Removes at most one existing entry with the same InType and then appends, so the newest
    /// entry always sits at the end and the list never holds duplicates it made itself.
    /// </summary>
    private void AddGoodsCD(CDGoods addcd)
    {
        for (int i = 0; i < GoodsCDList.Count; ++i)
        {
            CDGoods goods = GoodsCDList[i];
            if (goods.InType == addcd.InType)
            {
                GoodsCDList.RemoveAt(i);
                break;
            }
        }
        GoodsCDList.Add(addcd);
    }

    public void DeserializeTypeGoodsCDListData(byte[] data)
    {
        // Same layout and duplicate rule as DeserializeGoodsCDListData, but for cooldowns shared
        // by goods type.
        TypeGoodsCDList.Clear();

        BinarySerializer br = new BinarySerializer(data);

        int iTempCount = br.ReadInt();
        for (int i = 0; i < iTempCount; i++)
        {
            CDGoods cdGoods = new CDGoods();
            cdGoods.InType = br.ReadInt();
            cdGoods.UseTime = br.ReadUInt();
            AddTypeGoodsCD(cdGoods);
        }
    }


    private void AddTypeGoodsCD(CDGoods addcd)
    {
        for (int i = 0; i < TypeGoodsCDList.Count; ++i)
        {
            CDGoods goods = TypeGoodsCDList[i];
            if (goods.InType == addcd.InType)
            {
                TypeGoodsCDList.RemoveAt(i);
                break;
            }
        }
        TypeGoodsCDList.Add(addcd);
    }

    /// <summary>
    /// Removes the per-item entry that matches GoodIndex and stops there; only when there is none
    /// does it remove the type entry that matches CoolDownType. At most one entry is removed per
    /// call.
    /// </summary>
    public void DeleteGoodsCD(Goods goods)
    {
        GoodsData oneGoodsData = GoodsManager.Instance.GetGoods(goods.OrgName);
        for (int i = 0; i < GoodsCDList.Count; i++)
        {
            CDGoods cdGoods = GoodsCDList[i];
            if (cdGoods.InType == oneGoodsData.GoodIndex)
            {
                GoodsCDList.RemoveAt(i);
                return;
            }
        }

        int cdtype = oneGoodsData.CoolDownType;
        for (int i = 0; i < TypeGoodsCDList.Count; ++i)
        {
            CDGoods cdGoods = TypeGoodsCDList[i];
            if (cdGoods.InType == cdtype)
            {
                TypeGoodsCDList.RemoveAt(i);
                return;
            }
        }
    }

    //得到物品的cd
    public int GetGoodsCD(Goods goods)
    {
        // Returns the seconds left, or 0. A zero GoodsCDTime on the goods means it has no
        // cooldown, so no list is searched.
        int cd = 0;
        GoodsData oneGoodsData = GoodsManager.Instance.GetGoods(goods.OrgName);
        if (oneGoodsData == null)
        {
            return 0;
        }
        int oneCd = (int)goods.GoodsCDTime;
        if (oneCd == 0)
        {
            return cd;
        }
        for (int i = 0; i < GoodsCDList.Count; i++)
        {
            CDGoods cdGoods = GoodsCDList[i];
            if (cdGoods.InType == oneGoodsData.GoodIndex)
            {
				// Remaining time is the cooldown minus the time since use: with a cooldown of 30,
				// UseTime 1000 and server time 1010, the result is 30 − 10 = 20.
				cd = oneCd - (int)(Global.ServerTimeForSecond - GoodsCDList[i].UseTime);
                // An expired entry, or one whose UseTime lies after the server time, is removed
                // while reading, so this getter also changes GoodsCDList.
                if (cd <= 0 || Global.ServerTimeForSecond < GoodsCDList[i].UseTime)
                {
                    GoodsCDList.RemoveAt(i);
                    return 0;
                }
                return cd;
            }
        }
        // The shared type cooldown is checked only when the goods has no per-item entry;
        // CoolDownType 0 means the goods belongs to no shared group.
        int cdtype = oneGoodsData.CoolDownType;
        if (cdtype == 0)
        {
            return cd;
        }
        for (int i = 0; i < TypeGoodsCDList.Count; i++)
        {
            CDGoods cdGoods = TypeGoodsCDList[i];
            if (cdGoods.InType == cdtype)
            {
                cd = oneCd - (int)(Global.ServerTimeForSecond - TypeGoodsCDList[i].UseTime);
                // An expired type entry is removed while reading, like the per-item case above.
                if (cd <= 0 )
                {
                    TypeGoodsCDList.RemoveAt(i);
                    return 0;
                }
                return cd;
            }
        }
        return cd;
    }

    /// <summary>
    /// Records a cooldown only for goods that carry a cooldown addon. CoolDownType 0 keys the entry
    /// by goods index in GoodsCDList, any other value keys it by type in TypeGoodsCDList, which is
    /// the same split that GetGoodsCD and DeleteGoodsCD search.
    /// </summary>
    public void AddNewGoodCD(int goodsindex, uint usetime)
    {
        GoodsData goodsdata = GoodsManager.Instance.GetGoods(goodsindex);
        if (goodsdata == null)
        {
            return;
        }
        PropertyBase addon = goodsdata.GetAddon(EGOODS_ADDON_PRO.EGAP_COOLDOWN);
        if (addon == null)
        {
            return;
        }
        CDGoods newcd = new CDGoods();
        if (goodsdata.CoolDownType == 0)
        {
            newcd.InType = goodsindex;
            newcd.UseTime = usetime;
            AddGoodsCD(newcd);
        }
        else
        {
            newcd.InType = goodsdata.CoolDownType;
            newcd.UseTime = usetime;
            AddTypeGoodsCD(newcd);
        }
    }
    #endregion 

    #region SERIALIZER_ExtraData

    //额外需要       反序列化 获取的

    protected override void SerializerData(BinarySerializer bin)
    {
        // Reads the base player record in a fixed order; DisName is set from OrgName before any
        // field is read.
        DisName = OrgName;
        // 等级
        byLevel = bin.ReadInt();
        // 经验
        qwExp = bin.ReadULong();
        // 职业
        byOccupation = bin.ReadByte();
		OccStage = bin.ReadByte();
        // 性别
        byGender = bin.ReadByte();
        // 国家
        m_btCountry = bin.ReadByte();
        // 阵营
        m_btCamp = bin.ReadByte();
        // 当前头像ID
        byHead = bin.ReadByte();
        byStature = bin.ReadByte();

        wHp = bin.ReadULong(); // 当前血
        wMp = bin.ReadUInt(); // 当前蓝

        maxHp = bin.ReadULong(); // 最大血
        maxMp = bin.ReadUInt(); // 最大蓝

        m_Vip = bin.ReadInt();

        // Exactly 32 hotkey values follow whatever this byte holds, one for each position that
        // SetHotKey accepts (0 to 31).
        int size = bin.ReadByte();
        //快捷键索引
        for (int i = 0; i < 32; ++i)
        {
            SetHotKey(i, bin.ReadUInt());
        }
        PowerValue = bin.ReadInt();
        _ActionSpeed = bin.ReadFloat();

        m_VipTime = bin.ReadUInt();
        // The current attack value starts equal to the power value just read.
        CurAttackValue = PowerValue;

		// VIP data is pushed to MyVip only for the main player.
		if (IsMain)
		{
			MyVip.SetData(m_Vip);
		}

        //默认取消自动打怪
        bAutoFight = false;
    }
    public void CheckBuildName()
    {
        // The building name is refreshed only while this player is in the ride-building state.
        if (this.RState == RoleState.STATE_RIDEBUILDING)
        {
            UnitySingleton<BuildingManager>.Instance.UpdateTheBuidlingNameByAll(this.ID);
        }
    }

    public void ResetModel()
    {
        // Buff limits are cleared before the reset flag is raised.
        ClearBuffLimit();
        NeedResetModel = true;
    }

    //主玩家额外信息
    public void DeserializePlayerArrayproperty(byte[] data)
    {

        // Nineteen fields in fixed order: two uints (money, coupons) and then seventeen ints.
        BinarySerializer br = new BinarySerializer(data);

        pMoney = br.ReadUInt();
        pCoupons = br.ReadUInt();
        LifeExp = br.ReadInt();
        Prestige = br.ReadInt();
        pGem = br.ReadInt();
        SitTime = br.ReadInt();
        SitExp = br.ReadInt();
        SitLifeExp = br.ReadInt();
        Exploit = br.ReadInt();
        duelHonour = br.ReadInt();
        duelWinNum = br.ReadInt();
        duelFailNum = br.ReadInt();
        duelContineWinNum = br.ReadInt();
        PhyStrength = br.ReadInt();
        pRune = br.ReadInt();
        pFeat = br.ReadInt();
        pMorale = br.ReadInt();
        pPremorale = br.ReadInt();
        pTotalExploit = br.ReadInt();
    }

    //变量脚本数据
    public void DeserializeScriptData(byte[] data)
    {
        BinarySerializer br = new BinarySerializer(data);
        //清空
        ScriptData.Clear();
        int size = br.ReadInt();
        for (int i = 0; i < size; ++i)
        {
            string key = br.ReadString();
            string val = br.ReadString();
            AddScripData(key, val);
        }
    }


    public void SetProtectCarState()
    {
        if (HasHeadUI)
        {
            UpDateHeadInfo();
        }
    }

    //PK状态
    public void DeserializePKData(byte[] data)
    {
        BinarySerializer br = new BinarySerializer(data);

        // Layout: a byte attack model, then an int honor value and an int PK value, followed by
        // three further ints.
        eAttackModel = (EPKState)br.ReadByte();
        nHonorValue = br.ReadInt();
        nPKValue = br.ReadInt();
        int redperiod = br.ReadInt();
        int redtime = br.ReadInt();
        int RedCount = br.ReadInt();
    }

    //快捷栏索引
    public void SetHotKey(int kPos, uint keyValue)
    {
        // Positions above 31 are ignored, which matches the 32 slots that SerializerData reads.
        if (kPos > 31)
        {
            return;
        }
        HotKey[kPos] = keyValue;
    }

    //skill栏位置 0-5
    public bool SkillIsEquip(uint skillID)
    {
        // Slots 0 to 5 hold skills. Skill id 0 never counts as equipped, so empty slots cannot
        // match it.
        for (int i = 0; i <= 5; ++i)
        {
            if (HotKey[i] == skillID && skillID != 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Four count-prefixed sections of (int type, value): the values are uint in the first section,
    /// ulong in the second, and float in the third and fourth. For each type, DataManager decides
    /// whether the float or the integer map receives it. Both maps are cleared first, so the blob
    /// replaces every fight property.
    /// </summary>
    public void SetFightBaseInfo(byte[] data)
    {
        BinarySerializer br = new BinarySerializer(data);

        PlayerFightProperty.Clear();
        PlayerFightPropertyFloat.Clear();

        int size = br.ReadInt();
        bool isFloatProperty = false;
        for (int i = 0; i < size; ++i)
        {
            int proytype = br.ReadInt();
            isFloatProperty = UnitySingleton<DataManager>.Instance.BasePropertyIsFloatData(proytype);
            if (isFloatProperty == true)
            {
                SetPlayerFightPropertyF(proytype, br.ReadUInt());
            }
            else
            {
                SetPlayerFightProperty(proytype, br.ReadUInt());
            }
        }
        size = br.ReadInt();
        for (int i = 0; i < size; ++i)
        {
            int proytype = br.ReadInt();
            isFloatProperty = UnitySingleton<DataManager>.Instance.BasePropertyIsFloatData(proytype);
            if (isFloatProperty == true)
            {
                SetPlayerFightPropertyF(proytype, br.ReadULong());
            }
            else
            {
                SetPlayerFightProperty(proytype, br.ReadULong());
            }
        }
        size = br.ReadInt();
        for (int i = 0; i < size; ++i)
        {
            int proytype = br.ReadInt();
            isFloatProperty = UnitySingleton<DataManager>.Instance.BasePropertyIsFloatData(proytype);
            if (isFloatProperty == true)
            {
                SetPlayerFightPropertyF(proytype, br.ReadFloat());
            }
            else
            {
                // A float value for an integer property is truncated by the cast, so 12.9 is
                // stored as 12.
                SetPlayerFightProperty(proytype, (ulong)br.ReadFloat());
            }
        }
        size = br.ReadInt();
        for (int i = 0; i < size; ++i)
        {
            int proytype = br.ReadInt();
            isFloatProperty = UnitySingleton<DataManager>.Instance.BasePropertyIsFloatData(proytype);
            if (isFloatProperty == true)
            {
                SetPlayerFightPropertyF(proytype, br.ReadFloat());
            }
            else
            {
                SetPlayerFightProperty(proytype, (ulong)br.ReadFloat());
            }
        }
        data = null;
        br = null;
        // OldAttackValue is set from PowerValue, which this method does not read from the blob.
        OldAttackValue = PowerValue;
    }

    //社交
    public void DeserializeSocialInfo(byte[] data)
    {
        // Field order: name string, sex byte, age byte, address string, constellation byte, then
        // three account strings.
        BinarySerializer br = new BinarySerializer(data);

        //社交信息
        socialName = br.ReadString();
        socialSex = br.ReadByte();
        socialAge = br.ReadByte();
        socialAddress = br.ReadString();
        socialConstellation = br.ReadByte();
        socialWX = br.ReadString();
        socialQQ = br.ReadString();
        socialSina = br.ReadString();
        br = null;
    }

    //寺庙
    public void DeserializeTempleRecord(byte[] data)
    {
        BinarySerializer br = new BinarySerializer(data);
        int _recnum = br.ReadInt();
        // The lottery times live in DataManager, not on the player, and are cleared before each
        // load; a repeated index keeps the last time read.
        UnitySingleton<DataManager>.Instance.lotteryTime.Clear();
        for (int i = 0; i < _recnum; ++i)
        {
            int _index = br.ReadInt();
            uint _time = br.ReadUInt();
            if (UnitySingleton<DataManager>.Instance.lotteryTime.ContainsKey(_index))
            {
                UnitySingleton<DataManager>.Instance.lotteryTime[_index] = _time;
            }
            else
            {
                UnitySingleton<DataManager>.Instance.lotteryTime.Add(_index, _time);
            }
        }
        br = null;
    }

    /// <summary>
    /// Appends without checking for an existing record with the same index.
    /// </summary>
    public void AddTempleRecord(int index, int count)
    {
        TempleRewardRecord record = new TempleRewardRecord();
        record.index = index;
        record.count = count;
        templeRecord.Add(record);
    }
    public float curMpBarValue()
    {
        // Either value being 0 gives 0, which also avoids dividing by zero; otherwise 50 mana of
        // 200 gives 0.25.
        if (MaxMP == 0 || wMp == 0)
        {
            return 0f;
        }
        return (wMp * 1.0f) / MaxMP;
    }

    //资源解锁
    public void DeserializeNewFunction(byte[] data)
    {
        // Replaces the completed list and hands the same list to DataManager after loading.
        newFunctionCompletedList.Clear();
        BinarySerializer br = new BinarySerializer(data);
        int iCount = br.ReadInt();

        for (int i = 0; i < iCount; i++)
        {
            newFunctionCompletedList.Add(br.ReadInt());
        }

        UnitySingleton<DataManager>.Instance.SetNeedFindNewFList(newFunctionCompletedList);
    }

    public void NewFunctionFinish(int id)
    {
        // Appends with no duplicate check and then hands the updated list to DataManager again.
        newFunctionCompletedList.Add(id);
        UnitySingleton<DataManager>.Instance.SetNeedFindNewFList(newFunctionCompletedList);
    }

    #endregion

	#region 图腾战斗力
	/// <summary>
	/// Sums table power for the runes equipped in positions 1 to 8. Empty positions, rune id 0 and
	/// ids missing from myRuneList are skipped, and the float total is rounded up: 10.2 + 5.5 =
	/// 15.7 gives 16.
	/// </summary>
	public int GetMyTotemFightPower()
	{
		float Fap = 0f;
		int pro = Occupation.GetOccupationType(byOccupation);
		for (int i = 1; i <= 8; i++)
		{
			if (myUseRunePosInfo.ContainsKey(i))
			{
				int runeid = myUseRunePosInfo[i];
				if (runeid > 0)
				{
					MyTotemRuneInfo myruneinfo = GetRuneByID(runeid);
					if (null == myruneinfo)
						continue;
					float tempFap = UnitySingleton<DataManager>.Instance.GetRuneLevelFightPower(pro, myruneinfo.TotemRuneIndex, myruneinfo.TotemRuneLevel);
					Fap += tempFap;
				}
			}
		}
		return Mathf.CeilToInt(Fap);
	}

    /// <summary>
    /// Counts equipped runes whose quality is at least the given value, so quality 0 counts every
    /// equipped rune that is found.
    /// </summary>
    public int GetMyEquipRuneNumByQuality(int quality)
    {
        int iCount = 0;
        for (int i = 1; i <= 8; i++)
        {
            if (myUseRunePosInfo.ContainsKey(i))
            {
                int runeid = myUseRunePosInfo[i];
                if (runeid > 0)
                {
                    MyTotemRuneInfo myruneinfo = GetRuneByID(runeid);
                    if (null == myruneinfo)
                        continue;
                    if (myruneinfo.RuneQuality>=quality)
                    {
                        iCount++;
                    }

                }
            }
        }
        return iCount;
    }

    /// <summary>
    /// Returns the owned rune with this index that has the highest level; on a level tie the first
    /// one found is kept, and null is returned when none has the index.
    /// </summary>
    public MyTotemRuneInfo GetMyRuneMaxForIndex(int runeIndex)
    {
        MyTotemRuneInfo lastRune = null;
        for (int i = 0; i < myRuneList.Count; i++)
        {
            if (myRuneList[i].TotemRuneIndex == runeIndex)
            {
                if (null == lastRune || lastRune.TotemRuneLevel < myRuneList[i].TotemRuneLevel)
                {
                    lastRune = myRuneList[i];
                }
            }
        }
        return lastRune;
    }
    
    #endregion

	#region 符文列表
	/// <summary>
	/// 得到的所有符文列表，不包含withoutProTypes中任意一个有相同效果的符文
	/// </summary>
	public List<MyTotemRuneInfo> GetPlayerRuneList(List<int> withoutProTypes)
	{
		List<MyTotemRuneInfo> tempRuneList = new List<MyTotemRuneInfo>();
		
		for (int i = 0; i < myRuneList.Count; i++)
		{
			bool isRuneCanEquip = true;
            for (int j = 0; j < myRuneList[i].RuneProTypeList.Count; j++)
			{
                // A rune is left out when any of its property types is 1 or appears in
                // withoutProTypes, so runes with type 1 are never returned.
                if (myRuneList[i].RuneProTypeList[j] == 1 || withoutProTypes.Contains(myRuneList[i].RuneProTypeList[j]))
				{
					isRuneCanEquip = false;
					break;
				}
			}
			if (!isRuneCanEquip)
				continue;
			
			tempRuneList.Add(myRuneList[i]);
		}
		return tempRuneList;
	}

	/// <summary>
	/// 通過Pos得到符文
	/// </summary>
	public int GetEquipRuneByPos(int pos)
	{
		// Gives 0 for a position that has no entry.
		if(this.myUseRunePosInfo.ContainsKey(pos))
		{
			return myUseRunePosInfo[pos];
		}
		return 0;
	}
	#endregion

	#region 我拥有的符文列表
	/// <summary>
	/// 获得我拥有的符文数目
	/// </summary>
	public int curHaveRuneNum()
	{
		return myRuneList.Count;
	}
	/// <summary>
	/// 背包是否满
	/// </summary>
	/// <returns><c>true</c>, if rune background is full, <c>false</c> otherwise.</returns>
	public bool CheckRuneIsFull()
	{
		// The rune bag counts as full once the number of owned runes reaches m_CurTotemRuneSpace.
		if (myRuneList.Count >= m_CurTotemRuneSpace)
			return true;
		return false;
	}

	/// <summary>
	/// 获取目前装备的符文数
	/// </summary>
	public int curUseRuneNum()
	{
		int count = 0;
		//从1开始
		for (int i = 1; i < 9; i++)
		{
            // Only positions 1 to 8 with a positive rune id are counted.
            if (myUseRunePosInfo.ContainsKey(i) && myUseRunePosInfo[i] > 0)
			{
				count++;
			}
		}
		return count;
	}
	#endregion

	#region 符文升级列表
	/// <summary>
	/// 得到的所有符文列表，默认是去掉装备的符文,quality为相应品质符文,为-1则显示所有
	/// </summary>
	public List<MyTotemRuneInfo> GetPlayerRuneUpList(int quality = -1)
	{
		List<MyTotemRuneInfo> tempRuneList = new List<MyTotemRuneInfo>();
		for (int i = 0; i < myRuneList.Count; i++)
		{
			if (!myRuneList[i].IsEquip)
			{
				// Equipped runes are always excluded. Quality -1 returns every unequipped rune;
				// otherwise runes with TotemRuneType 1 are included whatever their quality, and
				// the rest must match the quality exactly.
				if (quality == -1 || myRuneList[i].TotemRuneType==1)
				{
					tempRuneList.Add(myRuneList[i]);
				}
				else if (quality == myRuneList[i].RuneQuality)
				{
					tempRuneList.Add(myRuneList[i]);
				}
			}
		}
		return tempRuneList;
	}
	#endregion

	#region 一张符文
	/// <summary>
	/// 得到一张符文信息
	/// </summary>
	public MyTotemRuneInfo GetRuneByID(int ruID)
	{
		for (int i = 0; i < myRuneList.Count; i++)
		{
			if (myRuneList[i].TotemRuneID == ruID)
			{
				return myRuneList[i];
			}
		}
		return null;
	}
	#endregion

	#region 符文图腾

	/// <summary>
	/// 得到角色图腾位置信息
	/// </summary>
    public Dictionary<int, int> GetMyTotemPosInfo()
	{
		return myUseRunePosInfo;
	}

	/// <summary>
	/// 为角色图腾位置上添加符文
	/// </summary>
	public void UpdateRunePosInTotem(int runeID, int runePos)
	{
		// SetTheRuneEquip must run before the dictionary write, because it reads the rune that was
		// in the position. For example, if position 3 held rune 7 and now gets rune 9, rune 7
		// loses its IsEquip flag and rune 9 gains it.
		SetTheRuneEquip(runePos, runeID);
		myUseRunePosInfo[runePos] = runeID;
	}
	#endregion

	#region 符文升级
	/// <summary>
	/// 升级刷新
	/// </summary>
	public int UpdateRuneInfo(MSGS2C_RUNE_UPDATE newData)
	{
		// Updates the experience and level of the rune with this id and returns its previous
		// level, or 0 when no rune matches.
		int oldLev=0;
		for (int i = 0; i < myRuneList.Count; i++)
		{
			if (myRuneList[i].TotemRuneID == newData.id)
			{
				myRuneList[i].TotemRuneExp = newData.curexp;
				oldLev = myRuneList[i].TotemRuneLevel;
				myRuneList[i].TotemRuneLevel = newData.level;
			}
		}
		return oldLev;
	}
	#endregion

	#region 得到没有装备符文列表
	/// <summary>
	/// 得到所有没装备的符文
	/// </summary>
	public List<MyTotemRuneInfo> GetAllRuneWithoutEquip()
	{
		List<MyTotemRuneInfo> tempRuneList = new List<MyTotemRuneInfo>();
		for (int i = 0; i < myRuneList.Count; i++)
		{
			if (!myRuneList[i].IsEquip)
			{
				tempRuneList.Add(myRuneList[i]);
			}
		}
		return tempRuneList;
	}
	#endregion

	#region 与保留的类型
	/// <summary>
	/// Collects the property types of runes equipped in positions 1 to 8, leaving out types shared
	/// with the rune withoutRuneID; an id of 0 keeps nothing out. A type carried by several
	/// equipped runes appears once for each of them.
	/// </summary>
	public List<int> GetRuneCanNotEquipType(int withoutRuneID)
	{
		List<int> tempTypeList = new List<int>();
		List<int> keepList;
		if (withoutRuneID == 0)
		{
			keepList = new List<int>();
		}
		else 
		{
			MyTotemRuneInfo myRuneInfo = GetRuneByID(withoutRuneID);
			keepList = myRuneInfo.RuneProTypeList;
		}

		for (int i = 1; i <= 8; i++)
		{
            if (myUseRunePosInfo.ContainsKey(i))
			{
				int runeid = myUseRunePosInfo[i];
                if (runeid > 0)
				{
					MyTotemRuneInfo myruneinfo = GetRuneByID(runeid);
					if (null == myruneinfo)
						continue;
					for (int j = 0; j < myruneinfo.RuneProTypeList.Count; j++)
					{
						if (keepList.Contains(myruneinfo.RuneProTypeList[j]))
							continue;
						
						tempTypeList.Add(myruneinfo.RuneProTypeList[j]);
					}
				}
			}
		}
		return tempTypeList;
	}
	#endregion

	#region 未装备得到的符文列表
	/// <summary>
	/// 得到我的是否已经在图腾中装备
	/// </summary>
	/// <returns><c>true</c>, if player runes haved on totem was activated, <c>false</c> otherwise.</returns>
	/// <param name="runeID">Rune I.</param>
	public bool RuneIsEquipOnTotem(int runeID)
	{
		// Checks the position map directly rather than the IsEquip flags, and looks only at
		// positions 1 to 8.
		for (int i = 1; i <= 8; i++)
		{
            if (myUseRunePosInfo.ContainsKey(i) && myUseRunePosInfo[i] == runeID)
			{
				return true;
			}
		}
		return false;
	}
	#endregion

	#region 角色符文操作

	#region 增加符文单条信息
	/// <summary>
	/// 增加符文单条信息
	/// </summary>
	public void AddOneRune(MSGS2C_RUNE_ADD addMsg)
	{
		// The rune type comes from DataManager by base index. The rune is appended even when its
		// id is already in the list, and its IsEquip flag is not set here.
		MyTotemRuneInfo addRune = new MyTotemRuneInfo();
		addRune.TotemRuneID = addMsg.id;
		addRune.TotemRuneIndex = addMsg.baseIndex;
		addRune.TotemRuneLevel = addMsg.level;
		addRune.TotemRuneExp = addMsg.curexp;
		addRune.TotemRuneType = UnitySingleton<DataManager>.Instance.GetTotemRuneTypeByIndex(addMsg.baseIndex);

		myRuneList.Add(addRune);
	}
	#endregion

	#region 删除符文单条信息
	/// <summary>
	/// 删除符文单条信息
	/// </summary>
	public void DelOneRune(int delID)
	{
		// Removes the first rune with this id; myUseRunePosInfo is not changed, so a position can
		// still name a rune that is no longer in the list.
		for (int i = 0; i < myRuneList.Count; i++)
		{
			if (myRuneList[i].TotemRuneID == delID)
			{
				myRuneList.Remove(myRuneList[i]);
				return;
			}
		}
	}
	#endregion

	#region 符文信息，图腾上哪些
	/// <summary>
	/// Layout: a uint bag size, a uint rune count, four ints for each rune (id, index, level, exp),
	/// then a byte position count and, for each position, a byte position and an int rune id.
	/// </summary>
	public void DeserializeTotem(byte[] data)
	{
		int iCount = 0;

		BinarySerializer br = new BinarySerializer(data);
		m_CurTotemRuneSpace = br.ReadUInt();
		uint count = br.ReadUInt();
		myRuneList.Clear();
        for (iCount = 0; iCount < count; iCount++)
		{
			MyTotemRuneInfo myRuneInfo = new MyTotemRuneInfo();
			myRuneInfo.TotemRuneID = br.ReadInt();
			myRuneInfo.TotemRuneIndex = br.ReadInt();
			myRuneInfo.TotemRuneLevel = br.ReadInt();
			myRuneInfo.TotemRuneExp = br.ReadInt();
			myRuneInfo.TotemRuneType = UnitySingleton<DataManager>.Instance.GetTotemRuneTypeByIndex(myRuneInfo.TotemRuneIndex);
			myRuneList.Add(myRuneInfo);
		}

		int iPosNum = br.ReadByte();

		myUseRunePosInfo.Clear();
		for (int i = 0; i < iPosNum; i++)
		{
			int itemPos = br.ReadByte();
			int itemRuneID = br.ReadInt();
			myUseRunePosInfo[itemPos] = itemRuneID;
		}
		// IsEquip flags are derived only after both the rune list and the position map have been
		// rebuilt.
		SetRuneEquipInfo();
	}
	#endregion

	#region 设置符文装备信息
	/// <summary>
	/// Marks a rune as equipped when its id sits in positions 1 to 8; entries at other positions do
	/// not count, and every other rune is reset to not equipped.
	/// </summary>
	private void SetRuneEquipInfo()
	{
		List<int> runeIDs = new List<int>();
		for (int i = 1; i <= 8; i++)
		{
            if (myUseRunePosInfo.ContainsKey(i) )
			{
				runeIDs.Add(myUseRunePosInfo[i]);
			}
		}
		for (int i = 0; i < myRuneList.Count; i++)
		{
			if (runeIDs.Contains(myRuneList[i].TotemRuneID))
			{
				myRuneList[i].IsEquip = true;
			}
			else
			{
				myRuneList[i].IsEquip = false;
			}
		}

        runeIDs = null;
	}
	#endregion

	#region 设置装备上哪些符文
	/// <summary>
	/// 设置符文装备上与未装备状态
	/// </summary>
	private void SetTheRuneEquip(int pos, int newID)
	{
		// A position with no entry gives oldID 0. When the old and new ids are the same, the
		// second check sets the flag back to true, so the rune stays equipped.
		int oldID = 0;
		if (myUseRunePosInfo.ContainsKey(pos))
		{
			oldID = myUseRunePosInfo[pos];
		}

		for (int i = 0; i < myRuneList.Count; i++)
		{
			if (myRuneList[i].TotemRuneID == oldID)
			{
				myRuneList[i].IsEquip = false;
			}
			if (myRuneList[i].TotemRuneID == newID)
			{
				myRuneList[i].IsEquip = true;
			}
		}
	}
	#endregion
	#endregion

	//======================勋章============================================
	#region 勋章信息
	public void DeserializeMedal(byte[] data)
    {
        // Layout: a uint count, then for each medal a uint id, an int level and an int exp; the
        // list is cleared first.
        BinarySerializer br = new BinarySerializer(data);
		uint count = br.ReadUInt();
		myMedalList.Clear();
		for (int i = 0; i < count; i++)
		{
			MyPossessMedalInfo myMedal = new MyPossessMedalInfo();
			myMedal.MedalID = br.ReadUInt();
			myMedal.MedalLevel = br.ReadInt();
			myMedal.MedalExp = br.ReadInt();
			myMedalList.Add(myMedal);
		}
	}

	/// <summary>
	/// 得到已激活勋章级
	/// </summary>
	public int GetActivateMedalLv(uint medalID)
	{
		// 0 means the medal is not in the list, so it is not activated.
		for (int i = 0; i < myMedalList.Count; i++)
		{
			if (myMedalList[i].MedalID == medalID)
			{
				return myMedalList[i].MedalLevel;
			}
		}
		return 0;
	}

	/// <summary>
	/// 得到勋章经验
	/// </summary>
	public int GetActivateMedalExp(uint medalID)
	{
        for (int i = 0; i < myMedalList.Count; i++)
        {
            if (myMedalList[i].MedalID == medalID)
            {
                return myMedalList[i].MedalExp;
            }
        }
        return 0;
	}
	#endregion

	#region 激活增加一条
	/// <summary>
	/// Appended without a duplicate check; the level and exp getters return the first entry with
	/// the medal id.
	/// </summary>
	public void AddMedalInfo(MyPossessMedalInfo minfo)
	{
		myMedalList.Add(minfo);
	}
	#endregion
}
