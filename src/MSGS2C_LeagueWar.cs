/// <summary>
/// 家族对战战盟战逻辑
/// </summary>
public class MSGS2C_LEAGUE_WAR : MSGLOGIC2C
{
    /// <summary>
    /// Subtype code; set from the byte constructor, so subclasses fix it to their LEAGUE_WARType
    /// value and a parameterless instance gets s2c_Null.
    /// </summary>
    [Member(0)]
    public byte msgtype;

    public MSGS2C_LEAGUE_WAR()
        : this((byte)LEAGUE_WARType.s2c_Null)
    {
    }

    /// <summary>
    /// Passes LogicSType_LeagueWAR to the base for every subclass, which leaves msgtype as the
    /// per-message subtype.
    /// </summary>
    public MSGS2C_LEAGUE_WAR(byte utype)
        : base((byte)LOGICSTYPE.LogicSType_LeagueWAR)
    {
        msgtype = utype;
    }
}

/// <summary>
/// 进入战盟战服务器下发数据
/// </summary>
public class MSGS2C_LEAGUE_WAR_SCREEN : MSGS2C_LEAGUE_WAR
{
    /// <summary>
    /// Number of TradeLeagueWarInfo entries; the attribute string names data as the array this
    /// count goes with.
    /// </summary>
    [Member(0, "data")]
    public int num;
    [Member(1)]
    public TradeLeagueWarInfo[] data;

    /// <summary>
    /// Only num is reset; data stays null until filled.
    /// </summary>
    public MSGS2C_LEAGUE_WAR_SCREEN()
        : base((byte)LEAGUE_WARType.s2c_screen)
    {
        num = 0;
    }
}

/// <summary>
/// 战盟战信息类
/// </summary>
public class TradeLeagueWarInfo
{
    /// <summary>
    /// 唯一ID 玩家ID or 家族ID
    /// </summary>
    [Member(0)]
    public uint nID;        
    /// <summary>
    /// 玩家自己的家族ID
    /// </summary>
    [Member(1)]       
    public uint nFamilyID;      
    /// <summary>
    /// 家族所在服务器ID
    /// </summary>
    [Member(2)]       
    public uint nServerID;      
    /// <summary>
    /// 玩家的排名
    /// </summary>
    [Member(3)]       
    public uint nRank;          
    /// <summary>
    /// 玩家的家族的家族等级
    /// </summary>
    [Member(4)]       
    public uint nFamilyLevel;   
    /// <summary>
    /// 1家族2个人
    /// </summary>
    [Member(5)]       
    public uint nGrade;         
     /// <summary>
     /// 家族拥有总人数
     /// </summary>
    [Member(6)]       
    public uint nFamilyAllCount;
    /// <summary>
    /// 家族拥有现有的人数
    /// </summary>
    [Member(7)]       
    public uint nFamilyNowCount;
    /// <summary>
    /// 家族的战力（个人战盟战力， 家族战盟战力）
    /// </summary>
    [Member(8)]       
    public uint nFamilyPower;   
    /// <summary>
    /// 战盟战积分
    /// </summary>
    [Member(9)]       
    public uint nIntegral;      
    /// <summary>
    /// 使用过的技能ID，前端上次选择
    /// </summary>
    [Member(10)]        
    public uint nUnionID;       
    /// <summary>
    /// 向对方宣战时间，冷却判断标准，不为-1前端会转变
    /// </summary>
    [Member(11)]
    public uint nDeclareWarID;
    /// <summary>
    /// 该玩家只能攻击了前端显示打一次
    /// </summary>
    [Member(12)]      
    public int nAttackFlag;     
    /// <summary>
    /// 竞拍数额 
    /// </summary>
    [Member(13)]      
    public uint nBidding;       
    /// <summary>
    ///  战敌ID玩家专属
    /// </summary>
    [Member(14)]      
    public uint nEnemyID;
    /// <summary>
    /// 玩家自己的家族名字
    /// </summary>
    [Member(15, 32)]
    public string cFamilyName;
    /// <summary>
    /// 家族族长
    /// </summary>
    [Member(16, 32)]
    public string cChairName;
    /// <summary>
    /// 服务器名字
    /// </summary>
    [Member(17, 32)]
    public string cServerName;

