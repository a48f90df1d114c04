using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SDKManager : MonoBehaviour
{
    private const string webUrl = "http://gm.example/mobile_client.index.php?";
    private const string encryptKey = "ENCRYPT_KEY_PLACEHOLDER";
    private const int uic = 7;

    #region 调用SDK 一些静态属性

    /// <summary>
    /// Device identifiers that other code fills in; each TT form sends myIMEI as given, so an empty
    /// value is posted as an empty field.
    /// </summary>
    public static string myIMEI = string.Empty;
    public static string myIDFA = string.Empty;      //IOS广告id
    static string _mymac = null;
    /// <summary>
    /// Zero marks a non-kit build; Update and SendToMyServerSDKLogin read it, and Update picks a
    /// different Escape prompt depending on whether it is zero.
    /// </summary>
    public static int channelID = 0;      // 如果不是SDK 就填0
    /// <summary>
    /// Helper.GetMacStr is called on the first read and the result is cached; later reads return
    /// the cache unless the first result was null.
    /// </summary>
    public static string MyMac
    {
        get
        {
            if (_mymac == null)
            {
                _mymac = Helper.GetMacStr();
            }
            return _mymac;
        }
    }

    private static BaseSDK sdk_;
    /// <summary>
    /// The kit is created on first access and kept for the rest of the run, and Init is called
    /// right after construction, so each kit is initialised once. TTAndroid reuses AndroidSDK, so
    /// both values get the same kit class. Awake is normally the first caller when the type is not
    /// None.
    /// </summary>
    public static BaseSDK sdk
    {
        get
        {
            if (sdk_ == null)
            {
                switch (BaseData.appSDKType)
                {
                    case APPSDKType.MySDK:
                        sdk_ = new MySDK();
                        break;
                    case APPSDKType.AndroidSDK:
                    case APPSDKType.TTAndroid:
                        sdk_ = new AndroidSDK();
                        break;
                    case APPSDKType.IOSSDK:
                        sdk_ = new IOSSDK();
                        break;
                    case APPSDKType.TTSDK:
                        sdk_ = new TTSDK();
                        break;
                    case APPSDKType.GoogleIOSSDK:
                        sdk_ = new GoogleIOSSDK();
                        break;

                    case APPSDKType.TW_FishIOSSDK:
                        sdk_ = new TWIOSSDK();
                        break;
                    case APPSDKType.GN_IOSSDK:
                        sdk_ = new XFIOSSDK();
                        break;
                }
                sdk_.Init();
            }
            return sdk_;
        }
    }

    // 存储当前账号密码
    public static LoginResult CurLoginAcc = null;
    #endregion



    #region TT专属

    // 下面2个在login成功后由上层赋值
    public static string TokenURL = string.Empty;
    /// <summary>
    /// TTDataURL is a prefix and a page name is joined to it directly, for example TTDataURL +
    /// "gamelogin.php", so the stored value has to end where a page name can follow.
    /// </summary>
    public static string TTDataURL = string.Empty;

    // 韩服相关数据
    public static int gm_cid = 1;   // 渠道编号
    /// <summary>
    /// gm_cid and uwid go into every TT signature and form, and gm_cid also picks the signature
    /// layout in OpenTTGMCenter, where channel 1 is treated differently.
    /// </summary>
    public static int uwid = 1;     // 服务器编号

    // 发送TT开服协议
    public static void SendTTTJOpen()
    {
        // 只有TT平台使用
        if (BaseData.appSDKType != APPSDKType.TTSDK && BaseData.appSDKType != APPSDKType.TTAndroid)
        {
            return;
        }

        WWWForm form = new WWWForm();

        // The signature is the MD5 of the values joined with no separator in this order: time,
        // gID, gm_cid, uwid and the TT key. With the default gm_cid = 1 and uwid = 1 the digits
        // "11" follow gID directly, so changing the order or any part changes the digest.
        string str = Helper.GetUTCTime().ToString() + TTSDK.gID + gm_cid + uwid + TTSDK.MystrTTKey;
        string signStr = Helper.MD5(str);
        form.AddField("ts", Helper.GetUTCTime().ToString());
        form.AddField("gid", TTSDK.gID);
        form.AddField("uaid", gm_cid);
        form.AddField("uwid", uwid);
        form.AddField("sign", signStr);
        form.AddField("imei", myIMEI);
        // These senders are static and have no component of their own, so the request runs as a
        // coroutine on App.Instance.
        App.Instance.StartCoroutine(_TTSendOpenGame(form));
    }

    /// <summary>
    /// The request is sent once. Only an error string is logged, the reply body is never read, and
    /// there is no retry.
    /// </summary>
    static IEnumerator _TTSendOpenGame(WWWForm form)
    {
        string url = string.Empty;
        url = TTDataURL + "gameopen.php";

        WWW _www = new WWW(url, form);
        yield return _www;
        if (_www.error != null)
        {
            if (LOG.LogError)
            {
                Debug.LogError("Error Post error " + _www.error);
            }
            yield break;
        }
    }

    // 发送非游客登陆RUL
    public static void SendIsNotGuest(string uID, string rID, string sID, string rName)
    {
        // Unlike the TT senders, this form is not limited to TT platforms and carries no
        // signature. Whether it is sent depends only on NotGuestURL.
        WWWForm form = new WWWForm();
        form.AddField("userID", uID);
        form.AddField("roleID", rID);
        form.AddField("roleName", rName);
        form.AddField("serverID", sID);

        App.Instance.StartCoroutine(_SendIsNotGuest(form));
    }

    static IEnumerator _SendIsNotGuest(WWWForm form)
    {
        string url = string.Empty;
        url = DataManager.AppConfig.URL.NotGuestURL;

        // An empty NotGuestURL turns the report off, and the coroutine ends before any request is
        // made.
        if (string.IsNullOrEmpty(url))
        {
            yield break;
        }

        WWW _www = new WWW(url, form);
        yield return _www;
        if (_www.error != null)
        {
            if (LOG.LogError)
            {
                Debug.LogError("Error Post error " + _www.error);
            }
            yield break;
        }
    }

    // 发送TT创建角色
    public static void SendTTCreateRole(uint roleID, string roleName)
    {
        // 只有TT平台使用
        if (BaseData.appSDKType != APPSDKType.TTSDK && BaseData.appSDKType != APPSDKType.TTAndroid)
        {
            return;
        }

        WWWForm form = new WWWForm();

        // The login and create-role signatures add the chosen server id and the SDK user id after
        // uwid. CurLoginAcc is dereferenced here, so this has to run after OnLoginSuc has stored
        // an account.
        string str = Helper.GetUTCTime().ToString() + TTSDK.gID + gm_cid + uwid + LoginInfo.CurChoseServerId + CurLoginAcc.sdkUserID + TTSDK.MystrTTKey;
        string signStr = Helper.MD5(str);
        form.AddField("ts", Helper.GetUTCTime().ToString());
        form.AddField("gid", TTSDK.gID);
        form.AddField("uaid", gm_cid);
        form.AddField("uwid", uwid);
        form.AddField("mac", Helper.GetMacStr());
        form.AddField("imei", myIMEI);
        form.AddField("sid", LoginInfo.CurChoseServerId);
        form.AddField("uid", CurLoginAcc.sdkUserID);
        form.AddField("uname", CurLoginAcc.sdkUsername);
        form.AddField("roleid", roleID.ToString());
        form.AddField("rolename", roleName);
        // Only TTSDK and TTAndroid get past the check above, so this sends 1 for TTAndroid and 2 for TTSDK.
        form.AddField("type", BaseData.appSDKType == APPSDKType.TTAndroid ? 1 : 2); // 设备类型1 安卓设备 ,2 苹果设备
        form.AddField("sign", signStr);

        App.Instance.StartCoroutine(_SendTTCreateRole(form));
    }

    static IEnumerator _SendTTCreateRole(WWWForm form)
    {
        string url = string.Empty;
        url = TTDataURL + "create_role.php";

        WWW _www = new WWW(url, form);
        yield return _www;
        if (_www.error != null)
        {
            if (LOG.LogError)
            {
                Debug.LogError("Error Post error " + _www.error);
            }
            yield break;
        }
    }

    // 发送TT登陆记录
    public static void SendTTLoginLog()
    {
        // 只有TT平台使用
        if (BaseData.appSDKType != APPSDKType.TTSDK && BaseData.appSDKType != APPSDKType.TTAndroid)
        {
            return;
        }

        WWWForm form = new WWWForm();

        // Same signature layout as SendTTCreateRole. The form has no role fields, only account,
        // server and device data.
        string str = Helper.GetUTCTime().ToString() + TTSDK.gID + gm_cid + uwid + LoginInfo.CurChoseServerId + CurLoginAcc.sdkUserID + TTSDK.MystrTTKey;
        string signStr = Helper.MD5(str);
        form.AddField("ts", Helper.GetUTCTime().ToString());
        form.AddField("gid", TTSDK.gID);
        form.AddField("uaid", gm_cid);
        form.AddField("uwid", uwid);
        form.AddField("imei", myIMEI);
        form.AddField("mac", Helper.GetMacStr());
        form.AddField("sid", LoginInfo.CurChoseServerId);
        form.AddField("uid", CurLoginAcc.sdkUserID);
        form.AddField("uname", CurLoginAcc.sdkUsername);
        form.AddField("type", BaseData.appSDKType == APPSDKType.TTAndroid ? 1 : 2); // 设备类型1 安卓设备 ,2 苹果设备
        form.AddField("sign", signStr);

        App.Instance.StartCoroutine(_SendTTLoginLog(form));
    }

    static IEnumerator _SendTTLoginLog(WWWForm form)
    {
        string url = string.Empty;
        url = TTDataURL + "gamelogin.php";

        WWW _www = new WWW(url, form);
        yield return _www;
        if (_www.error != null)
        {
            if (LOG.LogError)
            {
                Debug.LogError("Error Post error " + _www.error);
            }
            yield break;
        }
    }

    // 发送TT充值记录
    public static void SendTTChargeLog(string orderID, string productPrice, int currencyNum, string roleID, string roleName)
    {
        // 只有TT平台使用
        if (BaseData.appSDKType != APPSDKType.TTSDK && BaseData.appSDKType != APPSDKType.TTAndroid)
        {
            return;
        }

        WWWForm form = new WWWForm();

        string name = string.Empty;
        name = DataManager.Instance.GetProductNameByGem(currencyNum);

        // The charge signature adds orderID between the SDK user id and the TT key. Every other
        // part matches the login signature.
        string str = Helper.GetUTCTime().ToString() + TTSDK.gID + gm_cid + uwid + LoginInfo.CurChoseServerId + CurLoginAcc.sdkUserID + orderID + TTSDK.MystrTTKey;
        string signStr = Helper.MD5(str);
        form.AddField("ts", Helper.GetUTCTime().ToString());
        form.AddField("gid", TTSDK.gID);
        form.AddField("uaid", gm_cid);
        form.AddField("imei", myIMEI);
        form.AddField("uwid", uwid);
        form.AddField("mac", Helper.GetMacStr());
        form.AddField("sid", LoginInfo.CurChoseServerId);
        form.AddField("uid", CurLoginAcc.sdkUserID);
        form.AddField("uname", CurLoginAcc.sdkUsername);
        form.AddField("uoid", orderID);
        // productPrice is forwarded as the caller's string without formatting, and currencyNum is
        // sent as the count in "nums".
        form.AddField("money", productPrice);
        form.AddField("nums", currencyNum);
        form.AddField("type", BaseData.appSDKType == APPSDKType.TTAndroid ? 1 : 2); // 设备类型1 安卓设备 ,2 苹果设备
        form.AddField("rid", roleID);
        form.AddField("rname", roleName);
        form.AddField("sign", signStr);

        App.Instance.StartCoroutine(_SendTTChargeLog(form));
    }

    static IEnumerator _SendTTChargeLog(WWWForm form)
    {
        string url = string.Empty;
        url = TTDataURL + "pay_log.php";

        WWW _www = new WWW(url, form);
        yield return _www;
        if (_www.error != null)
        {
            if (LOG.LogError)
            {
                Debug.LogError("Error Post error " + _www.error);
            }
            yield break;
        }
    }
    #endregion



    /// <summary>
    /// Referring to sdk here is what builds and Inits the kit. In None mode the method returns
    /// first, so no kit is created and no callbacks are wired.
    /// </summary>
    void Awake()
    {
        // 单机模式不会初始化SDK
        if (BaseData.appSDKType == APPSDKType.None)
        {
            return;
        }

        // InitCallback runs before the sdk property is first read, so this is also before the
        // kit's Init runs.
        SDKCallback.InitCallback();
        // The delegates forward to this instance's methods, so callbacks reach the component that
        // ran Awake.
        sdk.OnLoginSuc = delegate(LoginResult result)
        {
            OnLoginSuc(result);
        };
        sdk.OnLogout = delegate()
        {
            OnLogout();
        };
    }

    /// <summary>
    /// Sdk登陆回调 在这里给网络赋值
    /// </summary>
    /// <param name="result"></param>
    void OnLoginSuc(LoginResult result)
    {
        // 登陆失败
        if (!result.isSuc)
        {
            // On failure the wait display is hidden and nothing is stored, so CurLoginAcc and
            // LoginInfo keep the previous account.
            if (LOG.LogError)
            {
                Debug.LogError("登录失败");
            }
            if (UIManager.Instance != null)
            {
                UIManager.Instance.ShowServerWait(false, true);
            }
            return;
        }

        // 切换帐号成功
        if (result.isSwitchAccount)
        {
            if (LOG.LogError)
            {
                Debug.LogError("切换帐号成功:" + result.sdkUsername);
            }
        }
        else
        {
            if (LOG.LogError)
            {
                Debug.LogError("登录成功:" + result.sdkUsername);
            }
        }

        // The token is stored as LoginInfo.PassWord and passed to LS_login as the password.
        CurLoginAcc = result;
        LoginInfo.UserID = result.sdkUsername;
        LoginInfo.SDKUserID = result.sdkUserID;
        LoginInfo.PassWord = result.token;

        // The login connection is started only on the login scene. In any other scene the new
        // account is stored and reported but no login is sent from here.
        if (SceneManager.CurClientSceneType == ClientSceneType.SCENE_LOGIN)
        {
            LS_login(result.sdkUsername, result.token, result.sdkUserID, BaseData.appNetType);
        }

        // LoginGameSuccess returns early while CurLoginAcc is null, so it has to come after the
        // assignment above.
        LoginGameSuccess();

        SendToMyServerSDKLogin();
    }

    // 向我们服务器发送SDK登陆协议
    void SendToMyServerSDKLogin()
    {
        // An empty LoginSubURL means this report is not configured, and no form is built.
        if (string.IsNullOrEmpty(DataManager.AppConfig.URL.LoginSubURL))
        {
            return;
        }

        WWWForm form = new WWWForm();
        form.AddField("channelID", channelID);
        form.AddField("accID", LoginInfo.SDKUserID);
        form.AddField("versionID", Application.version);

        // This one runs on this component rather than App.Instance, so Unity stops it if this
        // object is disabled or destroyed before the request finishes.
        StartCoroutine(_SendMSL(form));
    }

    static IEnumerator _SendMSL(WWWForm form)
    {
        WWW _www = new WWW(DataManager.AppConfig.URL.LoginSubURL, form);
        yield return _www;
        if (_www.error != null)
        {
            if (LOG.LogError)
            {
                Debug.LogError("Error Post error " + _www.error);
            }
            yield break;
        }
    }

    /// <summary>
    /// 登陆入口 这里负责改变连接状态和真正发送登陆包出去
    /// 由于不知道是APP启动时登陆还是登陆界面再次登陆 所以不开协程给网络
    /// </summary>
    public void LS_login(string name, string password, string SDKUserID, APPNetType type)
    {
        // Credentials are written to LoginInfo before any network step. When the login socket is
        // not connected, this method only opens it with ESocketNext._Login and sends nothing
        // itself.
        try
        {
            LoginInfo.UserID = name;
            LoginInfo.PassWord = password;
            LoginInfo.SDKUserID = SDKUserID;
            LoginInfo.ConnetType = (int)type;

            if (!NetManager.Instance.GetLoginNet().IsConnect())
            {
                // If the socket is not connected and type is neither Local nor Real, nothing is
                // opened or sent.
                if (type == APPNetType.Local)
                {
                    NetManager.Instance.LS_Socket(DataManager.AppConfig.LocalNet.Ip, DataManager.AppConfig.LocalNet.Port, ESocketNext._Login);
                }
                else if (type == APPNetType.Real)
                {
                    NetManager.Instance.LS_Socket(DataManager.AppConfig.OuterNet.Ip, DataManager.AppConfig.OuterNet.Port, ESocketNext._Login);
                }


            }
            else
            {

                // When already connected, the login message goes out through the kit with the
                // arguments, which were also stored just above.
                sdk.LS_SendLoginMsg(name, password, SDKUserID);

            }
        }
        catch (System.Exception e)
        {
            // Any exception is logged and then swallowed, and the caller gets no signal that the
            // login did not start.
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// 发起支付
    /// </summary>
    /// <param name="productID"></param>
    public static void PayOrder(string productID, string orderID, string notifyUrl, string extension)
    {
        // Without a recharge entry for productID, only an error is logged and no payment starts.
        RechargeInfo info = DataManager.Instance.GetGameRechargeInfo(productID);
        if (info == null)
        {
            if (LOG.LogError)
            {
                Debug.LogError("未找到商品的配置  ID：" + productID);
            }
            return;
        }

        // 第三方充值
        if (info.GoToThirdRechargeWeb == 1 && DataManager.GetNeedToSpecialRec())
        {
            Application.OpenURL(DataManager.GetShowSpecialRecURL());

            // 如果充值打开了 关闭它
            if (UIManager.Instance.HasThisUI(UI_ID_NAME.UIRechargeSystem))
            {
                UIRechargeSyetem.CloseThisUI = true;
            }
            return;
        }

        PayParams pp = new PayParams();
        pp.productId = productID;   // 商品ID
        pp.productName = info.productShowName;
        pp.productDesc = info.productShowDesc;
        pp.price = info.price;
        // One unit per order is always requested. Price and coin count come from the recharge
        // entry, not from the caller.
        pp.buyNum = 1;              // 购买数量 固定为1
        pp.RechargeType = info.RechargeType;   // 充值渠道
        pp.coinNum = info.GemNum;
        pp.serverId = LoginInfo.CurChoseServerId.ToString();
        pp.serverName = LoginInfo.CurChoseServerName;
        // The main player is read here without a null check, so PayOrder expects a player to be
        // loaded.
        pp.roleId = PlayerManager.Instance.MainPlayerID.ToString();
        pp.roleName = PlayerManager.Instance.MainPlayer.DisName;
        pp.roleLevel = PlayerManager.Instance.MainPlayer.byLevel;
        pp.vip = MyVip.vipLV.ToString();
        pp.orderID = orderID;
        pp.notifyUrl = notifyUrl;
        pp.extension = extension;
        sdk.Pay(pp);
    }

    /// <summary>
    /// openlogin 后立即提交 如建角 登陆 开局 晋级  等
    /// </summary>
    /// <param name="name"></param>
    public static void LoginPlayerInfo(ExtraGameType type)
    {
        // Each report builds its data first and then returns without submitting if there is no
        // main player.
        ExtraGameData data = new ExtraGameData(type);
        if (PlayerManager.Instance.MainPlayer == null)
        {
            return;
        }

        data.roleID = PlayerManager.Instance.MainPlayerID.ToString();
        data.roleName = PlayerManager.Instance.MainPlayer.DisName;
        data.roleLevel = PlayerManager.Instance.MainPlayer.byLevel.ToString();
        data.creatTime = PlayerManager.Instance.MainPlayer.creatTime;
        data.serverID = LoginInfo.CurChoseServerId;
        data.serverName = LoginInfo.CurChoseServerName;
        data.fight_value = PlayerManager.Instance.MainPlayer.PowerValue;
        sdk.SubmitGameData(data);
    }

    // 玩家升级 传服务器的参数
    public static void OnPlayerLevelUpSB(int lv)
    {
        // The level comes from the lv argument, not from MainPlayer.byLevel as in LoginPlayerInfo.
        ExtraGameData data = new ExtraGameData(ExtraGameType.TYPE_LEVEL_UP);
        if (PlayerManager.Instance.MainPlayer == null)
        {
            return;
        }

        data.roleID = PlayerManager.Instance.MainPlayerID.ToString();
        data.roleName = PlayerManager.Instance.MainPlayer.DisName;
        data.roleLevel = lv.ToString();
        data.creatTime = PlayerManager.Instance.MainPlayer.creatTime;
        data.serverID = LoginInfo.CurChoseServerId;
        data.serverName = LoginInfo.CurChoseServerName;
        data.fight_value = PlayerManager.Instance.MainPlayer.PowerValue;
        sdk.SubmitGameData(data);
    }
    // 登陆游戏成功
    public static void LoginGameSuccess()
    {
        // Only the type is set. Nothing is submitted until a login has stored CurLoginAcc.
        ExtraGameData data = new ExtraGameData(ExtraGameType.TYPE_LOGIN_GAME);
        if (CurLoginAcc == null)
        {
            return;
        }
        sdk.SubmitGameData(data);
    }

    /// <summary>
    /// 没有进入王国 所以使用 选角界面的数据 也会发送openlogin开始游戏
    /// </summary>
    public static void LoginPlayerInfo(ExtraGameType type, SelectUserInfo info)
    {
        // Role fields come from the select-screen entry and the level is always "1", yet this
        // still returns when MainPlayer is null.
        ExtraGameData data = new ExtraGameData(type);
        if (PlayerManager.Instance.MainPlayer == null)
        {
            return;
        }

        data.roleID = info.CharID.ToString();
        data.roleName = info.CharName;
        data.roleLevel = "1";
        data.creatTime = info.Createtime;
        data.serverID = LoginInfo.CurChoseServerId;
        data.serverName = LoginInfo.CurChoseServerName;

        sdk.SubmitGameData(data);
    }

    /// <summary>
    /// 上报关键节点
    /// 角色基础数据以在玩家角色登录时上报，当关键节点发生时，同时上报节点数据和所有角色数据数据数据
    /// </summary>
    /// <param name="name"></param>
    public static void EventDataInfo(string eventData)
    {
        // eventData is passed to the kit unchanged, along with the same role fields as
        // LoginPlayerInfo.
        ExtraGameData data = new ExtraGameData(ExtraGameType.TYPE_EVENT_UP);
        if (PlayerManager.Instance.MainPlayer == null)
        {
            return;
        }

        data.roleID = PlayerManager.Instance.MainPlayerID.ToString();
        data.roleName = PlayerManager.Instance.MainPlayer.DisName;
        data.roleLevel = PlayerManager.Instance.MainPlayer.byLevel.ToString();
        data.creatTime = PlayerManager.Instance.MainPlayer.creatTime;
        data.serverID = LoginInfo.CurChoseServerId;
        data.serverName = LoginInfo.CurChoseServerName;
        data.eventData = eventData;
        sdk.SubmitGameData(data);
    }

    // 活动熟练度上报
    public static void EventVitalityDataInfo(string eventData)
    {
        ExtraGameData data = new ExtraGameData(ExtraGameType.TYPE_ACTIVE_VITALITY);
        if (PlayerManager.Instance.MainPlayer == null)
        {
            return;
        }

        data.roleID = PlayerManager.Instance.MainPlayerID.ToString();
        data.roleName = PlayerManager.Instance.MainPlayer.DisName;
        data.roleLevel = PlayerManager.Instance.MainPlayer.byLevel.ToString();
        data.creatTime = PlayerManager.Instance.MainPlayer.creatTime;
        data.serverID = LoginInfo.CurChoseServerId;
        data.serverName = LoginInfo.CurChoseServerName;
        data.eventData = eventData;
        sdk.SubmitGameData(data);
    }

    /// <summary>
    /// 任务上报
    /// </summary>
    public static void EventTaskInfo(int taskID, string questName)
    {
        // Task id and name are added on top of the common role fields.
        ExtraGameData data = new ExtraGameData(ExtraGameType.TYPE_SUBMIT_QUEST);
        if (PlayerManager.Instance.MainPlayer == null)
        {
            return;
        }
        data.roleID = PlayerManager.Instance.MainPlayerID.ToString();
        data.roleName = PlayerManager.Instance.MainPlayer.DisName;
        data.roleLevel = PlayerManager.Instance.MainPlayer.byLevel.ToString();
        data.creatTime = PlayerManager.Instance.MainPlayer.creatTime;
        data.serverID = LoginInfo.CurChoseServerId;
        data.serverName = LoginInfo.CurChoseServerName;
        data.task_id = taskID;
        data.task_name = questName;
        sdk.SubmitGameData(data);
    }

    /// <summary>
    /// 称号上报
    /// </summary>
    public static void EventHonorInfo(int HonorID, string HonorName)
    {
        ExtraGameData data = new ExtraGameData(ExtraGameType.TYPE_GET_HONOR);
        if (PlayerManager.Instance.MainPlayer == null)
        {
            return;
        }
        data.roleID = PlayerManager.Instance.MainPlayerID.ToString();
        data.roleName = PlayerManager.Instance.MainPlayer.DisName;
        data.roleLevel = PlayerManager.Instance.MainPlayer.byLevel.ToString();
        data.creatTime = PlayerManager.Instance.MainPlayer.creatTime;
        data.serverID = LoginInfo.CurChoseServerId;
        data.serverName = LoginInfo.CurChoseServerName;
        data.honor_id = HonorID;
        data.honor_name = HonorName;
        sdk.SubmitGameData(data);
    }

    /// <summary>
    /// 进入商城上报
    /// </summary>
    public static void EventEnterMall()
    {
        // Only the common role fields are sent, with no extra payload beyond the type.
        ExtraGameData data = new ExtraGameData(ExtraGameType.TYPE_ENTER_MALL);
        if (PlayerManager.Instance.MainPlayer == null)
        {
            return;
        }
        data.roleID = PlayerManager.Instance.MainPlayerID.ToString();
        data.roleName = PlayerManager.Instance.MainPlayer.DisName;
        data.roleLevel = PlayerManager.Instance.MainPlayer.byLevel.ToString();
        data.creatTime = PlayerManager.Instance.MainPlayer.creatTime;
        data.serverID = LoginInfo.CurChoseServerId;
        data.serverName = LoginInfo.CurChoseServerName;

        sdk.SubmitGameData(data);
    }
    /// <summary>
    /// VIP上报
    /// </summary>
    public static void EventVipInfo(int vipPo)
    {
        // Unlike the other reports, this leaves out creatTime and serverName and sets vip from the
        // argument.
        ExtraGameData data = new ExtraGameData(ExtraGameType.TYPE_VIP_CHANGE);
        if (PlayerManager.Instance.MainPlayer == null)
        {
            return;
        }
        data.roleID = PlayerManager.Instance.MainPlayerID.ToString();
        data.roleName = PlayerManager.Instance.MainPlayer.DisName;
        data.roleLevel = PlayerManager.Instance.MainPlayer.byLevel.ToString();

        data.serverID = LoginInfo.CurChoseServerId;
        data.vip = vipPo;
        sdk.SubmitGameData(data);
    }

    //---------引导商城上报给SDK--------------
    public static void EventRecharge()
    {
        // Only role id, name, level and server id are filled in, and there is no server name.
        ExtraGameData data = new ExtraGameData(ExtraGameType.TYPE_THIRD_RECHAGE);
        if (PlayerManager.Instance.MainPlayer == null)
        {
            return;
        }
        data.roleID = PlayerManager.Instance.MainPlayerID.ToString();
        data.roleName = PlayerManager.Instance.MainPlayer.DisName;
        data.roleLevel = PlayerManager.Instance.MainPlayer.byLevel.ToString();

        data.serverID = LoginInfo.CurChoseServerId;
        sdk.SubmitGameData(data);
    }
    // 开启GM中心
    public static void openWeb_GM()
    {
        // TryCallFunction is called with "GMCenter" and no arguments. The method returns whatever
        // the result is.
        if (sdk.TryCallFunction("GMCenter", new object[0]))
        {
            return;
        }
    }

    // 开启台湾Gm中心
    public static void OpenTTGMCenter()
    {
        Player data = PlayerManager.Instance.MainPlayer;
        // Both a main player and a stored login are needed because the signature uses the role and
        // the SDK user id.
        if (data == null || CurLoginAcc == null)
        {
            return;
        }
        string fullUrl = string.Empty;

        // 渠道1 和其他渠道的签名不同
        int iChangel = gm_cid;
        int iServerid = LoginInfo.CurChoseServerId;
        string signInfo = string.Empty;
        // Channel 1 signs name, SDK user id, role id, server id, time and key. Any other channel
        // inserts gm_cid just before the key, so with gm_cid = 3 the text ends in time + "3" +
        // key.
        if (iChangel == 1)
        {
            signInfo = data.DisName + CurLoginAcc.sdkUserID.ToString() + data.ID + iServerid + Helper.GetUTCTime().ToString() + SDKManager.encryptKey;
        }
        else
        {
            signInfo = data.DisName + CurLoginAcc.sdkUserID.ToString() + data.ID + iServerid + Helper.GetUTCTime().ToString() + iChangel + SDKManager.encryptKey;
        }
        string signWorld = Helper.MD5(signInfo);
        string pinfo = string.Empty;
        // The display name goes through UTF-8 bytes and back with Helper.UTF8ToString before it is
        // placed in the query.
        byte[] b1 = System.Text.Encoding.UTF8.GetBytes(data.DisName);
        pinfo = Helper.UTF8ToString(b1, 0, b1.Length);

        fullUrl = "uname=" + pinfo;
        fullUrl += "&sign=" + signWorld;
        fullUrl += "&sid=" + iServerid;
        fullUrl += "&time=" + Helper.GetUTCTime().ToString();
        fullUrl += "&uid=" + data.ID.ToString();
        fullUrl += "&openid=" + CurLoginAcc.sdkUserID;
        //最后组合url
        fullUrl += "&ac=" + 1;
        fullUrl += "&cid=" + iChangel;
        fullUrl += "&pay=" + 0;
        // The query begins with "uname=" and is placed directly after webUrl, which already ends
        // with the query separator.
        fullUrl = webUrl + fullUrl;
        sdk.OpenWebView(fullUrl);
        if (LOG.LogError)
        {
            Debug.LogError("fullurl" + fullUrl);
        }
    }

    // 开启韩国GM中心
    public static void OpenKORGMCenter()
    {
        // This query has no signature. It carries server, role, VIP, channel, version and device
        // fields.
        Player data = PlayerManager.Instance.MainPlayer;
        string fullUrl = "https://game.nanoo.so/honor/customer/inquiry_post?";
        // The base address is set first, but nothing opens when there is no main player.
        if (data == null)
        {
            return;
        }
        string pinfo = string.Empty;
        int iChangel = gm_cid;
        int iServerid = LoginInfo.CurChoseServerId;
        byte[] b1 = System.Text.Encoding.UTF8.GetBytes(data.DisName);
        string roleName = Helper.UTF8ToString(b1, 0, b1.Length);
        b1 = System.Text.Encoding.UTF8.GetBytes(LoginInfo.CurChoseServerName);
        string serName = Helper.UTF8ToString(b1, 0, b1.Length);
        pinfo = "server_name=" + serName;
        pinfo += "&role_id=" + data.ID.ToString();
        pinfo += "&role_name=" + roleName;
        pinfo += "&role_level=" + data.byLevel.ToString();
        pinfo += "&vip_level=" + MyVip.VipRealLV.ToString();
        pinfo += "&channel=" + LoginInfo.KorChannelInfo;
        pinfo += "&game_version=" + BaseData.GameBaseVersion.ToString();
        pinfo += "&phone_model=" + SystemInfo.deviceModel.ToString();
        pinfo += "&os_version=" + SystemInfo.operatingSystem.ToString();
        fullUrl = fullUrl + pinfo;
        sdk.OpenWebView(fullUrl);
        if (LOG.LogError)
        {
            Debug.LogError("fullurl:" + fullUrl);
        }
    }

    // 打开IOSGM中心
    public static void OpenIosWeb(string url)
    {
        // A null or empty address is ignored. Any other value is passed to the system browser.
        if (!string.IsNullOrEmpty(url))
        {
            Application.OpenURL(url);
        }
    }

    /// <summary>
    /// Set the first time CafeInit calls CafeOpen, so later calls in the same run skip it.
    /// </summary>
    static bool cafe_init = false;


    public static void CafeInit()
    {
        // Android always returns here. On other platforms CafeOpen is reached once per run and
        // only when SDKPlatform is 2.
        if (Application.platform == RuntimePlatform.Android)
        {
            return;
        }
        if (!cafe_init && BaseData.SDKPlatform == 2)
        {
            cafe_init = true;
            CafeOpen();
        }
    }

    public static void CafeOpen()
    {
    }

    void OnLogout()
    {
        // A kit logout sends the UI back to the login flow. Stored login data is left unchanged
        // here.
        UIManager.Instance.ReturnLogin();
    }

    /// <summary>
    /// Escape first lets the UI hide a panel, and the kit's SDKExit is then always called as well
    /// unless the app runs in single-player mode (None), where no kit exists.
    /// A prompt is shown only when neither handled the key.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // ReturnKeyCodeHide runs first on every Escape press, so a panel can be hidden even
            // when the kit also handles the key.
            bool ret = UIManager.Instance.ReturnKeyCodeHide();
            if (!(BaseData.appSDKType != APPSDKType.None && sdk.SDKExit()) && !ret)
            {
                // With channel 0, a prompt (message 100056, RETURN_LOGIN) appears only on the map
                // scene while no script is running. With any other channel, a quit prompt (message
                // 100492, QuitGame) appears in every scene except the start scene.
                if (channelID == 0 && SceneManager.CurClientSceneType == ClientSceneType.SCENE_MAP && !MyScriptController.startScript)
                {
                    UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 100056, MessageDisposType.RETURN_LOGIN, null, null);
                }
                else if (channelID != 0 && SceneManager.CurClientSceneType != ClientSceneType.SCENE_START)
                {
                    UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 100492, MessageDisposType.QuitGame, null, null);
                }
            }
        }
    }
}
