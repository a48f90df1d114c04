/// <summary>
/// byType of the play-action base message, CMD.cs MSGLOGIC2C_SHARPPLAYACTION (MSGPARAM.BASEMSG_PLAYERACT).
/// </summary>
public enum RendererCMD : byte
{
    MSG_PLAY_ACTION = 181,
}
