/*
 * Shows one skill slot in the equip-skill list. SetData reads the skill's icon and required elder
 * from DataManager, and the slot is locked when the main player has not opened that elder.
 * SetItemCanClick then decides whether GetSkillID reports the skill, and SkillIsLock shows a tip
 * naming the elder before callers act.
 */
using UnityEngine;

public class Item_EquipSkill : MonoBehaviour
{
    private UISprite sprIcon = null;
    private bool isLock = false;
    private GameObject objLock = null;
    public int curPos = 0;//当前的位置，位置是左上开始
    private int curSkillID = 0;
    private bool bInit = false;
    private bool ItemCanClick = false;//能否被点击
    private int LockElder = 0;

    private void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        // The bInit guard means these lookups run once, on the first SetData call.
        sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();        
        objLock = transform.FindChild("sprLock").gameObject;
    }

    public int GetSkillID()
    {
        // Returns 0 when the slot is not clickable, so callers read 0 as no usable skill.
        if (!ItemCanClick)
            return 0;
        return curSkillID;
    }

    public bool SkillIsLock()
    {
        if(isLock)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, string.Format(UnitySingleton<DataManager>.Instance.GetString(500007),UnitySingleton<DataManager>.Instance.GetElderNameByEID((uint)LockElder)));
        }
        return isLock;
    }

    /**设置能否被点击*/
    public void SetItemCanClick(bool canClick)
    {
        // A locked slot is never clickable, but the gray tint follows canClick alone and only
        // applies when the slot holds a skill.
        ItemCanClick = canClick && !isLock;
        if (curSkillID != 0)
            sprIcon.color = !canClick ? Color.gray : Color.white;
    }

    public void SetData(int pos, int sID)
    {
        InitComponent();
        curPos = pos;
        curSkillID = sID;
        isLock = false;
        // The icon is hidden first, so an empty slot (sID 0) stays blank.
        sprIcon.enabled = false;

        if (curSkillID != 0)
        {                        
            SkillOne tempInfo = UnitySingleton<DataManager>.Instance.GetSkillByID(sID);
            if (tempInfo == null)//across version bug
            {
                // A skill ID missing from the config is treated as an empty slot.
                curSkillID = 0;
                return;
            }
            sprIcon.enabled = true;
            sprIcon.spriteName = tempInfo.IconName;
            LockElder = tempInfo.NeedElder;

            //判断是否有被锁定
            if (tempInfo.NeedElder > 0)
            {
                // The slot is locked when the required elder is not yet open for the main player.
                isLock = !UnitySingleton<PlayerManager>.Instance.MainPlayer.GetElderIsOpen(tempInfo.NeedElder);
            }
            //决断是否被锁定
            objLock.SetActive(isLock);            
        }
    } 
}
