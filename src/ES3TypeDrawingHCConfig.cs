/*
 * Defines XML-bound data with no logic. The root lists Quality elements, each holding quality and
 * level attributes and a list of Change entries giving goodsnum, upgraderatio and costvalue.
 * Omitted attributes read as 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[Serializable()]
[XmlRoot("Root")]
public class DrawingHCConfig : ScriptableObject
{
    [XmlElement("Quality")]
    public List<DrawingCompose> composes = new List<DrawingCompose>();
}

[Serializable()]
public class DrawingCompose
{
    [XmlAttribute("quality")]public int quality;
    [XmlAttribute("level")]public int level;
    [XmlElement("Change")]
    public List<DrawingMaterial> goodsList = new List<DrawingMaterial>();
}

[Serializable()]
public class DrawingMaterial
{
    [XmlAttribute("goodsnum")]public int goodsnum;
    [XmlAttribute("upgraderatio")]public int upgraderatio;
    [XmlAttribute("costvalue")]public int costvalue;
}
