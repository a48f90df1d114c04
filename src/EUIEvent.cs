/// <summary>
/// UI event values handed to IUIController callbacks, implicitly numbered 0, 1 and 2.
/// </summary>
public enum EUIEvent
{
    _11111,
    _2222222,
    _333333333
}
