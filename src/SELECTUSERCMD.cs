/// <summary>
/// Queue rank list under SELECT_USERCMD (CMD.SEND_RANKLIST_WHEN_WAITING).
/// </summary>
public enum SELECTUSERCMD : byte
{
    RANKLIST_WAITING = 18,
}
