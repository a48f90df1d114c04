using UnityEngine;

/// <summary>
/// The player panel of the private-chat screen (UISocialNew's "p_info"): holds the player chosen in
/// the contact list, whose buttons UISocialNew handles. Each relation tab shows the delete button of
/// its own list (1 friends, 3 enemies, 4 blacklist); friends are not offered "add friend" and
/// blacklisted players not "add to blacklist".
/// </summary>
public class UIChatInfo : MonoBehaviour
{
    /// <summary>
    /// The player last shown; kept after Hide, as UISocialNew reads it when a confirmation comes back.
    /// </summary>
    public UIChatRoleInfo info;

    bool bInit;
    UILabel labName;
    GameObject btnFriend;
    GameObject btnBlack;
    GameObject btnDelFriend;
    GameObject btnDelEnemy;
    GameObject btnDelBlack;

    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labName = transform.FindChild("pName").GetComponent<UILabel>();
        btnFriend = transform.FindChild("p_friend").gameObject;
        btnBlack = transform.FindChild("p_black").gameObject;
        btnDelFriend = transform.FindChild("p_del_hy").gameObject;
        btnDelEnemy = transform.FindChild("p_del_cr").gameObject;
        btnDelBlack = transform.FindChild("p_del_hmd").gameObject;
    }

    public void Show(int selectType, UIChatRoleInfo roleInfo)
    {
        InitComponent();
        info = roleInfo;
        labName.text = roleInfo.pname;
        btnFriend.SetActive(selectType != 1);
        btnBlack.SetActive(selectType != 4);
        btnDelFriend.SetActive(selectType == 1);
        btnDelEnemy.SetActive(selectType == 3);
        btnDelBlack.SetActive(selectType == 4);
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
