/*
 * Runs the equipment window: one host that switches among six sub-panels by EquipUIType and shows
 * or hides a shared equipment list beside them. Init caches every child reference once. Show then
 * opens the tab held in the static openType and refreshes the tab buttons' red dots. Button clicks
 * go through _OnClick, which checks DataManager.FunctionCanUse before it calls ShowByType. Other
 * code requests work by setting static flags, and FixedUpdate handles each request once and then
 * clears the flag.
 */
using System;
using UnityEngine;

//打开窗口类型
public enum EquipUIType
{
    /// <summary>
    /// Values start at 1 because ShowByType places the checkmark at -90 * (value - 1). This leaves
    /// 0 free as "no tab", which is the default of curType.
    /// </summary>
    Upgrade = 1,     //强化
    UIRefine,        //精炼
    Inlay,            //镶嵌
    Suit,              //套装
    UIJL,              //升星
    UIZJ               //宗匠
}

public class UIEquipment : UIWindow 
{
    /// <summary>
    /// Static, so it can be set before the window exists; Show reads it each time the window opens.
    /// </summary>
    public static EquipUIType openType = EquipUIType.Upgrade;
    /// <summary>
    /// Only consumed by FixedUpdate once Init has run, because ShowRed needs the cached red-dot
    /// objects.
    /// </summary>
    public static bool bRefreshRedTip = false;
    private bool bInit = false;

