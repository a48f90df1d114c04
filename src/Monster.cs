/*
 * Monster is a Role that reads a monster's state from a binary stream, builds its head name from
 * string tables and monster data, and moves its model on screen. Init sets bInit, and FixedUpdate
 * does nothing until that flag is set. Each physics step, FixedUpdate runs UpdateMove, which walks
 * through moveController toward endPoint, and UpdatePos, which eases toward a point given by
 * SetUpdatePos. The flags bAutoMove and bUpdatePos make these two hand off to each other.
 * AfterModelCreaete adds the HP bar, buffs, weapon, pooled shadow and boss effect. Death returns
 * the pooled objects, resets state and destroys the GameObject.
 */
using UnityEngine;
using System;
using System.Collections;

#region Role monster
public class Monster : Role
{
    /// <summary>
    /// EEMTYPE_MONSTER has the same value as NEMTYPE_MONSERT (0). SerializerData compares
    /// m_MonsterType with EEMTYPE_FAMILY (6) to decide whether a TradeID follows in the stream.
    /// </summary>
    public enum ENMONSTERTYPE
    {
        NEMTYPE_MONSERT = 0,
        EEMTYPE_FUNCTION = 1,
        EEMTYPE_CARRIAGE = 2,
        EEMTYPE_GATHERNPC = 3,
        EEMTYPE_ENVOBJECT = 4,
        Other = 5,
        EEMTYPE_FAMILY = 6,
        EEMTYPE_MONSTER = NEMTYPE_MONSERT,
        EEMTYPE_GUARD = 7,
    }
    public UInt32 m_MonsterType;
    public Byte canAttactBySelf;
    /// <summary>
    /// Nonzero when the stream carried a master name. ChangeHeadName checks it again when it
    /// rebuilds the name.
    /// </summary>
    Byte bHaveM = 0;
    /// <summary>
    /// String-table id for a custom name. It also serves as the format string for the portal
    /// counter in SerializerData and ChangeHeadNum.
    /// </summary>
    Int32 disNameID = 0;//name
    string strMasterName = string.Empty;
    /// <summary>
    /// Current and maximum portal counts. When the maximum is above zero, the head name shows them
    /// through the disNameID format.
    /// </summary>
    UInt32 magicPortalNum = 0;
    UInt32 magicPortalMaxNum = 0;
    public bool MonsterCannotClick = false;
    public UInt32 TradeID;
    public bool ShowMapPoint = true;
    //HP
    bool haveHpBar = false;
    bool bInit = false;

    /// <summary>
    /// Created in Init. SetMoveEndPoint fills it, and NextPoint reads its corners.
    /// </summary>
    NavMeshPath path;
    Vector3 curAutoPoint = Vector3.zero;
    Vector3 endPoint = Vector3.zero;
    int nextPoint = 0;

    public bool ShowNameForever = false;

    public Monster()
    {

    }

