/*
 * Declares messages under EMGametoScenecmd.enumRETURN_SGN_REDRRESS, with subtypes 1 and 2 kept in
 * msgtype. The subtype 1 form carries a byte array whose count field num is tagged with the
 * array's name, and it has only a private constructor.
 */
using System.Xml.Serialization;
using System.Net.Sockets;

public class MSGS2C_RETRIEVE : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype;

    public MSGS2C_RETRIEVE() : this(0)
    {
        
    }

    public MSGS2C_RETRIEVE(byte type) : base((byte)EMGametoScenecmd.enumRETURN_SGN_REDRRESS)
    {
		msgtype = type;
	}
};


public class MSGS2C_RETRIEVE_ALLINFO : MSGS2C_RETRIEVE
{
    [Member(0, "data")]
    public int num;

    [Member(1)]
    public byte[] data;


    private MSGS2C_RETRIEVE_ALLINFO() : base(1)
    {
        num = 0;
    }

};


public class MSGS2C_RETRIEVE_UPDATEINFO : MSGS2C_RETRIEVE
{
    [Member(0)]
    public int seqid;

    [Member(1)]
    public int remainnormalcount;

    [Member(2)]
    public int remainvipcount;

    public MSGS2C_RETRIEVE_UPDATEINFO() : base(2)
    {
        seqid = 0;
        remainnormalcount = 0;
        remainvipcount = 0;

    }
};
