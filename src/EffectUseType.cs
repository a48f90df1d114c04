/// <summary>
/// Effect use kinds whose single member is 1, so zero is no member.
/// </summary>
public enum EffectUseType
{
    NormlSkillEffect = 1
}
