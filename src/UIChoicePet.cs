/*
 * Shows what the sacrifice pet for a rank-up must be, read from the shared UIPetUp.petConsume
 * entry: a formatted text of name, level and rank, the pet's icon, its quality frame and a star
 * bar.
 */
using UnityEngine;

public class UIChoicePet : MonoBehaviour
{
	bool bInit = false;

    UILabel labNeed;
    UISprite sprIcon;
    UISprite sprQuan;
    UISprite sprStar;

	void InitComponent()
    {
		if (bInit)
			return;
        labNeed = transform.FindChild("Lab_NeedPet").GetComponent<UILabel>();
        sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
        sprQuan = transform.FindChild("sprQuan").GetComponent<UISprite>();
        sprStar = transform.FindChild("sprStar").GetComponent<UISprite>();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        InitComponent();
        gameObject.SetActive(true);
        // If the pet index has no table entry, the window is shown but keeps its earlier contents.
        OnePetInfo restInfo = UnitySingleton<DataManager>.Instance.GetPetInfoByIndex((uint)UIPetUp.petConsume.petindex);
        if (restInfo == null)
            return;

        labNeed.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(103031), UnitySingleton<DataManager>.Instance.GetString(UIPetUp.petConsume.petShowName), UIPetUp.petConsume.PetLevel, UIPetUp.petConsume.petRank);
        sprIcon.spriteName = restInfo.baseinfo.IconName;
        // The star sprite is 35 pixels wide per rank, so rank 3 gives a bar of 105 by 33.
        sprStar.SetDimensions(35 * UIPetUp.petConsume.petRank, 33);
        Helper.SetPetQualityName(sprQuan, UIPetUp.petConsume.PetQuality);
    }
}
