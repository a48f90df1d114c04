/*
 * Form for sending a red packet. The user edits the count, the amount and a greeting; SetNum and
 * SetValue enforce the limits and keep the count no higher than the amount, and the Send button
 * validates the form and calls UIHongBao.SendHongBao. A packet in state 2 switches to system mode,
 * which bypasses the range checks and the spending limit. The static usedMoney and maxnum values
 * are refreshed from the server and VIP data and applied in Update through UpdateUsed.
 */
using UnityEngine;

public class UIHongBaoSend : MonoBehaviour
{
	#region 界面控件
	UILabel labLimit;

	UILabel labNum;
	UILabel labValue;
	UILabel labTotal;
	UILabel labTips;

	UIInput inpNum;
	UIInput inpValue;
	UIInput inpTips;

	GameObject objLock;
	#endregion
	#region 数据
	public uint id = 0;
	/// <summary>
	/// Static and reset by every InitData call; true only when the loaded packet has state 2.
	/// </summary>
	private static bool isSystem = false;
	public int num = 1;
	public int value = 1;
	public int total = 1;
	public string strTips = string.Empty;

	bool bInit = false;
	void Init()
	{
		if(bInit)
		{
			return;
		}
		bInit = true;

		labLimit = transform.FindChild ("labLimit").GetComponent<UILabel> ();

		labNum = transform.FindChild ("Item_Num/InputNum/Label").GetComponent<UILabel>();
		inpNum = transform.FindChild ("Item_Num/InputNum").GetComponent<UIInput>();

		labValue = transform.FindChild ("Item_Value/InputValue/Label").GetComponent<UILabel>();
		inpValue = transform.FindChild ("Item_Value/InputValue").GetComponent<UIInput>();

		labTotal = transform.FindChild ("labTotal").GetComponent<UILabel>();
		
		labTips = transform.FindChild ("InputTips/Label").GetComponent<UILabel>();
		inpTips = transform.FindChild ("InputTips").GetComponent<UIInput>();
		
		objLock = transform.FindChild ("lock").gameObject;
	}
	#endregion
	#region 逻辑
	public void Show(MSGS2C_REDPACKET_STATE info = null)
	{
		Init ();
		// Forces the next Update to recheck the spending limit against the data loaded below.
		_up_used = true;
		InitData (info);
		gameObject.SetActive (true);
	}

	/// <summary>
	/// Both stay at 1 until the server count or VIP data updates them.
	/// </summary>
	public static int usedMoney = 1;
	public static int maxnum = 1;

