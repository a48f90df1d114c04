/// <summary>
/// 跨服战场逻辑
/// </summary>
public class MSGS2C_MSERVERARENA : MSGLOGIC2C
{
    /// <summary>
    /// Subtype code; each subclass sets it to its MServerArenaType value through the byte
    /// constructor.
    /// </summary>
    [Member(0)]
    public byte msgtype;

    public MSGS2C_MSERVERARENA()
        : this((byte)MServerArenaType.s2c_Null)
    {
    }

    /// <summary>
    /// All arena messages, including the MSERVERISLAND ones further down, pass
    /// LogicSType_MServerArena to the base.
    /// </summary>
    public MSGS2C_MSERVERARENA(byte type)
        : base((byte)LOGICSTYPE.LogicSType_MServerArena)
    {
        msgtype = type;
    }
};

//荣誉 积分
public class MSGS2C_MSERVERARENA_HONORSCORE : MSGS2C_MSERVERARENA
{
    [Member(0)]
    public int honor;
    [Member(1)]
    public int score;

    public MSGS2C_MSERVERARENA_HONORSCORE()
        : base((byte)MServerArenaType.s2c_honorscore)
    {
        honor = 0;
        score = 0;
    }
}

//胜利场次 参赛场次 连赢场次
public class MSGS2C_MSERVERARENA_WININFO : MSGS2C_MSERVERARENA
{
    [Member(0)]
    public int paramcount;
    [Member(1)]
    public int wincount;
    [Member(2)]
    public int conwincount;

    public MSGS2C_MSERVERARENA_WININFO()
        : base((byte)MServerArenaType.s2c_wininfo)
    {
        paramcount = 0;
        wincount = 0;
        conwincount = 0;
    }
}

//段位top3
public class MSGS2C_MSERVERARENA_TOP3 : MSGS2C_MSERVERARENA
{
    /// <summary>
    /// Unlike the other num fields here, this one is not linked to an array by its attribute; data
    /// is a single KFZCTOP3PlayerInfo object, not a list.
    /// </summary>
    [Member(0)]
    public int num;
    [Member(1)]
    public KFZCTOP3PlayerInfo data;

    /// <summary>
    /// Only num is set; data stays null until filled.
    /// </summary>
    public MSGS2C_MSERVERARENA_TOP3()
        : base((byte)MServerArenaType.s2c_top3)
    {
        num = 0;
    }
}

public class KFZCTOP3PlayerInfo
{
    [Member(0)]
    public int ScoreDan1;     //王者分数
    /// <summary>
    /// Byte count of data1. data2Length and data3Length size data2 and data3 the same way.
    /// </summary>
    [Member(1, "data1")]
    public int data1Length;
    /// <summary>
    /// Byte block sized by data1Length; this class does not interpret its contents.
    /// </summary>
    [Member(2)]
    public byte[] data1;

    /// <summary>
    /// Each tier repeats the same shape: a score, a byte count, then that many bytes.
    /// </summary>
    [Member(3)]
    public int ScoreDan2;     //宗师分数
    [Member(4, "data2")]
    public int data2Length;
    [Member(5)]
    public byte[] data2;

    [Member(6)]
    public int ScoreDan3;     //精英分数
    [Member(7, "data3")]
    public int data3Length;
    [Member(8)]
    public byte[] data3;
}

public class MSGS2C_MSERVERARENA_DAYTARGET_LIST : MSGS2C_MSERVERARENA
{
    /// <summary>
    /// Count for data; GetnFlagBynItemID scans only this many entries.
    /// </summary>
    [Member(0, "data")]
    public int num;

    [Member(1)]
    public KFZCDayTarget[] data;

    public MSGS2C_MSERVERARENA_DAYTARGET_LIST()
        : base((byte)MServerArenaType.s2c_daytargetinfo)
    {
        num = 0;
    }

