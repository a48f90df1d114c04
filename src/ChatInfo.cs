/*
 * Decodes chat messages from a byte payload into ChatInfo and renders them through UIChatItem as
 * rich text, with clickable colliders sized over the sender name and over link text, plus a voice
 * bubble. ChatInfo.SetData(byte[]) splits the header, then hands the payload to the typed SetData.
 * That call turns each link kind into display text in strData and a decoded object in obj, which
 * UIChatItem later casts by dataType. UIChatMini shows the newest three entries of UIChat.ChatList
 * that pass UIChat.displayTypes, refreshed from FixedUpdate when its static flags are raised.
 * UIChatSetting switches between text and voice settings panels, UISpeaker replays one stored
 * message, and Item_CloudBuy fills a single log row.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
/// <summary>
/// 用于聊天的总类，包含所有的聊天内容
/// </summary>
public class ChatInfo
{
    /// <summary>
    /// When true, UIChatItem shows the word-filtered text from Helper.CheckWords; when false
    /// strData is shown unchanged.
    /// </summary>
    public bool needCheckBadWords;
    public int new_headicon = 0;
    public uint new_level = 0;
    public byte nSenderCamp;
    public ECHATTYPE type; //目标类型
    public uint nSenderID;
    public uint level; //等级
    public uint junxian_id;
    public uint nTargetID;
    public byte bVipLevel;
    public byte bGM;
    /// <summary>
    /// When above zero, SetData(byte[]) first replaces strData with this localized string before
    /// the payload is parsed.
    /// </summary>
    public int languageID = 0;
    public string strSenderName = string.Empty;
    public string strTargetName = string.Empty;
    public string strData = string.Empty;
    public int index;//顺序ID，用于在list里排序。
    public ChatDataType dataType;
    /// <summary>
    /// The runtime type follows dataType: Goods, PetData, VoiceInfo, TradeZMData, ChatFindWay, a
    /// boxed int, TeamZMData, or the territory lookup result, and UIChatItem casts it accordingly.
    /// </summary>
    public object obj;//在本地保存的数据

    /// <summary>
    /// Receives the Goods or PetData that SetChatBinary fills; reset to null on every typed SetData
    /// call.
    /// </summary>
    private IObjectData tempData;
    public ChatInfo()
    {
        needCheckBadWords = false;
        nSenderID = 0;
        nTargetID = 0;
        nSenderCamp = 0;
        strSenderName = string.Empty;
        strTargetName = string.Empty;
        strData = string.Empty;
        junxian_id = 0;
        level = 0;
        type = ECHATTYPE.CHAT_WORLD;
        // Pre-increment of the shared counter, so the first instance gets 10001 and each later one
        // the next number, keeping later messages after earlier ones when sorted.
        index = ++_Index;
        obj = null;
        new_headicon = 0;
        new_level = 0;
    }
    static int _Index = 10000;
    /// <summary>
    /// Stores type and text, then decodes the payload from dataIndex according to dataType; each
    /// case reads fields in a fixed order that must match the sender's layout, since
    /// BinarySerializer reads sequentially.
    /// </summary>
    public void SetData(ChatDataType type, string chatString, byte[] data, int dataIndex = 0)
    {
        dataType = type;
        strData = chatString;
        tempData = null;
        // With no payload only the plain text is kept and tempData stays null.
        if (data == null)
            return;
        switch (dataType)
        {
            // Normal and copy-room-match messages carry no payload to decode, so chatString is
            // shown as given.
            case ChatDataType.Normal:
                break;
            case ChatDataType.CLIENT_LINK_COPYROOM_MATCH:
                break;
            case ChatDataType.GoodsInfo:
                tempData = new Goods();
                SetChatBinary(tempData, data, dataIndex);
                break;
            // The payload begins with a language id and fallback name, and the goods data is read
            // from the same serializer, so it continues right after the name; strData is then
            // replaced entirely by the localized string.
            case ChatDataType.CLIENT_LINT_GET_GOODS:
                tempData = new Goods();
                {
                    BinarySerializer bins = new BinarySerializer(data, dataIndex);
                    int languageId = bins.ReadInt();
                    string name = bins.ReadString();
                    SetChatBinary(tempData, bins);
                    strData = UnitySingleton<DataManager>.Instance.GetString(languageId, name);
                }
                break;
            case ChatDataType.PetInfo:
                tempData = new PetData();
                SetChatBinary(tempData, data, dataIndex);
                break;
            // The payload is a 64-bit id followed by an int duration, which SetVoice treats as
            // milliseconds.
            case ChatDataType.VoiceLink:
                {
                    BinarySerializer bs = new BinarySerializer(data, dataIndex);
                    VoiceInfo vi = new VoiceInfo();
                    vi.id = bs.ReadULong();
                    vi.time = bs.ReadInt();
                    obj = vi;
                }
                break;
            case ChatDataType.CLIENT_LINK_FAMILY_RECRUIT:
                {
                    TradeZMData tradeZMdata = new TradeZMData();
                    BinarySerializer bs = new BinarySerializer(data, dataIndex);
                    tradeZMdata.TradeID = bs.ReadInt();
                    tradeZMdata.TradeName = bs.ReadString();
                    obj = tradeZMdata;
                    // The underlined link text 94371 appended here is the same string UIChatItem
                    // later searches for to place the link collider.
                    strData = UnitySingleton<DataManager>.Instance.Format(94370, tradeZMdata.TradeName) + Helper.StringUnderline(UnitySingleton<DataManager>.Instance.GetString(94371));
                }
                break;
            case ChatDataType.CLIENT_LINK_TERRITORY_JOIN:
                {
                    BinarySerializer bs = new BinarySerializer(data, dataIndex);
                    int mapid = bs.ReadInt();
                    string MapName = UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<SceneManager>.Instance.GetMapName(mapid));
                    string str = Helper.StringUnderline(UnitySingleton<DataManager>.Instance.GetString(101321));
                    strData = UnitySingleton<DataManager>.Instance.Format(101320, MapName) + str;
                    obj = UnitySingleton<DataManager>.Instance.GetTradeOccupiedActiveIDInfoByID(mapid); //本地数据 直接取active的信息，无法保证客户端和服务器信息同步
                }
                break;
            // posID is used as a language id with posName as the fallback; the map id and x/z
            // coordinates follow it in that order.
            case ChatDataType.CLIENT_LINK_PORTAL_POS:
                {
                    ChatFindWay chatFindWay = new ChatFindWay();
                    BinarySerializer bs = new BinarySerializer(data, dataIndex);
                    int posID = bs.ReadInt();
                    string posName = bs.ReadString();
                    chatFindWay.mapID = bs.ReadInt();
                    chatFindWay.posX = bs.ReadInt();
                    chatFindWay.posZ = bs.ReadInt();
                    obj = chatFindWay;
                    string str = Helper.StringUnderline(UnitySingleton<DataManager>.Instance.GetString(101321));
                    strData = UnitySingleton<DataManager>.Instance.GetString(posID, posName) + str;
                }
                break;
            case ChatDataType.CLIENT_LINK_GOODS_MANUFACTURE:
                {
                    // Unlike the other cases, the string comes before the int here, so the read
                    // order must stay as written.
                    BinarySerializer bs = new BinarySerializer(data, dataIndex);
                    string manufacturer = bs.ReadString();
                    int goodsID = bs.ReadInt();
                    string str = Helper.StringUnderline(UnitySingleton<DataManager>.Instance.GetString(150406));
                    strData = UnitySingleton<DataManager>.Instance.Format(150405, manufacturer, UnitySingleton<GoodsManager>.Instance.GetGoodsName((uint)goodsID, true)) + str;
                }
                break;
            case ChatDataType.CLIENT_LINK_OPENINTERFACE:
                {
                    BinarySerializer bs = new BinarySerializer(data, dataIndex);
                    int languageId = bs.ReadInt();
                    string infoname = bs.ReadString();
                    int openinterfaceID = bs.ReadInt();
                    // A non-positive language id means the name is shown raw instead of being
                    // localized.
                    if (languageId > 0)
                    {
                        strData = UnitySingleton<DataManager>.Instance.GetString(languageId, infoname);
                    }
                    else
                    {
                        strData = infoname;
                    }
                    // obj keeps the raw interface id before it is mapped, because UIChatItem maps
                    // it again through GetLinkLanID to find the same link text.
                    obj = openinterfaceID;
                    openinterfaceID = UnitySingleton<DataManager>.Instance.GetLinkLanID(openinterfaceID);
                    // The underlined link is appended only when the mapped language id is
                    // positive.
                    if (openinterfaceID > 0)
                    {
                        strData = strData+ Helper.StringUnderline( UnitySingleton<DataManager>.Instance.GetString(openinterfaceID));
                        
                    }
                    
                }
                break;
            case ChatDataType.CLIENT_LINK_TEAMREC_APPLY:
                {

                    TeamZMData teamZMData = new TeamZMData();
                    BinarySerializer bs = new BinarySerializer(data, dataIndex);
                    teamZMData.Rectype = bs.ReadInt();
                    teamZMData.Recminlv = bs.ReadInt();
                    teamZMData.Recmaxlv = bs.ReadInt();
                    teamZMData.Recmapid = bs.ReadUInt();
                    teamZMData.RecUseid = bs.ReadUInt();
                    teamZMData.RecName = bs.ReadString();
                    obj = teamZMData;

                    // Types 0 and 1 fill the second format slot with the map name; other types use
                    // the description from GetTeamInfoByType. Both append the underlined 160032
                    // text that UIChatItem matches for the link.
                    if (teamZMData.Rectype == 0 || teamZMData.Rectype == 1)
                    {
                        strData = string.Format(UnitySingleton<DataManager>.Instance.GetString(530645),
                             teamZMData.RecName,
                             UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<SceneManager>.Instance.GetMapName((int)teamZMData.Recmapid)),
                             Helper.SupremeLvOtherNum((uint)teamZMData.Recminlv),
                             Helper.SupremeLvOtherNum((uint)teamZMData.Recmaxlv)) + Helper.StringUnderline(UnitySingleton<DataManager>.Instance.GetString(160032));

                    }
                    else
                    {
                        strData = string.Format(UnitySingleton<DataManager>.Instance.GetString(530645),
                          teamZMData.RecName,
                          UnitySingleton<DataManager>.Instance.GetTeamInfoByType(teamZMData.Rectype).InfoDesnoSp(),
                          Helper.SupremeLvOtherNum((uint)teamZMData.Recminlv),
                          Helper.SupremeLvOtherNum((uint)teamZMData.Recmaxlv)) + Helper.StringUnderline(UnitySingleton<DataManager>.Instance.GetString(160032));
                    }
                }
                break;

        }
    }
    /// <summary>
    /// Opens a serializer at dataIndex and defers to the serializer overload.
    /// </summary>
    void SetChatBinary(IObjectData gs, byte[] data, int dataIndex)
    {
        BinarySerializer bins = new BinarySerializer(data, dataIndex);
        SetChatBinary(gs, bins);

    }
    /// <summary>
    /// SetBaseInfo reads the object from the stream, then the placeholder "!Da{DataIndex}ta!" in
    /// strData is replaced with the bracketed name coloured by quality; for example, DataIndex 3
    /// turns "!Da3ta!" into "[name]". obj is set whether or not the placeholder was found.
    /// </summary>
    void SetChatBinary(IObjectData gs, BinarySerializer bin)
    {
        gs.SetBaseInfo(bin);
        string name = string.Format("!Da{0}ta!", gs.DataIndex);
        if (strData.Contains(name))
        {
            strData = strData.Replace(name, MyColor.GetColor(string.Format("[{0}]", gs.DisName), (EMyColor)gs.GetQuality()));
        }
        obj = gs;
    }
    /// <summary>
    /// Wire layout: byte 0 is the type, bytes 1–4 are an int32 text length read with BitConverter,
    /// the text follows from offset 5 and is decoded with CONST.MyEncoding, then an int32 payload
    /// length and the payload start at offset 5+len and 9+len.
    /// </summary>
    public void SetData(byte[] data)
    {
        // This localized text remains only when data is null or shorter than 5 bytes, since the
        // typed SetData call below sets strData to the decoded text.
        if (languageID > 0)
            strData = UnitySingleton<DataManager>.Instance.GetString(languageID);
        //保护代码
        if (data == null)
            return;
        // Five bytes is the smallest header: one type byte plus the four-byte length.
        if (data.Length < 5)
        {
            if (LOG.LogError)
                Debug.LogError("聊天消息长度不对：" + data.Length);
            return;
        }

        ChatDataType type = (ChatDataType)data[0];
        int chatStrLen = System.BitConverter.ToInt32(data, 1);
        string chatString;
        // The length must be non-negative and fit in the bytes after the header; otherwise the
        // text is empty but the type byte is still used.
        bool chatStrLenValid = chatStrLen >= 0 && chatStrLen <= data.Length - 5;
        if (!chatStrLenValid)
        {
            if (LOG.LogError)
                Debug.LogError("聊天消息长度不对：" + chatStrLen + "," + data.Length);
            chatString = string.Empty;
        }else
             chatString = CONST.MyEncoding.GetString(data, 5, chatStrLen);

        int dataLen = 0;
        // Requires the four-byte payload length plus at least one byte after it; with a text
        // length of 6, data must be 16 bytes or more, and the length is read at offset 11.
        if (chatStrLenValid && chatStrLen + 9 < data.Length)
        {
            dataLen = System.BitConverter.ToInt32(data, chatStrLen + 5);
        }
        // Only zero versus non-zero matters; the whole array is passed on with the payload offset,
        // not the length.
        if (dataLen != 0)
        {
            SetData(type, chatString, data, chatStrLen + 9);
        }
        else
        {
            SetData(type, chatString, null);
        }
    }
    /// <summary>
    /// Returns the id stored by the VoiceLink decode, or 0 when no object is attached.
    /// </summary>
    public ulong GetVoiceID()
    {
        if (obj != null)
            return (obj as VoiceInfo).id;
        return 0;
    }
}

/// <summary>
/// Filled by the family-recruit link decode: trade id and name.
/// </summary>
public class TradeZMData
{
    public int TradeID = 0;
    public string TradeName = string.Empty;
}
/// <summary>
/// Team-recruit fields in payload order; Rectype selects how UIChatItem's text is formatted in
/// ChatInfo.
/// </summary>
public class TeamZMData
{
    public int Rectype = 0;
    public int Recminlv = 0;
    public int Recmaxlv = 0;
    public uint Recmapid = 0;
    public uint RecUseid = 0;
    public string RecName = string.Empty;
}

public class CopyRoomData
{
    public int Index;
    public int matchIndex;
    public string playerName = string.Empty;
}

/// <summary>
/// Map id and x/z position decoded from a portal-position link.
/// </summary>
public class ChatFindWay
{
    public int mapID = 0;
    public int posX = 0;
    public int posZ = 0;

}

/// <summary>
/// Renders one ChatInfo into a rich label. In Normal mode it also sizes box colliders over the
/// sender name and a link that may wrap onto two lines; in MiniChat mode no colliders are looked
/// up.
/// </summary>
public class UIChatItem : MonoBehaviour
{
    public enum ChatItemType
    {
        Normal,
        MiniChat,
    }
	ChatItemType chatItemtype = ChatItemType.Normal;
    public int Index = -1;
    public ulong VoiceIndex;
    public ChatInfo info;
    UIRichLabel lab;
    /// <summary>
    /// Vertical offset added to every collider center computed in this class.
    /// </summary>
    float centerOffsetY = -30;
	BoxCollider btnName = null;
	BoxCollider btnLink0 = null;
	BoxCollider btnLink1 = null;
    bool bInit = false;
    /// <summary>
    /// Only updated when the message needs a word check, and used to hide the translate button.
    /// </summary>
    bool bHaveBad = false;
    /// <summary>
    /// The type is stored before Init because Init uses it to decide whether to fetch colliders.
    /// VoiceIndex is reset so SetVoicePlayState does nothing unless SetVoice sets it again.
    /// </summary>
    public void SetData(ChatInfo info, Transform parent = null,  ChatItemType type = ChatItemType.Normal)
    {
        chatItemtype = type;
        this.info = info;
        Init();
        gameObject.SetActive(true);
        Index = info.index;
        VoiceIndex = 0;
        gameObject.name = info.index.ToString();
        if (parent != null)
        {
            transform.parent = parent;
            transform.localPosition = new Vector3(0, 0, -20);
            transform.localScale = Vector3.one;
        }
        SetChatItem();
    }
    /// <summary>
    /// Runs once; the item type at the first call decides whether the name, link and voice
    /// colliders are cached.
    /// </summary>
    void Init()
    {
        if (bInit)
            return;
        lab = transform.FindChild("UIRichLabel").GetComponent<UIRichLabel>();
        if ( chatItemtype == ChatItemType.Normal)
        {
            btnName = transform.FindChild("NameBtn").GetComponent<BoxCollider>();
            btnLink0 = transform.FindChild("btnLink0").GetComponent<BoxCollider>();
            btnLink1 = transform.FindChild("btnLink1").GetComponent<BoxCollider>();
        }
        InitVoice();
        bInit = true;
    }
    /// <summary>
    /// Builds the colour prefix, channel label, VIP and role tags, formats the label with a
    /// per-channel template, then places the name collider, link colliders and voice bubble.
    /// </summary>
    void SetChatItem()
    {
        if (info == null)
            return;
        // Default template; system, recruit, private and speaker channels switch to their own
        // template ids below.
        int textID = 160023;
        string py = string.Empty;
        string spk = string.Format("#@{0}@#", OtherSetting.chatSpeaker.Icon);
        string vip = string.Empty;
        string sdata = string.Empty;
        if (info.needCheckBadWords)
        {
            bHaveBad = false;
            // When the check reports a match, sdata holds the filtered output and the message is
            // marked bad.
            if (MySingleton<Helper>.Instance.CheckWords(info.strData, out sdata))
            {
                if (LOG.Log)
                    Debug.Log("聊天内容包含不文明信息！");
                bHaveBad = true;
            }
        }
        else
        {
            sdata = info.strData;
        }
        if (info.bVipLevel > 0)
        {
            // Two-digit VIP token, so level 5 becomes "#@V05@#".
            vip = string.Format("#@V{0:00}@#", info.bVipLevel);
        }
        if (UnitySingleton<DataManager>.Instance.IsMyFoe(info.nSenderID,0,0))
        {
            vip += UnitySingleton<DataManager>.Instance.GetString(150802);          
        }
        // bGM is a bit set; each set bit appends its tag, in the order admin, find, third party.
        if ((info.bGM & (byte)EGMBit.EGMB_Admin) > 0)
        {
            vip += UnitySingleton<DataManager>.Instance.GetString(160017);
        }
        if ((info.bGM & (byte)EGMBit.EGMB_FindExId) > 0)
        {
            vip += UnitySingleton<DataManager>.Instance.GetString(160016);
        }
        if ((info.bGM & (byte)EGMBit.EGMB_ThirdParty) > 0)
        {
            vip += UnitySingleton<DataManager>.Instance.GetString(160015);
        }
        // System messages have no sender name, so the name collider is disabled for them.
        bool senable = true;
        string py2 = UIChat.GetChannelString(info.type, 1);
        // Picks the colour prefix per channel; CHAT_BOTTOM and any channel not listed leave it
        // empty.
        switch (info.type)
        {
            case ECHATTYPE.CHAT_WORLD:
                py = MyColor.GetColor(EMyColor.Orange);
                break;
            case ECHATTYPE.CHAT_SYSTEM:
                py = MyColor.GetColor(EMyColor.Red);
                //由于小喇叭的导致需要用另外的ChatFormat，故安排了一个textID的系统。
                textID = 169002;
                senable = false;
                break;
            case ECHATTYPE.CHAT_TEAM:
                py = MyColor.GetColor(EMyColor.Blue);
                break;
            case ECHATTYPE.CHAT_TRADE:
                py = MyColor.GetColor(EMyColor.Green);
                break;
            case ECHATTYPE.CHAT_ZHAOMU:
                py = MyColor.GetColor(EMyColor.Purple);
                textID = 169002;
                break;
            case ECHATTYPE.CHAT_BATTLE:
                py = MyColor.GetColor(EMyColor.Blue);
                break;
            case ECHATTYPE.CHAT_PRIVATE:
                py = MyColor.GetColor(EMyColor.Purple);
                textID = 160072;
                break;
            case ECHATTYPE.CHAT_SPEAKER:
                py = MyColor.GetColor(EMyColor.Purple);
                textID = 160094;
                break;
            case ECHATTYPE.CHAT_BOTTOM:
                break;
            case ECHATTYPE.CHAT_LEAGUE:
                py = MyColor.GetColor(EMyColor.Blue);
                break;
        }
         
        if(lab!=null)
        {
            // The templates take different argument counts: three for system and recruit, four for
            // private, five for speaker and seven for every other channel.
            if (info.type == ECHATTYPE.CHAT_SYSTEM || info.type == ECHATTYPE.CHAT_ZHAOMU)
            {
                lab.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(textID),py, py2, sdata);
                //用于当系统公告和招募公告的时候需要修改
                lab.SetFanyiBtn(false);
            }
            else if (info.type == ECHATTYPE.CHAT_PRIVATE)
            {
                // Changes info itself, so a private message sent by the local player keeps showing
                // the 160071 label on later redraws.
                if (info.nSenderID == UnitySingleton<PlayerManager>.Instance.GetMainUserID())
                {
                    info.strSenderName = UnitySingleton<DataManager>.Instance.GetString(160071);
                }
                lab.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(textID), Helper.StringUnderline (info.strSenderName), vip, py, sdata);
                lab.SetFanyiBtn(false);
            }
            else if (info.type == ECHATTYPE.CHAT_SPEAKER)
            {
                lab.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(textID), spk, Helper.StringUnderline(info.strSenderName), vip, py, sdata);
                lab.SetFanyiBtn(false);
            }
            else
            {
                // Always uses template 160023, whatever textID was set to.
                lab.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(160023), py, py2, Helper.StringUnderline(info.strSenderName), vip, py, sdata);
                // The translate button appears only for plain-text messages from other players
                // that passed the word check.
                lab.SetFanyiBtn(info.nSenderID != UnitySingleton<PlayerManager>.Instance.GetMainUserID() && info.dataType == ChatDataType.Normal && !bHaveBad);
            }
        }

        // The colliders exist only in Normal mode, so MiniChat items skip all hit-area work.
        if (chatItemtype == ChatItemType.Normal)
        {
            if (senable)
            {
                    btnName.enabled = true;
                //补充 如果遇到回车符，名字无法正常点中。
                    Vector2 v2 = lab.GetPos(0, lab.text.IndexOf(info.strSenderName) + info.strSenderName.Length);
                    btnName.size = v2;
                    btnName.center = new Vector2(v2.x / 2, v2.y / 2 + centerOffsetY);
            }
            else
                btnName.enabled = false;




            // Each link string passed here must match the text ChatInfo appended to strData, or
            // SetLinkData finds nothing and hides the link.
            switch (info.dataType)
            {
                case ChatDataType.CLIENT_LINK_COPYROOM_MATCH:
                    {
                        SetLinkData(UnitySingleton<DataManager>.Instance.GetString(160032));
                    }
                    break;
                case ChatDataType.GoodsInfo:
                    {
                        Goods gs = (Goods)info.obj;
                        SetLinkData(gs.DisName);
                    }
                    break;
                case ChatDataType.PetInfo:
                    {
                        PetData gs = (PetData)info.obj;
                        SetLinkData(gs.DisName);
                    }
                    break;
                case ChatDataType.CLIENT_LINK_FAMILY_RECRUIT:
                    {
                        SetLinkData(UnitySingleton<DataManager>.Instance.GetString(94371));
                    }
                    break;
                case ChatDataType.CLIENT_LINK_GOODS_MANUFACTURE:
                    {
                        SetLinkData(UnitySingleton<DataManager>.Instance.GetString(150406));
                    }
                    break;
                case ChatDataType.CLIENT_LINK_TERRITORY_JOIN:
                case ChatDataType.CLIENT_LINK_PORTAL_POS:
                    {
                        SetLinkData(UnitySingleton<DataManager>.Instance.GetString(101321));
                    }
                    break;
                case ChatDataType.CLIENT_LINT_GET_GOODS:
                    {
                        Goods gs = (Goods)info.obj;
                        SetLinkData(gs.DisName);
                    }
                    break;
                case ChatDataType.CLIENT_LINK_OPENINTERFACE:
                    {
                        int openID = (int)info.obj;
                         openID = UnitySingleton<DataManager>.Instance.GetLinkLanID(openID);
                        if (openID > 0)
                        {
                            SetLinkData(UnitySingleton<DataManager>.Instance.GetString(openID));
                        }
                    }
                    break;
                case ChatDataType.CLIENT_LINK_TEAMREC_APPLY:
                    {
                        SetLinkData(UnitySingleton<DataManager>.Instance.GetString(160032));
                    }
                    break;
                // Hides both link colliders and the voice bubble; a VoiceLink message turns the
                // bubble back on just below.
                default:
                    btnLink0.gameObject.SetActive(false);
                    btnLink1.gameObject.SetActive(false);
                    objVoice.SetActive(false);
                    break;

            }
        }

        if (info.dataType == ChatDataType.VoiceLink)
        {
            SetVoice(info.obj as VoiceInfo);
        }
        else
            objVoice.SetActive(false);
    }
    /// <summary>
    /// Finds the first occurrence of dataName and measures it. If the link runs past the label
    /// width from its start offset leftFix, it is split into btnLink0 for the rest of that line and
    /// btnLink1 for the remainder. For example, with width 400, leftFix 350 and link width 120,
    /// btnLink0 is 50 wide and btnLink1 is 70.
    /// </summary>
    void SetLinkData(string dataName)
    {
        if (lab.text.Contains(dataName))
        {
            int indexS = lab.text.IndexOf(dataName);
            float leftFix = 0;
            Vector2 v2 = lab.GetPos(indexS, dataName.Length, ref leftFix);
            // Measures the text before the link; its height is used as the vertical offset of the
            // colliders.
            Vector2 tofix = lab.GetPos(0, indexS, ref leftFix);
            if (leftFix + v2.x > lab.GetWidth())
            {
                Vector2 up = new Vector2(lab.GetWidth() - leftFix, v2.y);
                btnLink0.size = up;
                btnLink0.center = new Vector2(up.x / 2, up.y / 2 + centerOffsetY);
                up = new Vector2(v2.x - up.x, v2.y);
                btnLink1.size = up;
                btnLink1.center = new Vector2(up.x / 2, up.y / 2 + centerOffsetY);
                btnLink1.transform.localPosition = new Vector3(0, -tofix.y);
                btnLink1.gameObject.SetActive(true);
            }
            else
            {
                btnLink0.size = v2;
                btnLink0.center = new Vector2(v2.x / 2, v2.y / 2 + centerOffsetY);
                btnLink1.gameObject.SetActive(false);
            }
            btnLink0.transform.localPosition = new Vector3(leftFix, 38 - tofix.y);
            btnLink0.gameObject.SetActive(true);
        }
        else
        {
            // Only btnLink0 is hidden here; btnLink1 keeps whatever state it had.
            btnLink0.gameObject.SetActive(false);
        }
    }

    #region voice
    GameObject objVoice;
    BoxCollider btnVoice;
    UISprite spVoice;
    UILabel labVoiceTime;
    GameObject redVoice;
    TweenColor tc;
    UISprite spLaba;
    bool thisIsPlaying;
    /// <summary>
    /// Called once from Init; the voice collider is fetched only in Normal mode.
    /// </summary>
    void InitVoice()
    {
        objVoice = transform.FindChild("btnVoice").gameObject;
        spVoice = transform.FindChild("btnVoice/bg").GetComponent<UISprite>();
        labVoiceTime = transform.FindChild("btnVoice/lab").GetComponent<UILabel>();
        redVoice = transform.FindChild("btnVoice/bg1").gameObject;
        tc = transform.FindChild("btnVoice/laba").GetComponent<TweenColor>();
        spLaba = transform.FindChild("btnVoice/laba").GetComponent<UISprite>();
        if (chatItemtype == ChatItemType.Normal)
        {
            btnVoice = transform.FindChild("btnVoice").GetComponent<BoxCollider>();
        }
    }
    /// <summary>
    /// Bubble width is 80 plus one unit per 250 ms, so 4000 ms gives 96. The time label and red dot
    /// sit 40 and 20 in from the right edge, and the bubble starts at the x where the label text
    /// ends.
    /// </summary>
    void SetVoice(VoiceInfo vi)
    {
        objVoice.SetActive(true);
        float leftFix = 0;
        Vector2 v2 = lab.GetPos(0, lab.text.Length, ref leftFix);
        int chatl= 80+ (int)(vi.time / 250f);
        spVoice.width = chatl;
        labVoiceTime.transform.localPosition = new Vector3(chatl-40, -25, 0);
        redVoice.transform.localPosition = new Vector3(chatl-20, 0, 0);
        objVoice.transform.localPosition = new Vector3(v2.x, 5);
        if (chatItemtype == ChatItemType.Normal)
        {
            objVoice.transform.localScale = Vector3.one;
            btnVoice.size = new Vector2(chatl, 36);
            btnVoice.center = new Vector2(chatl / 2, -18);
        }
        else
            objVoice.transform.localScale = Vector3.one * 0.7f;
        // Rounds milliseconds to seconds, so 4000 ms gives 4, then clamps to the SDK maximum and
        // to at least 1.
        chatl = (int)(vi.time / 1000f + 0.5f);
        if (chatl> VoiceManager.sdk.MaxTime)
            chatl = VoiceManager.sdk.MaxTime;
        if (chatl <= 0) 
            chatl = 1;
        labVoiceTime.text = chatl + "s";
        VoiceIndex = vi.id;
        SetVoicePlayState();
    }
    /// <summary>
    /// 特殊处理MiniVoice // 这个需要特殊对待，在全部收完原因事件后在进行一次
    /// </summary>
    public void SetVoicePlayState()
    {
        // Skips items without a voice message, and items whose voice children were never cached.
        if (VoiceIndex <= 0 || redVoice == null)
            return;
        // The red dot stays visible until the SDK reports that this id has been played.
        redVoice.SetActive(!VoiceManager.sdk.HasPlayed(VoiceIndex));
        if (VoiceManager.sdk.IsPlaying)
        {
            thisIsPlaying = VoiceIndex == VoiceManager.sdk.playingID;
        }else
            thisIsPlaying = false;
        // Only the item whose id is playing animates its speaker icon; the others get their colour
        // reset to white, since a stopped tween may leave it mid-fade.
        tc.enabled = thisIsPlaying;
        if (!thisIsPlaying)
        {
            spLaba.color = Color.white;
        }
    }
    #endregion
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}

/// <summary>
/// Shows up to three of the newest chat entries whose channel is in UIChat.displayTypes, with chat0
/// holding the newest and chat2 the oldest. Refreshes are requested through static flags and done
/// in FixedUpdate.
/// </summary>
public class UIChatMini : MonoBehaviour
{
    /// <summary>
    /// Static, so SetUpdate can be called without an instance; it is cleared after one refresh.
    /// </summary>
    static bool needUpdate = false;
    UIChatItem chat0;
    UIChatItem chat1;
    UIChatItem chat2;
    UITable uiTab;
    UIScrollView uiScroll;
    bool bInit = false;
    void Awake()
    {
        Init();
    }
    void Init()
    {
        if (bInit)
            return;
        uiScroll = transform.FindChild("ChatList").GetComponent<UIScrollView>();
        uiTab = transform.FindChild("ChatList").GetComponent<UITable>();
        uiTab.gameObject.SetActive(true);
        chat0 = transform.FindChild("ChatList/m0").GetComponent<UIChatItem>();
        chat0.Hide();
        chat1 = transform.FindChild("ChatList/m1").GetComponent<UIChatItem>();
        chat1.Hide();
        chat2 = transform.FindChild("ChatList/m2").GetComponent<UIChatItem>();
        chat2.Hide();
        bInit = true;
    }
    static public void SetUpdate()
    {
        needUpdate = true;
    }
    /// <summary>
    /// Many SetUpdate calls between physics steps result in a single refresh.
    /// </summary>
    void FixedUpdate()
    {
        if (needUpdate)
        {
            UpdateMiniChat();
            needUpdate = false;
        }
        if (needUpdateVoice)
        {
            needUpdateVoice = false;
            UpdateVoice();
        }
    }
    List<int> minichatIndexs = new List<int>();
    void UpdateMiniChat()
    {
        
        minichatIndexs.Clear();
        // Collects positions in UIChat.ChatList order, so the last collected index is treated as
        // the newest message.
        for (int i = 0; i < UIChat.ChatList.Count; i++)
        {
            var chatType = UIChat.ChatList[i].type;
            if (!UIChat.displayTypes.Contains(chatType))
                continue;
           
            minichatIndexs.Add(i);
        }
        int len = minichatIndexs.Count;
        switch (len)
        {
            case 0:
                chat0.Hide();
                chat1.Hide();
                chat2.Hide();
                break;
            case 1:
                chat2.SetData(UIChat.ChatList[minichatIndexs[0]], null, UIChatItem.ChatItemType.MiniChat);
                chat1.Hide();
                chat0.Hide();
                break;
            case 2:
                chat2.SetData(UIChat.ChatList[minichatIndexs[0]], null, UIChatItem.ChatItemType.MiniChat);
                chat1.SetData(UIChat.ChatList[minichatIndexs[1]], null, UIChatItem.ChatItemType.MiniChat);
                chat0.Hide();
                break;
            default:
                // With five matching entries, chat2 gets position 2, chat1 position 3 and chat0
                // position 4.
                chat2.SetData(UIChat.ChatList[minichatIndexs[len - 3]], null, UIChatItem.ChatItemType.MiniChat);
                chat1.SetData(UIChat.ChatList[minichatIndexs[len - 2]], null, UIChatItem.ChatItemType.MiniChat);
                chat0.SetData(UIChat.ChatList[minichatIndexs[len - 1]], null, UIChatItem.ChatItemType.MiniChat);
                break;
        }
        // Re-lays out the table because item heights change with their text.
        uiTab.Reposition();
    }
    /// <summary>
    /// Set from outside, for example when playback state changes, so that the next FixedUpdate
    /// refreshes the voice icons of all three items.
    /// </summary>
    public static bool needUpdateVoice = false;
    void UpdateVoice()
    {
        // chat0 is set by Init, so a null value means the items have not been looked up yet.
        if (chat0 != null)
        {
            chat0.SetVoicePlayState();
            chat1.SetVoicePlayState();
            chat2.SetVoicePlayState();
        }
    }
}
/// <summary>
/// Switches between the text and voice settings panels, their toggles and label texts. Init is
/// idempotent so the public methods work even before Awake.
/// </summary>
public class UIChatSetting : MonoBehaviour
{
    GameObject objText;
    GameObject objVoice;

    UILabel lab1;
    UILabel lab2;
    UIToggle uitText;
    UIToggle uitVoice;
    bool bInit = false;
    public void Init()
    {
        if (bInit)
            return;
        bInit = true;
        objText = transform.FindChild("Text").gameObject;
        objVoice = transform.FindChild("Voice").gameObject;
        lab1 = transform.FindChild("l1").GetComponent<UILabel>();
        lab2 = transform.FindChild("l2").GetComponent<UILabel>();

        uitText = transform.FindChild("C_Text").GetComponent<UIToggle>();
        uitVoice = transform.FindChild("C_Voice").GetComponent<UIToggle>();
    }
    void Awake()
    {
        Init();
    }
    public void SettingText()
    {
        Init();
        objText.SetActive(true);
        uitText.Set(true);
        objVoice.SetActive(false);
        uitVoice.Set(false);
        lab1.text = UnitySingleton<DataManager>.Instance.GetString(160008);
        lab2.text = UnitySingleton<DataManager>.Instance.GetString(160403);
        VoiceDisable();
    }
    public void SettingVoice()
    {
        Init();
        objText.SetActive(false);
        uitText.Set(false);
        objVoice.SetActive(true);
        uitVoice.Set(true);
        lab1.text = UnitySingleton<DataManager>.Instance.GetString(160402);
        lab2.text = UnitySingleton<DataManager>.Instance.GetString(160404);
        VoiceDisable();
    }
    void VoiceDisable()
    {
        // When voice chat is disabled by the app configuration, both tab toggles are hidden,
        // leaving only the active panel.
        if (!DataManager.AppConfig.FunctionCanUse(EProjFuncDef.ProjFunc_VoiceChat))
        {
            uitVoice.gameObject.SetActive(false);
            uitText.gameObject.SetActive(false);
        }
    }
}

/// <summary>
/// Keeps only the most recent speaker message in a static field, and shows it through a Normal-mode
/// chat item with a particle effect when ShowSpeaker is called.
/// </summary>
public class UISpeaker : MonoBehaviour
{
    public static string Key_Local = "Speaker_key";
    bool bInit = false;
    UIChatItem chatItem;
    ParticleSystem effect;
    static ChatInfo curInfo;
    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        chatItem = transform.FindChild("ChatItem").GetComponent<UIChatItem>();
        effect = transform.FindChild("effect").GetComponent<ParticleSystem>();
    }
    /// <summary>
    /// Overwrites any earlier message; only the latest one is shown by the next ShowSpeaker.
    /// </summary>
    public static void AddChat(ChatInfo chatInfo)
    {
        curInfo = chatInfo;
    }
    public void ShowSpeaker()
    {
        Init();
        chatItem.SetData(curInfo, null, UIChatItem.ChatItemType.Normal);
        gameObject.SetActive(true);
        effect.Play();
    }
    /// <summary>
    /// Forwards a link click on the speaker banner to UIChat's link handling.
    /// </summary>
    public void _OnClickLink(ChatInfo pinfo)
    {
        UIChat.LinkInfo(pinfo);
    }
}

/// <summary>
/// Fills one log row with the player's name, reward time and reward goods.
/// </summary>
public class Item_CloudBuy : MonoBehaviour
{
    Item_Good itemBigReward;
    UILabel labTime;
    UILabel labName;

    bool bInit = false;
    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        itemBigReward = transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();
        labTime = transform.FindChild("LabTime").GetComponent<UILabel>();
        labName = transform.FindChild("LabName").GetComponent<UILabel>();
    }
    public void SetData(CloudBuyLogInfo cbli)
    {
        InitComponent();
        gameObject.SetActive(true);
        labName.text = cbli.rolename;
        // The long literal makes the seconds-to-milliseconds product 64-bit before it is converted
        // to a server UTC time.
        System.DateTime timeClient = Helper.GetServerUTCTime(cbli.rewardtime * 1000L);
        labTime.text = timeClient.ToString("yyyy-MM-dd HH:mm:ss");
        itemBigReward.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods((int)cbli.speindex), cbli.specount, false);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
