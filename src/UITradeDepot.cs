/*
 * Runs the depot window: a 20-slot paged goods grid, a log label, and a batch-clean mode that
 * marks goods for deletion. Goods, logs and marks live in static collections. The static server
 * handlers SetData (full list) and SetDataUpdate (one add or remove plus a log) only change that
 * data and raise up_data_info, so they work while the window is closed; Update redraws on the next
 * frame. After SetData, goodsList starts with a synthetic entry from AddTheFirst, which AskDH
 * turns into a currency purchase and which marking skips. In batch mode, clicks and filters fill
 * checks, and AskClean sends its keys as the delete request.
 */
using System.Text;
using System;
using System.Collections.Generic;
using UnityEngine;
public class UITradeDepot : MonoBehaviour
{
	private const int TheFirstIndex = 100074;
	/// <summary>
	/// Base index of the synthetic first entry; AskDH and OnItemClick compare against it to treat
	/// that entry specially.
	/// </summary>
	private const uint TheFirstBaseIndex = 0xfffffffeu;
	
	private const int MAX_PAGE = 5;
	private const int OnePageNum=20;
	/// <summary>
	/// Static, so the current page survives closing and reopening the window.
	/// </summary>
	static int curPage = 1;
	/// <summary>
	/// Recomputed as goodsList.Count / OnePageNum + 1, e.g. 45 goods give 3 pages.
	/// </summary>
	private static int curMaxPage = 5;
	
	private UITradeDepotGoods uiTDgoods;
	private UILabel labLog;
	private UILabel labJF;
	Item_Good[] items = new Item_Good[OnePageNum];
	UISprite[] uiChecks = new UISprite[OnePageNum];
	/// <summary>
	/// Keys are the baseindex values of the marked goods; each value is written as 0 and only the
	/// keys are read.
	/// </summary>
	static Dictionary<uint, byte> checks = new Dictionary<uint, byte>();
	static List<TDepotLog> logs = new List<TDepotLog>();
	static List<TDepotGoodsInfo> goodsList = new List<TDepotGoodsInfo>();

	GameObject objNormal;
	GameObject objBatchClean;
	GameObject objQuality;
	UILabel labQuality;
	GameObject objStage;
	UILabel labStage;
	GameObject objStar;
	UILabel labStar;

	private int uistate = 0; // 0 普通界面；1 批量清理时界面
	private bool bINIT = false;

	int choose_quality;
	int choose_stage;
	int choose_star;

	#region 普通界面
	public void Show()
	{
		Init();
		gameObject.SetActive(true);

		SetState(0);
		AskData();
	}
	public void Hide()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// One-time lookup of child objects: slot i binds to Item_De_{i+1} and to check sprite
	/// Item_{i+1}, and every check sprite starts hidden.
	/// </summary>
	public void Init()
	{
		if (bINIT)
			return;

		bINIT = true;

		for (int i = 0; i < OnePageNum; i++)
		{
			items[i] = transform.FindChild("Items/Item_De_" + (i + 1).ToString()).GetComponent<Item_Good>();
			items[i].Init(GoodsPosType.UITradeExchang);
			items[i].InitEvent(OnChangePage, OnItemClick);
			items[i].ShowEmpty();

			uiChecks[i] = transform.Find("Obj1/Items/Item_" + (i + 1)).GetComponent<UISprite>();
			uiChecks[i].enabled = false;
		}
		uiTDgoods = transform.FindChild("UIDonate").GetComponent<UITradeDepotGoods>();
		labLog = transform.FindChild("PanelLog/Label_Log").GetComponent<UILabel>();
		labJF = transform.FindChild("Obj0/LabCurScore").GetComponent<UILabel>();
		objNormal = transform.FindChild("Obj0").gameObject;
		objBatchClean = transform.FindChild("Obj1").gameObject;
		objQuality = objBatchClean.transform.FindChild("ObjOperaQ").gameObject;
		objStage = objBatchClean.transform.FindChild("ObjStage").gameObject;
		objStar = objBatchClean.transform.FindChild("ObjStar").gameObject;
		labQuality = objBatchClean.transform.FindChild("CQuality/lab").GetComponent<UILabel>();
		labStage = objBatchClean.transform.FindChild("CStage/lab").GetComponent<UILabel>();
		labStar = objBatchClean.transform.FindChild("CStar/lab").GetComponent<UILabel>();
		// The stage dropdown has children named -1 through 12, and each label gets its text from
		// GetStageString.
		for (int i = -1; i < 13; i++)
		{
			objStage.transform.FindChild("Panel/" + i + "/_Lab").GetComponent<UILabel>().text = GetStageString(i);
		}
	}
	/// <summary>
	/// Maps the quality filter to label text; -1 is the reset value that SetState applies.
	/// </summary>
	string GetStageQuality(int quaity)
	{
		string sResult = string.Empty;
		int iD = 0;
		switch (quaity)
		{
			case -1:
				iD = 501513;
				break;
			case 4:
				iD = 501520;
				break;
			case 5:
				iD = 501510;
				break;
			case 6:
				iD = 501511;
				break;
		}
		sResult = DataManager.Instance.GetString(iD);
		return sResult;
	}

