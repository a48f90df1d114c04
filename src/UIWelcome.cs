/*
 * Asks the server to run the configured welcome script, then shows the main UI camera in place of
 * the secondary one and closes this window.
 */
using UnityEngine;

public class UIWelcome : UIWindow
{
	public void ServerScript()
	{
		MSGC2S_RUNCLIENTSCRIPT mSGC2S_RUNCLIENTSCRIPT = new MSGC2S_RUNCLIENTSCRIPT();
		mSGC2S_RUNCLIENTSCRIPT.scriptid = OtherSetting.WelcomeScriptID;
		mSGC2S_RUNCLIENTSCRIPT.clientid = 6666;
		UnitySingleton<NetManager>.Instance.SendMsg(mSGC2S_RUNCLIENTSCRIPT);
		UnitySingleton<UIManager>.Instance.HideUICamera2();
		UnitySingleton<UIManager>.Instance.ShowUICamera();
		Hide();
	}
}
