/// <summary>
/// Camp battle message with subtype 14 carrying nScore, selfExploit and a CampPlayer playerlist
/// named by num's Member attribute; nScore keeps its default.
/// </summary>
public class MSGS2C_RESULTCAMPBATTLE : MSGS2C_CAMPBATTLE
{
	[Member(0)]
	public int nScore;
    
	[Member(1)]
	public int selfExploit;
    
	[Member(2, "playerlist")]
	public int num;

	[Member(3)]
	public CampPlayer[] playerlist;

	public MSGS2C_RESULTCAMPBATTLE() : base(14)
	{
		this.num = 0;
		this.selfExploit = 0;
	}
}
