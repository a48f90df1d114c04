/// <summary>
/// GoWayInfo.SpecialType of the windows a go-way opens: KorBind opens the account-bind window on its
/// bind page (1, the value DisposeOpen gives a SpecialType of 0).
/// </summary>
public enum eSpecialType
{
    KorBind = 1,
}
