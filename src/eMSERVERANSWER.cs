/// <summary>
/// Cross-server quiz msgtype (CMD.MSG_LOGIC2C_MSERVERANSWER_*; RANKRESULT is its RANKLIST).
/// </summary>
public enum eMSERVERANSWER : byte
{
    RANKRESULT = 1,
    SELFINFO = 2,
    QUESTION = 3,
    SUPPORT = 4,
    SELECTRESULT = 5,
}
