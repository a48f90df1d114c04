/// <summary>
/// Rename request under SELECT_USERCMD (CMD.SELECT_SERVER_CHANGENAME).
/// </summary>
public enum GAMELOGICPARAMETER : byte
{
    USER_CHANGENAME = 22,
}
