/// <summary>
/// msgtype of the property requests (MSGC2S_PROPERTY_*), CMD.cs MSG_C2LOGIC_PROPERTY_*.
/// </summary>
public enum ePropertyCmd : byte
{
    ePropertyCmd_AssginPoint = 1,
}
