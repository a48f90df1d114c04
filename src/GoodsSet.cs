/*
 * XML-deserializable asset holding a flat list of GoodAttr entries as GoodsData records.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[System.Xml.Serialization.XmlRoot("Goods")]
public class GoodsSet : ScriptableObject
{
	[System.Xml.Serialization.XmlElement("GoodAttr")]
	public List<GoodsData> GoodsList = new List<GoodsData>();
}
