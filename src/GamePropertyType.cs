/// <summary>
/// Base property addon ids (GameBasePropertyInfo.AddId, the EGOODS_ADDON_PRO base values).
/// </summary>
public enum GamePropertyType
{
    ATK = EGOODS_ADDON_PRO.EGAP_BASE_ATK,
}
