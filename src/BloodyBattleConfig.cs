using System;
using System.Xml.Serialization;

/// <summary>
/// The bloody battle dungeon (MiscConfig's BloodyBattleConfig): its map and the buff whose stack
/// count the battle shows.
/// </summary>
[Serializable]
[XmlRoot("BloodyBattleConfig")]
public class BloodyBattleConfig
{
    [XmlAttribute("MapID")]
    public uint MapID;

    [XmlAttribute("BuffID")]
    public int BuffID;
}
