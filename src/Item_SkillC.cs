/*
 * Shows one skill entry (icon, name and source label) and turns horizontal swipes on it into page
 * changes. SetData fills the labels and stores the skill ID for GetSkillID; Hide clears it. The
 * drag callbacks add up horizontal movement. On release, a swipe of more than 10 units in either
 * direction writes the static UISKillInfo.PageType.
 */
using UnityEngine;

public class Item_SkillC : MonoBehaviour
{
    private UISprite sprIcon;
    private UILabel labName;
    private UILabel labFrom;
    private int curSkillID;
    private bool bInit;
    void InitComponent()
    {
        if (bInit)
        { return; }

        bInit = true;
        sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
        labName = transform.FindChild("LabEName").GetComponent<UILabel>();
        labFrom = transform.FindChild("LabSName").GetComponent<UILabel>();
    }

    public void Hide()
    {
        curSkillID = 0;
        gameObject.SetActive(false);
    }

    public int GetSkillID()
    {
        return curSkillID;

    }
    public void SetData(SkillOne si)
    {
        // The object is activated before InitComponent, so the entry shows even on first use.
        gameObject.SetActive(true);
        InitComponent();
        curSkillID = si.SKILL_ID;
        labName.text = UnitySingleton<DataManager>.Instance.GetString(si.SkillName);
        sprIcon.spriteName = si.IconName;
        labFrom.text = UnitySingleton<DataManager>.Instance.GetString(si.SkillFName); ;
        // A skill tied to an elder is greyed while that elder is not open for the main player. A
        // NeedElder of 0 means no requirement, and the icon stays white.
        if (si.NeedElder > 0)
        {
            bool bOK = !UnitySingleton<PlayerManager>.Instance.MainPlayer.GetElderIsOpen(si.NeedElder);
            sprIcon.color = bOK ? Color.gray : Color.white;
        }
        else
        { sprIcon.color = Color.white; }
    }

    private float DragX = 0;
    private bool IsDrag = false;
    private bool canMove = true;
    public void OnDragStart()
    {
        IsDrag = true;
        canMove = true;
    }
    public void OnDrag(Vector2 detail)
    {
        if (canMove)
        {
            DragX += detail.x;
        }
    }
    void OnPress(bool isPressed)//按下抬起时触发一次
    {
        // Only a release that follows OnDragStart counts. DragX is summed over the whole drag:
        // moves of 6 and 7 give 13, which is above 10, so PageType becomes 1. Totals from -10 to
        // 10 change nothing.
        if (!isPressed && IsDrag)
        {
            IsDrag = false;

            if (DragX > 10)
            {
                PageChange(true);
            }

            if (DragX < -10)
            {
                PageChange(false);
            }

            // Cleared here so the next swipe is measured from zero.
            DragX = 0;
        }
    }

    private void PageChange(bool bPageUp)
    {
        UISKillInfo.PageType = bPageUp ? 1 : 2;
    }
}
