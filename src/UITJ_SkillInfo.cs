/*
 * Shows one skill's icon, its name, and its level-1 property bonuses in a scrollable description;
 * it hides itself when given no skill or a skill whose Occ is 0.
 */
using UnityEngine;

public class UITJ_SkillInfo : MonoBehaviour
{
    private bool bInit = false;

    private UISprite skillIcon;
    private UILabel lab_SkillName;
    private UIPanel panel;
    private SpringPanel spr;
    private UILabel lab_Des;

    void Init()
    {
        if (bInit) { return; }
        bInit = true;
        skillIcon = transform.FindChild("SkillIcon").GetComponent<UISprite>();
        lab_SkillName = transform.FindChild("lab_SkillName").GetComponent<UILabel>();
        panel = transform.FindChild("Panel").GetComponent<UIPanel>();
        spr = transform.FindChild("Panel").GetComponent<SpringPanel>();
        lab_Des = transform.FindChild("Panel/lab_Des").GetComponent<UILabel>();
    }

    public void Show(PokedexSkillInfo skillInfo)//传入技能
    {
        Init();

        if (skillInfo == null || skillInfo.Occ == 0)
        {
            Hide();
            return;
        }

        skillIcon.spriteName = skillInfo.IconName;
        // The level shown is fixed at 1, the same level whose data is read below.
        lab_SkillName.text = UnitySingleton<DataManager>.Instance.GetString(skillInfo.DesID) + "\nLv.1";

        //技能说明文本
        PokedexSkilllevel skill = skillInfo.GetSkillByLv(1);
        string addString = string.Empty;

        // Every entry ends with a newline, and each entry after the first also gets one before it.
        for (int i = 0; i < skill.proList.Count; i++)
        {
            if (!string.IsNullOrEmpty(addString))
            {
                addString += "\n";
            }
            addString += string.Format("{0}+[96ff00]{1}[-]\n", UnitySingleton<DataManager>.Instance.GetAddtionProName(skill.proList[i].Type),
                UnitySingleton<DataManager>.Instance.GetAddtionProValue(skill.proList[i].Type, skill.proList[i].Value, 1));
        }

        // A localized format string takes the level 1 and the property text.
        lab_Des.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532708),
            1, addString);

        // The spring is stopped and the panel put back, so each skill's text starts from the same
        // scroll place.
        spr.enabled = false;
        panel.transform.localPosition = new Vector3(-194, 58, 0);
        panel.clipOffset = Vector2.zero;

        gameObject.SetActive(true);

    }

    public void Hide()
    {
        Init();
        gameObject.SetActive(false);
    }

    #region OnClickEvent
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            default:
                break;
        }
    }
    #endregion
}
