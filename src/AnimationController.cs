/*
 * Drives a character's Animator from numeric action IDs. Play routes each ID into one of two
 * channels: forced IDs and IDs of 1000 or more join a FIFO queue, while lower IDs overwrite a
 * single base slot that holds the resting action. Update plays one queued ID per frame, or tries
 * the base slot when the queue is empty. Before a cross-fade, IDs are remapped for riding and for
 * states the Animator lacks, and a mount Animator may be cross-faded too. LateUpdate then confirms
 * that the requested state took effect, marks actions Playing or End, and runs the idle and
 * mount-idle timers.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimationController : MonoBehaviour
{
    const float min_action_speed = 0.6f;
    const float max_action_speed = 2.0f;
    /// <summary>
    /// Base seconds of standing before idle action 1203 plays; randomTime adds another 0 to 10
    /// seconds.
    /// </summary>
    private const float MaxStandTime = 8.0f;
    Role role;
    Animator animator;
    Animator animatorRide;
    AnimatorStateInfo currentState;
    float ActionSpeed = 1;
    List<MyAnimation> actions = new List<MyAnimation>();
    /// <summary>
    /// Single base slot filled by Play for non-forced IDs below 1000; each call overwrites the
    /// previous one.
    /// </summary>
    MyAnimation actionBase = new MyAnimation(0, false, 0.1f);
    /// <summary>
    /// Action that OnAnimationChange confirmed the Animator is in; its ID and actionState decide
    /// whether DequeueBase may replace it.
    /// </summary>
    MyAnimation CurrentAction = new MyAnimation(0, false, 0.1f);
    /// <summary>
    /// Starts at MaxValue so the first tracked frame always counts as an animation change.
    /// </summary>
    float _currentNorTime = float.MaxValue;
    bool _CanBreakByMove;
    /// <summary>
    /// ID last cross-faded on the rider and not yet confirmed; DequeueBase waits while it is
    /// non-zero.
    /// </summary>
    int setRealyActionID = 0;
    bool bFirstPlayed = false;
    int currentHash = 0;
    float standTime = 0;
    bool isStand = false;
    bool bGetIdle = false;
    /// <summary>
    /// Cached result of the one-time check for state 1203, made in UpdateIdel.
    /// </summary>
    bool hasIdle = true;
    float randomTime = 0;
    float tempRidetime;
    AnimatorStateInfo rideSate;

    public void SetActionSpeed(float speed)
    {
        // Input is a percentage: 150 becomes 1.5, 250 clamps to 2.0, 30 rises to 0.6, and zero or
        // negative input falls back to 1.
        speed = speed / 100.0f;
        if (speed < 0.001f)
        {
            speed = 1;
        }
        else if (speed > max_action_speed)
        {
            speed = max_action_speed;
        }
        else if (speed < min_action_speed)
        {
            speed = min_action_speed;
        }
        ActionSpeed = speed;
    }

    public void Init(GameObject mainObj, ObjectType objType)
    {
        Clear();
        role = GetComponent<Role>();
        if (role != null)
        {
            SetActionSpeed(role.ActionSpeed);
        }
        if (!role.isStatue)
        {
            // Statues get no Animator, so Update and LateUpdate do nothing for them.
            animator = mainObj.GetComponent<Animator>();
            SetRandomTime();
        }
    }

    public void InitRide(GameObject ride)
    {
        animatorRide = ride.GetComponent<Animator>();
    }

    public void Clear()
    {
        bFirstPlayed = false;
        // Marking the action ended lets DequeueBase replace it at once; with bFirstPlayed false,
        // LateUpdate stops tracking until the next cross-fade.
        CurrentAction.actionState = EActionState.End;
    }

    public void TrySetAnimator(Player p)
    {
        if (p != null)
        {
            string path = string.Empty;
            // Occupations 1 to 3 select a controller; any other value keeps the current one.
            if (p.byOccupation == 1)
            {
                path = "P_war";
            }
            else if (p.byOccupation == 2)
            {
                path = "P_arc";
            }
            else if (p.byOccupation == 3)
            {
                path = "P_mag";
            }
            if (path != string.Empty)
            {
                animator.runtimeAnimatorController = Resources.Load("AnimatorPlayer/" + path) as RuntimeAnimatorController;
            }
        }
        Clear();
    }

    public void Play(int ID, bool force = false, float time = 0)
    {
        if (this == null) return;
        if (ID > 0)
        {
            // IDs of 1000 or more, or forced IDs, are queued; the rest only replace the base slot.
            if (force || ID >= 1000)
            {
                Enqueue(new MyAnimation(ID, force, time));
            }
            else
            {
                EnqueueBase(ID, force, time);
            }
        }
    }

    public void StopCurrentAction()
    {
        CurrentAction.actionState = EActionState.End;
    }

    public void SetCanWalkAction()
    {
        // Ends the action at once when its wrap mode is not 0, because OnAnimationExit only ends
        // wrap-mode-0 actions.
        if (DataManager.GetActionWrapMode(CurrentAction.ActionID) != 0)
        {
            CurrentAction.actionState = EActionState.End;
        }
        _CanBreakByMove = true;
    }

    bool CanBreakByMove(int id)
    {
        // One-shot permission, cleared after DequeueBase next plays a base action.
        return _CanBreakByMove && (id == 102 || id == 103);
    }

    bool CanMove(int id) // 搬运破解跑路打断
    {
        return CurrentAction.ActionID == 1203 && (id == 102 || id == 103);
    }

    private void Enqueue(MyAnimation info)
    {
        if (actions.Count > 0)
        {
            // Drops an ID only when it repeats the last queued one; A, B, A is kept in full.
            if (actions[actions.Count - 1].ActionID != info.ActionID)
            {
                actions.Add(info);
            }
        }
        else
        {
            actions.Add(info);
        }
    }

    private void EnqueueBase(int id, bool bForce, float time)
    {
        actionBase.Set(id, bForce, time);
    }

    private void DequeueBase()
    {
        int actionID = actionBase.ActionID;
        int rideid = 0;
        if (actionID <= 0)
        {
            // An empty base slot falls back to 100.
            actionID = 100;
        }
        TryGetRealID(ref actionID, ref rideid);
        // 当前不播放任何动作
        if (actionID != CurrentAction.ActionID && setRealyActionID == 0)
        {
            // An action of 1000 or more is only interrupted when 1203 meets 102 or 103, break
            // permission applies, or it has ended.
            if (CurrentAction.ActionID < 1000 || CanMove(actionID) || CanBreakByMove(actionID) || CurrentAction.actionState == EActionState.End)
            {
                // Base actions always cross-fade over 0.03 s, whatever time was passed to Play.
                actionBase.time = 0.03f;
                TryPlayAction(actionID, actionBase.time, rideid, 0, 0);
                _CanBreakByMove = false;
            }
        }
    }

    private void Dequeue()
    {
        // While the rider object is inactive, the queue is left untouched.
        if (!animator.gameObject.activeSelf) return;

        if (actions.Count > 0)
        {
            int actionID = actions[0].ActionID;
            int rideid = 0;
            TryGetRealID(ref actionID, ref rideid);
            // One queued action per frame; the base slot is ignored while the queue has entries.
            TryPlayAction(actionID, actions[0].time, rideid, 0, 0);
            actions.RemoveAt(0);
        }
        else
        {
            DequeueBase();
        }
    }

    void TryGetRealID(ref int id, ref int ride_action_id)
    {
        if (role != null)
        {
            if (role.isOnRide)
            {
                bool isRun;
                // IDs 100 to 103 and 1203 have mount equivalents, with 101 and 103 folded to 100
                // and 102; the mount plays only when its Animator exists.
                if (IsRideStandRun(id, out id, out isRun) && animatorRide != null)
                {
                    ride_action_id = id;
                }
                 // The rider then takes its riding pose: the run pose for 102 and 103, the stand
                 // pose for every other ID.
                 if (isRun)
                    id = role.RideRunActionID;
                else
                    id = role.RideStandActionID;
            }
            // 没有相应动作时替代处理 
            if (!animator.HasState(0, DataManager.GetActionHash(id)))
            {
                // For example, a missing 103 becomes 102, and any missing ID other than 101 and
                // 103 becomes 100.
                if (id == 101) // 跳，替代当成站立
                    id = 100;
                else if (id == 103) // 跳跑，替代当成跑步
                    id = 102;
                else // 未知动作，替代当成站立
                    id = 100;
            }
        }
    }

    /// <summary>
    /// normtime表示动作开始的时间。有些武侠魂动作比较靠后，开始值后就没有了循环动作，需要重新开始
    /// </summary>
    void TryPlayAction(int id, float time, int ride_action_id, int layer, int norTime)
    {
        if (id <= 0)
        {
            return;
        }

        if (id > 1000) //粗暴短路以解决受击再走出错问题
        {
            // Moving from an action below 1000, or from 1203, into one above 1000 skips the
            // cross-fade; exactly 1000 is not covered.
            if (CurrentAction.ActionID <1000 || CurrentAction.ActionID == 1203)
            {
                time = 0;
            }
        }
        if (ride_action_id != 0)
        {
            // The mount is cross-faded before the rider.
            SetRealyPlay(ride_action_id, time, layer, norTime, true);
        }
        // Only IDs of 1000 or more use the SetActionSpeed multiplier, such as 1.5 for a role speed
        // of 150.
        if (id < 1000)
            animator.speed = 1;
        else
            animator.speed = ActionSpeed;
        SetRealyPlay(id, time, layer, norTime);

    }

    void SetRealyPlay(int id, float time, int layer, int norTime, bool isRide = false)
    {
        // Starts LateUpdate's state tracking.
        bFirstPlayed = true;
        if (isRide)
        {
            animatorRide.CrossFade(DataManager.GetActionHash(id), time, layer, norTime);
        }
        else
        {
            // Only the rider's ID becomes pending; mount cross-fades are never confirmed.
            setRealyActionID = id;
            animator.CrossFade(DataManager.GetActionHash(id), time, layer, norTime);
        }
    }

    bool IsRideStandRun(int id, out int rideid, out bool isRun)//返回的 stand run 是走路
    {
        isRun = id == 102 || id == 103;
        switch (id)
        {
            case 100:
            case 102:
            case 1203:
                rideid = id;
                return true;
            case 101:
            case 103:
                rideid = id - 1;
                return true;
            default:
                rideid = id;
                return false;
        }
    }

    float currentNorTime
    {
        set { _currentNorTime = value; }
        get { return _currentNorTime; }
    }

    private void LateUpdate()
    {
        if (this.animator == null)
            return;

        if (bFirstPlayed)
        {
            currentState = animator.GetCurrentAnimatorStateInfo(0);
            // 开始播放动作
            if (currentState.normalizedTime <= currentNorTime || currentHash != currentState.fullPathHash)
            {
                // A drop in normalized time or a new state hash means a state was entered or
                // restarted.
                OnAnimationChange();
            }
            // 动作结束
            if (currentState.normalizedTime > 0.91f)
            {
                // Past 0.91 of the clip counts as finished, so this runs every frame from that
                // point.
                OnAnimationExit();
            }
            currentNorTime = currentState.normalizedTime;
            currentHash = currentState.fullPathHash;
            UpdateRideAction();
        }
    }

    private void Update()
    {
        if (this.animator != null)
        {
            Dequeue();
            UpdateIdel();
        }
    }

    void OnAnimationChange()
    {
        int currentID = DataManager.GetActionID(currentState.fullPathHash);
        // Ignores state changes that do not match the pending ID, so CurrentAction only records
        // requested actions.
        if (setRealyActionID != currentID)
        {
            return;
        }
        CurrentAction.Set(currentID, false, 0.1f);
        SetIsStand(currentID);
        CurrentAction.actionState = EActionState.Playing;
        setRealyActionID = 0;
    }

    void OnAnimationExit()
    {
        if (CurrentAction.ActionID <= 0)
        {
            return;
        }
        if (DataManager.GetActionWrapMode(CurrentAction.ActionID) == 0)
        {
            CurrentAction.actionState = EActionState.End;
        }
    }

    void SetIsStand(int id)
    {
        // The riding stand pose also counts as standing, which enables the idle timer.
        isStand = id == 100 || (role != null && id == role.RideStandActionID);
    }

    //延迟出现
    void SetRandomTime()
    {
        randomTime = UnityEngine.Random.Range(0f, 10f);
    }

    void UpdateIdel()
    {
        if (!isStand)
        {
            return;
        }
        if (!hasIdle)
        {
            return;
        }
        standTime += Time.deltaTime;
        // With randomTime 3.2 the idle fires after 11.2 s of standing; standTime keeps its value
        // when standing stops.
        if (standTime > MaxStandTime + randomTime)
        {
            standTime = 0;
            if (role != null)
            {
                switch (role.Type)
                { 
                    case ObjectType.NTYPE_PLAYER:
                    case ObjectType.NTYPE_AI_PLAYER:
                    case ObjectType.NTYPE_MONSTER:
                    case ObjectType.NTYPE_PET:
                        if (!bGetIdle)
                        {
                            // If state 1203 is missing, hasIdle stays false and the timer stops
                            // for good.
                            hasIdle = animator.HasState(0, DataManager.GetActionHash(1203));
                            bGetIdle = true;
                        }
                        if (hasIdle)
                        {
                            Play(1203, true, 0.1f);
                        }
                        break;

                }
            }
            // Each cycle draws a new random delay.
            SetRandomTime();
        }
    }

    void UpdateRideAction()
    {
        // Counts down on every tracked LateUpdate.
        tempRidetime -= Time.fixedDeltaTime;
        if (animatorRide != null)
        {
            if (tempRidetime < 0)
            {
                rideSate = animatorRide.GetCurrentAnimatorStateInfo(0);
                if (DataManager.GetActionID(rideSate.fullPathHash) == 1203)
                {
                    if (rideSate.normalizedTime > 0.91f)
                    {
                        // Waits 3 s before the mount is checked again.
                        tempRidetime = 3.0f;
                        Play((int)ActionList.Wait, true, 0.1f);
                        // Ending the rider's action lets the base slot take over.
                        CurrentAction.actionState = EActionState.End;
                    }
                }
            }
        }
    }

}
