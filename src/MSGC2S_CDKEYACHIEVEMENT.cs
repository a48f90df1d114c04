/// <summary>
/// Sends the szCDKey string under ACHIEVEMENT_CDKEY, starting as an empty string.
/// </summary>
public class MSGC2S_CDKEYACHIEVEMENT:MSGC2S_ACHIEVEMENT
{
	[Member(0, 32)]
	public string szCDKey;	

	public MSGC2S_CDKEYACHIEVEMENT():base((byte)ACHIEVEMENT.ACHIEVEMENT_CDKEY){
       szCDKey = string.Empty;
    }
}
