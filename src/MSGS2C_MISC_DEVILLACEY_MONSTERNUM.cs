/// <summary>
/// MSGS2C_MISC with subtype 63 carrying one monsternum int, zero by default.
/// </summary>
public class MSGS2C_MISC_DEVILLACEY_MONSTERNUM : MSGS2C_MISC
{
	[Member(0)]
	public int monsternum;

	public MSGS2C_MISC_DEVILLACEY_MONSTERNUM() : base(63)
	{
		this.monsternum = 0;
	}
}
