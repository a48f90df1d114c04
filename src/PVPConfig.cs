using System;
using System.Xml.Serialization;

/// <summary>
/// MiscConfig's PVPActiveConfig element. No code reads a value of it yet, so it maps no attributes.
/// </summary>
[Serializable]
[XmlRoot("PVPActiveConfig")]
public class PVPConfig
{
}
