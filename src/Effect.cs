/*
 * Drives a spawned visual effect in one of four modes, chosen by which setup method runs: fixed at
 * a point, flying straight along a direction, homing on a target (straight or along a Bezier arc),
 * or parented to a bone. Each setup method caches data through InitData and restarts animations
 * through Init, and goStart positions the effect and plays it. FixedUpdate dispatches on the mode,
 * and each mode asks EffectManager to remove the effect by index when its lifetime, distance or
 * target condition ends. DestroyEffect stops playback and pools or destroys the object.
 */
using UnityEngine;

public class Effect : BaseObject {

    /// <summary>
    /// Selects the per-frame behavior in FixedUpdate; POINT and TARGET share the timer path.
    /// </summary>
    public enum EffectType
    {
        POINT = 1,
        DIRCTION = 2,
        TARGET = 3,
        FOLLOW = 4,
    }

	private Vector3 followDir = Vector3.zero;
    //effectData
    private int effectIndex;
    private float maxDistance;
    private float lastTime;
    /// <summary>
    /// Counts down from lastTime; once it reaches zero or below, the timed and follow paths request
    /// removal.
    /// </summary>
    public float lastTimeUse;
    private bool bLoop;
    private float speed;
    private Vector3 startPos;
    private Transform startTran;
    private Transform target;
    private Vector3 dirction;
    EffectType type;
    private ParticleSystem ps;
    private Animation eAnimation;
    Transform myTransform;

    private string effectName;
    /// <summary>
    /// Set from a lifetime of -1 (or below -0.01 in the bone overload). While it is true,
    /// updateTime does nothing, so only external removal ends the effect.
    /// </summary>
    bool NotAppear = false;

    EffectBillboard billBoard;

    //Create
    public void Init()
    {
        // Runs after each setup: it restarts every UV animation in the children and replays the
        // render-queue component, so a reused effect starts from the beginning.
        eAnimation = GetComponent<Animation>();
        ps = GetComponent<ParticleSystem>();
		// 启动新的UV动画
		UV[] uvAnimations = GetComponentsInChildren<UV>();
        foreach (UV uvAni in uvAnimations)
			uvAni.ReStart ();
		// 贴图类重置
        SZUIRenderQueueToWidget sz = GetComponent<SZUIRenderQueueToWidget>();
        if (sz != null)
        {
            sz.RePlay();
        }
    }

    /// <summary>
    /// Adds the billboard component only once and retargets it on later calls; DestroyEffect
    /// removes it again.
    /// </summary>
    public void AddBillBoard(Transform tranTarget)
    {
        if (tranTarget == null)
            return;
        if (billBoard == null)
            billBoard = gameObject.AddComponent<EffectBillboard>();
        billBoard.SetTarget(tranTarget);

    }
    //创建自身
    public void SetEffectPointData(int eID, Vector3 Point, int index, float fLastTime, bool loop, Transform tranPoint)
    {
        if (this == null)
            return;

        NotAppear = fLastTime == -1;

        effectIndex = index;

        //以ID作为标志
        InitData(eID);
        bLoop = loop;
        startTran = tranPoint;
        myTransform.position = Point;
        // An attached transform overrides Point as the start position, and goStart moves the
        // effect back onto it whenever it is called.
        if (startTran != null)
        {
            myTransform.position = startTran.position;
        }
        lastTime = fLastTime;
        lastTimeUse = fLastTime;
        type = EffectType.POINT;

        Init();
    }

    /// <summary>
    /// Straight-line effect: updateDriction moves it along dir at fspeed until it is farther than
    /// distance from its start. tranStart must not be null.
    /// </summary>
    public void SetEffectData(int eID,Transform tranStart, Vector3 dir, int index, float fLastTime, bool loop 
                                ,float fspeed, float distance)
    {

        NotAppear = fLastTime == -1;

        effectIndex = index;
        InitData(eID);
        startPos = tranStart.position;
        dirction = dir;
        transform.localPosition = startPos;
        lastTime = fLastTime;
        lastTimeUse = fLastTime;
        bLoop = loop;
        speed = fspeed;
        maxDistance = distance;
        type = EffectType.DIRCTION;

        Init();

    }

