/// <summary>
/// msgtype of the ornament requests (MSGC2S_ORNAMENT_*), CMD.cs MSG_C2LOGIC_ORNAMENT_*.
/// </summary>
public enum eOrnament_Opt_Type : byte
{
    eOrt_Ornament_UpGrade = 1,
    eOrt_Ornament_Step = 2,
}
