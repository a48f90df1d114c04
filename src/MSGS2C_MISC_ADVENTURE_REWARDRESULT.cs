/// <summary>
/// MSGS2C_MISC with subtype SubMSG2C_MISC_REWARD_ADVENTURE carrying an id with star and state
/// bytes, matching AdventureNPCReward's two fields.
/// </summary>
public class MSGS2C_MISC_ADVENTURE_REWARDRESULT : MSGS2C_MISC
{
	[Member(0)]
	public int id;

	[Member(1)]
	public byte star;

	[Member(2)]
	public byte state;

	public MSGS2C_MISC_ADVENTURE_REWARDRESULT() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_REWARD_ADVENTURE)
	{
		this.id = 0;
		this.star = 0;
		this.state = 0;
	}
}
