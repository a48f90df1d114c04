/*
 * Defines the default platform SDK behaviour that concrete SDK classes override: login, logout,
 * payment, account centre and feature queries mostly do nothing or report false here. Optional
 * features are reached through TryCallFunction, which calls CallFunction only when
 * IsSupportFunction accepts the key, so a subclass must override both for a key to act. Init
 * starts the device-identifier path on iPhone: the advertising identifier arrives in
 * AdvertisingIdentifierCallback, is stored in SDKManager, posted to the device-info URL by a
 * coroutine, and for the TT SDK type is also reported through SDKManager. LS_SendLoginMsg is the
 * shared step that sends the login command to the login server.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using MiniJSON;

public abstract class BaseSDK
{
    #region 接口的辅助方法
    /// <summary>
    /// Feature keys for TryCallFunction and IsSupportFunction; matching is by exact string, so
    /// these values must stay equal to what subclasses switch on.
    /// </summary>
    public const string FunctionIsSupport = "isSupportFuntion";
    //QQ空间相关的方法
    public const string FunctionGMCenter = "GMCenter";
    //直播相关的方法
    public const string FunctionLiveBroadcast = "LiveBroadcast";
    //权限相关的方法
    public const string FunctionPermission = "Permission";
    public const string FunctionOnRecharege = "OnRecharege";
    #endregion

    //成功登陆后回到处理器
    public delegate void LoginSucHandler(LoginResult data);
	public LoginSucHandler OnLoginSuc= null;
    //注销处理器
    public delegate void LogoutHandler();
    /// <summary>
    /// Invoked by IOSSDK.PostServer when the token server replies with a state other than 1 or 5.
    /// </summary>
    public LogoutHandler OnLogout = null;
    //开发日志
    public bool LOGGER = false;

    public virtual void Init()
    {
        #region 获取设备的IDFA作为号码，以便配合2f或dy统计
        // Only iOS requests the identifier; on other platforms the callback never runs, so
        // SDKManager.myIDFA and the device-info post are left untouched.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback);
        }
        #endregion
    }

    public virtual void Login()
    {

    }

    public virtual void Log(string log)
    {
        
    }

    public virtual void Register(string acc,string pw,string yzm ,int type)
    { 
    }

    /// <summary>
    /// Builds the login command from the given account, password and SDK user ID plus identifiers
    /// held in SDKManager; MAC and net type are copied only when their sources are non-null,
    /// otherwise the command keeps its defaults.
    /// </summary>
    public virtual void LS_SendLoginMsg(string userID, string password, string SDKUserID)
    {
        UserLoginnewInLoginCmd userlogin = new UserLoginnewInLoginCmd();
        userlogin.pstrName = userID;
        userlogin.pstrAccountID = SDKUserID;
        userlogin.pstrPassword = password;
        userlogin.gmaetype = Global.GameType_;
        if (SDKManager.CurLoginAcc != null)
        { 
            userlogin.mac = SDKManager.CurLoginAcc.mac; 
        }
        userlogin.szIDFA = SDKManager.myIDFA;
        userlogin.szIMEI = SDKManager.myIMEI;
        if (DataManager.AppConfig != null)
        {
            userlogin.nettype = DataManager.AppConfig.NetType;
        }
        // Serialized and sent without CRC on the login connection; the login state switches to
        // LS_Login only after the send call returns.
        UnitySingleton<NetManager>.Instance.GetLoginNet().SendNoCRC(MySerializer.Serialize(userlogin));
        LoginState.SetState(ELoginState.LS_Login);
    }

    public virtual void QuestRechargeInfo()
    {

    }
    /// <summary>
    /// 新的传入参数要求接口
    /// </summary>
    /// <param name="customData"></param>
    public virtual void LoginCustom(string customData) 
    {
    }

    /// <summary>
    /// 切换账号
    /// </summary>
    public virtual void SwitchLogin() 
    {   
    }

    /// <summary>
    /// 注销
    /// </summary>
    /// <returns></returns>
    public virtual bool Logout()
    {
        return false;
    }

    /// <summary>
    /// 显示账号中心
    /// </summary>
    public virtual bool ShowAccountCenter()
    {
        return false;
    }

    /// <summary>
    /// 提交游戏数据
    /// </summary>
    /// <param name="data">游戏数据</param>
    public virtual void SubmitGameData(ExtraGameData data)
    {
    }

    /// <summary>
    /// SDK强制退出
    /// </summary>
    /// <returns>成功与否</returns>
    public virtual bool SDKExit()
    {
        return false;
    }

    /// <summary>
    /// 充值
    /// </summary>
    /// <param name="data">充值参数</param>
    public virtual void Pay(PayParams data)
    {
    }


	/// <summary>
	/// 是否支持显示的强制退出, 支持后可直接弹出Unity的退出界面,不要在使用本方法内再次弹出退出确认界面了
	/// </summary>
	/// <returns></returns>
	public virtual bool IsSupportExit()
	{
		return false;
	}

    public virtual void RequestRechargeCurrencyInfo()
    {

    }
    #region SDK方法 :  virtual bool IsSupportXXXX();是否支持某一个方法
    public virtual bool IsSupportAccountCenter()
    {
        return false;
    }
    public virtual bool IsSupportLiveBroadcast()
    {
        return false;
    }
    #endregion

    public virtual bool IsSupportLogout()
    {
        return false;
    }

    #region SDK方法： virtual void SDKXXXX();SDK的方法，调用后SDK的功能
    /// <summary>
    /// Writes fixed order ID and extension values into the passed object and returns that same
    /// instance, so the caller's object is changed too.
    /// </summary>
    public PayParams reqOrder(PayParams data)
    {
        data.orderID="345435634534";
        data.extension="test111";
        return data;
    }
    /// <summary>
    /// 直播调用方法,自定义传入的字符串。由SDK解析，处理，接受。
    /// *以后对应的SDK加方法，调用方法，具体内容自定义，由对应的SDK解析处理。
    /// *将不再增加方法，后续方法使用此方法。传入的数据要自定义，且包括SDK功能Key
    /// </summary>
    public bool TryCallFunction(string str, params object[] param)
    {
        // The base IsSupportFunction always returns false, so on BaseSDK itself this always
        // returns false and CallFunction is never reached.
        if (IsSupportFunction(str))
        {
            CallFunction(str, param);
            return true;
        }
        else
        {
            return false;
        }
    }

    protected virtual void CallFunction(string st, params object[] paramr)
    {
    }

    /// <summary>
    /// 用来决定是否弹出账户中心按钮
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public virtual bool IsSupportFunction(string str)
    {
        return false;
    }
    #endregion

    public virtual void OpenWebView(string url)
    {

    }

    public virtual void FBFriends()
    {

    }

    public virtual void InviteFriends(string id)
    {

    }

    public virtual void OnBinDing(string data)
    {
    }

    public virtual void SetLogoutBtn()
    {
        UnitySingleton<UIManager>.Instance.GetUILoginCtrl().SetLogoutBtn(true, true);
    }
    public virtual void OnPaySuccess(MSGS2C_MISC_VIPRECHARGE_INTERFACE vciMsg)
    {

    }
    public virtual void ThirdLoginSuc(string jsonData)
    {

    }
    /// <summary>
    /// Stores the identifier whatever errorMsg or trackingEnabled hold; those two parameters are
    /// not read.
    /// </summary>
    public void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg)
    {
        SDKManager.myIDFA = advertisingId;
        //把数据发送服务器上面
        SendOpenGameToServer(advertisingId);

        if (BaseData.appSDKType == APPSDKType.TTSDK)
        {
            SDKManager.SendTTTJOpen();
        }
    }

    private void SendOpenGameToServer(string IDFA)
    {
        WWWForm form = new WWWForm();
        form.AddField("mac", SDKManager.MyMac);
        form.AddField("IP", Helper.GetDeviceIp());
        form.AddField("Idfa", IDFA);
        form.AddField("ChannelID", SDKManager.channelID.ToString());
        // Started on the App singleton because BaseSDK is not a MonoBehaviour and cannot run
        // coroutines itself.
        UnitySingleton<App>.Instance.StartCoroutine(_sendOGTS(form));
    }

    IEnumerator _sendOGTS(WWWForm form)
    {
        string _url = BaseData.DeviceInfoURL;
        WWW _www = new WWW(_url, form);
        yield return _www;

        // Only a failed request is handled, by logging when LOG.Log is on; the response body is
        // never read.
        if (_www.error != null)
        {
            if (LOG.Log)
            {
                Debug.Log(_www.error);
            }
            yield break;
        }
    }
}
