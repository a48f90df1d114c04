/// <summary>
/// Static front over one shared PlayerState instance. It forwards EPlayerState transitions and
/// listener changes to StateBase as ints and keeps its own copy of the last state for
/// GetPlayerState.
/// </summary>
public class PlayerState : StateBase
{
    public PlayerState()
    {
    }

    private static PlayerState playerState = new PlayerState();
    /// <summary>
    /// Starts as Fight and is updated only by the single-argument SetState. The value and info
    /// overloads leave it unchanged, even when they fire a transition.
    /// </summary>
    private static EPlayerState eplayerState = EPlayerState.Fight;

    public static void SetState(EPlayerState state)
    {
        eplayerState = state;
        playerState.SetState((int)state, 100, null);
    }

    public static EPlayerState GetPlayerState()
    {
        return eplayerState;
    }

    public static void SetState(EPlayerState state, int value)
    {
        playerState.SetState((int)state, value, null);
    }

    public static void SetState(EPlayerState state, params object[] info)
    {
        playerState.SetState((int)state, 100, info);
    }

    public static void AddListener(StateEventHandler handler, EPlayerState state)
    {
        playerState.AddListener(handler, (int)state);
    }

    public static void DelListener(StateEventHandler handler, EPlayerState state)
    {
        playerState.DelListener(handler, (int)state);
    }
}
