/// <summary>
/// Logic-to-client params (CMD.MSG_LOGIC2C_MAILRECORD, _BUFFSHOW, _PKDATA, _NRELATION).
/// </summary>
public enum GC2S_MSGID : byte
{
    GC2S_MAILRECORD = 6,
    GC2S_MSGID_PVPDATA = 11,
    GC2S_MSGID_RELATION = 63,
    GC2S_MSGID_BUFFSHOW = 88,
}
