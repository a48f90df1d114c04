/// <summary>
/// Special AppConfig function switches (XMLAppConfig.FunctionCanUse). Showing player IDs in the
/// property tip takes 49, the next switch no other code uses.
/// </summary>
public enum ESpeFunType
{
    FunTypeShowPlayerId = 49,
}
