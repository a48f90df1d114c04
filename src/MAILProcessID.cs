/// <summary>
/// Param of the mail messages from the server (MSGS2C_MAILRECORD_*), CMD.cs MSG_LOGIC2C_MAILRECORD_*, the cases
/// UIMailPanel.OnEmail switches on (GET_ACCESSORY is 5, the attachment result OnResultGet reads).
/// </summary>
public enum MAILProcessID : byte
{
    MAIL_LIST = 1,
    MAIL_ADD = 2,
    MAIL_CONTENT = 3,
    MAIL_DEL = 4,
    MAIL_GET_ACCESSORY = 5,
}
