/*
 * Maps an XML MonsterList root element holding a single Monster element.
 */
using System.Xml.Serialization;

[System.Serializable]
[XmlRoot("MonsterList")]
public class MonsterList
{
    [XmlElement("Monster")]
    public MonsterRole monster = new MonsterRole();
}
