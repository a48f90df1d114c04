/*
 * Fight-power comparison configuration read from an XML Root. Each CompareFightType entry carries
 * an id, a name id, an info-state id, an icon name, a fight type, an Occ value, a num value and a
 * list of Info rows. Each Info row holds an index and three integer values. These classes only
 * hold data and have no lookup methods.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using UnityEngine;

[Serializable]
[XmlRoot("Root")]
public class XMLFightPowerConfig : ScriptableObject
{
    [XmlElement("CompareFightType")]
    public List<CompareFightType> cFightInfo = new List<CompareFightType>();
}

[Serializable]
public class CompareFightType
{
    [XmlAttribute("ID")]
    public int id;

    [XmlAttribute("NameID")]
    public int nameID;

    [XmlAttribute("IconName")]
    public string iconName;

    [XmlAttribute("InfoStateID")]
    public int infoStateID;

    [XmlAttribute("FightType")]
    public int fightType;

    [XmlAttribute("Occ")]
    public int occ;

    [XmlAttribute("num")]
    public int num;

    [XmlElement("Info")]
    public List<FightInfo> TypeInfo = new List<FightInfo>();

}

[Serializable]
public class FightInfo
{
    [XmlAttribute("Index")]
    public int index;

    [XmlAttribute("Info_1")]
    public int info_1;

    [XmlAttribute("Info_2")]
    public int info_2;

    [XmlAttribute("Info_3")]
    public int info_3;

}
