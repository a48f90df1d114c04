/*
 * Maps a Root element's Lan children into LanInfo entries, each keyed by a type string with
 * integer values for its description and two tips.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("Root")]
public class XMLLocalization : ScriptableObject {

	[XmlElement("Lan")]
	public List<LanInfo> lans = new List<LanInfo>();
}

[XmlRoot("Lan")]
[System.Serializable()]
public class LanInfo {
	[XmlAttribute("type")]
	public string type;
	[XmlAttribute("desc")]
	public int desc;
	[XmlAttribute("tip_download")]
	public int tip_download;
	[XmlAttribute("tip_switch")]
    public int tip_switch;
}
