/// <summary>
/// View replies under S2CMsg.S2C_VIEW: the play-frequency reply sends a frequency and a second
/// count, and the play-view reply names an id and a script ID.
/// </summary>
public class MSGS2C_VIEW : MSGLOGIC2C
{
	#region Param Define
	
	[Member(0)]					public byte msgtype;
	
	#endregion

	#region Construction

	public MSGS2C_VIEW (byte type) : base((byte)S2CMsg.S2C_VIEW)
	{
		msgtype=type;
	}
    public MSGS2C_VIEW():this(0)
    {
    }
	#endregion	
}

/// <summary>
/// 播放频率
/// </summary>
public class MSGS2C_PLAYFREQUENCY : MSGS2C_VIEW  
{
	#region Param Define
	
	[Member(0)]						public int nFrequency;
	[Member(1)]						public int nSecond;
	
	#endregion

	#region Construction

    /// <summary>
    /// Its sub-type comes from the same S2CMsg enum as the category, S2CMsg.S2C_PLAYFREQUENCY,
    /// rather than from a separate set of constants.
    /// </summary>
    public MSGS2C_PLAYFREQUENCY()
        : base((byte)S2CMsg.S2C_PLAYFREQUENCY)
	{
        nFrequency = 0;
        nSecond = 0;
	}
	#endregion
}

public class MSGS2C_PLAYVIEW : MSGS2C_VIEW
{
    #region Param Define
    /// <summary>
    /// 要播放的NPCID、怪物ID、怪物组ID或剧情ID
    /// </summary>
    [Member(0)]
    public uint id;
    /// <summary>
    /// 该ScriptID的剧本必须已经写入表中并且通知客户端填到IMG打包文件的Script文件夹中去
    /// </summary>
    [Member(1)]
    public int nScriptID;
    #endregion


    #region Construction
    /// <summary>
    /// Private constructor, so only the class itself or reflection can build an instance.
    /// </summary>
    private MSGS2C_PLAYVIEW()
        : base((byte)S2CMsg.S2C_PLAYVIEW)
    {
        id = 0;
        nScriptID = 0;
    }
    #endregion
}
