/// <summary>
/// Function-limit id (DataManager.FunctionCanUse) of the wing upgrade: 100, the id UIWingSystem checks
/// for its ToggleUpgrade tab.
/// </summary>
public enum SystemFunctionType
{
    WingUpLevel = 100,
}
