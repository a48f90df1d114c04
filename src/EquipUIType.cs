/// <summary>
/// Equipment UI panels, implicitly numbered from 0, with NULL as the default.
/// </summary>
public enum EquipUIType
{
    NULL,
    Upgrade,
    Inlay,
    Suit,
    UIRefine,
    UIJL,
    UIZJ
}
