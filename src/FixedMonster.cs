/// <summary>
/// Fixed graphics ids of special objects: 131 is the model that shows no head (BaseObject) and gets
/// no selection marker (UIManager).
/// </summary>
public enum FixedMonster
{
    MAINROLYGROPE = 131,
}
