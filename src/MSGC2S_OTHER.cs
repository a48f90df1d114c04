/// <summary>
/// 镜像请求
/// </summary>
public class MSGC2S_MC_COLLECT_EXCHANGE : MSGC2S_MC
{
    /// <summary>
    /// The first MemberAttribute argument is the field's position within its own class. Subclasses
    /// restart at 0 instead of continuing after the positions used by their base classes, as
    /// MSGC2S_DAY7 and MSGC2S_DAY7_LIST show.
    /// </summary>
    [MemberAttribute(0, null)]
	public int nID;

    /// <summary>
    /// Each MSGC2S_MC subclass in this code passes a different number to the MSGC2S_MC constructor:
    /// 9, 10, 11, 17, 18, 19 and 21. Only that number tells these requests apart, so a new subclass
    /// that reused one of them would be indistinguishable from the existing one.
    /// </summary>
    public MSGC2S_MC_COLLECT_EXCHANGE()
		: base(9)
	{
		// An int field already starts at 0, so this assignment does not change the value. It only
		// makes the starting state visible.
		nID = 0;
	}

}

/// <summary>
/// 经文任务
/// </summary>
public class MSGC2S_MC_QUESTSCRIPTUREINFO : MSGC2S_MC
{
	[MemberAttribute(0, null)]
	public int sid;

	public MSGC2S_MC_QUESTSCRIPTUREINFO()
		: base(10)
	{
		sid = 0;
	}

}

/// <summary>
/// 获得经文奖励
/// </summary>
public class MSGC2S_MC_GETSCRIPTUREREWARD : MSGC2S_MC
{
	[MemberAttribute(0, null)]
	public int sid;

    /// <summary>
    /// With positions 0 and 1, sid and did have a fixed order that comes from the attributes rather
    /// than from where the fields sit in the source.
    /// </summary>
    [MemberAttribute(1, null)]
	public int did;

	public MSGC2S_MC_GETSCRIPTUREREWARD()
		: base(11)
	{
		sid = 0;
        did = 0;
	}

}

/// <summary>
/// 单抽抽奖
/// </summary>
public class MSGC2S_MC_LOTTERY_ONE : MSGC2S_MC
{
	/// <summary>
	/// The request has no payload fields. It carries only what the constructor chain sets, which
	/// here is the number 17.
	/// </summary>
	public MSGC2S_MC_LOTTERY_ONE()
		: base(17)
	{
	}
}

/// <summary>
/// 领取活动目标达成奖励
/// </summary>
public class MSGC2S_MC_AQUEST_GETREWARD : MSGC2S_MC
{
	[MemberAttribute(0, null)]
	public int nTargetPoint;

	public MSGC2S_MC_AQUEST_GETREWARD()
		: base(21)
	{
		nTargetPoint = 0;
	}

}

/// <summary>
/// 真正妙卡充值
/// </summary>
public class MSGC2S_MC_QUEST_REALMONEYBUY : MSGC2S_MC
{
	
	[MemberAttribute(0, null)]
	public int retype;

	public MSGC2S_MC_QUEST_REALMONEYBUY()
		: base(19)
	{
		retype = 0;
	}

}
/// <summary>
/// 30日签到活动
/// </summary>
public class MSGC2S_DAY7:MSGC2LOGIC
{
	/// <summary>
	/// This byte holds the subtype that each subclass passes up. It takes position 0 of
	/// MSGC2S_DAY7, and the subclasses declare their own fields starting again at 0.
	/// </summary>
	[MemberAttribute(0, null)]
	public byte msgtype;

	/// <summary>
	/// The parameterless constructor forwards to this(0), so an instance built without a subtype
	/// has msgtype 0. The subclasses here pass only 1 and 2.
	/// </summary>
	public MSGC2S_DAY7()
		: this(0)
	{
	}

	/// <summary>
	/// For example, new MSGC2S_DAY7_REWARD() calls base(2), which runs this constructor with type
	/// 2. It first runs MSGC2LOGIC(108), then stores msgtype = 2. Only after that does the
	/// MSGC2S_DAY7_REWARD body zero nDayID and nTargetID.
	/// </summary>
	public MSGC2S_DAY7(byte type)
		: base(108)
	{
		msgtype = type;
	}

}

/// <summary>
/// 请求30日签到活动信息
/// </summary>
public class MSGC2S_DAY7_LIST : MSGC2S_DAY7
{
	[MemberAttribute(0, null)]
    public int nDayID;

	public MSGC2S_DAY7_LIST()
		: base(1)
	{
		nDayID = 0;
	}

}

/// <summary>
/// 30日签到活动领奖
/// </summary>
public class MSGC2S_DAY7_REWARD : MSGC2S_DAY7
{
    [MemberAttribute(0, null)]
    public int nDayID;
	
	[MemberAttribute(1, null)]
	public int nTargetID;

	public MSGC2S_DAY7_REWARD()
		: base(2)
	{
        nDayID = 0;
		nTargetID = 0;
	}

}

/// <summary>
/// 激活经验卡
/// </summary>
public class MSGC2S_MC_ACTIVE_BUFF : MSGC2S_MC
{
	public MSGC2S_MC_ACTIVE_BUFF()
		: base(18)
	{
	}
}

/// <summary>
/// 勋章系统
/// </summary>
public class MSGC2S_MEDAL:MSGC2LOGIC
{
	/// <summary>
	/// The medal group follows the same pattern as MSGC2S_DAY7, with group number 110. Its only
	/// subclass here, MSGC2S_MEDAL_LEVELUP, passes subtype 1.
	/// </summary>
	[MemberAttribute(0, null)]
	public byte msgtype;

	public MSGC2S_MEDAL()
		: this(0)
	{
	}

	public MSGC2S_MEDAL(byte type)
		: base(110)
	{
		msgtype = type;
	}

}

/// <summary>
/// 勋章升级
/// </summary>
public class MSGC2S_MEDAL_LEVELUP : MSGC2S_MEDAL
{
	/// <summary>
	/// nMedalID is a uint while nStuffID is an int, which is why the constructor uses the 0u
	/// literal for one and 0 for the other.
	/// </summary>
	[MemberAttribute(0, null)]
	public uint nMedalID;

