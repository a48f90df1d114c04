/*
 * XML records for statue placement: a StatuePosSet root carries mapindex and taiID attributes plus
 * PosSet children, each a StatuePosSetList with a rank, a position, a scale and a second
 * t-position, all given as separate float attributes.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

[Serializable()]
[XmlRootAttribute("StatuePosSet")]
public class StatuePosSet
{
    public StatuePosSet() { }

    [XmlAttributeAttribute("mapindex")]
    public Int32 MapIndex;

    [XmlAttributeAttribute("taiID")]
    public Int32 TaiID;
    
    [XmlElement("PosSet")]
    public List<StatuePosSetList> statueposetlist = new List<StatuePosSetList>();
}

[Serializable()]
[XmlRootAttribute("PosSet")]
public class StatuePosSetList
{
    public StatuePosSetList() { }

    /// <summary>
    /// Built from the three floats on each read, so changing the returned Vector3 leaves PosX, PosY
    /// and PosZ untouched.
    /// </summary>
    public Vector3 position
    {
        get { return new UnityEngine.Vector3(PosX, PosY, PosZ); }
    }

    public Vector3 T_position
    {
        get { return new Vector3(T_posx, T_posy, T_posz); }
    }

    [XmlAttributeAttribute("rank")]
    public Int32 Rank;
    [XmlAttributeAttribute("posx")]
    public float PosX;
    [XmlAttributeAttribute("posy")]
    public float PosY;
    [XmlAttributeAttribute("posz")]
    public float PosZ;
    [XmlAttributeAttribute("scale")]
    public float Scale;

    [XmlAttributeAttribute("tposx")]
    public float T_posx;
    [XmlAttributeAttribute("tposy")]
    public float T_posy;
    [XmlAttributeAttribute("tposz")]
    public float T_posz;

}
