using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The spawn areas of one map (the "monsterconfing" bundle, asset "map&lt;id&gt;_monster_config"):
/// each area's rectangle (map coordinates, as text) and the monster it spawns.
/// </summary>
[XmlRoot("Root")]
public class MonsterList_Server : ScriptableObject
{
    [XmlElement("Npc")]
    public List<MonsterArea> NpcList = new List<MonsterArea>();
}

[Serializable]
public class MonsterArea
{
    [XmlAttribute("left")]
    public string left = "0";
    [XmlAttribute("right")]
    public string right = "0";
    [XmlAttribute("top")]
    public string top = "0";
    [XmlAttribute("bottom")]
    public string bottom = "0";
    [XmlElement("MonsterList")]
    public MonsterList monsterlist = new MonsterList();
}

/// <summary>
/// The monster an area spawns, by original name, and whether the map leaves it out.
/// </summary>
[Serializable]
public class MonsterRole
{
    [XmlAttribute("name")]
    public string name = string.Empty;
    [XmlAttribute("NotShowInMap")]
    public int notShowInMap;
}

/// <summary>
/// A spawn spot on the map window: the map, the monster (original name, display name, level,
/// NPC type, icon) and the centre of its area. Each spot gets its own myindex, by which the map
/// window marks the one selected.
/// </summary>
public class MonsterDistribute
{
    static int count = 0;

    public int myindex = count++;
    public int mapid;
    public string orgname = string.Empty;
    public int disnameid;
    public int level;
    public int monstertype;
    public bool ShowInMap;
    public string IconName = string.Empty;
    public Vector2 pos;
}