    int BesierType = 0;
    /// <summary>
    /// Homing effect. A missing start or target discards it at once. A beType from 1 to 4 bends a
    /// Bezier arc up, down, left or right by besizerDis, starting 0.2 above the start; other
    /// positive values fall back to straight homing.
    /// </summary>
    public void SetEffectData(int eID, Transform tranStart, Transform targetPos, int index, float fLastTime, bool loop
                              , float fspeed, float distance, int beType, float besizerDis)
    {
        if (this == null)
            return;
        if (tranStart == null || targetPos == null)
        {
            DestroyEffect();
            return;
        }
        effectIndex = index;
        NotAppear = fLastTime == -1;

        //以ID作为标志
        InitData(eID);
        startTran = tranStart;
        startPos = tranStart.position;
        target = targetPos;
        myTransform.position = startPos;
        lastTime = fLastTime;
        lastTimeUse = fLastTime;
        bLoop = loop;
        speed = fspeed;
        maxDistance = distance;
        type = EffectType.FOLLOW;

		followDir = Vector3.zero;

        Init();

        BesierType = beType;
        if (BesierType > 0)
        {
            switch (BesierType)
            {
                case 1:
                    bezier = new Bezier(myTransform.position + Vector3.up * 0.2f, target.position, fspeed, new Vector2(0, besizerDis), HelperCurve.OffsetDirection.Up);
                    break;
                case 2:
                   bezier = new Bezier(myTransform.position + Vector3.up * 0.2f, target.position, fspeed, new Vector2(0, besizerDis), HelperCurve.OffsetDirection.Down);
                    break;
                case 3:
                    bezier = new Bezier(myTransform.position + Vector3.up * 0.2f, target.position, fspeed, new Vector2(0, besizerDis), HelperCurve.OffsetDirection.Left);
                    break;
                case 4:
                    bezier = new Bezier(myTransform.position + Vector3.up * 0.2f, target.position, fspeed, new Vector2(0, besizerDis), HelperCurve.OffsetDirection.Right);
                    break;
                default:
                    BesierType = 0;
                    break;

            }


        }

    }
    //将此特效移位
    public void goStart()
    {
        // Re-anchors POINT and FOLLOW effects to their start transform before playing; a FOLLOW
        // effect whose start transform is gone is removed instead.
        if (type == EffectType.POINT && null != startTran)
        {
            myTransform.position = startTran.position;
        }


        if (type == EffectType.FOLLOW )
        {
            if (null == startTran)
            {
                UnitySingleton<EffectManager>.Instance.DestroyEffectInIndex(effectIndex);
                return;
            }
  
            startPos = startTran.position;
            myTransform.position = startPos;
        }

        //播 杀
        if (null != eAnimation)
        {
            eAnimation.Play();
            // A non-looping animation plays once, and updateTime removes the effect after it
            // stops.
            if (!bLoop)
            {//如果没有循环特效就播一遍
                eAnimation.wrapMode = WrapMode.Once;
            }
            else
            {
                eAnimation.wrapMode = WrapMode.Loop;
            }
        }

        if (null != ps)
        {
            ps.Play();
        } 

        gameObject.SetActive(true);
    }

    //将entity的骨骼点挂接到骨骼
    public void SetEffectData(int eID, Transform tranParent, int index, float fLastTime, bool loop)
    {

        effectIndex = index;
        NotAppear = fLastTime < -0.01f;

        //以ID作为标志
        InitData(eID);
        // Parenting at the local origin makes the effect move with that bone; only the timer in
        // updateTime ends it.
        transform.parent = tranParent;
        transform.localPosition = Vector3.zero;
        lastTime = fLastTime;
        lastTimeUse = fLastTime;
        bLoop = loop;
        type = EffectType.TARGET;

        Init();

    }

    /// <summary>
    /// Caches the transform and looks up the effect name by ID. DestroyEffect uses that name to
    /// decide between pooling and destroying.
    /// </summary>
    void InitData(int ID)
    {
        if (this == null)
            return;
        string name = UnitySingleton<EffectManager>.Instance.GetEffectNameByID( ID);
        myTransform = transform;
        effectName = name;
    }

    void FixedUpdate()
    {
        switch (type)
        {
            case EffectType.POINT:
            case EffectType.TARGET:
                updateTime();
                break;
            case EffectType.DIRCTION:
                updateDriction();
                break;
            case EffectType.FOLLOW:
                updateFollow();
                break;
        }
    }

