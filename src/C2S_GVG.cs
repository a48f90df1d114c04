using System; //only this line need to be keep whatever you change file manual or auto
using UnityEngine; //if you don't want to include it, just remove this line

public class MSGC2S_COUNTRY : MSGC2LOGIC
{
	[Member(0)]
	public byte msgtype = 0;

	public MSGC2S_COUNTRY() : this(0) { }
	public MSGC2S_COUNTRY(byte type) : base(((byte)(Marshal.LOGINCMD.LOGIN_COUNTRY))) { msgtype = type; }
}

public class MSGC2S_COUNTRY_GETVAR : MSGC2S_COUNTRY
{


	/// <summary>
	/// The country ID and variable name together pick the variable to read; clientparam goes out as
	/// given.
	/// </summary>
	[Member(0)]
	public int countryid;									// 国家ID VariableCountry_basic_setting.xlsx

	[Member(1, 32)]
	public string szVarName;								// copyvar.lua
	
	[Member(2)]
	public int clientparam;         // 客户端参数

	public MSGC2S_COUNTRY_GETVAR() : base(((byte)COUNTRY.COUNTRY_GETVAR))
	{
		countryid = 0;
		// Starts as an empty string rather than null, because szVarName is a fixed 32 length
		// field.
		szVarName = string.Empty;
		clientparam = 0;
	}
}
