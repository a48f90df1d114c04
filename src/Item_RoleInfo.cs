/*
 * Fills one role slot. SetData shows either an empty slot or the role's name, level and class
 * icon. UpdateName shows the rename button only for the selected role that may be renamed, and
 * ReName passes that role's id to the rename window before opening it.
 */
using UnityEngine;

public class Item_RoleInfo : MonoBehaviour
{
    bool bInit;
    UILabel labName;
    UILabel labLvl;
    UISprite spIcon;
    GameObject btnReName;
    UISprite IconLv;


    uint charID;
    int reName;

    public Item_RoleInfo()
    {
    }

    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        labName = transform.FindChild("Lab_name").GetComponent<UILabel>();
        labLvl = transform.FindChild("Lab_Lv").GetComponent<UILabel>();
        spIcon = transform.FindChild("Sp_Icon").GetComponent<UISprite>();
        btnReName = transform.FindChild("Btn_ReName").gameObject;
        IconLv = transform.FindChild("IconLv").GetComponent<UISprite>();
    }

    public void SetData(SelectUserInfo info)
    {
        Init();


        // A null info marks an empty slot: the texts are cleared and the icon switches to a
        // smaller add sprite.
        if (info == null)
        {
            labName.text = string.Empty;
            labLvl.text = string.Empty;
            IconLv.spriteName = string.Empty;
            spIcon.spriteName = "jiahao_icon";
            spIcon.width = 57;
            spIcon.height = 58;
            // Zeroing reName keeps UpdateName from showing the rename button on an empty slot,
            // whatever charID still holds.
            reName = 0;
        }
        else
        {
            labName.text = info.CharName;

            Helper.ShowSupremeLvIcon(info.Level, labLvl, IconLv, new Vector3(110, -40, 0), new Vector3(132, -40, 0), "Lv.");

            spIcon.spriteName = Occupation.GetIcon(info.Occupation);
            spIcon.width = 95;
            spIcon.height = 95;
            reName = info.reName;
            charID = info.CharID;
        }
    }


    public void UpdateName()
    {
        Init();
        // The button shows only when reName is 1 and this role is the one UICheckRole has
        // selected, so call this again after the selection changes.
        btnReName.SetActive(reName == 1 && UICheckRole.curSelectID == charID);
    }

    public void ReName()
    {
        // The rename window reads these statics, so they are set before Open.
        UIReName.checkID = charID;
        UIReName.openType = ReNameType.PlayerName;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIReName);
    }
}
