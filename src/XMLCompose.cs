/*
 * Item composition data read from an XML Root. UISetting entries carry a type, a language index
 * and a level limit. ComposeList entries each describe a recipe with its target item, success
 * rate, cost, UI type and subtype, time fields and a list of Material elements. Only public fields
 * marked with XmlAttribute or XmlElement are mapped, and repeated elements fill their lists in
 * document order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

[XmlRoot("Root")]
public class XMLCompose : ScriptableObject
{
    [XmlElement("UISetting")]
    public List<MyComposeUISetting> mc_uis = new List<MyComposeUISetting>();
    [XmlElement("ComposeList")]
    public List<MyCompose> composes = new List<MyCompose>();
}

[Serializable]
public class MyComposeUISetting
{
    [XmlAttribute("Type")]
    public int Type;
    [XmlAttribute("Language")]
    public int Language;
    [XmlAttribute("LevelLimit")]
    public int LevelLimit;
}


[Serializable]
public class MyCompose
{
    [XmlAttribute("listid")]
    public int listid;


    //-----目标道具index
    [XmlAttribute("targetgoodsindex")]
    public int targetgoodsindex;

    //-----目标道具名称Index
    [XmlAttribute("targetgoodsname")]
    public string targetgoodsname;

    //-----合成成功率
    [XmlAttribute("successodds")]
    public int successodds;

    //-----消耗类型
    [XmlAttribute("cost_type2")]
    public int cost_type2;

    //-----消耗数值
    [XmlAttribute("cost_value2")]
    public int cost_value2;



    [XmlAttribute("UIType")]
    public int UIType;

    [XmlAttribute("UISubType")]
    public int UISubType;




    //时效相关
    [XmlAttribute("TimeType")]
    public int TimeType;
    /// <summary>
    /// TimeLimit is a long while the other time fields are int, so it can hold values beyond the
    /// int range.
    /// </summary>
    [XmlAttribute("TimeLimit")]
    public long TimeLimit;
    [XmlAttribute("BaseTime")]
    public int BaseTime;

    //该成员为集合
    [XmlElement("Material")]
    public List<GoodsMaterial> goods_materials = new List<GoodsMaterial>();
}
[Serializable]
public class GoodsMaterial
{
    //-----物品index
    [XmlAttribute("goodsindex")]
    public int goodsindex;
    //-----名称Index
    [XmlAttribute("goodsname")]
    public string goodsname;
    //-----数量
    [XmlAttribute("goodsnum")]
    public int goodsnum;

    [XmlAttribute("rawMaterial")]
    public int rawMaterial;

    [XmlAttribute("MainMaterial")]
    public int MainMaterial;
}
