/// <summary>
/// Phases of the guild league week (TradeLeagueConfig.CurrTimeState): none, registration,
/// preparation and the fight.
/// </summary>
public enum ETradeLeagueTimeState
{
    ETLTState_None = 0,
    ETLTState_AskJoin = 1,
    ETLTState_Prepare = 2,
    ETLTState_BeginFight = 3,
}
