using System;
using System.Xml.Serialization;

/// <summary>
/// Size limits of the social lists (MiscConfig's FriendConfig): friends, recent contacts, foes and
/// the black list, shown as "count/limit" by UISocialNew and UIBlackList.
/// </summary>
[Serializable]
[XmlRoot("FriendConfig")]
public class FriendConfig
{
    [XmlAttribute("Max")]
    public int Max;

    [XmlAttribute("MaxTemp")]
    public int MaxTemp;

    [XmlAttribute("FoeMax")]
    public int FoeMax;

    [XmlAttribute("BlackMax")]
    public int BlackMax;
}
