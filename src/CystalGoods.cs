using System.Xml.Serialization;

/// <summary>
/// One slot of a crystal dial spin (CrystalDialInfo): the amount won, its icon, and whether a name
/// string is shown instead of the amount.
/// </summary>
[System.Serializable]
public class CystalGoods
{
    [XmlAttribute("num")]
    public int num;

    [XmlAttribute("IconName")]
    public string IconName;

    [XmlAttribute("isShowName")]
    public int isShowName;

    [XmlAttribute("ShowName")]
    public int ShowName;
}
