using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BaseObject : MonoBehaviour
{
    /// <summary>
    /// Horizontal position captured by ChangeModelByMsg at the moment a model-change message
    /// arrives.
    /// </summary>
    protected float m_fPosX;
    protected float m_fPosZ;
    /// <summary>
    /// Map value handed to the HUD's ShowPlayerInfo only when the player's HotKey[20] entry selects
    /// it; otherwise 0 is passed in its place.
    /// </summary>
    public int m_localMap;

    /// <summary>
    /// Up, Chest and Down are filled by InitBind from the children "Up", "Medium" and "Down" of the
    /// main model or the mount; the hand and weapon points come from _FindWeaponBind and BindRide
    /// from the mount's "Ride" child.
    /// </summary>
    protected Transform BindWing;
    protected Transform BindUp;
    protected Transform BindChest;
    protected Transform BindDown;
    protected Transform BindHandL;
    protected Transform BindHandR;
    protected Transform BindWeapon;
    protected Transform BindFreeWpn;
    protected Transform BindRide;

    //光柱绑定点
    protected Transform BindHandL_EFFECT;
    /// <summary>
    /// Both hand-effect points are resolved by _FindWeaponBind through a fixed Bip01 bone path; the
    /// weapon hand points are searched beneath them.
    /// </summary>
    protected Transform BindHandR_EFFECT;


    /// <summary>
    /// Fetched in InitMainComponent or OnRideLoaded and set to null by DestroyMainModel, so it is
    /// only valid after a model or mount has finished loading.
    /// </summary>
    protected AnimationController animator;

    /// <summary>
    /// When set, DoStatue freezes the Animator on statueAction, and SetWeaponEffect passes it on as
    /// the gray flag so the weapon material gets the "GRAY" key.
    /// </summary>
    public bool isStatue;
    public string OrgName = string.Empty;
    public string DisName = string.Empty;

    /// <summary>
    /// Multiplies the model and mount localScale in InitTransform and OnRideLoaded; values above 1
    /// also enlarge the BoxCollider in SetCharacterController.
    /// </summary>
    public float fScale = 1f;

    /// <summary>
    /// A non-identity value is applied once in AfterModelCreaete and then reset to identity;
    /// UpdateGraphicsModel stores the current rotation here so a rebuilt model keeps the old
    /// facing.
    /// </summary>
    public Quaternion cRotation = Quaternion.identity;
    /// <summary>
    /// Read in AfterModelCreaete together with MyScriptController.startScript to decide whether the
    /// object stays active after its model appears.
    /// </summary>
    public bool cHide = true;
    protected byte BornState = 0;
    /// <summary>
    /// Child name that SetMatSMR searches under a monster's main model to find its
    /// SkinnedMeshRenderer.
    /// </summary>
    const string __modelName = "model01";
    /// <summary>
    /// Six values parsed lazily from an "@" model name; null until parsed, and set back to null by
    /// DestroyMainModel so the next "@" name is parsed afresh.
    /// </summary>
    private int[] models;

    /// <summary>
    /// 注册战斗表现实际展现的模型，0为骄阳套，1为不死套，2为叶闪套，3为玄夜套，4为天羽套，5为圣光套
    /// </summary>
    /// <returns></returns>
    protected int GetMonsterEquip(int index) {
        // The name is split on commas and must give exactly six parts. For "@,10,3,0,55,7" the
        // parts give [0,10,3,0,55,7]: the first part keeps its "@" prefix, TryParse fails and
        // writes 0. With any other part count models stays null, every index returns 0 and parsing
        // is retried on the next call. An index of 6 or more also returns 0. Callers read index 1
        // and 2 as gender and occupation, 4 as the equip id and 5 as the helm model.
        const int count = 6;
        if (models == null && ModelAssetName.StartsWith("@")) {
            isHum = true;
            string[] szParams = ModelAssetName.Split(',');
            if (szParams.Length == count) {
                models = new int[count];
                for (int i = 0; i < count; i++) {
                    int.TryParse(szParams[i], out models[i]);
                }
            }
        }
        if (models != null && models.Length > index) {
            return models[index];
        }
        return 0;
    }



    /// <summary>
    /// Set to true by GetMonsterEquip as soon as the model name starts with "@", even if the part
    /// count is wrong.
    /// </summary>
    protected bool isHum = false;

    //==================UPDATA================//
    private ModelState mState = ModelState.None;
    /// <summary>
    /// Records whether the pending equipment load is the first build or an update; OnEquipModel
    /// finishes model creation only for Equip_First.
    /// </summary>
    private ERoleModeState roleModeState = ERoleModeState.Equip_First;

    /// <summary>
    /// Pool key for the player base body; DestroyMainModel returns objMainModel under this name
    /// when bDestroyMain is false.
    /// </summary>
    private string basemode = string.Empty;
    public uint ID;
    public ObjectType Type { get; set; }
    public int GraphicsID;
    public int changModelID;
    /// <summary>
    /// Action id passed through DataManager.GetActionHash and played at normalized time
    /// statueActionTime with animator speed 0.
    /// </summary>
    public int statueAction = 1297;
    public float statueActionTime = 0.5f;
    /// <summary>
    /// -1 means nothing is queued; ChangeModelByMsg stores the requested model and action here
    /// while a build is running and Update applies them once the state is Normal.
    /// </summary>
    private int next_change_id = -1;
    private int next_action_id = -1;

    //逻辑控制选边
    public bool forceRotation;
    /// <summary>
    /// Gates Update entirely: while false, no animation update, selection range check or queued
    /// model change runs.
    /// </summary>
    protected bool bActive;


    /// <summary>
    /// Type_UIRole adds a render-queue component to the model and weapon effect, Type_UIRole and
    /// Type_Diaoxiang place the model at zero height, and only Type_Normal players get a fly
    /// sprite.
    /// </summary>
    public ModelSpecialType specialType;
    /// <summary>
    /// 是否已经选中
    /// </summary>
    protected bool bSelected;

    /// <summary>
    /// Set to true when the model came from a GraphicsID, so DestroyMainModel destroys it rather
    /// than returning it to the player-body pool.
    /// </summary>
    private bool bDestroyMain;

    /// <summary>
    /// 是否需要去创建头，小怪需要根据地图是否显示而创建与否
    /// </summary>
    public bool HasHeadUI = false;
    public bool NeedHead = true;//用于解决采集物需要头但是不确定还需不需要显示名字的问题


    protected GameObject objMainModel = null;

    /// <summary>
    /// The "Temp" child found by _FindTran; it is shown while the model loads and hidden in
    /// AfterModelCreaete.
    /// </summary>
    private GameObject objTemp;

    /// <summary>
    /// The mount instance; while it is set, bind points, the main model parent and show/hide calls
    /// all go to it.
    /// </summary>
    private GameObject objRide;

    /// <summary>
    /// The weapon's "Point" child, kept in a field so the asynchronous OnWeaponEffect callback
    /// knows where to attach the loaded effect.
    /// </summary>
    private Transform wpn_tran;
    /// <summary>
    /// 坐骑id
    /// </summary>
    public uint myRideUseFashionID = 0;


    /// <summary>
    /// isOnRide needs this above 0 as well as rideState OnRide; it is also the model id TryLoadRide
    /// resolves to a pool name.
    /// </summary>
    protected int rideModelID;
    //坐骑头顶位置偏移量
    protected float RideNamePosY = 0f;
    public int RideStandActionID;
    public int RideRunActionID;
    protected RideState rideState;
    protected bool bAutoRide = false;
    /// <summary>
    /// Guards OnRideLoaded so a mount is attached once; Ride_Down clears it after destroying the
    /// mount.
    /// </summary>
    protected bool nowIsOnRide = false;//主要用在坐骑的鄙视
    public int RideRunSoundID;
    /// <summary>
    /// When set, OnRideLoaded keeps the loaded mount as objRide and starts the first equipment
    /// build instead of placing the mount itself.
    /// </summary>
    protected bool NeedCreateModelAfterRide = false;

    /// <summary>
    /// Stored by ChangeModelByMsg; a value above 0 lets InitMainComponent pass a player to the
    /// animator's TrySetAnimator.
    /// </summary>
    protected byte UseHumanAction = 0;
    /// <summary>
    /// Forwarded to the HUD head calls; above 0 it also makes SetMonsterHead show a monster's name
    /// regardless of bshow.
    /// </summary>
    protected uint bossCreateTime;

    /// <summary>
    /// Recomputed by SetNameHight and read again by ChangeRoleNameHigh, so the latter uses the
    /// height from the last SetNameHight call.
    /// </summary>
    private float NamePosYOffset = 0.2f;

    /// <summary>
    /// Pooled "HeadUI" node created by _CreateHeadUI and returned by BackHeadUI; the HUD fields
    /// below are its children and are cleared with it.
    /// </summary>
    protected GameObject uiHead = null;
    protected HUDText hurtText;
    protected HUDHead HUDInfo = null;
    protected HUDTalk HUDtalk = null;

    protected GameObject UpObj = null;
    protected Transform headModel = null;//NPC任务头顶显示的模型
    GameObject headModel_ = null;//NPC模型
    public Transform UpBillboard;
    /// <summary>
    /// For players the renderer that receives the combined equipment mesh; for monsters the
    /// "model01" renderer from SetMatSMR. The hurt flash and OnDestroy cleanup both work on it.
    /// </summary>
    protected SkinnedMeshRenderer my_msr;

    private FlySprite flySprite;

    /// <summary>
    /// Asset name resolved from GraphicsID; an "@" prefix switches to the player-body path and
    /// GetMonsterEquip parsing. DestroyMainModel empties it.
    /// </summary>
    protected string ModelAssetName = string.Empty;
    public BaseObject()
    {

    }

    #region 对象逻辑

    #region 伤害行为
    /// <summary>
    /// Maps an EBodyPart value to a stored bind transform, with EBIND_MIDDLE and EBIND_BODY both
    /// giving the chest. The weapon point is searched lazily when still empty, and any missing
    /// point or unknown value falls back to this object's root transform.
    /// </summary>
    public Transform GetBindPos(int bindType)
    {
        // Unity's overloaded equality makes a destroyed component compare equal to null, so this
        // returns null instead of touching a dead transform.
        if (null == this) return null;

        Transform tfBindPos = null;
        switch (bindType)
        {
            case (int)EBodyPart.EBIND_MIDDLE:
                tfBindPos = BindChest;
                break;
            case (int)EBodyPart.EBIND_HEAD:
                tfBindPos = BindUp;
                break;
            case (int)EBodyPart.EBIND_BODY:
                tfBindPos = BindChest;
                break;
            case (int)EBodyPart.EBIND_ROOT:
                tfBindPos = BindDown;
                break;
            case (int)EBodyPart.EBIND_HAND_L:
                tfBindPos = BindHandL != null ? BindHandL : transform;
                break;
            case (int)EBodyPart.EBIND_HAND_R:
                tfBindPos = BindHandR != null ? BindHandR : transform;
                break;
            case (int)EBodyPart.EBIND_WPN:
                // The weapon mesh may be attached after the model was built, so the search is
                // repeated on demand here.
                if (BindWeapon == null) { _FindWeaponBind(); }
                tfBindPos = BindWeapon != null ? BindWeapon : transform;
                break;
            case (int)EBodyPart.EBIND_HAND_L_EFFECT:
                tfBindPos = BindHandL_EFFECT != null ? BindHandL_EFFECT : transform;
                break;

            case (int)EBodyPart.EBIND_HAND_R_EFFECT:
                tfBindPos = BindHandR_EFFECT != null ? BindHandR_EFFECT : transform;
                break;

            default:
                tfBindPos = transform;
                break;
        }
        // Catches the Up, Chest and Down cases, which have no fallback of their own, so callers
        // get the root when those children were not found.
        if (tfBindPos == null)
        {
            tfBindPos = transform;
        }
        return tfBindPos;
    }
    /// <summary>
    /// Adjusts the BoxCollider, not a CharacterController. With fScale 2 the size is multiplied by
    /// 2 from its current value and the center is set to (0,2,0); with fScale 1 or less the
    /// collider is reset to center (0,1.2,0) and size (1,2.5,1). A customScale above 1 then
    /// multiplies both, so customScale 1.5 on the reset values gives center (0,1.8,0) and size
    /// (1.5,3.75,1.5).
    /// </summary>
    protected void SetCharacterController(float customScale = -1)
    {

        if (null == this || null == transform || null == gameObject) return;
        BoxCollider cc = GetComponent<BoxCollider>();
        if (null != cc)
        {
            if (fScale > 1)
            {
                cc.center *= fScale;
                cc.size *= fScale;
                cc.center = new Vector3(0, fScale, 0);
            }
            else
            {
                cc.center = new Vector3(0, 1.2f, 0);
                cc.size = new Vector3(1f, 2.5f, 1);
            }
            if (customScale > 1)
            {
                cc.center *= customScale;
                cc.size *= customScale;
            }
        }
    }

    /// <summary>
    /// Radii of 0.05 or less are ignored and the collider keeps its current radius.
    /// </summary>
    protected void SetCharacterControllerRadius(float radius)
    {
        if (null == this || null == transform || null == gameObject) return;
        CharacterController cc = GetComponent<CharacterController>();
        if (null != cc && radius > 0.05)
        {
            cc.radius = radius;
        }
    }
    #endregion
    #region 初始化
    public virtual void Init(uint id, ObjectType type)
    {
        ID = id;
        Type = type;
    }

    /// <summary>
    /// Yields once and then ends.
    /// </summary>
    protected IEnumerator DeathEffect()
    {
        yield return 1;
    }
    public void SetActive(bool b)
    {
        bActive = b;
    }
    public bool IsActive()
    {
        return bActive;
    }

    #endregion
    #region 模型资源
    /// <summary>
    /// 设置特殊的场景类型
    /// </summary>
    public void SetSpecialType(ModelSpecialType type)
    {
        specialType = type;
    }
    /// <summary>
    /// NPC、玩家的模型可变，而且战斗状态要先删除模型
    /// </summary>
    protected void SetPlayerMonsterModel()
    {
        // Skipped when there is no table model id or a build is already running; otherwise the
        // current model is released and a new one requested.
        if (GraphicsID != 0 && !IsModelState(ModelState.Creating))
        {
            DestroyMainModel();
            _CreateModel();

        }
    }

    /// <summary>
    /// Pooled player bodies go back to the pool under basemode, the name that loaded objMainModel.
    /// ModelAssetName is cleared afterwards. Models made
    /// from a GraphicsID set bDestroyMain and are destroyed instead.
    /// </summary>
    protected void DestroyMainModel()
    {
        if (!bDestroyMain)
        {
            PoolManager.Instance.BackPool(basemode, objMainModel);
        }
        else
        {
            GameObject.Destroy(objMainModel);
        }
        // State None is what lets bShowMainModel start a new build later.
        objMainModel = null;

        SetModelState(ModelState.None);
        // Clearing the name also resets the "@" check in GetMonsterEquip. The cached models array
        // is reset too, so a later "@" model is parsed again.
        ModelAssetName = string.Empty;
        models = null;
        // The animator points at the old model, so it is dropped here and fetched again when the
        // next model or mount finishes.
        animator = null;

    }

    void InitMainComponent()
    {
        // InitMainComponent runs from OnModelCraeteEnd after InitTransform, so the model already
        // sits in its final parent when bind points are searched.
        if (null == this) return;

        if (objMainModel != null)
        {

            // With a mount present, Up, Medium and Down are taken from the mount, so effects and
            // names follow the mount height.
            if (objRide != null)
            {
                InitBind(objRide);
            }
            else
            {
                InitBind();
            }

            animator = Helper.TryGetComponent<AnimationController>(gameObject);
            animator.Init(objMainModel, Type);

            //显示玩家的站立循环，玩家才能提前播放一个现作的点
            if (UseHumanAction > 0)
            {
                if (Type == ObjectType.NTYPE_PLAYER || Type == ObjectType.NTYPE_AI_PLAYER)
                {
                    animator.TrySetAnimator(this as Player);
                }
            }
            // Players use SetNameHight, which ends by calling ChangeRoleNameHigh; other types call
            // ChangeRoleNameHigh directly.
            if (Type != ObjectType.NTYPE_PLAYER && Type != ObjectType.NTYPE_AI_PLAYER)
            {
                ChangeRoleNameHigh();
            }
            else
            {
                SetNameHight();
            }
        }
    }

    protected void InitBind()
    {
        // Only children that exist overwrite a binding, so a missing child leaves the previous
        // value, for example one taken from a mount, in place.
        if (objMainModel != null)
        {
            if (objMainModel.transform.FindChild("Up") != null) { BindUp = objMainModel.transform.FindChild("Up"); }
            if (objMainModel.transform.FindChild("Medium") != null) { BindChest = objMainModel.transform.FindChild("Medium"); }
            if (objMainModel.transform.FindChild("Down") != null) { BindDown = objMainModel.transform.FindChild("Down"); }
        }
    }

    protected void InitBind(GameObject objModel)
    {
        // Same lookup as InitBind, run on the given object, used for the mount.
        if (objModel != null)
        {
            if (objModel.transform.FindChild("Up") != null) { BindUp = objModel.transform.FindChild("Up"); }
            if (objModel.transform.FindChild("Medium") != null) { BindChest = objModel.transform.FindChild("Medium"); }
            if (objModel.transform.FindChild("Down") != null) { BindDown = objModel.transform.FindChild("Down"); }
        }
    }

    protected virtual void Update()
    {
        // Order matters: animation first, then the selection range check, and last any model
        // change parked while a build was running, applied only once the state is Normal.
        if (!bActive) { return; }
        UpdateAnimaton();
        if (bSelected)
        {
            UpdateSelectState();
        }
        if (next_change_id >= 0 && IsModelState(ModelState.Normal))
        {
            UpdateGraphicsModel(next_change_id, next_action_id);
            next_change_id = -1;
            next_action_id = -1;
        }
    }

    protected virtual void UpdateAnimaton()
    {

    }


    void UpdateSelectState()
    {
        // Runs every fifth frame and only while a main player exists. Height is ignored: main
        // player at (0,0,0) and this object at (9,5,9) gives a horizontal distance of about 12.73,
        // above 12, so the selection is dropped and the UI told to cancel it.
        if (Time.frameCount % 5 == 0 && null != UnitySingleton<PlayerManager>.Instance.MainPlayer)
        {
            Vector2 a = new Vector2(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition().x, UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition().z);
            Vector2 b = new Vector2(transform.position.x, transform.position.z);
            if (Vector2.Distance(a, b) > 12)
            {
                bSelected = false;
                UnitySingleton<UIManager>.Instance.CancelSelectObject();
            }
        }
    }
    public void SetSelected(bool bSelect)
    {
        bSelected = bSelect;
    }
    public bool IsModelState(ModelState state)
    {
        return mState == state;
    }
    public void SetModelState(ModelState state)
    {
        mState = state;
    }
    /// <summary>
    /// 主体模型创建
    /// </summary>
    public virtual void CreateModel()
    {
        _CreateModel();
    }

    private void _FindTran()
    {
        // Expects a child named "Temp" under this object; it serves as the placeholder shown until
        // AfterModelCreaete hides it.
        objTemp = transform.FindChild("Temp").gameObject;
        objTemp.SetActive(true);
    }
    public void _CreateModel()
    {
        // Re-entry guard: a second call while a load is in flight is ignored; the state only
        // returns to Normal in OnModelCraeteEnd or to None in DestroyMainModel.
        if (IsModelState(ModelState.Creating))
        {
            return;
        }
        SetModelState(ModelState.Creating);

        _FindTran();

        // A positive GraphicsID means a table model; otherwise the body is built from the Player's
        // gender and occupation.
        if (GraphicsID > 0)
        {
            bDestroyMain = true;
            ModelAssetName = UnitySingleton<DataManager>.Instance.GetModelName(GraphicsID);

            // With no name for the id, the error is logged and nothing is requested.
            if (string.IsNullOrEmpty(ModelAssetName))
            {
                if (LOG.LogError)
                {
                    Debug.LogError("Not Found Modle By ID：" + GraphicsID);
                }
                return;
            }

            //怪物扮演的是玩家
            if (ModelAssetName.StartsWith("@"))
            {
                // Parameters 1 and 2 of the "@" string stand in for gender and occupation, and the
                // player-body path continues in OnBaseModel.
                CreatePlayerModel(GetMonsterEquip(1), GetMonsterEquip(2));
            }
            else
            {
                // Loaded asynchronously; creation continues in OnModelLoadEnd.
                UnitySingleton<PoolManager>.Instance.TryGetPoolObjct(ModelAssetName,
                    AssetType.Model, new OnLoadPool(OnModelLoadEnd), true);
            }

        }
        else
        {
            // Monsters, summons and buildings have no fallback body, so without a GraphicsID they
            // get no model.
            if (Type == ObjectType.NTYPE_MONSTER || Type == ObjectType.TYPE_SUMMON || Type == ObjectType.NTYPE_BUILD)
            {
                if (LOG.LogError)
                {
                    Debug.LogError("This Monster Not Have Model");
                }
                return;
            }
            if (Type == ObjectType.NTYPE_PLAYER || Type == ObjectType.NTYPE_AI_PLAYER)
            {
                CreatePlayerModel(((Player)this).byGender, ((Player)this).byOccupation);
            }
        }
    }

    private void CreatePlayerModel(int gender, int occ)
    {
        // An empty character name stops here and no load is requested.
        basemode = UnitySingleton<DataManager>.Instance.GetChaName(gender, occ);
        if (!string.IsNullOrEmpty(basemode))
        {
            UnitySingleton<PoolManager>.Instance.TryGetPoolObjct(basemode, AssetType.Model,
                new OnLoadPool(OnBaseModel), false);
        }
    }

    public void UpdateEquip() {
        // Rebuilds the combined mesh from the current show equipment; CreateEquip drops the
        // request unless the model is in the Normal state.
        CreateEquip(((Player)this).GetShowEquip(), ERoleModeState.Equip_Update);
    }
    private void OnBaseModel(Pool pool)
    {
        // The object may have been destroyed while the pool was loading, so the callback bails out
        // before touching anything.
        if (null == this || null == transform || null == gameObject) return;
        if (pool != null)
        {
            objMainModel = pool.GetObject();
        }
        // 加载完成需要卸载组合的AB包
        AssetBundleManager.UnloadAssetBundle(Helper.GetAssetBundleName(AssetType.Model, basemode));


        // Players load their mount first and then start the first equipment build; monsters only
        // build equipment when their name is an "@" string.
        if (this is Player)
        {
            TryLoadRide();

            CreateEquip(((Player)this).GetShowEquip(), ERoleModeState.Equip_First);
        }
        else if (this is Monster)
        {
            OnMonsterEquip();
        }
    }

    private void OnMonsterEquip()
    {
        // Non-"@" monsters get no equipment here and so never reach OnModelCraeteEnd through this
        // path.
        if (ModelAssetName.StartsWith("@")) {
            EquipInfo equip = new EquipInfo(GetMonsterEquip(4));
            if (GetMonsterEquip(2) == 3) {//叶闪非表演翅膀，需要加一个饰部的翅膀
                equip.TrySetOtherModel(EQUIP_POS.EPOS_EARRING2, 599);
            }
            equip.TrySetOtherModel(EQUIP_POS.EPOS_HELM, GetMonsterEquip(5));
            CreateEquip(equip, ERoleModeState.Equip_First);
        }
    }

    private void OnEquipModel(List<EquipInfo> equips)
    {

        if (null == this) return;
        // Players that have taken a table model (GraphicsID above 0) skip the mesh merge but still
        // go through the completion step below.
        bool show_base = true;
        if (this is Player)
        {
            show_base = GraphicsID <= 0;
        }
        if (objMainModel != null)
        {
            if (show_base)
            {
                bool ok = false;
                my_msr = Helper.TryGetComponent<SkinnedMeshRenderer>(objMainModel, out ok);

                // When the helper reports ok as false, the renderer's existing mesh and materials
                // are destroyed before the rebuild.
                if (!ok)
                {
                    ClearSkinnedMeshRenderer(my_msr);
                }

                // Includes inactive children so bones under hidden parts can still be matched by
                // name.
                Transform[] allChildren = objMainModel.GetComponentsInChildren<Transform>(true);
                if (my_msr != null)
                {
                    // A fresh mesh per build; ClearSkinnedMeshRenderer destroys it later together
                    // with the cloned materials.
                    my_msr.sharedMesh = new Mesh();
                    List<CombineInstance> combine = new List<CombineInstance>();
                    CombineInstance ci;
                    List<Transform> transformList = new List<Transform>();
                    List<Material> materialList = new List<Material>();

                    for (int i = 0; i < equips.Count; ++i)
                    {
                        // Pieces whose asset failed to load are logged and skipped, so the merged
                        // mesh just lacks that piece.
                        if (equips[i].eAsset == null)
                        {
                            if (LOG.LogError)
                            {
                                Debug.LogError("equip is null:" + equips[i].modeName);
                            }
                            continue;
                        }
                        ci = new CombineInstance();
                        ci.mesh = equips[i].eAsset.mesh;
                        ci.subMeshIndex = 0;
                        combine.Add(ci);
                        ci.mesh = null;

                        // Each bone name picks the first child transform with that name; a name
                        // with no match adds nothing to the bone list.
                        for (int j = 0; j < equips[i].eAsset.bones.Length; j++)
                        {
                            for (int k = 0; k < allChildren.Length; k++)
                            {
                                if (allChildren[k].name != equips[i].eAsset.bones[j]) continue;
                                transformList.Add(allChildren[k]);
                                break;
                            }
                        }
                        if (equips[i].eAsset.mat != null)
                        {
                            // Each equipment material is cloned and named after the piece's
                            // mode_id, so changes to it leave the shared asset untouched.
                            Material mat = new Material(equips[i].eAsset.mat);
                            mat.name = equips[i].mode_id.ToString();
                            materialList.Add(mat);
                            mat = null;
                        }


                    }

                    // mergeSubMeshes false keeps one submesh per piece, matched to the materials
                    // in list order, and useMatrices false keeps the vertices as stored in the
                    // source meshes.
                    my_msr.sharedMesh.CombineMeshes(combine.ToArray(), false, false);
                    my_msr.materials = materialList.ToArray();
                    my_msr.bones = transformList.ToArray();
                    my_msr.receiveShadows = false;
                    my_msr.useLightProbes = true;

                    // Players refresh equipment light effects with isNew true once the new
                    // materials exist.
                    if (this is Player) UpdateEquipEffect(false, true);
                }
            }
        }


        // Only the first build completes creation; an Equip_Update build stops after replacing the
        // mesh.
        if (roleModeState == ERoleModeState.Equip_First)
        {
            OnModelCraeteEnd();
        }
        else if (roleModeState == ERoleModeState.Equip_Update)
        {

        }
    }

    // 清除SMR
    void OnDestroy()
    {
        // 玩家装备是deepcopy 需要及时删除
        if (Type == ObjectType.NTYPE_PLAYER || Type == ObjectType.NTYPE_AI_PLAYER)
        {
            // For players the merged mesh and cloned materials are destroyed together with the
            // renderer component.
            ClearSkinnedMeshRenderer(my_msr, true);
        }
    }

    /// <summary>
    /// 把SMR析构调用起来 
    /// 
    /// 由于每次都是动态生成SMR 并且使用全新的 material 因此需要自行删除
    /// </summary>
    /// <param name="smr"></param>
    void ClearSkinnedMeshRenderer(SkinnedMeshRenderer smr, bool setNull = false)
    {
        // Any exception raised while destroying is swallowed, so a half-cleared renderer is not
        // reported.
        try
        {
            if (smr != null)
            {
                GameObject.Destroy(smr.sharedMesh);
                GameObject.Destroy(smr.sharedMaterial);
                for (int i = 0; i < smr.sharedMaterials.Length; i++)
                {
                    GameObject.Destroy(smr.sharedMaterials[i]);
                    smr.sharedMaterials[i] = null;
                }
                if (setNull)
                {
                    GameObject.Destroy(smr);
                    smr = null;
                }
            }
        }
        catch
        { }
    }
    private void CreateEquip(EquipInfo equip_asset, ERoleModeState mState)
    {
        // Updates are accepted only once a model is Normal; a first build is always started.
        if (mState == ERoleModeState.Equip_Update && !IsModelState(ModelState.Normal))
        {
            return;
        }
        // Stored before the load starts, because OnEquipModel reads it when the coroutine calls
        // back.
        roleModeState = mState;
        //创建部件
        UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadEquip(equip_asset, new LoadedHanderEquip(OnEquipModel)));
    }
    #endregion
    #region 装备模型
    /// <summary>
    /// 主模型如果有贴附光，则创建
    /// </summary>
    protected void SetEffectEquip(ref Material mat, ref EffectEquipInfo eei, bool isGray)
    {
        // isGray takes priority: the material gets the "GRAY" key and the rim and light settings
        // are skipped.
        if (eei == null || mat == null) return;
        string matKey = string.Empty;
        if (isGray)
        {
            matKey = "GRAY";
            Helper.SetMatKey(ref mat, matKey);
            return;
        }
        // Any rim power outside the small band around zero turns rim on; 0.5 sets the colour and
        // power and the key "RIM".
        if (eei.power_rim < -0.0001f || eei.power_rim > 0.00001f)
        {
            mat.SetColor("_RimColor", eei.color_rim);
            mat.SetFloat("_RimPower", eei.power_rim);
            //设置特殊子材质用于决定不同功能
            matKey = "RIM";
        }

        // A light texture is used only if its name is present in DataManager.effectEquipTexture.
        // Rim plus light gives "RIM_LIGHT", light alone "LIGHT", and with neither an empty key is
        // passed to SetMatKey.
        if (!string.IsNullOrEmpty(eei.image_light) && DataManager.effectEquipTexture.ContainsKey(eei.image_light))
        {
            mat.SetTexture("_TexLight", DataManager.effectEquipTexture[eei.image_light]);
            mat.SetFloat("_LightSpeed", eei.power_light);
            if (matKey != string.Empty)
            {
                matKey = "RIM_LIGHT";
            }
            else
            {
                matKey = "LIGHT";
            }
        }
        Helper.SetMatKey(ref mat, matKey);

    }
    /// <summary>
    /// 更新装备光效
    /// </summary>
    protected virtual void UpdateEquipEffect(bool isWeapon = false, bool isNew = false)
    {

    }
    /// <summary>
    /// 武器贴附光光，创建
    /// </summary>
    protected void SetWeaponEffect(GameObject wpn, ref EffectEquipInfo eei)
    {
        // Old effect children under the weapon's "Point" are destroyed first. Unity's Destroy
        // takes effect at the end of the frame, so counting children by index while destroying is
        // stable within this loop.
        if (wpn != null)
        {
            wpn_tran = wpn.transform.FindChild("Point");
            if (wpn_tran != null)
            {
                for (int i = 0; i < wpn_tran.childCount; i++)
                {
                    Destroy(wpn_tran.GetChild(i).gameObject);
                }
                if (!string.IsNullOrEmpty(eei.str_effect))
                {
                    // The new effect loads asynchronously and is attached in OnWeaponEffect.
                    UnitySingleton<PoolManager>.Instance.TryGetPoolObjct(eei.str_effect, AssetType.Model, new OnLoadPool(OnWeaponEffect), true);
                }
            }
            MeshRenderer mr = wpn.GetComponentInChildren<MeshRenderer>();
            if (mr != null)
            {
                // The weapon material is cloned before effect keys are set, so the shared asset
                // stays unchanged.
                Material mat = new Material(mr.sharedMaterial);
                SetEffectEquip(ref mat, ref eei, isStatue);
                mr.sharedMaterial = mat;
            }
        }
    }

    private void OnWeaponEffect(Pool pool)
    {
        if (null == this || null == transform || null == gameObject) return;
        // Attaches to wpn_tran as it is when the load returns, so if another weapon was set
        // meanwhile the effect goes under the newer "Point".
        if (pool != null && wpn_tran != null)
        {
            GameObject wpn_effect = pool.GetObject();
            if (specialType == ModelSpecialType.Type_UIRole)
            {
                SZUIRenderQueueToWidget script = wpn_effect.AddComponent<SZUIRenderQueueToWidget>();
                script.CHangeWIthNew();
            }
            // Parented and reset to the point's origin with unit scale before being shown.
            wpn_effect.transform.parent = wpn_tran;
            wpn_effect.transform.localPosition = Vector3.zero;
            wpn_effect.transform.localRotation = Quaternion.identity;
            wpn_effect.transform.localScale = Vector3.one;
            wpn_effect.SetActive(true);
            wpn_effect = null;
        }
    }
    #endregion
    #region 坐骑
    public bool isOnRide
    {
        get
        {
            // Both conditions are required: state OnRide with a mount id of 0 counts as not
            // riding.
            return rideState == RideState.OnRide && rideModelID > 0;
        }
    }

    public int RideModelID { get { return rideModelID; } }

    protected void TryLoadRide()
    {
        if (isOnRide )
        {
            // Casts to Player, so it only applies to players; the mount loads only when the player
            // manager marks this ID for showing or the player has ShowInManager set.
            bool isShowRideInManager = UnitySingleton<PlayerManager>.Instance.NeedShow(this.ID) || ((Player)this).ShowInManager;
            if (isShowRideInManager)
            {
                PoolManager.Instance.TryGetPoolObjct(UnitySingleton<DataManager>.Instance.GetModelName(rideModelID), AssetType.Model, new OnLoadPool(OnRideLoaded), true);
                SetNameHight();
            }
        }
    }
    public void Ride_Up()
    {
        TryLoadRide();
    }

    public RideState GetRideState()
    {
        return rideState;
    }
    public void Ride_Down()
    {
        // Moves the main model back under the root; isRide true keeps InitTransform from logging
        // when no model exists yet.
        InitTransform(true);
        if (objRide != null)
        {
            // Bind points are taken from the main model again before the mount is destroyed.
            InitBind();

            if (((Player)this).isMain)
            {
                ((Player)this).CheckShadowShow(null);
                ((Player)this).ReShowEffect();
            }

            UnityEngine.GameObject.Destroy(objRide);
            nowIsOnRide = false;
        }

        // Keeps a player on the "HidePlayer" layer hidden after dismounting.
        if (gameObject.layer == LayerMask.NameToLayer("HidePlayer"))
        {
            bShowMainModel(false);
        }

        // In fight state the weapon is moved back to its fight position now that the mount is
        // gone.
        if (((Player)this).RState == RoleState.STATE_FIGHT)
        {
            ((Player)this).SetWeaponPos(RoleState.STATE_FIGHT);
        }
        SetNameHight();

        (this as Player).ReloadDevilSealedEffect();
    }
    public void OnRideLoaded(Pool pool)
    {
        // Ignored when destroyed, transformed into a table model, or no longer riding, and ignored
        // if a mount is already attached.
        if (null == this || null == transform || null == gameObject) return;

        if ( GraphicsID != 0 
            || rideState == RideState.NoRide )
        {
            return;
        }
        if (nowIsOnRide) { return; }
        nowIsOnRide = true;
        if (pool != null)
        {
            GameObject objM = pool.GetObject();

            // Placed under the root at the same -0.12 height used for a ground model, scaled by
            // fScale.
            objM.transform.parent = transform;
            objM.transform.name = "RidePos";
            objM.transform.localScale = Vector3.one * fScale;
            objM.transform.localPosition = new Vector3(0, -0.12f, 0);
            objM.transform.localRotation = Quaternion.identity;

            //坐骑的动作还得等到不跟随后才能赋值
            animator = Helper.TryGetComponent<AnimationController>(gameObject);
            animator.InitRide(objM);

            // The "Ride" child becomes BindRide, where InitTransform parents the main model.
            Helper.MyFindChild(objM.transform, "Ride", out BindRide);

            SkinnedMeshRenderer sr_model = null;
            // Path used when the body is still missing: the mount is kept and the first equipment
            // build starts, which ends in InitTransform parenting the new body onto BindRide.
            if (NeedCreateModelAfterRide)
            {
                objRide = objM;
                if (objRide != null)
                {
                    // This path searches the mount's children for the renderer, while the path
                    // below only checks the mount root.
                    sr_model = objRide.GetComponentInChildren<SkinnedMeshRenderer>(true);
                }

                if (sr_model != null)
                {
                    // Only the main player's mount casts shadows.
                    if (((Player)this).IsMain)
                    {
                        sr_model.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
                    }
                    else
                    {
                        sr_model.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                    }
                }
                NeedCreateModelAfterRide = false;
                CreateEquip((this as Player).GetShowEquip(), ERoleModeState.Equip_First);
                return;
            }

            // Any previous mount instance is destroyed before the new one takes its place.
            if (objRide != null)
            {
                GameObject.Destroy(objRide);
            }
            objRide = objM;

            if (objRide != null)
            {
                sr_model = objRide.GetComponent<SkinnedMeshRenderer>();
            }


            if (sr_model != null)
            {
                if (((Player)this).IsMain)
                {
                    sr_model.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
                }
                else
                {
                    sr_model.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                }
            }
            objRide.SetActive(true);
            // InitTransform with isRide true moves the main model onto BindRide, and InitBind then
            // takes Up, Medium and Down from the mount.
            InitTransform(true);
            InitBind(objRide);

            // For the main player the shadow is re-anchored on the mount's Down point and effect
            // 2017 is played on the root binding.
            if (((Player)this).isMain && objRide != null)
            {
                ((Player)this).CheckShadowShow(BindDown);
                ((Player)this).ReShowEffect();

                UnitySingleton<EffectManager>.Instance.PlaySimpleOnRole(2017, (Role)this, (int)EBodyPart.EBIND_ROOT, 2f);
            }
            if (gameObject.layer == LayerMask.NameToLayer("HidePlayer"))
            {
                bShowMainModel(false);
            }

            if (Type == ObjectType.NTYPE_PLAYER) (this as Player).ReloadDevilSealedEffect();
        }
        else
        {
            if (LOG.LogError)
            {
                Debug.LogError("坐骑模型错误 ！");
            }
        }
    }
    #endregion 坐骑
    /// <summary>
    /// 外观模型创建
    /// </summary>
    public void OnModelLoadEnd(Pool pool)
    {
        // Completes a GraphicsID model; with a null pool objMainModel keeps its previous value and
        // completion still runs.
        if (null == this || null == transform || null == gameObject) return;
        if (pool != null)
        {
            objMainModel = pool.GetObject();
        }
        OnModelCraeteEnd();
    }
    private void OnModelCraeteEnd()
    {
        // The model must be parented first so InitMainComponent and _FindWeaponBind search the
        // final hierarchy.
        InitTransform();//父子关系，初始化位置，朝向，缩放值
        InitMainComponent();//骨骼绑定点初始化，动画控制器等
        // From here Update may apply a queued model change and CreateEquip accepts updates.
        SetModelState(ModelState.Normal);
        _FindWeaponBind();
        AfterModelCreaete();
        SetUIRender();
    }
    private void SetUIRender()
    {
        // Only UI-role objects get the render-queue component, with an offset of 1.
        if (specialType == ModelSpecialType.Type_UIRole)
        {
            SZUIRenderQueueToWidget script = gameObject.AddComponent<SZUIRenderQueueToWidget>();
            script.renderoffset = 1;
            script.CHangeWIthNew();
        }
    }
    /// <summary>
    /// isRide判断是否是坐骑初始化
    ///坐骑在载入成功后，会再次调用
    /// </summary>
    /// <param name="isRide"></param>
    private void InitTransform(bool isRide = false)
    {
        // When riding with a mount and its "Ride" point, the model sits at that point's origin;
        // otherwise it sits under the root at -0.12 height, or at zero for UI roles and
        // Type_Diaoxiang. It is renamed "ModelPos", scaled by fScale, the default action is played
        // for roles, and monsters pick up their renderer.
        if (null == this) return;
        if (objMainModel == null)
        {
            if (LOG.LogError && !isRide)
            {
                Debug.LogError(DisName + "objMainModel is null.");
            }
            return;
        }
        if (isOnRide && objRide != null && BindRide != null)
        {
            objMainModel.transform.parent = BindRide;
            objMainModel.transform.localPosition = Vector3.zero;
        }
        else
        {
            objMainModel.transform.parent = transform;
            if (specialType == ModelSpecialType.Type_UIRole || specialType == ModelSpecialType.Type_Diaoxiang)
            {
                objMainModel.transform.localPosition = Vector3.zero;
            }
            else
            {
                objMainModel.transform.localPosition = new Vector3(0, -0.12f, 0);
            }
        }
        objMainModel.name = "ModelPos";

        objMainModel.transform.localScale = Vector3.one * fScale;
        objMainModel.transform.localRotation = Quaternion.identity;

        if (this is Role)
        {
            ((Role)this).PlayDefault(true);
        }
        SetMatSMR();
    }

    public virtual void AfterModelCreaete()
    {
        // Skipped if the object or its model no longer exists.
        if (null == this || null == transform || null == objMainModel) return;

        // The placeholder is hidden and the real model (and mount) shown.
        objTemp.SetActive(false);
        objMainModel.SetActive(true);
        if (objRide != null) { objRide.SetActive(true); }

        if (Type == ObjectType.NTYPE_MONSTER)
        {
            // The carriage effect plays only on the monster whose ID equals the main player's
            // non-zero CarriageID, and not on chariot-type monsters.
            if (((Monster)this).m_MonsterType != (uint)EMonsterType.EMONSTERTYPE_CHARIOT &&
                UnitySingleton<PlayerManager>.Instance.MainPlayer != null && UnitySingleton<PlayerManager>.Instance.MainPlayer.CarriageID != 0
                && UnitySingleton<PlayerManager>.Instance.MainPlayer.CarriageID == this.ID)
            {
                UnitySingleton<EffectManager>.Instance.PlaySimpleOnRole(2018, (Role)this, (int)EBodyPart.EBIND_ROOT, -1f, true,1,true);
            }
        }


        SetFlySpriteShow(true);

        // The object ends up inactive only when startScript is true and cHide is true; any other
        // pair leaves it active.
        transform.gameObject.SetActive((!MyScriptController.startScript || !cHide));

        _DoBorn();

        // forceRotation applies cRotation even when it is identity; both are then reset so later
        // rebuilds do not repeat it.
        if (!cRotation.Equals(Quaternion.identity) || forceRotation)
        {
            transform.localRotation = cRotation;
            cRotation = Quaternion.identity;
            forceRotation = false;
        }
        DoStatue();

        // changModelID holds the action id stored by UpdateGraphicsModel; it is played once on the
        // new model and then cleared.
        if (changModelID != 0)
        {
            if (this is Role)
            {
                (this as Role).PlayAction(changModelID, true);
            }
            changModelID = 0;
        }
    }
    protected virtual void _DoBorn()
    {

    }
    public void SetBornState(byte bBorn)
    {
        BornState = bBorn;
    }
    void DoStatue()
    {

        // The statue pose is the statueAction clip frozen at statueActionTime, for example at the
        // 0.5 point with speed 0.
        if (isStatue)
        {
            Animator anr = objMainModel.GetComponent<Animator>();
            if (anr != null)
            {
                anr.speed = 0;
                anr.Play(DataManager.GetActionHash(statueAction), 0, statueActionTime);
            }
        }
    }
  
    /// <summary>
    /// 通用
    /// 玩家 供武器光效. 
    /// 怪物 供技能增益. 
    /// 更换装备 更换模型.
    /// 变换形态 更换模型.
    /// 其中玩家更换武器可能需要做光效.
    /// 怪物可能需要更换形态.
    /// 另外 客户端需要处理一些怪物更换模型的特殊情况 
    /// </summary>
    private void _FindWeaponBind()
    {
        // Hand points are searched at fixed Bip01 paths; on a model that lacks them both effect
        // points become null.
        if (this != null && objMainModel != null)
        {
            BindHandL_EFFECT = objMainModel.transform.Find("BodyRig/Bip01/Bip01_Pelvis/Bip01_Spine/Bip01_Spine1/Bip01_Neck/Bip01_L_Clavicle/Bip01_L_UpperArm/Bip01_L_Forearm/Bip01_L_Hand");
            BindHandR_EFFECT = objMainModel.transform.Find("BodyRig/Bip01/Bip01_Pelvis/Bip01_Spine/Bip01_Spine1/Bip01_Neck/Bip01_R_Clavicle/Bip01_R_UpperArm/Bip01_R_Forearm/Bip01_R_Hand");
        }

        // Weapon_L and Weapon_R are only looked up when both hands exist, so on a model without
        // them the previous weapon hand points are kept.
        if (BindHandL_EFFECT != null && BindHandR_EFFECT != null)
        {
            BindHandL = BindHandL_EFFECT.FindChild("Weapon_L");
            BindHandR = BindHandR_EFFECT.FindChild("Weapon_R");
        }

        // The left hand's "MyWeapon/effect" is preferred, with the right hand used only when the
        // left has none.
        if (BindHandL != null && BindHandL.childCount > 0
            && BindHandL.FindChild("MyWeapon/effect") != null)
        {
            BindWeapon = BindHandL.FindChild("MyWeapon/effect");
        }
        else if (BindHandR != null && BindHandR.childCount > 0
            && BindHandR.FindChild("MyWeapon/effect") != null)
        {
            BindWeapon = BindHandR.FindChild("MyWeapon/effect");
        }
    }
    public void bShowMainModel(bool bshow)
    {
        // While riding only the mount is toggled; the main model, parented under the mount,
        // follows it.
        if (rideState == RideState.OnRide)
        {
            if (objRide != null)
            {
                objRide.SetActive(bshow);
            }
        }
        else
        {
            // With a model present the state must not be None to be toggled.
            if (objMainModel != null && !IsModelState(ModelState.None))
            {
                objMainModel.SetActive(bshow);
            }
            else
            {
                // Showing with no model and no running build starts a new build; returning here
                // leaves the fly sprite to AfterModelCreaete.
                if (bshow && null == objMainModel && !IsModelState(ModelState.Creating))
                {
                    CreateModel();
                    return;
                }
            }
        }
        SetFlySpriteShow(bshow);
    }

    #region 外观模型变更
    /// <summary>
    /// 收到协议 改变模型
    /// </summary>
    /// <param name="modelid"></param>
    public void ChangeModelByMsg(int modelid, int actionID, byte useHumanAction = 0)
    {
        // The message is applied at once unless a build is running.
        m_fPosX = transform.position.x;
        m_fPosZ = transform.position.z;

        UseHumanAction = useHumanAction;

        if (!IsModelState(ModelState.Creating))
        {
            UpdateGraphicsModel(modelid, actionID);
        }
        else
        {
            // Only the last message survives: ids 5 then 7 arriving during a build leave 7, which
            // Update applies once the state is Normal.
            next_change_id = modelid;
            next_action_id = actionID;
            if (LOG.LogError)
            {
                Debug.LogError("原来的模型还在创建中：" + name);
            }
        }
    }
    /// <summary>
    /// 更换外观模型
    /// </summary>
    /// <param name="modelID"></param>
    private void UpdateGraphicsModel(int modelID, int actionID)
    {
        // The current rotation is saved so AfterModelCreaete restores it, and the action id is
        // replayed on the new model.
        GraphicsID = modelID;
        changModelID = actionID;
        cRotation = transform.rotation;

        if (GraphicsID != 0)
        {
            // A non-zero id rebuilds through SetPlayerMonsterModel, which does nothing while a
            // build runs; 0 drops the table model and rebuilds the default body.
            SetPlayerMonsterModel();
        }
        else
        {
            DestroyMainModel();
            _CreateModel();
        }
    }
    #endregion 外观模型变更
    /// <summary>
    /// 在暗雷出现之前 先删除
    /// </summary>
    public void DelModelInHide()
    {
        // The model is destroyed rather than pooled and the reference is kept; a destroyed object
        // compares equal to null in Unity, so bShowMainModel will start a new build.
        if (objMainModel != null)
        {
            GameObject.DestroyObject(objMainModel);
            SetModelState(ModelState.None);
        }
    }

    /// <summary>
    /// 延时0.2秒
    /// </summary>
    /// <param name="modelid"></param>
    /// <param name="bhum"></param>
    /// <returns></returns>
    IEnumerator _TempVideo(int modelid, bool bhum)
    {
        // Only waits 0.2 seconds; its arguments are not read.
        yield return new WaitForSeconds(0.2f);
    }
    #endregion 对象逻辑
    #region UI
    public void CreateHeadUI()
    {
        // Skipped when NeedHead is false and for summons and pets.
        if (!NeedHead) return;
        //暂时屏蔽召唤物和宠物的头顶显示
        if (Type == ObjectType.TYPE_SUMMON || Type == ObjectType.NTYPE_PET)
        {
            return;
        }
        _CreateHeadUI();
        SetHeadShow(true);
    }

    /// <summary>
    /// 处理怪物隐藏重显之后  需要根据可视化地图界面决定名字显示  其他均不需要
    /// </summary>
    /// <param name="bForce"></param>
    private void SetHeadShow(bool bForce)
    {
        // Monsters go through SetMonsterHead using the table entry for OrgName; other types show
        // the HUD directly, and GraphicsID 131 or HasHeadUI false hides it.
        if (null == HUDInfo) return;
        if (HasHeadUI && GraphicsID != 131)
        {
            if (Type == ObjectType.NTYPE_MONSTER)
            {
                SetMonsterHead(UnitySingleton<DataManager>.Instance.GetMonster(this.OrgName));
            }
            else
            {
                HUDInfo.Show(Type, ID, bForce);
            }
        }
        else
        {
            HUDInfo.Hide();
        }
    }

    /// <summary>
    /// 隐藏时候回收血条节点
    /// </summary>
    protected void BackHeadUI()
    {
        // Returns the node to the "HeadUI" pool and clears every HUD reference, so later HUD calls
        // that check HUDInfo become no-ops; the quest icon model is destroyed since it is not
        // pooled.
        if (uiHead != null)
        {
            HUDtalk.Hide();
            // 回池
            PoolManager.Instance.BackPool("HeadUI", uiHead);

            uiHead = null;
            hurtText = null;
            if (HUDInfo != null)
            {
                HUDInfo.Clear();
            }
            HUDInfo = null;
            HUDtalk = null;

            UpObj = null;
            headModel = null;
            if (headModel_ != null)
            {
                GameObject.Destroy(headModel_);
            }
            UpBillboard = null;
        }
    }
    /// <summary>
    /// 实际血条创建方法
    /// </summary>
    public void _CreateHeadUI()
    {
        // Takes a node from the "HeadUI" pool and places it one unit above the root under the name
        // "Bind"; a null node stops here.
        if (!NeedHead) return;
        uiHead = PoolManager.Instance.GetPool("HeadUI").GetObject();

        if (uiHead == null) return;

        uiHead.transform.parent = transform;
        uiHead.transform.localPosition = new Vector3(0.0f, 1.0f, 0.0f);
        uiHead.name = "Bind";
        uiHead.SetActive(true);

        // Set before InitHeadInfo because SetNameHight and SetMonsterHead both check it.
        HasHeadUI = true;

        InitHeadInfo(uiHead.transform);
        if (Type == ObjectType.NTYPE_PLAYER || Type == ObjectType.NTYPE_AI_PLAYER)
        {
            // Players are also counted with the player manager.
            UnitySingleton<PlayerManager>.Instance.AddHeadUI();
        }
    }

    public void UpdateNameColor(string name, int type)
    {
    }

    public void SetNameColor(Player player)
    {

    }
    /// <summary>
    /// 头顶血条节点初始化开始时候
    /// 直接赋予名字 
    /// </summary>
    public void InitHeadInfo(Transform head)
    {
        // Expects the children Up/HeadModel and Up/Billboard, and under the billboard HUDText,
        // HUDHead and HUDTalk.
        if (!NeedHead) return;
        this.headModel = head.Find("Up/HeadModel");

        this.UpBillboard = head.Find("Up/Billboard");
        this.UpObj = head.FindChild("Up").gameObject;
        this.hurtText = UpBillboard.FindChild("HUDText").GetComponent<HUDText>();
        this.HUDInfo = UpBillboard.FindChild("HUDHead").GetComponent<HUDHead>();
        this.HUDtalk = UpBillboard.FindChild("HUDTalk").GetComponent<HUDTalk>();
        HUDInfo.InitCompent();
        if (this.Type == ObjectType.NTYPE_PLAYER || this.Type == ObjectType.NTYPE_AI_PLAYER)
        {
            string szSpritName1 = string.Empty;
            RoleTitleInfo info = UnitySingleton<DataManager>.Instance.GetRoleTitleByID((int)((Player)this).ShowTitleID);
            if (info != null)
            {
                // A non-empty SpiritName is used as the title sprite; otherwise a colour string is
                // built from the title's name index and quality.
                szSpritName1 = (info.SpiritName != string.Empty) ? info.SpiritName : MyColor.GetColor(info.NameIndex, (EMyColor)info.Quality);
            }

            string szSpritName2 = string.Empty;
            string szSpritName3 = MySingleton<Helper>.Instance.GetPKIcon(((Player)this).eAttackModel);

            // An expired VIP time gives level 0: VipTime 1000 with server time 1200 yields 0,
            // otherwise the level comes from m_Vip.
            int vipLevel = ((Player)(object)this).m_VipTime <= Global.ServerTimeForSecond ? 0 : UnitySingleton<DataManager>.Instance.GetVipLevel(((Player)this).m_Vip);


            HUDInfo.thisTradeID = UnitySingleton<TradeManager>.Instance.GetPlayerTradeID(this.ID);
            // The map value is passed only when HotKey[20] is 1; any other value sends 0.
            if (((Player)this).HotKey[20] == 1)
            {
                HUDInfo.ShowPlayerInfo(DisName, ((Player)this).nPKValue, UnitySingleton<TradeManager>.Instance.GetTreadName(this.ID),
                    szSpritName1, szSpritName2, szSpritName3, vipLevel, this.m_localMap, ((Player)this).ShowTitleID, ((Player)this).KnightID,
                    ((Player)this).isOutLine, ((Player)this).OccStage);
            }
            else
            {
                HUDInfo.ShowPlayerInfo(DisName, ((Player)this).nPKValue, UnitySingleton<TradeManager>.Instance.GetTreadName(this.ID),
                    szSpritName1, szSpritName2, szSpritName3, vipLevel, 0, ((Player)this).ShowTitleID, ((Player)this).KnightID,
                    ((Player)this).isOutLine, ((Player)this).OccStage);
            }
            HUDInfo.ShowCarriageIcon(((Player)this).CarriageID != 0);
            HUDInfo.UpdateBattleIcon(((Player)this).CrystalTeam, ((Player)this).ID);
            HUDInfo.UpdateNameColor(this as Player);
            HUDInfo.UpdateTeamIcon(UnitySingleton<TeamManager>.Instance.TeamHaveMember(this.ID));
            HUDInfo.UpdateFoeIcon(UnitySingleton<DataManager>.Instance.IsMyFoe(this.ID));
            // The head is hidden on the login scene.
            ShowHUDHead(SceneManager.CurClientSceneType != ClientSceneType.SCENE_LOGIN);
        }
        else if (Type == ObjectType.NTYPE_MONSTER)
        {
            // Monsters without a table entry return here, before the name height is set.
            MonsterBase mb = UnitySingleton<DataManager>.Instance.GetMonster(this.OrgName);
            if (mb == null) return;
            // The head starts hidden and SetMonsterHead decides whether to show it; talk and hurt
            // text heights come from the table.
            HUDInfo.gameObject.SetActive(false);
            this.HUDtalk.transform.localPosition = new Vector3(0, mb.baseProperty.TalkPosY, 0);
            this.hurtText.transform.localPosition = new Vector3(this.hurtText.transform.localPosition.x, mb.baseProperty.HurtPosY, this.hurtText.transform.localPosition.z);
            SetMonsterHead(mb);
        }
        else if (Type == ObjectType.NTYPE_PET)
        {
            HUDInfo.gameObject.SetActive(true);
            HUDInfo.ShowMonsterHead(DisName, bossCreateTime);
        }
        else if (Type == ObjectType.NTYPE_BUILD)
        {
            BuildingBase bb = UnitySingleton<DataManager>.Instance.GetBuildingBase(this.OrgName);
            if (bb != null)
            {
                // The building's hurt offset is added to the current hurt text position, not
                // assigned.
                hurtText.transform.localPosition += new Vector3(0, bb.HurtPosY, 0);
            }

            HUDInfo.gameObject.SetActive(true);
            HUDInfo.ShowBuildingPlayer(DisName, (Building)this);
        }
        // Runs for every type that reaches this point, placing the billboard once the HUD parts
        // are known.
        SetNameHight();
    }

    public void UpdateFoeIcon(bool bFoe)
    {
        if (HUDInfo != null)
        {
            HUDInfo.UpdateFoeIcon(bFoe);
        }
    }
    public void UpdateSupLVIcon(int OccStage)
    {
        if (HUDInfo != null)
        {
            HUDInfo.UpdateSuprLvIcon(OccStage);
        }
    }

    public void UpdateTeamIcon(bool bTeam)
    {
        if (HUDInfo != null)
        {
            HUDInfo.UpdateTeamIcon(bTeam);
        }
    }

    protected void UpdateHpBar(float fValue)
    {
        if (HUDInfo != null)
        {
            HUDInfo.UpdateHpBar(fValue);
        }
    }

    public void UpdateBuildingName()
    {
        if (HUDInfo != null)
        {
            HUDInfo.gameObject.SetActive(true);
            HUDInfo.ShowBuildingPlayer(DisName, (Building)this);
        }

        Building b = (Building)this;
		if(b!= null)
        	b.UpdateEffect();

    }

    /// <summary>
    /// The head is hidden when the system setting hides heads, when there is no head UI, or for
    /// GraphicsID 131.
    /// </summary>
    public void SetMonsterHead(MonsterBase mb, bool bshow = false)
    {
        if (HUDInfo == null) return;

        if (LocalSetting.SysSetting.HideHeadShow || !HasHeadUI || GraphicsID == 131)//storview
        {
            HUDInfo.gameObject.SetActive(false);
            return;
        }

        if (mb == null) return;

        // Normal NPCs show a title line above the name: a Titleid of 12 gives the string for 12, a
        // newline, then DisName, plus the quest icon.
        if (mb.NPCType == (int)MonsterNPCType.NORMAL)
        {
            string npcName = DisName;
            if (mb.baseProperty.Titleid > 0)
            {
                npcName = UnitySingleton<DataManager>.Instance.GetString(mb.baseProperty.Titleid) + "\n" + DisName;
            }
            UpdateNPCIcon(npcName);
            HUDInfo.gameObject.SetActive(true);
        }
        else
        {
            // Other monsters show their name when bossCreateTime is above 0 or ShowNameForever is
            // 1; otherwise visibility follows bshow.
            if (bossCreateTime > 0 || mb.baseProperty.ShowNameForever == 1)
            {
                HUDInfo.ShowMonsterHead(DisName, bossCreateTime);
                HUDInfo.gameObject.SetActive(true);
            }
            else
            {
                if (bshow)
                {
                    HUDInfo.ShowMonsterHead(DisName, bossCreateTime);
                }
                HUDInfo.gameObject.SetActive(bshow);
            }
        }
    }

    public void SetMonsterHeadShow(bool bshow)
    {
        // Only monsters react; the table entry is looked up by OrgName.
        if (Type == ObjectType.NTYPE_MONSTER)
        {
            SetMonsterHead(UnitySingleton<DataManager>.Instance.GetMonster(OrgName), bshow);
        }
    }
    public void UpdatePKIcon(string icon)
    {
        if (HUDInfo != null)
        {
            HUDInfo.UpdatePKIcon(icon);
        }
    }

    public void UpdateNameColor(int pkvalue)
    {
        if (HUDInfo != null)
        {
            HUDInfo.UpdateNameColor(pkvalue);
        }
    }
    public void UpdateTradeName()
    {
        if (HUDInfo != null)
        {
            HUDInfo.UpdateTradeName(UnitySingleton<TradeManager>.Instance.GetPlayerTradeID(this.ID),
                UnitySingleton<TradeManager>.Instance.GetTreadName(this.ID));
        }
    }

    /// <summary>
    /// 雕像类型直接展现所有
    /// </summary>
    /// <param name="head"></param>
    /// <param name="rank"></param>
    public void InitStatueHeadInfo(Transform head, int rank)
    {
    }

    public void UpdatePetHeadInfo(string strD, string pName)
    {
        if (HUDInfo != null) { HUDInfo.SetPetName(strD, pName); }
    }
    /// <summary>
    /// 更新NPC的图标显示
    /// </summary>
    public void UpdateNPCIcon(string DName)
    {
        // The icon argument is passed empty; the quest icon model is loaded separately below.
        HUDInfo.ShowNpcIcon(string.Empty, DName, bossCreateTime);
        UpdateNPCIcon();
    }

    public void UpdateNPCIcon()
    {
        // The icon name comes from the quest manager for OrgName; the old icon model is destroyed
        // first, and a new one loads only when both the icon name and DisName are non-empty.
        string headIconName = UnitySingleton<QuestManager>.Instance.GetNpcQuestShow_M(OrgName);

        if (headModel_ != null)
        {
            GameObject.Destroy(headModel_);
            headModel_ = null;
        }

        if (!string.IsNullOrEmpty(headIconName) && !string.IsNullOrEmpty(DisName))
        {
            UnitySingleton<PoolManager>.Instance.TryGetPoolObjct(headIconName, AssetType.Effect, new OnLoadPool(OnHeadIconLoadEnd),true);
        }
    }

    public void OnHeadIconLoadEnd(Pool modelPool)
    {
        if (null == this || null == transform || null == gameObject) return;
        // Needs a loaded pool and the HeadModel point from InitHeadInfo; otherwise it logs and
        // returns.
        if (modelPool == null || headModel == null)
        {
            if (LOG.LogError)
            {
                Debug.LogError("OnHeadIconLoadEnd 创建错误");
            }
            return;
        }
        // Another load may have finished in between, so any icon present is destroyed before the
        // new one takes its place.
        if (headModel_ != null)
        {
            GameObject.Destroy(headModel_);
            headModel_ = null;
        }
        headModel_ = modelPool.GetObject();
        headModel_.gameObject.SetActive(true);
        headModel.localRotation = Quaternion.identity;
        headModel_.transform.parent = headModel;
        headModel_.transform.localPosition = Vector3.zero;
        // The icon is parented at the HeadModel origin and scaled by 100 on each axis.
        headModel_.transform.localScale = new Vector3(100f, 100f, 100f);
        headModel_.transform.localRotation = Quaternion.Euler(Vector3.zero);
    }


    public void UpDateHeadInfo()
    {
        // Refreshes the player HUD using the same steps as InitHeadInfo; other types are left
        // unchanged.
        if (null == this || null == HUDInfo) return;
        if (Type == ObjectType.NTYPE_PLAYER || Type == ObjectType.NTYPE_AI_PLAYER)
        {
            string szSpritName1 = string.Empty;
            RoleTitleInfo info = UnitySingleton<DataManager>.Instance.GetRoleTitleByID((int)((Player)this).ShowTitleID);
            if (info != null)
            {
                szSpritName1 = (info.SpiritName != string.Empty) ? info.SpiritName : MyColor.GetColor(info.NameIndex, (EMyColor)info.Quality);
            }

            string szSpritName2 = string.Empty;
            string szSpritName3 = MySingleton<Helper>.Instance.GetPKIcon(((Player)this).eAttackModel);
            int vipLevel = ((Player)(object)this).m_VipTime <= Global.ServerTimeForSecond ? 0 : UnitySingleton<DataManager>.Instance.GetVipLevel(((Player)this).m_Vip);

            // Here the map value is passed unless HotKey[20] is 0.
            if (((Player)this).HotKey[20] == 0)
            {
                HUDInfo.ShowPlayerInfo(DisName, ((Player)this).nPKValue, UnitySingleton<TradeManager>.Instance.GetTreadName(this.ID),
                    szSpritName1, szSpritName2, szSpritName3, vipLevel, 0, ((Player)this).ShowTitleID, ((Player)this).KnightID,
                    ((Player)this).isOutLine, ((Player)this).OccStage);
            }
            else
            {
                HUDInfo.ShowPlayerInfo(DisName, ((Player)this).nPKValue, UnitySingleton<TradeManager>.Instance.GetTreadName(this.ID),
    szSpritName1, szSpritName2, szSpritName3, vipLevel, this.m_localMap, ((Player)this).ShowTitleID, ((Player)this).KnightID,
    ((Player)this).isOutLine, ((Player)this).OccStage);
            }
            HUDInfo.ShowCarriageIcon(((Player)this).CarriageID != 0);
            HUDInfo.UpdateBattleIcon(((Player)this).CrystalTeam, ((Player)this).ID);
            HUDInfo.UpdateNameColor(this as Player);
            HUDInfo.UpdateTeamIcon(UnitySingleton<TeamManager>.Instance.TeamHaveMember(this.ID));
            HUDInfo.UpdateFoeIcon(UnitySingleton<DataManager>.Instance.IsMyFoe(this.ID));
            ShowHUDHead(SceneManager.CurClientSceneType != ClientSceneType.SCENE_LOGIN);
        }
    }

    public void ShowHUDHead(bool _show)
    {
        // Needs UpBillboard, which only InitHeadInfo sets.
        UpBillboard.gameObject.SetActive(_show);
    }

    /// <summary>
    /// 创建怪物血条
    /// 如果是BOSS就永久在MgrHead中显示
    /// </summary>
    public void CreateMonsterHpBar(byte hpType, float posY)
    {
        // The bar is placed at the billboard's local position raised by posY, under the
        // billboard's parent.
        if (HUDInfo != null && UpBillboard != null)
        {
            HUDInfo.CreateHpBar(hpType, UpBillboard.transform.localPosition + new Vector3(0, posY, 0), UpBillboard.transform.parent);
        }
    }


    /// <summary>
    /// 当玩家需要表演一段不受显示管理的表演时,需要强制显示自身的名字
    /// </summary>
    public void ShowMyHead()
    {

        // Forces the head visible and fills it for this player, with the title taken from the main
        // player's ShowTitleID.
        ShowHUDHead(true);

        string szSpritName1 = string.Empty;
        RoleTitleInfo info = UnitySingleton<DataManager>.Instance.GetRoleTitleByID((int)UnitySingleton<PlayerManager>.Instance.MainPlayer.ShowTitleID);
        if (info != null)
        {
            szSpritName1 = (info.SpiritName != string.Empty) ? info.SpiritName : MyColor.GetColor(info.NameIndex, (EMyColor)info.Quality);
        }

        string szSpritName2 = string.Empty;
        string szSpritName3 = MySingleton<Helper>.Instance.GetPKIcon(((Player)this).eAttackModel);

        int vipLevel = ((Player)(object)this).m_VipTime <= Global.ServerTimeForSecond ? 0 : UnitySingleton<DataManager>.Instance.GetVipLevel(((Player)this).m_Vip);

        if (((Player)this).HotKey[20] == 1)
        {
            HUDInfo.ShowPlayerInfo(DisName, ((Player)this).nPKValue, UnitySingleton<TradeManager>.Instance.GetTreadName(this.ID),
                szSpritName1, szSpritName2, szSpritName3, vipLevel, this.m_localMap, UnitySingleton<PlayerManager>.Instance.MainPlayer.ShowTitleID, ((Player)this).KnightID,
                ((Player)this).isOutLine, ((Player)this).OccStage);
        }
        else
        {
            HUDInfo.ShowPlayerInfo(DisName, ((Player)this).nPKValue, UnitySingleton<TradeManager>.Instance.GetTreadName(this.ID),
                szSpritName1, szSpritName2, szSpritName3, vipLevel, 0, UnitySingleton<PlayerManager>.Instance.MainPlayer.ShowTitleID, ((Player)this).KnightID,
                ((Player)this).isOutLine, ((Player)this).OccStage);
        }
        HUDInfo.ShowCarriageIcon(((Player)this).CarriageID != 0);
        HUDInfo.UpdateBattleIcon(((Player)this).CrystalTeam, ((Player)this).ID);
        // The team icon depends on the team having any member, and the foe icon is cleared.
        HUDInfo.UpdateTeamIcon(UnitySingleton<TeamManager>.Instance.teamMember.Count > 0);
        HUDInfo.UpdateFoeIcon(false);
    }

    public void SetNameShow(bool bShow = true)
    {
        if (HUDInfo != null)
        {
            if (bShow)
            {
                // Showing goes through SetHeadShow, so monster rules and the hidden-model checks
                // still apply.
                SetHeadShow(false);
            }
            else
            {
                HUDInfo.Hide();
            }
        }
    }
    /// <summary>
    /// 血条头顶位置摆放
    /// </summary>
    protected void SetNameHight()
    {
        // Starts from 0.2 and adds a type offset: buildings add NamePosY and monsters the table
        // offset. A default-body player with stature 110, male, riding with RideNamePosY 1.5 gets
        // 0.2×1.1 + 1.5 + 0.1 = 1.82; off the mount the value is replaced by 150 before the 0.1 is
        // added. A transformed player keeps 0.2.
        if (UpBillboard != null && HasHeadUI)
        {
            NamePosYOffset = 0.2f;
            float rate = 1;
            float extra = 0;

            switch (Type)
            {
                case ObjectType.NTYPE_BUILD:
                    NamePosYOffset += ((Building)(object)this).NamePosY;
                    break;

                case ObjectType.NTYPE_MONSTER:
                    NamePosYOffset += UnitySingleton<DataManager>.Instance.GetMonsterNameOffset(OrgName); //当前是野猪高度1.18m，公主是0.445m
                    break;
                case ObjectType.NTYPE_PLAYER:
                case ObjectType.NTYPE_AI_PLAYER:
                    if (this is Player && GraphicsID == 0)
                    {
                        rate = ((Player)this).byStature / 100.0f;
                        extra = ((Player)(object)this).byGender == (int)EGENDER.GENDER_MALE ? 0.1f : 0f;
                        NamePosYOffset *= rate;

                        if (rideState == RideState.OnRide)
                        {
                            NamePosYOffset += RideNamePosY;
                        }
                        else
                        {
                            NamePosYOffset = 150;
                        }
                    }
                    NamePosYOffset += extra;
                    break;
            }

            // The billboard takes the computed local height, and ChangeRoleNameHigh may move it
            // again for non-player types.
            UpBillboard.localPosition = new Vector3(0f, NamePosYOffset, 0f);
            ChangeRoleNameHigh();
        }
    }

    public void ChangeRoleNameHigh()
    {
        // Applies to non-players and to players that have taken a table model; default-body
        // players keep the height from SetNameHight.
        if ( ( Type != ObjectType.NTYPE_AI_PLAYER 
                && Type != ObjectType.NTYPE_PLAYER )
            || GraphicsID > 0 )
        {
            if ( !HasHeadUI ) return;
            if (HUDInfo != null)
            {
                HUDInfo.transform.localScale = Vector3.one;
            }
            if (BindUp != null && headModel != null && UpBillboard != null)
            {
                // The billboard is first moved to the world height of BindUp and then raised by
                // NamePosYOffset: with BindUp at y 2.3 it lands at 2.3 plus the offset in its
                // parent space, and the quest icon model sits 140 above it.
                UpBillboard.position = new Vector3(UpBillboard.position.x, BindUp.position.y, UpBillboard.position.z);
                UpBillboard.localPosition += new Vector3(0, NamePosYOffset, 0);
                headModel.localPosition = UpBillboard.localPosition + new Vector3(0, 140, 0);
            }

        }
    }

    public void UpdateCarriageIcon(bool bshow)
    {
        if (null == this || HUDInfo == null)
            return;
        // The icon follows whether CarriageID is non-zero.
        HUDInfo.ShowCarriageIcon(((Player)this).CarriageID != 0);
    }

    /// <summary>
    /// 这里开始显示阵营图标
    /// </summary>
    /// <param name="tem"></param>
    public void ShowWarTemIcon(int tem)
    {
        // Sets the battle icon for the given side and recolours the name to match.
        if (null == this)
            return;

        HUDInfo.UpdateBattleIcon(tem, ((Player)this).ID);
        HUDInfo.UpdateNameColor(this as Player);
    }

    public void SetHeadIcon(string iconname)
    {

    }
    #endregion UI

    //===========================================================//
    //   材质相关（怪物受伤闪光，玩家选中边缘亮光，NPC任务边缘亮光）   //
    //===========================================================//
    private void SetMatSMR()
    {
        // Only monsters take their renderer from the "model01" child; players get theirs from the
        // equipment merge.
        if (this is Monster)
        {
            if (objMainModel != null)
            {
                if (objMainModel.transform.FindChild(__modelName) != null)
                {
                    my_msr = objMainModel.transform.FindChild(__modelName).GetComponent<SkinnedMeshRenderer>();
                }
            }
        }
    }
    /// <summary>
    /// Used both as the cloned material's name and as the shader keyword toggled for the flash.
    /// </summary>
    const string hurtName = ("HURT");
    protected void SetMatHurtEffect()
    {
        // Coroutines cannot start on an inactive object, so the flash is skipped while hidden.
        if (null == this || !gameObject.activeSelf) return;
        if (my_msr != null)
        {
            StartCoroutine(_SetMatHurtEffect());
        }
    }
    IEnumerator _SetMatHurtEffect()
    {
        if (my_msr != null)
        {
            // The first hit clones the material and names it "HURT"; later hits find that name and
            // reuse the clone, keeping the shared asset unchanged.
            if (my_msr.sharedMaterial.name != hurtName)
            {
                Material mat = new Material(my_msr.sharedMaterial);
                mat.name = hurtName;
                my_msr.sharedMaterial = mat;
            }

            my_msr.sharedMaterial.EnableKeyword(hurtName);

            // The keyword stays on for 0.15 seconds; if the renderer was destroyed meanwhile the
            // coroutine ends without touching it.
            yield return new WaitForSeconds(0.15f);
            if (null == my_msr)
            {
                yield break;
            }
            my_msr.sharedMaterial.DisableKeyword(hurtName);
        }
    }
    /// <summary>
    /// 全局取消任何显示材质形式，恢复默认
    /// </summary>
    protected void SetDefaultHurt()
    {
        if (my_msr != null)
        {
            // Turns the flash keyword off at once without waiting for a running flash to end.
            my_msr.sharedMaterial.DisableKeyword(hurtName);
        }
    }

    protected void SetFlySpriteTempShow(bool showTemp) {
        // Toggles the sprite object without destroying it.
        if (null != flySprite && null != flySprite.gameObject) {
            flySprite.gameObject.SetActive(showTemp);        
        }
    }
    public void SetFlySpritePos()
    {
        if (null != transform && null != flySprite && null != objMainModel)
        {
            flySprite.Setpos(transform.position);
        }
    }
    protected void SetFlySpriteShow(bool bShow)
    {
        // Only players in normal scenes get a fly sprite: showing requests the player's fly model
        // id, and hiding passes 0, which destroys it.
        if (this is Player && specialType == ModelSpecialType.Type_Normal)
        {
            if (bShow)
            {
                SetFlySprit(((Player)this).GetFlyModel());
            }
            else
            {
                SetFlySprit(0);
            }
        }
    }

    private void SetFlySprit(int modelID)
    {

        // 0 destroys the sprite; a positive id loads only once the main model exists, and a
        // negative id is ignored.
        if (modelID == 0)
        {
            DestroyFly();
        }
        else if (modelID > 0 && objMainModel != null)
        {
            if (flySprite != null
                && flySprite.modelName ==
                UnitySingleton<DataManager>.Instance.GetModelName(modelID))
            //判断是否是同一个飞行小仙女
            //是 则不处理
            {
                return;
            }
            else//不是 则创建新的飞行小仙女
            {
                DestroyFly();
            }
            // The name is kept in a field so OnFlyGet can pass it to FlySprite.Init when the load
            // returns.
            strflySpriteName = UnitySingleton<DataManager>.Instance.GetModelName(modelID);
            UnitySingleton<PoolManager>.Instance.TryGetPoolObjct(strflySpriteName, AssetType.Model, new OnLoadPool(OnFlyGet),true);

        }
    }

    private string strflySpriteName = string.Empty;

    public void OnFlyGet(Pool pool)
    {
        // A failed load is logged and leaves no sprite.
        if (pool == null)
        {
            if (LOG.LogError)
            {
                Debug.LogError("创建飞行小天使错误！");
            }
            return;
        }
        if (null == this) return;
        GameObject objModel = pool.GetObject();
        if (objModel != null)
        {
            // A FlySprite component is added to the loaded object and bound to this player.
            flySprite = objModel.AddComponent<FlySprite>();
            flySprite.Init((Player)this, strflySpriteName);
        }
    }

    private void DestroyFly()
    {
        if (flySprite != null)
        {
            // The sprite is handed back through its own PoolBack and the stored name cleared.
            flySprite.PoolBack();
            flySprite = null;
        }
        strflySpriteName = string.Empty;
    }

    public void IsShowFlySprite(bool bshow)
    {
        // Ignored when no sprite or main model exists.
        if (flySprite != null && objMainModel != null)
        {
            flySprite.IsShowSprite(bshow);
        }
    }

    /// <summary>
    /// 一些未知原因导致在附近的时候获取不到bossDropID
    /// </summary>
    public void SetBossIcon()
    {
        if (HUDInfo != null)
        {
            // The boss icon follows whether DataManager reports a boss drop for this ID.
            HUDInfo.SetBossIcon(UnitySingleton<DataManager>.Instance.HasBossDrop(this.ID));
        }
    }
}
