/*
 * Shows a ranking window and a panel of rank titles. Show requests a list for openType from the
 * server. When the static info holds a reply and bRefresh is set, FixedUpdate calls UpdateData,
 * which copies the rows into dataList and makes the wrap content recycle seven Item_Rank rows
 * through OnInitializeItem. Clicking a row calls CheckPlayer, which stores the selected role in
 * the static checkRoleID; Item_Rank.SetData uses it to redraw the check mark, and _OnClick's
 * action buttons act on that role. UIRankTitle lists configured titles with five recycled rows,
 * and its static RedTip and RewardTip flags drive the claim button and the window's red dot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One recycled row of the rank list. Init caches its child widgets once, and SetData refills them.
/// The public role fields are copied from the row data so UIRank.CheckPlayer can read them after a
/// click.
/// </summary>
public class Item_Rank : MonoBehaviour
{
	private bool bInit;

	private UILabel labRank;

	private UILabel labName;

	private UILabel labOcc;

	private UILabel labValue;

	private UISprite sprRank;

	private UISprite iconLv;

	public uint roleid;

	public string _name;

	public uint level;

	public uint junxianid;

	public int rank;

	/// <summary>
	/// Runs at most once; SetData calls it first, so a row can be filled before anything else
	/// touches it.
	/// </summary>
	private void Init()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.sprRank = base.transform.FindChild("Icon_Rank").GetComponent<UISprite>();
		this.labRank = base.transform.FindChild("Lab_Rank").GetComponent<UILabel>();
		this.labName = base.transform.FindChild("Lab_Name").GetComponent<UILabel>();
		this.labOcc = base.transform.FindChild("Lab_Occ").GetComponent<UILabel>();
		this.labValue = base.transform.FindChild("Lab_Value").GetComponent<UILabel>();
		this.iconLv = base.transform.FindChild("Icon").GetComponent<UISprite>();
	}

	public uint GetRoleID()
	{
		return this.roleid;
	}

	public void Hide()
	{
		// A hidden row reports rank 0, so OnInitializeItem won't switch off a top-three background
		// the next time this row is reused.
		this.rank = 0;
		base.gameObject.SetActive(false);
	}

	public void SetData(UserRankList info, ERANKLIST type)
	{
		this.Init();
		base.gameObject.SetActive(true);
		this.roleid = info.roleid;
		this._name = info.szRoleName;
		this.level = info.nLevel;
		this.junxianid = info.knight;
		// The check mark is set from the static selection rather than kept per row, so it follows
		// the selected role while rows are recycled during scrolling.
		base.transform.FindChild("check").gameObject.SetActive((this.roleid == UIRank.checkRoleID));
		// The number label is cleared first because ranks 1 to 3 show a sprite instead; rank 5,
		// for example, gets an empty sprite and the text "5".
		this.labRank.text = string.Empty;
		this.rank = info.nRank;
		switch (this.rank)
		{
		case 1:
			this.sprRank.spriteName = "fst_font";
			break;
		case 2:
			this.sprRank.spriteName = "snd_font";
			break;
		case 3:
			this.sprRank.spriteName = "tth_font";
			break;
		default:
			this.sprRank.spriteName = string.Empty;
			this.labRank.text = info.nRank.ToString();
			break;
		}
		if (info.knight > 0u)
		{
			// A nonzero knight id adds the looked-up name after the role name, with a middle dot
			// between them.
			this.labName.text = info.szRoleName + "·" + UnitySingleton<DataManager>.Instance.GetKnightName((int)info.knight);
		}
		else
		{
			this.labName.text = info.szRoleName;
		}
		this.labOcc.text = Occupation.GetOccName(info.occ, info.occstage);
		string valueText = string.Empty;
		// Rows are reused across list types, so the value label position and the icon are reset
		// here; the level branch may set them again.
		this.labValue.transform.localPosition = Vector3.zero;
		this.iconLv.spriteName = string.Empty;
		if (type == ERANKLIST.RANK_USER_LEVEL)
		{
			string levelIconName = string.Empty;
			// SupremeLvNumIcon returns the number to display and outputs the sprite name for the
			// icon.
			valueText = Helper.SupremeLvNumIcon((int)info.nLevel, out levelIconName).ToString();
			this.iconLv.spriteName = levelIconName;
		}
		else if (type == ERANKLIST.RANK_USER_RIDE)
		{
			RideLevelInfo rideLevelInfo = UnitySingleton<DataManager>.Instance.GetRideLevelInfo(info.dwValue);
			// With no ride info for dwValue, the method returns before labValue is written, so the
			// value label is left as it was.
			if (rideLevelInfo == null)
			{
				return;
			}
			valueText = string.Format(UnitySingleton<DataManager>.Instance.GetString(510617), rideLevelInfo.Rank, rideLevelInfo.SLevel);
		}
		else
		{
			valueText = info.dwValue.ToString();
		}
		if (type == ERANKLIST.RANK_USER_THOUSANDTOWER)
		{
			// Casts let the uint value be compared with the tower count. When the value equals the
			// number of configured floors, a fixed string replaces the number.
			if (UnitySingleton<DataManager>.Instance.thousandConfig.towerInfo.Count == (long)((ulong)info.dwValue))
			{
				valueText = UnitySingleton<DataManager>.Instance.GetString(510631);
			}
			// dwValue2 is divided by 1000 with integer division (95500 gives 95) before
			// formatting, and the result is appended in green.
			valueText = valueText + " " + MyColor.GetColor(Helper.TimeToStringNew((int)(info.dwValue2 / 1000u)), EMyColor.Green);
		}
		if (type == ERANKLIST.RANK_USER_PVP)
		{
			valueText = info.dwValue.ToString();
			// The PVP list always shows the raw score, and when a dan entry exists for that score,
			// its description replaces the occupation text.
			KfScoreDan kfScoreDanInfo = UnitySingleton<DataManager>.Instance.GetKfScoreDanInfo((int)info.dwValue);
			if (kfScoreDanInfo != null)
			{
				this.labOcc.text = UnitySingleton<DataManager>.Instance.GetString(kfScoreDanInfo.Desc);
			}
		}
		if (type == ERANKLIST.RANK_USER_CHARM_VALUE)
		{
			valueText = info.dwValue3.ToString();
		}
		this.labValue.text = valueText;
		// Runs after the text is set, because printedSize depends on it. With printedSize.x = 40,
		// the icon goes to x = -32.5 and the label to x = 32.5, so the pair sits centred side by
		// side.
		if (type == ERANKLIST.RANK_USER_LEVEL && info.nLevel > 370u)
		{
			this.iconLv.transform.localPosition = new Vector3(-this.labValue.printedSize.x / 2f - 12.5f, 0f, 0f);
			this.labValue.transform.localPosition = new Vector3(this.labValue.printedSize.x / 2f + 12.5f, 0f, 0f);
		}
	}

	public void Checked(bool bchecked)
	{
		base.transform.FindChild("check").gameObject.SetActive(bchecked);
	}
}

/// <summary>
/// A row of the title panel showing a title, its rank list and the player who holds it.
/// </summary>
public class Item_RankTitle : MonoBehaviour
{
	private bool bInit;

	private UILabel labName;

	private UILabel labPlayer;

	private UILabel labTitle;

	private void Init()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.labName = base.transform.FindChild("Lab_Name").GetComponent<UILabel>();
		this.labPlayer = base.transform.FindChild("Lab_Player").GetComponent<UILabel>();
		this.labTitle = base.transform.FindChild("Lab_Title").GetComponent<UILabel>();
	}

	public void SetData(RankTitleInfo info)
	{
		this.Init();
		this.labName.text = UnitySingleton<DataManager>.Instance.GetString(info.stringID);
		RoleTitleInfo roleTitleByID = UnitySingleton<DataManager>.Instance.GetRoleTitleByID(info.titleid);
		// A missing title entry falls back to string index 0.
		int num = (roleTitleByID == null) ? 0 : roleTitleByID.NameIndex;
		this.labTitle.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(150824), UnitySingleton<DataManager>.Instance.GetString(num));
		RankTitleServerInfo rankTitle = UnitySingleton<DataManager>.Instance.GetRankTitle(info.ranktype);
		// With no server holder, a placeholder is shown in red. Otherwise the holder's name is
		// white, or yellow when the holder is the main player.
		if (rankTitle == null)
		{
			this.labPlayer.text = UnitySingleton<DataManager>.Instance.GetString(190967);
			this.labPlayer.color = Color.red;
		}
		else
		{
			this.labPlayer.text = rankTitle.rolename;
			this.labPlayer.color = ((rankTitle.roleid != UnitySingleton<PlayerManager>.Instance.MainPlayerID) ? Color.white : Color.yellow);
		}
		// Activated last, because UIRankTitle.OnInitializeItem deactivates rows that run past the
		// data.
		base.gameObject.SetActive(true);
	}
}

public class UIRank : UIWindow
{
	private bool bInit;

	/// <summary>
	/// The list type requested on the next Show; SetGoWayInfo can set it beforehand.
	/// </summary>
	public static ERANKLIST openType = ERANKLIST.RANK_USER_LEVEL;

	private UILabel labSpecial;

	private UILabel labDesc;

	private UILabel labMyRank;

	private GameObject functionBtn;

	private UIScrollView panel;

	private UIMyWrapContent uiWrap;

	private UIRankTitle uiTitle;

	private GameObject titleRedTip;

	private UILabel labTitleTime;

	private string checkRoleName;

	/// <summary>
	/// The role selected by CheckPlayer. InitData resets it to 0 so that no row shows a check mark.
	/// </summary>
	public static uint checkRoleID;

	/// <summary>
	/// The type of the list currently shown. It is taken from the reply in UpdateData, not from the
	/// request.
	/// </summary>
	public static ERANKLIST curType;

	public static bool bRefresh;

	public static RelationUserListCmd info;

	private Item_Rank[] itemRank = new Item_Rank[7];

	private List<UserRankList> dataList = new List<UserRankList>();

	private uint level;

	private uint junxianid;

	public static bool bRefreshRedTip;

	private Transform bg1;

	private Transform bg2;

	private Transform bg3;

	private UIGrid btnList_Grid;

	private GameObject btn_KFZC;

	private GameObject btn_CharmValue;

	private bool bMine;

	/// <summary>
	/// Seconds left in the countdown to the configured rank hour; updatetime paces the countdown in
	/// one-second steps.
	/// </summary>
	private float titleTime;

	private float updatetime;

	private void Init()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.labSpecial = base.transform.FindChild("Frame/Lab_Special").GetComponent<UILabel>();
		this.labDesc = base.transform.FindChild("Frame/Lab_Desc").GetComponent<UILabel>();
		this.labMyRank = base.transform.FindChild("Frame/Lab_MyRank").GetComponent<UILabel>();
		this.functionBtn = base.transform.FindChild("FunctionBtn").gameObject;
		this.titleRedTip = base.transform.FindChild("ObjTitle/Btn_Title/RedTip").gameObject;
		this.bg1 = base.transform.FindChild("rank_bg/bg1");
		this.bg2 = base.transform.FindChild("rank_bg/bg2");
		this.bg3 = base.transform.FindChild("rank_bg/bg3");
		this.labTitleTime = base.transform.FindChild("ObjTitle/LabTime").GetComponent<UILabel>();
		this.panel = base.transform.FindChild("Panel").GetComponent<UIScrollView>();
		this.uiWrap = base.transform.FindChild("Panel/Wrap").GetComponent<UIMyWrapContent>();
		// Rows are named Item_Player0 to Item_Player6, and OnInitializeItem parses that suffix
		// back into an index of this array.
		for (int i = 0; i < 7; i++)
		{
			this.itemRank[i] = base.transform.FindChild("Panel/Wrap/Item_Player" + i).GetComponent<Item_Rank>();
		}
		this.uiTitle = base.transform.FindChild("UITitle").GetComponent<UIRankTitle>();
		this.uiWrap.onInitializeItem = new UIWrapContent.OnInitializeItem(this.OnInitializeItem);
		this.btnList_Grid = base.transform.FindChild("BtnList").GetComponent<UIGrid>();
		this.btn_KFZC = base.transform.FindChild("BtnList/LBtn_6").gameObject;
		this.btn_KFZC.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse(86, false));
		base.transform.FindChild("BtnList/LBtn_11").gameObject.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse(1028, false));
		this.btn_CharmValue = base.transform.FindChild("Btn_CharmValue").gameObject;
		// Some tab buttons may have just been hidden, so the grid is told to lay itself out again.
		this.btnList_Grid.repositionNow = true;
	}

	public override void Show()
	{
		// Init must come first because every later step uses the cached objects. InitData clears
		// the old selection before the new request goes out.
		this.Init();
		this.titleRedTip.SetActive(UIRankTitle.RedTip);
		this.InitData();
		this.SendMsg((int)UIRank.openType);
		this.SetTitleTime();
		base.Show();
	}

	private void InitData()
	{
		this.functionBtn.SetActive(false);
		this.btn_CharmValue.SetActive(false);
		UIRank.checkRoleID = 0u;
	}

	/// <summary>
	/// Clears the check mark on all seven rows, marks the clicked one, and places the charm button.
	/// </summary>
	public void CheckPlayer(Item_Rank item)
	{
		for (int i = 0; i < 7; i++)
		{
			this.itemRank[i].Checked(false);
		}
		item.Checked(true);
		this.bMine = (UnitySingleton<PlayerManager>.Instance.MainPlayerID == item.roleid);
        this.btn_CharmValue.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse(1028, false));//魅力值功能开启
        this.btn_CharmValue.transform.localPosition = new Vector3(560f, -4f, 0f);
		if (UnitySingleton<PlayerManager>.Instance.MainPlayerID == item.roleid || UIRank.curType == ERANKLIST.RANK_FAMILY_POWER)//点击自己或者行会排行榜
		{
			this.functionBtn.SetActive(false);
			// When functionBtn is hidden, the charm button moves from y -4 up to y 206, and the
			// method returns before the selection fields change.
			this.btn_CharmValue.transform.localPosition = new Vector3(560f, 206f, 0f);
			return;
		}
		// These fields are what the action buttons in _OnClick act on.
		UIRank.checkRoleID = item.roleid;
		this.checkRoleName = item._name;
		this.level = item.level;
		this.junxianid = item.junxianid;
		this.functionBtn.SetActive(true);
	}

	private void CheckBtn(int type)
	{
		// Tab objects are named LBtn_ plus the numeric list type, so the button names must match
		// the ERANKLIST values.
		base.transform.FindChild("BtnList/LBtn_" + type).GetComponent<UIToggle>().value = true;
	}

	/// <summary>
	/// UpdateData sets minIndex to 1 - num, so realIndex counts down from 0 and its absolute value
	/// is the list position; realIndex -4 reads dataList[4].
	/// </summary>
	private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{
		if (go.name.StartsWith("Item_Player"))
		{
			int num = 0;
			int.TryParse(go.name.Replace("Item_Player", string.Empty), out num);
			int index = Mathf.Abs(realIndex);
			int rank = this.itemRank[num].rank;
			// A top-three background is parented to the row that showed it, so it is switched off
			// before the row is reused for another rank.
			switch (rank)
			{
			case 1:
				this.bg1.gameObject.SetActive(false);
				break;
			case 2:
				this.bg2.gameObject.SetActive(false);
				break;
			case 3:
				this.bg3.gameObject.SetActive(false);
				break;
			}
			// The server's total num can exceed the rows that were received; rows past the data
			// are hidden.
			if (index > this.dataList.Count - 1)
			{
				this.itemRank[num].Hide();
			}
			else
			{
				this.itemRank[num].SetData(this.dataList[index], UIRank.curType);
				rank = this.itemRank[num].rank;
				// The single background for ranks 1, 2 or 3 is moved under the row and placed at x
				// -324, so it scrolls with that row.
				switch (rank)
				{
				case 1:
					this.bg1.parent = this.itemRank[num].transform;
					this.bg1.localPosition = new Vector3(-324f, 0f, 0f);
					this.bg1.gameObject.SetActive(true);
					break;
				case 2:
					this.bg2.parent = this.itemRank[num].transform;
					this.bg2.localPosition = new Vector3(-324f, 0f, 0f);
					this.bg2.gameObject.SetActive(true);
					break;
				case 3:
					this.bg3.parent = this.itemRank[num].transform;
					this.bg3.localPosition = new Vector3(-324f, 0f, 0f);
					this.bg3.gameObject.SetActive(true);
					break;
				}
			}
		}
	}

	private void UpdateData()
	{
		if (UIRank.info == null)
		{
			return;
		}
		this.dataList.Clear();
		// The reply's type also selects the matching tab, so the tabs stay in step even if several
		// requests were sent.
		UIRank.curType = (ERANKLIST)UIRank.info.nType;
		this.CheckBtn((int)UIRank.curType);
		if (UIRank.info.data != null)
		{
			for (int i = 0; i < UIRank.info.data.Length; i++)
			{
				this.dataList.Add(UIRank.info.data[i]);
			}
		}
		this.labMyRank.text = UnitySingleton<DataManager>.Instance.GetString(150433);
		// A personal rank of 0 appends a different string instead of a number.
		this.labMyRank.text += ((UIRank.info.rank != 0) ? UIRank.info.rank.ToString() : UnitySingleton<DataManager>.Instance.GetString(150424));
		this.SetLabel();
		for (int j = 0; j < 7; j++)
		{
			// Rows are stacked 93.6 apart (row 3 sits at -280.8) before the scroll reset and the
			// forced wrap, so recycling starts from the top.
			this.itemRank[j].transform.localPosition = new Vector3(0f, -93.6f * j, 0f);
		}
		this.panel.ResetPosition();
		// num 50 gives minIndex -49, which allows the 50 positions 0 to -49.
		this.uiWrap.minIndex = 1 - UIRank.info.num;
		this.uiWrap.WrapContentForce();
	}

	private void SetLabel()
	{
		int num = 0;
		this.labSpecial.text = UnitySingleton<DataManager>.Instance.GetString(510601);
		// PVP also replaces the heading. Types not listed leave num at 0, so GetString(0) is
		// shown.
		switch (UIRank.curType)
		{
		case ERANKLIST.RANK_USER_LEVEL:
			num = 510612;
			break;
		case ERANKLIST.RANK_USER_FIGHTPOWER:
			num = 510611;
			break;
        case ERANKLIST.RANK_USER_THOUSANDTOWER:
            num = 510615;
            break;
		case ERANKLIST.RANK_USER_ACHIEVEMENT:
			num = 510616;
			break;
		case ERANKLIST.RANK_USER_PET:
			num = 510614;
			break;
		case ERANKLIST.RANK_USER_RIDE:
			num = 510613;
			break;
		case ERANKLIST.RANK_USER_PVP:
			num = 532027;
			this.labSpecial.text = UnitySingleton<DataManager>.Instance.GetString(532037);
			break;
		case ERANKLIST.RANK_USER_CHARM_VALUE:
			num = 532550;
			break;
		}
		this.labDesc.text = UnitySingleton<DataManager>.Instance.GetString(num);
	}

	private void SendMsg(int type)
	{
		RelationUserListCmd relationUserListCmd = new RelationUserListCmd();
		relationUserListCmd.nType = type;
		relationUserListCmd.szName = UnitySingleton<TradeManager>.Instance.GetTradeNameByPlayerID(UnitySingleton<PlayerManager>.Instance.MainPlayerID);
		// The request carries the list type and a name that TradeManager returns for the main
		// player; it is serialized and sent with SendNoCRC.
		UnitySingleton<NetManager>.Instance.GetGameNet().SendNoCRC(MySerializer.Serialize(relationUserListCmd));
	}

	public void _OnClick(string name)
	{
		if (name.StartsWith("LBtn_"))
		{
			// int.Parse throws if the suffix is not numeric. A request is sent only when the tab
			// differs from the current list.
			int num = int.Parse(name.Replace("LBtn_", string.Empty));
			if (num != (int)UIRank.curType)
			{
				this.InitData();
				this.SendMsg(num);
			}
		}
		else
		{
			string a = name;
            if (a != null)
            {
                switch (a)
                {
                    case "Btn_Team":
                        UISocialMail.InviteTeam(this.checkRoleName);
                        break;
                    case "Btn_Chat":
                        UISocialMail.Open(0, 0, new UIChatRoleInfo(this.checkRoleName, UIRank.checkRoleID, this.level, this.junxianid, 0));
                        break;
                    case "Btn_See":
                        UIOtherInfo.CheckInfo(UIRank.checkRoleID);
                        break;
                    case "Btn_Friend":
                        UISocialMail.SendChangeSocial(E_NRELATION_TYPE.NRELATION_FRIEND, this.checkRoleName);
                        break;
                    case "Btn_Title":
                        // An empty title list shows a message instead of opening the panel.
                        if (UnitySingleton<DataManager>.Instance.rankTitleList.Count == 0)
                        {
                            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 150825, MessageDisposType.NULL, null, null);
                        }
                        else
                        {
                            this.uiTitle.Show();
                        }
                        break;
                    case "Btn_Close":
                        this.Hide();
                        break;
                    case "Btn_CharmValue":
                        // bMine decides whether the main player or the selected role is used. The
                        // same id goes to UICharmValue and to the thumbs-up message.
                        UICharmValue.CurrName = (!bMine)?checkRoleName:UnitySingleton<PlayerManager>.Instance.MainPlayer.DisName;
                        UICharmValue.CurrID = (!bMine) ? checkRoleID : UnitySingleton<PlayerManager>.Instance.MainPlayerID;
                            MSGC2LOGIC_CHARM_THUMB_UP msg = new MSGC2LOGIC_CHARM_THUMB_UP();
                            msg.id = (!bMine) ? checkRoleID : UnitySingleton<PlayerManager>.Instance.MainPlayerID;
                            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2LOGIC_CHARM_THUMB_UP>(msg);
                            break;
                }
            }
           
		}
	}

	/// <summary>
	/// Counts seconds until the configured hour on the server clock. At 21:00 with hour 22 the
	/// result is 3600. At 23:30 the target is 22:00 on the next day, giving 81000. Ticks are 100
	/// ns, so dividing by 1e7 yields seconds.
	/// </summary>
	private void SetTitleTime()
	{
		DateTime dateTime = Helper.GetServerUTCTime();
		DateTime t = dateTime;
		if (dateTime.Hour >= (int)UnitySingleton<DataManager>.Instance.miscConfig.rankInfo.Hour)
		{
			t = dateTime.AddDays(1.0);
		}
		DateTime d = new DateTime(t.Year, t.Month, t.Day, (int)UnitySingleton<DataManager>.Instance.miscConfig.rankInfo.Hour, 0, 0);
		this.titleTime = (d.Ticks - dateTime.Ticks) / 1E+07f;
	}

	private void FixedUpdate()
	{
		if (this.titleTime > 0f)
		{
			// updatetime starts at 0, so the label updates on the first frame and then about once
			// a second. Once titleTime reaches 0, the countdown stops.
			this.updatetime -= Time.deltaTime;
			if (this.updatetime < 0.02f)
			{
				this.updatetime = 1f;
				this.titleTime -= 1f;
				this.labTitleTime.text = MySingleton<Helper>.Instance.SetLastTimeShow((int)this.titleTime);
			}
		}
		if (UIRank.bRefresh)
		{
			// Each flag is cleared before its work, so one raise causes exactly one refresh.
			UIRank.bRefresh = false;
			this.UpdateData();
		}
		if (UIRank.bRefreshRedTip)
		{
			UIRank.bRefreshRedTip = false;
			this.titleRedTip.SetActive(UIRankTitle.RedTip);
		}
	}

    internal static void SetGoWayInfo(GoWayInfo gwInfo)
    {
        UIRank.openType = (ERANKLIST)gwInfo.SpecialType;
    }
}

/// <summary>
/// Panel listing the configured rank titles through five recycled Item_RankTitle rows, with a claim
/// button.
/// </summary>
public class UIRankTitle : MonoBehaviour
{
	private bool bInit;

	private GameObject sprGet;

	private GameObject btnGet;

	private UIScrollView panel;

	private UIMyWrapContent uiWrap;

	private bool waitShow;

	public static bool bRefresh;

	public static bool RedTip;

	public static bool RewardTip;

	private Item_RankTitle[] itemTitle = new Item_RankTitle[5];

	private List<RankTitleInfo> dataList = new List<RankTitleInfo>();

	private void Init()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.sprGet = base.transform.FindChild("sprGet").gameObject;
		this.btnGet = base.transform.FindChild("Btn_Get").gameObject;
		this.panel = base.transform.FindChild("Panel").GetComponent<UIScrollView>();
		this.uiWrap = base.transform.FindChild("Panel/Wrap").GetComponent<UIMyWrapContent>();
		for (int i = 0; i < 5; i++)
		{
			this.itemTitle[i] = base.transform.FindChild("Panel/Wrap/Item_Title" + i).GetComponent<Item_RankTitle>();
		}
		this.uiWrap.onInitializeItem = new UIWrapContent.OnInitializeItem(this.OnInitializeItem);
	}

	public void Show()
	{
		this.Init();
		base.gameObject.SetActive(true);
        this.sprGet.SetActive(!UIRankTitle.RedTip && UIRankTitle.RewardTip);
        btnGet.SetActive(UIRankTitle.RedTip);
        // Filling is deferred to the next FixedUpdate after the panel is activated.
        this.waitShow = true;
    }

	private void UpdateData()
	{
		// The config list is assigned, not copied.
		this.dataList = UnitySingleton<DataManager>.Instance.miscConfig.rankInfo.rankInfo;
		for (int i = 0; i < 5; i++)
		{
			// Rows are 72 apart, and minIndex = 1 - Count gives one wrap position per title.
			this.itemTitle[i].transform.localPosition = new Vector3(0f, -72f * i, 0f);
		}
		this.panel.ResetPosition();
		this.uiWrap.minIndex = 1 - this.dataList.Count;
		this.uiWrap.WrapContentForce();
		this.uiWrap.onInitializeItem = new UIWrapContent.OnInitializeItem(this.OnInitializeItem);
	}

	private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{
		if (go.name.StartsWith("Item_Title"))
		{
			int num = 0;
			int.TryParse(go.name.Replace("Item_Title", string.Empty), out num);
			int index = Mathf.Abs(realIndex);
			if (index > this.dataList.Count - 1)
			{
				this.itemTitle[num].gameObject.SetActive(false);
			}
			else
			{
				this.itemTitle[num].SetData(this.dataList[index]);
			}
		}
	}

	public void GetReward()
	{
		// The claim request is sent only while an unclaimed title exists.
		if (UIRankTitle.RedTip)
		{
			UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MISC_GETRANKTITLE>();
		}
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	private void FixedUpdate()
	{
		if (this.waitShow)
		{
			this.waitShow = false;
			this.UpdateData();
		}
		if (UIRankTitle.bRefresh)
		{
			UIRankTitle.bRefresh = false;
            this.sprGet.SetActive(!UIRankTitle.RedTip && UIRankTitle.RewardTip);
            btnGet.SetActive(UIRankTitle.RedTip);
		}
	}

	/// <summary>
	/// RewardTip: the main player holds a rank title; RedTip (returned): one of them is not taken yet (state 0).
	/// </summary>
	public static bool CheckRedTip()
	{
        UIRankTitle.RewardTip = false;
        UIRankTitle.RedTip = false;
        // Both flags are reset first, so a list without the main player clears them. The OR keeps
        // RedTip true if any held title is unclaimed.
        foreach (RankTitleServerInfo info in UnitySingleton<DataManager>.Instance.rankTitleList)
        {
            if (info.roleid == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
            {
                UIRankTitle.RewardTip = true;
                UIRankTitle.RedTip |= info.state == 0;
            }
        }
        return UIRankTitle.RedTip;
	}
}
