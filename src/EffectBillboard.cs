/*
 * Turns the object each frame toward a target set by SetTarget, rotating only about the vertical
 * axis.
 */
using UnityEngine;

public class EffectBillboard : MonoBehaviour
{
    Transform target;

    public void SetTarget(Transform tran)
    {
        target = tran;
    }

    void Update()
    {
        if (target == null) return;

        Vector3 v3 = target.position - transform.position;
        v3.x = v3.z = 0.0f;
        // Self at (0,1,0) and target at (3,5,4) give a look point of (3,1,4).
        transform.LookAt(target.position - v3);
    }
}
