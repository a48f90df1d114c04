/// <summary>
/// GoWayInfo.OpenType: how a go-way reaches its content (1 opens a UI; 2 NPC, 3 script, 4 room).
/// </summary>
public enum eOpenType
{
    JumpUI = 1,
}