	/// <summary>
	/// -1 and 0 give fixed texts, 1 fills one format string and other values fill another, e.g. 5
	/// gives text 501500 formatted with 5.
	/// </summary>
	string GetStageString(int stage)
	{
		string sResult = string.Empty;
		switch (stage)
		{
			case -1:
				{
					sResult = DataManager.Instance.GetString(501513);
					break;
				}
			case 0:
				{
					sResult = DataManager.Instance.GetString(501512);
					break;
				}
			case 1:
				{
					sResult = string.Format(DataManager.Instance.GetString(101422), stage);
					break;
				}
			default:
				{
					sResult = string.Format(DataManager.Instance.GetString(501500), stage);
					break;
				}
		}
		return sResult;
	}

	string GetStarString(int star)
	{
		string sResult = string.Empty;
		switch (star)
		{
			case -1:
				{
					sResult = DataManager.Instance.GetString(501513);
					break;
				}
			case 1:
				{
					sResult = DataManager.Instance.GetString(530069);
					break;
				}
			case 2:
				{
					sResult = DataManager.Instance.GetString(530070);
					break;
				}
			default:
				{
					sResult = DataManager.Instance.GetString(530071);
					break;
				}
		}
		return sResult;
	}



	/// <summary>
	/// Only sends the list request; nothing here waits for or reads a reply.
	/// </summary>
	static void AskData()
	{
		NetManager.Instance.SendMsg<MSGC2S_FAMILY_QUESTDEPOTLIST>();
	}

	/// <summary>
	/// When nType is 0 and data is present, a new entry decoded from data is appended; in every
	/// other case the first entry with a matching baseindex is removed, or nothing if none matches.
	/// A log entry is added in both cases.
	/// </summary>
	public static void SetDataUpdate(CmdInfo cmd)
	{
		MSGS2C_FAMILY_UPDATEDEPOTGOODS msg = MySerializer.Deserialize<MSGS2C_FAMILY_UPDATEDEPOTGOODS>(cmd.body);
		if (msg != null)
		{
			if (msg.nType == 0 && msg.data != null)
			{
				BinarySerializer bs = new BinarySerializer(msg.data);

				TDepotGoodsInfo info = new TDepotGoodsInfo();
				info.baseindex = msg.baseindex;
				info.goodsindex = msg.goodsindex;
				info.good = new Goods();
				info.good.SetBaseInfo(bs);
				goodsList.Add(info);
				bs = null;
			}
			else
			{
				for (int i = 0; i < goodsList.Count; i++)
				{
					if (goodsList[i].baseindex == msg.baseindex)
					{
						goodsList.RemoveAt(i);
						break;
					}
				}
			}

			TDepotLog log = new TDepotLog();
			log.type = msg.nLogType;
			log.time = msg.flog_time;
			log.goodsindex = msg.goodsindex;
			log.userName = msg.strUserName;
			logs.Add(log);
		}
		// Runs even when the message fails to deserialize; it also raises the donate window's flag
		// so that list reloads too.
		curMaxPage = goodsList.Count / OnePageNum + 1;
		up_data_info = true;
		UITradeDepotGoods.up_data_info = true;
	}

