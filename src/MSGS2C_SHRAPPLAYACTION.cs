/// <summary>
/// Tells the client to play an action. It derives from MSGS2C_BASEMSG with
/// RendererCMD.MSG_PLAY_ACTION as its ID, and the constructor zeroes the type, id, action ID, loop
/// flag and duration.
/// </summary>
public class MSGS2C_SHRAPPLAYACTION : MSGS2C_BASEMSG
{
    #region Param Define
    [Member(0)]						public uint type;
    [Member(1)]						public uint id;
	/// <summary>
	/// 只播放动作
	/// </summary>
	[Member(2)]						public uint nActionID;
	/// <summary>
	/// 动作是否需要循环
	/// </summary>
	[Member(3)]						public byte needLoop;
	/// <summary>
	/// 播放时间
	/// </summary>
    [Member(4)]						public uint millisecond;

	#endregion

	#region Construction
    public MSGS2C_SHRAPPLAYACTION()
        : base((byte)RendererCMD.MSG_PLAY_ACTION)
	{
		nActionID = 0;
		needLoop = 0;
        type = 0;
        id = 0;
        millisecond = 0;
	}
	#endregion
}
