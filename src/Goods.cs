/*
 * Holds one item instance for the client: _SetBaseInfo reads its fields from a BinarySerializer in
 * a fixed order, looks up the item's static GoodsData by name, and rebuilds the Addons dictionary,
 * the addon sub-lists, scores and fight power from that stream. GetData writes the fields back in
 * the same order. Most query methods read Addons through GetAddValue or ask the GoodsManager
 * singleton about OrgName. The state checks (donation, sale, auction, found) combine addon values
 * with RecastList, so they only give meaningful answers after a stream load.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System;

public class Goods : IObjectData
{
	public uint						ID;
	public int						GraphicsID;
	public int						GoodIndex;					// 静态索引
	public string       OrgName = string.Empty;
	protected int						m_lMapID;
	protected int						m_lRegionID;
	public float					m_fPosX;
	public float					m_fPosZ;
	protected float					m_lDir;						// 方向
	protected int						m_nPos;                    // 装备位置//物体在格子中数量
	protected float					m_fSpeed = 6000;			// 移动速度
	protected short					m_wState;					// 状态、站立等
	protected short					m_wAction;                 // 动作、移动等
	protected uint					m_dwBasePropertiesIndex;	// 基础属性，血量、蓝、攻防等
	protected int					m_dwAmount = 0;			    // 物品数量
  private int addNum = 0;                                     // 附加属性个数
  private int packegpos = 0;                                  // 背包位置
  public int              InlayStoneType;                     // 镶嵌宝石类型
  /// <summary>
  /// Keyed by addon type, with at most one entry per type; _SetBaseInfo rebuilds it and reports a
  /// duplicate type in the stream as a decode error instead of overwriting.
  /// </summary>
  public System.Collections.Generic.Dictionary<EGOODS_ADDON_PRO, PropertyBase> Addons = new System.Collections.Generic.Dictionary<EGOODS_ADDON_PRO, PropertyBase>();
  /// <summary>
  /// Total fight power summed during _SetBaseInfo and rounded up there; GetGoodsFightPower returns
  /// it truncated to int.
  /// </summary>
  private float fPower = 0;
	public uint GoodsCDTime;
	public uint GoodsCDType;
	/// <summary>
	/// These three lists hold the same PropertyBase objects that are stored in Addons, split by
	/// type range during _SetBaseInfo.
	/// </summary>
	public List<PropertyBase> JueBanProList = new List<PropertyBase>();
	public List<PropertyBase> LegendProList = new List<PropertyBase>();
	public List<PropertyBase> RecastList = new List<PropertyBase>();
	private float FPowerRefine = 0;
	private int JuebanScroe = 0;
	private int LegendScroe = 0;
	private int BasePropertyScroe = 0;
	public int BaseScore = 0;
	public int TotalScore = 0;
	private ulong m_creaetid = 0;
	public byte GoodsOcc = 0;
	public GOODS_TYPE GoodsType;
	private EQUIP_POS equip_pos;
	public bool CanSell = false;
	public int mPrice = 0;


  public ObjectType Type
  {
    get; set;
  }
	public string DisName
	{
		get; set;
	}
	public int DataIndex
  {
    get { return GoodIndex; }
  }
	public float Speed
	{
		get { return m_fSpeed; }
		set { m_fSpeed = value; }
	}
	public short State
	{
		get { return m_wState; }
		set { m_wState = value; }
	}
  // 数量
  public int Amount
  {
    get { return m_dwAmount; }
    set { m_dwAmount = value; }
  }

	public int GetAddNum()
	{
		return addNum;
	}
public int PackegPos
  {
    get { return packegpos; }
    set { packegpos = value; }
  }
  public PropertyBase GetAddon(EGOODS_ADDON_PRO type)
  {
    if (Addons.ContainsKey(type))
    {
      return Addons[type];
    }
    return null;
  }

  // 读取物品属性，返回0表示属性不存在
  public int GetAddValue(EGOODS_ADDON_PRO type)
  {
    if (Addons.ContainsKey(type))
    {
      return Addons[type].Value;
    }
    return 0;
  }

  public int GetPeiShiTunShiExpNoDob()
  {
    return GetAddValue(EGOODS_ADDON_PRO.EGAP_ORNAMENT_ALLEXP) + GetPeiShiExp();
  }
  public int GetPeiShiTunShiExpYesDob()
  {
    // The ornament's own experience counts twice only when GetPeiShiExpCanAdd returns 0; for
    // example, exp 100 with CanAdd 0 gives 200, and CanAdd 1 gives 100.
    int DoPeiShiExp = GetPeiShiExpCanAdd() != 0 ? GetPeiShiExp():GetPeiShiExp() * 2;
    return GetAddValue(EGOODS_ADDON_PRO.EGAP_ORNAMENT_ALLEXP) + DoPeiShiExp;
  }
  /// <summary>
  /// 镶嵌孔可镶嵌最高等级宝石
  /// </summary>
  public int GetMaxInlayLV()
  {
    // The inlay addon types are read as consecutive enum values from EGAP_INLAY_GOODS1, each value
    // being the goods index of the stone in that hole. At most min(5, hole count) holes are
    // checked, and the method returns 0 when every hole is empty.
    int HoleNum = GetAddValue(EGOODS_ADDON_PRO.EGAP_INLAY_HOLE);
    int GoodsIndex = (int)EGOODS_ADDON_PRO.EGAP_INLAY_GOODS1;
    int GoodsLv = 0;                //镶嵌物品等级
    for (int i = 0; i < 5; i++)
    {
      if (i >= HoleNum)
        break;
      int holeGoodIndex = GetAddValue((EGOODS_ADDON_PRO)(GoodsIndex+i));
      if (0 < holeGoodIndex)
      {
        int Level = UnitySingleton<GoodsManager>.Instance.GetGoodsLevel(holeGoodIndex); //物品等级
        if (Level > GoodsLv)
        {
          GoodsLv = Level;
        }
      }
    }
    return GoodsLv;
  }
  // 若设置值小于0，则设为0
  public void SetAddValue(EGOODS_ADDON_PRO type, int _value)
  {
    // Only types already in Addons are updated; a type that is absent is ignored rather than
    // added.
    if (Addons.ContainsKey(type))
    {
      if (_value >= 0)
      {
        Addons[type].Value = _value;
      }
      else
      {
        Addons[type].Value = 0;
      }
    }
  }

  public string GetAddonName(EGOODS_ADDON_PRO type)
  {
    string name = string.Empty;

    return name;
  }
	public ulong m_CreateID
	{
		get{ return m_creaetid;}
	}
	/// <summary>
	/// pos is passed through so that a value of 2 can refresh the main player's equipment effect
	/// after the load; SetBaseInfo uses pos 0 and never triggers that refresh.
	/// </summary>
	public  void GoodsUpdate(BinarySerializer bin,int pos)
  {

    _SetBaseInfo(bin,pos);

	}
	public void SetBaseInfo(BinarySerializer bin)
  {
    _SetBaseInfo(bin);

  }
	/// <summary>
	/// Sets identity from the static table without reading a stream, so Addons, scores and power
	/// keep whatever they held before.
	/// </summary>
	public void SetMyBaseGoods(uint ID,int index)
	{
		Type = ObjectType.NTYPE_GOODS;
		this.ID = ID;
		GoodsData goodsdata = UnitySingleton<GoodsManager>.Instance.GetGoods(index);
		if (goodsdata != null)
		{
			OrgName = goodsdata.GoodsName;
			GoodIndex = goodsdata.GoodIndex;
			DisName = goodsdata.GetName();
			InlayStoneType = goodsdata.StoneType;
		}
		else
		{
			DisName = string.Empty;
		}
	}

	private void _SetBaseInfo(BinarySerializer bin,int pos = 0)
  {
    // The read order here has to match the write order in GetData; a shifted field would misread
    // every field after it.
    Type = (ObjectType)bin.ReadInt();
    ID = bin.ReadUInt();
    GraphicsID = bin.ReadInt();
    OrgName = bin.ReadString();
    // GoodIndex is reset first so that an OrgName with no template leaves it at 0 instead of
    // keeping the previous item's index.
    GoodIndex = 0;
    GoodsData goodsdata = UnitySingleton<GoodsManager>.Instance.GetGoods(OrgName);
    if (goodsdata != null)
    {
      GoodIndex = goodsdata.GoodIndex;
      DisName = goodsdata.GetName();
      InlayStoneType = goodsdata.StoneType;
    }
    else
    {
      DisName = string.Empty;
    }
    m_lMapID = bin.ReadInt();
    m_lRegionID = bin.ReadInt();
    m_fPosX = bin.ReadFloat();
    m_fPosZ = bin.ReadFloat();

    m_lDir = bin.ReadFloat();

    m_nPos = bin.ReadInt();
    m_fSpeed = bin.ReadFloat();

    m_wState = bin.ReadShort();
    m_wAction = bin.ReadShort();
    m_dwBasePropertiesIndex = bin.ReadUInt();
    m_dwAmount = bin.ReadInt();
    m_creaetid = bin.ReadULong();

    // addNum is the count of type/value int pairs that follow in the stream.
    addNum = bin.ReadInt();
    Addons.Clear();
	    fPower = 0f;
	    FPowerRefine = 0f;
	    GoodsOcc = 0;
	    if(goodsdata != null)
	    {
		    GoodsOcc = goodsdata.OccLimit;
				
		    GoodsType = goodsdata.Type;

		    if(GoodsType == GOODS_TYPE.GT_EQUIPMENT)
		    {
			    equip_pos = goodsdata.EquipPos;
		    }
				
	    }
	    // When the template gives no occupation limit, or no template exists, the main player's
	    // occupation is used, so power is scored for the current character.
	    if(GoodsOcc == 0 && UnitySingleton<PlayerManager>.Instance.MainPlayer !=null)
	    {
		    GoodsOcc = UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation;
	    }
	    int Occ = Occupation.GetOccupationType(GoodsOcc);
	    JueBanProList.Clear();
	    LegendProList.Clear();
	    RecastList.Clear();
	    float JuhebanScroe = 0;
	    float Legendscroe = 0;
	    float BaseScroe = 0;
	    JuebanScroe = 0;
	    LegendScroe = 0;
	    for (int i = 0; i < addNum; i++)
    {
      PropertyBase _p = new PropertyBase();
      EGOODS_ADDON_PRO type = (EGOODS_ADDON_PRO)bin.ReadInt();
      _p.Type = (int)type;
      _p.Value = bin.ReadInt();
      // When a type appears twice, the first pair is kept and the later one is dropped, and it
      // also adds nothing to the lists, scores or power.
      if (Addons.ContainsKey(type))
      {
        if (LOG.LogError)
        {
          Debug.LogError("物品附加属性解码错误 :" + type);
        }
      }
      else
      {
        Addons.Add(type, _p);
          // All range bounds are exclusive; for example, 6300 itself goes to no list. A type can
          // fall into more than one of the checks below.
          if ((int)type > 6300 && (int)type < 6350)
          {
	          JuhebanScroe += UnitySingleton<DataManager>.Instance.GetPropertyScore((int)type, _p.Value);
	          JueBanProList.Add(_p);
          }
	      if ((int)type > 2200 && (int)type < 2300)
	      {
		      Legendscroe += UnitySingleton<DataManager>.Instance.GetPropertyScore((int)type, _p.Value);
		      LegendProList.Add(_p);
	      }
	      if ((int)type > 2800 && (int)type < 2850)
	      {
		      Legendscroe += UnitySingleton<DataManager>.Instance.GetPropertyScore((int)type, _p.Value);
		      LegendProList.Add(_p);
	      }
	      if ((int)type > 6150 && (int)type < 6200)
	      {
		      RecastList.Add(_p);
	      }
	      if((int)type > 2000 && (int)type < 2020)
	      {
		      BaseScroe += UnitySingleton<DataManager>.Instance.GetPropertyScore((int)type, _p.Value);
	      }
	      // Without a template, the addon is still stored and range-scored but contributes no
	      // fight power.
	      if (goodsdata == null)
	      {
		      continue;
	      }
	      // _p is already stored in Addons, and SetAddValue assigning through the indexer compiles
	      // only because PropertyBase is a class, so the template value replaces the streamed
	      // value in Addons too.
	      if(_p.Type == 2514)
	      {
		      _p.Value = goodsdata.GetAddValue(EGOODS_ADDON_PRO.EGAP_PET_EXP);
	      }
	      if (_p.Type == 2515)
	      {
		      _p.Value = goodsdata.GetAddValue(EGOODS_ADDON_PRO.EGAP_PET_ESSE);
	      }
	      var power = MySingleton<Helper>.Instance.GetFightPower(Occ, _p.Type, _p.Value);
	      // Types 590 through 694 inclusive also add to FPowerRefine, which GetRefinePower
	      // returns; they are counted in fPower as well.
	      if (_p.Type >= 590 && _p.Type <=694)
	      {
		      FPowerRefine += power;
	      }
	      fPower += power;
      }
    }

	// Without a template, the method returns here: CanSell, price, cooldown, BaseScore and
	// TotalScore keep their earlier values, and fPower stays unrounded.
	if (goodsdata == null)
	{
		return;
	}
	CanSell = goodsdata.CanBeSale;
	mPrice = goodsdata.Price;
	GoodsCDTime = (uint)goodsdata.GetAddValue(EGOODS_ADDON_PRO.EGAP_COOLDOWN);
	GoodsCDType = (uint)goodsdata.CoolDownType;
	JuebanScroe = (int)JuhebanScroe;
	LegendScroe = (int)Legendscroe;
	BasePropertyScroe = (int)BaseScroe;
	BaseScore = JuebanScroe + LegendScroe + goodsdata.BaseScore + goodsdata.StarScore;
	// For an ornament the legend score is added a second time in place of the base-property score;
	// for example, jueban 10, legend 20 and template 30 give BaseScore 60, so TotalScore is 80 for
	// an ornament, or 60 plus the base-property score otherwise.
	TotalScore = goodsdata.Type != GOODS_TYPE.GT_ORNAMENT ? BaseScore + BasePropertyScroe : (BaseScore + LegendScroe);
	if (goodsdata != null && goodsdata.Type == GOODS_TYPE.GT_EQUIPMENT)
	{
		fPower += goodsdata.GetGoodsFightPower(GoodsOcc);
	}
	if (goodsdata != null && goodsdata.EquipPos == EQUIP_POS.EPOS_WINGS)
	{
		var figthmax = GetAddValue(EGOODS_ADDON_PRO.EGAP_WING_HP);
		var rate = GetAddValue(EGOODS_ADDON_PRO.EGAP_WING_RAISERATE);
		// Wings replace both scores with this formula; for example, HP 5000 and rate 500 give 5000
		// + (int)(0.05*7447*20) = 12447, and 12447/10 = 1244.
		var score = figthmax + (int)(rate / 10000f * 7447 * 20);
		BaseScore = TotalScore = score/10;
	}
	fPower += GetInalyPower();
	fPower += GetForgingPower();
	// Inlay and forging power are added after the addon loop, and the whole sum is rounded up, so
	// 10.2 becomes 11.
	fPower = Mathf.CeilToInt(fPower);

	if (goodsdata != null && pos == 2 && goodsdata.Type != GOODS_TYPE.GT_ORNAMENT)
	{
		UnitySingleton<PlayerManager>.Instance.MainPlayer.SetUpdateEquipEffect();
	}
      goodsdata = null;
  }

  public bool CanAuotoSell
	{
        get
        {
			// Auto-sell requires a sellable equipment item of quality 3 or lower that is not an
			// earring, necklace, wing or fly slot item; the two fixed GoodIndex values qualify
			// whatever their other fields hold.
			if (CanSell && GetQuality() <= 3 && GoodsType == GOODS_TYPE.GT_EQUIPMENT
		    && equip_pos != EQUIP_POS.EPOS_EARRING1 && equip_pos != EQUIP_POS.EPOS_EARRING2  && equip_pos != EQUIP_POS.EPOS_NECKLACE  && equip_pos != EQUIP_POS.EPOS_WINGS && equip_pos != EQUIP_POS.EPOS_FLY)
				{
					return true;
			    }
			    if(GoodIndex == 100000 || GoodIndex == 100005)
			    {
				    return true;
			    }
				return false;
        }
	}
	public bool GoodsIsEffective
	{
		get
		{
			int EndTime = GetAddValue(EGOODS_ADDON_PRO.EGAP_ACTUAL_TIMEOUT);
			// A timeout value of 0 means the item never expires; otherwise it stays effective
			// while the end time is later than the server time in seconds.
			if(EndTime == 0)
			{
				return true;
			}
			return EndTime> Global.ServerTimeForSecond;
		}
	}
	// 物品品质
	public int GetQuality()
	{
		return UnitySingleton<GoodsManager>.Instance.GetGoodsQuality(OrgName);
	}
	// 物品星级
	public int GetStarLv()
	{
		return UnitySingleton<GoodsManager>.Instance.GetGoodsStarLv(OrgName);
	}
	// 物品装备类型
	public int GetEquipType()
	{
		return UnitySingleton<GoodsManager>.Instance.GetGoodsEquipType(OrgName);
	}
	
	// 物品等级
	public int GetLimitLvl()
	{
		return UnitySingleton<GoodsManager>.Instance.GetGoodsLevel(OrgName);
	}
	// 物品阶别
	public int GetStepLV()
	{
		return UnitySingleton<GoodsManager>.Instance.GetGoodsStepLv(OrgName);
	}
	// 佩饰经验
	public int GetPeiShiExp()
	{

    return UnitySingleton<GoodsManager>.Instance.GetGoodsPeiShiExp(OrgName); ;
	}
  // 佩饰经验
  public int GetPeiShiExpConst()
  {
    return UnitySingleton<GoodsManager>.Instance.GetGoodsPeiShiExpConst(OrgName); ;
  }
  // 佩饰经验是否可累加
  public int GetPeiShiExpCanAdd()
  {

    return UnitySingleton<GoodsManager>.Instance.GetGoodsPeiShiExpCanAdd(OrgName);
  }
  // 佩饰部位
  public EQUIP_PeiShiPOS GetPeiShiPos()
  {

    return UnitySingleton<GoodsManager>.Instance.GetGoodsPeiShiPos(OrgName);
  }
  // 物品是否能培养
  public int GetPeiShiExpCanUp()
  {
    return UnitySingleton<GoodsManager>.Instance.GetGoodsPeiShiCanUP(OrgName);
  }
	/// <summary>
	/// Mirrors the field order of _SetBaseInfo, writing the name as a byte length followed by the
	/// bytes, and writing Addons.Count in the position where the count is read back.
	/// </summary>
	public byte[] GetData()
	{
		byte[] _bytes;
		using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
		{
			SerializeWriter writer = new SerializeWriter(stream);
			writer.Write((int)Type);
			writer.Write(ID);
			writer.Write(GraphicsID);
			_bytes = CONST.MyEncoding.GetBytes(OrgName);
			writer.Write(_bytes.Length);
			writer.Write(_bytes);
			writer.Write(m_lMapID);
			writer.Write(m_lRegionID);
			writer.Write(m_fPosX);
			writer.Write(m_fPosZ);
			writer.Write(m_lDir);
			writer.Write(m_nPos);
			writer.Write(m_fSpeed);
			writer.Write(m_wState);
			writer.Write(m_wAction);
			writer.Write(m_dwBasePropertiesIndex);
			writer.Write(m_dwAmount);
			writer.Write(m_creaetid);
			writer.Write(Addons.Count);
			// The addon pairs come out in the dictionary's enumeration order, not in the stream
			// order they were read in.
			foreach (PropertyBase p in Addons.Values)
			{
				writer.Write(p.Type);
				writer.Write(p.Value);
			}
			_bytes = writer.bytes;
			writer.Clear();
			writer = null;
		}
		return _bytes;
	}
	public float GetGoodsPowerByType(GoodsPowerType type)
	{
		var Type = type;
		switch (Type)
		{
			case GoodsPowerType.Power_Upgrade:
				return GetUpgradePower();
			case GoodsPowerType.Power_Inlay:
				return GetInalyPower();
			case GoodsPowerType.Power_Enchant:
				return GetEnchantPower();
			case GoodsPowerType.Power_Forging:
				return GetForgingPower();
			case GoodsPowerType.Power_Refine:
				return GetRefinePower();
		}

		return 0f;
	}
	public float GetUpgradePower()
	{
		var power = 0f;
		var start = 2000;
		var end = 2020;
		// The bounds are inclusive at both ends, 2000 through 2020, whereas the base score in
		// _SetBaseInfo counts only 2001 through 2019.
		for(var i= start;i<= end;i++)
		{
			power += MySingleton<Helper>.Instance.GetFightPower(Occupation.GetOccupationType(GoodsOcc), i, GetAddValue((EGOODS_ADDON_PRO)i));
		}
		return power;
	}
	public float GetInalyPower()
	{
		var power = 0f;
		var indextstar = (int)EGOODS_ADDON_PRO.EGAP_INLAY_GOODS1;
		// Unlike GetMaxInlayLV, this checks six consecutive inlay slots whatever the hole count,
		// and each stone is scored through its template for the item's occupation.
		for(var i =0;i<6;i++)
		{
			var property = GetAddon((EGOODS_ADDON_PRO)(indextstar + i));
			if(property!=null&&property.Value!=0)
			{
				
				var InlayGoods = UnitySingleton<GoodsManager>.Instance.GetGoods(property.Value);
				if(InlayGoods!= null)
				{
					power += InlayGoods.GetGoodsFightPower(GoodsOcc);
				}
				
			}
		}
		return power;
	}
	
	public bool _HasInaly
	{
		get
		{
			return HasInaly();
		}
	}
	private bool HasInaly()
	{
		var indextstar = (int)EGOODS_ADDON_PRO.EGAP_INLAY_GOODS1;
		for (var i = 0; i < 6; i++)
		{
			var property = GetAddon((EGOODS_ADDON_PRO)(indextstar + i));
			// Any inlay addon that is present with a non-zero value counts; an empty hole (0) does
			// not.
			if (property != null&&property.Value != 0)
			{
				return true;
			}
		}
		return false;
	}
	public float GetEnchantPower()
	{
		var power = 0f;
		var start = (int) EGOODS_ADDON_PRO.EGAP_TREASURE_BP_ADD;
		var end = (int) EGOODS_ADDON_PRO.EGAP_TREASURE_MGAPR_ADD;
		// Walks every enum value from EGAP_TREASURE_BP_ADD through EGAP_TREASURE_MGAPR_ADD
		// inclusive; a missing addon is passed as value 0.
		for(var i= start;i<= end;i++)
		{
			power += MySingleton<Helper>.Instance.GetFightPower(Occupation.GetOccupationType(GoodsOcc), i, GetAddValue((EGOODS_ADDON_PRO)i));
		}
		return power;
	}
	public float GetRefinePower()
	{
		return FPowerRefine;
	}

	public float GetForgingPower()
	{
		var power = 0f;
		var Occ = Occupation.GetOccupationType(GoodsOcc);
		var start = (int) EGOODS_ADDON_PRO.EGAP_FORGING_BASEATTR1;
		var end = (int) EGOODS_ADDON_PRO.EGAP_FORGING_BASEATTR_END;
		// The range is half-open, so EGAP_FORGING_BASEATTR_END itself is excluded; only addons
		// that are present are scored, and the extra true argument is passed to GetFightPower.
		for(var i= start;i< end;i++)
		{
			var p = GetAddon((EGOODS_ADDON_PRO)(i));
			if(p!= null)
			{
				power += MySingleton<Helper>.Instance.GetFightPower(Occ, p.Type, p.Value,true);
			}
		}
		return power;
	}
	public int GetGoodsBaseFightPower()
	{
		var goods = UnitySingleton<GoodsManager>.Instance.GetGoods(OrgName);
		if (goods == null)
			return 0;
		// Occupation 0 is passed, so this is the template's power, not the occupation-specific
		// value held in fPower.
		return goods.GetGoodsFightPower(0);
	}
		public int GetGoodsFightPower()
		{
			return (int)fPower;
		}
	public bool HaveInheritProperty()
	{
			
			if(GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL)>0)
			{
				return true;
			}
			if(GetAddValue(EGOODS_ADDON_PRO.EGAP_SUITID)>0)
			{
				return true;
			}
		if (RecastList.Count > 0)
		{
			return true;
		}
		var indextstar = (int)EGOODS_ADDON_PRO.EGAP_INLAY_GOODS1;
		// Only the first five inlay slots are checked here, whereas HasInaly checks six.
		for (var i = 0; i < 5; i++)
		{
			if (GetAddValue((EGOODS_ADDON_PRO)(indextstar + i)) > 0)
			{
				return (true);
			}
		}
		return false;
	}
	

	public bool GetbForging()
	{
        List<PropertyBase> ins = new List<PropertyBase>();
        var start = (int)EGOODS_ADDON_PRO.EGAP_FORGING_BASEATTR1;
        var end = (int)EGOODS_ADDON_PRO.EGAP_FORGING_BASEATTR_END;
        for (var i = start; i < end; i++)
        {
            var p = GetAddon((EGOODS_ADDON_PRO)(i));
            if (p != null)
            {
                ins.Add(p);
            }
        }
        return ins.Count > 0;
    }

	public int GetInlayHoleNum()
	{
		var Num = 0;
		var goods = UnitySingleton<GoodsManager>.Instance.GetGoods(OrgName);
		if (goods == null)
			return Num;
		// Hole positions 1 to 6 are checked one by one: type 1 opens by the template step level,
		// type 2 by the current VIP level, and type 3 by star and step levels together. A position
		// with no hole data is not counted.
		for(var i=1;i<= 6;i++)
		{
			var hole = UnitySingleton<DataManager>.Instance.GetInlayHoleByPos(i);
			if (hole == null)
				continue;
			if (hole.openType == 1 && goods.StepLv >= hole.Value )
			{
				Num++;
				continue;
			}
			if(hole.openType ==2 && MyVip.vipLV >=hole.Value)
			{
				Num++;
				continue;
			}
			if(hole.openType == 3 && goods.StarLv >= hole.Value && goods.StepLv >= hole.StepLv)
			{
				Num++;
				continue;
			}
		}
		return Num;
	}

	
	/// <summary>
	/// The value -1 marks the donor value as not yet computed; once DonorValue reads it, the result
	/// is kept, and a later _SetBaseInfo does not reset it.
	/// </summary>
	private int donorValue = -1;
	/// <summary>
	/// Indexed by the template step level; the entries for steps 0 to 3 are 0, and GetDonorValue
	/// already rejects any step below 4.
	/// </summary>
	private static readonly int[] StepValue = new int[] {0,0,0,0,640,990,1490,2170,3090,4300,5880,7860,9410,11510,13740,17400};
	public int DonorValue
	{
		get
		{
			if(donorValue == -1)
			{
				donorValue = GetDonorValue();
			}
			return donorValue;
		}
	}
	public bool CanDonor
	{
		get
		{
			// Donation needs an equipment item that is unbound, not upgraded, has no timeout, no
			// inlay and no recast property, and that has a positive donor value.
			return GetGoodsState() == 1&&DonorValue>0;
		}
	}
		private int GetGoodsState()
		{
			if (GoodsType != GOODS_TYPE.GT_EQUIPMENT)
			{
				return 0;
			}
			if (GetAddValue(EGOODS_ADDON_PRO.EGAP_BIND_STATE) != 0
			    || GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL) > 0
			    || GetAddValue(EGOODS_ADDON_PRO.EGAP_ACTUAL_TIMEOUT) > 0||HasInaly()||RecastList.Count>0)
			{
				return 0;
			}
			return 1;
		}
		public int GetGoodsCanSellState()
		{
			// The same as the donor state, except that bind state and timeout are not checked and
			// CanAuotoSell must hold.
			if (GoodsType != GOODS_TYPE.GT_EQUIPMENT||!CanAuotoSell)
			{
				return 0;
			}
			if (GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL) > 0
				||HasInaly()||RecastList.Count>0)
			{
				return 0;
			}
			return 1;
		}
		public int GetGoodsEquFoundState()
		{
			if (GoodsType != GOODS_TYPE.GT_EQUIPMENT)
			{
				return 0;
			}
			if (GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL) > 0
				||HasInaly()||RecastList.Count>0||GetAddValue(EGOODS_ADDON_PRO.EGAP_SUITID)>0||GetQuality() == 7)
			{
				return 0;
			}
			return 1;
		}
		//1可以 0不可以 检测附加属性状态
		public int GetAuctionState()
		{
			if (GoodsType == GOODS_TYPE.GT_EQUIPMENT)
			{
				if (GetAddValue(EGOODS_ADDON_PRO.EGAP_BIND_STATE) != 0
				    || GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL) > 0
				    || GetAddValue(EGOODS_ADDON_PRO.EGAP_ACTUAL_TIMEOUT) > 0||HasInaly()||RecastList.Count>0
				    ||GetAddValue(EGOODS_ADDON_PRO.EGAP_SUITID)>0 ||
				    (GetQuality()<4&&GetEquipType()!= 5
				    && GetEquipType()!= 9
				    && GetEquipType()!= 10
				    && GetEquipType()!= 11))
				{
					return 0;
				}
				return 1;
			}
			
			if (GoodsType == GOODS_TYPE.GT_ORNAMENT)
			{
				if(GetAddValue(EGOODS_ADDON_PRO.EGAP_BIND_STATE) != 0|| GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL) > 0)
				{
					// A bound or upgraded ornament whose experience can accumulate may go to
					// auction only at step level 1; any other ornament is allowed.
					if(GetPeiShiExpCanAdd() == 1)
					{
						return GetStepLV() == 1?1:0;
					}
					else
					{
						return 1;
					}
				}
				else
				{
					return 1;
				}
			}
			// Items that are neither equipment nor ornament are refused only when they are bound
			// or are quest items.
			if (GetAddValue(EGOODS_ADDON_PRO.EGAP_BIND_STATE) != 0 || GoodsType == GOODS_TYPE.GT_QUEST)
				return 0;

			return 1;
		}
	  // 捐赠值
	  private int GetDonorValue()
			{
				if (GoodsType != GOODS_TYPE.GT_EQUIPMENT)
				{
					return 0;
				}
				var goods= UnitySingleton<GoodsManager>.Instance.GetGoods(OrgName);
				// Needs quality 4 or higher, step level 4 or higher, and at least one star unless
				// the equip type is 5, 9 or 10.
				if (goods.Quality < 4 || goods.StepLv < 4 || (goods.StarLv < 1 && goods.EquipType != 5 && goods.EquipType != 9 && goods.EquipType != 10))
				{
					return 0;
				}
				if (goods.StepLv >= 0 && goods.StepLv <  StepValue.Length)
				{
					float ratevalue = 1;
					if (goods.Quality == 4)
					{
						ratevalue = 1;
					}
					else if (goods.Quality == 5)
					{
						ratevalue = 5.657f;
					}
					else if (goods.Quality == 6)
					{
						ratevalue = 11.352f;
					}
					else
					{
						return 0;
					}
				
					// The int cast applies before the division, so the result is truncated to a
					// multiple of 10; for example, quality 5 at step 4 gives 5.657*640 = 3620.48,
					// which becomes 3620, and quality 6 at step 5 gives 11238.48, which becomes
					// 11230.
					return (int)(ratevalue*StepValue[goods.StepLv])/10*10;
				}
				return 0;
			}
}