	static void AddTheFirst()
	{
		TDepotGoodsInfo info = new TDepotGoodsInfo();
		info.baseindex = TheFirstBaseIndex;
		info.goodsindex = TheFirstIndex;
		info.good = new Goods();
		info.good.SetMyBaseGoods(TheFirstBaseIndex, TheFirstIndex);
		goodsList.Add(info);
	}
	/// <summary>
	/// Clears both lists and re-adds the synthetic entry before parsing, which keeps it at index 0;
	/// DoChoose relies on that when it starts at 1.
	/// </summary>
	public static void SetData(CmdInfo cmd)
	{
		goodsList.Clear();
		AddTheFirst();
		logs.Clear();
		MSGS2C_FAMILY_SENDDEPOTLIST msg = MySerializer.Deserialize<MSGS2C_FAMILY_SENDDEPOTLIST>(cmd.body);
		if (msg != null && msg.data != null)
		{
			BinarySerializer bs = new BinarySerializer(msg.data);
			// Stream layout: a goods count, then for each good its baseindex, goodsindex, one more
			// uint and its base info; then a log count, then each log's type, time, goodsindex and
			// user name. Reads must follow exactly this order.
			int iCount = bs.ReadInt();

			uint baseID = 0;
			for (int i = 0; i < iCount; i++)
			{
				TDepotGoodsInfo info = new TDepotGoodsInfo();
				info.baseindex = bs.ReadUInt();
				info.goodsindex = bs.ReadUInt();
				// Read so the stream stays aligned; the value is not stored.
				baseID = bs.ReadUInt();
				info.good = new Goods();
				info.good.SetBaseInfo(bs);
				goodsList.Add(info);
			}

			iCount = bs.ReadInt();
			for (int i = 0; i < iCount; i++)
			{
				TDepotLog log = new TDepotLog();
				log.type = bs.ReadInt();
				log.time = bs.ReadUInt();
				log.goodsindex = bs.ReadUInt();
				log.userName = bs.ReadString();
				logs.Add(log);
			}
			bs = null;
		}
		curMaxPage = goodsList.Count / OnePageNum + 1;
		up_data_info = true;
	}

	/// <summary>
	/// Lets outside code request a refresh of the currency label alone.
	/// </summary>
	public static bool up_value = false;
	static bool up_checked_info = false;
	static bool up_data_info = false;
	/// <summary>
	/// Each flag is consumed once per frame. A full redraw also clears up_checked_info because
	/// ShowGoods has already drawn the checks.
	/// </summary>
	void Update()
	{
		if (up_data_info)
		{
			UpdateShow();
			up_data_info = false;
			up_checked_info = false;
		}
		// The check-mark refresh runs only in batch mode; in normal mode the flag stays raised.
		if (up_checked_info && uistate == 1)
		{
			ShowGoods();
			up_checked_info = false;
		}
		if (up_value)
		{
			labJF.text = GameCurrency.GetCurrency(EMoneyList.EML_FAMILYDEPOT).ToString();
			up_value = false;
		}
	}
	/// <summary>
	/// Entering batch mode resets all three filters to -1, empties checks and asks for a check
	/// redraw; returning to state 0 only swaps the panels.
	/// </summary>
	void SetState(int state)
	{
		uistate = state;
		if (uistate == 0)
		{
			objNormal.SetActive(true);
			objBatchClean.SetActive(false);
		}
		else
		{
			choose_quality = -1;
			choose_stage = -1;
			choose_star = -1;
			objNormal.SetActive(false);
			objBatchClean.SetActive(true);
			checks.Clear();
			up_checked_info = true;
			labQuality.text = GetStageQuality(choose_quality);
			labStage.text = GetStageString(choose_stage);
			labStar.text = GetStarString(choose_star);
		}
	}

