/// <summary>
/// ActiveInfo.btnState as ActiveInfo.TrySetBtnState sets it; 4 is the help-fight state (uses spent but
/// the activity gives assist rewards).
/// </summary>
public enum ActiveBtnState
{
    EBS_FEVER = 4,
}
