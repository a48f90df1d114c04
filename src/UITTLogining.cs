/*
 * Shows the holding panel while an account logs in. Show starts a send countdown; when it runs
 * out, curType is posted into UITTLoginCtrl.SendLoginMsgType and a 60-second wait begins. If that
 * wait expires, the panel shows a timeout tip and sets UITTLoginCtrl.loginFaild, and the
 * controller goes back to the pre-select menu. ShowOfficial skips the send and only runs the wait.
 * For a tourist account, GoToUp stops both timers and opens an upgrade form; on success the
 * account is converted through TTSDK and the panel restarts in official mode.
 */
#define MYZDEBUG
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// TT 的登陆过渡界面
/// </summary>
public class UITTLogining : MonoBehaviour 
{
    /** 成员变量 */
    //每过1秒就发送一次登录信息，发送两次没有登录成功则认为超时
    private int loginWaitTime = 2;
    /// <summary>
    /// Seconds left in the current one-second tick of the send countdown.
    /// </summary>
    private float useTime = 1;

    //60秒内会等待验证
    private float myLoginTime = 60;

    //是否已经初始化了组件
    private bool bInit = false;
    //是否正在登陆中
    private bool bTimeGo = false;
    //是否正在倒数登陆结束
    private bool bLoginTimeGo = false;
    //当前是正式（1）还是临时（2）账号

    private int curType = 0;
    //界面上的面板（1）正式账号 （2）临时账号
    private GameObject objTourist;
    private GameObject objTouristLogin;
    private GameObject objTouristUp;
    private GameObject objOffcial;

    //当前界面
    private UILabel labLoginAcc;

    //创建账户需要填的数据
    UIInput iAcc;
    UIInput iPW;

    /// <summary>
    /// Resolves the tourist, upgrade and official sub-objects and the two upgrade inputs once.
    /// Every public entry point calls it first.
    /// </summary>
    private void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        objTourist = transform.FindChild("TouristLogin").gameObject;
        objTouristLogin = objTourist.transform.FindChild("ObjLogin").gameObject;
        objTouristUp = objTourist.transform.FindChild("UpTT").gameObject;
        objOffcial = transform.FindChild("OfficalLogin").gameObject;
        labLoginAcc = objOffcial.transform.FindChild("Label_ACC").GetComponent<UILabel>();

