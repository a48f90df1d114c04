/*
 * Shows one candidate for an invitation and sends the invite. SetMateInfo caches the child widgets
 * on first use, fills the title, name, job, level and head icon, and keeps the name in szName.
 * SendYaoQing then builds the invite from that name plus the team's goal type and level range in
 * TeamManager.teamTargetInfo. SetMateInfo must run first, because the invite identifies the player
 * only through szName.
 */
using UnityEngine;

public class Team_InviteTeammate : MonoBehaviour
{
    string szName = string.Empty;
    bool bInit;
    UILabel Label_nobility;
    UILabel Label_Name;
    UILabel Label_Occ;
    UILabel Label_Lv;
    UISprite PlayerIcon;
    UISprite IconLv;
    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        Label_nobility = transform.FindChild("Label_nobility").GetComponent<UILabel>();
        Label_Name = transform.FindChild("Label_Name").GetComponent<UILabel>();
        Label_Occ = transform.FindChild("Label_Occ").GetComponent<UILabel>();
        Label_Lv = transform.FindChild("Label_Lv").GetComponent<UILabel>();
        PlayerIcon = transform.FindChild("PlayerIcon").GetComponent<UISprite>();
        IconLv = transform.FindChild("IconLv").GetComponent<UISprite>();
    }

    public void SetMateInfo(InviteTeamNeedData data)
    {
        Init();

        KnightInfo knowlegInfo = DataManager.Instance.GetKnightInfo((int)data.byTitleID);
        if (knowlegInfo == null)
        {
            Label_nobility.gameObject.SetActive(false);
        }
        else
            Label_nobility.gameObject.SetActive(true);        
        Label_nobility.text = knowlegInfo == null ? string.Empty : DataManager.Instance.GetKnightName(knowlegInfo.KnightID);
        // With no title, the name moves left from x -68 to -184.3, into the space of the hidden
        // title.
        Label_Name.transform.localPosition = knowlegInfo == null ? new Vector3(-184.3f, 20, 0) : new Vector3(-68, 20, 0);
        Label_Name.text = szName = data.szName;
        Label_Occ.text = Occupation.GetOccName(data.byOccupation,data.byOccStage);
        Helper.ShowSupremeLvIcon(data.byLevel, Label_Lv, IconLv, new Vector3(-68, -20, 0), new Vector3(-33, -20f, 0), "Lv.");
        PlayerIcon.spriteName = Helper.GetHeadIcon(data.byOccupation, data.byOccStage);
        gameObject.SetActive(true);
    }

    public void SendYaoQing()
    {
        // The goal and level bounds come from the team's stored details rather than from this row,
        // so every invite from the same team carries the same range.
        TeamDetailsInfo teamDetailsInfo = TeamManager.Instance.teamTargetInfo;
        MSGC2S_INVITE2TEAM msg = new MSGC2S_INVITE2TEAM();
        msg.rectype = teamDetailsInfo.TeamRectype;
        msg.minlevel = teamDetailsInfo.Minlevel;
        msg.maxlevel = teamDetailsInfo.Maxlevel;
        msg.szName = szName;
        NetManager.Instance.SendMsg<MSGC2S_INVITE2TEAM>(msg);
    }
}
