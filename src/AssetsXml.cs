/*
 * Keeps an XML-serializable list of asset entries (root "Assets", one "Asset" element each) and
 * looks up, adds or updates entries by name, or by name and type. Each AssetsData stores its
 * fields as XML attributes. Its Vesion is a date-time string in the invariant culture, which the <
 * and > operators parse to compare entries; UpdateAsset relies on that comparison. strMaterials
 * packs material records that GetMaterialsName and GetNeedMaterials unpack. Most lookups scan the
 * list and stop at the first match, so a later entry with a duplicate name is never reached by
 * them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
[XmlRoot("Assets")]
public class AssetsXml
{
	[XmlAttribute("BasicVersion")]
	public string BasicVersion;
	
	[XmlAttribute("BasicLevel")]
	public int BasicLevel;

	[XmlElement("Asset")]
	public List<AssetsData> AssetsList = new List<AssetsData>();

	private Dictionary<string, string> vesions = new Dictionary<string, string>();
	private Dictionary<string, string> Vesions
	{
		get
		{
			// Rebuilt on each read: an UpdateVersion can change while the count stays the same.
			vesions.Clear();
			foreach (AssetsData data in AssetsList)
			{
				vesions[data.Name] = data.UpdateVersion;
			}
			return vesions;
		}
	}

	public string GetVesion(string name)
	{
		string vesion;
		// Yields the entry's UpdateVersion, not its Vesion; an unknown name gives string.Empty.
		if (Vesions.TryGetValue(name, out vesion))
		{
			return vesion;
		}
		return string.Empty;
	}

	//更新包
	public int UpdateAsset(AssetsData data)
	{
		// Stays true until a same-name entry is seen, so true here means the name is absent;
		// results are 1 for a newer version copied in, 2 for a new entry, 0 when the stored entry
		// is as new or newer.
		bool found = true;
		for (int i = 0; i < AssetsList.Count; i++)
		{
			if (AssetsList[i].Name == data.Name)
			{
				found = false;

				// Only Vesion is replaced; Pos, Type, materials and UpdateVersion keep their
				// stored values. Equal times fall through to 0, and a Vesion that DateTime.Parse
				// cannot read throws FormatException.
				if (AssetsList[i] < data)
				{
					AssetsList[i].Vesion = data.Vesion;
					return 1;//是替换资源，修改原始表对应项次
				}
				break;
			}
		}
		if (found)
		{
			AssetsList.Add(data);
			return 2;//是加入新资源
		}
		return 0;//is older
	}

	public AssetsData GetData(string _name, int _type)
	{
		for (int i = 0; i < AssetsList.Count; i++)
		{
			if (_name == AssetsList[i].Name && _type == AssetsList[i].Type)
			{
				return AssetsList[i];
			}
		}
		// A miss returns null, whether or not logging is on.
		if (LOG.LogError)
		{
			Debug.LogError("Can not find assets data " + _name + "type " + _type);
		}
		return null;
	}

	public int GetPos(string _name, int _type)
	{
		for (int i = 0; i < AssetsList.Count; i++)
		{
			if (_name == AssetsList[i].Name && _type == AssetsList[i].Type)
			{
				return AssetsList[i].Pos;
			}
		}
		// A missing entry returns 0, which cannot be told apart from a stored Pos of 0.
		return 0;
	}

	public void SetPos(string _name, int _type, int pos)
	{
		for (int i = 0; i < AssetsList.Count; i++)
		{
			if (_name == AssetsList[i].Name && _type == AssetsList[i].Type)
			{
				AssetsList[i].Pos = pos;
				return;
			}
		}
		
		// A miss adds a new entry stamped with the current time and then still logs an error.
		AssetsData ass = new AssetsData();
		ass.Name = _name;
		ass.Type = _type;
		ass.Pos = pos;
		ass.SetVersion(DateTime.Now);

		AssetsList.Add(ass);
		if (LOG.LogError)
		{
			Debug.LogError("Not Found this assets.");
		}
	}

	public bool HasThisAsset(string _name)
	{
		for (int i = 0; i < AssetsList.Count; i++)
		{
			if (_name == AssetsList[i].Name)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Matches on name only, unlike GetPos and SetPos, which also need the type.
	/// </summary>
	public void SetMaterial(string _name, string strMat)
	{
		for (int i = 0; i < AssetsList.Count; i++)
		{
			if (_name == AssetsList[i].Name)
			{
				AssetsList[i].strMaterials = strMat;
				return;
			}
		}
		if (LOG.LogError)
		{
			Debug.LogError("Not Found this assets: " + _name);
		}

	}

	public void SetUpdate(AssetsData data)
	{
		for (int i = 0; i < AssetsList.Count; i++)
		{
			if (data.Name == AssetsList[i].Name)
			{
				AssetsList[i].Name = data.Name;
				AssetsList[i].Pos = data.Pos;
				AssetsList[i].strMaterials = data.strMaterials;
				AssetsList[i].Type = data.Type;
				// Stamps the manifest's BasicVersion in place of the incoming UpdateVersion;
				// SetForUpdate(AssetsData) copies the incoming one instead.
				AssetsList[i].UpdateVersion = BasicVersion;
				AssetsList[i].Vesion = data.Vesion;
				return;
			}
		}
		// Copies the fields into a new object, so later changes to the caller's object do not
		// reach the list.
		AssetsData newd = new AssetsData();
		newd.Name = data.Name;
		newd.Pos = data.Pos;
		newd.strMaterials = data.strMaterials;
		newd.Type = data.Type;
		newd.UpdateVersion = BasicVersion;
		newd.Vesion = data.Vesion;
		AssetsList.Add(newd);
	}

	public void SetForUpdate(AssetsData data)
	{
		for (int i = 0; i < AssetsList.Count; i++)
		{
			if (data.Name == AssetsList[i].Name)
			{
				AssetsList[i].Name = data.Name;
				AssetsList[i].Pos = data.Pos;
				AssetsList[i].strMaterials = data.strMaterials;
				AssetsList[i].Type = data.Type;
				AssetsList[i].UpdateVersion = data.UpdateVersion;
				AssetsList[i].Vesion = data.Vesion;
				return;
			}
		}
		AssetsData newd = new AssetsData();
		newd.Name = data.Name;
		newd.Pos = data.Pos;
		newd.strMaterials = data.strMaterials;
		newd.Type = data.Type;
		newd.UpdateVersion = data.UpdateVersion;
		newd.Vesion = data.Vesion;
		AssetsList.Add(newd);
	}

	public void SetForUpdate(string aname, string upVersion)
	{
		for (int i = 0; i < AssetsList.Count; i++)
		{
			if (aname == AssetsList[i].Name)
			{
				// Changes only UpdateVersion and adds nothing when the name is absent.
				AssetsList[i].UpdateVersion = upVersion;
				return;
			}
		}
		if (LOG.LogError)
		{
			Debug.LogError("Not found this file: " + aname);
		}
	}
}

[Serializable]
[XmlRoot("Asset")]
public class AssetsData
{
	[XmlAttribute("UpdateVersion")]
	public string UpdateVersion;

	private string name;
	[XmlAttribute("Name")]
	public string Name
	{
		get { return name; }
		set { name = value; }
	}

	private string vesion;
	[XmlAttribute("Vesion")]
	public string Vesion
	{
		get { return vesion; }
		set { vesion = value; }
	}

	private int type;
	[XmlAttribute("Type")]
	public int Type
	{
		get { return type; }
		set { type = value; }
	}

	private int pos;
	[XmlAttribute("Pos")]
	public int Pos
	{
		get { return pos; }
		set { pos = value; }
	}

	[XmlAttribute("Materials")]
	public string strMaterials;

	public string GetMaterialsName()
	{
		if (!string.IsNullOrEmpty(strMaterials))
		{
			// Records are split on '#' and their parts on '$'. For "@1$Body$Red#", splitting gives
			// "@1$Body$Red" and an empty record that is skipped; the first record yields "Red".
			string[] mats = strMaterials.Split('#');
			for (int i = 0; i < mats.Length; i++)
			{
				if (!string.IsNullOrEmpty(mats[i]))
				{
					string[] tamn = mats[i].Split('$');
					if (tamn.Length == 3)
					{
						return tamn[2];
					}
				}
			}
		}
		// Returns the literal string "null" when no record has exactly three parts.
		return "null";
	}

	public List<NeedMaterials> GetNeedMaterials()
	{
		List<NeedMaterials> tmp = new List<NeedMaterials>();

		if (!string.IsNullOrEmpty(strMaterials))
		{
			string[] mats = strMaterials.Split('#');
			for (int i = 0; i < mats.Length; i++)
			{
				if (!string.IsNullOrEmpty(mats[i]))
				{
					string[] tamn = mats[i].Split('$');
					if (tamn.Length == 3)
					{
						NeedMaterials nm = new NeedMaterials();
						// Any first part other than "@1" or "@2" leaves the default type of 1.
						if (tamn[0] == "@1")
						{
							nm.type = 1;
						}
						else if (tamn[0] == "@2")
						{
							nm.type = 2;
						}
						nm.tran = tamn[1];
						nm.mat = tamn[2];

						tmp.Add(nm);
					}
				}
			}
		}
		return tmp;
	}

	public AssetsData() { }

	public AssetsData(string name, AssetType type)
	{
		this.Name = name;
		// Passes through byte, so only the low eight bits of the enum value are kept.
		this.Type = (byte)type;
		pos = 0;
		SetVersion(DateTime.Now);
	}

	public void SetVersion(DateTime date)
	{
		// The invariant culture lets the operators parse this string back whatever the device's
		// culture.
		Vesion = date.ToString(CultureInfo.InvariantCulture);
	}

	public void Clone(AssetsData a)
	{
		Name = a.Name;
		Type = a.Type;
		strMaterials = a.strMaterials;
		Vesion = a.Vesion;
		UpdateVersion = a.UpdateVersion;
		pos = a.Pos;
	}

	public static bool operator >(AssetsData opeLeft, AssetsData opeRight)
	{
		// A null operand makes both < and > return false, so null never counts as older or newer.
		if (opeLeft == null || opeRight == null)
		{
			return false;
		}

		return DateTime.Parse(opeLeft.Vesion, CultureInfo.InvariantCulture) > DateTime.Parse(opeRight.Vesion, CultureInfo.InvariantCulture);
	}

	public static bool operator <(AssetsData opeLeft, AssetsData opeRight)
	{
		if (opeLeft == null || opeRight == null)
		{
			return false;
		}
		
		return DateTime.Parse(opeLeft.Vesion, CultureInfo.InvariantCulture) < DateTime.Parse(opeRight.Vesion, CultureInfo.InvariantCulture);
	}
}

public class NeedMaterials
{
	public byte type = 1;
	public string tran = string.Empty;
	public string mat = string.Empty;
}
