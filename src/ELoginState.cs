/// <summary>
/// Numbers login steps 1 to 14; each failure is 1000 plus its success value (LS_Connect_Fail 1003
/// pairs with LS_Connect_Success 3), and GS_Connect restarts at 100.
/// </summary>
public enum ELoginState
{
	LS_Connect_Start = 1,
	LS_Connecting,
	LS_Connect_Fail = 1003,
	LS_Connect_Success = 3,
	LS_Login,
	LS_VerifyVersion,
	LS_Login_Fail = 1006,
	LS_Login_Success = 6,
	
	GS_RequestLoginServer,
	GS_RequestLoginServer_Success,
	GS_Connect_Start,
	GS_Connecting,
	GS_Connect_Fail = 1011,
	GS_Login_TimeOut = 1100,
	GS_Connect_Success = 11,
	GS_LoginGATEWAY,
	GS_CreateRole,
	GS_CheckRole,
	
	GS_Connect = 100,
	GS_Version,
	GS_LoginGateway,
}