	[MemberAttribute(1, null)]
	public int nStuffID;

	public MSGC2S_MEDAL_LEVELUP()
		: base(1)
	{
		nMedalID = 0u;
		nStuffID = 0;
	}

}

/// <summary>
/// MSGC2S_MISC subclasses pass a single number to their base: 58 here, and 82, 83, 36 and 84
/// further down. They declare no msgtype field of their own.
/// </summary>
public class MSGC2S_MISC_AREAGIFT_GET : MSGC2S_MISC
{
    [MemberAttribute(0, null)]
    public int day;

    public MSGC2S_MISC_AREAGIFT_GET()
        : base(58)
    {
        day = 0;
    }
}
/// <summary>
/// The group is fixed at 118. The parameterless constructor forwards subtype 0, and the subclasses
/// pass 1 for a query and 2 for a reward.
/// </summary>
public class MSGC2S_BEGINACT : MSGC2LOGIC
{
	[MemberAttribute(0, null)]
	public byte msgtype;

	public MSGC2S_BEGINACT()
		: this(0)
	{
	}

	public MSGC2S_BEGINACT(byte type)
		: base(118)
	{
		msgtype = type;
	}

}
public class MSGC2S_BEGINACT_QUERYINFO : MSGC2S_BEGINACT
{
	[MemberAttribute(0, null)]
	public int nInfoID;

	/// <summary>
	/// ucRank is a byte, so it can only hold values from 0 to 255.
	/// </summary>
	[MemberAttribute(1, null)]
	public byte ucRank;

	public MSGC2S_BEGINACT_QUERYINFO()
		: base(1)
	{
		nInfoID = 0;
		ucRank = 0;
	}

}
public class MSGC2S_BEGINACT_REWARD : MSGC2S_BEGINACT
{
	[MemberAttribute(0, null)]
	public int nInfoID;

	[MemberAttribute(1, null)]
	public int nListID;

	public MSGC2S_BEGINACT_REWARD()
		: base(2)
	{
		nInfoID = 0;
		nListID = 0;
	}

}
/// <summary>
/// This class has only the byte constructor, so unlike MSGC2S_DAY7 it cannot be created without
/// naming a subtype. MSGC2S_RECHARGE_BUY supplies 1.
/// </summary>
public class MSGC2S_RECHARGE : MSGC2LOGIC
{
	[MemberAttribute(0, null)]
	public byte msgtype;

	public MSGC2S_RECHARGE(byte type)
		: base(104)
	{
		msgtype = type;
	}

}

public class MSGC2S_RECHARGE_BUY : MSGC2S_RECHARGE
{
	/// <summary>
	/// This string field carries 64 as its second attribute argument, while the other string fields
	/// in this code carry 32. Integer fields pass null there.
	/// </summary>
	[MemberAttribute(0, 64)]
	public string productID;

	[MemberAttribute(1, null)]
	public int channelID;

	public MSGC2S_RECHARGE_BUY()
		: base(1)
	{
		// The constructor does not assign productID, so it stays null until the caller sets it
		// before use.
		channelID = 0;
	}

}
/// <summary>
/// The group number is fixed at 91. The parameterless constructor forwards subtype 0, while
/// MSGC2S_ENCHANT_OPT passes 1.
/// </summary>
public class MSGC2S_ENCHANT : MSGC2LOGIC
{
	
	[MemberAttribute(0, null)]
	public byte msgtype;

	public MSGC2S_ENCHANT()
		: this(0)
	{
	}

	public MSGC2S_ENCHANT(byte utype)
		: base(91)
	{
		msgtype = utype;
	}

}

public class MSGC2S_ENCHANT_OPT : MSGC2S_ENCHANT
{
	
	[MemberAttribute(0, null)]
	public uint nEquipID;

	[MemberAttribute(1, null)]
	public uint nSchemeID;

	/// <summary>
	/// nIsSenior is a byte rather than a bool, and the constructor starts it at 0.
	/// </summary>
	[MemberAttribute(2, null)]
	public byte nIsSenior;

	public MSGC2S_ENCHANT_OPT()
		: base(1)
	{
		nEquipID = 0u;
		nSchemeID = 0u;
		nIsSenior = 0;
	}

}
/// <summary>
/// This class passes 101 straight to MSGC2S_BASEMSG and has no msgtype byte of its own.
/// </summary>
public class MSGC2S_DRAWINGCHANGE : MSGC2S_BASEMSG
{
	[MemberAttribute(0, null)]
	public int num;

	/// <summary>
	/// The constructor does not create goodsID, so it stays null until the caller assigns an array.
	/// Only num is set.
	/// </summary>
	[MemberAttribute(1, null)]
	public uint[] goodsID;

	public MSGC2S_DRAWINGCHANGE()
		: base(101)
	{
		num = 0;
	}

}
/// <summary>
/// The auction group uses number 26 and takes a subtype only through this constructor. The
/// subclasses below pass the subtypes 1 through 8 in order.
/// </summary>
public class MSGC2S_AUCTION : MSGC2LOGIC
{

	[MemberAttribute(0, null)]
	public byte msgtype;

	public MSGC2S_AUCTION(byte type)
		: base(26)
	{
		msgtype = type;
	}
}

/// <summary>
/// 获取当前拍卖列表
/// </summary>
public class MSGC2S_QUESTAUCTION : MSGC2S_AUCTION
{
	[MemberAttribute(0, null)]
	public int nType;

	public MSGC2S_QUESTAUCTION()
		: base(1)
	{
		nType = 0;
	}
}

/// <summary>
/// 添加拍卖
/// </summary>
public class MSGC2S_ADDAUCTION : MSGC2S_AUCTION
{
	/// <summary>
	/// The goods identifier is a uint, while count, time type and price are ints, so price and
	/// count can hold negative values.
	/// </summary>
	[MemberAttribute(0, null)]
	public uint nGoodID;

	[MemberAttribute(1, null)]
	public int nCount;

	[MemberAttribute(2, null)]
	public int nTimeType;

    [MemberAttribute(3, null)]
    public int nPrice;

