/// <summary>
/// msgtype of the wing requests (MSGC2S_WING_*), CMD.cs MSG_C2LOGIC_WING_*.
/// </summary>
public enum eWingDefine : byte
{
    eWingDefine_Compose = 1,
    eWingDefine_Evolution = 2,
    eWingDefine_Levpup = 3,
    eWingDefine_Feedsoul = 4,
    eWingDefine_JingLian = 5,
    eWingDefine_Jihuo = 6,
}
