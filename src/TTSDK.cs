/*
 * Manages the locally stored TT accounts, one official and one tourist, plus TT server requests.
 * Records are XML-serialized through TTAccLog and saved as one string under KEY_TTAccInfo.
 * InitAccInfo loads them into the static slots, and the save methods update those slots and
 * rewrite the whole string. InitAccInfo therefore needs to run before the slots are read. The
 * overrides route login, logout and web views to the UI, and GetMobileCode posts a signed form and
 * maps the returned status to messages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Root of the saved XML. Each TTLogInfo becomes a TTLogI element, and the save methods write the
/// tourist record before the official one.
/// </summary>
[XmlRoot("TTACC")]
public class TTAccLog{
	[XmlElement("TTLogI")]
	public List<TTLogInfo> accInfo = new List<TTLogInfo> ();
}


/// <summary>
/// One saved account, written as XML attributes. A utype of 1 is loaded as official and any other
/// value as tourist. A lastLogin of 1 marks the last-used account, and new records default to 1.
/// </summary>
[XmlRoot("TTLogI")]
public class TTLogInfo{
	[XmlAttribute("utype")]
	public byte utype = 0;
	[XmlAttribute("uid")]
	public int uID = 0;
	[XmlAttribute("AccID")]
	public string accID = string.Empty;
	[XmlAttribute("pw")]
	public string pw = string.Empty;
	[XmlAttribute("lastL")]
	public byte lastLogin = 1;

}


public class TTSDK : BaseSDK
{
	/// <summary>
	/// LastLoginAcc usually points at the same object as officialAcc or TouristAcc, so changing its
	/// fields changes the saved record too.
	/// </summary>
	public static TTLogInfo officialAcc;
	public static TTLogInfo TouristAcc;
	public static TTLogInfo LastLoginAcc;
	public static TTLogInfo NowLoginingAcc;
	
	public static int gID = 3;
	private static string strTTKey = "YOUR_SIGN_KEY";
	public static string MystrTTKey{
		get{
			return strTTKey;
		}
	}
	
	public static void InitAccInfo(){
		// An empty store clears the official and tourist slots but leaves LastLoginAcc and
		// NowLoginingAcc as they were.
		string loginInfo =	LocalSetting.GetString (KEY_TTAccInfo);
		if (string.IsNullOrEmpty (loginInfo)) {
			TTSDK.officialAcc = null;
			TTSDK.TouristAcc = null;
			return;
		}
		TTAccLog info = MyXML.LoadData<TTAccLog> (loginInfo);
		// Later entries of the same type overwrite earlier ones, and the last flagged entry
		// becomes LastLoginAcc. If no entry is flagged, LastLoginAcc keeps its old value.
		for (int i = 0; i < info.accInfo.Count; i ++) {
			if(info.accInfo[i].utype == 1){
				officialAcc = info.accInfo[i];
			}else{
				TouristAcc = info.accInfo[i];
			}
			if(info.accInfo[i].lastLogin == 1){
				LastLoginAcc = info.accInfo[i];
			}
		}
	}
	
	public const string KEY_TTAccInfo = "K_TT_ACC";


	public TTSDK(){}

	public override void RequestRechargeCurrencyInfo ()
	{
	}

	public static void ChangeLastLogin(string tiName){
		// && binds tighter than ||, so this runs when there is no last login or its accID differs
		// from tiName. A repeat login under the same name saves nothing.
		if(LastLoginAcc != null && LastLoginAcc.accID != tiName || LastLoginAcc == null){
			// The official slot is checked before the tourist slot. The matched record gets
			// lastLogin 1 and the other slot gets 0, so only one record is flagged.
			if(officialAcc != null && officialAcc.accID.Equals(tiName)){
				officialAcc.lastLogin = 1;
				LastLoginAcc = officialAcc;
				if(TouristAcc != null){
					TouristAcc.lastLogin = 0;
				}
			}else if(TouristAcc != null && TouristAcc.accID.Equals(tiName)){
				TouristAcc.lastLogin = 1;
				LastLoginAcc = TouristAcc;
				if(officialAcc != null){
					officialAcc.lastLogin = 0;
				}
			}else if(NowLoginingAcc != null){
				officialAcc = new TTLogInfo();
				officialAcc.accID = NowLoginingAcc.accID;
				officialAcc.pw = NowLoginingAcc.pw;
				officialAcc.utype = 1;
				officialAcc.lastLogin = 1;
				LastLoginAcc = officialAcc;
				NowLoginingAcc = null;
			}

			// The store is rewritten from whatever slots are set, even when no branch above
			// matched.
			TTAccLog saveAccLog = new TTAccLog ();
			if(TouristAcc != null){
				saveAccLog.accInfo.Add (TouristAcc);
			}
			if(officialAcc != null){
				saveAccLog.accInfo.Add(officialAcc);
			}
			LocalSetting.SetString(KEY_TTAccInfo, MyXML.GetData<TTAccLog>(saveAccLog));
		}
	}

	public static void SaveAcc(TTLogInfo ti){
		// ti replaces the slot for its type: utype 1 goes to official, anything else to tourist.
		if (ti.utype == 1) {
			officialAcc = ti;
		} else {
			TouristAcc = ti;
		}
		// With no previous last login, ti takes that role and its flag is forced to 1. Otherwise
		// ti takes over only if it is flagged and has a different accID; an unflagged ti leaves
		// LastLoginAcc unchanged.
		if (LastLoginAcc == null) {
			LastLoginAcc = ti;
			ti.lastLogin = 1;
		} else if(ti.lastLogin == 1){
			if (ti.accID != LastLoginAcc.accID) {
				LastLoginAcc.lastLogin = 0;
				// The previous last-login record goes back into the slot of its type when its
				// accID still matches that slot, so its cleared flag is what gets saved. Here only
				// a utype of 2 counts as tourist.
				if(LastLoginAcc.utype == 1 && LastLoginAcc.accID == officialAcc.accID){
					officialAcc = LastLoginAcc;
				}else if(LastLoginAcc.utype == 2 && LastLoginAcc.accID == TouristAcc.accID){
					TouristAcc = LastLoginAcc;
				}
				LastLoginAcc = ti;
			}
		}
		
		TTAccLog saveAccLog = new TTAccLog ();
		if(TouristAcc != null){
			saveAccLog.accInfo.Add (TouristAcc);
		}
		if(officialAcc != null){
			saveAccLog.accInfo.Add(officialAcc);
		}
		LocalSetting.SetString(KEY_TTAccInfo, MyXML.GetData<TTAccLog>(saveAccLog));
	}
	
	public static void MakeTouristToOffcial(string accID, string pw, string uID){
		TTLogInfo newTi = new TTLogInfo ();
		int ID = 0;
		// int.TryParse leaves ID at 0 when uID is null or not a number.
		int.TryParse (uID, out ID);
		newTi.accID = accID;
		newTi.pw = pw;
		newTi.lastLogin = 1;
		newTi.uID = ID;
		newTi.utype = 1;

		// The tourist record is dropped, so the store then holds only the new official account.
		TouristAcc = null;

		officialAcc = newTi;
		LastLoginAcc = newTi;
		
		TTAccLog saveAccLog = new TTAccLog ();
		if(officialAcc != null){
			saveAccLog.accInfo.Add(officialAcc);
		}
		LocalSetting.SetString(KEY_TTAccInfo, MyXML.GetData<TTAccLog>(saveAccLog));
	}
	
	public static void changeAccPW(string accID, string pw, string struID){
		// The last-login password changes only when accID matches. The official slot below,
		// however, is always overwritten with accID, pw and uID, and is created if empty.
		if (accID == LastLoginAcc.accID) {
			LastLoginAcc.pw = pw;
		}
		int ID = 0;
		int.TryParse (struID, out ID);
		
		TTAccLog saveAccLog = new TTAccLog ();
		
		
		if (TouristAcc != null) {
			if (accID == TouristAcc.accID) {
				TouristAcc.pw = pw;
			}
			saveAccLog.accInfo.Add (TouristAcc);
		}
		if (officialAcc == null) {
			officialAcc = new TTLogInfo ();
		}
		officialAcc.uID = ID;
		officialAcc.utype = 1;
		
		officialAcc.accID = accID;
		officialAcc.pw = pw;
		// The official record is saved with lastLogin 0, whatever its flag was before.
		officialAcc.lastLogin = 0;
		
		
		saveAccLog.accInfo.Add (officialAcc);
		
		LocalSetting.SetString(KEY_TTAccInfo, MyXML.GetData<TTAccLog>(saveAccLog));
	}

	/// <summary>
	/// Read-only forwards that fetch the SDKManager values fresh on each access.
	/// </summary>
	public static int uaid{get{return SDKManager.gm_cid;}}
	public static int uwid{get{return SDKManager.uwid;}}
	
	public override void OnPaySuccess (MSGS2C_MISC_VIPRECHARGE_INTERFACE vciMsg)
	{
		// Integer division drops the remainder, so 95 gems report an amount of 9.
		int amount = vciMsg.nRechargeGem/10;
		string uid = UnitySingleton<PlayerManager>.Instance.MainPlayerID.ToString();
		string username = UnitySingleton<PlayerManager>.Instance.MainPlayer.DisName;
		SDKManager.SendTTChargeLog(vciMsg.orderID,amount.ToString(),vciMsg.nRechargeGem,uid,username);
	}
	
	/// <summary>
	/// Only the TTAndroid build forwards the registration; other builds ignore it.
	/// </summary>
	public static void OnRegisterCall(string strAccID){
		if(BaseData.appSDKType == APPSDKType.TTAndroid){
			SDKManager.sdk.TryCallFunction("OnRegisterAcc",strAccID);
		}
	}
	
	public override void Init ()
	{
	}
	
	public override void SetLogoutBtn ()
	{
		UnitySingleton<UIManager>.Instance.GetUILoginCtrl().SetLogoutBtn(true, false);
	}
	
	
	public override void Pay (PayParams data)
	{
		if(Application.isEditor)
			return;
	}
	
	
	public static void AddCommonInfo(ref WWWForm rForm){
		rForm.AddField("ts", Helper.GetUTCTime().ToString());
		// gid is sent as the literal 3, not the value of the gID field.
		rForm.AddField("gid", 3);
		rForm.AddField("uaid", uaid);
		rForm.AddField("uwid", uwid);
		
	}
	
	public override void Login ()
	{
		UnitySingleton<UIManager>.Instance.GetUILoginCtrl().ShowLogin();
	}

	public override void OpenWebView(string url)
	{
		UIWebView.WantOpenURL = url;
		UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIWebView);
	}
	
	
	public static void GetMobileCode(string phoneNum,int type,string Acc = ""){
		WWWForm rform = new WWWForm ();
		// The sign is the MD5 of these values joined in this fixed order, with the key last. gID,
		// uaid and uwid are joined as decimal text, so changing the order or any part changes the
		// sign.
		string sign = Helper.MD5 (phoneNum + Helper.GetUTCTime ().ToString () + gID + uaid + uwid + SDKManager.MyMac + strTTKey);
		rform.AddField ("phone", phoneNum);
		rform.AddField ("stype", type);
		// Type 2 also sends the account name. The type also selects which screen's success flag
		// the response sets.
		if (type == 2) {
			rform.AddField("name",Acc);
		}
		AddCommonInfo (ref rform);
		rform.AddField ("mac", SDKManager.MyMac);
		rform.AddField ("sign",sign);
		// A static method cannot start a coroutine by itself, so the request runs on the App
		// singleton.
		UnitySingleton<App>.Instance.StartCoroutine (_TTSendMobieCode(rform,type));
	}
	
	private static IEnumerator _TTSendMobieCode(WWWForm form,int type){
		string url = string.Empty;
		UnitySingleton<UIManager>.Instance.ShowServerWait (true);
		url = "https://www.mobile-games.example/api/user.php?act=10";
		WWW _www = new WWW (url,form);
		yield return _www;
		// On a transport error the wait indicator is hidden, a message is shown and the response
		// is not read.
		if (_www.error != null) {
			if (LOG.LogError) {
				Debug.LogError("Error Post error " + _www.error) ;
			}
			UnitySingleton<UIManager>.Instance.ShowServerWait (false, true);
			UnitySingleton<UIManager>.Instance.ShowMyMessageTip (MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString (160251), MessageDisposType.NULL);
			yield break;
		}

		object jsonParsed = MyJson.jsonDecode(_www.text);

		Hashtable result = jsonParsed as Hashtable;
		
		UnitySingleton<UIManager>.Instance.ShowServerWait (false, true);
		if (LOG.LogError) {
			Debug.LogError(_www.text);
		}
		// Without an s field nothing more is shown, and a status not listed below is ignored too.
		if(result.Contains("s")){
			string strCode = result["s"].ToString();
			switch(strCode){
			// Only 10000 counts as success. It sets the flag of the screen chosen by type, then
			// shows a tip; other types set no flag.
			case "10000":
				if(type == 1){
					UITTRegister.bSendMessageSuccess = true;
				}else if(type == 2){
					UITTFindPW.bSendMessageSuccess = true;
				}
				UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(160245));
				break;
			// Each remaining status shows an OK message, and 10001, 10002, 10003 and 10012 share
			// one text.
			case "10001":
				UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160250), MessageDisposType.NULL);
				break;
			case "10002":
				UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160250), MessageDisposType.NULL);
				break;
			case "10003":
				UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160250), MessageDisposType.NULL);
				break;
			case "10004":
				UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160210), MessageDisposType.NULL);
				break;
			case "10005":
				UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160247), MessageDisposType.NULL);
				break;
			case "10006":
				UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160248), MessageDisposType.NULL);
				break;
			case "10007":
				UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160241), MessageDisposType.NULL);
				break;
			case "10008":
				UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160223), MessageDisposType.NULL);
				break;
			case "10009":
				UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160249), MessageDisposType.NULL);
				break;
			case "10010":
				UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160226), MessageDisposType.NULL);
				break;
			case "10011":
				UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160211), MessageDisposType.NULL);
				break;
			case "10012":
				UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(160250), MessageDisposType.NULL);
				break;
			}
		}
	}
	

}
