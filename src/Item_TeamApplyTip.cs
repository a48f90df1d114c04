/*
 * Shows one join request from a server message and keeps the team and player IDs it refers to.
 * Clicking the row copies those IDs into UITeamApplyTip's static fields and switches on the row's
 * toggle. SetDate looks up the child components again on every call and does not cache them.
 */
using UnityEngine;

public class Item_TeamApplyTip : MonoBehaviour
{
    uint teamID;
    uint playerID;
    public void SetDate(MSGS2C_QUESTIFAGREED2JOINTEAM msg)
    {
        UILabel labNobility = transform.FindChild("Label_nobility").GetComponent<UILabel>();
        UILabel labName = transform.FindChild("Label_Name").GetComponent<UILabel>();
        UILabel labOcc = transform.FindChild("Label_Occ").GetComponent<UILabel>();
        UILabel labLv = transform.FindChild("Label_Lv").GetComponent<UILabel>();
        UILabel labTarget = transform.FindChild("Label_target").GetComponent<UILabel>();
        UISprite labUISpriteLv = transform.FindChild("IconLv").GetComponent<UISprite>();
        teamID = msg.dwTeamID;
        playerID = msg.dwReqUserID;
        KnightInfo knowlegInfo = DataManager.Instance.GetKnightInfo((int)msg.dwKnightID);
        if (knowlegInfo == null)
        {
            labNobility.gameObject.SetActive(false);
        }
        else
            labNobility.gameObject.SetActive(true);
        labNobility.text = knowlegInfo == null ? string.Empty : DataManager.Instance.GetKnightName(knowlegInfo.KnightID);
        // Without a knight title the title label is hidden and the name shifts 60 units left, from
        // x -300 to -360, into the space the title leaves.
        labName.transform.localPosition = knowlegInfo == null ? new Vector3(-360, 0, 0) : new Vector3(-300, 0, 0);
        labName.text = msg.szName;
        labOcc.text = Occupation.GetOccName(msg.byOccupation, msg.byOccStage);
        TeamTargetInfo teamTargetInfo = DataManager.Instance.GetTeamInfoByType(msg.rectype);
        labTarget.text = DataManager.Instance.GetString(teamTargetInfo.DesID);

        Helper.ShowSupremeLvIconPos(msg.dwLevel, labLv, labUISpriteLv, "Lv.");
    }

    public  void OnClick()
    {
        // A zero ID leaves the value already stored in UITeamApplyTip in place, so only a row that
        // received a nonzero ID overwrites the selection.
        if (teamID > 0)
            UITeamApplyTip.TeamID = teamID;
        if (playerID > 0)
            UITeamApplyTip.PlayID = playerID;
        transform.GetComponent<UIToggle>().value = true;
    }
}
