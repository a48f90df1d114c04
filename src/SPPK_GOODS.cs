using System.Xml.Serialization;

/// <summary>
/// One goods a secret-realm map shows (MiJingInfo): goods index and amount.
/// </summary>
[System.Serializable]
public class SPPK_GOODS
{
    [XmlAttribute("Index")]
    public int Index;

    [XmlAttribute("num")]
    public int num;
}
