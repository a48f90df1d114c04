/*
 * Drives the bottom bar of the main screen. The bar has a chat area whose small status buttons sit
 * in a grid, a role-function panel that slides in and out, an experience bar, and red notification
 * dots. Init looks up the child objects once and registers both button lists. After that, the
 * SetBtnPos/SortBtn and SetRBtnPos/SortRBtn pairs keep each list's order and place active buttons
 * before inactive ones. Other code raises the public static flags, and Update applies each flag
 * once and clears it. Clicks arrive by button name through _OnClick, which opens the matching
 * window.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIBottom_new : UIWindow
{
    /// <summary>
    /// True while the role-function panel is shown or moving in. RBtnListMove, ShowRoleBtn and
    /// ShowServerTypeUI write it, and Update and RBtnListMoveEnd read it to decide which way to
    /// switch.
    /// </summary>
    public static bool bShowRBtnlist = false;
    /// <summary>
    /// One-shot request that Update consumes and resets to 0. A value of 1 shows the chat area, any
    /// other positive value hides it, and 0 or a negative value does nothing.
    /// </summary>
    public static int ShowChatBtn = 0;
    /// <summary>
    /// When set, the next Update toggles the role panel and then clears this flag.
    /// </summary>
    public static bool bRefreshRoleBtn = false;

    /// <summary>
    /// The live-broadcast button shows only while this is 1 and function 33 is enabled; see
    /// SetZhiBoBtn.
    /// </summary>
    public static int ZhiBoState = 0;
    public static bool RefreshZhiBoBtn = false;

    /// <summary>
    /// Set by other code to make the next Update recount pending friend requests on the social
    /// button.
    /// </summary>
    public static bool UpdateSocialBtn = false;
    public static bool NewChatRedTip = false;
    /// <summary>
    /// Raised by UpDatePrivateBtn; Update then reveals the private-chat button.
    /// </summary>
    private static bool UpdatePrivateChatBtn = false;
    /// <summary>
    /// The last private sender and their level and junxianid, stored by UpDatePrivateBtn. They are
    /// passed to the chat window when BtnPrivateChat is clicked. Until a message arrives they are
    /// an empty name and zeros.
    /// </summary>
    private static string PrivateSendName = string.Empty;
    private static uint PrivateSendID = 0;
    private static uint level = 0;
    private static uint junxianid = 0;
    /// <summary>
    /// Remembers whether the social button was last shown by UpdateSocial, so SortBtn only reruns
    /// when visibility actually changes. It is static, so the value is shared by every instance.
    /// </summary>
    private static bool pirvateChatIsShow = false;
    /// <summary>
    /// Chat-area buttons in layout order. SortBtn places them on a grid of rowMax columns.
    /// </summary>
    List<GameObject> BtnList = new List<GameObject>();
    /// <summary>
    /// Role-panel buttons in layout order. SortRBtn places them on a grid of MaxNum columns.
    /// </summary>
    List<GameObject> rBtnList = new List<GameObject>();
    /// <summary>
    /// Buttons per row in the role panel. It is also the divisor that decides how far the panel
    /// tween travels.
    /// </summary>
    private int MaxNum = 11;
    /// <summary>
    /// GetBtnPosition uses this as the number of chat-area buttons per row.
    /// </summary>
    private int rowMax = 5;        // 行数最大

    private bool bInit = false;

    private GameObject uiChat;
    private UISpeaker uiSpeaker;

    GameObject roleList;

    TweenPosition role_tp;
    /// <summary>
    /// Any value above 0 makes the "btnChat" click open chat on the trade channel.
    /// </summary>
    public static int msgState;   //留着框里没说的数量
    GameObject RedAchieve;
    GameObject RedHead;
    GameObject RedForging;
    GameObject RedPet;
    GameObject RedMoling;
    GameObject RedPack;
    GameObject RedFreind;
    GameObject RedTotem;
    GameObject RedTrade;
    GameObject RedShenYi;
    GameObject RedShenShou;
    GameObject RedSystem;
    GameObject RedTuJian;
    GameObject RedSkill;
    GameObject RedDevilSealed;

    private UIChatVoice uiChatVoice;

    /// <summary>
    /// Returns the child transform named LeftQueEffectFrom, or null when the bar has no such child.
    /// </summary>
    public Transform GetLeftQueEffectFrom()
    {
        return transform.Find("LeftQueEffectFrom");
    }


    /// <summary>
    /// Runs only once, guarded by bInit. Every path looked up here must exist in the prefab: a
    /// missing child makes Find return null, and the following .gameObject or GetComponent call
    /// then throws. The lookups must finish before any other method touches these fields.
    /// </summary>
    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        uiChat = transform.Find("UIChat").gameObject;
        uiChatVoice = uiChat.transform.Find("BtnVoice").GetComponent<UIChatVoice>();
        uiChatVoice.SetVoice(VoiceButtonType.Kuaijie);
        // Makes the first Update call uiChatVoice.Show.
        bUpdateVoiceShow = true;
        uiSpeaker = transform.Find("UISpeaker").GetComponent<UISpeaker>();

        //两侧的按钮bottom_s1
        roleList = transform.Find("RoleBtnList").gameObject;

        RedAchieve = transform.Find("RoleBtnList/Btn_Achieve/Icon_red").gameObject;
        RedHead = transform.Find("RoleBtnList/Btn_HeadShow/Icon_red").gameObject;
        RedForging = transform.Find("RoleBtnList/Btn_Forging/Icon_red").gameObject;
        RedPet = transform.Find("RoleBtnList/Btn_Pet/Icon_red").gameObject;
        RedMoling = transform.Find("RoleBtnList/Btn_MolSystem/Icon_red").gameObject;
        RedPack = transform.Find("RoleBtnList/Btn_Package/Icon_red").gameObject;
        RedTotem = transform.Find("RoleBtnList/Btn_Totem/Icon_red").gameObject;
        RedTuJian = transform.Find("RoleBtnList/Btn_TuJian/Icon_red").gameObject;
        RedSkill = transform.Find("RoleBtnList/Btn_Skill/Icon_red").gameObject;
        RedTrade = transform.Find("RoleBtnList/Btn_Trade/Icon_red").gameObject;
        RedShenShou = transform.Find("RoleBtnList/Btn_SSsystem/Icon_red").gameObject;
        RedShenYi = transform.Find("RoleBtnList/Btn_WingSystem/Icon_red").gameObject;

        labBottomTip = transform.Find("Lab_BottomTip").GetComponent<UILabel>();
        role_tp = transform.Find("RoleBtnList").GetComponent<TweenPosition>();
        //chat
        exp = transform.Find("Slider_Exp").GetComponent<UISlider>();
        ps = transform.Find("Slider_Exp/effect").GetComponent<ParticleSystem>();
        btnList = uiChat.transform.Find("BtnList").gameObject;
        btnPK = uiChat.transform.Find("BtnList/PKBuff").gameObject;
        objChat = uiChat.transform.Find("Chat").gameObject;
        RedFreind = uiChat.transform.Find("BtnList/Btn_Social/Icon_red").gameObject;
        btnCarriage = uiChat.transform.Find("BtnList/BtnCarriage").gameObject;
        btnBless = uiChat.transform.Find("BtnList/BtnBless").gameObject;

        btnTradeWarInfo = uiChat.transform.Find("BtnList/BtnTradeWar").gameObject;

        //按钮排序问题
        btnTradeOccupied = uiChat.transform.Find("BtnList/BtnTradeOccupied").gameObject;
        btnMagic = uiChat.transform.Find("BtnList/BtnMagic").gameObject;
        objOutBuilding = uiChat.transform.Find("Btn_OutBuilding").gameObject;
        btnOffline = uiChat.transform.Find("BtnList/BtnOffline").gameObject;

        btnSocial = uiChat.transform.Find("BtnList/BtnChat").gameObject;
        btnMathing = uiChat.transform.Find("BtnList/Btn_Battle").gameObject;
        labChatCount = btnSocial.transform.Find("lab").GetComponent<UILabel>();

        btnPrivateChat = uiChat.transform.Find("BtnList/BtnPrivateChat").gameObject;
        btnZhiBo = uiChat.transform.Find("Btn_ZhiBo").gameObject;
        labPrivateChatCount = btnPrivateChat.transform.Find("lab").GetComponent<UILabel>();
        btnTeamAp = uiChat.transform.Find("BtnList/BtnTeam").gameObject;
        btnHongBao = uiChat.transform.Find("BtnList/BtnHongBao").gameObject;

        GameObject btnsocial = uiChat.transform.Find("BtnList/Btn_Social").gameObject;
        // The social button's visibility depends on function 7 being unlocked.
        btnsocial.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse(7, false));

        gridChat = uiChat.transform.Find("BtnChats").GetComponent<UIGrid>();
        btnChatTarde = gridChat.transform.Find("Btn_ChatTrade").gameObject;
        btnChatTeam = gridChat.transform.Find("Btn_ChatTeam").gameObject;

        objChatTradeRed = btnChatTarde.transform.Find("Icon_red").gameObject;
        objChatTeamRed = btnChatTeam.transform.Find("Icon_red").gameObject;
        RedSystem = transform.Find("RoleBtnList/Btn_System/Icon_red").gameObject;
        RedDevilSealed = transform.Find("RoleBtnList/Btn_DevilSealed/Icon_red").gameObject;

        // Registers the chat-area buttons in this order, all hidden at first. pos starts at 1, but
        // each call still appends, because pos is always greater than the current count (1 > 0, 2
        // > 1, and so on). The final order is therefore exactly the order of these calls.
        int pos = 1;
        SetBtnPos(btnPrivateChat, false, pos++);
        SetBtnPos(btnSocial, false, pos++);
        SetBtnPos(btnTeamAp, false, pos++);
        SetBtnPos(btnPK, false, pos++);
        SetBtnPos(btnOffline, false, pos++);
        SetBtnPos(btnCarriage, false, pos++);
        SetBtnPos(btnTradeWarInfo, false, pos++);
        SetBtnPos(btnBless, false, pos++);
        SetBtnPos(btnTradeOccupied, false, pos++);
        SetBtnPos(btnMathing, false, pos++);

        SetBtnPos(btnHongBao, false, pos++);
        // The role panel is laid out now, so its buttons have positions before the first tween.
        SetAllBtnPos();
    }

    /// <summary>
    /// Init does nothing after its first run, so calling InitUI again only refreshes the experience
    /// bar and the PK buff.
    /// </summary>
    public override void InitUI()
    {
        Init();
        UpdateExp();
        UpdatePKBuff();
        base.InitUI();
    }

    public override void Show()
    {
        InitUI();
        base.Show();
        // Asks the next Update to refresh the red-packet button and the trade dot.
        _up_hongbao = true;
    }

    /// <summary>
    /// A string id of 0 clears the tip; any other id is looked up through DataManager.GetString.
    /// </summary>
    public void ShowBottomTip(int strID)
    {
        if (strID == 0)
        {
            labBottomTip.text = string.Empty;
        }
        else
        {
            labBottomTip.text = UnitySingleton<DataManager>.Instance.GetString(strID);
        }
    }

    /// <summary>
    /// Rebuilds the role panel. Each button is shown or hidden by its function-unlock check, with a
    /// few always on. The list order is only set on the first call, because SetRBtnPos ignores
    /// names it already holds. Later calls such as the one from ShowServerTypeUI just re-apply
    /// visibility and re-sort.
    /// </summary>
    void SetAllBtnPos()
    {
        int pos = 0;
        SetRBtnPos(transform.Find("RoleBtnList/Btn_HeadShow").gameObject, true, pos++);
        SetRBtnPos(transform.Find("RoleBtnList/Btn_Package").gameObject, true, pos++);
        SetRBtnPos(transform.Find("RoleBtnList/Btn_Skill").gameObject, UnitySingleton<DataManager>.Instance.FunctionCanUse(12, false), pos++);
        SetRBtnPos(transform.Find("RoleBtnList/Btn_HeCheng").gameObject, true, pos++);
        SetRBtnPos(transform.Find("RoleBtnList/Btn_ZhuZao").gameObject, UnitySingleton<DataManager>.Instance.FunctionCanUse(1023, false), pos++);
        SetRBtnPos(transform.Find("RoleBtnList/Btn_Pet").gameObject, UnitySingleton<DataManager>.Instance.FunctionCanUse(9, false), pos++);
        SetRBtnPos(transform.Find("RoleBtnList/Btn_Forging").gameObject, UnitySingleton<DataManager>.Instance.FunctionCanUse(10, false), pos++);
        SetRBtnPos(transform.Find("RoleBtnList/Btn_Achieve").gameObject, true, pos++);
        SetRBtnPos(transform.Find("RoleBtnList/Btn_WingSystem").gameObject, UnitySingleton<DataManager>.Instance.FunctionCanUse(64, false), pos++);
        SetRBtnPos(transform.Find("RoleBtnList/Btn_Trade").gameObject, UnitySingleton<DataManager>.Instance.FunctionCanUse(13, false), pos++);
        SetRBtnPos(transform.Find("RoleBtnList/Btn_Totem").gameObject, UnitySingleton<DataManager>.Instance.FunctionCanUse(41, false), pos++);
        SetRBtnPos(transform.Find("RoleBtnList/Btn_MolSystem").gameObject, UnitySingleton<DataManager>.Instance.FunctionCanUse(81, false), pos++);
        SetRBtnPos(transform.Find("RoleBtnList/Btn_SSsystem").gameObject, UnitySingleton<DataManager>.Instance.FunctionCanUse(83, false), pos++);
        SetRBtnPos(transform.Find("RoleBtnList/Btn_DevilSealed").gameObject, UnitySingleton<DataManager>.Instance.FunctionCanUse(106, false), pos++);
        SetRBtnPos(transform.Find("RoleBtnList/Btn_TuJian").gameObject, UnitySingleton<DataManager>.Instance.FunctionCanUse(111, false), pos++);
        SetRBtnPos(transform.Find("RoleBtnList/Btn_System").gameObject, true, pos++);

        SortRBtn();
    }

    /// <summary>
    /// Copies the red-dot flags that other windows keep as statics onto the icons. UpdateHongBao
    /// may later overwrite the trade dot, combining it with the red-packet flag.
    /// </summary>
    public void UpdateRedTip()
    {
        RedAchieve.SetActive(UIAchievement.RetTip);
        RedHead.SetActive(UIManager.RedTip_RoleMain);
        RedForging.SetActive(UIEquipment.RedTip);
        RedPet.SetActive(UIGenie.HaveRedTip);
        RedTotem.SetActive(UITotem.TotemRed);
        RedFreind.SetActive(NewChatRedTip);   //社交的红点
        RedMoling.SetActive(UIMol.HaveRedTip);
        RedPack.SetActive(UIRolePackage.HaveRedTip);
        RedTrade.SetActive(TradeManager.RedTip);
        RedShenYi.SetActive(UIWingSystem.HaveRedTip);
        RedShenShou.SetActive(UIShenShou.HaveRedTip);
        RedDevilSealed.SetActive(UIDevilSealed.HaveRedTip);
        RedSystem.SetActive(UISysSetting.HaveRedTip);
        RedTuJian.SetActive(UITuJian.HaveRedTip);
        RedSkill.SetActive(UISkill.HaveRedTip);

    }

    /// <summary>
    /// Sets visibility, then registers obj at pos unless a button with the same name is already
    /// listed. For a duplicate only the visibility changes. If pos exceeds the count the button is
    /// appended; otherwise it is inserted at pos, which appends when pos equals the count. A
    /// negative pos makes List.Insert throw.
    /// </summary>
    public void SetRBtnPos(GameObject obj, bool bshow, int pos)
    {
        obj.gameObject.SetActive(bshow);

        for (int i = 0; i < rBtnList.Count; ++i)
        {
            if (rBtnList[i].name.Equals(obj.name))
            {
                return;
            }
        }

        if (pos > rBtnList.Count)
        {
            rBtnList.Add(obj);
        }
        else
        {
            rBtnList.Insert(pos, obj);
        }
    }
    /// <summary>
    /// Two passes: every active button gets consecutive grid slots first, then the inactive ones
    /// fill the slots after them, so visible buttons never leave gaps. The panel's y is set from
    /// integer division: 16 buttons / 11 = 1 row step, which is 90.
    /// </summary>
    public void SortRBtn()
    {
        int posNum = 0;
        role_tp.transform.localPosition = new Vector3(0, rBtnList.Count / MaxNum * 90, 0);
        for (int i = 0; i < rBtnList.Count; ++i)
        {
            if (rBtnList[i].activeSelf)
            {
                rBtnList[i].transform.localPosition = GetRBtnPosition(posNum);
                ++posNum;
            }
        }
        for (int i = 0; i < rBtnList.Count; ++i)
        {
            if (!rBtnList[i].activeSelf)
            {
                rBtnList[i].transform.localPosition = GetRBtnPosition(posNum);
                ++posNum;
            }
        }
    }
    /// <summary>
    /// Grid slot to local position with 11 columns. For example, slot 12 gives idx 1 and row 1,
    /// which is (-333 + 90, -20 + 90) = (-243, 70).
    /// </summary>
    Vector3 GetRBtnPosition(int pos)
    {
        int idx = pos % MaxNum;
        int row = pos / MaxNum;
        return new Vector3(-333 + idx * 90, -20 + row * 90, 0);
    }
    /// <summary>
    /// Opens the window that fits the current match type and state. Combinations not covered open
    /// nothing. In every case the match button is then hidden and the chat buttons re-sorted.
    /// </summary>
    public void ShowBattle()
    {
        if (UnitySingleton<DataManager>.Instance.matchType == GameMatchType.MatchType_Battle)
        {
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIBattleMatch);
        }
        else if (UnitySingleton<DataManager>.Instance.matchType == GameMatchType.MatchType_Duplication)
        {
            if (UnitySingleton<DataManager>.Instance.matchState == MatchState.MatchState_Matching)
            {
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRoomMatch);
            }
            else if (UnitySingleton<DataManager>.Instance.matchState == MatchState.MatchState_Success)
            {
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIMatchTeam);
            }
        }
        else if (UnitySingleton<DataManager>.Instance.matchType == GameMatchType.MatchType_ArenaPVP)
        {
            if (UnitySingleton<DataManager>.Instance.matchState == MatchState.MatchState_Matching)
            {
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIArenaPVPMatch);
            }
            else if (UnitySingleton<DataManager>.Instance.matchState == MatchState.MatchState_Success)
            {
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIArenaPVPMatchInfo);
            }
        }
        btnMathing.SetActive(false);
        SortBtn();
    }

    /// <summary>
    /// Tweens the role panel over 0.3 s between an upper y of Count/MaxNum*90 and a lower y 40
    /// below its negation. With 16 buttons that is 90 and -130. ResetToBeginning runs after from/to
    /// are set, so the tween starts from the new from value. When showing, the flag is raised
    /// before the move; when hiding, it is cleared and the rotate state refreshed.
    /// </summary>
    void RBtnListMove(bool bshow)
    {
        if (bshow)
        {
            bShowRBtnlist = true;
            role_tp.from = new Vector3(0f, -40 - rBtnList.Count / MaxNum * 90, 0f);
            role_tp.to = new Vector3(0f, rBtnList.Count / MaxNum * 90, 0f);
            role_tp.ResetToBeginning();
            role_tp.duration = 0.3f;
            role_tp.enabled = true;
        }
        else
        {
            role_tp.from = new Vector3(0f, rBtnList.Count / MaxNum * 90, 0f);
            role_tp.to = new Vector3(0, -40 - rBtnList.Count / MaxNum * 90, 0);
            role_tp.ResetToBeginning();
            role_tp.duration = 0.3f;
            role_tp.enabled = true;
            bShowRBtnlist = false;
            UnitySingleton<UIManager>.Instance.UpdateRoleBtnRotate();
        }
    }

    /// <summary>
    /// Shows the chat area and the bottom-right UI only when the role panel is not shown, the
    /// opposite of bShowRBtnlist.
    /// </summary>
    public void RBtnListMoveEnd()
    {
        uiChat.SetActive(!bShowRBtnlist);
        UnitySingleton<UIManager>.Instance.ShowBottomRight(!bShowRBtnlist);
    }

    /// <summary>
    /// Switches between the role panel and the chat area at once, with no tween.
    /// </summary>
    public void ShowRoleBtn(bool bshow)
    {
        bShowRBtnlist = bshow;
        roleList.SetActive(bshow);
        uiChat.SetActive(!bshow);
    }
    public void UpdateRage(int num)
    {
    }
    //活动玩法...
    public void ShowSpeaker(bool bshow)
    {
        if (bshow)
        {
            uiSpeaker.ShowSpeaker();
        }
        else
        {
            uiSpeaker.gameObject.SetActive(false);
        }
        SortBtn();
    }
    //经验增加效果
    public void UpdateExpEffect()
    {
        // ps may be null, so the effect only plays when the particle system exists.
        if (ps != null)
        {
            ps.Play();
        }
    }
    /// <summary>
    /// Fills the bar with curExp / nextExp. Above 1 it is clamped to 1, and below 0.01 it shows as
    /// 0. For example, 50 / 10000 = 0.005 gives an empty bar, while 12000 / 10000 gives a full one.
    /// With no main player the bar keeps its previous value.
    /// </summary>
    public void UpdateExp()
    {
        float value = 0;

        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return;
        }
        ulong nextExp = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetNextLvNeedExp();
        ulong curExp = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetCurExp();

        // A zero requirement shows an empty bar instead of dividing by zero.
        if (nextExp == 0)
        {
            value = 0;
            exp.value = value;
            return;
        }
        value = (1.0f) * curExp / nextExp;
        if (value > 1)
        {
            value = 1;
        }
        if (value < 0.01f)
        {
            value = 0;
        }
        exp.value = value;
    }

    //skill
    public void SetBtnPos(GameObject obj, bool bshow, int pos)
    {
        obj.gameObject.SetActive(bshow);

        for (int i = 0; i < BtnList.Count; ++i)
        {
            if (BtnList[i].name.Equals(obj.name))
            {
                return;
            }
        }

        if (pos > BtnList.Count)
        {
            BtnList.Add(obj);
        }
        else
        {
            BtnList.Insert(pos, obj);
        }
    }

    /// <summary>
    /// Same two-pass layout as SortRBtn: active buttons take the first slots and inactive ones
    /// follow. Call it after any visibility change in BtnList, which is why most Update*Btn methods
    /// end with it.
    /// </summary>
    public void SortBtn()
    {
        int posNum = 0;
        for (int i = 0; i < BtnList.Count; ++i)
        {
            if (BtnList[i].activeSelf)
            {
                BtnList[i].transform.localPosition = GetBtnPosition(posNum);
                ++posNum;
            }
        }
        for (int i = 0; i < BtnList.Count; ++i)
        {
            if (!BtnList[i].activeSelf)
            {
                BtnList[i].transform.localPosition = GetBtnPosition(posNum);
                ++posNum;
            }
        }
    }
    /// <summary>
    /// Grid slot to local position with 5 columns at 100 by 80 spacing. While the speaker is
    /// active, every row is offset by 60 on y. For example, slot 7 gives idx 2 and row 1, so (0,
    /// 80), or (0, 140) with the speaker shown.
    /// </summary>
    Vector3 GetBtnPosition(int pos)
    {
        int idx = pos % rowMax;
        int row = pos / rowMax;
        int factor = uiSpeaker.gameObject.activeSelf ? 60 : 0;        // bShowSpeak = true时，向下挤一行的缝隙
        return new Vector3(-200 + idx * 100, factor + 80 * row, 0);
    }
    /// <summary>
    /// Routes clicks by button name. A string switch is case-sensitive, so "btnChat" and "BtnChat"
    /// are separate cases: the first opens chat and the second opens the social request window.
    /// </summary>
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "BtnTeam":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITeamTip);
                break;
            case "btnChat":
                if (msgState > 0)                                                                  //打开聊天界面
                {
                    UIChat.SetChannel(ECHATTYPE.CHAT_TRADE, ECHATTYPE.CHAT_TRADE, true);
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIChat);
                }
                else
                {
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIChat);
                }
                break;
            case "BtnTradeWar":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITradeWarInfo);
                break;
            case "BtnBless":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIBless);
                break;
            case "Btn_Forging":
                UnitySingleton<UIManager>.Instance.ShowEquipmentUI(EquipUIType.Upgrade);
                break;
            case "Btn_Pet":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIGenie);
                break;
            case "Btn_Social":
                SetPrivateChatRed();
                UISocialMail.Open(0,1, null);
                break;

            case "Btn_Achieve":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIAchievement);
                break;

            case "Btn_System":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UISystemSetting);
                break;
            case "Btn_Trade":
                // In a cross-server battlefield, and on the three listed scene types, trade is
                // refused with a tip. The return skips opening the window.
                if (SceneManager.NowInCrossBattlefield)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(170039));
                    return;
                }
                if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND
                    || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_LEAGUE_WAR)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532272));
                    return;
                }

                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITrade);
                break;
            case "Btn_Package":
                // The package window's static selection is set before Open.
                UIRolePackage.wantShowUI = 1;
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRolePackage);
                break;
            case "Btn_Totem":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITotem);
                break;
            case "Btn_MolSystem":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIMoling);
                break;
            case "Btn_SSsystem":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIshenshou);
                break;
            case "BtnCarriage":
                QuestManager.FindCarriageMsg();
                break;
            case "Btn_HeadShow":
                // Registers OnUIOpen for id 16 before the role window is opened.
                UnitySingleton<UIManager>.Instance.AddOpenEvent(16, OnUIOpen);
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRoleMain);
                break;
            case "Btn_WingSystem":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIWIngSystem);
                break;
            case "BtnTradeOccupied":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITradeOccupiedTip);
                break;
            case "BtnOffline":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIOfflineExp);
                break; 
            case "Btn_Skill":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UISkill);
                break;
            case "BtnChat":
                // Blocked in a cross-server battlefield, with the same tip as trade.
                if (SceneManager.NowInCrossBattlefield)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(170039));
                    return;
                }
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UISocialAsk);
                break;
            case "Btn_ChatTrade":
                UIChat.SetChannel(ECHATTYPE.CHAT_TRADE, ECHATTYPE.CHAT_TRADE, true);
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIChat);
                break;
            case "Btn_ChatTeam":
                UIChat.SetChannel(ECHATTYPE.CHAT_TEAM, ECHATTYPE.CHAT_TEAM, true);
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIChat);
                break;
            case "Btn_HeCheng"://合成                                   
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIHeCheng);
                break;
            case "Btn_ZhuZao"://铸造                                 
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIEquFoundry);
                break;
            case "BtnPrivateChat":
                SetPrivateChatRed();
                // Builds the chat target from the sender last stored by UpDatePrivateBtn. Before
                // the first message that is an empty name and zero ids.
                UIChatRoleInfo infoPrivateChat = new UIChatRoleInfo(PrivateSendName, PrivateSendID, level, junxianid, 0);
                UISocialMail.Open(0, 0, infoPrivateChat);
                break;
            case "BtnHongBao":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIHongBao);
                break;
            case "Btn_DevilSealed":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIDevilSealed);
                break;
            case "Btn_TuJian":
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITuJian);
                break;
        }
    }

    /// <summary>
    /// Clears the social red dot, refreshes every red icon, and hides the private-chat button. Both
    /// social clicks use it.
    /// </summary>
    private void SetPrivateChatRed()
    {
        NewChatRedTip = false;
        UpdateRedTip();
        btnPrivateChat.SetActive(false);
    }
    private void OnUIOpen(int uID)
    {
    }
    /// <summary>
    /// Sends a dismount request for the main building. The seat is only filled when a main building
    /// object exists; otherwise the packet keeps its default seatID.
    /// </summary>
    public void SendOutBuilding()
    {                                                                                   //下建筑协议
        MSGC2S_DISMOUNTBUILDING packet = new MSGC2S_DISMOUNTBUILDING();
        packet.buildingID = UnitySingleton<BuildingManager>.Instance.MainBuildingID;

        if (UnitySingleton<BuildingManager>.Instance.MainBuilding != null)
        {
            packet.seatID = (int)UnitySingleton<BuildingManager>.Instance.MainBuilding.MainSeatPos;
        }
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(packet));
    }

    /// <summary>
    /// Resets the bar for the current scene. Both panels return to the chat view, each status
    /// button is recomputed, and then a scene-specific override applies: arena, crystal and tank
    /// scenes hide the chat button list, and trade-war scenes show the trade-war info button. It
    /// ends with SetAllBtnPos so the role panel follows current unlocks.
    /// </summary>
    public void ShowServerTypeUI()
    {
        bRefreshRoleBtn = false;
        uiChat.SetActive(true);
        UnitySingleton<UIManager>.Instance.ShowBottomRight(true);
        roleList.SetActive(false);
        bShowRBtnlist = false;

        btnList.SetActive(true);
        _ShowJYDD(false);
        ShowButtomSkill();       // 通知显示技能

        btnTradeWarInfo.SetActive(false);
        btnCarriage.SetActive(false);

        // The trade quick-chat button appears only with a non-zero family id, and the team one
        // only with team members. repositionNow makes the grid re-lay them out.
        btnChatTarde.SetActive(UnitySingleton<TradeManager>.Instance.myTradeInfo.familyid != 0);
        btnChatTeam.SetActive(UnitySingleton<TeamManager>.Instance.teamMember.Count > 0);
        gridChat.repositionNow = true;

        uiSpeaker.gameObject.SetActive(UIManager.bShowSpeaker);
        UpdateTeamApplyBtn();
        UpdateShowofflineBtn();
        UpdateShowRideBtn();
        SetZhiBoBtn();
        // 显示还是隐藏建筑下建筑按钮?
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
        {
            objOutBuilding.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.RState == RoleState.STATE_RIDEBUILDING);
        }
        SetTradeOccpuiedAct();
        switch (SceneManager.CurServerSceneType)
        {
            case ServerSceneType.REGIONAI_TYPE_NEWARENA:
            case ServerSceneType.REGIONAI_TYPE_MSERVERARENA:
                btnList.SetActive(false);
                _ShowJYDD(false);
                break;
            case ServerSceneType.REGIONAI_TYPE_CRYSTALMARK:
            case ServerSceneType.REGIONAI_TYPE_TANKBATTLE:
                btnList.SetActive(false);
                _ShowJYDD(false);
                break;
            case ServerSceneType.REGIONAI_TYPE_UNCHARTED:// 玩法空间
                SortBtn();
                break;
            case ServerSceneType.ROOM_USAGE_TRADEWAR:
                btnTradeWarInfo.SetActive(true);
                break;
        }

        SetAllBtnPos();
    }
    /// <summary>
    /// Re-applies the dismount button for the player's current riding state.
    /// </summary>
    public void UpdateBuildingButton()
    {
        objOutBuilding.SetActive(UnitySingleton<PlayerManager>.Instance.MainPlayer.RState == RoleState.STATE_RIDEBUILDING);
        UpdateShowRideBtn();
    }

    public void UpdateShowRideBtn()
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return;
        }
    }
    /// <summary>
    /// Shown whenever UIOfflineExp reports a non-zero value.
    /// </summary>
    public void UpdateShowofflineBtn()
    {
        if (UIOfflineExp.MsgForOfflineExp == 0)
        {
            btnOffline.SetActive(false);
        }
        else
        {
            btnOffline.SetActive(true);
        }
        SortBtn();
    }

    //确认参战按钮
    public void UpdateTeamApplyBtn()
    {
        if (UnitySingleton<TeamManager>.Instance.teamInvite.Count > 0)
        {
            btnTeamAp.SetActive(true);
        }
        else
        {
            btnTeamAp.SetActive(false);
        }
        SortBtn();
    }

    /// <summary>
    /// Visible during any match state other than Free.
    /// </summary>
    public void SetMathingShow()
    {
        btnMathing.SetActive(UnitySingleton<DataManager>.Instance.matchState != MatchState.MatchState_Free);
        SortBtn();
    }

    /// <summary>
    /// 
    /// 小技能的ui显示
    /// </summary>
    public void ShowButtomSkill()
    {
        ShowCarriage();
    }

    public void UpdateCarriage(bool bshow)
    {
        btnCarriage.SetActive(bshow);
        SortBtn();
    }

    /// <summary>
    /// Looks up the occupation activity for the current map. An id of 0 means the map has none.
    /// </summary>
    private void SetTradeOccpuiedAct()
    {
        curMapOccActID = UnitySingleton<DataManager>.Instance.GetTradeOccupiedActiveIDInfoByID((int)SceneManager.CurMapID);
        UpdateTradeOccupied();
    }

    /// <summary>
    /// 
    /// 贸易战btn的显示或者隐藏
    /// </summary>
    public void UpdateTradeOccupied()
    {
        if (curMapOccActID == 0)
        {
            btnTradeOccupied.SetActive(false);
            SortBtn();
            return;
        }
        int state = UnitySingleton<ActiveManager>.Instance.GetActiveState(curMapOccActID);
        btnTradeOccupied.SetActive(state == 4);
        SortBtn();
    }

    public void ShowCarriage()
    {
    }

    private GameObject btnList;//常规
    private GameObject btnHongBao;
    private GameObject btnPK;
    private GameObject btnTradeOccupied;//绝影胆地图
    private GameObject btnCarriage;
    private GameObject btnMagic;
    private GameObject btnBless;
    private GameObject objOutBuilding;//非绝影胆地图

    private GameObject objChat;
    private GameObject btnZhiBo;
    private GameObject btnOffline;

    private ParticleSystem ps;
    private UISlider exp;
    private UILabel labBottomTip;
    GameObject objExpDD;

    private GameObject btnSocial;//好友
    private GameObject btnPrivateChat;//聊天框
    UILabel labPrivateChatCount;//聊天框上的数字
    private GameObject btnTradeWarInfo;
    private GameObject btnMathing;         //战斗匹配按钮
    private GameObject btnTeamAp;          //申请加入队伍按钮
    UILabel labChatCount;                 //好友上的数字

    private int curMapOccActID = 0;

    bool ShowJYDD = false;                // 显示(绝影胆)技能条
    UIGrid gridChat;
    GameObject btnChatTarde;              //sorted by uiChat
    GameObject btnChatTeam;

    GameObject objChatTradeRed;
    GameObject objChatTeamRed;

    /// <summary>
    /// Static request flag: Show sets it, and Update runs UpdateHongBao and clears it.
    /// </summary>
    public static bool _up_hongbao = false;


    /// <summary>
    /// Static request flag: Init sets it, and Update shows the voice button and clears it.
    /// </summary>
    public static bool bUpdateVoiceShow = false;


    /// <summary>
    /// Applies the static requests raised elsewhere. Each flag is cleared as soon as it is handled,
    /// so every request runs once. UpdateSocial runs every frame and checks its own flags.
    /// </summary>
    void Update()
    {
        if (ShowChatBtn > 0)
        {//控制显示那种界面
            uiChat.SetActive(ShowChatBtn == 1);
            ShowChatBtn = 0;
        }
        if (bRefreshRoleBtn)
        {
            bRefreshRoleBtn = false;
            UnitySingleton<UIManager>.Instance.UpdateTopRightBtnList(bShowRBtnlist);

            // Opening from hidden: the panel is activated and the chat area hidden before the
            // tween. RBtnListMove receives the negated flag, so a hidden panel moves in and a
            // shown one moves out.
            if (!bShowRBtnlist)
            {
                roleList.SetActive(true);
                uiChat.SetActive(false);
                UnitySingleton<UIManager>.Instance.ShowBottomRight(false);
            }
            RBtnListMove(!bShowRBtnlist);
        }

        if (RefreshZhiBoBtn)
        {
            RefreshZhiBoBtn = false;
            SetZhiBoBtn();
        }

        if (bUpdateVoiceShow)
        {    
            if(uiChatVoice != null)
            {
                uiChatVoice.Show();
            }
            bUpdateVoiceShow = false;
        }
        
        UpdateSocial();

        if (_up_hongbao)
        {
            _up_hongbao = false;
            UpdateHongBao();
        }
    }

    public void SetZhiBoBtn()
    {
        // btnZhiBo only exists after Init, so earlier requests are ignored.
        if (bInit)
        {//控制是否显示直播间按钮
            btnZhiBo.SetActive(ZhiBoState == 1 && DataManager.AppConfig.FunctionCanUse(33));
        }
    }

    public void TryShowZhiBo()
    {
        // Asks the platform SDK layer to run its "LiveBroadcast" function with no argument.
        SDKManager.sdk.TryCallFunction("LiveBroadcast", null);
    }

    /// <summary>
    /// Handles the two social flags. The social button follows the friend request count: at, say, 3
    /// pending requests it is shown and labelled "3", and at 0 it is hidden. Re-sorting only
    /// happens on a change.
    /// </summary>
    void UpdateSocial()
    {
        if (UpdateSocialBtn)
        {
            UpdateSocialBtn = false;
            if (btnSocial == null)
            {
                // The early return also skips the private-chat part for this frame. Its flag stays
                // set, so it is handled on a later frame.
                return;
            }

            if (UnitySingleton<DataManager>.Instance.friendcensorList.Count > 0)
            {
                if (!pirvateChatIsShow)
                {
                    btnSocial.SetActive(true);
                    SortBtn();
                }
                pirvateChatIsShow = true;
                labChatCount.text = UnitySingleton<DataManager>.Instance.friendcensorList.Count.ToString();
            }
            else
            {
                if (pirvateChatIsShow)
                {
                    btnSocial.SetActive(false);
                    SortBtn();
                }
                pirvateChatIsShow = false;
            }
        }

        if (UpdatePrivateChatBtn)
        {
            UpdatePrivateChatBtn = false;
            if (btnPrivateChat == null)
            {
                return;
            }
            btnPrivateChat.SetActive(true);
        }
    }

    /// <summary>
    /// Called when a private message arrives. It stores the sender for the next BtnPrivateChat
    /// click and lets the next Update reveal the button.
    /// </summary>
    public static void UpDatePrivateBtn(string sName, uint sID, uint lv, uint jx_id)
    {
        PrivateSendName = sName;
        PrivateSendID = sID;
        level = lv;
        junxianid = jx_id;
        UpdatePrivateChatBtn = true;
    }

    /// <summary>
    /// The red-packet button is visible only while UIHongBao reports a red flag. The trade dot
    /// lights if either the red-packet flag or the trade flag is set.
    /// </summary>
    void UpdateHongBao()
    {
        if (btnHongBao != null)
        {
            bool bHaveRed = UIHongBao.HaveRed;
            btnHongBao.SetActive(bHaveRed);
            RedTrade.SetActive(bHaveRed || TradeManager.RedTip);
            SortBtn();
        }
    }

    //更新Pk Buff
    public void UpdatePKBuff()
    {
        // Lets the buff component update itself, then re-sorts so the layout matches the PK
        // button's current visibility.
        btnPK.GetComponent<UIPKBuff>().ShowPKBuff();
        SortBtn();
    }

    public void SendRideMsg()
    {
        UnitySingleton<NetManager>.Instance.SendRideStateChange();
    }

    void _ShowJYDD(bool bShow)
    {
        ShowJYDD = bShow;
    }

    public void SetExpDD(MSGS2C_COPYROOM_SKILLSCRIPTLIST msg)
    {
        _ShowJYDD(true);
    }

    public void UpdateExpDD(MSGS2C_COPYROOM_UPDATESKILLSCRIPT msg)
    {
    }

    /// <summary>
    /// type 1 is the trade quick-chat dot and type 2 the team one; other values change nothing.
    /// </summary>
    public void SetQuickRedShow(int type, bool bShow)
    {
        switch (type)
        {
            case 1:
                objChatTradeRed.SetActive(bShow);
                break;
            case 2:
                objChatTeamRed.SetActive(bShow);
                break;
        }
    }

    /// <summary>
    /// type 1 is the trade quick-chat button and type 2 the team one. The grid is always asked to
    /// reposition, even for other types.
    /// </summary>
    public void SetQuickChatShow(int type, bool bShow)
    {
        switch (type)
        {
            case 1:
                btnChatTarde.SetActive(bShow);
                break;
            case 2:
                btnChatTeam.SetActive(bShow);
                break;
        }
        gridChat.repositionNow = true;
    }
}
