/*
 * ScriptableObject asset holding a serializable list of strings in the field asstes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[Serializable()]
public class DataLocalization : ScriptableObject
{
    public List<string> asstes = new List<string>();
}
