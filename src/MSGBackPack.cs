/// <summary>
/// Server-to-client backpack messages. MSGS2C_BACKPACK sends the enumGC_PACKEG command byte to
/// MSGLOGIC2C and keeps a subtype in msgtype, which each subclass sets in its private constructor:
/// the open-depot and reward-packet messages both pass 12, and the reward add-good message passes
/// 13. Each num is tied by the Member name argument to the data byte array after it.
/// </summary>
public class MSGS2C_BACKPACK : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype;

    public MSGS2C_BACKPACK(byte type)
        : base((byte)EMGametoScenecmd.enumGC_PACKEG)
    {
        msgtype = type;
    }

    public MSGS2C_BACKPACK()
        : this(0)
    {
    }
};
    //从仓库中，打开(相关的)仓库界面消息
public class MSGS2C_OPEN_DEPOT : MSGS2C_BACKPACK
{
    [Member(0, "data")]
    public int num;
    [Member(1)]
    public byte[] data;

    private MSGS2C_OPEN_DEPOT()
        : base(12)
    {
        num = 0;
    }
};

    //打开奖励包裹界面消息
public class MSGS2C_OPEN_REWARDPACKET : MSGS2C_BACKPACK
{
    [Member(0, "data")]
    public int num;
    [Member(1)]
    public byte[] data;

    private MSGS2C_OPEN_REWARDPACKET()
        : base(12)
    {
        num = 0;
    }
};

// 奖励包裹添加物品消息
public class MSGS2C_REWARDPACKET_ADDGOOD : MSGS2C_BACKPACK
{
    [Member(0)]
    public int girdIndex;
    [Member(1, "data")]
    public int num;
    [Member(2)]
    public byte[] data;

    private MSGS2C_REWARDPACKET_ADDGOOD()
        : base(13)
    {
        girdIndex = 0;
        num = 0;
    }
};
