using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The parts of random role names (the "words" bundle): surnames, male and female given names;
/// and the banned words masked in chat and names.
/// </summary>
[XmlRoot("Words")]
[System.Serializable]
public class MyWords : ScriptableObject
{
    [XmlElement("surname")]
    public List<string> surname = new List<string>();

    [XmlElement("male")]
    public List<string> male = new List<string>();

    [XmlElement("female")]
    public List<string> female = new List<string>();

    // The words Helper.CheckWords masks in what players type.
    [XmlElement("badwords")]
    public List<string> badwords = new List<string>();

    public void Clear()
    {
        surname.Clear();
        male.Clear();
        female.Clear();
        badwords.Clear();
    }
}
