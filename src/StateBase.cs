/*
 * Tracks a current and a previous int state, per-state progress toward a transition and per-state
 * lists of handlers. SetState either fires at once or adds partial values until they reach 100. It
 * then records the change and calls SetEvent, which runs the handlers registered for the new state
 * with the caller's info.
 */
using System.Collections.Generic;

public abstract class StateBase : IState
{
    /// <summary>
    /// Handlers per state id. A handler added twice is kept twice and runs twice.
    /// </summary>
    private Dictionary<int, List<StateEventHandler>> StateEvents = new Dictionary<int, List<StateEventHandler>>();

    /// <summary>
    /// Partial progress per state. An entry exists only while its sum is below 100.
    /// </summary>
    private Dictionary<int, int> StateValue = new Dictionary<int, int>();

    protected StateBase()
    {
    }

    public int PreState { get; private set; }

    public int CurrentState { get; private set; }

    public void AddListener(StateEventHandler handler, int state)
    {
        if (!StateEvents.ContainsKey(state))
        {
            StateEvents.Add(state, new List<StateEventHandler>());
        }
        if (StateEvents[state] == null)
        {
            StateEvents[state] = new List<StateEventHandler>();
        }

        StateEvents[state].Add(handler);
    }

    public void DelListener(StateEventHandler handler, int state)
    {
        if (!StateEvents.ContainsKey(state))
        {
            return;
        }
        if (StateEvents[state] == null)
        {
            return;
        }

        // List.Remove drops only the first matching handler, so a handler added twice needs two
        // calls to remove it.
        StateEvents[state].Remove(handler);
    }

    public void SetState(int state, int value, params object[] info)
    {
        // Values under 100 are summed per state. With 40, 40, 40 the sums are 40, then 80 (both
        // return with no change), then 120, which clears the entry and fires. Negative values
        // lower the sum, and 100 or more fires directly.
        if (value < 100)
        {
            if (StateValue.ContainsKey(state))
            {
                StateValue[state] += value;
            }
            else
            {
                StateValue[state] = value;
            }

            if (StateValue[state] < 100)
            {
                return;
            }
            StateValue.Remove(state);
        }

        // Runs even when the new state equals the current one, so PreState then equals
        // CurrentState and the handlers fire again.
        PreState = CurrentState;
        CurrentState = state;

        if (LOG.Log)
        {

            UnityEngine.Debug.Log(string.Format("--------------- [{0}] state change: {1}->{2} ", GetType(), PreState, CurrentState));
        }

        SetEvent(CurrentState, info);
    }

    private void SetEvent(int state, params object[] info)
    {
        if (StateEvents.ContainsKey(state) && StateEvents[state] != null)
        {
            // Handlers run on a copy, so a handler that adds or removes listeners during dispatch
            // does not disturb this loop. They run in the order they were added.
            StateEventHandler[] handlers = StateEvents[state].ToArray();
            for (int i = 0; i < handlers.Length; ++i)
            {
                handlers[i](info);
            }
        }
    }
}
