/*
 * A plain XML-mapped record of an Index and three integers, each read from the attribute of the
 * same name.
 */
using System;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

[Serializable]
public class StrongerTarget
{
	[XmlAttribute("Index")]
	public int Index;
	[XmlAttribute("Info_1")] 
	public int Info_1;
	[XmlAttribute("Info_2")]
	public int Info_2;
	[XmlAttribute("Info_3")]
	public int Info_3;
}
