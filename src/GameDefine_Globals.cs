public enum EAUTOPICKUPTYPE
{
    EAPICK_AUTO_PICK = 0,
    EAPICK_EQUIP_WHILE = 1,
    EAPICK_EQUIP_BLUE = 2,
    EAPICK_MEDICINE = 3,
    EAPICK_MATERIAL = 4,
    EAPICK_GOLD = 5,
    EAPICK_OTHER = 6
}
public enum EActionState
{
    Ready,
    Playing,
    End
}
public enum EActivateType { Star = 1, Upgrade, Stone, Enchant, Polish, };
public enum EAppState
{
    _00_StartScene,
    _01_CheckVersion,
    _02_DataInitialize,
    _03_GameStart,
    _04_AppOver,
}
public enum EAssetPathInfo
{
    StreamingPath,
    PersistenPath,
    LocalAsset,
}
public enum EBTN_TYPE
{
	/// <summary>
	/// Green is the only state the existing note says does nothing when clicked.
	/// </summary>
	BTN_GREEN = 1,		// 绿色，!!!点击之后不做任何事情!!!
	BTN_RED,		// 红色
	BTN_GREY,		// 灰色
	BTN_YELLOW,
	BTN_1,
	BTN_JY,
	BLUE,
	GRAY = BTN_GREY,
};
public enum EBUILDINGCOMMAND
{
	EBC_BUILDINGCOMMANDNONE = 0,	// 无命令
	EBC_BUILDINGTOUCH,				// 点击建筑物
	EBC_VIEWBUILDINGPROPERTY,		// 打开查看界面
	EBC_BUILDIINGLEVELUP,			// 升级
	EBC_BUILDIINGDESTROY,			// 拆除
	EBC_ENTERFIGHTSTATE				// 开始战斗
};
public enum EBtnType
{
	Unknow,
	OK,
	Cancel,
	Close,
}
public enum EBuildingOwnerType
{
	EBUILDIING_TYPE_NONE,
	EBUILDING_TYPE_PLAYER,		// 玩家个人领地
	EBUILDING_TYPE_FAMILY,		// 家族领地
	EBUILDING_TYPE_COUNTRY,		// 国家领地
	EBUILDING_TYPE_RIDE			// 坐骑
};
public enum EBuildingState
{
	EBS_NONE = 0,
	EBS_BUILDING = 1,		// 正在建造中。
	EBS_IDLE = 2,			// 正常显示（可以开启自我功能显示）。
	EBS_MANUFACTURE = 3,	// 制造物品。
	EBS_FIGHTING = 4,		// 战斗状态
	EBS_BODY = 5,			// 拆除的尸体
	EBS_UPGRADEING = 6,		// 升级中
    EBS_RIDESTATE =7,
};
public enum ECBINARYDATAWITHCLIENT
{
    ECB_BASEPROPERTY = 1,         // 基本属性
    ECB_BATTLEPROPERTY = 2,       // 战斗属性
    ECB_EQUIPMENTSNAPSHOT = 3,    // 装备快照
    ECB_EQUIPMENT = 4,            // 装备
    ECB_MONEY = 5,                // 金钱
    ECB_PACKET = 6,               // 背包
    ECB_DEPOT = 7,                // 仓库
    ECB_SKILL = 8,                // 技能
    ECB_QUEST = 9,                // 任务
    ECB_SCRIPTDATA = 10,          // 脚本数据
    ECB_BUFFS = 11,               // 状态
    ECB_ELDERS = 12,              // 师徒关系
    ECB_ASSIGNPROPERTY = 13,      // 分配点
    ECB_RIDE_BRIEF = 14,  		// 坐骑简介
    ECB_RIDE_DETAIL = 15,  	    // 坐骑详情
    /// <summary>
    /// Value 16 is skipped here; 17 and later are set by hand, so reordering leaves them unchanged.
    /// </summary>
    ECB_PET_DETAIL = 17,         // 宠物信息
    ECB_TITLELIST = 18, 			// 称号列表
    ECB_KNIGHT = 19,  			// 侠客
    /// <summary>
    /// Implicit from here on: ECB_ACHIEVEMENT = 20, ECB_TOTEM = 21, and so on. Inserting a line in
    /// this run renumbers every later category.
    /// </summary>
    ECB_ACHIEVEMENT,			//成就数据
    ECB_TOTEM,				//tem
    ECB_MEDAL,				//勋章
    ECB_GOODSCD,				//GoodsCD
    ECB_TYPECD,				//TypeCD
    ECB_PKDATA,				// PK值相关的数据
    ECB_NEWFUNC,					//新功能开启
    ECB_THOUSANDTOWERS,		// 千重塔
	ECB_CARRIAGE, // 马车数据
	ECB_VITALITY, // 活力
    ESB_RELATION,  //玩家关系
    ECB_RETRIEVE, // 找回
	ECB_TITLE_BRIEF,    // 称号简略数据
	ECB_NEWFASHION, // 新时装
    ECB_MOLING,  //魔灵
    ECB_MA,      //魔导器
    ECB_NG,      //破晓
    ECB_ELDER_EQUIP, //遗物
    ECB_NGSKILL,  //破晓技能
    ECB_ORNAMENTPACKET,  // 饰品背包
    ECB_ORNAMENTEQUIP, // 饰品装备
    ECB_MINE, // 矿洞
    ECB_STIGMATA, // 刻印
    ECB_WING, // 翅膀
    ECB_SHENGWU,  //圣物
	ECB_SPEC,// 专精
    /// <summary>
    /// Explicitly pinned to 49, so the implicit entries above it (ECB_ACHIEVEMENT = 20 up to
    /// ECB_SPEC) must number no more than 29. Adding one there would collide with or pass 49, and
    /// every implicit id after ECB_KNIGHT would shift.
    /// </summary>
    ECB_SEAL = 49,               // 封印系统
    ECB_POKEDEX,  //圣物图鉴
    ECB_WINGJINGLIAN,
    ECB_ELESKILL,  //遗物技能
    ECB_END = 1000,  // ends a part list (the id of ECB_SERIALIZE_MAX)


