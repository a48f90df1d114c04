/*
 * Lets XmlSerializer read a MAP_REGION_LIST root holding one REGION element.
 */
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
[XmlRootAttribute("MAP_REGION_LIST")]
public class RegionList
{
    /// <summary>
    /// Holds a single Region, not a collection.
    /// </summary>
    [XmlElementAttribute("REGION")]
    public Region regioninfo;
}
