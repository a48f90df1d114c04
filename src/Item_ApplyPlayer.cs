/*
 * Shows one incoming request to join the local player's team and sends the answer. SetData takes a
 * MSGS2C_QUESTIFAGREED2LETMEIN, fills the name, occupation, head icon and level, and keeps the
 * requester id. _OnClick sends "btn_yes" to SayYesJoin and "btn_no" to SayNoJoin. Each answer
 * sends MSGC2S_ANSWERREQUESTJOINTEAM with bAgreed set to 1 or 0 and drops the request from
 * TeamManager.teamquest. It then hides the row, raises the static flags Team_OtherInfo.bRefAns and
 * UITeamAdmin.bInviteRedTip (the latter only while UITeamAdmin is open), and calls
 * UIManager.UpdateInvite.
 */
using UnityEngine;

public class Item_ApplyPlayer : MonoBehaviour
{
    private bool bInit = false;
    private UILabel Label_nobility;
    private UILabel Label_Name;
    private UILabel Label_Occ;
    private UILabel Label_Lv;

    private UISprite PlayerIcon;
    private UISprite IconLv;

    /// <summary>
    /// Requester id set in SetData; it is the only player data put into the answer message.
    /// </summary>
    private uint userID;

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        Label_nobility = transform.FindChild("Label_nobility").GetComponent<UILabel>();
        Label_Name = transform.FindChild("Label_Name").GetComponent<UILabel>();
        Label_Occ = transform.FindChild("Label_Occ").GetComponent<UILabel>();
        Label_Lv = transform.FindChild("Label_Lv").GetComponent<UILabel>();

        PlayerIcon = transform.FindChild("PlayerIcon").GetComponent<UISprite>();
        IconLv = transform.FindChild("IconLv").GetComponent<UISprite>();
    }

    public void SetData(MSGS2C_QUESTIFAGREED2LETMEIN msg)
    {
        InitComponent();

        gameObject.SetActive(true);
        userID = msg.dwReqUserID;
        KnightInfo info = UnitySingleton<DataManager>.Instance.GetKnightInfo((int)msg.dwKnightID);

        Label_nobility.gameObject.SetActive(info != null);
        Label_nobility.text = info == null ? string.Empty : UnitySingleton<DataManager>.Instance.GetKnightName(info.KnightID);
        // Same layout rule as the nobility label: with no knight info the name shifts left to x
        // -252 instead of -134.
        Label_Name.transform.localPosition = info == null ? new Vector3(-252, 20, 0) : new Vector3(-134f, 20f, 0f);
        Label_Name.text = msg.szName;
        Label_Occ.text = Occupation.GetOccName(msg.byOccupation, msg.byOccStage);

        PlayerIcon.spriteName = Helper.GetHeadIcon(msg.byOccupation, msg.byOccStage);
        // The level value goes to Helper.ShowSupremeLvIcon together with the label, the icon
        // sprite, two candidate positions and the "Lv." prefix.
        Helper.ShowSupremeLvIcon(msg.dwLevel, Label_Lv, IconLv, new Vector3(-134f, -20, 0f), new Vector3(-99f, -20f, 0f), "Lv.");
    }

    void SayYesJoin()
    {
        MSGC2S_ANSWERREQUESTJOINTEAM msg = new MSGC2S_ANSWERREQUESTJOINTEAM();
        msg.bAgreed = 1;
        msg.dwReqUserID = userID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize((object)msg));
        // Takes entries whose dwReqUserID equals this requester out of the shared pending list, so
        // the list agrees with the answer just sent.
        for (int i = 0; i < TeamManager.Instance.teamquest.Count; i++)
        {
            if (TeamManager.Instance.teamquest[i].dwReqUserID == userID)
            {
                TeamManager.Instance.teamquest.RemoveAt(i);
            }
        }
        gameObject.SetActive(false);
        Team_OtherInfo.bRefAns = true;
        UIManager.Instance.UpdateInvite();
        if (UIManager.Instance.HasThisUI(UI_ID_NAME.UITeamAdmin))
        {
            UITeamAdmin.bInviteRedTip = true;
        }
    }

    void SayNoJoin()
    {
        MSGC2S_ANSWERREQUESTJOINTEAM msg = new MSGC2S_ANSWERREQUESTJOINTEAM();
        msg.bAgreed = 0;
        msg.dwReqUserID = userID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize((object)msg));
        // Same list cleanup as in SayYesJoin, after sending the refusal.
        for (int i = 0; i < TeamManager.Instance.teamquest.Count; i++)
        {
            if (TeamManager.Instance.teamquest[i].dwReqUserID == userID)
            {
                TeamManager.Instance.teamquest.RemoveAt(i);
            }
        }
        if (UIManager.Instance.HasThisUI(UI_ID_NAME.UITeamAdmin))
        {
            UITeamAdmin.bInviteRedTip = true;
        }
        gameObject.SetActive(false);
        Team_OtherInfo.bRefAns = true;
        UIManager.Instance.UpdateInvite();
    }

    /// <summary>
    /// Button names other than "btn_yes" and "btn_no" are ignored.
    /// </summary>
    public void _OnClick(string name)
    {
        switch (name)
        {
            case "btn_no":
                SayNoJoin();
                break;
            case "btn_yes":
                SayYesJoin();
                break;
        }
    }
}
