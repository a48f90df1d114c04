/// <summary>
/// Player fight property ids (Player.GetPlayerFightProperty): 13 is the defence, the value the map
/// and elder checks compare with a required defence.
/// </summary>
public enum EFightingProperty
{
    Property_defence = 13,
}
