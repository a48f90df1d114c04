/*
 * Fills one row of the friend-add list from a recommend entry or from the search hit. It shows
 * name, level, occupation and last-online text, and sends at most one friend request per fill.
 */
using UnityEngine;
public class UISocialAddItem : MonoBehaviour
{
    UILabel labLv;
    UILabel labName;
    UILabel labOcc;
    UILabel labOutTime;
    UISprite sprHead;
    UISprite iconLv;
    GameObject objDo;
    GameObject objDone;

    Transform objgo;

    bool bInit;
    /// <summary>
    /// Whether a request has already been sent for the current fill; SetData resets it.
    /// </summary>
    bool bSend;
    /// <summary>
    /// Name of the candidate shown in this row, or empty when the row is hidden.
    /// </summary>
    string pname = string.Empty;
    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        objgo = transform.FindChild("go");
        labLv = objgo.FindChild("labLV").GetComponent<UILabel>();
        labOcc = objgo.FindChild("labOcc").GetComponent<UILabel>();
        labName = objgo.FindChild("labName").GetComponent<UILabel>();
        labOutTime = objgo.FindChild("labTime").GetComponent<UILabel>();
        sprHead = objgo.FindChild("spHead").GetComponent<UISprite>();
        iconLv = objgo.FindChild("Iconlv").GetComponent<UISprite>();
        sprHead.enabled = false;
        objDo = objgo.FindChild("btnDo").gameObject;
        objDone = objgo.FindChild("btnDone").gameObject;
        objgo.gameObject.SetActive(true);
    }
    public void Hide()
    {
        InitComponent();
        this.gameObject.SetActive(false);
        pname=  string.Empty;
    }
    public bool _TrySendRequest()
    {
        InitComponent();
        // Sends only when the row holds a name and has not sent since its last SetData, then swaps
        // the Do button for Done. The return value tells SendAll whether any request went out.
        if (pname != string.Empty && !bSend)
        {
            UISocialMail.SendChangeSocial(E_NRELATION_TYPE.NRELATION_FRIEND, pname);
            objDo.SetActive(false);
            objDone.SetActive(true);
            bSend = true;
            return true;
        }
        return false;
    }
    public void SetData(int index, bool isSearch)
    {
        bSend = false;
        InitComponent();
        this.gameObject.SetActive(true);
        objDo.SetActive(true);
        objDone.SetActive(false);
        FriendRecommendInfo fInfo = null;
        // In search mode the index is ignored and the single search hit is used.
        if (isSearch)
        {
            if (UISocialAdd.mySerchResult != null && UISocialAdd.mySerchResult.serchData.charid > 0)
            {
                fInfo = UISocialAdd.mySerchResult.serchData;
            }
        }
        else
        {
            if (index >= 0 && index < DataManager.Instance.friendrecommendList.Count)
            {
                fInfo = DataManager.Instance.friendrecommendList[index];
            }
        }
        if (fInfo != null)
        {
            labName.text = fInfo.szCharName;
            this.pname = fInfo.szCharName;
            Helper.ShowSupremeLvIcon(fInfo.level, labLv, iconLv, new Vector3(246.0f, -28.5f, 0.0f), new Vector3(276.5f, -28.5f, 0.0f), "Lv.");
            labOcc.text = Occupation.GetOccName(fInfo.occ, fInfo.occStage);
            // A positive OutTime is shown as elapsed time; zero or negative shows the online
            // string.
            if (fInfo.OutTime > 0)
            {
                labOutTime.text = Helper.Instance.GetLastTimeToString(fInfo.OutTime);
            }
            else
            {
                labOutTime.text = DataManager.Instance.GetString(100152);//在线
            }
            this.gameObject.SetActive(true);
        }
        else
        {
            // A row with no entry is hidden, which clears pname so _TrySendRequest skips it.
            Hide();
        }
    }

}
