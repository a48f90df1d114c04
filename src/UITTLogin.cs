/*
 * Account login panel. Login checks both inputs, records the pending account on UITTLoginCtrl and
 * TTSDK, and posts an MD5-signed form to the SDK token URL from a coroutine on the App singleton.
 * The coroutine raises UITTLoginCtrl.loginFaild on a network error or a rejected state. On state 1
 * it passes the returned data to the SDK login callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UITTLogin : MonoBehaviour
{
    bool bInit;
    /// <summary>
    /// The reply is acted on only while this is true; ForceQuit clears it so that a late reply is
    /// dropped.
    /// </summary>
    public static bool NowIsNotLogin;
    UIInput accid;
    UIInput password;
    public UITTLogin()
    {

    }

    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        accid = transform.FindChild("Function/Input_ID").GetComponent<UIInput>();
        password = transform.FindChild("Function/Input_PassWord").GetComponent<UIInput>();
    }
    public void Show()
    {
        Init();
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
    public void Back()
    {
        gameObject.SetActive(false);
        //登陆选择方式UI显示
        UnitySingleton<UIManager>.Instance.GetUILoginCtrl().bShow(true);
    }
    void Login()
    {
        Init();
        // Both fields must be filled. When both are empty only the account message shows, because
        // that branch is checked first.
        if (!string.IsNullOrEmpty(accid.value) && !string.IsNullOrEmpty(password.value))
        {
            UITTLoginCtrl.WantLoginAcc = accid.value;
            TTLogInfo logInfo = new TTLogInfo();
            logInfo.utype = 1;
            logInfo.accID = accid.value;
            // logInfo keeps the hashed password, the same value that is sent.
            logInfo.pw = Helper.MD5(password.value);
            logInfo.uID = 0;
            TTSDK.NowLoginingAcc = logInfo;
            SendTTLoginMsg(accid.value, Helper.MD5(password.value));
        }
        else if (string.IsNullOrEmpty(accid.value))
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 150020, MessageDisposType.NULL, null, null);
        }
        else if (string.IsNullOrEmpty(password.value))
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 150021, MessageDisposType.NULL, null, null);
        }
    }

    public void LoginServer_out()
    {
        Login();
    }

    /// <summary>
    /// pw is sent as given with no hashing, so callers must pass the hash already; bSetValue also
    /// copies the account into the input.
    /// </summary>
    public void QucikLogin(string aid, string pw, bool bSetValue)
    {
        SendTTLoginMsg(aid, pw);

        if (bSetValue)
        {
            Init();
            accid.value = aid;
        }
    }

    public void ForceQuit()
    {
        NowIsNotLogin = false;
        UnitySingleton<NetManager>.Instance.QuitLogin();
    }

    private void SendTTLoginMsg(string accID,string password)
    {
        System.Collections.Generic.Dictionary<string, object> extension = new System.Collections.Generic.Dictionary<string, object>();

        // The inner sign is the MD5 of name, hashed password, UTC time and the TTSDK ids and key
        // joined in this order.
        string signMD5 = Helper.MD5(accID + password + Helper.GetUTCTime().ToString() + TTSDK.gID + TTSDK.uaid + TTSDK.uwid + TTSDK.MystrTTKey);
        extension.Add("name", accID);
        extension.Add("pwd", password);
        extension.Add("ts", Helper.GetUTCTime().ToString());
        extension.Add("gid", 3);
        extension.Add("uaid", TTSDK.uaid);
        extension.Add("uwid", TTSDK.uwid);
        extension.Add("sign", signMD5);

        string channel = SDKManager.channelID.ToString();
 
        WWWForm form = new WWWForm();
        // The outer form carries the app and channel ids, the extension serialized as JSON and the
        // device MAC.
        form.AddField("appID", "3");
        form.AddField("channelID", channel);
        form.AddField("extension", MiniJSON.Json.Serialize(extension));
        form.AddField("sdkVersionCode", "1.0");
        form.AddField("Mac", SDKManager.MyMac);

        // The outer sign is the MD5 of appID, channelID and extension as key=value text with no
        // separators, plus a fixed suffix; the extension is serialized again from the same
        // dictionary.
        System.Text.StringBuilder signSb = new System.Text.StringBuilder();
        signSb.Append("appID=").Append("3")
             .Append("channelID=").Append(channel)
             .Append("extension=").Append(MiniJSON.Json.Serialize(extension)).Append("YOUR_LOGIN_SIGN_KEY");
     
        string signMd5new = Helper.MD5(signSb.ToString());

        form.AddField("sign", signMd5new);


        UnitySingleton<App>.Instance.StartCoroutine(SendLoginToServer(form));
    }

    private System.Collections.IEnumerator SendLoginToServer(WWWForm form)
    {
        WWW _www = new WWW(SDKManager.TokenURL, form);
        yield return _www;

        // On a network error the wait indicator goes down and loginFaild tells the controller that
        // the attempt ended.
        if (_www.error != null)
        {
            if (LOG.LogError)
            {
                Debug.LogError("Error Post error " + _www.error);
            }
            UITTLoginCtrl.loginFaild = true;
            UnitySingleton<UIManager>.Instance.ShowServerWait(false,true);

        }
        else
        {
            var jsonParsed = MyJson.jsonDecode(_www.text);

            // A reply that arrives after ForceQuit is dropped here, before the wait indicator is
            // taken down.
            if (!NowIsNotLogin)
            {
                yield break;
            }

            Hashtable result = jsonParsed as Hashtable;
            UnitySingleton<UIManager>.Instance.ShowServerWait(false,true);
        
            // A reply with no state key takes down the wait indicator and shows no message.
            if (result.ContainsKey("state"))
            {
                string sType = result["state"].ToString();
                if (sType != null)
                {
                    switch (sType)
                    {
                        // State 1 updates the last login account. The data object, with isSuc and
                        // the MAC added, then goes as JSON to OnLoginSuc; with no data nothing
                        // more happens.
                        case "1":
                            if( result.ContainsKey("data"))
                            {
                                Hashtable resultSend = result["data"] as Hashtable;
                                TTSDK.ChangeLastLogin(resultSend["sdkUserName"].ToString());

                                resultSend.Add("isSuc", true);
                                resultSend.Add("MAC", SDKManager.MyMac);
                                SDKCallback.GetCallBack().OnLoginSuc(MiniJSON.Json.Serialize(resultSend));
                            }
                            yield break;
                        // State 5 has its own message and ends here; every other state leaves the
                        // switch and reaches the generic failure below.
                        case "5":
                            UITTLoginCtrl.loginFaild = true;
                            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160238), MessageDisposType.NULL, null, null);
                            yield break;
                    }
                }

                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160239), MessageDisposType.NULL, null, null);
                UITTLoginCtrl.loginFaild = true;

            }

        }
    }
}
