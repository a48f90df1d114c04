/*
 * Carries the server's buff list, with num named for the buffdatas array of BuffInfoMsg entries;
 * OverLayIndex is overlay minus one, so overlay 3 gives 2 and overlay 0 gives -1.
 */
using System;

public class MSGS2C_BUFFSHOW : MSGLOGIC2C
{
    [Member(0,"buffdatas")]
    public Int32 num;
    [Member(1)]
    public BuffInfoMsg[] buffdatas;
    public MSGS2C_BUFFSHOW()
        : base((Byte)GC2S_MSGID.GC2S_MSGID_BUFFSHOW)
    {
        num = 0;
    }
}

public class BuffInfoMsg
{
    [Member(0)]
    public UInt32 id;
    [Member(1)]
    public Int32 Level;
    [Member(2)]
    public UInt32 begintime;
    [Member(3)]
    public Int32 lastTime;
    [Member(4)]
    public Int32 overlay;
    public int OverLayIndex
    {
        get
        {
            return overlay - 1;
        }
    }
}
