/// <summary>
/// MSGS2C_MISC with subtype SubMisc_DevillaceyState carrying a ServerScSwNpcState array, each entry
/// an NPC index with HP values.
/// </summary>
public class MSGS2C_MISC_DEVILLACEY_NPC_STATE : MSGS2C_MISC
{
	[Member(0, "data")]
	public int num;

	[Member(1)]
	public ServerScSwNpcState[] data;

	public MSGS2C_MISC_DEVILLACEY_NPC_STATE() : base((byte)MSG2C_MISC_TYPE.SubMisc_DevillaceyState)
	{
		this.num = 0;
	}
}
