/// <summary>
/// Equip mode states for a role, with explicit values 1 and 2.
/// </summary>
public enum ERoleModeState
{
    Equip_First = 1,
    Equip_Update = 2
}
