/*
 * Shows a pet skill's current level and, when one exists, the next level. SetData checks that the
 * skill exists and fetches its current level info, or hides the panel. It then shows either a
 * "next" block with name, description and requirement, or a max marker. Hide only deactivates the
 * object.
 */
using UnityEngine;

public class UIPetSkillDesc : MonoBehaviour {
    private GameObject objNext;
    private GameObject objMax;
    private UILabel labCurName;
    private UILabel labCurDesc;
    private UILabel labNextName;
    private UILabel labNextDesc;
    private UILabel labNeed;
    bool bInit;
    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        objNext = transform.FindChild("ObjN").gameObject;
        objMax = transform.FindChild("_LabMax").gameObject;
        labCurName = transform.FindChild("Lab_CName").GetComponent<UILabel>();
        labCurDesc = transform.FindChild("Lab_CDesc").GetComponent<UILabel>();
        labNextName = objNext.transform.FindChild("Lab_NName").GetComponent<UILabel>();
        labNextDesc = objNext.transform.FindChild("Lab_NDesc").GetComponent<UILabel>();
        labNeed = objNext.transform.FindChild("Lab_NNeedDesc").GetComponent<UILabel>(); 
    }
    public void SetData(uint psID, uint Level, uint petIndex)
    {
        // The panel is activated before the components are cached; if the lookups below fail, Hide
        // deactivates it again.
        gameObject.SetActive(true);
        InitComponent();
        if (UnitySingleton<DataManager>.Instance.GameHaveThisSkill((int)psID))
        {
            Skill_Lv levelInfo = UnitySingleton<DataManager>.Instance.GetSkillLVInfo((int)psID, (int)Level);
            if (levelInfo == null)
            {
                Hide();
                return;
            }
            labCurName.text = UnitySingleton<DataManager>.Instance.GetString(levelInfo.NameIndex);
            string D = UnitySingleton<DataManager>.Instance.GetString(levelInfo.LevelDesc);
            // The description is a format string. DescInfo is split on full-width commas, and the
            // pieces fill {0}, {1} and so on in order. Example: "10，20" gives the arguments "10"
            // and "20".
            labCurDesc.text = string.Format(D,levelInfo.DescInfo.Split('，'));
            // bHave is read before levelInfo is replaced with the level+1 entry. A next level is
            // shown only if both the skill data and this pet's config have level+1.
            bool bHave = UnitySingleton<DataManager>.Instance.PetHaveThisSkillAndLv(petIndex, (int)psID, (int)Level+1);
            levelInfo = UnitySingleton<DataManager>.Instance.GetSkillLVInfo((int)psID, (int)Level + 1);
            if (levelInfo == null || !bHave)
            {
                objMax.SetActive(true);
                objNext.SetActive(false);
            }
            else
            {
                objMax.SetActive(false);
                objNext.SetActive(true);
                labNeed.text = UnitySingleton<DataManager>.Instance.GetString(levelInfo.SkillUpDesc);
                labNextName.text = UnitySingleton<DataManager>.Instance.GetString(levelInfo.NameIndex);
                labNextDesc.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(levelInfo.LevelDesc), levelInfo.DescInfo.Split('，'));
            }
        }
        else
            Hide();
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
