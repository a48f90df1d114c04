/*
 * XML record pairing a goods name with a gem count, read from the goodsName and gemNum attributes.
 */
using System;
using System.Xml.Serialization;

/// <summary>
/// 中转换宝石的信息，半硬编码
/// </summary>
[Serializable]
public class TransferInfo
{
    public TransferInfo() { }
    [XmlAttributeAttribute("goodsName")]
    public string goodsName;
    [XmlAttributeAttribute("gemNum")]
    public Int32 gemNum;
}
