/*
 * Client-to-logic messages: MSGC2LOGIC stamps its command id and a parameter byte on the
 * NullUserCmd header and carries two zeroed checksum fields, and MSGC2S_BASEMSG fixes the
 * parameter to BASEMSG and adds a type byte.
 */
using System;

#pragma warning disable 169
#pragma warning disable 649
#pragma warning disable 414


public class MSGC2LOGIC : NullUserCmd
{
    [MemberAttribute(0)]
    public UInt32 crc32;
    [MemberAttribute(1)]
    public UInt32 crclen;
    public MSGC2LOGIC(byte param)
        : base()
    {
        byCmd = (byte)LOGIC2C2_SubCmds.MSGC2LOGIC;
        byParam = param;
        crc32 = 0;
        crclen = 0;
    }

    /// <summary>
    /// Leaves byParam at 0; the byte overload lets subclasses choose their subcommand.
    /// </summary>
    public MSGC2LOGIC()
        : base()
    {
        byCmd = (byte)LOGIC2C2_SubCmds.MSGC2LOGIC;
        byParam = 0;
        crc32 = 0;
        crclen = 0;
    }
};


public class MSGC2S_BASEMSG : MSGC2LOGIC
{
    [MemberAttribute(0)]
    public byte byType;

    public MSGC2S_BASEMSG(byte type)
        : base((byte)MSG_CMDC2LOGIC._MSG_CMDC2LOGIC_BASEMSG)
    {
        byType = type;
    }
    public MSGC2S_BASEMSG()
        : base((byte)MSG_CMDC2LOGIC._MSG_CMDC2LOGIC_BASEMSG)
    {
    }

};
