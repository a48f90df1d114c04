/*
 * Declares the message classes for a set of game features. Each message passes a type code up its
 * base-class constructors. Group bases such as MSGS2C_GODSTWILIGHT, MSGS2C_REWARDQUEST,
 * MSGS2C_REDPACKET and MSGS2C_STIGMATA send one fixed command code and keep a per-message sub-type
 * in msgtype, which every subclass fills through the byte constructor. Fields are marked with
 * MemberAttribute indices, and a count field names, by string, the array it goes with. Two classes
 * add logic of their own: the question-info message decodes a raw byte payload and shuffles its
 * answers, and the red-packet notice turns a seconds count into text through DataManager.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Has no fields; its whole content is the sub-type from MSG2C_MISC_TYPE, cast to byte for the
/// MSGS2C_MISC constructor.
/// </summary>
public class MSGS2C_MISC_SAFE_UNLOCK : MSGS2C_MISC
{
    public MSGS2C_MISC_SAFE_UNLOCK()
        : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_UNUSE_SAFELOCK)
    {
    }
}

/// <summary>
/// Group base for this family: the constructor always hands 90 to MSGLOGIC2C, and msgtype holds the
/// sub-type that each subclass supplies through the byte constructor.
/// </summary>
public class MSGS2C_GODSTWILIGHT : MSGLOGIC2C
{
    [MemberAttribute(0)]
    //神隕之陣 匹配相關的
    public byte msgtype;

    /// <summary>
    /// Chains to the byte constructor with 0, so a bare instance carries msgtype 0 rather than any
    /// subclass code.
    /// </summary>
    public MSGS2C_GODSTWILIGHT()
       : this(0)
    {
    }

    public MSGS2C_GODSTWILIGHT(byte type)
        : base(90)
    {
        this.msgtype = type;
    }
}

public class MSGS2C_GODSTWILIGHT_INVITEMATCH : MSGS2C_GODSTWILIGHT
{

    /// <summary>
    /// Indices restart at 0 here rather than continuing after the inherited msgtype, as they do in
    /// every subclass in this file.
    /// </summary>
    [MemberAttribute(0, 32)]
    public string inviter;

    [MemberAttribute(1)]
    public int index;

    [MemberAttribute(2)]
    public int cancelTimeLeft;

    /// <summary>
    /// Sub-type 3; inviter starts as an empty string, so it is not null before any value is
    /// assigned.
    /// </summary>
    public MSGS2C_GODSTWILIGHT_INVITEMATCH()
        : base(3)
    {
        this.inviter = string.Empty;
        this.index = 0;
        this.cancelTimeLeft = 0;
    }
}

public class MSGS2C_GODSTWILIGHT_INVITEENTER : MSGS2C_GODSTWILIGHT
{
    [MemberAttribute(0)]
    public int index;

    [MemberAttribute(1)]
    public int cancelTimeLeft;

    /// <summary>
    /// The "data" argument ties num to the data array field by name; this count-and-array pairing
    /// recurs throughout the file.
    /// </summary>
    [MemberAttribute(2, "data")]
    public int num;

    [MemberAttribute(3)]
    public MatchPlayerInfo[] data;

    /// <summary>
    /// Sub-type 4. Only index is set; cancelTimeLeft and num keep the language default of 0, and
    /// data stays null until it is assigned.
    /// </summary>
    public MSGS2C_GODSTWILIGHT_INVITEENTER()
        : base(4)
    {
        this.index = 0;
    }
}

/// <summary>
/// Element type of the invite-enter data array; it has no base class and no type code, so it only
/// travels inside another message.
/// </summary>
public class MatchPlayerInfo
{
    [MemberAttribute(0, 32)]
    public string serverName;
    [MemberAttribute(1, 32)]
    public string playerName;
    [MemberAttribute(2)]
    public uint playerID;
    [MemberAttribute(3)]
    public byte headPic;
    [MemberAttribute(4)]
    public int level;
    /// <summary>
    /// The playerID and reply pair is repeated in UpdateMatchPlayerInfo, which is the per-player
    /// content of the sync-status message.
    /// </summary>
    [MemberAttribute(5)]
    public int reply;
}



public class MSGS2C_GODSTWILIGHT_REPLYTEAMMODEDATA : MSGS2C_GODSTWILIGHT
{
    [MemberAttribute(0)]
    public int fightPower;

    [MemberAttribute(1)]
    public int maxStage;

    /// <summary>
    /// Sub-type 5; the team-mode reply carries only fight power and the highest stage, with no
    /// per-stage list.
    /// </summary>
    public MSGS2C_GODSTWILIGHT_REPLYTEAMMODEDATA()
        : base(5)
    {
        this.fightPower = 0;
        this.maxStage = 0;
    }
}

public class MSGS2C_GODSTWILIGHT_REPLYCHALLENGEMODEDATA : MSGS2C_GODSTWILIGHT
{
    [MemberAttribute(0)]
    public int fightPower;

    [MemberAttribute(1)]
    public int maxStage;

    [MemberAttribute(2, "data")]
    public int num;

    [MemberAttribute(3)]
    public StageInfo[] data;

    /// <summary>
    /// Sub-type 6, the challenge-mode counterpart: it adds a count and a StageInfo array, both
    /// starting empty (0 and null).
    /// </summary>
    public MSGS2C_GODSTWILIGHT_REPLYCHALLENGEMODEDATA()
        : base(6)
    {
        this.fightPower = 0;
        this.maxStage = 0;
        this.num = 0;
    }
}
/// <summary>
/// One record per stage in the challenge-mode reply: the stage number, a count and a minimum time,
/// all plain ints.
/// </summary>
public class StageInfo
{
    [MemberAttribute(0)]
    public int stage;
    [MemberAttribute(1)]
    public int count;
    [MemberAttribute(2)]
    public int minTime;
}

public class MSGS2C_GODSTWILIGHT_SYNCREPLYENTERSTATUS : MSGS2C_GODSTWILIGHT
{

    [MemberAttribute(0, "data")]
    public int num;

    [MemberAttribute(1)]
    public UpdateMatchPlayerInfo[] data;

    /// <summary>
    /// Sub-type 8; num starts at 0 and data stays null until it is filled.
    /// </summary>
    public MSGS2C_GODSTWILIGHT_SYNCREPLYENTERSTATUS()
        : base(8)
    {
        this.num = 0;
    }
}
/// <summary>
/// Carries only the id and reply value of a player, the subset of MatchPlayerInfo that a status
/// sync updates.
/// </summary>
public class UpdateMatchPlayerInfo
{

    [MemberAttribute(0)]
    public uint playerID;

    [MemberAttribute(1)]
    public int reply;
}

public class MSGS2C_GODSTWILIGHT_STAT : MSGS2C_GODSTWILIGHT
{
    [MemberAttribute(0)]
    public int timeout;

    [MemberAttribute(1)]
    public int type;

    [MemberAttribute(2)]
    public int stage;

    [MemberAttribute(3)]
    public int minTime;

    [MemberAttribute(4)]
    public int thisTime;

    /// <summary>
    /// Sub-type 11; every field starts at 0.
    /// </summary>
    public MSGS2C_GODSTWILIGHT_STAT()
        : base(11)
    {
        this.timeout = 0;
        this.type = 0;
        this.stage = 0;
        this.minTime = 0;
        this.thisTime = 0;
    }
}

public class MSGS2C_GODSTWILIGHT_SYNCMATCHSTATUS : MSGS2C_GODSTWILIGHT
{
    [MemberAttribute(0)]
    public int index;

    [MemberAttribute(1)]
    public int time;

    [MemberAttribute(2)]
    public int number;

    [MemberAttribute(3)]
    public uint leaderID;

    /// <summary>
    /// Sub-type 13. The family's literal codes 3, 4, 5, 6, 8, 11 and 13 are all distinct, which
    /// keeps the msgtype byte unambiguous among these classes.
    /// </summary>
    public MSGS2C_GODSTWILIGHT_SYNCMATCHSTATUS()
        : base(13)
    {
        this.index = 0;
        this.time = 0;
        this.number = 0;
        this.leaderID = 0;
    }
}

/// <summary>
/// Unlike the groups built on MSGLOGIC2C, MSGS2C_BASEMSG subclasses take their code directly from
/// an MSGPARAM constant and have no msgtype sub-type field.
/// </summary>
public class MSGLOGIC2C_PLAYER_GUIDE : MSGS2C_BASEMSG
{
    [MemberAttribute(0)]
    public int id;

    public MSGLOGIC2C_PLAYER_GUIDE()
        : base(MSGPARAM.BASEMSG_PLAYER_GUIDE)
    {
        this.id = 0;
    }
}
public class MSGS2C_GUIDELISTANSWER : MSGS2C_BASEMSG
{
    /// <summary>
    /// Count paired by name with the GuideRangeInfo array that follows.
    /// </summary>
    [MemberAttribute(0, "data")]
    public int num;
    [MemberAttribute(1)]
    public GuideRangeInfo[] data;

    public MSGS2C_GUIDELISTANSWER()
        : base(MSGPARAM.BASEMSG_GUIDELISTANSWER)
    {
        this.num = 0;
    }
}
/// <summary>
/// Each entry links a map, guide, position and range to a group, quest and condition value.
/// Positions are ints here, unlike the float positions in RandomBossInfo.
/// </summary>
public class GuideRangeInfo
{
    [MemberAttribute(0)]
    public int mapid;
    [MemberAttribute(1)]
    public int guideid;
    [MemberAttribute(2)]
    public int posx;
    [MemberAttribute(3)]
    public int posz;
    [MemberAttribute(4)]
    public int range;
    [MemberAttribute(5)]
    public int groupid;
    [MemberAttribute(6)]
    public int questid;
    [MemberAttribute(7)]
    public int condstatus;
}

//收取前端脚本播放信息
public class MSGS2C_PLAYCLIENTSCRIPT : MSGS2C_BASEMSG
{
    [MemberAttribute(0)]
    public int clientscriptid;

    /// <summary>
    /// The only field is the id of the script to play; it starts at 0.
    /// </summary>
    public MSGS2C_PLAYCLIENTSCRIPT()
        : base(MSGPARAM.BASEMSG_PLAYCLIENTSCRIPT)
    {
        this.clientscriptid = 0;
    }
}

public class MSG2C_REGION_VALUE : MSGS2C_BASEMSG
{
    [MemberAttribute(0)]
    public int nvalue;

    [MemberAttribute(1, 32)]
    public string szRegionValue;


    /// <summary>
    /// Both fields are set in the constructor, the string to empty rather than null.
    /// </summary>
    public MSG2C_REGION_VALUE()
        : base(MSGPARAM.BASEMSG_REGION_VALUE)
    {
        this.nvalue = 0;
        this.szRegionValue = string.Empty;
    }
}

public class MSGS2C_STOREHP_NOTENOUGH : MSGS2C_BASEMSG
{
    /// <summary>
    /// Has no fields: the message is just the literal 193 passed to MSGS2C_BASEMSG, and the class
    /// below uses 194, instead of MSGPARAM constants.
    /// </summary>
    public MSGS2C_STOREHP_NOTENOUGH()
        : base(193)
    {

    }
}

public class MSGS2C_BUY_STOREHP_GOODS : MSGS2C_BASEMSG
{
    public MSGS2C_BUY_STOREHP_GOODS()
        : base(194)
    {

    }
}

public class MSGS2C_RELIVE_INFO : MSGS2C_BASEMSG
{
    [MemberAttribute(0)]
    public int nKillerType;
    [MemberAttribute(1)]
    public uint nKillerID;

    [MemberAttribute(2, 32)]
    public string szKillerName;
    [MemberAttribute(3)]
    public byte ucCanCurPosRelive;
    [MemberAttribute(4)]
    public byte ucGoHomeRelive;
    [MemberAttribute(5)]
    public byte ucCanNowRelive;
    [MemberAttribute(6)]
    public uint nSecurityReliveTime;

    [MemberAttribute(7)]
    public int reliveGem;
    [MemberAttribute(8)]
    public uint punishtime;

    /// <summary>
    /// The killer fields, the three single-byte relive flags and the two unsigned time values all
    /// start at 0, and the killer name starts empty.
    /// </summary>
    public MSGS2C_RELIVE_INFO()
        : base(MSGPARAM.BASEMSG_RELIVE_INFO)
    {
        this.nKillerType = 0;
        this.nKillerID = 0;

        this.szKillerName = string.Empty;
        this.ucCanCurPosRelive = 0;
        this.ucGoHomeRelive = 0;
        this.ucCanNowRelive = 0;
        this.nSecurityReliveTime = 0;
        this.reliveGem = 0;
        this.punishtime = 0;
    }
}

//打开web页面
public class MSGS2C_MISC_OPENWEBPAGE : MSGS2C_MISC
{
    [MemberAttribute(0)]
    public int id;
    [MemberAttribute(1, 32)]
    public string szTitle;
    /// <summary>
    /// The URL gets 256 as its second attribute argument, where the title and the other names in
    /// the file get 32.
    /// </summary>
    [MemberAttribute(2, 256)]
    public string szUrl;

    /// <summary>
    /// Sub-type 34 of the MSGS2C_MISC group; the close message below uses 35 and shares the id
    /// field.
    /// </summary>
    public MSGS2C_MISC_OPENWEBPAGE()
        : base(34)
    {
        this.id = 0;
        this.szTitle = string.Empty;
        this.szUrl = string.Empty;
    }
}

//关闭web页面
public class MSG_LOGIC2C_MISC_CLOSEWEBPAGE : MSGS2C_MISC
{
    [MemberAttribute(0)]
    public int id;

    public MSG_LOGIC2C_MISC_CLOSEWEBPAGE()
        : base(35)
    {
        this.id = 0;
    }
}




public class MSGS2C_GOODSFREECOMPOSERESULT : MSGS2C_BASEMSG
{
    [MemberAttribute(0)]
    public uint listid;

    [MemberAttribute(1)]
    public uint targetnum;

    [MemberAttribute(2)]
    public uint targetindex;

    [MemberAttribute(3)]
    public uint succnum;

    public MSGS2C_GOODSFREECOMPOSERESULT()
        : base(MSGPARAM.BASEMSG_GOODSFREECOMPOSE)
    {
        this.listid = 0;
        this.targetnum = 0;
        this.targetindex = 0;
        this.succnum = 0;
    }
}

/// <summary>
/// Reward-quest group: the command byte comes from EMGametoScenecmd.enumMSG_XUANSHANG, and msgtype
/// holds the sub-type. Subclasses mix literal codes (1, 4, 7) with XUANSHANG enum values.
/// </summary>
public class MSGS2C_REWARDQUEST : MSGLOGIC2C
{
    [MemberAttribute(0)]
    public byte msgtype;

    public MSGS2C_REWARDQUEST()
       : this(0)
    {
    }

    public MSGS2C_REWARDQUEST(byte type)
        : base((byte)EMGametoScenecmd.enumMSG_XUANSHANG)
    {
        this.msgtype = type;
    }
}

public class MSGS2C_ACCEPTREWARDQUEST : MSGS2C_REWARDQUEST
{
    /// <summary>
    /// Sub-type 1 with no fields; the sub-type alone carries the message.
    /// </summary>
    public MSGS2C_ACCEPTREWARDQUEST()
        : base(1)
    {

    }
}

public class MSGS2C_QUERYREWARDQUESTDETAIL : MSGS2C_REWARDQUEST
{
    [MemberAttribute(0)]
    public int nGroupID;

    [MemberAttribute(1)]
    public int nQuestID;

    [MemberAttribute(2)]
    public int nStarLv;

    [MemberAttribute(3)]
    public int nMonsterID;

    [MemberAttribute(4)]
    public int nIconID;

    [MemberAttribute(5)]
    public int nDescID;

    [MemberAttribute(6)]
    public ulong nRewardExp;

    [MemberAttribute(7)]
    public ulong nFullRewardExp;

    [MemberAttribute(8)]
    public ulong nRewardGold;

    [MemberAttribute(9)]
    public int nQfinshType;

    [MemberAttribute(10)]
    public int nQfinshCost;

    [MemberAttribute(11)]
    public int nQFullStarType;

    [MemberAttribute(12)]
    public int nQFullStarCost;

    [MemberAttribute(13)]
    public int nFreeFresh;

    [MemberAttribute(14)]
    public int nPayFreshType;

    [MemberAttribute(15)]
    public int nPayFreshCost;

    [MemberAttribute(16, "data")]
    public int num;

    /// <summary>
    /// Raw bytes paired by name with num; nothing in this class interprets them.
    /// </summary>
    [MemberAttribute(17)]
    public byte[] data;

    /// <summary>
    /// Only some fields are reset here. nStarLv, nMonsterID, nIconID and nDescID rely on the
    /// language default of 0, and data stays null.
    /// </summary>
    public MSGS2C_QUERYREWARDQUESTDETAIL()
        : base((byte)XUANSHANG.SC_QUERYREWARDQUESTDETAIL)
    {
        this.nGroupID = 0;
        this.nQuestID = 0;

        this.nRewardExp = 0;
        this.nFullRewardExp = 0;
        this.nRewardGold = 0;

        this.nQfinshType = 0;
        this.nQfinshCost = 0;
        this.nQFullStarType = 0;
        this.nQFullStarCost = 0;

        this.nFreeFresh = 0;
        this.nPayFreshType = 0;
        this.nPayFreshCost = 0;

        this.num = 0;
    }
}

public class MSGS2C_REFRESHSTARREWARDQUEST : MSGS2C_REWARDQUEST
{
    [MemberAttribute(0)]
    public int nStarLv;

    [MemberAttribute(1)]
    public ulong nRewardExp;

    [MemberAttribute(2)]
    public int nFreeFresh;

    [MemberAttribute(3)]
    public int nPayFreshType;

    [MemberAttribute(4)]
    public int nPayFreshCost;

    /// <summary>
    /// The refresh reply repeats the star level, the reward experience and the three refresh-cost
    /// fields of the detail message, so those values can be updated without a full detail reply.
    /// </summary>
    public MSGS2C_REFRESHSTARREWARDQUEST()
        : base((byte)XUANSHANG.SC_ON_REFRESHSTARREWARDQUEST)
    {
        this.nStarLv = 0;

        this.nRewardExp = 0;

        this.nFreeFresh = 0;
        this.nPayFreshType = 0;
        this.nPayFreshCost = 0;
    }
}

public class MSGS2C_COMPLETEREWARDQUEST : MSGS2C_REWARDQUEST
{
    public MSGS2C_COMPLETEREWARDQUEST()
        : base(4)
    {

    }
}
public class MSGS2C_COMPLETEREWARDTURNTABLE : MSGS2C_REWARDQUEST
{
    /// <summary>
    /// Attribute and field share one line; the only content is a gold amount, starting at 0.
    /// </summary>
    [MemberAttribute(0)] public int nGold;

    public MSGS2C_COMPLETEREWARDTURNTABLE()
        : base((byte)XUANSHANG.SC_ON_COMPLETEREWARDTURNTABLE)
    {
        this.nGold = 0;
    }
}

public class MSGS2C_AUTO_UPDATE_STAR : MSGS2C_REWARDQUEST
{
    [MemberAttribute(0)]
    public int nState;

    public MSGS2C_AUTO_UPDATE_STAR()
        : base((byte)XUANSHANG.SC_AUTO_UPDATE_STAR)
    {
        this.nState = 0;
    }
}

public class MSGS2C_AUTO_UPDATE_STAR_FAIL : MSGS2C_REWARDQUEST
{
    /// <summary>
    /// Literal sub-type 7 with no fields, next to the enum-based auto-star message.
    /// </summary>
    public MSGS2C_AUTO_UPDATE_STAR_FAIL()
        : base(7)
    {
    }
}



// 答题系统相关协议
public class MSGS2C_ASKANSWER : MSGLOGIC2C
{
    /// <summary>
    /// Question-activity group base: the command byte comes from
    /// EMGametoScenecmd.enumMSG_QUESTIONNAIRE, and the subclass code goes into msgtype.
    /// </summary>
    [MemberAttribute(0)] //答题系统相关
    public byte msgtype;

    public MSGS2C_ASKANSWER()
       : this(0)
    {
    }

    public MSGS2C_ASKANSWER(byte type)
        : base((byte)EMGametoScenecmd.enumMSG_QUESTIONNAIRE)
    {
        this.msgtype = type;
    }
}

/// <summary>
/// Header fields arrive through MemberAttribute, while the question text, rewards and answers come
/// packed in data and are unpacked only by DoDecoding.
/// </summary>
public class MSGS2C_ASKANSWERINFO : MSGS2C_ASKANSWER
{
    [MemberAttribute(0)]
    public uint cid;

    [MemberAttribute(1)]
    public int flag;

    [MemberAttribute(2)]
    public int asknum;

    [MemberAttribute(3)]
    public int rightnum;

    [MemberAttribute(4)]
    public int vipcost;

    [MemberAttribute(5, "num")]
    public int num;

    /// <summary>
    /// Raw payload read by DoDecoding; while it is null, decoding does nothing.
    /// </summary>
    [MemberAttribute(6)]
    public byte[] data;

    /// <summary>
    /// gold, exp, answerCount and question have no MemberAttribute; they keep their initial values
    /// until DoDecoding reads them out of data.
    /// </summary>
    public uint gold;
    public uint exp;
    public int answerCount;
    public string question = string.Empty;     //问题

    /// <summary>
    /// The list is created with the object, and DoDecoding only appends to it, so a second call
    /// adds another full set of answers after the first.
    /// </summary>
    public List<AnswerInfo> answers = new List<AnswerInfo>();

    public MSGS2C_ASKANSWERINFO()
        : base((byte)QuestionActivity.SC_questionInfo)
    {
        this.cid = 0;
        this.flag = 0;
        this.asknum = 0;
        this.rightnum = 0;
        this.vipcost = 0;
        this.num = 0;
    }

    /// <summary>
    /// Reads data from offset 0 in a fixed order: the question string, gold as uint, exp as uint,
    /// an int answer count, then for each answer a uint id and a string text. For example, a count
    /// of 3 means six more reads. The read order must match the layout of the bytes.
    /// </summary>
    public void DoDecoding()
    {
        if (data != null)
        {
            BinarySerializer stream = new BinarySerializer(data, 0);
            this.question = stream.ReadString();
            this.gold = stream.ReadUInt();
            this.exp = stream.ReadUInt();
            this.answerCount = stream.ReadInt();
            // If the count comes back 0 or negative, the loop body never runs and answers keeps
            // whatever it already held.
            for (int i = 0; i < answerCount; i++)
            {
                AnswerInfo answer = new AnswerInfo();
                answer.id = stream.ReadUInt();
                answer.text = stream.ReadString();
                this.answers.Add(answer);
            }
            // Sorting by each answer's random value shuffles the display order. Each AnswerInfo
            // keeps its received id, so an answer's position in the list no longer matches the
            // received order, but its id still identifies it.
            this.answers.Sort(Compare);
            stream = null;
        }
    }

    /// <summary>
    /// Returns 1 only when a's random value is larger, and -1 otherwise, including ties. With
    /// values 10 and 42, comparing 10 to 42 gives -1 and 42 to 10 gives 1, so lower values sort
    /// first.
    /// </summary>
    private int Compare(AnswerInfo a, AnswerInfo b)
    {
        if (a.random > b.random)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }
}

public class AnswerInfo
{
    public uint id;
    public string text;
    /// <summary>
    /// A value of 0 means no value has been drawn yet; drawn values are never 0, so the value is
    /// fixed after the first read.
    /// </summary>
    private int _random = 0;
    public int random
    {
        get
        {
            if (_random == 0)
            {
                // The int overload of UnityEngine.Random.Range excludes its upper bound, so values
                // fall in 1 to 98. If the first read draws 57, every later read returns 57.
                _random = UnityEngine.Random.Range(1, 99);
            }
            return _random;
        }
    }
}

/// <summary>
/// Shares cid and rightnum with the info message. totalgold and totalexp are not set here and start
/// at the default of 0.
/// </summary>
public class MSGS2C_ASKANSWERRESULT : MSGS2C_ASKANSWER
{
    [MemberAttribute(0)]
    public uint cid;

    [MemberAttribute(1)]
    public int chooseindex;

    [MemberAttribute(2)]
    public byte result;

    [MemberAttribute(3)]
    public int rightnum;

    [MemberAttribute(4)]
    public uint totalgold;

    [MemberAttribute(5)]
    public uint totalexp;

    public MSGS2C_ASKANSWERRESULT()
        : base((byte)QuestionActivity.SC_rightanswerInfo)
    {
        this.cid = 0;
        this.chooseindex = 0;
        this.result = 0;
    }
}

public class MSGS2C_CHANGE_CAMERA : MSGS2C_BASEMSG
{
    /// <summary>
    /// Distance, height and rotation are ints, while the three extra parameters are floats; every
    /// field starts at zero.
    /// </summary>
    [MemberAttribute(0)]
    public int nMSec;

    [MemberAttribute(1)]
    public int dis;

    [MemberAttribute(2)]
    public int height;

    [MemberAttribute(3)]
    public int rotation;

    [MemberAttribute(4)]
    public float param1;

    [MemberAttribute(5)]
    public float param2;

    [MemberAttribute(6)]
    public float param3;

    public MSGS2C_CHANGE_CAMERA()
        : base(MSGPARAM.BASEMSG_CHANGE_CAMERA)
    {
        this.nMSec = 0;

        this.dis = 0;

        this.height = 0;

        this.rotation = 0;

        this.param1 = 0f;

        this.param2 = 0f;

        this.param3 = 0f;
    }
}

public class MSGS2C_SENDDEMAGELIST : MSGS2C_BASEMSG
{
    /// <summary>
    /// The count is tagged with "playersid", the array two fields later, with monsterid in between;
    /// the link is by name, not by position.
    /// </summary>
    [MemberAttribute(0, "playersid")]
    public int num;

    [MemberAttribute(1)]
    public uint monsterid;
    [MemberAttribute(2)]
    public uint[] playersid;

    public MSGS2C_SENDDEMAGELIST()
        : base(MSGPARAM.BASEMSG_BOSS_DROP_INFO)
    {
        this.num = 0;
        this.monsterid = 0;
    }
}

//55 家族军团相关
public class MSGS2C_FAMILY_SENDDEPOTLIST : MSGS2C_FAMILY
{
    [MemberAttribute(0, "data")]
    public int num;

    [MemberAttribute(1)]
    public byte[] data;

    /// <summary>
    /// Family sub-type 55 with only a count and a raw byte array; 56 and 57 below continue the same
    /// literal numbering.
    /// </summary>
    public MSGS2C_FAMILY_SENDDEPOTLIST()
        : base(55)
    {
        this.num = 0;
    }
}

//56 家族军团相关
public class MSGS2C_FAMILY_UPDATEDEPOTGOODS : MSGS2C_FAMILY
{
    [MemberAttribute(0)]
    public int nType;

    [MemberAttribute(1)]
    public uint baseindex;

    [MemberAttribute(2)]
    public int nLogType;

    [MemberAttribute(3, 32)]
    public string strUserName;

    [MemberAttribute(4)]
    public uint flog_time;

    [MemberAttribute(5)]
    public uint goodsindex;

    [MemberAttribute(6, "data")]
    public int num;

    [MemberAttribute(7)]
    public byte[] data;

    /// <summary>
    /// Sub-type 56: describes one depot change with a log entry (type, user name, time) plus a
    /// goods index and its own raw byte payload.
    /// </summary>
    public MSGS2C_FAMILY_UPDATEDEPOTGOODS()
        : base(56)
    {
        this.nType = 0;
        this.baseindex = 0;
        this.nLogType = 0;
        this.strUserName = string.Empty;
        this.flog_time = 0;
        this.goodsindex = 0;
        this.num = 0;
    }
}

//57 家族军团相关
public class MSGS2C_REMOVEDEPOTSHOWGOOD : MSGS2C_FAMILY
{
    [MemberAttribute(0)]
    public uint nGoodID;

    public MSGS2C_REMOVEDEPOTSHOWGOOD()
        : base(57)
    {
        this.nGoodID = 0;
    }
}



//外观系统 0x77
public class MSGS2C_NEWFASHION : MSGLOGIC2C
{
    /// <summary>
    /// Fashion group: the command byte comes from EMGametoScenecmd.enumTYPE_FASHION, and the
    /// subclasses below use the literal sub-types 1 to 4.
    /// </summary>
    [MemberAttribute(0)]
    public byte msgtype;

    public MSGS2C_NEWFASHION()
       : this(0)
    {
    }

    public MSGS2C_NEWFASHION(byte type)
        : base((byte)EMGametoScenecmd.enumTYPE_FASHION)
    {
        this.msgtype = type;
    }
}

//穿戴/脱下外观
public class MSGS2C_NEWFASHION_WEAR : MSGS2C_NEWFASHION
{
    /// <summary>
    /// epos gives the slot and index gives the item for the wear or remove change.
    /// </summary>
    [MemberAttribute(0)]
    public int epos;

    [MemberAttribute(1)]
    public uint index;

    public MSGS2C_NEWFASHION_WEAR()
        : base(1)
    {
        this.epos = 0;
        this.index = 0;
    }
}

//进阶
public class MSGS2C_NEWFASHION_RANKUP : MSGS2C_NEWFASHION
{
    [MemberAttribute(0)]
    public uint index;

    [MemberAttribute(1)]
    public int star;

    public MSGS2C_NEWFASHION_RANKUP()
        : base(2)
    {
        this.index = 0;
        this.star = 0;
    }
}

//升级经验盘
public class MSGS2C_NEWFASHION_EXTRAEXP : MSGS2C_NEWFASHION
{
    [MemberAttribute(0)]
    public int level;
    [MemberAttribute(1)]
    public int exp;

    public MSGS2C_NEWFASHION_EXTRAEXP()
        : base(3)
    {
        this.level = 0;
        this.exp = 0;
    }
}
public class MSGS2C_NEWFASHION_CHANGE : MSGS2C_NEWFASHION
{
    [MemberAttribute(0)]
    public uint playerid;

    /// <summary>
    /// Takes 3 as its second argument where the other arrays name a count field, and no count field
    /// is declared, so the size is given in the attribute itself.
    /// </summary>
    [MemberAttribute(1, 3)]
    public uint[] fashion;

    public MSGS2C_NEWFASHION_CHANGE()
        : base(4)
    {
        this.playerid = 0;
    }
}

public class MSGS2C_MISC_OPEN_TREASUREBOX : MSGS2C_MISC
{
    [MemberAttribute(0)]
    public int nScriptID;
    [MemberAttribute(1)]
    public int choosenum;
    [MemberAttribute(2, "data")]
    public int num;
    [MemberAttribute(3)]
    public ChooseGoodsData[] data;

    /// <summary>
    /// num and data start at 0 and null; choosenum is a separate field from the number of offered
    /// entries in data.
    /// </summary>
    public MSGS2C_MISC_OPEN_TREASUREBOX()
        : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_OPEN_TREASUREBOX)
    {
        this.num = 0;
        this.choosenum = 0;
        this.nScriptID = 0;
    }
}

//玩家选择2选1道具协议
public class MSGC2S_MISC_CHOOSEGOODS : MSGC2S_MISC
{
    /// <summary>
    /// nScriptID mirrors the field in MSGS2C_MISC_OPEN_TREASUREBOX, so the choice message names the
    /// same script as the box it answers.
    /// </summary>
    [MemberAttribute(0)]
    public int nScriptID;
    [MemberAttribute(1)]
    public int num;
    [MemberAttribute(2, "pos")]
    public int[] pos;

    public MSGC2S_MISC_CHOOSEGOODS()
        : base(81)
    {
        this.nScriptID = 0;
        this.num = 0;
    }
}

//玩家选择道具列表
public class ChooseGoodsData
{
    /// <summary>
    /// One offered item as an index and a quantity; it has no type code of its own.
    /// </summary>
    [MemberAttribute(0)]
    public int nGoodsIndex;
    [MemberAttribute(1)]
    public int nGoodsNum;
}

public class MSGC2S_REDPACKET : MSGC2LOGIC
{
    /// <summary>
    /// Red-packet request group: base code 112 is a literal passed to MSGC2LOGIC, while the reply
    /// group below uses an EMGametoScenecmd value.
    /// </summary>
    [MemberAttribute(0)]
    //0x70 红包系统
    public byte msgtype;

    public MSGC2S_REDPACKET()
       : this(0)
    {
    }

    public MSGC2S_REDPACKET(byte type)
        : base(112)
    {
        this.msgtype = type;
    }
}

public class MSGC2S_REDPACKET_GETINFO : MSGC2S_REDPACKET
{
    [MemberAttribute(0)]
    public uint Index;
    [MemberAttribute(1)]
    public int nCount;
    [MemberAttribute(2)]
    public int nMoney;
    [MemberAttribute(3, 128)]
    public string congratulations;

    /// <summary>
    /// Index and congratulations are not set here, so Index is 0 and congratulations is null rather
    /// than empty.
    /// </summary>
    public MSGC2S_REDPACKET_GETINFO()
        : base(2)
    {
        this.nCount = 0;
        this.nMoney = 0;
    }
}

public class MSGC2S_REDPACKET_GET : MSGC2S_REDPACKET
{
    [MemberAttribute(0)]
    public uint Index;

    /// <summary>
    /// Sub-type 3: a request that carries only the packet Index, starting at 0.
    /// </summary>
    public MSGC2S_REDPACKET_GET()
        : base(3)
    {
        this.Index = 0;
    }
}





//红包消息
public class MSGS2C_REDPACKET : MSGLOGIC2C
{
    [MemberAttribute(0)]
    //0x70 红包系统
    public byte msgtype;

    public MSGS2C_REDPACKET()
       : this(0)
    {
    }

    /// <summary>
    /// Reply-side counterpart of the request group, with sub-types from the HONGBAO enum.
    /// </summary>
    public MSGS2C_REDPACKET(byte type)
        : base((byte)EMGametoScenecmd.enumExitRedEnvelopes_MSG)
    {
        this.msgtype = type;
    }
}
//红包状态
public class MSGS2C_REDPACKET_STATE : MSGS2C_REDPACKET
{
    [MemberAttribute(0)]
    public uint Index;
    [MemberAttribute(1)]
    public int languageid;
    [MemberAttribute(2, 128)]
    public string congratulations;
    [MemberAttribute(3)]
    public int nMoney;
    [MemberAttribute(4)]
    public int nCount;
    [MemberAttribute(5,32)]
    public string szName;
    [MemberAttribute(6)]
    public byte occ;
    [MemberAttribute(7)]
    public byte occstage;
    [MemberAttribute(8)]
    public byte state; // 0 可领取，1 已经领取

    /// <summary>
    /// Only Index and state are reset; the name and congratulations strings stay null until
    /// assigned.
    /// </summary>
    public MSGS2C_REDPACKET_STATE()
        : base((byte)HONGBAO.SC_REDPACKET_STATE)
    {
        this.Index = 0;
        this.state = 0;
    }
}

public class MSGS2C_REDPACKET_RESULT : MSGS2C_REDPACKET
{
    [MemberAttribute(0)]
    public int value; //返回的货币值
	[MemberAttribute(1)]
    public int languageid;
    [MemberAttribute(2, 32)]
    public string szName;
    [MemberAttribute(3)]
    public uint Index;
    public MSGS2C_REDPACKET_RESULT()
        : base((byte)HONGBAO.SC_REDPACKET_RESULT)
    {
        this.value = 0;
		this.languageid = 0;
        this.Index = 0;
    }
}
// 红包统计
public class MSGS2C_REDPACKET_RECEIVED : MSGS2C_REDPACKET
{
    [MemberAttribute(0)]
    public uint Index;
    [MemberAttribute(1)]
    public int nCount;
    [MemberAttribute(2)]
    public int nMoney;
    [MemberAttribute(3)]
    public int receiveMoney;
    [MemberAttribute(4)]
    public byte occ;
    [MemberAttribute(5)]
    public byte occstage;
    /// <summary>
    /// Count paired by name with the HongBaoGetInfo array of recipients.
    /// </summary>
    [MemberAttribute(6, "data")]
    public int num;
    [MemberAttribute(7)]
    public HongBaoGetInfo[] data;


    public MSGS2C_REDPACKET_RECEIVED()
        : base((byte)HONGBAO.SC_REDPACKET_RECEIVED)
    {
        this.Index = 0;
        this.num = 0;
    }
}
public  class  HongBaoGetInfo
{
    [MemberAttribute(0,32)]
    public string name;
    [MemberAttribute(1)]
    public byte occ;
    [MemberAttribute(2)]
    public byte occstage;
    [MemberAttribute(3)]
    public int   value;
    /// <summary>
    /// Has no MemberAttribute, unlike the other fields, so it stays false until code assigns it.
    /// </summary>
    public bool IsBest;
}

public class MSGS2C_REDPACKET_NOTICE : MSGS2C_REDPACKET
{
    [MemberAttribute(0)]
    public uint sendtime;
    [MemberAttribute(1, 32)]
    public string szName;
    [MemberAttribute(2, 128)]
    public string congratulations;
    [MemberAttribute(3)]
    public int nMoney;
	[MemberAttribute(4)]
	public int languageid;

    public MSGS2C_REDPACKET_NOTICE()
        : base((byte)HONGBAO.SC_REDPACKET_NOTICE)
    {
        this.sendtime = 0;
        this.nMoney = 0;
    }

    /// <summary>
    /// sendtime is counted in seconds: each second becomes 10,000,000 ticks added to a fixed tick
    /// offset. The L suffix makes the product long, so even the largest uint (about 4.29e9 seconds)
    /// stays in range. For example, 3600 adds 36,000,000,000 ticks, one hour past the offset. The
    /// format pattern is the DataManager string 510606, and the DateTime has unspecified kind with
    /// no time-zone conversion.
    /// </summary>
    public string strTime
    {
        get
        {
            DateTime date1 = new DateTime(621355968000000000 + (this.sendtime * 10000000L));
            return date1.ToString(DataManager.Instance.GetString(510606));
        }
    }
    /// <summary>
    /// With a positive languageid, that string is the format, with {0} time, {1} name and {2}
    /// money. Zero or negative falls back to string 510661, formatted with four arguments: time,
    /// name, congratulations and money. For example, languageid 0 always takes the fallback text.
    /// </summary>
    public override string ToString()
    {
      
		if (this.languageid > 0)
        {
            return string.Format(DataManager.Instance.GetString(this.languageid), this.strTime, this.szName, this.nMoney);
        }
        return string.Format(DataManager.Instance.GetString(510661), this.strTime, this.szName, this.congratulations, this.nMoney);
    }
}
public class MSGS2C_REDPACKET_SENDCOUNT : MSGS2C_REDPACKET
{
    [MemberAttribute(0)]
    public int nMoney;
    public MSGS2C_REDPACKET_SENDCOUNT()
        : base((byte)HONGBAO.SC_REDPACKET_SENDCOUNT)
    {
        this.nMoney = 0;
    }
}

//0x7E 圣痕系统
public class MSGS2C_STIGMATA : MSGLOGIC2C
{
    /// <summary>
    /// Stigmata group: the command byte comes from EMGametoScenecmd.enumANGELINFO_MSG, and the
    /// sub-types come from the SHENGHEN enum.
    /// </summary>
    [MemberAttribute(0)]
    public byte msgtype;

    public MSGS2C_STIGMATA()
       : this(0)
    {
    }

    public MSGS2C_STIGMATA(byte type)
        : base((byte)EMGametoScenecmd.enumANGELINFO_MSG)
    {
        this.msgtype = type;
    }
}

//圣痕等级/经验
public class MSGS2C_STIGMATA_LEVELEXP : MSGS2C_STIGMATA
{
    [MemberAttribute(0)]
    public int nLevel;

    /// <summary>
    /// Experience is a ulong while the level is an int, unlike the int exp of the fashion level
    /// message.
    /// </summary>
    [MemberAttribute(1)]
    public ulong nCurExp;

    public MSGS2C_STIGMATA_LEVELEXP()
        : base((byte)SHENGHEN.SC_S2C_STIGMATA_LEVELEXP)
    {
        this.nLevel = 0;
        this.nCurExp = 0;
    }
}

//圣痕储蓄HP
public class MSGS2C_STIGMATA_STOREHP : MSGS2C_STIGMATA
{
    [MemberAttribute(0)]
    public ulong nCurStoreHp;

    //剩余储蓄HP

    public MSGS2C_STIGMATA_STOREHP()
        : base((byte)SHENGHEN.SC_S2C_STIGMATA_STOREHP)
    {
        this.nCurStoreHp = 0;
    }
}

//圣痕星级/经验
public class MSGS2C_STIGMATA_STAREXP : MSGS2C_STIGMATA
{
    /// <summary>
    /// nStairs and nStar together give the star rank, and nCurExp is the experience within it.
    /// </summary>
    [MemberAttribute(0)]
    public int nStairs;

    [MemberAttribute(1)]
    public int nStar;

    [MemberAttribute(2)]
    public ulong nCurExp;

    public MSGS2C_STIGMATA_STAREXP()
        : base((byte)SHENGHEN.SC_S2C_STIGMATA_STAREXP)
    {
        this.nStairs = 0;
        this.nStar = 0;
        this.nCurExp = 0;
    }
}

//技能升级
public class MSGS2C_STIGMATA_SKILLUP : MSGS2C_STIGMATA
{
    [MemberAttribute(0)]
    public int nSkillID;

    [MemberAttribute(1)]
    public int nSkillLevel;

    public MSGS2C_STIGMATA_SKILLUP()
        : base((byte)SHENGHEN.SC_S2C_STIGMATA_SKILLUP)
    {
        this.nSkillID = 0;
        this.nSkillLevel = 0;
    }
}

//圣痕升级返回
public class MSGS2C_STIGMATA_LEVELUP_RETURN : MSGS2C_STIGMATA
{
    [MemberAttribute(0)]
    public int nLevel;

    public MSGS2C_STIGMATA_LEVELUP_RETURN()
        : base((byte)SHENGHEN.SC_S2C_STIGMATA_LEVELUP_RETURN)
    {
        this.nLevel = 0;
    }
}

//圣痕升星返回
public class MSGS2C_STIGMATA_STAR_RETURN : MSGS2C_STIGMATA
{
    [MemberAttribute(0)]
    private int nUpStairs;

    [MemberAttribute(1)]
    private int nStairs;

    [MemberAttribute(2)]
    private int nStar;

    public MSGS2C_STIGMATA_STAR_RETURN()
        : base((byte)SHENGHEN.SC_S2C_STIGMATA_STAR_RETURN)
    {
        this.nUpStairs = 0;
        this.nStairs = 0;
        this.nStar = 0;
    }
}


//圣物系统
public class MSGS2C_SHENGWU : MSGLOGIC2C
{
    [MemberAttribute(0)]
    //81 圣物系统相关
    public byte msgtype;

    public MSGS2C_SHENGWU()
       : this(0)
    {
    }

    /// <summary>
    /// Relic group: the command byte comes from EMGametoScenecmd.enumDRILL, and the sub-types come
    /// from the SHENGWU enum.
    /// </summary>
    public MSGS2C_SHENGWU(byte type)
        : base((byte)EMGametoScenecmd.enumDRILL)
    {
        this.msgtype = type;
    }
}

//圣物激活
public class MSGS2C_SHENGWU_ACTIVATE : MSGS2C_SHENGWU
{
    [MemberAttribute(0)]
    public int index;

    [MemberAttribute(1)]
    public int level;

    public MSGS2C_SHENGWU_ACTIVATE()
        : base((byte)SHENGWU.SC_S2C_SHENGWU_ACTIVATE)
    {
        this.index = 0;
        this.level = 0;
    }
}

//圣物升级
public class MSGS2C_SHENGWU_LVUP : MSGS2C_SHENGWU
{
    [MemberAttribute(0)]
    public int index;

    [MemberAttribute(1)]
    public int level;

    public MSGS2C_SHENGWU_LVUP()
        : base((byte)SHENGWU.SC_S2C_SHENGWU_LVUP)
    {
        this.index = 0;
        this.level = 0;
    }
}

//圣物幻灵
public class MSGS2C_SHENGWU_HUANLING : MSGS2C_SHENGWU
{
    /// <summary>
    /// Index of the relic the property list belongs to.
    /// </summary>
    [MemberAttribute(0)]
    public int index;

    [MemberAttribute(1, "data")]
    public int num;

    [MemberAttribute(2)]
    public SwPropertyBase[] data;

    public MSGS2C_SHENGWU_HUANLING()
        : base((byte)SHENGWU.SC_S2C_SHENGWU_HUANLING)
    {
        this.index = 0;
        this.num = 0;
    }
}

public class SwPropertyBase
{
    [MemberAttribute(0, "data")]
    public int Type;

    [MemberAttribute(1, "data")]
    public int Value;
}

//圣物分解
public class MSGS2C_SHENGWU_DECOMPOSE : MSGS2C_SHENGWU
{
    /// <summary>
    /// The sub-type alone carries the message; there are no fields.
    /// </summary>
    public MSGS2C_SHENGWU_DECOMPOSE()
        : base((byte)SHENGWU.SC_S2C_SHENGWU_DECOMPOSE)
    {
    }
}

public class MSGS2C_SPEC : MSGLOGIC2C
{
    [MemberAttribute(0)]
    public byte msgtype;

    public MSGS2C_SPEC()
       : this(0)
    {
    }

    /// <summary>
    /// The command byte comes from EMGametoScenecmd.enumREFINE_POINT_EXCHANGE; the sub-types come
    /// from the ZHUANJIN enum, shared by the four classes that follow.
    /// </summary>
    public MSGS2C_SPEC(byte type)
        : base((byte)EMGametoScenecmd.enumREFINE_POINT_EXCHANGE)
    {
        this.msgtype = type;
    }
}
public class MSG_LOGIC2C_ZHULING_LEVEUP : MSGS2C_SPEC
{
    [MemberAttribute(0)]
    public int levuep;

    public MSG_LOGIC2C_ZHULING_LEVEUP()
        : base((byte)ZHUANJIN.SC_ZHUANJINLEVLEUP)
    {
        this.levuep = 0;
    }
}

public class MSG_LOGIC2C_SPEC_LEVEUP : MSGS2C_SPEC
{
    public MSG_LOGIC2C_SPEC_LEVEUP()
        : base((byte)ZHUANJIN.SC_ZHUANJINUPGRADE)
    {
    }
}
/// <summary>
/// Declared internal, so unlike the other messages here it is only visible inside its own assembly.
/// </summary>
internal class MSG_LOGIC2C_FUBEN_LEVEUP : MSGS2C_SPEC
{
    public MSG_LOGIC2C_FUBEN_LEVEUP()
        : base((byte)ZHUANJIN.SC_ZHUANFUBEN)
    {
    }
}

public class MSG_LOGIC2C_FUBEN_SAODANG : MSGS2C_SPEC
{
    /// <summary>
    /// The only field, starting at 0.
    /// </summary>
    [MemberAttribute(0)]
    public int number;
    public MSG_LOGIC2C_FUBEN_SAODANG()
        : base((byte)ZHUANJIN.SC_SAODANGZHUANFUBEN)
    {
        this.number = 0;
    }
}

/// <summary>
/// 返回的世界Boss位置列表
/// </summary>
public class MSGS2C_RANDBOSSPOS_LIST : MSGS2C_BASEMSG
{
    [MemberAttribute(0, "data")]
    public int num;
    /// <summary>
    /// Array paired by name with num; it stays null until assigned.
    /// </summary>
    [MemberAttribute(1)]
    public RandomBossInfo[] data;

    public MSGS2C_RANDBOSSPOS_LIST()
        : base(MSGPARAM.BASEMSG_RAND_BOSS_POS)
    {
        num = 0;
    }
}

/// <summary>
/// 随机boss信息
/// </summary>
public class RandomBossInfo
{
    [MemberAttribute(0)]
    public int id;
    //base表中的标识（每个世界Boss有唯一值，不同区服中id相同的位置的boss的baseIndex相同）
    [MemberAttribute(1)]
    public int baseIndex;  
    /// <summary>
    /// Only the x and z coordinates are sent, as floats; there is no height field.
    /// </summary>
    [MemberAttribute(2)]
    public float posx;
    [MemberAttribute(3)]
    public float posz;
}