    /// <summary>
    /// Linear search over the first num entries for one whose targetid equals nItemID, returning
    /// the first match or null; with targetids 5 and 7 and nItemID 7, the loop returns data[1] on
    /// its second pass.
    /// </summary>
    public KFZCDayTarget GetnFlagBynItemID(int nItemID)
    {
        for (int i = 0; i < num; i++)
        {
            // The null check sits inside the loop, so a null data makes every pass fail and the
            // method falls through to return null; num 0 skips the loop entirely.
            if (data != null && data[i].targetid == nItemID)
                return data[i];
        }
        return null;
    }
}

public class KFZCDayTarget
{
    [Member(0)]
    public int targetid;
    [Member(1)]
    public int curvalue;
    [Member(2)]
    public int isget;//1已领取
}

//领取单个目标奖励
public class MSGS2C_MSERVERARENA_DAYTARGET_REWARD : MSGS2C_MSERVERARENA
{
    [Member(0)]
    public int targetid;

    public MSGS2C_MSERVERARENA_DAYTARGET_REWARD()
        : base((byte)MServerArenaType.s2c_dtarget_reward)
    {
        targetid = 0;
    }
}

/// <summary>
/// Carries nothing beyond msgtype; the s2c_buycount subtype alone is the notice.
/// </summary>
public class MSGS2C_MSERVERARENA_BUYCOUNT : MSGS2C_MSERVERARENA
{   
    public MSGS2C_MSERVERARENA_BUYCOUNT()
        : base((byte)MServerArenaType.s2c_buycount)
    {
    }
}

//荣誉奖励列表
public class MSGS2C_MSERVERARENA_HONORREWARD_LIST : MSGS2C_MSERVERARENA
{
    /// <summary>
    /// Count for data, a bare int list.
    /// </summary>
    [Member(0, "data")]
    public int num;

    [Member(1)]
    public int[] data;

    public MSGS2C_MSERVERARENA_HONORREWARD_LIST()
        : base((byte)MServerArenaType.s2c_honortarget_list)
    {
        num = 0;
    }
}

//领取荣誉奖励
public class MSGS2C_MSERVERARENA_GETHONORREWARD : MSGS2C_MSERVERARENA
{
    [Member(0)]
    public int honortargetid;

    public MSGS2C_MSERVERARENA_GETHONORREWARD()
        : base((byte)MServerArenaType.s2c_gethonorreward)
    {
        honortargetid = 0;
    }
}

public class MSGS2C_MSERVERARENA_MATCHRESULT : MSGS2C_MSERVERARENA
{

    /// <summary>
    /// Matched opponent details: names, class byte, level and score, all starting empty or 0.
    /// </summary>
    [Member(0, 32)]
    public string servername;  //服务器名
    [Member(1, 32)]
    public string rolename;    //角色名
    [Member(2)]
    public byte occ;   //职业
    [Member(3)]
    public int level;//角色等级
    [Member(4)]
    public int score;//匹配到的积分

    public MSGS2C_MSERVERARENA_MATCHRESULT()
        : base((byte)MServerArenaType.s2c_matchresult)
    {
        servername = string.Empty;
        rolename = string.Empty;
        occ = 0;
        level = 0;
        score = 0;
    }
}

//发送挑战者信息
public class MSGS2C_MSERVERARENA_SUFFERINFO : MSGS2C_MSERVERARENA
{
    /// <summary>
    /// Challenger details; every field, including the two the comments mark as omitted, is reset in
    /// the constructor.
    /// </summary>
    [Member(0, 32)]
    public string rolename;//角色名
    [Member(1)]
    public uint level;//角色等级
    [Member(2)]
    public byte occ;//职业
    [Member(3)]
    public byte headpic;//挑战者头像 省略
    [Member(4)]
    public int direction;//方向 省略

    public MSGS2C_MSERVERARENA_SUFFERINFO()
        : base((byte)MServerArenaType.s2c_sufferinfo)
    {
        rolename = string.Empty;
        level = 0;
        occ = 0;
        headpic = 0;
        direction = 0;
    }
}

//回合信息	发送时机:挑战者信息一起发 和 剩余时间定时
public class MSGS2C_MSERVERARENA_FIGHTCTRL : MSGS2C_MSERVERARENA
{
    [Member(0)]
    public int round;//当前回合数 0表示未开始
    [Member(1)]
    public int remaintime;//剩余时间 单位s

