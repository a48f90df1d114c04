/*
 * Equipment activation thresholds read from an XML Root that carries a PolishQuality attribute and
 * three blocks, for stone, enchant and polish activation. Each block lists ActCondition entries
 * that pair a NeedValue with property rows (type, name, value). The three block classes have the
 * same shape and differ only in their element names.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

[Serializable]
[XmlRoot("Root")]
public class XMLEquipactiveConfig : ScriptableObject
{
    /// <summary>
    /// Read from an attribute on the root element itself, not from a child element.
    /// </summary>
    [XmlAttribute("PolishQuality")]
    public int polishQuality;

    [XmlElement("StoneActList")]
    public StoneActList stoneActList;

    [XmlElement("EnchantActList")]
    public EnchantActList enchantActList;

    [XmlElement("PolishActList")]
    public PolishActList polishActList;
}

[Serializable]
[XmlRoot("StoneActList")]
public class StoneActList
{
    [XmlElement("ActCondition")]
    public List<ActCondition> conditionList;
}

[Serializable]
[XmlRoot("EnchantActList")]
public class EnchantActList
{
    [XmlElement("ActCondition")]
    public List<ActCondition> conditionList;
}

[Serializable]
[XmlRoot("PolishActList")]
public class PolishActList
{
    [XmlElement("ActCondition")]
    public List<ActCondition> conditionList;
}

[Serializable]
[XmlRoot("ActCondition")]
public class ActCondition
{
    [XmlAttribute("NeedValue")]
    public int needValue;

    [XmlElement("Property")]
    public List<ActProperty> propertyList;
}

[Serializable]
[XmlRoot("Property")]
public class ActProperty
{
    [XmlAttribute("Type")]
    public int type;

    [XmlAttribute("Name")]
    public string name;

    [XmlAttribute("Value")]
    public int value;
}
