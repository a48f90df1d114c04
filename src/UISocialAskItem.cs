/*
 * One row of the friend-request list. SetData reads an entry of friendcensorList by index, fills
 * the name, level and occupation, and remembers the requester's id. The row's buttons then send a
 * reply for that id. Child lookups happen once, on the first SetData or Hide, and Hide deactivates
 * the row and clears the stored name.
 */
using UnityEngine;

public class UISocialAskItem : MonoBehaviour
{
    string pname = string.Empty;
    bool bInit = false;
    UILabel labLv;
    UILabel labName;
    UILabel labOcc;
    UISprite sprHead;
    UISprite iconLv;
	
	Transform objgo;
 
    uint pID = 0;

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
		
		objgo=transform.FindChild("go");
        labLv = objgo.FindChild("labLV").GetComponent<UILabel>();
        labOcc = objgo.FindChild("labOcc").GetComponent<UILabel>();
        labName = objgo.FindChild("labName").GetComponent<UILabel>();
        sprHead = objgo.FindChild("spHead").GetComponent<UISprite>();
        iconLv = objgo.FindChild("IconLv").GetComponent<UISprite>();
        // The head sprite is switched off here and nothing in this class turns it back on.
        sprHead.enabled = false;

        objgo.gameObject.SetActive(true);
    }
    public void Hide()
    {
        InitComponent();
		
	
		this.gameObject.SetActive(false);

        pname = string.Empty;
    }
    public void _OnClick(string _name)
    {
        switch (_name)
        {
            // nOpt is 1 for btnYes, 0 for btnNo and 2 for btnCancel; pID stays 0 until SetData has
            // filled the row.
            case "btnYes":
                SendCensor(1,pID);
                break;
            case "btnNo":
                SendCensor(0, pID);
                break;
            case "btnCancel":
                SendCensor(2, pID);
                break;

        }
    }

    void SendCensor(int type, uint id)
    {
        MSGC2S_NRELATION_ADD_REPLY msg = new MSGC2S_NRELATION_ADD_REPLY();
        msg.id = id;
        msg.nOpt = type;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    /// <summary>
    /// 设置好友数据
    /// </summary>
    /// <param name="index"></param>
    public void SetData(int index)
    {
        InitComponent();
		// The row is activated before the lookup, and an index outside the list leaves info null,
		// so the row ends up hidden.
		this.gameObject.SetActive(true);
        FriendRecommendInfo info = null;
        if (index >= 0 && index < UnitySingleton<DataManager>.Instance.friendcensorList.Count)
        {
            info = UnitySingleton<DataManager>.Instance.friendcensorList[index];
        }
        if (info != null)
        {

            labName.text = info.szCharName;
            pname = info.szCharName;
            pID = info.charid;
            // Level display is delegated to Helper, which gets both labels and two fixed
            // positions.
            Helper.ShowSupremeLvIcon(info.level, labLv, iconLv, new Vector3(252.0f, -29.7f, 0), new Vector3(277.5f, -29.7f, 0), "Lv.");
            labOcc.text = Occupation.GetOccName(info.occ, info.occStage);
			
			this.gameObject.SetActive(true);
        }
        else
            Hide();
		
	
    }
}
