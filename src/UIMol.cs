/*
 * Mol window with two tabs, info and make. They switch on toggle clicks or when other code sets
 * the static WantShowMakeID. FixedUpdate also refreshes the info tab's red tip when bRefreshRed is
 * set.
 */
using UnityEngine;

public class UIMol : UIWindow {
	public static int WantShowMakeID = 0;
	public static bool bRefreshRed = false;

	private bool bInit = false;
	private MolUIType CurShowType = MolUIType.NULL;
	private enum MolUIType
	{//打开ui的类型
		NULL = 0,
		MolUI = 1,
		MolMake = 2,
	}
	
	UIMolInfo uiMi = null;
	UIMolMake uiMake = null;
	Transform tranCheck = null;
	
	public static bool HaveRedTip
	{
		get
		{
			return UIMolInfo.HaveRedTip;
		}
	}
	
	private GameObject objInfoRed;
	
	private void InitComponet()
	{
		if( bInit ) 
		{
			return ;
		}
		bInit = true;
		tranCheck = transform.FindChild("Toggles/tranCheck");
		uiMi = transform.FindChild("UIMolInfo").GetComponent<UIMolInfo>();
		uiMake = transform.FindChild("UIMolMake").GetComponent<UIMolMake>();
		objInfoRed = transform.FindChild("Toggles/ToggleMolInfo/sprRedTip").gameObject;
	}
	public override void Show()
	{
		base.Show();
		
		InitComponet();
		CloseCurShow();
		objInfoRed.SetActive(HaveRedTip);
		ShowUIByType(MolUIType.MolUI);
		
	}
	
	private void ShowUIByType(MolUIType wut, int showID = 0)
	{
		// Asking for the tab already shown does nothing, so a make ID requested while the make tab
		// is open does not reach uiMake.Show.
		if(wut == CurShowType) return ;
		CloseCurShow();
		CurShowType = wut;
		// The check marker moves 90 units down per tab: 0 for MolUI and -90 for MolMake.
		tranCheck.localPosition = new Vector3(0f, -90*((int)wut-1) , 0f);
		switch(wut)
		{
			case MolUIType.MolUI:
				uiMi.Show();
				break;
			case MolUIType.MolMake:
				uiMake.Show(showID);
				break;
		}
	}
	
	private void CloseCurShow()
	{
		switch(CurShowType)
		{
			case MolUIType.MolUI:
				uiMi.Hide();
				break;
			case MolUIType.MolMake:
				uiMake.Hide();
				break;
		}
		CurShowType = MolUIType.NULL;
	}
	
	public void _OnClick(string btnName)
	{
		switch(btnName)
		{
			case "ToggleMolInfo":
				ShowUIByType(MolUIType.MolUI);
				break;
			case "ToggleMolMake":
				ShowUIByType(MolUIType.MolMake);
				break;
		}
	}
	
	void FixedUpdate()
	{
		// Static requests wait until Show has initialised the window.
		if( !bInit ) 
			return ;
		
		if(WantShowMakeID > 0)
		{
			int ShowMakeID = WantShowMakeID;
			WantShowMakeID = 0;
			ShowUIByType(MolUIType.MolMake, ShowMakeID);
		}
		
		if(bRefreshRed)
		{
			bRefreshRed = false;
			objInfoRed.SetActive(HaveRedTip);
		}
		
	}
}
