/// <summary>
/// Holds an owned fashion entry: its index and an end time.
/// </summary>
public class MyFashionInfo
{
    public uint mFashionIndex;
    public int endTime;

    public MyFashionInfo()
    { 
    }
}
