/*
 * Drives a chat window. It keeps one static, capped message list with per-channel counters,
 * filters that list by the selected display channel, and draws it by reusing row items under a
 * table. Static entry points such as OnChat, AddChatSystem, AddChatLink, SetChannel and LinkInfo
 * change shared static state and raise flags (needUpdateDisChannel, needUpdate_GoodsPets, tryHide,
 * UpdateCountdown, needUpdateVoice). The window instance consumes those flags in FixedUpdate, so
 * messages can arrive while the window is closed. Outgoing text goes through SendChat, which
 * applies level, cooldown, membership and length checks and can swap an attached item name for a
 * link token before the message is serialized. Init must run before anything touches the cached
 * child objects; bInit guards it, and Awake, InitUI, Clear and UpdateDisChannel call it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIChat : UIWindow
{
    /// <summary>
    /// Number of item slots on one page of the goods/pet picker. Init creates exactly this many
    /// slots, and the paging math in UpdateGoodsPage and ShowGoodsAndPet multiplies the page index
    /// by it.
    /// </summary>
    public const int MaxCount_GoodsPets = 16;
    /// <summary>
    /// Upper bound on input text length. Emotion and goods insertion check against it before
    /// appending, and SendChat refuses longer text.
    /// </summary>
    public const int MaxInputCount = 30;
    /// <summary>
    /// Overall cap on ChatList. AddChat drops the oldest entry of any channel once the count goes
    /// past it.
    /// </summary>
    private const int MaxList = 400;    //列表缓存条数
    /// <summary>
    /// Per-channel cap that AddChat enforces. It is also the row limit UpdateDisChannel works
    /// toward when drawing.
    /// </summary>
    private const int MaxShow = 60;     //显示条数
    #region UI组件
    private UIChatVoice uichatVoice;
    private UIChatSetting uichatSetting;

    private GameObject objVoice;
    private GameObject objInput;
    private UIInput uiInputChat;
    private UILabel labSayChannelList;
    private UILabel labVoiceTime;
    private GameObject FilterSetting;
    private GameObject btnSpeaker;
    private UILabel labSpeakerNum;

    private UILabel pName;

    private UITable uiTab;
    private UIPanel uiPan;
    private UIChatItem chatItem;
    private UIScrollView uisv;

    /// <summary>
    /// Static so the static ShowGoodsAndPet can fill the slots. Init clears and refills it, so the
    /// slots belong to the most recently initialized window.
    /// </summary>
    private static List<Item_Good> items = new List<Item_Good>(MaxCount_GoodsPets);

    private UILabel lab1CopyRoom;
    private UIToggle togCopyRoom;
    private UILabel lab2CopyRoom;
    private UILabel lab3CopyRoom;
    private UILabel lab4CopyRoom;
    private UISprite voice_text;
    private UISprite lock_unlock;

    #endregion

    #region 本地变量
    /// <summary>
    /// Per-instance guard that makes repeated Init calls return at once.
    /// </summary>
    private bool bInit = false;

    /// <summary>
    /// Scroll view position and panel clip offset captured in Init. UpdatePos restores them when
    /// the content is short enough not to need scrolling.
    /// </summary>
    private static Vector3 orgPos = Vector3.zero;
    private static Vector2 orgClipOffset = Vector2.zero;
    #endregion

    #region 属性字段
    //语音状态
    public static bool voiceState = false;
    //锁定状态
    private static bool lockState = false;
    //当前显示聊天频道
    private static ECHATTYPE displayType = ECHATTYPE.CHAT_ALL;
    //当前发言频道
    public static ECHATTYPE curType = ECHATTYPE.CHAT_WORLD;
    //显示类型
    public static List<ECHATTYPE> displayTypes = new List<ECHATTYPE>(6);
    //聊天信息列表
    public static List<ChatInfo> ChatList = new List<ChatInfo>();

    /// <summary>
    /// Backing field for ChannelCount, created lazily on first access.
    /// </summary>
    private static Dictionary<ECHATTYPE, int> _ChannelCount = null;
    public static float _lastTime = 0;
    /// <summary>
    /// Time of the last sent text chat, in Time.realtimeSinceStartup seconds. SendChat adds
    /// OtherSetting.ChatTimeLimit to it to enforce the send cooldown.
    /// </summary>
    public static float lastTime
    {
        get { return _lastTime; }
        // Setting the time also raises UpdateCountdown, so the next FixedUpdate refreshes the
        // countdown label once.
        set
        {
            _lastTime = value;
            UpdateCountdown = true;
        }
    }
    /// <summary>
    /// Recruit data stashed by LinkInfo while the leave-team confirmation is open.
    /// OnTeamMessageEvent reads it if the player confirms.
    /// </summary>
    private static TeamZMData CurrTeamDa = null;

    /// <summary>
    /// Raised by the static TryHide and consumed by FixedUpdate, which lets static link handlers
    /// close the window instance.
    /// </summary>
    private static bool tryHide = false;
    #endregion

    #region 对象的数据
    /// <summary>
    /// Link attached to the pending message. dataName is the bracketed display text in the input
    /// box, dataIndex goes into the link token, dataObj supplies the payload and dataType the link
    /// kind. SetGoodsInfo fills these fields, SendChat reads them and ClearObjectData resets them.
    /// </summary>
    private static string dataName = string.Empty;
    private static int dataIndex = 0;
    private static IObjectData dataObj = null;
    private static ChatDataType dataType = ChatDataType.Normal;
    #endregion

    #region 物品 和 宠物
    /// <summary>
    /// Zero-based page in the goods/pet picker: page p shows entries p*16 through p*16+15.
    /// </summary>
    public static int itempage = 0;    //物品，宠物分页
    /// <summary>
    /// Total entries for the current picker type. Only ShowGoodsAndPet refreshes it, and
    /// UpdateGoodsPage uses it to stop paging past the end.
    /// </summary>
    static int currentCount_GoodsPets = 0;  //当前物品 或  宠物的数量
    private static ItemType type_GoodsPets = ItemType.Goods;
    #endregion

    #region 刷新状态
    // 重置后，刚进入游戏时音效屏蔽状态
    private static bool bInitSetting = false;
    /// <summary>
    /// The body runs once per process, because nothing here resets bInitSetting. It enables the
    /// default display channels and voice auto-play for world, trade, team, battle and league.
    /// </summary>
    private static void InitSetting()
    {
        if (!bInitSetting)
        {
            bInitSetting = true;
            InitDisplayTypes();
            DoAutoVoice(ECHATTYPE.CHAT_WORLD, true);
            DoAutoVoice(ECHATTYPE.CHAT_TRADE, true);
            DoAutoVoice(ECHATTYPE.CHAT_TEAM, true);
            DoAutoVoice(ECHATTYPE.CHAT_BATTLE, true);
            DoAutoVoice(ECHATTYPE.CHAT_LEAGUE, true);
        }
    }
    // 重置到当前服务器
    private static bool bClear = false;
    /// <summary>
    /// 重设到连接的服务器设置
    /// </summary>
    public static void ClearOnLine()
    {
        // Show checks this flag and re-applies the world say channel through the instance method
        // SetSayChatType, which also updates the channel label.
        bClear = true;
        InitSetting();
        needUpdateDisChannel = true;
        lockState = false;
        voiceState = false;
        displayType = ECHATTYPE.CHAT_ALL;
        curType = ECHATTYPE.CHAT_WORLD;
        UIChatVoice.SetUpdate();

        // Messages and counters are wiped together so ChannelCount keeps matching the number of
        // entries of each type in ChatList.
        ChatList.Clear();
        ClearCount();
        ClearObjectData();
    }
    /// <summary>
    /// 场景切换事件
    /// </summary>
    /// <param name="pre"></param>
    /// <param name="cur"></param>
    public static void OnSceneChange(ServerSceneType pre, ServerSceneType cur)
    {
        // Scene types of 101 or higher are the same range that CanTalkChannel and SendChat require
        // for the battle channel. Changing into such a scene drops every stored battle message.
        if ((int)cur >= 101)
        {
            if (ChatList.Count > 0)
            {
                // Iterates backwards so RemoveAt does not shift entries that have not been checked
                // yet.
                for (int i = ChatList.Count - 1; i >= 0; i--)
                {
                    if (ChatList[i].type == ECHATTYPE.CHAT_BATTLE)
                    {
                        ChatList.RemoveAt(i);
                    }
                }
            }
            // Reset to match the removals above, keeping the counter and the list in step.
            ChannelCount[ECHATTYPE.CHAT_BATTLE] = 0;
        }
        needUpdateDisChannel = true;
        UIChatMini.SetUpdate();
    }
    // 是否需要刷新
    private static bool needUpdateDisChannel = true;
    private static bool updateShow = false;
    private static bool updateDisToggle = false;
    #endregion

    #region UI面板
    /// <summary>
    /// 当前UI是否 Active
    /// </summary>
    private static bool UINowIsShow = false;

    private UnityEngine.Transform tranCheckT;
    private UIGrid tranChatGrid;
    private UnityEngine.GameObject[] subObjects = new UnityEngine.GameObject[5];
    private Dictionary<ECHATTYPE, Transform> disToggle = new Dictionary<ECHATTYPE, Transform>(7);
    /// <summary>
    /// Values 0 to 4 double as indices into subObjects. NONE lies outside that range.
    /// </summary>
    private enum ChatSubPanel
    {
        ChannelPanel,       //切换频道
        SettingPanel,       //聊天设置面板
        PlayerInfoPanel,    //玩家详细信息
        EmotionPanel,       //表情
        GoodsAndPetPanel,   //物品与宠物
        NONE = 99,
    }
    /// <summary>
    /// 设置子物体的显示
    /// </summary>
    /// <param name="panel"></param>
    private void SetSubObjectsShow(ChatSubPanel panel)
    {
        // Passing NONE (99) matches no index, so every sub panel is hidden.
        for (int i = 0; i < subObjects.Length; i++)
        {
            if (i == (int)panel)
            {
                subObjects[i].SetActive(true);
                // The settings panel switches to its text tab each time it is opened.
                if (panel == ChatSubPanel.SettingPanel)
                {
                    uichatSetting.SettingText();
                }
            }
            else
            {
                subObjects[i].SetActive(false);
            }
        }
    }
    private void SetSubObjects(ChatSubPanel panel)
    {
        // Toggles one sub panel: it closes the panel if open, otherwise opens it and closes the
        // others. NONE is ignored because its value is past the end of the array.
        if ((int)panel < subObjects.Length)
        {
            if (subObjects[(int)panel].activeSelf)
            {
                subObjects[(int)panel].SetActive(false);
            }
            else
            {
                SetSubObjectsShow(panel);
            }
        }
    }
    private void HideObject(GameObject obj)
    {
        if (obj != null)
        {
            obj.SetActive(false);
        }
    }

    private void Awake()
    {
        Init();/// 初始化节点
    }
    /// <summary>
    /// 初始化节点
    /// </summary>
    public void Init()
    {
        // Child objects are found by hierarchy path. If a node is renamed or moved, FindChild
        // returns null and the following GetComponent or gameObject access throws.
        if (!bInit)
        {
            bInit = true;

            // 初始化节点
            objVoice = base.transform.FindChild("bg1/Voice").gameObject;      //语音
            uichatVoice = objVoice.GetComponent<UIChatVoice>();
            objInput = base.transform.FindChild("bg1/Input").gameObject;      //输入框
            uiInputChat = objInput.GetComponent<UIInput>();
            lock_unlock = base.transform.FindChild("bg1/Lock/Background").GetComponent<UISprite>();
            voice_text = base.transform.FindChild("bg1/Voice_Text/Background").GetComponent<UISprite>();
            voice_text.transform.parent.gameObject.SetActive(DataManager.AppConfig.FunctionCanUse(17));
            labSayChannelList = base.transform.FindChild("bg1/Channel/_Lab").GetComponent<UILabel>();
            labVoiceTime = base.transform.FindChild("bg1/Voice/_Lab").GetComponent<UILabel>();

            pName = base.transform.FindChild("bg1/T2/pName").GetComponent<UILabel>();

            //表情/频道/聊天设置/玩家信息
            subObjects[0] = base.transform.FindChild("bg1/Channels").gameObject;
            subObjects[1] = base.transform.FindChild("bg1/T1").gameObject;
            uichatSetting = subObjects[1].GetComponent<UIChatSetting>();
            uichatSetting.Init();
            subObjects[2] = base.transform.FindChild("bg1/T2").gameObject;
            subObjects[3] = base.transform.FindChild("bg1/T3").gameObject;
            subObjects[4] = base.transform.FindChild("bg1/T4").gameObject;

            //聊天频道按钮
            tranCheckT = base.transform.FindChild("bg1/Toggles/C00_All/Checkmark");
            tranChatGrid = base.transform.FindChild("bg1/Toggles").GetComponent<UIGrid>();
            disToggle[ECHATTYPE.CHAT_ALL] = base.transform.FindChild("bg1/Toggles/C00_All");
            disToggle[ECHATTYPE.CHAT_WORLD] = base.transform.FindChild("bg1/Toggles/C01_World");
            disToggle[ECHATTYPE.CHAT_TRADE] = base.transform.FindChild("bg1/Toggles/C02_Trade");

            disToggle[ECHATTYPE.CHAT_TEAM] = base.transform.FindChild("bg1/Toggles/C03_Team");
            disToggle[ECHATTYPE.CHAT_ZHAOMU] = base.transform.FindChild("bg1/Toggles/C04_ZhaoMu");
            disToggle[ECHATTYPE.CHAT_SYSTEM] = base.transform.FindChild("bg1/Toggles/C05_System");

            disToggle[ECHATTYPE.CHAT_BATTLE] = base.transform.FindChild("bg1/Toggles/C_new_Copyroom");
            disToggle[ECHATTYPE.CHAT_LEAGUE] = base.transform.FindChild("bg1/Toggles/C_new_TongMeng");

            //聊天列表
            chatItem = base.transform.Find("ChatItem").GetComponent<UIChatItem>();

            FilterSetting = base.transform.FindChild("bg1/Setting").gameObject;
            //btnSpeaker
            btnSpeaker = base.transform.FindChild("bg1/Btn_Speaker").gameObject;
            labSpeakerNum = btnSpeaker.transform.FindChild("Lab_Num").GetComponent<UILabel>();

            uiTab = base.transform.FindChild("ChatList").GetComponent<UITable>();
            uisv = base.transform.FindChild("ChatList").GetComponent<UIScrollView>();
            uiPan = base.transform.FindChild("ChatList").GetComponent<UIPanel>();
            // Captured once per instance, before any scrolling, so UpdatePos has a baseline to
            // return to.
            orgPos = uisv.transform.localPosition;
            orgClipOffset = uiPan.clipOffset;

            //**************************************添加本地化设置****************************************//
            labSayChannelList.text = UnitySingleton<DataManager>.Instance.GetString(160001);

            // A new window instance re-adds every default display type, so channels the player
            // filtered out of displayTypes reappear.
            InitDisplayTypes();


            #region 初始化物品
            // The slots must be children named I_0 to I_15 under goods_pets, and each one starts
            // empty.
            items.Clear();
            Transform trans = base.transform.FindChild("bg1/T4/goods_pets").transform;
            for (int i = 0; i < MaxCount_GoodsPets; i++)
            {
                items.Add(trans.FindChild("I_" + i).GetComponent<Item_Good>());
                items[i].ShowEmpty(null);
                items[i].gameObject.SetActive(true);
            }
            #endregion

            #region 初始化跨服
            lab1CopyRoom = base.transform.FindChild("bg1/Toggles/C_new_Copyroom/_Lab").GetComponent<UILabel>();
            togCopyRoom = base.transform.FindChild("bg1/Toggles/C_new_Copyroom").GetComponent<UIToggle>();
            lab2CopyRoom = base.transform.FindChild("bg1/Channels/Channel_Copyroom/_Lab").GetComponent<UILabel>();

            lab3CopyRoom = base.transform.FindChild("bg1/T1/Text/T_Copyroom/_Lab").GetComponent<UILabel>();
            lab4CopyRoom = base.transform.FindChild("bg1/T1/Voice/V_Copyroom/_Lab").GetComponent<UILabel>();
            #endregion

            // Syncs the lock icon with lockState, which is static and so persists across window
            // instances.
            SetLockStateSpr();
            trans = null;
            uichatVoice.SetVoice(VoiceButtonType.Normal);
        }
    }
    public override void InitUI()
    {
        // Forces a redraw, closes every sub panel and the goods picker (resetting its page), and
        // syncs the voice and input widgets with voiceState before marking chat as open.
        Init();

        needUpdateDisChannel = true;
        // 默认隐藏所有子界面
        SetSubObjectsShow(ChatSubPanel.NONE);
        HideGoodsAndPet();
        SetVoiceState(objVoice, objInput, voice_text);

        Global.ChatUIIsOpen = true;
    }
    /// <summary>
    /// 设置跨服本频道显示
    /// </summary>
    private void SetCopyRoom()
    {
        // Variant 2 feeds the tab and channel-list labels, and variant 4 feeds the settings rows.
        // The text depends on SceneManager.NowInCrossBattlefield, so Show refreshes it every time.
        lab1CopyRoom.text = GetChannelString(ECHATTYPE.CHAT_BATTLE, 2);
        lab2CopyRoom.text = GetChannelString(ECHATTYPE.CHAT_BATTLE, 2);
        lab3CopyRoom.text = GetChannelString(ECHATTYPE.CHAT_BATTLE, 4);
        lab4CopyRoom.text = GetChannelString(ECHATTYPE.CHAT_BATTLE, 4);
    }
    private IEnumerator SetTog()
    {
        yield return new WaitForSeconds(0.15f);
        togCopyRoom.Set(true);
    }
    public override void Show()
    {
        // Opens with all sub panels closed and the speaker button shown only for world or ALL. It
        // then applies deferred state from static methods: bClear from ClearOnLine, and updateShow
        // and updateDisToggle from SetChannel. Each flag is cleared as it is consumed.
        SetSubObjectsShow(ChatSubPanel.NONE);
        SetCopyRoom();
        ShowSpeaker(curType == ECHATTYPE.CHAT_WORLD || curType == ECHATTYPE.CHAT_ALL);
        SetDisChatBtnShow();

        // Opening the window clears the new-message markers that OnChat sets while the window is
        // hidden.
        haveNewTeamChat = false;
        haveNewTradeChat = false;

        UINowIsShow = true;
        UnitySingleton<UIManager>.Instance.SetQuickChatRedShow();

        #region 刷新状态
        if (bClear)
        {
            bClear = false;
            needUpdateDisChannel = true;
            SetSayChatType(ECHATTYPE.CHAT_WORLD);
        }
        if (updateShow)
        {
            updateShow = false;
            needUpdateDisChannel = true;
            FilterSetting.SetActive(displayType == ECHATTYPE.CHAT_ALL);
            SetSayChatType(curType);
        }
        if (updateDisToggle)
        {
            updateDisToggle = false;
            SetDisChatType(displayType, true);
        }
        #endregion

        base.Show();
    }

    /// <summary>
    /// Voice mode shows the voice widget, hides the text input and swaps the toggle icon.
    /// voiceState is static, so the choice persists across windows.
    /// </summary>
    public static void SetVoiceState(GameObject objV, GameObject objI, UISprite uiSP)
    {
        if (objV != null && objI != null)
        {
            if (voiceState)
            {
                uiSP.spriteName = "keybraod_icon";
            }
            else
            {
                uiSP.spriteName = "huatong_icon_small";
            }
            objV.SetActive(voiceState);
            objI.SetActive(!voiceState);
        }
    }
    private void ChangeVoiceState()
    {
        voiceState = !voiceState;
        SetVoiceState(objVoice, objInput, voice_text);
    }
    /// <summary>
    /// Toggles the scroll lock. Unlocking snaps the view at once through UpdatePos.
    /// </summary>
    private void SetLockSatae()
    {
        lockState = !lockState;
        SetLockStateSpr();
        UpdatePos();
    }
    private void SetLockStateSpr()
    {
        if (lock_unlock != null)
        {
            if (lockState)
            {
                lock_unlock.spriteName = "lock_chat_icon";
            }
            else
            {
                lock_unlock.spriteName = "unlock_chat_icon";
            }
        }
    }
    private void UpdatePos()
    {
        // While unlocked, keeps the newest messages in view. If the content fits without vertical
        // scrolling, the baseline captured in Init is restored; otherwise the view is dragged to
        // the end (vertical amount 1). While locked, the view stays where the player left it.
        if (!lockState)
        {
            uisv.UpdateScrollbars();
            if (!uisv.shouldMoveVertically)
            {
                uiPan.clipOffset = orgClipOffset;
                uiPan.transform.localPosition = orgPos;
            }
            else
            {
                uisv.SetDragAmount(0, 1f, false);
            }
        }
    }
    private void ShowSpeaker(bool bshow)
    {
        btnSpeaker.SetActive(bshow);
        if (bshow)
        {
            // Counts the speaker items the player owns. Ten or more is shown as "N".
            uint amount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(OtherSetting.chatSpeaker.GoodName);
            labSpeakerNum.text = amount < 10 ? amount.ToString() : "N";
        }
    }
    /// <summary>
    /// 设置显示状态
    /// </summary>
    /// <param name="type"></param>
    private void SetDisChatType(ECHATTYPE type, bool isDis = true)
    {
        // A redraw is requested only when the display channel actually changes. The rest still
        // runs, so the tab, checkmark and say channel are re-synced. isDis false means the call
        // came from the channel list, whose panel is then toggled.
        if (displayType != type)
        {
            needUpdateDisChannel = true;
        }
        displayType = type;
        FilterSetting.SetActive(displayType == ECHATTYPE.CHAT_ALL);
        // The voice/text switch is hidden while the league channel is displayed.
        voice_text.gameObject.SetActive(displayType != ECHATTYPE.CHAT_LEAGUE);
        // Also makes the displayed channel the say channel when it is one the player can speak in.
        // ALL, recruit and system leave curType unchanged.
        SetSayChatType(displayType);
        if (disToggle.ContainsKey(type))
        {
            tranCheckT.parent = disToggle[type];
            tranCheckT.localPosition = Vector3.zero;
            // Deactivating and reactivating the checkmark after reparenting refreshes it under its
            // new tab.
            tranCheckT.gameObject.SetActive(false);
            tranCheckT.gameObject.SetActive(true);
        }
        if (!isDis)
        {
            SetSubObjects(ChatSubPanel.ChannelPanel);
        }
        ShowSpeaker(type == ECHATTYPE.CHAT_WORLD || type == ECHATTYPE.CHAT_ALL);
    }
    /// <summary>
    /// 设置发言频道
    /// </summary>
    /// <param name="type"></param>
    private void SetSayChatType(ECHATTYPE type)
    {
        // Only these five channels can be chosen for speaking. Any other type falls through
        // without changing curType or the label.
        switch (type)
        {
            case ECHATTYPE.CHAT_WORLD:
            case ECHATTYPE.CHAT_TRADE:
            case ECHATTYPE.CHAT_TEAM:
            case ECHATTYPE.CHAT_BATTLE:
            case ECHATTYPE.CHAT_LEAGUE:
                curType = type;
                labSayChannelList.text = GetChannelString(type, 2);
                UIChatVoice.SetUpdate();
                break;
        }
    }
    /// <summary>
    /// 设置切换频道按纽状态
    /// </summary>
    private void SetDisChatBtnShow()
    {
        // The league tab shows only when myTradeLWInfo exists with positive nID and nUnionID.
        // SendChat copies these same fields into league messages.
        if (UnitySingleton<TradeManager>.Instance.myTradeLWInfo == null
            || UnitySingleton<TradeManager>.Instance.myTradeLWInfo.nID <= 0 || UnitySingleton<TradeManager>.Instance.myTradeLWInfo.nUnionID <= 0)
        {
            _SetDisChatBtnShow(ECHATTYPE.CHAT_LEAGUE, false);
        }
        else
        {
            _SetDisChatBtnShow(ECHATTYPE.CHAT_LEAGUE, true);
        }
        // Asks the grid to re-lay out the tabs, because one may have been shown or hidden.
        tranChatGrid.repositionNow = true;
    }
    private void _SetDisChatBtnShow(ECHATTYPE type, bool bShow = true)
    {
        if (disToggle.ContainsKey(type))
        {
            disToggle[type].gameObject.SetActive(bShow);
        }
    }

    public override void Hide()
    {
        Global.ChatUIIsOpen = false;
        base.Hide();

        // While UINowIsShow is false, OnChat sets trade and team red markers again.
        UINowIsShow = false;
    }
    public void Clear()
    {
        Init();
        // In the ALL view everything is wiped. Otherwise only entries of exactly the displayed
        // type are removed, with its counter decremented once per removal, so in the world view
        // speaker entries stay.
        if (displayType == ECHATTYPE.CHAT_ALL)
        {
            ChatList.Clear();
            ClearCount();
        }
        else
        {
            if (ChatList.Count > 0)
            {
                for (int i = ChatList.Count - 1; i >= 0; i--)
                {
                    if (ChatList[i].type == displayType)
                    {
                        ChannelCount[displayType]--;
                        ChatList.RemoveAt(i);
                    }
                }
            }
        }
        needUpdateDisChannel = true;
        UIChatMini.SetUpdate();
    }
    private static void ClearCount()
    {
        // Resets the counters for enum values 1 to 16, the same keys the ChannelCount getter
        // seeds.
        for (int i = 1; i < 17; i++)
        {
            ChannelCount[(ECHATTYPE)i] = 0;
        }
    }

    public void OnInputSubmit()
    {
    }
    public void OnInputChange()
    {
    }
    private void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        // Handles the result of the speaker purchase dialog. On OK, a ticked check box stores 1
        // under UISpeaker.Key_Local, which the Btn_Speaker branch reads to skip the dialog next
        // time.
        if (Event == EBtnType.OK)
        {
            switch (messageType)
            {
                case MessageDisposType.Speaker:
                    if (bCheck)
                    {
                        LocalSetting.SetOnlineSetting(UISpeaker.Key_Local, 1);
                    }
                    SendSpeaker();
                    break;
            }
        }
    }
    public void _OnClick(string name)
    {
        // Emotion buttons are named "e_" followed by a number. If the suffix does not parse, the
        // emotion panel is closed.
        if (name.StartsWith("e_"))
        {
            // 发送表情
            if (!OnEmotion(name, uiInputChat))
            {
                HideObject(subObjects[3]);
            }
            return;
        }
        uint nprice;
        switch (name)
        {
            // Tabs named C... change the displayed channel. Channel_ entries in the channel list
            // do the same and also toggle the channel-list panel.
            case "C00_All":
                SetDisChatType(ECHATTYPE.CHAT_ALL, true);
                break;
            case "C01_World":
                SetDisChatType(ECHATTYPE.CHAT_WORLD, true);
                break;
            case "C02_Trade":
                SetDisChatType(ECHATTYPE.CHAT_TRADE, true);
                break;
            case "C03_Team":
                SetDisChatType(ECHATTYPE.CHAT_TEAM, true);
                break;
            case "C04_ZhaoMu":
                SetDisChatType(ECHATTYPE.CHAT_ZHAOMU, true);
                break;
            case "C05_System":
                SetDisChatType(ECHATTYPE.CHAT_SYSTEM, true);
                break;
            case "C_new_Copyroom":
                SetDisChatType(ECHATTYPE.CHAT_BATTLE, true);
                break;
            case "C_new_TongMeng":
                SetDisChatType(ECHATTYPE.CHAT_LEAGUE, true);
                break;
            case "Channel":
                SetSubObjects(ChatSubPanel.ChannelPanel);
                break;
            case "Channel_World":
                SetDisChatType(ECHATTYPE.CHAT_WORLD, false);
                break;
            case "Channel_Trade":
                SetDisChatType(ECHATTYPE.CHAT_TRADE, false);
                break;
            case "Channel_Team":
                SetDisChatType(ECHATTYPE.CHAT_TEAM, false);
                break;
            case "Channel_Copyroom":
                SetDisChatType(ECHATTYPE.CHAT_BATTLE, false);
                break;
            case "Channel_TongMeng":
                SetDisChatType(ECHATTYPE.CHAT_LEAGUE, false);
                break;
            // Goods, Expression, Send and Btn_Speaker are refused with a tip while voice mode is
            // on.
            case "Goods":
                if (!voiceState)
                    OnClickGoodsAndPet();
                else
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(97959));
                break;
            case "Expression":
                if (!voiceState)
                    SetSubObjects(ChatSubPanel.EmotionPanel);
                else
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(97959));
                break;
            case "Send":
                if (!voiceState)
                    Send();
                else
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(97959));
                break;
            case "Btn_Speaker":
                if (!voiceState)
                {
                    // Speaker flow: a level gate comes first. If the player owns none, one is
                    // bought with gems at the looked-up price, with a confirmation unless the
                    // player opted out; if gems are short, a missing-goods tip appears instead. If
                    // the player owns one or more, the message is sent directly.
                    if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < OtherSetting.chatSpeaker.LevelLimit)
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150858));
                        return;
                    }
                    UnitySingleton<UIManager>.Instance.SetTipGoodsList(OtherSetting.chatSpeaker.GoodIndex, 1, 0, 0, 0, 0);
                    nprice = UnitySingleton<DataManager>.Instance.GetNoGoodPrice(OtherSetting.chatSpeaker.GoodIndex);
                    if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(OtherSetting.chatSpeaker.GoodName) <= 0)
                    {
                        if (GameCurrency.Gem >= nprice)
                        {
                            if (LocalSetting.GetOnlineSetting(UISpeaker.Key_Local) > 0)
                            {
                                SendSpeaker();
                            }
                            else
                            {
                                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel, string.Format(UnitySingleton<DataManager>.Instance.GetString(150859), nprice), MessageDisposType.Speaker, OnMessageEvent);
                            }
                        }
                        else
                        {
                            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(OtherSetting.chatSpeaker.GoodIndex);
                        }
                    }
                    else
                    {
                        SendSpeaker();
                    }
                }
                else
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(97959));
                break;
            case "Setting":
                SetSubObjects(ChatSubPanel.SettingPanel);
                break;
            case "Lock":
                SetLockSatae();
                break;
            case "Clear":
                Clear();
                break;
            case "Btn_CloseUI":
                Hide();
                break;
            #region 设置面板
            case "OK":
                SetFilterOK();
                break;
            case "Close1":
                HideObject(subObjects[1]);
                break;
            #endregion
            #region 玩家详细信息
            // The player-info actions use selectInfo, which _OnClickSender sets, and close the
            // player panel afterwards.
            case "p_team":
                UISocialMail.InviteTeam(selectInfo.strSenderName);
                HideObject(subObjects[2]);
                break;
            case "Close2":
                HideObject(subObjects[2]);
                break;
            case "p_private":
                // Opening a private chat with oneself is refused with a tip, and the panel stays
                // open.
                if (selectInfo.nSenderID != UnitySingleton<PlayerManager>.Instance.MainPlayerID)
                {
                    UISocialMail.Open(0, 0, new UIChatRoleInfo(selectInfo.strSenderName, selectInfo.nSenderID, selectInfo.level, selectInfo.junxian_id));
                    HideObject(subObjects[2]);
                }
                else
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(120902));
                }
                break;
            case "p_friend":
                UISocialMail.SendChangeSocial(E_NRELATION_TYPE.NRELATION_FRIEND, selectInfo.strSenderName);
                HideObject(subObjects[2]);
                break;
            case "p_look":
                UIOtherInfo.CheckInfo(selectInfo.nSenderID);
                HideObject(subObjects[2]);
                break;
            case "p_trade":
                TradeManager.InviteEnterTrade(selectInfo.nSenderID);
                HideObject(subObjects[2]);
                break;
            case "p_black":
                UISocialMail.SendChangeSocial(E_NRELATION_TYPE.NRELATION_BLACK, selectInfo.strSenderName);
                HideObject(subObjects[2]);
                break;
            #endregion
            #region 聊天表情
            case "Close3":
                HideObject(subObjects[3]);
                break;
            #endregion
            #region 物品与宠物
            case "Close4":
                HideGoodsAndPet();
                break;
            case "btnGoods":
                SetChangeType_GoodsPets(ItemType.Goods);
                break;
            case "btnPets":
                SetChangeType_GoodsPets(ItemType.Pet);
                break;
            #endregion
            #region 语音按钮
            case "Voice_Text":
                ChangeVoiceState();
                break;
            case "C_Text":
                uichatSetting.SettingText();
                break;
            case "C_Voice":
                uichatSetting.SettingVoice();
                break;
            #endregion
            case "Close0":
                HideObject(subObjects[0]);
                break;
        }
    }

    #endregion

    #region 设置频道显示
    private static void DoDisplayTypes(ECHATTYPE t, bool add = true)
    {
        // Adds or removes a type from the ALL-view filter without creating duplicates, then
        // requests a redraw of this window and of UIChatMini.
        if (add)
        {
            if (!displayTypes.Contains(t))
            {
                displayTypes.Add(t);
            }
        }
        else
        {
            if (displayTypes.Contains(t))
            {
                displayTypes.Remove(t);
            }
        }
        needUpdateDisChannel = true;
        UIChatMini.SetUpdate();
    }
    private static void InitDisplayTypes()
    {
        DoDisplayTypes(ECHATTYPE.CHAT_WORLD, true);
        DoDisplayTypes(ECHATTYPE.CHAT_TRADE, true);
        DoDisplayTypes(ECHATTYPE.CHAT_ZHAOMU, true);
        DoDisplayTypes(ECHATTYPE.CHAT_TEAM, true);
        DoDisplayTypes(ECHATTYPE.CHAT_SYSTEM, true);
        DoDisplayTypes(ECHATTYPE.CHAT_BATTLE, true);
        DoDisplayTypes(ECHATTYPE.CHAT_SPEAKER, true);
        DoDisplayTypes(ECHATTYPE.CHAT_LEAGUE, true);
    }
    private System.Collections.Hashtable chooseCheck = new System.Collections.Hashtable();
    private void SetFilterOK()
    {
        // Filter toggles take effect immediately through _OnCheack. OK only forces a redraw and
        // closes the settings panel.
        needUpdateDisChannel = true;
        HideObject(subObjects[1]);
    }
    /// <summary>
    /// 设置屏蔽频道
    /// </summary>
    /// <param name="uitoggle"></param>
    public void _OnCheack(UIToggle uitoggle)
    {
        // The toggle name selects the action: T_ names change the ALL-view filter and V_ names
        // change voice auto-play. The toggle's current value decides whether the type is added or
        // removed.
        if (uitoggle != null)
        {
            string name = uitoggle.name;
            if (name != null)
            {
                switch (name)
                {
                    case "T_World":
                        DoDisplayTypes(ECHATTYPE.CHAT_WORLD, uitoggle.value);
                        break;
                    case "T_Trade":
                        DoDisplayTypes(ECHATTYPE.CHAT_TRADE, uitoggle.value);
                        break;
                    case "T_Team":
                        DoDisplayTypes(ECHATTYPE.CHAT_TEAM, uitoggle.value);
                        break;
                    case "T_ZhaoMu":
                        DoDisplayTypes(ECHATTYPE.CHAT_ZHAOMU, uitoggle.value);
                        break;
                    case "T_System":
                        DoDisplayTypes(ECHATTYPE.CHAT_SYSTEM, uitoggle.value);
                        break;
                    case "T_Copyroom":
                        DoDisplayTypes(ECHATTYPE.CHAT_BATTLE, uitoggle.value);
                        break;
                    case "T_TongMeng":
                        DoDisplayTypes(ECHATTYPE.CHAT_LEAGUE, uitoggle.value);
                        break;
                    case "V_World":
                        DoAutoVoice(ECHATTYPE.CHAT_WORLD, uitoggle.value);
                        break;
                    case "V_Trade":
                        DoAutoVoice(ECHATTYPE.CHAT_TRADE, uitoggle.value);
                        break;
                    case "V_Team":
                        DoAutoVoice(ECHATTYPE.CHAT_TEAM, uitoggle.value);
                        break;
                    case "V_Copyroom":
                        DoAutoVoice(ECHATTYPE.CHAT_BATTLE, uitoggle.value);
                        break;
                    case "V_TongMeng":
                        DoAutoVoice(ECHATTYPE.CHAT_LEAGUE, uitoggle.value);
                        break;
                }
            }
        }
    }
    #endregion

    #region 设置信息
    private ChatInfo selectInfo;
    private int tempDisNum = 0;
    private UIRichLabel lab;
    /// <summary>
    /// 选择发言者
    /// </summary>
    public void _OnClickSender(ChatInfo pinfo)
    {
        // Sender clicks are ignored while the league channel is displayed, so the player-info
        // panel does not open there.
        if (displayType == ECHATTYPE.CHAT_LEAGUE) return;
        selectInfo = pinfo;
        SetSelectInfo();
    }
    #endregion

    #region 信息连接
    /// <summary>
    /// 信息连接
    /// </summary>
    /// <param name="pinfo"></param>
    public void _OnClickLink(ChatInfo pinfo)
    {
        LinkInfo(pinfo);
    }
    #region 联接数据
    /// <summary>
    /// 联接数据
    /// </summary>
    public static void LinkInfo(ChatInfo pinfo)
    {
        // Dispatches on the link kind carried by the message. pinfo.obj is cast to the payload
        // type each kind expects, so a payload of another type throws InvalidCastException.
        switch (pinfo.dataType)
        {
            case ChatDataType.CLIENT_LINK_COPYROOM_MATCH:
                MSGC2S_MATCHROOM_JOIN mjoin = new MSGC2S_MATCHROOM_JOIN();
                mjoin.index = ((CopyRoomData)pinfo.obj).Index;
                mjoin.matchindex = ((CopyRoomData)pinfo.obj).matchIndex;
                UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MATCHROOM_JOIN>(mjoin);
                break;

            case ChatDataType.CLIENT_LINT_GET_GOODS:
            case ChatDataType.GoodsInfo:
                UnitySingleton<UIManager>.Instance.ShowGoodsTip((Goods)pinfo.obj, GoodsPosType.ChatShow);
                break;

            case ChatDataType.PetInfo:
                break;

            case ChatDataType.CLIENT_LINK_FAMILY_RECRUIT:
                // Applying to a family works only while the player has no trade id; otherwise a
                // tip is shown.
                if (UnitySingleton<TradeManager>.Instance.GetMainTradeID() == 0)
                {
                    if (UnitySingleton<DataManager>.Instance.FunctionCanUse(13))
                    {
                        MSGC2S_FAMILY_APPLYJOIN app = new MSGC2S_FAMILY_APPLYJOIN();
                        app.familyid = (uint)((TradeZMData)pinfo.obj).TradeID;
                        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(app));
                    }
                }
                else
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100508));
                }
                break;

            case ChatDataType.CLIENT_LINK_OPENINTERFACE:
                int clickType = (int) pinfo.obj;
                if (clickType > 0)
                {
                    // When Link_Click reports that it handled the link, the window is scheduled to
                    // close.
                    if (UnitySingleton<DataManager>.Instance.Link_Click(clickType))
                    {
                        TryHide();
                        return;
                    }
                }
                break;

            case ChatDataType.CLIENT_LINK_TERRITORY_JOIN:
                if (UnitySingleton<DataManager>.Instance.FunctionCanUse(13))
                {
                    int type = (int)pinfo.obj;
                    MSGC2S_MISC_CHUANSONG packet = new MSGC2S_MISC_CHUANSONG();
                    packet.type = type;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(packet));
                }
                break;

            case ChatDataType.CLIENT_LINK_PORTAL_POS:
                ChatFindWay wayInfo = (ChatFindWay)pinfo.obj;
                // Pathfinds to the map position at a fixed height of 1. The window then closes on
                // the next FixedUpdate.
                UnitySingleton<PlayerManager>.Instance.MainPlayer.FindCarriage((uint)wayInfo.mapID, new Vector3(wayInfo.posX, 1, wayInfo.posZ));
                TryHide();
                break;

            case ChatDataType.CLIENT_LINK_TEAMREC_APPLY:
                // With no team, a join request is sent directly. If the recruiter already leads
                // the player's team, a tip is shown. If the player is in another team, the data is
                // stored and the player is asked to leave first.
                if (UnitySingleton<TeamManager>.Instance.teamMember.Count == 0)
                {
                    MSGC2S_REQUESTJOINTEAM request = new MSGC2S_REQUESTJOINTEAM();
                    request.dwBeReqUserID = ((TeamZMData)pinfo.obj).RecUseid;
                    request.szName = ((TeamZMData)pinfo.obj).RecName;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(request));
                }
                else if(UnitySingleton<TeamManager>.Instance.teamLeaderID == ((TeamZMData)pinfo.obj).RecUseid)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(530667));
                }
                else
                {
                    CurrTeamDa = ((TeamZMData)pinfo.obj);
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, UnitySingleton<DataManager>.Instance.GetString(530666), MessageDisposType.TeamDefect, OnTeamMessageEvent);
                }
                break;
        }
    }
    private static void OnTeamMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (Event == EBtnType.OK)
        {
            switch (messageType)
            {
                case MessageDisposType.TeamDefect:
                    if (CurrTeamDa != null)
                    {
                        // The leave request is sent before the join request, and both are built
                        // from CurrTeamDa.
                        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(new MSGC2S_LEAVETEAM()));
                        MSGC2S_REQUESTJOINTEAM request = new MSGC2S_REQUESTJOINTEAM();
                        request.dwBeReqUserID = CurrTeamDa.RecUseid;
                        request.szName = CurrTeamDa.RecName;
                        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(request));
                    }
                    break;
            }
        }
    }
    private static void TryHide()
    {
        // Static methods have no reference to the window instance, so this only raises a flag that
        // FixedUpdate acts on.
        tryHide = true;
    }
    #endregion
    /// <summary>
    /// 点击语音连接信息
    /// </summary>
    /// <param name="item"></param>
    public void _OnVoice(UIChatItem item)
    {
        _OnPlayVoice(item);
    }
    /// <summary>
    /// 播放语音
    /// </summary>
    /// <param name="item"></param>
    public static void _OnPlayVoice(UIChatItem item)
    {
        // item.info.obj must be a VoiceInfo for voice rows, or the cast throws.
        if (item.info != null)
        {
            VoiceManager.sdk.Play(((VoiceInfo)item.info.obj).id, false);
        }
    }
    #endregion

    #region 表情
    public static bool OnEmotion(string _name, UIInput uiIpt)
    {
        // Example: "e_12" gives "12", which parses to 12, and GetEmotion(12) is appended. The
        // method returns true even when five more characters would not fit, so the panel stays
        // open; it returns false only when the suffix is not a number.
        string e_n = _name.Substring(2, _name.Length - 2);
        int eid = 0;
        if (int.TryParse(e_n, out eid))
        {
            if (uiIpt.value.Length + 5 > MaxInputCount)
            {
                return true;
            }
            uiIpt.value += GetEmotion(eid);
            return true;
        }
        return false;
    }
    public static string GetEmotion(int eid)
    {
        // Wraps the id, formatted by Helper.IntToString with width argument 3, in # marks.
        return string.Format("#{0}#", Helper.IntToString(eid, 3));
    }
    private void SetSelectInfo()
    {
        SetSubObjectsShow(ChatSubPanel.PlayerInfoPanel);
        pName.text = selectInfo.strSenderName;
    }
    #endregion

    #region 设置对象数据
    /// <summary>
    /// Resets the pending link. It runs after each sent text message and from ClearOnLine.
    /// </summary>
    public static void ClearObjectData()
    {
        dataName = string.Empty;
        dataIndex = 0;
        dataObj = null;
        dataType = ChatDataType.Normal;
    }
    public void OnGoods(string _name)
    {
        SetGoodsInfo(_name, uiInputChat);
    }
    /// <summary>
    /// 设置物品信息
    /// </summary>
    /// <param name="_name"></param>
    /// <returns></returns>
    public static void SetGoodsInfo(string _name, UIInput uiIpt)
    {
        // Names come from the picker slots set in ShowGoodsAndPet: "g" plus a goods ID, or "p"
        // plus a pet ID. Example: "g123" looks up goods 123; an ID that does not parse leaves 0.
        if (_name.StartsWith("g"))
        {
            // 设置物品
            uint goodsID = 0;
            uint.TryParse(_name.Substring(1, _name.Length - 1), out goodsID);
            Goods goods = PlayerManager.GetMainPlayerGoods(goodsID);
            if (goods != null)
            {
                string tempDataName = string.Format("[{0}]", goods.DisName);
                // Rejects the link when its bracketed name would push the input past
                // MaxInputCount.
                if (uiIpt.value.Length + tempDataName.Length > MaxInputCount)
                {
                    return;
                }
                // Only one link is kept per message. If the previous link text is still in the
                // input it is replaced; otherwise the new text is appended. Either way, the stored
                // link data now describes the new item.
                if (dataName != string.Empty && uiIpt.value.Contains(dataName))
                {
                    uiIpt.value = uiIpt.value.Replace(dataName, tempDataName);
                }
                else
                {
                    uiIpt.value += tempDataName;
                }
                dataObj = goods;
                dataName = tempDataName;
                dataIndex = goods.GoodIndex;
                dataType = ChatDataType.GoodsInfo;
            }
        }
        else if (_name.StartsWith("p"))
        {
            // 设置宠物
        }
    }
    #endregion

    #region 选择物品 和 宠物
    public static bool needUpdate_GoodsPets = false;
    /// <summary>
    /// 改变物品宠物选择
    /// </summary>
    /// <param name="type"></param>
    private static void SetChangeType_GoodsPets(ItemType type)
    {
        // Switching between goods and pets restarts at page 0 and flags a refill, which
        // FixedUpdate performs.
        if (type_GoodsPets != type)
        {
            type_GoodsPets = type;
            itempage = 0;
            needUpdate_GoodsPets = true;
        }
    }
    public static void UpdateGoodsPage(bool bPageUp)
    {
        if (bPageUp)
        {
            if (itempage == 0)
            {
                return;
            }
            itempage--;
            needUpdate_GoodsPets = true;
            UISocialNew.up_goods_pets = true;
        }
        else
        {
            // Example with 40 entries: page 0 moves to 1 (16 < 40), then 1 moves to 2 (32 < 40).
            // At page 2, 48 is not below 40, so page 2, showing entries 32 to 39, is the last
            // page.
            if ((itempage + 1) * MaxCount_GoodsPets < currentCount_GoodsPets)
            {
                itempage++;
                needUpdate_GoodsPets = true;
                UISocialNew.up_goods_pets = true;
            }
        }
    }
    public static void ShowGoodsAndPet(List<Item_Good> items)
    {
        // Returns without touching the slots when there is no main player.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return;
        }
        int index = 0;
        switch (type_GoodsPets)
        {
            case ItemType.Goods:
                #region 物品
                // Equipped items come first, then bag items; the page index counts across both
                // lists.
                List<Goods> goodsList = new List<Goods>();
                goodsList.AddRange(UnitySingleton<PlayerManager>.Instance.MainPlayer.PlayerEquipment.Values);
                goodsList.AddRange(UnitySingleton<PlayerManager>.Instance.MainPlayer.PackegGoods);
                currentCount_GoodsPets = goodsList.Count;

                for (int i = itempage * MaxCount_GoodsPets; i < currentCount_GoodsPets; i++)
                {
                    if (index >= MaxCount_GoodsPets)
                    {
                        break;
                    }
                    items[index].Init(GoodsPosType.ChatShow);
                    items[index].SetData(goodsList[i], goodsList[i].Amount);
                    // The slot name carries the prefix and ID that SetGoodsInfo parses when the
                    // slot is clicked.
                    items[index].gameObject.name = "g" + goodsList[i].ID;
                    index++;
                }
                // Slots past the last entry are blanked and renamed "null", so a click on them
                // matches neither the g nor the p prefix.
                for (int i = index; i < MaxCount_GoodsPets; i++)
                {
                    items[i].ShowEmpty(null);
                    items[i].gameObject.name = "null";
                }
                goodsList = null;
                #endregion
                break;
            case ItemType.Pet:
                #region 宠物
                currentCount_GoodsPets = UnitySingleton<PlayerManager>.Instance.MainPlayer.pets.Count;
                // Pets use the same paging as goods, over the main player's pet list.
                for (int i = itempage * MaxCount_GoodsPets; i < currentCount_GoodsPets; i++)
                {
                    if (index >= MaxCount_GoodsPets)
                    {
                        break;
                    }
                    items[index].Init(GoodsPosType.ChatShow);
                    items[index].SetData(UnitySingleton<PlayerManager>.Instance.MainPlayer.pets[i], true);
                    items[index].gameObject.name = "p" + UnitySingleton<PlayerManager>.Instance.MainPlayer.pets[i].ID;
                    index++;
                }
                for (int i = index; i < MaxCount_GoodsPets; i++)
                {
                    items[i].ShowEmpty(null);
                    items[i].gameObject.name = "null";
                }
                #endregion
                break;
        }
    }
    private void HideGoodsAndPet()
    {
        // Resetting the page and count means paging before the next fill does nothing.
        itempage = 0;
        currentCount_GoodsPets = 0;
        HideObject(subObjects[4]);
    }
    private void OnClickGoodsAndPet()
    {
        // Toggles the picker. Opening it fills the slots before the panel is shown.
        if (subObjects[4].activeSelf)
        {
            HideGoodsAndPet();
        }
        else
        {
            ShowGoodsAndPet(items);
            SetSubObjectsShow(ChatSubPanel.GoodsAndPetPanel);
        }
    }
    #endregion
    // 有新聊天消息
    public static void OnChat(MSGS2C_NEWCHAT chat)
    {
        // Messages from blacklisted senders are dropped unless the raw message type is 4.
        if (UnitySingleton<DataManager>.Instance.IsMyBlcak((uint)chat.nSenderID) && chat.nType != 4)
        {
            //黑名单过滤
            return;
        }
        ChatInfo tempChatInfo = new ChatInfo();
        tempChatInfo.nSenderCamp = chat.nSenderCamp;
        tempChatInfo.nSenderID = (uint)chat.nSenderID;
        tempChatInfo.junxian_id = chat.junxian_id;
        tempChatInfo.level = chat.level;
        tempChatInfo.languageID = chat.languageID;
        tempChatInfo.SetData(chat.data);
        //vip等级
        tempChatInfo.bVipLevel = chat.bVipLevel;
        tempChatInfo.bGM = chat.bGm;
        tempChatInfo.nTargetID = chat.nTargetID;
        tempChatInfo.strSenderName = chat.strSenderName;
        tempChatInfo.strTargetName = chat.strTargetName;
        tempChatInfo.type = (ECHATTYPE)chat.nType;
        tempChatInfo.needCheckBadWords = true;

        // 私聊消息直接发送到私聊界面，不需要以系统消息返回
        if (tempChatInfo.type == ECHATTYPE.CHAT_PRIVATE)
        {
            UISocialNew.AddChat(tempChatInfo);
            if (!UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UISocialMail))
            {
                UIBottom_new.NewChatRedTip = true;
                UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
                UIBottom_new.UpDatePrivateBtn(tempChatInfo.strSenderName, tempChatInfo.nSenderID, tempChatInfo.level, tempChatInfo.junxian_id);
            }
        }
        else
        {
            // Speaker messages feed the speaker banner and are also stored in ChatList. There they
            // appear in the world view, and in the ALL view while their type is in displayTypes.
            if (tempChatInfo.type == ECHATTYPE.CHAT_SPEAKER)
            {
                // 喇叭
                UISpeaker.AddChat(tempChatInfo);
                UIManager.bRefreshSpeaker = true;
                UIManager.showSpeakerTime = OtherSetting.chatSpeaker.ShowTime;
                UIManager.bShowSpeaker = true;
            }

            // 加入待显示列表
            AddChat(tempChatInfo);
        }

        // 右下角红点提示
        if (!UINowIsShow)
        {
            if (tempChatInfo.type == ECHATTYPE.CHAT_TRADE)
            {
                haveNewTradeChat = true;
                UnitySingleton<UIManager>.Instance.SetQuickChatRedShow(1, true);
            }
            if (tempChatInfo.type == ECHATTYPE.CHAT_TEAM)
            {
                haveNewTeamChat = true;
                UnitySingleton<UIManager>.Instance.SetQuickChatRedShow(2, true);
            }
        }

        // Voice messages are queued for auto-play when their channel is enabled for it, the
        // network condition allows it and the sender is not the local player.
        if (tempChatInfo.dataType == ChatDataType.VoiceLink)
        {
            // 语音自动播放
            if (IsAutoChannel(tempChatInfo.type))
            {
                if (tempChatInfo.nSenderID != UnitySingleton<PlayerManager>.Instance.MainPlayerID)
                {
                    VoiceManager.sdk.TryAddAutoList(tempChatInfo.GetVoiceID());
                }
            }
        }
    }
    // 添加系统聊天
    public static void AddChatSystem(string str, ECHATTYPE type = ECHATTYPE.CHAT_SYSTEM)
    {
        // Null or empty text is ignored; the default channel is the system channel.
        if (!string.IsNullOrEmpty(str))
        {
            ChatInfo c = new ChatInfo();
            c.strData = str;
            c.type = type;
            AddChat(c);
        }
    }
    // 添加系统聊天的 超连接
    public static void AddChatLink(ChatDataType msgLinkType, byte[] data)
    {
        ChatInfo cLink = new ChatInfo();
        cLink.SetData(msgLinkType, string.Empty, data, 0);
        // Routes link kinds to channels: manufacture, open-interface, portal and get-goods links
        // go to system, territory join goes to trade, and every other kind goes to recruit.
        if (msgLinkType == ChatDataType.CLIENT_LINK_GOODS_MANUFACTURE || msgLinkType == ChatDataType.CLIENT_LINK_OPENINTERFACE ||
            msgLinkType == ChatDataType.CLIENT_LINK_PORTAL_POS || msgLinkType == ChatDataType.CLIENT_LINT_GET_GOODS)
        {
            cLink.type = ECHATTYPE.CHAT_SYSTEM;
        }
        else if (msgLinkType == ChatDataType.CLIENT_LINK_TERRITORY_JOIN)
        {
            cLink.type = ECHATTYPE.CHAT_TRADE;
        }
        else
        {
            cLink.type = ECHATTYPE.CHAT_ZHAOMU;
        }
        AddChat(cLink);
    }
    private static void AddChat(ChatInfo chatInfo)
    {
        // 超出列表单频道限制 移除最老节点
        if (ChannelCount[chatInfo.type] >= MaxShow)
        {
            for (int i = 0; i < ChatList.Count; i++)
            {
                if (ChatList[i].type == chatInfo.type)
                {
                    ChannelCount[chatInfo.type]--;
                    ChatList.RemoveAt(i);
                    break;
                }
            }
        }
        // 超出列表总频道限制 移除最老节点
        if (ChatList.Count > MaxList)
        {
            ChannelCount[ChatList[0].type]--;
            ChatList.RemoveAt(0);
        }

        ChatList.Add(chatInfo);
        ChannelCount[chatInfo.type]++;

        // A redraw is requested only when the new entry is visible in the current view; speaker
        // entries count as world entries.
        if (chatInfo.type == displayType || displayType == ECHATTYPE.CHAT_ALL || (chatInfo.type == ECHATTYPE.CHAT_SPEAKER && displayType == ECHATTYPE.CHAT_WORLD))
        {
            // 当展示频道为最新信息时 需要刷新
            needUpdateDisChannel = true;
        }

        // The mini chat is always told to refresh, whatever the current view.
        UIChatMini.SetUpdate();
    }
    private static Dictionary<ECHATTYPE, int> ChannelCount
    {
        get 
        {
            // _ChannelCount is assigned before the loop, so the nested ChannelCount writes reach
            // the new dictionary without building it again.
            if (_ChannelCount == null)
            {
                _ChannelCount = new Dictionary<ECHATTYPE, int>();
                for (int i = 1; i < 17; i++)
                {
                    ChannelCount[(ECHATTYPE)i] = 0;
                }
            }
            return _ChannelCount;
        }
    }

    #region 刷新数据和界面状态
    void FixedUpdate()
    {
        // Consumes the flags raised by static methods and events, so the UI work runs on the
        // window instance, each task at most once per fixed step.
        if (needUpdateDisChannel)
        {
            UpdateDisChannel();
            needUpdateDisChannel = false;
        }
        if (needUpdate_GoodsPets)
        {
            ShowGoodsAndPet(items);
            SetSubObjectsShow(ChatSubPanel.GoodsAndPetPanel);
            needUpdate_GoodsPets = false;
        }
        if (tryHide)
        {
            tryHide = false;
            Hide();
        }
        if (UpdateCountdown)
        {
            UpdateCountdown = false;
            UpdateVoiceTimeDown();
        }
        if (needUpdateVoice)
        {
            needUpdateVoice = false;
            UpdateVoice();
        }
    }
    //是否在更新发言超时
    public static bool UpdateCountdown = false;
    private void UpdateVoiceTimeDown()
    {
        // Remaining cooldown in seconds. Example: limit 10 and 3.4 s since the last send give t =
        // 6.6, shown as (int)7.6 = 7; at t <= 0 the ready text is shown. Within this class the
        // label updates only when UpdateCountdown is raised, not continuously.
        float t = OtherSetting.ChatTimeLimit - (Time.realtimeSinceStartup - lastTime);
        if (t > 0)
        {
            labVoiceTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(160197), (int)(t + 1));
        }
        else
        {
            labVoiceTime.text = UnitySingleton<DataManager>.Instance.GetString(160006);
        }
    }
    private void UpdateDisChannel()
    {
        // Does nothing while showWindow is false. FixedUpdate clears the request anyway, so a
        // later redraw needs needUpdateDisChannel raised again, as InitUI does.
        if (showWindow)
        {
            Init();
            int index = 0;
            tempDisNum = 0;
            // tempDisNum counts every entry this view will accept: the filtered types in the ALL
            // view, or the displayed type in a single-channel view.
            if (displayType == ECHATTYPE.CHAT_ALL)
            {
                for (int i = 0; i < displayTypes.Count; i++)
                {
                    tempDisNum += ChannelCount[displayTypes[i]];
                }
            }
            else
            {
                // In the world view, speaker entries are counted too, matching the loop below.
                tempDisNum = ChannelCount[displayType];
                if (displayType == ECHATTYPE.CHAT_WORLD)
                {
                    tempDisNum += ChannelCount[ECHATTYPE.CHAT_SPEAKER];
                }
            }

            for (int i = 0; i < ChatList.Count; i++)
            {
                ECHATTYPE tempType = ChatList[i].type;
                // Skips entries from other channels but lets speaker entries through to the next
                // check, which admits them only in the world and ALL views.
                if (tempType != displayType && displayType != ECHATTYPE.CHAT_ALL && tempType != ECHATTYPE.CHAT_SPEAKER)
                {
                    continue;
                }
                if (tempType == ECHATTYPE.CHAT_SPEAKER && displayType != ECHATTYPE.CHAT_WORLD && displayType != ECHATTYPE.CHAT_ALL)
                {
                    continue;
                }

                if (displayType == ECHATTYPE.CHAT_ALL)
                {
                    if (index > MaxShow)
                    {
                        break;
                    }
                    // In the ALL view, the displayTypes filter applies.
                    if (!displayTypes.Contains(tempType))
                    {
                        continue;
                    }
                }
                else if (index > MaxShow)
                {
                    break;
                }
                // Skips the oldest accepted entries until only MaxShow - 1 remain. Example: with
                // 100 matching entries, 41 are skipped (while tempDisNum counts down from 100 to
                // 60), then the last 59 are drawn.
                if (tempDisNum - MaxShow >= 0)
                {
                    tempDisNum--;
                    continue;
                }
                // 遍历复用
                UIChatItem tempItem = null;
                // Existing child rows are reused by position. A copy of the chatItem template is
                // instantiated only when the table has fewer children than needed.
                if (uiTab.transform.childCount > index)
                {
                    tempItem = uiTab.transform.GetChild(index).GetComponent<UIChatItem>();
                    tempItem.SetData(ChatList[i]);
                }
                // 创建新的item
                else
                {
                    tempItem = Instantiate(chatItem);
                    tempItem.SetData(ChatList[i], uiTab.transform);
                }
                index++;
            }
            // Rows beyond the drawn count are hidden, not destroyed, so the next redraw can reuse
            // them.
            for (int i = index; i < uiTab.transform.childCount; i++)
            {
                uiTab.transform.GetChild(i).GetComponent<UIChatItem>().Hide();
            }

            // Reposition runs before UpdatePos so the scroll view sees the new content size.
            uiTab.Reposition();

            UpdatePos();
        }
    }

    public static bool needUpdateVoice = false;
    private void UpdateVoice()
    {
        if (uiTab != null)
        {
            // Refreshes the play-state display of each row after voice playback changes.
            for (int i = 0; i < uiTab.transform.childCount; i++)
            {
                var voiceItem = uiTab.transform.GetChild(i).GetComponent<UIChatItem>();
                voiceItem.SetVoicePlayState();
            }
        }
    }
    #endregion
    #region 发送
    private void Send()
    {
        // Sub panels close only when SendChat accepted the message.
        if (SendChat(curType, uiInputChat))
        {
            SetSubObjectsShow(ChatSubPanel.NONE);
        }
    }
    private void SendSpeaker()
    {
        // A sent speaker message also closes the window.
        if (SendChat(ECHATTYPE.CHAT_SPEAKER, uiInputChat))
        {
            SetSubObjectsShow(ChatSubPanel.NONE);
            Hide();
        }
    }

    public static bool CanTalkChannel(ECHATTYPE channel)
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return false;
        }
        // The level or VIP gate comes first. Beyond it, world needs nothing, trade needs a trade
        // id, team a team leader, battle a scene type of 101 or more, and league an alliance id.
        // Any other channel returns false.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= OtherSetting.ChatLevelLimit || MyVip.VipRealLV >= OtherSetting.ChatVipLimit)
        {
            switch (channel)
            {
                case ECHATTYPE.CHAT_WORLD:
                    return true;
                case ECHATTYPE.CHAT_TRADE:
                    return UnitySingleton<TradeManager>.Instance.GetMainTradeID() != 0;
                case ECHATTYPE.CHAT_TEAM:
                    return UnitySingleton<TeamManager>.Instance.teamLeaderID != 0;
                case ECHATTYPE.CHAT_BATTLE:
                    return (int)SceneManager.CurServerSceneType >= 101;
                case ECHATTYPE.CHAT_LEAGUE:
                    return UnitySingleton<TradeManager>.Instance.AllianceID != 0;
            }
        }
        return false;
    }
    // 发送消息
    public static bool SendChat(ECHATTYPE type, UIInput input, string tName = "", bool isVoice = false, uint private_id = 0)
    {
        // Checks run in order, and each failing check shows a tip or log and returns false: level
        // for world or private, then the send cooldown (skipped for private and speaker), text
        // checks when not voice, trade, team and battle membership, and finally colour markup in
        // the text.
        if (type == ECHATTYPE.CHAT_WORLD)
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < OtherSetting.ChatLevelLimit && MyVip.VipRealLV < OtherSetting.ChatVipLimit)
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, string.Format(UnitySingleton<DataManager>.Instance.GetString(90104), OtherSetting.ChatLevelLimit));
                return false;
            }
        }
        // 私聊单独判断
        else if (type == ECHATTYPE.CHAT_PRIVATE)
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < OtherSetting.ChatLevelLimitPrivate && MyVip.VipRealLV < OtherSetting.ChatVipLimit)
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, string.Format(UnitySingleton<DataManager>.Instance.GetString(169009), OtherSetting.ChatLevelLimitPrivate));
                return false;
            }
        }
        // Example: with ChatTimeLimit 10, a last send at 100 s and the current time 105 s, 110 >
        // 105, so the send is refused.
        if (lastTime + OtherSetting.ChatTimeLimit > Time.realtimeSinceStartup && type != ECHATTYPE.CHAT_PRIVATE && type != ECHATTYPE.CHAT_SPEAKER)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(90100));
            return false;
        }
        if (input != null && !isVoice)
        {
            if (string.IsNullOrEmpty(input.value) && !isVoice)
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(90105));
                return false;
            }
            // Text starting with "//" is sent as a run-script message with the prefix removed. The
            // input is cleared and false is returned, so no chat message is sent.
            if (input.value.StartsWith("//"))
            {
                MSGC2S_RUNSCRIPT rscript = new MSGC2S_RUNSCRIPT();
                rscript.szContent = input.value.Substring(2) + "\0";
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(rscript));
                input.value = string.Empty;
                return false;
            }
            // Over-length text is refused with no tip, only an optional error log.
            if (input.value.Length > MaxInputCount)
            {
                if (LOG.LogError)
                {
                    Debug.LogError("聊天内容太长啦");
                }
                return false;
            }
        }
        // 交易公会
        if (type == ECHATTYPE.CHAT_TRADE && UnitySingleton<TradeManager>.Instance.GetMainTradeID() == 0)
        {
            // These membership failures also clear the typed text.
            if (input != null && !isVoice)
            {
                input.value = string.Empty;
            }
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(90101));
            return false;
        }
        // 队伍
        if (type == ECHATTYPE.CHAT_TEAM && UnitySingleton<TeamManager>.Instance.teamLeaderID == 0)
        {
            if (input != null && !isVoice)
            {
                input.value = string.Empty;
            }
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(90102));
            return false;
        }
        // 跨服不在副本中
        if (type == ECHATTYPE.CHAT_BATTLE && (int)SceneManager.CurServerSceneType < 101)
        {
            if (input != null && !isVoice)
            {
                input.value = string.Empty;
            }
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(90112));
            return false;
        }
        if (input != null && !isVoice)
        {
            if (Helper.CheckStrContainColorStr(input.value))
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(90117));
                return false;
            }
        }
        MSGC2S_NEWCHAT chat = new MSGC2S_NEWCHAT();
        chat.nType = (int)type;
        // Strings are sent with a trailing "\0" terminator.
        chat.nSenderType = 100;
        chat.nSenderID = UnitySingleton<PlayerManager>.Instance.MainPlayerID;
        chat.strSenderName = UnitySingleton<PlayerManager>.Instance.MainPlayer.DisName + "\0";

        // 私聊
        if (type == ECHATTYPE.CHAT_PRIVATE)
        {
            chat.strTargetNam = tName + "\0";
            chat.iTargetID = private_id;
        }

        if (type == ECHATTYPE.CHAT_LEAGUE)
        {
            chat.nMineID = UnitySingleton<TradeManager>.Instance.myTradeLWInfo.nID;
            chat.nUnionID = UnitySingleton<TradeManager>.Instance.myTradeLWInfo.nUnionID;
        }
        // 语音消息体
        if (isVoice)
        {
            // The voice path hands the prepared message to the voice SDK. It returns before the
            // cooldown stamp, the link handling and the input reset.
            VoiceManager.sdk.SetVoiceMSG(chat);
            return true;
        }
        // Setting lastTime also raises UpdateCountdown, which refreshes the countdown label.
        lastTime = Time.realtimeSinceStartup;
        // 设置超连接
        if (dataObj != null && dataName != string.Empty)
        {
            // If the link's display text is still in the input, it is replaced by a token holding
            // the item index, and the item's data is sent along. Example: dataName "[Sword]" with
            // dataIndex 1234 becomes "!Da1234ta!". If the player deleted that text, a plain
            // message is sent.
            if (input.value.Contains(dataName))
            {
                string tempData = input.value.Replace(dataName, string.Format("!Da{0}ta!", dataIndex));
                chat.SetData(tempData + "\0", dataType, dataObj.GetData());
            }
            else
            {
                chat.SetData(input.value + "\0", ChatDataType.Normal, null);
            }
        }
        else
        {
            chat.SetData(input.value + "\0", ChatDataType.Normal, null);
        }
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(chat));
        input.value = string.Empty;

        // The link is cleared after every sent text message, so it applies to that one message
        // only.
        ClearObjectData();
        return true;
    }

    public void SendVoice()
    {
        // Voice sends use the current say channel and skip the text checks in SendChat.
        if (SendChat(curType, uiInputChat, "", true))
        {
            SetSubObjectsShow(ChatSubPanel.NONE);
        }
    }
    #endregion
    #region 自动播放
    //自动播放 聊天内容
    public static List<ECHATTYPE> autoPlayChannel = new List<ECHATTYPE>(6);
    /// <summary>
    /// Used by IsAutoChannel: the first flag applies when Unity reports local-area network
    /// reachability (Wi-Fi or cable), the second otherwise. With the defaults, auto-play happens
    /// only on a local network.
    /// </summary>
    public static bool autoPlayOnlyWifi = true;
    public static bool autoPlayNoWifi = false;
    //是否自动播放该频道
    private static bool IsAutoChannel(ECHATTYPE type)
    {
        if (autoPlayChannel.Contains(type))
        {
            if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                return autoPlayOnlyWifi;
            }
            else
            {
                return autoPlayNoWifi;
            }
        }
        return false;
    }
    //添加或删除自动播放
    public static void DoAutoVoice(ECHATTYPE c, bool add=true)
    {
        // Adds or removes a channel without creating duplicates. InitSetting and the V_ setting
        // toggles call it.
        if (add)
        {
            if (!autoPlayChannel.Contains(c))
            {
                autoPlayChannel.Add(c);
            }
        }
        else
        {
            if (autoPlayChannel.Contains(c))
            {
                autoPlayChannel.Remove(c);
            }
        }
    }
    #endregion


    /// <summary>
    /// 设置频道说话显示按钮状态
    /// </summary>
    /// <param name="type"></param>
    public static string GetChannelString(ECHATTYPE type, int num = 1)
    {
        // num selects the text variant: 1, 2 or 4. Any other num, the private channel or an
        // unlisted type returns an empty string. Battle texts depend on
        // SceneManager.NowInCrossBattlefield.
        string s = string.Empty;
        switch (type)
        {
            case ECHATTYPE.CHAT_WORLD:
                if (num == 1)
                {
                    s = UnitySingleton<DataManager>.Instance.GetString(160018);
                }
                else if (num == 2)
                {
                    s = UnitySingleton<DataManager>.Instance.GetString(160001);
                }
                else if (num == 4)
                {
                    s = UnitySingleton<DataManager>.Instance.GetString(160009);
                }
                break;
            case ECHATTYPE.CHAT_SYSTEM:
                if (num == 1)
                {
                    s = UnitySingleton<DataManager>.Instance.GetString(160022);
                }
                else if (num == 2)
                {
                    s = UnitySingleton<DataManager>.Instance.GetString(160005);
                }
                else if (num == 4)
                {
                    s = UnitySingleton<DataManager>.Instance.GetString(160013);
                }
                break;
            case ECHATTYPE.CHAT_TEAM:
                if (num == 1)
                {
                    s = UnitySingleton<DataManager>.Instance.GetString(160020);
                }
                else if (num == 2)
                {
                    s = UnitySingleton<DataManager>.Instance.GetString(160003);
                }
                else if (num == 4)
                {
                    s = UnitySingleton<DataManager>.Instance.GetString(160011);
                }
                break;
            case ECHATTYPE.CHAT_TRADE:
                if (num == 1)
                {
                    s = UnitySingleton<DataManager>.Instance.GetString(160019);
                }
                else if (num == 2)
                {
                    s = UnitySingleton<DataManager>.Instance.GetString(160002);
                }
                else if (num == 4)
                {
                    s = UnitySingleton<DataManager>.Instance.GetString(160010);
                }
                break;
            case ECHATTYPE.CHAT_ZHAOMU:
                if (num == 1)
                {
                    s = UnitySingleton<DataManager>.Instance.GetString(160021);
                }
                else if (num == 2)
                {
                    s = UnitySingleton<DataManager>.Instance.GetString(160004);
                }
                else if (num == 4)
                {
                    s = UnitySingleton<DataManager>.Instance.GetString(160012);
                }
                break;
            case ECHATTYPE.CHAT_BATTLE:
                if (num == 1)
                {
                    if (SceneManager.NowInCrossBattlefield)
                    {
                        s = UnitySingleton<DataManager>.Instance.GetString(160039);
                    }
                    else
                    {
                        s = UnitySingleton<DataManager>.Instance.GetString(160038);
                    }
                }
                else if (num == 2)
                {
                    if (SceneManager.NowInCrossBattlefield)
                    {
                        s = UnitySingleton<DataManager>.Instance.GetString(160035);
                    }
                    else
                    {
                        s = UnitySingleton<DataManager>.Instance.GetString(160034);
                    }
                }
                else if (num == 4)
                {
                    if (SceneManager.NowInCrossBattlefield)
                    {
                        s = UnitySingleton<DataManager>.Instance.GetString(160037);
                    }
                    else
                    {
                        s = UnitySingleton<DataManager>.Instance.GetString(160036);
                    }
                }
                break;
            case ECHATTYPE.CHAT_PRIVATE:
                break;
            case ECHATTYPE.CHAT_LEAGUE:
                if (num == 1)
                {
                    s = UnitySingleton<DataManager>.Instance.GetString(169004);
                }
                else if (num == 2)
                {
                    s = UnitySingleton<DataManager>.Instance.GetString(169003);
                }
                else if (num == 4)
                {
                    s = UnitySingleton<DataManager>.Instance.GetString(169005);
                }
                break;
        }
        return s;
    }

    #region 提供UIChatMini访问借口
    /// <summary>
    /// 设置上下频道
    /// </summary>
    public static void SetChannel(ECHATTYPE disChannel, ECHATTYPE sayChannel, bool needUpdateDis = false)
    {
        // Static entry point for UIChatMini. It stores both channels and defers the widget work to
        // the next Show through updateShow and, when needUpdateDis is true, updateDisToggle.
        displayType = disChannel;
        curType = sayChannel;
        updateShow = true;
        updateDisToggle = needUpdateDis;
        UIChatVoice.SetUpdate();
    }
    #endregion

    #region 获取当前语言的简称
    public static string GetCurrLanguageAbbreviation()
    {
        // Maps the localization setting to a two-letter language code. Null or unknown values fall
        // back to "en".
        string language = AppLocalization.Localization;
        if (language != null)
        {
            switch (language)
            {
                case "2":
                    return "vi";
                case "4":
                    return "es";
                case "5":
                    return "tr";
                case "6":
                    return "ko";
                case "7":
                    return "de";
                case "8":
                    return "ru";
                case "9":
                    return "pt";
                case "10":
                    return "ja";
                case "11":
                    return "th";
            }
        }
        return "en";
    }


    /// <summary>
    /// Set by OnChat while the window is closed, and cleared by Show.
    /// </summary>
    public static bool haveNewTradeChat = false;
    public static bool haveNewTeamChat = false;
    #endregion
}