	public MSGC2S_ADDAUCTION()
		: base(2)
	{
		nGoodID = 0u;
		nCount = 0;
		nTimeType = 0;
	    nPrice = 0;
	}
}

/// <summary>
/// 竞价
/// </summary>
public class MSGC2S_BIDDINGAUCTION : MSGC2S_AUCTION
{
	[MemberAttribute(0, null)]
	public uint Auctionid;

	[MemberAttribute(1, null)]
	public uint nBidderNum;

	[MemberAttribute(2, null)]
	public uint nGemNum;

	[MemberAttribute(3, null)]
	public uint nGoldNum;

	[MemberAttribute(4, null)]
	public uint nCouponNum;

	public MSGC2S_BIDDINGAUCTION()
		: base(3)
	{
		// The assignments run in a different order from the declarations, with nGoldNum set before
		// nGemNum. Each field is only reset to 0u, so the order has no effect on the result.
		Auctionid = 0u;
		nBidderNum = 0u;
		nGoldNum = 0u;
		nGemNum = 0u;
		nCouponNum = 0u;
	}
}

/// <summary>
/// 取消拍卖
/// </summary>
public class MSGC2S_CANCELAUCTION : MSGC2S_AUCTION
{
	[MemberAttribute(0, null)]
	public uint Auctionid;

	public MSGC2S_CANCELAUCTION()
		: base(4)
	{
		Auctionid = 0u;
	}
}


/// <summary>
/// 获得个人竞拍列表
/// </summary>
public class MSGC2S_PERSONALAUCTION : MSGC2S_AUCTION
{
	/// <summary>
	/// The request has no payload. The subtype 5 from the constructor chain is its only content.
	/// </summary>
	public MSGC2S_PERSONALAUCTION()
		: base(5)
	{
	}
}

/// <summary>
/// 查询日志
/// </summary>
public class MSGC2S_LOGAUCTION : MSGC2S_AUCTION
{
	/// <summary>
	/// nType is a uint here, while MSGC2S_QUESTAUCTION declares its nType as an int.
	/// </summary>
	[MemberAttribute(0, null)]
	public uint nType;

	public MSGC2S_LOGAUCTION()
		: base(6)
	{
		nType = 0u;
	}
}

/// <summary>
/// 请求角色个人参与竞拍数量
/// </summary>
public class MSGC2S_PERSONALAUCTIONCOUNT : MSGC2S_AUCTION
{
	public MSGC2S_PERSONALAUCTIONCOUNT()
		: base(7)
	{
	}
}

/// <summary>
/// 询问物品价钱
/// </summary>
public class MSGC2S_REFERAUCTION : MSGC2S_AUCTION
{
	[MemberAttribute(0, null)]
	public uint nGoodIndex;

	public MSGC2S_REFERAUCTION()
		: base(8)
	{
		nGoodIndex = 0u;
	}
}
public class MSGC2S_MISC_SAFE_LOCK : MSGC2S_MISC
{
	[MemberAttribute(0, null)]
	public uint nType;

	[MemberAttribute(1, 32)]
	public string cPassword;

	[MemberAttribute(2, null)]
	public uint nQuestion;

	[MemberAttribute(3, 32)]
	public string cAnswer;

	public MSGC2S_MISC_SAFE_LOCK()
		: base(82)
	{
		// Only the two uint fields are reset. cPassword and cAnswer stay null until the caller
		// assigns them.
		nType = 0u;
		nQuestion = 0u;
	}

}
public class MSGC2S_MISC_SAFE_UNLOCK : MSGC2S_MISC
{
    [MemberAttribute(0, 32)]
    public string cPassword;

    /// <summary>
    /// The constructor sets no field, so cPassword starts as null.
    /// </summary>
    public MSGC2S_MISC_SAFE_UNLOCK()
        : base(83)
    {
    }
}
/// <summary>
/// The group number is fixed at 90. The subclasses below use subtypes 1 to 6 and 12, and the
/// parameterless constructor forwards 0.
/// </summary>
public class MSGC2S_GODSTWILIGHT : MSGC2LOGIC
{
	[MemberAttribute(0, null)]
	public byte msgtype;

	public MSGC2S_GODSTWILIGHT()
		: this(0)
	{
	}

	public MSGC2S_GODSTWILIGHT(byte type)
		: base(90)
	{
		msgtype = type;
	}

}
public class MSGC2S_GODSTWILIGHT_STARTMATCH : MSGC2S_GODSTWILIGHT
{
	[MemberAttribute(0, null)]
	public int index;

	/// <summary>
	/// This int field is part of the payload. It is separate from the inherited byte msgtype, which
	/// holds the subtype 1.
	/// </summary>
	[MemberAttribute(1, null)]
	public int type;

	[MemberAttribute(2, null)]
	public int stage;

	[MemberAttribute(3, null)]
	public uint teamID;

	public MSGC2S_GODSTWILIGHT_STARTMATCH()
		: base(1)
	{
		index = 0;
		type = 0;
		stage = 0;
		teamID = 0u;
	}

}
public class MSGC2S_GODSTWILIGHT_ENDMATCH : MSGC2S_GODSTWILIGHT
{
	[MemberAttribute(0, null)]
	public int index;

	public MSGC2S_GODSTWILIGHT_ENDMATCH()
		: base(2)
	{
		index = 0;
	}

}
public class MSGC2S_GODSTWILIGHT_REPLYMATCH : MSGC2S_GODSTWILIGHT
{
	[MemberAttribute(0, null)]
	public int index;

	[MemberAttribute(1, null)]
	public int reply;

	public MSGC2S_GODSTWILIGHT_REPLYMATCH()
		: base(3)
	{
		index = 0;
		reply = 0;
	}

}
/// <summary>
/// This class has the same index and reply fields as MSGC2S_GODSTWILIGHT_REPLYMATCH. Only the
/// subtype, 4 here and 3 there, tells them apart.
/// </summary>
public class MSGC2S_GODSTWILIGHT_REPLYENTER : MSGC2S_GODSTWILIGHT
{
	[MemberAttribute(0, null)]
	public int index;

	[MemberAttribute(1, null)]
	public int reply;

