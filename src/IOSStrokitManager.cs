/*
 * Manager whose Init keeps its object alive across scene loads.
 */
using UnityEngine;

public class IOSStrokitManager : UnitySingleton<IOSStrokitManager>, IManager
{
    public bool Init()
    {
        DontDestroyOnLoad(this);
        return true;
    }
}
