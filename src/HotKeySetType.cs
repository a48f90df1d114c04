/// <summary>
/// Hotkey slots (Player.HotKey): 0 is the normal attack, 1 to 10 the skill slots.
/// </summary>
public enum HotKeySetType
{
    HK_TYPE_SKILL_NORMALATK = 0,
    HK_TYPE_SKILL_ONE = 1,
    HK_TYPE_SKILL_TEN = 10,
}
