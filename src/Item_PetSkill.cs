/*
 * Shows one pet skill's icon and quality ring, or hides the cell when the skill ID isn't in the
 * game's skill data; GetSkillID and GetSkillLevel return what the last successful SetData stored.
 */
using UnityEngine;

public class Item_PetSkill : MonoBehaviour
{
	UISprite sprIcon;

	UISprite sprQuan;

	uint skillID = 0;

	uint sLevel = 0;

	bool bInit = false;

	public bool IsEmpty = true;

	void InitCompent()
	{
		if (bInit) return;
		
		bInit = true;
		sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
		sprQuan = transform.FindChild("sprQuan").GetComponent<UISprite>();
	}

	public uint GetSkillID()
	{
		return skillID;
	}

	public uint GetSkillLevel()
	{
		return sLevel;
	}

	public void SetData(uint psID,uint Level)
	{
		InitCompent();

		// Cleared before the lookup so an unknown psID leaves the cell reporting skill 0 and
		// IsEmpty true.
		skillID = 0;
		IsEmpty = true;

	
		if(UnitySingleton<DataManager>.Instance.GameHaveThisSkill((int)psID))
		{
			skillID  = psID;
			sLevel = Level;

			sprIcon.enabled = true;

			sprIcon.spriteName = UnitySingleton<DataManager>.Instance.GetSkillByID((int)psID).IconName;

			Skill_Lv mSkillLv =  UnitySingleton<DataManager>.Instance.GetSkillLVInfo((int)psID,(int)Level);

			// Without a level entry for this skill and level, the quality ring is hidden.
			if(mSkillLv != null)
			{
				
				Helper.SetSkillQualityName(sprQuan,mSkillLv.Quality);
			
			}
			else
			{
				sprQuan.enabled = false;
			}



			IsEmpty =false;
			this.gameObject.SetActive(true);
		}
		else
		{
			SetEmpty();
		}
	}

	public void SetEmpty()
	{
		this.gameObject.SetActive(false);
	}

}
