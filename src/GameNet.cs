/// <summary>
/// Adds nothing to BaseNet; BaseNet tests for this type to report game-server connection stages.
/// </summary>
public class GameNet : BaseNet
{
    public GameNet() : base()
    {
    }
}
