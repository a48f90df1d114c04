/*
 * Shows up to three skill buttons, each with an icon and a lock overlay, and records which skill
 * the player clicked. SetData binds the child widgets once through Init, fills the slots in list
 * order and hides the slots it does not use. _OnClick maps a "Btn_N" button name back to the skill
 * ID stored for slot N and puts it in UIshenghen.wantShowSkillID.
 */
using UnityEngine;
using System.Collections.Generic;

//虚握界面里的心法替换界面
public class Item_SHskillShow : MonoBehaviour
{
    /// <summary>
    /// Set by the first Init call, so the FindChild lookups by path run only once per component.
    /// </summary>
    private bool bInit = false;
    private UISprite[] sprIcons = new UISprite[3];
    private GameObject[] objSkill = new GameObject[3];
    private GameObject[] objLock = new GameObject[3];
    private int[] skillIDs = new int[3];

    void Init()
    {
        if (bInit) return;
        bInit = true;

        for (int i = 0; i < 3; i++)
        {
            sprIcons[i] = transform.FindChild("Btn_" + (i + 1) + "/Spr_icon").GetComponent<UISprite>();
            objSkill[i] = transform.FindChild("Btn_" + (i + 1)).gameObject;
            objLock[i] = transform.FindChild("Btn_" + (i + 1) + "/Spr_lock").gameObject;
        }
    }

    public void SetData(List<SHSkillInfo> skillInfo)
    {
        Init();
        gameObject.SetActive(true);

        for (int i = 0; i < 3; i++)
        {
            if (i < skillInfo.Count)
            {
                objSkill[i].SetActive(true);
                sprIcons[i].spriteName = skillInfo[i].iconName;
                skillIDs[i] = skillInfo[i].id;
                // The lock shows when the main player has no level record for the skill, or has
                // one whose level is zero or below.
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSHSkillLvBySkillID(skillInfo[i].id) == null)
                {
                    objLock[i].SetActive(true);
                }
                else
                {
                    objLock[i].SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSHSkillLvBySkillID(skillInfo[i].id).skillLv <= 0);
                }
            }
            else
            {
                objSkill[i].SetActive(false);
            }
        }
    }



    public void _OnClick(string name)
    {

        int id = 0;
        if (name.StartsWith("Btn_"))
        {
            id = int.Parse(name.Replace("Btn_", string.Empty));
        }
        // A name without the "Btn_" prefix leaves id at 0, so id - 1 is -1 and the click is
        // ignored; "Btn_2" gives id 2 and reads skillIDs[1].
        if (id - 1 < 0)
            return;
        else
        {
            UIshenghen.wantShowSkillID = skillIDs[id - 1];
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