    /// <summary>
    /// Reads fields in a fixed order, so each read must match the writer's layout. Adding, removing
    /// or moving a read shifts every field after it.
    /// </summary>
    protected override void SerializerData(BinarySerializer bin)
    {
        byLevel = bin.ReadInt();//level
        wHp = bin.ReadULong();//hp
        // Any HP of 1 or more marks the monster alive. An HP of zero marks it dead.
        if (wHp >= 1)
        {
            SetIsAlive(true);
        }
        else
        {
            SetIsAlive(false);
        }

        maxHp = bin.ReadULong();//maxhp
        m_MonsterType = bin.ReadUInt();//monster video type
        m_btCountry = bin.ReadByte();//country
        canAttactBySelf = bin.ReadByte();//attact self ?
        //buff
        Int32 wszWheapvideoNum = bin.ReadInt();
        // Old buffs are cleared first, so the stream replaces the buff list rather than adding to
        // it.
        ClearBuff();
        for (int i = 0; i < wszWheapvideoNum; ++i)
        {
            Int32 dwWheapType = bin.ReadInt();
            Int32 dwWheapvideo = bin.ReadInt();//buff id
            Int32 dwWheapcLevel = bin.ReadInt();//level
            UInt64 dwWheapcVideo = bin.ReadULong();//remaintime
            Int32 dwWheapcVideo1 = bin.ReadInt();//iscount (bool)
            BasicBuff pBasicBuff = new BasicBuff(dwWheapvideo, dwWheapcLevel, dwWheapcVideo, dwWheapcVideo1);
            BuffAdd(pBasicBuff);
            pBasicBuff = null;
        }
        fScale = 1.0f;
        fScale = bin.ReadFloat();
        // A scale of zero from the stream falls back to 1.0, so the model is never shrunk to
        // nothing.
        if (fScale == 0)
        {
            fScale = 1.0f;
        }
        m_btCamp = bin.ReadByte();//camp
        disNameID = bin.ReadInt();//custome name id
        bHaveM = bin.ReadByte();//have master name ?
        strMasterName = string.Empty;
        // Table data looked up by OrgName. When it is null, the name built in the master branch is
        // an empty string.
        MonsterBase basePro = UnitySingleton<DataManager>.Instance.GetMonster(OrgName);
        if (bHaveM != 0)
        {
            strMasterName = bin.ReadString();
            // TradeID is present only for family-type monsters that have a master. Reading it
            // anywhere else would throw off every later field.
            if (m_MonsterType == (UInt32)ENMONSTERTYPE.EEMTYPE_FAMILY)
                TradeID = bin.ReadUInt();
            // String 100574 is formatted with the master name as argument 0 and the custom name as
            // argument 1.
            DisName = (null != basePro
                    ? string.Format(UnitySingleton<DataManager>.Instance.GetString(100574), strMasterName,
                        UnitySingleton<DataManager>.Instance.GetString(disNameID))
                    : string.Empty);
        }
        else
        {
            // A positive custom id wins. Otherwise the default name comes from the monster table,
            // or is empty when there is no table entry.
            if (disNameID > 0)
            {
                DisName = UnitySingleton<DataManager>.Instance.GetString(disNameID);
            }
            else
            {
                DisName = basePro != null ? UnitySingleton<DataManager>.Instance.GetString(basePro.baseProperty.nDisName) : string.Empty;
            }
        }
        magicPortalNum = bin.ReadUInt();
        magicPortalMaxNum = bin.ReadUInt();
        // Replaces any name set above. For example, with 3 of 5 portals, the disNameID string is
        // formatted with 3 and 5.
        if (magicPortalMaxNum > 0)
        {
            DisName = string.Format(UnitySingleton<DataManager>.Instance.GetString(disNameID), magicPortalNum, magicPortalMaxNum);
        }

        UInt32 bossStartTime = bin.ReadUInt();
        // bossCreateTime is read only when the start time is nonzero. Otherwise it keeps the value
        // it already had.
        if (bossStartTime > 0)
        {
            bossCreateTime = bin.ReadUInt();
        }

        // The HUD may not exist yet when data arrives, so the boss time is only pushed to it when
        // it does.
        if (HUDInfo != null)
        {
            HUDInfo.SetBossTime(bossCreateTime);
        }
        // The click, name, map-point and controller-size settings all come from the monster table
        // and are left unchanged when there is no entry.
        if (basePro != null)
        {
            MonsterCannotClick = basePro.baseProperty.MonsterCannotClick == 1;
            ShowNameForever = basePro.baseProperty.ShowNameForever == 1;
            ShowMapPoint = basePro.baseProperty.ShowMapPoint;
            SetCharacterController(basePro.baseProperty.SelectScale);
            SetCharacterControllerRadius(basePro.baseProperty.MoveRadius);
        }
        // Places the object at the m_fPosX/m_fPosZ position once all fields are read.
        SetCurPos(m_fPosX, m_fPosZ, true);
        bin = null;
    }

    /// <summary>
    /// Sets bInit, which lets FixedUpdate run, and creates the NavMeshPath that SetMoveEndPoint
    /// fills.
    /// </summary>
    public void Init(UInt32 id)
    {
        base.Init(id, ObjectType.NTYPE_MONSTER);
        bInit = true;

        path = new NavMeshPath();
    }

