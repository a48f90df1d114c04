/*
 * Fills a skill detail popup with an icon, a name, a level label and a description built from one
 * block per detail entry. SetData caches its widgets through Init, then asks DataManager for
 * strings and for a dictionary of entries. Each key goes into a heading and each value into the
 * skill's description template. The second and third entries also get an unlock line with the name
 * found by sealedIndex and a scaled upgrade requirement. _OnClick hides the popup when the close
 * button is pressed.
 */
using System.Collections.Generic;
using UnityEngine;

public class DevilSealed_Skill : MonoBehaviour
{
    private bool bInit;

    private UILabel _labSkillName;
    private UILabel _labSkillLevel;
    private UISprite _skillIcon;
    private UILabel _labDesc;
    private UILabel _labOpenCondition;

    public bool IsActive {get { return gameObject.activeInHierarchy; }}
    
    /// <summary>
    /// String ids for the unlock lines of the second and third description entries; later entries
    /// get no unlock line.
    /// </summary>
    private int[] UNLOCK_LEVEL_TIP = new int[] {11100140, 11100141};

    private void Init()
    {
        if (bInit) { return; }
        bInit = true;

        _labSkillName = transform.Find("Frame/SkillName").GetComponent<UILabel>();
        _labSkillLevel = transform.Find("Frame/SkillLevel").GetComponent<UILabel>();
        _skillIcon = transform.Find("Frame/SkillIcon/icon").GetComponent<UISprite>();
        _labDesc = transform.Find ("_labDesc").GetComponent<UILabel>();
        _labOpenCondition = transform.Find("Frame/_labOpenCondition").GetComponent<UILabel>();
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    private void Hide()
    { 
        gameObject.SetActive(false); 
    }

    /// <summary>
    /// Only the button named Btn_Close is handled; any other name does nothing.
    /// </summary>
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Hide();
                break;
        }
    }

    public void SetData(uint sealedIndex, SealedSkill skill, int level)
    {
        Init();
        _skillIcon.spriteName = skill.IconName;
        _labSkillName.text = UnitySingleton<DataManager>.Instance.GetString(skill.NameIndex);
        // Below TopLevel, the level is formatted into string 531025; at or above TopLevel, a fixed
        // string is shown instead.
        string labSkillLevel = level < skill.TopLevel ?
            string.Format(UnitySingleton<DataManager>.Instance.GetString(531025), level) : UnitySingleton<DataManager>.Instance.GetString(5400158);
        _labSkillLevel.text = labSkillLevel;
        //get skill describe
        string desc = UnitySingleton<DataManager>.Instance.GetString(skill.DescIndex);
        _labOpenCondition.text = UnitySingleton<DataManager>.Instance.GetString(skill.OpenConditionDesc);
        //get describe detail
        Dictionary<int, int> dic = UnitySingleton<DataManager>.Instance.GetSealedSkillDetail(skill, level);
        // Cleared before the loop, so an empty dictionary leaves the description empty.
        _labDesc.text = string.Empty;

        int count = 0;
        foreach (var key in dic.Keys)
        {
            // The heading string id moves up with the entry position, so entry 0 uses 5400150 and
            // entry 1 uses 5400151.
            _labDesc.text += string.Format(UnitySingleton<DataManager>.Instance.GetString(5400150 + count), key) + "\n";
            _labDesc.text += string.Format(desc, dic[key]);

            //unlock level tip
            if (count != 0 && count - 1 < UNLOCK_LEVEL_TIP.Length)
            {
                string unlockTip = UnitySingleton<DataManager>.Instance.GetString(UNLOCK_LEVEL_TIP[count - 1]);
                string skillName = UnitySingleton<DataManager>.Instance.GetString(
                    UnitySingleton<DataManager>.Instance.GetDevilSealedById(sealedIndex).NameIndex);
                // When UnlockLevel is 1, the key is reduced by one. For example, key 3 with
                // UpgradeCondition 10 gives 2 × 10 = 20; with any other UnlockLevel it gives 30.
                int stepCount = skill.UnlockLevel != 1 ? key : key - 1;
                int upgradeCondition = stepCount * skill.UpgradeCondition;
                _labDesc.text += "\n" + string.Format(unlockTip, skillName, upgradeCondition);
            }

            // Puts a blank line between entries, with none after the last one.
            if (count < dic.Count - 1)
            {
                _labDesc.text += "\n\n";
            }

            count++;
        }
    }
}
