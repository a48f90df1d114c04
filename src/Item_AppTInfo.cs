/*
 * Fills one row of a team recruitment list from a TeamRecruit message and sends a join request to
 * that team's leader. SetData stores the leader id and leader name, and SendShengQing later copies
 * them into MSGC2S_REQUESTJOINTEAM. SetData must run first, or the request goes out with id 0 and
 * an empty name.
 */
using UnityEngine;

public class Item_AppTInfo : MonoBehaviour
{
    private bool bInit;

    private UILabel Label_nobility;
    private UILabel Label_Name;
    private UILabel Label_Occ;
    private UILabel Label_Num;
    private uint userID;
    private string userNum = string.Empty;

    /// <summary>
    /// The bInit guard means the child lookups run only once, however many times SetData reuses the
    /// row.
    /// </summary>
    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        Label_nobility = transform.FindChild("Label_nobility").GetComponent<UILabel>();
        Label_Name = transform.FindChild("Label_Name").GetComponent<UILabel>();
        Label_Occ = transform.FindChild("Label_Occ").GetComponent<UILabel>();
        Label_Num = transform.FindChild("Label_Num").GetComponent<UILabel>();
    }

    public void SetData(TeamRecruit msg)
    {
        InitComponent();

        gameObject.SetActive(true);
        userID = msg.rec.leaderid;
        userNum = msg.szLeader;
        KnightInfo info = UnitySingleton<DataManager>.Instance.GetKnightInfo((int)msg.dwKnightID);

        Label_nobility.gameObject.SetActive(info != null);
        Label_nobility.text = (info == null) ? string.Empty : UnitySingleton<DataManager>.Instance.GetKnightName(info.KnightID);
        // With no knight info the nobility label is hidden, and the name moves left into its
        // place: x is -467.2 instead of -384.3.
        Label_Name.transform.localPosition = info == null ? new Vector3(-467.2f, 20, 0) : new Vector3(-384.3f, 20f, 0f);
        Label_Name.text = msg.szLeader;
        Label_Occ.text = Occupation.GetOccName(msg.occ, msg.occstage);
        // The DataManager string is the format pattern, and msg.number is its only argument.
        Label_Num.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530640), msg.number);
    }

    public void SendShengQing()
    {
        MSGC2S_REQUESTJOINTEAM msg = new MSGC2S_REQUESTJOINTEAM();
        msg.dwBeReqUserID = userID;
        msg.szName = userNum;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize((object)msg));
    }
}
