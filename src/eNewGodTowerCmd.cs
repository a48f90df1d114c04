/// <summary>
/// msgtype of the sky-tower requests (MSGC2S_NG_*), CMD.cs MSG_C2LOGIC_NG_*.
/// </summary>
public enum eNewGodTowerCmd : byte
{
    eNewGodTowerCmd_Point = 1,
    eNewGodTowerReset = 2,
}
