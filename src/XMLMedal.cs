/*
 * Describes medals read from XML, with level tables, stuff requirements, properties and skills,
 * and answers level and skill queries for them. Each lookup walks a list in stored order and takes
 * the first matching entry, returning 0 when nothing matches. Skill queries compare each entry's
 * Occ with the main player's occupation from PlayerManager. MyPossessMedalInfo holds one owned
 * medal's ID, level and experience.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

[XmlRoot("Root")]
public class XMLMedal : ScriptableObject
{
    [XmlElement("Medal")]
    public List<MedalInfo> MedalList = new List<MedalInfo>();
}

[XmlRoot("Medal")]
[System.Serializable()]
public class MedalInfo
{
    [XmlAttribute("ID")]
    public int MedalID;
    [XmlAttribute("NameIndex")]
    public int NameID;
    [XmlAttribute("HaveSkill")]
    public int HaveSkill;                         //是否有战斗力
    [XmlAttribute("MedalIconName")]
    public string MedalIconName = string.Empty;
    [XmlElement("Stuff")]
    public List<medalStuffList> madalStuffList = new List<medalStuffList>();
    [XmlElement("UnlockStuff")]
    public List<medalStuffList> madalUnlockStuffList = new List<medalStuffList>();
    [XmlElement("Property")]
    public List<MedalProperty> medalProperty = new List<MedalProperty>();
    [XmlElement("Skill")]
    public List<MedalSkillList> madalSkillList = new List<MedalSkillList>();
    [XmlElement("List")]
    public List<MedalInfoList> medalInfoList = new List<MedalInfoList>();

    /// <summary>
    /// Builds a fresh list on each read with the skills whose Occ is 0 or equals the main player's
    /// occupation, keeping their original order.
    /// </summary>
    public List<MedalSkillList> myMadalSkillList
    {
        get
        {
            List<MedalSkillList> list = new List<MedalSkillList>();
            for (int i = 0; i < madalSkillList.Count; i++)
            {
                if (madalSkillList[i].Occ == 0)
                    list.Add(madalSkillList[i]);
                else if (madalSkillList[i].Occ == UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation)
                    list.Add(madalSkillList[i]);
            }
            return list;
        }
    }

    /// <summary>
    /// Returns Exp of the first level row matching lv. When none matches, it logs the medal ID and
    /// level if LOG.LogError is on, and returns 0.
    /// </summary>
    public int GetNeedExpMedalLv(int lv)
    {
        for (int i = 0; i < medalInfoList.Count; i++)
        {
            if (medalInfoList[i].Level == lv)
                return medalInfoList[i].Exp;
        }
        if (LOG.LogError)
            Debug.LogError("升级需要经验错误，称号ID: " + MedalID + "，称号等级：" + lv);
        return 0;
    }

    /// <summary>
    /// ValueIndex 0 to 3 picks Value, Value1, Value2 or Value3 from the row for lv; for example, lv
    /// 3 with ValueIndex 2 returns that row's Value2. Any other index, or a missing level, falls
    /// through to 0.
    /// </summary>
    public int GetAddValueByLv(int lv, int ValueIndex)
    {
        for (int i = 0; i < medalInfoList.Count; i++)
        {
            if (medalInfoList[i].Level == lv)
            {
                switch (ValueIndex)
                {
                    case 0:
                        return medalInfoList[i].Value;
                    case 1:
                        return medalInfoList[i].Value1;
                    case 2:
                        return medalInfoList[i].Value2;
                    case 3:
                        return medalInfoList[i].Value3;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Matches only entries whose Occ equals the player's occupation exactly, so Occ 0 entries,
    /// which myMadalSkillList includes, are never returned here; 0 means no match.
    /// </summary>
    public int GetSkillIDByOrder(int order)
    {
        for (int i = 0; i < madalSkillList.Count; i++)
        {
            if (madalSkillList[i].Order == order && madalSkillList[i].Occ == UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation)
                return madalSkillList[i].SkillID;
        }
        return 0;
    }

    /// <summary>
    /// Returns LvLimits, not SkillLv, of the first skill with this ID regardless of Occ, or 0.
    /// </summary>
    public int GetSkillLvByID(int id)
    {
        for (int i = 0; i < madalSkillList.Count; i++)
        {
            if (madalSkillList[i].SkillID == id)
                return madalSkillList[i].LvLimits;
        }
        return 0;
    }

    /// <summary>
    /// Treats the last level row as the highest, so medalInfoList must be non-empty and ordered by
    /// level.
    /// </summary>
    public int MaxLv()
    {
        return medalInfoList[medalInfoList.Count - 1].Level;
    }
}

[XmlRoot("Stuff")]
[System.Serializable()]
public class medalStuffList
{
    [XmlAttribute("StuffID")]
    public int StuffID;
}

[XmlRoot("Property")]
[System.Serializable()]
public class MedalProperty
{
    [XmlAttribute("Type")]
    public int proIndex;
    [XmlAttribute("Name")]
    public string TypeName;
    [XmlAttribute("ValueIndex")]
    public int ValueIndex;
}

[XmlRoot("Skill")]
[System.Serializable()]
public class MedalSkillList
{
    [XmlAttribute("Order")]
    public int Order;
    [XmlAttribute("SkillID")]
    public int SkillID;
    [XmlAttribute("SkillLv")]
    public int SkillLv;
    [XmlAttribute("LvLimits")]
    public int LvLimits;
    [XmlAttribute("Occ")]
    public int Occ;
}

[XmlRoot("List")]
[System.Serializable()]
public class MedalInfoList
{
    [XmlAttribute("Level")]
    public int Level;
    [XmlAttribute("Exp")]
    public int Exp;
    [XmlAttribute("Value")]
    public int Value;
    [XmlAttribute("Value1")]
    public int Value1;
    [XmlAttribute("Value2")]
    public int Value2;
    [XmlAttribute("Value3")]
    public int Value3;
}

/// <summary>
/// Plain holder for a medal the player owns; it has no XML attributes, and its properties just wrap
/// the private fields.
/// </summary>
[System.Serializable()]
public class MyPossessMedalInfo
{
    private uint mMedalID;
    private int mMedalLevel;
    private int mMedalExp;

    public uint MedalID
    {
        get { return mMedalID; }
        set { mMedalID = value; }
    }

    public int MedalLevel
    {
        get { return mMedalLevel; }
        set { mMedalLevel = value; }
    }

    public int MedalExp
    {
        get { return mMedalExp; }
        set { mMedalExp = value; }
    }
}
