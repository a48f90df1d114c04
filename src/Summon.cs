/*
 * A summoned unit that is driven by server messages. SerializerData reads its level, HP and
 * master, marks it alive and places it on the ground. Init registers it as TYPE_SUMMON and creates
 * its NavMeshPath. While it is active and initialized, FixedUpdate runs two movement modes:
 * UpdateMove sends it toward endPoint through moveController, and UpdatePos eases it toward a
 * position given by SetUpdatePos over a time budget. Death resets this state and destroys the
 * GameObject.
 */
using UnityEngine;

/// <summary>
/// 召唤生物(人偶、投石器等)
/// </summary>
public class Summon : Role
{
	public uint m_MonsterType;				///怪物表内ID
	public byte canAttactBySelf;			///类型为子弹类型时，是否可以主动攻击
	public int MasterType;					///召唤者类型
	public uint MasterID;					///召唤者ID
    #region 数据
    private bool bInit;
    private Vector3 curAutoPoint = Vector3.zero;
    private Vector3 endPoint = Vector3.zero;

    private UnityEngine.NavMeshPath path;
    private int nextPoint;
    #endregion

    private Vector3 tempPos = Vector3.zero;
    private float uppostime = 0.5f;
    private float fspeed = 6f;

    private Vector3 vdir = Vector3.zero;
    Vector3 refcity = Vector3.zero;
    private bool bUpdatePos = false;
    private bool bRotation = false;

    #region 数据解析
    /// <summary>
    /// The read order must match the sender's layout: level, current HP, max HP, master type,
    /// master ID. The position uses m_fPosX and m_fPosZ as they stand.
    /// </summary>
    protected override void SerializerData(BinarySerializer bin)
    {
        base.byLevel = bin.ReadInt();
        base.wHp = bin.ReadULong();
        base.maxHp = bin.ReadULong();
        SetIsAlive(true);

        this.MasterType = bin.ReadInt();
        this.MasterID = bin.ReadUInt();

        fScale = 1.0f;
        SetCurPos(m_fPosX, m_fPosZ);
    }
    #endregion

    public void Init(uint id)
    {
        base.Init(id, ObjectType.TYPE_SUMMON);
        bInit = true;
        path = new UnityEngine.NavMeshPath();
    }

    /// <summary>
    /// Only jumps to Startpos when the object is more than 2 units away, so small mismatches carry
    /// on from the current spot. Clearing bUpdatePos hands control from interpolation to
    /// UpdateMove.
    /// </summary>
    public void AutotoMoveByMsg(Vector3 Startpos, Vector3 tragetpos)
    {
        if (Vector3.Distance(transform.position, Startpos) > 2)
            transform.position = Startpos;

        bAutoMove = true;
        endPoint = tragetpos;
        bUpdatePos = false;
    }

    bool SetMoveEndPoint(Vector3 v)
    {
        // Area mask 255 covers navmesh areas 0 to 7; when no path is found, the auto-move state is
        // left unchanged.
        bool re = UnityEngine.NavMesh.CalculatePath(transform.position, v, 255, path);
        if (re)
        {
            bAutoMove = true;
            endPoint = v;
            nextPoint = 0;
        }
        return re;
    }

    //设置对白图标
    public void ShowNpcIcon()
    {
        if (HUDInfo != null)
        {
            int iconType = QuestManager.Instance.GetNPCQuestShow(OrgName);
            MonsterBase monster = DataManager.Instance.GetMonster(OrgName);
            string campNmae = string.Empty;

            if (monster != null)
            {
                campNmae = DataManager.Instance.GetString(monster.baseProperty.CampName);        //国家 根据阵营
                // The monster's function tag replaces the icon type only when the quest lookup
                // returned -1 and the tag is nonzero.
                if (monster.baseProperty.FunctionTag != 0 && iconType == -1)
                {
                    iconType = monster.baseProperty.FunctionTag;                        //功能
                }
            }
        }
    }