	public MSGC2S_GODSTWILIGHT_REPLYENTER()
		: base(4)
	{
		index = 0;
		reply = 0;
	}

}
/// <summary>
/// No payload: subtypes 5 and 6 are requests made of the subtype alone.
/// </summary>
public class MSGC2S_GODSTWILIGHT_REQTEAMMODEDATA : MSGC2S_GODSTWILIGHT
{
	public MSGC2S_GODSTWILIGHT_REQTEAMMODEDATA()
		: base(5)
	{
	}

}
public class MSGC2S_GODSTWILIGHT_REQCHALLENGEMODEDATA : MSGC2S_GODSTWILIGHT
{
	public MSGC2S_GODSTWILIGHT_REQCHALLENGEMODEDATA()
		: base(6)
	{
	}

}
public class MSGC2S_GODSTWILIGHT_WORSHIP : MSGC2S_GODSTWILIGHT
{
	[MemberAttribute(0, null)]
	public int rank;

	public MSGC2S_GODSTWILIGHT_WORSHIP()
		: base(12)
	{
		rank = 0;
	}

}
/// <summary>
/// 指引列表
/// </summary>
public class MSGC2S_GUIDELIST : MSGC2S_BASEMSG
{
    /// <summary>
    /// The number 35 goes to MSGC2S_BASEMSG. The next class uses 36, but passes it to MSGC2S_MISC.
    /// </summary>
    public MSGC2S_GUIDELIST()
        : base(35)
    {
    }
}
public class MSGC2S_MISC_GUIDEACTIVE : MSGC2S_MISC
{
    [MemberAttribute(0, null)]
    public int index;

    public MSGC2S_MISC_GUIDEACTIVE()
        : base(36)
    {
        index = 0;
    }
}
/// <summary>
/// The group number is 22, and only the byte constructor exists. The subclasses pass 1 and 2.
/// </summary>
public class MSGC2S_ASKANSWER : MSGC2LOGIC
{

    [MemberAttribute(0, null)]
    public byte msgtype;

    public MSGC2S_ASKANSWER(byte type)
        : base(22)
    {
        msgtype = type;
    }
}

/// <summary>
/// 获取当前活动列表
/// </summary>
public class MSGC2S_QUESTASKANSWER : MSGC2S_ASKANSWER
{
    public MSGC2S_QUESTASKANSWER()
        : base(1)
    {
    }
}

/// <summary>
/// 选择答案
/// </summary>
public class MSGC2S_ASKANSWERCHOOSE : MSGC2S_ASKANSWER
{
    [MemberAttribute(0, null)]
    public uint cid;

    [MemberAttribute(1, null)]
    public int chooseindex;

    /// <summary>
    /// bVIPCheck is an int rather than a bool, and the constructor starts it at 0.
    /// </summary>
    [MemberAttribute(2, null)]
    public int bVIPCheck;

    public MSGC2S_ASKANSWERCHOOSE()
        : base(2)
    {
        cid = 0u;
        chooseindex = 0;
        bVIPCheck = 0;
    }
}
/// <summary>
/// The family depot requests pass 100, 101, 102 and 103 to MSGC2S_FAMILY.
/// </summary>
public class MSGC2S_FAMILY_QUESTDEPOTLIST : MSGC2S_FAMILY
{
    public MSGC2S_FAMILY_QUESTDEPOTLIST()
        : base(100)
    {
    }
}
public class MSGC2S_FAMILY_DONATEDEPOTGOODS : MSGC2S_FAMILY
{
    [MemberAttribute(0, null)]
    public uint goodsid;

    public MSGC2S_FAMILY_DONATEDEPOTGOODS()
        : base(101)
    {
        goodsid = 0u;
    }

}

public class MSGC2S_FAMILY_EXCHANGEDEPOTGOODS : MSGC2S_FAMILY
{
    [MemberAttribute(0, null)]
    public int nType;

    [MemberAttribute(1, null)]
    public uint baseindex;

    [MemberAttribute(2, null)]
    public int num;

    public MSGC2S_FAMILY_EXCHANGEDEPOTGOODS()
        : base(102)
    {
        nType = 0;
        // num is not assigned here and keeps the int default of 0.
        baseindex = 0u;
    }
}

public class MSGC2S_FAMILY_DELETEDEPOTLIST : MSGC2S_FAMILY
{
    /// <summary>
    /// num counts the entries in goodsIndex, the array that follows it.
    /// </summary>
    [MemberAttribute(0, "goodsIndex")]
    public int num;

    /// <summary>
    /// The constructor does not allocate goodsIndex, so it stays null until the caller assigns an
    /// array.
    /// </summary>
    [MemberAttribute(1, null)]
    public uint[] goodsIndex;

    public MSGC2S_FAMILY_DELETEDEPOTLIST()
        : base(103)
    {
    }

}


/// <summary>
/// 任务的客户端开关
/// </summary>
public class MSGC2S_QUESTCLIENTSWITCH : MSGC2S_BASEMSG
{
    [MemberAttribute(0, null)]
    public int nType;

    /// <summary>
    /// 103 is the same number that MSGC2S_FAMILY_DELETEDEPOTLIST passes, but this class hands it to
    /// MSGC2S_BASEMSG instead of MSGC2S_FAMILY.
    /// </summary>
    public MSGC2S_QUESTCLIENTSWITCH() : base(103)
    {
    nType = 0;
    }
}

/// <summary>
/// 客户端开关信息
/// </summary>
public class MSGS2C_CLIENTSWITCHINFO : MSGS2C_BASEMSG
{
    [MemberAttribute(0, null)]
    public int nType;

    [MemberAttribute(1, null)]
    public int nValue;

    /// <summary>
    /// This type derives from MSGS2C_BASEMSG rather than an MSGC2S base. It takes its number from
    /// MSGPARAM.BASEMSG_SWICH instead of a literal.
    /// </summary>
    public MSGS2C_CLIENTSWITCHINFO() : base(MSGPARAM.BASEMSG_SWICH)
    {
      nType = 0;
      nValue = 0;
    }
}



#region 脱单时装
/// <summary>
/// The group number is 119, and only the byte constructor exists. The subclasses pass subtypes 1 to
/// 5.
/// </summary>
public class MSGC2S_NEWFASHION:MSGC2LOGIC
{
	[MemberAttribute(0, null)]
	public byte msgtype;

