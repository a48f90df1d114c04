/*
 * Logic-to-client messages in a three-level chain: MSGLOGIC2C sets the command byte and parameter,
 * MSGS2C_BASEMSG fixes the parameter to BASEMSG and adds a type byte, and the leaf messages choose
 * that type and append their own int fields. Each constructor passes its selector up through
 * base(), so creating a leaf fills the whole header.
 */
#pragma warning disable 169
#pragma warning disable 649
#pragma warning disable 414

public class MSGLOGIC2C : NullUserCmd
{
    public MSGLOGIC2C(byte param) : base()
    {
        byCmd = (byte)SharedCmd_SubCmd.MSGLOGIC2C;
        byParam = param;
    }
};

public class MSGS2C_BASEMSG : MSGLOGIC2C
{
    [MemberAttribute(0)]
    public byte byType;

    public MSGS2C_BASEMSG(byte type)
        : base((byte)MSG_CMDLOGIC2C._MSG_CMDLOGIC2C_BASEMSG)
    {
        byType = type;
    }
    /// <summary>
    /// Leaves byType at its default of 0.
    /// </summary>
    public MSGS2C_BASEMSG()
        : base((byte)MSG_CMDLOGIC2C._MSG_CMDLOGIC2C_BASEMSG)
    {
    }

};


public class MSGS2C_PLAYSOUND :  MSGS2C_BASEMSG
{
    [MemberAttribute(0)]
    public int soundid;
    [MemberAttribute(1)]
    public int nstate;
    /// <summary>
    /// Chooses _BASEMSG_PLAYSOUND as byType and zeroes both payload fields.
    /// </summary>
    public MSGS2C_PLAYSOUND():base((byte)LOGIC_BASEMSG._BASEMSG_PLAYSOUND)
    {
        soundid = 0;
        nstate = 0;
    }
}

public class MSGS2C_CHANGEMONSTERTYPE : MSGS2C_BASEMSG
{
    [MemberAttribute(0)]
    public int nTargType;
    [MemberAttribute(1)]
    public int nTargetID;
    [MemberAttribute(2)]
    public int nNpcType;
    [MemberAttribute(3)]
    public int nShowNameIndex;
    [MemberAttribute(4)]
    public int nMagicPortalPNum;

    /// <summary>
    /// Chooses _BASEMSG_CHANGE_MONSTER_TYPE as byType; all five target and display fields start at
    /// 0.
    /// </summary>
    public MSGS2C_CHANGEMONSTERTYPE()
        : base((byte)LOGIC_BASEMSG._BASEMSG_CHANGE_MONSTER_TYPE)
    {
        nTargType = 0;
        nTargetID = 0;
        nNpcType = 0;
        nShowNameIndex = 0;
        nMagicPortalPNum = 0;
    }
}
