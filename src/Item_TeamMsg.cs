/*
 * Shows one member of the player's own team, with actions that depend on who is viewing. Init
 * caches the child widgets once, SetDataInfo unpacks a TeamMemberInfo into SetData, and SetData
 * fills the row and decides which buttons appear. _OnClick turns widget names into leave, kick,
 * view-info and change-leader requests. The ID kept in curID links the displayed row to the ID
 * that the kick, info and change-leader actions send.
 */
using UnityEngine;

public class Item_TeamMsg : MonoBehaviour
{
    bool bInit;
    UILabel labNobility;
    UILabel labName;
    UILabel labOcc;
    UILabel labLv;
    UISprite iconLv;
    UILabel labPos;
    UISprite playerIcon;
    GameObject captainIcon;
    GameObject btnLeaveTeam;
    GameObject btnkickTeam;
    GameObject chackBtn;

    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labNobility = transform.FindChild("Label_nobility").GetComponent<UILabel>();
        labName = transform.FindChild("Label_Name").GetComponent<UILabel>();
        labOcc = transform.FindChild("Label_Occ").GetComponent<UILabel>();
        labLv = transform.FindChild("Label_Lv").GetComponent<UILabel>();
        iconLv = transform.FindChild("IconLv").GetComponent<UISprite>();
        labPos = transform.FindChild("Label_Pos").GetComponent<UILabel>();
        playerIcon = transform.FindChild("PlayerIcon").GetComponent<UISprite>();
        captainIcon = transform.FindChild("CaptainIcon").gameObject;
        btnLeaveTeam = transform.FindChild("btn_LeaveTeam").gameObject;
        btnkickTeam = transform.FindChild("btn_kickTeam").gameObject;
        chackBtn = transform.FindChild("ChackBtn").gameObject;
    }

    public void SetDataInfo(TeamMemberInfo info)
    {
        Init();

        SetData(info.dwUserID, (int)info.byTitleID, info.szName, info.byLevel, info.byOccupation, info.byOccStage, info.byOnline);
    }

    /// <summary>
    /// Holds the ID of the member this row last showed, and the action buttons act on this value.
    /// </summary>
    uint curID;
    string curName;
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void SetData(uint id, int titleID, string name, uint lvl, byte occ, byte occstage, byte byOnline)
    {
        // The action panel always starts closed, so refilling a row closes any panel the user left
        // open.
        chackBtn.SetActive(false);
        curID = id;       
        KnightInfo knowlegInfo = DataManager.Instance.GetKnightInfo(titleID);
        if (knowlegInfo == null)
        {           
            labNobility.gameObject.SetActive(false);
        }
        else            
            labNobility.gameObject.SetActive(true);
        labNobility.text = knowlegInfo == null ? string.Empty : DataManager.Instance.GetKnightName(knowlegInfo.KnightID);
        // With no title, the name moves left from x -19 to -185.9, into the space of the hidden
        // title.
        labName.transform.localPosition = knowlegInfo == null ? new Vector3(-185.9f, 25, 0) : new Vector3(-19, 25, 0);
        labName.text = curName = name;
        labOcc.text = Occupation.GetOccName(occ,occstage);
        playerIcon.spriteName = Helper.GetHeadIcon(occ, occstage);
        Helper.ShowSupremeLvIcon(lvl, labLv, iconLv, new Vector3(-72, -25, 0), new Vector3(-37f, -25, 0), "Lv.");

        captainIcon.SetActive(TeamManager.Instance.teamLeaderID == id);

        // On the viewer's own row only the leave button shows, and the head icon's collider is
        // off, so clicking it cannot open the action panel. On other rows the kick button shows
        // only when the viewer is the leader. For example, viewer 7 as leader sees kick on member
        // 9's row but not on their own.
        btnLeaveTeam.SetActive(PlayerManager.Instance.MainPlayerID == id);
        playerIcon.transform.GetComponent<BoxCollider>().enabled = !(PlayerManager.Instance.MainPlayerID == id);
        btnkickTeam.SetActive(PlayerManager.Instance.MainPlayerID != id && PlayerManager.Instance.MainPlayerID == TeamManager.Instance.teamLeaderID);
        // The change-leader button inside the action panel follows the same rule as the kick
        // button.
        chackBtn.transform.FindChild("btnChGeiL").gameObject.SetActive(PlayerManager.Instance.MainPlayerID != id && PlayerManager.Instance.MainPlayerID == TeamManager.Instance.teamLeaderID);
        if (byOnline == 1)
        {
            
            labPos.text = TeamManager.Instance.GetTeamPosString(id);
        }
        else
            labPos.text = MyColor.GetColor(DataManager.Instance.GetString(530623), EMyColor.YELLOW);

        // SetData ends by activating the row, which undoes an earlier Hide.
        gameObject.SetActive(true);
    }

    public void _OnClick(string name)
    {
        // The names come from the clicked widget, and unlisted names do nothing. The info and
        // change-leader actions close the panel after they act.
        switch (name)
        {
            case "PlayerIcon": chackBtn.SetActive(true);break;
            case "btnHideChack": chackBtn.SetActive(false); break;
            case "btn_LeaveTeam":
                {
                    MSGC2S_LEAVETEAM msg = new MSGC2S_LEAVETEAM();
                    NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                }
                break;
            case "btn_kickTeam":
                {
                    MSGC2S_KICKFROMTEAM msg = new MSGC2S_KICKFROMTEAM();
                    msg.dwUserID = curID;
                    NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                }
                break;
            case "btnChprop": UIOtherInfo.CheckInfo(curID); chackBtn.SetActive(false); break;
            case "btnChGeiL":
                {
                    MSGC2S_CHANGELEADER msg = new MSGC2S_CHANGELEADER();
                    msg.dwUserID = curID;
                    NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                    chackBtn.SetActive(false);
                } break;
        }
    }
}
