/*
 * Fills a small skill card with the icon, name and state text for a given skill id. It shows the
 * Lab_XZ marker when the player has not learned the skill or holds it at level 0, and hides it
 * otherwise.
 */
using UnityEngine;

public class UISHskillShow : MonoBehaviour
{
    bool bInit = false;
    UILabel labName;
    UILabel labState;
    UISprite sprIcon;
    GameObject objUse;
    
    void Init()
    {
        if( bInit )
        {
            return;
        }
        bInit = true;
        sprIcon = transform.FindChild("Spr_icon").GetComponent<UISprite>();
        labName = transform.FindChild("Lab_name").GetComponent<UILabel>();
        labState = transform.FindChild("Lab_state").GetComponent<UILabel>();
        objUse = transform.FindChild("Lab_XZ").gameObject;
    }

    public void ShowSkill(int skillID)
    {
        Init();
        gameObject.SetActive(true);
        SHSkillInfo info = new SHSkillInfo();
        info = UnitySingleton<DataManager>.Instance.GetSHSkillInfoByLv(skillID);
        // With no config entry, the card is shown but keeps its previous contents.
        if (info == null)
        {
            return;
        }
        sprIcon.spriteName = info.iconName;
        labName.text = UnitySingleton<DataManager>.Instance.GetString(info.nameID);
        ServerSHSkillInfo serInfo = new ServerSHSkillInfo();
        serInfo = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSHSkillLvBySkillID(skillID);
        // An unlearned skill shows the state text of cost row 0.
        if (serInfo == null)
        {
            objUse.SetActive(true);
            labState.text = UnitySingleton<DataManager>.Instance.GetString(info.SLInfo[0].stateID);
        }
        else
        {
            // State text comes from the row at index skillLv once any row's lv matches it.
            // Example: level 2 with a row of lv 2 shows SLInfo[2]. If no row matches, the label
            // keeps its earlier text.
            for (int i = 0; i < info.SLInfo.Count; i++)
            {
                if (serInfo.skillLv == info.SLInfo[i].lv)
                {
                    labState.text = UnitySingleton<DataManager>.Instance.GetString(info.SLInfo[serInfo.skillLv].stateID);
                }
            }
            if (serInfo.skillLv > 0)
            {
                objUse.SetActive(false);
            }
            else
            {
                objUse.SetActive(true);
            }
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
