/// <summary>
/// Score grades valued 1 through 5 from D to S, so zero is no member.
/// </summary>
public enum EScore
{
    D = 1,
    C = 2,
    B = 3,
    A = 4,
    S = 5
}
