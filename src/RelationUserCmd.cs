/*
 * Rank and relation query messages built on RelationUserCmd, each constructor setting byParam to
 * its own subcommand so that request and return classes share one scheme. MemberAttribute indexes
 * give field order; string fields carry 32 as a second attribute argument. A count field's
 * attribute names the array "data" that comes after it. UserRankList, GodsDuskTotalRankInfo and
 * GodsDuskSingleRankInfo are the row types of those arrays.
 */
using System;

#pragma warning disable 169
#pragma warning disable 649
#pragma warning disable 414

/// <summary>
/// 查询关系用户信息指令
/// </summary>
public class RelationUserListCmd : RelationUserCmd
{
    [MemberAttribute(0)]
    public int nType;
    [MemberAttribute(1, 32)]
    public string szTime;
    [MemberAttribute(2)]
    public int rank;
    [MemberAttribute(3, 32)]
    public string szName;
    /// <summary>
    /// num's attribute names data and num comes just before it in index order; the constructor
    /// keeps num at 0 while data stays null.
    /// </summary>
    [MemberAttribute(4, "data")]
    public int num;
    [MemberAttribute(5)]
    public UserRankList[] data;

    /// <summary>
    /// Strings start as String.Empty rather than null, so an unfilled command has empty names and
    /// an empty list.
    /// </summary>
    public RelationUserListCmd()
    {
        byParam = (byte)RelationUserCmd_SubCmd.RELATION_USER_LIST_USERCMD_PARA;
        nType = 0;
        rank = 0;
        num = 0;
        szTime = String.Empty;
        szName = String.Empty;
    }
}

public class UserRankList
{
    [MemberAttribute(0)]
    public int nRank;//排名
    [MemberAttribute(1)]
    public uint nLevel;//等级
    [MemberAttribute(2)]
    public uint dwValue;
    [MemberAttribute(3)]
    public uint dwValue2;
    [MemberAttribute(4)]
    public long dwValue3;
    [MemberAttribute(5)]
    public long dwValue4;
    [MemberAttribute(6, 32)]
    public string szRoleName;
    [MemberAttribute(7, 32)]
    public string szFamilyName;//帮派名称
    [MemberAttribute(8)]
    public uint nFamilyPlayerNum;
    [MemberAttribute(9)]
    public uint nFamilyTotalPlayerNum;
    [MemberAttribute(10)]
    public uint roleid;
    [MemberAttribute(11)]
    public uint knight;
    [MemberAttribute(12)]
    public byte occ;
    [MemberAttribute(13)]
    public byte occstage;

    /// <summary>
    /// dwValue3, dwValue4, knight, occ and occstage are not set here and keep their default of 0.
    /// </summary>
    public UserRankList()
    {
        nRank = 0;
        nLevel = 0;
        dwValue = 0;
        dwValue2 = 0;
        nFamilyPlayerNum = 0;
        nFamilyTotalPlayerNum = 0;
        szRoleName = String.Empty;
        szFamilyName = String.Empty;
        roleid = 0;
    }
}

/// <summary>
/// Unlike RelationUserListCmd, the GodsTwilght commands take byParam from rankUserCmd_parameter;
/// this request sends only a stage number.
/// </summary>
public class GodsTwilghtRapidPlayerDataCmd : RelationUserCmd
{
    [MemberAttribute(0)]
    public int stage;
    public GodsTwilghtRapidPlayerDataCmd()
    {
        stage = 0;
        byParam = (byte)rankUserCmd_parameter.QUERY_GODSTWILGHTRAPIDPLAYERDATA_USER_RANK_PARA;
    }
}

public class GodsTwilghtRapidPlayerDataReturnCmd : RelationUserCmd
{
    [MemberAttribute(0)]
    public int stage;
    [MemberAttribute(1)]
    public uint kingPlayerID;
    [MemberAttribute(2, 32)]
    public string kingPlayerName;
    [MemberAttribute(3, 32)]
    public string kingServerName;
    [MemberAttribute(4, 32)]
    public string kingFamilyName;
    [MemberAttribute(5)]
    public int kingMinTime;
    [MemberAttribute(6)]
    public int kingFightPower;
    [MemberAttribute(7)]
    public int kingHeadPic;
    [MemberAttribute(8)]
    public int kingLevel;
    [MemberAttribute(9)]
    public int kingProf;

    /// <summary>
    /// Every field is set, including the three 32-length name strings, so an unfilled reply reads
    /// as stage 0 with empty names.
    /// </summary>
    public GodsTwilghtRapidPlayerDataReturnCmd()
    {
        byParam = (byte)rankUserCmd_parameter.QUERY_GODSTWILGHTRAPIDPLAYERDATA_USER_RETURN_RANK_PARA;
        stage = 0;
        kingPlayerID = 0;
        kingPlayerName = String.Empty;
        kingServerName = String.Empty;
        kingFamilyName = String.Empty;
        kingMinTime = 0;
        kingFightPower = 0;
        kingHeadPic = 0;
        kingLevel = 0;
        kingProf = 0;
    }
}

/// <summary>
/// Has no fields; the byParam value alone selects the overall rank list query.
/// </summary>
public class GodsTwilghtRankListCmd : RelationUserCmd
{
    public GodsTwilghtRankListCmd()
    {
        byParam = (byte)rankUserCmd_parameter.QUERY_GODSTWILGHTRANKLIST_USER_RANK_PARA;
    }
}