    /// <summary>
    /// Returns the object to the pool named after the effect, or destroys it when the name is empty
    /// or no such pool exists. Errors are logged and do not propagate to the caller.
    /// </summary>
    public void DestroyEffect()
    {
        try
        {
            if (this == null)
                return;

            if(billBoard != null)
                Destroy(billBoard);

            if (null != ps)
            {
                ps.Stop();
            }

            if (null != eAnimation)
            {
                eAnimation.Stop();
            }

            if (string.IsNullOrEmpty(effectName))
            {
                Destroy(gameObject );
            }
            else
            {
                Pool pool = PoolManager.Instance.GetPool(effectName);
                if (pool != null)
                {
                    pool.BackPool(gameObject);
                }
                else
                {
                    Destroy(gameObject );
                }
            }
        }
        catch (System.Exception ex)
        {
            if (LOG.LogError)
            {
                Debug.LogError("Error DestroyEffect: " + effectName);
            }
            Debug.LogException(ex);
        }
    }
    Bezier bezier;
    /// <summary>
    /// Moves speed units per second along the normalized direction; for example, speed 10 in a 0.02
    /// s step moves 0.2. Beyond maxDistance from startPos, it requests removal.
    /// </summary>
    void updateDriction()//单射模型
    {
        myTransform.position += Time.deltaTime * speed * dirction.normalized;

        if (Mathf.Abs(Vector3.Distance(myTransform.localPosition, startPos)) > maxDistance)
        {
            UnitySingleton<EffectManager>.Instance.DestroyEffectInIndex(effectIndex);
            
        }
    }



    /// <summary>
    /// Losing the target removes the effect. In Bezier mode the effect follows the curve until the
    /// curve reports bEnd.
    /// </summary>
    void updateFollow()
    {
        if (target == null)
        {
            UnitySingleton<EffectManager>.Instance.DestroyEffectInIndex(effectIndex);
            return;
        }

        if (BesierType > 0)
        {
            if(!bezier.bEnd && myTransform != null && target != null)
                myTransform.position = bezier.UpdatePos();
            else
                UnitySingleton<EffectManager>.Instance.DestroyEffectInIndex(effectIndex);
        }
        else
        {
            Vector3 movement = Time.deltaTime * speed * (target.position - myTransform.localPosition).normalized;
            //处理移动
            myTransform.localPosition += movement;
            float distance2Target = Vector3.Distance(myTransform.localPosition , target.position);
			Vector3 d = target.position - myTransform.position;
			if (d != followDir) {
				myTransform.rotation = Quaternion.LookRotation (d);
				d = followDir;
			}
            // The ending rules depend on which limits are set. With neither set, only arriving
            // within 0.5 ends the effect. A positive lifetime adds expiry, a positive maxDistance
            // adds overshoot from the start, and setting both adds both.
            if (lastTime == 0 && maxDistance == 0)//两个属性位置都没有配
            {
				if (distance2Target < 0.5f)
                {
                    UnitySingleton<EffectManager>.Instance.DestroyEffectInIndex(effectIndex);
                }
            }
            else if (lastTime > 0 && maxDistance == 0)
            {
				if (distance2Target < 0.5f || lastTimeUse <= 0)
                {
                    UnitySingleton<EffectManager>.Instance.DestroyEffectInIndex(effectIndex);
                }
            }
            else if (lastTime == 0 && maxDistance > 0)
            {
                float distanceToFather = Mathf.Abs(Vector3.Distance(myTransform.localPosition, startPos));
				if (distance2Target < 0.5f || distanceToFather > maxDistance)
                {
                    UnitySingleton<EffectManager>.Instance.DestroyEffectInIndex(effectIndex);
                }
            }
            else if (lastTime > 0 && maxDistance > 0)
            {
                float distanceToFather = Mathf.Abs(Vector3.Distance(myTransform.localPosition, startPos));
				if (distance2Target < 0.5f || lastTimeUse <= 0 || distanceToFather > maxDistance)
                {
                    UnitySingleton<EffectManager>.Instance.DestroyEffectInIndex(effectIndex);
                }
            }
            // The counter is decremented after the checks, so expiry is noticed one step later.
            lastTimeUse -= Time.deltaTime;

        }
    }

    /// <summary>
    /// A finished non-looping animation or an expired lifetime each request removal, and both can
    /// do so in the same step.
    /// </summary>
    void updateTime()
    {
        if (NotAppear)
        {
            return;
        }

        if (null != eAnimation && !eAnimation.isPlaying)
        {//播杀 
            if (!bLoop)//是否循环
            {
                UnitySingleton<EffectManager>.Instance.DestroyEffectInIndex(effectIndex);
            }
        }

        if (lastTimeUse <= 0)
        {
            UnitySingleton<EffectManager>.Instance.DestroyEffectInIndex(effectIndex);
        }
        else
        {
            lastTimeUse -= Time.deltaTime;
        }

    }
}
