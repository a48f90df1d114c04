using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// NGUI colour codes of the EMyColor qualities. The loadset table's ColorSet (ID = EMyColor value,
/// Value = hex code) fills them through Init; a colour it does not list falls back to the hex code
/// that names it in EMyColor (_96FF00 for Green...).
/// </summary>
public static class MyColor
{
    static Dictionary<int, string> colors = new Dictionary<int, string>();

    public static void Init(int id, string value)
    {
        colors[id] = value;
    }

    /// <summary>
    /// The colour code of c, as Helper.SetColor takes it; empty for a colour with no code.
    /// </summary>
    public static string GetColor(EMyColor c)
    {
        string value;
        if (colors.TryGetValue((int)c, out value))
        {
            return value;
        }
        foreach (FieldInfo field in typeof(EMyColor).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            if (field.Name.StartsWith("_") && (int)(EMyColor)field.GetValue(null) == (int)c)
            {
                return field.Name.Substring(1);
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// str wrapped in the colour code of c ("[96FF00]str[-]").
    /// </summary>
    public static string GetColor(string str, EMyColor c)
    {
        string color = GetColor(c);
        if (string.IsNullOrEmpty(color))
        {
            return str;
        }
        return Helper.SetColor(str, color);
    }

    /// <summary>
    /// The string of id strID (DataManager.GetString) wrapped in the colour code of c.
    /// </summary>
    public static string GetColor(int strID, EMyColor c)
    {
        return GetColor(UnitySingleton<DataManager>.Instance.GetString(strID), c);
    }

    public static string SetColor(this string str, EMyColor c)
    {
        return GetColor(str, c);
    }
}
