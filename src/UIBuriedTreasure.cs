/// <summary>
/// A UIWindow subclass that declares no members of its own.
/// </summary>
public class UIBuriedTreasure : UIWindow
{

}
