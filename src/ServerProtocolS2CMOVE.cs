/*
 * Declares movement messages derived from MSGS2C_NEWMOVE, each choosing its subtype through the
 * integer passed to the base constructor. The values are 1 for SHAPEMOVE, 2 for SHAPEMOVE_STOP, 7
 * for SHAPE_TELEPORT, 8 for SHAPEBLOCKEDDOWN and 12 for SHAPENEWBLOCKEDDOWN. Positions travel as X
 * and Z floats, and targets travel as a type plus an id.
 */
using System;
using System.Net.Sockets;
using System.Xml.Serialization;

public class MSGS2C_LOGIC2C_SHAPEMOVE : MSGS2C_NEWMOVE
{
	[Member(0)]
	public int nTargetType;

	[Member(1)]
	public int nTargetID;

	[Member(2)]
	public float fStartX;

	[Member(3)]
	public float fStartZ;

	[Member(4)]
	public float fFaceDir;

	[Member(5)]
	public float fMoveDir;

	[Member(6)]
	public UInt64 unTime;

    [Member(7)]
    public int nMoveType;

    public MSGS2C_LOGIC2C_SHAPEMOVE() : base(1)
	{
		nTargetType = 0;
		nTargetID = 0;
		fStartX = 0;
		fStartZ = 0;
		fFaceDir  = 0;
		fMoveDir  = 0;
		unTime = 0;
        nMoveType = 0;
	}
};

public class MSGS2C_LOGIC2CSHAPEBLOCKEDDOWN:MSGS2C_NEWMOVE
{
    [Member(0)]
    public UInt32 nType;

    [Member(1)]
    public UInt32 nID;

    [Member(2)]
    public float fDestX;

    [Member(3)]
    public float fDestZ;

    public MSGS2C_LOGIC2CSHAPEBLOCKEDDOWN()
        : base(8)
    {
        nType = 0;
        nID = 0;
        fDestX = 0;
        fDestZ = 0;
    }
}

/// <summary>
/// Repeats the four fields of the subtype 8 form in the same Member order and appends nPosType as
/// Member 4, so the shared fields hold the same positions in both.
/// </summary>
public class MSGS2C_LOGIC2CSHAPENEWBLOCKEDDOWN : MSGS2C_NEWMOVE
{
    [Member(0)]
    public UInt32 nType;

    [Member(1)]
    public UInt32 nID;

    [Member(2)]
    public float fDestX;

    [Member(3)]
    public float fDestZ;

    [Member(4)]
    public int nPosType;

    public MSGS2C_LOGIC2CSHAPENEWBLOCKEDDOWN()
        : base(12)
    {
        nType = 0;
        nID = 0;
        fDestX = 0;
        fDestZ = 0;
        nPosType = 0;
    }
}

public class MSGS2C_LOGIC2C_SHAPEMOVE_STOP : MSGS2C_NEWMOVE
{
	[Member(0)]
	public int nTargetType;

	[Member(1)]
	public int nTargetID;

	[Member(2)]
	public float fEndX;

	[Member(3)]
	public float fEndZ;

	[Member(4)]
	public UInt64 unTime;

	public MSGS2C_LOGIC2C_SHAPEMOVE_STOP() : base(2)
	{
		nTargetType = 0;
		nTargetID = 0;
		fEndX = 0;
		fEndZ = 0;
		unTime = 0;
	}
};

/// <summary>
/// Target type and id are signed ints here, while the blocked-down forms use UInt32 for the same
/// pair.
/// </summary>
public class MSGS2C_LOGIC2C_SHAPE_TELEPORT : MSGS2C_NEWMOVE
{
	[Member(0)]
	public int nType;

	[Member(1)]
	public int nID;
	
	[Member(2)]
	public float fDestX;

	[Member(3)]
	public float fDestZ;

	public MSGS2C_LOGIC2C_SHAPE_TELEPORT() : base(7)
	{
		nType = 0;
		nID = 0;
		fDestX = 0;
		fDestZ = 0;
	}
};
