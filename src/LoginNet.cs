/// <summary>
/// Adds nothing to BaseNet; BaseNet tests for this type to report login-server stages and log login
/// errors.
/// </summary>
public class LoginNet : BaseNet
{
    public LoginNet() : base()
    {
    }
}
