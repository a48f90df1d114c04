/*
 * Runs a two-mode registration panel: curType 1 shows the phone form with a verification code, and
 * curType 2 shows the account-name form. TrysendReg validates whichever form is visible, builds a
 * signed WWWForm and posts it from a coroutine on the App singleton. The code button requests a
 * mobile code through TTSDK; when the static bSendMessageSuccess is raised, FixedUpdate consumes
 * it and starts a 60-second countdown on the button. Server replies are JSON with a status under
 * s. On success the account data under d is saved through TTSDK and UITTLoginCtrl.registerSuccess
 * is set; other statuses map to message tips.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UITTRegister : MonoBehaviour
{
    private bool bInit = false;
    /// <summary>
    /// Static flag raised outside this class when a code request succeeds; FixedUpdate clears it
    /// and locks the code button.
    /// </summary>
    public static bool bSendMessageSuccess = false;
    /// <summary>
    /// While false, code-button clicks are ignored and the countdown runs.
    /// </summary>
    private bool canOnClick = true;
    /// <summary>
    /// Starts at -1 so the first ShowByType call always applies; 1 is the phone form and 2 the
    /// account form.
    /// </summary>
    private int curType = -1;
    /// <summary>
    /// Seconds left on the code-button countdown, reset to 60 when it reaches zero.
    /// </summary>
    private int clickTime = 60;
    /// <summary>
    /// Sub-second accumulator: it counts down from 1.0 by frame time and ticks clickTime once per
    /// second.
    /// </summary>
    private float useTime = 1.0f;

    GameObject objUser;                     //账号注册Model
    GameObject objMobie;                    //短信注册Model
    Transform tranCheck;

    UIInput inputUser;                      //账号输入框
    UIInput inputPW1;                       //账号密码输入框

    UIInput iPhoneNum;      //s手机号码输入框
    UIInput inputPW2;       //s手机密码输入框
    UIInput iCode;          //验证码

    UILabel labBtnGetTip;   //获取验证码 按钮上的倒计时提示

    /// <summary>
    /// Caches the two forms, the tab marker and their inputs once; Show calls it before ShowByType,
    /// which needs these references.
    /// </summary>
    void InitComponet()
    {
        if (bInit)
            return;
        bInit = true;

        objUser = this.transform.FindChild("ObjUserModel").gameObject;
        objMobie = this.transform.FindChild("ObjMobieModel").gameObject;
        tranCheck = this.transform.FindChild("objCheck");

        inputUser = this.objUser.transform.FindChild("iName").GetComponent<UIInput>();
        inputPW1 = this.objUser.transform.FindChild("iPassword1").GetComponent<UIInput>();

        iPhoneNum = this.objMobie.transform.FindChild("iPhoneNum").GetComponent<UIInput>();
        inputPW2 = this.objMobie.transform.FindChild("iPassword1").GetComponent<UIInput>();
        iCode = this.objMobie.transform.FindChild("iCode").GetComponent<UIInput>();


        this.labBtnGetTip = this.objMobie.transform.FindChild("btnGetCode/LabTip").GetComponent<UILabel>();
    }


    public void Show()
    {
        transform.gameObject.SetActive(true);
        this.InitComponet();
        // Always opens on the phone form; if curType is already 1, ShowByType leaves the form
        // untouched.
        ShowByType(1);
    }

    public void CloseUI()
    {
        // Reveals the login controller before hiding this panel, returning the user to login.
        UnitySingleton<UIManager>.Instance.GetUILoginCtrl().bShow(true);
        this.Hide();
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }
    void ShowByType(int sTYpe)
    {
        // Repeated clicks on the active tab do nothing.
        if (curType == sTYpe)
            return;

        curType = sTYpe;
        this.objMobie.SetActive(sTYpe == 1);
        this.objUser.SetActive(sTYpe == 2);
        // The tab marker moves to x -66 for the phone tab or x 78 for the account tab.
        tranCheck.localPosition = (sTYpe == 1) ? new Vector3(-66, 110) : new Vector3(78, 110);

        // Switching back to the phone form restores the button text: the ready label when
        // clickable, otherwise the remaining seconds, such as 42s.
        if (sTYpe == 1)
        {
            if (canOnClick)
            {
                labBtnGetTip.text = UnitySingleton<DataManager>.Instance.GetString(160212);
            }
            else
                labBtnGetTip.text = clickTime + "s";
        }
    }

    //纠结 想了想还是 分开调用
    void TrySendUserReg()
    {
        //验证输入
        if (string.IsNullOrEmpty(inputUser.value))
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 160241, MessageDisposType.NULL);
            return;
        }
        else if (string.IsNullOrEmpty(this.inputPW1.value))
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 160244, MessageDisposType.NULL);
            return;
        }

        // Checks run in order: empty name, empty password, the Helper character check, name
        // length, then password length. The first failure shows its tip and returns, so only one
        // message appears.
        if (MySingleton<Helper>.Instance.CheckStrOnlyHaveNumAndEn(inputUser.value))
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160235));
            return;
        }

        // Bounds are inclusive: a 3-character name passes, while 2 or 19 characters fail.
        if (inputUser.value.Length < 3 || inputUser.value.Length > 18)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160236));
            return;
        }
        // Same password bounds as the phone form, 6 to 20 characters inclusive.
        if (inputPW1.value.Length < 6 || inputPW1.value.Length > 20)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160237));
            return;
        }
        //点击注册 就尝试提交注册信息 
        this.Register(inputUser.value, Helper.MD5(inputPW1.value), string.Empty, 1);
    }

    void TrySendMobileReg()
    {
        // Phone checks: the number must be non-empty and exactly 11 characters, then the code and
        // the password are checked; only the length of the number is tested.
        if (string.IsNullOrEmpty(this.iPhoneNum.value))
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 160246, MessageDisposType.NULL);
            return;
        }
        if (this.iPhoneNum.value.Length != 11)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 160210, MessageDisposType.NULL);
            return;
        }
        if (string.IsNullOrEmpty(this.iCode.value))
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 160243, MessageDisposType.NULL);
            return;
        }
        if (string.IsNullOrEmpty(this.inputPW2.value))
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 160244, MessageDisposType.NULL);
            return;
        }
        if (inputPW2.value.Length < 6 || inputPW2.value.Length > 20)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160237));
            return;
        }
        // The password is MD5-hashed by Helper before it leaves the form; type 3 routes to the
        // phone request.
        Register(this.iPhoneNum.value, Helper.MD5(this.inputPW2.value), this.iCode.value, 3);
    }

    public void TrysendReg()
    {
        // curType picks the validator: 1 is the phone form, and any other value, including -1
        // before Show, is the account form.
        if (this.curType == 1)
        {
            TrySendMobileReg();
        }
        else
            this.TrySendUserReg();
    }

    /// <summary>
    /// Polls the static success flag every physics step, so a code sent elsewhere starts the
    /// countdown on the next step.
    /// </summary>
    void FixedUpdate()
    {
        if (bSendMessageSuccess)
        {
            bSendMessageSuccess = false;
            this.canOnClick = false;
        }

        UpdateClickTime();
    }


    void UpdateClickTime()
    {
        if (!canOnClick)
        {
            // Time.deltaTime inside FixedUpdate returns the fixed step, so with a 0.02 step about
            // 50 steps make one second. The 0.01 threshold absorbs float drift so a tick is not
            // lost to a tiny remainder.
            useTime -= Time.deltaTime;
            if (useTime <= 0.01f)
            {
                useTime = 1.0f;
                this.clickTime--;
                labBtnGetTip.text = clickTime + "s";
                // At zero the counter resets to 60 and the button becomes clickable with its ready
                // text, replacing the 0s just written.
                if (clickTime <= 0)
                {
                    clickTime = 60;
                    canOnClick = true;
                    labBtnGetTip.text = UnitySingleton<DataManager>.Instance.GetString(160212);
                }
            }
        }
    }
    public void _OnClick(string strName)
    {
        switch (strName)
        {
            case "Btn_SJModle":
                {
                    ShowByType(1);
                    break;
                }
            case "Btn_NameModel":
                {
                    ShowByType(2);
                    break;
                }
            // The code request fires only when no countdown is running and the phone field holds
            // exactly 11 characters; the countdown itself starts later, when bSendMessageSuccess
            // is raised, not here.
            case "btnGetCode":
                {
                    if (canOnClick)
                    {
                        if (!string.IsNullOrEmpty(this.iPhoneNum.value))
                        {
                            if (iPhoneNum.value.Length != 11)
                            {
                                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 160210, MessageDisposType.NULL);
                                return;
                            }
                            TTSDK.GetMobileCode(this.iPhoneNum.value, 1);
                        }
                        else
                            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 160246, MessageDisposType.NULL);
                    }
                    break;
                }
        }
    }



    /// <summary>
    /// Appends the UTC timestamp ts and the TTSDK ids gid, uaid and uwid to the caller's form.
    /// </summary>
    void AddCommonInfo(ref WWWForm rForm)
    {
        rForm.AddField("ts", Helper.GetUTCTime().ToString());
        rForm.AddField("gid", TTSDK.gID);
        rForm.AddField("uaid", TTSDK.uaid);
        rForm.AddField("uwid", TTSDK.uwid);
    }

    /// <summary>
    /// type 1 takes the account path and type 3 the phone path; any other value sends nothing.
    /// </summary>
    void Register(string acc, string pw, string yzm, int type)
    {
        if (type == 1)
            RegisterUserModel(acc, pw);
        else if (type == 3)
            RegisterMobieModel(acc, pw, yzm);
    }

    public void RegisterUserModel(string acc, string pw)
    {
        WWWForm form_base = new WWWForm();
        // The sign is the MD5 of the name, hashed password, UTC time, three TTSDK ids, MAC and
        // TTSDK.MystrTTKey, concatenated in that order.
        string signStr = Helper.MD5(acc + pw + Helper.GetUTCTime() + TTSDK.gID + TTSDK.uaid + TTSDK.uwid + SDKManager.MyMac + TTSDK.MystrTTKey);

        //1 帐号注册
        form_base.AddField("name", acc);
        form_base.AddField("pwd", pw);
        AddCommonInfo(ref form_base);
        form_base.AddField("mac", SDKManager.MyMac);             //MAC地址
        form_base.AddField("sign", signStr);
        // Posted from a coroutine on the App singleton, so the request keeps running even if this
        // panel is hidden.
        UnitySingleton<App>.Instance.StartCoroutine(_TTSendRigister(form_base, pw));
    }

    /// <summary>
    /// Shows the wait indicator and posts the form. On a transport error it hides the indicator and
    /// shows a failure tip; otherwise it decodes the JSON reply and branches on status s.
    /// </summary>
    IEnumerator _TTSendRigister(WWWForm form, string pssw)
    {
        string url = string.Empty;
        UnitySingleton<UIManager>.Instance.ShowServerWait(true);
        url = "https://www.sdkportal.example/api/user.php?act=1";
        WWW _www = new WWW(url, form);
        yield return _www;
        if (_www.error != null)
        {
            if (LOG.LogError) Debug.LogError("Error Post error " + _www.error);
            UnitySingleton<UIManager>.Instance.ShowServerWait(false, true);
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160251));
            yield break;
        }
        System.Object jsonParsed = MyJson.jsonDecode(_www.text);
        Hashtable result = jsonParsed as Hashtable;
        UnitySingleton<UIManager>.Instance.ShowServerWait(false, true);
        if (LOG.LogError) Debug.LogError(_www.text);
        // A reply without an s entry produces no tip at all.
        if (result.Contains("s"))
        {
            string strMsg = result["s"].ToString();
            switch (strMsg)
            {
                // On success, uname and uid from d plus the already hashed password are saved as a
                // TTLogInfo with lastLogin 1; uid stays 0 when it does not parse.
                case "1000":       //注册成功
                    {
                        if (result.ContainsKey("d"))
                        {
                            Hashtable finalInfo = result["d"] as Hashtable;
                            TTLogInfo acclog = new TTLogInfo();
                            acclog.accID = finalInfo["uname"].ToString();
                            acclog.pw = pssw;
                            acclog.uID = 0;
                            int.TryParse(finalInfo["uid"].ToString(), out acclog.uID);
                            acclog.lastLogin = 1;
                            acclog.utype = 1;

                            TTSDK.SaveAcc(acclog);
                            TTSDK.OnRegisterCall(acclog.accID);
                            UITTLoginCtrl.registerSuccess = true;
                        }
                        break;
                    }
                // Statuses 1001 to 1003 share one tip, 1004 and 1005 each have their own, and
                // unlisted statuses are ignored.
                case "1001":
                case "1002":
                case "1003":
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160206));
                    break;
                case "1004":
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160217));
                    break;
                case "1005":
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160213));
                    break;
            }
        }
    }

    /// <summary>
    /// Same sign scheme as the account path, but built from the phone number and code instead of
    /// name and password; the hashed password is sent as pwd but is not part of the sign.
    /// </summary>
    public void RegisterMobieModel(string phoneNum, string pw, string yzm)
    {
        WWWForm form_base = new WWWForm();
        string signStr = Helper.MD5(phoneNum + yzm + Helper.GetUTCTime() + TTSDK.gID + TTSDK.uaid + TTSDK.uwid + SDKManager.MyMac + TTSDK.MystrTTKey);


        form_base.AddField("phone", phoneNum);
        form_base.AddField("code", yzm);
        form_base.AddField("pwd", pw);
        AddCommonInfo(ref form_base);
        form_base.AddField("mac", SDKManager.MyMac);             //MAC地址
        form_base.AddField("sign", signStr);
        UnitySingleton<App>.Instance.StartCoroutine(_TTSendMobieRigister(form_base, pw));
    }


    /// <summary>
    /// Same flow as _TTSendRigister, for the phone request, with statuses in the 7000 range.
    /// </summary>
    IEnumerator _TTSendMobieRigister(WWWForm form, string pssw)
    {
        string url = string.Empty;
        UnitySingleton<UIManager>.Instance.ShowServerWait(true);
        url = "https://www.sdkportal.example/api/user.php?act=7";
        WWW _www = new WWW(url, form);
        yield return _www;
        if (_www.error != null)
        {
            if (LOG.LogError) Debug.LogError("Error Post error " + _www.error);
            UnitySingleton<UIManager>.Instance.ShowServerWait(false, true);
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160251));
            yield break;
        }
        System.Object jsonParsed = MyJson.jsonDecode(_www.text);
        Hashtable result = jsonParsed as Hashtable;
        if (LOG.LogError) Debug.LogError(_www.text);
        UnitySingleton<UIManager>.Instance.ShowServerWait(false, true);
        if (result.Contains("s"))
        {
            string strMsg = result["s"].ToString();
            switch (strMsg)
            {
                // Success saves the account exactly as the account path does, including utype 1,
                // and sets registerSuccess.
                case "7000":       //注册成功
                    {
                        if (result.ContainsKey("d"))
                        {
                            Hashtable finalInfo = result["d"] as Hashtable;
                            TTLogInfo acclog = new TTLogInfo();
                            acclog.accID = finalInfo["uname"].ToString();
                            acclog.pw = pssw;
                            acclog.uID = 0;
                            int.TryParse(finalInfo["uid"].ToString(), out acclog.uID);
                            acclog.lastLogin = 1;
                            acclog.utype = 1;
                            TTSDK.SaveAcc(acclog);
                            TTSDK.OnRegisterCall(acclog.accID);
                            UITTLoginCtrl.registerSuccess = true;
                        }
                        break;
                    }
                // Statuses 7001 to 7003 share one tip, 7004 to 7007 each map to their own string
                // id, and other statuses show nothing.
                case "7001":
                case "7002":
                case "7003":
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160206));
                    break;
                case "7004":
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160213));
                    break;
                case "7005":
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160214));
                    break;
                case "7006":
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160215));
                    break;
                case "7007":
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160216));
                    break;
            }
        }
    }
}
