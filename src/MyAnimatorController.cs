/*
 * Holds an empty component plus a value struct describing one animation action: its index, id,
 * speed, duration and loop flag.
 */
using UnityEngine;

public class MyAnimatorController : MonoBehaviour
{
}

public struct ActionInfo
{
    public int Index;
    public int ActionID;
    public float Speed; //速度
    public float LastTime;  //时长
    bool loop;
    public ActionInfo(int index, int id, float Speed, float LastTime,bool bLoop)
    {
        Index = index;
        this.Speed = Speed;
        this.LastTime = LastTime;
        ActionID = id;
        loop = bLoop;
    }
    /// <summary>
    /// Reads true for the loop flag or for any duration above 0.001. Setting false also sets the
    /// duration to -1, so the getter then reads false.
    /// </summary>
    public bool Loop
    {
        get { return loop || LastTime > 0.001f; }
        set
        {
            loop = value;
            if(!loop)
            {
                LastTime = -1;
            }
        }
    }

    /// <summary>
    /// Index -1 and duration -1 mark the struct as holding no action.
    /// </summary>
    public void Clear()
    {
        Index = -1;
        Speed = 1;
        LastTime = -1;
        ActionID = 0;
        loop = false;
    }
}
