/// <summary>
/// What a bottom skill slot (Item_ExpSkill) does when clicked: nothing (empty), run the experience-room
/// skill script, or, for the escort quest, walk to the quest target or find the carriage. The carriage
/// config's skill Type holds the last two.
/// </summary>
public enum BottomSkill
{
	None = 0,
	ExpDD = 1,
	Carriage_FindWay = 2,
	Carriage_FindC = 3
}
