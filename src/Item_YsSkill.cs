/*
 * One skill icon in a list. Show records the skill index, sets the icon and sets whether the item
 * passes drags to its scroll view. It then sets the lock, check and red-dot markers from the main
 * player's skill info and the static UIYsSkill.CurrCheckSkillID. SetCheck and SetRed update those
 * markers later without redrawing the icon.
 */
using UnityEngine;

public class Item_YsSkill : MonoBehaviour
{
    bool bInit = false;
    UISprite sprIcon;
    GameObject objLock;
    GameObject objCheck;
    GameObject objRed;
    UIDragScrollView uiScrollView;
    public int CurrIndex = 0;
	void Init()
    {
        if (bInit)
        { return; }
        bInit = true;
        sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
        objLock = transform.FindChild("objLock").gameObject;
        objCheck = transform.FindChild("objCheck").gameObject;
        objRed = transform.FindChild("RedTip").gameObject;
        uiScrollView = transform.GetComponent<UIDragScrollView>();
    }

    public void Show(YsSkillInfo info,bool bShow)
    {
        Init();
        CurrIndex =info.index;
        sprIcon.spriteName = info.IconName;
        uiScrollView.enabled = bShow;
        // The lock shows while the player's record for this skill has a SkillIndex of 0.
        objLock.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetmyYsSkillInfoByID(CurrIndex).SkillIndex == 0);
        // The check mark shows only on the item whose index matches the currently selected skill.
        objCheck.SetActive(UIYsSkill.CurrCheckSkillID == CurrIndex);
        SetRed();
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        Init();
        CurrIndex = 0;
        gameObject.SetActive(false);
    }

    public void SetCheck()
    {
        Init();
        objLock.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetmyYsSkillInfoByID(CurrIndex).SkillIndex == 0);
        objCheck.SetActive(UIYsSkill.CurrCheckSkillID == CurrIndex);
    }

    public void SetRed()
    {
        Init();
        objRed.SetActive(false);
        // CurrIndex is 0 after Hide, so the red dot stays off and no lookup is made.
        if (CurrIndex>0)
        {
            PlayerYsSkillInfo info = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetmyYsSkillInfoByID(CurrIndex);
            objRed.SetActive(info.HaveRedTip());
        }
    }
}
