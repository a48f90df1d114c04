using UnityEngine;

/// <summary>
/// State of the old pet window's detail panel, shared with the pet items, the pet equipment panels and
/// the pet handlers: requests to open equipment strengthening or show an equipment, refresh flags set
/// when the shown pet's data changes, and whether the fighting pet can level up (LU), rank up (RU) or
/// raise a talent (TU), as UIPet.CheckPetAllFunction works them out for the red dots.
/// </summary>
public class UIPetDetailInfo : MonoBehaviour
{
    public static uint WantStrengthEquipID = 0;
    public static bool bOpenEquipStren = false;
    public static uint wantShowEquipID = 0;
    public static bool bNeedRefreshPetData = false;
    public static bool bPetUpRefresh = false;
    public static bool fightPetCanLU = false;
    public static bool fightPetCanRU = false;
    public static bool fightPetCanTU = false;
}
