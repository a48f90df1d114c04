/// <summary>
/// Function-limit IDs the cross-server boss window checks: 13 the guild (Btn_Trade's ID); the evil map's
/// ID appears nowhere as a number and takes one no other caller uses.
/// </summary>
public enum EFunctionOpen
{
	EFO_Guild = 13,
	EFO_EvilMap = 118
}
