/*
 * Decodes a creature's equipment from a BinarySerializer stream and fills in derived fields from
 * goods and data tables. ShenShouServerInfo.SetData reads the header and then lets each
 * SSEquipServer.SetData consume its own record, so the field order must match the stream exactly.
 * SSEquipServer.SetData calls SetBaseInfo right after its five header fields and before the
 * property pairs, so slot, quality, exp and score come from the freshly read baseIndex and
 * intensifyLevel.
 */
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

public class ShenShouServerInfo
{
	public uint dogzID;
	public int isUse;
	public int isOpen;
	public int EquipNum;
	public bool NeedShowRed;
	public Dictionary<int,SSEquipServer> dicEquip= new Dictionary<int, SSEquipServer>();
	/// <summary>
	/// Resets NeedShowRed, then leaves it false when isUse or isOpen equals 1. Otherwise it checks
	/// slots 1 to 5, skipping filled slots and slots with no quality rule for this dogzID, and sets
	/// it true at the first empty slot where the main player's HaveSSEquipToUse returns true for
	/// that rule's limit; e.g. slot 2 filled and slot 3 empty with a usable item gives true without
	/// checking slots 4 and 5.
	/// </summary>
	public void CheckRed()
	{
		NeedShowRed = false;
		if(isUse == 1 || isOpen == 1)
			return;
		for(int i = 1 ; i<=5 ; i++)
		{
			if(dicEquip.ContainsKey(i))
				continue;
			var q = UnitySingleton<DataManager>.Instance.GetSSCanEqQuality((int)dogzID,i);
			if(q == null) 
				continue;
			if(UnitySingleton<PlayerManager>.Instance.MainPlayer.HaveSSEquipToUse(i,q.limit))
			{
				NeedShowRed = true;
				return;
			}
		}
	}
	public SSEquipServer GetEquipByPos(int pos)
	{
		if(dicEquip.ContainsKey(pos))
			return dicEquip[pos];
		return null;
	}
	public void RemoveEquipByPos(int pos)
	{
		if(dicEquip.ContainsKey(pos))
			dicEquip.Remove(pos);
	}
	public void SetData(BinarySerializer bin)
	{
		dogzID = bin.ReadUInt();
		isUse = bin.ReadInt();
		isOpen = bin.ReadInt();
		EquipNum = (int)bin.ReadUInt();
		for(int i =0 ; i<EquipNum ; i++)
		{
			SSEquipServer sse = new SSEquipServer();
			sse.SetData(bin);
			// Pieces read here get the owner's id and _isEquip 1, so IsEquip is true for them; a
			// later piece reporting the same slot overwrites the earlier one, so dicEquip can hold
			// fewer entries than EquipNum.
			sse.SSID = dogzID;
			sse._isEquip =1;
			dicEquip[sse.EquipPos] = sse;
		}
	}
}

public class SSEquipServer
{
	public uint EquipID;
	public uint baseIndex;
	public uint intensifyLevel;
	public uint intensifyExp;
	public int equipProNum;
	public int EquipPos;
	public uint FJExp;
	public int EqType;
    public bool IsCanEquip;
	public int EquipGrade;
    public int Quality;
	public int StarLv;
	public int _isEquip;
	public uint SSID;
	public int DoubleGemCost = 0;
	public List<PropertyBase> pro = new List<PropertyBase>();
	public	SSEquipServer()
	{
		
	}
	public bool IsEquip
	{
		get
		{
			return _isEquip == 1;
		}
	}
	public void SetData(BinarySerializer bin)
	{
		EquipID = bin.ReadUInt();
		baseIndex = bin.ReadUInt();
		intensifyLevel = bin.ReadUInt();
		intensifyExp = bin.ReadUInt();
		equipProNum = (int)bin.ReadUInt();
		SetBaseInfo();
		for(int i = 0 ; i<equipProNum ; i++)
		{
			PropertyBase p = new PropertyBase();
			p.Type = bin.ReadInt();
			p.Value = bin.ReadInt();
			pro.Add(p);
		}
	}

	public void SetBaseInfo()
	{
		EquipPos = UnitySingleton<GoodsManager>.Instance.GetGoods((int)baseIndex).EquipType;
		if(EquipPos > 0)
			EqType = 2;
		else
			EqType = 1;
		GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods((int)baseIndex);
        IsCanEquip = gd.EquipType > 0;
        Quality = gd.Quality;
		StarLv = gd.StarLv;
		if(intensifyLevel == 0)
		{
			var qh = UnitySingleton<DataManager>.Instance.GetShenShouBaseFJInfo(EqType,Quality);
			if(qh!=null)
			{
				FJExp = (uint)qh.exp;
			    DoubleGemCost = qh.diamonds;
			}
			else
				UnityEngine.Debug.LogError("策划又错了 Etype"+EqType+" quality "+Quality);
		}
		else
		{
			FJExp = UnitySingleton<DataManager>.Instance.GetShenShouFJExp((int)intensifyLevel);
			DoubleGemCost = 0;
		}
        int xs = UnitySingleton<DataManager>.Instance.GetQHGradeByLv(EquipPos,(int)intensifyLevel);
        EquipGrade = gd.BaseScore + gd.StarScore + xs;
	}
}
