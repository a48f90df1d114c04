using System; //only this line need to be keep whatever you change file manual or auto
using UnityEngine; //if you don't want to include it, just remove this line

public class MSGC2S_MISC_VIPGIFT_BUY:MSGC2S_MISC{
	[Member(0)]
	public int nVipLevel;							

	/// <summary>
	/// A VIP gift purchase carries only the VIP level; the server decides the rest.
	/// </summary>
	public MSGC2S_MISC_VIPGIFT_BUY():base((byte)MISC.MISC_VIPGIFT_BUY){
		nVipLevel = 0;
    }

}
