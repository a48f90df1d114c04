/*
 * Declares the quest and NPC-dialogue messages under EMGametoScenecmd.enumGC_QUEST, plus the
 * element classes their arrays hold. MSGS2C_NEWROLEQUEST stores the subtype byte, and its
 * subclasses pass 1, 2, 5 and 15. A variable array is paired with a count field whose Member tag
 * names it. A fixed array gives its element count as the tag's second argument, as rewardBasic
 * does with 6.
 */
using System.Xml.Serialization;
using System.Net.Sockets;

public class MSGS2C_NEWROLEQUEST : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype;

    /// <summary>
    /// This constructor leaves msgtype at its default of zero; only the byte overload sets it.
    /// </summary>
    public MSGS2C_NEWROLEQUEST()
        : base((byte)EMGametoScenecmd.enumGC_QUEST)
    {

    }

    /// <summary>
    /// Chains to the parameterless constructor first, so the command byte is fixed, then overwrites
    /// msgtype. Subclasses reach this constructor through base(n).
    /// </summary>
    public MSGS2C_NEWROLEQUEST(byte type)
        : this()
    {
        msgtype = type;
    }
}

public class MSGS2C_PLAYERNPCQUESTINFO : MSGS2C_NEWROLEQUEST
{
    [Member(0, 32)]
    public string npcname;

    [Member(1)]
    public int talk;

    [Member(2)]
    public uint npcID;

    /// <summary>
    /// num is a uint here but an int in the talk-box messages; in both cases its tag names the
    /// array it counts.
    /// </summary>
    [Member(3, "QuestData")] 
    public uint num;

    [Member(4)]
    public QuestInfo[] QuestData;


    public MSGS2C_PLAYERNPCQUESTINFO() : base(1)
    {
        num = 0;
        npcID = 0;
    }
}

public class MSGS2C_QUESTDETAIL : MSGS2C_NEWROLEQUEST
{
    [Member(0)]
    public uint groupID;

    [Member(1)]
    public uint questID;

    [Member(2)]
    public int _name;

    [Member(3)]
    public byte _level;

    [Member(4)]
    public byte _type;

    [Member(5)]
    public byte _state;

    [Member(6)]
    public byte _done;

    [Member(7)]
    public byte _total;

    [Member(8)]
    public int _unAcceptdist;

    [Member(9)]
    public int _doingdist;

    [Member(10)]
    public int _candiliverdist;

    [Member(11)]
    public int _faileddist;

    [Member(12)]
    public int _desc;

    [Member(13)]
    public int _tip;

    [Member(14)]
    public int _cannotshelltalk;

    [Member(15)]
    public int _canshelltalk;

    [Member(16)]
    public int _failedtalk;


    [Member(17, 6)]
    public RewardBasic[] rewardBasic;


    [Member(18)]
    public byte _choosepay;

    [Member(19)]
    public uint npcID;

    [Member(20, "rewards")]
    public uint num;

    [Member(21)]
    public RewardInfo[] rewards;

    public MSGS2C_QUESTDETAIL() : base(2)
    {
        groupID = 0;
        questID = 0;
        _level = 0;
        _type = 0;
        _state = 0;
        _done = 0;
        _total = 0;
        num = 0;
        npcID = 0;
        // Allocates all six slots to match the tag's count of 6. Each slot stays null until it is
        // filled, because RewardBasic is a class.
        rewardBasic = new RewardBasic[6];
    }
}

public class RewardBasic
{
    [Member(0)]
    public byte _type;

    [Member(1)]
    public ulong _value;
}

public class RewardInfo
{
    [Member(0, 32)]
    public string _name;

    [Member(1)]
    public uint num;

    [Member(2)]
    public uint index;

    [Member(3)]
    public uint isfix;

    [Member(4)]
    public uint occupation;
}

public class QuestInfo
{
    [Member(0)]
    public int name;

    [Member(1)]
    public byte level;

    [Member(2)]
    public byte type;

    [Member(3)]
    public byte state;

    [Member(4)]
    public ushort group;

    [Member(5)]
    public ushort _quest;

    [Member(6)]
    public byte done;

    [Member(7)]
    public byte _total;
}

public class MSGS2C_OPENNEWTALKBOX : MSGS2C_NEWROLEQUEST
{
    [Member(0)]
    public int nScriptID;

    [Member(1)]
    public int nNpcID;

    [Member(2)]
    public byte ucStyle;

    [Member(3)]
    public uint ucNPCtext;

    [Member(4)]
    public uint _talk;

    [Member(5, 32)]
    public string _talkParams;

    [Member(6, "data")]
    public int num;

    [Member(7)]
    public NewQuestInfo[] data;

    public MSGS2C_OPENNEWTALKBOX() : base(5)
    {
        nScriptID = 0;
        nNpcID = 0;
        ucStyle = 0;
        ucNPCtext = 0;
        _talk = 0;
        num = 0;
    }

};

/// <summary>
/// Extends the subtype 5 talk box with goods and a larger number on the _talkParams tag, and is
/// sent as subtype 15.
/// </summary>
public class MSGS2C_OPENNEWTALKBOXEX : MSGS2C_NEWROLEQUEST
{
    [Member(0)]
    public int nScriptID;

    [Member(1)]
    public int nNpcID;

    [Member(2)]
    public byte ucStyle;

    [Member(3)]
    public uint ucNPCTextIndex;

    [Member(4)]
    public uint _talk;

    /// <summary>
    /// The _talkParams tag carries 128 here, against 32 in MSGS2C_OPENNEWTALKBOX.
    /// </summary>
    [Member(5, 128)]
    public string _talkParams;

    /// <summary>
    /// goods uses the same fixed six-element tag form as rewardBasic.
    /// </summary>
    [Member(6,6)]
    public ServerShowGood[] goods;

    [Member(7, "data")]
    public int num;

    [Member(8)]
    public NewQuestInfo[] data;

    public MSGS2C_OPENNEWTALKBOXEX()
        : base(15)
    {
        nScriptID = 0;
        nNpcID = 0;
        ucStyle = 0;
        ucNPCTextIndex = 0;
        _talk = 0;
        num = 0;
    }

};
