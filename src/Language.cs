using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// A table of tips (texts by id): the "language" bundle holds several, the "first" bundle the
/// base ones of each locale ("languagebase" + code).
/// </summary>
[XmlRoot("Language")]
[System.Serializable]
public class Language : ScriptableObject
{
    [XmlElement("Tip")]
    public List<Tip> tiplist = new List<Tip>();
}

[System.Serializable]
public class Tip
{
    [XmlAttribute("id")]
    public int id;

    [XmlAttribute("str")]
    public string str = string.Empty;
}
