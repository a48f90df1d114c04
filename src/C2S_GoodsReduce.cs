using System; //only this line need to be keep whatever you change file manual or auto
using UnityEngine; //if you don't want to include it, just remove this line

public class MSGC2S_REDUCE : MSGC2LOGIC
{
	[Member(0)]
	public byte msgtype = 0;

    public MSGC2S_REDUCE() : this(0) { }
	/// <summary>
	/// Every REDUCE message goes out under LOGIN_GOODSREDUCE, and the subtype travels in msgtype.
	/// </summary>
	public MSGC2S_REDUCE(byte type) : base(((byte)(Marshal.LOGINCMD.LOGIN_GOODSREDUCE))) { msgtype = type; }
}

public class MSGC2S_REDUCE_BEGIN:MSGC2S_REDUCE{
	[Member(0)]
	public int nGoodID;							

	public MSGC2S_REDUCE_BEGIN():base((byte)REDUCE.REDUCE_BEGIN){
		nGoodID = 0;
    }

}
