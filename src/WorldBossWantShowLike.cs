/// <summary>
/// Tab a jump link asks UIKFBoss for (GoWayInfo.SpecialType): TuiTa is tab 6, the one behind the same
/// unlock check (btn_Boss_6); ManFuPoint is not a tab of this window (it closes it), 7.
/// </summary>
public enum WorldBossWantShowLike
{
    TuiTa = 6,
    ManFuPoint = 7,
}
