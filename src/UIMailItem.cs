using UnityEngine;

/// <summary>
/// One row of the mail list in UIMailPanel (MailList/ItemMail0..): title, sender, send time, read state and
/// attachment state of one MailInfo; clicking it asks the panel to open the mail.
/// </summary>
public class UIMailItem : MonoBehaviour
{
    UILabel labTitle;
    UILabel labFrom;
    UILabel labTime;
    GameObject objUnread;
    GameObject objRead;
    GameObject objFujian;
    GameObject objFujianGet;
    MailInfo mail;
    bool bInit;
    /// <summary>
    /// ID of the mail shown, 0 for an empty row.
    /// </summary>
    public uint MailID = 0;

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        labTitle = transform.FindChild("labTitle").GetComponent<UILabel>();
        labFrom = transform.FindChild("labFrom").GetComponent<UILabel>();
        labTime = transform.FindChild("labTime").GetComponent<UILabel>();
        objUnread = transform.FindChild("sprUnread").gameObject;
        objRead = transform.FindChild("sprRead").gameObject;
        objFujian = transform.FindChild("sprFujian").gameObject;
        objFujianGet = transform.FindChild("sprFujianGet").gameObject;
    }

    public void SetEmpty()
    {
        InitComponent();
        MailID = 0;
        mail = null;
        gameObject.SetActive(false);
    }

    public void SetData(MailInfo info)
    {
        InitComponent();
        mail = info;
        MailID = info.mailid;
        gameObject.SetActive(true);
        // A localized title ID wins over the title text.
        labTitle.text = info.titlestrid > 0 ? DataManager.Instance.GetString(info.titlestrid) : info.sztitle;
        labFrom.text = info.SendName;
        labTime.text = info.szsendtime;
        ShowRead(info.nState != 1);
        SetFujianState(info.accessory);
    }

    /// <summary>
    /// Attachment state: 0 none, 1 waiting to be taken, 2 taken.
    /// </summary>
    public void SetFujianState(uint state)
    {
        InitComponent();
        if (mail != null)
            mail.accessory = (ushort)state;
        objFujian.SetActive(state == 1);
        objFujianGet.SetActive(state == 2);
    }

    /// <summary>
    /// Marks the row read at once (state 2) and moves the panel's check marker onto it.
    /// </summary>
    public void SetRead(Transform tCheck)
    {
        InitComponent();
        if (mail != null)
            mail.nState = 2;
        ShowRead(true);
        if (tCheck != null)
        {
            tCheck.parent = transform;
            tCheck.localPosition = Vector3.zero;
            tCheck.gameObject.SetActive(true);
        }
    }

    void ShowRead(bool bRead)
    {
        objUnread.SetActive(!bRead);
        objRead.SetActive(bRead);
    }

    void OnClick()
    {
        UIMailPanel panel = NGUITools.FindInParents<UIMailPanel>(gameObject);
        if (panel != null)
            panel._OnMailInfo(this);
    }
}
