/// <summary>
/// Logic-to-client params of some message families (CMD.MSG_LOGIC2C_MSERVERANSWER, _SEAL, _CHARM_VALUE, _POKEDEX, _ELESKILL).
/// </summary>
public enum eLogicCmd : byte
{
    MSERVERANSWER = 127,
    SEAL = 130,
    CHARM = 132,
    POKEDEX = 134,
    ELESKILL = 135,
}
