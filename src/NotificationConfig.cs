using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The local pushes the game schedules ("notification" in the "other" bundle, read by
/// NotificationManager): each entry with its text and the times it fires.
/// </summary>
[XmlRoot("Root")]
[System.Serializable]
public class NotificationConfig : ScriptableObject
{
    [XmlElement("Notification")]
    public List<NotificationInfo> niList = new List<NotificationInfo>();
}

/// <summary>
/// One push: its id, the tip ids of its text and of its "when" line, the time text shown in the
/// settings, and the script key its on/off switch is saved under.
/// </summary>
[System.Serializable]
public class NotificationInfo
{
    [XmlAttribute("ID")]
    public int ID;

    [XmlAttribute("DescID")]
    public int DescID;

    [XmlAttribute("TimeDesc")]
    public int TimeDesc;

    [XmlAttribute("TimeShow")]
    public string TimeShow = string.Empty;

    [XmlAttribute("Script")]
    public string scriptStr = string.Empty;

    [XmlElement("Time")]
    public List<NotificationTime> timeList = new List<NotificationTime>();
}

/// <summary>
/// One firing time: every day when WeekDay is negative, otherwise on that weekday (0 = Sunday,
/// as DayOfWeek counts).
/// </summary>
[System.Serializable]
public class NotificationTime
{
    [XmlAttribute("WeekDay")]
    public int WeekDay = -1;

    [XmlAttribute("Hour")]
    public int Hour;

    [XmlAttribute("Minite")]
    public int Minite;
}
