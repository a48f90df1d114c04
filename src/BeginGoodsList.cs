/*
 * Holds a starting-goods list deserialized from XML, where each Goods element becomes a
 * BeginGoodsInfo with an item id, a count and an Occ value. myGoodsInfo filters that list against
 * the main player's byOccupation each time it is read. OccNum counts the entries that are
 * restricted to an occupation.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using UnityEngine;


/// <summary>
/// 人物初始物品配置
/// </summary>
[Serializable]
[XmlRoot("GoodsList")]
public class BeginGoodsList
{
    [XmlElement("Goods")]
    public List<BeginGoodsInfo> GoodsInfo = new List<BeginGoodsInfo>();

    /// <summary>
    /// 根据人物职业返回默认背包物品数据
    /// </summary>
    public List<BeginGoodsInfo> myGoodsInfo
    {
        get
        {
            // A new list is built on every read, so callers can change it without altering
            // GoodsInfo. The BeginGoodsInfo objects inside are still the same instances, and their
            // order follows GoodsInfo.
            List<BeginGoodsInfo> info = new List<BeginGoodsInfo>();
            for (int i = 0; i < GoodsInfo.Count; i++)
            {
                // Occ 0 entries are always added. Other entries need a main player whose
                // byOccupation equals Occ: with byOccupation 2, entries with Occ 0 and 2 pass and
                // Occ 1 is dropped. With no main player, only Occ 0 entries come back.
                if (GoodsInfo[i].Occ == 0)
                {
                    info.Add(GoodsInfo[i]);
                }
                else
                {
                    if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
                    {
                        if (GoodsInfo[i].Occ == UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation)
                        {
                            info.Add(GoodsInfo[i]);
                        }
                    }
                }
            }


            return info;
        }
    }


    //配置中带职业限定的物品数量
    public int OccNum()
    {
        int occCount = 0;
        for (int i = 0; i < GoodsInfo.Count; i++)
        {
            // Occ is a byte, so > 0 counts exactly the non-zero entries that myGoodsInfo filters
            // by occupation.
            if (GoodsInfo[i].Occ > 0)
            {
                occCount++;
            }
        }

        return occCount;
    }
}





/// <summary>
/// 背包物品
/// </summary>
[Serializable]
[XmlRoot("Goods")]
public class BeginGoodsInfo
{
    //name属性是防止读取配置出问题的话，可以根据index来调试阅读配置数据
    [XmlAttribute("name")]
    private string name;


    [XmlAttribute("GoodsID")]
    public int GoodsID;

    [XmlAttribute("GoodsNum")]
    public long GoodsNum;


    //0为通用物品，其余为对应职业物品
    [XmlAttribute("Occ")]
    public byte Occ;


    /// <summary>
    /// 返回角色职业
    /// </summary>
    private byte GetOccLook()
    {
        if (Occ == 0 && UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
        {
            return UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation;
        }
        else
        {
            return Occ;
        }

    }


}