    public MSGS2C_MSERVERARENA_FIGHTCTRL()
        : base((byte)MServerArenaType.s2c_fightctrl)
    {
        round = 0;
        remaintime = 0;
    }
}

//回合结算  发送时机:每回合战斗结束
public class MSGS2C_MSERVERARENA_ROUNDRESULT : MSGS2C_MSERVERARENA
{
    [Member(0)]
    public int round;//当前回合数 0表示未开始
    [Member(1)]
    public int roundresult1;//回合结果
    [Member(2)]
    public int roundresult2;
    [Member(3)]
    public int roundresult3;
    [Member(4)]
    public int remaintime;//剩余时间 单位s

    public MSGS2C_MSERVERARENA_ROUNDRESULT()
        : base((byte)MServerArenaType.s2c_roundresult)
    {
        round = 0;
        roundresult1 = 0;
        roundresult2 = 0;
        roundresult3 = 0;
        remaintime = 0;
    }

    /// <summary>
    /// Picks the result for the current round: round 1, 2 or 3 returns roundresult1, roundresult2
    /// or roundresult3, so round 2 with roundresult2 of 1 yields 1.
    /// </summary>
    public int CurrResult
    {
        get
        {
            switch (round)
            {
                case 1:
                    return roundresult1;
                case 2:
                    return roundresult2;
                case 3:
                    return roundresult3;
                // Round 0 (not started) and any round above 3 or below 0 land here and report 0,
                // the same value as an unset result.
                default:
                    return 0;
            }
        }
    }
}

//总回合结束通知例{胜败结果，连胜场次，胜利积分，荣誉点,剩余时间}
public class MSGS2C_MSERVERARENA_TOTALRESULT : MSGS2C_MSERVERARENA
{
    [Member(0)]
    public int result;//胜败结果  1:win	2:lose
    [Member(1)]
    public int conwincount;//本次连胜场次
    [Member(2)]
    public int score;//本次胜利获得的积分
    [Member(3)]
    public int honor;//本次榜单荣誉值
    [Member(4)]
    public int remaintime;//剩余时间 单位s

    public MSGS2C_MSERVERARENA_TOTALRESULT()
        : base((byte)MServerArenaType.s2c_totalresult)
    {
        result = 0;
        conwincount = 0;
        score = 0;
        honor = 0;
        remaintime = 0;
    }
}

//通知赛事已结算，并跳转
public class MSGS2C_MSERVERARENA_ENDMATCH : MSGS2C_MSERVERARENA
{
    /// <summary>
    /// No payload; the s2c_endmatch subtype is the whole message.
    /// </summary>
    public MSGS2C_MSERVERARENA_ENDMATCH()
        : base((byte)MServerArenaType.s2c_endmatch)
    {
    }
}

public class MSGS2C_MSERVERARENA_WORLDTOP100_LIST : MSGS2C_MSERVERARENA
{
    [Member(0)]
    public int seasonid;
    [Member(1)]
    public int selfrank;
    [Member(2)]
    public int paramcount;
    [Member(3)]
    public int wincount;
    [Member(4)]
    public int score;
    [Member(5)]
    public int isget;
    /// <summary>
    /// Count for data, the KFZCWORLDTOP100 entries that follow the player's own season stats.
    /// </summary>
    [Member(6, "data")]
    public int num;
    [Member(7)]
    public KFZCWORLDTOP100[] data;

    public MSGS2C_MSERVERARENA_WORLDTOP100_LIST()
        : base((byte)MServerArenaType.s2c_worldtop100_list)
    {
        seasonid = 0;
        selfrank = 0;
        paramcount = 0;
        wincount = 0;
        score = 0;
        isget = 0;
        num = 0;
    }
}

public class KFZCWORLDTOP100
{
    [Member(0)]
    public int rank;//排名 
    [Member(1, 32)]
    public string servername;//服务器名字
    [Member(2, 32)]
    public string rolename;//角色名字
    [Member(3)]
    public byte occ;//职业
    [Member(4)]
    public int occstage;//等阶
    [Member(5)]
    public int score;//分数
    [Member(6)]
    public int fightpower;//战力
}

