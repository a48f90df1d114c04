/// <summary>
/// Update steps numbered upward from 1 in the declared order, _GetAppConfig through
/// _CheckAssetsOver.
/// </summary>
public enum EUpdateType
{
    _GetAppConfig = 1,
    _GetUpdateURL,
    _CheckProgram,
    _CheckAssets,
    _CheckAssetsOver
}
