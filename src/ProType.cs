/// <summary>
/// Stat types of a stigmata star level (SHStarInfo.SHProInfo), the IDs UISHshengjie reads by
/// number: 6451 HP, 6452 attack, 6453 defence, 6454 skill bonus (hundredths of a percent). The
/// PvP/PvE bonus (ten-thousandths of the base) takes the next ID, 6455.
/// </summary>
public enum ProType
{
    Award_PartHp = 6451,
    Award_PartAtk = 6452,
    Award_PartDEF = 6453,
    Award_PartSkillAddPer = 6454,
    Award_PartPvPAndPvE = 6455,
}
