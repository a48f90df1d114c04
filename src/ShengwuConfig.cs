/*
 * XmlSerializer shapes for the ShengWu system and a SpiritInfo table. ShengwuConfig is the root:
 * each ShengWuType holds ShengWuInfo entries, and each entry holds its per-level SWlevelInfo rows,
 * SWhlInfo rows and one HLProInfo property block, while SWDecompseList lists decompose materials.
 * Lookups walk lists in file order and return the first match, falling back to null for objects
 * and 0 for ints, so a missing key and a stored zero look alike. ServerSWInfo holds runtime state,
 * and SpiritlistConfig is a separate root for leveled SpiritInfo rows.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using System;
using System.Xml;

/// <summary>
///  SWDecompseList.xml 圣物材料分解表
/// </summary>
[Serializable]
public class SWDecompseList
{
	[XmlElement("Material")]
	public List<SWDecGoods> decGdList = new List<SWDecGoods>();
}

/// <summary>
/// SWqhGood.xml 圣物强化共有的信息
/// </summary>
[Serializable]
public class SWqhGood
{
	[XmlAttribute("id")]
	public int id;
	[XmlAttribute("goodsindex")]
	public int goodid;
	[XmlAttribute("needNum")]
	public int nNum;
	[XmlAttribute("HBType")]
	public int hbType;
}

[Serializable]
public class SWDecGoods 
{
	[XmlAttribute("goodsindex")]
	public int goodid;
	[XmlAttribute("isjhgood")]
	public int isJHgood;
	[XmlAttribute("addswhb1")]
	public int swHB1;
	[XmlAttribute("addswhb2")]
	public int swHB2;
	[XmlAttribute("addswhb3")]
	public int swHB3;
	[XmlAttribute("addswhb4")]
	public int swHB4;
}

[Serializable]
public class SWProInfo
{
	[XmlAttribute("Type")]
	public int proType;
	[XmlAttribute("Value")]
	public int value;
}

/// <summary>
/// SWlevelInfo.xml 圣物等级属性表
/// </summary>
[Serializable]
public class SWlevelInfo 
{
	[XmlAttribute("lv")]
	public int lv;
	[XmlAttribute("InitScore")]
	public int iScore;
	[XmlElement("Property")]
	public List<SWProInfo> swproList = new List<SWProInfo>();
	[XmlElement("Needgood")]
	public List<SWqhGood> swqhList = new List<SWqhGood>();

	/// <summary>
	/// Example: Property rows (1,50) and (2,30) give 30 for type 2 and 0 for type 5; a second row
	/// with type 2 would be ignored.
	/// </summary>
	public int GetSWProValueByType(int type)
	{
		for (int i = 0; i < swproList.Count; i++)
		{
			if (type != swproList[i].proType) continue;
			return swproList[i].value;
		}
		return 0;
	}

	/// <summary>
	/// Matches on SWqhGood.id, the row id, not on its goods index.
	/// </summary>
	public SWqhGood GetSWqhInfoByID(int id)
	{
		for (int i = 0; i < swqhList.Count; i++)
		{
			if (id != swqhList[i].id) continue;
			return swqhList[i];
		}
		return null;
	}
}

/// <summary>
/// SWInfo.xml 圣物信息表  里面还有SWlevelInfo.xml 圣物等级属性表
/// </summary>
[Serializable]
public class ShengWuInfo 
{
	[XmlAttribute("index")]
	public int id;
	[XmlAttribute("nameid")]
	public int nameId;
	[XmlAttribute("jhType")]
	public int jhType;//激活
	/// <summary>
	/// jhPreShengWu and jhPreLevel name another entry and a level; this type only stores them and
	/// checks nothing.
	/// </summary>
	[XmlAttribute("jhPreShengWu")]
	public int jhGdID;
	[XmlAttribute("jhPreLevel")]
	public int jhGdLv;
	[XmlAttribute("jhLanID")]
	public int jhLanID;
	[XmlAttribute("goodId")]
	public int goodid;
	[XmlAttribute("goodNeedNum")]
	public int needNum;
	[XmlAttribute("MaxLv")]
	public int maxLv;
	[XmlAttribute("TexName")]
	public string texName;
	[XmlAttribute("Type")]
	public int type;
	[XmlAttribute("jhLanguge")]
	public int jhLanguge;

	[XmlElement("SWlevel")]
	public List<SWlevelInfo> swLvList = new List<SWlevelInfo>();
	[XmlElement("HLInfo")]
	public List<SWhlInfo> swhlList = new List<SWhlInfo>();//共鸣属性信息
	/// <summary>
	/// A single HLPropList element; when it is absent the empty default block remains.
	/// </summary>
	[XmlElement("HLPropList")]
	public HLProInfo hlProInfo = new HLProInfo();

	/// <summary>
	/// Searches by the lv attribute rather than list position, so level rows may appear out of
	/// order or with gaps.
	/// </summary>
	public SWlevelInfo GetOneSWLvInfoByLv(int lv)
	{
		for (int i = 0; i < swLvList.Count; i++)
		{
			if (lv != swLvList[i].lv) continue;
			return swLvList[i];
		}
		return null;
	}

	public SWhlInfo GetOneSWhlInfoByID(int id)
	{
		for (int i = 0; i < swhlList.Count; i++)
		{
			if (id != swhlList[i].id) continue;
			return swhlList[i];
		}
		return null;
	}
}

/// <summary>
///  共鸣属性信息
/// </summary>
[Serializable]
public class SWhlInfo 
{
	[XmlAttribute("id")]
	public int id;
	[XmlAttribute("hlgoodid")]
	public int goodid;
	[XmlAttribute("hlneedNum")]
	public int needNum;
}

[Serializable]
public class HLProInfo
{
	[XmlElement("Property")]
	public List<SWHLInfos> proList = new List<SWHLInfos>();

	/// <summary>
	/// Returns the whole row so callers can also read MaxValue and the language id; null when the
	/// type is absent.
	/// </summary>
	public SWHLInfos GetOneProValueByType(int type)
	{
		for (int i = 0; i < proList.Count; i++)
		{
			if (type != proList[i].type) continue;
			return proList[i];
		}
		return null;
	}

	/// <summary>
	/// Same scan as GetOneProValueByType but yields only InitValue, so MaxValue cannot be reached
	/// through it.
	/// </summary>
	public int GetOneHLProInfoByType(int type)
	{
		for (int i = 0; i < proList.Count; i++)
		{
			if (type != proList[i].type) continue;
			return proList[i].IVa;
		}
		return 0;
	}
}
[Serializable]
public class SWHLInfos 
{
	[XmlAttribute("Type")]
	public int type;
	[XmlAttribute("InitValue")]
	public int IVa;
	[XmlAttribute("MaxValue")]
	public int MaxVa;
	[XmlAttribute("ProLanID")]
	public int pLanID;
}

[Serializable]
public class ShengWuType
{
    [XmlAttribute("id")]
    public int id;
    [XmlAttribute("nameID")]
    public int nameId;
    [XmlAttribute("sprName")]
    public string sprName;
    [XmlAttribute("sprBG")]
    public string sprBG;
    [XmlAttribute("TexBG")]
    public string texBG;
    [XmlElement("SWInfo")]
    public List<ShengWuInfo> swInfoList = new List<ShengWuInfo>();

    public ShengWuInfo GetOneSWInfoByID(int id)
    {
        for (int i = 0; i < swInfoList.Count; i++)
        {
            if (id == swInfoList[i].id)
            {
                return swInfoList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Builds a fresh id list in file order on each call; changing it does not affect swInfoList.
    /// </summary>
    public List<int> GetSwList()
    {
        List<int> swList = new List<int>();
        for (int i = 0; i < swInfoList.Count; i++)
        {
            swList.Add(swInfoList[i].id);
        }
        return swList;
    }
}

//圣物配置表
[Serializable]
[XmlRoot("Root")]
public class ShengwuConfig : ScriptableObject
{
    [XmlElement("SWType")]
    public List<ShengWuType> swTypeList = new List<ShengWuType>();
    [XmlElement("DecomposeList")]
    public SWDecompseList swDList = new SWDecompseList();

    /// <summary>
    /// Copies each type id in file order; an empty swTypeList gives an empty list, not null.
    /// </summary>
    public List<int> SwTypeList()
    {
        List<int> swtypeList = new List<int>();
        for (int i = 0; i < swTypeList.Count; i++)
        {
            swtypeList.Add(swTypeList[i].id);
        }
        return swtypeList;
    }
}


public class ServerSWInfo
{
	public int type;
	public int swID;
	public int isLock;
	/// <summary>
	/// Starts at 1, so a new instance reads as level 1 until code sets swLv.
	/// </summary>
	public int swLv = 1;

	public List<SwPropertyBase> sSwhlInfo = new List<SwPropertyBase>();

	/// <summary>
	/// True only when isLock is exactly 1; any other value, such as 0, 2 or -1, counts as unlocked.
	/// </summary>
	public bool GetIsLock()
	{
		if (isLock == 1)
		{
			return true;
		}

		return false;
	}
}

//神灵柱配置
[Serializable]
[XmlRoot("SpiritInfo")]
public class SpiritlistInfo
{
	[XmlAttribute("Level")]
	public int level;
	[XmlAttribute("LevelUpPoint")]
	public int LevelUpPoint;
	[XmlElement("Property")]
	public List<Property> list = new List<Property>();
}

[Serializable]
[XmlRoot("Property")]
public class Property
{
	[XmlAttribute("Type")]
	public int type;
	[XmlAttribute("Name")]
	public string name;
	[XmlAttribute("Value")]
	public int value;
}
    
[Serializable]
[XmlRoot("Root")]
public class SpiritlistConfig : ScriptableObject
{
	[XmlElement("SpiritInfo")]
	public List<SpiritlistInfo> lists = new List<SpiritlistInfo>();

	public int GetMaxLv()
	{
		return 0;
	}
}
