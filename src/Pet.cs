/*
 * Drives a pet that follows its owning player. The pet manager creates it, Init prepares it,
 * SetBaseInfo reads its header and looks up the owner, and SetMaster attaches an owner that loaded
 * later. On each fixed step, FixedUpdate counts down removal of an ownerless pet. It then either
 * trails the owner by distance bands (outside fight) or eases toward server-sent positions (in
 * fight), and afterwards steps any message-driven auto move. Idle animation states cycle on
 * timers, and Death removes effects, resets state and destroys the GameObject.
 */
using System;
using UnityEngine;

/// <summary>
/// 宠物类
/// </summary>
public class Pet : Role
{
    private enum PETSTATE
    {
        IDLE,
        MOVE,
        PLAYIDLE,
    }

    #region 属性字段

    private float delTime = 5.0f;   //如果没有主人，则5秒后自动消失

    /// <summary>
    /// True once an owner Player is known; it gates model visibility and stops the removal
    /// countdown in FixedUpdate.
    /// </summary>
    private bool PetHaveMaster = false;

    /// <summary>
    /// Marks the preview pet built by PetManager.CreatePetModelLogin, whose model shows even
    /// without an owner.
    /// </summary>
    private bool IsLoginPet = false;

    /// <summary>
    /// Owner's player ID read from the pet header; GetCasterID returns it and NeedSetPet matches
    /// against it.
    /// </summary>
    private uint mID = 0;

    private Vector3 FinalPos = Vector3.zero;

    private Vector3 curAutoPoint = Vector3.zero;

    private Vector3 endPoint = Vector3.zero;

    private Vector3 tempPos = Vector3.zero;

    /// <summary>
    /// True when the owner is the main player; PetManager uses it to track the main player's pet.
    /// </summary>
    public bool IsMainsPet = false;

    private PETSTATE state = PETSTATE.IDLE;

    private Player player = null;

    private Transform myTran = null;

    /// <summary>
    /// Set by SetUpdatePos; while true, UpdatePos eases toward tempPos and UpdateMove holds off its
    /// move order.
    /// </summary>
    private bool bUpdatePos = false;

    private bool bRotation = false;

    /// <summary>
    /// Remaining smoothing time in seconds for a server position update; UpdatePos snaps to the
    /// ground once it drops below 0.001.
    /// </summary>
    private float uppostime = 0.5f;
    private float fspeed = 6.0f;
    private Vector3 vdir = Vector3.zero;
    /// <summary>
    /// SmoothDamp velocity state, which must persist between steps for the damping to stay
    /// continuous.
    /// </summary>
    private Vector3 refcity = Vector3.zero;
    /// <summary>
    /// Seconds of plain idle before the pet switches to PLAYIDLE.
    /// </summary>
    private float idleTime = 15.0f;
    private float playIdelTime = 7.0f;
    private bool isIDLE = true;
    /// <summary>
    /// Distance bands for UpdatePosNoFight: beyond startDis the pet follows, beyond syDis it jumps
    /// to the owner, and within goDis it backs away.
    /// </summary>
    private float startDis = 2.5f;
    private float goDis = 1.5f;
    private float syDis = 9.0f;
    private Vector3 YLdir = Vector3.zero;

    private NavMeshPath path;

    private int nextPoint = 0;

    #endregion

    #region 方法

    public uint GetCasterID()
    {
        return mID;
    }

    public void SetLoginPet(bool lp)
    {
        IsLoginPet = lp;
    }

    /// <summary>
    /// Only an ownerless pet whose recorded owner ID equals pID accepts a master, so an already
    /// attached pet is never rebound.
    /// </summary>
    public bool NeedSetPet(uint pID)
    {
        if (PetHaveMaster)
            return false;
        return mID == pID;
    }

    //设置宠物主人
    public void SetMaster(Player p)
    {
        // Refills the removal countdown while marking the pet owned, which stops FixedUpdate from
        // counting it down.
        PetHaveMaster = true;
        player = p;
        delTime = 5.0f;
        SetModelShow();
        UpdatePetHeadInfo(DisName, p.DisName);
        this.gameObject.SetActive(true);
    }

