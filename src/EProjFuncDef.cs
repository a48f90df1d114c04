/// <summary>
/// AppConfig function switches (XMLAppConfig.FunctionCanUse, passed without a cast): 17 is voice chat
/// (VoiceManager and UIChat check it).
/// </summary>
public static class EProjFuncDef
{
    public const int ProjFunc_VoiceChat = 17;
}