    /// <summary>
    /// Uses the current DisName as the inner argument to format 100574, so each call wraps whatever
    /// name is already shown.
    /// </summary>
    public void ChangeHeadName()
    {
        if (bHaveM != 0)
        {
            DisName = UnitySingleton<DataManager>.Instance.GetMonster(OrgName) != null ? string.Format(UnitySingleton<DataManager>.Instance.GetString(100574), strMasterName, DisName) : string.Empty;
        }
        var nTitleIndex = UnitySingleton<DataManager>.Instance.GetMonsterTitleIndex(OrgName);
        // A positive title index puts the title string on its own line above the name.
        if (nTitleIndex > 0)
        {
            HUDInfo.ShowMonsterHead(UnitySingleton<DataManager>.Instance.GetString(nTitleIndex) + "\n" + DisName, bossCreateTime);
        }
        else
        {
            HUDInfo.ShowMonsterHead(DisName, bossCreateTime);
        }
    }

    /// <summary>
    /// Reuses the disNameID format with the new current count and the stored maximum. For example,
    /// num 4 with a maximum of 5 gives that string filled with 4 and 5.
    /// </summary>
    public void ChangeHeadNum(int num)
    {
        DisName = string.Format(UnitySingleton<DataManager>.Instance.GetString(disNameID), num, magicPortalMaxNum);
        HUDInfo.ShowMonsterHead(DisName, bossCreateTime);
    }

    //for client monster auto move
    public void AutotoMoveByMsg(Vector3 Startpos, Vector3 tragetpos)
    {
        // Snaps to the start position only when the object is more than 2 units away, so small
        // offsets do not cause a visible jump.
        if (Vector3.Distance(transform.position, Startpos) > 2)
        {
            transform.position = Startpos;
        }
        bAutoMove = true;
        endPoint = tragetpos;

        // Clears bUpdatePos so that UpdateMove does not return early and the path move takes over.
        bUpdatePos = false;
    }

    /// <summary>
    /// Calculates a path with area mask 255. Move state and nextPoint are set only when the
    /// calculation succeeds, and the result tells the caller which case happened.
    /// </summary>
    private bool SetMoveEndPoint(Vector3 v)
    {
        bool ret = NavMesh.CalculatePath(transform.position, v, 255, path);
        if (ret)
        {
            bAutoMove = true;
            endPoint = v;
            nextPoint = 0;
        }
        return ret;
    }

    GameObject objShadow;
    Transform tranShadowParen;

    /// <summary>
    /// When shadow quality is below 1, any shadow is returned to the pool. At 1 or above, a pooled
    /// "MainShadow" is requested if there is none and BindDown exists. null == this uses Unity's
    /// check for a destroyed object.
    /// </summary>
    public void CheckShadowShow(Transform tranBind = null)
    {
        if (null == this)
        {
            return;
        }

        var info = UnitySingleton<DataManager>.Instance.GetMonster(OrgName);

        if (info == null || info.baseProperty.HaveShadow == 0)
            return;

        int mode = LocalSetting.SysSetting.ShadowQuality;

        if (mode < 1)
        {
            if (objShadow != null)
                BackShadow();
        }
        else if (mode >= 1)
        {
            if (BindDown == null)
            {
                return;
            }
            // Stored for OnLoadPool, which runs later when the pool answers.
            tranShadowParen = tranBind;
            if (objShadow == null)
            {
                UnitySingleton<PoolManager>.Instance.TryGetPoolObjct("MainShadow", AssetType.Model, OnLoadPool, false);
            }
        }
    }

    /// <summary>
    /// Runs asynchronously, so it first makes sure the monster was not destroyed meanwhile. It
    /// parents the shadow to the stored transform, or to BindDown when none was given.
    /// </summary>
    public void OnLoadPool(Pool pool)
    {
        if (null == this || transform == null || gameObject == null)
        {
            return;
        }

        if (pool == null)
            return;

        objShadow = pool.GetObject();
        objShadow.transform.parent = tranShadowParen != null ? tranShadowParen : BindDown;
        objShadow.transform.localPosition = Vector3.zero;
        objShadow.transform.localScale = Vector3.one;
        objShadow.SetActive(true);
        //reset
        tranShadowParen = null;
    }

