/*
 * Holds the client-side state and behaviour shared by the characters derived from this class: hit
 * points, mana and energy, the role state machine, buffs and action limits, and the skill
 * pipeline. Server data comes in through SetBaseInfo, ChangeState, the buff and hurt handlers and
 * PlaySkill, and these drive animations, HUD text and effects. Player input goes the other way:
 * UseSkill checks resources, weapon, target and range, may first send the main player walking into
 * range, and SendUseSkill posts the request at most once per 0.2 seconds. A cast starts timers in
 * playSkill that UpdateSkillWait counts down until the role is free again, while UpdateSkillCambom
 * ages the per-skill combo indices that step through multi-action skills. Many branches cast this
 * to Player, Building, Pet, Monster or Summon according to Type, so they rely on the runtime
 * subclass matching the Type value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 角色类，游戏里的角色基类
public class Role : ShapObject
{
    //------角色状态		
    private RoleState rState = RoleState.STATE_PEACE;                    // 角色状态

    /// <summary>
    /// Setting this property only stores the value. ChangeState is the path that also runs the
    /// per-type transition handlers, so assigning RState directly skips them.
    /// </summary>
    public RoleState RState
    {
        get { return rState; }
        set { rState = value; }
    }
    /// <summary>
    /// Created and bound to this role in Init as a component on the same GameObject. EDeath calls
    /// StopMove on it, so Init has to have run before a role can die.
    /// </summary>
    protected MoveController moveController;        // 角色状态控制者，处理移动

    protected float _ActionSpeed;
    /// <summary>
    /// For the main role the value comes from the Player fight property at index 23, and
    /// _ActionSpeed is used for every other role. GetPublicCD clamps the result to the 50–500 range
    /// before using it to scale the public cooldown.
    /// </summary>
    public float ActionSpeed
    {
        get
        {
            if (isMain)
            {
                return ((Player)this).GetPlayerFightPropertyF(23);
            }
            else
            {
                return _ActionSpeed;
            }
        }
    }
    // 角色信息
    public bool isMain;     // 是否主角
    /// <summary>
    /// Plain accessor over wHp. Unlike ChangeHp, it triggers no UI refresh, no revive check and no
    /// recover text.
    /// </summary>
    public ulong Hp            // 角色血
    {
        get { return wHp; }
        set { wHp = value; }
    }

    public ulong MaxHP          // 角色最大血
    {
        get { return maxHp; }
        set { maxHp = value; }
    }

    public uint MaxMP            // 角色最大魔
    {
        get { return maxMp; }
        set { maxMp = value; }
    }

    /// <summary>
    /// PK mode that CanAttack uses for player targets. CanAttackBuilding overwrites this role's
    /// copy with the main player's mode before it checks buildings.
    /// </summary>
    public EPKState eAttackModel;//角色PK模式
    // 角色荣誉值
    public int nHonorValue;
    // 角色PK值
    public int nPKValue;
    // 角色战斗
    public bool bAttackState = false;

    protected ulong wHp;//角色血
    protected ulong maxHp;//角色血
    protected uint maxMp;//角色最大魔
    /// <summary>
    /// Starts false and changes only through SetIsAlive. ChangeHp sets it when hp rises above zero
    /// on a dead role, and EDeath clears it.
    /// </summary>
    private bool isAlive;                          // 角色是否存活
    /// <summary>
    /// Stored by PlayerMoveUp and read once by MoveUpEnd, which then resets it to 0.
    /// </summary>
    private int moveType;//传送类型 1竞技涉及特殊逻辑
    public int byLevel;       //等级
    public uint wMp;          //魔
    public uint ep;
    public uint maxEp;
    public float offsetRotationY;           // 角色朝向偏离

    public byte byGender;       //性别
    public byte m_btCountry;
    public byte m_btCamp;
    public long creatTime;      //进入游戏的时间

    public bool isOutLine;
    /// <summary>
    /// MovePlay sets this and MoveStop clears it, so PlayDefault can go back to whichever of the
    /// two looping poses was requested last.
    /// </summary>
    protected bool LastActionMove = false; //最后一次动作是否移动姿势

    // 寻路
    private bool _bAutoMove;
    protected bool CanOffAutoMove;
    /// <summary>
    /// Setting true also raises CanOffAutoMove. Setting false leaves CanOffAutoMove unchanged.
    /// </summary>
    public bool bAutoMove                       // 角色是否处在自动移动状态
    {
        get { return _bAutoMove; }
        set
        {
            if (value == true) CanOffAutoMove = true;
            _bAutoMove = value;
        }
    }
    /// <summary>
    /// Nonzero while a sustained skill is active. PlaySkill sets it from the skill table and
    /// EndSkill clears it. UpdateSkillWait keeps the cast open while it is set, except when the
    /// main role's auto-fight repeat count runs out.
    /// </summary>
    private int SkillSustainedID;
    protected bool bSkillMove = false;                // 角色技能是否正在移动
    protected int CurUseSkillID;                    // 角色当前正在使用 的技能
    /// <summary>
    /// Holds one entry per skill with a running combo: the next action index to play and how long
    /// the combo stays open. SetSkillCamBom creates or refreshes entries, and UpdateSkillCambom
    /// drops them when their time is used up.
    /// </summary>
    private List<Role.SkillCambomInfo> SkillCBInfo = new List<Role.SkillCambomInfo>();
    protected int CurWantSkillID;                   // 角色当前将要使用的技能
    /// <summary>
    /// This timer and SkillPublicCD are both counted down by UpdateSkillWait. The cast ends only
    /// after both have fallen to -0.01 or below.
    /// </summary>
    private float CurSkillWaitTime;               // 使用技能后的等待时间
    private float SkillPublicCD;                  // 使用技能公共等待时间
    protected Role SkillTarget;                     // 角色技能目标
    /// <summary>
    /// SetAttakRole computes this as the skill level's RangeMax plus the selected monster's
    /// FarFight padding, minus 0.1.
    /// </summary>
    protected float CurSkillUseRange;               // 角色当前技能作用距离
    protected Vector3 SkillTargetPos;               // 角色技能目标位置

    protected int curSkillAction;
    protected bool SkillAutoPlay;       //pvp自动战斗不发送消息
    /// <summary>
    /// Indices into EffectManager for effects attached to this role. DestroyEffect destroys and
    /// clears all of them, and ClearNullEffect prunes the ones EffectManager reports as null.
    /// </summary>
    private List<int> effectIndex = new List<int>();			//角色特效

    public bool bSkillFindWay;			//是否正在寻路中
    public Vector3 FightDir = Vector3.zero;       // 战斗方向
    /// <summary>
    /// Effects owned by the current sustained skill. destroySustainedEffect destroys them when the
    /// cast ends or when a non-sustained skill starts.
    /// </summary>
    public List<int> SustainedIDEffectIndex = new List<int>();
    /// <summary>
    /// -1 means no effect is held. Leaving the Guage states destroys the effect at this index and
    /// puts the value back to -1.
    /// </summary>
    public int RideZHEffectIndex = -1;	//骑乘组合技能的值
    public int gatherEffectIndex;       //采集特效索引

    private float lastSendTime = 0f;               //发送技能最近一次的时间，用于猜拳防止玩家利用3毫秒快速发包

    public bool bGuagiing;
    protected GameObject objWings;
    protected GameObject objWeapon;
    /// <summary>
    /// BuffAdd keeps one entry per buff ID, updating a match in place instead of adding it again.
    /// BuffAdd, BuffDel and ShowBuffEffect lock on the list object itself.
    /// </summary>
    public List<BasicBuff> BuffList = new List<BasicBuff>();
    public LimitStateFlag LimitState = new LimitStateFlag();

    //---动作
    public override void Init(uint id, ObjectType type)
    {
        // The base initialization runs first. Each call adds another MoveController component, so
        // Init is meant to run once per object.
        base.Init(id, type);
        moveController = gameObject.AddComponent<MoveController>();
        moveController.Init(this);
    }

    /// <summary>
    /// Fields are read in a fixed order that must match the server's layout byte for byte.
    /// Reordering or changing a width here misaligns every later field, including whatever
    /// subclasses read in SerializerData.
    /// </summary>
    public void SetBaseInfo(byte[] data)
    {
        BinarySerializer bin = new BinarySerializer(data, 0);
        Type = (ObjectType)bin.ReadInt();
        ID = bin.ReadUInt();
        GraphicsID = bin.ReadInt();
        OrgName = bin.ReadString();
        m_lMapID = bin.ReadInt();
        m_lRegionID = bin.ReadInt();
        m_fPosX = bin.ReadFloat();
        m_fPosZ = bin.ReadFloat();
        m_lDir = bin.ReadFloat();
        m_nPos = bin.ReadInt();
        m_fSpeed = bin.ReadFloat();
        RState = (RoleState)bin.ReadShort();
        m_wAction = bin.ReadShort(); //动作
        // Subclasses override SerializerData to keep reading their own fields from the position
        // where the base record ended.
        SerializerData(bin);
        bin = null;
    }
    protected virtual void SerializerData(BinarySerializer bin)
    {
    }
    public void SetMainPlayer()
    {
        isMain = true;
    }

    public bool IsMain
    {
        get { return isMain; }
    }

    public bool IsAlive
    {
        get { return isAlive; }
    }


    /// <summary>
    /// Adds a new TweenPosition that moves the role vertically from beginY to endY over time
    /// seconds, keeping its current x and z. The finish callback is bound by method name through
    /// EventDelegate, so MoveUpEnd must keep that name.
    /// </summary>
    public void PlayerMoveUp(float beginY, float endY, float time, int type = 0)
    {
        moveType = type;
        TweenPosition tp = gameObject.AddComponent<TweenPosition>();
        Vector3 beginPos = new Vector3(transform.localPosition.x, beginY, transform.localPosition.z);
        Vector3 endPos = new Vector3(transform.localPosition.x, endY, transform.localPosition.z);
        tp.from = beginPos;
        tp.to = endPos;
        tp.duration = time;
        // Resetting before enabling makes the tween start from beginY rather than from wherever
        // the object currently sits.
        tp.ResetToBeginning();
        tp.style = UITweener.Style.Once;
        tp.enabled = true;
        EventDelegate ed = new EventDelegate(this, "MoveUpEnd");
        tp.onFinished.Add(ed);
    }

    public void MoveUpEnd()
    {

        // Removes the tween component that PlayerMoveUp added, so a later call starts without a
        // leftover tween. A moveType of 1 then raises the arena countdown flag.
        Object.Destroy(gameObject.GetComponent<TweenPosition>());
        switch (moveType)
        {
            case 1:
                {
                    UIArena_Top.bstartCountdown = true;
                    break;
                }
        }
        moveType = 0;
    }

    public RoleState GetState()           // 获取角色状态
    {
        return rState;
    }

    // 设置当前状态，在State部分的Player。Monster里实现动作相关的方法
    public void ChangeState(int state)
    {
        // The previous state is captured before it is overwritten so each handler can compare old
        // and new. Monsters, players (including AI players) and pets each get their own handler,
        // and any other Type only stores the new state.
        var bkState = RState;
        RState = (RoleState)state;
        switch (Type)
        {
            case ObjectType.NTYPE_MONSTER:
                OnMonsterStateChange(bkState, (RoleState)state);
                break;
            case ObjectType.NTYPE_PLAYER:
            case ObjectType.NTYPE_AI_PLAYER:
                OnPlayerStateChange(bkState, (RoleState)state);
                break;
            case ObjectType.NTYPE_PET:
                {
                    // Assumes that an object typed NTYPE_PET really is a Pet.
                    Pet t = (Pet)this;
                    t.OnStateChange(bkState, (RoleState)state);
                    break;
                }
        }
    }
    // 角色无动作
    public virtual void MoveStop(bool bForce = false)
    {
        // Recording false here lets PlayDefault restore the idle pose later. When isHum is set,
        // the battle variants of the wait and run actions are chosen.
        LastActionMove = false;
        if (animator != null)
        {
            if (isHum)
            {
                animator.Play((int)ActionList.WaitBattle, bForce, 0.0f);
            }
            else
            {
                animator.Play((int)ActionList.Wait, bForce, 0.0f);
            }
        }
    }

    // 角色移动
    public virtual void MovePlay(bool bForce = false)
    {
        LastActionMove = true;
        if (animator != null)
        {
            if (isHum)
            {
                animator.Play((int)ActionList.RunBattle, bForce, 0.0f);
            }
            else
            {
                animator.Play((int)ActionList.Run, bForce, 0.0f);
            }
        }
    }
    // 动作挂起时，恢复原来状态
    public virtual void PlayDefault(bool bForce = false)
    {
        // Replays the last looping pose, run or idle, after a one-shot action has finished. bForce
        // is passed through to the animator.
        if (LastActionMove)
        {
            MovePlay(bForce);
        }
        else
        {
            MoveStop(bForce);
        }
    }

    public void StopAction()
    {
        if (animator != null)
        {
            animator.StopCurrentAction();
        }
    }

    public void SetCanWalkAction()
    {
        if (animator != null)
        {
            animator.SetCanWalkAction();
        }
    }

    public void PlayAction(int actionid, bool bforce = false, float time = 0.1f)
    {
        if (animator != null)
        {
            animator.Play(actionid, bforce, time);
        }
    }

    public void ServerPlayAction(int actionid, bool bLoop, float time)
    {
        if (animator != null)
        {
            animator.Play(actionid, false, 0);
        }
    }

    // Player和Monster通过继承该基类扩展各自自己的状态
    // Base State,子类进行扩展

    // 角色移动开始
    public void MoveStart()
    {
        // Snaps the transform to the last position and heading received from the server. m_lDir is
        // used as degrees around Y, and the current height is kept.
        transform.localPosition = new Vector3(m_fPosX, transform.localPosition.y, m_fPosZ);
        transform.localRotation = Quaternion.Euler(0, m_lDir, 0);
    }

    /**********/
    #region 技能释放
    private bool EnableToUseSkill(int sID)
    {
        // Compares only the main mana cost with wMp. On failure it shows a tip chosen by the
        // Player's occupation (occupations outside the three cases get no tip) and returns false.
        // The cast to Player limits this overload to player roles.
        int mainCostmp = DataManager.Instance.GetMainCostMp(sID);
        if (mainCostmp > wMp)
        {
            var oc = ((Player)this).byOccupation;
            switch ((EOCCUPATION)oc)
            {
                case EOCCUPATION.OC_BERSERKER:
                    {
                        UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(90082));
                        break;
                    }
                case EOCCUPATION.OC_ASSASSIN:
                    {
                        UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(90083));
                        break;
                    }
                case EOCCUPATION.OC_MAGE:
                    {
                        UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(90084));
                        break;
                    }
            }
            return false;
        }
        return true;
    }

    public bool EnableToUseSkill(int cMp, int cEp)
    {

        // Both costs must fit. For example, cMp 30 with wMp 20 fails even when energy is
        // plentiful.
        if (cMp > wMp || cEp > ep)
        {
            return false;
        }
        return true;
    }

    // 添加到特效列表除
    public void AddToEffectList(int index)
    {
        effectIndex.Add(index);
    }

    public void AddBuffEffectIndex(int buffID, int EIndex)
    {
        // Attaches the effect to the first buff whose ID matches. If no such buff exists, the
        // effect is destroyed at once, so an effect that arrives after its buff was removed does
        // not stay on screen.
        for (int t = 0; t < BuffList.Count; t++)
        {
            if (BuffList[t].ID == buffID)
            {
                BuffList[t].AddBuffEffectIndex(EIndex);
                return;
            }
        }
        EffectManager.Instance.DestroyEffectInIndex(EIndex);
    }
    /// <summary>
    /// 使用技能
    /// </summary>
    /// <param name="SkillID"></param>
    /// <param name="lv"></param>
    /// <returns></returns>
    public bool UseSkill(int SkillID, int lv)
    {
        return UseSkill(SkillID, lv, false);
    }

    /// <summary>
    /// Checks a building skill and sends it. Required goods must be held by this Building, a target
    /// is picked or auto-selected when the skill uses one, range is enforced by SetAttakRole, and
    /// auto-movement is stopped for skills that cannot be cast while moving. Unlike UseSkill, it
    /// checks no mana, weapon or liveness, and it uses the main player's PK mode.
    /// </summary>
    public bool UseBuildingSkill(int SkillID, int lv)
    {
        var mBuilding = this as Building;
        SkillOne skillInfo = DataManager.Instance.GetSkillByID(SkillID);
        if (skillInfo == null)
        {
            if (LOG.LogError)
                Debug.LogError("Not Find This Skill ID:" + SkillID);
            return false;
        }
        if (!string.IsNullOrEmpty(skillInfo.NeedGoods))
        {
            if (this as Building)
            {
                if (!mBuilding.HaveSkillGood(skillInfo.NeedGoods))
                {
                    UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(100477));
                    return false;
                }
            }
            else
            {
                // A role that is not a Building cannot supply the required goods, so the skill is
                // refused.
                return false;
            }
        }
        float fatkradius = 0.0f;
        var selectType = skillInfo.SelectType;
        if (selectType != 0)
        {
            if (UIManager.Instance.SelectObject == null)
            {
                UIManager.Instance.AutoSelect();
            }
            else
            {
                bool select = false;
                if (!CanAttack(UIManager.Instance.SelectObject, out select, PlayerManager.Instance.MainPlayer.eAttackModel))
                {
                    if (!select)
                    {
                        return false;
                    }
                    UIManager.Instance.AutoSelect();
                }
            }
        }


        fatkradius = TryGetDistanceOffset();

        if (!SetAttakRole(skillInfo.SelectType, skillInfo, lv, fatkradius))
            return false;
        if (!skillInfo.CanMove && bAutoMove)
            SendStopMovToServer();
        // The target is included in the message only when the skill's NotHaveTarget value is 0.
        SendUseBuildingSkill(SkillID, UIManager.Instance.SelectObject, skillInfo.SelectType, skillInfo.isBuildingSkill, transform.forward, skillInfo.NotHaveTarget == 0 ? true : false);
        return true;
    }

    /// <summary>
    /// Full cast path for a player role: liveness and weapon, skill lookup, mana, target selection,
    /// range, then the network request. It returns false when the cast is refused, and also when
    /// the main player is first sent walking toward the target, in which case CurWantSkillID
    /// remembers the skill. playerOperate marks a manual press, which stops auto-fight from
    /// overriding the select type.
    /// </summary>
    public bool UseSkill(int SkillID, int lv, bool playerOperate)
    {
        if (!CanUseSkillNow())
        {
            return false;
        }

        SkillOne skillInfo = DataManager.Instance.GetSkillByID(SkillID);
        if (skillInfo == null)
        {
            if (LOG.LogError)
                Debug.LogError("Not Find This Skill ID:" + SkillID);
            return false;
        }
        if (!EnableToUseSkill(SkillID))
        {
            return false;
        }
        float fatkradius = 0.0f;
        var selectType = skillInfo.SelectType;
        // In auto-fight, every skill except SkillType 3 is treated as needing a target (select
        // type 2) unless the player pressed it. The select type sent to the server is still
        // skillInfo.SelectType.
        if (((Player)this).bAutoFight && skillInfo.SkillType != 3 && !playerOperate)
        {
            selectType = 2;
        }
        if (selectType != 0 || ((Player)this).bAutoFight)
        {
            if (UIManager.Instance.SelectObject == null)
            {
                UIManager.Instance.AutoSelect();
                if (UIManager.Instance.SelectObject == null && selectType == 2)
                {
                    if (!((Player)this).bAutoFight)
                    {
                        UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(100307));
                    }
                    return false;
                }
            }
            else
            {
                bool select = false;
                
                // If the current selection cannot be attacked and CanAttack left select true, a
                // tip is shown (except for monster type 1 or in cross-server trade war scenes) and
                // another target is auto-selected. If select is false, the cast is dropped without
                // reselecting.
                if (!CanAttack(UIManager.Instance.SelectObject, out select, eAttackModel))
                {
                    if (!select)
                    {
                        return false;
                    }
                    bool showtips = true;
                    if (UIManager.Instance.SelectObject.Type == ObjectType.NTYPE_MONSTER)
                    {
                        Monster objMonster = (Monster)UIManager.Instance.SelectObject;
                        if (objMonster.m_MonsterType == 1)
                        {
                            showtips = false;
                        }
                    }

                    if ( showtips && !SceneManager.IsKFTradeWarType )
                    {
                        UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(500142));
                    }
                    UIManager.Instance.AutoSelect();
                    // A required target that auto-selection could not find ends the attempt. The
                    // tip is suppressed during auto-fight.
                    if (UIManager.Instance.SelectObject == null && selectType == 2)
                    {
                        if (!((Player)this).bAutoFight)
                        {
                            UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(100307));
                        }
                        return false;
                    }
                }
            }
        }

        // Monster targets add their configured FarFight padding to the skill range. Any other
        // selection adds 0.
        fatkradius = TryGetDistanceOffset();

        if (!SetAttakRole(selectType, skillInfo, lv, fatkradius))
        {
            return false;
        }
        // Skills that cannot be cast while moving stop both the local auto-movement and the
        // server-side movement before the request goes out.
        if (!skillInfo.CanMove && bAutoMove)
        {
            ((Player)this).StopAutoMove();
            SendStopMovToServer();
        }
        // SendUseSkill can still drop the request (a skill already running, or the 0.2-second
        // throttle) even though this method returns true.
        SendUseSkill(SkillID, UIManager.Instance.SelectObject, skillInfo.SelectType, skillInfo.isBuildingSkill, transform.forward);
        return true;
    }
    /// <summary>
    /// 是否可以技能
    /// </summary>
    /// <param name="SelectType"></param>
    /// <param name="skillInfo"></param>
    /// <param name="lv"></param>
    /// <param name="fatkradius"></param>
    /// <returns></returns>
    private bool SetAttakRole(int SelectType, SkillOne skillInfo, int lv, float fatkradius)
    {
        // No target is fine unless the skill requires one (select type 2). Range is enforced only
        // for the main role and only for skills that select a target.
        SkillTarget = (Role)UIManager.Instance.SelectObject;
        if (SkillTarget == null && SelectType != 2)
        {
            return true;
        }
        if (SkillTarget == null)
        {
            return false;
        }
        if (isMain && SelectType != 0)
        {
            if (!(lv - 1 < skillInfo.skilllvSet.skill_lv.Count && lv - 1 >= 0))
            {
                if (LOG.LogError)
                {
                    Debug.LogError("没有找到技能" + skillInfo.SKILL_ID + " LV " + lv);
                }
            }
            else
            {
                // The range comes from the level entry at lv-1. For example, RangeMax 3.0 plus a
                // FarFight of 1.0 gives 4.0, which the next step reduces to 3.9; a range below 0.1
                // is left as it is.
                CurSkillUseRange = skillInfo.skilllvSet.skill_lv[lv - 1].RangeMax + fatkradius;
            }

            if (CurSkillUseRange >= 0.100f)
            {
                CurSkillUseRange -= 0.100f;
            }

            // Distance is measured on the XZ plane, so height differences between caster and
            // target are ignored.
            Vector3 tPos = new Vector3(SkillTarget.transform.position.x, 0, SkillTarget.transform.position.z);
            Vector3 tPos02 = new Vector3(transform.position.x, 0, transform.position.z);
            if (Vector3.Distance(tPos, tPos02) > CurSkillUseRange)
            {
                // An out-of-range optional target is dropped from the selection and the cast goes
                // ahead without it. An out-of-range required target sends the main player walking
                // to the target's position and refuses the cast for now.
                if (SelectType != 2)
                {
                    UIManager.Instance.SelectObject = null;
                    return true;
                }
                CurWantSkillID = skillInfo.SKILL_ID;
                SkillTargetPos = SkillTarget.transform.localPosition;
                ((Player)this).SetMoveEndPoint(SkillTargetPos, string.Empty, false, true);
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// 判断选中目标是否可以攻击
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="attModel"></param>
    /// <returns></returns>
    public bool CanAttack(BaseObject obj, out bool select, EPKState attModel)
    {
        // select starts true, and only the monster path can clear it. False tells the caller to
        // give up rather than auto-select another target. Types outside the listed ones are never
        // attackable.
        select = true;
        switch (obj.Type)
        {
            case ObjectType.NTYPE_MONSTER:
            case ObjectType.NTYPE_CARRIAGE:
                return CanAttackMonster((Monster)obj, out select);
            case ObjectType.NTYPE_PLAYER:
            case ObjectType.NTYPE_AI_PLAYER:
                return UIManager.Instance.PlayerCanAttactByMain((Player)obj, attModel, 0);
            case ObjectType.NTYPE_BUILD:
                return CanAttackBuilding((Building)obj);
            default:
                return false;
        }
    }

    private bool CanAttackMonster(Monster monster, out bool select)
    {
        select = true;
        // Dead monsters, monsters missing from the config, and monsters whose CanBeAttacked config
        // value is 1 are all refused.
        if (!monster.IsAlive)
        {
            return false;
        }
        MonsterBase tmpInfo = DataManager.Instance.GetMonster(monster.OrgName);
        if (tmpInfo == null)
        {
            return false;
        }

        if (tmpInfo.baseProperty.CanBeAttacked == 1)
        {
            return false;
        }

        // m_MonsterType 1 is refused when Helper.ComperCamp reports a match between its camp and
        // this role's camp. Type 2 has its own rules and returns directly. Any type other than 0,
        // 1 or 2 is refused.
        if (monster.m_MonsterType == 1)
        {
            if (Helper.ComperCamp(monster.m_btCamp, m_btCamp))
            {
                return false;
            }
        }
        else if (monster.m_MonsterType == 2)
        {
            // The main player's own carriage is never attackable. For other carriages, a player
            // below AttackLvLimit is refused quietly with select false. A level gap above
            // AttackLvMax shows a tip and is also refused with select false. For example, a level
            // 80 player against a level 60 carriage is refused when AttackLvMax is below 20.
            if (monster.ID != PlayerManager.Instance.MainPlayer.CarriageID)
            {
                if (PlayerManager.Instance.MainPlayer.byLevel < DataManager.Instance.carriageConfig.misc.AttackLvLimit)
                {
                    select = false;
                    return false;
                }
                if (PlayerManager.Instance.MainPlayer.byLevel - monster.byLevel > DataManager.Instance.carriageConfig.misc.AttackLvMax)
                {
                    UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(96613));
                    select = false;
                    return false;
                }
                return true;
            }
            return false;
        }
        else
        {
            if (monster.m_MonsterType != 0) return false;
        }

        // In cross-server trade war scenes, a monster found in list 0 is attackable only when
        // MyKFZAttackFlag is nonzero and the monster is also found in list 1. Monsters not in list
        // 0 skip this check.
        if (SceneManager.IsKFTradeWarType)
        {
            if( TradeManager.Instance.FindMonstNameByName(monster.OrgName, 0))
            {
                if (TradeManager.Instance.MyKFZAttackFlag == 0)
                {
                    return false;
                }
                if( !TradeManager.Instance.FindMonstNameByName(monster.OrgName, 1))
                {
                    return false;
                }
            }
        }

        return true;
    }

    // 构造距离偏移
    private float TryGetDistanceOffset()
    {
        // Returns 0 unless the selection is a Monster with a config entry. The config is looked up
        // twice, once to test it and once to read FarFight.
        float fatkradius = 0f;
        if ((UIManager.Instance.SelectObject is Monster) && DataManager.Instance.GetMonster(((Monster)UIManager.Instance.SelectObject).OrgName) != null)
        {
            fatkradius = DataManager.Instance.GetMonster(((Monster)UIManager.Instance.SelectObject).OrgName).baseProperty.FarFight;
        }
        return fatkradius;
    }

    private bool CanAttackBuilding(Building bu)
    {
        // The main building and buildings flagged as not attackable are refused first, before any
        // PK mode is considered.
        if(bu.ID == BuildingManager.Instance.MainBuildingID)
        {
            return false;
        }
        if(!bu.bCanAttack)
        {
            return false;
        }
        if(bu.buildingType == EBuildingOwnerType.EBUILDING_TYPE_RIDE)
        {
            if(bu.bCanAttack == true)
            {
                //大漠的旗子是可以点击的
                if(bu.MaxSeatNum == 0)
                {
                    return true;
                }
            }
        }

        // Overwrites this role's own eAttackModel with the main player's mode, so the checks below
        // and later CanAttack calls use the main player's PK setting.
        eAttackModel = PlayerManager.Instance.MainPlayer.eAttackModel;
        if(bu.buildingType == EBuildingOwnerType.EBUILDING_TYPE_FAMILY)
        {
            // Family buildings depend on CheckTradeBuildingCanAttack with the main trade info's
            // family id, and are refused in the idle PK mode.
            if(!bu.CheckTradeBuildingCanAttack(TradeManager.Instance.myTradeInfo.familyid))    
            {
                return false;
            }
            if(eAttackModel == EPKState.PKSTATE_IDLE)
            {
                return false;
            }
            return true;
        }


        // The remaining building types are judged by the player occupying them, so a building with
        // no player is refused.
        Player ply = bu.GetBuildingPlayer();
        if (ply == null)
        {
            return false;
        }

        // On the cross-server battlefield, only crystal teams matter. A building caster uses its
        // occupant's team, a player uses its own, and any other caster stays at team 0. A
        // different team from the occupant makes the building attackable.
        if(SceneManager.NowInCrossBattlefield)//跨服战场
        {
            int tTeam = 0;
            if(this.Type == ObjectType.NTYPE_BUILD)
            {
                tTeam = GetComponent<Building>().GetBuildingPlayerCrystalTeam();
            }
            else if(this.Type == ObjectType.NTYPE_PLAYER)
            {
                tTeam = ((Player)this).CrystalTeam;
            }
            if(tTeam != ply.CrystalTeam)
            {
                return true;
            }
        }
        else
        {
            // Outside the battlefield, peace mode allows the attack only when the occupant is on
            // the temporary PK list. Free, battle and family modes always allow it, and any other
            // mode refuses.
            if (eAttackModel == (int)EPKState.PKSTATE_PEACE)
            {
                if (ObjectManager.Instance.ContainsTempPK(ply.ID))
                {
                    return true;
                }
            }

            if (eAttackModel == EPKState.PKSTATE_FREE)
            {
                return true;
            }

            if (eAttackModel == EPKState.PKSTATE_BATTLE)
            {
                return true;
            }

            if (eAttackModel == EPKState.PKSTATE_FAMILY)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 角色是否可以使用技能
    /// </summary>
    /// <returns></returns>
    private bool CanUseSkillNow()
    {
        // A role must be alive and have a weapon equipped. The missing-weapon case shows a tip,
        // while a dead role fails silently.
        if (!IsAlive)
        {
            return false;
        }

        if (((Player)this).GetEquipment(EQUIP_POS.EPOS_WEAPON) == null)
        {
            UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(100165));
            return false;
        }

        return true;
    }
    private float GetPublicCD(float PcD)
    {
        // Players get a cooldown scaled by action speed clamped to 50–500, and other roles get -1,
        // which ends the countdown at once. Example: PcD 1000 with speed 100 gives 5000 + 4500 +
        // 500 = 10000, whose square root is 100, so the factor is 1.0 and the result is 1.0 s. At
        // speed 500 the sum is 40000, its root is 200, and the result is 0.5 s.
        if (this is Player)
        {
            float s = ActionSpeed;
            if (s > 500f)
            {
                s = 500f;
            }
            else if (s < 50f)
            {
                s = 50f;
            }
            // The scaled value is truncated to a whole number before being divided by 1000, so the
            // result moves in steps of 0.001.
            int a = (int)(PcD * (100f / Mathf.Sqrt(5000f + s * 45f + s * s * 0.05f)));
            return a / 1000f;
        }
        return -1f;
    }
    /// <summary>
    /// Starts the local presentation of a cast. It sets the wait timers and the current skill,
    /// marks a skill as running, turns the caster toward its fight direction, then plays either the
    /// next combo action or the single action. The skill level entry is read at lv-1.
    /// </summary>
    private void playSkill(SkillOne skillInfo, int lv, Role User, Role AttackRole, bool AutoPlay, float CasterFaceDir)
    {
        CurSkillWaitTime = skillInfo.SkillLastTime;
        SkillPublicCD = GetPublicCD(skillInfo.PublicCD);
        curSkillCanMove = skillInfo.CanMove;
        CurUseSkillID = skillInfo.SKILL_ID;
        bSkillDo = true;
        bSkillFindWay = false;
        SkillPlayInfo info = new SkillPlayInfo();
        // 获得Level对应的技能信息
        for (int i = 0; i < skillInfo.skilllvSet.skill_lv[lv - 1].skillState.skillPlay.Count; i++)
        {
            // Picks the play entry with RIndex 1 for this level. If several entries match, the
            // last one wins.
            if (skillInfo.skilllvSet.skill_lv[lv - 1].skillState.skillPlay[i].RIndex == 1)
            {
                info = skillInfo.skilllvSet.skill_lv[lv - 1].skillState.skillPlay[i];
            }
        }

        // A skill that needs a target but has none plays only the animation of its first action,
        // with no effects and no turning.
        if (null == AttackRole && skillInfo.SelectType == 2)
        {
            if (info.skillActions.Count > 0)
            {
                PlayAction(info.skillActions[0].ActionID, false, info.skillActions[0].DelayTime);
            }
            return;
        }

        // The caster's face direction is turned into a vector. Pets instead aim at their target on
        // the XZ plane, normalized.
        FightDir = Helper.GetDir(CasterFaceDir);
        if (isMain)
        {
            SoundManager.Instance.StopAllRun();
        }
        if (Type == ObjectType.NTYPE_PET)
        {
            if (AttackRole != null)
            {
                FightDir = AttackRole.transform.position - transform.position;
                FightDir = new Vector3(FightDir.x, 0, FightDir.z);
                FightDir = FightDir.normalized;
            }
        }

        if (FightDir != Vector3.zero && skillInfo.CanRotate)
        {
            transform.rotation = Quaternion.LookRotation(FightDir);
        }
        // FightDir is reset after it is used, so a later cast without a direction does not reuse
        // this one.
        FightDir = Vector3.zero;
        if (AttackRole == null)
        {
            // From here on, a missing target means the caster itself, so effects that bind to the
            // target still have a transform.
            AttackRole = this;
        }
        if (info.skillActions.Count > 1)
        {
            // Multi-action skills step through their actions as a combo. With 3 actions,
            // successive casts play index 0, 1, 2, and the stored 3 then wraps to 0. The window is
            // reset to CamBomTime after each cast.
            int tIndex = GetSkillCamBomIndex(CurUseSkillID);
            if (tIndex >= info.skillActions.Count || tIndex < 0)
            {
                tIndex = 0;
            }
            PlaySkill(info.skillActions[tIndex], AttackRole, User, skillInfo.SKILL_ID);
            tIndex++;
            SetSkillCamBom(CurUseSkillID, tIndex, skillInfo.CamBomTime);
        }
        else if (info.skillActions.Count == 1)
        {
            PlaySkill(info.skillActions[0], AttackRole, User, skillInfo.SKILL_ID);
        }
    }

    /// <summary>
    /// Only matters while a sustained skill is active. The main role outside auto-fight keeps the
    /// cast open indefinitely. In auto-fight, each expiry re-arms both timers for 1 s and uses up
    /// one AutoUseSustainedTime; when that reaches 0, a stop message is sent and the cast may end.
    /// A starting count of 3 gives two extra 1-second holds.
    /// </summary>
    private bool _CheckSpecialSkill()
    {
        if (SkillSustainedID != 0)
        {
            if (IsMain && ((Player)this).bAutoFight)
            {
                CurSkillWaitTime = 1f;
                SkillPublicCD = 1f;
                ((Player)this).AutoUseSustainedTime--;
                if (((Player)this).AutoUseSustainedTime > 0)
                {
                    return true;
                }
                MSGC2S_STOPLEADSKILL scmsg = new MSGC2S_STOPLEADSKILL();
                NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(scmsg));
                return false;
            }
            else if (IsMain)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Tells the server to stop the sustained skill if one is active. Local state is cleared later,
    /// when EndSkill arrives.
    /// </summary>
    public void CheckWillStopSKill()
    {
        if (SkillSustainedID > 0)
        {
            MSGC2S_STOPLEADSKILL scmsg = new MSGC2S_STOPLEADSKILL();
            NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(scmsg));
        }
    }
    /// <summary>
    /// Subtracts Time.fixedDeltaTime on each call while a skill is running and does nothing for
    /// dead roles. When both timers are past -0.01, it clears the running skill, destroys sustained
    /// effects, reopens walking and lets the main player's auto play continue.
    /// </summary>
    public void UpdateSkillWait()
    {
        if (!IsAlive)
        {
            return;
        }
        if (bSkillDo)
        {
            // Example: a wait of 0.5 s, a cooldown of 0.2 s and a step of 0.02 s end the cast on
            // the first call after about 26 steps, once the wait reaches about -0.02.
            if (CurSkillWaitTime > -0.01f || SkillPublicCD > -0.01f)
            {
                CurSkillWaitTime -= Time.fixedDeltaTime;
                SkillPublicCD -= Time.fixedDeltaTime;
                return;
            }
            else
            {
                if (IsMain && _CheckSpecialSkill())
                {
                    return;
                }
                // Roles other than the main one keep a sustained cast open until EndSkill clears
                // SkillSustainedID.
                if (!IsMain && SkillSustainedID != 0)
                {
                    return;
                }
                CurUseSkillID = 0;
                bSkillDo = false;
                bSkillFindWay = false;
                destroySustainedEffect();
                SetCanWalkAction();//角色技能播放结束
                curSkillAction = 0;
                if (isMain)
                {
                    ((Player)this).WaitAutoTime();
                }
            }
        }
    }
    /// <summary>
    /// Height is ignored by copying this role's y into pos. Points closer than 0.1 on the XZ plane
    /// count as already reached.
    /// </summary>
    protected bool NeedMove(Vector3 pos)
    {
        pos.y = transform.localPosition.y;
        if (Vector3.Distance(pos, transform.localPosition) < 0.1f)
        {
            return false;
        }
        return true;
    }

    private void destroySustainedEffect()
    {
        if (SustainedIDEffectIndex.Count == 0)
        {
            return;
        }
        for (int i = 0; i < SustainedIDEffectIndex.Count; i++)
        {
            EffectManager.Instance.DestroyEffectInIndex(SustainedIDEffectIndex[i]);
        }
        SustainedIDEffectIndex.Clear();
    }

    /// <summary>
    /// 单个技能表现
    /// </summary>
    /// <param name="skillA"></param>
    /// <param name="AttackRole"></param>
    /// <param name="User"></param>
    /// <param name="sID"></param>
    private void PlaySkill(SkillAction skillA, Role AttackRole, Role User, int sID)
    {
        // Plays one combo action: a sound (gender-dependent for players, from the monster config
        // for monsters), then the animation, then the configured effects. Effects are skipped
        // according to the effect quality setting and the current effect count.
        if (Type == ObjectType.NTYPE_PLAYER || Type == ObjectType.NTYPE_AI_PLAYER)
        {
            SoundManager.Instance.PlaySoundForce(DataManager.Instance.GetRoleSoundByIndex(skillA.SoundRoleIndex, (EGENDER)byGender), false);
        }
        else
        {
            if (Type == ObjectType.NTYPE_MONSTER)
            {
                MonsterBase MonsterInfo = DataManager.Instance.GetMonster(OrgName);
                if (MonsterInfo != null && skillA.SoundRoleIndex > 0)
                    SoundManager.Instance.PlaySoundForce(MonsterInfo.GetSoundNameByIndex(skillA.SoundRoleIndex), false);
            }
        }

        // 先播放动作
        PlayAction(skillA.ActionID, false, skillA.DelayTime);

        // Summons of other players need quality 2 or higher to show effects. Quality 0 shows none
        // for anyone, and quality 1 shows them only for the main role.
        int EffQuality = LocalSetting.SysSetting.EffectQuality;
        if (Type == ObjectType.TYPE_SUMMON)
        {
            if (((Summon)this).MasterID != PlayerManager.Instance.MainPlayerID)
            {
                if (EffQuality <= 1)//保证伙伴特效表现低
                {
                    return;
                }
            }
        }

        if (EffQuality == 0)
        {
            return;
        }
        else if (EffQuality == 1)
        {
            if (!isMain)
            {
                return;
            }
        }

        // Roles other than the main one skip effects once EffectManager already holds more than
        // 50.
        if (!isMain)//只有主角才能保证高效率表现
        {
            if (EffectManager.Instance.GetCurEffectNum() > 50)
            {
                return;
            }
        }

        for (int i = 0; i < skillA.skillEffects.skillEffectInfos.Count; i++)
        {
            SkillEffectInfo EffectInfo = skillA.skillEffects.skillEffectInfos[i];
            if (EffectInfo.TargetType == 2)
            {
                if (null == AttackRole)
                {
                    continue;
                }
            }

            // TargetType 1 binds the effect to the caster, and any other value binds it to the
            // attack target, using the matching bind position field.
            Transform bindtrans = EffectInfo.TargetType == 1 ? GetBindTrans(User, EffectInfo.BindPos) : GetBindTrans(AttackRole, EffectInfo.BindPosOther);


            Role bindrole = EffectInfo.TargetType == 1 ? User : AttackRole;

            Transform billboardTarget = null;
            // BillBoardTargetType 1 faces the caster, and any other value faces the attack target.
            if (EffectInfo.BillBoardTargetType == 1)
                billboardTarget = User.transform;
            else
                billboardTarget = AttackRole.transform;

            // Unity cannot start coroutines on an inactive GameObject, so all effects are skipped
            // while this role is hidden.
            if (gameObject.activeSelf)
            {
                switch (EffectInfo.EType)
                {
                    // 固定位置特效
                    case 1:
                        if (bindtrans == null || User == null)
                            continue;
                        StartCoroutine(EffectManager.Instance.PlayerEffect(EffectInfo.EffectID, bindtrans.position, EffectInfo.LastTime, EffectInfo.bLoop, User.transform.localRotation, EffectInfo.SoundID, EffectInfo.DelayTime, EffectInfo.Scale, false, bindtrans, 0, EffectInfo.haveBillBoard, billboardTarget));
                        break;
                    // 默认移动特效
                    case 2:
                        if (bindtrans == null || User == null) continue;
                        StartCoroutine(EffectManager.Instance.PlayerEffect(EffectInfo.EffectID, bindtrans, User.transform.forward, EffectInfo.LastTime, EffectInfo.bLoop, EffectInfo.Speed, EffectInfo.MaxDistance, User.transform.localRotation, EffectInfo.SoundID, EffectInfo.DelayTime, EffectInfo.Scale, EffectInfo.haveBillBoard, billboardTarget));
                        break;
                    // 根据路径播放目标移动特效
                    case 3:
                        if (bindtrans == null || AttackRole == null || bindrole == null) continue;
                        // A LastTime below -0.01 selects mode 4 and any other value selects mode 1
                        // in EffectManager.
                        int tType = EffectInfo.LastTime < -0.01f ? 4 : 1;
                        StartCoroutine(EffectManager.Instance.PlayerEffect(EffectInfo.EffectID, bindtrans, EffectInfo.LastTime,
                            EffectInfo.bLoop, AttackRole.transform.localRotation, EffectInfo.SoundID, EffectInfo.DelayTime, bindrole, tType, 0, EffectInfo.Scale, EffectInfo.haveBillBoard, billboardTarget));
                        break;
                    // 根据路径播放Bezier移动特效
                    case 4:
                        if (bindtrans == null) continue;
                        StartCoroutine(EffectManager.Instance.PlayerEffect(EffectInfo.EffectID, GetBindPos(EffectInfo.BindPos), bindtrans, EffectInfo.LastTime, EffectInfo.bLoop, EffectInfo.Speed, EffectInfo.MaxDistance, transform.localRotation, EffectInfo.SoundID, EffectInfo.DelayTime, EffectInfo.Scale, EffectInfo.BesierType, EffectInfo.BesierDis, EffectInfo.haveBillBoard, billboardTarget));
                        break;
                    // 屏幕中心播放目标移动特效
                    case 5:
                        // Screen-center effects are shown only for the main role.
                        if (isMain)
                        {
                            int type = EffectInfo.LastTime < -0.01f ? 4 : 1;
                            StartCoroutine(EffectManager.Instance.PlayerEffect(EffectInfo.EffectID, UIManager.Instance.GetCenterPos, EffectInfo.LastTime,
                            EffectInfo.bLoop, AttackRole.transform.localRotation, EffectInfo.SoundID, EffectInfo.DelayTime, bindrole, type, 0, EffectInfo.Scale, EffectInfo.haveBillBoard, billboardTarget));
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 播放技能
    /// </summary>
    /// <param name="skillID"></param>
    /// <param name="lv"></param>
    /// <param name="targetID"></param>
    /// <param name="targetType"></param>
    /// <param name="FightDir"></param>
    public void PlaySkill(int skillID, int lv, int targetID, int targetType, float FightDir)
    {
        // Handles a cast reported by the server. It records sustained skills (and, for the main
        // role, their auto-use count), shakes the main player's view when the skill has a shake
        // type, resolves the target by type and id, and then runs the local presentation. An
        // unknown skill id is ignored.
        SkillOne Skill = DataManager.Instance.GetSkillByID(skillID);//获取技能信息
        bool autoPlay = false;
        if (Skill == null)
        {
            return;
        }

        if (Skill.SkillUseSustained)
        {
            SkillSustainedID = Skill.SKILL_ID;
                if (IsMain)
                {
                    ((Player)this).AutoUseSustainedTime = Skill.SkillAutoUseSustainedTime;
                }
        }
        else
        {
            // Starting any skill that is not sustained removes the effects of a previous sustained
            // one.
            destroySustainedEffect();
        }

        if (Type == ObjectType.NTYPE_PLAYER || Type == ObjectType.NTYPE_AI_PLAYER)
        {
            if (IsMain && Skill.ShakeType != 0)
            {
                PlayerManager.Instance.MainPlayer.SetShakeByType(Skill.ShakeType, Skill.ShakeDelayTime);
            }
        }
        // A target that is no longer known to ObjectManager is passed as null, and playSkill then
        // falls back to the caster.
        if (ObjectManager.Instance.HasRole((uint)targetType, (uint)targetID))
        {
            Role Target = ObjectManager.Instance.GetRole((uint)targetType, (uint)targetID);
            playSkill(Skill, lv, this, Target, autoPlay, FightDir);
        }
        else
        {
            playSkill(Skill, lv, this, null, autoPlay, FightDir);
        }
    }

    /// <summary>
    /// 停止移动
    /// </summary>
    public void SendStopMovToServer()
    {
        // Only the main role reports its stop position, using its current XZ and the current map
        // id.
        if (!isMain)
            return;
        MSGC2S_C2LOGIC_SHAPEMOVE_STOP stopmsg = new MSGC2S_C2LOGIC_SHAPEMOVE_STOP();
        stopmsg.fEndX = this.transform.position.x;
        stopmsg.fEndZ = this.transform.position.z;
        stopmsg.regionid = SceneManager.CurMapID;
        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(stopmsg));
    }
    /// <summary>
    /// Reports the stop position for this role's ID as a building, with no main-role check.
    /// </summary>
    public void BuildSendStopMovToServer()
    {
        MSGC2S_RIDEBUILDINGSTOPMOVE stopmsg = new MSGC2S_RIDEBUILDINGSTOPMOVE();
        stopmsg.buildingID = ID;
        stopmsg.fEndX = this.transform.position.x;
        stopmsg.fEndZ = this.transform.position.z;
        stopmsg.regionid = SceneManager.CurMapID;
        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(stopmsg));
    }

    /// <summary>
    /// 发送玩家的骑乘技能到服务器
    /// </summary>
    /// <param name="SkillID"></param>
    /// <param name="role"></param>
    /// <param name="selectType"></param>
    /// <param name="isBuildingSkill"></param>
    /// <param name="fDir"></param>
    public void SendUseBuildingSkill(int SkillID, BaseObject role, int selectType, bool isBuildingSkill, Vector3 fDir, bool sendROle)
    {
        // The seat comes from the main building's seat position. With no usable target, the
        // destination is this building's own XZ.
        MSGC2S_USERIDESKILL cmsg = new MSGC2S_USERIDESKILL();
        cmsg.buildingID = ID;
        cmsg.seatID = (int)BuildingManager.Instance.MainBuilding.MainSeatPos;
        cmsg.skillID = (uint)SkillID;
        if (role != null && sendROle != false)
        {
            cmsg.targettype = (uint)role.Type;
            cmsg.targetid = role.ID;
            cmsg.dest_x = (int)role.transform.position.x;
            cmsg.dest_z = (int)role.transform.position.z;
        }
        else
        {
            cmsg.dest_x = this.transform.position.x;
            cmsg.dest_z = this.transform.position.z;
        }
        UIManager.Instance.SetSkillIsSendUse(SkillID);
        cmsg.fdir = Helper.GetRadian(fDir.normalized.x, fDir.normalized.z);
        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(cmsg));
    }
    /// <summary>
    /// 发送使用技能
    /// </summary>
    public void SendUseSkill(int SkillID, BaseObject role, int selectType, bool isBuildingSkill, Vector3 fDir)
    {
        // Ignored while a skill is still running.
        if (bSkillDo)
        {
            return;
        }

        if (isMain)
        {
            // The pending wanted and random skill ids are cleared before the throttle check, so
            // they are cleared even when the message itself is then dropped.
            if (SkillID == (DataManager.Instance.PlayerWantUse))
            {
                DataManager.Instance.PlayerWantUse = 0;
            }
            if (SkillID == (((Player)this).RandomSkillID))
            {
                ((Player)this).RandomSkillID = 0;
            }
        }
        //选中类型为0不选中的时候role可以为null
        if ((null == role) && (selectType == 2))
        {
            return;
        }
        // Example: a send at 10.00 s blocks another at 10.15 s, and the next one is allowed from
        // 10.20 s. The timestamp is updated only when a message is actually sent.
        if (Time.realtimeSinceStartup - lastSendTime < 0.2f)
        {
            return;
        }
        lastSendTime = Time.realtimeSinceStartup;
        MSGC2S_USESKILL cmsg = new MSGC2S_USESKILL();
        cmsg.nSkillID = SkillID;
        cmsg.fCastPosX = transform.position.x;
        cmsg.fCastPosZ = transform.position.z;
        cmsg.mapID = SceneManager.CurMapID;
        cmsg.fCastDir = Helper.GetRadian(fDir.normalized.x, fDir.normalized.z);
        UIManager.Instance.SetSkillIsSendUse(SkillID);
        if (role != null)
        {
            cmsg.nTargetID = (int)role.ID;
            cmsg.nTargetType = (int)role.Type;
            cmsg.nTargetX = role.transform.position.x;
            cmsg.nTargetY = role.transform.position.z;
            // The first manual cast on a non-player target outside auto-fight remembers that
            // target's object name as the normal target. OnDeath and ChangeHp clear the flag again
            // when the selection dies.
            if (!DataManager.Instance.bNomalSkill && !((Player)this).bAutoFight && role.Type != ObjectType.NTYPE_PLAYER)  //左下角存储的不自动锁定的怪物锁定
            {
                DataManager.Instance.bNomalSkill = true;
                DataManager.Instance.objNormalTarget = role.transform.name;
            }
        }
        else
        {
            cmsg.nTargetX = transform.position.x;
            cmsg.nTargetY = transform.position.z;
        }
        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(cmsg));
    }

    /// <summary>
    /// 销毁角色特效
    /// </summary>
    public void DestroyEffect()
    {
        // Destroys every tracked effect. If this role is the current UI selection, the selection
        // is also cancelled so the UI does not keep pointing at it.
        for (int i = 0; i < effectIndex.Count; i++)
        {
            EffectManager.Instance.DestroyEffectInIndex(effectIndex[i]);
        }
        effectIndex.Clear();
        if (UIManager.Instance.SelectObject != null)
        {
            if (UIManager.Instance.SelectObject.gameObject == gameObject)
            {
                UIManager.Instance.CancelSelectObject();
            }
        }
    }

    public void ClearNullEffect()
    {
        // Removing at i and then stepping i back keeps the element that shifted into slot i from
        // being skipped.
        for (int i = 0; i < effectIndex.Count; i++)
        {
            if (EffectManager.Instance.EffectIsNull(effectIndex[i]))
            {
                effectIndex.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// 重现显示自己身上的效果
    /// </summary>
    public void ReShowEffect()
    {
        // Destroys and replays every buff effect, keeping the buffs themselves.
        ClearBuffEffect();
        ShowBuffEffect();
    }

    Transform GetBindTrans(Role target, int bindPos)
    {
        return target.GetBindPos(bindPos);
    }
    #endregion

    /**********/
    #region 技能服务器返回数据
    // 结束技能等待
    public void EndSkill(int skillID)
    {
        // The sustained marker is always cleared. The current skill is cleared only when the ended
        // skill is the one still playing, so an end notice for an older skill does not cut off a
        // newer cast.
        SkillSustainedID = 0;
        if (skillID == CurUseSkillID)
        {
            CurUseSkillID = 0;
            curSkillAction = 0;
        }
    }
    public int GetCurUseSkill()
    {
        return CurUseSkillID;
    }
    #endregion

    /**********/
    #region 受到伤害或属性变化通知
    // 播放技能(纯客户端,提示:不发给逻辑服消息)
    private void playSkill(SkillOne skillInfo, int lv, Role User, Role AttackTransform)
    {
        // Local presentation with facing angle 0. Nothing is sent to the server.
        playSkill(skillInfo, lv, User, AttackTransform, false, 0f);
    }
    /// <summary>
    /// 播放技能
    /// </summary>
    /// <param name="skillID"></param>
    /// <param name="target"></param>
    public void PlaySkillClient(int skillID, int lv, Role target)
    {
        // Runs the cast presentation locally with facing angle 0 and sends nothing.
        SkillOne Skill = DataManager.Instance.GetSkillByID(skillID);//获取技能信息
        playSkill(Skill, lv, this, target, true, 0f);
    }
    #endregion

    /**********/
    #region 其他方法
    public class SkillCambomInfo
    {
        /// <summary>
        /// CurIndex is the next action index to play, and ContinueAttactTime is the seconds left
        /// before the combo resets.
        /// </summary>
        public int CurIndex;
        public int SkillID;
        public float ContinueAttactTime;
    }
    // 技能动作获取数据
    private int GetSkillCamBomIndex(int sID)
    {
        // Linear search by skill id. Without an entry the combo starts at action 0.
        for (int i = 0; i < SkillCBInfo.Count; i++)
        {
            if (SkillCBInfo[i].SkillID == sID)
            {
                return SkillCBInfo[i].CurIndex;
            }
        }
        return 0;
    }
    // 技能动作设置数据
    private void SetSkillCamBom(int sID, int aIndex, float CamBomTime)
    {
        // Refreshes an existing entry in place, or adds one, so each skill has at most one entry.
        for (int i = 0; i < SkillCBInfo.Count; i++)
        {
            if (SkillCBInfo[i].SkillID == sID)
            {
                SkillCBInfo[i].CurIndex = aIndex;
                SkillCBInfo[i].ContinueAttactTime = CamBomTime;
                return;
            }
        }
        SkillCambomInfo tInfo = new SkillCambomInfo();
        tInfo.SkillID = sID;
        tInfo.CurIndex = aIndex;
        tInfo.ContinueAttactTime = CamBomTime;
        SkillCBInfo.Add(tInfo);
    }

    protected void UpdateSkillCambom()
    {
        // Each call takes one fixed step off every window. For example, 0.3 s with 0.02 s steps is
        // removed after 15 calls, once it is at or below 0.01. Stepping i back keeps the loop from
        // skipping an entry after a removal.
        for (int i = 0; i < SkillCBInfo.Count; i++)
        {
            SkillCBInfo[i].ContinueAttactTime -= Time.fixedDeltaTime;
            if (SkillCBInfo[i].ContinueAttactTime <= 0.01f)
            {
                SkillCBInfo.RemoveAt(i);
                i--;
            }
        }

    }
    #endregion

    /**********/
    #region 事件处理
    // 添加伤害信息
    public IEnumerator OnHurt(ulong hurtHp, uint eleHpHurt, ulong curHp, byte bDodge, byte ct,
        byte harmabsorb, byte ucRebound, uint delay, uint
        YsSkillIndex, int Elmtype, int ElmtypeValue, bool isPet = false)
    {

        // The coroutine first waits the delay in seconds, so hurt text and HP can be shown in time
        // with a delayed hit.
        if (delay >= 0.01f)
        {
            yield return new WaitForSeconds(delay);
        }

        if (curHp < 0)
        {
            curHp = 0;
        }

        // HP is applied before any HUD checks, so the health bar updates even when this role has
        // no hurt text.
        ChangeHp(curHp);

        // The main role shows its numbers bottom-left and other roles top-right. The dodge, absorb
        // and elemental branches move them elsewhere.
        ShowHUDType showT = ShowHUDType.TOPLEFT;
        if (IsMain)
        {
            showT = ShowHUDType.BOTTOMLEFT;
        }
        else
        {
            showT = ShowHUDType.TOPRIGHT;
        }
        if (bDodge == 0)
        {
            if (harmabsorb == 0)
            {
                // A living monster plays action 1201 unless it is in the middle of a skill, then
                // applies its hurt material effect.
                if (Type == ObjectType.NTYPE_MONSTER && isAlive)
                {
                    //用于怪物受击上色的材质处理
                    if (!bSkillDo)//技能期间不进行趴窝
                    {
                        PlayAction(1201, false, 0.1f);
                    }
                    SetMatHurtEffect();
                }

                // 伤害信息
                if (hurtText == null)
                {
                    // Stopping here also skips the elemental lines further down.
                    yield break;
                }

                // 反弹伤害
                if (ucRebound == 1)
                {
                    // Rebound damage is shown in orange for every role.
                    if (isMain)
                    {
                        hurtText.Add("-" + hurtHp, EMyColor.Orange, 0f, showT, 20, null, UIWidget.Pivot.Center);
                    }
                    else
                    {
                        hurtText.Add("-" + hurtHp, EMyColor.Orange, 0f, showT, 20, null, UIWidget.Pivot.Center);
                    }
                }
                else if (ct == 0)
                {
                    // Normal hits are red on the main role, yellow when isPet is set, and white
                    // otherwise.
                    if (isMain)
                    {
                        hurtText.Add("-" + hurtHp, EMyColor.Red, 0f, showT, 20, null, UIWidget.Pivot.Center);
                    }
                    else
                    {
                        if (isPet)
                        {
                            hurtText.Add("-" + hurtHp, EMyColor.YELLOW, 0f, showT, 20, null, UIWidget.Pivot.Center);
                        }
                        else
                        {
                            hurtText.Add("-" + hurtHp, EMyColor.White, 0f, showT, 20, null, UIWidget.Pivot.Center);
                        }
                    }
                }
                //会心伤害
                else
                {
                    // Critical hits put a localized prefix before the number. Only a critical on
                    // another non-pet role shakes the main player.
                    if (isMain)
                    {
                        hurtText.Add("[ffffff]" + DataManager.Instance.GetString(150073)
                             + "[-] -" + hurtHp, EMyColor.White, 0f, showT, 20, null, UIWidget.Pivot.Center);
                    }
                    else
                    {
                        if (isPet)
                        {
                            hurtText.Add("[ffffff]" + DataManager.Instance.GetString(150073)
                            + "[-] -" + hurtHp, EMyColor.YELLOW, 0f, showT, 20, null, UIWidget.Pivot.Center);
                        }
                        else
                        {
                            hurtText.Add("[ffffff]" + DataManager.Instance.GetString(150073)
                            + "[-] -" + hurtHp, EMyColor.White, 0f, showT, 20, null, UIWidget.Pivot.Center);
                            PlayerManager.Instance.MainPlayer.SetShake(-0.2f, 0.2f, 0.05f, -1f, EShakeType.SHAKE_X);
                        }
                    }
                }
            }
            else//伤害吸收
            {
                // An absorbed hit shows a localized text in place of a number, yellow for pets.
                // The main role and pets show it top-left.
                if (IsMain || isPet)
                {
                    showT = ShowHUDType.TOPLEFT;
                }
                if (hurtText == null)
                {
                    yield break;
                }

                if (!isPet)
                {
                    hurtText.Add(DataManager.Instance.GetString(100078), EMyColor.White, 0f, showT, 20, null, UIWidget.Pivot.Center);
                }
                else
                {
                    hurtText.Add(DataManager.Instance.GetString(100078), EMyColor.YELLOW, 0f, showT, 20, null, UIWidget.Pivot.Center);
                }
            }

        }
        else
        {
            // A dodge shows a single localized text, placed top-left for the main role.
            if (IsMain)
            {
                showT = ShowHUDType.TOPLEFT;
            }
            //伤害闪避
            if (hurtText == null)
            {
                yield break;
            }
            hurtText.Add(DataManager.Instance.GetString(100077), EMyColor.White, 0f, showT, 20, null, UIWidget.Pivot.Center);
        }

        // Extra elemental HP damage is shown as its own red number, bottom-right for the main role
        // and top-left for others.
        if (eleHpHurt > 0)
        {
            // 伤害信息
            if (hurtText == null)
            {
                yield break;
            }
            if (isMain)
            {
                showT = ShowHUDType.BOTTOMRIGHT;
            }
            else
            {
                showT = ShowHUDType.TOPLEFT;
            }
            hurtText.Add("-" + eleHpHurt, EMyColor.Red, 0f, showT, 20, null, UIWidget.Pivot.Center);
        }
        // 元素技能伤害ID 目前最多只有一个名字将会是 属性技能.属性+伤害+ID[-] 伤害
        if (Elmtype > 0 && ElmtypeValue > 0 && YsSkillIndex > 0)
        {
            // The element skill line is built from the element's color text, the skill name and
            // the value, and is colored by the element's color id. All three inputs must be
            // positive.
            if (isMain)
            {
                showT = ShowHUDType.BOTTOMRIGHT;
            }
            else
            {
                showT = ShowHUDType.TOPLEFT;
            }
            hurtText.Add(DataManager.Instance.GetYsSkillColorDesString(Elmtype) +
                DataManager.Instance.GetYsSkillNameID((int)YsSkillIndex) + "[-] -"
                + ElmtypeValue, (EMyColor)DataManager.Instance.GetYsSkillColorID(Elmtype), 0f
                , showT, 20, null, UIWidget.Pivot.Center);
        }
    }

    public void ShowRecoverInfo(ulong HpMp, EMyColor showcolor)
    {
        // Zero recoveries produce no text.
        if (HpMp <= 0)
        {
            return;
        }
        if (hurtText == null)
        {
            return;
        }
        string strDmg = "+" + HpMp;
        hurtText.Add(strDmg, showcolor, 0f, ShowHUDType.TOPLEFT, 20, null, UIWidget.Pivot.Center);
    }

    public void ShowMoneyInfo(int money)
    {
        if (hurtText != null)
        {
            string strDmg = "[ffffff]" + DataManager.Instance.GetString(100057) + "[-]+" + money;
            hurtText.Add(strDmg, EMyColor.Orange, 0f, ShowHUDType.TOPLEFT, 20, null, UIWidget.Pivot.Center);
        }
    }

    /// <summary>
    /// Type 1 uses the gain text, and any other type uses the loss text.
    /// </summary>
    public void ShowExploitInfo(uint exploit, int type)
    {
        if (hurtText != null)
        {
            string strDmg = string.Empty;
            //type 1 增加 type 2 减少
            if (type == 1)
            {
                strDmg = DataManager.Instance.GetString(100263) + exploit;
            }
            else
            {
                strDmg = DataManager.Instance.GetString(100264) + exploit;
            }
            hurtText.Add(strDmg, EMyColor.Orange, 0f, ShowHUDType.TOPLEFT, 20, null, UIWidget.Pivot.Center);
        }
    }
    /// <summary>
    /// 角色开始说话
    /// </summary>
    /// <param name="strid">话语ID</param>
    /// <param name="lasttime">持续时间</param>
    public void OnTalk(int strid, int movieID, float lasttime)
    {
        // A strid of 0 asks DataManager for a talk id from the given movie. Nothing happens when
        // the role has no talk HUD.
        if (HUDtalk != null)
        {
            if (strid == 0)
            {
                strid = (DataManager.Instance.GetTalkMovieRD(movieID));//获取一个随机ID
            }
            HUDtalk.Talk(strid, lasttime);
        }
    }

    /// <summary>
    /// 角色死亡
    /// </summary>
    public void OnDeath()
    {
        // Sets HP to 0, updates the main role's auto-fight and tip flags, plays a monster's death
        // sound when music is on, drops the role from the UI selection, and starts the death
        // sequence.
        ChangeHp(0);
        if (isMain)
        {
            // The main role leaves auto-fight unless auto-reborn is set. With auto-reborn in a
            // room auto-fight, the room search is called with false instead.
            if (!((Player)this).autoFightSetting.AutoReborn)
            {
                ((Player)this).SetAutoFight(false, false);
            }
            else if (((Player)this).roomAutoFight)
            {
                DataManager.Instance.RoomFindRole(false);
            }
            LocalSetting.CanTipHP = true;
            LocalSetting.CanTipMP = true;
        }
        if (!LocalSetting.SysSetting.CloseMusic)
        {
            if (Type == ObjectType.NTYPE_MONSTER)
            {
                MonsterBase MonsterInfo = DataManager.Instance.GetMonster(OrgName);
                if (MonsterInfo != null && MonsterInfo.baseProperty.DeathSound > 0)
                {
                    SoundManager.Instance.PlaySoundForce(MonsterInfo.baseProperty.DeathSound, false);
                }
            }
        }
        if ((UIManager.Instance.SelectObject != null) && (ID == UIManager.Instance.SelectObject.ID))
        {
            if (DataManager.Instance.bNomalSkill)
            {
                DataManager.Instance.bNomalSkill = false;
            }
            UIManager.Instance.CancelSelectObject();
        }
        ChangeHp(0);
        // The coroutine runs on App.Instance rather than on this role, so its timed removal does
        // not depend on this role's GameObject staying active.
        App.Instance.StartCoroutine(EDeath());
    }

    /// <summary>
    /// 死亡消失逻辑
    /// </summary>
    IEnumerator EDeath()
    {
        // Marks the role dead and stops movement. The death action 1200 plays only in the normal
        // model state.
        SetIsAlive(false);
        moveController.StopMove();
        if (IsModelState(ModelState.Normal))
        {
            PlayAction(1200, false, 0.1f);
        }

        // Monsters and buildings clear their buffs after 1 s and are removed from ObjectManager 2
        // s later. Other roles stay in the scene dead.
        if (Type == ObjectType.NTYPE_MONSTER || Type == ObjectType.NTYPE_BUILD)
        {
            yield return new WaitForSeconds(1f);
            ClearBuff();
            ClearHUD();
            yield return new WaitForSeconds(2f);
            ObjectManager.Instance.DeletRole(ID, (uint)Type);
        }
    }

    public void SetIsAlive(bool alive)
    {
        isAlive = alive;
    }

    /// <summary>
    /// 角色死亡销毁自己
    /// </summary>
    public void Death()
    {
        // Cleanup before the object goes away: head UI, attached effects and buffs.
        BackHeadUI();
        DestroyEffect();
        ClearBuff();
    }

    /// <summary>
    /// 检测角色是否存活
    /// </summary>
    public void CheckIsAlive()
    {
        // Only roles other than the main one die from a local HP check. The main role's death
        // comes through OnDeath directly.
        if (!isMain)
        {
            if (wHp <= 0)
            {
                OnDeath();
            }
        }
    }

    // 逻辑服传送后恢复操作状态(提示:进行逻辑操作控制)
    private void OnMonsterStateChange(RoleState preState, RoleState currentState)
    {
        // Monsters only reset to their default looping pose on a real change of state.
        if (preState == currentState)
        {
            return;
        }
        if (animator != null)
        {
            PlayDefault(false);
        }
    }

    // 骑乘建筑状态切换
    private void _DisposeRidingBuilding(RoleState preState, RoleState currentState)
    {
        // Entering the riding-building state hides the model and name and moves the object to the
        // HidePlayer layer. The main role also loses camera control, and other shown players
        // reduce the shown-player count.
        if (currentState != RoleState.STATE_RIDEBUILDING && preState != RoleState.STATE_RIDEBUILDING)
        {
            return;
        }
        if (currentState == RoleState.STATE_RIDEBUILDING)
        {
            bShowMainModel(false);
            SetNameShow(false);
            gameObject.layer = LayerMask.NameToLayer("HidePlayer");
            if (isMain)
            {
                ((Player)this).bEnableCameraControl(false);
            }
            else if (((Player)this).ShowInManager)
            {
                PlayerManager.Instance.CurShowNum -= 1;
            }
        }
        else
        {
            // Leaving the riding-building state restores the model, layer and camera only for the
            // main role. Names come back unless head display is hidden, and the player display is
            // then recalculated.
            if (isMain)
            {
                ((Player)this).bEnableCameraControl(true);
                bShowMainModel(true);
                gameObject.layer = LayerMask.NameToLayer("Player");
            }
            if (!LocalSetting.SysSetting.HideHeadShow)
            {
                SetNameShow(true);
            }
            PlayerManager.Instance.ResetPlayerShow(true);
        }
    }

    // 挂机状态切换
    private void _DisposeGuadeState(RoleState preState, RoleState currentState)
    {
        // STATE_GUAGE and STATE_NEWGUAGE are handled as one state here. The handler returns early
        // when neither the old nor the new state is one of them.
        bool curGuage = currentState == RoleState.STATE_GUAGE || currentState == RoleState.STATE_NEWGUAGE;
        bool preGuage = preState == RoleState.STATE_GUAGE || preState == RoleState.STATE_NEWGUAGE;
        if (!curGuage && !preGuage)
        {
            return;
        }
        if (curGuage)
        {
            bGuagiing = true;
            // When bAutoRide is off, entering stops all movement, and the main role also turns
            // auto-fight off.
            if (!((Player)this).bAutoRide)
            {
                ((Player)this).StopAutoMove();
                ((Player)this).StopMove();
                if (IsMain)
                {
                    ((Player)this).SetAutoFight(false, true);
                }
            }
        }
        else
        {
            // Leaving clears the Guage flag, resets the main role's auto ride, destroys the ride
            // combo effect and forces the default pose. The weapon is moved to match the new state
            // on both paths.
            bGuagiing = false;
            if (((Player)this).IsMain)
            {
                ((Player)this).bAutoRide = false;
            }
            if (RideZHEffectIndex >= 0)
            {
                EffectManager.Instance.DestroyEffectInIndex(RideZHEffectIndex);
                RideZHEffectIndex = -1;
            }
            ((Player)this).PlayDefault(true);
        }
        ((Player)this).SetWeaponPos(currentState);
    }

    // 战斗状态切换
    private void _DisposeFightState(RoleState preState, RoleState currentState)
    {
        // Entering or leaving the fight state moves the weapon. A main role returning to peace
        // while finding its way also calls AutoRide with false.
        if (currentState == RoleState.STATE_FIGHT || preState == RoleState.STATE_FIGHT)
        {
            ((Player)this).SetWeaponPos(currentState);
        }
        if (currentState == RoleState.STATE_PEACE && preState == RoleState.STATE_FIGHT && IsMain && ((Player)this).IsFindWay)
        {
            ((Player)this).AutoRide(false);
        }
    }

    /// <summary>
    /// Repeated states are ignored. Otherwise riding, Guage and fight handling run in that order
    /// for every real change.
    /// </summary>
    private void OnPlayerStateChange(RoleState preState, RoleState currentState)
    {
        if (preState == currentState)
        {
            return;
        }
        _DisposeRidingBuilding(preState, currentState);
        _DisposeGuadeState(preState, currentState);
        _DisposeFightState(preState, currentState);
    }
    #endregion

    /**********/
    #region 角色属性
    /**********/
    #region 血量属性
    /// <summary>
    /// 当前血条值
    /// </summary>
    /// <returns></returns>
    public float curHpBarValue()
    {
        // Only players, monsters, AI players and buildings have a bar, and other types read 0. For
        // example, wHp 250 with maxHp 1000 gives 0.25, and a zero maximum or current value gives 0
        // with no division.
        float fill = 0f;
        if (Type == ObjectType.NTYPE_PLAYER ||
            Type == ObjectType.NTYPE_MONSTER ||
            Type == ObjectType.NTYPE_AI_PLAYER ||
            Type == ObjectType.NTYPE_BUILD
            )
        {
            if (maxHp <= 0 || wHp <= 0)
            {
                return 0;
            }
            fill = wHp * 1f / maxHp;
        }
        return fill;
    }
    #endregion
    #region 怒气属性
    /// <summary>
    /// 当前EP值
    /// </summary>
    /// <returns></returns>
    public float curEpBarValue()
    {
        // Only players and AI players have an energy bar. For example, ep 30 with maxEp 120 gives
        // 0.25.
        float fill = 0f;
        if (Type == ObjectType.NTYPE_PLAYER || Type == ObjectType.NTYPE_AI_PLAYER)
        {
            if (maxEp <= 0 || ep <= 0)
            {
                return 0;
            }
            fill = (float)ep / maxEp;
        }
        return fill;
    }
    #endregion
    /// <summary>
    /// 更新buff数量
    /// </summary>
    void UpdateBuffCount()
    {
        // Only the main role asks the buff display to request fresh buff data.
        if (isMain)
        {
            UIBuffShow.SendRequestBuff();
        }
    }

    void UpdateBuffBasic()
    {
        // Rebuilds the limit flags from the buffs alone. All six are reset to 0, and each listed
        // restriction in any buff's level control list sets its flag to 1. Buffs therefore add
        // restrictions but cannot clear them.
        LimitState.SetState(ESHAPE_STATE_LIMIT.SHAPE_SC_NONE, 0);
        LimitState.SetState(ESHAPE_STATE_LIMIT.SHAPE_SC_MOVE_FORBID, 0);
        LimitState.SetState(ESHAPE_STATE_LIMIT.SHAPE_SC_ATTACK_FORBID, 0);
        LimitState.SetState(ESHAPE_STATE_LIMIT.SHAPE_SC_SKILL_FORBID, 0);
        LimitState.SetState(ESHAPE_STATE_LIMIT.SHAPE_SC_USEITEM_FORBID, 0);
        LimitState.SetState(ESHAPE_STATE_LIMIT.SHAPE_SC_HIDE_FORBID, 0);

        for (int i = 0; i < BuffList.Count; i++)
        {
            BuffLevel bLevel = DataManager.Instance.GetBuffData(BuffList[i].ID).GetLevel(BuffList[i].Level);
            for (int j = 0; j < bLevel.control.Count; j++)
            {
                switch (bLevel.control[j].ActionLimits)
                {
                    case ESHAPE_STATE_LIMIT.SHAPE_SC_ATTACK_FORBID:
                        LimitState.SetState(ESHAPE_STATE_LIMIT.SHAPE_SC_ATTACK_FORBID, 1);
                        break;
                    case ESHAPE_STATE_LIMIT.SHAPE_SC_HIDE_FORBID:
                        LimitState.SetState(ESHAPE_STATE_LIMIT.SHAPE_SC_HIDE_FORBID, 1);
                        break;
                    case ESHAPE_STATE_LIMIT.SHAPE_SC_MOVE_FORBID:
                        LimitState.SetState(ESHAPE_STATE_LIMIT.SHAPE_SC_MOVE_FORBID, 1);
                        break;
                    case ESHAPE_STATE_LIMIT.SHAPE_SC_SKILL_FORBID:
                        LimitState.SetState(ESHAPE_STATE_LIMIT.SHAPE_SC_SKILL_FORBID, 1);
                        break;
                    case ESHAPE_STATE_LIMIT.SHAPE_SC_USEITEM_FORBID:
                        LimitState.SetState(ESHAPE_STATE_LIMIT.SHAPE_SC_USEITEM_FORBID, 1);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 添加buff
    /// </summary>
    /// <param name="buff"></param>
    public void BuffAdd(BasicBuff buff)
    {
        // A buff whose ID is already present updates that entry in place. A new buff is appended
        // and shows its effect only in the normal model state.
        bool HaveBuff = false;
        lock (BuffList)
        {
            for (int i = 0; i < BuffList.Count; i++)
            {
                if (BuffList[i].ID == buff.ID)
                {
                    BuffList[i].Update(buff);
                    HaveBuff = true;
                    break;
                }
            }
        }

        if (!HaveBuff)
        {
            BuffList.Add(buff);
            if (IsModelState(ModelState.Normal))
            {
                buff.PlayEffect(this);
            }
        }
        UpdateBuffCount();
    }

    public BasicBuff GetBuff(int id)
    {
        for (int i = 0; i < BuffList.Count; i++)
        {
            if (BuffList[i].ID == id)
            {
                return BuffList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// buff删除
    /// </summary>
    /// <param name="id"></param>
    public void BuffDel(int id)
    {
        // Destroys the buff's effect before removing it. The display count refreshes whether or
        // not the ID was found, and a missing ID is logged when error logging is on.
        lock (BuffList)
        {
            for (int i = 0; i < BuffList.Count; i++)
            {
                if (BuffList[i].ID == id)
                {
                    BuffList[i].DestroyEffect();
                    BuffList.RemoveAt(i);
                    UpdateBuffCount();
                    return;
                }
            }
            if (LOG.LogError)
                Debug.LogError(string.Format("Not found this buff:{0} in player:{1}.", id, DisName));
            UpdateBuffCount();
        }
    }

    protected void ShowBuffEffect()
    {
        // Replays every buff's effect on this role, as ReShowEffect does after ClearBuffEffect.
        lock (BuffList)
        {
            for (int i = 0; i < BuffList.Count; i++)
            {
                BuffList[i].PlayEffect(this);
            }
        }
    }

    public void BuffTimeout()
    {
    }

    protected void ClearBuff()
    {
        // Destroys every buff effect and empties the list. The buff count refresh is skipped while
        // in the login scene.
        for (int i = 0; i < BuffList.Count; i++)
        {
            BuffList[i].DestroyEffect();
        }
        BuffList.Clear();
        if (SceneManager.CurClientSceneType != ClientSceneType.SCENE_LOGIN)
        {
            UpdateBuffCount();
        }
    }

    /// <summary>
    /// True if any buff is marked as a no-war buff.
    /// </summary>
    public bool HaveNoWarBuff()
    {
        for (int i = 0; i < BuffList.Count; i++)
        {
            if (BuffList[i].IsNowarBuff)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 清除buff特效
    /// </summary>
    protected void ClearBuffEffect()
    {
        // Removes only the visuals and keeps the buffs, so ShowBuffEffect can replay them later.
        for (int i = 0; i < BuffList.Count; i++)
        {
            BuffList[i].DestroyEffect();
        }
    }

    /// <summary>
    /// 设置角色血量
    /// </summary>
    /// <param name="hp"></param>
    public void ChangeHp(ulong hp)
    {
        // Central HP setter. An unchanged value returns at once, so no UI refresh, revive or
        // recover text happens in that case.
        if (hp == wHp)
        {
            return;
        }

        // 升级回血太快增加回血表现
        if (hp > wHp)
        {
            // A rise in HP on the main role shows a green +difference.
            if (IsMain)
                ShowRecoverInfo((hp - wHp), EMyColor.Green);
        }

        wHp = hp;

        //复活
        if (!isAlive)
        {
            // A dead role becomes alive again as soon as it gets positive HP.
            if (wHp > 0)
            {
                SetIsAlive(true);
            }
        }

        // 角色补血补蓝需要更新
        if (IsMain)
        {
            UIManager.Instance.UpdateHp();
            UpdateHpUI();
        }

        // Buildings refresh their model, and the building UI HP updates when the main player rides
        // this one. Monsters refresh their own HP display.
        if (this.Type == ObjectType.NTYPE_BUILD)
        {
            (this as Building).UpdateBuildingModel();
            if (GetComponent<Building>().IsMainRider == true)
            {
                UIManager.Instance.UpdateBuildingHp();
            }
        }
        if (this.Type == ObjectType.NTYPE_MONSTER)
        {
            (this as Monster).UpdateHp();
        }

        // 更新头顶血量
        if ((UIManager.Instance.SelectObject != null) && (ID == UIManager.Instance.SelectObject.ID)
            && SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_NEWARENA && SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_MSERVERARENA)
        {
            // The head HP bar updates when this role is selected, except in the two arena scene
            // types. Reaching 0 also clears the normal-target flag.
            UIManager.Instance.UpdateHeadHP();
            if (wHp <= 0)
            {
                DataManager.Instance.bNomalSkill = false;
            }
        }
    }

    public void UpdateHpUI()
    {
        // Below 20 percent HP on a living role, the dying overlay opens and receives the ratio.
        // For example, 150 of 1000 gives 0.15. At 20 percent or above, an open overlay is closed.
        float fill = (float)(Hp * 1f / MaxHP);
        if (fill < 0.2f && IsAlive)
        {
            if (!UIManager.Instance.HasThisUI(UI_ID_NAME.UIDying))
                UIManager.Instance.Open(UI_ID_NAME.UIDying);
            UIDying.nowHpRatio = fill;
        }
        else if (UIManager.Instance.HasThisUI(UI_ID_NAME.UIDying))
        {
            UIManager.Instance.CloseUIByID(UI_ID_NAME.UIDying);
        }
    }

    /// <summary>
    /// Refills directly, without the ChangeHp refresh, revive or text.
    /// </summary>
    public void reHpMax()
    {
        wHp = maxHp;
    }

    public void reMpMax()
    {
        wMp = maxMp;
    }

    public void ChangeEP(uint cep)
    {
        // Only a real change refreshes the energy display.
        bool change = (cep != ep);
        ep = cep;

        if (true == change)
        {
            UIManager.Instance.UpdateEp();
        }
    }

    public void ChangeMp(uint mp)
    {
        // The main role's mana change refreshes the mana bar and skill icons. Reaching 0 also
        // resets the skill guide timer and refreshes the skill guide.
        if (mp == wMp)
        {
            return;
        }
        wMp = mp;
        if (IsMain)
        {
            UIManager.Instance.UpdateMp();
            UIManager.Instance.UpdataAllSkillItemIcon();
            if (wMp == 0)
            {
                PlayerManager.Instance.MainPlayer.sGuide_updatetime = 0f;
                PlayerManager.Instance.MainPlayer.UpdateSkillGuide();
            }
        }
    }

    public void UpdateState(byte[] data)
    {
        // Expects at least six bytes, in the order none, move, attack, skill, item, hide. Shorter
        // data is logged and ignored, leaving the previous flags in place.
        if (this == null || data == null || LimitState == null)
        {
            return;
        }

        if (data.Length < 6)
        {
            if (LOG.LogError)
                Debug.LogError("Limit state data is error.");
            return;
        }
        // 初始 没行动限制
        LimitState.SetState(ESHAPE_STATE_LIMIT.SHAPE_SC_NONE, data[0]);
        // 初始 禁止移动
        LimitState.SetState(ESHAPE_STATE_LIMIT.SHAPE_SC_MOVE_FORBID, data[1]);
        // 初始 禁止攻击
        LimitState.SetState(ESHAPE_STATE_LIMIT.SHAPE_SC_ATTACK_FORBID, data[2]);
        // 初始 禁止技能
        LimitState.SetState(ESHAPE_STATE_LIMIT.SHAPE_SC_SKILL_FORBID, data[3]);
        // 初始 禁止使用物品
        LimitState.SetState(ESHAPE_STATE_LIMIT.SHAPE_SC_USEITEM_FORBID, data[4]);
        // 初始 隐身
        LimitState.SetState(ESHAPE_STATE_LIMIT.SHAPE_SC_HIDE_FORBID, data[5]);
    }

    /// <summary>
    /// 等级变化
    /// </summary>
    /// <param name="level"></param>
    public void ChangeLevel(int level)
    {
        // The main role's level-up effects, UI refreshes and sound run once. Guides, fly checks
        // and SDK level events run for each level gained: going from 10 to 13 handles 11, 12 and
        // 13.
        int oldLevel = byLevel;
        byLevel = level;

        if (isMain)
        {
            EffectManager.Instance.PlaySimpleOnRole(195, this, (int)EBodyPart.EBIND_ROOT, 2.0f, false, 1);
            UIManager.Instance.UpdateExp();
            UIManager.Instance.UpdateLvl(level);
            UITopRight_Btn.up_occ_step = true;
            UITopRight_Btn.up_Seckilling = true;
            UIManager.Instance.UpdateQuest();
            SoundManager.Instance.PlaySound(2017, false);
            if (UIManager.Instance.HasThisUI(UI_ID_NAME.UIHPPool))
            {
                UIHPPool.RefreshGoodsNum = true;
            }

            MonsterManager.Instance.UpdateMonsterHeadIcon();
            for (int i = oldLevel + 1; i <= byLevel; i++)
            {
                UIManager.Instance.OnGuide(i);
                SceneManager.Instance.CheckFlyByLV(i);
                if (i == 105)
                {
                    SDKManager.EventDataInfo(DataManager.Instance.GetString(530037));
                }
                SDKManager.OnPlayerLevelUpSB(i);
                if (BaseData.SDKPlatform == 2)
                {
                    if (DataManager.AppConfig.FunctionCanUse(42) == true)
                    {
                        //升级后有需要的话弹出账号绑定的界面
                        if (SDKManager.CurLoginAcc != null && SDKManager.CurLoginAcc.isGuestAcc == true)
                        {
                            // Guest accounts on SDK platform 2 with function 42 enabled see the
                            // account-binding screen at levels 65, 75, 85 and so on.
                            if (i >= 65 && i % 10 == 5)
                            {
                                UIManager.Instance.Open(UI_ID_NAME.UIKorBindAcc);
                            }
                        }
                    }
                }
            }
            DataManager.Instance.SearchNewFUn();
            DataManager.Instance.TryShowImmediately(byLevel);
            UIManager.Instance.ShowNewFunction();
            UIManager.Instance.UpdateFunctionBtn();
        }
    } 
    // 不能使用技能
    public void SetBanSkill()
    {
        // This and the next three helpers each set a single limit flag. A later UpdateState or
        // UpdateBuffBasic call overwrites them.
        LimitState.SetState(ESHAPE_STATE_LIMIT.SHAPE_SC_SKILL_FORBID, 1); // limit
    }

    // 可以使用技能
    public void SetSkill()
    {
        LimitState.SetState(ESHAPE_STATE_LIMIT.SHAPE_SC_SKILL_FORBID, 0); // limit
    }

    // 不能移动
    public void SetBanMove()
    {
        LimitState.SetState(ESHAPE_STATE_LIMIT.SHAPE_SC_MOVE_FORBID, 1); // limit
    }

    // 可以移动
    public void SetMove()
    {
        LimitState.SetState(ESHAPE_STATE_LIMIT.SHAPE_SC_MOVE_FORBID, 0); // limit
    }

    /// <summary>
    /// 逻辑服传送后被清理
    /// </summary>
    protected void ClearHUD()
    {
        //什么都不做
    }


    #endregion
    #region 绑定位置

    protected Transform GetWeaponBind(int occ)
    {
        // Uses the current role state to choose the weapon's bind point.
        return GetWeaponBind(RState, occ);
    }


    protected Transform GetWeaponBind(RoleState state, int occ)
    {
        // STATE_NULL means the current state. A rider in normal use always keeps its weapon on the
        // free bind point.
        if (state == RoleState.STATE_NULL)
            state = RState;
        if (isOnRide && Global.MainCreateType == CreateType.NormalUse)
            return BindFreeWpn;
        // In a fight, and on the create and choose player screens, the weapon goes to a hand
        // chosen by occupation: the right hand for berserker and mage, the left for assassin.
        // Every other case uses the free bind point.
        if (state == RoleState.STATE_FIGHT || Global.MainCreateType == CreateType.CreatePlayer || Global.MainCreateType == CreateType.ChoosePlayer)
        {
            switch ((EOCCUPATION)occ)
            {
                case EOCCUPATION.OC_BERSERKER:
                    return BindHandR;
                case EOCCUPATION.OC_ASSASSIN:
                    return BindHandL;
                case EOCCUPATION.OC_MAGE:
                    return BindHandR;
                default:
                    return BindFreeWpn;
            }
        }
        else
            return BindFreeWpn;
    }

    #endregion
}
