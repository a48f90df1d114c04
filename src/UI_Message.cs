/*
 * Shows a modal message box filled from a queue in Global. ShowMessage takes the next
 * MyMessageInfo and sets its text. It also chooses which of three buttons and a "don't show again"
 * toggle are visible, and for timed kinds it counts seconds down on one button label. A click or
 * the end of a countdown goes through Dispos. Dispos runs the message's callback, answers a server
 * script if the box came from one, and carries out the action tied to its dispose type.
 * CheckMessage then shows the next queued message or hides the window. MyMessageInfo is the queued
 * record, and ShowMSGBox carries the fields of a box sent by the server.
 */
using UnityEngine;

public class UI_Message : UIWindow
{
    /// <summary>
    /// Callback taken from the current message; Dispos calls it before any built-in action.
    /// </summary>
    private OnMessageEvent onClickEvnet;
    private UILabel labTip;
    private bool bInit;
    private GameObject btnA;
    private GameObject btnB;
    private GameObject btnC;
    private UILabel lab_BtnA;
    private UILabel lab_BtnB;
    private UILabel lab_BtnC;
    /// <summary>
    /// Picks the built-in action Dispos runs; copied from the current message in _SetTip.
    /// </summary>
    private MessageDisposType disposType;
    /// <summary>
    /// Shown only for the Tip* button layouts. Its value goes to the callback and is read by the
    /// HPPoolTip action.
    /// </summary>
    private UIToggle NotTipAngin;
    private MessageTipType TipType = MessageTipType.MessageOK;

    //TimeTip
    private string strBA = string.Empty;
    private string strBB = string.Empty;
    private string strBC = string.Empty;
    /// <summary>
    /// 0 means no countdown; 1, 2 and 3 name the button (A, B or C) whose label shows the seconds
    /// left.
    /// </summary>
    private int timeType;
    /// <summary>
    /// Seconds left in the current one-second step of the countdown.
    /// </summary>
    private float utime = 1;
    /// <summary>
    /// Whole seconds left, taken from the message's ButtonTime.
    /// </summary>
    private int autoTime = 30;
    /// <summary>
    /// Not assigned in this class; whatever value it holds is sent with the CancelFreeWar request.
    /// </summary>
    public static byte cPkState;
    private MyMessageInfo curInfo;
    /// <summary>
    /// Payload of the current message. Each dispose type expects its own runtime type; see Dispos.
    /// </summary>
    private object MsgObject;

    /// <summary>
    /// Returns at once while the window is already showing, so a second call does not pull a new
    /// message over the one on screen.
    /// </summary>
    public void ShowTip()
    {
        if (showWindow)
        {
            return;
        }

        Show();
        ShowMessage();
        transform.localPosition = new Vector3(0f,0f,-1000);
    }

    /// <summary>
    /// Finds the child labels, buttons and toggle by name, once. ShowMessage calls this before
    /// anything else touches them.
    /// </summary>
    private void InitCompent()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;
        labTip = transform.FindChild("Lab_Tip").GetComponent<UILabel>();

        btnA = transform.FindChild("ButtonA").gameObject;
        btnB = transform.FindChild("ButtonB").gameObject;
        btnC = transform.FindChild("ButtonC").gameObject;

        lab_BtnA = btnA.transform.FindChild("Label").GetComponent<UILabel>();
        lab_BtnB = btnB.transform.FindChild("Label").GetComponent<UILabel>();
        lab_BtnC = btnC.transform.FindChild("Label").GetComponent<UILabel>();

