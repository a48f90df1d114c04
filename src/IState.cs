/// <summary>
/// State holder that reports its previous and current state, with handlers registered per state
/// value.
/// </summary>
public interface IState
{
    int PreState { get; }
    int CurrentState { get; }

    void AddListener(StateEventHandler handler, int state);
    void DelListener(StateEventHandler handler, int state);
}