	void UpdateShow()
	{
		ShowGoods();
		ShowLog();
	}
	uint tempID = 0;
	/// <summary>
	/// Slot i shows goodsList[20 * (curPage - 1) + i], e.g. page 2, slot 3 shows index 23. The
	/// slot's add_data holds the baseindex, or 0 when empty, so clicks can identify the entry.
	/// </summary>
	void ShowGoods()
	{
		for (int i = 0; i < OnePageNum; i++)
		{
			int index = OnePageNum * (curPage - 1) + i;
			if (index >= 0 && index < goodsList.Count)
			{
				items[i].SetData(goodsList[index].good, 1);
				tempID = goodsList[index].baseindex;
				items[i].add_data = tempID;
			}
			else
			{
				items[i].ShowEmpty();
				tempID = 0;
				items[i].add_data = 0;
			}
			if (uistate == 1)
			{
				uiChecks[i].enabled = checks.ContainsKey(tempID);
			}
		}
		labJF.text = GameCurrency.GetCurrency(EMoneyList.EML_FAMILYDEPOT).ToString();
	}
	/// <summary>
	/// Builds one formatted line per log entry in list order: time, user, type text and goods name,
	/// filled into a format string from the text table.
	/// </summary>
	void ShowLog()
	{
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < logs.Count; i++)
		{
			sb.Append(string.Format(DataManager.Instance.GetString(510605), logs[i].strTime, logs[i].userName, logs[i].strType, GoodsManager.Instance.GetGoodsName(logs[i].goodsindex)));
		}
		labLog.text = sb.ToString();
		sb = null;
	}
	/// <summary>
	/// Stops at both curMaxPage and MAX_PAGE, so 130 goods give 7 pages by count but only pages 1
	/// to 5 can be reached.
	/// </summary>
	void PageDown()
	{
		if (curPage == curMaxPage || curPage >= MAX_PAGE)
			return;
		curPage++;
		ShowGoods();
	}

	void PageUp()
	{
		if (curPage == 1)
			return;
		curPage--;
		ShowGoods();
	}
	/// <summary>
	/// In normal mode a click shows the goods details; in batch mode it toggles the slot's
	/// baseindex in checks, and the synthetic entry can never be marked.
	/// </summary>
	void OnItemClick(Item_Good item)
	{
		if (item == null)
			return;
		if (uistate == 0)
		{
			item.ShowNGoods();
		}
		else
		{
			uint baseID = 0;
			if (item.add_data != null)
				baseID = (uint)item.add_data;
			if (baseID == TheFirstBaseIndex)
				return;
			if (checks.ContainsKey(baseID))
			{
				checks.Remove(baseID);
			}
			else
			{
				checks[baseID] = 0;
			}
			up_checked_info = true;
		}
	}

	void OnChangePage(bool bPageUp)
	{
		if (bPageUp)
		{
			PageUp();
		}
		else
		{
			PageDown();
		}
	}

	/// <summary>
	/// _name is the clicked widget's name. Batch mode opens only when GetMianTradeJob() is at least
	/// 2; otherwise a tip is shown.
	/// </summary>
	public void _OnClick(string _name)
	{
		switch (_name)
		{
			case "Btn_JX":
				uiTDgoods.Show();
				break;
			case "BtnClose":
				Hide();
				break;
			case "Btn_BatchClean":
				{
					if (UnitySingleton<TradeManager>.Instance.GetMianTradeJob() < 2)
						UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(501644));
					else
						SetState(1);
					break;
				}
			case "Btn_DestroyE":
				AskClean();
				break;
			case "Btn_EndClean":
				SetState(0);
				break;
			case "CQuality":
				objQuality.SetActive(!objQuality.activeSelf);
				break;
			case "CStage":
				objStage.SetActive(!objStage.activeSelf);
				break;
			case "CStar":
				objStar.SetActive(!objStar.activeSelf);
				break;
			case "ccc":
				objQuality.SetActive(false);
				objStage.SetActive(false);
				objStar.SetActive(false);
				break;
		}
	}
	/// <summary>
	/// Set by ClickQ, ClickS or ClickStar when -1 is chosen; DoChoose consumes it.
	/// </summary>
	bool bClear = false;
	/// <summary>
	/// Dropdown buttons are named with numbers; a name that does not parse only closes the
	/// dropdown.
	/// </summary>
	public void _OnClickQ(string _name)
	{
		int quality = -1;
		if (int.TryParse(_name, out quality))
		{
			ClickQ(quality);
		}
		objQuality.SetActive(false);
	}
	public void _OnClickS(string _name)
	{
		int quality = -1;
		if (int.TryParse(_name, out quality))
		{
			ClickS(quality);
		}
		objStage.SetActive(false);
	}
	public void _OnClickStar(string _name)
	{
		int quality = -1;
		if (int.TryParse(_name, out quality))
		{
			ClickStar(quality);
		}
		objStar.SetActive(false);
	}
	void ClickQ(int quality)
	{
		bClear = quality == -1;
		choose_quality = quality;
		labQuality.text = GetStageQuality(choose_quality);
		DoChoose();
	}
	void ClickS(int stage)
	{
		bClear = stage == -1;
		choose_stage = stage;
		labStage.text = GetStageString(choose_stage);
		DoChoose();
	}
	void ClickStar(int star)
	{
		bClear = star == -1;
		choose_star = star;
		labStar.text = GetStarString(choose_star);
		DoChoose();
	}
	/// <summary>
	/// Rebuilds checks from scratch. Choosing -1 in any dropdown clears all marks but keeps the
	/// other filter values. Otherwise stage and quality act as upper bounds, star must match
	/// exactly, and a value of 0 or less disables that filter. E.g. stage 3, quality -1, star 2
	/// marks goods with StepLv ≤ 3 and StarLv == 2. Index 0 is skipped because it holds the
	/// synthetic entry.
	/// </summary>
	void DoChoose()
	{
		checks.Clear();
		if (bClear)
		{
			bClear = false;
			up_checked_info = true;
			return;
		}
		GoodsData gdata = null;
		for (int i = 1; i < goodsList.Count; i++)
		{
			gdata = GoodsManager.Instance.GetGoods(goodsList[i].good.GoodIndex);
			if (gdata.StepLv <= choose_stage || choose_stage <= 0)
			{
				if (gdata.Quality <= choose_quality || choose_quality <= 0)
				{
					if (gdata.StarLv == choose_star || choose_star <= 0)
					{
						checks[goodsList[i].baseindex] = 0;
					}
				}
			}
		}
		up_checked_info = true;
	}

	/// <summary>
	/// Sends every marked baseindex in one message and leaves checks as it is; an empty set shows a
	/// tip and sends nothing.
	/// </summary>
	public static void AskClean()
	{
		if (checks.Count > 0)
		{
			MSGC2S_FAMILY_DELETEDEPOTLIST msg = new MSGC2S_FAMILY_DELETEDEPOTLIST();
			msg.num = checks.Count;
			msg.goodsIndex = new uint[checks.Count];
			int i = 0;
			foreach (uint index in checks.Keys)
			{
				msg.goodsIndex[i++] = index;
			}
			NetManager.Instance.SendMsg<MSGC2S_FAMILY_DELETEDEPOTLIST>(msg);
		}
		else
		{
			UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(510607));
		}
	}
	public static void AskJX(uint goodID)
	{
		MSGC2S_FAMILY_DONATEDEPOTGOODS msg = new MSGC2S_FAMILY_DONATEDEPOTGOODS();
		msg.goodsid = goodID;
		NetManager.Instance.SendMsg<MSGC2S_FAMILY_DONATEDEPOTGOODS>(msg);
	}
	/// <summary>
	/// For the synthetic entry, first checks that the depot currency is at least 2000, then opens a
	/// batch-buy dialog whose callback sends the exchange. Any other entry is exchanged directly,
	/// one item, with type 1.
	/// </summary>
	public static void AskDH(uint baseindex)
	{
		if (baseindex == TheFirstBaseIndex)
		{
			long iv = 2000;
			if (iv > GameCurrency.GetCurrency(EMoneyList.EML_FAMILYDEPOT))
			{
				UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(97863));
			}
			else
			{
				UIManager.Instance.ShowBatchGoodBuy(TheFirstIndex, (int)iv, 4, OnBuyFamilyKL);
			}
		}
		else
		{
			MSGC2S_FAMILY_EXCHANGEDEPOTGOODS msg = new MSGC2S_FAMILY_EXCHANGEDEPOTGOODS();
			msg.baseindex = baseindex;
			msg.nType = 1;
			msg.num = 1;
			NetManager.Instance.SendMsg<MSGC2S_FAMILY_EXCHANGEDEPOTGOODS>(msg);
		}
	}
	/// <summary>
	/// Sends type 0 with baseindex 0 and the count chosen in the dialog.
	/// </summary>
	private static void OnBuyFamilyKL(int disposeType, uint GoodID, int GoodIndex, int disposNum)
	{
		MSGC2S_FAMILY_EXCHANGEDEPOTGOODS msg = new MSGC2S_FAMILY_EXCHANGEDEPOTGOODS();
		msg.baseindex = 0;
		msg.nType = 0;
		msg.num = disposNum;
		NetManager.Instance.SendMsg<MSGC2S_FAMILY_EXCHANGEDEPOTGOODS>(msg);
	}
	#endregion
}
/// <summary>
/// Describes one depot log line. strType maps types 0 to 2 to text and shows any other type as its
/// number.
/// </summary>
public class TDepotLog
{
	public int type;
	public uint time;
	public uint goodsindex;
	public string userName;
	public TDepotLog() { }
	/// <summary>
	/// 类型 
	/// </summary>
	public string strType
	{
		get
		{
			if (type == 0)
			{
				return DataManager.Instance.GetString(510602);
			}
			else if (type == 1)
			{
				return DataManager.Instance.GetString(510603);
			}
			else if (type == 2)
			{
				return DataManager.Instance.GetString(510604);
			}
			return type.ToString();
		}
	}
	/// <summary>
	///  时间
	/// </summary>
	public string strTime
	{
		get
		{
			// time is taken as seconds: it is multiplied by 10,000,000 ticks and added to a fixed
			// tick offset, so time 60 lands one minute after that offset. The format string comes
			// from the text table.
			DateTime st = new DateTime(621355968000000000 + time * 10000000L);
			return st.ToString(DataManager.Instance.GetString(510606));
		}
	}
}
/// <summary>
/// baseindex identifies the entry for removal, marking and exchange.
/// </summary>
public class TDepotGoodsInfo
{
	public uint baseindex;
	public uint goodsindex;
	public Goods good;
	public TDepotGoodsInfo() { }
}