public class MSGS2C_MSERVERARENA_ALLSEASONSTATE : MSGS2C_MSERVERARENA
{
    /// <summary>
    /// Count for data, one seasonid and isget pair per entry.
    /// </summary>
    [Member(0, "data")]
    public int num;

    [Member(1)]
    public KFZCSeasonRewardInfo[] data;

    public MSGS2C_MSERVERARENA_ALLSEASONSTATE()
        : base((byte)MServerArenaType.s2c_allseasonstate)
    {
        num = 0;
    }
}

public class KFZCSeasonRewardInfo
{
    [Member(0)]
    public int seasonid;
    [Member(1)]
    public int isget;//1已领取
}

//领取单个赛季排行达标奖励
public class MSGS2C_MSERVERARENA_WORLDTOP100_REWARD : MSGS2C_MSERVERARENA
{
    [Member(0)]
    public int seasonid;

    public MSGS2C_MSERVERARENA_WORLDTOP100_REWARD()
        : base((byte)MServerArenaType.s2c_worldtop100_reward)
    {
        seasonid = 0;
    }
}

//可发起匹配
public class MSGS2C_MSERVERARENA_BEGINMATCH : MSGS2C_MSERVERARENA
{
    /// <summary>
    /// No payload; the s2c_begin_match subtype alone is the notice.
    /// </summary>
    public MSGS2C_MSERVERARENA_BEGINMATCH()
        : base((byte)MServerArenaType.s2c_begin_match)
    {
    }
}

/// <summary>
/// 返回服务器排名列表
/// </summary>
public class MSGS2C_MSERVERISLAND_RANKLIST : MSGS2C_MSERVERARENA
{
    /// <summary>
    /// Derives from MSGS2C_MSERVERARENA, so despite the MSERVERISLAND name it travels as the
    /// s2c_serverisland_ranklist arena subtype; selfserverid comes before the counted list.
    /// </summary>
    [Member(0)]
    public int selfserverid;
    /// <summary>
    /// 总计个数
    /// </summary>
    [Member(1, "data")]
    public int num;

    [Member(2)]
    public KFEvilRankInfo[] data;

    public MSGS2C_MSERVERISLAND_RANKLIST()
        : base((byte)MServerArenaType.s2c_serverisland_ranklist)
    {
        selfserverid = 0;
        num = 0;
    }
}

public class KFEvilRankInfo
{
    [Member(0)]
    public int rank;
    [Member(1)]
    public int serverid;
    /// <summary>
    /// This isget is a string with attribute argument 32, unlike the int isget of KFZCDayTarget and
    /// KFZCSeasonRewardInfo; the constructor sets it to string.Empty.
    /// </summary>
    [Member(2, 32)]
    public string isget;
    [Member(3)]
    public int boom;
    public KFEvilRankInfo()
    {
        rank = 0;
        serverid = 0;
        isget = string.Empty;
        boom = 0;
    }
}

public class MSGS2C_MSERVERISLAND_EXPBUFF : MSGS2C_MSERVERARENA
{
    /// <summary>
    /// 昨日排行
    /// </summary>
    [Member(0)]
    public int yesrank;
    /// <summary>
    /// 经验加成比例 1.3倍则发130
    /// </summary>
    [Member(1)]
    public int expfactor;
    /// <summary>
    /// 下次刷新时间（凌晨）
    /// </summary>
    [Member(2)]
    public uint endtime;
    /// <summary>
    /// All three fields start at 0, so an unfilled message carries an expfactor of 0 rather than
    /// the 100 that, under the percent rule in the expfactor comment, would mean no bonus; 150
    /// would mean 1.5 times.
    /// </summary>
    public MSGS2C_MSERVERISLAND_EXPBUFF()
        : base((byte)MServerArenaType.s2c_serverisland_expbuff)
    {
        yesrank = 0;
        expfactor = 0;
        endtime = 0;
    }
}
