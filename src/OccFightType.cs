/// <summary>
/// How an occupation deals damage, as Helper.GetFightPower takes it: 1 physical (MathFA), 2 magic
/// (MathFB).
/// </summary>
public enum OccFightType
{
    Physical = 1,
    Magic = 2,
}
