/// <summary>
/// Activity phases internal to the assembly, numbered 0 to 2 from Inactive.
/// </summary>
internal enum KfqyActivityState
{
    Inactive,
    Active,
    End
}
