/*
 * Collects log text in static strings. Log prefixes each entry with "LOG: ", appends it with or
 * without a leading newline, and clears the buffer every twenty calls. OnGUI draws that buffer in
 * a label, and the shorter overloads forward to their fuller forms.
 */
using UnityEngine;

public class TestLog : MonoBehaviour
{
    private static int line1 = 0;
    private static int line2 = 0;

    private static string debugStrLog = string.Empty;
    private static string debugStrError = string.Empty;
    private static string debugStrPrint = string.Empty;

    private static int MaxLine = 40;

    private void OnGUI()
    {
        GUI.Label(new Rect(-1000, -1000, 100, 100), debugStrLog);
    }

    public static void Log(string str, bool newLine)
    {
        // line1 counts calls, not lines. It reaches MaxLine / 2 = 20 on the twentieth call, which
        // empties the buffer before that call's own entry goes in, so at most 20 entries build up.
        line1++;
        if (line1 >= MaxLine / 2)
        {
            line1 = 0;
            debugStrLog = string.Empty;
        }
        str = "LOG: " + str;
        if (newLine)
        {
            debugStrLog = debugStrLog + "\n" + str;
        }
        else
        {
            debugStrLog += str;
        }
    }

    public static void Log(string str)
    {
        Log(str, true);
    }

    public static void LogError(string str)
    {
        LogError(str, true);
    }

    public static void LogError(string str, bool newLine)
    {
    }

    public static void Print(object obj)
    {
        Print(obj.ToString());
    }

    public static void Print(string str)
    {
        Print(str, true);
    }

    public static void Print(string str, bool newLine)
    {
    }
}
