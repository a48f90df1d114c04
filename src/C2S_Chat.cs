using System; //only this line need to be keep whatever you change file manual or auto
using UnityEngine; //if you don't want to include it, just remove this line

/// <summary>
/// Base for social messages: the command is LOGIN_SOCIALCMD and msgtype selects the subtype.
/// </summary>
public class MSGC2S_SOCIAL : MSGC2LOGIC
{
	[Member(0)]
	public byte msgtype = 0;

    /// <summary>
    /// The parameterless form sends subtype 0.
    /// </summary>
    public MSGC2S_SOCIAL() : this(0) { }
	public MSGC2S_SOCIAL(byte type) : base((byte)(Marshal.LOGINCMD.LOGIN_SOCIALCMD)) { msgtype = type; }
}

public class MSGC2S_SOCIAL_MOD : MSGC2S_SOCIAL
{
	[Member(0, 32)]
	public string spName;								//昵称

	[Member(1)]
	public byte spGender;								//性别
	[Member(2)]
	public byte spAge;									//年龄
	[Member(3, 32)]
	public string spAddress;							//地址
	[Member(4)]
	public byte spConstellation;						//星座

	[Member(5, 32)]
	public string spWeChat;								//微信
	[Member(6, 32)]
	public string spQQ;									//QQ
	[Member(7, 32)]
	public string spSinaWeido;							//新浪微博

	/// <summary>
	/// Only the numeric fields are set here, so the string fields start as null until the caller
	/// assigns them.
	/// </summary>
	public MSGC2S_SOCIAL_MOD() : base((byte)(SOCIAL.SOCIAL_MOD))
	{
		spGender = 0;
		spAge = 0;
		spConstellation = 0;
    }
}