    /// <summary>
    /// Sentinel bound for saved player-data categories; the existing note requires the ids below it
    /// to stay contiguous so storage management can listen to that whole range. Append new
    /// categories before this line rather than jumping to values near 1000.
    /// </summary>
    ECB_SERIALIZE_MAX = 1000      // 最大SAVE数量，这个数量之间的定义数据必须是连续的，以便存储管理可以监听这部分消息
};

public enum ECHATTYPE
{
    CHAT_NORMAL = 1,
    CHAT_REGION,
    CHAT_UNION,
    CHAT_PRIVATE,
    CHAT_TEAM,
	CHAT_TRADE,
	CHAT_COUNTRY,
	CHAT_WORLD,
	CHAT_BATTLE,
    CHAT_SPEAKER,
    CHAT_TONGMENG,
    CHAT_LEAGUE,
    CHAT_ZHAOMU,
    CHAT_BOTTOM,
    CHAT_ALL,
    CHAT_SYSTEM,
    /// <summary>
    /// Count entry, 17 (CHAT_NORMAL = 1 through CHAT_SYSTEM = 16), usable as an array size if
    /// indexed by value; new channels must go before it.
    /// </summary>
    TYPE_NUM,
}

public enum ECSWITCHINFO
{
    ESWITCH_ALLSWITCH = 0,            //全部开关
    ESWITCH_NOTICE = 1,               //公告
    ESWITCH_RECHARGE = 2,             //充值系统
    ESWITCH_RECHARGEACTIVITY = 3,     //充值有礼
    ESWITCH_FIRSTRECHARGE = 4,        //首充双倍
    ESWITCH_MONTHCARD = 5,            //月基金
    ESWITCH_WELFARE = 6,              //天天福利
    ESWITCH_SIGNACTIVITY = 7,         //签到活动
    ESWITCH_ONLINEREWARD = 8,         //在线奖励
    ESWITCH_LEVELREWARD = 9,          //等级领取
    ESWITCH_NEWCARD = 10,             //新手卡
    ESWITCH_AUCTION = 11,             //拍卖
    ESWITCH_LOTTERY = 12,             //角色祈福
    ESWITCH_DAIMON = 13,              //魔法学院
    ESWITCH_LEARDERWAR = 14,          //国王战场
    ESWITCH_DEVILLACEY = 15,          //地狱战场
    ESWITCH_BATTLE = 16,              //战场
    ESWITCH_VOICE = 17,               //语音
    ESWITCH_VIP = 18,                 //VIP
    /// <summary>
    /// Set apart at 100, so it is not part of the 0..18 run.
    /// </summary>
    ESWITCH_T_RECHARGEEXCOUPONS = 100,  //充值代金券
};
public enum EElementType
{
	ELEMENT_UNKOWN		= 0,
	ELEMENT_PHY			= 1,
	ELEMENT_ELE			= 2,
	ELEMENT_FIRE		= 3,
	ELEMENT_COLD		= 4,
	ELEMENT_LIGHTNING	= 5,
	ELEMENT_WIND		= 6,
	ELEMENT_POISON		= 7,
	ELEMENT_CHAOS       = 8,
    ELEMENT_THUNDER = 9,
    ELEMENT_DARK = 10,
	/// <summary>
	/// End marker, one past ELEMENT_DARK; new elements go before it.
	/// </summary>
	ELEMENT_END			= 11,
};

public enum EFamilyState
{
	EFS_NONE		= 0,	// 正常状态
	EFS_PRE_DESTROY	= 1,	// 濒临解散
	EFS_RES_NOTENOUGH= 2,	// 资源宣告不足 马上进入解散程序
	EFS_JOININGWAR	= 3,	// 家族参战时间是不能升级
	EFS_PROTECT     = 4,    // 升级后的保护时间
	EFS_DESTROY		= 5,    // 解散中
	EFS_OVERDRAW    = 6,    // 透支扣钱保护状态
}

public enum EFashionPos
{
	None,
	Clothes,
	Weapon,
    Head,
}
public enum EGAMETYPE
{
	Unknown,
	Beta,		// 测试
	/// <summary>
	/// Release and Enhance have fixed values, while Beta is implicitly 1.
	/// </summary>
	Release = 10,	// 官方
	Enhance = 20,	// 强化
}



public enum EGENDER
{
	GENDER_MALE = 1,
	GENDER_FEMALE,

	/// <summary>
	/// Equals 3, since values start at 1; as an array length it leaves index 0 unused.
	/// </summary>
	GENDER_NUMS
};

enum EGOODSMANUPROPERTY
{
	EGOODSMANU_WATER = 1,	// 水属性
	EGOODSMANU_THUNDER,		// 雷属性
	EGOODSMANU_LIGHT,		// 光属性
	EGOODSMANU_FIRE,		// 火属性
	EGOODSMANU_DARK,		// 暗属性
};