public class GodsTwilghtRankListReturnCmd : RelationUserCmd
{
    /// <summary>
    /// num counts the GodsDuskTotalRankInfo rows in data, which the constructor leaves null.
    /// </summary>
    [MemberAttribute(0, "data")]
    public int num;
    [MemberAttribute(1)]
    public GodsDuskTotalRankInfo[] data;

    public GodsTwilghtRankListReturnCmd()
    {
        byParam = (byte)rankUserCmd_parameter.QUERY_GODSTWILGHTRANKLIST_USER_RETURN_RANK_PARA;
        num = 0;
    }
}

/// <summary>
/// Row type for the overall list; it has no constructor, so its strings start null rather than
/// empty as in UserRankList.
/// </summary>
public class GodsDuskTotalRankInfo
{
    [MemberAttribute(0)]
    public int nRank;//排名
    [MemberAttribute(1)]
    public uint playerID;
    [MemberAttribute(2)]
    public int playerCamp;
    [MemberAttribute(3)]
    public int playerProp;
    [MemberAttribute(4)]
    public int maxstageid;
    [MemberAttribute(5)]
    public int minTime;
    [MemberAttribute(6, 32)]
    public string playerName;
    [MemberAttribute(7, 32)]
    public string serverName;
}

public class GodsTwilghtStageRankListCmd : RelationUserCmd
{
    [MemberAttribute(0)]
    public int stage;
    public GodsTwilghtStageRankListCmd()
    {
        stage = 0;
        byParam = (byte)rankUserCmd_parameter.QUERY_GODSTWILGHTSTAGERANKLIST_USER_RANK_PARA;
    }
}

public class GodsTwilghtStageRankListReturnCmd : RelationUserCmd
{
    /// <summary>
    /// stage comes before the count, so the reply states which stage its rows belong to.
    /// </summary>
    [MemberAttribute(0)]
    public int stage;
    [MemberAttribute(1, "data")]
    public int num;
    [MemberAttribute(2)]
    public GodsDuskSingleRankInfo[] data;

    public GodsTwilghtStageRankListReturnCmd()
    {
        byParam = (byte)rankUserCmd_parameter.QUERY_GODSTWILGHTSTAGERANKLIST_USER_RETURN_RANK_PARA;
        stage = 0;
        num = 0;
    }
}

/// <summary>
/// Per-stage counterpart of GodsDuskTotalRankInfo: singleTime takes the place of maxstageid and
/// minTime, and strings also start null.
/// </summary>
public class GodsDuskSingleRankInfo
{
    [MemberAttribute(0)]
    public int nRank;
    [MemberAttribute(1)]
    public uint playerID;
    [MemberAttribute(2)]
    public int playerCamp;
    [MemberAttribute(3)]
    public int playerProp;
    [MemberAttribute(4)]
    public int singleTime;
    [MemberAttribute(5, 32)]
    public string playerName;
    [MemberAttribute(6, 32)]
    public string serverName;
}

public class GodsTwilghtReqStatueCmd : RelationUserCmd
{
    //总计多少个
    [MemberAttribute(0)]
    public int rankTotal;
    public GodsTwilghtReqStatueCmd()
    {
        byParam = (byte)rankUserCmd_parameter.QUERY_GODSTWILGHT_REQSTATUE_USER_RANK_PARA;
        rankTotal = 0;
    }
}

public class GodsTwilghtReplyStatueCmd : RelationUserCmd
{
    [MemberAttribute(0)]
    public int rank;
    [MemberAttribute(1)]
    public uint playerID;
    [MemberAttribute(2, 32)]
    public string serverName;
    /// <summary>
    /// The reply ends in a count and num raw bytes that this class does not interpret.
    /// </summary>
    [MemberAttribute(3, "data")]
    public int num;
    [MemberAttribute(4)]
    public byte[] data;

    public GodsTwilghtReplyStatueCmd()
    {
        byParam = (byte)rankUserCmd_parameter.QUERY_GODSTWILGHT_REPLYSTATUE_USER_RANK_PARA;
        rank = 0;
        playerID = 0;
        serverName = String.Empty;
        num = 0;
    }
}

public class GodsTwilghtRapidPlayerDataDetailCmd : RelationUserCmd
{
    [MemberAttribute(0)]
    public int stage;
    public GodsTwilghtRapidPlayerDataDetailCmd()
    {
        stage = 0;
        byParam = (byte)rankUserCmd_parameter.QUERY_GODSTWILGHT_RAPIDPLAYERDATA_DETAIL_USER_RANK_PARA;
    }
}

/// <summary>
/// Same count-plus-bytes tail as GodsTwilghtReplyStatueCmd, keyed by playerid instead of rank and
/// server.
/// </summary>
public class GodsTwilghtRapidPlayerDataDetailReturnCmd : RelationUserCmd
{
    [MemberAttribute(0)]
    public uint playerid;
    [MemberAttribute(1, "data")]
    public int num;
    [MemberAttribute(2)]
    public byte[] data;
    public GodsTwilghtRapidPlayerDataDetailReturnCmd()
    {
        byParam = (byte)rankUserCmd_parameter.QUERY_GODSTWILGHT_RAPIDPLAYERDATA_DETAIL_USER_RANK_RETURN_PARA;
        playerid = 0;
        num = 0;
    }
}
