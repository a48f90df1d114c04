/*
 * Makes a companion model hover near a player's upper billboard point, catching up faster the
 * farther it falls behind, and turns it to match the player's heading. Init binds it to the
 * player; after that, FixedUpdate runs NewUpdate each step until the player's transform is gone,
 * when PoolBack returns the object. The Animator cross-fades only when the state switches between
 * idle and run.
 */
using System;
using UnityEngine;

public class FlySprite : MonoBehaviour
{
    public string modelName = string.Empty;
    private Player player;
    private Transform targetTran;
    private Transform tp;
    private bool bInit;
    private int temp;
    private Vector3 rd;
    private Vector3 faceDir;
    private Vector3 movDir;
    private Vector3 targetPos;
    FlySate nowAnimatorState;
    FlySate State = FlySate.IDLE;
    Animator animator;
    public float MoveArea = 2f;
    private Vector3 PosOffset = new Vector3(-0.8f, -1f, 0);
    private static readonly float MinDistance = 3f;
    private static readonly float T1 = 0.02f;
    private static readonly float T2 = 0.04f;
    private static readonly float T3 = 0.07f;
    private float distance = 1f;
    private static readonly float SpeedRotation = 15f;

    /// <summary>
    /// Requires a player with an UpBillboard. Otherwise bInit stays false and FixedUpdate does
    /// nothing.
    /// </summary>
    public void Init(Player p, string model)
    {
        if (p == null)
            return;
        if (p.UpBillboard == null)
            return;
        modelName = model;
        targetTran = p.UpBillboard;
        DontDestroyOnLoad(this);
        bInit = true;
        player = p;
        tp = p.transform;
        transform.name = "F_" + p.ID;
        transform.parent = App.DynamicObject.transform;
        transform.rotation = Quaternion.identity;
        transform.position = targetTran.position;
        gameObject.SetActive(true);
        animator = this.GetComponent<Animator>();
        State = FlySate.IDLE;
    }

    public void Setpos(Vector3 pos)
    {
        transform.position = pos;
    }

    /// <summary>
    /// Destroys only this component, then hands the GameObject back to the pool, so the pooled
    /// model loses this behavior.
    /// </summary>
    public void PoolBack()
    {
        Destroy(this);
        PoolManager.Instance.BackPool(modelName, gameObject);
        bInit = false;
    }

    private void FixedUpdate()
    {
        if (!bInit)
            return;
        NewUpdate();
    }


    public void IsShowSprite(bool bshow)
    {
        transform.gameObject.SetActive(bshow);
    }

    private void NewUpdate()
    {
        if (tp == null)
        {
            this.PoolBack();
            return;
        }
        temp++;
        faceDir = tp.forward;
        targetPos = targetTran.position + PosOffset;
        movDir = targetPos - transform.position;
        faceDir = new Vector3(faceDir.x, 0, faceDir.z);
        // Turns gradually toward the player's horizontal facing, at a blend rate of 15 times the
        // frame time.
        faceDir = Vector3.Lerp(transform.forward, faceDir, SpeedRotation * Time.deltaTime);
        transform.rotation = Quaternion.LookRotation(faceDir);
        State = FlySate.Run;
        distance = Vector3.Distance(targetPos, transform.position);
        // Distance bands set the catch-up rate. Above 6 it snaps to the player's position; above 3
        // it lerps 7% per step; above 1.5 it lerps 4%. Closer than that, it drifts 2% toward the
        // target plus a random offset redrawn every 31 steps, and switches to idle.
        if (distance > 6f)
        {
            Setpos(tp.transform.position);
        }
        else if (distance > MinDistance)
        {
            transform.position = Vector3.Lerp(transform.position, this.targetPos, T3);
        }
        else if (distance > MinDistance * 0.5f)
        {
            transform.position = Vector3.Lerp(transform.position, this.targetPos, T2); ;
        }
        else
        {
            if (temp > 30)
            {
                rd = new Vector3(UnityEngine.Random.Range(-1f, 1f), 0, UnityEngine.Random.Range(-1f, 1f));
                temp = 0;
            }
            transform.position = Vector3.Lerp(transform.position, targetPos + rd, T1);
            State = FlySate.IDLE;
        }
        UpdateAnimator();
    }

    /// <summary>
    /// nowAnimatorState remembers the last state cross-faded to, so the 0.1 s blend starts only
    /// when the state changes.
    /// </summary>
    private void UpdateAnimator()
    {
        if (animator == null)
        {
            return;
        }

        if (nowAnimatorState != State)
        {
            nowAnimatorState = State;
            if (State == FlySate.IDLE)
            {
                animator.CrossFade(DataManager.GetActionHash(100), 0.1f, 0, 0f);
            }
            else
            {
                animator.CrossFade(DataManager.GetActionHash(102), 0.1f, 0, 0f);
            }
        }
    }
}
