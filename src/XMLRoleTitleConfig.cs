/*
 * Title configuration: a root holding repeated Title entries and Knight entries. Each knight lists
 * a name index, a fight-power requirement, a material id and count, and the properties it adds.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

[XmlRoot("Root")] 
[System.Serializable]
public class XMLRoleTitleConfig : ScriptableObject
{
	[XmlElement("Title")] 
	public List<RoleTitleInfo> infoList = new List<RoleTitleInfo>();

    [XmlElement("Knight")] 
    public List<KnightInfo> knight = new List<KnightInfo>();
}

[XmlRoot("List")]
[System.Serializable]
public class KnightInfo
{
    [XmlAttribute("KnightID")]
    public int KnightID = 0;
    
     [XmlAttribute("NameIndex")]
    public int NameIndex = 0;
    
    /// <summary>
    /// The XML attribute NeedFwr is stored in the field NeedFightPower.
    /// </summary>
    [XmlAttribute("NeedFwr")]
    public int NeedFightPower = 0;

    [XmlAttribute("Stuffid")]
    public int Stuffid = 0;
    [XmlAttribute("StuffCount")]
    public int StuffCount = 0;

    [XmlElement("Property")]
    public List<PropertyBase> addList = new List<PropertyBase>();
}
