/*
 * Hosts the wing window with four tabbed sub-panels and keeps at most one open through
 * CurShowType. Static members let other code drive it without an instance: SetGoWayInfo picks the
 * tab the next Show opens, while ShowOperate, GoodOperate, bHideMe and bRefreshRed queue work.
 * FixedUpdate performs that work on the next fixed tick and then clears it. Show must run before
 * the other instance methods, because InitComponet fills the child references they use. CheckRed
 * must refresh the shared red-tip flags before ShowMyRedInfo reads them.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIWingSystem : UIWindow
{
	private enum WingUIType
	{
		NULL,
		WMake,
		WRefine,
		WSUp,
		WJL
	}
	private UIWingMake uwm;
	private UIWingRefine uwr;
	private UIWingOpera uwo;
	private UIWingSystemUpgrade usu;
	private UIWingSystemJL ujl;
	private GameObject objUSU;
	private GameObject objJLRed;
	private bool bInit;
	/// <summary>
	/// Tab requested for the next Show; NULL means the default Make tab. Show consumes it and
	/// resets it, so a request applies only once.
	/// </summary>
	private static UIWingSystem.WingUIType wantShowUI = UIWingSystem.WingUIType.NULL;
	private UIWingSystem.WingUIType CurShowType;
	public static bool bHideMe;
	private Transform tranCheck;
	/// <summary>
	/// Pending list type for the opera panel; any value above 0 makes FixedUpdate open that panel
	/// once and reset this to 0.
	/// </summary>
	private static int wanshowOType;
	/// <summary>
	/// Queued goods operation set by GoodOperate: 1, 2 and 3 pick PutWingIn, PutEquipIn or
	/// EquipAndShowRefine, and 0 means nothing is pending.
	/// </summary>
	private static int operaType;
	private static int operaPos;
	private static Goods oGood;
	private GameObject objUpRed;
	public static bool bRefreshRed;
	/// <summary>
	/// True when either the upgrade flag or the JP flag is set; the JL flag is not part of this
	/// result.
	/// </summary>
	public static bool HaveRedTip
	{
		get
		{
			return UIWingSystemUpgrade.HaveUpRedTip || UIWingSystemJP.HaveRedTip;
		}
	}
	/// <summary>
	/// Runs once; bInit guards the lookups so repeated Show calls reuse the same child references.
	/// </summary>
	private void InitComponet()
	{
		if (this.bInit)
		{
			return;
		}
		this.bInit = true;
		this.uwm = base.transform.FindChild("UIWingMake").GetComponent<UIWingMake>();
		this.uwr = base.transform.FindChild("UIWingUP").GetComponent<UIWingRefine>();
		this.uwo = base.transform.FindChild("UIChoseEquip").GetComponent<UIWingOpera>();
		this.usu = base.transform.FindChild("UIWingSystemUp").GetComponent<UIWingSystemUpgrade>();
		this.ujl = base.transform.FindChild("UIWingSystemJL").GetComponent<UIWingSystemJL>();
		this.tranCheck = base.transform.FindChild("Toggles/Checkmark");
		this.objUSU = base.transform.FindChild("Toggles/ToggleUpgrade").gameObject;
		this.objUpRed = this.objUSU.transform.FindChild("objRed").gameObject;
		this.objJLRed = base.transform.FindChild("Toggles/ToggleWingJL/objRed").gameObject;
	}
	public static void CheckRed()
	{
		UIWingSystemUpgrade.CheckUpRed();
		UIWingSystemJP.CheckJPRed();
		UIWingSystemJL.CheckRedTip();
	}
	public void ShowMyRedInfo()
	{
		// Does nothing before InitComponet has run, because the red-dot objects are still null
		// then.
		if (!this.bInit)
		{
			return;
		}
		// The upgrade tab's dot combines the same two flags that HaveRedTip reads.
		this.objUpRed.SetActive(UIWingSystemUpgrade.HaveUpRedTip || UIWingSystemJP.HaveRedTip);
		this.usu.ShowRed();
		this.objJLRed.SetActive(UIWingSystemJL.HaveRedTip);
	}
	public override void Show()
	{
		base.Show();
		this.InitComponet();
		UIWingSystem.CheckRed();
		// Closing first resets CurShowType to NULL, so the ShowUIByType call below never returns
		// early. Reopening the window therefore always re-shows a panel, even the one that was
		// open last time.
		this.CloseCurShow();
		this.objUSU.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse(100, false));
		// The JL tab is shown only when function 112 is open.
		base.transform.FindChild("Toggles/ToggleWingJL").gameObject.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse(112, false));
		if (UIWingSystem.wantShowUI == UIWingSystem.WingUIType.NULL)
		{
			this.ShowUIByType(UIWingSystem.WingUIType.WMake);
		}
		else
		{
			this.ShowUIByType(UIWingSystem.wantShowUI);
			UIWingSystem.wantShowUI = UIWingSystem.WingUIType.NULL;
		}
		this.ShowMyRedInfo();
	}
	private void ShowUIByType(UIWingSystem.WingUIType wut)
	{
		// Clicking the tab that is already open is ignored.
		if (wut == this.CurShowType)
		{
			return;
		}
		this.CloseCurShow();
		this.CurShowType = wut;
		// Moves the tab marker 90 units per tab: WMake (1) gives y 0, WRefine (2) gives -90, WSUp
		// (3) gives -180 and WJL (4) gives -270.
		this.tranCheck.localPosition = new Vector3(0f, -90 * ((int)wut - 1), 0f);
		switch (wut)
		{
		case UIWingSystem.WingUIType.WMake:
			this.uwm.Show();
			return;
		case UIWingSystem.WingUIType.WRefine:
			this.uwr.Show();
			return;
		case UIWingSystem.WingUIType.WSUp:
			this.usu.Show();
			return;
		case UIWingSystem.WingUIType.WJL:
			this.ujl.ShowUI();
			return;
		default:
			return;
		}
	}
	private void CloseCurShow()
	{
		switch (this.CurShowType)
		{
		case UIWingSystem.WingUIType.WMake:
			this.uwm.Hide();
			break;
		case UIWingSystem.WingUIType.WRefine:
			this.uwr.Hide();
			break;
		case UIWingSystem.WingUIType.WSUp:
			this.usu.Hide();
			break;
		case UIWingSystem.WingUIType.WJL:
			this.ujl.Hide();
			break;
		}
		this.CurShowType = UIWingSystem.WingUIType.NULL;
	}
	public static void ShowOperate(int type, List<Goods> sl, int itemPos = 0)
	{
		UIWingOpera.SetShowlist(sl, itemPos);
		UIWingSystem.wanshowOType = type;
	}
	public static void GoodOperate(int type, Goods gs, int pos)
	{
		UIWingSystem.oGood = gs;
		UIWingSystem.operaType = type;
		UIWingSystem.operaPos = pos;
	}
	private void SetOperateGoods()
	{
		switch (UIWingSystem.operaType)
		{
		case 1:
			this.uwm.PutWingIn(UIWingSystem.oGood, UIWingSystem.operaPos);
			break;
		case 2:
			this.uwm.PutEquipIn(UIWingSystem.oGood, UIWingSystem.operaPos);
			break;
		case 3:
			this.uwr.EquipAndShowRefine(UIWingSystem.oGood);
			break;
		}
		// Clears the queued goods after use; FixedUpdate resets operaType itself right after this
		// call.
		UIWingSystem.operaPos = 0;
		UIWingSystem.oGood = null;
	}
	public void _OnClick(string btnName)
	{
		string clickedName = btnName;
		if (clickedName == null)
		{
			return;
		}
		// Maps toggle names to tab indices; any name outside the four toggles is ignored.
		Dictionary<string, int> dictionary = new Dictionary<string, int>(4);
		dictionary.Add("ToggleMake", 0);
		dictionary.Add("ToggleRefine", 1);
		dictionary.Add("ToggleUpgrade", 2);
		dictionary.Add("ToggleWingJL", 3);
		int buttonIndex;
		if (!dictionary.TryGetValue(clickedName, out buttonIndex))
		{
			return;
		}
		switch (buttonIndex)
		{
		case 0:
			this.ShowUIByType(UIWingSystem.WingUIType.WMake);
			return;
		case 1:
			this.ShowUIByType(UIWingSystem.WingUIType.WRefine);
			return;
		case 2:
			this.ShowUIByType(UIWingSystem.WingUIType.WSUp);
			return;
		case 3:
			this.ShowUIByType(UIWingSystem.WingUIType.WJL);
			return;
		default:
			return;
		}
	}
	private void FixedUpdate()
	{
		// Each queued request is handled once per fixed tick, and its flag is cleared so it does
		// not repeat.
		if (UIWingSystem.wanshowOType > 0)
		{
			this.uwo.Show(UIWingSystem.wanshowOType);
			UIWingSystem.wanshowOType = 0;
		}
		if (UIWingSystem.operaType > 0)
		{
			this.SetOperateGoods();
			UIWingSystem.operaType = 0;
		}
		if (UIWingSystem.bHideMe)
		{
			UIWingSystem.bHideMe = false;
			if (this.uwo.gameObject.activeSelf)
			{
				this.uwo.Hide();
			}
		}
		if (UIWingSystem.bRefreshRed)
		{
			UIWingSystem.bRefreshRed = false;
			this.ShowMyRedInfo();
		}
	}
	internal static void SetGoWayInfo(GoWayInfo gwInfo)
	{
		// SpecialType is cast straight to the enum, so 1 to 4 select Make, Refine, Upgrade or JL,
		// and 0 leaves the default. Only the upgrade tab also takes SpecialType2 for its own
		// sub-choice.
		UIWingSystem.wantShowUI = (UIWingSystem.WingUIType)gwInfo.SpecialType;
		if (UIWingSystem.wantShowUI == UIWingSystem.WingUIType.WSUp)
		{
			UIWingSystemUpgrade.wantOpenSpecial = gwInfo.SpecialType2;
		}
	}
}
