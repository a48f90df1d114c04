/// <summary>
/// Pages of the friend invitation panel (UIPInviteFriends.ShowTypeUI holds one as an int): nul is
/// the unset value 0 a fresh panel starts with, IF the invite pane and RF the recall pane.
/// </summary>
public class pInfolistPage
{
	public enum EnumPanel
	{
		nul = 0,
		IF = 1,
		RF = 2,
	}
}
