/*
 * Describes tower floors loaded from XML: a root with two integer settings and one TowerInfo per
 * floor, each carrying its Goods rewards. GetRewardByFloor finds the floor whose Schedule equals
 * the requested number and passes the flag on to that floor's GetRewardList, which filters the
 * Goods by their isPassReward byte. GetUnlockRuneList filters the same Goods by type instead.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System;
[Serializable]
[XmlRoot(ElementName="ThousandTower")]
public class ThousandConfig: ScriptableObject
{
    [XmlAttribute("HelpDesc")]
    public int HelpDesc;
    [XmlAttribute("MaxResetNum")]
    public int MaxResetNum;
	[XmlElementAttribute(ElementName="TowerInfo")]
	public List<ThousandTowerInfo> towerInfo = new List<ThousandTowerInfo>();
	/// <summary>
	/// Uses the first floor whose Schedule matches. When no floor matches, it returns a new empty
	/// list rather than null, so callers can iterate the result without a check.
	/// </summary>
	public List<TowerReward> GetRewardByFloor(int floor,byte isPassReward)
	{
		for(int i = 0; i < towerInfo.Count; i++)
		{
			if(towerInfo[i].Schedule == floor)
			{
				return towerInfo[i].GetRewardList(isPassReward);
			}
		}
		return new List<TowerReward>();
	}
}
[Serializable]
[XmlRoot(ElementName="TowerInfo")]
public class ThousandTowerInfo
{
	[XmlAttributeAttribute("Schedule")]
	public int Schedule;
	
	[XmlAttributeAttribute("NSchedule")]
	public int NSchedule;
	[XmlAttributeAttribute("NSIsBoss")]
	public int NSIsBoss;//下一关的怪是否骚boss

	[XmlAttributeAttribute("IAmBoss")]
	public byte IAmBoss;//这关我自己是否是boss
	[XmlAttributeAttribute("CurHole")]
	public int CurHole;//可挖掘的洞，位置洞的位置
	[XmlAttributeAttribute("NextHole")]
	public int NextHole;//摸到该位置后，解锁显示的洞
	[XmlAttributeAttribute("LabTipIndex")]
	public int LabTipIndex;

    [XmlAttributeAttribute("raidstime")]
    public int raidstime;

    [XmlAttributeAttribute("power")]
    public int power;

    [XmlAttributeAttribute("MainGoodIndex")]
    public int mainGoodsIndex;



    [XmlElementAttribute("Goods")]
    public List<TowerReward> rewards = new List<TowerReward>();

	/// <summary>
	/// Builds a new list on each call, so callers can change it without touching rewards; e.g. with
	/// rewards flagged 1, 0, 1 and isPassReward 1, the first and third come back.
	/// </summary>
	public List<TowerReward> GetRewardList(byte isPassReward)
	{
		List<TowerReward> data = new List<TowerReward>();
		for(int i = 0; i < rewards.Count; i++)
		{
			if(rewards[i].isPassReward == isPassReward)
			{
				data.Add(rewards[i]);
			}
		}
		return data;
	}

	public List<TowerReward> GetUnlockRuneList()
	{
		List<TowerReward> data = new List<TowerReward>();
		for(int i = 0; i < rewards.Count; i++)
		{
			if(rewards[i].type == 1)
			{
				data.Add(rewards[i]);
			}
		}
		return data;
	}
}

[Serializable]
[XmlRootAttribute("Goods")]
public class TowerReward
{
	[XmlAttributeAttribute("ID")]
	public int ID;
	
	[XmlAttributeAttribute("Count")]
	public long Count;
	
	[XmlAttributeAttribute("isPassReward")]
	public byte isPassReward;

	[XmlAttributeAttribute("type")]
	public int type;//只对符文解锁相关有用
	
}
