/// <summary>
/// Region map types (GameMaps' MapType, read through SceneManager.GetMapType). 101 is the military
/// camp, the number Building, UIQuest and UIEffect compare with for the same check.
/// </summary>
public enum MapType
{
    MAPTYPE_MILITARYCAMP = 101,
}
