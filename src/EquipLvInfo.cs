/*
 * Maps one XML level row's Level, NextPiont and TotalPoint attributes onto public fields.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Xml.Serialization;

[Serializable]
public class EquipLvInfo  
{
	[XmlAttribute("Level")]
	public int lv;
	[XmlAttribute("NextPiont")]
	public int nextExp;
	[XmlAttribute("TotalPoint")]
	public uint TotalPoint;
}
