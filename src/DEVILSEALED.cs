/// <summary>
/// msgtype of the seal messages (MSGS2C_SEAL) that OnSealMSG switches on, as eSEAL and CMD.cs MSG_LOGIC2C_SEAL_*
/// (LEVELUP 1, read as MSGS2C_SEAL_ACTIVATE; USE 2; INFO 3).
/// </summary>
public enum DEVILSEALED
{
    DEVILSEALED_LEVELUP = 1,
    DEVILSEALED_FORMULAUSE = 2,
    DEVILSEALED_INFO = 3,
}
