/// <summary>
/// msgtype of the raid results under the copy-room family, CMD.cs MSG_LOGIC2C_COPYROOM_RAIDSRESULT and NEW_RAIDS_RESULT.
/// </summary>
public enum OPERATECOPYROOM : byte
{
    RAIDS = 4,
    NEW_RAIDS_RESULT = 15,
}
