/*
 * Lists pending team requests from TeamManager.teamInvite and answers one of them. Show rebuilds
 * the list and stores the first request's team and requester IDs in the statics TeamID and PlayID.
 * SayYesJoin sends an answer with those IDs, then Hide clears the whole request list and updates
 * the team admin button, so one answer discards every other pending entry.
 */
using UnityEngine;
using System.Collections.Generic;

//请求加入队伍
public class UITeamApplyTip : UIWindow
{
    bool bInit = false;
    UIPanel PanelInvite;

    GameObject Item_TeamInfo;
    UIGrid Grid;
    UIScrollView uiSc;

    /// <summary>
    /// Static, so SayYesJoin sends whatever the most recent ShowTemp picked: the first request in
    /// the list.
    /// </summary>
    public static uint TeamID;
    public static uint PlayID;

    #region UGUI组件
    void Init()
    {
        PanelInvite = transform.FindChild("PanelInvite").GetComponent<UIPanel>();
        uiSc = PanelInvite.transform.GetComponent<UIScrollView>();
        Item_TeamInfo= PanelInvite.transform.FindChild("Item_TeamInfo").gameObject;
        Grid = PanelInvite.transform.FindChild("Grid").GetComponent<UIGrid>();
    }

    #endregion

    void ShowTemp()
    {
        // Object.Destroy takes effect at the end of the frame, so the old children stay in the
        // hierarchy and the new items are added after them.
        int count = Grid.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            Object.Destroy(Grid.transform.GetChild(i).gameObject);
        }

        List<MSGS2C_QUESTIFAGREED2JOINTEAM> listTeamInfo = UnitySingleton<TeamManager>.Instance.teamInvite;
        for(int i = 0 ; i < listTeamInfo.Count ; i++)
        {
            // One copy of the template per request, placed under the grid at unit scale and zero
            // position, and named ID_ plus its index.
            GameObject go = Instantiate(Item_TeamInfo);
            go.transform.parent = Grid.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition= Vector3.zero;
            go.transform.name = "ID_" + i;
            go.transform.GetComponent<Item_TeamApplyTip>().SetDate(listTeamInfo[i]);
            go.SetActive(true); 
        }

        // Index count is the first new item, because the destroyed children still occupy indices 0
        // to count-1. Its toggle is turned on, and the statics take the first request, which needs
        // at least one request in the list.
        Grid.repositionNow = true;
        (Grid.transform.GetChild(count).GetComponent<UIToggle>()).value = true;
        TeamID = listTeamInfo[0].dwTeamID;
        PlayID = listTeamInfo[0].dwReqUserID;
    }

    /// <summary>
    /// 同意加入
    /// </summary>
    public void SayYesJoin()
    {
        MSGC2S_ANSWERINVITE2TEAM msgJoinTeam = new MSGC2S_ANSWERINVITE2TEAM();
        msgJoinTeam.dwTeamID = TeamID;
        msgJoinTeam.dwReqUserID = PlayID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msgJoinTeam));
        // Hide runs after sending and clears all pending requests.
        Hide();
    }

    public override void Hide()
    {
        // Clears every pending request, not only the answered one, before the base hide.
        UnitySingleton<TeamManager>.Instance.teamInvite.Clear();
        UnitySingleton<UIManager>.Instance.UpdateBtnTeamAdmin();
        base.Hide();
    }

    #region UIWindow的函数
    public override void Show()
    {
        // The list is rebuilt before the base class shows the window.
        ShowTemp();
        base.Show();
    }

    public override void InitUI()
    {
        Init();
        base.InitUI();
    }
    #endregion
}
