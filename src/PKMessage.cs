/*
 * Defines PK messages under GC2S_MSGID.GC2S_MSGID_PVPDATA, with cType holding the
 * OPERATES_RESULT_c subtype passed by each derived constructor. Three of them set PK state, PK
 * value or honor for a target given by type and id. The last reports a killer with a begin time
 * and a timeout.
 */
using System;


#region PKDATA---------------------------------------------
public class MSGS2C_PKDATA : MSGLOGIC2C
{
    [Member(0)]
    public Byte cType;
    public MSGS2C_PKDATA(Byte utype)
        : base((Byte)GC2S_MSGID.GC2S_MSGID_PVPDATA)
    {
        cType = utype;
    }


    /// <summary>
    /// The parameterless form passes subtype 0 to the byte constructor.
    /// </summary>
    public MSGS2C_PKDATA() : this(0) { }
}


//更新自己的pkstate; operations = 1;
public class MSGS2C_PKDATA_SETPKSTATE : MSGS2C_PKDATA
{
    [Member(0)]
    public Int32 nTargetType;
    [Member(1)]
    public Int32 nTargetID;
    [Member(2)]
    public Byte cPKState;
    public MSGS2C_PKDATA_SETPKSTATE()
        : base((Byte)OPERATES_RESULT_c.PKDATA_SETPKSTATE)
    {
        nTargetType = 0;
        nTargetID = 0;
        cPKState = 0;
    }
};
//更新自己的PKvalue; operations = 3;
public class MSGS2C_PKDATA_SETPKVALUE : MSGS2C_PKDATA
{
    [Member(0)]
    public Int32 nTargetType;
    [Member(1)]
    public Int32 nTargetID;
    [Member(2)]
    public Int32 nPKValue;
    public MSGS2C_PKDATA_SETPKVALUE()
        : base((Byte)OPERATES_RESULT_c.PKDATA_SETPKVALUE)
    {
        nTargetType = 0;
        nTargetID = 0;
        nPKValue = 0;
    }
};
//设置荣誉值; operations = 4;
public class MSGS2C_PKDATA_SETHONOR : MSGS2C_PKDATA
{
    [Member(0)]
    public Int32 nTargetType;
    [Member(1)]
    public Int32 nTargetID;
    [Member(2)]
    public Int32 nHonor;
    public MSGS2C_PKDATA_SETHONOR()
        : base((Byte)OPERATES_RESULT_c.PKDATA_SETHONOR)
    {
        nTargetType = 0;
        nTargetID = 0;
        nHonor = 0;
    }
};
//有人杀自己; operations = 8;
public class MSGS2C_PKDATA_ADDTEMPKILLER : MSGS2C_PKDATA
{
    /// <summary>
    /// Unlike the three set messages, this one has no target type and uses unsigned ids and times.
    /// </summary>
    [Member(0)]
    public UInt32 nKillerID;
    [Member(1)]
    public UInt32 nBeginTime;
    [Member(2)]
    public UInt32 nTimeout;
    public MSGS2C_PKDATA_ADDTEMPKILLER()
        : base((Byte)OPERATES_RESULT_c.GC2S_PVP_ADDTEMPKILLER)
    {
        nKillerID = 0;
        nBeginTime = 0;
        nTimeout = 0;
    }
};

#endregion