    /// <summary>
    /// Every field is set explicitly, the numbers to 0 and the three name strings to string.Empty,
    /// so a new entry holds no null strings.
    /// </summary>
    public TradeLeagueWarInfo()
    {
        nID = 0;     
        nFamilyID = 0;
        nServerID = 0;
        nRank = 0;
        nFamilyLevel = 0;
        nGrade = 0;
        nFamilyAllCount = 0;
        nFamilyNowCount = 0;
        nFamilyPower = 0;
        nIntegral = 0;
        nUnionID = 0;
        nDeclareWarID = 0;
        nAttackFlag = 0;
        nBidding = 0;
        nEnemyID = 0;
        cFamilyName = string.Empty;
        cChairName = string.Empty;
        cServerName = string.Empty;
    }
}

/// <summary>
/// 操作接口
/// </summary>
public class MSGS2C_LEAGUE_WAR_OPERATE_LIST : MSGS2C_LEAGUE_WAR
{
    /// <summary>
    /// 1.投降（不用知道对方ID） 2.战斗（知道对方ID）
    /// </summary>
    [Member(0)]
    public int nType;
    [Member(1)]
    public uint nID;


    /// <summary>
    /// Both fields start at 0, which matches neither operation type 1 nor 2 in the nType comment.
    /// </summary>
    public MSGS2C_LEAGUE_WAR_OPERATE_LIST()
        : base((byte)LEAGUE_WARType.s2c_Operate)
    {
        nType = 0;
        nID = 0;
    }
}

public class MSGS2C_LEAGUE_WAR_SYN_LIST : MSGS2C_LEAGUE_WAR
{
    /// <summary>
    /// Count for data, a bare list of uint values with no per-entry structure.
    /// </summary>
    [Member(0, "data")]
    public int num;
    [Member(1)]
    public uint[] data;

    public MSGS2C_LEAGUE_WAR_SYN_LIST()
        : base((byte)LEAGUE_WARType.s2c_SynList)
    {
        num = 0;

    }
}

public class MSGS2C_LEAGUE_WAR_MESSAGE_OPERATE : MSGS2C_LEAGUE_WAR
{
    /// <summary>
    /// 操作类型 1.发送 2.销毁
    /// </summary>
    [Member(0)]
    public int nType;
    /// <summary>
    /// 发送类型时：不为0.代表了回复,在该次战盟战每条流水ID不同
    /// </summary>
    [Member(1)]
    public uint nMessageID;
    /// <summary>
    /// 发送类型时：不为0. A发送B 此处填写B的ID      销毁类型时：填写自己的ID
    /// </summary>
    [Member(2)]
    public uint nID;
    /// <summary>
    /// 发送类型时：文字用于客户端显示
    /// </summary>
    [Member(3, 256)]
    public string cMessage;
    /// <summary>
    /// 发送时：文字发送时间
    /// </summary>
    [Member(4)]
    public uint nTime;

    /// <summary>
    /// nTime is not assigned here; as a uint it already defaults to 0, and cMessage starts as
    /// string.Empty rather than null.
    /// </summary>
    public MSGS2C_LEAGUE_WAR_MESSAGE_OPERATE()
        : base((byte)LEAGUE_WARType.s2c_MessageOperate)
    {
        nType = 0;
        nMessageID = 0;
        nID = 0;
        cMessage = string.Empty;
    }
}

/// <summary>
/// 消息流水信息记录
/// </summary>
public class MSGS2C_LEAGUE_WAR_SYN_MESSAGE : MSGS2C_LEAGUE_WAR
{
    [Member(0, "data")]
    public int num;

    /// <summary>
    /// Entries carry the same message ID, text and time fields as a single MESSAGE_OPERATE send.
    /// </summary>
    [Member(1)]
    public TradeLeagueWarMessageInfo[] data;

