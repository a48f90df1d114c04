/// <summary>
/// MSGS2C_PUBLICWAR type 3 carrying nResult, basehonour and exhonour ints, all zeroed on
/// construction.
/// </summary>
public class MSGS2C_PUBLICWAR_RESULT : MSGS2C_PUBLICWAR
{
	[Member(0)]
	public int nResult;

	[Member(1)]
	public int basehonour;

	[Member(2)]
	public int exhonour;

	public MSGS2C_PUBLICWAR_RESULT() : base(3)
	{
		this.nResult = 0;
		this.basehonour = 0;
		this.exhonour = 0;
	}
}
