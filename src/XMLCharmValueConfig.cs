/*
 * Charm value configuration read from XML. The root holds Info groups keyed by Type, and each
 * group lists Goods entries with an item id, a UI message id and a value change. Groups are found
 * through GetCharmValueByID, which scans them in order.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using UnityEngine;


/// <summary>
/// 魅力值相关配置
/// </summary>
[XmlRoot("Root")]
public class XMLCharmValueConfig : ScriptableObject
{
    [XmlElement("Info")]
    public List<CharmValueDataInfo> DateInfo = new List<CharmValueDataInfo>();


    //根据类型id，取出对应的一批物品配置
    public CharmValueDataInfo GetCharmValueByID(int ID)
    {
        // Returns the first group whose Type equals ID, so an earlier group hides a later
        // duplicate. Returns null when nothing matches, which callers must handle.
        for (int i = 0; i < DateInfo.Count;i++ )
        {
            if (DateInfo[i].Type == ID)
            {
                return DateInfo[i];
            }
        }
        return null;
    }

}


//属性相关
[Serializable]
[XmlRoot("Info")]
public class CharmValueDataInfo
{
    //这里对应规则表里的ID,主要用来表示道具类型。
    [XmlAttribute("Type")]
    public int Type;


    [XmlElement("Goods")]
    public List<ChValueDataInfoGood> GoodsDateInfo = new List<ChValueDataInfoGood>();



}


//配置各物品的ID和UI提示段落跳转
[Serializable]
[XmlRoot("Goods")]
public class ChValueDataInfoGood
{
    [XmlAttribute("ID")]
    public int ID;

    /// <summary>
    /// 物品Id
    /// </summary>
    [XmlAttribute("GoodsID")]
    public int GoodsID;

    [XmlAttribute("GoodsDesID")]
    public int GoodsDesID;   //这个跳转到UI给的信息ID

    [XmlAttribute("ValueChange")]
    public int ValueChange;
}
