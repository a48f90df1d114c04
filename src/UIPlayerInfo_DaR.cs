/*
 * Collects the values typed into two inputs and, once InputCheck accepts them, closes the window
 * and sends both to the server. The window closes at once when function switch 107 is off, and
 * closing always clears both inputs.
 */
using UnityEngine;

public class UIPlayerInfo_DaR : UIWindow 
{
	private string player_qq;
	private string player_phone;

	UIInput qqInput;
	UIInput phoneInput;

	public override void Show()
	{
		Init();

		if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(107, false))
		{
			Hide();
			return;
		}

		base.Show();
	}

	public override void Hide()
	{
		qqInput.value = string.Empty;
		phoneInput.value = string.Empty;
		base.Hide();
	}

	void Init()
	{
		qqInput = transform.Find("QQInput_Background").GetComponent<UIInput>();
		phoneInput = transform.Find("PhoneNumber_Background").GetComponent<UIInput>();
	}

	public void OnSubmitButtonClick()
	{
		if (InputCheck())
		{
			// The values are copied before Hide because Hide empties both inputs.
			player_qq = qqInput.value;
			player_phone = phoneInput.value;

			Hide();

			MSGC2S_MISC_COLLECTACCOUNTINFO sendmsg = new MSGC2S_MISC_COLLECTACCOUNTINFO();
			sendmsg.szQQ = player_qq;
			sendmsg.szPhone = player_phone;

			UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MISC_COLLECTACCOUNTINFO>(sendmsg);
		}
	}

	bool InputCheck()
	{
		bool bInputOk = true;
		string InpuErr = string.Empty;

		// Only the first failing rule is reported, in this order: first input present, first input
		// 5 to 11 characters, phone present, phone exactly 11 characters starting with '1'. No
		// other characters are checked.
		if (string.IsNullOrEmpty(qqInput.value))
		{
			InpuErr = UnitySingleton<DataManager>.Instance.GetString(540054);
			bInputOk = false;
		}
		else if (qqInput.value.Length < 5 || qqInput.value.Length > 11)
		{
			InpuErr = UnitySingleton<DataManager>.Instance.GetString(540056);
			bInputOk = false;
		}
		else if (string.IsNullOrEmpty(phoneInput.value))
		{
			InpuErr = UnitySingleton<DataManager>.Instance.GetString(540055);
			bInputOk = false;
		}
		else if (phoneInput.value.Length != 11 || phoneInput.value[0] != '1')
		{
			InpuErr = UnitySingleton<DataManager>.Instance.GetString(540057);
			bInputOk = false;
		}

		if (!bInputOk)
		{
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, InpuErr);
		}

		return bInputOk;
	}
}
