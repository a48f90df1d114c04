/// <summary>
/// State ids the server names in a progress-bar message (nActionID); sitting down is RoleState.STATE_SITDOWN.
/// </summary>
public enum STATE
{
    NSTATE_SITDOWN_USE = RoleState.STATE_SITDOWN,
}
