/*
 * Describes one numeric property entry whose type, value, range, add mode and accessory bonus are
 * mapped to XML attributes.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
// 属性基类
public class PropertyBase
{

    [XmlAttribute("Type")]
    public int Type; //类型号
    [XmlAttribute("Value")]
    public int Value; //增加值
    [XmlAttribute("MinValue")]
    public int MinValue;//最小范围
    [XmlAttribute("MaxValue")]
    public int MaxValue;//最大范围
    [XmlAttribute("AddType")]
    public int AddType;//增加 类型 ：1 固定值 2 百分比
    [XmlAttribute("PeiShiTypeValue")]
    public int PeiShiTypeValue;//配饰加成值

    [NonSerialized]                 // 序列化不保存
    public int Value2;              // 附加的值,具体, 符文使用
    [NonSerialized]
    public int YsRuneNextValue;     // 成长符文的下一个升级值
    /// <summary>
    /// XmlSerializer needs this public parameterless constructor to create instances while reading
    /// XML.
    /// </summary>
    public PropertyBase()
    {

    }
    /// <summary>
    /// Sets only Type and Value, so every other field stays 0.
    /// </summary>
    public PropertyBase(int pInde, int pV)
    {
        this.Type = pInde;
        this.Value = pV;
    }
}
