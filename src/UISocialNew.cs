/*
 * Social panel with four relation tabs, types 1 to 4. A wrap content draws each tab's role list,
 * and a private chat view shows the selected role. The selected type and role, the per-role chat
 * history and the up_* dirty flags are static, so other code shares them. Setters and static entry
 * points such as AddChat only raise flags. Every fifth frame, Update consumes the flags and
 * redraws the list, the tabs, the chat lines and the selection marker. InitCommpent must run
 * before any redraw; SetShow and ShowType call it.
 */
using System.Collections.Generic;
using UnityEngine;

public class UISocialNew : MonoBehaviour
{
    private const int MaxPageNum = 6;
    /// <summary>
    /// AddChat drops the oldest line once a role's history holds more than this, so one history
    /// holds at most 50 lines.
    /// </summary>
    private const int PrivateChatLineMaxNum = 49;
    /// <summary>
    /// Backing field of SelectRoleID. Writing it directly, as SetShow does, raises no redraw flags.
    /// </summary>
    private static uint selectRoleID;
    private UIToggle togHY;
    private UIToggle togLXR;
    private UIToggle togCR;
    private UIToggle togHMD;
    private UIChatVoice uichatVoice;
    private UIInput uiInput;
    private Transform tChatCheck;
    private GameObject objVoice;
    private UIMyWrapContent uiWrap;
    private UIMyPanel uiP;
    private SpringPanel sp;
    /// <summary>
    /// orgPos and orgClipOffset are captured in InitCommpent. UpdatePos restores both after every
    /// chat redraw.
    /// </summary>
    private Vector3 orgPos = Vector3.zero;
    private GameObject objInput;
    private UISprite voice_text;
    private GameObject objGoods;
    private GameObject objEmotion;
    private UIChatInfo objPlayerInfo;
    private UITable uiTab;
    private UIPanel uiPan;
    private UIScrollView uisv;
    private UIChatItem chatItem;
    /// <summary>
    /// The eight fixed role rows under the wrap content, filled in InitCommpent and searched by
    /// UpdateCheckBox.
    /// </summary>
    private List<UIChat1To1> chatItemList = new List<UIChat1To1>();
    /// <summary>
    /// The sixteen slots of the goods panel, passed to UIChat.ShowGoodsAndPet.
    /// </summary>
    private List<Item_Good> items = new List<Item_Good>(16);
    private Vector2 orgClipOffset = Vector2.zero;
    private UILabel labnum;
    /// <summary>
    /// Backing field of SelectType. ShowType zeroes it before using the setter, so the setter's
    /// change test passes even when the same type is shown again.
    /// </summary>
    private static int selectType = 0;
    /// <summary>
    /// Dirty flags that any code may set and that Update reads every fifth frame, clearing each one
    /// it handles. A relation flag stays pending while its tab is not the selected one.
    /// </summary>
    public static bool up_friend = false;
    public static bool up_foe = false;
    public static bool up_black = false;
    public static bool up_social_temp = false;
    public static bool up_social_total = false;
    public static bool up_private_chat = false;
    public static bool up_check_box = false;
    public static bool up_goods_pets = false;
    private bool bint;
    /// <summary>
    /// Scratch fields reused by OnInitializeItem.
    /// </summary>
    private UIChat1To1 item;
    private int tempIndex;
    /// <summary>
    /// Private chat history keyed by the other party's role ID. It is static, so messages that
    /// arrive while the panel is closed are kept. AddChat fills it and UpdateChatData reads it.
    /// </summary>
    private static Dictionary<uint, List<ChatInfo>> chat_list = new Dictionary<uint, List<ChatInfo>>();

    public static int SelectType
    {
        get
        {
            return selectType;
        }
        set
        {
            // A real change flags the whole list for redraw. If no role is selected, it also
            // selects the new type's first role through SelectRoleID, which in turn flags the chat
            // and the marker.
            if (selectType != value)
            {
                selectType = value;
                up_social_total = true;
                if (SelectRoleID == 0)
                {
                    SelectRoleID = UnitySingleton<DataManager>.Instance.GetSocialFirstID(selectType);
                }
            }
        }
    }

