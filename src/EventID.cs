/// <summary>
/// Keys of the events EventManager queues. No code sets one yet, so the enum has no members.
/// </summary>
public enum EventID
{
}
