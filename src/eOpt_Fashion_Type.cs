/// <summary>
/// msgtype of the fashion requests (MSGC2S_NFASHION_*), CMD.cs MSG_C2LOGIC_NFASHION_* (UnWear is UNDRESS).
/// </summary>
public enum eOpt_Fashion_Type : byte
{
    eOpt_Fashion_Buy = 1,
    eOpt_Fashion_Wear = 2,
    eOpt_Fashion_UnWear = 3,
    eOpt_Fashion_Compose = 4,
}
