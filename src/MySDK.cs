/*
 * Implements direct account login without a third-party SDK: Login reuses the last saved account
 * if there is one or else shows the login form, and LS_SendLoginMsg saves the credentials before
 * sending the login command.
 */
using UnityEngine;

public class MySDK : BaseSDK
{
    /// <summary>
    /// 自动登陆，不经过验证
    /// </summary>
    public override void Login()
    {
        // first : 前往上次登录服务器注册生成的角色
        RemberLastLogin user = LoginInfo.GetLastUser();

        if (user != null)
        {
            UnitySingleton<UIManager>.Instance.ShowServerWait(true,true);
            // The wait indicator is shown first, then the login server connection starts with the
            // saved user ID and password.
            UnitySingleton<NetManager>.Instance.LS_login(user.userid, user.passwaord, BaseData.appNetType);
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowServerWait(false,true);
            UnitySingleton<UIManager>.Instance.GetUILoginCtrl().ShowLogin();
        }
    }


    public override void LS_SendLoginMsg(string userID, string password, string SDKUserID)
    {
        LoginInfo.UserID = userID; //保存用户名、密码
        LoginInfo.PassWord = password;

        // 发送真正登陆命令
        UserLoginInLoginCmd userlogin = new UserLoginInLoginCmd();
        // Each string gets an explicit terminating NUL before serialization, unlike the base class
        // version.
        userlogin.pstrName = userID + "\0";
        userlogin.pstrPassword = password + "\0";
        userlogin.gmaetype = Global.GameType_;
        userlogin.mac = Helper.GetMac64Bytes();
        if (DataManager.AppConfig != null)
        {
            userlogin.nettype = DataManager.AppConfig.NetType;
        }
        UnitySingleton<NetManager>.Instance.GetLoginNet().SendNoCRC(MySerializer.Serialize(userlogin));
        LoginState.SetState(ELoginState.LS_Login);
    }

    //SDK强制退出
    public override bool SDKExit()
    {
        return false;
    }

}
