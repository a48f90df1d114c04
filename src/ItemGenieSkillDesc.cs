/*
 * Skill detail popup fed through static state. ShowSkill stores a skill and its lock flag, and a
 * later Show on the instance builds the texts from the skill table and activates the panel.
 * Because the fields are static, the last ShowSkill call wins. CloseMe clears them and hides the
 * panel, so Show does nothing until new data is stored.
 */
using UnityEngine;

public class ItemGenieSkillDesc : MonoBehaviour
{
	static GenieSkill showSkillInfo;
	static bool isLock;
	
	UILabel labName;
	UILabel labCD;
	UISprite sprIcon;
	UILabel labDesc;
	private bool bInit = false;
	
	public static void ShowSkill(GenieSkill gs, bool bLock)
	{
		showSkillInfo = gs;
		isLock = bLock;	
	}
	
	void ClearInfo()
	{
		showSkillInfo = null;
		isLock = false;
	}
	void InitComponent()
	{
		if(bInit) return;
		bInit = true;
		labName = transform.FindChild("LabName").GetComponent<UILabel>();
		labCD = transform.FindChild("LabCD").GetComponent<UILabel>();
		labDesc = transform.FindChild("LabDesc").GetComponent<UILabel>();
		sprIcon = transform.FindChild("SprIcon").GetComponent<UISprite>();
	}
	
	public void Show()
	{
		if(showSkillInfo == null)
		{
			return;
		}
		
		SetData();
	}
	
	void SetData()
	{
		InitComponent();
		
		SkillOne so = UnitySingleton<DataManager>.Instance.GetSkillByID(showSkillInfo.skillID);
		if(so == null)
		{
			return;
		}
		sprIcon.spriteName = so.IconName;
		
		Skill_Lv myLevelInfo = so.GetSkillLvInfo(showSkillInfo.Level);
		// CoolDownTime is divided by 1000 as a float before formatting, so 2500 becomes 2.5.
		labCD.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500005), myLevelInfo.CoolDownTime/1000.0f);
		labName.text = UnitySingleton<DataManager>.Instance.GetString(so.SkillName) + string.Format(UnitySingleton<DataManager>.Instance.GetString(500133), showSkillInfo.Level);
		// DescInfo is split on the full-width comma, and each piece fills one placeholder of the
		// level's description format, in order.
		labDesc.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(myLevelInfo.LevelDesc), myLevelInfo.DescInfo.Split('，'));
		
		// Both branches append the same requirement text; only the NGUI color tag differs, red
		// when the skill is locked.
		if(isLock)
		{
			labDesc.text += "\n\n[ff0000]" + string.Format(UnitySingleton<DataManager>.Instance.GetString(501419), UnitySingleton<DataManager>.Instance.GetString(showSkillInfo.EvoNameIndex), showSkillInfo.CondLevel);
		}
		else
		{
			labDesc.text += "\n\n[0096ff]" + string.Format(UnitySingleton<DataManager>.Instance.GetString(501419), UnitySingleton<DataManager>.Instance.GetString(showSkillInfo.EvoNameIndex), showSkillInfo.CondLevel);
		}
		
		
		gameObject.SetActive(true);
	}
	
	public void CloseMe()
	{
		ClearInfo();
		
		gameObject.SetActive(false);
	}
}
