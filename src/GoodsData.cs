/*
 * Defines the XML-mapped table records for goods (items), for per-level star activation, and for
 * guides. XmlSerializer fills GoodsData from the attributes and child elements of a GoodAttr
 * element. Its helpers then combine those fields with the main player's state from PlayerManager
 * and with localized strings from DataManager to build names, descriptions, suit labels, fight
 * power and equip checks. The two keyed dictionaries are never read from XML and start null, so
 * they must be assigned before GetAddValue, GetAddon or GetEnchantAddon run. GoodsStar and
 * GuideSet are ScriptableObject roots that hold lists of ActivateInfoList and GuideData rows.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

//////////////////////////////////////////////////
//道具数据
//////////////////////////////////////////////////
[Serializable]
[XmlRoot("GoodAttr")]
public class GoodsData
{
    //不需要序列化的公共字段
    [XmlIgnore]
    public Dictionary<EGOODS_ADDON_PRO, PropertyBase> additionIndex = null;

    /// <summary>
    /// Like additionIndex, this is excluded from XML and stays null until some other code assigns
    /// it; GetEnchantAddon calls ContainsKey on it directly.
    /// </summary>
    [XmlIgnore]
    public Dictionary<EGOODS_ADDON_PRO, EnchantInfo> enchantAddIndex = null;

    #region 表声明
    /// <summary>
    /// The string in each XmlAttribute is the name the data file must use, and it often differs
    /// from the field name (GoodsName is read from "OrigName"). A field can be renamed without
    /// breaking loading, but changing the attribute string breaks it.
    /// </summary>
    [XmlAttribute("OrigName")           ]       public string            GoodsName                   ;//道具名称
    [XmlAttribute("MaxZJLV")            ]       public int               MaxZJLV                     ;
    [XmlAttribute("Index")              ]       public int               GoodIndex                   ;//道具ID
	[XmlAttribute("EquipNameLanid")		]       public int               equipLanID                  ;//名称颜色用到
	[XmlAttribute("RebuyGIndex")        ]		public int				 RebuyGIndex				 ;//ReBuyGoodindex				
    /// <summary>
    /// TextName holds a string-table ID, not text; GetName and GetNameWithColor turn it into a
    /// display string through DataManager or MyColor.
    /// </summary>
    [XmlAttribute("TextName__")         ]       public int               TextName                    ;//TextName
    /// <summary>
    /// Raw integer form of the item type; the Type property casts it to and from GOODS_TYPE, and
    /// GetGoodsTypeName switches on that cast.
    /// </summary>
    [XmlAttribute("Type")               ]       public int               G_Type                      ;//type
    [XmlAttribute("IconName")           ]       public string            IconName                    ;//IconName
	[XmlAttribute("GoodsFlagType")		]		public int               GoodsFlagType               ;//物品标志

    [XmlAttribute("ModelidMale")        ]       public int               ModelidMale                 ;//MaleModelID
    /// <summary>
    /// GetModelIDBySex returns this field for female and ModelidMale for male; ModelidFemale is a
    /// separate field that method does not read.
    /// </summary>
    [XmlAttribute("Modelid")            ]       public int               Modelid                     ;//FemaleModelID
	[XmlAttribute("ShowUIModelID")		]		public uint				 ShowUIModelID				 ;//道具展示模型ID
	[XmlAttribute("ShowUIModelTipIndex")		]		public int				 ShowUIModelTipIndex				 ;//道具模型的Icon//TextIndex
	/// <summary>
	/// The initializer survives when the attribute is absent, because XmlSerializer only overwrites
	/// fields whose attributes are present, so a missing scale reads as 1.0 rather than 0.
	/// </summary>
	[XmlAttribute("ShowUIModelScale")	]		public float			 ShowUIModelScale = 1.0f	 ;//道具展示模型缩放
	[XmlAttribute("ShowUIModelPosY")	]		public float			 ShowUIModelPosY			 ;//道具展示模型位置Y
    [XmlAttribute("EquipBuffID")        ]       public int               EquipBuffID                 ;//buffID
    [XmlAttribute("ModelidFemale")      ]       public int               ModelidFemale               ;//DropModelID
    [XmlAttribute("DropModelid")        ]       public int               DropModelid                 ;//MapModelID
	[XmlAttribute("IsFashion")			]		public int				 IsFashion;      //是否显示时装
    [XmlAttribute("Desc__")             ]       public int               DescID                      ;//道具描述
    [XmlAttribute("BaseDesc__")         ]       public int               BaseDescID                  ;//道具描述
    [XmlAttribute("From__")             ]       public int               From                        ;//道具来源
                                                /// <summary>
                                                /// Having no XmlAttribute, this public field is
                                                /// mapped by XmlSerializer as a child element named
                                                /// ShowBind, not as an attribute of GoodAttr.
                                                /// </summary>
                                                public bool              ShowBind                    ;//是否显示绑定信息
    [XmlAttribute("MaxNum")             ]       public ulong             MaxNum                      ;//最大数量
    [XmlAttribute("LinkListStr")        ]       public string            LinkListStr                 ;//道具链接表名
    /// <summary>
    /// Besides its own meaning, DescString uses this as the upper cap on the player level that
    /// feeds the experience coefficient.
    /// </summary>
    [XmlAttribute("Goodlevel")          ]       public int               GoodLevel                   ;//需求等级
    [XmlAttribute("swType")             ]       public int               isSwType                    ;//语音类型
    /// <summary>
    /// When this and DescID are both positive, DescString takes its first branch and formats an
    /// experience amount into the description.
    /// </summary>
    [XmlAttribute("RExp")               ]       public int               RExp                        ;//回复创建角色经验

	/// <summary>
	/// EquipmentCanEquip checks this only when it is positive; zero or negative means no level
	/// requirement.
	/// </summary>
	[XmlAttribute("Levellimit")			]       public int				 LevelLimit					 ;//使用需求等级
	/// <summary>
	/// Read by DescString's second branch, which is reached only when RExp is not positive.
	/// </summary>
	[XmlAttribute("StiExpBaseValue")	]       public int				 SHExp						 ;//回复训练经验
	
    [XmlAttribute("ElderLevel")         ]       public int               ElderLevel                  ;//加速及加经验要求成长果实
	[XmlAttribute("ElderScore")         ]       public int               ElderScore                  ;//充值积分
    /// <summary>
    /// Zero here makes GetOccLook fall back to the main player's occupation, which in turn decides
    /// the fight-power type in GetGoodsFightPower.
    /// </summary>
    [XmlAttribute("Occlimit")           ]       public byte              OccLimit                    ;//使用需求职业(目前看到的表的设计只有职业1 2 3（剑灵 力士 魔道))
    [XmlAttribute("Sexlimit")           ]       public byte              SexLimit                    ;//使用需求性别

    /// <summary>
    /// GetName casts this to EMyColor for coloring, and SetQualitySprite maps the values 2 through
    /// 7 to a sprite; 0 means uncolored.
    /// </summary>
    [XmlAttribute("Quality")            ]       public byte              Quality                     ;//品质
    /// <summary>
    /// DescString's third branch tests split on UIUnrealColor.goodsData, not on this item.
    /// </summary>
    [XmlAttribute("Split")              ]       public int               split                       ;//分类

    [XmlAttribute("StarLv")             ]       public int               StarLv                      ;//升星配置值
    /// <summary>
    /// WingGenerationByStepLv and bCanInlay read this item's StepLv, while DescString reads it from
    /// UIUnrealColor.goodsData.
    /// </summary>
    [XmlAttribute("StepLv")             ]       public int               StepLv                      ;//进阶配置值
	[XmlAttribute("IsAngelArms")		]		public int				 IsAngelArms				 ;//光剑类型   1 45000 2  45001
	//需求条件
	[XmlAttribute("StrenLimit")			]       public int				StrenLimit					 ;//使用需求力量
	[XmlAttribute("IntellLimit")		]       public int				IntellLimit					 ;//使用需求智力
	[XmlAttribute("PhyLimit")			]       public int				PhyLimit					 ;//使用需求体魄
	/// <summary>
	/// The four suit IDs are matched in slot order by GetSuitShowNameWithID and selected by slot
	/// number in GetSuitIDBySuitType.
	/// </summary>
	[XmlAttribute("SuitID1")			]       public int				SuitID1						 ;//套装1
	[XmlAttribute("SuitID2")			]       public int				SuitID2						 ;//套装2
	[XmlAttribute("SuitID3")			]       public int				SuitID3						 ;//套装3
	[XmlAttribute("SuitID4")			]       public int				SuitID4						 ;//套装4	
	[XmlAttribute("AgileLimit")			]       public int				AgileLimit					 ;//使用需求敏捷
	[XmlAttribute("OccStagelimit")		]       public byte				OccStagelimit				 ;//使用需求职业阶段	
	[XmlAttribute("BaseScore")			]		public int				BaseScore					 ;//装备基础打分
	[XmlAttribute("StarScore")			]		public int				StarScore					 ;//星级加分

	[XmlAttribute("PriceType")			]       public int               PriceType                   ;//价格类型
    [XmlAttribute("price")              ]       public int               Price                       ;//售价
    /// <summary>
    /// This and bQuick are byte flags that count as true only when they equal exactly 1, through
    /// GoodsCanQuickUse and CanSetQuick; any other nonzero value reads as false.
    /// </summary>
    [XmlAttribute("GoodsCanQuickUse")   ]       public byte              bQuickUse                   ;//是否可以使用
    [XmlAttribute("CanQuick")           ]       public byte              bQuick                      ;//是否可以主动设置
    /// <summary>
    /// Cast unchecked to EQUIP_POS by EquipPos; GetGoodsPosName only names values 1 to 12.
    /// </summary>
    [XmlAttribute("EquipType")          ]       public byte              EquipType                   ;//装备类型
    /// <summary>
    /// Cast unchecked to EQUIP_PeiShiPOS by OrnamentPos; GetGoodsPeiShiPosName only names values 1
    /// to 6.
    /// </summary>
    [XmlAttribute("OrnamentType")       ]       public byte              OrnamentType                ;//配饰类型(如果在这个范围内则说明这个物品是配饰)
    
    //装备打孔
    [XmlAttribute("OrnamentCanAdd")     ]       public int               OrnamentCanAdd              ;//装备可以打孔(不为0表示可以打孔) 废弃
    [XmlAttribute("OrnamentAddCost")    ]       public int               OrnamentAddCost             ;//打孔花费 废弃
    [XmlAttribute("OrnamentBaseExp")    ]       public int               OrnamentBaseExp             ;//基础经验
    //装备进阶
    [XmlAttribute("StepUpTarget")       ]       public int               StepUpTarget                ;//进阶目标

    //装备洗练条件限制
    [XmlAttribute("CondRoomIndex")      ]       public int               CondRoomIndex               ;//条件限制类型
    [XmlAttribute("CondRoomScore")      ]       public int               CondRoomScore               ;//条件限制分数
    /// <summary>
    /// Starts as string.Empty, so an item whose XML lacks this attribute matches the "==
    /// string.Empty" checks and counts as unconditioned.
    /// </summary>
    [XmlAttribute("CondRoomScript")     ]       public string            CondRoomScript = string.Empty;//lua条件ID
    [XmlAttribute("CondRoomNameIndex")  ]       public int               CondRoomNameIndex           ;//分数LANGID
 
    [XmlAttribute("InlayGold")          ]       public int               InlayCost                   ;//镶嵌花费
    [XmlAttribute("UnInlayGold")        ]       public int               RemoveCost                  ;//拆卸花费
    [XmlAttribute("ComposeType")        ]       public int               ComposeType                 ;//合成类型
    [XmlAttribute("ComposeGold")        ]       public int               ComposeCost                 ;//合成花费
    [XmlAttribute("TransformGold")      ]       public int               TransformCost               ;//变换花费
    //装备升级选项
    [XmlAttribute("UpLevelID")          ]       public int               NextLevelID                 ;//升级道具ID
    [XmlAttribute("UpLevelGold")        ]       public int               UpLevelCost                 ;//升级花费

    //XF
    [XmlAttribute("StoneType")          ]       public int               StoneType                   ;//宠物口粮使用
    [XmlAttribute("SchemeType")         ]       public int               SchemeType                  ;//宠物进阶、升阶使用
    [XmlAttribute("ManuType")           ]       public int               ManuType                    ;//宠物和装备兑换
    [XmlAttribute("XFCost")             ]       public int               XFCost                      ;//消耗元宝

    // 物品的强化 锻造
	[XmlAttribute("StuffLv")			]       public int				StuffLv						 ;//强化锻造等级
	[XmlAttribute("bAwake")				]       public int				bAwake						 ;//觉醒
	[XmlAttribute("fUpLevelRatio")		]       public int               fUpLevelRatio			  	 ;//强化成功率倍率
	[XmlAttribute("fUpPosRatio")		]		public int               fUpPosRatio				 ;//强化补正几率
	/// <summary>
	/// Exposed as the bool CanBeUse, which is true only for the value 1; _CanBeSale below works the
	/// same way through CanBeSale.
	/// </summary>
	[XmlAttribute("CanBeUse")			]       public byte              _CanBeUse                   ;//是否可使用
	[XmlAttribute("bRecast")			]       public byte              bCanRecast                  ;//是否可以洗练

    [XmlAttribute("MaxUpgradeLevel")    ]       public int               MaxUpgradeLevel             ;//可强化到的最大等级 和使用条件搭配使用
    [XmlAttribute("bEnchant")           ]       public byte              bEnchant                    ;//是否可以附魔
    [XmlAttribute("bInherit")           ]       public byte              bInherit                    ;//是否可传承

    [XmlAttribute("Batch")              ]       public int               Batch                       ;//合成人数要求是否为1
    [XmlAttribute("bLorder")            ]       public byte              bLorder                     ;//是否可序章
    [XmlAttribute("BCompose")           ]       public byte              BCompose                    ;//是否可合成
    [XmlAttribute("CanBeSale")          ]       public byte              _CanBeSale                    ;//是否可出售
    [XmlAttribute("BSmelt")             ]       public byte              BSmelt                      ;//是否熔炼
    [XmlAttribute("MakeGoodsIndex")     ]       public int               MakeIndex                   ;//消耗物品索引
    [XmlAttribute("MakeGoodsIndex2")    ]       public int               MakeIndex2                  ;//消耗物品2索引
    [XmlAttribute("RecPrice")           ]       public int               RecPrice                    ;
	[XmlAttribute("AuctionPriceType")	]       public int				AuctionPriceType			 ;

    [XmlAttribute("GoodsType")          ]       public int               GoodsType                   ;//道具类型
    [XmlAttribute("AuxType")            ]       public int               AuxType                     ;//辅助类型

    //Cooldown
    [XmlAttribute("Cooldowntype")       ]       public int               CoolDownType                ;//CD类型 0 - 无CD，1 - 全体道具统一CD， 大于100 - 独立CD


	//升星特效星级  废弃
	[XmlAttribute("StarEffect")			]		public int				 nEffectStar				 ;
	//升星特效套装
	[XmlAttribute("SuitEffect")			]		public int				 nEffectSuit				 ; 

	[XmlAttribute("IsSafeLockGoods")	]		public int				isSafeLcok					 ;//安全锁道具 废弃

	[XmlAttribute("AutoPick")			]		public int				AutoPick					 ;//自动拾取
	[XmlAttribute("SpiritType")			]		public int				SpiritType					 ;//战灵类型

    //运势符文界面需要使用的临时数据
    [NonSerialized]
    public uint YsRuneID;
    /// <summary>
    /// No method in GoodsData reads or writes YsRuneID or YsRuneLv.
    /// </summary>
    [NonSerialized]
    public int YsRuneLv;

    



    /// <summary>
    /// With XmlElement on a list, each &lt;Base&gt; child appears directly under GoodAttr with no
    /// wrapper element; GetGoodsFightPower and GetAddInfo both walk this list.
    /// </summary>
    [XmlElement("Base")                 ]       public List<PropertyBase> addInfo = new List<PropertyBase>();
    /// <summary>
    /// Unlike addInfo, these entries sit inside a &lt;Recast&gt; wrapper as &lt;Base&gt; items, and
    /// IsNullable lets an xsi:nil item become a null list entry.
    /// </summary>
    [XmlArrayItem(ElementName = "Base", IsNullable = true, Type = typeof(PropertyBase))]
    [XmlArray("Recast")                 ]       public List<PropertyBase> recastInfo = new List<PropertyBase>();
    /// <summary>
    /// Repeated &lt;Enchant&gt; children mapped through EnchantInfo; lookups by EGOODS_ADDON_PRO go
    /// through enchantAddIndex instead.
    /// </summary>
    [XmlElement("Enchant")              ]       public List<EnchantInfo> enchantInfo = new List<EnchantInfo>();
    #endregion

    #region 公共方法

    /// <summary>
    /// 取名字
    /// </summary>
    /// <param name="withColor">是否带颜色</param>
    /// <returns></returns>
    public string GetName(bool withColor = true)
    {
        // Coloring needs both a positive Quality and withColor; for example, Quality 0 with
        // withColor true still returns the plain string from the fall-through below.
        if (Quality > 0)
        {
            if (withColor)
            {
                return MyColor.GetColor(TextName, (EMyColor)Quality);
            }
        }
        return UnitySingleton<DataManager>.Instance.GetString(TextName);
    }

    /// <summary>
    /// The guard tests the item's own Quality, but the color comes from nQuality. With the default
    /// argument, an item whose Quality is above 0 is passed to MyColor.GetColor as (EMyColor)0.
    /// </summary>
    public string GetNameWithColor(int nQuality = 0)
    {
        if (Quality > 0)
        {
            return MyColor.GetColor(TextName, (EMyColor)nQuality);
        }
        return UnitySingleton<DataManager>.Instance.GetString(TextName);
    }

    /// <summary>
    /// Has no storage of its own; reads and writes go straight through G_Type.
    /// </summary>
    public GOODS_TYPE Type
    {
        get { return (GOODS_TYPE)G_Type; }
        set { G_Type = (int)value; }
    }

    /// <summary>
    /// 获取性别需求的externModelID
    /// </summary>
    /// <param name="sex"></param>
    /// <returns></returns>
    public int GetModelIDBySex(EGENDER sex)
    {
        // Any gender other than female or male yields -1, so callers must treat a negative ID as
        // "no model".
        switch (sex)
        {
            case EGENDER.GENDER_FEMALE:
                return Modelid;
            case EGENDER.GENDER_MALE:
                return ModelidMale;
            default:
                return -1;
        }
    }
    /// <summary>
    /// Only step levels 5, 6, 8 and 10 map to the generations 1 to 4; any other StepLv, such as 7
    /// or 9, gives 0.
    /// </summary>
    public int WingGenerationByStepLv()
    {
        switch(StepLv)
        {
            case 5:
                return 1;
            case 6:
                return 2;
            case 8:
                return 3;
            case 10:
                return 4;
            default:
                return 0;
        }
    }



    /// <summary>
    /// 获得道具物品的描述
    /// </summary>
    public string DescString
    {
        get
        {
            // The branches are tried in order RExp, then SHExp, then the UIUnrealColor item. If a
            // branch matches but MainPlayer is null, control leaves the chain and reaches the
            // unformatted return at the end.
            if( DescID > 0 && RExp > 0)
            {
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
                {
                    //创建角色 1.5 2 2.5  低于等级则有效等级设置为该等级
                    int Level = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;
                    // Clamps the level to at most GoodLevel: a level-60 player with GoodLevel 40
                    // uses 40, while a level-30 player keeps 30.
                    Level = Level <= this.GoodLevel ? Level : this.GoodLevel;
                    // Both factors are widened to ulong before multiplying, so RExp 100 with a
                    // coefficient of 3 gives 300. Helper.GetNumShowString then formats that value
                    // into the {0} slot of the DescID string.
                    return string.Format(UnitySingleton<DataManager>.Instance.GetString(DescID), Helper.GetNumShowString((ulong)RExp * (ulong)UnitySingleton<DataManager>.Instance.GetExpCoefficient(Level), 0)); 
                }
            }
            else if( DescID > 0 && SHExp > 0)
            {
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
                {
                    //修行角色
                    int SHLevel = UnitySingleton<PlayerManager>.Instance.MainPlayer.SHLevel;
                    // The SHExp times coefficient product is computed first and only then
                    // converted to ulong, and the training level is used without the GoodLevel cap
                    // of the first branch.
                    return string.Format(UnitySingleton<DataManager>.Instance.GetString(DescID), Helper.GetNumShowString((ulong)(this.SHExp * UnitySingleton<DataManager>.Instance.GetSHMWExpCoefficient(SHLevel)), 0));
                }
            }
            else if (DescID > 0 && UIUnrealColor.goodsData != null && UIUnrealColor.goodsData.split > 0)
            {
                // The formatted value is the StepLv of the static UIUnrealColor.goodsData item, so
                // the text depends on whatever item that screen currently holds, not on this item.
                return string.Format(UnitySingleton<DataManager>.Instance.GetString(DescID), UIUnrealColor.goodsData.StepLv );
            }
            // Fallback for every case not formatted above, including DescID of 0 or below, which
            // is still passed to GetString.
            return UnitySingleton<DataManager>.Instance.GetString(DescID);
        }
    }
    /// <summary>
    ///  获取职业对应显示的装备模型
    /// </summary>
    /// <returns></returns>
    private byte GetOccLook()
    {
        // With OccLimit 0 and no main player, the fall-through returns 0.
        if (OccLimit == 0 && UnitySingleton<PlayerManager>.Instance.MainPlayer != null)//使用基础职业ID 避免影响基本核心职业模型问题
        {
            return UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation;
        }
        return OccLimit;
    }

    /// <summary>
    /// 根据套装id，取套装奖励的名字
    /// </summary>
    /// <param name="sID"></param>
    /// <returns></returns>
    public string GetSuitShowNameWithID(int sID)
    {
        // Slots are tested in order, so if two slots hold the same ID the earlier slot's label
        // wins. An sID of 0 matches the first slot whose value is 0.
        if (sID == SuitID1)
        {
            return UnitySingleton<DataManager>.Instance.GetString(501760);
        }
        else if (sID == SuitID2)
        {
            return UnitySingleton<DataManager>.Instance.GetString(501759);
        }
        else if (sID == SuitID3)
        {
            return UnitySingleton<DataManager>.Instance.GetString(501773);
        }
        else if (sID == SuitID4)
        {
            return UnitySingleton<DataManager>.Instance.GetString(501779);
        }
        return string.Empty;
    }
    /// <summary>
    /// 根据任务类型  参数1、2、3、4  选择四种套装id
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public int GetSuitIDBySuitType(int type)
    {
        // Any type outside 1 to 4 returns 0, the same value an unset suit slot holds.
        switch(type)
        {
            case 1:
                return SuitID1;
            case 2:
                return SuitID2;
            case 3:
                return SuitID3;
            case 4:
                return SuitID4;
            default:
                return 0;
        }
    }

    /// <summary>
    /// 可不可以快使用
    /// </summary>
    public bool GoodsCanQuickUse
    {
        get { return bQuickUse == 1; }
    }
    /// <summary>
    /// 可不快速拖拽到技能栏
    /// </summary>
    public bool CanSetQuick
    {
        get { return bQuick == 1; }
    }
    /// <summary>
    /// 装备部位
    /// </summary>
    public EQUIP_POS EquipPos
    {
        get { return (EQUIP_POS)EquipType; }
    }
    /// <summary>
    /// 配饰位置
    /// </summary>
    public EQUIP_PeiShiPOS OrnamentPos
    {
        get { return (EQUIP_PeiShiPOS)OrnamentType; }
    }
    public int CondRoomCanUP
    {
        get
        {
            // Three states: -1 means not applicable (no player or an incomplete CondRoom setup), 1
            // means the requirement is met, 0 means it is not.
            int bCanUp = -1;
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null || CondRoomIndex == 0 || CondRoomScore == 0 || CondRoomScript == string.Empty || CondRoomNameIndex == 0)
            {
                return bCanUp;
            }
            // The player's integer value stored under the key CondRoomScript must reach
            // CondRoomScore; for example, a stored 3 against a required 4 gives 0.
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData( CondRoomScript ) >= CondRoomScore)
            {
                bCanUp = 1;
            }
            else
            {
                bCanUp = 0;
            }
            return bCanUp;
        }
    }
    public string CondRoomCanDes
    {
        get
        {
            string bCanDes = string.Empty;
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null || CondRoomIndex == 0 || CondRoomScore == 0 || CondRoomScript == string.Empty || CondRoomNameIndex == 0)
            {
                return bCanDes;
            }

            string strScoreName = string.Empty;
            // Scores 1 to 5 map to the letters D, C, B, A and S; any other score leaves the letter
            // empty, and the text is still formatted.
            switch (CondRoomScore)
            {
                case 1:
                    strScoreName = "D";
                    break;
                case 2:
                    strScoreName = "C";
                    break;
                case 3:
                    strScoreName = "B";
                    break;
                case 4:
                    strScoreName = "A";
                    break;
                case 5:
                    strScoreName = "S";
                    break;
                default:
                    break;
            }
            // The letter fills {0} and the localized CondRoomNameIndex name fills {1} of the
            // template string.
            bCanDes = string.Format(UnitySingleton<DataManager>.Instance.GetString(532132), strScoreName, UnitySingleton<DataManager>.Instance.GetString( CondRoomNameIndex ));
            return bCanDes;
        }
    }
    public bool CanBeUse
    {
        get
        {
            return _CanBeUse == 1;
        }
    }
    public bool bCanInlay
    {
        get
        {
            // The required inlay stage is looked up per equipment slot and compared with StepLv;
            // for example, need 3 with StepLv 5 allows inlay, and need 6 does not.
            int need = UnitySingleton<DataManager>.Instance.GetGoodInlayStageByEquipPos((int)EquipPos);
            return need <= StepLv;
        }
    }
    public bool CanBeSale
    {
        get
        {
            return _CanBeSale == 1;
        }
    }
    /// <summary>
    /// Returns null for an absent type; enchantAddIndex must be assigned first because it is null
    /// by default.
    /// </summary>
    public EnchantInfo GetEnchantAddon(EGOODS_ADDON_PRO type)
    {
        if(enchantAddIndex.ContainsKey(type))
        {
            return enchantAddIndex[type];
        }
        return null;
    }
    #endregion

    /// <summary>
    /// A missing type returns 0, which looks the same as a stored value of 0; use GetAddon when the
    /// difference matters.
    /// </summary>
    public int GetAddValue(EGOODS_ADDON_PRO type)
    {
        if(additionIndex.ContainsKey(type))
        {
            return additionIndex[type].Value;
        }
        return 0;
    }
    public PropertyBase GetAddon(EGOODS_ADDON_PRO type)
    {
        if (additionIndex.ContainsKey(type))
        {
            return additionIndex[type];
        }
        return null;
    }
    /// <summary>
    /// 通用函数，用来获取通用物品的战力值
    /// </summary>
    /// <param name="occ">玩家实际职业</param>
    /// <returns></returns>
    public int GetGoodsFightPower(byte occ = 0)
    {
        // Passing occ 0 lets GetOccLook choose the occupation from OccLimit or the main player,
        // and that occupation's type selects the fight-power formula.
        float fFightPoint = 0;
        byte _occ = (0 == occ) ? GetOccLook() : occ;
        int fightType = Occupation.GetOccupationType(_occ);
        for (int i = 0; i < this.addInfo.Count; ++i)
        {
            // Contributions are summed as floats and rounded up once at the end, so 10.2 plus 5.3
            // gives 16, where rounding each entry would give 17.
            fFightPoint += MySingleton<Helper>.Instance.GetFightPower(fightType, this.addInfo[i].Type, this.addInfo[i].Value, false);
        }
        return Mathf.CeilToInt(fFightPoint);
    }
    /// <summary>
    /// 返回指定装备的属性名
    /// </summary>
    public string GetAddonName(EGOODS_ADDON_PRO type)
    {
		string ret = string.Empty;
        return ret;
    }

    public void SetQualitySprite(UISprite sprQ)
    {
        string spriteName = string.Empty;
        // Only qualities 2 to 7 pick a sprite; 0, 1 or anything above 7 leaves the name empty and
        // hides sprQ, which must not be null.
        switch (Quality)
        {
            case 2:
                spriteName = "Icon_0026";
                break;
            case 3:
                spriteName = "Icon_0027";
                break;
            case 4:
                spriteName = "Icon_0028";
                break;
            case 5:
                spriteName = "Icon_0029";
                break;
            case 6:
                spriteName = "Icon_0030";
                break;
            case 7:
                spriteName = "Icon_0031";
                break;
        }
        if (string.IsNullOrEmpty(spriteName))
        {
            sprQ.enabled = false;
        }
        else
        {
            sprQ.enabled = true;
            sprQ.spriteName = spriteName;
        }
    }
    /// <summary>
    /// 获得道具物品的类型名
    /// </summary>
    public string GetGoodsTypeName()
    {
        // Only four goods types have a localized category name; every other type, equipment
        // included, gets an empty string.
        switch (Type)
        {
            case GOODS_TYPE.GT_CONSUMABLE: return UnitySingleton<DataManager>.Instance.GetString(100083); 
            case GOODS_TYPE.GT_MATERIAL: return UnitySingleton<DataManager>.Instance.GetString(100086); 
            case GOODS_TYPE.GT_QUEST: return UnitySingleton<DataManager>.Instance.GetString(100085); 
            case GOODS_TYPE.GT_USELESS: return UnitySingleton<DataManager>.Instance.GetString(100084); 
            default: return string.Empty; 
        }
    }
    /// <summary>
    /// 检查装备是否可以装备
    /// </summary>
    public bool EquipmentCanEquip()
    {
        string strMsg = string.Empty;

        // The check reads the main player; with no player the item is never equippable.
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if(player == null)
        {
            return false;
        }
        if(LevelLimit > 0)
        {
            if(player.byLevel < LevelLimit )
                return false;
        }
        // The player's unspent points form one shared pool that can cover stat shortfalls. Each
        // deficit is subtracted in turn, so a later stat can fail because an earlier one used up
        // the pool.
        ulong szPoint = player.SurplusPropPoint;
        ulong prop = player.GetPlayerFightProperty(FightShapePropType.FSPT_STRENGTH);
        if(StrenLimit > 0)
        {
            if(prop < (ulong)StrenLimit)
            {
                // Worked case: strength 8, limit 10 and 5 spare points pass (8+5 ≥ 10) and leave
                // 3; then intelligence 6 against a limit of 10 fails because 6+3 < 10.
                if(szPoint + prop < (ulong)StrenLimit)
                    return false;
                // The check just above ensures szPoint is at least the deficit, so this unsigned
                // subtraction stays non-negative.
                szPoint -= (((ulong)StrenLimit) - prop);
            }
        }
        prop = player.GetPlayerFightProperty(FightShapePropType.FSPT_INTELLIGENCE);
        if(IntellLimit > 0)
        {
            if(prop < (ulong)IntellLimit)
            {
                if(szPoint + prop < (ulong)IntellLimit)
                    return false;
                szPoint -= (((ulong)IntellLimit) - prop);
            }
        }
        prop = player.GetPlayerFightProperty(FightShapePropType.FSPT_PHYSICAL);
        if(PhyLimit > 0)
        {
            if(prop < (ulong)PhyLimit)
            {
                if(szPoint + prop < (ulong)PhyLimit)
                    return false;
                szPoint -= (((ulong)PhyLimit) - prop);
            }
        }
        prop = player.GetPlayerFightProperty(FightShapePropType.FSPT_AGILE);
        if (AgileLimit > 0)
        {
            if (prop < (ulong)AgileLimit)
            {
                if (szPoint + prop < (ulong)AgileLimit)
                    return false;
                szPoint -= (((ulong)AgileLimit) - prop);
            }
        }
        player = null;
        return true;
    }
    /// <summary>
    /// 得到装备部位名称
    /// </summary>
    public string GetGoodsPosName()
    {
        // Slots 1 to 12 map to consecutive string IDs, with slot 1 at 501250 and slot 12 at
        // 501261; other values return an empty string.
        if((int)EquipPos > 0 && (int)EquipPos < 13)
        {
            return UnitySingleton<DataManager>.Instance.GetString(501250 + (int)EquipPos - 1);
        }
        return string.Empty;
    }
    /// <summary>
    /// 得到配饰部位的名字
    /// </summary>
    public string GetGoodsPeiShiPosName()
    {
        if((int)OrnamentPos > 0 && (int)OrnamentPos < 7)
        {
            // Ornament slots 1 to 6 map to consecutive string IDs, from 2470000 through 2470005.
            return UnitySingleton<DataManager>.Instance.GetString(2470000 + (int)OrnamentPos - 1);
        }
        return string.Empty;
    }
    /// <summary>
    /// 得到这个物品的指定属性
    /// </summary>
    public PropertyBase GetAddInfo(int type)
    {
        // Linear scan that returns the first entry of the given type; with no match it logs when
        // LOG.LogError is set and returns null.
        for (int i = 0;i < addInfo.Count; ++i)
        {
            if(addInfo[i].Type == type)
                return addInfo[i];
        }
        if(LOG.LogError)
            Debug.LogError("Can not Find this type " + type);
        return null;
    }
}


[Serializable]
[XmlRoot("Enchant")]
public class EnchantInfo
{
    /// <summary>
    /// Read from an &lt;Enchant&gt; element under GoodAttr. The value field has no XmlAttribute, so
    /// it is not filled from the Type, RandMin or RandMax attributes.
    /// </summary>
    [XmlAttribute("Type")                                                   ]   public int type;
    [XmlAttribute("RandMin")                                                ]   public int RandMin;
    [XmlAttribute("RandMax")                                                ]   public int RandMax;
    public int value;
}
/// <summary>
/// 物品附加属性
/// </summary>
public struct AddonProperty
{
	public int value1;
	public int value2;
	/// <summary>
	/// Plain pair of integers stored exactly as given.
	/// </summary>
	public AddonProperty(int v1,int v2)
	{
		value1 = v1;
		value2 = v2;
	}
}

//////////////////////////////////////////////////
//强化星级加成
//////////////////////////////////////////////////
[XmlRoot("Root")]
public class GoodsStar : ScriptableObject
{
	/// <summary>
	/// Each &lt;GoodsStarAct&gt; child under &lt;Root&gt; becomes one ActivateInfoList entry, with
	/// no wrapper element.
	/// </summary>
	[XmlElement("GoodsStarAct")]
	public List<ActivateInfoList> activateInfoList = new List<ActivateInfoList>();
}

[Serializable]
public class ActivateInfoList
{
	[XmlAttribute("Level")]			public int level;
	/// <summary>
	/// The &lt;Property&gt; children of one activation row, all tied to the row's Level attribute.
	/// </summary>
	[XmlElement("Property")]		public List<PropertyBase> LevelPropety = new List<PropertyBase>();	
}


//////////////////////////////////////////////////
//Guide
//////////////////////////////////////////////////
[XmlRoot("Guides")]
public class GuideSet : ScriptableObject
{
    /// <summary>
    /// &lt;Guide&gt; elements sit directly under &lt;Guides&gt;, while skill guides below are
    /// wrapped in &lt;SkillGuide&gt; with &lt;Skill&gt; items that may be nil.
    /// </summary>
    [XmlElement("Guide")]
    public List<GuideData> GuideList = new List<GuideData>();

    [XmlArrayItem(ElementName = "Skill", IsNullable = true, Type = typeof(SkillGuideData))]
    [XmlArray("SkillGuide")]
    public List<SkillGuideData> skillGuideList = new List<SkillGuideData>();
}

[Serializable]
[XmlRoot("Guide")]
public class GuideData
{
    [XmlAttribute("Index")              ]       public int Index;
    [XmlAttribute("Type")               ]       public int Type;
    [XmlAttribute("isQuest")            ]       public int isQuest;
    [XmlAttribute("BG")                 ]       public int BG;
    [XmlAttribute("TriggerType")        ]       public int TriggerType;
    [XmlAttribute("Trigger")            ]       public string Trigger;
    [XmlAttribute("Next")               ]       public int Next;
    [XmlAttribute("Pos")                ]       public string Pos;
    [XmlAttribute("PosActiveID")        ]       public int PosActiveID;
    [XmlAttribute("Pos_")               ]       public string Pos_;
    [XmlAttribute("Desc")               ]       public int Desc;
    [XmlAttribute("AutoOpenNPC")        ]       public int AutoOpenNPC;
    [XmlAttribute("AutoMoveNPC")        ]       public int AutoMoveNPC;
    [XmlAttribute("AutoUseSkill")       ]       public int AutoUseSkill;
    [XmlAttribute("Clone")              ]       public int Clone;
    /// <summary>
    /// Defaults survive when the attribute is missing: TextureSize reads as 1.0, and EffectName,
    /// Texture and Effect read as empty strings rather than null.
    /// </summary>
    [XmlAttribute("TextureSize")        ]       public float TextureSize = 1.0f;
    [XmlAttribute("EffectName")         ]       public string EffectName = string.Empty;
    [XmlAttribute("OffsetX")            ]       public float OffsetX;
    [XmlAttribute("OffsetY")            ]       public float OffsetY;
    [XmlAttribute("rotation")           ]       public float rotation;
    [XmlAttribute("NextAlpha")          ]       public int NextAlpha;
    [XmlAttribute("stringID")           ]       public int stringID;
    [XmlAttribute("PosNpcX")            ]       public float PosNpcX;
    [XmlAttribute("PosNpcY")            ]       public float PosNpcY;
    [XmlAttribute("TextureLeft")        ]       public int TextureLeft;
    [XmlAttribute("PosTalkX")           ]       public float PosTalkX;
    [XmlAttribute("PosTalkY")           ]       public float PosTalkY;
    [XmlAttribute("parent")             ]       public int parent;

    [XmlAttribute("Function")           ]       public int Function;
    [XmlAttribute("FunctionSpecial")    ]       public int FunctionSpecial;
    [XmlAttribute("FstringID")          ]       public int FstringID;

    [XmlAttribute("Texture")            ]       public string Texture = string.Empty;
    [XmlAttribute("SpecialID")          ]       public int SpecialID;
    /// <summary>
    /// The field name differs from its attribute: the data file must use "SpecialString".
    /// </summary>
    [XmlAttribute("SpecialString")      ]       public string SpecialStr;
    [XmlAttribute("Effect")             ]       public string Effect = string.Empty;
    [XmlAttribute("TRBtnType")          ]       public int TRBtnType;

    [XmlAttribute("ActiveShowPage")     ]       public int ActiveShowPage;
    [XmlAttribute("ActiveJumpID")       ]       public int ActiveJumpID;

    [XmlAttribute("CanRepeat")          ]       public int CanRepeat;

	[XmlAttribute("WaitTime")				]		public float	WaitTime			;
	[XmlAttribute("DelayTime")				]		public float	DelayTime			;

	[XmlAttribute("roomPlay")					]		public int  roomPlay				;
	[XmlAttribute("talkMoivePlay")					]		public int talkMoivePlay			;

	[XmlAttribute("IconName"      )              ]       public string    IconName                  ; 
	[XmlAttribute("canSkip"       )              ]       public int canSkip                             ;
	[XmlAttribute("ShowGTip"      )              ]       public int    ShowGTip                  ;

	[XmlAttribute("GroupID"       )              ]       public int    GroupID                   ;

	[XmlAttribute("QuestID"       )              ]       public int    QuestID                   ;

	[XmlAttribute("CloseUI"       )              ]       public int    CloseUI                   ;
}
