using System.Xml.Serialization;

/// <summary>
/// The exp prayer's reward rate for the levels MinLv to MaxLv (MiscConfig's WelPray): Ratio
/// millionths of the next level's exp at MinLv, ReduceRatio less for each level above it.
/// </summary>
[System.Serializable]
public class PrayExpCalc
{
    [XmlAttribute("MinLv")]
    public int MinLv;

    [XmlAttribute("MaxLv")]
    public int MaxLv;

    [XmlAttribute("Ratio")]
    public uint Ratio;

    [XmlAttribute("ReduceRatio")]
    public uint ReduceRatio;
}
