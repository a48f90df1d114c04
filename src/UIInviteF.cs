/*
 * Fills rows for friend invitation lists from FBFriends entries through FBManager. Item_InviteF
 * shows a friend's name and head picture and whether they are already in (state 1) or can be
 * invited (state 0), and Item_InviteFList fills three such rows from a list and can refill them
 * from the same list later. Item_OnKFInviF shows a tick for friends selected for a one-key invite
 * and toggles that selection in FBManager by token and id. A missing head picture shows a
 * placeholder and requests a download, and the picture appears only when the row is filled again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Item_InviteF : MonoBehaviour
{
    private bool bInit;
    private UITexture texture;
    private GameObject objDoneHead;
    private UILabel labPName;
    private GameObject objYesIn;
    private GameObject btn_Invite;

    /// <summary>
    /// Cached by SetData and cleared by SetData and Hide; pName holds the friend's id, the key for
    /// head textures and invites.
    /// </summary>
    private string token = string.Empty;
    private string pName = string.Empty;
    private string pHeadUrl = string.Empty;

    private void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        objDoneHead = this.transform.FindChild("PHeadNoDone").gameObject;
        texture = this.transform.FindChild("PHead").GetComponent<UITexture>();
        labPName = this.transform.FindChild("PName").GetComponent<UILabel>();
        objYesIn = this.transform.FindChild("YesIn").gameObject;
        btn_Invite = this.transform.FindChild("Btn_Invite").gameObject;
    }

    public void SetData(FBFriends info)
    {
        InitComponent();
        token = string.Empty;
        pName = string.Empty;
        pHeadUrl = string.Empty;
        this.gameObject.SetActive(true);
        // A null entry leaves the row active with empty fields but keeps the previous name label
        // and texture.
        if (info==null)
        {
            return;
        }
        texture.enabled = false;
        pName = info.id;
        pHeadUrl = info.pic;
        token = info.token;
        SetTexture();
        labPName.text = info.name;
        // Only states 1 and 0 show a control; any other state hides both the marker and the invite
        // button.
        objYesIn.SetActive(info.state==1);
        btn_Invite.SetActive(info.state == 0);
    }

    private void SetTexture()
    {
        // A cache hit shows the texture; a miss shows the placeholder and asks FBManager to
        // download from pHeadUrl.
        Texture2D header = UnitySingleton<FBManager>.Instance.GetHeadTexture(pName);
        if (header!=null)
        {
            objDoneHead.SetActive(false);
            texture.enabled = true;
            texture.mainTexture =header;
        }
        else
        {
            texture.enabled = false;
            objDoneHead.SetActive(true);
            UnitySingleton<FBManager>.Instance.TryDownload(pName, pHeadUrl);
        }
    }

    //发送单独邀请
    public void SendInviteSDk()
    {
        // Uses the token and id cached by the last SetData; after Hide both are empty strings.
        UnitySingleton<FBManager>.Instance.InviteFriends(token, pName);
    }

    public void Hide()
    {
        token = string.Empty;
        pName = string.Empty;
        pHeadUrl = string.Empty;
        this.gameObject.SetActive(false);
    }
}

public class Item_InviteFList : MonoBehaviour
{
    private bool bInit;
    /// <summary>
    /// Fixed at three rows, found by the names Item_InviteF1 to Item_InviteF3.
    /// </summary>
    private Item_InviteF[] items = new Item_InviteF[3];

    private List<FBFriends> myInfo = new List<FBFriends>();

    private void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        for (int i = 0; i < 3; i++)
        {
            items[i] = this.transform.FindChild("Item_InviteF" + (i + 1).ToString()).GetComponent<Item_InviteF>();
        }
    }

    public void SetData(List<FBFriends> mInf)
    {
        InitComponent();

        // Keeps the caller's list reference, which UpdateData reads again later.
        myInfo = mInf;

        for (int i = 0; i < 3; i++)
        {
            // Entries past the third are ignored and slots without an entry are hidden.
            if (i<mInf.Count)
            {
                items[i].SetData(mInf[i]);
            }
            else
            {
                items[i].Hide();
            }
        }
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Refills the rows from the stored list, letting them pick up head textures that were missing
    /// at the last SetData.
    /// </summary>
    public void UpdateData()
    {
        InitComponent();

        for (int i = 0; i < 3; i++)
        {
            if (i < myInfo.Count)
            {
                items[i].SetData(myInfo[i]);
            }
            else
            {
                items[i].Hide();
            }
        }
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}

public class Item_OnKFInviF : MonoBehaviour
{
    private bool bInit;
    private UITexture texture;
    private GameObject objDoneHead;
    private UILabel labPName;
    private GameObject objYesIn;

    private string token = string.Empty;
    private string pName = string.Empty;
    private string pHeadUrl = string.Empty;
    /// <summary>
    /// Whether the token was in FBManager's one-key set at the last SetData or UpdateData;
    /// ChoiceInOneKey reads it but does not change it.
    /// </summary>
    private bool bInOneKey;

    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        objDoneHead = transform.FindChild("PHeadNoDone").gameObject;
        texture = transform.FindChild("PHead").GetComponent<UITexture>();
        labPName = transform.FindChild("PName").GetComponent<UILabel>();
        objYesIn = transform.FindChild("Btn_choice/gou").gameObject;
    }

    public void SetData(FBFriends info)
    {
        Init();
        this.gameObject.SetActive(true);
        token = string.Empty;
        pName = string.Empty;
        pHeadUrl = string.Empty;
        if (info==null)
        {
            return;
        }
        texture.enabled = false;
        pName = info.id;
        pHeadUrl = info.pic;
        token = info.token;
        SetTexture();
        labPName.text = info.name;
        // Selection state is looked up by token and shown through the tick child.
        bInOneKey = UnitySingleton<FBManager>.Instance.CheckContainsOnKeyToken(token);
        objYesIn.SetActive(bInOneKey);
    }

    private void SetTexture()
    {
        Texture2D header = UnitySingleton<FBManager>.Instance.GetHeadTexture(pName);
        if (header != null)
        {
            objDoneHead.SetActive(false);
            texture.enabled = true;
            texture.mainTexture = header;
        }
        else
        {
            texture.enabled = false;
            objDoneHead.SetActive(true);
            UnitySingleton<FBManager>.Instance.TryDownload(pName, pHeadUrl);
        }
    }

    public void UpdateData()
    {
        Init();
        // Re-reads the selection and tick from FBManager without touching the name or picture.
        bInOneKey = UnitySingleton<FBManager>.Instance.CheckContainsOnKeyToken(token);
        objYesIn.SetActive(bInOneKey);
    }

    /// <summary>
    /// Adds or deletes the token and id together; the tick and bInOneKey change only when
    /// UpdateData or SetData reads FBManager again, so two calls in between both add or both
    /// delete.
    /// </summary>
    public void ChoiceInOneKey()
    {
        if (bInOneKey)
        {
            UnitySingleton<FBManager>.Instance.DeleteOnKeyInviteToken(token);
            UnitySingleton<FBManager>.Instance.DeleteOnKeyInviteName(pName);
        }
        else
        {
            UnitySingleton<FBManager>.Instance.AddOnKeyInviteToken(token);
            UnitySingleton<FBManager>.Instance.AddOnKeyInviteName(pName);
        }
    }
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}

/// <summary>
/// Component with empty Start and Update methods.
/// </summary>
public class Item_RecallF : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
