using System.Xml.Serialization;

/// <summary>
/// One skill icon of the create-role screen (Item_CRSk): icon, name and tip strings, its row
/// (type 1 the upper one) and its x position.
/// </summary>
[System.Serializable]
public class CreateRS
{
    [XmlAttribute("type")]
    public int type;

    [XmlAttribute("IconName")]
    public string IconName;

    [XmlAttribute("NameDesc")]
    public int NameDesc;

    [XmlAttribute("TipD")]
    public int TipD;

    [XmlAttribute("PosX")]
    public float PosX;
}