    public MSGS2C_LEAGUE_WAR_SYN_MESSAGE()
        : base((byte)LEAGUE_WARType.s2c_SynMessage)
    {
        num = 0;
    }
}

public class TradeLeagueWarMessageInfo
{
    [Member(0)]
    public uint nMessageID;
    [Member(1)]
    public uint nFromID;
    [Member(2, 256)]
    public string cMessage;
    [Member(3)]
    public uint nTime;

    /// <summary>
    /// As in the message operate constructor, nTime is left at its default of 0.
    /// </summary>
    public TradeLeagueWarMessageInfo()
    {
        nMessageID = 0;
        nFromID = 0;
        cMessage = string.Empty;
    }
}

/// <summary>
/// 战盟战家族信息更新
/// </summary>
public class MSGS2C_LEAGUE_WAR_UPDATE : MSGS2C_LEAGUE_WAR
{
    /// <summary>
    /// Int flag sent before the list; this file sets it only to 0 and gives no other values.
    /// </summary>
    [Member(0)]
    public int nHaveSelfInfo;
    /// <summary>
    /// Count for data, the same TradeLeagueWarInfo entries used by the screen message.
    /// </summary>
    [Member(1, "data")]
    public int num;
    [Member(2)]
    public TradeLeagueWarInfo[] data;

    public MSGS2C_LEAGUE_WAR_UPDATE()
        : base((byte)LEAGUE_WARType.s2c_UpdateList)
    {
        nHaveSelfInfo = 0;
        num = 0;
    }
}
/// <summary>
/// 战盟战战斗方式 单个挑战逻辑包
/// </summary>
public class MSGS2C_LEAGUE_WAR_FIGHT_ATTACK : MSGS2C_LEAGUE_WAR
{
    /// <summary>
    /// Count for data, a list of player ID and attack flag pairs.
    /// </summary>
    [Member(0, "data")]
    public int num;
    [Member(1)]
    public TradeLeagueCanAttack[] data;

    /// <summary>
    /// num starts at 0 and data stays null until filled.
    /// </summary>
    public MSGS2C_LEAGUE_WAR_FIGHT_ATTACK()
        : base((byte)LEAGUE_WARType.s2c_FightList)
    {
        num = 0; 
    }
}

/// <summary>
/// 挑战数据包
/// </summary>
public class TradeLeagueCanAttack
{
    [Member(0)]
    public uint nPlayerID;      //玩家ID
    [Member(1)]
    public int nAttackFlag;     //调整后战斗次数

    public TradeLeagueCanAttack()
    {
        nPlayerID = 0;
        nAttackFlag = 0;
    }
}

/// <summary>
/// 个人连杀排行接口
/// </summary>
public class MSGS2C_LEAGUE_WAR_KILL_RANK : MSGS2C_LEAGUE_WAR
{
    /// <summary>
    /// Count for data, a list of TradeLeagueSkillRank entries.
    /// </summary>
    [Member(0, "data")]
    public int num;
    [Member(1)]
    public TradeLeagueSkillRank[] data;

    public MSGS2C_LEAGUE_WAR_KILL_RANK()
        : base((byte)LEAGUE_WARType.s2c_KillRank)
    {
        num = 0;
    }
}

/// <summary>
/// One entry of the kill-streak ranking carried by MSGS2C_LEAGUE_WAR_KILL_RANK; both names default
/// to string.Empty.
/// </summary>
public class TradeLeagueSkillRank
{
    [Member(0)]
    public uint nPlayerID;      //玩家ID
    [Member(1)]
    public uint nRank;          //玩家排行
    [Member(2)]
    public uint nKillNum;       //连杀个数
    [Member(3, 32)]
    public string cPlayerName;  //玩家名字
    [Member(4, 32)]
    public string cFamilyName;  //家族名字

    public TradeLeagueSkillRank()
    {
        nPlayerID = 0;
        nRank = 0;
        nKillNum = 0;
        cPlayerName = string.Empty;
        cFamilyName = string.Empty;
    }
}

