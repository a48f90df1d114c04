/*
 * Moves a drop object along a Bezier curve from its current local position to an end point. Once
 * it is within 0.01 of that point, it finishes the object and shows the UI fragment-gain effect.
 * Begin activates the object and sets the transform, end point and curve that Update reads every
 * frame.
 */
using UnityEngine;

public class DropEp : MonoBehaviour
{

    Bezier bezier;

    Vector3 end;

    Transform myTran;

    bool Del = false;
    public void Begin(Vector3 endpos,bool del=false)//拿到终点，移动过去
    {
        Del = del;
        myTran = transform;
        gameObject.SetActive(true);
        end = endpos;
		bezier = new Bezier(myTran.localPosition, end, 1, HelperCurve.AXIS.Z, new Vector2(0, -0.3f), HelperCurve.OffsetDir.Left_Right);
		bezier.Reset();
        
    }
    public void EndThis()
    {
        myTran.position = Vector3.zero;
        // The object goes back to the DropEP pool only when that pool exists and Begin was called
        // without del; otherwise it is destroyed.
        if (UnitySingleton<PoolManager>.Instance.HasThisPool("DropEP") && !Del)
        {//回收掉总碎片
            UnitySingleton<PoolManager>.Instance.BackPool("DropEP", gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
        //显示碎片增加
        UnitySingleton<UIManager>.Instance.ShowEpEffect();
    }


    void Update()
    {
        if (myTran != null && Vector3.Distance(end, myTran.localPosition) > 0.01f)
        {
           
                myTran.localPosition = bezier.UpdatePos(); ;
           
        }
        else
        {
            // EndThis either hands the object back to the pool or destroys it.
            EndThis();
        }

    }
}
