using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Gold room entry prices (MiscConfig's GoldRoomCost), one entry per entry count.
/// </summary>
[Serializable]
[XmlRoot("GoldRoomCost")]
public class GoldRoomCostConfig
{
    [XmlElement("Cost")]
    public List<GoldRoomCostInfo> cdiList = new List<GoldRoomCostInfo>();
}
