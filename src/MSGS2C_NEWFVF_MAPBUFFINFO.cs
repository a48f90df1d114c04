/// <summary>
/// Carries a NEWFVF map buff notice: the camp that gains it and the buff type, both starting at 0.
/// </summary>
public class MSGS2C_NEWFVF_MAPBUFFINFO : MSGS2C_NEWFVF
{
    [Member(0)]
    public int nGainCamp;
    [Member(1)]
    public int buffType;

    public MSGS2C_NEWFVF_MAPBUFFINFO()
        : base((byte)NEWFVFSType.s2c_Notify_MapBuffInfo)
    {
        nGainCamp = 0;
        buffType = 0;
    }
}
