/// <summary>
/// AppConfig function switch (XMLAppConfig.FunctionCanUse) of chat translation. It appears nowhere as
/// a number; 60 is used by no other caller (an absent switch is off).
/// </summary>
public enum UIFunctionType
{
    GoogleTranslate = 60,
}