    void BackShadow()
    {
        if (objShadow != null)
        {
            UnitySingleton<PoolManager>.Instance.BackPool("MainShadow", objShadow.gameObject);
            objShadow = null;
        }
    }

    public void ShowNpcIcon()
    {
        if (HUDInfo != null)
            UpdateNPCIcon();
    }

    /// <summary>
    /// Aims at the corner after nextPoint, or at endPoint once no corner is left. It does not
    /// advance nextPoint itself.
    /// </summary>
    void NextPoint()
    {
        if (bAutoMove)
        {
            if (path.corners.Length > nextPoint + 1)
            {
                curAutoPoint = path.corners[nextPoint + 1];
            }
            else
            {
                curAutoPoint = endPoint;
            }
        }
    }
    void UpdateMove()
    {
        if (!IsAlive)
        {
            return;
        }
        if (bAutoMove)
        {
            // While a SetUpdatePos interpolation is running, path movement waits.
            if (bUpdatePos)
            {
                return;
            }

            // When MoveTo returns false, movement stops and the move state is cleared.
            if (!moveController.MoveTo(endPoint))
            {
                moveController.StopMove();
                bAutoMove = false;
                endPoint = Vector3.zero;
            }
        }
    }

    public void Death()
    {
        // Removes this monster's boss drop entry by ID before the shared teardown.
        UnitySingleton<DataManager>.Instance.DelBossDropInfo(ID);
        _death();
    }

    /// <summary>
    /// Returns the model and shadow to their pools and resets the flags. If the model is still
    /// being created, destruction waits 1 second.
    /// </summary>
    void _death()
    {
        base.Death();
        SetDefaultHurt();
        if (objMainModel != null)
        {
            UnitySingleton<PoolManager>.Instance.BackPool(ModelAssetName, objMainModel);
        }

        ResValue();
        BackShadow();

        if (!IsModelState(ModelState.Creating))
        {
            Destroy(gameObject);
        }
        else
        {
            Destroy(gameObject, 1);
        }
    }

    void FixedUpdate()
    {
        if (!bActive || !bInit)
        {
            return;
        }
        // Path movement runs before interpolation in each step, so a running interpolation can
        // hold path movement back.
        UpdateMove();
        UpdatePos();
        UpdateSkillWait();
    }

    /// <summary>
    /// Clears bActive and bInit, so FixedUpdate stops immediately, and halts all motion.
    /// </summary>
    void ResValue()
    {
        bActive = false;
        bInit = false;
        bUpdatePos = false;
        if (animator != null)
        {
            animator.Clear();
        }
        bAutoMove = false;
        SetIsAlive(false);
        if (moveController != null)
        {
            moveController.StopMove();
        }
        endPoint = Vector3.zero;
    }

    /// <summary>
    /// Cancels path movement, then places the monster directly at pos.
    /// </summary>
    public void StopMove(Vector3 pos)
    {
        moveController.StopMove();
        bAutoMove = false;
        endPoint = Vector3.zero;
        SetPosition(pos, true);
    }

    bool bUpdatePos = false;
    /// <summary>
    /// Seconds left in the current interpolation. It is also the SmoothDamp smoothing time and
    /// counts down each physics step.
    /// </summary>
    float uppostime = 0.5f;
    float fspeed = 6;

    Vector3 vdir = Vector3.zero;
    bool bRotation = false;

    /// <summary>
    /// Eases toward tempPos with SmoothDamp, using the remaining time as the smoothing time. When
    /// less than 0.001 s is left, it stops and snaps onto the scene height from GetRealVec.
    /// </summary>
    void UpdatePos()
    {
        if (!bUpdatePos || !IsAlive)
            return;
        if (uppostime < 0.001f)
        {
            bUpdatePos = false;
            Vector3 _pos = SceneManager.CurSceneInfo.GetRealVec(transform.position.x, transform.position.z);
            transform.position = _pos;
            bRotation = false;
            return;
        }
        if (bRotation)
        {
            var _dir = (tempPos - transform.position).normalized;
            // Removes the y part of the direction so the monster turns only around the vertical
            // axis.
            transform.rotation = Quaternion.LookRotation(_dir - new Vector3(0, _dir.y, 0));
        }
        transform.localPosition = Vector3.SmoothDamp(transform.localPosition, tempPos, ref refcity, uppostime);
        uppostime -= Time.fixedDeltaTime;
    }

