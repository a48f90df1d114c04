/*
 * Previews the skill whose ID is in the static SkillD. Show reads that ID and fills the name,
 * icon, source, tips and description. Hide resets SkillD to 0, so the ID must be set before each
 * open.
 */
using UnityEngine;

public class UISkillPreview :UIWindow
{
    bool bInit = false;
    public static int SkillD;

    UILabel labName;
    UILabel labFrom;
    UISprite sprIcon;
    UILabel labNature;
    UILabel labTips;

    void Init()
    {
        if (bInit) { return; }
        bInit = true;

        Transform skill = this.transform.FindChild("Item_SKil");

        sprIcon = skill.transform.FindChild("sprIcon").GetComponent<UISprite>();
        labName = skill.transform.FindChild("LabEName").GetComponent<UILabel>();
        labFrom = skill.transform.FindChild("LabSName").GetComponent<UILabel>();

        labNature = this.transform.FindChild("Lab_nature").GetComponent<UILabel>();
        labTips = this.transform.FindChild("Lab_Tips").GetComponent<UILabel>();
    }

    public override void Hide()
    {
        UISkillPreview.SkillD = 0;
        base.Hide();
    }
    public override void Show()
    {
        Init();
        ShowSkillInfo(UISkillPreview.SkillD);
        base.Show();
    }
    void ShowSkillInfo(int ID)
    {
        SkillOne si =UnitySingleton<DataManager>.Instance.GetSkillByID(ID);
        if (si == null)
        {
            // With no config, the method logs and leaves the labels as they were, but the window
            // still opens.
            Debug.LogError("未找到该技能的配置，技能ID：" + ID);
            return;
        }
        labName.text = DataManager.Instance.GetString(si.SkillName);
        sprIcon.spriteName = si.IconName;
        labFrom.text = DataManager.Instance.GetString(si.SkillFName);
        labTips.text = DataManager.Instance.GetString(si.MedalLvStringID);
        // Fills the first level's description template with DescInfo split on the full-width
        // comma. Each part becomes one format argument, so "10，20" gives {0}=10 and {1}=20.
        labNature.text = string.Format(DataManager.Instance.GetString(si.skilllvSet.skill_lv[0].LevelDesc),si.skilllvSet.skill_lv[0].DescInfo.Split('，'));
    }
}