    public uint GetMasterID()
    {
        if (player != null)
            return player.ID;
        return 0;
    }

    //从数据中读取宠物头信息
    public void SetBaseInfo(byte[] data)
    {
        // Fields are read in a fixed order: pet ID, string-table key for the name, graphics ID,
        // scale, then owner ID. The sender must write them in the same order.
        BinarySerializer r_ = new BinarySerializer(data, 0);
        ID = r_.ReadUInt();
        DisName = UnitySingleton<DataManager>.Instance.GetString(r_.ReadInt());
        GraphicsID = r_.ReadInt();
        fScale     = r_.ReadFloat();
        uint p_id = r_.ReadUInt();

        if (p_id == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
            IsMainsPet = true;

        r_ = null;
        player = UnitySingleton<PlayerManager>.Instance.GetPlayer(p_id);
        mID = p_id;

        // With no owner loaded, the pet's model stays hidden and FixedUpdate starts the 5 second
        // removal countdown.
        PetHaveMaster = player != null;

        if (player != null)
        {
            player.petShowData.PetID = ID;
            // Integer Random.Range excludes its upper bound, so each axis offset from the owner is
            // -1 or 0.
            m_fPosX = player.transform.localPosition.x + UnityEngine.Random.Range(-1, 1);
            m_fPosZ = player.transform.localPosition.z + UnityEngine.Random.Range(-1, 1);
            // The owner's name is appended on a second line of the displayed name.
            DisName = DisName + "\n(" + player.DisName + ")";
        }

        Type = ObjectType.NTYPE_PET;
        
        // Without an owner, the stored position fields are used unchanged.
        SetCurPos(m_fPosX, m_fPosZ, true);
        gameObject.SetActive(true);
        SetModelShow();
    }

    public void UpdateInfo(PetShowData pd)
    {
        DisName = pd.PetShowName;
        fScale  = pd.fScale;
    }

    public void Init(uint id)
    {
        base.Init(id, ObjectType.NTYPE_PET);
        myTran = transform;
        path = new NavMeshPath();
    }

    #region 模型显示状态

    public override void AfterModelCreaete()
    {
        // Ends with SetModelShow so the newly built model is shown or hidden by the ownership
        // rule.
        SetCharacterController(-1);
        ShowBuffEffect();
        this.transform.localRotation = new Quaternion(0, 180, 0, 0);
        SetActive(true);
        base.AfterModelCreaete();
        SetNameShow(true);
        SetIsAlive(true);
        SetModelShow();
    }

    //实际模型显示状态
    public void SetModelShow()
    {
        // Shown when owned and the player manager allows showing this owner, or always for the
        // login preview pet.
        if(objMainModel != null)
            objMainModel.SetActive((PetHaveMaster && UnitySingleton<PlayerManager>.Instance.NeedShow(mID)) || IsLoginPet);
    }
    #endregion 模型显示状态

    #region 状态机制
    private void SetState(PETSTATE st)
    {
        // Re-entering the current state is ignored, so the PLAYIDLE timer resets only on a real
        // transition.
        if (state == st)
            return;
        state = st;
        switch(state)
        {
            case PETSTATE.IDLE:
                break;
            case PETSTATE.MOVE:
                break;
            case PETSTATE.PLAYIDLE:
                // Entering PLAYIDLE always starts a 10 second play period, overriding the 7 set
                // when it last ended.
                playIdelTime = 10.0f;
                break;
        }
    }
    #endregion 状态机制

    #region 状态切换
    public void OnStateChange(RoleState preState, RoleState currentState)
    {
        // Whether entering fight or switching between other states, any change of role state
        // cancels auto movement and server smoothing; an unchanged state leaves them running.
        if (currentState == RoleState.STATE_FIGHT)
        {
            if (preState != RoleState.STATE_FIGHT)
            {
                bAutoMove = false;
                bUpdatePos = false;
                if (moveController != null)
                    moveController.StopMove();
            }
        }
        else
        {
            if (preState != currentState)
            {
                bAutoMove = false;
                bUpdatePos = false;
                if (moveController != null)
                    moveController.StopMove();
            }
        }
    }
    #endregion 状态切换

    #region 宠物装备
    public void UpdatePetQualityStar(uint index, int quality, int star)
    {
    }
    #endregion 宠物装备

    public void AutotoMoveByMsg(Vector3 Startpos, Vector3 tragetpos)
    {
        // A pet more than 3 units from the message's start point is snapped there before moving.
        if (Vector3.Distance(transform.position, Startpos) > 3f)
        {
            transform.position = Startpos;
        }
        bAutoMove = true;
        endPoint = tragetpos;
        // Clearing bUpdatePos lets UpdateMove issue the move on the next fixed step.
        bUpdatePos = false;
    }

    private void NextPoint()
    {
        if (bAutoMove)
        {
            // Takes the path corner after nextPoint, falling back to endPoint once the corners run
            // out.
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

    //移动处理
    void UpdateMove()
    {
        if (!IsAlive)
            return;
        if (bAutoMove && !bUpdatePos)
        {
            // MoveTo is reissued toward endPoint every fixed step while auto-moving; a refusal
            // ends the auto move and clears the target.
            bool can_be_move = moveController.MoveTo(endPoint);

            if (!can_be_move)
            {
                moveController.StopMove();
                bAutoMove = false;
                endPoint = Vector3.zero;
            }
        }
    }

    //服务器强制更新坐标处理
    void UpdatePos()
    {
        if (!bUpdatePos || !IsAlive)
            return;
        // When the smoothing time runs out, the pet is placed at scene height for its current x
        // and z, and rotation following ends.
        if (uppostime < 0.001f)
        {
            bUpdatePos = false;
            Vector3 p_pos = SceneManager.CurSceneInfo.GetRealVec(transform.position.x, transform.position.z);
            transform.position = p_pos;
            bRotation = false;
        }
        else
        {
            if (bRotation)
            {
                Vector3 p_tempDir = (tempPos - transform.position).normalized;
                // Subtracting the y component keeps the facing horizontal.
                transform.rotation = Quaternion.LookRotation(p_tempDir - new Vector3(0, p_tempDir.y, 0));
            }
            // Because uppostime shrinks every step, the damping tightens as the deadline nears.
            transform.localPosition = Vector3.SmoothDamp(transform.localPosition, tempPos, ref refcity, uppostime);
            uppostime -= Time.fixedDeltaTime;
        }
    }

    /// <summary>
    /// 单服务器驱动
    /// </summary>
    public void SetUpdatePos(Vector3 pos, byte brotation, uint time)
    {
        // time is in milliseconds. For a point 3 units away with time 500, fspeed is 3 / 0.5 = 6
        // and smoothing lasts 0.5 seconds.
        uppostime = 0.5f;
        if (time > 0)
        {
            fspeed = Vector3.Distance(pos, transform.localPosition) / (1.0f * time / 1000);
            uppostime = (float)time / 1000;
        }
        else
        {
            // With no time given, the height is kept and the duration is the distance at 6 units
            // per second, so 3 units takes 0.5 seconds. A zero distance makes the next UpdatePos
            // snap at once.
            Vector3 p_other = transform.localPosition;
            pos.y = p_other.y;
            uppostime = Vector3.Distance(pos, transform.localPosition) / 6.0f;
        }
        bAutoMove = false;
        bUpdatePos = true;

        tempPos = pos;
        vdir = (pos - transform.position).normalized;

        // Any other value leaves bRotation as it was.
        if (brotation == 1)
        {
            bRotation = true;
        }
    }

    public void StopMove(Vector3 pos)
    {
        moveController.StopMove();
        bAutoMove = false;
        endPoint = Vector3.zero;
        SetPosition(pos, true);
    }


    #region 窃贼仇人
    public void ShowNpcIcon()
    {
    }
    #endregion 窃贼仇人

    #region 销毁相关
    public void Death()
    {
        _death();
    }

    //重置部分数值
    private void ResValue()
    {
        // Clearing bActive makes FixedUpdate skip this pet from now on.
        bActive = false;
        if (animator != null)
        {
            animator.Clear();
        }
        
        bUpdatePos = false;
        bAutoMove = false;
        player = null;
        endPoint = Vector3.zero;
        SetIsAlive(false);
        if(moveController != null)
            moveController.StopMove();
    }

    private void _death()
    {
        DestroyEffect();   
        base.Death();
        ResValue();
        // A model still being created gets a one second delay before the GameObject is destroyed;
        // otherwise destruction is immediate.
        if (IsModelState(ModelState.Creating))
        {
            Destroy(gameObject, 1);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    #endregion 销毁相关

    void FixedUpdate()
    {
        if (!bActive)
            return;
        // Without an owner, the pet counts down delTime and asks PetManager to delete it once at
        // most 0.01 seconds remain.
        if (!PetHaveMaster)
        {
            delTime -= Time.deltaTime;
            if (delTime <= 0.01f)
            {
                UnitySingleton<PetManager>.Instance.DelPet(ID);
                return;
            }
        }
        // Outside fight the pet trails its owner; in fight it follows server position updates
        // instead.
        if (RState != RoleState.STATE_FIGHT)
        {
            UpdatePosNoFight();
        }
        else
        {
            UpdatePos();
        }
        UpdateSkillWait();
        UpdateMove();
    }

    //播放动作时机
    protected override void UpdateAnimaton()
    {
        // While idle, 15 seconds of IDLE lead to PLAYIDLE, which lasts 10 seconds before returning
        // to IDLE; movement forces MOVE.
        if(isIDLE)
        {
            if(state == PETSTATE.IDLE)
            {
                idleTime -= Time.deltaTime;
                if(idleTime <= 0.01f)
                {
                    idleTime = 15.0f;
                    SetState(PETSTATE.PLAYIDLE);
                }
            }
            else if(state == PETSTATE.PLAYIDLE)
            {
                playIdelTime -= Time.deltaTime;
                if(playIdelTime <= 0.01f)
                {
                    SetState(PETSTATE.IDLE);
                    playIdelTime = 7.0f;
                }
            }
        }
        else
        {
            if(state != PETSTATE.MOVE)
            {
                SetState(PETSTATE.MOVE);
            }
        }
    }

    private void UpdatePosNoFight()
    {
        if (player == null)
            return;
        // Example bands: at 5 units it chases at owner speed, at 12 it jumps to the owner, and at
        // 2.0 it slows to 0.8 of owner speed without a new move order. At 1.0 it steps back
        // opposite the owner's facing, and at 1.6 it stops and goes idle.
        float p_dis = Vector3.Distance(player.transform.position, myTran.position);
        if(p_dis > startDis && p_dis <= syDis)
        {
            Speed = player.Speed;
            isIDLE = false;
            moveController.MoveTo(player.transform.position);
        }
        else if(p_dis > syDis)
        {
            moveController.StopMove();
            SetCurPos(player.transform.position.x, player.transform.position.z, true);
            isIDLE = true;
            // A short idle timer makes play idle start 3 seconds after the pet settles.
            idleTime = 3.0f;
        }
        else if(p_dis <= startDis && p_dis > (goDis + 0.2f))
        {
            Speed = player.Speed * 0.8f;
        }
        else if(p_dis <= goDis)
        {
            Speed = player.Speed;
            isIDLE = false;
            moveController.MoveBy(-1 * player.transform.forward);
        }
        else if(!isIDLE)
        {
            moveController.StopMove();
            idleTime = 3.0f;
            isIDLE = true;
            SetState(PETSTATE.IDLE);
        }
    }

    public override void CreateModel()
    {
        // HasHeadUI keeps the head UI and model from being built twice.
        if (!HasHeadUI)
        {
            CreateHeadUI();
            base.CreateModel();
            SetCurPos(m_fPosX, m_fPosZ, true);
            SetActive(true);
        }
    }
    #endregion 方法
}