    Vector3 tempPos = Vector3.zero;
    Vector3 refcity = Vector3.zero;
    /// <summary>
    /// The time is in milliseconds: 250 gives 0.25 s. With time 0 the target keeps the current
    /// height and the duration is distance / 6, so 3 units gives 0.5 s. Only brotation 1 turns
    /// rotation on, and UpdatePos turns it off when it finishes.
    /// </summary>
    public void SetUpdatePos(Vector3 pos, Byte brotation, UInt32 time)
    {
        uppostime = 0.5f;
        if (time > 0)
        {
            fspeed = Vector3.Distance(pos, transform.localPosition) / (1 * time / 1000.0f);
            uppostime = time / 1000.0f;
        }
        else
        {
            Vector3 myPos = transform.localPosition;
            pos.y = myPos.y;
            uppostime = Vector3.Distance(pos, transform.localPosition) / 6.0f;
        }
        // Stops path movement so the two kinds of movement never run together.
        bAutoMove = false;
        bUpdatePos = true;
        tempPos = pos;
        vdir = (pos - transform.position).normalized;
        if (brotation == 1)
        {
            
            bRotation = true;
        }
    }


    /// <summary>
    /// Runs once the model exists. The HP bar, buffs, facing and activation come before the base
    /// call; the weapon, HP bar creation, shadow and boss effect come after it.
    /// </summary>
    public override void AfterModelCreaete()
    {
        if (null == this || transform == null || gameObject == null)
        {
            return;
        }

        //hp
        UpdateHp();

        //buff
        ShowBuffEffect();

        SetLocalRotation(Helper.GetDir(m_lDir));
        SetActive(true);

        base.AfterModelCreaete();

        //equip
        TryCreateWeapon();

        //kind hp bar
        _CreateHpBar();

        CheckShadowShow();

        SetBossEffect();

    }

    /// <summary>
    /// Plays the table's effect at the root bone with the table scale, and only when the effect id
    /// is positive.
    /// </summary>
    private void SetBossEffect()
    {
        var effScale = 1.0f;
        int effectId = 0;
        UnitySingleton<DataManager>.Instance.GetMonsterEffect(OrgName, out effectId, out effScale);

        if (effectId > 0)
        {
            UnitySingleton<EffectManager>.Instance.PlaySimpleOnRole(effectId, this, (int)EBodyPart.EBIND_ROOT, -1, true, 1, true, effScale, 1);
        }
    }

    /// <summary>
    /// The table flag HaveHpBar == 1 decides whether UpdateHp draws anything.
    /// </summary>
    void _CreateHpBar()
    {
        MonsterBase basePro = UnitySingleton<DataManager>.Instance.GetMonster(OrgName);
        if (basePro != null)
        {
            haveHpBar = basePro.baseProperty.HaveHpBar == 1;
            if (haveHpBar)
            {
                //create hp bar
                CreateMonsterHpBar(basePro.baseProperty.HpBarType, basePro.baseProperty.HpBarY);
            }
            UpdateHp();
        }
    }

    public void UpdateHp()
    {
        if (haveHpBar)
        {
            // Passes HP as a fraction of maxHp. For example, 250 of 1000 gives 0.25.
            UpdateHpBar((Hp / (float)maxHp));
        }
    }

