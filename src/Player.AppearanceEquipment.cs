using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

public partial class Player : Role
{
    /// <summary>
    /// 加载武器
    /// </summary>
    /// <param name="requst"></param>
    void OnWeaponLoaded(AssetBundleLoadAssetOperation requst)
    {
        // Destroy any current weapon before looking at the asset, so each finished load replaces
        // the weapon rather than adding one; if the asset comes back null the player is left with
        // no weapon at all.
        DestroyWpn();
        GameObject res = requst.GetAsset<GameObject>();
        if (res!=null)
        {
            // The prefab returned by the loader is copied; only the instance is parented to the
            // bone and later destroyed by DestroyWpn.
            objWeapon = GameObject.Instantiate(res);
            if (objWeapon !=null)
            {
                // The bone comes from GetWeaponBind for this occupation, and the instance is
                // renamed "MyWeapon". Only the first MeshRenderer found in the children, inactive
                // ones included, gets the shadow setting below.
                Helper.SetTransform(objWeapon.transform, GetWeaponBind(byOccupation), "MyWeapon");
                MeshRenderer mr = objWeapon.GetComponentInChildren<MeshRenderer>(true);
                if (mr !=null)
                {
                    // Only the main player's weapon casts shadows; every other Player instance,
                    // such as the trail copies, has shadow casting switched off.
                    if (IsMain)
                    {
                        mr.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
                    }
                    else
                    {
                        //拖影的都不投影
                        mr.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                    }
                }
                //加载武器自带特效
                UpdateEquipEffect(true, true);
            }
        }
        res = null;
    }
    /// <summary>
    /// Chooses the wings model by create mode: in normal use the worn wings, on the choose screen
    /// the quick equip table, and on the create screen the character table's wing part. Unlike the
    /// weapon, no fashion is consulted. When no model is found the current wings are destroyed at
    /// once; otherwise OnWingsLoaded attaches the new ones later.
    /// </summary>
    void CreateWings()
    {
        if (objMainModel == null)
        {
            return;
        }
        // The wing bone is looked up now, before the load starts, because OnWingsLoaded parents to
        // BindWing; if the model has no such bone BindWing is null and the loaded wings are not
        // created.
        BindWing = objMainModel.transform.Find("BodyRig/Bip01/Bip01_Pelvis/Bip01_Spine/Bip01_Spine1/WingRig");
        int itemid = 0;
        int modelid = 0;
        if (Global.MainCreateType == CreateType.NormalUse)
        {
            itemid = GetEquipIndex(EQUIP_POS.EPOS_WINGS);
            if (itemid > 0)
            {
                // The same goods can map to different models by gender, so the model id is looked
                // up with byGender.
                modelid = UnitySingleton<GoodsManager>.Instance.GetModelIDBySex(itemid, byGender);
            }
        }
        else if (Global.MainCreateType == CreateType.ChoosePlayer)
        {
            itemid = EquipQuick.CharEuipID[(int)EQUIP_POS.EPOS_WINGS];
            if (itemid > 0)
            {
                modelid = UnitySingleton<GoodsManager>.Instance.GetModelIDBySex(itemid, byGender);
            }
        }
        else if (Global.MainCreateType == CreateType.CreatePlayer)
        {
            // On the create screen no goods exist, so the model comes straight from the character
            // table's wing part, with false as the last flag, as GetChaPartModel passes on that
            // screen.
            modelid = UnitySingleton<DataManager>.Instance.GetChaModelID(byGender, byOccupation, (int)ChaPartType.Wing,false);
        }
        if(modelid>0)
        {
            string path = UnitySingleton<DataManager>.Instance.GetModelName(modelid);
            // The coroutine runs on the App singleton rather than on this player. If CreateWings
            // is called again before a load ends, each callback that arrives destroys the wings
            // left by the one before.
            UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadCommon(Helper.GetAssetBundleName(AssetType.Model, path), path, typeof(GameObject), OnWingsLoaded));
        }
        else
        {
            // A mode or slot with no wings clears any wings shown so far, without waiting for a
            // load.
            DestroyWings();
        }
    }
    void OnWingsLoaded(AssetBundleLoadAssetOperation requst)
    {
        // As in OnWeaponLoaded, the old wings go first, so the result is either the new wings or
        // none.
        DestroyWings();
        GameObject res = requst.GetAsset<GameObject>();
        // Needs BindWing, found in CreateWings; without the bone nothing is attached, and the old
        // wings are already gone at this point.
        if (res != null && BindWing != null)
        {
            objWings = UnityEngine.Object.Instantiate(res);
            if (objWings != null)
            {
                Helper.SetTransform(objWings.transform, BindWing, "mYwING");
                // Wings on a UI role model get an SZUIRenderQueueToWidget, and its CHangeWIthNew
                // is called right after the wings are attached to the bone.
                if (specialType == ModelSpecialType.Type_UIRole)
                {
                    SZUIRenderQueueToWidget uwqToWidget = objWings.AddComponent<SZUIRenderQueueToWidget>();
                    uwqToWidget.CHangeWIthNew();
                }
            }
        }
        res = null;
    }
    void DestroyWings()
    {
        if (objWings != null)
        {
            GameObject.Destroy(objWings);
            objWings = null;
        }
    }
    /// <summary>
    /// 加载武器: the shown fashion weapon, else the equipped weapon (the quick equip table on the
    /// choose screen), else on the create screen the character table's weapon. No weapon clears it.
    /// </summary>
    void CreateWeapon()
    {
        if (objMainModel == null)
        {
            return;
        }
        int itemid = 0;
        int modelid = 0;
        // A shown weapon fashion wins over the worn weapon; a fashion slot that yields 0 falls
        // through to the equipment lookup below.
        if (HasFashionShow(EFashionPos.Weapon))
        {
            itemid = fashionData.GetFashionGoods(EFashionPos.Weapon);
        }
        // On the create screen neither branch matches, so itemid stays 0 there unless a fashion
        // supplied it.
        if (itemid <= 0)
        {
            if (Global.MainCreateType == CreateType.NormalUse)
            {
                itemid = GetEquipIndex(EQUIP_POS.EPOS_WEAPON);
            }
            else if (Global.MainCreateType == CreateType.ChoosePlayer)
            {
                itemid = EquipQuick.CharEuipID[(int)EQUIP_POS.EPOS_WEAPON];
            }
        }
        // For example, on the create screen itemid is 0, so the next branch takes the character
        // table's weapon. In normal use with an empty weapon slot modelid stays 0, and DestroyWpn
        // clears the weapon.
        if (itemid > 0)
        {
            modelid = UnitySingleton<GoodsManager>.Instance.GetModelIDBySex(itemid, byGender);
        }
        else if (Global.MainCreateType == CreateType.CreatePlayer)
        {
            // The weapon slot value is passed as the part type here, where CreateWings passes
            // ChaPartType.Wing.
            modelid = UnitySingleton<DataManager>.Instance.GetChaModelID(byGender, byOccupation, (int)EQUIP_POS.EPOS_WEAPON, false);
        }
        if (modelid > 0)
        {
            string path = UnitySingleton<DataManager>.Instance.GetModelName(modelid);
            UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadCommon(Helper.GetAssetBundleName(AssetType.Model, path), path, typeof(GameObject), OnWeaponLoaded));
        }
        else
        {
            DestroyWpn();
        }
    }
    /// <summary>
    /// On showing the player again, a built model that lost its weapon gets it back.
    /// </summary>
    void CheckWeapon()
    {
        // The weapon is rebuilt only when none is attached, the model is not transformed
        // (GraphicsID above 0) and the model has finished building; otherwise the call does
        // nothing.
        if (objWeapon == null && GraphicsID <= 0 && IsModelState(ModelState.Normal))
        {
            CreateWeapon();
        }
    }
    /// <summary>
    /// Raised by SetUpdateModel and cleared by UpdateModelShow, so several requests made before the
    /// model is ready end in a single UpdateEquip.
    /// </summary>
    bool bUpdateModel = false;
    /// <summary>
    /// Raised by SetUpdateEquipEffect and cleared by UpdateModelShow; like bUpdateModel it stays
    /// set for as long as the model is not in the Normal state.
    /// </summary>
    bool bUpdateEquipEffect = false;
    /// <summary>
    /// Asks for the body (clothes, head) to be rebuilt from the shown equipment and fashion; done
    /// by UpdateModelShow once the model is built.
    /// </summary>
    public void SetUpdateModel()
    {
        bUpdateModel = true;
    }
    /// <summary>
    /// Asks for the equipment light effects to be refreshed (an equipped item's level or data
    /// changed); done by UpdateModelShow once the model is built.
    /// </summary>
    public void SetUpdateEquipEffect()
    {
        bUpdateEquipEffect = true;
    }
    /// <summary>
    /// Runs every frame: applies the pending model and effect refreshes, waiting while the model is
    /// still being built. A transformed model (GraphicsID) shows no equipment.
    /// </summary>
    void UpdateModelShow()
    {
        // While the model is still building both flags keep their value, and the work is done on
        // the first frame after the state becomes Normal.
        if (!IsModelState(ModelState.Normal))
        {
            return;
        }
        if (bUpdateModel)
        {
            // The flag is cleared before the GraphicsID test, so a request made while transformed
            // is used up without calling UpdateEquip.
            bUpdateModel = false;
            if (GraphicsID <= 0)
            {
                UpdateEquip();
            }
        }
        if (bUpdateEquipEffect)
        {
            bUpdateEquipEffect = false;
            // The two calls always run in this order, first parameter false and then true, both
            // with false as the second, unlike the true, true call made after a weapon loads.
            UpdateEquipEffect(false, false);
            UpdateEquipEffect(true, false);
        }
    }
    /// <summary>
    /// Plays action 1299 and then waits pickup_time_one_interval seconds; nothing runs after the
    /// wait, so a caller that yields on this coroutine is held for that long.
    /// </summary>
    IEnumerator PlayChooseAction()
    {
        PlayAction(1299, true, 0.0f);
        yield return new WaitForSeconds(pickup_time_one_interval);
    }

    /// <summary>
    /// Runs the create screen entrance: the model is shrunk while an occupation effect and sound
    /// start, restored after 0.1 s, held for an occupation-specific time, and then put back into
    /// action 1299. ColliderType is set to Bursting at the start and set back to Normal only on the
    /// last step.
    /// </summary>
    IEnumerator PlayCreateAction()
    {
        // At scale 0.01 the model is practically invisible for the first 0.1 s, while the effect
        // begins.
        gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        UICreateRole_new.ColliderType = (int)UICreateRole_new.EMouseEvType.EM_MET_Bursting;
        PlayAction(1298, true, 0.0f);
        // Sounds 27, 28 and 29 are the three that the switch below can start, so stopping them all
        // keeps a sound from an earlier entrance from overlapping the new one.
        UnitySingleton<SoundManager>.Instance.StopSound(29);
        UnitySingleton<SoundManager>.Instance.StopSound(28);
        UnitySingleton<SoundManager>.Instance.StopSound(27);
        switch ((EOCCUPATION)byOccupation)
        {
            case EOCCUPATION.OC_BERSERKER:
                UnitySingleton<EffectManager>.Instance.PlaySimpleOnRole(997, this, (int)EBodyPart.EBIND_ROOT, 6.6f, false, 2);
                UnitySingleton<SoundManager>.Instance.PlaySound(29, false);
                break;
            case EOCCUPATION.OC_ASSASSIN:
                UnitySingleton<EffectManager>.Instance.PlaySimpleOnRole(998, this, (int)EBodyPart.EBIND_ROOT, 3.8f, false, 2);
                UnitySingleton<SoundManager>.Instance.PlaySound(28, false);
                break;
            case EOCCUPATION.OC_MAGE:
                UnitySingleton<EffectManager>.Instance.PlaySimpleOnRole(999, this, (int)EBodyPart.EBIND_ROOT, 5.1f, false, 2);
                UnitySingleton<SoundManager>.Instance.PlaySound(27, false);
                break;
        }
        yield return new WaitForSeconds(0.1f);
        // Unity's overloaded == treats a destroyed object as null, so this ends the coroutine when
        // the player was destroyed during the wait instead of touching a dead transform.
        if (this == null||gameObject == null)
        {
            yield break;
        }
        gameObject.transform.localScale = Vector3.one;
        // With the 0.1 s already waited, the assassin is held 0.1 + 3.7 = 3.8 s and the mage 0.1 +
        // 5.0 = 5.1 s, the same lengths as their effects; the berserker is held 6.1 s against a
        // 6.6 s effect.
        switch ((EOCCUPATION)byOccupation)
        {
            case EOCCUPATION.OC_BERSERKER:
                yield return new WaitForSeconds(6.0f);
                break;
            case EOCCUPATION.OC_ASSASSIN:
                yield return new WaitForSeconds(3.7f);
                break;
            case EOCCUPATION.OC_MAGE:
                yield return new WaitForSeconds(5.0f);
                break;
        }
        // Checked a second time because the player may also be destroyed during the longer wait.
        if (this == null || gameObject == null)
        {
            yield break;
        }
        // The third argument is 0.1 here and 0.0 in the first PlayAction call of the coroutine.
        PlayAction(1299, true, 0.1f);
        UICreateRole_new.ColliderType = (int)UICreateRole_new.EMouseEvType.EM_MET_Normal;
       
    }
    void DestroyWpn()
    {
        if (objWeapon != null)
        {
            GameObject.Destroy(objWeapon);
            objWeapon = null;
        }
    }
    /// <summary>
    /// Moves the weapon to the bone of the given state (hand in combat, back otherwise, see
    /// GetWeaponBind). The weapon effect bind is looked up again on its next use.
    /// </summary>
    public void SetWeaponPos(RoleState state)
    {
        // With no weapon attached there is nothing to move, so BindWeapon is left untouched.
        if (objWeapon == null)
            return;
        Transform bind = GetWeaponBind(state, byOccupation);
        // A missing bone, or a weapon already under the wanted bone, returns early, so repeated
        // calls for the same state neither reparent the weapon nor clear BindWeapon.
        if (bind == null || objWeapon.transform.parent == bind)
            return;
        Helper.SetTransform(objWeapon.transform, bind, "MyWeapon");
        BindWeapon = null;
    }
    /// <summary>
    /// The model the combined body is built from: the body from the shown clothes fashion, else
    /// the worn cuirass, else the character table; the head from the head fashion, else the worn
    /// helm, else the head chosen at creation, else the character table.
    /// </summary>
    public EquipInfo GetShowEquip()
    {
        EquipInfo equip = new EquipInfo();
        // For example, with no clothes fashion shown and no cuirass worn, itemid is 0 and the body
        // model comes from GetChaPartModel for the cuirass slot.
        int itemid = GetShowItem(EFashionPos.Clothes, EQUIP_POS.EPOS_CUIRASS);
        equip.TrySetModel(itemid > 0 ? UnitySingleton<GoodsManager>.Instance.GetModelIDBySex(itemid, byGender)
            : GetChaPartModel(EQUIP_POS.EPOS_CUIRASS));
        itemid = GetShowItem(EFashionPos.Head, EQUIP_POS.EPOS_HELM);
        // The head has three fallbacks, tried in order while the result is still 0 or less: the
        // goods model, the head picked at creation (byHead), and then the character table's helm
        // part.
        int head = itemid > 0 ? UnitySingleton<GoodsManager>.Instance.GetModelIDBySex(itemid, byGender) : 0;
        if (head <= 0)
            head = UnitySingleton<DataManager>.Instance.GetHead(byGender, byOccupation, byHead);
        if (head <= 0)
            head = GetChaPartModel(EQUIP_POS.EPOS_HELM);
        equip.TrySetOtherModel(EQUIP_POS.EPOS_HELM, head);
        return equip;
    }
    /// <summary>
    /// The goods shown in a slot, found as CreateWeapon finds the weapon: the shown fashion, else
    /// the worn item (the quick equip table on the choose screen). 0 when nothing is shown.
    /// </summary>
    int GetShowItem(EFashionPos fashionPos, EQUIP_POS pos)
    {
        // On the create screen neither equipment branch runs, so only a shown fashion can give a
        // non-zero result there.
        int itemid = 0;
        if (HasFashionShow(fashionPos))
        {
            itemid = fashionData.GetFashionGoods(fashionPos);
        }
        if (itemid <= 0)
        {
            if (Global.MainCreateType == CreateType.NormalUse)
            {
                itemid = GetEquipIndex(pos);
            }
            else if (Global.MainCreateType == CreateType.ChoosePlayer)
            {
                itemid = EquipQuick.CharEuipID[(int)pos];
            }
        }
        return itemid;
    }
    /// <summary>
    /// The character table's model for a part: the top model on the create screen (as its weapon),
    /// the default one elsewhere.
    /// </summary>
    int GetChaPartModel(EQUIP_POS pos)
    {
        // The last flag is true everywhere except on the create screen, which asks for a different
        // row of the same table (the one CreateWeapon and CreateWings also use there).
        return UnitySingleton<DataManager>.Instance.GetChaModelID(byGender, byOccupation, (int)pos, Global.MainCreateType != CreateType.CreatePlayer);
    }
    /// <summary>
    /// The model of the worn fly sprite, 0 for none. An expired one (not effective) shows none.
    /// </summary>
    public int GetFlyModel()
    {
        // An equipped fly sprite that is no longer effective counts as none, even though it still
        // sits in PlayerEquipment.
        Goods fly = GetEquipment(EQUIP_POS.EPOS_FLY);
        if (fly != null && !fly.GoodsIsEffective)
            return 0;
        // GetEquipIndex reads the quick equip table for players other than the main one, so the
        // expiry check above only affects goods stored in PlayerEquipment.
        int itemid = GetEquipIndex(EQUIP_POS.EPOS_FLY);
        return itemid > 0 ? UnitySingleton<GoodsManager>.Instance.GetModelIDBySex(itemid, byGender) : 0;
    }
    int GetEquipIndex(EQUIP_POS eType)
    {
        // The main player, or a player opened for info checking, maps the worn goods' OrgName to
        // its data row and returns GoodIndex. Every other player uses the per-slot quick equip
        // table. The result is 0 when the slot is empty or the goods data is missing.
        if (isMain||isForCheckInfo)
        {
            if (PlayerEquipment.ContainsKey(eType))
            {
                GoodsData gData = UnitySingleton<GoodsManager>.Instance.GetGoods(PlayerEquipment[eType].OrgName);
                if (gData != null)
                {
                    return gData.GoodIndex;
                }
            }
        }
        else
        {
            return EquipQuick.CharEuipID[(int)eType];
        }
        return 0;
    }
    public Goods GetEquipment(EQUIP_POS ePos)
    {
        // One dictionary lookup; an empty slot gives null rather than throwing.
        Goods equip;
        return PlayerEquipment.TryGetValue(ePos, out equip) ? equip : null;
    }
    /// <summary>
    /// Adds up the upgrade levels of the pieces from EPOS_WEAPON up to, not including, EPOS_WINGS.
    /// For each upgraded piece it also adds the fight power of every addon from EGAP_BASE_HP up to,
    /// not including, EGAP_UPGRADE_LEVEL, then adds the activation bonus that matches the level
    /// total. A piece at upgrade level 0 adds nothing, not even its base stats.
    /// </summary>
    public void GetMyEquipUpGradeInfo(out int upTLevel,out int upFP)
    {
        upTLevel = 0;
        upFP = 0;
        float FP = 0.0f;
        int nOccupation = Occupation.GetOccupationType(byOccupation);
        for(EQUIP_POS tmpPos = EQUIP_POS.EPOS_WEAPON;tmpPos<EQUIP_POS.EPOS_WINGS;tmpPos++)
        {
            Goods goods = GetEquipment(tmpPos);
            if (goods == null)
                continue;
            //强化等级进度
            int UpLevel = goods.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL);
            if (UpLevel == 0)
                continue;
            upTLevel = upTLevel + UpLevel;
            for(EGOODS_ADDON_PRO tmpAdd = EGOODS_ADDON_PRO.EGAP_BASE_HP;tmpAdd<EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL;tmpAdd++)
            {
                // EGAP_BASE_MIN_ATK is left out of the sum; every other addon in the range with a
                // non-zero value is scored.
                if (tmpAdd == EGOODS_ADDON_PRO.EGAP_BASE_MIN_ATK)
                    continue;
                int Value = goods.GetAddValue(tmpAdd);
                if (Value == 0)
                    continue;
                FP = FP+ MySingleton<Helper>.Instance.GetFightPower(nOccupation, (int)tmpAdd, Value,false);
            }
        }
        //获取强化进度
        ActivateInfoList NewInfo = UnitySingleton<DataManager>.Instance.GetActivateInfo(upTLevel, EActivateType.Upgrade);
        // With no activation row for this total the method returns here: upTLevel keeps the summed
        // level and upFP stays 0, because FP is only written out at the end.
        if (NewInfo == null)
            return;
        for (int i = 0; i < NewInfo.LevelPropety.Count; i++)
        {
            FP = FP + MySingleton<Helper>.Instance.GetFightPower(nOccupation,NewInfo.LevelPropety[i].Type,NewInfo.LevelPropety[i].Value,false);
        }
        // The float total is rounded up, so for example 120.2 becomes 121.
        upFP = Mathf.CeilToInt(FP);
    }
    /// <summary>
    /// True only when every weapon slot from EPOS_WEAPON through EPOS_WEAPON3 holds a piece
    /// upgraded to at least Level. One empty slot returns false, so Level 0 still needs all of them
    /// worn.
    /// </summary>
    public bool GetMyWeaponEquipIsUpgradeLevel(int Level)
    {
        for(EQUIP_POS tmpPos = EQUIP_POS.EPOS_WEAPON;tmpPos<=EQUIP_POS.EPOS_WEAPON3;tmpPos++)
        {
            Goods goods = GetEquipment(tmpPos);
            if (goods == null)
                return false;
            //强化等级进度
            int UpLevel = goods.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL);
            if (UpLevel < Level)
                return false;
        }
        return true;
    }
    public bool GetMyArmorEquipIsUpgradeLevel(int Level)
    {
        // The same rule as the weapon check, over every slot from EPOS_CUIRASS through
        // EPOS_NECKLACE inclusive.
        for (EQUIP_POS tmpPos =  EQUIP_POS.EPOS_CUIRASS; tmpPos <= EQUIP_POS.EPOS_NECKLACE; tmpPos++)
        {
            Goods goods = GetEquipment(tmpPos);
            if (goods == null)
                return false;
            //强化等级进度
            int UpLevel = goods.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL);
            if (UpLevel < Level)
                return false;
        }
        return true;
    }
    /// <summary>
    /// upTLevel is the sum of GoodLevel over every rune inlaid in the worn pieces, and upFP the
    /// rounded-up fight power of those runes' addInfo rows. A hole whose rune id has no goods data
    /// is skipped.
    /// </summary>
    public void GetMyEquipInlayInfo(out int upTLevel, out int upFP)
    {
        upTLevel = 0;
        upFP = 0;
        float FP = 0.0f;
        int nOccupation = Occupation.GetOccupationType(byOccupation);
        for (EQUIP_POS tmpPos = EQUIP_POS.EPOS_WEAPON; tmpPos < EQUIP_POS.EPOS_WINGS; tmpPos++)
        {
            Goods goods = GetEquipment(tmpPos);
            if (goods == null)
                continue;
            // Holes 1 through 5 are read here; a value of 0 means an empty hole, and a
            // non-zero value is the rune's goods index.
            for (EGOODS_ADDON_PRO tmpAdd = EGOODS_ADDON_PRO.EGAP_INLAY_HOLE_1; tmpAdd <= EGOODS_ADDON_PRO.EGAP_INLAY_HOLE_5; tmpAdd++)
            {
                int Value = goods.GetAddValue(tmpAdd);
                if (Value == 0)
                    continue;
                //获取符文的信息
                GoodsData gData = UnitySingleton<GoodsManager>.Instance.GetGoods(Value);
                if (gData == null)
                    continue;
                // Each rune adds its own GoodLevel; for example, two level 3 runes and one level 5
                // core rune give 11.
                upTLevel = upTLevel + gData.GoodLevel;
                for(int i = 0;i<gData.addInfo.Count;i++)
                {
                    FP = FP + MySingleton<Helper>.Instance.GetFightPower(nOccupation, gData.addInfo[i].Type, gData.addInfo[i].Value,false);
                }
            }
            //获取核心符文的信息
            int HeValue = goods.GetAddValue(EGOODS_ADDON_PRO.EGAP_INLAY_HOLE_6);
            // A piece with no core rune moves on to the next slot; its ordinary runes were already
            // counted above.
            if (HeValue == 0)
                continue;
            GoodsData HegData = UnitySingleton<GoodsManager>.Instance.GetGoods(HeValue);
            if (HegData == null)
                continue;
            upTLevel = upTLevel + HegData.GoodLevel;
            // The core rune in hole 6 is counted here, once, since the loop above stops before
            // hole 6.
            for (int i = 0; i < HegData.addInfo.Count; i++)
            {
                FP = FP+ MySingleton<Helper>.Instance.GetFightPower(nOccupation, HegData.addInfo[i].Type, HegData.addInfo[i].Value,false);
            }
        }
        upFP = Mathf.CeilToInt(FP);
    }
    /// <summary>
    /// Each recast row on a worn piece counts as one level, and its Type and Value are scored as
    /// fight power; for example, three pieces with 2 rows each give upTLevel 6.
    /// </summary>
    public void GetMyEquipRecastInfo(out int upTLevel, out int upFP)
    {
        upTLevel = 0;
        upFP = 0;
        float FP = 0.0f;
        int nOccupation = Occupation.GetOccupationType(byOccupation);
        for (EQUIP_POS tmpPos = EQUIP_POS.EPOS_WEAPON; tmpPos < EQUIP_POS.EPOS_WINGS; tmpPos++)
        {
            Goods goods = GetEquipment(tmpPos);
            if (goods == null)
                continue;
            upTLevel = upTLevel + goods.RecastList.Count;
            for (int i = 0; i < goods.RecastList.Count; i++)
            {
                FP = FP+ MySingleton<Helper>.Instance.GetFightPower(nOccupation, goods.RecastList[i].Type, goods.RecastList[i].Value,false);
            }
        }
        upFP = Mathf.CeilToInt(FP);
    }
    /// <summary>
    /// Counts recast rows, across the worn pieces, whose quality grade is at least NeedQuality;
    /// rows whose type has no RecastProperty entry are not counted.
    /// </summary>
    public int GetMyEquipRecastQualityInfo(int NeedQuality)
    {
        int CurNum = 0;
        for (EQUIP_POS tmpPos = EQUIP_POS.EPOS_WEAPON; tmpPos < EQUIP_POS.EPOS_WINGS; tmpPos++)
        {
            Goods goods = GetEquipment(tmpPos);
            if (goods == null)
                continue;
            for(int i = 0;i<goods.RecastList.Count;i++)
            {
                RecastProperty RePro = UnitySingleton<DataManager>.Instance.GetRecastPropertyInfo(goods.RecastList[i].Type);
                if (RePro == null)
                    continue;
                // The value is turned into ten-thousandths of the type's maximum and truncated:
                // for example, Value 300 with MaxValue 1000 gives 300 * 10000 / 1000 = 3000, which
                // GetRecastQuality then turns into a grade.
                int percent = (int)(goods.RecastList[i].Value * 10000f/ RePro.MaxValue);
                int AppraisalQuality = UnitySingleton<DataManager>.Instance.GetRecastQuality(percent);
                if (AppraisalQuality >= NeedQuality)
                    CurNum++;
            }
        }
        return CurNum;
    }
    /// <summary>
    /// Adds both refine levels, equipment and gem, of each worn piece from the weapon up to the
    /// slot before the wings; for example, a piece at 4 and 2 adds 6.
    /// </summary>
    public int GetMyEquipAllRefineLv()
    {
        int AllLv = 0;
        int EqLv = 0;
        int ValueLv = 0;
        for (EQUIP_POS tmpPos = EQUIP_POS.EPOS_WEAPON; tmpPos < EQUIP_POS.EPOS_WINGS; tmpPos++)
        {
            Goods goods = GetEquipment(tmpPos);
            if (goods == null)
                continue;
            EqLv = goods.GetAddValue(EGOODS_ADDON_PRO.EGAP_REFINE_LEVEL_EQUIP);
            ValueLv = goods.GetAddValue(EGOODS_ADDON_PRO.EGAP_REFINE_LEVEL_GEM);
            AllLv = AllLv + EqLv + ValueLv;
        }
        return AllLv;
    }
    /// <summary>
    /// Sums GetGoodsFightPower of the worn pieces from the weapon up to the slot before the wings,
    /// rounded up once at the end rather than per piece.
    /// </summary>
    public int GetMyEquipFightPower()
    {
        float FP = 0.0f;
        int nOccupation = Occupation.GetOccupationType(byOccupation);
        for (EQUIP_POS tmpPos = EQUIP_POS.EPOS_WEAPON; tmpPos < EQUIP_POS.EPOS_WINGS; tmpPos++)
        {
            Goods goods = GetEquipment(tmpPos);
            if (goods == null)
                continue;
            FP = FP + goods.GetGoodsFightPower();
        }
        return Mathf.CeilToInt(FP);
    }
    /// <summary>
    /// A piece counts only when both its quality and its star level reach the given minimums, for
    /// example quality 4 and star 2 both needed.
    /// </summary>
    public int GetMyEquipQSNum(int nQualiay,int starLv)
    {
        int CurNum = 0;
        for (EQUIP_POS tmpPos = EQUIP_POS.EPOS_WEAPON; tmpPos < EQUIP_POS.EPOS_WINGS; tmpPos++)
        {
            Goods goods = GetEquipment(tmpPos);
            if (goods == null)
                continue;
            GoodsData gData = UnitySingleton<GoodsManager>.Instance.GetGoods(goods.OrgName);
            if (gData == null)
                continue;
            if (gData.Quality >= nQualiay&&gData.StarLv>=starLv)
                CurNum++;
        }
        return CurNum;
    }
    /// <summary>
    /// SuitType 1 compares a piece's suit id with its data's SuitID1 and SuitType 2 with SuitID2;
    /// any other SuitType counts nothing, and pieces with suit id 0 are skipped.
    /// </summary>
    public int GetMyEquipSuitInfo(int SuitType)
    {
        int CurNum = 0;
        for (EQUIP_POS tmpPos = EQUIP_POS.EPOS_WEAPON; tmpPos < EQUIP_POS.EPOS_WINGS; tmpPos++)
        {
            Goods goods = GetEquipment(tmpPos);
            if (goods == null)
                continue;
            int SuitID= goods.GetAddValue(EGOODS_ADDON_PRO.EGAP_SUITID);
            if (SuitID == 0)
                continue;
            GoodsData gData = UnitySingleton<GoodsManager>.Instance.GetGoods(goods.OrgName);
            if(SuitType==1)
            {
                if (SuitID == gData.SuitID1)
                    CurNum++;
            }
            else if (SuitType == 2)
            {
                if (SuitID == gData.SuitID2)
                    CurNum++;
            }
        }
        return CurNum;
    }
    /// <summary>
    /// How many worn pieces (weapon to the slot before the wings) carry suit id suitID, the count
    /// the suit's bonus rows are judged by.
    /// </summary>
    public int GetSameSuitCount(int suitID)
    {
        int CurNum = 0;
        // Suit id 0 stands for no suit here, as in GetMyEquipSuitInfo, so it never counts pieces.
        if (suitID == 0)
            return CurNum;
        for (EQUIP_POS tmpPos = EQUIP_POS.EPOS_WEAPON; tmpPos < EQUIP_POS.EPOS_WINGS; tmpPos++)
        {
            Goods goods = GetEquipment(tmpPos);
            if (goods != null && goods.GetAddValue(EGOODS_ADDON_PRO.EGAP_SUITID) == suitID)
                CurNum++;
        }
        return CurNum;
    }

    /// <summary>
    /// Equipment in the bags (equipment bag, then the normal bag), in bag order.
    /// </summary>
    List<Goods> GetBagEquipList()
    {
        // The list is built anew on each call, equipment bag first, so callers scanning it in
        // order meet equipment bag pieces before normal bag ones.
        List<Goods> list = new List<Goods>();
        for (int i = 0; i < PackageEquip.Count; i++)
        {
            if (PackageEquip[i].GoodsType == GOODS_TYPE.GT_EQUIPMENT)
                list.Add(PackageEquip[i]);
        }
        for (int i = 0; i < PackegGoods.Count; i++)
        {
            if (PackegGoods[i].GoodsType == GOODS_TYPE.GT_EQUIPMENT)
                list.Add(PackegGoods[i]);
        }
        return list;
    }

    /// <summary>
    /// True when gs, a bag equipment, scores higher (GoodsManager.IsBetter) than what is worn in its
    /// slot, or the slot is empty; the bag's "better" arrow.
    /// </summary>
    public bool BetterGoods(Goods gs)
    {
        if (gs == null || gs.GoodsType != GOODS_TYPE.GT_EQUIPMENT)
            return false;
        GoodsData gData = UnitySingleton<GoodsManager>.Instance.GetGoods(gs.OrgName);
        if (gData == null || gData.EquipPos == EQUIP_POS.EPOS_UNKNOW)
            return false;
        // GetEquipment gives null for an empty slot, and IsBetter receives that null as the piece
        // to compare against.
        return UnitySingleton<GoodsManager>.Instance.IsBetter(gs, GetEquipment(gData.EquipPos));
    }

    /// <summary>
    /// The goods a guide step points at: the first piece for slot pos, worn first (iRet 1) then in
    /// the bags (iRet 2), that has needLevel (GoodsData.LevelLimit), upgrade level upLevel and
    /// quality; a 0 condition takes any value. Returns its goods id, or 0 with iRet 0.
    /// </summary>
    public uint GetGoodsToGuide(out int iRet, EQUIP_POS pos, int needLevel, int upLevel, int quality)
    {
        // The worn piece is tried before the bags, so when both match, the worn one is returned
        // with iRet 1.
        Goods goods = GetEquipment(pos);
        if (goods != null && IsGuideGoods(goods, pos, needLevel, upLevel, quality))
        {
            iRet = 1;
            return goods.ID;
        }
        List<Goods> bagList = GetBagEquipList();
        for (int i = 0; i < bagList.Count; i++)
        {
            if (IsGuideGoods(bagList[i], pos, needLevel, upLevel, quality))
            {
                iRet = 2;
                return bagList[i].ID;
            }
        }
        iRet = 0;
        return 0;
    }

    /// <summary>
    /// Each non-zero condition must match exactly, not as a minimum. For example, needLevel 40,
    /// upLevel 0 and quality 3 accept a level 40, quality 3 piece for slot pos at any upgrade
    /// level.
    /// </summary>
    bool IsGuideGoods(Goods goods, EQUIP_POS pos, int needLevel, int upLevel, int quality)
    {
        GoodsData gData = UnitySingleton<GoodsManager>.Instance.GetGoods(goods.OrgName);
        if (gData == null || gData.EquipPos != pos)
            return false;
        if (needLevel != 0 && gData.LevelLimit != needLevel)
            return false;
        if (upLevel != 0 && goods.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL) != upLevel)
            return false;
        if (quality != 0 && gData.Quality != quality)
            return false;
        return true;
    }

    /// <summary>
    /// Fight power comes from every wing addon from EGAP_WING_HP through EGAP_WING_BASE_DEF
    /// inclusive, zero values included, and the level from WingGenerationByStepLv. upFP is written
    /// before the goods data lookup, so missing data still leaves the fight power set and upTLevel
    /// at 0.
    /// </summary>
    public void GetMyEquipWingInfo(out int upTLevel, out int upFP)
    {
        upTLevel = 0;
        upFP = 0;
        float FP = 0.0f;
        int nOccupation = Occupation.GetOccupationType(byOccupation);
        Goods goods = GetEquipment(EQUIP_POS.EPOS_WINGS);
        if (goods == null)
            return;
        for (EGOODS_ADDON_PRO tmpAdd = EGOODS_ADDON_PRO.EGAP_WING_HP; tmpAdd <= EGOODS_ADDON_PRO.EGAP_WING_BASE_DEF; tmpAdd++)
        {
            FP = FP + MySingleton<Helper>.Instance.GetFightPower(nOccupation, (int)tmpAdd, goods.GetAddValue(tmpAdd), false);
        }
        upFP = Mathf.CeilToInt(FP);
        GoodsData gData = UnitySingleton<GoodsManager>.Instance.GetGoods(goods.OrgName);
        if (gData == null)
            return;
        upTLevel = upTLevel + gData.WingGenerationByStepLv();
    }

    /// <summary>
    /// 添加装备
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="item"></param>
    public void AddEquipment(EQUIP_POS pos, Goods item)
    {
        // A new slot is added and an occupied one overwritten, so adding twice to one slot keeps
        // only the latest goods.
        if (!PlayerEquipment.ContainsKey(pos))
        {
            PlayerEquipment.Add(pos, item);
        }
        else
        {
            PlayerEquipment[pos] = item;
        }
        // The enchant skill of the slot follows the goods now in it.
        UpdateEquipEnchantSkill(pos);
        // Only the main player's equipment UI is refreshed; other players just update their
        // dictionary and enchant skill.
        if (ID == UnitySingleton<PlayerManager>.Instance.MainPlayerID)//更新玩家身上的装备
        {
            UnitySingleton<UIManager>.Instance.EquipEquipment(pos);
        }
    }

    /// <summary>
    /// 去除装备
    /// </summary>
    /// <param name="pos"></param>
    public void DeleteEquip(EQUIP_POS pos)
    {
        // The removed goods is passed to UpdateEquipEnchantSkill with true, after it has left the
        // dictionary. A slot that was already empty only logs a warning when LOG.Log is on, and
        // the UI refresh below runs in both cases.
        if (PlayerEquipment.ContainsKey(pos))
        {
            Goods goods = PlayerEquipment[pos];
            PlayerEquipment.Remove(pos);
            UpdateEquipEnchantSkill(pos, goods, true);
        }
        else
        {
            if (LOG.Log)
            {
                Debug.LogWarning("卸载装备出错 " + pos);
            }
        }
        if (ID == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
        {
            UnitySingleton<UIManager>.Instance.EquipEquipment(pos);
        }
    }

    /// <summary>
    /// 这件物品是否在身上装备
    /// </summary>
    /// <param name="goodsid"></param>
    /// <returns></returns>
    public bool BInEquip(uint goodsid)
    {
        // A linear scan over the worn goods, comparing the instance ID.
        foreach (Goods good in PlayerEquipment.Values)
        {
            if (good.ID == goodsid)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 通过goodsid获取装备
    /// </summary>
    /// <param name="goodsid"></param>
    public Goods GetEquipmentByID(uint goodsid)
    {
        foreach (Goods good in PlayerEquipment.Values)
        {
            if (good.ID == goodsid)
            {
                return good;
            }
        }
        return null;
    }

    /// <summary>
    /// 这件物品是否在身上装备
    /// </summary>
    /// <param name="gOrcName"></param>
    /// <returns></returns>
    public bool BInEquip(string gOrcName)
    {
        // This overload matches on OrgName, so it is true for any worn copy of that item, not only
        // one instance.
        foreach (Goods good in PlayerEquipment.Values)
        {
            if (good.OrgName.Equals(gOrcName))
            {
                return true;
            }
        }
        return false;
    }

    public EQUIP_POS GetEquipPos(uint goodsid)
    {
        // Returns EPOS_UNKNOW when the ID is not equipped.
        foreach (EQUIP_POS pos in PlayerEquipment.Keys)
        {
            if (PlayerEquipment[pos].ID == goodsid)
            {
                return pos;
            }
        }
        return EQUIP_POS.EPOS_UNKNOW;
    }

    /// <summary>
    /// Whether a new piece of equipment is worth the equip tip: this player can wear it (level and
    /// attribute limits, occupation limit 0 meaning any) and it beats the BaseScore of what the slot
    /// of its EquipType holds, an empty slot always being beaten (as UIGtip_BR compares them).
    /// </summary>
    public bool TipBetterGoods(Goods goods)
    {
        GoodsData gData = UnitySingleton<GoodsManager>.Instance.GetGoods(goods.OrgName);
        if (gData == null || !gData.EquipmentCanEquip())
            return false;
        if (gData.OccLimit != 0 && gData.OccLimit != byOccupation)
            return false;
        // The slot is taken from EquipType here, where BetterGoods uses EquipPos.
        return UnitySingleton<GoodsManager>.Instance.IsBetter(goods, GetEquipment((EQUIP_POS)gData.EquipType));
    }

    /// <summary>
    /// Status 2 swaps the bag piece with what is worn in the slot; status 1 puts it into an empty
    /// slot. Any other status, or a goods id not found, changes nothing.
    /// </summary>
    public void ChangeEquipment(MSGS2C_EQUIP msg)
    {
        Goods good = GetGoods((uint)msg.nEquipID);
        if (msg.nStatus == 2)
        {
            Goods good1 = GetEquipment((EQUIP_POS)msg.nEquipPosType);
            if (good1 != null && good != null)
            {
                // The piece coming off takes the bag index sent in the message before it goes back
                // into the normal bag, and the new piece is equipped and removed from the bag in
                // between.
                good1.PackegPos = msg.nAddBackPackPosIndex;
                AddEquipment((EQUIP_POS)msg.nEquipPosType, good);
                DeletePackegGoods((uint)msg.nEquipID, PackageTYPE.P_Normal);
                AddPackegGoods(good1, PackageTYPE.P_Normal);
            }
        }
        else if (msg.nStatus == 1 && good != null)
        {
            AddEquipment((EQUIP_POS)msg.nEquipPosType, good);
            DeletePackegGoods((uint)msg.nEquipID, PackageTYPE.P_Normal);
        }
        good = null;
    }

    public void UnEquip(MSGS2C_UNEQUIP msg)
    {
        // The unequip only proceeds when the slot still holds the ID named in the message, so a
        // stale message does nothing.
        Goods good = GetEquipment((EQUIP_POS)msg.nPos);
        if (good != null && good.ID == (uint)msg.nID)
        {
            DeleteEquip((EQUIP_POS)msg.nPos);
            // A bag index of -1 removes the piece from the slot without putting it back into the
            // bag.
            if (msg.nBackPackIndex != -1)
            {
                good.PackegPos = msg.nBackPackIndex;
                AddPackegGoods(good, PackageTYPE.P_Normal);
            }
            good = null;
        }
    }

    /// <summary>
    /// Reads an int count, then for each entry an int slot followed by the goods fields read by
    /// SetBaseInfo; for example, count 2 gives two slot and goods pairs. Slots not in the data end
    /// up empty because of the Clear, and each entry goes through AddEquipment, so the enchant
    /// skill and the main player's UI are refreshed slot by slot.
    /// </summary>
    public void DeserializeEquipment(byte[] data)
    {
        BinarySerializer stream = new BinarySerializer(data, 0);
        int ilen = stream.ReadInt();
        PlayerEquipment.Clear();
        for (int i = 0; i < ilen; i++)
        {
            int index = stream.ReadInt();
            Goods gd = new Goods();
            gd.SetBaseInfo(stream);
            AddEquipment((EQUIP_POS)index, gd);
            gd = null;
        }
        stream = null;
    }

    /// <summary>
    /// 添加配饰装备
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="item"></param>
    public void AddPeiShiEquipment(EQUIP_PeiShiPOS pos, Goods item)
    {
        // Add or replace as in AddEquipment, without the enchant skill update.
        if (!PlayerPeiShiEquipment.ContainsKey(pos))
        {
            PlayerPeiShiEquipment.Add(pos, item);
        }
        else
        {
            PlayerPeiShiEquipment[pos] = item;
        }
        if (ID == UnitySingleton<PlayerManager>.Instance.MainPlayerID)//更新玩家身上的装备
        {
            UnitySingleton<UIManager>.Instance.EquipPeiShiEquipment(pos);
        }
    }

    /// <summary>
    /// 去除配饰装备
    /// </summary>
    /// <param name="pos"></param>
    public void DeletePeiShiEquip(EQUIP_PeiShiPOS pos)
    {
        // An empty slot only logs a warning when LOG.Log is on; the main player's UI is refreshed
        // either way.
        if (PlayerPeiShiEquipment.ContainsKey(pos))
        {
            PlayerPeiShiEquipment.Remove(pos);
        }
        else
        {
            if (LOG.Log)
            {
                Debug.LogWarning("卸载配饰装备出错 " + pos);
            }
        }
        if (ID == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
        {
            UnitySingleton<UIManager>.Instance.EquipPeiShiEquipment(pos);
        }
    }

    /// <summary>
    /// 这件物品是否在身上配饰装备
    /// </summary>
    /// <param name="goodsid"></param>
    /// <returns></returns>
    public bool BInPeiShiEquip(uint goodsid)
    {
        foreach (Goods good in PlayerPeiShiEquipment.Values)
        {
            if (good.ID == goodsid)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 通过goodsid获取配饰装备
    /// </summary>
    /// <param name="goodsid"></param>
    public Goods GetPeiShiEquipmentByID(uint goodsid)
    {
        foreach (Goods good in PlayerPeiShiEquipment.Values)
        {
            if (good.ID == goodsid)
            {
                return good;
            }
        }
        return null;
    }

    /// <summary>
    /// 这件物品是否在身上配饰装备
    /// </summary>
    /// <param name="gOrcName"></param>
    /// <returns></returns>
    public bool BInPeiShiEquip(string gOrcName)
    {
        foreach (Goods good in PlayerPeiShiEquipment.Values)
        {
            if (good.OrgName.Equals(gOrcName))
            {
                return true;
            }
        }
        return false;
    }

    public EQUIP_PeiShiPOS GetPeiShiEquipPos(uint goodsid)
    {
        foreach (EQUIP_PeiShiPOS pos in PlayerPeiShiEquipment.Keys)
        {
            if (PlayerPeiShiEquipment[pos].ID == goodsid)
            {
                return pos;
            }
        }
        return EQUIP_PeiShiPOS.ORNAMENT_POS_UNKNOW;
    }

    /// <summary>
    /// 获取玩家身上的配饰装备
    /// </summary>
    /// <param name="pos"></param>
    public Goods GetPeiShiEquipmentByPos(EQUIP_PeiShiPOS pos)
    {
        // An empty dictionary returns null without the warning that a missing slot logs below.
        if (PlayerPeiShiEquipment.Count == 0)
        {
            return null;
        }
        if (PlayerPeiShiEquipment.ContainsKey(pos))
        {
            Goods goods = PlayerPeiShiEquipment[pos];
            return PlayerPeiShiEquipment[pos];
        }
        else
        {
            if (LOG.Log)
            {
                Debug.LogWarning("不能获取配饰装备 位置 " + pos);
            }
        }
        return null;
    }

    /// <summary>
    /// True only when the slot key is present, whatever goods it holds.
    /// </summary>
    public bool HavePeiShiEquipByPos(EQUIP_PeiShiPOS pos)
    {
        if (PlayerPeiShiEquipment.Count == 0)
        {
            return false;
        }
        if (PlayerPeiShiEquipment.ContainsKey(pos))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The same swap (status 2) or equip (status 1) flow as ChangeEquipment, using the accessory
    /// slots and the P_Peishi bag.
    /// </summary>
    public void ChangePeiShiEquipment(MSGS2C_ORNAMENT_EQUIP msg)
    {
        Goods good = GetGoods(msg.nEquipID);
        GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(good.OrgName);
        if (msg.nStatus == 2)
        {
            Goods good1 = GetPeiShiEquipmentByPos((EQUIP_PeiShiPOS)msg.nEquipPosType);
            if (good1 != null && good != null)
            {
                good1.PackegPos = (int)msg.nAddBackPackPosIndex;
                AddPeiShiEquipment((EQUIP_PeiShiPOS)msg.nEquipPosType, good);
                DeletePackegGoods(msg.nEquipID, PackageTYPE.P_Peishi);
                AddPackegGoods(good1, PackageTYPE.P_Peishi);
            }
        }
        else if (msg.nStatus == 1)
        {
            AddPeiShiEquipment((EQUIP_PeiShiPOS)msg.nEquipPosType, good);
            DeletePackegGoods(msg.nEquipID, PackageTYPE.P_Peishi);
        }
        good = null;
    }

    public void UnPeiShiEquip(MSGS2C_ORNAMENT_UNEQUIP msg)
    {
        // Works like UnEquip, but here the bag index is set and the slot is cleared before the
        // piece goes back into the P_Peishi bag; with -1 the piece is only taken off.
        Goods good = GetPeiShiEquipmentByPos((EQUIP_PeiShiPOS)msg.nPos);
        if (good != null && good.ID.Equals(msg.nID))
        {
            if (msg.nBackPackIndex != -1)
            {
                good.PackegPos = msg.nBackPackIndex;
                DeletePeiShiEquip((EQUIP_PeiShiPOS)msg.nPos);
                AddPackegGoods(good, PackageTYPE.P_Peishi);
                good = null;
            }
            else
            {
                DeletePeiShiEquip((EQUIP_PeiShiPOS)msg.nPos);
                good = null;
            }
        }
    }

    /// <summary>
    /// The same count, slot and goods layout as DeserializeEquipment, filling the accessory slots
    /// through AddPeiShiEquipment.
    /// </summary>
    public void DeserializePeiShiEquipment(byte[] data)
    {
        BinarySerializer stream = new BinarySerializer(data, 0);
        int ilen = stream.ReadInt();
        PlayerPeiShiEquipment.Clear();
        for (int i = 0; i < ilen; i++)
        {
            int index = stream.ReadInt();
            Goods gd = new Goods();
            gd.SetBaseInfo(stream);
            AddPeiShiEquipment((EQUIP_PeiShiPOS)index, gd);
            gd = null;
        }
        stream = null;
    }

    /// <summary>
    /// 添加魔印装备
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="item"></param>
    public void AddMoYinEquipment(MOYIN_POS pos, Goods item)
    {
        // Add or replace, refreshing the MoYin UI for the main player only.
        if (!PlayerMoYinEquipment.ContainsKey(pos))
        {
            PlayerMoYinEquipment.Add(pos, item);
        }
        else
        {
            PlayerMoYinEquipment[pos] = item;
        }
        if (ID == UnitySingleton<PlayerManager>.Instance.MainPlayerID)//更新玩家身上的装备
        {
            UnitySingleton<UIManager>.Instance.EquipMoYinEquipment(pos);
        }
    }

    /// <summary>
    /// 去除魔印装备
    /// </summary>
    /// <param name="pos"></param>
    public void DeleteMoYinEquip(MOYIN_POS pos)
    {
        // A missing slot logs a warning when LOG.Log is on; the UI refresh still runs.
        if (PlayerMoYinEquipment.ContainsKey(pos))
        {
            PlayerMoYinEquipment.Remove(pos);
        }
        else
        {
            if (LOG.Log)
            {
                Debug.LogWarning("卸载魔印装备出错 " + pos);
            }
        }
        if (ID == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
        {
            UnitySingleton<UIManager>.Instance.EquipMoYinEquipment(pos);
        }
    }

    /// <summary>
    /// 这件物品是否在身上魔印装备
    /// </summary>
    /// <param name="goodsid"></param>
    /// <returns></returns>
    public bool BInMoYinEquip(uint goodsid)
    {
        foreach (Goods good in PlayerMoYinEquipment.Values)
        {
            if (good.ID == goodsid)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 通过goodsid获取魔印装备
    /// </summary>
    /// <param name="goodsid"></param>
    public Goods GetMoYinEquipmentByID(uint goodsid)
    {
        foreach (Goods good in PlayerMoYinEquipment.Values)
        {
            if (good.ID == goodsid)
            {
                return good;
            }
        }
        return null;
    }

    /// <summary>
    /// 这件物品是否在身上魔印装备
    /// </summary>
    /// <param name="gOrcName"></param>
    /// <returns></returns>
    public bool BInMoYinEquip(string gOrcName)
    {
        foreach (Goods good in PlayerMoYinEquipment.Values)
        {
            if (good.OrgName.Equals(gOrcName))
            {
                return true;
            }
        }
        return false;
    }

    public MOYIN_POS GetMoYinEquipPos(uint goodsid)
    {
        foreach (MOYIN_POS pos in PlayerMoYinEquipment.Keys)
        {
            if (PlayerMoYinEquipment[pos].ID == goodsid)
            {
                return pos;
            }
        }
        return MOYIN_POS.MOYIN_POS_UNKNOW;
    }

    /// <summary>
    /// 获取玩家身上的魔印装备
    /// </summary>
    /// <param name="pos"></param>
    public Goods GetMoYinEquipmentByPos(MOYIN_POS pos)
    {
        // An empty dictionary returns null quietly; a missing slot logs a warning first.
        if (PlayerMoYinEquipment.Count == 0)
        {
            return null;
        }
        if (PlayerMoYinEquipment.ContainsKey(pos))
        {
            Goods goods = PlayerMoYinEquipment[pos];
            return PlayerMoYinEquipment[pos];
        }
        else
        {
            if (LOG.Log)
            {
                Debug.LogWarning("不能获取魔印装备 位置 " + pos);
            }
        }
        return null;
    }

    public bool HaveMoYinEquipByPos(MOYIN_POS pos)
    {
        if (PlayerMoYinEquipment.Count == 0)
        {
            return false;
        }
        if (PlayerMoYinEquipment.ContainsKey(pos))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The same swap and equip flow as ChangeEquipment, for MoYin slots and the P_MoYin bag.
    /// </summary>
    public void ChangeMoYinEquipment(MSGS2C_MOYIN_EQUIP msg)
    {
        Goods good = GetGoods(msg.nEquipID);
        GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(good.OrgName);
        if (msg.nStatus == 2)
        {
            Goods good1 = GetMoYinEquipmentByPos((MOYIN_POS)msg.nEquipPosType);
            if (good1 != null && good != null)
            {
                good1.PackegPos = (int)msg.nAddBackPackPosIndex;
                AddMoYinEquipment((MOYIN_POS)msg.nEquipPosType, good);
                DeletePackegGoods(msg.nEquipID, PackageTYPE.P_MoYin);
                AddPackegGoods(good1, PackageTYPE.P_MoYin);
            }
        }
        else if (msg.nStatus == 1)
        {
            AddMoYinEquipment((MOYIN_POS)msg.nEquipPosType, good);
            DeletePackegGoods(msg.nEquipID, PackageTYPE.P_MoYin);
        }
        good = null;
    }

    public void UnMoYinEquip(MSGS2C_MOYIN_UNEQUIP msg)
    {
        // Only removes when the slot holds the ID in the message; a bag index of -1 takes the
        // piece off without storing it in the bag.
        Goods good = GetMoYinEquipmentByPos((MOYIN_POS)msg.nPos);
        if (good != null && good.ID.Equals(msg.nID))
        {
            if (msg.nBackPackIndex != -1)
            {
                good.PackegPos = msg.nBackPackIndex;
                DeleteMoYinEquip((MOYIN_POS)msg.nPos);
                AddPackegGoods(good, PackageTYPE.P_MoYin);
                good = null;
            }
            else
            {
                DeleteMoYinEquip((MOYIN_POS)msg.nPos);
                good = null;
            }
        }
    }

    /// <summary>
    /// The same count, slot and goods layout as the other equipment lists, added through
    /// AddMoYinEquipment.
    /// </summary>
    public void DeserializeMoYinEquipment(byte[] data)
    {
        BinarySerializer stream = new BinarySerializer(data, 0);
        int ilen = stream.ReadInt();
        PlayerMoYinEquipment.Clear();
        for (int i = 0; i < ilen; i++)
        {
            int index = stream.ReadInt();
            Goods gd = new Goods();
            gd.SetBaseInfo(stream);
            AddMoYinEquipment((MOYIN_POS)index, gd);
            gd = null;
        }
        stream = null;
    }

    public override void MoveStop(bool bForce = false)
    {
        // Records that the player stopped, so PlayDefault later picks the idle action.
        LastActionMove = false;
        if (animator != null)
        {
            // In combat the battle idle is played, otherwise the normal idle; MoveStop passes 0f
            // as the last argument, while MovePlay passes 0.05f.
            if (RState == RoleState.STATE_FIGHT)
            {
                animator.Play((int)ActionList.WaitBattle, bForce, 0f);
            }
            else
            {
                animator.Play((int)ActionList.Wait, bForce, 0f);
            }
        }
    }
    public override void MovePlay(bool bForce = false)
    {
        // Records that the player is moving, so PlayDefault later picks the run action.
        LastActionMove = true;
        if (animator != null)
        {
            if (RState == RoleState.STATE_FIGHT)
            {
                animator.Play((int)ActionList.RunBattle, bForce, 0.05f);
            }
            else
            {
                animator.Play((int)ActionList.Run, bForce, 0.05f);
            }
        }
    }
    public override void PlayDefault(bool bForce = false)
    {
        // Plays again whichever of run or idle was played last, keeping the current combat or
        // normal variant.
        if (LastActionMove)
        {
            MovePlay(bForce);
        }
        else
        {
            MoveStop(bForce);
        }
    }

    /// <summary>
    /// 反序列化圣痕信息
    /// </summary>
    /// <param name="data"></param>
    public void DeserializeStigmataInfo(byte[] data)
    {
        // Reads, in this order: level int, experience ulong, stored HP ulong, stairs int, star
        // int, star experience ulong, a uint skill count, then an id int and level int for each
        // skill. The order must match the data exactly, since each read moves the stream on.
        BinarySerializer stream = new BinarySerializer(data, 0);
        SHLevel = stream.ReadInt();
        SHExp = stream.ReadULong();
        SHHP = stream.ReadULong();
        SHStairs = stream.ReadInt();
        SHStar = stream.ReadInt();
        SHStarExp = stream.ReadULong();
        uint skillNum = stream.ReadUInt();
        // Cleared first, so the list holds only the skills in this data.
        skillList.Clear();
        for (int i = 0; i < skillNum; i++)
        {
            ServerSHSkillInfo info = new ServerSHSkillInfo();
            info.skillID = stream.ReadInt();
            info.skillLv = stream.ReadInt();
            skillList.Add(info);
        }
    }
    /// <summary>
    /// 根据技能ID得到技能等级
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public ServerSHSkillInfo GetSHSkillLvBySkillID(int id)
    {
        // Returns the first entry with that id, or null when the skill is not in the list.
        for (int i = 0; i < skillList.Count; i++)
        {
            if (id == skillList[i].skillID)
            {
                return skillList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 更新圣痕等级和经验值
    /// </summary>
    /// <param name="msg"></param>
    public void SetSHLevelInfo(MSGS2C_STIGMATA_LEVELEXP msg)
    {
        // A null message leaves the level and experience as they were.
        if (msg != null)
        {
            this.SHLevel = msg.nLevel;
            this.SHExp = msg.nCurExp;
        }
    }
    /// <summary>
    /// 更新圣痕储存血量
    /// </summary>
    /// <param name="msg"></param>
    public void SetSHCurHP(MSGS2C_STIGMATA_STOREHP msg)
    {
        if (msg != null)
        {
            this.SHHP = msg.nCurStoreHp;
        }
    }
    public void SetSHStairsInfo(MSGS2C_STIGMATA_STAREXP msg)
    {
        if (msg != null)
        {
            this.SHStairs = msg.nStairs;
            this.SHStar = msg.nStar;
            this.SHStarExp = msg.nCurExp;
        }
    }
    /// <summary>
    /// Updates the level of an existing entry with the same skill id, or else adds a new entry, so
    /// the list keeps at most one entry per id; a null message changes nothing.
    /// </summary>
    public void SetSHSkillInfo(MSGS2C_STIGMATA_SKILLUP msg)
    {
        ServerSHSkillInfo info = new ServerSHSkillInfo();
        if (msg != null)
        {
            info.skillID = msg.nSkillID;
            info.skillLv = msg.nSkillLevel;
            for (int i = 0; i < skillList.Count; i++)
            {
                if (info.skillID == skillList[i].skillID)
                {
                    skillList[i].skillLv = info.skillLv;
                    return;
                }
            }
            skillList.Add(info);
        }
    }
    /// <summary>
    /// 反序列化所有圣物信息
    /// </summary>
    /// <param name="data"></param>
    public void DeserializeShengWuInfo(byte[] data)
    {
        // Reads a uint count, then for each item an id int, a level int, a uint property count and
        // that many type and value int pairs.
        BinarySerializer stream = new BinarySerializer(data, 0);
        //获取圣物数目
        uint shsSum = stream.ReadUInt();
        // The list is cleared so it holds only the items in this data.
        this.sSwList.Clear();
        for (int i = 0; i < shsSum; i++)
        {
            //创建单个圣物对象
            ServerSWInfo Swinfo = new ServerSWInfo();
            //截取ID
            Swinfo.swID = stream.ReadInt();
            // The type is the id with its last two decimal digits removed: for example, id 1203
            // becomes "1203", then "12", so type is 12.
            string strID = Swinfo.swID.ToString();
            string t = strID.Remove(strID.Length - 2, 2);
            Swinfo.type = int.Parse(t);
            //等级
            Swinfo.swLv = stream.ReadInt();
            uint shslNum = stream.ReadUInt();
            Swinfo.sSwhlInfo.Clear();
            // A level of 0 or below sets isLock to 0, and any positive level sets it to 1.
            if (Swinfo.swLv <= 0)
            {
                Swinfo.isLock = 0;
            }
            else
            {
                Swinfo.isLock = 1;
            }
            for (int j = 0; j < shslNum; j++)
            {
                //创建单个圣物的单个属性对象
                SwPropertyBase shl = new SwPropertyBase();
                shl.Type = stream.ReadInt();
                shl.Value = stream.ReadInt();
                Swinfo.sSwhlInfo.Add(shl);
            }
            this.sSwList.Add(Swinfo);
        }
    }
}
