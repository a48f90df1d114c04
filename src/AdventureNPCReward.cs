/// <summary>
/// Star and state byte pair, both zeroed on construction; AdventureNPCStar holds an array of these.
/// </summary>
public class AdventureNPCReward
{
	[Member(0)]
	public byte star;

	[Member(1)]
	public byte state;

	public AdventureNPCReward()
	{
		this.star = 0;
		this.state = 0;
	}
}
