// Stand-in for the Bugly crash-reporting SDK (BuglyAgent): nothing is reported; each call is logged.
using UnityEngine;

/// <summary>
/// Keeps the settings it is given and logs each call; no crash report leaves this host.
/// </summary>
public static class BuglyAgent
{
    static bool debugMode;
    static string appId;
    static bool exceptionHandlerEnabled;

    public static void ConfigDebugMode(bool enable)
    {
        debugMode = enable;
        Debug.Log("[BuglyAgent] debug mode " + (enable ? "on" : "off"));
    }

    public static void InitWithAppId(string id)
    {
        appId = id;
        Debug.Log("[BuglyAgent] init with app id " + id + " (no crash reports are sent from this host)");
    }

    public static void EnableExceptionHandler()
    {
        exceptionHandlerEnabled = true;
        Debug.Log("[BuglyAgent] exception handler enabled (exceptions stay in the log)");
    }
}
