using System.Xml.Serialization;

/// <summary>
/// One target of the magic door activity (MagicConfig): its text, the player int data that counts it
/// and the count that completes it.
/// </summary>
[System.Serializable]
public class MagicTarget
{
    [XmlAttribute("StringID")]
    public int StringID;

    [XmlAttribute("Script")]
    public string Script;

    [XmlAttribute("MaxCount")]
    public int MaxCount;
}
