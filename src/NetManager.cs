/*
 * Runs the client's login handshake and turns its outcomes into UI changes. A login socket
 * connects, sends a version check and then the login or register request. The server list, login
 * failures and the gateway reply come back through LS_OnLoginMessage and are raised as LoginState
 * states, whose listeners are registered in Init. A game socket then connects and logs on, and the
 * character list it returns leads to role selection or role creation. While bReConnet is set,
 * these same handlers quietly re-enter the chosen zone instead of showing screens. FixedUpdate
 * drains the queued messages and advances a heartbeat timer that declares the client offline once
 * it runs out.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using Object = UnityEngine.Object;

#region 服务器通讯

public partial class NetManager : UnitySingleton<NetManager>, IManager
{
    #region 网络相关的变量和方法，构造，初始化，连接等

    /// <summary>
    /// Its size, 524288 bytes, is the same number DECODE_BUFLEN works out to (1024 * 512).
    /// </summary>
    byte[] decode_data = new byte[524288];
    /// <summary>
    /// Limit in seconds for HeartbeatTime; DoHeartbeat calls OnOffline(false) once the accumulated
    /// time passes it.
    /// </summary>
    const float _HeartbeatTime = 120;
    private const int DECODE_BUFLEN = 1024 * 512;

    /// <summary>
    /// Written by LS_Socket before connecting and read by LS_SocketConnect after the version check,
    /// to choose between sending the login and sending the registration.
    /// </summary>
    ESocketNext sNext;
    /// <summary>
    /// Seconds accumulated from Time.fixedDeltaTime, counted only while bHeartbeat is true;
    /// LS_EndHeartbeat sets it back to 0.
    /// </summary>
    float HeartbeatTime;
    bool bHeartbeat = false;
    GameNet gameNet = null;
    LoginNet loginNet = null;

   
    public string reIp = string.Empty;//重连接IP
    public int reConnetMaxNum = 100000;//重连接最大次数
    public string reName = string.Empty;//重连接用户名
    public string rePassword = string.Empty;//重连接用户名
    public bool bAcceptQuest = false;
    public int n_gid = 0;
    public int n_qid = 0;
    public int n_npcid = 0;
    MSGS2C_OPENNEWTALKBOXEX m_newTalk_ex = null;
    MSGS2C_OPENNEWTALKBOX m_newTalk = null;
    public ushort reSport = 0;//连接port


    private float sendTime = 2f;
    //重连接
    public bool bReConnet = false;
    /// <summary>
    /// Incremented once per attempt by LS_LoginReConnet and LS_ReConnetTest.
    /// </summary>
    public int reConnetNum = 0;
    public int reType = 0; // 0是登陆服内重连  1是登陆服到游戏服的重连 2是游戏服内重连

    private bool bsend;
    public bool isNewRole;
    private int ride_last_frame_count;
    private int tempaskIndex;
    public MSGS2C_MSERVERANSWER_SELFINFO kfqy_SelfInfo;
    private static Dictionary<string, int> tj;
    public List<SelectUserInfo> UserList = new List<SelectUserInfo>();
    private CmdInfo MatchCmd = new CmdInfo(1);

    /// <summary>
    /// This handler and the On_LS_/On_GS_ handlers after it are listeners registered in Init; each
    /// receives the extra arguments given to LoginState.SetState for its state.
    /// </summary>
    private void On_LS_VerifyVersion(params object[] infos)
    {
    }

    private void On_LS_Connect_Start(params object[] infos)
    {
        if (LOG.Log)
            Debug.Log("登陆流程：开始连接 loginNet");
    }

    private void On_LS_Connecting(params object[] infos)
    {
        if (LOG.Log)
            Debug.Log("登陆流程：loginNet 连接中");
    }

    private void On_LS_Connect_Fail(params object[] infos)
    {
        if (LOG.Log)
            Debug.Log("登陆流程：loginNet 连接失败");
    }

    private void On_LS_Connect_Success(params object[] infos)
    {
        if (LOG.Log)
            Debug.Log("登陆流程：loginNet 连接成功");

        // Once the login socket is up, LS_SocketConnect sends the version check and then the login
        // or registration chosen by sNext.
        LS_SocketConnect();
    }

    /// <summary>
    /// Also registered in Init for ELoginState.GS_Login_TimeOut. It closes both sockets and stops
    /// the heartbeat through LS_SocketQuit.
    /// </summary>
    private void On_LS_Connect_TimeOut(params object[] infos)
    {
        if (LOG.Log)
            Debug.Log("登陆流程：登錄超時");

        UnitySingleton<NetManager>.Instance.LS_SocketQuit();
    }

    private void On_LS_Login(params object[] infos)
    {
        if (LOG.Log)
            Debug.Log("登陆流程：账号密码验证");
    }

    /// <summary>
    /// Reached through LS_OnLoginFailed, which passes the raw CmdInfo as the only argument;
    /// anything else only hides the wait indicator.
    /// </summary>
    private void On_LS_Login_Fail(params object[] infos)
    {
        if (LOG.Log)
            Debug.Log("登陆流程：账号密码验证失败");
        UnitySingleton<UIManager>.Instance.ShowServerWait(false, true);
        if(infos.Length == 1 && infos[0].GetType() == typeof(CmdInfo))
        {
            CmdInfo cmd = (CmdInfo)infos[0];
            ServerReturnLoginFailedCmd c = MySerializer.Deserialize<ServerReturnLoginFailedCmd>(cmd.body);
            if (LOG.Log)
                Debug.Log("登录失败,原因: "+ (LOGIN_RETURN)c.byReturnCode);

            // During a reconnect every failure code goes straight to OnOffline(true), so none of
            // the per-code tips below are shown.
            if(bReConnet == true)//断线重连
            {
                OnOffline(true);
                return;
            }

            // Each listed code shows its own message tip; a code with no case shows nothing beyond
            // the wait indicator already hidden above.
            switch ((LOGIN_RETURN)c.byReturnCode)
            {
                case LOGIN_RETURN.LOGIN_RETURN_UNKNOWN:
                    {
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 91000);
                        break;
                    }
                case LOGIN_RETURN.LOGIN_RETURN_VERSIONERROR:
                    {
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 91001);
                        break;
                    }
                case LOGIN_RETURN.LOGIN_RETURN_DB:
                    {
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 91002);
                        break;
                    }
                case LOGIN_RETURN.LOGIN_RETURN_CHANGEPASSWORD:
                    {
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 91003);
                        break;
                    }
                case LOGIN_RETURN.LOGIN_RETURN_IDINUSE:
                    {
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 91004);
                        break;
                    }
                case LOGIN_RETURN.LOGIN_RETURN_IDINUSE_OTHER:
                    {

                        // Unlike the other codes, this tip carries the OFFLINE_RELOGIN
                        // disposition.
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 90821,MessageDisposType.OFFLINE_RELOGIN);
                        break;
                    }
                case LOGIN_RETURN.LOGIN_RETURN_IDINCLOSE:
                    {
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 91005);
                        break;
                    }
                case LOGIN_RETURN.LOGIN_RETURN_USERMAX:
                    {
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 91006);
                        break;
                    }
                case LOGIN_RETURN.LOGIN_RETURN_ACCOUNTEXIST:
                    {
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 91007);
                        break;
                    }
                case LOGIN_RETURN.LOGIN_RETURN_CHARNAMEREPEAT:
                    {
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 91009);
                        break;
                    }
                case LOGIN_RETURN.LOGIN_RETURN_USERDATANOEXIST:
                    {
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 91010);
                        break;
                    }
                case LOGIN_RETURN.LOGIN_RETURN_USERNAMEREPEAT:
                    {
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 91011);
                        break;
                    }
                case LOGIN_RETURN.LOGIN_RETURN_TIMEOUT:
                    {
                        // Closes both sockets and the heartbeat, then brings the login panel back
                        // before showing the tip.
                        LS_SocketQuit();
                        UnitySingleton<UIManager>.Instance.GetUILoginCtrl().bShow(true);
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 91012);
                        break;
                    }
                case LOGIN_RETURN.LOGIN_RETURN_LOCK:
                    {
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 91013);
                        break;
                    }
                case LOGIN_RETURN.LOGIN_RETURN_WAITACTIVE:
                    {
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 91014);
                        break;
                    }
                case LOGIN_RETURN.LOGIN_RETURN_FORBID_LOGIN:
                    {
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 91016);
                        break;
                    }
                case LOGIN_RETURN.LOGIN_RETURN_ROLECRATE_CLOSE:
                    {
                        // Closes the game socket before telling the user.
                        gameNet.Quit();
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 91021);
                        break;
                    }
                case LOGIN_RETURN.LOGIN_RETURN_GATEWAYNOTAVAILABLE:
                    {
                        // Both branches show the same tip; only outside a reconnect is the server
                        // selection reopened.
                        if (bReConnet)
                        {
                            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 91020);
                        }
                        else
                        {
                            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 91020);
                            UnitySingleton<UIManager>.Instance.GetUILoginCtrl().ShowServer();
                        }
                        break;
                    }
            }
        }
        
    }
    private void On_LS_Login_Success(params object[] infos)
    {
        // Runs before the argument checks, so it is called even when infos turns out to be null or
        // empty.
        SDKManager.CafeInit();
        if (LOG.Log)
            Debug.Log("登陆流程：账号密码验证成功....");

        if (infos == null)
        {
            Debug.LogError("infos is null");
            return;
        }

        if (infos.Length == 0)
        {
            Debug.LogError("infos Length is 0");
            return;
        }

        if (infos.Length == 1 && infos[0].GetType() == typeof(CmdInfo))
        {
            CmdInfo cmd = (CmdInfo)infos[0];
            LoginReturnServerListCmd serverList = MySerializer.Deserialize<LoginReturnServerListCmd>(cmd.body);
            // A reconnect does not touch the login UI; it tries to re-enter the remembered zone.
            if (bReConnet)
            {
                OnReConnet(serverList);
            }
            else
            {
                UnitySingleton<UIManager>.Instance.ShowServerWait(false, true);
                // Stores the list for server selection, then swaps the login panel for the
                // fast-login view if it exists. The notice window opens only when the app config
                // enables EFT_Notice.
                LoginInfo.SetServerListInfo(serverList);
                if(UnitySingleton<UIManager>.Instance.GetUILoginCtrl() != null)
                {
                    UnitySingleton<UIManager>.Instance.GetUILoginCtrl().bShow(false);
                    UnitySingleton<UIManager>.Instance.GetUILoginCtrl().ShowLogin_Fast();
                }
                if(DataManager.AppConfig.FunctionCanUse(EFunctionType.EFT_Notice))
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UINotic);
            }
            
            
        }
    }

    /// <summary>
    /// Scans the first serverList.num entries for the zone whose zoneid and zoneindex match the
    /// current choice. Only a match with state &gt; 0 re-enters it. A match with state 0 stops the
    /// scan, and no match falls out of the loop; both return the user to login. Example: zone 7
    /// index 2 listed with state 0 ends in ReturnLogin.
    /// </summary>
    void OnReConnet(LoginReturnServerListCmd serverList)
    {
        for (int i = 0; i < serverList.num; i++)
        {
            if (LoginInfo.CurChoseServerId == serverList.data[i].zoneid &&
                LoginInfo.CurChoseMaxServerID == serverList.data[i].zoneindex)
            {
                if (serverList.data[i].state > 0)
                {
                    GS_EnterServer();
                    return;
                }
                break;
            }
        }

        UnitySingleton<UIManager>.Instance.ReturnLogin();
    }

    /// <summary>
    /// Builds the server-select request entirely from the current LoginInfo choice and hands it to
    /// SendSelectServerQuestCmd.
    /// </summary>
    public void GS_EnterServer()
    {
        SelectServerQuestCmd cmd = new SelectServerQuestCmd();
        cmd.accid = LoginInfo.Accid;
        cmd.gametype = LoginInfo.CurChoseServerType;
        cmd.zoneid = LoginInfo.CurChoseServerId;
        cmd.zoneindex = LoginInfo.CurChoseMaxServerID;
        cmd.nettype = LoginInfo.NetType;

        SendSelectServerQuestCmd(cmd);
    }

    private void On_LS_LoginGATEWAY(params object[] infos)
    {
        if (LOG.Log)
            Debug.Log("登陆流程：网关连接成功........");
    }

    private void On_GS_ServerList(params object[] infos)
    {
    }

    private  void On_GS_RequestLoginServer(params object[] infos)
    {
        
    }

    private void On_GS_RequestLoginServer_Success(params object[] infos)
    {
      
    }

    private void On_GS_Connect_Start(params object[] infos)
    {
    }

    private void On_GS_Connecting(params object[] infos)
    {
        if (LOG.Log)
            Debug.Log("登陆流程：gameNet 连接中.....");
    }

    private void On_GS_Connect_Fail(params object[] infos)
    {
        if (LOG.Log)
            Debug.Log("登陆流程：gameNet 连接失败.....");
    }

    private void On_GS_Connect_Success(params object[] infos)
    {
        if (LOG.Log)
            Debug.Log("登陆流程：gameNet 连接成功.....");
        // The version check uses the game-server build number (SceneVersion), not the GameVersion
        // sent to the login server.
        UserVerifyVerCmd cmd = new UserVerifyVerCmd();
        cmd.dwTimestamp = 0;
        cmd.version = LoginInfo.SceneVersion;
        // Selects the gateway's first key before the first send on this socket.
        gameNet.SetUseGatewayServerFirstKey();
        gameNet.SendNoCRC(MySerializer.Serialize(cmd));

        // Authenticates with the user id and temporary id saved by GS_OnServerinfo; the name and
        // password fields are sent as a single NUL character.
        PasswdLogonUserCmd logonCmd = new PasswdLogonUserCmd();
        logonCmd.dwUserID = LoginInfo.dwUserId;
        logonCmd.loginTempID = LoginInfo.loginTempID;
        logonCmd.pstrName = "\0";
        logonCmd.pstrPassword = "\0";
        logonCmd.szIDFA = SDKManager.myIDFA;
        logonCmd.szIMEI = SDKManager.myIMEI;

        gameNet.SendNoCRC(MySerializer.Serialize(logonCmd));
        gameNet.SetHasLogin(true);
    }

    private void On_GS_CreateRole(params object[] infos)
    {
        UnitySingleton<UIManager>.Instance.ShowServerWait(false, true);
        // Records this account's last zone with role id 0 before the create-role screen opens.
        LoginInfo.AddLastZone(LoginInfo.Accid.ToString(), LoginInfo.CurChoseServerId, 0);
         UnitySingleton<UIManager>.Instance.GetUILoginCtrl().ShowCreateRole();
    }

    private void On_GS_CheckRole(params object[] infos)
    {
        UnitySingleton<UIManager>.Instance.ShowServerWait(false, true);
        // Records the last zone with role id 0; GS_GetUserInfo later matches that record's roleid
        // against each character to pick the default.
        LoginInfo.AddLastZone(LoginInfo.Accid.ToString(), LoginInfo.CurChoseServerId, 0);
        UnitySingleton<UIManager>.Instance.GetUILoginCtrl().ShowCheckRole();
    }

    /// <summary>
    /// Creates both sockets and both message queues, then subscribes every login-state handler. It
    /// must run before FixedUpdate processes messages, because MsgQueue exists only after this
    /// call.
    /// </summary>
    public bool Init()
    {
        gameNet = new GameNet();
        loginNet = new LoginNet();
        MsgQueue = new Queue<CmdInfo>();
        TempMsgQueue = new Queue<CmdInfo>();

        LoginState.AddListener(On_LS_VerifyVersion, ELoginState.LS_VerifyVersion);
        LoginState.AddListener(On_LS_Connect_Start, ELoginState.LS_Connect_Start);
        LoginState.AddListener(On_LS_Connecting, ELoginState.LS_Connecting);
        LoginState.AddListener(On_LS_Connect_Fail, ELoginState.LS_Connect_Fail);
        LoginState.AddListener(On_LS_Connect_Success, ELoginState.LS_Connect_Success);
        LoginState.AddListener(On_LS_Login, ELoginState.LS_Login);
        LoginState.AddListener(On_LS_Login_Fail, ELoginState.LS_Login_Fail);
        LoginState.AddListener(On_LS_Login_Success, ELoginState.LS_Login_Success);


        LoginState.AddListener(On_LS_LoginGATEWAY, ELoginState.GS_LoginGATEWAY);
        LoginState.AddListener(On_GS_RequestLoginServer, ELoginState.GS_RequestLoginServer);
        LoginState.AddListener(On_GS_RequestLoginServer_Success, ELoginState.GS_RequestLoginServer_Success);
        LoginState.AddListener(On_GS_Connect_Start, ELoginState.GS_Connect_Start);
        LoginState.AddListener(On_GS_Connecting, ELoginState.GS_Connecting);
        // The game-server login timeout shares the login-server timeout handler, which closes both
        // sockets.
        LoginState.AddListener(On_LS_Connect_TimeOut, ELoginState.GS_Login_TimeOut);
        LoginState.AddListener(On_GS_Connect_Success, ELoginState.GS_Connect_Success);
        LoginState.AddListener(On_GS_Connect_Fail, ELoginState.GS_Connect_Fail);
        LoginState.AddListener(On_GS_CreateRole, ELoginState.GS_CreateRole);
        LoginState.AddListener(On_GS_CheckRole, ELoginState.GS_CheckRole);

        return true;
    }

    /// <summary>
    /// Drained completely by DoMessage on every FixedUpdate.
    /// </summary>
    private Queue<CmdInfo> MsgQueue;
    /// <summary>
    /// Filled and consumed by DoTempMsg, which OnEnterFight starts as a coroutine.
    /// </summary>
    private Queue<CmdInfo> TempMsgQueue;
    /// <summary>
    /// Dispatches login-server replies by cmd.Param; an unrecognised value is ignored.
    /// </summary>
    public void LS_OnLoginMessage(CmdInfo cmd)
    {
        switch (cmd.Param)
        {
            case (byte)USERCMD_SERVERRETURN.USER_SERVERRETURN_SERVERLIST:
                LS_OnServerList(cmd); break;
            case (byte)USERCMD_SERVERRETURN.USER_SERVERRETURN_LOGONFAIL:
                LS_OnLoginFailed(cmd);break;
            case (byte)USERCMD_SERVERRETURN.USER_SERVERRETURN_GATEWAYOK:
                LS_OnGatewayOk(cmd); break;
            case (byte)USERCMD_SERVERRETURN.USER_SERVERRETURN_SERVERINFO:
                GS_OnServerinfo(cmd);break;
            case (byte)USERCMD_SERVERRETURN.USER_SERVERRETURN_INFOUSER:
                GS_OnShowUserInfo(cmd);break;
            case (byte)USERCMD_SERVERRETURN.USER_SERVERRETURN_RETURNCLIENTIP:
                LS_OnReturnClientIP(cmd);
                break;
            case (byte)USERCMD_SERVERRETURN.USER_SERVERRETURN_REGISTER:
                OnRegister(cmd);
                break;
        }
    }



    /// <summary>
    /// Handles character-selection replies by cmd.Param. For a name check, err_code 0 goes on to
    /// create the role with msg.id. Codes 1 and 2 reset the create-role panel and show a tip. Codes
    /// 10, 11 and 12 show a tip only, and 10 also hides the wait indicator. Any other code does
    /// nothing.
    /// </summary>
    public void GS_OnSelectUserCMD(CmdInfo cmd)
    {
        switch (cmd.Param)
        {
            case (byte)USERCMD_SELECTUSER.USER_SELECTUSER_USERINFO:
                GS_GetUserInfo(cmd.body);
                break;
            case (byte)USERCMD_SELECTUSER.USER_SELECTUSER_CHECKNAME:
                {
                    CheckNameSelectUserCmd msg = MySerializer.Deserialize<CheckNameSelectUserCmd>(cmd.body);
                    switch (msg.err_code)
                    {
                        case 0:
                            UnitySingleton<UIManager>.Instance.GetUILoginCtrl().CreateRole(msg.id);
                            break;
                        case 1:
                            UnitySingleton<UIManager>.Instance.GetUILoginCtrl().CreateRoleFailed();
                            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100019);
                            break;
                        case 2:
                            UnitySingleton<UIManager>.Instance.GetUILoginCtrl().CreateRoleFailed();
                            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100016);
                            break;
                        case 10:
                            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 150856);
                            UnitySingleton<UIManager>.Instance.ShowServerWait(false, true);
                            break;
                        case 11:
                            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100019);
                            break;
                        case 12:
                            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100016);
                            break;
                    }
                }
                break;
            case (byte)USERCMD_SELECTUSER.USER_SELECTUSER_USER_RANK_LIST:
                OnRankList(cmd);
                break;
			case (byte)USERCMD_SELECTUSER.USER_SELECTUSER_USER_CHANGENAME:
				OnChangeName(cmd);
				break;
        }
    }

    public void LS_OnReturnClientIP(CmdInfo cmd)
    {
        // The state is set before the body is read, so its listener runs before pstrIP holds the
        // new address.
        LoginState.SetState(ELoginState.LS_VerifyVersion);

        ReturnClientIP msg = MySerializer.Deserialize<ReturnClientIP>(cmd.body);
        pstrIP = msg.pstrIP;
        if(LOG.Log)
            Debug.Log("ClientIP:" + msg.pstrIP);
    }

    /// <summary>
    /// If the login socket is not connected, it connects with _Resiter so LS_SocketConnect sends
    /// the registration after the version check. Otherwise the registration is sent at once. A type
    /// other than Local or Real does nothing.
    /// </summary>
    public void LS_Register(string name, string password,APPNetType type)
    {
        if(!loginNet.IsConnect())
        {
            if (type == APPNetType.Local)
            {
                LS_Socket(DataManager.AppConfig.LocalNet.Ip, DataManager.AppConfig.LocalNet.Port, ESocketNext._Resiter);
            }
            else if (type == APPNetType.Real)
            {
                LS_Socket(DataManager.AppConfig.OuterNet.Ip, DataManager.AppConfig.OuterNet.Port, ESocketNext._Resiter);
            }
        }
        else
        {
            UIRegister.SendRegister();
        }

    }

    public void LS_login(string name, string password,APPNetType type)
    {
        // The credentials and net type are kept in LoginInfo so the reconnect methods can replay
        // this login later.
        LoginInfo.UserID = name;
        LoginInfo.PassWord = password;
        LoginInfo.ConnetType = (int)type;

        // Without a connection the login is sent from LS_SocketConnect after the version check;
        // with one it is sent right away. A type other than Local or Real does nothing.
        if (!loginNet.IsConnect())
        {
            if (type == APPNetType.Local)
            {
                LS_Socket(DataManager.AppConfig.LocalNet.Ip, DataManager.AppConfig.LocalNet.Port, ESocketNext._Login);
            }
            else if (type == APPNetType.Real)
            {
                LS_Socket(DataManager.AppConfig.OuterNet.Ip, DataManager.AppConfig.OuterNet.Port, ESocketNext._Login);
            }
        }
        else
        {
            LS_Version_Login();
        }
    
    }

    /// <summary>
    /// Marks the attempt as a reconnect and closes both sockets, the heartbeat and the ping. It
    /// shows the wait indicator and logs in again with the saved credentials. LS_ReConnetTest does
    /// the same without the wait indicator.
    /// </summary>
    public void LS_LoginReConnet()
    {
        bReConnet = true;
        reConnetNum++;
        Quit();
        EndSendPing();
        UnitySingleton<UIManager>.Instance.ShowServerWait(true, 1);
        LS_login(LoginInfo.UserID, LoginInfo.PassWord,(APPNetType)LoginInfo.ConnetType);
    }

    public void LS_Socket(string ip, int port, ESocketNext sn)
    {
        // Must be stored before Connect, because the connect-success path reads it.
        this.sNext = sn;

        LoginState.SetState(ELoginState.LS_Connect_Start);
        loginNet.Connect(ip, port);
    }
    public void LS_SocketConnect()
    {
        if (LOG.Log)
            Debug.Log("登陆流程：客户端版本验证");

        // The login key, bLoginRecv and the logged-in flag are all set before the first send;
        // after the version check, sNext chooses between login and registration.
        UserVerifyVerCmd cmd = new UserVerifyVerCmd();
        cmd.dwTimestamp = 0;
        cmd.version = LoginInfo.GameVersion;
        loginNet.SetUseLoginServerFirstKey();
        loginNet.bLoginRecv = true;
        loginNet.SetHasLogin(true);
        loginNet.SendNoCRC(MySerializer.Serialize(cmd));

        if (sNext == ESocketNext._Login)
        {
            LS_Version_Login();
        }
        else if (sNext == ESocketNext._Resiter)
        {
            UIRegister.SendRegister();
        }
        else
        {
            if (LOG.LogError)
                Debug.LogError("next type is error: " + this.sNext);
        }
    }
    private string pstrIP;
    void LS_Version_Login()
    {
        
        SDKManager.sdk.LS_SendLoginMsg(LoginInfo.UserID, LoginInfo.PassWord,LoginInfo.SDKUserID);
        
    }

    /// <summary>
    /// Logs the reason, then forwards the raw cmd to the LS_Login_Fail state, whose listener
    /// On_LS_Login_Fail decodes it again and picks the tip.
    /// </summary>
    void LS_OnLoginFailed(CmdInfo cmd)
    {
        ServerReturnLoginFailedCmd msg = MySerializer.Deserialize<ServerReturnLoginFailedCmd>(cmd.body);
        if (LOG.Log)
            Debug.Log("登录失败,原因: " + (LOGIN_RETURN)(msg.byReturnCode));
        LoginState.SetState(ELoginState.LS_Login_Fail, cmd);
    }

    /// <summary>
    /// The server list arrives only after a successful login, so it is passed on as the success
    /// state's payload.
    /// </summary>
    public void LS_OnServerList(CmdInfo cmd)
    {
        LoginState.SetState(ELoginState.LS_Login_Success, cmd);
    }

    /// <summary>
    /// The server-select request goes out on the login socket, not the game socket.
    /// </summary>
    public void GS_LoginServer(SelectServerQuestCmd msg)
    {
        LoginState.SetState(ELoginState.GS_RequestLoginServer);
        LoginInfo.isNewRole = false;
        GetLoginNet().SendNoCRC(MySerializer.Serialize(msg));
    }
    public void LS_ReConnetTest()
    {
        bReConnet = true;
        reConnetNum++;
        Quit();
        EndSendPing();
        LS_login(LoginInfo.UserID, LoginInfo.PassWord,(APPNetType)LoginInfo.ConnetType);
    }

    /// <summary>
    /// Re-selects the character slot held in GameServerPID on the game socket.
    /// </summary>
    public void GS_ReConnetToGameServer()
    {
        LoginSelectUserCmd cmd = new LoginSelectUserCmd();
        cmd.charNo =GameServerPID;
        GetGameNet().SendNoCRC(MySerializer.Serialize(cmd));
    }

    public void GS_OnShowUserInfo(CmdInfo cmd)
    {

        // Records the reported user count for the server it names.
        UpdateLoginUserInfo msg = MySerializer.Deserialize<UpdateLoginUserInfo>(cmd.body);
        LoginInfo.AddUserInfo(msg.serverid, msg.usernum);
    }

    /// <summary>
    /// Echoes the gateway message back over the game socket with the logged-in flag cleared. It
    /// then reads a 4-byte key at msg.keyOffset using BitConverter in the machine's byte order; for
    /// example, keyOffset 4 reads bytes 4 to 7. msg.key must hold at least keyOffset + 4 bytes.
    /// </summary>
    void LS_OnGatewayOk(CmdInfo cmd)
    {
        LoginState.SetState(ELoginState.GS_LoginGATEWAY);
        LoginGatewayOK msg = MySerializer.Deserialize<LoginGatewayOK>(cmd.body);
        gameNet.SetHasLogin(false);
        gameNet.SendNoCRC(MySerializer.Serialize(msg));
        uint key = System.BitConverter.ToUInt32(msg.key, msg.keyOffset);
        gameNet.SetGatewayInitOK(key, msg.msgOffset);
        SDKManager.SendTTLoginLog();
    }

    public static bool HaveSevenDayRedTip = false;

    /// <summary>
    /// Saves the user id and temporary id that On_GS_Connect_Success later sends in its logon, then
    /// connects the game socket to the address in the reply.
    /// </summary>
    public void GS_OnServerinfo(CmdInfo cmd)
    {
        if (LOG.Log)
        {
            Debug.Log("登陆流程：请求进入游戏服务器.....");
        }

        LoginState.SetState(ELoginState.GS_RequestLoginServer_Success);

        ReturnLoginOKCmd msg = MySerializer.Deserialize<ReturnLoginOKCmd>(cmd.body);
        LoginInfo.dwUserId = msg.dwUserID;
        LoginInfo.loginTempID = msg.loginTempID;
        GS_Socket(msg.pstrIP, msg.wdPort);
    }
    /// <summary>
    /// Set by GS_Socket on each game-server connect; GameServerPID is read by
    /// GS_ReConnetToGameServer.
    /// </summary>
    public static string GameServerIp = string.Empty;
    public static ushort GameServerProt = 0;
    public static uint GameServerPID = 0;
    public void GS_Socket(string ip, ushort sport)
    {
        
        if (LOG.Log){
           Debug.Log("登陆流程：gameNet 开始连接.....");
        }

        LoginState.SetState(ELoginState.GS_Connect_Start);
        if(LOG.Log)
            Debug.Log("gameNet ip :" + ip + ":" + sport);
        GameServerIp = ip;
        GameServerProt = sport;
        gameNet.Connect(ip, sport);
    }


    /// <summary>
    /// Rebuilds the character list from exactly three slots, so cmd.charInfo must have at least
    /// three entries. Until a slot with a nonzero id appears, each slot becomes the default choice.
    /// A slot whose id matches the remembered roleid then overrides that default. Example: ids 0,
    /// 501, 502 with remembered 502 choose 502, list [501, 502], and give the server a userNum of
    /// 2.
    /// </summary>
    public void GS_GetUserInfo(byte[] msg)
    {
        Global.AccontMaxPlayerLevel = 0;
        UserInfoUserCmd cmd = MySerializer.Deserialize<UserInfoUserCmd>(msg);
        SelectUserInfo lastChoseUserInfo =new SelectUserInfo();
        uint lastChoseID = 0;
        LoginInfo.UserList.Clear();
        LoginInfo.GetServerInfo(LoginInfo.CurChoseServerId).userNum = 0;
        for (int i = 0; i < 3; i++)
        {
            if(lastChoseID == 0)
            {
                lastChoseID = cmd.charInfo[i].CharID;
                lastChoseUserInfo = cmd.charInfo[i];
            }
            // A character just made on the create screen is reported to the SDKs once; clearing
            // NewPlayerID keeps the report from repeating on later lists.
            if (UICreateRole_new.NewPlayerID != 0 && UICreateRole_new.NewPlayerID == cmd.charInfo[i].CharID)
            {
                SDKManager.SendTTCreateRole(cmd.charInfo[i].CharID, cmd.charInfo[i].CharName);
                if(BaseData.SDKPlatform == (int)SDKType.CafeSDK)
                {
                    if (SDKManager.CurLoginAcc != null && !SDKManager.CurLoginAcc.isGuestAcc)
                    {
                        SDKManager.SendIsNotGuest(LoginInfo.SDKUserID, cmd.charInfo[i].CharID.ToString(), LoginInfo.CurChoseServerId.ToString(), cmd.charInfo[i].CharName);
                    }
                }
                UICreateRole_new.NewPlayerID = 0;
                SDKManager.LoginPlayerInfo(ExtraGameType.TYPE_CREATE_ROLE, cmd.charInfo[i]);
            }
            // If no last zone is remembered, the default choice is kept. Characters are still
            // listed and counted toward the max level.
            RemberLastLogin lastZone = LoginInfo.GetLastZone(LoginInfo.Accid.ToString());
            if (lastZone != null && lastZone.roleid == cmd.charInfo[i].CharID && cmd.charInfo[i].CharID != 0)
            {
                lastChoseID = cmd.charInfo[i].CharID;
                lastChoseUserInfo = cmd.charInfo[i];
            }
            // Only real characters are listed. userNum is raised only while the list outgrows it,
            // so it ends equal to the number of characters, and the highest level across them is
            // tracked.
            if (cmd.charInfo[i].CharID>0)
            {
                LoginInfo.UserList.Add(cmd.charInfo[i]);
                if (LoginInfo.GetServerInfo(LoginInfo.CurChoseServerId) != null && LoginInfo.UserList.Count> LoginInfo.GetServerInfo(LoginInfo.CurChoseServerId).userNum)
                    LoginInfo.GetServerInfo(LoginInfo.CurChoseServerId).userNum ++;
                if (cmd.charInfo[i].Level > Global.AccontMaxPlayerLevel)
                    Global.AccontMaxPlayerLevel = cmd.charInfo[i].Level;
            }
        }
        // Orders the characters by creation time, oldest first.
        LoginInfo.UserList.Sort(Compare);
        // With a character, a normal login goes to role selection with the default chosen, while a
        // reconnect resets the model and re-selects GameServerPID. With no character, the flow
        // goes to role creation.
        if (lastChoseID > 0)
        {
            if(bReConnet == false)
            {
                UnitySingleton<PlayerManager>.Instance.ClearMain();
                PlayerManager.CurUserInfo = lastChoseUserInfo;
                LoginState.SetState(ELoginState.GS_CheckRole);
            }
            else
            {
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
                {
                    UnitySingleton<PlayerManager>.Instance.MainPlayer.ResetModel();
                }
                GS_ReConnetToGameServer();
            }
            
        }
        else
        {
            //没有角色，创建角色，这样方便
            isNewRole = true;
            PlayerManager.CurUserInfo = lastChoseUserInfo;
            LoginState.SetState(ELoginState.GS_CreateRole);
        }

    }
    /// <summary>
    /// Never returns 0; equal creation times compare as 1.
    /// </summary>
    private int Compare(SelectUserInfo a,SelectUserInfo b)
    {
        if (a.Createtime < b.Createtime)
            return -1;
        return 1;
    }

    /// <summary>
    /// Matches Quit, except that it stops the heartbeat with LS_EndHeartbeat instead of
    /// EndHeartbeat.
    /// </summary>
    public void LS_SocketQuit()
    {
        if (gameNet != null)
            gameNet.Quit();
        if (loginNet != null)
            loginNet.Quit();
        LS_EndHeartbeat();
    }

    public void LS_EndHeartbeat()
    {
        HeartbeatTime = 0;
        bHeartbeat = false;
    }

    public GameNet GetGameNet()
    {
        if (gameNet == null && LOG.LogError)
            Debug.LogError("gameNet is null !!! ");
        return gameNet;
    }

    public LoginNet GetLoginNet()
    {
        if (loginNet == null && LOG.LogError)
            Debug.LogError("loginNet is null !!! ");
        return loginNet;
    }

    public void Quit()
    {
        if (gameNet != null)
            gameNet.Quit();
        if (loginNet != null)
            loginNet.Quit();
        EndHeartbeat();
    }

    /// <summary>
    /// Once per physics step, queued messages are handled before the heartbeat timer advances.
    /// </summary>
    void FixedUpdate()
    {
        DoMessage();
        DoHeartbeat();
    }

    public void ClearAllMessage()
    {
        MsgQueue.Clear();
    }

    /// <summary>
    /// Loops until MsgQueue.Count reaches 0, so messages added while one is being handled also run
    /// in this same step.
    /// </summary>
    void DoMessage()
    {
        while (MsgQueue.Count > 0)
        {
            OnMessage(DequeueMsg());
        }
    }

    public void OnEnterFight()
    {
        StartCoroutine(DoTempMsg());
    }

    /// <summary>
    /// Example: at a fixedDeltaTime of 0.02, about 6000 steps (120 seconds) pass before the limit
    /// is exceeded. EndHeartbeat follows OnOffline so the offline call fires only once.
    /// </summary>
    void DoHeartbeat()
    {
        if (!bHeartbeat)
            return;

        HeartbeatTime += Time.fixedDeltaTime;
        if (HeartbeatTime > _HeartbeatTime)
        {
            OnOffline(false);
            EndHeartbeat();
        }
    }

    #endregion

}
#endregion
