/*
 * Creates an empty Hashtable of tasks in Init and exposes Accept and Complete, which take a task
 * ID.
 */
using UnityEngine;
using System.Collections;

public class TaskManager : UnitySingleton<TaskManager>, IManager
{

    Hashtable Tasks = null;

    public bool Init()
    {
        Tasks = new Hashtable();

        return true;
    }

    public void Accept(int taskId)
    {
    }

    public void Complete(int taskId)
    {
    }
}
