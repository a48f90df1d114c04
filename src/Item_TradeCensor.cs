/*
 * Shows one pending applicant in a review list and answers that application over the network.
 * SetData fills the row from a TradeCensorInfo and keeps the applicant's roleid. The button
 * handler then sends an answer for that id, so SetData must run before any button press.
 */
using UnityEngine;

public class Item_TradeCensor : MonoBehaviour {

    private uint roleID = 0;

    public void Hide()
    {
        roleID = 0;
        gameObject.SetActive(false);
    }

    public void SetData(TradeCensorInfo info)
    {
        gameObject.SetActive(true);
        UILabel labName = gameObject.transform.FindChild("Lab_Name").GetComponent<UILabel>();
        UILabel labOccu = gameObject.transform.FindChild("Lab_Occ").GetComponent<UILabel>();
        UILabel labLv = gameObject.transform.FindChild("Lab_Lv").GetComponent<UILabel>();
        UISprite sprIconLv = gameObject.transform.FindChild("IconLv").GetComponent<UISprite>();
        UISprite sprVip = gameObject.transform.FindChild("sprVip").GetComponent<UISprite>();

        Helper.ShowSupremeLvIconPos(info.level, labLv, sprIconLv);
        labName.text = UnitySingleton<DataManager>.Instance.GetPlayerNameWithKnigt(info.szRoleName, info.knightID);
        labOccu.text = Occupation.GetOccName(info.occupation, info.occStage);
        // The VIP badge is hidden at VIP level 0, though its sprite name is still set on the next
        // line.
        gameObject.transform.FindChild("sprVip").gameObject.SetActive(info.vipLevel > 0);
        sprVip.spriteName = "V" + Helper.IntToString(info.vipLevel);
        roleID = info.roleid;
    }

    private void SendMsg(byte mType)
    {
        MSGC2S_FAMILY_APPLYANSWER msg = new MSGC2S_FAMILY_APPLYANSWER();
        msg.nApplyRoleID = roleID;
        msg.isAll = 0;
        msg.answer = mType;

        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    /// <summary>
    /// Answer codes are 1 for agree, 0 for refuse and 2 for ignore. Other button names send
    /// nothing. isAll is always 0, so each answer covers only this row's applicant.
    /// </summary>
    public void _OnClick(string btnName)
    {
        switch (btnName)
        { 
            case "Btn_Agree":
                SendMsg(1);
                break;
            case "Btn_Refuse":
                SendMsg(0);
                break;
            case "Btn_Ignore":
                SendMsg(2);
                break;
        }
    }
}
