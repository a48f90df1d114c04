/*
 * Runs queued coroutines one at a time. MyStart enqueues a coroutine and starts it at once if
 * nothing is running; after that, FixedUpdate starts the next only once Done has been called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CoroutineManager : UnitySingleton<CoroutineManager>,IManager
{
    private Queue<IEnumerator> iEnumerators = new Queue<IEnumerator>();
    private bool CanNext = true;
    public bool Init()
    {

        return true;
    }

    public void MyStart(IEnumerator iEnumerator)
    {
        iEnumerators.Enqueue(iEnumerator);
        if (CanNext) DoNext();
    }

    private void DoNext()
    {
        if(iEnumerators.Count > 0)
        {
            CanNext = false;
            StartCoroutine(iEnumerators.Dequeue());
        }
    }

    private void FixedUpdate()
    {
        if (CanNext) DoNext();
    }
    /// <summary>
    /// 事件完成
    /// </summary>
    public void Done()
    {
        // Must be called when each started coroutine finishes, or the queue stalls.
        CanNext = true;
    }
}
