/*
 * Maps a Root element of XYPage children into a ScriptableObject list; each entry pairs the
 * integer myPage attribute with the string Lan attribute.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;

[Serializable]
[XmlRootAttribute("Root")]
public class UserXYConfig : ScriptableObject
{
    [XmlElementAttribute("XYPage")]
    public List<UserXYInfo> userXY = new List<UserXYInfo>();


}
[Serializable]
public class UserXYInfo
{
    [XmlAttributeAttribute("myPage")]
    public int page;
    [XmlAttributeAttribute("Lan")]
    public string strInfo;

 

}
