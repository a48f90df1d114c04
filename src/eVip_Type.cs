/// <summary>
/// msgtype of the VIP requests (MSGC2S_VIP_*), CMD.cs MSG_C2LOGIC_VIP_*.
/// </summary>
public enum eVip_Type : byte
{
    eVip_Type_Purchase = 1,
}
