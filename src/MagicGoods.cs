using System.Xml.Serialization;

/// <summary>
/// One reward goods of a magic door type (MiscConfig's MagicConfig), named by the goods' original name.
/// </summary>
[System.Serializable]
public class MagicGoods
{
    [XmlAttribute("orgName")]
    public string orgName;
}
