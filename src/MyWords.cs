using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The parts of random role names (the "words" bundle): surnames, male and female given names.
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

    public void Clear()
    {
        surname.Clear();
        male.Clear();
        female.Clear();
    }
}
