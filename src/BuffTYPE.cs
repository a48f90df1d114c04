/// <summary>
/// The property a buff result changes (the Property2Affect attribute of a buff level's Result,
/// parsed by name in BuffR.BuffType). No code names a member, so it has none; a table that fills
/// Property2Affect needs its names added here.
/// </summary>
public enum BuffTYPE
{
}
