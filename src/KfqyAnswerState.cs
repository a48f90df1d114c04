/// <summary>
/// Answer states internal to the assembly, numbered 0 to 2 from CantChange.
/// </summary>
internal enum KfqyAnswerState
{
    CantChange,
    OnlyOnceTime,
    Unlimited
}
