/*
 * Fills a skill detail panel from an SSskillInfos record: icon, localized name, description, help
 * text and level. Child widgets are resolved by name on first use.
 */
using UnityEngine;

public class UISkillShow : MonoBehaviour 
{
    private bool bInit = false;
    private UISprite sprIcon;
    private UILabel labSkillName;
    private UILabel labDesc;
    private UILabel labDescHelp;
    private UILabel LabSkillLv;
    
    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        sprIcon = this.transform.FindChild("spr_Icon").GetComponent<UISprite>();
        labSkillName = this.transform.FindChild("Lab_name").GetComponent<UILabel>();
        labDesc = this.transform.FindChild("Lab_state").GetComponent<UILabel>();
        labDescHelp = this.transform.FindChild("Lab_shuoming").GetComponent<UILabel>();
        LabSkillLv = this.transform.FindChild("Lab_lv").GetComponent<UILabel>();
    }

    public void SetData( SSskillInfos skillI)
    {
        // A null record returns at once, leaving the panel's visibility and contents unchanged.
        if (skillI == null)
        {
            return;
        }
        Init();
        sprIcon.spriteName = skillI.skillIcon;
        labSkillName.text = UnitySingleton<DataManager>.Instance.GetString(skillI.skillLanID);
        labDesc.text = UnitySingleton<DataManager>.Instance.GetString(skillI.skillDescID);
        labDescHelp.text = UnitySingleton<DataManager>.Instance.GetString(skillI.skillHelpDesc);
        // The level gets a "Lv." prefix, so level 3 shows as "Lv.3".
        LabSkillLv.text = "Lv." + skillI.skillLv;
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
