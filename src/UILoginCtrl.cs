/*
 * Switches between the login-phase screens: fast login, account login, registration, server list,
 * role creation, role check and a TT login panel. Most Show methods call HideOther first, so only
 * one of these is visible. Two objects under the scene's Camera are toggled alongside: denglu for
 * login and server screens, jiaose for role screens. bShow sets up the start screen and the
 * privacy agreement checkbox, and on SDK platform 1 it starts the SDK login after a delay. When
 * function 40 is enabled, StartLogin refuses to log in until that checkbox is checked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

public class UILoginCtrl : UIWindow
{

    bool bInit;
    UILogin_Fast uiLogin;
    UIServerList uiServer;
    UILoginAccount uiLogin_acc;
    UICreateRole_new uiCreateRole;
    UICheckRole uiCheckRole;
    UITTLoginCtrl uiTTLoginC;
    UIKorXY uiKorXY;
    GameObject objTips;
    GameObject obj_denglu;
    GameObject obj_jiaose;
    
    GameObject objKORAndroid;
    GameObject objKORGoogleloginBtn;
    UIRegister uiRegister;
    UILoginUserXY uiUserXY;
    GameObject objUXY;
    GameObject objAgreeXY;

    /// <summary>
    /// LocalSetting key that records acceptance of the privacy agreement, so the checkbox starts
    /// checked on later visits.
    /// </summary>
    private const string KEY_User_XY = "Key_UserXY";

    void Init()
    {
        if (bInit)
            return;

        bInit = true;
        uiLogin = transform.FindChild("Login").GetComponent<UILogin_Fast>();
        uiServer = transform.FindChild("Server").GetComponent<UIServerList>();
        uiLogin_acc = transform.FindChild("LoginUI").GetComponent<UILoginAccount>();
        uiRegister = transform.FindChild("RegisterUI").GetComponent<UIRegister>();
        uiCreateRole = transform.FindChild("CreatRole").GetComponent<UICreateRole_new>();
        uiCheckRole = transform.FindChild("CheckRole").GetComponent<UICheckRole>();
        objTips = transform.FindChild("_Label").gameObject;
        uiTTLoginC = transform.FindChild("TTLoginUI").GetComponent<UITTLoginCtrl>();
        // Both objects are looked up under the scene object named Camera, outside this window, so
        // Init needs that object to exist.
        obj_denglu = GameObject.Find("Camera").transform.Find("denglu").gameObject;
        obj_jiaose = GameObject.Find("Camera").transform.Find("jiaose").gameObject;

        uiUserXY = transform.FindChild("UIUserXY").GetComponent<UILoginUserXY>();
        objUXY = transform.FindChild("Toggle_XY").gameObject;
        objAgreeXY = objUXY.transform.FindChild("Checkmark").gameObject;
    }

    /// <summary>
    /// Hides every child screen; role creation and role check are hidden with force, which for role
    /// creation also removes the preview main player.
    /// </summary>
    public void HideOther()
    {
        uiLogin.Hide();
        uiServer.Hide();
        uiLogin_acc.Hide();
        uiCreateRole.Hide(true);
        uiCheckRole.Hide(true);
        uiRegister.Hide();
        obj_denglu.SetActive(false);
        obj_jiaose.SetActive(false);
        uiTTLoginC.Hide();
    }

    public void ShowCheckRole()
    {
        HideOther();
        uiCheckRole.Show();
        obj_jiaose.SetActive(true);
    }

    private void SetKorState(bool bShow)
    {
        bool agree = LocalSetting.GetInt("IsAgreeKORXY") == 1;
        if (!agree && DataManager.AppConfig.FunctionCanUse(39))
        {
            if (bShow)
                uiKorXY.Show();
        }
    }

    private void SetXYState(bool bShow) {
        // The remembered flag and the live checkbox state both start from the stored key; the
        // toggle is visible only when function 40 is enabled and the screen is being shown.
        autoAgree = LocalSetting.GetInt(KEY_User_XY) == 1;
        isAgreeXY = autoAgree;
        objAgreeXY.SetActive(isAgreeXY);
        objUXY.SetActive(DataManager.AppConfig.FunctionCanUse(40) ? bShow : false);
    }
    bool autoAgree;
    bool isAgreeXY;
    /// <summary>
    /// Flips only the in-memory choice; StartLogin saves the key once login actually starts.
    /// </summary>
    public void SetAgreeXY() {
        isAgreeXY = !isAgreeXY;
        objAgreeXY.SetActive(isAgreeXY);
    }

    public void ShowUserXY() {
        uiUserXY.Show();
    }

    public void ShowCreateRole()
    {
        HideOther();
        uiCreateRole.Show();
        obj_jiaose.SetActive(true);
    }

    public void ShowLogin()
    {
        HideOther();
        // TT SDK builds leave this window's own start screen hidden and show the TT login panel
        // instead of the account form.
        if (BaseData.appSDKType == APPSDKType.TTSDK || BaseData.appSDKType == APPSDKType.TTAndroid)
        {
            this.bShow(false);
            obj_denglu.SetActive(true);
            uiTTLoginC.Show();
        }
        else
        {
            uiLogin_acc.Show();
            obj_denglu.SetActive(true);
        }
    }
    public void ShowTTPre()
    {
        HideOther();
        obj_denglu.SetActive(true);
        uiTTLoginC.ShowPre();
    }
    public void ShowQueue()
    {
        HideOther();
        obj_denglu.SetActive(true);

    }
    public void ShowLogin_Fast()
    {
        HideOther();
        uiLogin.ShowLogin();
        obj_denglu.SetActive(true);
    }

    public void ShowServer()
    {
        HideOther();
        uiServer.ShowServer();
        obj_denglu.SetActive(true);
    }

    public void ShowRegister()
    {
        HideOther();
        uiRegister.Show();
        obj_denglu.SetActive(true);
    }

    public void ShowNotic()
    {
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UINotic);
        obj_denglu.SetActive(true);
    }
    //用这个，不要用LoadCommonUI()，预防雪崩
    public override void InitUI()
    {
        Init();
        bShow(true);
        UnitySingleton<DataManager>.Instance.DatatInitialize_2();
        UnitySingleton<UIManager>.Instance.LoadCommonUI_2();
    }
    public void StartLogin()
    {
        // 限制玩家必须勾选隐私政策方可登录
        if (DataManager.AppConfig.FunctionCanUse(40) && !isAgreeXY)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 500163);
            return;
        }

        // 记录玩家下次登录不需要再次点击勾选
        LocalSetting.SetInt(KEY_User_XY, 1);

        UnitySingleton<UIManager>.Instance.ShowServerWait(true, 2);
        SDKManager.sdk.Login();
    }
    /// <summary>
    /// 是否显示登出按钮
    /// </summary>
    /// <param name="bshowLogout"></param>
    /// <param name="bshowUser"></param>
    public void SetLogoutBtn(bool bshowLogout, bool bshowUser)
    {
        uiLogin.SetLogoutBtn(bshowLogout, bshowUser);
    }

    public void LoginFaceBook()
    {
        LoginInfo.KorChannelInfo = "FaceBook";
        // Each channel sends its own prefix before the login key: 1_ here, 2_ for Google and 3_
        // for guest, with KorChannelInfo naming the same channel.
        SDKManager.sdk.LoginCustom("1_" + Helper.GetLoginKeyKor());
    }
    public void LoginGoogle()
    {
        LoginInfo.KorChannelInfo = "Google";
        SDKManager.sdk.LoginCustom("2_" + Helper.GetLoginKeyKor());
    }
    public void TryLoginGuest()
    {
        LoginInfo.KorChannelInfo = "Guest";
        // Guest login is not started here; it waits for the player to confirm this tip.
        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 503217, MessageDisposType.KORGuestLoginTip, OnMessageEvent);
    }
    void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        // Proceeds only for the guest tip and only on the OK button; any other button does
        // nothing.
        if (messageType == MessageDisposType.KORGuestLoginTip && Event == EBtnType.OK)
            SDKManager.sdk.LoginCustom("3_" + Helper.GetLoginKeyKor());
    }
    /// <summary>
    /// 登陆接口
    /// </summary>
    /// <param name="bshow"></param>
    public void bShow(bool bshow)
    {
        // Unity overloads == for destroyed objects, so this returns early when the window has
        // already been destroyed.
        if (this == null || transform == null)
        {
            return;
        }
        // Entering the start screen turns off NetManager's reconnect flag.
        UnitySingleton<NetManager>.Instance.bReConnet = false;

        if (!bInit)
            this.Init();
        // Only showing hides the other screens; hiding leaves them as they are.
        if (bshow)
            HideOther();
        SetXYState(bshow);
        // On SDK platform 1 the tips and the label background image are hidden and the bg collider
        // is disabled whatever bshow is.
        if (BaseData.SDKPlatform == 1)
        {

            objTips.SetActive(false);
            transform.FindChild("_Label_bg/bg").gameObject.SetActive(false);
            this.transform.FindChild("_Label_bg").gameObject.SetActive(bshow);
            transform.FindChild("bg").GetComponent<BoxCollider>().enabled = false;
            obj_denglu.SetActive(bshow);
            if (bshow)
            {
                // The coroutine runs on the App singleton, so it keeps going if this window is
                // deactivated; WaitLogin calls the SDK login after 2 seconds.
                UnitySingleton<App>.Instance.StartCoroutine(WaitLogin());
            }
            else
            {
                if (BaseData.SDKPlatform == 2)
                {
                    objKORAndroid.SetActive(bshow);
                    this.SetKorState(bshow);
                    objKORGoogleloginBtn.SetActive(bshow && DataManager.AppConfig.FunctionCanUse(47));
                }
            }
        }
        else
        {
            // On other platforms the tips, label background and bg collider follow bshow.
            objTips.SetActive(bshow);
            transform.FindChild("_Label_bg").gameObject.SetActive(bshow);
            transform.FindChild("bg").GetComponent<BoxCollider>().enabled = bshow;
            obj_denglu.SetActive(bshow);
        }
    }
    
    IEnumerator WaitLogin()
    {
        yield return new WaitForSeconds(2f);
        SDKManager.sdk.Login();
    }

    #region 创建角色操作
    public void CreateRoleFailed() {
        // Forwards to the role-creation panel, which clears the typed name.
        uiCreateRole.CreateRoleFailed();
    }
    public void CreateRole(uint id)
    {
        // Forwards the role id to the role-creation panel, which sends the create command with it.
        uiCreateRole.CreateRole(id);
    }
    #endregion

    #region 开场动画
    public void PlayMovie()
    {
        // With function 30 disabled the movie is skipped, but OnMovieEnd still runs, so the UI
        // camera is shown on both paths.
        if (!DataManager.AppConfig.FunctionCanUse(30))
        {
            OnMovieEnd();
            return;
        }
        MovieBase mb = null;
        // Mobile and desktop use different movie components, both added to the main camera; the UI
        // camera stays hidden until the movie's end callback calls OnMovieEnd.
        if (Application.isMobilePlatform)
        {
            mb = Camera.main.gameObject.AddComponent<MyMovieMobile>();
        }
        else
        {
            mb = Camera.main.gameObject.AddComponent<MyMovie>();
        }

        mb.Play(OnMovieEnd);
        mb = null;
        UnitySingleton<UIManager>.Instance.HideUICamera();
    }

    void OnMovieEnd()
    {
        UnitySingleton<UIManager>.Instance.ShowUICamera();
    }
    #endregion
}
