/// <summary>
/// Hot-key slots that hold the social settings (PlayerManager.SendSetKey / Player.HotKey): 21-23 ban friend,
/// team and guild requests (1 = banned), 24 the automatic use of the deity form (0 = on).
/// </summary>
public enum ENUM_SOCIALSET_ID
{
	SOCIALSET_ID_ALLOW_RFRIEND = 21,
	SOCIALSET_ID_ALLOW_RTEAM = 22,
	SOCIALSET_ID_ALLOW_RTRADE = 23,
	SOCIALSET_ID_USE_SHENMO = 24
}
