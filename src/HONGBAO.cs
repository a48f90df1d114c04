/// <summary>
/// msgtype of the red-packet messages (MSGS2C_REDPACKET), the base(...) value of the message each case of OnHongBao reads.
/// </summary>
public enum HONGBAO
{
    SC_REDPACKET_STATE = 3,
    SC_REDPACKET_RESULT = 4,
    SC_REDPACKET_RECEIVED = 5,
    SC_REDPACKET_NOTICE = 6,
    SC_REDPACKET_SENDCOUNT = 7,
}
