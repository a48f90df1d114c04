/*
 * One XML row keyed by Type and Quality, giving a diamond cost and an exp amount.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Xml.Serialization;

[Serializable]
public class SSQHDoubleEat  
{
	[XmlAttribute("Type")]
	public int type;
	[XmlAttribute("Quality")]
	public int quality;
	[XmlAttribute("Diamonds")]
	public int diamonds;
	[XmlAttribute("Exp")]
	public int exp;
}
