/*
 * Declares two ScriptableObject configs read from XML. InvitationConfig reads an Invitation root
 * with LevelLimit and ScriptName attributes and List children. Each InvitationSet holds Queue
 * entries, and each queue entry carries ArenaReward rewards. LegendConfig reads a separate Root
 * element into four lists, two of which group LegendEPos entries under a quality.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Its root element is Invitation, not Root like the other configs here, so its XML must start with
/// that tag.
/// </summary>
[XmlRoot("Invitation")]
public class InvitationConfig : ScriptableObject
{
    [XmlAttribute("LevelLimit")]
    public int LevelLimit;
    [XmlAttribute("ScriptName")]
    public string ScriptName;
    [XmlElement("List")]
    public List<InvitationSet> list = new List<InvitationSet>();
}

[System.Serializable]
[XmlRootAttribute("List")]
public class InvitationSet
{
    [XmlAttribute("Index")]
    public int Index;
    [XmlAttribute("ScriptIdx")]
    public string ScriptIdx;
    [XmlAttribute("ScriptEnum")]
    public int ScriptEnum;
    [XmlAttribute("StringID")]
    public int StringID;

    [XmlElement("Queue")]
    public List<InvitationQueue> queue = new List<InvitationQueue>();
}

[System.Serializable]
[XmlRootAttribute("Queue")]
public class InvitationQueue
{
    [XmlAttribute("Idx")]
    public int Idx;
    [XmlAttribute("ScriptPara")]
    public int ScriptPara;
    [XmlAttribute("FinalValue")]
    public int FinalValue;
    [XmlAttribute("StringID")]
    public int StringID;

    [XmlElement("Reward")]
    public List<ArenaReward> rewardList = new List<ArenaReward>();
}

[System.Serializable]
[XmlRoot("Root")]
public class LegendConfig : ScriptableObject
{
    [XmlElement("LegendPurple")]
    public List<LegendPurple> quaList = new List<LegendPurple>();//精英/史诗的npcid

    [XmlElement("JuebanPurple")]
    public List<JuebanPurple> JueInfoList = new List<JuebanPurple>();//步数需要的碎片数量

    [XmlElement("JuebanProperty")]
    public List<JuebanProperty> JueList = new List<JuebanProperty>();
    

    [XmlElement("OrnamentLegend")]
    public List<OrnamentLegend> ornamentLegend = new List<OrnamentLegend>();//称号
}

[System.Serializable]
public class LegendPurple
{
    [XmlAttribute("Quality")]
    public int Quality;
    /// <summary>
    /// LegendPurple and JuebanPurple both read List children as LegendEPos; JuebanPurple also has a
    /// step attribute alongside its quality.
    /// </summary>
    [XmlElement("List")]
    public List<LegendEPos> lep = new List<LegendEPos>();
}
[System.Serializable]
public class JuebanPurple
{
    [XmlAttribute("Quality")]
    public int Quality;
    [XmlAttribute("step")]
    public int step;
    [XmlElement("List")]
    public List<LegendEPos> lep = new List<LegendEPos>();
}