    /// <summary>
    /// Destroys any old weapon and finds the hand bones by fixed rig paths. It then loads the model
    /// for equip slot 3 asynchronously, with a coroutine started on the App singleton.
    /// </summary>
    void TryCreateWeapon()
    {
        if (null == this)
        {
            return;
        }

        if (objWeapon != null)
        {
            Destroy(objWeapon);
            objWeapon = null;
        }

        if (objMainModel == null)
        {
            return;
        }

        BindHandL_EFFECT = objMainModel.transform.Find("BodyRig/Bip01/Bip01_Pelvis/Bip01_Spine/Bip01_Spine1/Bip01_Neck/Bip01_L_Clavicle/Bip01_L_UpperArm/Bip01_L_Forearm/Bip01_L_Hand");
        BindHandR_EFFECT = objMainModel.transform.Find("BodyRig/Bip01/Bip01_Pelvis/Bip01_Spine/Bip01_Spine1/Bip01_Neck/Bip01_R_Clavicle/Bip01_R_UpperArm/Bip01_R_Forearm/Bip01_R_Hand");

        if (BindHandL_EFFECT != null && BindHandR_EFFECT != null)
        {
            BindHandL = BindHandL_EFFECT.FindChild("Weapon_L");
            BindHandR = BindHandR_EFFECT.FindChild("Weapon_R");
        }

        int item1 = GetMonsterEquip(3);
        if (item1 > 0)
        {
            string assetname = UnitySingleton<DataManager>.Instance.GetModelName(item1);
            UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.Load(Helper.GetAssetBundleName(AssetType.Model, assetname),
                assetname, typeof(GameObject), new LoadedHander(OnWeaponLoaded)));
        }
    }

    /// <summary>
    /// Finds the hand bones again, because the model can change while loading. It attaches the
    /// weapon at the fight-state bind chosen by equip slot 2.
    /// </summary>
    void OnWeaponLoaded(AssetBundleLoadAssetOperation requst)
    {
        if (null == this)
        {
            return;
        }

        GameObject res = requst.GetAsset<GameObject>();
        if (res != null)
        {
            BindHandL_EFFECT = objMainModel.transform.Find("BodyRig/Bip01/Bip01_Pelvis/Bip01_Spine/Bip01_Spine1/Bip01_Neck/Bip01_L_Clavicle/Bip01_L_UpperArm/Bip01_L_Forearm/Bip01_L_Hand");
            BindHandR_EFFECT = objMainModel.transform.Find("BodyRig/Bip01/Bip01_Pelvis/Bip01_Spine/Bip01_Spine1/Bip01_Neck/Bip01_R_Clavicle/Bip01_R_UpperArm/Bip01_R_Forearm/Bip01_R_Hand");

            if (BindHandL_EFFECT != null && BindHandR_EFFECT != null)
            {
                BindHandL = BindHandL_EFFECT.FindChild("Weapon_L");
                BindHandR = BindHandR_EFFECT.FindChild("Weapon_R");
            }
            objWeapon = Instantiate(res);
            if (objWeapon != null)
            {
                Helper.SetTransform(objWeapon.transform, GetWeaponBind(RoleState.STATE_FIGHT, GetMonsterEquip(2)),
                    "MyWeapon");
            }
        }

        res = null;
    }

    protected override void _DoBorn()
    {
        int time = UnitySingleton<DataManager>.Instance.GetMonsterBornTime(OrgName);

        // Runs only when BornState is 1 and the table gives a positive time. Setting BornState to
        // 0 keeps the sequence from starting twice.
        if (BornState == 1 && time > 0)
        {
            BornState = 0;
            UnitySingleton<App>.Instance.StartCoroutine(DoBorn(time));
        }
    }

    /// <summary>
    /// Hides the model by setting scale zero, plays action 1202, and restores scale after 0.1 s. It
    /// then waits the table time in milliseconds before returning to the default action.
    /// </summary>
    IEnumerator DoBorn(int time)
    {
        if (null == this)
        {
            yield break;
        }
        transform.localScale = Vector3.zero;
        PlayAction(1202, false, 0.1f);

        yield return new WaitForSeconds(0.1f);

        if (null == this)
        {
            yield break;
        }
        if (null == transform)
        {
            yield break;
        }

        if (null != transform)
            transform.localScale = Vector3.one;

        yield return new WaitForSeconds(time / 1000.0f);

        PlayDefault(false);
    }

    public override void CreateModel()
    {
        // Does nothing when the head UI already exists, so the model is not built twice.
        if (HasHeadUI) return;

        CreateHeadUI();

        base.CreateModel();
    }
}
#endregion
