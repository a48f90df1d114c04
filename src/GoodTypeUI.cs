/// <summary>
/// Compose-screen sub-types (XMLCompose UISubType) that UIHeCheng treats specially: the gold-soul (金魂)
/// recipes, crafted one at a time and gated by a level limit. No caller gives its number; it is one no
/// ordinary sub-type row is likely to use.
/// </summary>
public enum GoodTypeUI
{
	GoldSoul = 20
}
