using System; //only this line need to be keep whatever you change file manual or auto
using UnityEngine; //if you don't want to include it, just remove this line

//---------------------------------Vip start---------------------------------------------
public class MSGC2S_VIPMATCH : MSGC2LOGIC
{
	/// <summary>
	/// Member 0 of the base holds the subtype; each subclass numbers its own fields from 0 again.
	/// </summary>
	[Member(0)]
	public byte msgtype = 0;

    public MSGC2S_VIPMATCH() : this(0) { }
	public MSGC2S_VIPMATCH(byte type) : base(((byte)(Marshal.LOGINCMD.LOGIN_VIPMATCH))) { msgtype = type; }
}

public class MSGC2S_VIP_TRANSPROT : MSGC2S_VIPMATCH
{
	[Member(0)]
	public int nMapId;									//address
	[Member(1)]
	public int usetype;									//使用类型

	/// <summary>
	/// usetype is left at its default of 0.
	/// </summary>
	public MSGC2S_VIP_TRANSPROT() : base((byte)(VIPMATCH.VIPMATCH_TRANSPROT))
	{
		nMapId = 0;
    }
}


public class MSGC2S_VIP_FBTRANSPROT : MSGC2S_VIPMATCH
{
	[Member(0)]
	public int nMapID;									//地址
	
	public MSGC2S_VIP_FBTRANSPROT() : base((byte)(VIPMATCH.VIPMATCH_FBTRANSPROT))
	{
		nMapID = 0;
    }
}

public class MSGC2S_VIP_REWARD : MSGC2S_VIPMATCH
{
	[Member(0)]
	public int nLevelID;								//请求奖励的vip等级ID

	public MSGC2S_VIP_REWARD() : base((byte)(VIPMATCH.VIPMATCH_LEVELREWARD))
	{
		nLevelID = 0;
    }
}

//---------------------------------Vip end---------------------------------------------
