/*
 * Maps a Root XML element onto a ScriptableObject that lists Split entries. Each Split has an
 * Index and a ClientShow element, whose Goods children become SplitReward rows with a good name, a
 * count and an isRand flag. The types hold data only.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

[System.Serializable]
[XmlRoot("Split")]
public class EquipSplit
{
    [XmlAttribute("Index")]
    public int index;

    [XmlElement("ClientShow")]
    public ClientShow show;
}

[System.Serializable]
[XmlRoot("ClientShow")]
public class ClientShow
{
    [XmlElement("Goods")]
    public List<SplitReward> rewardList = new List<SplitReward>();
}

[System.Serializable]
[XmlRoot("Goods")]
public class SplitReward
{
    [XmlAttribute("GoodName")]
    public string orcName;

    [XmlAttribute("Count")]
    public int count;

    [XmlAttribute("IsRand")]
    public int isRand;
}

[System.Serializable]
[XmlRoot("Root")]
public class EquipSplitConfig : ScriptableObject
{
    [XmlElement("Split")]
    public List<EquipSplit> spliteList = new List<EquipSplit>();
}
