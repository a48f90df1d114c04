/// <summary>
/// Static front over one shared AppState instance that casts EAppState values to int for StateBase.
/// The overloads without a value pass 100, so the transition fires at once. A smaller value only
/// adds toward 100.
/// </summary>
public class AppState : StateBase
{
    public AppState()
    {
    }

    private static AppState appState = new AppState();

    public static void SetState(EAppState state)
    {
        appState.SetState((int)state, 100, null);
    }
    public static void SetState(EAppState state, int value)
    {
        appState.SetState((int)state, value, null);
    }

    public static void SetState(EAppState state, params object[] info)
    {
        appState.SetState((int)state, 100, info);
    }

    public static void AddListener(StateEventHandler handler, EAppState state)
    {
        appState.AddListener(handler, (int)state);
    }

    public static void DelListener(StateEventHandler handler, EAppState state)
    {
        appState.DelListener(handler, (int)state);
    }
}