    public static uint SelectRoleID
    {
        get
        {
            return selectRoleID;
        }
        set
        {
            // Only a real change raises the chat and marker flags; assigning the current ID again
            // does nothing.
            if (value != selectRoleID)
            {
                selectRoleID = value;
                up_private_chat = true;
                up_check_box = true;
            }
        }
    }

    /// <summary>
    /// Clears the selection through the setter, redrawing the chat and the check box, only if id
    /// was the selected player.
    /// </summary>
    public static void TryUpdateChat(uint id)
    {
        if (selectRoleID == id)
        {
            SelectRoleID = 0;
        }
    }

    /// <summary>
    /// Moves the single check marker under the row showing the selected role. It hides the marker
    /// when no role is selected or when none of the eight rows currently holds that role.
    /// </summary>
    private void UpdateCheckBox()
    {
        if (SelectRoleID > 0)
        {
            for (int i = 0; i < chatItemList.Count; ++i)
            {
                if (SelectRoleID == chatItemList[i].info.pid)
                {
                    tChatCheck.gameObject.SetActive(true);
                    // Reparenting makes the marker move with its row, and the fixed local position
                    // is measured from that row.
                    tChatCheck.parent = chatItemList[i].transform;
                    tChatCheck.localPosition = new Vector3(-9, 10, 0);
                    return;
                }
            }
        }
        tChatCheck.gameObject.SetActive(false);
    }

