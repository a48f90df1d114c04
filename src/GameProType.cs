/// <summary>
/// Addon property IDs of the Genie's own stats (the keys of Player.GetGenieProValue): its extra attack
/// range is EGAP_PET_MIN_ATK to EGAP_PET_MAX_ATK, and the pet attack line is named after EGAP_PET_ATK.
/// </summary>
public enum GameProType
{
	PET_EXTRA_ATK = EGOODS_ADDON_PRO.EGAP_PET_ATK,
	S_Genie_Extra_Atk = EGOODS_ADDON_PRO.EGAP_PET_MIN_ATK,
	Max_Genie_Extra_Atk = EGOODS_ADDON_PRO.EGAP_PET_MAX_ATK
}