	public MSGC2S_NEWFASHION(byte type)
		: base(119)
	{
		msgtype = type;
	}

}
//脱单时装
public class MSGC2S_NEWFASHION_BUY : MSGC2S_NEWFASHION
{
	/// <summary>
	/// BUY, WEAR, UNDRESS and RANKUP each carry this single uint index. Only their subtypes, 1 to
	/// 4, differ.
	/// </summary>
	[MemberAttribute(0, null)]
	public uint index;

	public MSGC2S_NEWFASHION_BUY()
		: base(1)
	{
		index = 0u;
	}

}
public class MSGC2S_NEWFASHION_WEAR : MSGC2S_NEWFASHION
{
	[MemberAttribute(0, null)]
	public uint index;

	public MSGC2S_NEWFASHION_WEAR()
		: base(2)
	{
		index = 0u;
	}
}
public class MSGC2S_NEWFASHION_UNDRESS : MSGC2S_NEWFASHION
{
	[MemberAttribute(0, null)]
	public uint index;

	public MSGC2S_NEWFASHION_UNDRESS()
		: base(3)
	{
		index = 0u;
	}
}
public class MSGC2S_NEWFASHION_RANKUP:MSGC2S_NEWFASHION
{
	[MemberAttribute(0, null)]
	public uint index;
	
	public MSGC2S_NEWFASHION_RANKUP()
		:base(4)
	{
		index = 0u;
	}
}
public class MSGC2S_NEWFASHION_DECOMPOSE:MSGC2S_NEWFASHION
{
	[MemberAttribute(0, null)]
	public int num;

	/// <summary>
	/// The constructor does not allocate fasions, so it stays null until assigned. num starts at 0.
	/// </summary>
	[MemberAttribute(1, null)]
	public uint[] fasions;

	public MSGC2S_NEWFASHION_DECOMPOSE()
		: base(5)
	{
		num = 0;
	}

}

#endregion
/// <summary>
/// 游戏中收取玩家账号信息
/// </summary>

public class MSGC2S_MISC_COLLECTACCOUNTINFO : MSGC2S_MISC
{
	[MemberAttribute(0, 32)]
    public string szQQ;

    [MemberAttribute(1, 32)]
    public string szPhone;

    public MSGC2S_MISC_COLLECTACCOUNTINFO()
        : base(84)
    {
        // These two strings start as string.Empty, while every other string field in this code is
        // left null by its constructor.
        szQQ = string.Empty;
        szPhone = string.Empty;
    }

}
/// <summary>
/// 亲密度提升
/// </summary>
public class MSGC2S_NRELATION_INTIMACY : MSGC2S_NRELATION
{
    [MemberAttribute(0, null)]
    public uint nID;

    /// <summary>
    /// The MSGC2S_NRELATION requests here pass 19 and 20.
    /// </summary>
    public MSGC2S_NRELATION_INTIMACY()
        : base(19)
    {
        nID = 0u;
    }
}
/// <summary>
/// 花道具添加亲密度
/// </summary>
public class MSGC2S_NRELATION_FLOWER_ADD_INTIMACY : MSGC2S_NRELATION
{
    [MemberAttribute(0, null)]
    public int nGoodsIndex;

    [MemberAttribute(1, null)]
    public int nCount;

    /// <summary>
    /// The friend identifier is a uint, while the goods index and count are ints.
    /// </summary>
    [MemberAttribute(2, null)]
    public uint nFriendID;

    public MSGC2S_NRELATION_FLOWER_ADD_INTIMACY()
        : base(20)
    {
        nGoodsIndex = 0;
        nCount = 0;
        nFriendID = 0u;
    }
}
public class MSGC2S_STIGMATA : MSGC2LOGIC
{
    [MemberAttribute(0, null)]
    public byte msgtype;

    /// <summary>
    /// The group number is 126. Subtypes 1 to 3 carry no payload, and subtype 4 adds nSkillID.
    /// </summary>
    public MSGC2S_STIGMATA(byte type) : base(126)
    {
        msgtype = type;
    }
}
public class MSGC2S_STIGMATA_LEVELUP : MSGC2S_STIGMATA
{
    public MSGC2S_STIGMATA_LEVELUP()
        : base(1)
    {
    }
}
public class MSGC2S_STIGMATA_DUST_DECOMPOSE : MSGC2S_STIGMATA
{
    public MSGC2S_STIGMATA_DUST_DECOMPOSE()
        : base(2)
    {
    }
}
public class MSGC2S_STIGMATA_STARUP : MSGC2S_STIGMATA
{
    public MSGC2S_STIGMATA_STARUP()
        : base(3)
    {
    }
}
public class MSGC2S_STIGMATA_SKILLUP : MSGC2S_STIGMATA
{
    [MemberAttribute(0, null)]
    public int nSkillID;

    public MSGC2S_STIGMATA_SKILLUP()
        : base(4)
    {
        nSkillID = 0;
    }
}
public class MSGC2S_SHENGWU : MSGC2LOGIC
{
    [MemberAttribute(0, null)]
    public byte msgtype;

    /// <summary>
    /// The group number is 129. ACTIVATE, LVUP and HUANLING carry one int index, and DECOMPOSE
    /// carries an array.
    /// </summary>
    public MSGC2S_SHENGWU(byte type) : base(129)
    {
        msgtype = type;
    }
}
public class MSGC2S_SHENGWU_ACTIVATE : MSGC2S_SHENGWU
{
    [MemberAttribute(0, null)]
    public int index;

    public MSGC2S_SHENGWU_ACTIVATE()
        : base(1)
    {
        index = 0;
    }
}
public class MSGC2S_SHENGWU_DECOMPOSE : MSGC2S_SHENGWU
{
    /// <summary>
    /// The string "data" names the array field declared just after, in the same way as num and
    /// goodsIndex in MSGC2S_FAMILY_DELETEDEPOTLIST.
    /// </summary>
    [MemberAttribute(0, "data")]
    public int num;

    [MemberAttribute(1, null)]
    public uint[] data;