        NotTipAngin = transform.FindChild("NotTipAngin").GetComponent<UIToggle>();
    }
    /// <summary>
    /// Sends 0 to any pending server script box before the queue is cleared. The whole queue is
    /// dropped, not just the current message.
    /// </summary>
    public override void Hide()
    {
        TrySendMsgBoxScript(0);
        //清除所有的Message
        Global.ClearAllMessageTip();
        base.Hide();
    }

    /// <summary>
    /// Hides the window but leaves the queue and any pending script answer as they are, unlike
    /// Hide.
    /// </summary>
    public void TemporarilyHide()
    {
        base.Hide();
    }
    
    //当有一个信息显示出来了
    public void ShowMessage()
    {
        InitCompent();
        // With nothing queued the window hides. Because curInfo is now null, that Hide sends no
        // script answer.
        curInfo = Global.GetOneMessage();
        if (curInfo == null)
        {
            Hide();
            return;
        }
        onClickEvnet = curInfo.onMessageEvent;
        this.MsgObject = curInfo.MsgObject;
        // _SetTip must run before _SetBtton, because the timed layouts print autoTime, which
        // _SetTip sets.
        _SetTip(curInfo.lanID, curInfo.strTip, curInfo.dpType, curInfo.ButtonTime);
        _SetBtton(curInfo.mTip);
    }

    private void _SetTip(int lanID, string strL, MessageDisposType dT, int aTime)
    {
        autoTime = aTime;
        disposType = dT;
        if (lanID != 0)
        {
            labTip.text = DataManager.Instance.GetString(lanID);
        }
        else
        {
            labTip.text = strL;
        }
        // Dispos clears this flag again on either OK or Cancel for this type.
        if (disposType == MessageDisposType.HPPoolTip)
        {
            DataManager.Instance.showHPPool = true;
        }
    }
    /// <summary>
    /// Turns the tip type into a button layout (A, B, C, toggle) and a countdown target. Example:
    /// TipOKTime shows B, C and the toggle and counts on B, so with ButtonTime 30, button B first
    /// reads its text followed by (30).
    /// </summary>
    private void _SetBtton(MessageTipType TipType)
    {
        this.TipType = TipType;
        timeType = 0;
        switch (TipType)
        {
            case MessageTipType.MessageOK:
                _SetButtonShow(true, false, false, false);
                break;
            case MessageTipType.MessageCanel:
                _SetButtonShow(false, true, true, false);
                break;
            case MessageTipType.TipCanel:
                _SetButtonShow(false, true, true, true);
                break;
            case MessageTipType.MessageOKTime:
                _SetButtonShow(true, false, false, false);
                // This is the only timed layout without a first SetButtonLab call, so button A
                // shows its plain text until the first step writes (29).
                timeType = 1;
                break;
            case MessageTipType.MessageSureTime:
                timeType = 2;
                _SetButtonShow(false, true, true, false);
                SetButtonLab(autoTime);
                break;
            case MessageTipType.MessageCancelTime:
                timeType = 3;
                _SetButtonShow(false, true, true, false);
                SetButtonLab(autoTime);
                break;
            case MessageTipType.TipOKTime:
                timeType = 2;
                _SetButtonShow(false, true, true, true);
                SetButtonLab(autoTime);
                break;
            case MessageTipType.TipCanelTime:
                timeType = 3;
                _SetButtonShow(false, true, true, true);
                SetButtonLab(autoTime);
                break;
            default:
                break;
        }
    }

    //更新当前的时间
    private void FixedUpdate()
    {
        // Counts in one-second steps: utime drains by deltaTime, and when it nears zero it refills
        // to 1 and one is taken off autoTime. Example: autoTime 3 gives labels (2) and (1), then
        // the suffix is dropped and the message is answered.
        if (timeType > 0)
        {
            utime -= Time.deltaTime;
            if (utime <= 0.01f) //时间差不多等于0
            {
                utime = 1;
                autoTime--;
                SetButtonLab(autoTime);
                if (autoTime <= 0)
                {
                    // Types 1, 2 and 3 answer on expiry, and Dispos resolves Unknow.
                    if (timeType == 2 || timeType == 1 || timeType == 3) //确认
                    {
                        Dispos(EBtnType.Unknow);
                    }
                    //去掉计时器再关闭窗口
                    timeType = 0;
                    // Shows the next queued message, which sets its own timeType, or hides the
                    // window.
                    CheckMessage();
                }
            }
        }
    }
    /// <summary>
    /// Unknow means the countdown ran out. It becomes Cancel for the two cancel-timed types and OK
    /// for all others, so the end of MessageOKTime counts as OK even though its visible button A
    /// gives Close. Dispos then runs the callback and answers any server script, and for OK or
    /// Close it performs the dispose type's action.
    /// </summary>
    private void Dispos(EBtnType EBT =EBtnType.Unknow)
    {
            if (EBT == EBtnType.Unknow)
            {
                if (TipType == MessageTipType.MessageCancelTime || TipType == MessageTipType.TipCanelTime)
                {
                    EBT = EBtnType.Cancel;
                }
                else
                {
                    EBT = EBtnType.OK;
                }
            }

        if (onClickEvnet != null)
        {
            // An exception in the callback is caught and logged only when LOG.LogError is set, so
            // the script answer and built-in action below still run.
            try
            {
                onClickEvnet(disposType, NotTipAngin.value, EBT);
            }
            catch (System.Exception ex)
            {
                if (LOG.LogError)
                {
                    Debug.LogError(ex);
                }
                
            }
        }

        // Each of these locals is used within a single case of the OK switch.
        Goods good;
        MSGC2S_EQUIP item;
        MSGC2S_FAMILY_ANSWERCLUMP msg;
        MSGC2S_PKDATA_SETPKSTATE Msg;
        MSGS2C_INHERIT_QUESTFORWARD inh;
        MSGC2S_INHERIT_GOODS goods;
        uint famid;
        MSGC2S_FAMILY_AGREE_ALLIANCE fGood;
        MSGC2S_COPYROOM_ENTER room;

        // Cancel answers a script box with 0; OK and Close both answer 1. The script id is then
        // set to -1, so a Hide that follows sends nothing more.
        if (EBT == EBtnType.Cancel)
        {
            TrySendMsgBoxScript(0);
            switch (disposType)
            {
                case MessageDisposType.HPPoolTip:
                    DataManager.Instance.showHPPool = false;
                    break;
                default:
                    break;
            }
        }
        else
        {
            TrySendMsgBoxScript(1);
        }
        

        if (EBT == EBtnType.OK)
        {
            switch (disposType)
            {
                // Only Android quits; on any other platform this case does nothing.
                case MessageDisposType.QuitGame:
                    //退出游戏
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        Application.Quit();
                    }
                    break;
                case MessageDisposType.GoToVipUI:
                    {
                        UIRechargeSyetem.wantOpenUI = UIRecSyetem_Type.VIP;
                        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRechargeSystem);
                    }
                    break;
                case MessageDisposType.TradeZhaoJi:
                    {
                        msg = new MSGC2S_FAMILY_ANSWERCLUMP();
                        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                    }
                    break;
                // MsgObject must hold a boxed uint goods id, or the unboxing cast throws. The
                // request is sent only if the main player still has that item, and it carries the
                // item's backpack position.
                case MessageDisposType.AddPointEquip:
                    {
                        //加点洗点 

                        good = PlayerManager.Instance.MainPlayer.GetGoods((uint)this.MsgObject);
                        if (good != null)
                        {
                            item = new MSGC2S_EQUIP();
                            item.nGoodID = (uint)this.MsgObject;
                            item.nBackPackPosIndex = good.PackegPos;
                            NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(item));
                        }

                    }
                    break;
                case MessageDisposType.CarriageTransfer:
                    {
                        NetManager.Instance.SendMsg<MSGC2S_MISC_CARRIAGE_TRANSBACK>();
                    }
                    break;
                case MessageDisposType.CancelFreeWar:
                    {
                        //取消系统保护
                        Msg = new MSGC2S_PKDATA_SETPKSTATE();
                        // Sent with cClientForce fixed at 1 and the static cPkState as it stands.
                        Msg.cClientForce = 1;
                        Msg.cPKState = cPkState;
                        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(Msg));
                    }
                    break;
                case MessageDisposType.RETURN_LOGIN:
                    UnitySingleton<UIManager>.Instance.ReturnLogin();
                    break;
                case MessageDisposType.RemoveSuit:
                    {
                        // The as cast gives null when MsgObject is not
                        // MSGS2C_INHERIT_QUESTFORWARD, and the next line would then throw, so this
                        // type needs that payload. Of the four inherit flags, only the suit flag
                        // is set.
                        inh = (this.MsgObject as MSGS2C_INHERIT_QUESTFORWARD);
                        goods = new MSGC2S_INHERIT_GOODS();
                        goods.srcgoodsid = inh.srcgoodsid;
                        goods.dstgoodsid = inh.dstgoodsid;
                        goods.isupgrade = 0x0;
                        goods.isinlay = 0x0;
                        goods.ispolish = 0x0;
                        goods.issuit = 0x1;
                        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(goods));
                    }
                    break;
                case MessageDisposType.TradeAlliance:
                    {
                        // Unlike the other payload cases, this one checks the runtime type and
                        // skips a zero id, so a wrong or missing payload sends nothing.
                        if (this.MsgObject != null && (this.MsgObject is uint))
                        {
                            famid = (uint)this.MsgObject;
                            if (famid > 0)
                            {
                                fGood = new MSGC2S_FAMILY_AGREE_ALLIANCE();
                                fGood.srcfamilyid = famid;
                                NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(fGood));
                            }
                        }
                    }
                    break;
                case MessageDisposType.LeaveRoom:
                    {
                        NetManager.Instance.SendMsg<MSGC2S_LEAVECOPYROOM>();

                    }
                    break;
                case MessageDisposType.EnterRoom:
                    {
                        room = new MSGC2S_COPYROOM_ENTER();
                        // The room index comes from the main player's tracked quest map id, not
                        // from MsgObject.
                        room.index = (int)PlayerManager.Instance.MainPlayer.tragetquest.TragetMapID;
                        NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(room));
                    }
                    break;
                case MessageDisposType.HPPoolTip:
                    {
                        // A checked toggle stores the HPPoolTip online setting as 1; the pool
                        // window opens either way.
                        if (NotTipAngin.value)
                        {
                            LocalSetting.SetOnlineSetting("HPPoolTip", 1);
                        }
                        DataManager.Instance.showHPPool = false;
                        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIHPPool);
                    }
                    break;
                case MessageDisposType.Recharge:
                    {
                        UnitySingleton<UIManager>.Instance.OpenRecharge();
                        break;
                    }
                case MessageDisposType.ReEnteringRoom:
                    {
                        NetManager.Instance.SendMsg<MSGC2S_COPYROOM_REENTER>();
                    }
                    break;
                default:
                    break;
            }
        }
        else if (EBT == EBtnType.Close)
        {

            // Close comes only from ButtonA; for dispose types not listed here it has no action
            // beyond the callback and script answer.
            switch (disposType)
            {
                case MessageDisposType.Login_TimeOut:   //登录超时
                    {
                        PlayerManager.Instance.ClearMain();
                        UnitySingleton<UIManager>.Instance.GetUILoginCtrl().bShow(true);
                    }
                    break;
                case MessageDisposType.AutoQuitRoom:
                    {
                        NetManager.Instance.SendMsg<MSGC2S_LEAVECOPYROOM>();
                    }
                    break;
                case MessageDisposType.OFFLINE_RELOGIN:  // 断线重登陆
                    {
                        UnitySingleton<UIManager>.Instance.bShowNetError = false;
                        UnitySingleton<UIManager>.Instance.ReturnLogin();
                    }
                    break;
                case MessageDisposType.OFFLINE_REENTER: // 断线重进
                    {
                        // Shows the server-wait indicator and clears the network-error flag before
                        // starting the reconnect.
                        UnitySingleton<UIManager>.Instance.ShowServerWait(true,true);
                        UnitySingleton<UIManager>.Instance.bShowNetError = false;
                        NetManager.Instance.LS_LoginReConnet();
                    }
                    break;
                case MessageDisposType.PasswordError:
                    // Channel 0 shows the login form directly; any other channel goes through
                    // ReturnLogin.
                    if (SDKManager.channelID == 0)
                    {
                        UnitySingleton<UIManager>.Instance.GetUILoginCtrl().ShowLogin();
                    }else{
                        UnitySingleton<UIManager>.Instance.ReturnLogin();
                    }
                    break;
                default:
                    break;
            }
        }
    }

    //设置当前的button的显示
    private void SetButtonLab(int aTime)
    {
        // Adds the seconds left in brackets to the label of the button chosen by timeType. At zero
        // or below the suffix is dropped, so the last step brings back the plain text. Example:
        // aTime 5 with timeType 2 sets button B to strBB followed by (5).
        string strT = "(" + aTime.ToString() + ")";
        if (aTime <= 0)
        {
            strT = string.Empty;
        }
        switch (timeType)
        {
            case 1:
                lab_BtnA.text = strBA + strT;
                break;
            case 2:
                lab_BtnB.text = strBB + strT;
                break;
            case 3:
                lab_BtnC.text = strBC + strT;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Reloads all three labels from the string table for each message, which drops any countdown
    /// suffix left by the one before. It then sets which buttons and the toggle are active.
    /// </summary>
    private void _SetButtonShow(bool bSA, bool bSB, bool bSC, bool bST)
    {
        strBA = DataManager.Instance.GetString(100058);
        strBB = DataManager.Instance.GetString(100057);
        strBC = DataManager.Instance.GetString(100059);
        // DisbandQuest changes only the label text; strBA, which SetButtonLab uses, keeps the
        // default string.
        if (disposType == MessageDisposType.DisbandQuest)
        {
            lab_BtnA.text = DataManager.Instance.GetString(150546);
        }
        else
        {
            lab_BtnA.text = strBA;
        }
        lab_BtnB.text = strBB;
        lab_BtnC.text = strBC;
        btnA.SetActive(bSA);
        btnB.SetActive(bSB);
        btnC.SetActive(bSC);
        NotTipAngin.gameObject.SetActive(bST);

        // Cleared for every message, so an earlier choice does not carry over.
        NotTipAngin.value = false;
    }

    /// <summary>
    /// Gets the clicked button's name: A is Close, B is OK and C is Cancel. Any other name just
    /// moves on to the next message.
    /// </summary>
    public void _OnClick(string bttonName)
    {
        switch (bttonName)
        {
            case "ButtonA":
                Dispos(EBtnType.Close);
                break;
            case "ButtonB":
                //确定
                Dispos(EBtnType.OK);
                break;
            case "ButtonC":
                //取消
                Dispos(EBtnType.Cancel);
                break;
            default:
                break;
        }

        CheckMessage();
    }

    /// <summary>
    /// Shows the next message when the queue has one; otherwise it calls Hide, which also empties
    /// the queue.
    /// </summary>
    private void CheckMessage()
    {
        if (Global.HaveNextMessage())
        {
            ShowMessage();
        }
        else
        {
            Hide();
        }
    }

    /// <summary>
    /// Sends rValue to the server script that opened this box, only for COMMON boxes whose id is
    /// not -1. Setting the id to -1 afterwards means each box is answered once.
    /// </summary>
    private void TrySendMsgBoxScript(int rValue)
    {
        if (curInfo == null)
        {
            return;
        }

        if (curInfo.msgBox != null)
        {
            if (curInfo.msgBox.nBoxtype == SHOWMSGBOX_TYPE.COMMON)
            {
                if (curInfo.msgBox.nScriptID != -1)
                {
                    MSGC2S_SCRIPT_MSGBOX item = new MSGC2S_SCRIPT_MSGBOX();
                    item.nReturn = rValue;
                    item.nScriptID = curInfo.msgBox.nScriptID;
                    NetManager.Instance.GetGameNet().Send(MySerializer.Serialize(item));
                    curInfo.msgBox.nScriptID = -1;
                }
            }
        }
    }
}


/// <summary>
/// One queued message. The tip type picks the button layout; lanID (when nonzero) or strTip gives
/// the text, ButtonTime the countdown and dpType the built-in action. An optional callback and
/// payload may be attached.
/// </summary>
public class MyMessageInfo
{
    public MessageTipType mTip;
    public string strTip;
    public int lanID;
    public int ButtonTime;
    public object MsgObject;
    public MessageDisposType dpType;
    public bool TimeButtonCanClick;
    public ShowMSGBox msgBox;

    public OnMessageEvent onMessageEvent;

    /// <summary>
    /// Leaves ButtonTime at 0, with no callback or payload.
    /// </summary>
    public MyMessageInfo()
    {
        this.mTip = MessageTipType.MessageOK;
        this.strTip = string.Empty;
        this.lanID = 0;
        this.dpType = MessageDisposType.NULL;
    }

    public MyMessageInfo(MessageTipType ty, int LanID, MessageDisposType dType = MessageDisposType.NULL, int BTime = 30, OnMessageEvent oEvent = null, object msgObj = null)
    {
        this.mTip = ty;
        this.lanID = LanID;
        this.strTip = string.Empty;
        this.ButtonTime = BTime;
        this.dpType = dType;
        this.onMessageEvent = oEvent;
        this.MsgObject = msgObj;
    }

    public MyMessageInfo(MessageTipType ty, string str, MessageDisposType dType = MessageDisposType.NULL, int BTime = 30, OnMessageEvent oEvent = null, object msgObj = null)
    {
        this.mTip = ty;
        this.lanID = 0;
        this.strTip = str;
        this.ButtonTime = BTime;
        this.dpType = dType;
        this.onMessageEvent = oEvent;
        this.MsgObject = msgObj;
    }

    /// <summary>
    /// Builds a message from a server box. nParam must hold at least one element: a nonzero first
    /// entry is cast to the tip type, and zero means MessageOK. The text is looked up here, with
    /// desc passed to GetString when present, and lanID stays 0 so _SetTip uses strTip. With no
    /// callback and dpType NULL, answering sends only the script reply. A null argument leaves
    /// every field at its default.
    /// </summary>
    public MyMessageInfo(ShowMSGBox show_msg_box)
    {
        if (show_msg_box != null)
        {
            msgBox = show_msg_box;
            if (msgBox.nParam[0] != 0)
            {
                this.mTip = (MessageTipType)msgBox.nParam[0];
            }
            else
            {
                this.mTip = MessageTipType.MessageOK;
            }
            this.lanID = 0;
            if (string.IsNullOrEmpty(show_msg_box.desc))
            {
                this.strTip = DataManager.Instance.GetString(show_msg_box.lanID);
            }
            else
            {
                this.strTip = DataManager.Instance.GetString(show_msg_box.lanID, show_msg_box.desc);
            }
            this.ButtonTime = msgBox.nTime;
            this.dpType = MessageDisposType.NULL;
            this.onMessageEvent = null;
        }
    }
}

/// <summary>
/// Box data from the server: nScriptID -1 means no answer is owed, nTime becomes the countdown and
/// nParam[0] the tip type.
/// </summary>
public class ShowMSGBox
{
    public int nScriptID;
    public SHOWMSGBOX_TYPE nBoxtype;
    public int nTime;
    public int[] nParam;
    public string szParam;
    public int lanID;
    public string desc;
}
