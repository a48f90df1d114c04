/*
 * Runtime state of one owned pet. SetBaseInfo reads it from a BinarySerializer and GetData writes
 * it back in exactly the same field order, so any change to one must be mirrored in the other.
 * Display helpers map Quality values 1–11 onto five bands, each band with its own icon name and
 * color tag around localized text. GetFightPower combines the pet's Index, level, startRank and
 * Quality with the pet configuration that DataManager provides.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System;

public class PetData : IObjectData
{
    #region Base Info
    public float fScale;
    public int ModelID;
    public uint ID;
    public uint Index;
    public int NameIndex;
    public int Quality;
    public int startRank;
    public byte level;
    public byte maxLevel;
    public uint CurExp;
    public uint CurMaxExp;
    public uint TalentPoint;
    public List<PetTalentAddInfo> petTalents = new List<PetTalentAddInfo>();
    public List<PetSkillT> PetCurSkill = new List<PetSkillT>();
    /// <summary>
    /// Scale defaults to 1 and model to 0 until set elsewhere; the other fields start at their type
    /// defaults.
    /// </summary>
    public PetData()
    {
        fScale = 1;
        ModelID = 0;
    }


    public int DataIndex
    {
        get
        {
            return (int)Index;
        }
    }

    public string DisName
    {
        get
        {
            return UnitySingleton<DataManager>.Instance.GetString(NameIndex);
        }
    }

    /// <summary>
    /// Gets the attack type and config for this pet's Index from DataManager, then passes startRank
    /// as star and Quality as rank. Returns 0 when no config exists for the Index.
    /// </summary>
    public int GetFightPower()
    {
        int ifightype=UnitySingleton<DataManager>.Instance.GetPetAttackType(Index);
        OnePetInfo opi=UnitySingleton<DataManager>.Instance.GetPetInfoByIndex(Index);
        if (opi != null)
        { 
            return  opi.GetFightPower(ifightype,level,startRank,Quality);
        }

        return 0;
    }
    #endregion

    #region Method

    /// <summary>
    /// Reads fields in a fixed order that must match GetData. The talent and skill lists are
    /// appended to, never cleared, so decoding twice into the same instance accumulates entries.
    /// </summary>
    public void SetBaseInfo(BinarySerializer bin)
    {
        ID  = bin.ReadUInt();
        // ID is unsigned, so this catches only zero. Decoding then stops before any other field is
        // read, and the stream is left at that point.
        if (ID <= 0)
        {
            if (LOG.LogError)
            {
                Debug.LogError("宠物解码错误！");
            }
            return;
        }

        Index = bin.ReadUInt();
        NameIndex      = bin.ReadInt();

        Quality = bin.ReadInt();
        startRank = bin.ReadInt();
        level = bin.ReadByte();
        maxLevel = bin.ReadByte();
        CurExp = bin.ReadUInt();
        CurMaxExp = bin.ReadUInt();
        TalentPoint = bin.ReadUInt();

        // Each talent is a count-prefixed pair of unsigned values, ID then level; skills below use
        // the same layout.
        int size = bin.ReadInt();
        for (int i = 0; i < size; i++)
        {
            PetTalentAddInfo petSkillInfo = new PetTalentAddInfo();
            petSkillInfo.TalentID = bin.ReadUInt();
            petSkillInfo.TalentLv = bin.ReadUInt();
            petTalents.Add(petSkillInfo);
            petSkillInfo = null;
        }

        int Skillsize = bin.ReadInt();
        for (int i = 0; i < Skillsize; i++)
        {
            PetSkillT pID = new PetSkillT();
            pID.skillID = bin.ReadUInt();
            pID.skillLv = bin.ReadUInt();
            PetCurSkill.Add(pID);
            pID = null;
        }
    }

    /// <summary>
    /// Compares the signed tID with the unsigned TalentID and returns the first match, or null.
    /// </summary>
    public PetTalentAddInfo GetTalentAddInfo(int tID)
    {
        for (int i = 0; i < petTalents.Count; i++)
        {
            if (petTalents[i].TalentID == tID)
                return petTalents[i];
        }
        return null;
    }

    /// <summary>
    /// Bands are 1, 2–3, 4–6, 7–10 and 11. Any other quality returns an empty string.
    /// </summary>
    public string GetPetQualitylIconName()
    {
        string qualityiconname = string.Empty;
        switch (Quality)
        {
            case 1:
                qualityiconname = "Icon_0200";
                break;
            case 2:
            case 3:
                qualityiconname = "Icon_0026";
                break;
            case 4:
            case 5:
            case 6:
                qualityiconname = "Icon_0027";
                break;
            case 7:
            case 8:
            case 9:
            case 10:
                qualityiconname = "Icon_0028";
                break;
            case 11:
                qualityiconname = "Icon_0029";
                break;
        }
        return qualityiconname;
    }

    /// <summary>
    /// Wraps the localized name in the color tag for its quality band, using the same five bands as
    /// the icon. Qualities outside 1–11 return an empty string, not the plain name.
    /// </summary>
    public string GetPetName()
    {
        string qualityStr = string.Empty;
        int id = Quality;
        switch (id)
        {
            case 1:
                qualityStr = "[ffffff]" + DisName + "[-]";
                break;
            case 2:
            case 3:
                qualityStr = "[1eff00]" + DisName + "[-]";
                break;
            case 4:
            case 5:
            case 6:
                qualityStr = "[0081ff]" + DisName + "[-]";
                break;
            case 7:
            case 8:
            case 9:
            case 10:
                qualityStr = "[a335ff]" + DisName + "[-]";
                break;
            case 11:
                qualityStr = "[ff8000]" + DisName + "[-]";
                break;
        }

        return qualityStr;
    }

    /// <summary>
    /// Each quality from 1 to 11 has its own localized label, while the color follows the band.
    /// Out-of-range qualities return an empty string.
    /// </summary>
    public string GetColorStrByQuality()
    {
        string qualityStr = string.Empty;
        int id = Quality;
        switch(id)
        {
            case 1:
                qualityStr = "[ffffff]" + UnitySingleton<DataManager>.Instance.GetString(99407) + "[-]";
                break;
            case 2:
                qualityStr = "[1eff00]" + UnitySingleton<DataManager>.Instance.GetString(99408) + "[-]";
                break;
            case 3:
                qualityStr = "[1eff00]" + UnitySingleton<DataManager>.Instance.GetString(99409) + "[-]";
                break;
            case 4:
                qualityStr = "[0081ff]" + UnitySingleton<DataManager>.Instance.GetString(99410) + "[-]";
                break;
            case 5:
                qualityStr = "[0081ff]" + UnitySingleton<DataManager>.Instance.GetString(99411) + "[-]";
                break;
            case 6:
                qualityStr = "[0081ff]" + UnitySingleton<DataManager>.Instance.GetString(99412) + "[-]";
                break;
            case 7:
                qualityStr = "[a335ff]" + UnitySingleton<DataManager>.Instance.GetString(99413) + "[-]";
                break;
            case 8:
                qualityStr = "[a335ff]" + UnitySingleton<DataManager>.Instance.GetString(99414) + "[-]";
                break;
            case 9:
                qualityStr = "[a335ff]" + UnitySingleton<DataManager>.Instance.GetString(99415) + "[-]";
                break;
            case 10:
                qualityStr = "[a335ff]" + UnitySingleton<DataManager>.Instance.GetString(99416) + "[-]";
                break;
            case 11:
                qualityStr = "[ff8000]" + UnitySingleton<DataManager>.Instance.GetString(99417) + "[-]";
                break;
        }
        
        return qualityStr;
    }

    /// <summary>
    /// Suffix showing the step within a band: 3 and 5 give +1, 6 gives +2, 8 gives +1, 9 gives +2,
    /// and 10 gives +3. The first value of each band and all other values return an empty string.
    /// </summary>
    public string GetPetAddQuality()
    {
        string qualityStr = string.Empty;
        int id = Quality;
        switch (id)
        {
            case 3:
                qualityStr = "[1eff00]+1[-]";
                break;
            case 5:
                qualityStr = "[0081ff]+1[-]";
                break;
            case 8:
                qualityStr = "[a335ff]+1[-]";
                break;
            case 6:
                qualityStr = "[0081ff]+2[-]";
                break;
            case 9:
                qualityStr = "[a335ff]+2[-]";
                break;
            case 10:
                qualityStr = "[a335ff]+3[-]";
                break;
        }
        return qualityStr;
    }

    /// <summary>
    /// True exactly for the qualities that GetPetAddQuality returns a non-empty suffix for (3, 5,
    /// 6, 8, 9, 10).
    /// </summary>
    public bool ShowPetAddQuality()
    {
        bool showvalue = false;

        switch (Quality)
        {
            case 2:
            case 4:
            case 7:
            case 11:
                showvalue = false;
                break;
            case 3:
            case 5:
            case 6:
            case 8:
            case 9:
            case 10:
                showvalue = true;
                break;
        }

        return showvalue;
    }
    public int GetQuality()
    {
        return this.Quality;
    }




    /// <summary>
    /// Writes the same fields in the same order that SetBaseInfo reads them, with count prefixes
    /// before the talent and skill lists. Returns null for a zero ID, without writing anything.
    /// </summary>
    public byte[] GetData()
    {
        using (MemoryStream ms = new MemoryStream())
        {
            SerializeWriter writer = new SerializeWriter(ms);
            if (this.ID <= 0)
            {
                if (LOG.LogError)
                {
                    Debug.LogError("宠物解码错误！");
                }

                return null;
            }
            writer.Write(this.ID);

            writer.Write(this.Index);

            writer.Write(this.NameIndex);

            writer.Write(this.Quality);

            writer.Write(this.startRank);
            writer.Write(this.level);
            writer.Write(this.maxLevel);
            writer.Write(CurExp);
            writer.Write(CurMaxExp);
            writer.Write(TalentPoint);

            writer.Write(petTalents.Count);
            for (int i = 0; i < petTalents.Count; i++)
            {
                writer.Write(petTalents[i].TalentID);
                writer.Write(petTalents[i].TalentLv);
            }
            writer.Write(PetCurSkill.Count);
            for (int i=0;i< PetCurSkill.Count;i++)
            {
                writer.Write(PetCurSkill[i].skillID);
                writer.Write(PetCurSkill[i].skillLv);
            }
            // The bytes are taken before Clear so the returned array holds the encoded pet.
            byte[] valuedata = writer.bytes;
            writer.Clear();
            writer = null;
            return valuedata;
        }
    }
    #endregion
}

public class PetSkillT
{
    public uint skillID;
    public uint skillLv;
}

public class PetTalentAddInfo
{
    public uint TalentID;
    public uint TalentLv;
}

public class PetEquipSever
{
    public uint eID;
    public uint eIndex;
    public uint upLevel;
    public uint EquipPos;
    public uint masterPetID;
    public int Quality;
}

public class PetShowData
{
    public uint PetID;
    public int NameIndex;
    public int ModelID;
    public float fScale;
    public int Star;
    public int Quanity;

    public PetShowData()
    {
        NameIndex = 0;
        fScale = 1;
        Star = 0;
        Quanity = 0;
    }

    public string PetShowName
    {
        get { return UnitySingleton<DataManager>.Instance.GetString(NameIndex); }
    }
}
