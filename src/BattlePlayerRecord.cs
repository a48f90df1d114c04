/// <summary>
/// One player's line in the battlefield result (MSGS2C_BATTLE_RESULT.data): who, with what job and job
/// stage, and the kills, deaths and assists UIBattleResult sorts and shows.
/// </summary>
public class BattlePlayerRecord
{
	[MemberAttribute(0)]
	public uint roleid;
	[MemberAttribute(1, 32)]
	public string name;
	[MemberAttribute(2)]
	public byte occ;
	[MemberAttribute(3)]
	public byte occStage;
	[MemberAttribute(4)]
	public int kills;
	[MemberAttribute(5)]
	public int dies;
	[MemberAttribute(6)]
	public int assists;
}
