/*
 * Runs the login panel. Show either logs in again with the last saved account or opens the
 * pre-select menu. ShowByType and ShowLoginingUI keep exactly one sub-panel visible and record it
 * in curShowType, so CloseCurUI knows which one to hide. Other screens report back by setting
 * public static flags, which FixedUpdate polls on every physics step and clears once it has acted
 * on them. Tourist login first registers a quick account over HTTP when no tourist account is
 * saved, stores it through TTSDK, then opens the logining panel. Only Show calls InitComponent,
 * which resolves the child objects the other methods use.
 */
#define MYZDEBUG
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// TT的登录控制类
/// </summary>
public class UITTLoginCtrl : MonoBehaviour 
{
	/** 成员变量 */
	//是否已经初始化了组件
	private bool bInit = false;
	//当前界面类型
	private int curShowType = 0;
	//prefer类型类型（也是tipMenu）
	private GameObject objLoginPre;
	private GameObject objReturnM;
    //辅助界面
    //快速注册界面
    private UITTRegister uiTTRegister;
	//TT账号登录界面
	private UITTLogin uiTTLogin;
	//找回密码界面
	private UITTFindPW uiTTFind;
	//登录中的界面
	private UITTLogining uiLoging;

    //静态数据
    //是否注册成功（外部操作）
    public static bool registerSuccess = false;
    //是否强制中断（外部操作）
    public static bool ForceQuitLogin = false;
    //是否找回密码成功（外部操作）
    public static bool findPWSuccess = false;
    //是否要登陆某个账户id（外部操作）
    public static string WantLoginAcc = string.Empty;
    //是否有账号登录失败（超时或账号冲突）
    public static bool loginFaild = false;
    //延迟发送的快速登录类型（0为不发送快速登陆）
    //1：正式账号登陆；2临时账号登录
    public static int SendLoginMsgType = 0;

    /// <summary>
    /// Finds the four sub-panels and the pre-menu objects by their fixed child names. bInit turns
    /// every later call into a no-op, so Show can call this each time it opens.
    /// </summary>
    private void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        //获取基本界面
        objLoginPre = transform.FindChild("LoginPre").gameObject;
        objReturnM = objLoginPre.transform.FindChild("ClosePre").gameObject;

