using System.Xml.Serialization;

/// <summary>
/// The create-role window's text of one occupation (MiscConfig's OccInfo).
/// </summary>
[System.Serializable]
public class CreateRInfo
{
    [XmlAttribute("Occ")]
    public int occ;

    [XmlAttribute("OccName")]
    public int OccName;

    [XmlAttribute("OccDesc")]
    public int OccDesc;
}
