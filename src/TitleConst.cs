/// <summary>
/// msgtype the title message classes pass to MSGS2C_TITLE, CMD.cs MSG_LOGIC2C_TITLE_* (as TitleChildType).
/// </summary>
public enum TitleConst : byte
{
    S2C_DEFAULTSET = 1,
    S2C_ACTIVATION = 2,
    S2C_DELTITLE = 3,
    S2C_SETSHOW = 4,
}