    void NextPoint()
    {
        if (bAutoMove)
        {
            // Aims at the corner after nextPoint, and at endPoint once the path has no further
            // corner.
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
        if (IsAlive == false)
            return;

        if (bAutoMove && !bUpdatePos)
        {
            // A refused move cancels auto-move and clears endPoint, so later steps do nothing
            // until a new target arrives.
            bool re = moveController.MoveTo(endPoint);
            if (!re)
            {
                bAutoMove = false;
                endPoint = Vector3.zero;
            }
        }
    }

    public void Death()
    {
        _death();
    }

    void _death()
    {
        base.Death();
        ResValue();

        // While the model is still in the Creating state, destruction waits one second; otherwise
        // the GameObject is destroyed at once.
        if (IsModelState(ModelState.Creating) == false)
            Destroy(this.gameObject);
        else
            Destroy(this.gameObject, 1f);
    }

	void FixedUpdate()
	{
        // ResValue clears bInit and bActive, so a dead summon stops moving before its GameObject
        // is gone.
        if (bActive == false || bInit == false)
            return;
        UpdateMove();
        UpdatePos();
    }
    /// <summary>
    /// 恢复初始值
    /// </summary>
    void ResValue()
    {
        bActive = false;
        bInit = false;
        bUpdatePos = false;
        if (animator != null)
            animator.Clear();
        bAutoMove = false;
        SetIsAlive(false);

        if (moveController != null)
        {
            moveController.StopMove();
        }
        endPoint = Vector3.zero;
    }

    ////停止移动 跳到目标点
    public void StopMove(Vector3 pos)
    {
        moveController.StopMove();
        bAutoMove = false;
        endPoint = Vector3.zero;
        SetPosition(pos);
    }

    //插值移动
    void UpdatePos()
    {
        if (bUpdatePos == false || IsAlive == false)
            return;
        
        // uppostime counts down by fixedDeltaTime each step: a 0.5 s budget at a 0.02 s step gives
        // about 25 steps. It then ends by snapping to the scene's ground height at the current x
        // and z.
        if (uppostime < 0.001f)
        {
            bUpdatePos = false;
            Vector3 pos = SceneManager.CurSceneInfo.GetRealVec(transform.position.x, transform.position.z);
            transform.position = pos;
            bRotation = false;
            return;
        }

        if (bRotation)
        {
            Vector3 dir = (tempPos - transform.position).normalized;
            // Removing the y component flattens the look direction, so the unit only turns about
            // the vertical axis.
            transform.rotation = Quaternion.LookRotation(dir - new Vector3(0, dir.y, 0));
        }

        // The smoothing time is the shrinking remaining budget, so the approach tightens toward
        // the end; refcity carries the velocity between steps.
        transform.localPosition = Vector3.SmoothDamp(transform.localPosition, tempPos, ref refcity, uppostime);
        uppostime -= Time.fixedDeltaTime;
    }

    public void SetUpdatePos(Vector3 pos, byte brotation, uint time)
    {
        // time is in milliseconds: a target 3 units away with time 250 gives fspeed 12 and a 0.25
        // s budget. With time 0, the target keeps the current height and the budget is distance /
        // 6, so 3 units take 0.5 s.
        uppostime = 0.5f;
        if (time > 0)
        {
            fspeed = Vector3.Distance(pos, transform.localPosition) / (1 * (float)time / 1000.0f);
            uppostime = time / 1000.0f;
        }
        else
        {
            Vector3 vv3 = transform.localPosition;
            pos.y = vv3.y;
            uppostime = Vector3.Distance(pos, transform.localPosition) / 6;
        }

        bAutoMove = false;
        bUpdatePos = true;
        tempPos = pos;
        vdir = (pos - transform.position).normalized;

        // bRotation is never cleared here; it stays set until UpdatePos finishes the
        // interpolation.
        if (brotation == 1)
        {
            bRotation = true;
        }
    }

    public override void AfterModelCreaete()
    {
        // The character controller and buff effects are set up before the stored direction is
        // applied and the object is shown, and the base handling runs last.
        SetCharacterController();
        ShowBuffEffect();
        SetLocalRotation(Helper.GetDir(m_lDir));
        SetActive(true);
        base.AfterModelCreaete();
    }

    public override void CreateModel()
    {
        // Skips both head-UI and model creation when HasHeadUI is already true, so repeated calls
        // do not build them twice.
        if (HasHeadUI == false)
        {
            CreateHeadUI();
            base.CreateModel();
        }
    }
}
