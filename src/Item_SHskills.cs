/*
 * Fills up to three skill buttons with icon, localized name, level text and lock state, and marks
 * the slot whose ID equals UISHSkill.skillId with a check sprite. SetData binds the widgets once
 * through Init and keeps the passed list, so RefreshMe can later redraw only the level and lock
 * parts; both methods end by calling CheckMe. _OnClick turns a "Btn_N" name into that slot's skill
 * ID and stores it in UISHSkill.wantShowSkillID.
 */
using UnityEngine;
using System.Collections.Generic;

//虚握技能列表
public class Item_SHskills : MonoBehaviour
{
    private bool bInit = false;
    private UISprite[] sprIcons = new UISprite[3];
    private GameObject[] objSkill = new GameObject[3];
    private UILabel[] labNames = new UILabel[3];
    private UILabel[] labLvs = new UILabel[3];
    private GameObject[] objLock = new GameObject[3];
    private GameObject[] objCheck = new GameObject[3];
    /// <summary>
    /// Holds the list last given to SetData and is read by RefreshMe; before any SetData it is
    /// empty, so RefreshMe changes no slot.
    /// </summary>
    private List<SHSkillInfo> list = new List<SHSkillInfo>();
    /// <summary>
    /// Skill ID per slot, written by SetData only for the slots it fills; _OnClick and CheckMe both
    /// read it.
    /// </summary>
    private int[] skillIDs = new int[3];
    void Init()
    {
        if (bInit) return;
        bInit = true;

        for (int i = 0; i < 3; i++)
        {
            sprIcons[i] = transform.FindChild("Btn_" + (i + 1) + "/Spr_icon").GetComponent<UISprite>();
            objSkill[i] = transform.FindChild("Btn_" + (i + 1)).gameObject;
            labNames[i] = transform.FindChild("Btn_" + (i + 1) + "/Lab_name").GetComponent<UILabel>();
            labLvs[i] = transform.FindChild("Btn_" + (i + 1) + "/Lab_lv").GetComponent<UILabel>();
            objLock[i] = transform.FindChild("Btn_" + (i + 1) + "/Spr_lock").gameObject;
            objCheck[i] = transform.FindChild("Btn_" + (i + 1) + "/Spr_Check").gameObject;
        }
    }

    public void SetData(List<SHSkillInfo> skillInfo)
    {
        Init();
        list = skillInfo;
        gameObject.SetActive(true);

        for (int i = 0; i < 3; i++)
        {
            if (i < skillInfo.Count)
            {
                objSkill[i].SetActive(true);
                sprIcons[i].spriteName = skillInfo[i].iconName;
                labNames[i].text = UnitySingleton<DataManager>.Instance.GetString(skillInfo[i].nameID);
                skillIDs[i] = skillInfo[i].id;
                // With no level record, the label shows the level of the first SLInfo entry and
                // the slot stays locked; otherwise it shows the player's own level and locks only
                // at zero or below.
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSHSkillLvBySkillID(skillInfo[i].id) == null)
                {
                    labLvs[i].text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900215), skillInfo[i].SLInfo[0].lv);
                    objLock[i].SetActive(true);
                }
                else
                {
                    labLvs[i].text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900215), UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSHSkillLvBySkillID(skillInfo[i].id).skillLv);
                    objLock[i].SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSHSkillLvBySkillID(skillInfo[i].id).skillLv <= 0);
                }
                
            }
            else
            {
                objSkill[i].SetActive(false);
            }
        }
        // Runs after skillIDs is filled, because CheckMe compares the selected ID against those
        // stored IDs.
        CheckMe(UISHSkill.skillId);
    }



    public void _OnClick(string name)
    {

        int id = 0;
        if (name.StartsWith("Btn_"))
        {
            id = int.Parse(name.Replace("Btn_", string.Empty));
        }
        if (id - 1 < 0)
            return;
        else
        {
            UISHSkill.wantShowSkillID = skillIDs[id - 1];
        }
    }

    /// <summary>
    /// Before Init has run the widget arrays still hold nulls, so the bInit test skips every slot.
    /// </summary>
    public void CheckMe(int skillID)
    {
        for (int i = 0; i < 3; i++)
        {
            if (bInit)
            {
                objCheck[i].SetActive(skillID==skillIDs[i]);
            }            
        }
    }
    /// <summary>
    /// Redraws only the level text and lock state from the stored list and leaves icons and names
    /// as SetData drew them, so it suits a level change on the same skills.
    /// </summary>
    public void RefreshMe()
    {
        for (int i = 0; i < 3; i++)
        {
            if (i < list.Count)
            {
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSHSkillLvBySkillID(list[i].id) == null)
                {
                    labLvs[i].text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900215), list[i].SLInfo[0].lv);
                    objLock[i].SetActive(true);
                }
                else
                {
                    labLvs[i].text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900215), UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSHSkillLvBySkillID(list[i].id).skillLv);
                    objLock[i].SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSHSkillLvBySkillID(list[i].id).skillLv <= 0);
                }
            }
        }
        CheckMe(UISHSkill.skillId);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
