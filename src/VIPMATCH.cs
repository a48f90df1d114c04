/// <summary>
/// msgtype of the VIP requests (group 46), CMD.cs MSG_C2LOGIC_VIP_TRANSPROT, VIP_FBTRANSPROT and VIP_REWARD.
/// </summary>
public enum VIPMATCH : byte
{
    VIPMATCH_TRANSPROT = 6,
    VIPMATCH_FBTRANSPROT = 8,
    VIPMATCH_LEVELREWARD = 9,
}
