/// <summary>
/// Sends the NEWFVF select-camp result with no fields beyond its subtype.
/// </summary>
public class MSGS2C_NEWFVF_SELECTCAMPRESULT : MSGS2C_NEWFVF
{

    public MSGS2C_NEWFVF_SELECTCAMPRESULT()
        : base((byte)NEWFVFSType.s2c_Notify_SelectCampResult)
    {
    }
}
