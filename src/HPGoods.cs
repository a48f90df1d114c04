using System.Xml.Serialization;

/// <summary>
/// One refill potion of the health reserve: the goods (by original name), its description and its
/// unit price in a currency type (EMoneyList).
/// </summary>
[System.Serializable]
public class HPGoods
{
    [XmlAttribute("orgName")]
    public string orgName;

    [XmlAttribute("DescID")]
    public int DescID;

    [XmlAttribute("cost")]
    public int cost;

    [XmlAttribute("costType")]
    public int costType;
}
