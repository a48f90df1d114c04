/*
 * Manager whose Init does nothing and reports success.
 */
using UnityEngine;

public class LocationManager : UnitySingleton<LocationManager>, IManager
{
    public bool Init()
    {
        return true;
    }
}
