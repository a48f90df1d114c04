using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The prayer welfare (MiscConfig's WelPray): daily prayers for gold and for exp before VIP extras,
/// the cost and reward of each one, and the exp rates by level band.
/// </summary>
[Serializable]
[XmlRoot("WelPray")]
public class WelfarePrayInfo
{
    [XmlAttribute("MaxGoldNum")]
    public int MaxGoldNum;

    [XmlAttribute("MaxExpNum")]
    public int MaxExpNum;

    [XmlElement("Gold")]
    public List<PrayCInfo> golds = new List<PrayCInfo>();

    [XmlElement("Exp")]
    public List<PrayCInfo> exps = new List<PrayCInfo>();

    [XmlElement("ExpCalc")]
    public List<PrayExpCalc> expCalcs = new List<PrayExpCalc>();

    /// <summary>
    /// The first band whose MinLv..MaxLv (both inclusive) holds the level, or null.
    /// </summary>
    public PrayExpCalc GetExpCalcInfo(int level)
    {
        for (int i = 0; i < expCalcs.Count; i++)
        {
            if (expCalcs[i].MinLv <= level && level <= expCalcs[i].MaxLv)
            {
                return expCalcs[i];
            }
        }
        return null;
    }
}
