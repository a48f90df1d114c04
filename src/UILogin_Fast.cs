/*
 * Runs the quick-login panel. It shows the last server used, its state, the app version and the
 * current account. It also starts the enter-server request, opens the server list, and logs out in
 * a way that depends on the SDK type. ShowLogin must run before SetLogoutBtn, because Init, which
 * caches the widgets, is called only from ShowLogin.
 */
using UnityEngine;

public class UILogin_Fast : MonoBehaviour
{
    bool bInit = false;
    UILoginCtrl uiloginctrl;
    UILabel labServer;          //服务器列表名字
    UILabel labAcc;             //账号
    UILabel labVersion;         //版本号
    UISprite spState;           //服务器状态
    GameObject objLogout;       //登出按钮
    GameObject objUser;          //当前登陆账号
    int curMaxid;
    int curMinid;
    /// <summary>
    /// Finds the child widgets once, guarded by bInit. It also turns the movie and notice buttons
    /// on or off according to whether app-config functions 30 and 1 can be used.
    /// </summary>
    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        //***********************************************************
        labServer = transform.FindChild("Function/Label_server").GetComponent<UILabel>();
        labAcc = transform.FindChild("ObjUser/Label_CurLoginName").GetComponent<UILabel>();
        spState = transform.FindChild("Function/sprState").GetComponent<UISprite>();
        labVersion = transform.FindChild("Lab_Version").GetComponent<UILabel>();
        //***********************************************************
        objLogout = transform.FindChild("Btn_Logout").gameObject;
        objUser = transform.FindChild("ObjUser").gameObject;
        //**********************************************************
        transform.FindChild("btnMovie").gameObject.SetActive(DataManager.AppConfig.FunctionCanUse(30));
        transform.FindChild("Btn_Notice").gameObject.SetActive(DataManager.AppConfig.FunctionCanUse(1));
    }

    //---------------------------------------------------------------------------------------
    public void ShowLogin()
    {
        Init();
        SDKManager.sdk.SetLogoutBtn();
        //显示获取本地服务器信息
        ServerInfo si = LoginInfo.CheckLastServer();
        if (si != null)
        {
            labServer.text = si.szName;
            spState.spriteName = Helper.GetServerStateSprite(si.state);
            spState.gameObject.SetActive(true);
        }
        else
        {
            spState.gameObject.SetActive(false);
            labServer.text = string.Empty;
        }
        labVersion.text = DataManager.AppConfig.MyVersion.ShowVersion;
        labAcc.text = LoginInfo.UserID;

        gameObject.SetActive(true);
    }

    //---------------------------------------------------------------------------------------
    /// <summary>
    /// 登出按钮和账号名字显示
    /// </summary>
    public void SetLogoutBtn(bool bshowLogout, bool bshowUser)
    {
        objLogout.SetActive(bshowLogout);
        objUser.SetActive(bshowUser);
    }

    //---------------------------------------------------------------------------------------
    public void EnterServer()
    {
        if (LOG.Log)
        {
            Debug.Log("登陆流程：开始连接服务器........");
        }
        // The login state is set to GS_RequestLoginServer before the wait screen is shown and the
        // enter request is sent, so the reply is handled in the expected state.
        LoginState.SetState(ELoginState.GS_RequestLoginServer);
        UIManager.Instance.ShowServerWait(true, true);
        NetManager.Instance.GS_EnterServer();
    }

    //显示服务器列表
    public void ShowServerList()
    {
        // Hides this panel before asking the login controller to show the server list.
        Hide();
        UIManager.Instance.GetUILoginCtrl().ShowServer();
    }

    //---------------------------------------------------------------------------------------
    public void Logout()
    {
        // The login-server socket is closed before any of the SDK branches run.
        NetManager.Instance.LS_SocketQuit();
        //登出
        if (BaseData.appSDKType == APPSDKType.TTSDK || BaseData.appSDKType == APPSDKType.TTAndroid)
        {
            UIManager.Instance.GetUILoginCtrl().ShowTTPre();
            return;
        }
        else if(BaseData.appSDKType == APPSDKType.AndroidSDK || BaseData.appSDKType == APPSDKType.TW_FishIOSSDK || BaseData.appSDKType == APPSDKType.GN_IOSSDK)
        {
            SDKManager.sdk.Logout();
        }
        else
        {
            UIManager.Instance.GetUILoginCtrl().ShowLogin();
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
