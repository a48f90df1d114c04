/*
 * Stores an action id, a transition time and a state; both the constructor and Set assign the id
 * and time and reset the state to Ready.
 */
using UnityEngine;


public class MyAnimation
{
    public int ActionID;
    public EActionState actionState;

    public MyAnimation(int id, bool bForce = false,float time = 0.1f)
    {
        this.Set (id, bForce,time);
    }
    public float time = 0.1f;
    public void Set(int id, bool bForce = false , float time = 0.1f)
    {
        this.ActionID = id;
        this.time = time;
        this.actionState = EActionState.Ready;
    }
}
