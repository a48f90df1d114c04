/// <summary>
/// Builds the NEWFVF begin notice, carrying one round number under the s2c_BeginTip subtype.
/// </summary>
public class MSGS2C_NEWFVF_BEGINTIP : MSGS2C_NEWFVF
{
    [Member(0)]
    public int round;

    public MSGS2C_NEWFVF_BEGINTIP()
        : base((byte)NEWFVFSType.s2c_BeginTip)
    {
        round = 0;
    }

}
