/*
 * Shows the player's mailbox. A static cache of mail headers, and the body of the open mail, are
 * filled by server messages that arrive through OnEmail. The panel instance draws an eight-row
 * page, the body text and up to five attachment slots. The static handlers never touch widgets.
 * They set static dirty flags, and Update applies those flags on a later frame, so data that
 * arrives while the panel is hidden is drawn once it is active. Clicks go through _OnClick, often
 * via a confirmation tip answered in OnMessageTip, and end as requests sent through NetManager.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// One mail header as it arrives in list and add messages. Each MemberAttribute number gives the
/// field's serialization position, and the string fields also carry a second argument of 32.
/// </summary>
public class MailInfo
{
    [MemberAttribute(0)]
    public uint mailid;
    [MemberAttribute(1)]
    public uint delTime;
    [MemberAttribute(2)]
    public Int32 nState; //邮件状态 1. 未读 2. 已读
    [MemberAttribute(3)]
    public UInt16 accessory;//附件 0:无 1： 有 2：已领取
    [MemberAttribute(4)]
    public Int32 titlestrid;//本地话标题ID
    [MemberAttribute(5, 32)]
    public string szfromName;//发件人
    [MemberAttribute(6, 32)]
    public string szsendtime;//发送时间
    [MemberAttribute(7, 32)]
    public string sztitle;//主题
    [MemberAttribute(8)]
    public UInt32 fromID;//发送人的名称若不为0，则fromid为字符串id
    public string SendName
    {
        get
        {
            // A zero fromID means the raw szfromName text is shown; any other value is looked up
            // as a localized string id.
            if (fromID == 0)
            {
                return szfromName;
            }
            return DataManager.Instance.GetString((int)fromID);
        }
    }
};

public class UIMailPanel : MonoBehaviour
{
    /// <summary>
    /// Rows per page, and also the number of UIMailItem rows Init collects, so ItemMail0 through
    /// ItemMail7 must exist under MailList.
    /// </summary>
    const int MaxPageNum = 8;
    /// <summary>
    /// Body of the open mail. OnGetEmailInfo sets it, and Show or deleting the selected mail clears
    /// it; null means no body is drawn.
    /// </summary>
    static MSGS2C_MAILRECORD_CONTENT data;
    static int curPage = 0;
    static uint _selectID = 0;
    Transform tCheck;
    List<UIMailItem> mail_list;
    List<Item_Good> itemGoods;
    UILabel lab_page;
    UILabel lab_count;
    UILabel lab_data;
    GameObject lab_tips;
    GameObject lab_fujian;
    /// <summary>
    /// True while a claim-all chain runs. OnResultGet uses it to choose between requesting the next
    /// mail and offering the single-claim delete tip.
    /// </summary>
    static bool bGetAllFujian = false;
    /// <summary>
    /// During claim-all, whether each mail whose attachments are fully claimed is then deleted.
    /// </summary>
    static bool bGetAllFujianDel = false;
    /// <summary>
    /// Dirty flags set by the static handlers and consumed by Update, which clears each one before
    /// redrawing.
    /// </summary>
    static bool _UpdateMailList = false;
    static bool _UpdateMailInfo = false;
    static bool _UpdateSelect = false;
    static bool _UpdateMailUnread_ = false;
    /// <summary>
    /// Whether any cached mail still has unclaimed attachments (accessory 1); it sets the claim-all
    /// button colour.
    /// </summary>
    static bool _hasFujian = false;
    static bool _UpdateHasFujian = false;
    GameObject objFujian;
    UISprite btnDel;
    UISprite btnDelAll;
    UISprite btnGet;
    UISprite btnGetAll;
    bool bInit;
    /// <summary>
    /// Ids of unread mails, used as a set: every write stores 0. Its Count is the unread figure in
    /// lab_count and the value returned by GetNewEmailNum.
    /// </summary>
    public static Dictionary<uint, byte> mailNew = new Dictionary<uint, byte>();
    /// <summary>
    /// All cached headers, kept sorted by MyCompare; page rows index straight into it.
    /// </summary>
    static List<MailInfo> mails = new List<MailInfo>();
    void Init()
    {
        // Show, UpdateUnread and UpdateMailInfo each call Init first, so the lookups run once,
        // whichever of them comes first.
        if (bInit)
            return;
        bInit = true;

        mail_list = new List<UIMailItem>(MaxPageNum);
        itemGoods = new List<Item_Good>(5);
        objFujian = transform.FindChild("fujian").gameObject;
        lab_page = transform.FindChild("lab_page").GetComponent<UILabel>();
        lab_count = transform.FindChild("lab_count").GetComponent<UILabel>();
        lab_tips = transform.FindChild("lab_tips").gameObject;
        lab_fujian = transform.FindChild("lab_fujian").gameObject;
        lab_data = transform.FindChild("lab_data").GetComponent<UILabel>();

        for (int i = 0; i < MaxPageNum; i++)
        {
            mail_list.Add(transform.FindChild("MailList/ItemMail" + i).GetComponent<UIMailItem>());
        }
        
        for (int i = 0; i < 5; i++)
        {
            itemGoods.Add(transform.FindChild("fujian/Item_Goods" + i).GetComponent<Item_Good>());
        }
        tCheck = transform.FindChild("CK00");

        btnDel = transform.FindChild("btnDel/bg").GetComponent<UISprite>();
        btnDelAll = transform.FindChild("btnDelAll/bg").GetComponent<UISprite>();
        btnGet = transform.FindChild("btnGet/bg").GetComponent<UISprite>();
        btnGetAll = transform.FindChild("btnGetAll/bg").GetComponent<UISprite>();
        // The colour is taken from the cached flag here because the flag may have changed before
        // these widgets existed.
        btnGetAll.color = _hasFujian ? Color.white : Color.gray;
    }
    public void _OnClick(string _name)
    {
        switch (_name)
        {
            case "btnDel"://删除邮件
                _DelMail();
                break;
            case "btnDelAll":
                _DelAllMail();
                break;
            case "btnGet"://领取附件
                _GetFujian(selectID, false);
                break;
            case "btnGetAll":
                _GetFujianAll();
                break;
        }
    }
    void _DelMail()
    {
        // A selected mail with unclaimed attachments (accessory 1) needs confirmation first; any
        // other state sends a type-0 delete at once. With no selection, or an id missing from the
        // cache, nothing is sent.
        if (selectID > 0)
        {
            MailInfo info = GetMail(selectID);
            if (info != null)
            {
                if (info.accessory == 1)
                {
                    UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, DataManager.Instance.GetString(160086), MessageDisposType.MailDel, OnMessageTip);
                }
                else
                {
                    DelMail(0, selectID);
                }
            }
        }
    }
    /// <summary>
    /// Only the request is sent. The cache changes when the server's delete reply reaches
    /// OnDeletEmail.
    /// </summary>
    static void DelMail(uint type, uint mailID)
    {
        MSGC2S_MAILRECORD_DELQUEST Quest = new MSGC2S_MAILRECORD_DELQUEST();
        Quest.delType = type;
        Quest.mailid = mailID;
        NetManager.Instance.SendMsg<MSGC2S_MAILRECORD_DELQUEST>(Quest);
    }
    void _DelAllMail()
    {
        if (mails.Count > 0)
        {
            UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, DataManager.Instance.GetString(160087), MessageDisposType.MailDelAll, OnMessageTip);
        }
    }
    static void _GetFujian(uint mId, bool bGetAll)
    {
        // The chain flag is stored before sending so the reply handler knows how to continue; an
        // id of 0 only updates the flag.
        bGetAllFujian = bGetAll;
        if (mId != 0)
        {
            MSGC2S_MAILRECORD_GETITEM Quest = new MSGC2S_MAILRECORD_GETITEM();
            Quest.mailid = mId;
            NetManager.Instance.SendMsg<MSGC2S_MAILRECORD_GETITEM>(Quest);
        }
    }
    static void _GetFujianAll()
    {
        // Nothing happens when no cached mail has unclaimed attachments.
        if (!_hasFujian)
        {
            return;
        }
        UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, DataManager.Instance.GetString(160091), MessageDisposType.MailGetFujianAll, OnMessageTip);
    }
    static void _GetAllFujian(bool del)
    {
        // Both OK and cancel on the claim-all tip reach this method: the answer only decides
        // whether claimed mails are deleted. The chain starts at the first mail in sort order with
        // accessory 1, and OnResultGet requests each following one.
        bGetAllFujianDel = del;
        uint id = 0;
        for (int i = 0; i < mails.Count; i++)
        {
            if (mails[i].accessory == 1)
            {
                id = mails[i].mailid;
                break;
            }
        }
        if (id > 0)
        {
            _GetFujian(id, true);
        }
        else
        {
            UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(160090));
        }
    }

    static void OnMessageTip(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        // Receives the answer to every tip this panel opens. MailGet is the tip shown after a
        // single claim empties a mail, so OK there deletes the selected mail.
        switch (messageType)
        {
            case MessageDisposType.MailDel:
                if (Event == EBtnType.OK)
                {
                    DelMail(0, selectID);
                }
                break;
            case MessageDisposType.MailDelAll:
                if (Event == EBtnType.OK)
                {
                    DelMail(1, selectID);
                }
                break;
            case MessageDisposType.MailGet:
                if (Event == EBtnType.OK)
                {
                    DelMail(0, selectID);
                }
                break;
            case MessageDisposType.MailGetFujianAll:
                _GetAllFujian(EBtnType.OK == Event);
                break;
        }
    }
    /// <summary>
    /// 更新未读邮件
    /// </summary>
    public void UpdateUnread()
    {
        Init();
        // Fills string 160080 with the unread count and then the total, for example 3 and 12.
        lab_count.text = string.Format(DataManager.Instance.GetString(160080), mailNew.Count,mails.Count);
    }
    /// <summary>
    /// 邮件点中
    /// </summary>
    public void _OnMailInfo(UIMailItem mItem)
    {
        if (mItem != null)
        {
            // The row is marked read and selected locally at once. The body request's reply, in
            // OnGetEmailInfo, then fills data and marks the cached header read.
            if (mItem.MailID > 0)
            {
                mItem.SetRead(tCheck);
                selectID = mItem.MailID;

                MSGC2S_MAILRECORD_REQUEST Quest = new MSGC2S_MAILRECORD_REQUEST();
                Quest.mailid = mItem.MailID;
                NetManager.Instance.SendMsg<MSGC2S_MAILRECORD_REQUEST>(Quest);
            }
            else
            {
                if (LOG.LogError)
                {
                    Debug.LogError("Mail ID is 0");
                }
            }
        }
    }
    void Update()
    {
        // Runs only while the panel is active. Each flag is cleared before its redraw, so a
        // handler that sets it again meanwhile schedules another pass.
        if (_UpdateMailList)
        {
            _UpdateMailList = false;
            UpdateMailList();
        }
        if (_UpdateMailInfo)
        {
            _UpdateMailInfo = false;
            UpdateMailInfo();
        }
        if (_UpdateSelect)
        {
            _UpdateSelect = false;
            btnDel.color = selectID > 0 ? Color.white : Color.gray;
            tCheck.gameObject.SetActive(selectID != 0);
        }
        if (_UpdateMailUnread)
        {
            // Clears the backing field directly, because the property setter would notify UIRight
            // again.
            _UpdateMailUnread_ = false;
            UpdateUnread();
        }
        if (_UpdateHasFujian)
        {
            btnGetAll.color = _hasFujian ? Color.white : Color.gray;
            _UpdateHasFujian = false;
        }
    }
    void UpdateMailInfo()
    {
        Init();
        if (data != null)
        {
            // A non-zero nTextStrId shows localized text, with sztext passed along to GetString;
            // otherwise the raw sztext is shown.
            if (data.nTextStrId != 0)
            {
                lab_data.text = DataManager.Instance.GetString(data.nTextStrId, data.sztext);
            }
            else
            {
                lab_data.text = data.sztext;
            }
            MailInfo info = GetMail(data.mailid);
            if (info != null)
            {
                // Accessory 1 (unclaimed) shows the slots only if the body lists attachments.
                // Accessory 2 (claimed) shows the claimed label instead. Any other value shows
                // neither.
                if (info.accessory == 1)
                {
                    lab_fujian.SetActive(false);
                    objFujian.SetActive(data.num != 0);
                }
                else
                    if (info.accessory == 2)
                    {
                        lab_fujian.SetActive(true);
                        objFujian.SetActive(false);
                    }
                    else
                    {
                        objFujian.SetActive(false);
                        lab_fujian.SetActive(false);
                    }

                // Only changes a row that is on the current page.
                SetFujianState(info.mailid, info.accessory);
            }
            else
            {
                objFujian.SetActive(false);
                lab_fujian.SetActive(false);
            }
            int havenum = 0;
            if (data.num != 0)
            {
                // The blob starts with an int count. Each entry then has type, item id and amount
                // ints, followed by fields that depend on the type.
                BinarySerializer bs = new BinarySerializer(data.data, 0);//附件记录
                havenum = bs.ReadInt();//附件数量
                int index = 0;
                for (int i = 0; i < havenum; i++)
                {
                    // Only five slots exist; later entries are never read, and nothing after the
                    // loop reads the stream.
                    if (i >= 5)
                    {//不支持附件显示
                        break;
                    }
                    EMAILACCESSORY type = (EMAILACCESSORY)bs.ReadInt();

                    int itemID = bs.ReadInt();//物品ID
                    int a_num = bs.ReadInt();//个数

                    if (type == EMAILACCESSORY.EMAILACCESSORY_GOODS)
                    {
                        Goods goods = new Goods();
                        // Goods reads its own fields from the same stream, which advances it to
                        // the next entry.
                        goods.SetBaseInfo(bs);
                        if (goods != null)
                        {
                            // Items that data records as already claimed take no slot, so the rest
                            // pack from slot 0. Example: with entries A, B and C where B is
                            // claimed, A goes in slot 0, C in slot 1, and slots 2 to 4 are cleared
                            // below.
                            if (data.HasFujian(goods.ID))
                            {
                                continue;
                            }
                            itemGoods[index].SetData(goods, goods.Amount, false);
                            index++;
                        }
                    }
                    else if (type == EMAILACCESSORY.EMAILACCESSORY_PET)
                    {
                        // Pet entries consume three extra ints so that the next entry is read from
                        // the right position.
                        int petLv = bs.ReadInt();
                        int petAffinity = bs.ReadInt();
                        int petID = bs.ReadInt();
                        string icon = DataManager.Instance.GetPetIconName((uint)itemID);
                    }
                    else if (type == EMAILACCESSORY.EMAILACCESSORY_PET_EQUIP)
                    {

                    }
                }
                for (int i = index; i < 5; i++)
                {
                    this.itemGoods[i].ShowEmpty(null);
                }
            }
            else
            {
                for (int i = 0; i < 5; i++)
                {
                    this.itemGoods[i].ShowEmpty(null);
                }
            }
            // havenum is the entry count read from the blob, or 0 when the body lists no
            // attachments.
            btnGet.color = data.HasFujianNum(havenum) ? Color.white : Color.gray;
        }
        else
        {
            objFujian.SetActive(false);
            lab_data.text = string.Empty;
            btnGet.color = Color.gray;
            lab_fujian.SetActive(false);
        }
    }
    public void Show(bool bShow)
    {
        // Selection, page and body are reset on every open and close. When showing, the panel
        // draws straight away instead of waiting for flags.
        data = null;
        selectID = 0;
        curPage = 0;
        if (bShow)
        {
            Init();
            UpdateMailList();
            UpdateMailInfo();
        }
        this.gameObject.SetActive(bShow);
    }
    public static void UpdatePage(int offset)
    {
        int tpage = offset + curPage;
        // The page count is count divided by 8, rounded up, with a minimum of one. For example, 16
        // mails give 2 pages, 17 give 3 and 0 give 1. A move outside page 0 to maxPage-1 is
        // ignored and raises no flags.
        int maxPage = mails.Count / MaxPageNum;
        if (mails.Count % MaxPageNum != 0 || maxPage == 0)
        {
            maxPage += 1;
        }
        if (tpage < 0 || tpage >= maxPage)
        {
            return;
        }
        else
        {
            curPage = tpage;
        }
        _UpdateMailList = true;
        _UpdateSelect = true;
    }
    static bool _HasFujian 
    {
        set
        {
            // Every write, even of an unchanged value, flags the claim-all button for redraw.
            if (_hasFujian != value)
            {
                _hasFujian = value;
            }
            _UpdateHasFujian = true;
        }
    }
    void UpdateMailList()
    {
        int index = 0;
        int i;
        for (i = 0; i < mail_list.Count; i++)
        {
            // Row i shows mails[curPage*8 + i], so on page 1 row 3 shows mails[11]. Rows past the
            // end are emptied.
            index = (curPage * MaxPageNum) + i;
            if (index < 0 || index >= mails.Count)
            {
                mail_list[i].SetEmpty();
            }
            else
            {
                mail_list[i].SetData(mails[index]);
            }
        }
        
        lab_count.text = string.Format(DataManager.Instance.GetString(160080), mailNew.Count, mails.Count);
        int maxPage = mails.Count / MaxPageNum;

        if (mails.Count % MaxPageNum != 0 || maxPage == 0)
        {
            maxPage += 1;
        }
        lab_page.text = string.Format(DataManager.Instance.GetString(160081), curPage + 1, maxPage);
        btnDelAll.color = mails.Count != 0 ? Color.white : Color.gray;
        lab_tips.SetActive(mails.Count == 0);
    }
    void SetFujianState(uint id, uint state)
    {
        for (var i = 0; i < mail_list.Count; i++)
        {
            if (mail_list[i].MailID == id)
            {
                mail_list[i].SetFujianState(state);
                return;
            }
        }
    }
    /// <summary>
    /// Marks the cached header read (nState 2). The unread redraw is flagged only if the id was in
    /// mailNew.
    /// </summary>
    static void SetRead(uint id)
    {
        for (int i = 0; i < mails.Count; i++)
        {
            if (mails[i].mailid == id)
            {
                if (mailNew.ContainsKey(id))
                {
                    mailNew.Remove(id);
                    _UpdateMailUnread = true;
                }
                mails[i].nState = 2;
                return;
            }
        }
    }
    public static bool _UpdateMailUnread 
    {
        // Every write also flags UIRight, so its new-mail indicator refreshes along with this
        // panel.
        set
        {
            _UpdateMailUnread_ = value;
            UIRight._UpdateNewMailState = true;
        }
        get
        {
            return _UpdateMailUnread_;
        }
    }
    /// <summary>
    /// Email列表
    /// </summary>
    static void OnEmailList(CmdInfo cmd)
    {
        // The list of headers is replaced as a whole. Each unread (nState 1) id is added to
        // mailNew, and _HasFujian becomes true at the first mail with unclaimed attachments.
        MSGS2C_MAILRECORD_LIST fiFile = MySerializer.Deserialize<MSGS2C_MAILRECORD_LIST>(cmd.body);
        mails.Clear();
        _HasFujian = false;
        // Iterates to fiFile.num, not to the array length.
        for (int i = 0; i < fiFile.num; i++)
        {
            mails.Add(fiFile.emaillist[i]);
            if (fiFile.emaillist[i].nState == 1)
            {
                mailNew[fiFile.emaillist[i].mailid] = 0;
            }
            if (fiFile.emaillist[i].accessory == 1)
            {
                _HasFujian = true;
            }
        }

        // After sorting, unread mails come before read ones.
        mails.Sort(MyCompare);
        _UpdateMailUnread = true;
        _UpdateMailList = true;
    }
    /// <summary>
    /// 增加Email
    /// </summary>
    static void OnAddEmail(CmdInfo cmd)
    {
        MSGS2C_MAILRECORD_ADD fiFile = MySerializer.Deserialize<MSGS2C_MAILRECORD_ADD>(cmd.body);
        mails.Add(fiFile.data);
        mails.Sort(MyCompare);
        // A newly added mail is counted as unread whatever its nState says.
        mailNew[fiFile.data.mailid] = 0;
        if (fiFile.data.accessory ==1)
        {
            _HasFujian = true;
        }
        _UpdateMailUnread = true;
        _UpdateMailList = true;
    }
    public static System.Int32 GetNewEmailNum()
    {
        return mailNew.Count;
    }
    /// <summary>
    /// Email内容
    /// </summary>
    static void OnGetEmailInfo(CmdInfo cmd)
    {
        data = MySerializer.Deserialize<MSGS2C_MAILRECORD_CONTENT>(cmd.body);
        // Marks the mail read as soon as its body arrives; the body is drawn on the next Update.
        SetRead(data.mailid);
        _UpdateMailInfo = true;
    }
    /// <summary>
    /// 删除Email
    /// </summary>
    static void OnDeletEmail(CmdInfo cmd)
    {
        MSGS2C_MAILRECORD_DEL fiFile = MySerializer.Deserialize<MSGS2C_MAILRECORD_DEL>(cmd.body);
        // A null id list changes nothing.
        if (fiFile.ids != null)
        {
            for (int i = 0; i < fiFile.ids.Length; i++)
            {
                DelOneMail(fiFile.ids[i]);
            }
        }
    }
    static uint selectID
    {
        set
        {
            // Every write flags the delete button and the check mark for redraw.
            _UpdateSelect = true;
            _selectID = value;
        }
        get
        {
            return _selectID;
        }
    }
    static void DelOneMail(uint id)
    {
        // A single pass finds the mail's index and recomputes _HasFujian from all the other mails.
        // An unknown id leaves the list unchanged but still flags a list redraw.
        _HasFujian = false;
        int index = -1;
        for (int i = 0; i < mails.Count; i++)
        {
            if (mails[i].mailid == id)
            {
                index = i;
            }
            else
            {
                if (mails[i].accessory == 1)
                {
                    _HasFujian = true;
                }
            }
        }
        if (index >=0 && index< mails.Count)
        {
            mails.RemoveAt(index);
        }
        if (mailNew.ContainsKey(id))
        {
            mailNew.Remove(id);
            _UpdateMailUnread = true;
        }
        // If the deleted mail was open, its body is dropped and the info area is cleared.
        if (id == selectID)
        {
            selectID = 0;
            data = null;
            _UpdateMailInfo = true;
        }
        _UpdateMailList = true;
    }
    /// <summary>
    /// 领取Email结果
    /// </summary>
    static void OnResultGet(CmdInfo cmd)
    {
        // Updates the claimed mail's state from the reply and recomputes _HasFujian over the whole
        // cache. During claim-all it then requests the next mail that still has attachments.
        _HasFujian = false;
        MSGS2C_MAILRECORD_GETITEM fiFile = MySerializer.Deserialize<MSGS2C_MAILRECORD_GETITEM>(cmd.body);
        uint g_id = 0;
        for (int i = 0; i < mails.Count; i++)
        {
            if (mails[i].mailid == fiFile.mailid)
            {
                mails[i].accessory = (ushort)fiFile.accessory;
                if (data != null && data.mailid == fiFile.mailid)
                {
                    // Records the claimed item in the open body so UpdateMailInfo skips it in the
                    // slots.
                    data.GetFujian(fiFile.itemid);
                }
                // When a mail becomes fully claimed (2), the chain deletes it if the player chose
                // that. A single claim instead offers a delete tip.
                if (mails[i].accessory == 2)
                {
                    if (bGetAllFujian)
                    {
                        if (bGetAllFujianDel)
                        {
                            DelMail(0, mails[i].mailid);
                        }
                    }
                    else
                    {
                        UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, DataManager.Instance.GetString(160088), MessageDisposType.MailGet, OnMessageTip);
                    }
                }
                if (mailNew.ContainsKey(fiFile.mailid))
                {
                    mailNew.Remove( fiFile.mailid);
                    mails[i].nState = 2;
                    _UpdateMailUnread = true;
                }
            }
            if (bGetAllFujian)
            {
                // This check runs after the replied mail's state is updated, so that mail is
                // skipped unless it is still unclaimed.
                if (g_id == 0 && mails[i].accessory == 1)
                {
                    g_id = mails[i].mailid;
                }
            }
            if (mails[i].accessory == 1)
            {
                _HasFujian = true;
            }
        }
        // The chain continues while any mail with accessory 1 remains, and ends when none is left.
        if (bGetAllFujian)
        {
            if (g_id > 0)
            {
                _GetFujian(g_id, true);
            }
            else
            {
                bGetAllFujian = false;
            }
        }
        _UpdateMailInfo = true;
        _UpdateMailList = true;
    }
    /// <summary>
    /// 收取新Email
    /// </summary>
    static void OnUpDateEmail(CmdInfo cmd)
    {
        if (LOG.LogError)
        {
            Debug.LogError("// 邮件 刷新");
        }
    }
    /// <summary>
    /// 返回邮件发送结果
    /// </summary>
    static void OnResultSendEmail(CmdInfo cmd)
    {
        if (LOG.LogError)
        {
            Debug.LogError("// 邮件 返回邮件发送结果");
        }
    }
    static int MyCompare(MailInfo a, MailInfo b)
    {
        // Lower nState sorts first, so unread (1) comes before read (2). Ties are ordered by
        // string.Compare on the send-time text.
        if (a.nState < b.nState)
        {
            return -1;
        }
        if (a.nState == b.nState)
        {
            return string.Compare(a.szsendtime, b.szsendtime);
        }
        return 1;
    }
    static MailInfo GetMail(uint id)
    {
        // Linear search. A missing id logs an error and returns null, which callers check.
        for (int i = 0; i < mails.Count;i++ )
        {
            if (mails[i].mailid == id)
            {
                return mails[i];
            }
        }
        if (LOG.LogError)
        {
            Debug.LogError("not found this mail id: " + id);
        }
        return null;
    }
    public static void MyClear()
    {
        // Empties the static cache and flags an unread redraw, so UIRight refreshes its indicator
        // too.
        _UpdateMailUnread = true;
        curPage = 0;
        _selectID = 0;
        mailNew.Clear();
        mails.Clear();
        _HasFujian = false;
    }
    public static void OnEmail(CmdInfo cmd)
    {
        // Only Param is read from the shared header. The chosen handler then deserializes the same
        // body again as its own message type, and unknown Param values are ignored.
        MSGS2C_MAILRECORD fiFile = MySerializer.Deserialize<MSGS2C_MAILRECORD>(cmd.body);
        switch (fiFile.Param)
        {
            case (byte)MAILProcessID.MAIL_LIST:
                OnEmailList(cmd);
                break;
            case (byte)MAILProcessID.MAIL_ADD:
                OnAddEmail(cmd);
                break;
            case (byte)MAILProcessID.MAIL_CONTENT:
                OnGetEmailInfo(cmd);
                break;
            case (byte)MAILProcessID.MAIL_DEL:
                OnDeletEmail(cmd);
                break;
            case (byte)MAILProcessID.MAIL_GET_ACCESSORY:
                OnResultGet(cmd);
                break;
            case 6:
                OnUpDateEmail(cmd);
                break;
            case 7:
                OnResultSendEmail(cmd);
                break;
        }
    }
}