/// <summary>
/// NPC血量信息同步接口
/// </summary>
public class MSGS2C_LEAGUE_WAR_NPC_STATE : MSGS2C_LEAGUE_WAR
{
    /// <summary>
    /// Count for data, a list of TradeLeagueNpcState entries.
    /// </summary>
    [Member(0, "data")]
    public int num;
    [Member(1)]
    public TradeLeagueNpcState[] data;

    public MSGS2C_LEAGUE_WAR_NPC_STATE()
        : base((byte)LEAGUE_WARType.s2c_StateNpc)
    {
        num = 0;   
    }
}

public class TradeLeagueNpcState
{
    /// <summary>
    /// Index of the NPC this HP pair belongs to.
    /// </summary>
    [Member(0)]
    public uint nNPCIndex;
    /// <summary>
    /// Max and current HP are ulong, so values beyond the uint range fit; a new entry has both at
    /// 0.
    /// </summary>
    [Member(1)]
    public ulong ulMaxHP;
    [Member(2)]
    public ulong ulHP;

    public TradeLeagueNpcState()
    {
        nNPCIndex = 0;
        ulMaxHP = 0;
        ulHP = 0;
    }
}

/// <summary>
/// 战盟战使用技能接口
/// </summary>
public class MSGS2C_LEAGUE_WAR_USE_SKILL : MSGS2C_LEAGUE_WAR
{
    /// <summary>
    /// Same single field as MSGS2C_LEAGUE_WAR_SKILL_USE_COUNT; the two classes differ only in the
    /// subtype they pass, s2c_UseSkill versus s2c_Time.
    /// </summary>
    [Member(0)]
    public int nNowUseCount;

    public MSGS2C_LEAGUE_WAR_USE_SKILL()
        : base((byte)LEAGUE_WARType.s2c_UseSkill)
    {
        nNowUseCount = 0;
    }
}

public class MSGS2C_LEAGUE_WAR_SKILL_USE_COUNT : MSGS2C_LEAGUE_WAR
{
    /// <summary>
    /// Current use count, sent under the s2c_Time subtype.
    /// </summary>
    [Member(0)]
    public int nNowUseCount;

    public MSGS2C_LEAGUE_WAR_SKILL_USE_COUNT()
        : base((byte)LEAGUE_WARType.s2c_Time)
    {
        nNowUseCount = 0;
    }
}

/// <summary>
/// 结算接口
/// </summary>
public class MSGS2C_LEAGUE_WAR_COPY_ROOM_RESULT : MSGS2C_LEAGUE_WAR
{
    /// <summary>
    /// Result code, followed by kill count, experience and gold rewards as ulong, then a counted
    /// RoomSettleGoodsInfo list.
    /// </summary>
    [Member(0)]
    public uint nRet;
    [Member(1)]
    public int nKillNum;
    [Member(2)]
    public ulong nRewardPlayerExp;
    [Member(3)]
    public ulong nRewardPlayerGold;

    /// <summary>
    /// Count for data; the constructor zeroes every scalar but leaves data null.
    /// </summary>
    [Member(4, "data")]
    public int num;
    [Member(5)]
    public RoomSettleGoodsInfo[] data;

    public MSGS2C_LEAGUE_WAR_COPY_ROOM_RESULT()
        : base((byte)LEAGUE_WARType.s2c_copyroomresult)
    {
        nRet = 0;
        nKillNum = 0;
        nRewardPlayerExp = 0;
        nRewardPlayerGold = 0;
        num = 0;
    }
}

/// <summary>
/// 等待时间
/// </summary>
public class MSGS2C_LEAGUE_WAR_WAIT_TIME : MSGS2C_LEAGUE_WAR
{
    /// <summary>
    /// Wait time as a signed int; it starts at 0.
    /// </summary>
    [Member(0)]
    public int nTime;

    public MSGS2C_LEAGUE_WAR_WAIT_TIME()
        : base((byte)LEAGUE_WARType.s2c_WaitTime)
    {
        nTime = 0;
    }
}
