using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The monster and NPC table (the "monster" bundle): every monster with its properties, the HP
/// of each monster class and the text of each monster kind.
/// </summary>
[XmlRoot("Root")]
public class MonsterSet : ScriptableObject
{
    [XmlElement("Monster")]
    public List<MonsterBase> npcConfigs = new List<MonsterBase>();

    [XmlElement("MonsterClass")]
    public List<MonsterClassInfo> monsterClass = new List<MonsterClassInfo>();

    [XmlElement("MonsterKind")]
    public MonsterKindSet monsterKind = new MonsterKindSet();
}

/// <summary>
/// One monster or NPC: its properties, its NPC type (MonsterNPCType), the player variable or
/// quest state it shows on, its talk sounds and its skill sounds.
/// </summary>
[Serializable]
public class MonsterBase
{
    [XmlElement("BaseProperty")]
    public MonsterBaseProperty baseProperty = new MonsterBaseProperty();

    [XmlAttribute("NPCType")]
    public int NPCType;

    [XmlElement("CheckShowByVar")]
    public MonsterCheckShow checkShowByVar = new MonsterCheckShow();

    [XmlElement("TalkConfig")]
    public MonsterTalkConfig talkConfig = new MonsterTalkConfig();

    [XmlElement("Sound")]
    public List<MonsterSound> sounds = new List<MonsterSound>();

    /// <summary>
    /// The sound this monster plays for the skills' role-sound index (0: none).
    /// </summary>
    public int GetSoundNameByIndex(int index)
    {
        for (int i = 0; i < sounds.Count; i++)
        {
            if (sounds[i].SoundIndex == index)
            {
                return sounds[i].SoundID;
            }
        }
        return 0;
    }
}

/// <summary>
/// A monster's properties: ids and names, level, class and kind, how it shows (model, scale,
/// HP bar, name, shadow, map point, boss effect) and how it fights.
/// </summary>
[Serializable]
public class MonsterBaseProperty
{
    [XmlAttribute("Index")]
    public uint Index;
    /// <summary>
    /// The original name, the key the code finds the monster by.
    /// </summary>
    [XmlAttribute("Name")]
    public string Name = string.Empty;
    [XmlAttribute("DisName")]
    public int nDisName;
    [XmlAttribute("Titleid")]
    public int Titleid;
    [XmlAttribute("CampName")]
    public int CampName;
    [XmlAttribute("Level")]
    public int Level;
    /// <summary>
    /// MONSTER_CLASS (4: boss).
    /// </summary>
    [XmlAttribute("MClass")]
    public int MClass;
    /// <summary>
    /// MONSTER_KIND.
    /// </summary>
    [XmlAttribute("Kind")]
    public int Kind;
    [XmlAttribute("ModelID")]
    public int ModelID;
    [XmlAttribute("Scale")]
    public float fScale = 1f;
    [XmlAttribute("SelectScale")]
    public float SelectScale = 1f;
    [XmlAttribute("MoveRadius")]
    public float MoveRadius;
    [XmlAttribute("FarFight")]
    public float FarFight;
    [XmlAttribute("CanBeAttacked")]
    public int CanBeAttacked;
    [XmlAttribute("MonsterCannotClick")]
    public int MonsterCannotClick;
    [XmlAttribute("HaveHpBar")]
    public int HaveHpBar;
    [XmlAttribute("HpBarType")]
    public byte HpBarType;
    [XmlAttribute("HpBarY")]
    public float HpBarY;
    [XmlAttribute("HPBarNum")]
    public int HPBarNum = 1;
    [XmlAttribute("TalkPosY")]
    public float TalkPosY;
    [XmlAttribute("HurtPosY")]
    public float HurtPosY;
    [XmlAttribute("NameOffset")]
    public float NameOffset;
    [XmlAttribute("ShowNameForever")]
    public int ShowNameForever;
    [XmlAttribute("HaveShadow")]
    public int HaveShadow;
    [XmlAttribute("ShowMapPoint")]
    public bool ShowMapPoint;
    /// <summary>
    /// The icon of its function on the map (0: none).
    /// </summary>
    [XmlAttribute("FunctionTag")]
    public int FunctionTag;
    [XmlAttribute("DeathSound")]
    public int DeathSound;
    [XmlAttribute("BornTime")]
    public int BornTime;
    [XmlAttribute("AngerValue")]
    public int AngerValue;
    [XmlAttribute("NewQuestNpc")]
    public int NewQuestNpc;
    [XmlAttribute("BossEffect")]
    public int BossEffect;
    [XmlAttribute("BossEffectSize")]
    public float BossEffectSize;
}

/// <summary>
/// When the monster is shown: a player variable with a value, or a quest (group, id) in a
/// state (EQuestState).
/// </summary>
[Serializable]
public class MonsterCheckShow
{
    [XmlElement("CheckVar")]
    public MonsterCheckVar checkvar;

    [XmlElement("QuestVar")]
    public MonsterQuestVar questvar = new MonsterQuestVar();
}

[Serializable]
public class MonsterCheckVar
{
    [XmlAttribute("Name")]
    public string Name = string.Empty;
    [XmlAttribute("Value")]
    public string _Value = string.Empty;
}

[Serializable]
public class MonsterQuestVar
{
    [XmlAttribute("GroupID")]
    public int groupid;
    [XmlAttribute("QuestID")]
    public int questid;
    [XmlAttribute("Var")]
    public int var;
}

/// <summary>
/// The sounds an NPC may say when talked to, ids separated by '，'.
/// </summary>
[Serializable]
public class MonsterTalkConfig
{
    [XmlAttribute("SoundNPCTalk")]
    public string soundNPCTalk = string.Empty;
}

[Serializable]
public class MonsterSound
{
    [XmlAttribute("Index")]
    public int SoundIndex;
    [XmlAttribute("SoundID")]
    public int SoundID;
}

[Serializable]
public class MonsterClassInfo
{
    [XmlAttribute("Class")]
    public int nClass;
    [XmlAttribute("HP")]
    public int nHp;
}

[Serializable]
public class MonsterKindSet
{
    [XmlElement("Kind")]
    public List<MonsterKindInfo> monsterKindList = new List<MonsterKindInfo>();
}

[Serializable]
public class MonsterKindInfo
{
    [XmlAttribute("Kind")]
    public int Kind;
    [XmlAttribute("StringID")]
    public int SringID;
}

/// <summary>
/// MonsterBase.NPCType values the code names. They share the numbers of Monster.ENMONSTERTYPE
/// (and NpcType): NORMAL is the plain NPC, type 1, whose head shows its name and quest icon
/// (BaseObject.SetMonsterHead); a monster to fight is type 0.
/// </summary>
public enum MonsterNPCType
{
    NORMAL = 1,
}
