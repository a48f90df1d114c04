/// <summary>
/// Which red dot an activity (ActiveInfo.RedTipType) shows: 0 none, 1 the arena's.
/// </summary>
public enum ActiveRedTip
{
	None = 0,
	Arena = 1
}
