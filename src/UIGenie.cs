/*
 * Main genie window that switches between an upgrade panel and an evolution panel and shows
 * red-dot hints on their tabs. Other scripts signal it through static flags. FixedUpdate polls
 * bRefreshRed and ShowSkillDetail and clears them. SpecialID, set through SetGoWayInfo, picks the
 * starting panel once per Show. The red-dot state comes from the static checks of UIGenieUp and
 * UIGenieEvolution and from the player's genie spirit.
 */
using UnityEngine;

public class UIGenie : UIWindow
{
	public static int SpecialID = 0;
	public static int SpecialID2 = 0;

	public static bool ShowSkillDetail = false;
	public static bool bRefreshRed = false;
	
	UIGenieUp uiUp;
	UIGenieDecompose uiDecompos;
	UIGenieEvolution uiEvo;
	ItemGenieSkillDesc itemSkillDesc;
	
	Transform tranCheck;
	
	int ShowType = 0;
	
	GameObject objUpRed;
	GameObject objEveRed;
	GameObject objJpRed;

	static bool HaveGenieSpirit = false;
	
	public static bool HaveRedTip
	{
		get
		{
			return UIGenieUp.HaveRedTip || UIGenieEvolution.HaveRedTip || HaveGenieSpirit;
		}
	}
	
	public static void CheckAllRed()
	{
		UIGenieUp.CheckUp();
		UIGenieEvolution.CheckRed();
		CheckJpRed();
	}
	
	public static void CheckJpRed()
	{
		HaveGenieSpirit = UnitySingleton<PlayerManager>.Instance.MainPlayer.HaveSpirit(SpiritType.GenieSpirit);
	}
	
	private bool bInit = false;
	void InitComponent()
	{
		if(bInit) return;
		bInit = true;
		uiUp = transform.FindChild("UIGenieBase").GetComponent<UIGenieUp>();
		uiDecompos = transform.FindChild("GoodsOperate").GetComponent<UIGenieDecompose>();
		uiEvo = transform.FindChild("UIGenieEvolution").GetComponent<UIGenieEvolution>();
		itemSkillDesc = transform.FindChild("UIGenieSkill").GetComponent<ItemGenieSkillDesc>();
		objUpRed = transform.FindChild("Toggles/ToggleUp/Red").gameObject;
		objEveRed = transform.FindChild("Toggles/ToggleEvolution/Red").gameObject;
		tranCheck = transform.FindChild("Toggles/TranCheck");
		objJpRed = uiUp.transform.Find("Btn_GenieJP/Red").gameObject;	
	}
	
	public void ShowEvoDecompose()
	{
		uiDecompos.Show(2);
	}
	
	public void ShowUpDecompose()
	{
		uiDecompos.Show(1);
	}
	
	public override void Show()
	{
		base.Show();
		CheckAllRed();
		InitComponent();
		
		// ShowType is reset to 0 after closing, so ShowUIByType does not take its early return
		// when the same panel is requested again.
		CloseCurType();
		ShowType = 0;
		if(SpecialID > 0)
		{
			ShowUIByType(SpecialID);
		}
		else
		{
			ShowUIByType(1);
		}
		
		SetRed();
		// SpecialID is consumed here, so the next Show opens the upgrade panel unless it is set
		// again.
		SpecialID = 0;
	}
	
	public override void Hide()
	{
		base.Hide();
	}
	
	public void _OnClick(string btnName)
	{
		switch (btnName) 
		{
			case "ToggleUp":
				ShowUIByType(1);
				break;
			case "ToggleEvolution":
				ShowUIByType(2);
				break;
		}
	}
	
	void SetRed()
	{
		objUpRed.SetActive(UIGenieUp.HaveRedTip || HaveGenieSpirit);
		objEveRed.SetActive(UIGenieEvolution.HaveRedTip);
		objJpRed.SetActive(HaveGenieSpirit);
	}
	
	void ShowUIByType(int type)
	{
		if(ShowType == type)
		{
			return;
		}
		CloseCurType();
		
		ShowType = type;
		
		// Moves the tab highlight 90 units per tab: type 1 sits at 0 and type 2 at -90.
		tranCheck.localPosition = new Vector3(0, -90 * (type - 1), 0);
		
		switch(ShowType)
		{
		case 1:uiUp.Show();
			itemSkillDesc.CloseMe();
			uiDecompos.HideMe();
			
			break;
		case 2:uiEvo.Show();
			itemSkillDesc.CloseMe();
			uiDecompos.HideMe();
			break;
		}
	}
	
	void CloseCurType()
	{
		switch(ShowType)
		{
		case 1:uiUp.Hide();
			break;
		case 2:uiEvo.Hide();
			break;
		}
	}
	
	/// <summary>
	/// Polling these static flags lets item scripts that hold no window reference trigger a red-dot
	/// refresh or the skill popup. Each flag is cleared before acting, so a request runs once.
	/// </summary>
	void FixedUpdate()
	{
		if(bRefreshRed)
		{
			bRefreshRed = false;
			SetRed();	
		}
		
		if(ShowSkillDetail)
		{
			ShowSkillDetail = false;
			itemSkillDesc.Show();
		}
	}
	
	internal static void SetGoWayInfo(GoWayInfo gwInfo)
	{
		SpecialID = gwInfo.SpecialType;
		SpecialID2 = gwInfo.SpecialType2;
	}
}
