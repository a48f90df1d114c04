/*
 * Defines the chat message: sender and target ids and names, sender camp, VIP and GM bytes, a
 * language id, and the text as num raw bytes that strData decodes.
 */
using System;

public class MSGS2C_NEWCHAT : MSGS2C_BASEMSG
{
    [Member(0)]
    public Int32 nType;
    [Member(1)]
    public Int32 nSenderType;
    [Member(2)]
    public Int32 nSenderID;
    [Member(3)]
    public Byte nSenderCamp;
    [Member(4)]
    public UInt32 nTargetID;
    [Member(5)]
    public Byte bVipLevel;
    [Member(6)]
    public UInt32 level;
    [Member(7)]
    public UInt32 junxian_id;
    [Member(8)]
    public Byte bGm;
    [Member(9)]
    public Int32 languageID;
    [Member(10, 32)]
    public String strSenderName;
    [Member(11, 32)]
    public String strTargetName;
    [Member(12, "data")]
    public Int32 num;
    [Member(13)]
    public Byte[] data;

    public MSGS2C_NEWCHAT() : base((Byte)STOCGID.NEWCHAT)
    {
        nType = 0;
        nSenderType = 0;
        nSenderID = 0;
        nTargetID = 0;
        num = 0;
    }

    /// <summary>
    /// Decodes bytes 0 through num-1 of data with CONST.MyEncoding on every read; the result is not
    /// cached.
    /// </summary>
    public String strData
    {
        get
        {
            return CONST.MyEncoding.GetString(data, 0, num);
        }
    }
}
