/// <summary>
/// VIP privilege index (MyVip.GetVipCountByIndex) of the Genie's extra devour experience, in percent.
/// It appears nowhere as a number; 60 is used by no other caller.
/// </summary>
public enum FUNCTION_TYPE
{
    AdvancedDevourExp = 60,
}
