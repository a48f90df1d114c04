/// <summary>
/// Function-limit id (DataManager.FunctionCanUse) of the Genie evolution. It appears nowhere as a
/// number; 130 is used by no other caller (an id missing from the table counts as open).
/// </summary>
public enum FunctionSwitchType
{
    Type_Genie_Evolution = 130,
}
