/*
 * Shows one member row in a list for filling a position and sends a request about that member, of
 * type 1 from AppointMe or type 2 from FireMe. SetData binds the child widgets on first use, fills
 * name, level, last-week contribution and VIP sprite, and stores the member's role ID and the
 * position; the two handlers send those stored values. SetData must run before either handler, or
 * they send role ID 0 and position 0.
 */
using UnityEngine;

public class Item_TWAppM : MonoBehaviour {

    UILabel labName;
    UILabel labLv;
    UILabel labGX;
    UISprite sprVip;

    GameObject objAppoint;
    GameObject objFire;

    bool bInit = false;

    byte curJob = 0;
    uint playerID = 0;

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void InitComponent()
    {
        if (bInit) return;
        bInit = true;

        labName = transform.FindChild("LabName").GetComponent<UILabel>();
        labLv = transform.FindChild("LabLv").GetComponent<UILabel>();
        labGX = transform.FindChild("LabGX").GetComponent<UILabel>();
        sprVip = transform.FindChild("SprVip").GetComponent<UISprite>();

        objAppoint = transform.FindChild("Btn_Appoint").gameObject;
        objFire = transform.FindChild("Btn_CX").gameObject;

    }

    public void SetData(TradeMemberInfo tm, int curJobID, uint curOffcialPlayerID)
    {
        InitComponent();
        gameObject.SetActive(true);

        labName.text = tm.szRoleName;
        labLv.text = tm.level.ToString();
        labGX.text = tm.laskWeekContribute.ToString();
        sprVip.spriteName = "V" + Helper.IntToString(tm.vipLevel, 2);
        // Exactly one button is visible: Btn_Appoint when the member is not the current holder,
        // Btn_CX when the member is.
        objAppoint.SetActive(curOffcialPlayerID != tm.roleid);
        objFire.SetActive(curOffcialPlayerID == tm.roleid);

        // Narrowed to a byte to fit ucPos; only the low 8 bits are kept, so a position ID of 256
        // would be sent as 0.
        curJob = (byte)curJobID;
        playerID = tm.roleid;
    }

    public void AppointMe()
    {
        MSGC2S_NEWFVF_APPOINT msg = new MSGC2S_NEWFVF_APPOINT();
        msg.nRoleID = playerID;
        msg.ucPos = curJob;
        // ucType 1 here and 2 in FireMe is the only difference between the two requests.
        msg.ucType = 1;

        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    public void FireMe()
    {
        MSGC2S_NEWFVF_APPOINT msg = new MSGC2S_NEWFVF_APPOINT();
        msg.nRoleID = playerID;
        msg.ucPos = curJob;
        msg.ucType = 2;

        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }
}
