/*
 * Buff configuration read from XML: a BuffData holds one buff's per-level entries, and each
 * BuffLevel carries timing, stacking, effect, stat-change and control data, with lookups walking
 * these lists in order. The enum views of Result and Affect entries are parsed from their strings
 * on every read rather than stored.
 */
using System.Collections.Generic;

[System.Serializable]
public class BuffData
{
	// BaseType values: the list of the buff config each buff came from, in the file's order.
	public static class BUFF_TYPE
	{
		public const int BUFF_TYPE_PRO = 100;
		public const int BUFF_TYPE_DOT = 200;
		public const int BUFF_TYPE_ROT = 300;
		public const int BUFF_TYPE_STATE = 400;
		public const int BUFF_TYPE_TRIGGER = 500;
	}
	public int BaseType;
	[System.Xml.Serialization.XmlAttribute("Id")]
	public int ID;
    [System.Xml.Serialization.XmlAttribute("BuffType")]
	public int BuffType;
	[System.Xml.Serialization.XmlArray("LevelSet"),System.Xml.Serialization.XmlArrayItem(ElementName="Level",IsNullable=true,Type=typeof(BuffLevel))]
	public List<BuffLevel> BuffLevelList=new System.Collections.Generic.List<BuffLevel>();
	/// <summary>
	/// Returns the first entry whose Level equals the argument, so later duplicates of a level are
	/// never reached. An empty list or no match falls through to the log and a default object.
	/// </summary>
	public BuffLevel GetLevel(int level)
	{
		for(int i=0;i<BuffLevelList.Count;i++)
		{
			if(BuffLevelList[i].Level==level)
			{
				return BuffLevelList[i];
			}
		}
		if(LOG.LogError)
		{
			UnityEngine.Debug.LogError(string.Format("Not found this buff:{0},this lv:{1}",ID,level));
		}
		// A new BuffLevel with zero fields and empty lists is not added to BuffLevelList. Callers
		// get non-null data, but any edits to it are lost.
		return new BuffLevel();
	}
}

[System.Serializable]
public class BuffLevel
{
	[System.Xml.Serialization.XmlAttribute("Level")]
	public int Level;
	[System.Xml.Serialization.XmlAttribute("Name__")]
	public int NameID;
	[System.Xml.Serialization.XmlAttribute("Description__")]
	public int DescriptionID;
	[System.Xml.Serialization.XmlAttribute("DescPara")]
	public string DescPara;
	[System.Xml.Serialization.XmlAttribute("OverlayPara")]
	public string OverlayPara;
	[System.Xml.Serialization.XmlAttribute("LastTime")]
	public long LastTime;
	[System.Xml.Serialization.XmlAttribute("MaxOverlay")]
	public int MaxOverlay;
	[System.Xml.Serialization.XmlAttribute("IconName")]
	public string IconName;
    [System.Xml.Serialization.XmlAttribute("VipBuff")]
    public int VipBuff;

	[System.Xml.Serialization.XmlElement("BuffEffect")] 
	public List<EffectBasicInfo> effect = new List<EffectBasicInfo>();
	[System.Xml.Serialization.XmlElement("Result")] 
	public List<BuffR> buffValues = new List<BuffR>();
	[System.Xml.Serialization.XmlElement("Affect")] 
	public List<ControlBuff> control = new List<ControlBuff>();

	/// <summary>
	/// Returns the AmendValue of the first Result entry whose parsed type equals the argument, or 0
	/// if none does, so a missing property and an explicit 0 look the same. Entries are parsed one
	/// by one, so an unparseable string throws only if it comes before a match.
	/// </summary>
	public float GetValue(BuffTYPE type)
	{
		for(int i=0;i<buffValues.Count;i++)
		{
			if(buffValues[i].BuffType==type)
			{
				return buffValues[i].AmendValue;
			}
		}
		return 0;
	}
}

[System.Serializable]
[System.Xml.Serialization.XmlRoot("Affect")]
public class ControlBuff
{
	[System.Xml.Serialization.XmlAttribute("ActionLimit")]
	public string ActionLimit;
	
	public ESHAPE_STATE_LIMIT ActionLimits
    {
		get{
			// Enum.Parse is case-sensitive here and throws on a null or unknown name. A numeric
			// string is accepted even if it names no member.
			return (ESHAPE_STATE_LIMIT)System.Enum.Parse(typeof(ESHAPE_STATE_LIMIT),ActionLimit);
		}
	}
	
}

[System.Serializable]
[System.Xml.Serialization.XmlRoot("Result")]
public class BuffR
{
	[System.Xml.Serialization.XmlAttribute("Property2Affect")]
	public string BuffT;
	
	[System.Xml.Serialization.XmlAttribute("AmendValue")]
	public float AmendValue;
	
	public BuffTYPE BuffType
    {
		get{
			// Same parsing as ActionLimits, repeated on every get, including each comparison made
			// by GetValue.
			return (BuffTYPE)System.Enum.Parse(typeof(BuffTYPE),BuffT);
		}
	}
}

[System.Serializable]
public class EffectBasicInfo  
{
	[System.Xml.Serialization.XmlAttribute("EffectID")]
	public int EffectID;
	[System.Xml.Serialization.XmlAttribute("BindPos")]
	public int BindPos;
}
