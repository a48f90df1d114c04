using System.Xml.Serialization;

/// <summary>
/// The Num-th prayer of a day (MiscConfig's WelPray, gold or exp): its gem cost and the reward shown.
/// </summary>
[System.Serializable]
public class PrayCInfo
{
    [XmlAttribute("Num")]
    public int Num;

    [XmlAttribute("CostGem")]
    public uint CostGem;

    [XmlAttribute("RewardValue")]
    public uint RewardValue;
}
