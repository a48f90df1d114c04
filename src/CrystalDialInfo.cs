using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// One spin of the crystal dial (MiscConfig's CrystalDial): the spin's number, its gem cost and the
/// eight goods on the dial.
/// </summary>
[System.Serializable]
public class CrystalDialInfo
{
    [XmlAttribute("count")]
    public int count;

    [XmlAttribute("cost")]
    public int cost;

    [XmlElement("CystalGoods")]
    public List<CystalGoods> cg = new List<CystalGoods>();
}
