/// <summary>
/// GatewayOK sub-command (CMD.CLIENT_LOGINGATEWAY_OK).
/// </summary>
public enum LINKCLIENT2GATESTATE : byte
{
    STATE_TRANSFERSELECT = 24,
}
