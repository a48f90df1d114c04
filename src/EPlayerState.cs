/// <summary>
/// Player states start at 0, so a default EPlayerState reads as NPCTalk.
/// </summary>
public enum EPlayerState
{
	NPCTalk,
	Peace,
	Fight
}
