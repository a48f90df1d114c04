/*
 * Red-packet window. Static handlers take server messages into a shared store: packet states keyed
 * by index, a set of sender names and a notice log. They then raise dirty flags, and the window's
 * FixedUpdate rebuilds the log text, the packet list and the info panel only when those flags are
 * set. Because the store is static, messages that arrive while the window is closed are kept, and
 * Show forces a full refresh. The same file holds UIHongBaoInfo, the detail panel that shows the
 * amount received and the claimant list from the last received message.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Text;

public class UIHongBao : UIWindow
{
	List<ItemHongBao> item_list = new List<ItemHongBao> ();
	UIHongBaoInfo hongbaoInfo;
	UIHongBaoSend hongbaoSend;
	GameObject obj_item;
	Transform parent;
	UIGrid grid;
	UILabel labLog;

	bool bInit = false;
	void InitComponnt()
	{
		if (bInit) {
			return;
		}
		bInit = true;
		hongbaoInfo = null;
		obj_item = transform.FindChild ("obj_item").gameObject;
		parent = transform.FindChild ("Panel/Grid");
		grid = parent.GetComponent<UIGrid> ();
		labLog = transform.FindChild ("PanelLog/lab").GetComponent<UILabel> ();
		hongbaoSend = transform.FindChild ("UISend").GetComponent<UIHongBaoSend> ();
		hongbaoInfo = transform.FindChild ("UIInfo").GetComponent<UIHongBaoInfo> ();
	}

	#region
	/// <summary>
	/// Static so it fills even when no window instance exists; Clear empties all three collections
	/// together.
	/// </summary>
	private static List<MSGS2C_REDPACKET_NOTICE> logs = new List<MSGS2C_REDPACKET_NOTICE> ();
	private static Dictionary<uint, MSGS2C_REDPACKET_STATE> states = new Dictionary<uint, MSGS2C_REDPACKET_STATE>();
	/// <summary>
	/// Holds one key per sender name seen in states; only the keys are read, through HasHongBao.
	/// </summary>
	private static Dictionary<string, bool> playernames = new Dictionary<string, bool>();
	public static void Clear()
	{
		logs.Clear ();
		states.Clear ();
		playernames.Clear ();
		_up_list = true;
		_up_logs = true;
		SetRedTip ();
	}
	public static bool HasHongBao(string name)
	{
		return playernames.ContainsKey (name);
	}
	/// <summary>
	/// Inserts or replaces the state for this id, then flags the list and the red-dot indicators
	/// for a refresh.
	/// </summary>
	private static void TryUpdate(uint id, MSGS2C_REDPACKET_STATE info )
	{
		states [id] = info;
		playernames[info.szName] = true;
		_up_list = true;
		SetRedTip ();
	}
	/// <summary>
	/// For an unknown id nothing changes and it returns false; no refresh is flagged.
	/// </summary>
	private static bool TryDel(uint id)
	{
		if (states.ContainsKey(id)) 
		{
			playernames.Remove(states [id].szName);
			states.Remove(id);
			_up_list = true;
			SetRedTip ();
			return true;
		}
		return false;
	}
	private static MSGS2C_REDPACKET_STATE Get(uint id)
	{
		if (states.ContainsKey(id)) 
		{
			return states[id];
		}
		return null;
	}

	public override void Hide ()
	{
		base.Hide ();
	}
	/// <summary>
	/// Sets every flag, since data may have changed while the window was hidden.
	/// </summary>
	public override void Show ()
	{
		InitComponnt();
		base.Show ();
		_up_list = true;
		_up_logs = true;
		SetRedTip ();
	}

	/// <summary>
	/// The flags batch any number of messages into at most one rebuild of each part per fixed step.
	/// </summary>
	void FixedUpdate()
	{
		if (_up_logs) 
		{
			_up_logs = false;
			UpdateLogs ();
		}
		if (_up_list) 
		{
			_up_list = false;
			UpdateList ();
		}
		if (_up_info) 
		{
			_up_info = false;
			UpdateInfo ();
		}
	}

	#region 按钮事件
	public void _OnClick (string btnName)
	{
		switch (btnName) {
		case "btnClose":
			Hide();
			break;
		case "btnHelp":
			UnitySingleton<UIManager>.Instance.ShowHelp (510676, 100242, NGUIText.Alignment.Left);
			break;
		case "btnSend":
			// Sending needs VIP entry 1123 to be above zero and a nonzero family id; otherwise a
			// tip is shown.
			if(MyVip.GetVipCountByIndex (1123) > 0 
				&& UnitySingleton<TradeManager>.Instance.myTradeInfo.familyid != 0)
			{
				hongbaoSend.Show ();
			}
			else
			{
				UnitySingleton<UIManager>.Instance.ShowTip (TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString (510675));
			}
			break;
		}
	}
	public void _OnClickItem (ItemHongBao item)
	{
		if (item != null) 
		{
			MSGS2C_REDPACKET_STATE data = Get(item.id);
			if(data != null)
			{
				// State 2 opens the sender form with this packet's data, locked. Any other state
				// records the sender name for the info panel and asks the server to claim the
				// packet by its Index.
				if(data.state == 2)
				{
					hongbaoSend.Show(data);
				}
				else
				{
					UIHongBaoInfo.SetData(data.szName);
					ClickHongBao(data.Index);
				}
			}
		}
	}
	#endregion

	#region Log

	void UpdateLogs()
	{
		StringBuilder sb = new StringBuilder ();
		// Rewrites the whole log label from all stored notices, one per line.
		for (int i = 0; i < logs.Count; i++) {
			sb.Append(logs[i].ToString());
			sb.Append("\n");
		}
		labLog.text = sb.ToString ();
	}
	#endregion

	/// <summary>
	/// True if any stored packet has state 1 or 2; these are the same states that produce list
	/// rows.
	/// </summary>
	public static bool HaveRed
	{
		get
		{
			foreach (var item in states) 
			{
				if(item.Value.state == 1 || item.Value.state == 2)
				{
					return true;
				}
			}
			return false;
		}
	}
	/// <summary>
	/// Only raises flags; each listed window redraws its red-packet indicator on its own update.
	/// </summary>
	private static void SetRedTip()
	{		
		_up_red = true;
		UIBottom_new._up_hongbao = true;
		UITradeMembers._up_hongbao = true;
		UIMyTrade._up_hongbao = true;
	}
	private static bool _up_logs = false;
	private static bool _up_red = false;
	private static bool _up_list = false;
	private static bool _up_info = false;
	#region 列表
	/// <summary>
	/// Reuses row objects by position and clones obj_item only when there are more states than
	/// rows. For example, with 5 pooled rows and 3 states, rows 0 to 2 are filled and rows 3 and 4
	/// are hidden. Row order follows dictionary enumeration order.
	/// </summary>
	void UpdateList()
	{
		int count = 0;
		foreach (var item in states) 
		{
			if(count >= item_list.Count)
			{
				GameObject tmp_obj = UnityEngine.Object.Instantiate (obj_item);
				tmp_obj.transform.parent = parent;
				tmp_obj.transform.localScale = Vector3.one;
				tmp_obj.transform.localPosition = Vector3.zero;
				ItemHongBao tem_it = tmp_obj.GetComponent<ItemHongBao>();
				item_list.Add(tem_it);
			}
			item_list[count].gameObject.name = "item" + count;
			item_list[count].SetData(item.Value);
			count++;
		}
		count = states.Count;
		for (;count < item_list.Count; ) 
		{
			item_list[count].gameObject.SetActive(false);
			count++;
		}
		grid.Reposition ();
	}	
	#endregion

	void UpdateInfo()
	{
		hongbaoInfo.Show ();
	}

	/// <summary>
	/// Sends the claim request; the reply comes back through OnHongBaoInfo.
	/// </summary>
	public static void ClickHongBao(uint id)
	{
		MSGC2S_REDPACKET_GET msg = new MSGC2S_REDPACKET_GET ();
		msg.Index = id;
		UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_REDPACKET_GET> (msg);
	}

	/// <summary>
	/// Sends the packet's count, amount and greeting for the given index; id is 0 for a new packet.
	/// </summary>
	public static void SendHongBao(uint id, int num, int value, string str)
	{
		MSGC2S_REDPACKET_GETINFO msg = new MSGC2S_REDPACKET_GETINFO ();
		msg.Index = id;
		msg.nCount = num;
		msg.nMoney = value;
		msg.congratulations = str;
		UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_REDPACKET_GETINFO> (msg);
	}



	/// <summary>
	/// State 0 removes the packet; any other state inserts or replaces it.
	/// </summary>
	public static void OnHongBaoState(MSGS2C_REDPACKET_STATE msg)
	{
		if (msg.state == 0) {
			TryDel (msg.Index);	
		} else {
			TryUpdate(msg.Index, msg);
		}
	}
	/// <summary>
	/// Stores the result for UIHongBaoInfo and flags the window to open the panel on its next fixed
	/// step.
	/// </summary>
	public static void OnHongBaoInfo(MSGS2C_REDPACKET_RECEIVED msg)
	{
		UIHongBaoInfo.SetData (msg);
		_up_info = true;
	}
	public static void OnLogs(MSGS2C_REDPACKET_NOTICE msg)
	{
		logs.Add (msg);
		_up_logs = true;
	}
	#endregion

	#region sender
	/// <summary>
	/// Keeps the server-reported amount already spent; the flag makes the sender form recheck its
	/// limit.
	/// </summary>
	public static void OnLimitMoney(MSGS2C_REDPACKET_SENDCOUNT msg)
	{
		UIHongBaoSend.usedMoney = msg.nMoney;
		UIHongBaoSend._up_used = true;
	}
	#endregion
}

public class UIHongBaoInfo : MonoBehaviour
{
	/// <summary>
	/// Static so the window's message handlers can fill it before the panel is shown.
	/// </summary>
	static MSGS2C_REDPACKET_RECEIVED msg = null;
	static string Name;
	List<ItemHongBaoGet> item_list = new List<ItemHongBaoGet> ();
	bool bInit = false;
	UILabel labName;
	UISprite head;
	UILabel labNoGet;
	UILabel labGet;
	UILabel labInfo;
	GameObject obj_item;
	Transform parent;
	UIGrid grid;

	public static void SetData (string name)
	{
		Name = name;
	}
	public static void SetData (MSGS2C_REDPACKET_RECEIVED msg)
	{
		UIHongBaoInfo.msg = msg;
	}
	void Init()
	{
		if (bInit) {
			return;
		}
		bInit = true;

		head = transform.FindChild("base/head").GetComponent<UISprite>();
		labName = transform.FindChild("base/lab").GetComponent<UILabel>();
		labNoGet = transform.FindChild("labNoGet").GetComponent<UILabel>();
		labGet= transform.FindChild("labGet").GetComponent<UILabel>();
		labInfo= transform.FindChild("labInfo").GetComponent<UILabel>();
		obj_item = transform.FindChild ("item_get").gameObject;
		parent = transform.FindChild ("Panel/Grid");
		grid = parent.GetComponent<UIGrid> ();
	}
	/// <summary>
	/// With no stored result this returns without showing anything.
	/// </summary>
	public void Show()
	{
		if (msg == null) {
			return;
		}
		Init ();
		if (msg.receiveMoney > 0) {
			labGet.text = msg.receiveMoney.ToString ();
			labNoGet.gameObject.SetActive (false);
			labGet.gameObject.SetActive (true);
		} else {
			labNoGet.gameObject.SetActive (true);
			labGet.gameObject.SetActive (false);
		}
		head.spriteName = Helper.GetHeadIcon (msg.occ, msg.occstage);
		labName.text = Name;

		bool isover = false;
		int count = 0; //领过红包到数量
		if (msg.data != null) 
		{
			count = msg.data.Length;
			// The packet counts as finished once the number of claimants reaches the total count.
			isover = (count >= msg.nCount);
		}
		if (isover) 
		{
			labInfo.text = string.Format ( UnitySingleton<DataManager>.Instance.GetString (510671), msg.nCount, msg.nMoney);
			int maxmoney = 0;
			// Finds the largest share; ties keep the first one, and if every share is 0 none is
			// marked. For example, values 5, 8, 8 mark index 1.
			int best = -1;
			for (int i = 0; i < msg.data.Length; i++)
			{
				if( msg.data[i].value > maxmoney )
				{
					maxmoney = msg.data[i].value;
					best = i;
				}
			}
			if( best >= 0 && best < msg.data.Length )
			{
				msg.data[best].IsBest = true;
			}
		} 
		else
		{
			
			// The last argument is the number of shares left, e.g. 10 total with 4 claimed gives
			// 6.
			labInfo.text = string.Format ( UnitySingleton<DataManager>.Instance.GetString (510672), msg.nCount, msg.nMoney, msg.nCount-count);
		}
		gameObject.SetActive (true);
		_up_list = true;
	}
	public void _OnClick(string _name)
	{
		switch(_name)
		{
			case "btnClose":
			Hide();
			break;
		}
	}

	public void Hide()
	{
		// Clearing the result here makes Show and UpdateList do nothing until a new result
		// arrives.
		msg = null;
		gameObject.SetActive (false);
	}

	private static bool _up_list = false;
	void Update()
	{
		if (_up_list) 
		{
			_up_list = false;
			UpdateList ();
		}
	}
	/// <summary>
	/// Uses the same pooled-row scheme as the packet list, one row per claimant.
	/// </summary>
	void UpdateList()
	{
		if (msg == null) {
			return;
		}
		if (msg.data == null) {
			return;
		}
		int count = 0;
		foreach (var item in msg.data) 
		{
			if(count >= item_list.Count)
			{
				GameObject tmp_obj = UnityEngine.Object.Instantiate (obj_item);
				tmp_obj.transform.parent = parent;
				tmp_obj.transform.localScale = Vector3.one;
				tmp_obj.transform.localPosition = Vector3.zero;
				ItemHongBaoGet tem_it = tmp_obj.GetComponent<ItemHongBaoGet>();
				item_list.Add(tem_it);
			}
			item_list[count].gameObject.name = "in" + count;
			item_list[count].SetData(item);
			count++;
		}
		count = msg.data.Length;
		for (; count < item_list.Count; ) 
		{
			item_list[count].gameObject.SetActive(false);
			count++;
		}
		grid.Reposition ();
	}
}
