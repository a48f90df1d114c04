using System;
using System.Xml.Serialization;

/// <summary>
/// One integer entry of a config list (MiscConfig's NoWarBuffList: one BuffID element each).
/// </summary>
[Serializable]
public class MyBaseInt
{
    [XmlAttribute("ID")]
    public int ID;
}
