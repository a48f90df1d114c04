/// <summary>
/// Main command bytes (CmdInfo.Cmd) that NetManager.OnMessage switches on; constants because the switch
/// is on a byte. Values from CMD.cs: LOGON_USERCMD 104, SELECT_USERCMD 24, MSG_LOGIC2C 20, RANK_USERCMD 59,
/// EVENTLOG_USERCMD 83 (the feedback/suggest messages). SC_REGISTER_USER has no CMD.cs counterpart: 105.
/// </summary>
public static class CmdID
{
    public const byte GS_LOGIC_TO_CLIENT_CMD = 20;
    public const byte GS_INLOGIN = 24;
    public const byte GS_RANK_LIST = 59;
    public const byte SC_FEEDBACK_MESSAGE = 83;
    public const byte LS_LOGIN = 104;
    public const byte SC_REGISTER_USER = 105;
}
