
/// <summary>
/// 竞技记录
/// </summary>
public class DuelRecod
{
    public string strName;
    /// <summary>
    /// The result is kept as one raw byte, and the constructor sets it to zero.
    /// </summary>
    public byte ucResult;

    public DuelRecod()
    {
        strName = string.Empty;
        ucResult = 0;
    }
}
