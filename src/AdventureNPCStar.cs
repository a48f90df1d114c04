/// <summary>
/// Holds star, curCohesion and an AdventureNPCReward array for one id; num's Member attribute names
/// that array, and the constructor leaves data null.
/// </summary>
public class AdventureNPCStar
{
	[Member(0)]
	public int id;

	[Member(1)]
	public byte star;

	[Member(2)]
	public int curCohesion;

	[Member(3, "data")]
	public int num;

	[Member(4)]
	public AdventureNPCReward[] data;

	public AdventureNPCStar()
	{
		this.id = 0;
		this.star = 0;
		this.curCohesion = 0;
		this.num = 0;
	}
}
