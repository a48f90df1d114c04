using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The tips shown while loading ("loadingTips" in the "other" bundle): tip text ids, one picked at
/// random.
/// </summary>
[XmlRoot("LoadingTips")]
[System.Serializable]
public class LoadingTips : ScriptableObject
{
    [XmlElement("Tip")]
    public List<LoadingTipInfo> TipsList = new List<LoadingTipInfo>();
}

[System.Serializable]
public class LoadingTipInfo
{
    [XmlAttribute("strid")]
    public int strid;
}
