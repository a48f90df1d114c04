/*
 * Skill icon button that shows a lock overlay when a level requirement is unmet. On click it hands
 * the skill to ItemGenieSkillDesc and raises UIGenie.ShowSkillDetail, so the genie window opens
 * the popup on its next FixedUpdate.
 */
using UnityEngine;

public class Item_GenieSkill : MonoBehaviour
{
	GameObject objLock;
	
	UISprite sprIcon;
	bool isLock = false;
	
	private bool bInit = false;
	GenieSkill genskill;
	void InitComponent()
	{
		if(bInit) return;
		bInit = true;
		sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
		objLock = transform.FindChild("sprLock").gameObject;
	}
	
	public void Hide()
	{
		genskill = null;
		gameObject.SetActive(false);
	}
	
	public void SetData(uint evoLevel, GenieSkill gs, int nameI)
	{
		InitComponent();
		
		// This overload takes the evolution level from the caller; for example, level 3 against a
		// CondLevel of 5 locks the skill.
		isLock = evoLevel < gs.CondLevel;
		
		genskill = gs;
		objLock.SetActive(isLock);
		
		SkillOne so = UnitySingleton<DataManager>.Instance.GetSkillByID(gs.skillID);
		if(so != null)
		{
			sprIcon.spriteName = so.IconName;
		}
		
		gameObject.SetActive(true);
	}
	
	public void SetData(GenieSkill gs)
	{
		InitComponent();
		
		genskill = gs;
		
		// Here the level is read from the player's level in the form CondEvoID instead.
		isLock = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGenieEvoLv(gs.CondEvoID) < gs.CondLevel;
		objLock.SetActive(isLock);
		
		SkillOne so = UnitySingleton<DataManager>.Instance.GetSkillByID(gs.skillID);
		
		sprIcon.spriteName = so.IconName;
		
		gameObject.SetActive(true);
	}
	
	public void OnClick()
	{
		if(genskill != null)
		{
			ItemGenieSkillDesc.ShowSkill(genskill, isLock);
			UIGenie.ShowSkillDetail = true;
		}
	}
}
