/*
 * Plays an idle animation on a child Animator at intervals. Once enabled, Update adds up frame
 * time; when the total passes 4 seconds plus a random extra, it cross-fades to the state for
 * action 1203. While that state plays, each frame reads the current state, and past 91% of its
 * length the animation cross-fades back to action 100 and a new countdown starts with an extra of
 * 6 to 11 seconds. OnEnable finds the Animator once and starts the first countdown with no extra.
 * Disable and destroy clear the flags, so Update does nothing until the next enable.
 */
using UnityEngine;
using System;

public class UIAnimator : MonoBehaviour
{
    private const float ConstTime = 4f;
    private Animator animator;
    private bool bStart;
    private bool bIdle;
    private bool bInit;
    private float time;
    private float randTime;

    private AnimatorStateInfo temp;
    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        // Searches this object and its children; a null result is allowed, and every animator call
        // below checks for it.
        animator = transform.GetComponentInChildren<Animator>();
    }

    private void DoStart(bool setRandom)
    {
        bStart = true;
        bIdle = false;
        time = 0f;
        if (setRandom)
        {
            randTime = UnityEngine.Random.Range(6f, 11f);
        }
        else
        {
            randTime = 0f;
        }
    }

    private void Clear()
    {
        bIdle = false;
        bStart = false;
        time = 0f;
    }

    void Update()
    {
        // The countdown pauses while idle, so the next wait begins only after EndIdle. Example:
        // the first idle starts after just over 4 seconds, and later ones start 10 to 15 seconds
        // after each idle ends.
        if (bStart && (!bIdle))
        {
            time += Time.deltaTime;
            if (time > (ConstTime + randTime))
            {
                time = 0;
                StartIdle();
            }
        }

        if (bIdle)
        {
            UpdateEndIdle();
        }
    }

    private void StartIdle()
    {
        bIdle = true;
        //有动画
        if (animator != null)
        {
            animator.CrossFade(DataManager.GetActionHash(1203), 0.15f, 0, 0f);
        }
    }

    private void EndIdle()
    {
        bIdle = false;
        if (animator != null)
        {
            animator.CrossFade(DataManager.GetActionHash(100), 0.15f, 0, 0f);
        }
        DoStart(true);
    }

    private void UpdateEndIdle()
    {
        if (animator != null)
        {
            // Only layer 0 is read. EndIdle runs once the state is action 1203 and normalizedTime
            // passes 0.91.
            temp = animator.GetCurrentAnimatorStateInfo(0);

            //不可能交叉啦
            if (DataManager.GetActionID(temp.fullPathHash) == 1203 && temp.normalizedTime > 0.91f)
            {
                EndIdle();
            }
        }
    }

    #region Enable Disable 开关响应接口

    void OnEnable()
    {
        Init();
        DoStart(false);
    }

    void OnDisable()
    {
        Clear();
    }

    void OnDestroy()
    {
        Clear();
    }

    #endregion
}
