/// <summary>
/// Server property IDs of the genie (keys of Player.myGenieProInfo). The genie's own stats sit in
/// EGOODS_ADDON_PRO's EGAP_PET_MIN..EGAP_PET_MAX range (2511-2517 are named there); the two ride
/// values take the two free IDs left in that range.
/// </summary>
public enum SeverPropEnum
{
    GENIEMAXRIDEVALUE = 2518,
    GENIERIDEPROGRESS = 2519,
}
