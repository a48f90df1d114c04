using System.Xml.Serialization;

/// <summary>
/// One VIP step of a bag's unlock table (MiscConfig's PackgeInfo/VipUnlock): at VIP level "level"
/// the bag of type "type" opens "unlockCount" more slots.
/// </summary>
[System.Serializable]
public class PackageVipInfo
{
    [XmlAttribute("type")]
    public PackageTYPE type;

    [XmlAttribute("level")]
    public int level;

    [XmlAttribute("unlockCount")]
    public int unlockCount;
}
