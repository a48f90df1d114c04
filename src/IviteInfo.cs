/// <summary>
/// Holds an invite entry: an id string, a time and a state byte.
/// </summary>
public class IviteInfo
{
    public string kID;
    public uint time;
    public byte state;

    public IviteInfo()
    {
        kID = string.Empty;
        time = 0;
        state = 0;
    }
}