    public MSGC2S_SHENGWU_DECOMPOSE()
        : base(2)
    {
        // The constructor does not create data, so it stays null until the caller assigns an
        // array.
        num = 0;
    }
}
public class MSGC2S_SHENGWU_LVUP : MSGC2S_SHENGWU
{
    [MemberAttribute(0, null)]
    public int index;

    public MSGC2S_SHENGWU_LVUP()
        : base(3)
    {
        index = 0;
    }
}
public class MSGC2S_SHENGWU_HUANLING : MSGC2S_SHENGWU
{
    [MemberAttribute(0, null)]
    public int index;

    public MSGC2S_SHENGWU_HUANLING()
        : base(4)
    {
        index = 0;
    }
}

/// <summary>
/// 专属系统
/// </summary>
public class MSGC2S_SPEC : MSGC2LOGIC
{
	[MemberAttribute(0, null)]
	public byte msgtype;

	/// <summary>
	/// The group number is 131. Subtypes 1 and 4 have no payload, 2 carries m_type and 3 carries
	/// number.
	/// </summary>
	public MSGC2S_SPEC(byte type)
		: base(131)
	{
		msgtype = type;
	}
}

/// <summary>
/// 祝灵升级
/// </summary>
public class MSGC2S_ZHULING_LEVUEUP : MSGC2S_SPEC
{
	
	public MSGC2S_ZHULING_LEVUEUP()
		: base(1)
	{
		
	}
}

/// <summary>
/// 专属装备升级
/// </summary>
public class MSGC2S_SPEC_LEVUEUP : MSGC2S_SPEC
{
	[MemberAttribute(0, null)]
	public int m_type;

	public MSGC2S_SPEC_LEVUEUP()
		: base(2)
	{
		m_type = 0;
	}
}

/// <summary>
/// 进入副本
/// </summary>
public class MSGC2S_FUBEN_JOIN : MSGC2S_SPEC
{
	[MemberAttribute(0, null)]
	public int number;

	public MSGC2S_FUBEN_JOIN()
		: base(3)
	{
		number = 0;
	}
}

/// <summary>
/// 扫荡 
/// </summary>
public class MSGC2S_FUBEN_SAODANG : MSGC2S_SPEC
{
	public MSGC2S_FUBEN_SAODANG()
		: base(4)
	{

	}
}


public class MSGC2S_ACTIVITYSHOPBUY : MSGC2S_BASEMSG
{
	[MemberAttribute(0, null)]
    public int nACTIVITYID;

	/// <summary>
	/// lIdx is a byte, so it is limited to values from 0 to 255. The other fields are an int and
	/// two uints.
	/// </summary>
	[MemberAttribute(1, null)]
    public byte lIdx;

	[MemberAttribute(2, null)]
	public uint dwGoodsIndex;

	[MemberAttribute(3, null)]
	public uint dwAmount;

  

	/// <summary>
	/// The number 106 goes straight to MSGC2S_BASEMSG with no subtype byte.
	/// </summary>
	public MSGC2S_ACTIVITYSHOPBUY()
		: base(106)
	{
        nACTIVITYID = 0;
        lIdx = 0;
        dwGoodsIndex = 0u;
		dwAmount = 0u;
	}
}

public class MSGC2S_MSERVERANSWER:MSGC2LOGIC
{
	[MemberAttribute(0, null)]
	public byte msgtype;

	/// <summary>
	/// The group number is 127. The one subclass here, MSGC2S_MSERVERANSWER_SELECT, passes 1.
	/// </summary>
	public MSGC2S_MSERVERANSWER(byte type)
		: base(127)
	{
		msgtype = type;
	}

}
public class MSGC2S_MSERVERANSWER_SELECT : MSGC2S_MSERVERANSWER
{
	[MemberAttribute(0, null)]
	public int select;

	public MSGC2S_MSERVERANSWER_SELECT()
		: base(1)
	{
		select = 0;
	}
}

/// <summary>
/// 战魂系统
/// </summary>
public class MSGC2S_SEAL : MSGC2LOGIC
{
    [MemberAttribute(0, null)]
    public byte msgtype;

    /// <summary>
    /// The group number is 130. ACTIVATE and USE carry an nSealID, and QUEST_INFO (subtype 3)
    /// carries nothing.
    /// </summary>
    public MSGC2S_SEAL(byte type)
        : base(130)
    {
        msgtype = type;
    }
}

/// <summary>
/// 战魂激活
/// </summary>
public class MSGC2S_SEAL_ACTIVATE : MSGC2S_SEAL
{
    [MemberAttribute(0, null)]
    public uint nSealID;

    public MSGC2S_SEAL_ACTIVATE()
        : base(1)
    {
        nSealID = 0u;
    }
}
/// <summary>
/// 战魂使用
/// </summary>
public class MSGC2S_SEAL_USE : MSGC2S_SEAL
{
    [MemberAttribute(0, null)]
    public uint nSealID;

    public MSGC2S_SEAL_USE()
        : base(2)
    {
        nSealID = 0u;
    }
}
/// <summary>
/// 任务列表请求
/// </summary>
public class MSGC2S_SEAL_QUEST_INFO : MSGC2S_SEAL
{
    public MSGC2S_SEAL_QUEST_INFO()
        : base(3)
    {
    }
}


/// <summary>
/// 魅力值系统
/// </summary>
public class MSGC2S_CHARM : MSGC2LOGIC
{
	[MemberAttribute(0, null)]
	public byte msgtype;

	/// <summary>
	/// The group number is 132. Its subclasses are named MSGC2LOGIC_* but still derive from this
	/// class, passing subtypes 1 to 3.
	/// </summary>
	public MSGC2S_CHARM(byte type)
		: base(132)
	{
		msgtype = type;
	}
}
/// <summary>
/// 请求用竖大拇指点赞
/// </summary>
public class MSGC2LOGIC_CHARM_THUMB_UP : MSGC2S_CHARM
{
	[MemberAttribute(0, null)]
	public uint id;

	public MSGC2LOGIC_CHARM_THUMB_UP()
		: base(1)
	{
		id = 0u;
	}
}
/// <summary>
///  请求用鲜花支持User
/// </summary>
public class MSGC2LOGIC_PLACE_FLOWERS : MSGC2S_CHARM
{
	[MemberAttribute(0, null)]
	public uint id;

