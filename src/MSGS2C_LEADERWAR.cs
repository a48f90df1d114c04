/*
 * Server-to-client boss-war messages under the enumMSG_WBOSS command, with each subclass setting
 * msgtype from one CDKP_* constant on MSGS2C_LEADERWAR. Most of them carry a count num, tied by
 * the Member name argument to a typed array of small record classes such as worldBossResultInfo or
 * BossServerInfo. MSGS2C_BOSS_DROPLOG differs: its data is a raw byte array, and showData stays
 * empty until SetMyData decodes that array into MyServerWorldLogInfo records, handing each goods
 * block to Goods.SetBaseInfo on the same BinarySerializer.
 */
using System.Collections.Generic;

#region boss战内容
public class MSGS2C_LEADERWAR : MSGLOGIC2C
{
    //boss战消息类
    public const int CDKP_LEADERWAR_STATINFO     = 1; //至尊宝藏战结束后，发送战后信息
    public const int CDKP_LEADERWAR_HURTINFO     = 2; //练功场关闭后，发送自已的总伤和大于10万的list
    public const int CDKP_LEADERWAR_ENTERREGION  = 3; //进入练功场后，发送
    public const int CDKP_SETINTREST             = 4; //关注设置
    public const int CDKP_BOSS_REFRESH           = 5; //BOSS刷新
    public const int CDKP_BOSS_STATUS            = 6; //相关BOSS状态信息
    public const int CDKP_BOSS_DEATHLOG          = 7; //BOSS死亡飘屏经验
    public const int CDKP_BOSS_DROPLOG           = 8; //BOSS掉落日志信息
	
    [Member(0)]
    public byte msgtype;

    public MSGS2C_LEADERWAR()
        : this(0)
    {
    }

    public MSGS2C_LEADERWAR(byte type)
        : base((byte)EMGametoScenecmd.enumMSG_WBOSS)
    {
        msgtype = type;
    }
};
//至尊宝藏战结束后，发送战后信息
public class MSGS2C_LEADERWAR_STATINFO : MSGS2C_LEADERWAR
{
    [Member(0)]
    public int nActivityID;

    [Member(1, 32)]
    public string szKillerName;
    [Member(2, "data")]
    public int num;

    [Member(3)]
    public worldBossResultInfo[] data; 
    public MSGS2C_LEADERWAR_STATINFO()
        : base(CDKP_LEADERWAR_STATINFO)
	{
		nActivityID = 0;
        num = 0;
	}
};
/// <summary>
/// Element type of MSGS2C_LEADERWAR_STATINFO.data, with one name and its damage total per entry.
/// </summary>
public class worldBossResultInfo
{    
    [Member(0, 32)]
    public string szName;
    [Member(1)]
    public uint damageoutput_value;
}
//练功场关闭后，发送自已的总伤和大于10万的list
public class MSGS2C_LEADERWAR_HURTINFO : MSGS2C_LEADERWAR
{
    [Member(0)]
    public uint self_damageoutput_value;
    [Member(1,"data")]
    public int num;
    [Member(2)]
    public worldBossHurtInfo[] data;
    public MSGS2C_LEADERWAR_HURTINFO()
        : base(CDKP_LEADERWAR_HURTINFO)
	{
		self_damageoutput_value = 0;
        num = 0;
	}
};
/// <summary>
/// Per-player entry of the hurt list, keyed by role id rather than by name.
/// </summary>
public class worldBossHurtInfo
{
    [Member(0)]
    public uint roleid;
    [Member(1)]
    public uint damageoutput_value;
}
//进入练功场后，发送
public class MSGS2C_LEADERWAR_ENTERREGION : MSGS2C_LEADERWAR
{
    [Member(0, "data")]
    public int num;
    [Member(1)]
    public worldBossJoin[] data;
    public MSGS2C_LEADERWAR_ENTERREGION()
        : base(CDKP_LEADERWAR_ENTERREGION)
	{
        num = 0;
	}
};
/// <summary>
/// Entry of the enter-region list, pairing a name with a uid.
/// </summary>
public class worldBossJoin
{
    [Member(0,32)]
    public string szName;
    [Member(1)]
    public uint uid;
}
//设置关注
public class MSGS2C_SETINTREST : MSGS2C_LEADERWAR
{
    [Member(0)]
    public uint ucIndex;
    [Member(1)]
    public byte bIsinterest;
    /// <summary>
    /// bIsinterest is not assigned and so starts at 0.
    /// </summary>
    public MSGS2C_SETINTREST()
        : base(CDKP_SETINTREST)
    {
        ucIndex = 0;
    }
};
//BOSS刷新
public class MSGS2C_BOSS_REFRESH : MSGS2C_LEADERWAR
{
    [Member(0)]
    public uint ucIndex;

