/// <summary>
/// Values of ActiveInfo.ActiveState as ActiveManager.SetActiveInfo sets them: 3 is the ten minutes
/// before today's slot opens, when the activity is announced.
/// </summary>
public static class ACTIVE_TYPE
{
    public const int ACT_InPrepare = 3;
}
