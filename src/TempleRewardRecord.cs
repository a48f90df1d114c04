
/// <summary>
/// 守护季候-记录
/// </summary>
public class TempleRewardRecord
{
    /// <summary>
    /// Both index and count are set to zero in the constructor.
    /// </summary>
    public int index;
    public int count;

    public TempleRewardRecord()
    {
        index = 0;
        count = 0;
    }
}