	[MemberAttribute(1, null)]
	public int goodsid;

	public MSGC2LOGIC_PLACE_FLOWERS()
		: base(2)
	{
		id = 0u;
		goodsid = 0;
	}
}

/// <summary>
/// 请求用掷鸡蛋嘲笑使用者 
/// </summary>
public class MSGC2LOGIC_THROW_EGG : MSGC2S_CHARM
{
	/// <summary>
	/// This class has the same shape as MSGC2LOGIC_PLACE_FLOWERS, a uint id followed by an int
	/// goodsid. Subtype 3 here against 2 there is what separates them.
	/// </summary>
	[MemberAttribute(0, null)]
	public uint id;

	[MemberAttribute(1, null)]
	public int goodsid;

	public MSGC2LOGIC_THROW_EGG()
		: base(3)
	{
		id = 0u;
		goodsid = 0;
	}
}


/// <summary>
/// 萌兽系统
/// </summary>
public class MSGC2S_POKEDEX : MSGC2LOGIC
{
	[MemberAttribute(0, null)]
	public byte msgtype;

	/// <summary>
	/// The group number is 134, and the subclasses pass subtypes 1 to 5. BUY_OPEN (subtype 4) has
	/// no payload.
	/// </summary>
	public MSGC2S_POKEDEX(byte type)
		: base(134)
	{
		msgtype = type;
	}
}

public class MSGC2S_POKEDEX_LEVELUP : MSGC2S_POKEDEX
{
	[MemberAttribute(0, null)]
	public uint id;

	public MSGC2S_POKEDEX_LEVELUP()
		: base(1)
	{
		id = 0u;
	}
}
public class MSGC2S_POKEDEX_BUY : MSGC2S_POKEDEX
{
	[MemberAttribute(0, null)]
	public uint id;

	[MemberAttribute(1, null)]
	public int nCount;

	public MSGC2S_POKEDEX_BUY()
		: base(2)
	{
		id = 0u;
		nCount = 0;
	}
}

public class MSGC2S_POKEDEX_SALE : MSGC2S_POKEDEX
{
	[MemberAttribute(0, null)]
	public uint id;

	public MSGC2S_POKEDEX_SALE()
		: base(3)
	{
		id = 0u;
	}
}

public class MSGC2S_POKEDEX_BUY_OPEN : MSGC2S_POKEDEX
{
	public MSGC2S_POKEDEX_BUY_OPEN()
		: base(4)
	{
	}
}
/// <summary>
/// 请求萌兽升级技能
/// </summary>
public class MSGC2S_POKEDEX_SKILL_LEVELUP : MSGC2S_POKEDEX
{
	[MemberAttribute(0, null)]
	public int quality;

	public MSGC2S_POKEDEX_SKILL_LEVELUP()
		: base(5)
	{
		quality = 0;
	}
}

/// <summary>
/// 符文系统
/// </summary>
public class MSGC2S_ELESKILL : MSGC2LOGIC
{
	[MemberAttribute(0, null)]
	public byte msgtype;

	/// <summary>
	/// The group number is 135. INLAY, DECOMPOSE, REMOVE and INTENSIFY pass 1 to 4.
	/// </summary>
	public MSGC2S_ELESKILL(byte type)
		: base(135)
	{
		msgtype = type;
	}
}

public class MSGC2S_ELESKILL_INLAY : MSGC2S_ELESKILL
{
	[MemberAttribute(0, null)]
	public uint runeid;

	[MemberAttribute(1, null)]
	public uint skillid;

	[MemberAttribute(2, null)]
	public int position;

	public MSGC2S_ELESKILL_INLAY()
		: base(1)
	{
		runeid = 0u;
		skillid = 0u;
		position = 0;
	}
}
public class MSGC2S_ELESKILL_DECOMPOSE : MSGC2S_ELESKILL
{
	[MemberAttribute(0, null)]
	public uint skillid;

	[MemberAttribute(1, null)]
	public int position;

	[MemberAttribute(2, null)]
	public int num;

	/// <summary>
	/// In this class runeid is a uint array at position 3. In MSGC2S_ELESKILL_INLAY and
	/// MSGC2S_ELESKILL_INTENSIFY it is a single uint. The constructor leaves the array null.
	/// </summary>
	[MemberAttribute(3, null)]
	public uint[] runeid;

	public MSGC2S_ELESKILL_DECOMPOSE()
		: base(2)
	{
		skillid = 0u;
		position = 0;
		num = 0;
	}
}

public class MSGC2S_ELESKILL_REMOVE : MSGC2S_ELESKILL
{
	[MemberAttribute(0, null)]
	public uint skillid;

	[MemberAttribute(1, null)]
	public int position;

	public MSGC2S_ELESKILL_REMOVE()
		: base(3)
	{
		skillid = 0u;
		position = 0;
	}
}

public class MSGC2S_ELESKILL_INTENSIFY : MSGC2S_ELESKILL
{
	[MemberAttribute(0, null)]
	public uint skillid;

	[MemberAttribute(1, null)]
	public uint runeid;

	public MSGC2S_ELESKILL_INTENSIFY()
		: base(4)
	{
		skillid = 0u;
		runeid = 0u;
	}

}

public class MSGS2C_RGNENTER : MSGS2C_BASEMSG
{
	/// <summary>
	/// This class holds fifteen payload fields at positions 0 to 14 and takes its number from
	/// MSGPARAM.BASEMSG_ENTERSCENE.
	/// </summary>
	[MemberAttribute(0, null)]
	public int nMapID;

	[MemberAttribute(1, null)]
	public int nMapResID;

	[MemberAttribute(2, null)]
	public int nRegionID;

	[MemberAttribute(3, null)]
	public int nRegionResID;

	[MemberAttribute(4, null)]
	public int nMaxLevelControl;

	/// <summary>
	/// Only two coordinates are carried, fX and fZ, both as floats.
	/// </summary>
	[MemberAttribute(5, null)]
	public float fX;

	[MemberAttribute(6, null)]
	public float fZ;

