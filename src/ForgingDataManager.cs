/*
 * Holds the forging config, read from a Root XML element into a ScriptableObject, with each kind
 * of child element collected into its own list. Two lookups are defined. GetForgingMakeProInfo
 * goes from a quality to a ForgingManuAttr, then to the ForgingManuPosInfo for an equipment
 * position. GetForgingLvRate picks the rate of the level range that contains a level. Both scan
 * their lists in order and stop at the first match. Output data nests four levels deep:
 * occupation, equipment level, quality, then rows that map pos to dstindex.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRoot("Root")]
public class ForgingConfig : ScriptableObject
{
    [XmlElement("Ratio")]
    public List<ForgingRatio> ratioList = new List<ForgingRatio>();

    [XmlElement("Output")]
    public List<ForgingOut> outList = new List<ForgingOut>();

    [XmlElement("GoodsManufacture")]
    public List<ForgingInfo> infoList = new List<ForgingInfo>();

    [XmlElement("Element")]
    public List<ForgingElement> elementList = new List<ForgingElement>();

    [XmlElement("Activation")]
    public List<ForgingActivation> activationList = new List<ForgingActivation>();

    [XmlElement("ManuAttr")]
    public  List<ForgingManuAttr> manuattr = new List<ForgingManuAttr>();

    [XmlElement("EquipLv")]
    public  List<ForgingLv> forgingLvInfo = new List<ForgingLv>();

    /// <summary>
    /// Stops at the first ManuAttr with the given quality and returns whatever its pos lookup
    /// gives. If that entry lacks the pos, the result is null even when a later entry with the same
    /// quality has it. A missing quality also gives null, so callers must check for it.
    /// </summary>
    public ForgingManuPosInfo GetForgingMakeProInfo(int mQuality, int pos)
    {
        for (int i = 0; i < manuattr.Count; i++)
        {
            if (manuattr[i].Quality == mQuality)
            {
                return manuattr[i].GetForgingProInfo(pos);
            }
        }
        return null;
    }

    //获取装备等级对应品质提高影响最终属性的比率
    public float GetForgingLvRate(int lv)
    {
        // Both bounds are inclusive, and the first matching range wins: with ranges 1–10 and
        // 11–20, level 10 takes the first rate and level 11 the second. If ranges overlap, the
        // earlier entry shadows the later one. A level outside every range returns 0.
        for (int i = 0; i < forgingLvInfo.Count; i++)
        {
            if (lv >= forgingLvInfo[i].MinLv && lv <= forgingLvInfo[i].MaxLv)
            {
                return forgingLvInfo[i].LvRate;
            }
        }
        return 0;
    }
}

[System.Serializable]
public class ForgingLv
{
    [XmlAttribute("MinLv")]
    public int MinLv;
    [XmlAttribute("MaxLv")]
    public int MaxLv;
    [XmlAttribute("LvRate")]
    public float LvRate;
}

[System.Serializable]
public  class ForgingManuAttr
{
    [XmlAttribute("Quality")]
    public int Quality;
    [XmlElement("Pos")]
    public List<ForgingManuPosInfo> posInfo = new List<ForgingManuPosInfo>();

    /// <summary>
    /// Returns the first Pos entry whose pos equals the argument, or null.
    /// </summary>
    public ForgingManuPosInfo GetForgingProInfo(int pos)
    {
        for (int i = 0; i < posInfo.Count; i++)
        {
            if (posInfo[i].pos == pos)
            {
                return posInfo[i];
            }
        }
        return null;
    }
}

[System.Serializable]
public  class ForgingManuPosInfo
{
    [XmlAttribute("pos")]
    public int pos;
    /// <summary>
    /// ComList and AddList child elements fill two separate PropertyBase lists for the same
    /// position.
    /// </summary>
    [XmlElement("ComList")]
    public List<PropertyBase> commonPro = new List<PropertyBase>();
    [XmlElement("AddList")]
    public List<PropertyBase> otherPro = new List<PropertyBase>();
}

[System.Serializable]
[XmlRoot("Element")]
public class ForgingElement
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("StringID")]
    public int StringID;
}

[System.Serializable]
[XmlRoot("Activation")]
public class ForgingActivation
{
    [XmlAttribute("Pos")]
    public int Pos;
    [XmlAttribute("ActPos")]
    public int ActPos;
    [XmlAttribute("PosStringID")]
    public int PosStringID;
}

[System.Serializable]
[XmlRoot("Ratio")]
public class ForgingRatio
{
    [XmlAttribute("pos")]
    public int pos;
    [XmlAttribute("GoldRatio")]
    public float GoldRatio;
    [XmlAttribute("CountRatio")]
    public float CountRatio;
}

[System.Serializable]
[XmlRoot("Output")]
public class ForgingOut
{
    [XmlAttribute("Occ")]
    public int Occ;

    [XmlElement("EquipLevel")]
    public List<ForgingOut_EquipLv> equipLevelList = new List<ForgingOut_EquipLv>();
}

[System.Serializable]
[XmlRoot("EquipLevel")]
public class ForgingOut_EquipLv
{
    [XmlAttribute("equiplevel")]
    public int equiplevel;

    [XmlElement("Quality")]
    public List<ForgingOut_Quality> qualityList = new List<ForgingOut_Quality>();
}

[System.Serializable]
[XmlRoot("Quality")]
public class ForgingOut_Quality
{
    [XmlAttribute("quality")]
    public int quality;

    /// <summary>
    /// The field is named qualityList, but it holds ForgingOut_Goods rows read from List elements.
    /// </summary>
    [XmlElement("List")]
    public List<ForgingOut_Goods> qualityList = new List<ForgingOut_Goods>();
}

[System.Serializable]
[XmlRoot("List")]
public class ForgingOut_Goods
{
    [XmlAttribute("pos")]
    public int pos;
    [XmlAttribute("dstindex")]
    public int dstindex;
}

[System.Serializable]
[XmlRoot("GoodsManufacture")]
public class ForgingInfo
{
    [XmlAttribute("SrcIndex")]
    public int SrcIndex;
    [XmlAttribute("SrcName")]
    public string SrcName;
    [XmlAttribute("StuffLimit")]
    public int StuffLimit;
    [XmlAttribute("MaxStuffLv")]
    public int MaxStuffLv; //分解后不能产出高于该等级的材料
    [XmlAttribute("EquipLevel")]
    public int EquipLevel;

    [XmlElement("Stuff")]
    public List<ForgingStuff> StuffList = new List<ForgingStuff>();
}

[System.Serializable]
[XmlRoot("Stuff")]
public class ForgingStuff
{
    /// <summary>
    /// Each Stuff row pairs two materials, index/name and index1/name1, each with its own base
    /// count, plus two property/quality pairs. All are plain attributes with no derived values.
    /// </summary>
    [XmlAttribute("index")]
    public int index;
    [XmlAttribute("name")]
    public string name;
    [XmlAttribute("index1")]
    public int index1;
    [XmlAttribute("name1")]
    public string name1;
    [XmlAttribute("basegold")]
    public int basegold;
    [XmlAttribute("basecount")]
    public int basecount;
    [XmlAttribute("basecount1")]
    public int basecount1;
    [XmlAttribute("property1")]
    public int property1;
    [XmlAttribute("quality1")]
    public int quality1;
    [XmlAttribute("property2")]
    public int property2;
    [XmlAttribute("quality2")]
    public int quality2;
}
