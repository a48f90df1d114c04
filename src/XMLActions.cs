/*
 * XMLActions reads a <Root> of repeated <MyAction> elements, each with an ID, a name and a wrap
 * mode. MyActionInfo is a plain runtime record that holds an integer HashName where MyAction has
 * the string Name, and its constructor sets all three fields.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRoot("Root")]
public class XMLActions : UnityEngine.ScriptableObject
{
    [XmlElement("MyAction")]
    public List<MyAction> actions = new List<MyAction>();
}

[System.Serializable]
public class MyAction
{
    [XmlAttribute("ID")]
    public int ID;

    [XmlAttribute("Name")]
    public string Name;

    [XmlAttribute("WrapMode")]
    public int MyWrapMode;
}

//运行时
public class MyActionInfo
{
    public int ID;
    public int HashName;
    public int MyWrapMode;

    public MyActionInfo(int id, int hashname,int wrapmode)
    {
        this.ID = id; this.HashName = hashname; this.MyWrapMode=wrapmode;
    }
}
