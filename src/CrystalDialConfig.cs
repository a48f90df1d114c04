using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The crystal dial (MiscConfig's CrystalDial): one entry per spin, in ascending order of count.
/// </summary>
[Serializable]
[XmlRoot("CrystalDial")]
public class CrystalDialConfig
{
    [XmlElement("Dial")]
    public List<CrystalDialInfo> cdiList = new List<CrystalDialInfo>();
}
