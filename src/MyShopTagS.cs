using System;
using System.Xml.Serialization;

/// <summary>
/// A sub-tab of a shop tab (MiscConfig's GameShopTag, ShopTS under a ShopTB): the same fields as
/// its parent MyShopTagF, read by ItemShopTag to build the small toggles.
/// </summary>
[Serializable]
public class MyShopTagS
{
    [XmlAttribute("index")]
    public int index;

    [XmlAttribute("ShopID")]
    public int shopID;

    [XmlAttribute("TagNameIndex")]
    public int TagNameIndex;
}
