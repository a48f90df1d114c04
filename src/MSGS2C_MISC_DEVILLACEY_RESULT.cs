/// <summary>
/// MSGS2C_MISC with subtype 62 carrying ucStarLevel, nCrossTime, nRewardPlayerExp and nRemainTime,
/// plus ServerCommonReward arrays passR and LevelR whose Member attributes carry 5. The constructor
/// zeroes the scalars and leaves both arrays null.
/// </summary>
public class MSGS2C_MISC_DEVILLACEY_RESULT : MSGS2C_MISC
{
	[Member(0)]
	public byte ucStarLevel;

	[Member(1)]
	public uint nCrossTime;

	[Member(2)]
	public uint nRewardPlayerExp;

	[Member(3)]
	public uint nRemainTime;

	[Member(4, 5)]
	public ServerCommonReward[] passR;

	[Member(5, 5)]
	public ServerCommonReward[] LevelR;

	public MSGS2C_MISC_DEVILLACEY_RESULT() : base(62)
	{
		this.ucStarLevel = 0;
		this.nCrossTime = 0u;
		this.nRemainTime = 0u;
		this.nRewardPlayerExp = 0u;
	}
}
