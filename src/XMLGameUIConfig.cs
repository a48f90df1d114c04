/*
 * A game UI list read from a GameUISet root, with each GameUIInfo element becoming a MyGameUIInfo
 * entry.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using UnityEngine;

[XmlRoot("GameUISet")]
public class XMLGameUIConfig : ScriptableObject
{

    [XmlElement("GameUIInfo")]
    public List<MyGameUIInfo> uiList = new List<MyGameUIInfo>();

}
