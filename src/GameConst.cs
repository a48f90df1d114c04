/// <summary>
/// Wire sizes of the game messages. Role names are 32-byte fields like the other name fields of
/// the message classes.
/// </summary>
public partial class GameConst
{
    public const int ACTORMAXNAME = 32;
}
