/*
 * Declares the hotkey, state, equipment and vertical-move messages received from the server. Each
 * is bound to a MSGPARAM id through MSGS2C_BASEMSG. Fields follow their Member numbers, and the
 * constructors zero them.
 */
using System;
using System.Net.Sockets;
using System.Xml.Serialization;

//RECV,SETHOTKEY
public class MSGS2C_SETHOTKEY : MSGS2C_BASEMSG
{
	[Member(0)]
	public SByte cResult;

	[Member(1)]
	public Byte ucIndex;

	[Member(2)]
	public UInt32 unKeyVal;

	[Member(3)]
	public UInt32 pid;

	public MSGS2C_SETHOTKEY() : base(MSGPARAM.BASEMSG_SET_HOTKEY)
	{
		cResult = 0 ;
		ucIndex = 0 ;
		unKeyVal = 0 ;
	}

};

//RECV,CLEARHOTKEY
public class MSGS2C_CLEARHOTKEY : MSGS2C_BASEMSG
{
	[Member(0)]
	public SByte cResult;

	[Member(1)]
	public Byte ucIndex;

	public MSGS2C_CLEARHOTKEY() : base(MSGPARAM.SMSG_CLEAR_HOTKEY)
	{
		cResult = 0 ;
		ucIndex = 0 ;
	}

};


//RECV,CHANGESTATE
public class MSGS2C_CHANGESTATE : MSGS2C_BASEMSG
{
	[Member(0)]
	public int nTargetType;

	[Member(1)]
	public int nTargetID;

	[Member(2)]
	public int nState;

	[Member(3)]
    public int nTime;

	public MSGS2C_CHANGESTATE() : base(MSGPARAM.BASEMSG_SATUS_CHANGE)
	{
		nTargetType = 0;
		nTargetID = 0;
		nState = 0;
        nTime = 0;
	}

};

//RECV,CHANGEPLAYEREQ
public class MSGS2C_CHANGEPLAYEREQ : MSGS2C_BASEMSG
{
	[Member(0)]
	public int nPlayerID;

	[Member(1)]
	public int nPos;

	[Member(2)]
	public int nGoodLevel;

	[Member(3)]
	public int nGoodIndex;

	[Member(4)]
	public Byte ucMount;

	/// <summary>
	/// num carries the name data in its Member tag, which pairs this count with the byte array that
	/// follows as Member 6.
	/// </summary>
	[Member(5, "data")]
    public int num;

    [Member(6)]
    public byte[] data;

	public MSGS2C_CHANGEPLAYEREQ() : base(MSGPARAM.BASEMSG_SENDEQUIPMENT)
	{
		nPlayerID = 0 ;
		nPos = 0 ;
		nGoodLevel = 0 ;
		nGoodIndex = 0 ;
		ucMount	= 0 ;
        num = 0;
	}

};


public class MSGS2C_MOVEPOS_Y : MSGS2C_BASEMSG
{
    [Member(0)]
    public UInt32 nTargType;

    [Member(1)]
    public UInt32 nTargetID;

    /// <summary>
    /// Despite the n prefix, nBeginY and nEndY are floats, while nLastTime is a UInt32.
    /// </summary>
    [Member(2)]
    public float nBeginY;

    [Member(3)]
    public float nEndY;

    [Member(4)]
    public UInt32 nLastTime;

    public MSGS2C_MOVEPOS_Y()
        : base(MSGPARAM.BASEMSG_MOVE_UP)
    {
        nTargType = 0;
        nTargetID = 0;
        nBeginY = 0;
        nEndY = 0;
        nLastTime = 0;
    }
}
