/// <summary>
/// AppConfig switch ids (XMLAppConfig.FunctionCanUse takes an int, hence constants): the notice is 1, the switch
/// UILogin_Fast shows its notice button by.
/// </summary>
public static class EFunctionType
{
    public const int EFT_Notice = 1;
}
