/// <summary>
/// Hotkey slots (Player.HotKey, PlayerManager.SendSetKey takes a byte) used as once-only flags. The
/// ancient temple rank guide flag appears nowhere as a number; slot 30 is used by no other code.
/// </summary>
public static class HotkeyType
{
    public const byte AncientRank = 30;
}
