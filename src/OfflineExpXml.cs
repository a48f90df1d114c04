/*
 * Offline reward settings read from a root element: gold and crystal values with their counts, a
 * limit, and a table of OfflineExp rows pairing a level with an exp value.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;


[XmlRoot("root")]
public class XMLOfflineExp : ScriptableObject
{

    [XmlElement("OfflineInfo")]
    public OfflineInfo offlineInfo = new OfflineInfo();

}

[XmlRoot("OfflineInfo")]
[System.Serializable]
public class OfflineInfo
{
    [XmlAttribute("Gold")]
    public float Gold = 0;

    [XmlAttribute("GoldNum")]
    public int GoldNum = 0;

    [XmlAttribute("Crystal")]
    public float Crystal = 0;

    [XmlAttribute("CrystalNum")]
    public int CrystalNum = 0;

    [XmlAttribute("Limit")]
    public int Limit = 0;
    
    [XmlElement("OfflineExp")]
    public List<OfflineExp> offlineExp = new List<OfflineExp>();
}

[XmlRoot("OfflineExp")]
[System.Serializable]
public class OfflineExp
{
    /// <summary>
    /// Both Level and exp are parsed as floats, so the XML may give them decimal values.
    /// </summary>
    [XmlAttribute("Level")]
    public float Level = 0;

    [XmlAttribute("exp")]
    public float exp = 0;
}
