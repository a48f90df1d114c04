/// <summary>
/// Stigmata skill ids (ShengHenConfig SHSkillInfo.id). The base-power skill appears nowhere as a
/// number; it is taken as the first id, 1.
/// </summary>
public enum SHSkillType
{
    Stigmata_BaseProValue = 1,
}
