/// <summary>
/// The player a private chat or a social row is about: name, role ID, level, knight rank (军衔) and
/// intimacy, as FriendInfo.GetUIRoleInfo and the "chat with" buttons build it.
/// </summary>
public class UIChatRoleInfo
{
	public string pname;
	public uint pid;
	public uint lv;
	public uint junxian_id;
	public int intimacy;

	public UIChatRoleInfo(string name, uint id, uint level, uint junxian, int intimacyValue = 0)
	{
		pname = name;
		pid = id;
		lv = level;
		junxian_id = junxian;
		intimacy = intimacyValue;
	}
}