    /// <summary>
    /// Redraws the count label and the list for the current type. The label string and the cap
    /// depend on the type, and count is the size of that type's list.
    /// </summary>
    private void UpdateSocialList()
    {
        int count = UnitySingleton<DataManager>.Instance.GetSocialList(SelectType).Count;
        int value = 0;
        // The friends string is the default, so a type outside 1 to 4 still formats, with a cap of
        // 0.
        int key = 510005;
        switch (SelectType)
        {
            case 1:
                // Only the friends list is sorted before drawing.
                UnitySingleton<DataManager>.Instance.SortFriends();
                key = 510005;
                value = UnitySingleton<DataManager>.Instance.miscConfig.friendsInfo.Max;
                break;
            case 2:
                key = 510006;
                value = UnitySingleton<DataManager>.Instance.miscConfig.friendsInfo.MaxTemp;
                break;
            case 3:
                key = 510007;
                value = UnitySingleton<DataManager>.Instance.miscConfig.friendsInfo.FoeMax;
                break;
            case 4:
                key = 510008;
                value = UnitySingleton<DataManager>.Instance.miscConfig.friendsInfo.BlackMax;
                break;
        }
        labnum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(key), count, value);
        // The wrap runs from 0 down to minIndex, so -(count-1) gives one row per role: 5 roles
        // allow indices 0 to -4.
        uiWrap.minIndex = -(count - 1);
        uiWrap.MyUpdate();
    }

    private void Update()
    {
        // Work runs only on frames whose number is a multiple of five, so flags raised in between
        // are handled together.
        if (Time.frameCount % 5 == 0)
        {
            // A full refresh also redraws the tabs and skips the per-type branch. Per-type flags
            // left set can cause another list redraw on a later pass.
            if (up_social_total)
            {
                up_social_total = false;
                UpdateSocialList();
                UpdateTog();
            }
            else
            {
                if (up_friend && SelectType == 1)
                {
                    up_friend = false;
                    UpdateSocialList();
                }
                if (up_social_temp && SelectType == 2)
                {
                    up_social_temp = false;
                    UpdateSocialList();
                }
                if (up_foe && SelectType == 3)
                {
                    up_foe = false;
                    UpdateSocialList();
                }
                if (up_black && SelectType == 4)
                {
                    up_black = false;
                    UpdateSocialList();
                }
            }
            // Chat and marker are redrawn after the list in the same pass. OnInitializeItem,
            // registered with the wrap, can itself raise up_check_box.
            if (up_private_chat)
            {
                up_private_chat = false;
                UpdateChatData();
            }
            if (up_check_box)
            {
                up_check_box = false;
                UpdateCheckBox();
            }
            if (up_goods_pets)
            {
                UIChat.ShowGoodsAndPet(items);
                up_goods_pets = false;
            }
        }
       
    }

    /// <summary>
    /// Caches every child control once per instance, guarded by bint, and puts the role rows and
    /// goods slots into their empty state. The redraw methods depend on these fields.
    /// </summary>
    public void InitCommpent()
    {
        if (bint)
        {
            return;
        }
        bint = true;
        togHY = transform.FindChild("T1/T_HY").GetComponent<UIToggle>();
        togCR = transform.FindChild("T1/T_CR").GetComponent<UIToggle>();
        togHMD = transform.FindChild("T1/T_HMD").GetComponent<UIToggle>();
        togLXR = transform.FindChild("T1/T_LXR").GetComponent<UIToggle>();
        sp = transform.FindChild("RoleList").GetComponent<SpringPanel>();
        uiWrap = transform.FindChild("RoleList/Wrap").GetComponent<UIMyWrapContent>();
        uiP = UIMyPanel.Create(transform.FindChild("RoleList").GetComponent<UIPanel>());
        objVoice = transform.FindChild("Voice").gameObject;
        uichatVoice = objVoice.GetComponent<UIChatVoice>();
        uichatVoice.SetVoice(VoiceButtonType.Private);
        objInput = transform.FindChild("Input").gameObject;
        uiInput = objInput.GetComponent<UIInput>();
        voice_text = transform.FindChild("Voice_Text/Background").GetComponent<UISprite>();
        // The voice/text switch is shown only when the voice function is enabled in the app
        // config.
        transform.FindChild("Voice_Text").gameObject.SetActive(DataManager.AppConfig.FunctionCanUse((int)E_CfgFunctionSwitchType.ECFUNC_VOICE));

        objGoods = transform.FindChild("p_goods").gameObject;
        objEmotion = transform.FindChild("p_expresssion").gameObject;
        objPlayerInfo = transform.FindChild("p_info").GetComponent<UIChatInfo>();
        tChatCheck = transform.FindChild("CK");
        labnum = transform.FindChild("labnum").GetComponent<UILabel>();

        uiTab = transform.FindChild("ChatList").GetComponent<UITable>();
        uisv = transform.FindChild("ChatList").GetComponent<UIScrollView>();
        uiPan = transform.FindChild("ChatList").GetComponent<UIPanel>();

        // Records the chat list's starting position and clip offset before any scrolling, for
        // UpdatePos to restore.
        orgPos = uisv.transform.localPosition;
        orgClipOffset = uiPan.clipOffset;
        // From here on, the wrap hands each row it fills to OnInitializeItem.
        uiWrap.onInitializeItem = OnInitializeItem;
        chatItem = transform.FindChild("ItemChat").GetComponent<UIChatItem>();

        chatItemList.Clear();
        // Eight rows, named ItemRole0 to ItemRole7, are expected under the wrap. They start empty
        // and without the new-message mark.
        for (int i = 0; i < 8; ++i)
        {
            chatItemList.Add(uiWrap.transform.FindChild("ItemRole" + i).GetComponent<UIChat1To1>());
            chatItemList[i].SetNewMark(false);
            chatItemList[i].SetEmpty();
        }

        items.Clear();
        Transform goodstransform = objGoods.transform.FindChild("goods_pets").transform;
        // Sixteen slots, named I_0 to I_15, stay visible and empty until ShowGoodsAndPet fills
        // them.
        for (int i = 0; i < 16; ++i)
        {
            items.Add(goodstransform.FindChild("I_" + i).GetComponent<Item_Good>());
            items[i].ShowEmpty();
            items[i].gameObject.SetActive(true);
        }
       UIChat.SetVoiceState(objVoice, objInput, voice_text);
    }

    /// <summary>
    /// Showing runs ShowType as a first display, so the type is re-applied and the list reset even
    /// if it did not change. Hiding clears the selected role through the backing field and raises
    /// no flags.
    /// </summary>
    public void SetShow(bool show, int social)
    {
        if (show)
        {
            InitCommpent();
            ShowType(social, true);
        }
        else
        {
            selectRoleID = 0;
            gameObject.SetActive(false);
        }
    }

    private void ShowType(int tYpe, bool isfirst = false)
    {
        InitCommpent();
        gameObject.SetActive(true);
        if (SelectType != tYpe || isfirst)
        {
            // Type 0 falls back to the friends tab, type 1.
            if (tYpe == 0)
            {
                tYpe = 1;
            }
            // Zeroing the backing field makes the setter see a change, so up_social_total is
            // raised even when the type stays the same on a first display.
            selectType = 0;
            SelectType = tYpe;
            // Turning off the spring panel and resetting the panel position makes the new list
            // start from its reset position.
            sp.enabled = false;
            // minIndex is set here as well as in UpdateSocialList, so the wrap bounds match the
            // new list before the deferred redraw runs.
            uiWrap.minIndex = -(UnitySingleton<DataManager>.Instance.GetSocialList(SelectType).Count - 1);
            uiP.ResetPosition();
        }
    }

    /// <summary>
    /// With a role selected, the message is sent to that role's name from the current type's list.
    /// The side panels close only if UIChat.SendChat reports success. With no role selected, the
    /// panels close and a system tip is shown instead.
    /// </summary>
    private void SendChat()
    {
        if (SelectRoleID > 0)
        {
            if (UIChat.SendChat(ECHATTYPE.CHAT_PRIVATE, uiInput, UnitySingleton<DataManager>.Instance.GetSocialInfoName(SelectType, SelectRoleID)))
            {
                objGoods.SetActive(false);
                objEmotion.SetActive(false);
                objPlayerInfo.Hide();
            }
        }
        else
        {
            objGoods.SetActive(false);
            objEmotion.SetActive(false);
            objPlayerInfo.Hide();
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(120908));
        }
       
    }

    /// <summary>
    /// Adds the other party of a private message to the temporary contacts list. If the main player
    /// sent it, that is the target's name and ID, with level and knight left at their defaults.
    /// Otherwise it is the sender's name, ID, level and knight, which comes from junxian_id.
    /// </summary>
    public static void TryAddPlayer(ChatInfo chatInfo)
    {
        FriendInfo friendInfo = new FriendInfo();
        if (chatInfo.nSenderID == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
        {
            friendInfo.szName = chatInfo.strTargetName;
            friendInfo.id = chatInfo.nTargetID;
        }
        else
        {
            friendInfo.szName = chatInfo.strSenderName;
            friendInfo.id = chatInfo.nSenderID;
            friendInfo.level = chatInfo.level;
            friendInfo.knight = chatInfo.junxian_id;
        }
        UnitySingleton<DataManager>.Instance.AddTempList(friendInfo);
    }

    public static void AddChat(ChatInfo chatInfo)
    {
        TryAddPlayer(chatInfo);//私聊自动增加列表
        // History is keyed by the other party: the target, unless the target is the main player,
        // in which case the sender.
        uint id = chatInfo.nTargetID;
        if (id == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
        {
            id = chatInfo.nSenderID;
        }
        // A resolved ID of 0 is logged when error logging is on, and the message is not stored.
        // TryAddPlayer has already run by this point.
        if (id == 0)
        {
            if (LOG.LogError)
            {
                Debug.LogError("私聊对象错误: " + chatInfo.strSenderName + "->" + chatInfo.strTargetName);
            }
            return;
        }
        if (!chat_list.ContainsKey(id))
        {
            chat_list[id] = new List<ChatInfo>();
        }
        // Trimming happens before the add. A 50-line history drops its oldest line to 49, then
        // grows back to 50.
        if (chat_list[id].Count > PrivateChatLineMaxNum)
        {
            chat_list[id].RemoveAt(0);
        }
        chat_list[id].Add(chatInfo);
        // Only a message for the role now on screen schedules a chat redraw.
        if (selectRoleID == id)
        {
            up_private_chat = true;
        }
    }

    /// <summary>
    /// Re-lays out the chat lines and restores the captured clip offset and position. When the
    /// content is taller than the view, the vertical drag amount of 1 moves the view to the bottom
    /// of the content.
    /// </summary>
    private void UpdatePos()
    {
        uiTab.Reposition();
        uisv.UpdateScrollbars();
      
        if (!uisv.shouldMoveVertically)
        {
            uiPan.clipOffset = orgClipOffset;
            uiPan.transform.localPosition = orgPos;
        }
        else
        {
            uiPan.clipOffset = orgClipOffset;
            uiPan.transform.localPosition = orgPos;
            uisv.SetDragAmount(0, 1, false);
        }
    }

    

    /// <summary>
    /// Maps the wrap's realIndex, which is 0 or below, to a list index counted from the end:
    /// tempIndex = count - 1 + realIndex. With 5 roles, realIndex 0 shows entry 4 and -4 shows
    /// entry 0. Indices outside the list give an empty row.
    /// </summary>
    public void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        int count = UnitySingleton<DataManager>.Instance.GetSocialList(SelectType).Count;
        tempIndex = -realIndex;
        tempIndex = count - 1 - tempIndex;
        item = null;
        item = go.GetComponent<UIChat1To1>(); 
        // Selection is checked before and after the row is refilled, so the marker updates both
        // when a row stops showing the selected role and when one starts.
        if (item.info.pid == SelectRoleID)
        {
            up_check_box = true;
        }
        if (tempIndex >= 0 && tempIndex < count)
        {
            item.SetData(tempIndex);
        }
        else
        {
            item.SetEmpty();
        }
        if (item.info.pid == SelectRoleID)
        {
            up_check_box = true;
        }
    }

    /// <summary>
    /// Reuses the existing chat line children in order and instantiates new ones only when the
    /// history is longer than the children present. Extra children are hidden rather than
    /// destroyed. With no history for the selected role, every line is hidden.
    /// </summary>
    private void UpdateChatData()
    {
        int lineCount = 0;
        if (chat_list.ContainsKey(SelectRoleID))
        {
            for (int i = 0; i < chat_list[SelectRoleID].Count; ++i)
            {
                UIChatItem item = null;
                if (uiTab.transform.childCount > lineCount)
                {
                    item = uiTab.transform.GetChild(lineCount).GetComponent<UIChatItem>();
                    item.SetData(chat_list[SelectRoleID][i], null, UIChatItem.ChatItemType.Normal);
                }
                else
                {
                    item = Instantiate<UIChatItem>(chatItem);
                    item.SetData(chat_list[SelectRoleID][i], uiTab.transform, UIChatItem.ChatItemType.Normal);
                }
                lineCount++;
            }
        }
        for (int i = lineCount; i < uiTab.transform.childCount; ++i)
        {
            uiTab.transform.GetChild(i).GetComponent<UIChatItem>().Hide();
        }
        UpdatePos();
    }

    private static bool _UpdateChatUnread_ = false;
    /// <summary>
    /// Every assignment, even of an unchanged value, also raises the new-mail and social-button
    /// refresh flags of other windows.
    /// </summary>
    private static bool _UpdateChatUnread
    {
        get
        {
            return _UpdateChatUnread_;
        }
        set
        {
            _UpdateChatUnread_ = value;
            UIRight._UpdateNewMailState = true;
            UIBottom_new.UpdateSocialBtn = true;
        }
    }

    private void UpdateUnread()
    {
    }
    public static bool needUpdateVoice = false;
    /// <summary>
    /// Asks each chat line to refresh its voice play state. Does nothing before InitCommpent has
    /// set uiTab.
    /// </summary>
    private void UpdateVoice()
    {
        if (uiTab != null)
        {
            for (int i = 0; i < uiTab.transform.childCount; ++i)
            {
                uiTab.transform.GetChild(i).GetComponent<UIChatItem>().SetVoicePlayState();
            }
        }
    }
    /// <summary>
    /// Dispatches a button by name. Goods, Expression and Send are refused with a tip while voice
    /// input is on. The p_ buttons act on the player shown in the info popup and usually close it.
    /// The tab buttons clear the selected role first, so when the tab changes, the setter picks the
    /// new type's first role.
    /// </summary>
    public void _OnClick(string btnName)
    {
        bool show = false;
        switch (btnName)
        {
            case "Voice_Text":
                UIChat.voiceState = !UIChat.voiceState;
                UIChat.SetVoiceState(objVoice, objInput, voice_text);
                break;
            case "Goods":
                if (UIChat.voiceState)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(97959));
                    return;
                }
                // The goods panel toggles open or closed, and opening it closes the emoji and info
                // panels. UIChat.itempage is reset to 0 both before filling and after, so each
                // opening starts at the first page.
                show = !objGoods.activeSelf;
                UIChat.itempage = 0;
                objGoods.SetActive(show);
                objEmotion.SetActive(false);
                objPlayerInfo.Hide();
                if (show)
                {
                    UIChat.ShowGoodsAndPet(items);
                }
                UIChat.itempage = 0;
                break;
            case "Expression":
                if (UIChat.voiceState)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(97959));
                    return;
                }
                objGoods.SetActive(false);
                objEmotion.SetActive(!objEmotion.activeSelf);
                objPlayerInfo.Hide();
                break;
            case "Send":
                if (UIChat.voiceState)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(97959));
                    return;
                }
                SendChat();
                break;
            case "p_friend":
                UISocialMail.SendChangeSocial(E_NRELATION_TYPE.NRELATION_FRIEND, objPlayerInfo.info.pname);
                objPlayerInfo.Hide();
                break;
            case "p_team":
                UISocialMail.InviteTeam(objPlayerInfo.info.pname);
                objPlayerInfo.Hide();
                break;
            case "p_look":
                UIOtherInfo.CheckInfo(objPlayerInfo.info.pid);
                objPlayerInfo.Hide();
                break;
            case "p_black":
                UISocialMail.SendChangeSocial(E_NRELATION_TYPE.NRELATION_BLACK, objPlayerInfo.info.pname);
                objPlayerInfo.Hide();
                break;
            case "p_trad":
                // Trading is refused with a tip in these three server scene types, and the popup
                // stays open.
                if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER ||
                    SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND ||
                    SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(170024));
                    return;
                }
                TradeManager.InviteEnterTrade(objPlayerInfo.info.pid);

                objPlayerInfo.Hide();
                break;
            case "p_chuansong":
                // The transfer call gets 3 on the enemy tab and 1 on every other tab.
                if (selectType == 3)
                    TransferManager.TransferPlayer(objPlayerInfo.info.pid, 3);
                else
                    TransferManager.TransferPlayer(objPlayerInfo.info.pid, 1);
                objPlayerInfo.Hide();
                break;
            case "p_compareFinghting":
                UICompareZL.SendMsg((int)objPlayerInfo.info.pid);
                objPlayerInfo.Hide();
                break;
            case "p_del_hy":
                // Deleting a friend first asks for confirmation. The deletion itself runs in
                // OnMessageEvent, which reads objPlayerInfo.info after this Hide call.
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, string.Format(UnitySingleton<DataManager>.Instance.GetString(530051), objPlayerInfo.info.pname), MessageDisposType.DeleFriend, OnMessageEvent);
                objPlayerInfo.Hide();
                break;
            case "p_del_hmd":
                UISocialMail.DelSocial(E_NRELATION_TYPE.NRELATION_BLACK, objPlayerInfo.info.pid);
                objPlayerInfo.Hide();
                break;
            case "p_del_cr":
                UISocialMail.DelSocial(E_NRELATION_TYPE.NRELATION_ENEMY, objPlayerInfo.info.pid);
                objPlayerInfo.Hide();
                break;
            case "close_pinfo":
                objPlayerInfo.Hide();
                break;
            case "T_HY":
                SelectRoleID = 0;
                ShowType(1);
                break;
            case "T_LXR":
                SelectRoleID = 0;
                ShowType(2);
                break;
            case "T_CR":
                SelectRoleID = 0;
                ShowType(3);
                break;
            case "T_HMD":
                SelectRoleID = 0;
                ShowType(4);
                break;
            case "p_IntimacyGrade":
                // Same scene restriction as trading. Here the popup closes only when the request
                // goes through.
                if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA)
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(170024));
                else
                {
                    UIIntimacyGrade.GetIntimacy(objPlayerInfo.info.pid);
                    objPlayerInfo.Hide();
                }
                break; 
        }
    }

    /// <summary>
    /// Only the OK button acts, and only for friend deletion, using the player held by the info
    /// popup when the dialog returns.
    /// </summary>
    private void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (Event == EBtnType.OK)
        {
            switch (messageType)
            {
                case MessageDisposType.DeleFriend:
                    UISocialMail.DelSocial(E_NRELATION_TYPE.NRELATION_FRIEND, objPlayerInfo.info.pid);
                    break;
            }
        }
    }

    /// <summary>
    /// Matches the four tab toggles to selectType and closes the side panels. It runs on every full
    /// list refresh.
    /// </summary>
    private void UpdateTog()
    {
        togHY.Set(selectType == 1);
        togLXR.Set(selectType == 2);
        togCR.Set(selectType == 3);
        togHMD.Set(selectType == 4);
        objEmotion.SetActive(false);
        objPlayerInfo.Hide();
        objGoods.SetActive(false);
    }

    /// <summary>
    /// Selection goes through the setter, so clicking the already selected row again raises no
    /// flags.
    /// </summary>
    public void _OnCheckRole(UIChat1To1 chat)
    {
        SelectRoleID = chat.info.pid;
    }

    /// <summary>
    /// Opens the info popup for the row's player in the current type's context and closes the goods
    /// and emoji panels. A null row is ignored.
    /// </summary>
    public void _OnCheckRoleInfo(UIChat1To1 ct)
    {
        if (ct != null)
        {
            objPlayerInfo.Show(SelectType, ct.info);
            objGoods.SetActive(false);
            objEmotion.SetActive(false);
        }
    }
    public void _OnVoice(UIChatItem item)
    {
        UIChat._OnPlayVoice(item);
    }

    public void _OnClickLink(ChatInfo pinfo) 
    {
        UIChat.LinkInfo(pinfo);
    }

    /// <summary>
    /// The name "close" shuts the goods panel; any other name is passed with the input field to
    /// UIChat.SetGoodsInfo.
    /// </summary>
    public void _OnGoods(string _name)
    {
        if (_name == "close")
        {
            objGoods.SetActive(false);
            return;
        }
        UIChat.SetGoodsInfo(_name,uiInput);
    }

    /// <summary>
    /// The emoji panel closes when UIChat.OnEmotion returns false and stays open otherwise.
    /// </summary>
    public void _OnEmotion(string _name)
    {
        if (!UIChat.OnEmotion(_name,uiInput))
        {
            objEmotion.SetActive(false);
        }

    }
}
