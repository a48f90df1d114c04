/*
 * Maps a Root XML element into a ScriptableObject holding GoodsUp entries, each with integer Pos,
 * Level, NeedCoinNum and MaxProfic, plus a list of GoodsUpAct elements read as ActivateInfoList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

[Serializable]
[XmlRootAttribute("Root")]
public class UpgradeConfig : ScriptableObject
{
	[XmlElementAttribute("GoodsUp")]
	public List<GoodUpgradeInfo> upList = new List<GoodUpgradeInfo>();
	[XmlElementAttribute("GoodsUpAct")]
	public List<ActivateInfoList> activateInfoList = new List<ActivateInfoList>();
}

[Serializable]
public class GoodUpgradeInfo
{
	[XmlAttribute("Pos")]
	public int Pos;
	[XmlAttribute("Level")]
    public int Level;
	[XmlAttribute("NeedCoinNum")]
	public int NeedCoinNum;
	[XmlAttribute("MaxProfic")]
	public int MaxProfic;
}