	[MemberAttribute(7, null)]
	public uint usage;

	[MemberAttribute(8, null)]
	public byte occupationcountry;

	[MemberAttribute(9, null)]
	public int dir;

	[MemberAttribute(10, null)]
	public int mindis;

	[MemberAttribute(11, null)]
	public int cHAngle;

	[MemberAttribute(12, null)]
	public int cVAngle;

	[MemberAttribute(13, null)]
    public int loginType;

	[MemberAttribute(14, null)]
	public int switchid;

	public MSGS2C_RGNENTER()
		: base(MSGPARAM.BASEMSG_ENTERSCENE)
	{
		nMapID = 0;
		nMapResID = 0;
		nRegionID = 0;
		nRegionResID = 0;
		nMaxLevelControl = 0;
		fX = 0f;
		fZ = 0f;
		usage = 0u;
		occupationcountry = 0;
		dir = 0;
		mindis = 0;
		cHAngle = 0;
		cVAngle = 0;
		switchid = 0;
        // loginType is reset last although its position, 13, comes before switchid at 14. All
        // fields are only reset to zero, so the order of these lines does not matter.
        loginType = 0;
	}

}

public class MSGS2C_SWITCHINFO : MSGS2C_NEWMOVE
{
	[MemberAttribute(0, null)]
	public int nMapid;

	[MemberAttribute(1, null)]
	public int nRegionid;

	/// <summary>
	/// The string "fLines" names the FLine[] field declared next. Each element's own fields carry
	/// MemberAttribute positions 0 and 1 inside FLine.
	/// </summary>
	[MemberAttribute(2, "fLines")]
	public int num;

	[MemberAttribute(3, null)]
	public FLine[] fLines;

	public MSGS2C_SWITCHINFO()
		: base(13)
	{
		// Only nMapid and nRegionid are reset. num keeps its int default of 0, and fLines stays
		// null.
		nMapid = 0;
		nRegionid = 0;
	}

}

/// <summary>
/// FLine is an element type with no base class. It holds two int fields, which its constructor
/// zeroes.
/// </summary>
public class FLine
	{
		[MemberAttribute(0, null)]
		public int nIndex;

		[MemberAttribute(1, null)]
		public int nRoomid;

		public FLine()
		{
			nIndex = 0;
			nRoomid = 0;
		}
	}

public class MSGS2C_NEWFVF : MSGLOGIC2C
{
	[MemberAttribute(0, null)]
	public byte msgtype;

	public MSGS2C_NEWFVF()
		: this(0)
	{

	}

	/// <summary>
	/// The enum value EMGametoScenecmd.enumNEW_FVF is cast to byte before it reaches MSGLOGIC2C.
	/// The parameterless constructor forwards subtype 0.
	/// </summary>
	public MSGS2C_NEWFVF(byte type)
		: base((byte)EMGametoScenecmd.enumNEW_FVF)
	{
		msgtype = type;
	}

}

public class MSGS2C_NEWFVF_ALLINFO : MSGS2C_NEWFVF
{
	[MemberAttribute(0, null)]
	public uint nOwnerFamilyID;

	[MemberAttribute(1, 32)]
	public string szOwnerFamilyName;

	[MemberAttribute(2, null)]
	public uint nOccupyCount;

	[MemberAttribute(3, null)]
	public byte ucAssignStatus;

	[MemberAttribute(4, null)]
	public uint nRoleID;

	[MemberAttribute(5, 32)]
	public string szRoleName;

	[MemberAttribute(6, "data")]
	public int num;
	
	[MemberAttribute(7, null)]
	public byte[] data;

	public MSGS2C_NEWFVF_ALLINFO()
		: base(1)
	{
		// Only nOwnerFamilyID is reset. The two strings and data stay null, and the numeric fields
		// keep their defaults.
		nOwnerFamilyID = 0u;
	}

}

/// <summary>
/// TradeWarBidListInfo is the element type of MSGS2C_NEWFVF_BIDRANKLIST.bidList. It has no
/// constructor, so its string starts null and its numbers start at 0.
/// </summary>
public class TradeWarBidListInfo
	{
		[MemberAttribute(0, null)]
		public uint nFamilyID;

		[MemberAttribute(1, 32)]
		public string szFamilyName;

		[MemberAttribute(2, null)]
		public int nTokenNum;

	}

	public class TradeWarOffcialInfo
	{
		[MemberAttribute(0, null)]
		public byte ucPos;

		[MemberAttribute(1, null)]
		public uint nRoleID;

		[MemberAttribute(2, 32)]
		public string szRoleName;

	}

public class MSGS2C_NEWFVF_BIDRANKLIST : MSGS2C_NEWFVF
{
	[MemberAttribute(0, null)]
	public int nSelfTokenNum;
	
	/// <summary>
	/// The string "bidList" names the TradeWarBidListInfo[] field declared next. The constructor
	/// sets num to 0 but does not allocate bidList.
	/// </summary>
	[MemberAttribute(1, "bidList")]
	public int num;
	
	[MemberAttribute(2, null)]
	public TradeWarBidListInfo[] bidList;

	public MSGS2C_NEWFVF_BIDRANKLIST()
		: base(2)
	{
		nSelfTokenNum = 0;
	    num = 0;
	}

}

public class MSGS2C_NEWFVF_UPDATEOFFICAL : MSGS2C_NEWFVF
{
    /// <summary>
    /// info is a single TradeWarOffcialInfo rather than an array. The constructor does not create
    /// it, so it stays null until assigned.
    /// </summary>
    [MemberAttribute(0, null)]
	public TradeWarOffcialInfo info;

	public MSGS2C_NEWFVF_UPDATEOFFICAL()
		: base(3)
	{
	}
}

public class MSGS2C_NEWFVF_SELECTCAMP : MSGS2C_NEWFVF
    {
	[MemberAttribute(0, null)]
        public byte ucSelectCamp;
        
	    /// <summary>
	    /// Subtype 4 of the MSGS2C_NEWFVF group. ucSelectCamp is a byte that starts at 0.
	    /// </summary>
	    public MSGS2C_NEWFVF_SELECTCAMP()
		    :base(4)
	{
		ucSelectCamp=0;
	}
}
