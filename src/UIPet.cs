using UnityEngine;

/// <summary>
/// State of the old pet window (stars, talents, pet equipment), which no UI ID opens any more: the pet on
/// display, the requests its items and the pet handlers raise, and CheckPetAllFunction, which works out
/// whether the fighting pet can level up, rank up or raise a talent (UIPetDetailInfo.fightPetCanLU/RU/TU)
/// with the same rules as Item_PetDrug, UIPetUp and Item_TalentSkill.
/// </summary>
public class UIPet : UIWindow
{
    public static PetData CurShowPet = null;
    public static bool OpenUpChoice = false;
    public static bool bFilter = false;
    public static bool bSelEquip = false;
    public static bool bCloseEquipUI = false;
    public static bool ReFreshPetDecompose = false;
    public static bool ReFreshPetTalent = false;
    public static bool ReFreshFeed = false;
    public static bool ReFreshPetFight = false;
    public static bool RefreshRedTipShow = false;
    public static uint wantMakeUpPetID = 0;
    public static uint wantUpStarPetID = 0;
    public static uint needRefreshPetID = 0;

    public static void CheckPetAllFunction()
    {
        UIPetDetailInfo.fightPetCanLU = false;
        UIPetDetailInfo.fightPetCanRU = false;
        UIPetDetailInfo.fightPetCanTU = false;
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        if (player == null)
            return;
        PetData pet = player.GetPlayerFightPet();
        if (pet == null)
            return;
        // Level up: below its level cap with pet food in stock.
        UIPetDetailInfo.fightPetCanLU = pet.level < pet.maxLevel && player.HaveAnyRaise();
        UIPetDetailInfo.fightPetCanRU = CanRankUp(player, pet);
        UIPetDetailInfo.fightPetCanTU = CanTalentUp(pet);
    }

    /// <summary>
    /// The next star (or, from star 5, the next quality at star 1) exists, and the gold, materials and
    /// material pets it costs are at hand.
    /// </summary>
    static bool CanRankUp(Player player, PetData pet)
    {
        if (pet.Quality == 5 && pet.startRank == 5)
            return false;
        int targetQuality = pet.startRank == 5 ? pet.Quality + 1 : pet.Quality;
        int targetStar = pet.startRank == 5 ? 1 : pet.startRank + 1;
        PetSarInfo nInfo = UnitySingleton<DataManager>.Instance.GetPetStarInfo((uint)targetQuality, pet.Index, targetStar);
        if (nInfo == null)
            return false;
        if (GameCurrency.Gold < (ulong)nInfo.gold)
            return false;
        for (int i = 0; i < nInfo.petUpConsume.Count && i < 3; i++)
        {
            PetUpConsume consume = nInfo.petUpConsume[i];
            if (consume.suffid > 0)
            {
                if (player.GetSameGoodsNum(consume.suffid) < consume.count)
                    return false;
            }
            else if (!player.CheckHavePetToUp(pet.ID, consume.petindex, consume.petRank, consume.PetQuality, consume.PetLevel))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Some talent has a next level whose point cost the pet's talent points cover and whose quality
    /// and star conditions the pet meets.
    /// </summary>
    static bool CanTalentUp(PetData pet)
    {
        for (int i = 0; i < pet.petTalents.Count; i++)
        {
            PetTalentInfo pTInfo = UnitySingleton<DataManager>.Instance.GetPetTalentInfo((int)pet.petTalents[i].TalentID);
            if (pTInfo == null)
                continue;
            PetTalentLevel next = UnitySingleton<DataManager>.Instance.GetPetTalentLevelInfo(pTInfo, (int)pet.petTalents[i].TalentLv + 1);
            if (next == null)
                continue;
            if (pet.TalentPoint >= next.point
                && (pet.Quality > next.condquality || (pet.Quality == next.condquality && pet.startRank >= next.condrank)))
                return true;
        }
        return false;
    }
}
