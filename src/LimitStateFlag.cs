/// <summary>
/// A role's action limits (Role.LimitState), one flag per ESHAPE_STATE_LIMIT, set from the server's
/// state bytes or from the control limits of its buffs. A non-zero flag means the action is
/// forbidden.
/// </summary>
public class LimitStateFlag
{
    private readonly byte[] states = new byte[(int)ESHAPE_STATE_LIMIT.TOTAL_SC_MAXNUM];

    public void SetState(ESHAPE_STATE_LIMIT type, int value)
    {
        if (type < 0 || type >= ESHAPE_STATE_LIMIT.TOTAL_SC_MAXNUM)
            return;
        states[(int)type] = (byte)value;
    }

    public bool GetMoveLimit()
    {
        return states[(int)ESHAPE_STATE_LIMIT.SHAPE_SC_MOVE_FORBID] != 0;
    }

    public bool GetUseitemLimit()
    {
        return states[(int)ESHAPE_STATE_LIMIT.SHAPE_SC_USEITEM_FORBID] != 0;
    }
}
