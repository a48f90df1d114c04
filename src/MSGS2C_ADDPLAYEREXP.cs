/*
 * Declares the server-to-client message bound to MSGPARAM.BASEMSG_ADDEXP. Its six fields are
 * numbered 0 to 5 by Member, and all of them start at zero.
 */
using System;
using System.Net.Sockets;
using System.Xml.Serialization;

//RECV,ADDPLAYEREXP
public class MSGS2C_ADDPLAYEREXP : MSGS2C_BASEMSG
{
    [Member(0)]
    public UInt64 unExp;

    [Member(1)]
    public UInt64 AddExp;

    [Member(2)]
    public int OExp;

    [Member(3)]
    public int punishExp;

    [Member(4)]
    public int OExpType;

    [Member(5)]
    public byte iskillmonster;

    public MSGS2C_ADDPLAYEREXP() : base(MSGPARAM.BASEMSG_ADDEXP)
    {
        unExp = 0;
        AddExp = 0;
        OExp = 0;
        punishExp = 0;
        OExpType = 0;
    }

};
