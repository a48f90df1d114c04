/*
 * Shows a waiting overlay with a countdown, and acts when time runs out. ShowInType sets the
 * duration by type and picks which hint labels and background appear. FixedUpdate counts down and,
 * at zero, runs the timeout action for showType and hides. InitUI must run before ShowInType,
 * since it finds the child objects that ShowInType toggles.
 */
using UnityEngine;

public class UIWaitServer : UIWindow
{
	private float UseTime = 0f;
	private bool TimeGo = false;
	private GameObject objReCTip = null;
	private GameObject objApplePay = null;
	private GameObject objLabLoading = null;
	private GameObject objBg = null;
	private GameObject objLoading = null;
	private int showType = 0;

	public override void Show()
	{
		// Keeps the previous showType, which Hide resets to 0, so a plain Show usually times out
		// through the type 0 branch.
		this.UseTime = 10f;
		this.TimeGo = true;
		base.Show();
	}

	public void ShowInType(int type,bool ShowBg)
	{
		showType = type;
		// Types 0, 2 and 3 wait 60 s and type 1 waits 20 s; other values keep the old UseTime and
		// TimeGo.
		switch (type) {
		case 0:
			this.UseTime = 60f;
			this.TimeGo = true;
			break;
		case 1:
			this.UseTime = 20f;
			this.TimeGo = true;
			break;
		case 2:
			UseTime = 60f;
			this.TimeGo = true;
			break;
		case 3:
			UseTime = 60f;
			this.TimeGo = true;
			break;
		}
		// The reconnect hint is shown only for type 1 and the pay hint only for type 3; ShowBg
		// toggles background, spinner and loading text together.
		this.objReCTip.SetActive (type == 1);
		this.objApplePay.SetActive (type == 3);
		this.objBg.SetActive (ShowBg);
		this.objLoading.SetActive (ShowBg);
		this.objLabLoading.SetActive (ShowBg);
		base.gameObject.SetActive (true);
	}

	public override void Hide()
	{
		this.showType = 0;
		base.gameObject.SetActive(false);
	}

	public override void InitUI()
	{
		this.objBg = base.transform.FindChild ("bg").gameObject;
		this.objLoading = base.transform.FindChild ("loading").gameObject;
		this.objLabLoading = base.transform.FindChild ("Lab").gameObject;
		this.objReCTip = base.transform.FindChild ("Lab_Recoonet").gameObject;
		this.objApplePay = base.transform.FindChild ("Lab_ApplePay").gameObject;
		// Starts inactive; Unity calls no FixedUpdate on an inactive object, so the countdown set
		// here does not run until the window is shown.
		base.gameObject.SetActive(false);
		this.UseTime = 30f;
		this.TimeGo = true;
		base.InitUI();
	}

	private void FixedUpdate()
	{
		if (this.TimeGo)
		{
			// Inside FixedUpdate, Time.deltaTime gives the fixed step, so UseTime counts down in
			// seconds.
			this.UseTime -= Time.deltaTime;
			if (this.UseTime <= 0f)
			{
				// Type 0 reports a login timeout and sets the login state, type 1 triggers offline
				// handling, type 3 shows message 100511, and type 2 only hides.
				switch (showType) {
				case 0:
					UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100020, MessageDisposType.Login_TimeOut, null);
					LoginState.SetState(ELoginState.GS_Login_TimeOut);
					if (LOG.LogError)
					{
						Debug.LogError("登陆流程：连接超时");
					}
					break;
				case 1:
					UnitySingleton<NetManager>.Instance.OnOffline(true);
					break;
				case 3:
					UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100511);
					break;
				}
				this.Hide();
			}
		}
	}
}
