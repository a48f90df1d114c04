/// <summary>
/// msgtype of the title messages that OnTitle switches on, CMD.cs MSG_LOGIC2C_TITLE_*.
/// </summary>
public enum TitleChildType : byte
{
    TCT_SETTITLE = 1,
    TCT_ACTIVATION = 2,
    TCT_DELETE = 3,
    TCT_SETSHOWTITLE = 4,
}
