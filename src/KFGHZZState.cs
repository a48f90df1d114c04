/// <summary>
/// Phase of the cross-server guild league war (TradeManager.GetCurrTimeLeagueState): attacking is
/// the fight phase.
/// </summary>
public enum KFGHZZState
{
    Attacking = ETradeLeagueTimeState.ETLTState_BeginFight,
}
