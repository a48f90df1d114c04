/// <summary>
/// Item kinds implicitly numbered 0 to 2, with Goods as the default.
/// </summary>
public enum ItemType
{
    Goods,
    Pet,
    Moling
}
