using System; //only this line need to be keep whatever you change file manual or auto
using UnityEngine; //if you don't want to include it, just remove this line
public class MSGC2S_MISC_VITALITYREWARD:MSGC2S_MISC{
	/// <summary>
	/// 对应配置ID，len[nType] != len[nScriptIdx]
	/// </summary>
	[Member(0)]
	public int nScriptIdx;							
	/// <summary>
	/// VITALITY_CATEGORY
	/// </summary>
	[Member(1)]
	public int nType;							

	/// <summary>
	/// The comment on nScriptIdx says nType and nScriptIdx differ in length, so the two fields are
	/// filled from separate sources.
	/// </summary>
	public MSGC2S_MISC_VITALITYREWARD():base((byte)MISC.MISC_VITALITYREWARD){
		nScriptIdx = 0;
		nType = 0;
    }

}
