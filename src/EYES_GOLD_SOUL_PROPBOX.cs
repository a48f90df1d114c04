/// <summary>
/// GoodsMaterial.MainMaterial: 1 marks the main material (DataManager.GetMainMaterial).
/// </summary>
public enum EYES_GOLD_SOUL_PROPBOX
{
    NormalGoldSoul = 1,
}
