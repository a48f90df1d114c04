/*
 * Lets the player pick a league war target among entries of their own grade and declare war on it.
 * Show reads the player's entry from TradeManager; with no entry or a zero family ID it shows a
 * tip and hides. Otherwise it sets the level and attack-type labels, enables Enter only when the
 * attack flag is set and the trade job is at least 2, and fills the list. The chosen target lives
 * in static checkRoleID, which defaults to the top-ranked entry and is changed by ChoiceCheck.
 * Pressing Enter sends a declaration at once, or asks to confirm a higher bid that OnMessageEvent
 * sends after a money check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIKfbxzlb : MonoBehaviour
{
	private const int MAXITEM = 4;

	private List<TradeLeagueWarInfo> showList = new List<TradeLeagueWarInfo>();

	private Item_Kfbxzlb[] item_Kfbxzlb = new Item_Kfbxzlb[MAXITEM];

	private bool bInit;

	private UILabel LabLv;

	private UILabel LabType;

	private Transform BtnEnter;

	private UIMyWrapContent uiWrap;

	private SpringPanel springP;

	private UIScrollView uiScrollViewSe;

	private UIPanel panelSe;

	/// <summary>
	/// Static, so the selected target is shared across all instances; 0 means nothing is selected.
	/// </summary>
	public static uint checkRoleID;

	private bool bQualification;

	/// <summary>
	/// Static flag that makes the next FixedUpdate redraw all four rows and then clears itself.
	/// </summary>
	public static bool bRefresh;

	private TradeLeagueWarInfo lWInfo;

	/// <summary>
	/// Bid computed in _OnClick before the confirmation dialog and sent later by OnMessageEvent.
	/// </summary>
	private uint biddNum;

	private void Init()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.LabLv = base.transform.FindChild("LabLv").GetComponent<UILabel>();
		this.LabType = base.transform.FindChild("LabType").GetComponent<UILabel>();
		this.BtnEnter = base.transform.FindChild("BtnEnter");
		this.uiWrap = base.transform.FindChild("Panel").GetComponent<UIMyWrapContent>();
		this.springP = base.transform.FindChild("Panel").GetComponent<SpringPanel>();
		this.uiScrollViewSe = base.transform.FindChild("Panel").GetComponent<UIScrollView>();
		this.panelSe = base.transform.FindChild("Panel").GetComponent<UIPanel>();
		for (int i = 0; i < MAXITEM; i++)
		{
			this.item_Kfbxzlb[i] = base.transform.FindChild("Panel/Item_Kfbxzlb" + (i + 1).ToString()).GetComponent<Item_Kfbxzlb>();
		}
		this.uiWrap.onInitializeItem = new UIWrapContent.OnInitializeItem(this.OnInitializeItem);
	}

	private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{
		if (go.name.StartsWith("Item_Kfbxzlb"))
		{
			int rowNumber = 0;
			int.TryParse(go.name.Replace("Item_Kfbxzlb", string.Empty), out rowNumber);
			int listIndex = Mathf.Abs(realIndex);
			if (listIndex > this.showList.Count - 1)
			{
				this.item_Kfbxzlb[rowNumber - 1].Hide();
			}
			else
			{
				this.item_Kfbxzlb[rowNumber - 1].Show(this.showList[listIndex]);
			}
		}
	}

	public void Show()
	{
		this.Init();
		this.lWInfo = UnitySingleton<TradeManager>.Instance.myTradeLWInfo;
		// A missing entry or a family ID of zero means the player cannot use this panel.
		if (this.lWInfo == null || this.lWInfo.nFamilyID == 0u)
		{
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532390));
			this.Hide();
			return;
		}
		this.LabLv.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532362), UnitySingleton<TradeManager>.Instance.GetKFttLevelDes(this.lWInfo.nGrade));
		this.LabType.text = ((this.lWInfo.nAttackFlag != 0) ? UnitySingleton<DataManager>.Instance.GetString(532363) : UnitySingleton<DataManager>.Instance.GetString(532364));
		// A zero attack flag always disqualifies; otherwise the main trade job must be 2 or
		// higher.
		if (this.lWInfo.nAttackFlag == 0)
		{
			this.bQualification = false;
		}
		else
		{
			this.bQualification = (UnitySingleton<TradeManager>.Instance.GetMianTradeJob() >= 2);
		}
		this.BtnEnter.GetComponent<BoxCollider>().enabled = this.bQualification;
		// The collider and the button sprite both follow bQualification, so a disabled button also
		// looks disabled.
		this.BtnEnter.FindChild("bg").GetComponent<UISprite>().spriteName = ((!this.bQualification) ? "button_26" : "button_24");
		this.ShowRank();
		base.gameObject.SetActive(true);
	}

	private void ShowRank()
	{
		this.showList = UnitySingleton<TradeManager>.Instance.GetTLWListByLv(this.lWInfo.nGrade);
		this.showList.Sort(new Comparison<TradeLeagueWarInfo>(this.Compare));
		// Preselects the best-ranked entry, or 0 on an empty list, which makes Enter do nothing.
		UIKfbxzlb.checkRoleID = ((this.showList.Count <= 0) ? 0u : this.showList[0].nID);
		this.uiWrap.minIndex = 1 - this.showList.Count;
		if (this.showList.Count > MAXITEM)
		{
			this.uiWrap.maxIndex = 0;
			this.uiWrap.minIndex = 1 - this.showList.Count;
			for (int i = 0; i < MAXITEM; i++)
			{
				this.item_Kfbxzlb[i].Show(this.showList[i]);
				// Rows sit 120 units apart.
				this.item_Kfbxzlb[i].transform.localPosition = new Vector3(0f, 0 - i * 120, 0f);
			}
		}
		else
		{
			this.uiWrap.minIndex = 1 - this.showList.Count;
			for (int j = 0; j < MAXITEM; j++)
			{
				this.item_Kfbxzlb[j].transform.localPosition = new Vector3(0f, 0 - j * 120, 0f);
				if (j >= this.showList.Count)
				{
					this.item_Kfbxzlb[j].Hide();
				}
				else
				{
					this.item_Kfbxzlb[j].Show(this.showList[j]);
				}
			}
		}
		this.springP.enabled = false;
		this.uiScrollViewSe.ResetPosition();
		this.panelSe.transform.localPosition = new Vector3(-113f, 42f, 0f);
		this.panelSe.clipOffset = Vector2.zero;
	}

	/// <summary>
	/// Stores the new choice and has each of the four rows update its check display.
	/// </summary>
	public void ChoiceCheck(uint uID)
	{
		UIKfbxzlb.checkRoleID = uID;
		for (int i = 0; i < MAXITEM; i++)
		{
			this.item_Kfbxzlb[i].ShowCheck();
		}
	}

	private int Compare(TradeLeagueWarInfo a, TradeLeagueWarInfo b)
	{
		if (a.nRank < b.nRank)
		{
			return -1;
		}
		return 1;
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	private void FixedUpdate()
	{
		if (UIKfbxzlb.bRefresh)
		{
			UIKfbxzlb.bRefresh = false;
			for (int i = 0; i < MAXITEM; i++)
			{
				this.item_Kfbxzlb[i].RefreshShow();
			}
		}
	}

	private void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
	{
		// Acts only on OK in the confirmation opened by _OnClick; the bid is checked against
		// current money before sending.
		if (messageType == MessageDisposType.KFTradeWarYYDS && Event == EBtnType.OK)
		{
			if (UnitySingleton<TradeManager>.Instance.myTradeInfo.money >= this.biddNum)
			{
				// Mirrors the direct-send path in _OnClick: same refresh ID and message, but with
				// the confirmed bid.
				TradeManager.CurrKFZRefreshID = 3;
				MSGC2S_LEAGUE_WAR_DECLARATION mSGC2S_LEAGUE_WAR_DECLARATION = new MSGC2S_LEAGUE_WAR_DECLARATION();
				mSGC2S_LEAGUE_WAR_DECLARATION.nMineID = this.lWInfo.nID;
				mSGC2S_LEAGUE_WAR_DECLARATION.nDestID = UIKfbxzlb.checkRoleID;
				mSGC2S_LEAGUE_WAR_DECLARATION.nBet = this.biddNum;
				UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LEAGUE_WAR_DECLARATION>(mSGC2S_LEAGUE_WAR_DECLARATION);
			}
			else
			{
				UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532413));
			}
		}
	}

	public void _OnClick(string btnName)
	{
		string text = btnName;
		if (text == "BtnEnter")
		{
			if (UIKfbxzlb.checkRoleID <= 0u)
			{
				return;
			}
			// The stored ID is looked up again so that a stale or zero-ID entry stops the click.
			TradeLeagueWarInfo tradeLeagueInfoByID = UnitySingleton<TradeManager>.Instance.GetTradeLeagueInfoByID(UIKfbxzlb.checkRoleID);
			if (tradeLeagueInfoByID == null || tradeLeagueInfoByID.nID == 0u)
			{
				return;
			}
			// A target that has already been declared on needs a bid, unless the declarer is the
			// player's own entry, which just shows tip 532423.
			if (tradeLeagueInfoByID.nDeclareWarID > 0u)
			{
				if (tradeLeagueInfoByID.nDeclareWarID == UnitySingleton<TradeManager>.Instance.myTradeLWInfo.nID)
				{
					UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532423));
					return;
				}
				// Bid is the target's current nBidding plus the tier-2 declaration amount; e.g.
				// 500 plus 100 shows and later sends 600.
				this.biddNum = tradeLeagueInfoByID.nBidding + UnitySingleton<TradeManager>.Instance.GetTLDeclarationNum(2);
				UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, string.Format(UnitySingleton<DataManager>.Instance.GetString(532414), this.biddNum), MessageDisposType.KFTradeWarYYDS, new OnMessageEvent(this.OnMessageEvent), null);
			}
			else
			{
				// An undeclared target is sent a declaration right away with the tier-1 amount;
				// this path checks no money.
				TradeManager.CurrKFZRefreshID = 3;
				MSGC2S_LEAGUE_WAR_DECLARATION mSGC2S_LEAGUE_WAR_DECLARATION = new MSGC2S_LEAGUE_WAR_DECLARATION();
				mSGC2S_LEAGUE_WAR_DECLARATION.nMineID = this.lWInfo.nID;
				mSGC2S_LEAGUE_WAR_DECLARATION.nDestID = UIKfbxzlb.checkRoleID;
				mSGC2S_LEAGUE_WAR_DECLARATION.nBet = UnitySingleton<TradeManager>.Instance.GetTLDeclarationNum(1);
				UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LEAGUE_WAR_DECLARATION>(mSGC2S_LEAGUE_WAR_DECLARATION);
			}
		}
		else if (text == "btnHelp")
		{
			// Opens the help text for this panel, left-aligned.
			UnitySingleton<UIManager>.Instance.ShowHelp(99927, 100242, NGUIText.Alignment.Left);
		}
	}
}
