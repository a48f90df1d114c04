/// <summary>
/// Kind of an asset bundle; Helper.AssetPreName gives each its file-name prefix.
/// </summary>
public enum AssetType
{
    Animator,
    Texture,
    Scene,
    XML,
    UI,
    Sound,
    Model,
    Effect,
    Material,
    Equip,
    Shader,
    Base,
    Data,
    /// <summary>
    /// Effects pooled by EffectManager; they live in the Effect bundles.
    /// </summary>
    GameEffect,
}
