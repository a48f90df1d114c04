/// <summary>
/// Monster classes implicitly numbered 0 to 11, with Normal first and Boss7 last.
/// </summary>
public enum MONSTER_CLASS
{
    Normal,
    Pro,
    Special,
    Boss,
    WorldBoss,
    Boss1,
    Boss2,
    Boss3,
    Boss4,
    Boss5,
    Boss6,
    Boss7
}
