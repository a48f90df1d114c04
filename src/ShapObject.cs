/*
 * Base for scene objects, adding a movement speed and helpers that move and turn the Unity
 * transform. SetCurPos stores x and z, asks the current scene for the ground height there, and
 * passes the result to SetPosition, which lifts it once more. With default arguments, players and
 * AI players end 0.83 units above ground and other types 0.13.
 */
using UnityEngine;
using System;

public class ShapObject : BaseObject
{
    protected int m_lMapID;
    protected int m_lRegionID;
    protected float m_lDir;
    protected int m_nPos;
    protected short m_wAction;
    public bool bSkillDo = false;
    public bool curSkillCanMove = false;

    //移动的速度
    protected float m_fSpeed = 6000;
    public float Speed
    {
        get { return m_fSpeed; }
        set { m_fSpeed = value; }
    }

    public ShapObject()
        : base()
    { }

    public void SetCurPos(float x, float z, bool withOffset = true)
    {
        m_fPosX = x;
        m_fPosZ = z;
        Vector3 pos = SceneManager.CurSceneInfo.GetRealVec(x, z);
        if (withOffset == true)
        {
            if (Type == ObjectType.NTYPE_PLAYER || Type == ObjectType.NTYPE_AI_PLAYER)
            {
                pos.y = pos.y + 0.7f;
            }
        }

        SetPosition(pos);
    }
    public Vector3 GetPosition()
    {
        // A destroyed Unity component compares equal to null, so this returns zero instead of
        // touching its transform.
        if (this == null)
            return Vector3.zero;
        return transform.position;
    }

    public void SetPosition(Vector3 pos, bool bOffsetY = true)
    {
        if (bOffsetY == true)
        {
            pos.y = pos.y + 0.13f;
        }
        transform.position = pos;
    }

    public void SetLocalPosition(Vector3 pos)
    {
        transform.localPosition = pos;
    }
    public void SetParent(Transform parent)
    {
        transform.parent = parent;
    }
    public void SetLocalRotation(Vector3 v3)
    {
        if (this == null)
            return;

        transform.localRotation = Quaternion.LookRotation(v3);
    }
    public void SetRotation(Vector3 v3)
    {
        // Treats the vector as Euler angles, whereas SetLocalRotation treats its vector as a look
        // direction.
        transform.localRotation = Quaternion.Euler(v3);
    }
}