        iAcc = objTouristUp.transform.FindChild("iAcc").GetComponent<UIInput>();
        iPW = objTouristUp.transform.FindChild("iPassword1").GetComponent<UIInput>();
    }

    /// <summary>
	/// 显示本界面
	/// </summary>
    public void Show(int type)
    {
        InitComponent();
        gameObject.SetActive(true);
        curType = type;
        // Type 1 shows the official view with its account label. Type 2 shows the tourist view
        // with its login part. The upgrade form always starts hidden.
        objOffcial.SetActive(type == 1);
        objTourist.SetActive(type == 2);
        objTouristLogin.SetActive(type == 2);
        objTouristUp.SetActive(false);

        UITTLogin.NowIsNotLogin = true;

        if (type == 1)
        {
            labLoginAcc.text = TTSDK.officialAcc.accID;
        }
        // Resetting both counters restarts the send countdown from full, including when Show(1) is
        // called after an upgrade.
        loginWaitTime = 2;
        useTime = 1;
        bTimeGo = true;
    }

    /// <summary>
    /// 显示正式登录界面
    /// </summary>
    public void ShowOfficial(string accName)
    {
        InitComponent();
        gameObject.SetActive(true);
        // Stops any send countdown and starts only the 60-second wait.
        bTimeGo = false;
        objOffcial.SetActive(true);
        objTourist.SetActive(false);
        UITTLogin.NowIsNotLogin = true;
        labLoginAcc.text = accName;
        myLoginTime = 60;
        bLoginTimeGo = true;
    }

    /// <summary>
	/// 隐藏本界面
	/// </summary>
    public void Hide()
    {
        // Clears both timer flags, so reactivating the panel does not resume an old countdown.
        bLoginTimeGo = false;
        bTimeGo = false;
        gameObject.SetActive(false);
    }

    private void FixedUpdate()
    {
        if(bTimeGo)
        {
            UpdateSendTime();
        }

        if(bLoginTimeGo)
        {
            UpdateLoginTime();
        }
    }

    private void UpdateSendTime()
    {
        useTime -= Time.deltaTime;
        // Uses a small threshold instead of zero, so a tick ends once useTime falls to 0.01 or
        // below.
        if (useTime <= 0.01f)
        {
            useTime = 1;
            loginWaitTime -= 1;
            // Trace: loginWaitTime goes 2 to 1 to 0 to -1 over three ticks, so the send happens
            // about three seconds after Show.
            if (loginWaitTime < 0)
            {
                loginWaitTime = 2;
                // The send and the switch to the 60-second wait happen together, so the countdown
                // fires only once per Show.
                SendQuickLogin();
                bTimeGo = false;
                myLoginTime = 60;
                bLoginTimeGo = true;
            }
        }
    }

    private void UpdateLoginTime()
    {
        myLoginTime -= Time.deltaTime;
        if(myLoginTime <= 0.01f)
        {
            // On timeout the tip is shown and loginFaild is set. The controller's FixedUpdate then
            // calls ShowByType(1), which hides this panel.
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100020);
            UITTLoginCtrl.loginFaild = true;
            bLoginTimeGo = false;
        }
    }

    /// <summary>
    /// 发送快速登录信息
    /// </summary>
    private void SendQuickLogin()
    {
        // Only hands the account type to the controller; the request itself is made in
        // UITTLoginCtrl.SendQuickLogin.
        UITTLoginCtrl.SendLoginMsgType = curType;
    }

    /// <summary>
    /// 升级成正式账号
    /// </summary>
    public void GoToUp()
    {
        objTouristLogin.SetActive(false);
        // Asks the controller to call uiTTLogin.ForceQuit on its next step. Stopping both timers
        // keeps the timeout from firing while the user fills in the form.
        UITTLoginCtrl.ForceQuitLogin = true;
        bLoginTimeGo = false;
        bTimeGo = false;
        objTouristUp.SetActive(true);
    }

    public void TrySendUpMsg()
    {
        // The checks run in order: empty account, empty password, CheckStrOnlyHaveNumAndEn
        // returning true, account length outside 3 to 18, password length outside 6 to 20. The
        // first that fails shows its tip and returns; for example, account "ab" stops at the
        // length check.
        if(string.IsNullOrEmpty(iAcc.value))
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 160241);
            return;
        }
        if (string.IsNullOrEmpty(iPW.value))
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 160244);
            return;
        }
        if (MySingleton<Helper>.Instance.CheckStrOnlyHaveNumAndEn(iAcc.value))
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160235));
            return;
        }
        if (iAcc.value.Length < 3 || iAcc.value.Length > 18)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160236));
            return;
        }
        if (iPW.value.Length < 6 || iPW.value.Length > 20)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160237));
            return;
        }
        // Only the MD5 of the password is sent and kept.
        SendUpMsg(iAcc.value,Helper.MD5(iPW.value));
    }

    /// <summary>
    /// 所有请求的公共参数
    /// </summary>
    /// <param name="rForm"></param>
    private void AddCommonInfo(ref WWWForm rForm)
    {
        rForm.AddField("ts", Helper.GetUTCTime().ToString());
        rForm.AddField("gid", TTSDK.gID);
        rForm.AddField("uaid", TTSDK.uaid);
        rForm.AddField("uwid", TTSDK.uwid);
    }

    /// <summary>
    /// 走临时帐号升级的流程
    /// </summary>
    private void SendUpMsg(string newAcc,string newPW)
    {
        WWWForm form = new WWWForm();
        // The sign is the MD5 of tourist uID, old account name, new account, hashed password,
        // timestamp, gID, uaid, uwid and TTSDK.MystrTTKey, concatenated in that order.
        string mySign = Helper.MD5(TTSDK.TouristAcc.uID + TTSDK.TouristAcc.accID + newAcc + newPW + Helper.GetUTCTime().ToString() + TTSDK.gID + TTSDK.uaid + TTSDK.uwid + TTSDK.MystrTTKey);
        form.AddField("uid", TTSDK.TouristAcc.uID);
        form.AddField("oldname", TTSDK.TouristAcc.accID);
        form.AddField("name", newAcc);
        form.AddField("pwd", newPW);
        AddCommonInfo(ref form);
        form.AddField("sign", mySign);
        // Passes the hashed password along so it can be stored with the converted account on
        // success.
        UnitySingleton<App>.Instance.StartCoroutine(_TTSendQRigister(form, newPW));
    }

    IEnumerator _TTSendQRigister(WWWForm form,string pw)
    {
        string url = string.Empty;
        UnitySingleton<UIManager>.Instance.ShowServerWait();
        url = "https://www.game-platform.example/api/user.php?act=5";
        WWW _www = new WWW(url, form);
        yield return _www;

        //没网络
        if (_www.error != null)
        {
            if (LOG.LogError)
            {
                Debug.LogError("Error Post error " + _www.error);
            }
            UnitySingleton<UIManager>.Instance.ShowServerWait(false);
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160251));
            yield break;
        }

        object result = MyJson.jsonDecode(_www.text);
        // upcast to a hashtable
        Hashtable result_hash = result as Hashtable;

        UnitySingleton<UIManager>.Instance.ShowServerWait(false);
        if (LOG.LogError)
        {
            Debug.LogError(_www.text);
        }
        // Status 5000 with a "d" table converts the account. Statuses 5001 to 5006 show their
        // tips, with 5001 to 5003 sharing one. Any other status does nothing further.
        if (result_hash.Contains("s"))
        {
            switch (result_hash["s"].ToString())
            {
                case "5000":
                    if (result_hash.ContainsKey("d"))
                    {
                        Hashtable finalInfo = result_hash["d"] as Hashtable;
                        TTSDK.MakeTouristToOffcial(finalInfo["uname"].ToString(), pw, finalInfo["uid"].ToString());
                        // Restarts the panel in official mode, so the upgraded account logs in
                        // through the normal send countdown.
                        Show(1);
                    }
                    break;
                case "5001":
                case "5002":
                case "5003":
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160252));
                    break;
                case "5004":
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160217));
                    break;
                case "5005":
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160240));
                    break;
                case "5006":
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160213));
                    break;
            }
        }
    }
}
