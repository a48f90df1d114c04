/*
 * Hosts the recharge window and switches among its pages (recharge, VIP, single gifts, cumulative
 * recharge, month card, level fund, VIP invest) through a column of toggles. Show binds children
 * once and opens the page in wantOpenUI, which defaults to recharge. It then decides which toggles
 * appear, stacks them, and recomputes and shows the red dots. ShowByType hides the current page
 * before showing the new one and moves the check marker onto the matching toggle. Other code
 * drives the open window through static fields polled in FixedUpdate, and the month-card and
 * VIP-invest server status messages are also kept here statically.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIRechargeSyetem : UIWindow
{
	/// <summary>
	/// This is the page for the next Show. Show does not clear it, so later openings reuse it until
	/// something assigns it again.
	/// </summary>
	public static UIRecSyetem_Type wantOpenUI;
	/// <summary>
	/// This is a page requested while the window is open. The next FixedUpdate applies it and then
	/// clears it.
	/// </summary>
	public static UIRecSyetem_Type openGoUIType;
	private UIRecSyetem_Type curShowUIType;
	private Transform tranCheck;
	private bool bInit;
	private UIRecharge RechRecSys;
	private UIVipSystem VIPRecSys;
	private UICumulativeRecharge uiCR;
	private UIMonthRecharge uiMR;
	private UILevelFund uiLF;
	private UISingleGifts uiSG;
	private UIVipInvest uiVipInvest;
	private GameObject objRedCumu;
	private GameObject objRedMonthR;
	private GameObject objRedVipInvest;
	private GameObject objRedLevelF;
	private GameObject objRedRe;
	private GameObject objRedSingleG;
	private GameObject Toggles;
	private GameObject btnRec;
	private GameObject btnVIP;
	private GameObject btnCumulativeR;
	private GameObject btnMonthCR;
	private GameObject btnVipInvest;
	private GameObject btnGrandFund;
	private GameObject btnSingleGift;
	/// <summary>
	/// This stays null until it is assigned. The month-card toggle shows only when it is set.
	/// </summary>
	public static MSGS2C_MISC_MCARD_STATUS monthCardMsg;
	public static MSGS2C_MISC_VIPINVEST_STATUS vipInvestMsg;
	public static bool CloseThisUI;
	public static bool bRefreshRed;
	private static Dictionary<string, int> clickMap;

	/// <summary>
	/// This is the red dot for the whole window. Recharge and single-gift dots count only when
	/// UIFirstRecharge.State is non-zero, and the VIP invest dot is not part of it.
	/// </summary>
	public static bool HaveRedTip
	{
		get
		{
			return UILevelFund.HaveRedTip || UICumulativeRecharge.HaveRedTip || UIMonthRecharge.HaveRedTip || (UIRecharge.HaveRedTip && UIFirstRecharge.State != 0) || (UISingleGifts.HaveRedTip && UIFirstRecharge.State != 0);
		}
	}

	/// <summary>
	/// This only recomputes the static flags of the pages. SetRedShow then copies them onto the
	/// toggles.
	/// </summary>
	public static void CheckRed()
	{
		UICumulativeRecharge.CheckRed();
		UIMonthRecharge.CheckRed();
		UILevelFund.CheckRed();
		UIRecharge.CheckRed();
		UISingleGifts.CheckRed();
	}

	private void InitComponent()
	{
		if (!bInit)
		{
			bInit = true;
			Toggles = transform.FindChild("Toggles").gameObject;
			tranCheck = Toggles.transform.FindChild("sprCheck");
			btnRec = Toggles.transform.FindChild("Toggle_Rech").gameObject;
			btnVIP = Toggles.transform.FindChild("Toggle_Vip").gameObject;
			btnVIP.SetActive(DataManager.AppConfig.FunctionCanUse(18));
			// Objs holds the optional toggles. It sits one 90-unit slot lower when the VIP toggle
			// is shown.
			Toggles.transform.FindChild("Objs").transform.localPosition = (DataManager.AppConfig.FunctionCanUse(18) ? new Vector3(0f, -180f, 0f) : new Vector3(0f, -90f, 0f));
			btnCumulativeR = Toggles.transform.FindChild("Objs/Toggle_LeiJi").gameObject;
			btnMonthCR = Toggles.transform.FindChild("Objs/Toggle_Month").gameObject;
			btnGrandFund = Toggles.transform.FindChild("Objs/Toggle_Level").gameObject;
			btnSingleGift = Toggles.transform.FindChild("Objs/Toggle_SingleGift").gameObject;
			btnVipInvest = Toggles.transform.FindChild("Objs/Toggle_VIPInvest").gameObject;
			objRedCumu = btnCumulativeR.transform.FindChild("sprRedTip").gameObject;
			objRedMonthR = btnMonthCR.transform.FindChild("sprRedTip").gameObject;
			objRedLevelF = btnGrandFund.transform.FindChild("sprRedTip").gameObject;
			objRedRe = btnRec.transform.FindChild("sprRedTip").gameObject;
			objRedSingleG = btnSingleGift.transform.FindChild("sprRedTip").gameObject;
			objRedVipInvest = btnVipInvest.transform.FindChild("sprRedTip").gameObject;
			uiCR = transform.FindChild("UICumulativeRecharge").GetComponent<UICumulativeRecharge>();
			uiMR = transform.FindChild("UIMonthRecharge").GetComponent<UIMonthRecharge>();
			uiLF = transform.FindChild("UIGrandFund").GetComponent<UILevelFund>();
			uiSG = transform.FindChild("UISingleGifts").GetComponent<UISingleGifts>();
			RechRecSys = transform.FindChild("UIRecharge").GetComponent<UIRecharge>();
			VIPRecSys = transform.FindChild("UIVip").GetComponent<UIVipSystem>();
			uiVipInvest = transform.FindChild("UIVIPInvest").GetComponent<UIVipInvest>();
		}
	}

	public override void Show()
	{
		InitComponent();
		if (wantOpenUI == UIRecSyetem_Type.NULL)
		{
			wantOpenUI = UIRecSyetem_Type.RECHARGE;
		}
		ShowByType(wantOpenUI);
		SetBtnSHow();
		CheckRed();
		SetRedShow();
		base.Show();
	}

	private void SetRedShow()
	{
		objRedCumu.SetActive(UICumulativeRecharge.HaveRedTip);
		objRedMonthR.SetActive(UIMonthRecharge.HaveRedTip);
		objRedVipInvest.SetActive(UIVipInvest.HaveRedTip && UnitySingleton<DataManager>.Instance.FunctionCanUse(105, false));
		objRedLevelF.SetActive(UILevelFund.HaveRedTip);
		objRedRe.SetActive(UIRecharge.HaveRedTip);
		objRedSingleG.SetActive(UISingleGifts.HaveRedTip);
	}

	private void SetBtnSHow()
	{
		Player mainPlayer = UnitySingleton<PlayerManager>.Instance.MainPlayer;
		// Cumulative recharge needs a player, a positive end day and function 21. It then shows at
		// level 1 or above, or when the PayGem data is positive.
		if (mainPlayer == null || UnitySingleton<DataManager>.Instance.nCumuRechargeEndDay <= 0 || !DataManager.AppConfig.FunctionCanUse(21))
		{
			btnCumulativeR.SetActive(false);
		}
		else
		{
			btnCumulativeR.SetActive(mainPlayer.byLevel >= 1 || mainPlayer.GetIntData("PayGem") > 0);
		}
		btnMonthCR.SetActive(monthCardMsg != null);
		btnVipInvest.SetActive(vipInvestMsg != null && UnitySingleton<DataManager>.Instance.FunctionCanUse(105, false));
		// The level fund toggle shows when the server info exists and either nLvFundGem is
		// non-zero or the player is below OtherSetting.LevelFunNoBuyLv.
		if (UnitySingleton<DataManager>.Instance.serverGrandInfo != null && (UnitySingleton<DataManager>.Instance.serverGrandInfo.nLvFundGem != 0 || mainPlayer.byLevel < OtherSetting.LevelFunNoBuyLv))
		{
			btnGrandFund.SetActive(true);
		}
		else
		{
			btnGrandFund.SetActive(false);
		}
		btnSingleGift.SetActive(UISingleGifts.UIMsg != null && UISingleGifts.UIMsg.SInfo != null);
		// Visible optional toggles are packed from the top in a fixed order, 90 units apart. For
		// example, if only the month card and VIP invest show, they sit at y=0 and y=-90.
		int slotIndex = 0;
		if (btnSingleGift.activeSelf)
		{
			btnSingleGift.transform.localPosition = new Vector3(0f, -90 * slotIndex++);
		}
		if (btnCumulativeR.activeSelf)
		{
			btnCumulativeR.transform.localPosition = new Vector3(0f, -90 * slotIndex++);
		}
		if (btnMonthCR.activeSelf)
		{
			btnMonthCR.transform.localPosition = new Vector3(0f, -90 * slotIndex++);
		}
		if (btnGrandFund.activeSelf)
		{
			btnGrandFund.transform.localPosition = new Vector3(0f, -90 * slotIndex++);
		}
		if (btnVipInvest.activeSelf)
		{
			btnVipInvest.transform.localPosition = new Vector3(0f, -90 * slotIndex++);
		}
	}

	private void ShowByType(UIRecSyetem_Type tYpe)
	{
		// Asking for the current type does nothing, so clicking the active toggle does not show
		// its page again.
		if (curShowUIType != tYpe)
		{
			CloseCurUI();
			curShowUIType = tYpe;
			switch (curShowUIType)
			{
			// NULL falls through to the recharge page.
			case UIRecSyetem_Type.NULL:
			case UIRecSyetem_Type.RECHARGE:
				RechRecSys.Show();
				tranCheck.parent = btnRec.transform;
				break;
			case UIRecSyetem_Type.VIP:
				// If function 18 is off, the previous page is already hidden and curShowUIType
				// becomes VIP, but no page shows and the marker keeps its parent.
				if (DataManager.AppConfig.FunctionCanUse(18))
				{
					VIPRecSys.Show();
					tranCheck.parent = btnVIP.transform;
				}
				break;
			case UIRecSyetem_Type.SingleGifts:
				uiSG.Show();
				tranCheck.parent = btnSingleGift.transform;
				break;
			case UIRecSyetem_Type.CumulativeRecharge:
				uiCR.Show();
				tranCheck.parent = btnCumulativeR.transform;
				break;
			case UIRecSyetem_Type.MonthRecharge:
				uiMR.Show();
				tranCheck.parent = btnMonthCR.transform;
				break;
			case UIRecSyetem_Type.GrandFund:
				uiLF.Show();
				tranCheck.parent = btnGrandFund.transform;
				break;
			case UIRecSyetem_Type.VipInvest:
				uiVipInvest.Show();
				tranCheck.parent = btnVipInvest.transform;
				break;
			}
			// Changing the parent keeps the marker's world position, so its local position is set
			// again to sit beside the new toggle.
			tranCheck.localPosition = new Vector3(-5f, 0f, 0f);
		}
	}

	private void CloseCurUI()
	{
		switch (curShowUIType)
		{
		case UIRecSyetem_Type.RECHARGE:
			RechRecSys.Hide();
			break;
		case UIRecSyetem_Type.VIP:
			VIPRecSys.Hide();
			break;
		case UIRecSyetem_Type.SingleGifts:
			uiSG.Hide();
			break;
		case UIRecSyetem_Type.CumulativeRecharge:
			uiCR.Hide();
			break;
		case UIRecSyetem_Type.MonthRecharge:
			uiMR.Hide();
			break;
		case UIRecSyetem_Type.GrandFund:
			uiLF.Hide();
			break;
		case UIRecSyetem_Type.VipInvest:
			uiVipInvest.Hide();
			break;
		}
	}

	public override void Hide()
	{
		// The type is reset after closing so the next Show always reopens a page even if it
		// matches the last one.
		_SendRedClose();
		CloseCurUI();
		curShowUIType = UIRecSyetem_Type.NULL;
		base.Hide();
	}

	/// <summary>
	/// Sends the configured showRedTipID to the server each time the window closes.
	/// </summary>
	private void _SendRedClose()
	{
		MSGC2S_MISC_CLIENT_REDPOINT mSGC2S_MISC_CLIENT_REDPOINT = new MSGC2S_MISC_CLIENT_REDPOINT();
		mSGC2S_MISC_CLIENT_REDPOINT.nID = UnitySingleton<DataManager>.Instance.rechargeConfig.showRedTipID;
		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mSGC2S_MISC_CLIENT_REDPOINT));
	}

	/// <summary>
	/// This acts only when SDKPlatform is 4: Android calls into the SDK and iPhone switches to the
	/// recharge page. Other platforms do nothing.
	/// </summary>
	public void ShowRechargeUI()
	{
		if (BaseData.SDKPlatform == 4)
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				SDKManager.sdk.TryCallFunction("thirdWay", "DSNSB");
			}
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				ShowByType(UIRecSyetem_Type.RECHARGE);
			}
		}
	}

	public void _OnClick(string btnName)
	{
		string buttonName = btnName;
		if (buttonName != null)
		{
			if (clickMap == null)
			{
				// The map is built on the first click and shared by all instances. Three names
				// lead to the recharge page, and unknown names are ignored.
				clickMap = new Dictionary<string, int>(9);
				clickMap.Add("Btn_Recharge", 0);
				clickMap.Add("Btn_YesRecharge", 0);
				clickMap.Add("Toggle_Rech", 0);
				clickMap.Add("Toggle_Vip", 1);
				clickMap.Add("Toggle_SingleGift", 2);
				clickMap.Add("Toggle_LeiJi", 3);
				clickMap.Add("Toggle_Month", 4);
				clickMap.Add("Toggle_Level", 5);
				clickMap.Add("Toggle_VIPInvest", 6);
			}
			int pageId = default(int);
			if (clickMap.TryGetValue(buttonName, out pageId))
			{
				switch (pageId)
				{
				case 0:
					ShowByType(UIRecSyetem_Type.RECHARGE);
					break;
				case 1:
					ShowByType(UIRecSyetem_Type.VIP);
					break;
				case 2:
					ShowByType(UIRecSyetem_Type.SingleGifts);
					break;
				case 3:
					ShowByType(UIRecSyetem_Type.CumulativeRecharge);
					break;
				case 4:
					ShowByType(UIRecSyetem_Type.MonthRecharge);
					break;
				case 5:
					ShowByType(UIRecSyetem_Type.GrandFund);
					break;
				case 6:
					// VIP invest opens only when FunctionCanUse(105, true) allows it.
					if (UnitySingleton<DataManager>.Instance.FunctionCanUse(105, true))
					{
						ShowByType(UIRecSyetem_Type.VipInvest);
					}
					break;
				}
			}
		}
	}

	private void FixedUpdate()
	{
		// Closing returns at once and leaves openGoUIType as it is.
		if (CloseThisUI)
		{
			CloseThisUI = false;
			Hide();
			return;
		}
		if (openGoUIType != UIRecSyetem_Type.NULL)
		{
			ShowByType(openGoUIType);
			openGoUIType = UIRecSyetem_Type.NULL;
		}
		// The bInit check keeps SetRedShow off the toggle objects until the first Show has bound
		// them.
		if (bRefreshRed && bInit)
		{
			bRefreshRed = false;
			SetRedShow();
		}
	}

	/// <summary>
	/// A positive SpecialType is cast directly to a page type. It goes to openGoUIType when the
	/// window already exists, or to wantOpenUI for the next Show. Zero or negative values are
	/// ignored.
	/// </summary>
	internal static void SetGoWayInfo(GoWayInfo gwInfo)
	{
		if (gwInfo.SpecialType > 0)
		{
			if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRechargeSystem))
			{
				openGoUIType = (UIRecSyetem_Type)gwInfo.SpecialType;
			}
			else
			{
				wantOpenUI = (UIRecSyetem_Type)gwInfo.SpecialType;
			}
		}
	}
}
