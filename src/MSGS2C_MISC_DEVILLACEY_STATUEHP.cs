/// <summary>
/// MSGS2C_MISC with subtype SubMSG2C_MISC_DEVILROOM_BOSS_HP carrying a uint index and a 64-bit hp
/// value.
/// </summary>
public class MSGS2C_MISC_DEVILLACEY_STATUEHP : MSGS2C_MISC
{
	[Member(0)]
	public uint index;

	[Member(1)]
	public ulong hp;

	public MSGS2C_MISC_DEVILLACEY_STATUEHP() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_DEVILROOM_BOSS_HP)
	{
		this.index = 0u;
		this.hp = 0uL;
	}
}
