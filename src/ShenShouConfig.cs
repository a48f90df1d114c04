#region Header
/* * 
 *  描述：ShenShouConfig数据结构
 *  版本：2013年12月25日
*/

#region Using Directives
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

#endregion
#endregion

/// <summary>
/// 神兽配置
/// </summary>
[Serializable]
[XmlRoot("Root")]
public class ShenShouConfig : ScriptableObject
{
    /// <summary>
    /// Each repeated element becomes one list entry. AddMaxCount and ZhanHunHeCheng each map to a
    /// single object that is created up front, so it is non-null even when its element is absent.
    /// </summary>
    [XmlElement("Animals")]
    public List<SSInfoThis> dogzInfos = new List<SSInfoThis>();
    [XmlElement("LevelUp")]
    public List<EquipLvInfo> SSEqExps = new List<EquipLvInfo>();
    [XmlElement("LevelProp")]
    public List<EquipLvPro> SSEqLvPros = new List<EquipLvPro>();
    [XmlElement("DevourExp")]
    public List<SSQHDoubleEat> ssDoubelEats = new List<SSQHDoubleEat>();
    [XmlElement("AddMaxCount")]
    public SSCZKInfo ssCZKs = new SSCZKInfo();
    [XmlElement("ZhanHunHeCheng")]
    public SSHCData sshc = new SSHCData();
}
