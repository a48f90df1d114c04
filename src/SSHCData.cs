/*
 * XmlSerializer shapes for a compose table: SSHCData holds one SSHCSetting per type, each setting
 * holds SSHCInfo recipes, and each recipe holds one SSHCGoods requirement block. The lookups are
 * linear scans that return the first match by type or list id and null when nothing matches, so a
 * duplicate key is shadowed by the earlier entry. The list helpers copy keys out in file order.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

[Serializable]
public class SSHCData {//神兽合成表
    [XmlElement("ComposeList")]
    public List<SSHCSetting> hcSetList = new List<SSHCSetting>();//装备个类型

    public SSHCSetting GetOneHCSetByType(int type)
    {
        for (int i = 0; i < hcSetList.Count; i++)
        {
            if (type == hcSetList[i].type)
            {
                return hcSetList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Builds a new list on each call, so callers may change it without touching hcSetList;
    /// duplicates and file order are kept.
    /// </summary>
    public List<int> sshcTypeList()
    {
        List<int> sshcList = new List<int>();
        for (int i = 0; i < hcSetList.Count; i++)
        {
            sshcList.Add(hcSetList[i].type);
        }
        return sshcList;
    }
}

[Serializable]
public class SSHCSetting {//装备合成表（按类型）
    [XmlAttribute("Type")]
    public int type;
    [XmlAttribute("Language")]
    public int lanID;
    [XmlElement("Compose")]
    public List<SSHCInfo> sshcList = new List<SSHCInfo>();

    /// <summary>
    /// 通过合成表id获取其中的一条合成信息
    /// </summary>
    public SSHCInfo GetOneHCInfoByListID(int lID)
    {
        for (int i = 0; i < sshcList.Count; i++)
        {
            if (lID == sshcList[i].id)
            {
                return sshcList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Collects each recipe's listid value (the id field), in file order, into a new list.
    /// </summary>
    public List<int> sshcgoodList()
    {
        List<int> goodsList = new List<int>();
        for (int i = 0; i < sshcList.Count; i++)
        {
            goodsList.Add(sshcList[i].id);
        }
        return goodsList;
    }
}
[Serializable]
public class SSHCInfo {//合成属性（ 每一条）
    [XmlAttribute("listid")]
    public int id;
    [XmlAttribute("Language")]
    public int lanid;
    [XmlAttribute("targetgoodsindex")]
    public int equipID;
    [XmlAttribute("ResultPos")]
    public int equipPos;
    [XmlAttribute("successodds")]
    public int oddsNum;
    [XmlElement("NeedList")]
    public SSHCGoods sshcgood = new SSHCGoods();
}

[Serializable]
public class SSHCGoods {
    [XmlAttribute("MAgoodsindex")]
    public int nEqID;
    [XmlAttribute("HelpIndex")]
    public int helpID;
    [XmlAttribute("equipCount")]
    public int nEqNum;
    [XmlAttribute("equipStar")]
    public int nEqStar; 
    [XmlAttribute("equipColor")]
    public int nEqColor;
    [XmlAttribute("equipStep")]
    public int nEqStep;
    [XmlAttribute("equipPosition")]
    public int nEqPos;
    [XmlAttribute("goodsindex")]
    public int ngdID;
    [XmlAttribute("goodsnum")]
    public int ngdNum;
}
