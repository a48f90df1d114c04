using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The coming-feature previews ("newFunction" in the "other" bundle). A feature is reached by
/// level (FinishType 1, openLvl) or by a quest state (FinishType 2); its button shows by level
/// (ShowType 1, UseLevel) or by a quest state (ShowType 2).
/// </summary>
[XmlRoot("NewFunction")]
[System.Serializable]
public class NewFunctionConfig : ScriptableObject
{
    [XmlElement("Function")]
    public List<NewFunction> functionList = new List<NewFunction>();
}

[System.Serializable]
public class NewFunction
{
    [XmlAttribute("ID")]
    public int ID;
    /// <summary>
    /// AppConfig switch the feature needs (0: none).
    /// </summary>
    [XmlAttribute("AppFID")]
    public int AppFID;
    [XmlAttribute("NameID")]
    public int NameID;
    [XmlAttribute("DesID")]
    public int DesID;
    [XmlAttribute("DesID1")]
    public int DesID1;
    [XmlAttribute("ShowDesc")]
    public int ShowDesc;
    [XmlAttribute("ShowLV")]
    public int ShowLV;
    [XmlAttribute("Icon")]
    public string Icon = string.Empty;
    [XmlAttribute("GoodIndex")]
    public int GoodIndex;
    [XmlAttribute("Guide")]
    public int Guide;
    [XmlAttribute("FinishType")]
    public int FinishType;
    [XmlAttribute("openLvl")]
    public int openLvl;
    [XmlAttribute("QuestID")]
    public int QuestID;
    [XmlAttribute("GroupID")]
    public int GroupID;
    [XmlAttribute("QuestState")]
    public int QuestState;
    [XmlAttribute("ShowType")]
    public int ShowType;
    [XmlAttribute("UseLevel")]
    public int UseLevel;
    [XmlAttribute("showQID")]
    public int showQID;
    [XmlAttribute("ShowGID")]
    public int ShowGID;
    [XmlAttribute("showQuestState")]
    public int showQuestState;
}
