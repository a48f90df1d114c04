/// <summary>
/// How a moling can be broken down (MolConfig's FJType): 1 can be salvaged (the FJ button, and the
/// one-key salvage list takes only type 1), 2 can be split (the CF button).
/// </summary>
public enum FJType
{
    BuYiShi = 1,
    JianZhuang = 2,
}
