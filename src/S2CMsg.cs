/// <summary>
/// Server-to-client ids the message classes pass to their base: the byParam of MSGLOGIC2C families (CMD.cs
/// MSG_LOGIC2C_TEAM, RELATION, INLAY, VIEW, TARGET_INFO, EXPRESS, TITLE, SYSSETTING, SITDOWN, PUBLICWAR, MALL,
/// TREASURE; the same values as EMGametoScenecmd) and, for the view family, the msgtype (VIEW_PLAY 1,
/// PLAYFREQUENCY 3, as OnView switches).
/// </summary>
public enum S2CMsg : byte
{
    S2C_PLAYVIEW = 1,
    S2C_TEAM = 3,
    S2C_PLAYFREQUENCY = 3,
    S2C_RELATION = 5,
    S2C_INLAY = 17,
    S2C_VIEW = 41,
    S2C_TARGET_INFO = 64,
    S2C_EXPRESS = 65,
    S2C_TITLE = 66,
    S2C_SYSSETTING = 69,
    S2C_SITDOWN = 72,
    S2C_PUBLICWAR = 73,
    S2C_MALL = 97,
    S2C_TREASURE = 107,
}