	public void InitData(MSGS2C_REDPACKET_STATE data)
	{
		UIHongBaoSend.isSystem = false;
		maxnum = MyVip.GetVipCountByIndex (1123);
		if(data == null)
		{
			id = 0;
			num = 1;
			value = 1;
			strTips = UnitySingleton<DataManager>.Instance.GetString (510669);
			objLock.SetActive(false);
		}
		else
		{
			UIHongBaoSend.isSystem = (data.state == 2);
			id = data.Index;
			num = data.nCount;
			value = data.nMoney;
			if(data.languageid > 0)
			{
				strTips = UnitySingleton<DataManager>.Instance.GetString (data.languageid);
			}
			else
			{
				strTips = data.congratulations;
			}
			objLock.SetActive(true);
		}
		// The amount is set before the count because SetNum raises the amount when the count would
		// exceed it.
		SetValue (value);
		SetNum (num);
		inpTips.value = strTips;
		labTips.supportEncoding = true;
		labTips.text = strTips;
	}
	public void Hide()
	{
		gameObject.SetActive (false);
	}
	#region button
	public void _OnClick(GameObject obj)
	{
		if (obj != null) 
		{
			string btnObj = obj.name;
			switch (btnObj) 
			{
			case "btnClose":
				Hide();
				break;
			case "btnSubValue":
				SetValue(value - 1);
				break;
			case "btnAddValue":
				SetValue(value + 1);
				break;
			case "btnSubNum":
				SetNum(num - 1);
				break;
			case "btnAddNum":
				SetNum(num + 1);
				break;
			case "btnSend":
				// System packets skip the limit, empty-text and word checks.
				if(UIHongBaoSend.isSystem)
				{
					UIHongBao.SendHongBao(id, num, value, strTips);
					Hide();
				}
				else
				{
					// The checks run in order (spending limit, empty greeting, word filter), and
					// the first failure stops the send.
					if(usedOver)
					{
						UnitySingleton<UIManager>.Instance.ShowTip (TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString (510679));
						break;
					}
					if(string.IsNullOrEmpty(strTips))
					{
						UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100015);
						break;
					}
					if(MySingleton<Helper>.Instance.CheckWords(strTips))
					{
						UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100016);
						break;
					}
					UIHongBao.SendHongBao(id, num, value, strTips);
					Hide();
				}
				break;
			case "lock":
				if(UIHongBaoSend.isSystem)
				{
					UnitySingleton<UIManager>.Instance.ShowTip (TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString (510677));
				}
				else
				{
					UnitySingleton<UIManager>.Instance.ShowTip (TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString (510679));
				}
				break;
			}
		}
	}
	/// <summary>
	/// Accepts counts from 1 to 30 unless in system mode. A count above the current amount first
	/// tries to raise the amount to match; if that fails, the count is left as it was. For example,
	/// with amount 3, setting count 5 needs SetValue(5) to pass.
	/// </summary>
	bool SetNum(int _num)
	{
		if( (_num >= 1 && _num <= 30)
			|| UIHongBaoSend.isSystem)
		{
			if( _num > value && !SetValue(_num) )
			{
				return false;
			}
			num = _num;
			labNum.text = _num.ToString();
			inpNum.value = _num.ToString();
			return true;
		}
		else if( _num > 30 )
		{
			UnitySingleton<UIManager>.Instance.ShowTip (TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString (510684));
		}
		return false;
	}
	/// <summary>
	/// Accepts an amount of at least 1 whose sum with usedMoney stays within maxnum; for example,
	/// usedMoney 20 and maxnum 50 allow up to 30. Lowering the amount below the count pulls the
	/// count down with it. That inner SetNum call cannot call back here, because the new count
	/// equals the amount.
	/// </summary>
	bool SetValue(int _value)
	{
		if((_value >= 1 && _value + usedMoney <= maxnum)
			|| UIHongBaoSend.isSystem)
		{
			value = _value;
			labValue.text = _value.ToString();
			inpValue.value = _value.ToString();
			if(value < num)
			{
				SetNum(value);
			}
			SetTotal(value);
			return true;
		}
		else if(_value + usedMoney > maxnum)
		{
			UnitySingleton<UIManager>.Instance.ShowTip (TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString (510679));
		}
		return false;
	}
	/// <summary>
	/// The total shown is always equal to the amount.
	/// </summary>
	void SetTotal(int i)
	{
		total = i;
		labTotal.text = total.ToString();
	}
	/// <summary>
	/// Text that does not parse becomes 0, which SetNum rejects, so the previous count is written
	/// back.
	/// </summary>
	public void OnNumChange()
	{
		int tmp = 0;
		int.TryParse (labNum.text, out tmp);
		if ( !SetNum(tmp) ) 
		{
			labNum.text = num.ToString();
			inpNum.value = num.ToString();
		}
	}

	public void OnValueChange()
	{
		int tmp = 0;
		int.TryParse (labValue.text, out tmp);
		if (!SetValue(tmp)) 
		{
			labValue.text = value.ToString();
			inpValue.value = value.ToString();
		}
	}
	/// <summary>
	/// The greeting is taken from the label, so Send uses whatever text is displayed.
	/// </summary>
	public void OnTipsChange()
	{
		strTips = labTips.text;
	}
	#endregion
	#endregion
	public static bool _up_used = false;
	static bool usedOver = false;
	void Update()
	{
		if (UIHongBaoSend._up_used) 
		{
			UIHongBaoSend._up_used = false;
			UpdateUsed ();
		}
	}
	void UpdateUsed()
	{
		maxnum = MyVip.GetVipCountByIndex (1123);
		string tinfo = string.Empty;
		// At or past the limit the text turns red and sending is blocked; otherwise the current
		// value is clamped to the remaining allowance outside system mode.
		if (usedMoney >= maxnum)
		{
			tinfo = MyColor.GetColor ( string.Format (UnitySingleton<DataManager>.Instance.GetString (510678), usedMoney, maxnum), EMyColor.Red);
			usedOver = true;
		} 
		else 
		{
			tinfo = string.Format (UnitySingleton<DataManager>.Instance.GetString (510678), usedMoney, maxnum);
			usedOver = false;
			if(!UIHongBaoSend.isSystem && maxnum - usedMoney < value)
			{
				SetValue(maxnum - usedMoney);
			}
		}
		labLimit.text = tinfo;
		// System mode replaces the limit text with a fixed string; the lock overlay is toggled
		// only outside system mode.
		if (UIHongBaoSend.isSystem) 
		{
			tinfo = UnitySingleton<DataManager>.Instance.GetString (510685);
		} 
		else 
		{
			objLock.SetActive(usedOver);
		}
		labLimit.text = tinfo;
	}
}
