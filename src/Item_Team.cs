/*
 * Fills one team-member row. Init looks up the child labels, captain icon and level sprite once.
 * SetData then writes the level, name, captain flag and either the location or a fallback text
 * from a TeamMemberInfo, and SetData_LV rewrites only the level label.
 */
using UnityEngine;

public class Item_Team : MonoBehaviour
{
    bool bInit;
    public Item_Team()
    {

    }
    UILabel labLv;
    UILabel labName;
    UILabel labServer;
    GameObject isCaptain;  
    UISprite iconLv;

    
    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labLv = transform.FindChild("Label_Lv").GetComponent<UILabel>();
        labName = transform.FindChild("Label_Name").GetComponent<UILabel>();
        labServer = transform.FindChild("Label_Server").GetComponent<UILabel>();
        isCaptain = transform.FindChild("Icon_Captain").gameObject;
        iconLv = transform.FindChild("IconLv").GetComponent<UISprite>();
    }
    public void SetData(TeamMemberInfo info)
    {
        // Each public setter calls Init first, so a row can be filled on its first call without
        // any separate setup step.
        Init();

        Helper.ShowSupremeLvIcon(info.byLevel, labLv, iconLv, new Vector3(5f, 25f, 0f), new Vector3(35.3f, 25f, 0f), "Lv.");   
        labName.text = info.szName;
        isCaptain.SetActive(info.dwUserID == UnitySingleton<TeamManager>.Instance.teamLeaderID);
        // A byOnline value of 1 shows the member's position text, and any other value shows string
        // 530623 in yellow.
        if (info.byOnline == 1)
            labServer.text = TeamManager.Instance.GetTeamPosString(info.dwUserID);
        else
            labServer.text = MyColor.GetColor(DataManager.Instance.GetString(530623),EMyColor.YELLOW);
    }

    public void SetData_LV(uint lv)
    {
        Init();
        labLv.text = "LV."+lv.ToString();
    }
}
