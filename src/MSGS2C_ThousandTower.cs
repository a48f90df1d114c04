/*
 * Tower messages under enumMSG_Tower, with MSGS2C_THOUSAND holding a subtype that each subclass
 * fills from a CDKP_S2C_* constant. The fight-result message receives a ThousandTowerG array whose
 * count is a byte, and DisposeData copies that array into the reward list. The other messages
 * carry a few scalar fields, and the reset result carries only its subtype.
 */
using System.Collections.Generic;

// 千重塔消息
public class MSGS2C_THOUSAND : MSGLOGIC2C
{
    public const int CDKP_S2C_FIGHTRESULT    = 1; // 战斗结果
    public const int CDKP_S2C_NEXTLAYER      = 2; // 进入下一层
    public const int CDKP_S2C_RESET_RESULT   = 3; // 重置结果
    public const int CDKP_S2C_RAIDS_RETURN   = 4; // 扫荡奖励返回消息
    public const int CDKP_S2C_RAIDS_REWARDRESULT = 5; // 一键领取扫荡奖励返回消息

    [Member(0)]
    public byte msgtype;

    public MSGS2C_THOUSAND()
        : this(0)
    {
    }

    public MSGS2C_THOUSAND(byte type)
        : base((byte)EMGametoScenecmd.enumMSG_Tower)
    {
        msgtype = type;
    }
}
public class MSGS2C_RIDES_FIGHTRESULT : MSGS2C_THOUSAND
{
    /// <summary>
    /// This count belongs to the data array, which the Member argument names.
    /// </summary>
    [Member(0, "data")]
    public byte num;
    [Member(1)]
    public int curlayer;
    [Member(2)]
    public byte result;
    [Member(3)]
    public byte isover;
    [Member(4)]
    public int esscount;
    [Member(5)]
    public int spiritcount;
    [Member(6)]
    public ThousandTowerG[] data;

    public List<ThousandTowerG> reward = new List<ThousandTowerG>();

    /// <summary>
    /// num, esscount and spiritcount are not assigned here and start at 0 by default.
    /// </summary>
    public MSGS2C_RIDES_FIGHTRESULT()
        : base(CDKP_S2C_FIGHTRESULT)
    {
        curlayer = 0;
        result = 0;
        isover = 0;
    }

    /// <summary>
    /// Clears reward before copying, so the list reflects only the current data and stays empty
    /// when data is null; unlike DisposeMe in the level-fund status message, it keeps data.
    /// </summary>
    public void DisposeData()
    {
        reward.Clear();
        if (data == null)
            return;

        for (int i = 0; i < data.Length; i++)
        {
            reward.Add(data[i]);
        }
    }
}

public class ThousandTowerG
{
    /// <summary>
    /// Member indexes here start at 1 rather than 0, unlike the other record classes in this
    /// document.
    /// </summary>
    [Member(1)]
    public int RuneID;
    [Member(2)]
    public int Num;

    /// <summary>
    /// The empty body leaves RuneID and Num at 0.
    /// </summary>
    public ThousandTowerG()
    {
    }

    /// <summary>
    /// Builds a reward entry directly from a rune id and a count.
    /// </summary>
    public ThousandTowerG(int rID, int mNum)
    {
        RuneID = rID;
        Num = mNum;
    }
}

public class MSGS2C_RIDES_NEXTLAYER : MSGS2C_THOUSAND
{
    [Member(0)]
    public int curLayer;
    [Member(1)]
    public byte needeffect;
    public MSGS2C_RIDES_NEXTLAYER()
        : base(CDKP_S2C_NEXTLAYER)
    {
        curLayer = 0;
        needeffect = 0;
    }
}

// 重置结果
public class MSGS2C_RIDES_RESETRESULT : MSGS2C_THOUSAND
{
    public MSGS2C_RIDES_RESETRESULT()
        : base(CDKP_S2C_RESET_RESULT)
    {
    }
}

//扫荡返回
public class MSGS2C_RIDES_RAIDSRETURN : MSGS2C_THOUSAND
{
    [Member(0)]
    public uint raidsenttime;

    public MSGS2C_RIDES_RAIDSRETURN()
        : base(CDKP_S2C_RAIDS_RETURN)
    {
        raidsenttime = 0;
    }
}

//一键领取奖励结果
public class MSGS2C_THOUSAND_RAIDS_REWARDRESULT : MSGS2C_THOUSAND
{
    [Member(0)]
    public int beginlayer;
    [Member(1)]
    public int endlayer;
    [Member(2)]
    public byte packetormail;

    public MSGS2C_THOUSAND_RAIDS_REWARDRESULT()
        : base(CDKP_S2C_RAIDS_REWARDRESULT)
    {
        beginlayer = 0;
        endlayer = 0;
        packetormail = 0;
    }
}
