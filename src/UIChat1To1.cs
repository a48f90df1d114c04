using UnityEngine;

/// <summary>
/// One row of the private-chat contact list in UISocialNew (ItemRole0..7 of its wrap content): shows the
/// player at a given index of the open social tab and tells the panel when it is chosen.
/// </summary>
public class UIChat1To1 : MonoBehaviour
{
    UILabel labName;
    UILabel labLv;
    UILabel labOcc;
    UILabel labOutTime;
    UISprite sprHead;
    GameObject objNew;
    bool bInit;
    /// <summary>
    /// The player this row shows; pid 0 while the row is empty, so it never matches a chosen player.
    /// </summary>
    public UIChatRoleInfo info = new UIChatRoleInfo(string.Empty, 0, 0, 0);

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        labName = transform.FindChild("labName").GetComponent<UILabel>();
        labLv = transform.FindChild("labLV").GetComponent<UILabel>();
        labOcc = transform.FindChild("labOcc").GetComponent<UILabel>();
        labOutTime = transform.FindChild("labTime").GetComponent<UILabel>();
        sprHead = transform.FindChild("spHead").GetComponent<UISprite>();
        objNew = transform.FindChild("sprNew").gameObject;
    }

    public void SetNewMark(bool bShow)
    {
        InitComponent();
        objNew.SetActive(bShow);
    }

    public void SetEmpty()
    {
        InitComponent();
        info = new UIChatRoleInfo(string.Empty, 0, 0, 0);
        objNew.SetActive(false);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows entry index of the social list of the tab UISocialNew has open; an index outside it empties the row.
    /// </summary>
    public void SetData(int index)
    {
        InitComponent();
        System.Collections.Generic.List<FriendInfo> list = UnitySingleton<DataManager>.Instance.GetSocialList(UISocialNew.SelectType);
        if (list == null || index < 0 || index >= list.Count)
        {
            SetEmpty();
            return;
        }
        FriendInfo fInfo = list[index];
        info = fInfo.GetUIRoleInfo();
        gameObject.SetActive(true);
        labName.text = fInfo.szName;
        labLv.text = "Lv." + fInfo.level;
        labOcc.text = Occupation.GetOccName(fInfo.occupation, fInfo.occStage);
        sprHead.spriteName = Helper.GetHeadIcon(fInfo.occupation, fInfo.occStage);
        // A positive OutTime shows how long ago the player was last on; otherwise the player is online.
        if (fInfo.OutTime > 0)
        {
            labOutTime.text = Helper.Instance.GetLastTimeToString(fInfo.OutTime);
        }
        else
        {
            labOutTime.text = UnitySingleton<DataManager>.Instance.GetString(100152);//在线
        }
    }

    /// <summary>
    /// Clicking the row chooses its player for the private chat.
    /// </summary>
    void OnClick()
    {
        UISocialNew social = NGUITools.FindInParents<UISocialNew>(gameObject);
        if (social != null && info.pid > 0)
        {
            social._OnCheckRole(this);
        }
    }

    /// <summary>
    /// The row's head button: opens the player's info panel in UISocialNew.
    /// </summary>
    public void _OnClickHead()
    {
        UISocialNew social = NGUITools.FindInParents<UISocialNew>(gameObject);
        if (social != null && info.pid > 0)
        {
            social._OnCheckRoleInfo(this);
        }
    }
}
