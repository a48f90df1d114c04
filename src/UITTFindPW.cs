/*
 * Password recovery panel. SendGetCode checks the account and an 11-character phone number, then
 * asks TTSDK for a code. When bSendMessageSuccess is raised, FixedUpdate starts a 60-second
 * cooldown and counts it down on the get-code button. SendFindKey checks every field, hashes the
 * new password, signs the fields with MD5 and posts the form from a coroutine on the App
 * singleton. The reply's status code then picks either a message or the success path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UITTFindPW : MonoBehaviour
{
    UIInput iAcc;
    UIInput iPhoneNum;
    UIInput inputPW2;
    UIInput iCode;

    bool bInit;
    /// <summary>
    /// canOnClick false means a code was sent and the button is cooling down; clickTime holds the
    /// seconds left and useTime the part of the current second still to run.
    /// </summary>
    private bool canOnClick = true;
    private int clickTime = 60;
    private float useTime = 1.0f;
    /// <summary>
    /// Raised elsewhere once the code was sent; FixedUpdate clears it on its next step and starts
    /// the cooldown.
    /// </summary>
    public static bool bSendMessageSuccess;
    UILabel labBtnGetTip;

    public UITTFindPW()
    {

    }
    private void UpdateClickTime()
    {
        if(!canOnClick)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so useTime drops by one step
            // per call, and each time it reaches 0.01 one displayed second is taken off.
            useTime -= Time.deltaTime;

            if(useTime <= 0.01f)
            {
                useTime = 1.0f;
                clickTime--;
                labBtnGetTip.text = clickTime.ToString() + "s";

                // At zero the counter goes back to 60 and the button text returns, so the next
                // cooldown starts full.
                if(clickTime <= 0)
                {
                    clickTime = 60;
                    canOnClick = true;
                    labBtnGetTip.text =  UnitySingleton<DataManager>.Instance.GetString(160212);
                }
            }
        }
    }

    void FixedUpdate()
    {
        if (bSendMessageSuccess == true)
        {
            bSendMessageSuccess = false;
            canOnClick = false;
        }

        UpdateClickTime();
    }
        
    public void SendGetCode()
    {
        // Clicks during the cooldown are ignored with no message.
        if (!canOnClick)
        {
            return;
        }

        if (string.IsNullOrEmpty(iAcc.value))
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 160241, MessageDisposType.NULL, null, null);
            return;
        }
        
        if (string.IsNullOrEmpty(iPhoneNum.value))
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK,160246, MessageDisposType.NULL, null, null);
            return;
        }
        // Only the length is checked, so any 11 characters pass.
        if (iPhoneNum.value.Length != 11)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK,160210, MessageDisposType.NULL, null, null);
            return;
        }
        //发送短信验证码 1.发送注册 2.发送改密
        TTSDK.GetMobileCode(iPhoneNum.value, 2,iAcc.value);
    }

    /// <summary>
    /// The send methods read the inputs cached here, so Show must have run before either is
    /// clicked.
    /// </summary>
    void InitComponent()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;

        iAcc = transform.FindChild("iAcc").GetComponent<UIInput>();
        iPhoneNum = transform.FindChild("iPhoneNum").GetComponent<UIInput>();
        inputPW2 = transform.FindChild("iPassword1").GetComponent<UIInput>();
        iCode = transform.FindChild("iCode").GetComponent<UIInput>();
        labBtnGetTip = transform.FindChild("btnGetCode/LabTip").GetComponent<UILabel>();
       
    }

    public void Show()
    {
        gameObject.SetActive(true);
        InitComponent();
        // Reopening the panel during a cooldown shows the seconds left instead of the button text.
        if (canOnClick)
        {
            labBtnGetTip.text = UnitySingleton<DataManager>.Instance.GetString(160212);
        }
        else
        {
            labBtnGetTip.text = clickTime.ToString() + "s";
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Adds the timestamp and the TTSDK ids, which the sign built in SendFindKey also covers.
    /// </summary>
    private void AddCommonInfo(ref WWWForm rForm)
    {
        rForm.AddField("ts", Helper.GetUTCTime().ToString());
        rForm.AddField("gid", TTSDK.gID);
        rForm.AddField("uaid", TTSDK.uaid);
        rForm.AddField("uwid", TTSDK.uwid);
    }

    public void SendFindKey()
    {
        if (string.IsNullOrEmpty(iAcc.value))
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 160241, MessageDisposType.NULL, null, null);
            return;
        }

        if (string.IsNullOrEmpty(iPhoneNum.value))
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 160242, MessageDisposType.NULL, null, null);
            return;
        }
        if (iPhoneNum.value.Length != 11)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK,160210, MessageDisposType.NULL, null, null);
            return;
        }
        if (string.IsNullOrEmpty(iCode.value))
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK,160243, MessageDisposType.NULL, null, null);
            return;
        }
        if (string.IsNullOrEmpty(inputPW2.value))
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 160244, MessageDisposType.NULL, null, null);
            return;
        }

        // Lengths 6 through 20 pass; a 5 or 21 character password is rejected.
        if (inputPW2.value.Length < 6 || inputPW2.value.Length >20)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160237), MessageDisposType.NULL, null, null);
            return;
        }

        WWWForm form = new WWWForm();

        // The new password is posted, and later handed to TTSDK, only as this MD5 hash and never
        // as typed.
        string newPW = Helper.MD5(inputPW2.value);

        // The sign is the MD5 of account, phone, code, hashed password, UTC time and the TTSDK ids
        // and key joined in this order; the key is hashed in but never sent as a field.
        string sign = Helper.MD5(iAcc.value + iPhoneNum.value + iCode.value + newPW+ Helper.GetUTCTime().ToString() + TTSDK.gID + TTSDK.uaid + TTSDK.uwid + TTSDK.MystrTTKey);
        form.AddField("name", iAcc.value);
        form.AddField("phone", iPhoneNum.value);
        form.AddField("code", iCode.value);
        form.AddField("pwd", newPW);
        AddCommonInfo(ref form);
        form.AddField("sign", sign);
     
        UnitySingleton<App>.Instance.StartCoroutine(SendChangPW(form, newPW));
      
    }

    private IEnumerator SendChangPW(WWWForm form, string pw)
    {
        string url = string.Empty;

        // The wait indicator stays up until the reply arrives, and both branches below take it
        // down.
        UnitySingleton<UIManager>.Instance.ShowServerWait(true, 0);

        url = "https://www.gamestudio.example/api/user.php?act=6";//正式 找回密码

        WWW _www = new WWW(url, form);
        yield return _www;

        if (_www.error != null)
        {
            Debug.LogError("Error Post error " + _www.error);
            UnitySingleton<UIManager>.Instance.ShowServerWait(false,true);
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160251), MessageDisposType.NULL, null, null);
        }
        else
        {
            var jsonParsed = MyJson.jsonDecode(_www.text);
            Hashtable result = jsonParsed as Hashtable;
            UnitySingleton<UIManager>.Instance.ShowServerWait(false,true);
            Debug.LogError(_www.text);
            // On 6000, TTSDK updates the stored account password when a d object comes back, and
            // findPWSuccess is raised. Codes 6001 to 6003 share one message, 6004 to 6008 each
            // have their own, and any other status only takes down the wait indicator.
            if (result.Contains("s"))
            {
                string sType = result["s"].ToString();
                if (sType != null)
                {
                    switch (sType)
                    {
                        //OK
                        case "6000":
                            if (result.ContainsKey("d"))
                            {
                                Hashtable finalInfo = result["d"] as Hashtable;
                                TTSDK.changeAccPW(finalInfo["uname"].ToString(), pw, finalInfo["uid"].ToString());
                            }
                            UITTLoginCtrl.findPWSuccess = true;
                            // If a cooldown is running, the next elapsed second pushes clickTime
                            // below zero, which ends it and frees the button.
                            clickTime = 0;
                            break;

                        case "6001":
                        case "6002":
                        case "6003":
                            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160206), MessageDisposType.NULL, null, null);
                            break;

                        case "6004":
                            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160223), MessageDisposType.NULL, null, null);
                            break;

                        case "6005":
                            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK,UnitySingleton<DataManager>.Instance.GetString(160224), MessageDisposType.NULL, null, null);
                            break;

                        case "6006":
                            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160215), MessageDisposType.NULL, null, null);
                            break;

                        case "6007":
                            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160225), MessageDisposType.NULL, null, null);
                            break;

                        case "6008":
                            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160226), MessageDisposType.NULL, null, null);
                            break;
                    }
                }
            }
        }
    }
}
