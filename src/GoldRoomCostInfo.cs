using System;
using System.Xml.Serialization;

/// <summary>
/// The bound-gem price of the count-th gold room entry (DataManager.GetGoldRoomConst).
/// </summary>
[Serializable]
public class GoldRoomCostInfo
{
    [XmlAttribute("count")]
    public int count;

    [XmlAttribute("costbindgem")]
    public int costbindgem;
}
