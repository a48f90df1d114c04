/*
 * Handles the iOS account path: feature keys are routed to the account centre, and third-party
 * login payloads are signed and posted to the token server. TryLogin builds a form with app ID,
 * channel, payload, version and MAC, signs it with an MD5 over the first three fields, and runs
 * PostServer as a coroutine on the App singleton. PostServer decodes the reply and, on state 1,
 * forwards the data to SDKCallback as a successful login; other states show an error tip.
 */
using MiniJSON;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

//苹果SDK
public class IOSSDK : BaseSDK
{
    public override bool IsSupportFunction(string str)
    {
        switch (str)
        {
            case FunctionGMCenter:
                return IsSupportAccountCenter();
            case FunctionLiveBroadcast:
                return IsSupportAccountCenter();
        }
        return false;
    }

    /// <summary>
    /// Routes every supported key to SDKCall, where only the account-centre key has an action.
    /// </summary>
    protected override void CallFunction(string str, params object[] param)
    {
        SDKCall(str, param);
    }

    private void SDKCall(string method, params object[] param)
    {
        #region 账号相关,QQ绑定账号按钮调用GM中心
        switch (method)
        {
            case FunctionGMCenter:
                ShowAccountCenter();
                break;
            case FunctionLiveBroadcast:
                {

                }
                break;
        }
        #endregion
    }

    protected void TryLogin(string data, int appid)
    {
        //基本的数据
        string channelID = SDKManager.channelID.ToString();
        
        // Post请求
        WWWForm form = new WWWForm();
        form.AddField("appID", appid.ToString());
        form.AddField("channelID", channelID);
        form.AddField("extension", data);
        form.AddField("sdkVersionCode", "1.0");
        form.AddField("Mac", SDKManager.MyMac);
        StringBuilder signPamr = new StringBuilder();
        // The signed text has no separators: appid 3 and channel 12 give
        // appID=3channelID=12extension= followed by the payload and then the key; sdkVersionCode
        // and Mac are posted but not signed.
        signPamr.Append("appID=").Append(appid.ToString()).Append("channelID=").Append(channelID).Append("extension=").Append(data).Append("YOUR_APP_SIGN_KEY");
        form.AddField("sign", Helper.MD5(signPamr.ToString()));
        UnitySingleton<App>.Instance.StartCoroutine(PostServer(form));
    }

    public override void RequestRechargeCurrencyInfo()
    {
    }

    protected System.Collections.IEnumerator PostServer(WWWForm form)
    {
        WWW _www = new WWW(SDKManager.TokenURL, form);

        yield return _www;

        if (_www.error != null)
        {
            if (LOG.LogError)
            {
                Debug.LogError("Error Post error " + _www.error);
            }
            // On a network error the login is marked failed and the wait indicator hidden, and no
            // callback fires.
            UITTLoginCtrl.loginFaild = true;
            UnitySingleton<UIManager>.Instance.ShowServerWait(false,true);
            yield break;
        }

        object jsonParsed = MyJson.jsonDecode(_www.text);
        Hashtable result = jsonParsed as Hashtable;
        if (LOG.LogError)
        {
            Debug.LogError(_www.text);
        }
        if (result.ContainsKey("state"))
        {
            string state = result["state"].ToString();
            switch (state)
            {
                case "1":

                    if (result.ContainsKey("data"))
                    {
                        Hashtable resultSend = result["data"] as Hashtable;
                        // Hashtable.Add throws if the server data already holds an isSuc or MAC
                        // key.
                        resultSend.Add("isSuc", true);
                        resultSend.Add("MAC", SDKManager.MyMac);


                        SDKCallback.GetCallBack().OnLoginSuc(Json.Serialize(resultSend));
                    }
                    break;
                case "5":
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160238), MessageDisposType.PasswordError);
                    break;
                default:
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160239), MessageDisposType.PasswordError);
                    // Any state other than 1 or 5 also fires OnLogout after the tip is shown.
                    SDKManager.sdk.OnLogout();
                    break;
            }
        }
    }
}
