/// <summary>
/// Three UI types; only UIAccumulateMoney adds a member, an int-keyed update method.
/// </summary>
public class DeathTip : UIWindow
{

}
public class Item_Accumulate : UIController
{

}
public class UIAccumulateMoney : UIWindow
{
    public void UpDateAccumulate(int nID)
    {
    }
}
