/// <summary>
/// byType of some base logic-to-client messages (CMD.MSG_LOGIC2C_FENGYIN_INFO, _INVITECODE_*).
/// </summary>
public enum eMsgOperateS2C : int
{
    FENGYIN_INFO = 208,
    INVITECODE_INFO = 209,
    INVITECODE_BINDRESULT = 210,
    INVITECODE_ADDPLAYER = 211,
    INVITECODE_REWARDLIST = 212,
    INVITECODE_ADDREWARD = 213,
    INVITECODE_GETREWARDRESULT = 214,
}
