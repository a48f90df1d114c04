/*
 * Shows the cost of opening one more slot and sends the request when the player confirms. ShowUI
 * looks up the cost row for the player's MaxSSCZ and fills in the item icon, the owned/needed
 * count and a description. It also sets ErrorType, which _OnClick reads when OK is pressed.
 * FixedUpdate reruns ShowUI on every physics step while the static IsRefreshUI is true.
 */
using UnityEngine;

//----------------- 神兽栏位开启
public class UISSAdd : MonoBehaviour {

    bool bInit = false;
    //new
    UISprite sprIcon;
    UILabel labGoodNum;
    int gIndex = 0;
    UILabel LabDesc;
    /// <summary>
    /// 0 means the request may be sent. 1 means too few items, and OK shows a tip. 2 means the slot
    /// limit is reached, and OK does nothing.
    /// </summary>
    int ErrorType = 0;
    public static bool IsRefreshUI;
    
    void Init() {
        if (bInit)
            return;
        bInit = true;

        sprIcon = gameObject.transform.FindChild("spr_Icon").GetComponent<UISprite>();
        
        labGoodNum = gameObject.transform.FindChild("lab_value").GetComponent<UILabel>();
        LabDesc = gameObject.transform.FindChild("lab_desc").GetComponent<UILabel>();
    }

    public void ShowUI() {
        Init();
        ErrorType = 0;
        uint teamSSID = PlayerManager.Instance.MainPlayer.MaxSSCZ;
        SSAddCount info = DataManager.Instance.GetSSCZKCountByID(teamSSID);
        if (info == null)
            return;
        gIndex = info.goodID;

        uint nowNum = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(info.goodID);
        labGoodNum.text = string.Format(nowNum + "/" + info.needNum);
        // The format string gets needNum as its first argument and the constant 1 as its second.
        LabDesc.text = string.Format(DataManager.Instance.GetString(900125), info.needNum, 1);
        sprIcon.spriteName = info.IconName;
        // ErrorType 1 is set before the colour choice, so the count turns red only when items are
        // short.
        if (nowNum < info.needNum)
            ErrorType = 1;
        labGoodNum.color = ErrorType == 1 ? Color.red : Color.green;

        // The unsigned subtraction runs before the int cast. When MaxSSCZ is below 3 it wraps, so
        // 1 becomes -2 after the cast. For example, maxAddNum 5 and MaxSSCZ 8 give 5 <= 5, so
        // ErrorType becomes 2.
        if (DataManager.Instance.dogzConfig.ssCZKs.maxAddNum <= (int)(PlayerManager.Instance.MainPlayer.MaxSSCZ - 3))
            ErrorType = 2;
        this.gameObject.SetActive(true);
    }

    public void _OnClick(string name) {       
        switch (name) {
            case "Btn_OK":
                if (ErrorType == 0) {
                    MSGC2S_MA_ADD_MAX_COUNT info = new MSGC2S_MA_ADD_MAX_COUNT();
                    NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(info));
                    Hide();
                }

                if(ErrorType == 1) {
                    UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(900144));
                }
                break;
            default:
                break;
        }
    }

    public void Hide() {
        this.gameObject.SetActive(false);
    }

    #region Update

    private void FixedUpdate() {

        if (IsRefreshUI)
            ShowUI();
    }

    #endregion
}
