/*
 * Lets the player submit a new name. Show sets the tip text only for PlayerName; for FamilyName
 * the tip keeps its existing text. CheckName runs its checks in a fixed order and shows the
 * message for the first one that fails. Only input that passes every check is sent to the server,
 * together with checkID.
 */
using UnityEngine;

public enum ReNameType
{
	PlayerName,
	FamilyName
}

public class UIReName : UIWindow
{
	private bool bInit;

	public static ReNameType openType = ReNameType.PlayerName;

	private UILabel labTip;

	private UIInput inputName;

	public static uint checkID;

	private void Init()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.labTip = base.transform.FindChild("Lab_Tip").GetComponent<UILabel>();
		this.inputName = base.transform.FindChild("Input").GetComponent<UIInput>();
	}

	public override void Show()
	{
		this.Init();
		if (UIReName.openType == ReNameType.PlayerName)
		{
			this.labTip.text = UnitySingleton<DataManager>.Instance.GetString(150855);
		}
		base.Show();
	}

	public void CheckName()
	{
		string value = this.inputName.value;
		if (string.IsNullOrEmpty(value))
		{
			UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100015, MessageDisposType.NULL, null, null);
		}
		else if (MySingleton<Helper>.Instance.CheckWords(value))
		{
			UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100016, MessageDisposType.NULL, null, null);
		}
		else if (this.inputName.value.Length > 20)
		{
			UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100017, MessageDisposType.NULL, null, null);
		}
		else if (MySingleton<Helper>.Instance.CheckStrSpecial(this.inputName.value))
		{
			UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100018, MessageDisposType.NULL, null, null);
		}
		else
		{
			// Sent with SendNoCRC; this window shows no result.
			SelectChangeName selectChangeName = new SelectChangeName();
			selectChangeName.id = UIReName.checkID;
			selectChangeName.name = this.inputName.value;
			UnitySingleton<NetManager>.Instance.GetGameNet().SendNoCRC(MySerializer.Serialize(selectChangeName));
		}
	}
}