    /// <summary>
    /// The bInit guard makes repeated InitUI calls harmless. The lock icons below are set only
    /// here, so they keep their first state after that.
    /// </summary>
    private void Init() 
    {
        if (bInit) return;
        bInit = true;
        uiUpgrade = transform.FindChild("UIUpgrade").GetComponent<UIUpgrade>();
        uiInlay = transform.FindChild("UIInlay").GetComponent<UIInlay>();
        uirefine = transform.FindChild("UIRefine").GetComponent<UIRefine>();
        uiSuit = transform.FindChild("UISuit").GetComponent<UIEquipSuit>();
        uiJL = transform.FindChild("UISagecraft").GetComponent<UISagecraft>();
        uiZJ = transform.FindChild("UIMastery").GetComponent<UIMastery>();

        uiHelp = transform.FindChild("UIEquipHelp").gameObject;
        labDes=transform.FindChild("UIEquipHelp/Label_des").GetComponent<UILabel>();

        RedUpgrade = transform.FindChild("BtnList/Btn_Upgrade/Icon_red").gameObject;
        RedInlay = transform.FindChild("BtnList/Btn_Inlay/Icon_red").gameObject;
        RedRefine = transform.FindChild("BtnList/Btn_XiLian/Icon_red").gameObject;
        RedJL = transform.FindChild("BtnList/Btn_Sagecraft/Icon_red").gameObject;
        RedZJ = transform.FindChild("BtnList/Btn_ZJ/Icon_red").gameObject;

        // Each lock uses the same function id as the matching case in _OnClick, but passes false
        // as the second argument where _OnClick passes true.
        transform.FindChild("BtnList/Btn_Inlay/Lock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse(26, false));
        transform.FindChild("BtnList/Btn_TaoZhuang/Lock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse(75, false));
        transform.FindChild("BtnList/Btn_XiLian/Lock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse(28, false));
        transform.FindChild("BtnList/Btn_Sagecraft/Lock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse(85, false));
        transform.FindChild("BtnList/Btn_ZJ/Lock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse(108, false));

		upl = transform.FindChild("UIEquipList").GetComponent<UIEquipmentList>();
		tranCheck = transform.FindChild("BtnList/Checkmark");
	}

	public override void Show ()
	{
		// A SpecialType of 0 from SetGoWayInfo lands here and falls back to Upgrade.
		if (openType==0) openType = EquipUIType.Upgrade;
		ShowByType(openType);
        ShowRed();
		base.Show ();
	}

	public override void Hide ()
	{
		CloseCurUIByType();
		base.Hide ();
	}

	public override void InitUI ()
	{
		Init ();
		base.InitUI ();
	}

	UIEquipmentList upl;
	UIUpgrade uiUpgrade;
	UIInlay uiInlay;
	UIRefine uirefine;
	UIEquipSuit uiSuit;
    UISagecraft uiJL;
    UIMastery uiZJ;

	GameObject uiHelp;
    UILabel labDes;
    
    Transform tranCheck;


    GameObject RedUpgrade;
    GameObject RedRefine;
    GameObject RedInlay;
    GameObject RedTaoZhuang;
    GameObject RedJL;
    GameObject RedZJ;
    
    /// <summary>
    /// Defaults to 0, which matches no tab, so CloseCurUIByType hides nothing on the first switch.
    /// </summary>
    EquipUIType curType;

	public void Close()
	{
		Hide ();
	}

	public void ShowHelp()
	{
        // Only these three tabs have help text; for the other tabs this does nothing.
        switch (curType)
        {
            case EquipUIType.Upgrade:
                UnitySingleton<UIManager>.Instance.ShowHelp(150062, 100242, NGUIText.Alignment.Left);
                break;
				case EquipUIType.UIRefine:
					UnitySingleton<UIManager>.Instance.ShowHelp(100258, 100242, NGUIText.Alignment.Left);
					break;
				case EquipUIType.Inlay:
					UnitySingleton<UIManager>.Instance.ShowHelp(150292, 100242, NGUIText.Alignment.Left);
					break;
        }
	}

	public void HideHelp()
	{
		uiHelp.SetActive (false);
	}

	void CloseCurUIByType()
	{
        // Before Init the sub-panel fields are still null, so Hide on a window that was never
        // initialised must not touch them.
        if (!bInit) return;
		switch (curType) {
		case EquipUIType.Upgrade:
			uiUpgrade.Hide();
			break;
		case EquipUIType.Inlay:
			uiInlay.Hide();
			break;
		case EquipUIType.UIRefine:
			uirefine.HIde();
			break;
		case EquipUIType.Suit:
			uiSuit.Hide();
			break;
        case EquipUIType.UIJL:
            uiJL.Hide();
            break;
        case EquipUIType.UIZJ:
            uiZJ.Hide();
            break;
		}
	}

	public void ShowByType(EquipUIType type)
	{
		// Returning early on the same type means Show can't rebuild the current tab; curType
		// starts at 0, no tab, so the first Show opens the one asked for.
		if (curType == type)
			return;

		HideHelp ();
		CloseCurUIByType ();
		curType = type;
		// For example, Inlay (3) gives y = -90 * 2 = -180, and Upgrade (1) gives 0. The button
		// order under BtnList therefore has to follow the enum order.
		tranCheck.localPosition = new Vector3 (0, -90 * ((int)type - 1), 0);
		switch (type) {
		case EquipUIType.Upgrade:
			uiUpgrade.Show();
			upl.ShowByType(curType);
			break;
		case EquipUIType.Inlay:
			upl.ShowByType(curType);
			uiInlay.Show();
			break;
		case EquipUIType.UIRefine:
            // Refine, Sagecraft and Mastery hide the shared list, while Upgrade, Inlay and Suit
            // make it show entries for their own type.
            upl.gameObject.SetActive(false);
			uirefine.Show();
			break;
		case EquipUIType.Suit:
			upl.ShowByType(curType);
			// Opens suit set 1; ShowSuit switches to the other sets.
			uiSuit.Show(1);
			break;
        case EquipUIType.UIJL:
            upl.gameObject.SetActive(false);
            uiJL.ShowUI();
            break;
        case EquipUIType.UIZJ:
            upl.gameObject.SetActive(false);
            uiZJ.ShowUI();
            break;
		}
	}

	public  void ShowStone()
	{
	}

	public void EquipStoneChecked(int pos)
	{
	}

	public void UpdateInlay(int type)
	{
    }
    
    public void ShowUpgradeGoods(MSGS2C_UPGRADEINFO msg)
    {
        // Recomputes the upgrade red-tip state first, so the global and local red dots reflect the
        // new data before the goods are drawn.
        UIUpgrade.CheckUpgrade();
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();

		ShowRed();

		uiUpgrade.ShowUpgradeGoods (msg);
    }

    public void ShowUpgradeResult() 
    {
        uiUpgrade.ShowResult();
    }

    public void ShowSuit(string btnName)
	{
		int type = 1;
		// For "Btn_Suit_3" this gives 3. If the rest of the name does not parse, TryParse writes 0
		// into type, so the default of 1 does not survive.
		int.TryParse (btnName.Replace ("Btn_Suit_", string.Empty), out type);

		uiSuit.Show (type);
		upl.ShowByType (EquipUIType.Suit);
	}

    public void ShowEquip(bool bShow) 
    {
        upl.gameObject.SetActive(bShow);
    }

    public static bool showRefineTip = false; //是否继续提示
    public static bool bRefreshInlayGood = false;
    /// <summary>
    /// Each flag is cleared as soon as it is handled, so one request runs once. The refine request
    /// is cleared even when the refine panel is inactive.
    /// </summary>
    private void FixedUpdate()
    {
        if (showRefineTip) 
        {
            showRefineTip = false;
            if (uirefine.gameObject.activeSelf)
            {
                uirefine.ContinueTryRefine();
            }
        }

        if (bRefreshInlayGood)
        {
            upl.RefreshCurGood();
            uiInlay.RefreshCurGood();
            bRefreshInlayGood = false;
        }

		if (bRefreshRedTip&&bInit) {
			ShowRed ();
			bRefreshRedTip = false;
		}
    }
	/// <summary>
	/// Combines the sub-systems' flags for callers outside the window; inlay has no part, just as
	/// ShowRed always turns the inlay dot off.
	/// </summary>
	public static bool RedTip
	{
 		get{
			return UIUpgrade.RedTip||UIRefine.RedTip||UISagecraft.HaveRedTip||UIMastery.HaveAllRedTip;
		}
	}

	/// <summary>
	/// Recomputes each sub-system's red-tip state; call this before reading RedTip or ShowRed so
	/// they don't read old values.
	/// </summary>
	public static void CheckEquipment()
	{
		UIUpgrade.CheckUpgrade();
		UIRefine.CheckEquipCanRefine();
		UISagecraft.CheckRedTip();
		UnitySingleton<DataManager>.Instance.CheckOneThingCanDo(2);
		UIMastery.CheckAllRedTip ();
	}

	public void ShowRed()
	{
		RedUpgrade.SetActive (UIUpgrade.RedTip);
		RedInlay.SetActive (false);
        RedRefine.SetActive(UIRefine.RedTip);
        RedJL.SetActive(UISagecraft.HaveRedTip);
        // Unlike the other dots, this one also needs function 108 to be usable.
        RedZJ.SetActive(UIMastery.HaveAllRedTip && UnitySingleton<DataManager>.Instance.FunctionCanUse(108, false));
    }

    /// <summary>
    /// The name is the clicked button's GameObject name. A tab whose function check fails is not
    /// opened, and the current tab stays.
    /// </summary>
    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_Upgrade":
                ShowByType(EquipUIType.Upgrade);
                break;
            case "Btn_XiLian":
                if (UnitySingleton<DataManager>.Instance.FunctionCanUse(28, true))
                    ShowByType(EquipUIType.UIRefine);
                break;
            case "Btn_Inlay":
                if (UnitySingleton<DataManager>.Instance.FunctionCanUse(26, true))
                    ShowByType(EquipUIType.Inlay);
                break;
            case "Btn_TaoZhuang":
                if (UnitySingleton<DataManager>.Instance.FunctionCanUse(75, true))
                    ShowByType(EquipUIType.Suit);
                break;
            case "Btn_Sagecraft":
                if (UnitySingleton<DataManager>.Instance.FunctionCanUse(85, true))
                    ShowByType(EquipUIType.UIJL);
                break;
            case "Btn_ZJ":
                if (UnitySingleton<DataManager>.Instance.FunctionCanUse(108, true))
                    ShowByType(EquipUIType.UIZJ);
                break;
        }
    }

    /// <summary>
    /// 设置传闻跳转界面的参数
    /// </summary>
    internal static void SetGoWayInfo(GoWayInfo gwInfo)
    {
        // The raw SpecialType is cast straight to EquipUIType with no range check, and Show opens
        // it the next time the window opens.
        openType = (EquipUIType)gwInfo.SpecialType;
    }
}
