/*
 * Loads elder configuration from XML and indexes its command-fight entries by elder ID for lookup.
 * After deserialization, DisposeFightInfo must run once. It splits each entry's ElderID string
 * into int IDs, fills the private dictionary and drops the ecf list. The lookup methods then read
 * that dictionary, and IsReachCommandFightPro compares the main player's stats with an elder's
 * type 1 and type 2 values. Until the dictionary is filled, every elder counts as reached and the
 * lookups return null or 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[Serializable()]
[XmlRoot("Root")]
public class ElderConfig : ScriptableObject
{
    [XmlElement("Elder")]
    public List<ElderInfo> elders = new List<ElderInfo>();

    [XmlElement("ElderSpecialSkill")]
    public ElderSpecialSkill elderSS = new ElderSpecialSkill();

    [XmlArray("ElderCommandFight"),XmlArrayItem(ElementName = "ECF", IsNullable = true, Type = typeof(ElderFightInfo))]
    public List<ElderFightInfo> ecf = new List<ElderFightInfo>();

    /// <summary>
    /// This field is private, so it is not serialized. It starts empty on each load and is filled
    /// only by DisposeFightInfo.
    /// </summary>
    private Dictionary<int, ElderFightInfo> myElderFightInfo = new Dictionary<int, ElderFightInfo>();

    /// <summary>
    /// Elders without an entry pass. Otherwise the player passes only if defence is at least the
    /// type 2 value and the integer average of max and min attack is at least the type 1 value. For
    /// example, attacks of 120 and 81 average to 100, which passes a type 1 value of 100.
    /// </summary>
    public bool IsReachCommandFightPro(int ElderID)
    {
        if (!myElderFightInfo.ContainsKey(ElderID))
            return true;

        // Uses the default occupation 0, so only entries with Occ 0 supply these thresholds.
        int EVCK = GetMyElderFightTypeValue(ElderID, 1);
        int EVGP= GetMyElderFightTypeValue(ElderID, 2);

        ulong myMF = (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightProperty((int)FightShapePropType.FSPT_MAXATK) + UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightProperty((int)FightShapePropType.FSPT_MINATK))/2;

        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightProperty((int)EFightingProperty.Property_defence) < (ulong)EVGP)
            return false;

        if (myMF < (ulong)EVCK)
            return false;

        return true;
    }

    public ElderFightInfo GetMyElderFightInfo(int eID)
    {
        if (myElderFightInfo.ContainsKey(eID))
            return myElderFightInfo[eID];
        return null;
    }

    public int GetMyElderFightTypeValue(int eID, int type)
    {
        if (myElderFightInfo.ContainsKey(eID))
            return myElderFightInfo[eID].GetMyValueWithType(type);
        return 0;
    }

    public void DisposAllBook()
    {
        for (int i = 0; i < elders.Count; i++)
        {
            // Calls DisposBook on every elder in list order.
            elders[i].DisposBook();
        }
    }

    public void DisposeFightInfo()
    {
        for (int i = 0; i < ecf.Count; i++)
        {
            // Splits on the full-width comma '，', so ASCII commas are not separators. An empty or
            // non-numeric piece makes int.Parse throw.
            string[] idList = ecf[i].strElderID.Split('，');
            for (int j = 0; j < idList.Length; j++)
            {
                int id = int.Parse(idList[j]);
                // When an ID appears in several entries, the first entry keeps it.
                if (!myElderFightInfo.ContainsKey(id))
                    myElderFightInfo[id] = ecf[i];
            }
        }
        // After this, ecf is null, so a second call throws a NullReferenceException at ecf.Count.
        ecf = null;
    }

}

[Serializable()]
public class ElderSpecialSkill
{
    [XmlElement("SpecialS")]
    public List<SpecialSkill> SpecicalS = new List<SpecialSkill>();
}

[Serializable()]
public class SpecialSkill
{
    [XmlAttribute("SkillID")]
    public int skillID;
    [XmlElement("ElderAddAtk")]
    public List<AddAtkInfo> addAtkInfo = new List<AddAtkInfo>();

}
[Serializable()]
public class AddAtkInfo
{
    [XmlAttribute("ElderAID")]public int elderAID;
    [XmlAttribute("VipSkillLv")]public int vipSkillLv;
    [XmlAttribute("NeedUpExp")]public ulong needUpExp;
    [XmlAttribute("AddAtkMin")] public int addAtkMin;
    [XmlAttribute("AddAtkMax")] public int addAtkMax;
}

[Serializable()]
public class ElderFightInfo
{
    [XmlAttribute("ElderID")]
    public string strElderID;

    [XmlElement("FightInfo")]
    public List<ElderCommandInfo> eci = new List<ElderCommandInfo>();

    /// <summary>
    /// Returns the value of the first entry of the given Type whose Occ is 0 or equals myOcc, or 0
    /// if none match. Entry order decides between a generic match and an occupation-specific one.
    /// </summary>
    public int GetMyValueWithType(int type, int myOcc = 0)
    {
        for (int i = 0; i < eci.Count; i++)
        {
            if (eci[i].Type == type)
            {
                if (eci[i].Occ == 0 || eci[i].Occ == myOcc)
                    return eci[i].myValue;
            }
        }
        return 0;
    }

    public List<ElderCommandInfo> GetCommandDO(int occ)
    {
        List<ElderCommandInfo> list = new List<ElderCommandInfo>();

        for (int i = 0; i < eci.Count; i++)
        {
            // Types 1 and 2 are skipped because they hold the thresholds read by
            // IsReachCommandFightPro; only entries above type 2 that fit the occupation are
            // returned, in order.
            if (eci[i].Type <= 2)
                continue;
            if(eci[i].Occ == 0 || eci[i].Occ == occ)
            {
                list.Add(eci[i]);
            }
        }

        return list;
    }

}

[Serializable()]
public class ElderCommandInfo
{
    [XmlAttribute("Type")]public int Type;
    [XmlAttribute("Occ")] public int Occ;
    [XmlAttribute("DescID")]public int DescID;
    [XmlAttribute("Value")] public int myValue;

}
