/*
 * Displays one entry of a foe list. SetData binds the child widgets on first use and fills them
 * from a FriendInfo. It greys every label when OutTime is nonzero, then shows the check marker if
 * the entry's id matches the id passed in. GetPlayerID and GetPlayerName return what SetData last
 * stored. Hide clears the id and deactivates the entry.
 */
using UnityEngine;

//================================Item_Foe
//类型：UI控件
//类名
public class Item_Foe : MonoBehaviour
{
    /// <summary>
    /// Stays false until InitComponent runs, so TryCheck ignores calls made before the child
    /// references exist.
    /// </summary>
    private bool bInit;
    //主界面
    private UILabel labLv;				//等级
    private UILabel labName;			//名称
    private UILabel labOcc;				//职业
    private UILabel  labOutTime;
    private UILabel labKillNum;
    private UILabel labRevengeNum;
    private UISprite sprHead;			//头像

    private uint playerID;
    private int  DataPos = -1;
    private bool bSend;
    private GameObject objCheck;

    #region 对外接口

    /// <summary>
    /// 获得选中角色ID
    /// </summary>
    public uint GetPlayerID()
    {
        return playerID;
    }
    public string  GetPlayerName()
    {
        return labName.text ; 
    }


    /// <summary>
    /// 尝试中选中
    /// </summary>
    public void TryCheck(uint cID)
    {
        // Before the first SetData, objCheck is still null, so this guard turns an early call into
        // a no-op.
        if (bInit)
        {
            this.objCheck.SetActive(cID == playerID);
        }
    }

    #endregion

    #region

    private void InitComponent()
    {
        // The FindChild lookups run once per instance, and each later SetData reuses the cached
        // references.
        if (bInit)
        {
            return;
        }
        bInit = true;


        labLv = this.transform.FindChild("Lab_Lv").GetComponent<UILabel>();
        labOcc = this.transform.FindChild("Lab_Occ").GetComponent<UILabel>();
        labName = this.transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labOutTime = this.transform.FindChild("Lab_OutTime").GetComponent<UILabel>();
        labKillNum = this.transform.FindChild("Lab_killNum").GetComponent<UILabel>();
        labRevengeNum = this.transform.FindChild("Lab_revengeNum").GetComponent<UILabel>();
        sprHead = this.transform.FindChild("SprHead").GetComponent<UISprite>();
        objCheck = this.transform.FindChild("tranCheck").gameObject;
    }

    public void Hide()
    {
        // After Hide, GetPlayerID returns 0 for this entry.
        playerID = 0;
        bSend = false;
        gameObject.SetActive(false);
    }
    public void SetData(FriendInfo info,uint cID)
    {
        // This must run first because the lines below write to the cached labels.
        InitComponent();

        gameObject.SetActive(true);
        labName.text = info.szName;
        labLv.text = info.level.ToString();
        labOcc.text = Occupation.GetOccName(info.occupation, info.occStage);
        sprHead.spriteName = "";
        playerID = info.id;

        labKillNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(150803), info.bekillcount);
        labRevengeNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(150804), info.killcount);

        // A positive OutTime shows the helper's text for that value. Otherwise the label shows the
        // map name string, with a formatted switchid suffix when switchid is above zero.
        if (info.OutTime > 0)
        {
            labOutTime.text = MySingleton<Helper>.Instance.GetLastTimeToString(info.OutTime);
        }
        else
        {
            labOutTime.text = UnitySingleton<DataManager>.Instance.GetString( UnitySingleton<SceneManager>.Instance.GetMapName((int)info.mapid) );
            if (info.switchid > 0)
            {
                labOutTime.text += string.Format(UnitySingleton<DataManager>.Instance.GetString(150806), (int)info.switchid);
            }
        }

        // The colour depends only on whether OutTime is zero: 0 gives white on every label, and
        // any other value gives grey.
        labName.color = info.OutTime != 0 ? Color.gray : Color.white;
        labLv.color = info.OutTime != 0 ? Color.gray : Color.white;
        labOcc.color = info.OutTime != 0 ? Color.gray : Color.white;
        labOutTime.color = info.OutTime != 0 ? Color.gray : Color.white;
        labKillNum.color = info.OutTime  != 0? Color.gray : Color.white;
        labRevengeNum.color = info.OutTime  != 0? Color.gray : Color.white;
        // This runs after playerID is updated, so the marker compares against the new id. For
        // example, info.id 1001 with cID 1001 shows it, and cID 0 hides it.
        TryCheck(cID);
    }

    private void SendCensor(int type)
    {
        MSGC2S_NRELATION_ADD_REPLY protoMsg = new MSGC2S_NRELATION_ADD_REPLY();
        protoMsg.id = playerID;
        protoMsg.nOpt = type;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(protoMsg));
    }
    #endregion

    public void _OnClick(string btnName)
    {
    }
}
