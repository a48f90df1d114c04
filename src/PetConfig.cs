/*
 * XML-serializable pet configuration held in ScriptableObjects. Each pet has base properties, a
 * level table, skills, talents and a nested quality → star table, and each star entry carries
 * property lists, upgrade consumption and decomposition goods. Every lookup is a linear scan that
 * returns the first match and falls back to null, 0 or an empty list on a miss. SetProData walks
 * down the tree from PetConfig to every star entry, merging each pet's base property list into
 * each of its star levels. PetMiscConfig separately holds equipment levels, talent levels and feed
 * items.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;

[Serializable]
[XmlRoot(ElementName = "root")]
public class PetConfig : ScriptableObject
{
    [XmlElement("Pet")]
    public List<OnePetInfo> Pets = new List<OnePetInfo>();

    /// <summary>
    /// Merges each pet's base properties into all of its quality/star entries. Running it again
    /// adds nothing, because every base Type is already present after the first pass.
    /// </summary>
    public void SetProData()
    {
        for (int i = 0; i < Pets.Count; i++)
            Pets[i].SetProData();
    }
}
[Serializable]
[XmlRoot(ElementName = "Pet")]
public class OnePetInfo
{
    [XmlElement("BaseProperty")]
    public PetBaseProperty baseinfo = new PetBaseProperty();
    [XmlElement("Level")]
    public PetConfigLevelConfig levelData = new PetConfigLevelConfig();
    [XmlElement("Property")]
    public PetQualityConfig petConfigQuality = new PetQualityConfig();
    [XmlElement("Talent")]
    public PetTalentConfig petTalent = new PetTalentConfig();

    /// <summary>
    /// Serialized as a &lt;Skill&gt; wrapper element containing &lt;skill&gt; children.
    /// </summary>
    [XmlArray("Skill")]
    [XmlArrayItem("skill", typeof(CPetSkill), IsNullable = true)]  //指定格式和element名字
    public List<CPetSkill> skills = new List<CPetSkill>();
    /// <summary>
    /// True if any skill entry with this id lists the given level. Several entries may share an id,
    /// and every one is checked before returning false.
    /// </summary>
    public bool HaveThisSkillAndLv(int sID, int sLv)
    {
        for (int i = 0; i < skills.Count; i++)
        {
            if (skills[i].id == sID)
            {
                for (int j = 0; j < skills[i].levels.Count; j++)
                {
                    if (skills[i].levels[j].level == sLv)
                        return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// The last argument is matched against the quality entries, and star is then matched against
    /// each star entry's rank attribute.
    /// </summary>
    public int GetFightPower(int occT,int lv, int star, int rank)
    {
        return petConfigQuality.GetFightPower(occT,lv,star,rank);
    }
    public List<PropertyBase> GetPetProBase(int star, int rank)
    {
        return petConfigQuality.GetPetProBase(star, rank);
    }
    /// <summary>
    /// Passes this pet's own base properties down to its quality table.
    /// </summary>
    public void SetProData()
    {
        petConfigQuality.SetProData(baseinfo);
    }
}
[Serializable]
public class CPetSkill
{
    [XmlAttribute("id")]
    public int id;
    [XmlElement("list")]
    public List<CPetSkillLV> levels = new List<CPetSkillLV>();
}
[Serializable]
public class CPetSkillLV
{
    [XmlAttribute("level")]
    public int level = 0;
    [XmlAttribute("condrank")]
    public int condrank = 0;
    [XmlAttribute("condquality")]
    public int condquality = 0;
}
[Serializable]
[XmlRoot(ElementName = "BaseProperty")]
public class PetBaseProperty
{
    [XmlAttribute("index")]
    public uint petIndex;
    [XmlAttribute("OrigName")]
    public string OrigName;                       //宠物原始信息
    [XmlAttribute("booktype")]
    public int BookType;
    [XmlAttribute("model")]
    public int ModelID;
    [XmlAttribute("RevokeGem")]
    public uint RevokeGem = 0;
    [XmlAttribute("NeedFragments")]
    public int NeedFragments = 0;
    [XmlAttribute("FragmentIndex")]
    public int FragmentIndex = 0;
    [XmlAttribute("Basephyatk")]
    public int Basephyatk;
    [XmlAttribute("Baseeleatk")]
    public int Baseeleatk;
    [XmlAttribute("Basehit")]
    public int Basehit;
    [XmlAttribute("Basect")]
    public int Basect;
    [XmlAttribute("Basefatal")]
    public int Basefatal;
    [XmlAttribute("PetHighOffset")]
    public float PetHighOffset;
    [XmlAttribute("UIfcubage")]
    public float PetFcubage = 1.0f;
    [XmlAttribute("PetTypeDesc")]
    public int PetTypeDesc;
    [XmlAttribute("AttTypeDesc")]
    public int AttTypeDesc;
    [XmlAttribute("AttType")]
    public int AttType;
    [XmlAttribute("icon")]
    public string IconName;
    [XmlAttribute("NameIndex")]
    public int NameIndex;
    [XmlAttribute("BaseQuality")]
    public int BaseQuality = 1;
    [XmlAttribute("BaseStar")]
    public int BaseStar = 1;
    [XmlElement("base")]
    public List<PropertyBase> proList = new List<PropertyBase>();
    /// <summary>
    /// Returns the Value of the first base property whose Type equals index. A missing property and
    /// a stored 0 both yield 0.
    /// </summary>
    public int GetProBaseByIndex(int index)
    {
        for (int i = 0; i < proList.Count; i++)
        {
            if (proList[i].Type == index)
                return proList[i].Value;
        }
        return 0;
    }
}
[Serializable]
[XmlRoot(ElementName = "Level")]
public class PetConfigLevelConfig
{
    [XmlElement("level")]
    public List<PetConfigLevelData> petConfigLevelData = new List<PetConfigLevelData>();
}
[Serializable]
[XmlRoot(ElementName = "level")]
public class PetConfigLevelData
{
    [XmlAttribute("level")]
    public uint petLevel = 0;
    [XmlAttribute("exp")]
    public uint petExp = 0;
    [XmlAttribute("basephyatk")]
    public uint basephyatk = 0;
    [XmlAttribute("baseeleatk")]
    public uint baseeleatk = 0;
    [XmlAttribute("basect")]
    public uint basect = 0;
    [XmlAttribute("basehit")]
    public uint basehit = 0;
    [XmlAttribute("basefatal")]
    public uint basefatal = 0;
}
[Serializable]
[XmlRoot(ElementName = "Property")]
public class PetQualityConfig
{
    [XmlElement("property")]
    public List<PetQualityInfo> petQuanlitys = new List<PetQualityInfo>();
    /// <summary>
    /// Despite the parameter name, rank is compared with the quality attribute. Returns null when
    /// no quality entry matches.
    /// </summary>
    public PetQualityInfo GetPetQInfo(int rank)
    {
        for (int i = 0; i < petQuanlitys.Count; i++)
        {
            if (petQuanlitys[i].quality == rank)
                return petQuanlitys[i];
        }
        return null;
    }
    /// <summary>
    /// Two-step lookup: the quality entry whose quality equals rank, then its star entry whose rank
    /// equals star. Only the first matching quality entry is searched, and null comes back if
    /// either step misses.
    /// </summary>
    public PetSarInfo GetPetStarInfo(int rank, int star)
    {
        for (int i = 0; i < petQuanlitys.Count; i++)
        {
            if (petQuanlitys[i].quality == rank)
                return petQuanlitys[i].GetPetStarInfo(star);
        }
        return null;
    }
    /// <summary>
    /// Same two-step lookup as GetPetStarInfo. A miss at either level yields 0 rather than null.
    /// </summary>
    public int GetFightPower(int occT, int lv,  int star, int rank)
    {
        for (int i = 0; i < petQuanlitys.Count; i++)
        {
            if (petQuanlitys[i].quality == rank )
                return petQuanlitys[i].GetFightPower(occT,lv,star);
        }
        return 0;
    }
    /// <summary>
    /// A miss yields a new empty list, so callers can iterate without a null check.
    /// </summary>
    public List<PropertyBase> GetPetProBase(int star, int rank)
    {
        for (int i = 0; i < petQuanlitys.Count; i++)
        {
            if (petQuanlitys[i].quality == rank )
                return petQuanlitys[i].GetPetProBase(star);
        }
        return new List<PropertyBase>();
    }
    public void SetProData(PetBaseProperty pro)
    {
        for (int i=0; i<petQuanlitys.Count; i++)
        {
            petQuanlitys[i].SetProData(pro);
        }
    }
}
[Serializable]
[XmlRoot(ElementName = "property")]
public class PetQualityInfo
{
    [XmlAttribute("quality")]
    public int quality;
    [XmlElement("list")]
    public List<PetSarInfo> petstars = new List<PetSarInfo>();
    /// <summary>
    /// Star entries are keyed by their rank attribute, which the callers pass in as star.
    /// </summary>
    public PetSarInfo GetPetStarInfo(int star)
    {
        for (int i = 0; i < petstars.Count; i++)
        {
            if (petstars[i].rank == star)
                return petstars[i];
        }
        return null;
    }
    /// <summary>
    /// Finds the first star entry whose rank equals star and returns its fight power for the given
    /// occupation type and level, or 0 if none matches.
    /// </summary>
    public int GetFightPower(int occT, int lv,int star)
    {
        for (int i = 0; i < petstars.Count; i++)
        {
            if (petstars[i].rank == star)
                return petstars[i].GetFightPower(occT,lv);
        }
        return 0;
    }
    public List<PropertyBase> GetPetProBase(int star)
    {
        for (int i = 0; i < petstars.Count; i++)
        {
            if (petstars[i].rank == star)
                return petstars[i].GetPetProBase();
        }
        return new List<PropertyBase>();
    }
    public void SetProData(PetBaseProperty pro)
    {
        for (int i = 0; i < petstars.Count; i++)
        {
            petstars[i].SetProData(pro);
        }
    }
}
/// <summary>
/// One star level within a quality. It holds flat base values, upgrade proportions, gold and
/// points, plus the property, consumption and decomposition lists read from child elements.
/// </summary>
[Serializable]
[XmlRoot(ElementName = "list")]
public class PetSarInfo
{
    [XmlAttribute("rank")]
    public int rank;
    [XmlAttribute("NameIndex")]
    public int NameIndex;
    [XmlAttribute("basephyval")]
    public int basephyval;
    [XmlAttribute("baseeleval")]
    public int baseeleval;
    [XmlAttribute("basectval")]
    public int basectval;
    [XmlAttribute("basehitval")]
    public int basehitval;
    [XmlAttribute("basefatalval")]
    public int basefatalval;
    [XmlAttribute("upphyprop")]
    public float upphyprop;
    [XmlAttribute("upeleprop")]
    public float upeleprop;
    [XmlAttribute("upctprop")]
    public float upctprop;
    [XmlAttribute("uphitprop")]
    public float uphitprop;
    [XmlAttribute("upfatalprop")]
    public float upfatalprop;
    [XmlAttribute("gold")]
    public int gold;

    [XmlAttribute("point")]
    public int Points;
    [XmlElement("prop")]
    public List<PropertyBase> proList = new List<PropertyBase>();
    [XmlElement("consume")]
    public List<PetUpConsume> petUpConsume = new List<PetUpConsume>();
    [XmlElement("decompose")]
    public List<PetDecompostionGoods> pDGs = new List<PetDecompostionGoods>();

    /// <summary>
    /// Checks whether this star entry already has a property of the given Type.
    /// </summary>
    public bool HaveThisProperty(int pIndex)
    {
        for (int i = 0; i < proList.Count; i++)
        {
            if (proList[i].Type == pIndex)
                return true;
        }
        return false;
    }
    /// <summary>
    /// Returns the live list, not a copy, so adding or removing entries changes the loaded
    /// configuration.
    /// </summary>
    public List<PropertyBase> GetPetProBase()
    {
        if (proList != null)
            return proList;
        return new List<PropertyBase>();
    }
    public int GetFightPower(int occT,int lv)
    {
        float fightpower = 0;

        return Mathf.CeilToInt(fightpower);
    }
    /// <summary>
    /// Copies in base properties only for Types this star entry lacks, so the star's own values
    /// always win. HaveThisProperty also checks entries added earlier in this loop, so if the base
    /// list repeats a Type, only its first occurrence is kept.
    /// </summary>
    public void SetProData(PetBaseProperty pro)
    {
        for (int i=0;i<pro.proList.Count; i++)
        {
            if (!HaveThisProperty(pro.proList[i].Type))
                proList.Add(pro.proList[i]);
        }
    }
}
[Serializable]
[XmlRoot(ElementName = "decompose")]
public class PetDecompostionGoods
{
    [XmlAttribute("suffid")]
    public int suffid;
    [XmlAttribute("count")]
    public int amonut;
}
[Serializable]
[XmlRoot(ElementName = "consume")]
public class PetUpConsume
{
    [XmlAttribute("suffid")]
    public int suffid;
    [XmlAttribute("count")]
    public int count;
    [XmlAttribute("petindex")]
    public int petindex;
    [XmlAttribute("petShowName")]
    public int petShowName;
    [XmlAttribute("rank")]
    public int petRank;
    [XmlAttribute("quality")]
    public int PetQuality;
    [XmlAttribute("level")]
    public int PetLevel;
}

[Serializable]
public class PetTalentConfig
{
    [XmlElement("talent")]
    public List<PetTalentIInfo> talentInfo = new List<PetTalentIInfo>();
    /// <summary>
    /// Returns the first talent whose groupid equals gID, or null.
    /// </summary>
    public PetTalentIInfo GetTalentInfo(int gID)
    {
        for (int i = 0; i < talentInfo.Count; i++)
        {
            if (talentInfo[i].groupid == gID)
                return talentInfo[i];
        }
        return null;
    }
}
[Serializable]
[XmlRoot(ElementName = "talent")]
public class PetTalentIInfo
{
    [XmlAttribute("groupid")]
    public int groupid;
    [XmlAttribute("OpenStar")]
    public int OpenStar;
    [XmlAttribute("OpenQuality")]
    public int OpenQuality;
    [XmlAttribute("SID1")]
    public int SID1;
    [XmlAttribute("SID2")]
    public int SID2;
    [XmlAttribute("LearnDesc")]
    public int LearnDesc;
}
/// <summary>
/// 宠物其他数据
/// </summary>
[Serializable]
[XmlRoot(ElementName = "PetMisc")]
public class PetMiscConfig : ScriptableObject
{
    [XmlElement("Equip")]
    public PetEquip petEquipConfig = new PetEquip();
    [XmlElement("Talent")]
    public PetTalent petTalent = new PetTalent();
    [XmlElement("Feed")]
    public PetFeedDrug petFeedD = new PetFeedDrug();
}
[Serializable]
[XmlRoot(ElementName = "Equip")]
public class PetEquip
{
    [XmlElement("equip")]
    public List<PetEquipInfo> petEquipInfo = new List<PetEquipInfo>();
}
[Serializable]
[XmlRoot(ElementName = "equip")]
public class PetEquipInfo
{
    [XmlAttribute("id")]
    public int ID;
    [XmlAttribute("pos")]
    public int pos;
    [XmlAttribute("quality")]
    public int quality;
    [XmlAttribute("NameIndex")]
    public int NameIndex;                   //宠物装备名字
    [XmlAttribute("posDsc")]
    public int posDesc;
    [XmlAttribute("IconName")]
    public string IconName;
    [XmlElement("Level")]
    public List<PetEquipLv> petELv = new List<PetEquipLv>();
    /// <summary>
    /// Returns the first level entry equal to Level, or null if this equipment has no such level.
    /// </summary>
    public PetEquipLv GetEquipLv(int Level)
    {
        for (int i = 0; i < petELv.Count; i++)
        {
            if (petELv[i].level == Level)
                return petELv[i];
        }
        return null;
    }
}
[System.Serializable]
[XmlRoot(ElementName = "Level")]
public class PetEquipLv
{
    [XmlAttribute("uplevelgold")]
    public int uplevelgold;
    [XmlAttribute("level")]
    public int level;
    [XmlAttribute("sellgold")]
    public int sellgold;
    [XmlElement("list")]
    public List<PropertyBase> addtions = new List<PropertyBase>();
    /// <summary>
    /// Sums the fight power of every additional property for the main player's occupation type,
    /// then rounds up. Example: contributions 10.2 and 5.3 total 15.5, giving 16. It reads the main
    /// player, so it needs one to exist.
    /// </summary>
    public int GetFightPower()
    {
        float fightpower = 0;
        // The occupation type comes from the current main player, not from the pet, so the same
        // equipment level can score differently for different players.
        int occT = Occupation.GetOccupationType(UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation);
        for (int i = 0; i < addtions.Count; i++)
        {
            // Each addition contributes by its Type and Value; the false flag is passed as is.
            fightpower += MySingleton<Helper>.Instance.GetFightPower(occT, addtions[i].Type, addtions[i].Value, false);
        }
        return Mathf.CeilToInt(fightpower);
    }
}
[Serializable]
[XmlRoot(ElementName = "Talent")]
public class PetTalent
{
    [XmlElement("talent")]
    public List<PetTalentInfo> petTalens = new List<PetTalentInfo>();
}
[Serializable]
[XmlRoot(ElementName = "talent")]
public class PetTalentInfo
{
    [XmlAttribute("id")]
    public uint ID;
    [XmlAttribute("NameIndex")]
    public int NameIndex;
    [XmlAttribute("IconName")]
    public string IconName;
    [XmlElement("levelinfo")]
    public List<PetTalentLevel> petTLevel = new List<PetTalentLevel>();
}
[Serializable]
[XmlRoot(ElementName = "levelinfo")]
public class PetTalentLevel
{
    [XmlAttribute("level")]
    public int Level;
    [XmlAttribute("point")]
    public int point;
    [XmlAttribute("condrank")]
    public int condrank;
    [XmlAttribute("LabDesc")]
    public int LabDesc;
    [XmlAttribute("Quality")]
    public int Quality;
    [XmlAttribute("LabDPro")]
    public string LabDPro;
    [XmlAttribute("condquality")]
    public int condquality;
    [XmlAttribute("UpDescIndex")]
    public int UpDescIndex;
    [XmlElement("list")]
    public List<PropertyBase> petTalentAdd = new List<PropertyBase>();
}
[Serializable]
[XmlRoot(ElementName = "Feed")]
public class PetFeedDrug
{
    [XmlAttribute("EP1")]
    public int EP1;
    [XmlAttribute("EP2")]
    public int EP2;
    [XmlAttribute("EP3")]
    public int EP3;
    [XmlElement("feed")]
    public List<PetFeedInfo> petFeedInfo = new List<PetFeedInfo>();
}
[Serializable]
[XmlRoot(ElementName = "feed")]
public class PetFeedInfo
{
    [XmlAttribute("id")]
    public int id;
    [XmlAttribute("Quality")]
    public int Quality;
    [XmlAttribute("NameIndex")]
    public int NameIndex;
    [XmlAttribute("IconName")]
    public string IconName;
    [XmlAttribute("addexp")]
    public int addexp;
    [XmlAttribute("labPro")]
    public int labPro;
    [XmlAttribute("goodIndex")]
    public int goodIndex;
}
