/// <summary>
/// Static front over one shared LoginState instance. Each ELoginState value is cast to int and
/// passed to StateBase, where listeners are kept per state. The overloads without a value pass 100,
/// so the transition fires at once.
/// </summary>
public class LoginState : StateBase
{
    public LoginState()
    {
    }

    private static LoginState loginState = new LoginState();

    public static void SetState(ELoginState state)
    {
        loginState.SetState((int)state, 100, null);
    }


    public static void SetState(ELoginState state, int value)
    {
        loginState.SetState((int)state, value, null);
    }

    public static void SetState(ELoginState state, params object[] info)
    {
        loginState.SetState((int)state, 100, info);
    }

    public static void AddListener(StateEventHandler handler, ELoginState state)
    {
        loginState.AddListener(handler, (int)state);
    }

    public static void DelListener(StateEventHandler handler, ELoginState state)
    {
        loginState.DelListener(handler, (int)state);
    }
}
