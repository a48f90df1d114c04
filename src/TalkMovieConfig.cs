/*
 * Maps a TalkMovies XML document into a ScriptableObject: each TalkMovie holds an ID and its
 * TalkChat lines in document order, each line read from the attributes of one TalkChat element.
 * Nothing here looks anything up, so callers scan talkMovieList themselves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

[Serializable]
[XmlRoot(ElementName = "TalkMovies")]
public class TalkMovieConfig : ScriptableObject
{
	[XmlElement(ElementName = "TalkMovie")]
	public List<TalkMovie> talkMovieList = new List<TalkMovie>();
}

[Serializable]
[XmlRoot(ElementName = "TalkMovie")]
public class TalkMovie
{
    [XmlAttribute("ID")]
    public int ID;

    [XmlElement(ElementName = "TalkChat")]
    public List<TalkChat> chatList = new List<TalkChat>();


}

[Serializable]
[XmlRoot(ElementName = "TalkChat")]
public class TalkChat
{
    [XmlAttribute("Index")]
    public int index;

    [XmlAttribute("Texture")]
    public string texture;

    [XmlAttribute("NameID")]
    public int nameID;

    [XmlAttribute("StringID")]
    public int stringID;

    [XmlAttribute("Time")]
    public int time;

    [XmlAttribute("Limit")]
    public int Limit;

    /// <summary>
    /// Declared as int rather than bool, so the Left attribute must hold a number such as 0 or 1;
    /// text like true would fail to deserialize.
    /// </summary>
    [XmlAttribute("Left")]
    public int isLeft;

    [XmlAttribute("HaveFinger")]
    public int HaveFinger;

    [XmlAttribute("HaveGuideFinger")]
    public int HaveGuideFinger;

    [XmlAttribute("GuideTip")]
    public int GuideTip;

    //对话气泡的位置
    [XmlAttribute("PosTalkX")]
    public float PosTalkX;
    [XmlAttribute("PosTalkY")]
    public float PosTalkY;

    [XmlAttribute("ShowQuestReward")]
    public int ShowQuestReward;

}
