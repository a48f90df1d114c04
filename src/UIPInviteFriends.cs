/*
 * Top-level window with invite and recall tabs: Show(true) calls SDKManager.sdk.FBFriends(), runs
 * Init once, then shows the checkmark and pane matching the static ShowTypeUI.
 */
using UnityEngine;


public class UIPInviteFriends : MonoBehaviour {

	private GameObject Check_InF , Check_ReF;
	private Mail_InviteFriend uiInviteFriend;
	private Mail_RecallFriend uiRecallFriend;

	private bool bInit = false;
	/// <summary>
	/// Static, so the last chosen tab persists across openings; nul is treated as the invite tab.
	/// </summary>
	public static int ShowTypeUI = 0;

	void Init()
	{
		if(bInit) return;
		bInit = true;
		uiInviteFriend = transform.FindChild("InviteFriend").GetComponent<Mail_InviteFriend>(); 
		uiRecallFriend = transform.FindChild("RecallFriend").GetComponent<Mail_RecallFriend>(); 
		
		Check_InF = transform.FindChild("TopBtn/T_IF/Checkmark").gameObject;
		Check_ReF = transform.FindChild("TopBtn/T_RF/Checkmark").gameObject;
	}

	public void Show(bool bshow)
	{
		if (bshow) 
		{
			SDKManager.sdk.FBFriends();
			Init();
			// An unset tab defaults to invite before the checkmark and pane are drawn.
			if (ShowTypeUI == (int)pInfolistPage.EnumPanel.nul) 
			{
				ShowTypeUI = (int)pInfolistPage.EnumPanel.IF;
			}
			ShowCheck ();
			ShowUIFriend ();
			gameObject.SetActive(bshow);
		} 
		else 
		{
			gameObject.SetActive(bshow);
		}
	}

	private void ShowUIFriend()
	{
		// Both panes are hidden first, so at most one is visible after the switch.
		uiInviteFriend.Hide();
		uiRecallFriend.Hide();
		switch (ShowTypeUI) 
		{
			case (int)pInfolistPage.EnumPanel.nul:
			case (int)pInfolistPage.EnumPanel.IF:
				uiInviteFriend.Show();
				break;
			
			case (int)pInfolistPage.EnumPanel.RF:
				// For RF, the recall pane is shown.
				uiRecallFriend.Show();
				break;
		}
	}

	private void ShowCheck()
	{
		// Both checkmarks are cleared first, matching ShowUIFriend, so only the current tab's mark
		// is on.
		Check_InF.SetActive(false);
		Check_ReF.SetActive(false);
		switch (ShowTypeUI) 
		{
		case (int)pInfolistPage.EnumPanel.nul:
		case (int)pInfolistPage.EnumPanel.IF:
			Check_InF.SetActive(true);
			break;

		case (int)pInfolistPage.EnumPanel.RF:
			Check_ReF.SetActive(true);
			break;
		}
	}
}