        //初始化辅助界面
        uiTTRegister = transform.FindChild("RegisterTT").GetComponent<UITTRegister>();
        uiTTLogin = transform.FindChild("TTLogin").GetComponent<UITTLogin>();
        uiTTFind = transform.FindChild("TTFindKey").GetComponent<UITTFindPW>();
        uiLoging = transform.FindChild("UITTLogining").GetComponent<UITTLogining>();
    }

    /// <summary>
    /// 显示指定的界面
    /// </summary>
    /// <param name="type">界面类型</param>
    private void ShowByType(int type)
    {
        // Hides whatever curShowType recorded before the new type is stored. When curShowType is 0
        // no case matches and nothing is hidden.
        CloseCurUI();
        curShowType = type;
        //界面类型：1为预选菜单；2为TT登录；3为快速注册；4为TT-忘记密码
        uiLoging.Hide();
        // A type outside 1 to 4 shows nothing, but curShowType has already taken that value.
        switch (type)
        {
            case 1:
                objLoginPre.SetActive(true);
                // The close button on the pre-menu appears only when TTSDK holds a last login
                // account.
                objReturnM.SetActive(TTSDK.LastLoginAcc != null);
                break;
            case 2:
                uiTTLogin.Show();
                break;
            case 3:
                uiTTRegister.Show();
                break;
            case 4:
                uiTTFind.Show();
                break;
        }
    }

    private void CloseCurUI()
    {
        //界面类型：1为预选菜单；2为TT登录；3为快速注册；4为TT-忘记密码；5为登陆中
        switch(curShowType)
        {
            case 1:
                objLoginPre.SetActive(false);
                break;
            case 2:
                uiTTLogin.Hide();
                break;
            case 3:
                uiTTRegister.Hide();
                break;
            case 4:
                uiTTFind.Hide();
                break;
            case 5:
                uiLoging.Hide();
                break;
        }
    }

    /// <summary>
	/// 隐藏本界面
	/// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
	/// 显示本界面
	/// </summary>
    public void ShowPre()
    {
        // Zeroing curShowType first makes the CloseCurUI inside ShowByType hide nothing.
        curShowType = 0;
        gameObject.SetActive(true);
        ShowByType(1);
    }

    /// <summary>
    /// 直接自动登录，如果有上次登录的账号就使用该账号登录
    /// 否则弹出预选界面
    /// </summary>
    public void Show()
    {
        InitComponent();
        // Loads the saved account data, so the LastLoginAcc check below sees the stored accounts.
        TTSDK.InitAccInfo();
        gameObject.SetActive(true);

        UnitySingleton<UIManager>.Instance.ShowServerWait(false);

        // Example: a last account with utype 2 opens the logining panel in tourist mode, and that
        // panel's countdown then requests a tourist quick login.
        if (TTSDK.LastLoginAcc != null)
        {
            ShowLoginingUI(TTSDK.LastLoginAcc.utype);
        }
        else
        {
            ShowByType(1);
        }
    }

    /// <summary>
    /// 跳到登陆界面
    /// </summary>
    /// <param name="type">1为正式；2为临时</param>
    private void ShowLoginingUI(int type)
    {
        CloseCurUI();
        curShowType = 5;
        uiLoging.Show(type);
    }

    /// <summary>
	/// face事件分派
	/// </summary>
	/// <param name="btnName">按钮名</param>
    public void _OnClick(string btnName)
    {
        // Btn_ChangeACC shows the menu at once. Its ForceQuitLogin flag is handled on the next
        // FixedUpdate, which calls uiTTLogin.ForceQuit.
        switch (btnName)
        {
            case "Btn_TouristLogin":
                TouristLogin();
                break;
            case "Btn_TTLogin":
                ShowByType(2);
                break;
            case "Btn_QuickRegister":
                ShowByType(3);
                break;
            case "Btn_Fogot":
                ShowByType(4);
                break;
            case "Btn_ChangeACC":
                ForceQuitLogin = true;
                ShowByType(1);
                break;
            case "btnCloseToMain":
                ShowByType(1);
                break;
            case "ClosePre":
                UnitySingleton<UIManager>.Instance.ReturnLogin();
                break;
        }
    }

    /// <summary>
    /// 发送快速登录信息
    /// </summary>
    private void SendQuickLogin()
    {
        // Type 1 logs in with officialAcc and passes true; type 2 logs in with TouristAcc and
        // passes false. Any other value sends nothing, but the type is still reset to 0.
        if(SendLoginMsgType == 1)
        {
            uiTTLogin.QucikLogin(TTSDK.officialAcc.accID, TTSDK.officialAcc.pw, true);
        }
        else if (SendLoginMsgType == 2)
        {
            uiTTLogin.QucikLogin(TTSDK.TouristAcc.accID, TTSDK.TouristAcc.pw, false);
        }
        SendLoginMsgType = 0;
    }

    /// <summary>
    /// The flags are checked in a fixed order and each is cleared after it is handled, so each
    /// setting acts once. After a registration, ShowByType(2) is immediately replaced by
    /// ShowLoginingUI(1), leaving curShowType at 5.
    /// </summary>
    private void FixedUpdate()
    {
        //直接进入正式账号登录界面
        if (registerSuccess)
        {
            ShowByType(2);
            ShowLoginingUI(1);
            registerSuccess = false;
        }

        //找回密码成功
        if(findPWSuccess)
        {
            ShowLoginingUI(1);
            findPWSuccess = false;
        }

        //有账号登录失败
        if(loginFaild)
        {
            ShowByType(1);
            loginFaild = false;
        }

        // Opens the official logining view for the named account without updating curShowType;
        // ShowByType later hides it through its unconditional uiLoging.Hide.
        if(!string.IsNullOrEmpty(WantLoginAcc))
        {
            CloseCurUI();
            uiLoging.ShowOfficial(WantLoginAcc);
            WantLoginAcc = string.Empty;
        }
        
        //强制结束登录
        if(ForceQuitLogin)
        {
            uiTTLogin.ForceQuit();
            ForceQuitLogin = false;
        }

        //是否要发送快速登录消息
        if(SendLoginMsgType > 0)
        {
            // SendLoginMsgType is set by UITTLogining when its send countdown ends, so the actual
            // quick-login call is made here one step later.
            SendQuickLogin();
            SendLoginMsgType = 0;
        }
    }

    /// <summary>
    /// 所有请求的公共参数
    /// </summary>
    /// <param name="rForm"></param>
    private void AddCommonInfo(ref WWWForm rForm)
    {
        // Adds the four fields every request carries; ts is Helper.GetUTCTime converted to a
        // string.
        rForm.AddField("ts", Helper.GetUTCTime().ToString());
        rForm.AddField("gid", TTSDK.gID);
        rForm.AddField("uaid", TTSDK.uaid);
        rForm.AddField("uwid", TTSDK.uwid);
    }

    private void TouristLogin()
    {
        // A saved tourist account goes straight to the logining panel in tourist mode. Without
        // one, a quick registration is requested first.
        if(TTSDK.TouristAcc != null)
        {
            ShowLoginingUI(2);
        }
        else
        {
            RegisterQuickl();
        }
    }

    /// <summary>
    /// 快速注册
    /// </summary>
    public void RegisterQuickl()
    {
        WWWForm form = new WWWForm();
        // The sign is the MD5 of timestamp, gID, uaid, uwid, mac and TTSDK.MystrTTKey,
        // concatenated in that order. The form sends every one of these values except the key.
        string mySign = Helper.MD5(Helper.GetUTCTime().ToString() + TTSDK.gID + TTSDK.uaid + TTSDK.uwid + SDKManager.MyMac + TTSDK.MystrTTKey);
        AddCommonInfo(ref form);
        form.AddField("mac", SDKManager.MyMac);
        form.AddField("sign", mySign);
        // The coroutine runs on the App singleton, so deactivating this panel does not stop the
        // request.
        UnitySingleton<App>.Instance.StartCoroutine(_TTSendQRigister(form));
    }

    IEnumerator _TTSendQRigister(WWWForm form)
    {
        string url = string.Empty;
        // The wait indicator stays up until the response arrives; both the error path and the
        // parse path hide it.
        UnitySingleton<UIManager>.Instance.ShowServerWait();
        url = "https://www.game-platform.example/api/user.php?act=3";
        WWW _www = new WWW(url, form);
        yield return _www;

        //没网络
        if (_www.error != null)
        {
            Debug.LogError("Error Post error " + _www.error);
            UnitySingleton<UIManager>.Instance.ShowServerWait(false);
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160251));
            yield break;
        }

        object result = MyJson.jsonDecode(_www.text);
        // upcast to a hashtable
        Hashtable result_hash = result as Hashtable;

        UnitySingleton<UIManager>.Instance.ShowServerWait(false);
        // Only status "3000" with a "d" table is acted on. Any other status just leaves the wait
        // indicator hidden.
        if (result_hash.Contains("s"))
        {
            switch (result_hash["s"].ToString())
            {
                case "3000":
                    if (result_hash.ContainsKey("d"))
                    {
                        Hashtable finalInfo = result_hash["d"] as Hashtable;
                        TTLogInfo acclog = new TTLogInfo();
                        acclog.accID = finalInfo["uname"].ToString();
                        acclog.pw = finalInfo["pwd"].ToString();
                        acclog.uID = 0;
                        // If uid does not parse, TryParse leaves uID at 0.
                        int.TryParse(finalInfo["uid"].ToString(), out acclog.uID);
                        // The account is saved as a tourist account (utype 2) with lastLogin 1,
                        // then the logining panel opens in tourist mode.
                        acclog.lastLogin = 1;
                        acclog.utype = 2;
                        TTSDK.OnRegisterCall(acclog.accID);
                        TTSDK.SaveAcc(acclog);
                        ShowLoginingUI(2);
                    }
                    break;
            }
        }
    }
}
