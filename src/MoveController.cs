/*
 * Drives a role through a CharacterController. MoveBy and MoveTo set a normalised direction,
 * FixedUpdate moves and turns the role while that direction is active, and then it picks the move
 * or stop animation from the real velocity. StopMove clears the direction and stops run sounds for
 * the main role.
 */
using UnityEngine;
[RequireComponent(typeof(CharacterController))]
public class MoveController : MonoBehaviour
{
    private Role role;
    private CharacterController characterController;
    private Transform mytransform;
    private bool isMoving;
    Vector3 moveDir = Vector3.zero;
    int moveType = 0;
    public float rotationDamping = 20;

    /// <summary>
    /// Raises the capsule centre one unit, allows any slope and sets the skin width.
    /// </summary>
    public void Init(Role obj)
    {
        role = obj;
        mytransform = transform;
        characterController = GetComponent<CharacterController>();
        if (characterController != null)
        {
            characterController.center = Vector3.up;
            characterController.slopeLimit = 90;
            characterController.skinWidth = 0.13f;
        }

    }

    bool VectorNotZero(Vector3 v)
    {
        return v.x > 0.001f ||
            v.x < -0.001f ||
             v.y > 0.001f ||
            v.y < -0.001f ||
             v.z > 0.001f ||
            v.z < -0.001f;
    }

    /// <summary>
    /// Faces FightDir while a skill that forbids moving runs, and faces the horizontal move
    /// direction otherwise. The constant downward push keeps the role grounded. Example: Speed 500
    /// and direction (1,0,0) move it by (0.01, -1, 0) each step.
    /// </summary>
    void Move()
    {
        if (VectorNotZero(moveDir ))
        {
            if (role.bSkillDo && !role.curSkillCanMove)
            {
                if (VectorNotZero(role.FightDir))
                {
                    transform.rotation = Quaternion.LookRotation(role.FightDir);
                }
            }
            else
            {
                if (VectorNotZero(new Vector3(moveDir.x, 0, moveDir.z)))
                {
                    transform.rotation = Quaternion.LookRotation(new Vector3(moveDir.x, 0, moveDir.z));
                }
            }

            if (role.isMain && moveType == 0)
            {
                moveType = 1;
            }
        }
        characterController.Move((moveDir + Vector3.down * 100) * role.Speed / 50000);
    }
    /// <summary>
    /// A single downward move of 100 units, which CharacterController stops at the first collider
    /// below.
    /// </summary>
    public void SetPostion()
    {
        if (characterController != null)
            characterController.Move((Vector3.down * 100));
    }

    public void FixedUpdate()
    {
        if (isMoving)
        {
            Move();
        }

        UpdateAnimation();
    }

    /// <summary>
    /// A set direction alone is not enough to play the move animation. The controller's horizontal
    /// velocity must also exceed 0.02, so a blocked role shows the stop animation.
    /// </summary>
    private void UpdateAnimation()
    {
        if (role.IsAlive)
        {
            if(moveDir == Vector3.zero)
            {
                role.MoveStop(false);
            }
            else
            {
            if (characterController.velocity.x > 0.02f ||
                       characterController.velocity.x < -0.02f ||
                        characterController.velocity.z > 0.02f ||
                        characterController.velocity.z < -0.02f)
            {
                role.MovePlay(false);
            }
            else
            {
                role.MoveStop(false);
            }
            }
        }
    }

    public void StopMove()
    {
        if (moveType == 1)
        {
            UnitySingleton<SoundManager>.Instance.StopAllRun();
            moveType = 0;
        }

        isMoving = false;
        moveDir =Vector3.zero;
    }

    public void MoveBy(Vector3 dir)
    {
        isMoving = true;

        dir.Normalize();
        moveDir = dir;
    }

    /// <summary>
    /// Ignores height by copying the current local y, and returns false without moving when within
    /// 0.1 units.
    /// </summary>
    public bool MoveTo(Vector3 pos)
    {
        pos.y = mytransform.localPosition.y;
        if (Vector3.Distance(pos, mytransform.localPosition) < 0.1f)
        {
            return false;
        }

        MoveBy(pos - mytransform.localPosition);
        return true;
    }
}