    public MSGS2C_BOSS_REFRESH()
        : base(CDKP_BOSS_REFRESH)
    {
        ucIndex = 0;
    }
};
//BOSS状态信息
public class MSGS2C_BOSS_STATUS : MSGS2C_LEADERWAR
{
    [Member(0, "data")]
    public int num;
    [Member(1)]
    public BossServerInfo[] data;
    public MSGS2C_BOSS_STATUS()
        : base(CDKP_BOSS_STATUS)
    {
        num = 0;
    }
};

public class BossServerInfo
{
    [Member(0)]
    public uint ucIndex;//区分BOSS类型
    [Member(1)]
    public uint endtime;//结束时间
    [Member(2)]
    public byte bIsinterest;//是否关注过

    public BossServerInfo()
    {
        ucIndex = 0;
        endtime = 0;
        bIsinterest = 0;
    }
    /// <summary>
    /// Builds an entry for a given boss index and interest flag, with endtime fixed at 0.
    /// </summary>
    public BossServerInfo(uint uI,byte bGZ)
    {
        ucIndex = uI;
        endtime = 0;
        bIsinterest = bGZ;
    }
}

//BOSS死亡飘屏经历
public class MSGS2C_BOSS_DEATHLOG : MSGS2C_LEADERWAR
{
    [Member(0)]
    public uint ucIndex;
    [Member(1, "data")]
    public int num;
    [Member(2)]
    public BossKillLog[] data;
    /// <summary>
    /// ucIndex is not reset here and relies on its default of 0.
    /// </summary>
    public MSGS2C_BOSS_DEATHLOG()
        : base(CDKP_BOSS_DEATHLOG)
    {
        num = 0;
    }
};
public class BossKillLog
{
    [Member(0)]
    public uint KillTime;
    [Member(1,32)]
    public string KilledPlayerName;
}
//BOSS掉落日志信息
public class MSGS2C_BOSS_DROPLOG : MSGS2C_LEADERWAR
{
    [Member(0)]
    public int msgIndex;

    [Member(1, "data")]
    public int num;
    [Member(2)]
    public byte[] data;

    /// <summary>
    /// Unlike the wire fields it has no Member attribute; only SetMyData fills it.
    /// </summary>
    public List<MyServerWorldLogInfo> showData = new List<MyServerWorldLogInfo>();

    public MSGS2C_BOSS_DROPLOG()
        : base(CDKP_BOSS_DROPLOG)
    {
        msgIndex = 0;
        num = 0;
    }

    /// <summary>
    /// Returns early when data is null and keeps whatever showData already holds; otherwise it
    /// clears the list first, so repeated calls on the same data do not duplicate entries.
    /// </summary>
    public void SetMyData()
    {
        if (data == null)
            return;

        showData.Clear();
        // Reading starts at offset 0 of data, and num is not consulted: the record count comes
        // from the first int inside the buffer.
        BinarySerializer myBS = new BinarySerializer(data, 0);

        // A count of 0 or less skips the loop and leaves showData empty.
        int count = myBS.ReadInt();
        for (int i = 0; i < count; i++)
        {
            MyServerWorldLogInfo mySLog = new MyServerWorldLogInfo();
            // Each record is read in a fixed order (dropTop, time, playerName, mapNameID,
            // monsterNameID, then the goods block), and reordering these reads would misalign
            // every later record.
            mySLog.dropTop = myBS.ReadInt();
            mySLog.time = myBS.ReadUInt();
            mySLog.playerName = myBS.ReadString();
            mySLog.mapNameID = myBS.ReadInt();
            mySLog.monsterNameID = myBS.ReadInt();
            //goods
            mySLog.gs.SetBaseInfo(myBS);

            // The goods block was read by Goods.SetBaseInfo from the same serializer, so the next
            // record's reads begin wherever that call stopped.
            showData.Add(mySLog);
        }
    }
};

/// <summary>
/// Plain holder for one decoded drop record; none of its fields carry Member attributes.
/// </summary>
public class MyServerWorldLogInfo
{
    public int dropTop;                  //第几个掉落 1掉落一个 2掉落两个
    public uint time;                    //活动开始经过天的秒数
    public string playerName;      //拍到二件装备的玩家名字
    public  int mapNameID;               //地图名字ID
    public  int monsterNameID;           //怪物名字ID
    //goods
    public Goods gs;

    public MyServerWorldLogInfo()
    {
        dropTop = 0;
        time = 0;
        playerName = string.Empty;
        mapNameID = 0;
        monsterNameID = 0;
        // gs is created up front so that SetMyData can call SetBaseInfo on it directly.
        gs = new Goods();
    }
}
#endregion
