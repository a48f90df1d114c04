/*
 * Maps a skill description XML document onto an object tree for XmlSerializer. The root holds one
 * SkillOne per SKILL_COMMON_SKILL element, and each SkillOne holds its per-level Skill_Lv entries.
 * Each level nests performance states (actions and their effects), a hurt state with suffer and
 * caster results, equipment conditions, and MP and EP costs. Fields with initializers keep those
 * values when their attribute is absent, and nested objects start non-null, so a missing child
 * element leaves an empty object. Level lookups are linear scans that return the first entry whose
 * Level matches, and several integer time fields are exposed through float properties whose
 * getters multiply by 0.001.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
[XmlRoot("SkillDesc")]
public  class SkillConfig : ScriptableObject
{
    /// <summary>
    /// Each SKILL_COMMON_SKILL child of the SkillDesc root becomes one SkillOne in document order;
    /// nothing here indexes by SKILL_ID, so repeated ids are simply kept side by side.
    /// </summary>
    [XmlElement("SKILL_COMMON_SKILL")]
    public  List<SkillOne> skills=new List<SkillOne>();

}


[Serializable]
[XmlRoot("SKILL_COMMON_SKILL")]
public  class SkillOne
{
    [XmlAttribute("SKILL_ID")]
    public int SKILL_ID;
    /// <summary>
    /// The XML attribute names end in two underscores while the fields do not, so renaming a field
    /// leaves parsing unchanged, but the attribute string must match the file exactly.
    /// </summary>
    [XmlAttribute("SkillName__")]
    public int SkillName;
	[XmlAttribute("PublicCD")]
    public int PublicCD;
    [XmlAttribute("NeedElder")]
    public int NeedElder;
    [XmlAttribute("SkillNameF__")]
    public int SkillFName;
    [XmlAttribute("SkillType")]
    public int SkillType;
    /// <summary>
    /// Read as an unsigned 64-bit value, so an attribute holding a negative or non-numeric number
    /// makes XmlSerializer fail the whole document.
    /// </summary>
    [XmlAttribute("AutoCD")]
    public UInt64 AutoCDTime;
	[XmlAttribute("CanEquip")]
	public byte CanEquip;
	[XmlAttribute("NeedTransfiguration")]
	public byte NeedTransfiguration;
	[XmlAttribute("SkillLastTime")]
	public float SkillLastTime = 0;			
	[XmlAttribute("AtkAngle")]
	public float AtkAngle = 0;				
	[XmlAttribute("IconName")]
	public string IconName;	
	[XmlAttribute("ShakeType")]
	public byte ShakeType = 0;				
	[XmlAttribute("ShakeDelayTime")]
	public float ShakeDelayTime = 0;			
	/// <summary>
	/// When this attribute is absent the value stays 3; the same holds for CanRotate (true),
	/// CambomTime (3) and every other initialized field in this class.
	/// </summary>
	[XmlAttribute("SkillAutoUseSustainedTime")]
	public int SkillAutoUseSustainedTime = 3;	
    [XmlAttribute("SortIndex")]
    public uint SortIndex ;
    /// <summary>
    /// Starts as an empty string, so a missing NeedGoods attribute reads as "" rather than null.
    /// </summary>
    [XmlAttribute("NeedGoods")]
    public string NeedGoods =string.Empty;
    [XmlAttribute("isPetSkill")]
    public bool isPetSkill = false;
    [XmlAttribute("isBuildingSkill")]
    public bool isBuildingSkill = false;
    [XmlAttribute("UseRandom")]
    public int UseRandom=0;
    [XmlAttribute("SkillOcc")]
    public int SkillOcc=0;
    [XmlAttribute("NotShowInUI")]
    public byte NotShowInUI = 0;
    [XmlAttribute("StageExclusive")]
    public int StageExclusive = 0;
    [XmlAttribute("CanMove")]
    public bool CanMove=false;
    [XmlAttribute("SkillUseSustained")]
    public bool SkillUseSustained=false;
	[XmlAttribute("CanRotate")]
	public bool CanRotate = true;				
    [XmlAttribute("SelectType")]
    public int SelectType=0;
    [XmlAttribute("SkillUseForObjectType")]
    public int SkillUseForObjectType = 0;
    [XmlAttribute("NotHaveTarget")]
    public byte NotHaveTarget=0;
	/// <summary>
	/// The field is spelled CamBomTime but the attribute is CambomTime, and XML name matching is
	/// case-sensitive, so the file must use the attribute spelling.
	/// </summary>
	[XmlAttribute("CambomTime")]
	public float CamBomTime = 3f;
	[XmlAttribute("MedalLvStringID")]
	public int MedalLvStringID = 0;
    /// <summary>
    /// A single LEVELSET child holds all levels; when it is missing, the empty SkillLvSet from the
    /// initializer stays, and both lookups below fall back to their default results.
    /// </summary>
    [XmlElement("LEVELSET")]
    public SkillLvSet skilllvSet=new SkillLvSet();
    [XmlElement("BeHitEffect")]
    public SkillEffectInfo behitEffect= new SkillEffectInfo();
    /// <summary>
    /// Scans the level list in order and returns FightPower of the first entry whose Level equals
    /// level. With no match or an empty list it returns 0. Example: levels [1 → 120, 2 → 180] with
    /// level 2 gives 180, and with level 3 gives 0.
    /// </summary>
    public   int   GetSkillFightPower(int level)
    {
        for (int i=0;i<skilllvSet.skill_lv.Count;i++)
        {
            if (skilllvSet.skill_lv[i].Level==level)
            {
                return skilllvSet.skill_lv[i].FightPower ;
            }
        }
        return 0;
    }
	/// <summary>
	/// Same scan as GetSkillFightPower, but it returns the whole Skill_Lv entry, or null when no
	/// level matches, so callers must check for null before reading fields. It gives the same
	/// result as skilllvSet.GetSkill_LvInfoByLv(level).
	/// </summary>
	public Skill_Lv GetSkillLvInfo(int level)
	{
		for (int i=0;i<skilllvSet.skill_lv.Count;i++)
		{
			if (skilllvSet.skill_lv[i].Level==level)
			{
				return skilllvSet.skill_lv[i];
			}
		}
		return null;
	}
}
[Serializable]
[XmlRoot("LEVELSET")]
public  class SkillLvSet
{
    [XmlElement("LEVEL")]
    public List<Skill_Lv> skill_lv=new List<Skill_Lv>();

	/// <summary>
	/// Returns the first entry whose Level equals lv, or null; list order decides which entry wins
	/// when a level appears twice.
	/// </summary>
	public Skill_Lv GetSkill_LvInfoByLv(int lv)
	{
		for (int i = 0; i<skill_lv.Count;i++)
		{
			if(skill_lv[i].Level == lv)
			{
				return skill_lv[i];
			}
		}
		return null;
	}
}

[Serializable]
[XmlRoot("LEVEL")]
public class Skill_Lv
{
    /// <summary>
    /// Kept as a raw integer with no seconds conversion, unlike the LastTime and DelayTime
    /// properties elsewhere in this file; the ChargeRecovery attribute lands in ChargeCD.
    /// </summary>
    [XmlAttribute("CoolDownTime")]
    public int  CoolDownTime;
    [XmlAttribute("ChargeRecovery")]
    public int ChargeCD;
	[XmlAttribute("DescInfo")]
	public string DescInfo = string.Empty;
    [XmlAttribute("IconID")]
    public int IconID;
    [XmlAttribute("Level")]
    public int Level;
    [XmlAttribute("LevelDesc__")]
    public int LevelDesc;
    [XmlAttribute("NameIndex")]
    public int NameIndex;
    [XmlAttribute("DestType")]
    public int DestType;
    [XmlAttribute("LevelDescTrue")]
    public bool LevelDescTrue;
    [XmlAttribute("LevelLimit")]
    public int LevelLimit;
    [XmlAttribute("MClassLimit")]
    public int MClassLimit;
    [XmlAttribute("PlayerLimit")]
    public int PlayerLimit;
    /// <summary>
    /// The attribute name is lowercase "angle" while the field is Angle.
    /// </summary>
    [XmlAttribute("angle")]
    public float Angle;
    [XmlAttribute("FightPower")]
    public int FightPower;
    [XmlAttribute("TargetNum")]
    public int TargetNum;
    [XmlAttribute("MoneyCost")]
    public int MoneyCost ;
    [XmlAttribute("LilianCost")]
    public int LilianCost;
    /// <summary>
    /// Has no initializer, so it stays null when the attribute is absent, unlike DescInfo, which
    /// starts as an empty string.
    /// </summary>
    [XmlAttribute("GoodsCost")]
    public string GoodsCost;
    [XmlAttribute("RangeMax")]
    public float RangeMax;
    [XmlAttribute("Quality")]
    public int Quality;
	/// <summary>
	/// Defaults to 1 when the attribute is absent, so only an explicit value turns it off.
	/// </summary>
	[XmlAttribute("ShowInBuilingHelp")]
	public byte ShowInBuilingHelp = 1;          
    [XmlAttribute("SkillUpDesc")]
    public int SkillUpDesc ;
    [XmlElement("SKILL_STATES")]
    public SkillState skillState=new SkillState();
    [XmlElement("SKILL_CONDITIONS")]
    public SkillCondition skillCondition =new SkillCondition();
    /// <summary>
    /// Both cost classes read an attribute named value into MValue; a missing SKILL_COST_MP or
    /// SKILL_COST_EP element leaves that MValue at 0.
    /// </summary>
    [XmlElement("SKILL_COSTS")]
    public SkillConst sConst = new SkillConst();
}
[System.Serializable]
[XmlRoot("SKILL_STATES")]
public class SkillState
{
    /// <summary>
    /// Each SKILL_STATE_PERFORM child appends one SkillPlayInfo in document order, while
    /// SKILL_STATE_HURTS maps to a single object.
    /// </summary>
    [XmlElement("SKILL_STATE_PERFORM")]
    public List<SkillPlayInfo> skillPlay = new List<SkillPlayInfo>();
    [XmlElement("SKILL_STATE_HURTS")]
    public SkillHurtInfo skillHurtInfo = new SkillHurtInfo();
   
}

[System.Serializable]
[XmlRoot("SKILL_STATE_PERFORM")]
public class SkillPlayInfo
{
    [XmlAttribute("RIndex")]
    public int RIndex;
    /// <summary>
    /// Raw integer from the LastTime attribute; the LastTime property below gives it in seconds.
    /// </summary>
    [XmlAttribute("LastTime")]
    public int lastTime;
    [XmlElement("SkillAction")]
    public List<SkillAction> skillActions = new List<SkillAction>();

    /// <summary>
    /// The getter scales the integer by 0.001, so lastTime 1500 gives 1.5. The setter adds 0.1 to
    /// its value and truncates the result straight into lastTime, so 2.95 stores 3 and 2.85 stores
    /// 2.
    /// </summary>
    public float LastTime
    {
        get { return lastTime * 0.001f; }
        set { lastTime = (int)(value + 0.1f); }
    }
}

[System.Serializable]
[XmlRoot("SkillEffects")]
public class SkillEffects
{
    /// <summary>
    /// Each SkillEffect child element adds one SkillEffectInfo in document order.
    /// </summary>
    [XmlElement("SkillEffect")]
    public List<SkillEffectInfo> skillEffectInfos = new List<SkillEffectInfo>();
}
[System.Serializable]
[XmlRoot("SkillEffect")]
public class SkillEffectInfo
{
    /// <summary>
    /// Backing field for Scale. It defaults to 1 when the attribute is absent, but an explicit
    /// Scale="0" is stored as 0 until the Scale property replaces it.
    /// </summary>
    [XmlAttribute("Scale")]
    public float sale = 1;
    [XmlAttribute("EffectID")]
    public int EffectID;
    [XmlAttribute("haveBB")]
    public byte haveBillBoard = 0;
    [XmlAttribute("BillBoardTargetType")]
    public byte BillBoardTargetType = 0;
    [XmlAttribute("DelayTime")]
    public int delayTime;
    [XmlAttribute("BesierType")]
    public int BesierType;
    [XmlAttribute("BesierDis")]
    public float BesierDis;
    [XmlAttribute("BindPos")]
    public int BindPos;
    [XmlAttribute("BindPosOther")]
    public int BindPosOther;
    [XmlAttribute("TargetType")]
    public int TargetType;
    [XmlAttribute("LineMoveTime")]
    public float LineMoveTime;
    [XmlAttribute("LineDisTime")]
    public float LineDisTime;
    [XmlAttribute("LastTime")]
    public int lastTime;
    [XmlAttribute("Speed")]
    public float Speed;
    [XmlAttribute("ETYPE")]
    public int EType;
    [XmlAttribute("MaxDistance")]
    public float MaxDistance;
    [XmlAttribute("bLoop")]
    public bool bLoop;
    [XmlAttribute("SoundID")]
    public int SoundID;
    [XmlAttribute("SoundRoleIndex")]
    public int SoundRoleIndex;

    /// <summary>
    /// Treats 0 as unset. The getter rewrites a zero sale to 1 before returning it, and the setter,
    /// given 0, calls itself once with 1. Example: Scale = 0 leaves sale at 1; Scale = 2.5 stores
    /// 2.5.
    /// </summary>
    public float Scale{
        get { if (sale == 0) sale = 1f; return sale; }
        set { sale = value; if (sale == 0)Scale = 1; }
    }

    /// <summary>
    /// Seconds view of delayTime, so 250 gives 0.25; the setter truncates value + 0.1 into
    /// delayTime, as in SkillPlayInfo.LastTime.
    /// </summary>
    public float DelayTime
    {
        get { return delayTime * 0.001f; }
        set { delayTime = (int)(value + 0.1f); }
    }

    public float LastTime
    {
        // Any lastTime below 0.01, which for an int means zero or negative, returns -1; otherwise
        // it returns seconds. Example: 0 gives -1 and 2000 gives 2.
        get { if (lastTime < 0.01f) return -1; return lastTime * 0.001f; }
        set { lastTime = (int)(value + 0.1f); }
    }
}

[System.Serializable]
[XmlRoot("SkillAction")]
public class SkillAction
{
    [XmlAttribute("ActionID")]
    public int ActionID;
    [XmlAttribute("bLoop")]
    public bool Loop;
    [XmlAttribute("DelayTime")]
    public int delayTime;

    [XmlAttribute("SoundRoleIndex")]
    public int SoundRoleIndex;
    /// <summary>
    /// One SkillEffects wrapper holds all SkillEffect children of this action.
    /// </summary>
    [XmlElement("SkillEffects")]
    public SkillEffects skillEffects = new SkillEffects();

    public float DelayTime
    {
        // Example: delayTime 800 gives 0.8; the setter follows the same truncation as the other
        // time properties here.
        get { return 0.001f * delayTime; }
        set { delayTime = (int)(value + 0.1f); }
    }

}

[System.Serializable]
[XmlRoot("SKILL_STATE_HURTS")]
public class SkillHurtInfo
{
    [XmlAttribute("ActionID")]
    public int ActionID;
    [XmlAttribute("ActionLoop")]
    public int ActionLoop;
    [XmlAttribute("ActionType")]
    public int ActionType;
    [XmlAttribute("BreakByHurt")]
    public int BreakByHurt;
    [XmlAttribute("BreakByMove")]
    public int BreakByMove;
    [XmlAttribute("CalculateTimes")]
    public int CalculateTimes;
    [XmlAttribute("ConditionBuffID")]
    public int ConditionBuffID;
    [XmlAttribute("ConditionBuffLevel")]
    public int ConditionBuffLevel;
    [XmlAttribute("ConditionPSkillID")]
    public int ConditionPSkillID;
    [XmlAttribute("ConditionPSkillLevel")]
    public int ConditionPSkillLevel;
    /// <summary>
    /// Unlike the other LastTime backing fields, this one is a float, so the attribute can carry a
    /// fraction; writes through LastTime still truncate value + 0.1 to a whole number before
    /// storing.
    /// </summary>
    [XmlAttribute("LastTime")]
    public float lastTime;
    /// <summary>
    /// Read as a plain string and left null when the attribute is absent.
    /// </summary>
    [XmlAttribute("Next")]
    public string Next;
    [XmlAttribute("RIndex")]
    public int RIndex;
    [XmlAttribute("StateName")]
    public string StateName;
    [XmlAttribute("TimeShow")]
    public float TimeShow;
    public float LastTime
    {
        // Example: lastTime 2500 gives 2.5.
        get { return 0.001f * lastTime; }
        set { lastTime = (int)(value + 0.1f); }
    }
    [XmlElement("SKILL_RESULTS")]
    public SkillResult skillResult = new SkillResult();

}

[System.Serializable]
[XmlRoot("SKILL_RESULTS")]

public class SkillResult
{
    /// <summary>
    /// Each hurt state carries one suffer result and one caster result, both created empty when
    /// their elements are missing.
    /// </summary>
    [XmlElement("SUFFER_RESULT")]
    public SufferResult sufferResult = new SufferResult();
    [XmlElement("CASTER_RESULT")]
    public SkillCasterResult skillCastResult = new SkillCasterResult();
}

[System.Serializable]
[XmlRoot("SufferResult")]
public class SufferResult
{
    /// <summary>
    /// The SKILLRESULT_HURT element is held in the field named skillHuit.
    /// </summary>
    [XmlElement("SKILLRESULT_HURT")]
    public SkillHurtResult skillHuit = new SkillHurtResult();

}
[System.Serializable]
[XmlRoot("CASTER_RESULT")]
public class SkillCasterResult
{
    /// <summary>
    /// Each SKILLRESULT_BUFF_ADD child adds one buff id and level pair in document order.
    /// </summary>
    [XmlElement("SKILLRESULT_BUFF_ADD")]
    public List<SkillBuffAdd> skillBuffs = new List<SkillBuffAdd>();
}

[System.Serializable]
[XmlRoot("SKILLRESULT_BUFF_ADD")]
public class SkillBuffAdd
{
    [XmlAttribute("BuffID")]
    public int BuffID;
    [XmlAttribute("BuffLevel")]
    public int BuffLevel;
}
[System.Serializable]
[XmlRoot("SKILLRESULT_HURT")]
public class SkillHurtResult
{
    [XmlAttribute("AtkCtPowerValue")]
    public int AtkCtPowerValue;
    [XmlAttribute("AtkCtValue")]
    public int AtkCtValue;
    [XmlAttribute("AtkHitValue")]
    public int AtkHitValue;
    [XmlAttribute("AtkAddValue")]
    public int AtkAddValue;
   
    [XmlAttribute("AtkMax")] 
    public int AtkMax ;
    [XmlAttribute("AtkMin")]
    public int AtkMin ;
    [XmlAttribute("AtkProp")]
    public float AtkProp;
	[XmlAttribute("ConditionBuff")]
    public int ConditionBuff;
    /// <summary>
    /// The ElementTypeClient attribute is read into ElementType.
    /// </summary>
    [XmlAttribute("ElementTypeClient")]
    public int ElementType;
	 [XmlAttribute("MainHandWeaponProp")]
    public float MainHandWeaponProp;
    [XmlAttribute("OffHandWeaponProp")]
    public float OffHandWeaponProp;

}
[System.Serializable]
[XmlRoot("SKILL_CONDITIONS")]
public class SkillCondition
{
    [XmlElement("CNSKILL_CONDITION_EQUIP_NEED")]
    public SkillNeedEquip skillNeedEquip = new SkillNeedEquip();

}

[System.Serializable]
[XmlRoot("CNSKILL_CONDITION_EQUIP_NEED")]
public class SkillNeedEquip
{
    /// <summary>
    /// Number is read next to the EquipType list, and nothing in this file combines the two.
    /// </summary>
    [XmlAttribute("Number")]
    public int Number;
    /// <summary>
    /// Each EquipType child contributes its own EquipType attribute as one EquipTypeList entry.
    /// </summary>
    [XmlElement("EquipType")]
    public List<EquipTypeList> equiptypes = new List<EquipTypeList>();
}
[System.Serializable]
[XmlRoot("EquipType")]
public class EquipTypeList
{
    [XmlAttribute("EquipType")]
    public int EquipType;
}
[System.Serializable]
[XmlRoot("SKILL_COSTS")]
public class SkillConst
{
    [XmlElement("SKILL_COST_MP")]
    public ConstMp constMP = new ConstMp();
    [XmlElement("SKILL_COST_EP")]
    public ConstEp constEP = new ConstEp();
}
[System.Serializable]
[XmlRoot("SKILL_COST_MP")]
public class ConstMp
{
    [XmlAttribute("value")]
    public int MValue;
}

[System.Serializable]
[XmlRoot("SKILL_COST_EP")]
public class ConstEp
{
    [XmlAttribute("value")]
    public int MValue;
}
