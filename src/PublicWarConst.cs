/// <summary>
/// msgtype of the public-war messages (MSGS2C_PUBLICWAR), CMD.cs MSG_LOGIC2C_PUBLICWAR_CLOSE.
/// </summary>
public enum PublicWarConst : byte
{
    S2CMSG_CLOSE = 1,
}
