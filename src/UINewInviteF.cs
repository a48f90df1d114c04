/*
 * Handles an invite-code panel. It shows the player's own code, the list of invited names, and
 * either an input for binding someone else's code or the code already bound. State arrives in
 * three static messages: the info snapshot, a bind result that overrides the bound code and name,
 * and a newly added invitee. Setting IsRefreshUI makes the next FixedUpdate rebuild the panel
 * through ShowUI.
 */
using UnityEngine;

public class UINewInviteF : MonoBehaviour
{
    public static MSGS2C_INVITECODE_INFO infoMsg;
    public static MSGS2C_INVITECODE_BINDRESULT rMsg;
    public static MSGS2C_INVITECODE_ADDPLAYER aMsg;
    public static bool IsRefreshUI;

    public static void ClearMsg()
    {
        infoMsg = null;
        rMsg = null;
        aMsg = null;
    }

    private bool bInit = false;
    private UILabel myCode;
    private UILabel myFriends;
    private GameObject objInput;
    private GameObject objState;
    private UIInput myInput;
    private UILabel labUCode;
    private UILabel labFriend;

    private string code;
    private string fName;
    private string addName;

    private void Init()
    {
        if (bInit)
            return;
        bInit = true;
        myCode = transform.FindChild("Lab_mI").GetComponent<UILabel>();
        myFriends = transform.FindChild("Lab_mF").GetComponent<UILabel>();
        objInput = transform.FindChild("objInput").gameObject;
        objState = transform.FindChild("objState").gameObject;
        myInput = objInput.transform.FindChild("Input").GetComponent<UIInput>();
        labUCode = objState.transform.FindChild("Lab_I").GetComponent<UILabel>();
        labFriend = objState.transform.FindChild("Lab_N").GetComponent<UILabel>();
    }


    /// <summary>
    /// Nothing is redrawn without infoMsg, but the panel's active state is still set to IsCanOpen.
    /// </summary>
    public void ShowUI(bool IsCanOpen)
    {
        Init();
        if (infoMsg != null)
        {
            code = infoMsg.szBindInviteCode;
            fName = infoMsg.szBindInviteName;
            // A bind result, when present, replaces the bound code and name taken from the
            // snapshot.
            if (rMsg != null)
            {
                code = rMsg.szBindInviteCode;
                fName = rMsg.szBindInviteName;
            }
            if (aMsg != null)
            {
                addName = aMsg.szBeInviteRoleName;
            }

            if (code == null)
            {
                myInput.value = string.Empty;
            }
            else
            {
                labUCode.text = code;
                if (fName != null)
                    labFriend.text = fName;
                else
                    labFriend.text = string.Empty;
            }
            // The input is shown while no code is bound; the bound-state block is shown once one
            // exists.
            objInput.SetActive(string.IsNullOrEmpty(code));
            objState.SetActive(!string.IsNullOrEmpty(code));

            myCode.text = infoMsg.szSelfInviteCode;
            string str = string.Empty;
            // Invitee names are joined with single spaces, skipping null names, and the name from
            // the added-player message is appended after them.
            for (int i = 0; i < infoMsg.num; i++)
            {
                if (infoMsg.data[i].szBeInviteRoleName != null)
                {
                    if (!string.IsNullOrEmpty(str))
                        str += " ";
                    str += infoMsg.data[i].szBeInviteRoleName;
                }
            }
            if (!string.IsNullOrEmpty(addName))
            {
                str += " ";
                str += addName;
            }

            myFriends.text = str;
        }
        this.gameObject.SetActive(IsCanOpen);
    }

    public void _SendMsg()
    {
        Init();
        // An empty input shows a tip and sends nothing.
        if (myInput.value == string.Empty)
        {
            //提示无法为空
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900388));
            return;
        }
        MSGC2S_INVITECODE_BIND msgC2S = new MSGC2S_INVITECODE_BIND();
        msgC2S.invitecode = myInput.value;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msgC2S));
    }

    public void CopyText()
    {
        // Copy puts the player's own code on the system clipboard.
        TextEditor te = new TextEditor();
        te.text = myCode.text;
        te.OnFocus();
        te.Copy();
    }

    public void ShowHelp()
    {
        UnitySingleton<UIManager>.Instance.ShowHelp(11100210, 100242, NGUIText.Alignment.Left);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        if (IsRefreshUI)
        {
            // The flag is cleared before ShowUI, so each request redraws once.
            IsRefreshUI = false;
            ShowUI(true);
        }
    }
}
