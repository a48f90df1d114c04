/*
 * Sends touch-NPC requests to the server, runs a short send-cooldown timer, keeps a locked
 * incoming message queue, and routes server messages to feature handlers. OnMessage switches on
 * msg.Cmd. Game-logic replies go to OnLogicToClient, which switches on the byte cmd.Param to one
 * handler per feature. Several handlers (talent, wing, knight, property point, trade war, elder,
 * recharge) first deserialize a base message only to read msgtype, then hand the same CmdInfo to a
 * sub-handler that deserializes the body again as the specific type. Handlers update state on
 * PlayerManager, TradeManager or DataManager before setting static refresh flags on UI classes,
 * often only when UIManager.HasThisUI reports that panel open.
 */
using UnityEngine;

public partial class NetManager : UnitySingleton<NetManager>, IManager
{

    #region 客户端发送消息
    #region 请求调用其他NPC功能或者功能NPC
    //Npc 对应的 ID为-1 填写，NPC 名称
    public void TouchNPC(BaseObject obj, bool bFindWay = false, string orgName = "")
    {
        // Two paths: a Monster object is handled by its ID, while a null object with a non-empty
        // orgName is handled by name. Any other input, such as a non-Monster object or null with
        // an empty name, does nothing.
        if (obj != null && obj is Monster)
        {
            // When a path-finding touch arrives while a function UI is open, the object is parked
            // on waitTalkMovie and the method returns at once. Nothing is sent and the object is
            // not selected.
            if (bFindWay && UnitySingleton<UIManager>.Instance.FunctionUIOpen())
            {
                // Clearing first means only the obj field is set on waitTalkMovie, with no name
                // left over from an earlier parked request.
                UnitySingleton<UIManager>.Instance.waitTalkMovie.Clear();
                UnitySingleton<UIManager>.Instance.waitTalkMovie.obj = obj;
                return;
            }
            // Only objects whose quest type from DataManager is 0 turn the player and send the
            // request. Any other value only logs, but the object is still selected below.
            if (UnitySingleton<DataManager>.Instance.GetMonsterQuestType(obj.OrgName) == 0)
            {
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
                {
                    // Builds the horizontal vector from the main player to the target with y
                    // forced to 0, so height differences do not affect facing. Example: player at
                    // (1, 5, 1) and target at (4, 0, 5) give (3, 0, 4), and the radian of x = 3, z
                    // = 4 is turned into the new rotation.
                    Vector3 targetToMe = new Vector3(((Role)obj).GetPosition().x - UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition().x, 0,
                    ((Role)obj).GetPosition().z - UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition().z);
                    UnitySingleton<PlayerManager>.Instance.MainPlayer.SetLocalRotation(Helper.GetDir(Helper.GetRadian(targetToMe.x, targetToMe.z)));
                    // Auto-fight is switched off temporarily before sending, so the touch request
                    // is not competing with automatic combat.
                    UnitySingleton<PlayerManager>.Instance.MainPlayer.SetAutoFightTemp(false);

                    // The request uses the object's ID. It is sent only when a main player exists,
                    // because the facing step above needs its position.
                    SendTouchNPC(obj.ID);
                }
            }
            else
            {
                if (LOG.Log)
                    Debug.Log("this monster [" + obj.OrgName + "] NewQuestNpc NotEquals 0.");
            }
            // Selection happens for every Monster that was not parked, whatever its quest type and
            // whether or not a main player exists.
            UnitySingleton<UIManager>.Instance.OnSelectObj(obj);
        }
        else if (obj == null && !string.IsNullOrEmpty(orgName))
        {
            // Unlike the object branch, auto-fight is turned off before the UI check. It is
            // therefore cleared even when the request ends up parked.
            UnitySingleton<PlayerManager>.Instance.MainPlayer.SetAutoFightTemp(false);
            if (bFindWay && UnitySingleton<UIManager>.Instance.FunctionUIOpen())
            {
                UnitySingleton<UIManager>.Instance.waitTalkMovie.Clear();
                // The parked entry holds only the NPC name here, because no object exists yet.
                UnitySingleton<UIManager>.Instance.waitTalkMovie.NpcOrgName = orgName;
                return;
            }
            // The name path sends only for quest type 0. It does not rotate the player, log or
            // select anything.
            if (UnitySingleton<DataManager>.Instance.GetMonsterQuestType(orgName) == 0)
            {                
                SendTouchNPC(orgName);
            }
        }
    }

    /// <summary>
    /// Each SendTouchNPC overload fills one field of MSGC2S_TOUCHNPC, either the numeric ID or the
    /// name. It then serializes the message and sends it on the game connection.
    /// </summary>
    public void SendTouchNPC(uint id)
    {
        MSGC2S_TOUCHNPC cmd = new MSGC2S_TOUCHNPC();
        cmd.nNpcID = id;
        GetGameNet().Send(MySerializer.Serialize(cmd));
    }
    /// <summary>
    /// The name overload serves NPCs that have no object to take an ID from.
    /// </summary>
    public void SendTouchNPC(string orgName)
    {
        MSGC2S_TOUCHNPC cmd = new MSGC2S_TOUCHNPC();
        cmd.szNpcName = orgName;
        GetGameNet().Send(MySerializer.Serialize(cmd));
    }
    #endregion
    #endregion

    /// <summary>
    /// Runs a cooldown: while bsend is true, sendTime drops by the frame time, and once it goes
    /// below zero it is reset to 2 and bsend clears. Example: starting from 2 at about 0.0167 s per
    /// frame (60 fps), bsend stays true for roughly 120 frames, about two seconds.
    /// </summary>
    void Update()
    {
        if(bsend)
        {
            sendTime -= Time.deltaTime;
        }
        // This check runs whether or not bsend is set. sendTime only falls while bsend is true,
        // though, so the reset happens only at the end of an active countdown.
        if(sendTime <0)
        {
            sendTime = 2;
            bsend = false;
        }
    }

    /// <summary>
    /// Starts the cooldown window that Update ends. GetSendState reports whether that window is
    /// still running.
    /// </summary>
    public void SetSendState()
    {
        bsend = true;
    }
    public bool GetSendState()
    {
        return bsend;
    }
    //////////////////////////////////////////////////////////////////////////
    #region 客户端消息队列

    public CmdInfo DequeueMsg()
    {
        // Enqueue and dequeue lock the same object, so one thread can add received messages while
        // another drains them without corrupting MsgQueue.
        lock (this)
        {
            return MsgQueue.Dequeue();
        }
    }
    public void EnqueueMsg(CmdInfo msg)
    {
        lock (this)
        {
            MsgQueue.Enqueue(msg);
        }
    }
    #endregion
    #region 临时消息队列
    /// <summary>
    /// The temporary queue takes no lock, unlike MsgQueue. GetTempMsg removes items in the order
    /// SetTempMsg added them.
    /// </summary>
    public void SetTempMsg(CmdInfo cmd)
    {
        TempMsgQueue.Enqueue(cmd);
    }

    private CmdInfo GetTempMsg()
    {
        return TempMsgQueue.Dequeue();
    }
    #endregion
    //////////////////////////////////////////////////////////////////////////
    #region 服务端消息分发
    //登录消息接收
    public void OnMessage(CmdInfo msg)
    {
        // A null message is dropped silently.
        if (msg == null)
        {
            return;
        }

        // Top-level routing on the command ID. SC_REGISTER_USER and any unlisted command fall
        // through without action.
        switch (msg.Cmd)
        {
            case CmdID.SC_FEEDBACK_MESSAGE:
                OnFeedBackMsg(msg);
                break;
            case CmdID.SC_REGISTER_USER:
                break;
            #region 登录游戏
            case CmdID.LS_LOGIN:
                LS_OnLoginMessage(msg);
                break;
            #endregion
            #region 游戏消息，接收逻辑服务器所有返回消息
            // Every game-logic reply comes through this one command. The sub-command in Param
            // picks the feature handler.
            case CmdID.GS_LOGIC_TO_CLIENT_CMD:
                OnLogicToClient(msg);
                break;
            #region 选择角色返回
            case CmdID.GS_INLOGIN:
                GS_OnSelectUserCMD(msg);
                break;
            #endregion

            case CmdID.GS_RANK_LIST:
                OnRankMessage(msg);
                break;
            #endregion
            default:
                break;
        }
    }
    /// <summary>
    /// The body is read first as the generic recharge message to get msgtype. Only RECHARGE_ORDER
    /// is acted on; every other type is ignored.
    /// </summary>
    void OnRecharge(CmdInfo cmd)
    {
        MSGS2C_RECHARGE recharge_info = MySerializer.Deserialize<MSGS2C_RECHARGE>(cmd.body);
        switch ((RECHARGE_MSG_TYPE)(recharge_info.msgtype))
        {
            case RECHARGE_MSG_TYPE.RECHARGE_ORDER:
                GetRechargeOrder(cmd);
                break;
        }
    }

    void GetRechargeOrder(CmdInfo cmd)
    {
        // The same body is deserialized again as the order message. Product ID, order ID, notify
        // URL and extension are passed unchanged to SDKManager.PayOrder to start payment.
        MSGS2C_RECHARGE_ORDER recharge_info = MySerializer.Deserialize<MSGS2C_RECHARGE_ORDER>(cmd.body);
        SDKManager.PayOrder(recharge_info.productid, recharge_info.orderid, recharge_info.notifyUrl, recharge_info.szextension);
    }

    //查询信息返回
    void OnLoginOK(CmdInfo cmd)
    {
        if (LOG.Log)
            Debug.Log("OnLoginOK");
    }

    /// <summary>
    /// 角色改名返回信息
    /// </summary>
    /// <param name="cmd"></param>
    void OnChangeName(CmdInfo cmd)
    {
        RetUserChangeName msg = MySerializer.Deserialize<RetUserChangeName>(cmd.body);
    }

    /// <summary>
    /// 接收排队服务器排队信息
    /// </summary>
    /// <param name="cmd"></param>
    public void OnRankList(CmdInfo cmd)
    {
        // The queue info is stored in a static field before the panel is opened. A newly opened
        // panel and one that is already open both find the latest data there.
        UILogin_Queue.LQueueInfo = MySerializer.Deserialize<SendRankListWaiting>(cmd.body);
        // The panel is opened only if it is not already shown, so repeated queue updates do not
        // open it twice.
        if (!UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UILoginQueue))
        {
            //打开UI        
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UILoginQueue);
        }
    }

    /// <summary>
    /// 服务器验证状态返回
    /// </summary>
    /// <param name="data"></param>
    public void OnLoginStep(byte[] data)
    {
        LoginStepSelectUserCmd cmd = MySerializer.Deserialize<LoginStepSelectUserCmd>(data);
        LoginStep loginOk = (LoginStep)cmd.step;
        switch (loginOk)
        {
            case LoginStep.LOGIN_DONE:
                break;
            default:
                break;

        }
    }

    /// <summary>
    /// 创建角色返回
    /// </summary>
    /// <param name="cmd"></param>
    private void OnCheckName(CmdInfo cmd)
    {
        CheckNameSelectUserCmd msg = MySerializer.Deserialize<CheckNameSelectUserCmd>(cmd.body);
    }

    /// <summary>
    /// 请求连接游戏服务器
    /// </summary>
    /// <param name="msg"></param>
    public void SendSelectServerQuestCmd(SelectServerQuestCmd msg)
    {
        // isNewRole is cleared before connecting to a game server. The request goes over the login
        // connection with SendNoCRC, unlike the game-connection Send used for NPC touches.
        isNewRole = false;

        byte[] data = MySerializer.Serialize(msg);
        GetLoginNet().SendNoCRC(data);
    }

    /// <summary>
    /// 账户注册返回
    /// </summary>
    /// <param name="cmd"></param>
    public void OnRegister(CmdInfo cmd)
    {
        UserRegisterResultCmd msg = MySerializer.Deserialize<UserRegisterResultCmd>(cmd.body);
        // The result is cast to REGTYPE. Unknown and failed results share one message tip, a
        // repeated registration shows a different one, and both hide the server wait indicator.
        // Success hands off to UIRegister.Sucess, and any other value does nothing.
        switch ((REGTYPE)msg.result)
        {
            case REGTYPE.EREGISTER_RESULT_UNKNOW:
            case REGTYPE.EREGISTER_RESULT_FAILD:
                {
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 160206, MessageDisposType.NULL, null, null);
                    UnitySingleton<UIManager>.Instance.ShowServerWait(false, true);
                }
                break;
            case REGTYPE.EREGISTER_RESULT_REPEAT:
                {
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 160207, MessageDisposType.NULL, null, null);
                    UnitySingleton<UIManager>.Instance.ShowServerWait(false, true);
                }
                break;
            case REGTYPE.EREGISTER_RESULT_SUCESS:
                UIRegister.Sucess();
                break;
        }
    }

    public void OnLogicToClient(CmdInfo cmd)
    {
        // Compares the byte Param against each sub-command enum cast to byte, so these enum values
        // must fit in a byte. Each case forwards the whole CmdInfo so the handler can deserialize
        // the body itself.
        switch (cmd.Param)
        {
            case (byte)EMGametoScenecmd.enumGC_BASE:
                OnMsgBase(cmd);
                break;
            case (byte)EMGametoScenecmd.enumGC_NEWMOVE:
                OnMsgNewMove(cmd);
                break;
            case (byte)EMGametoScenecmd.enumTREASURES:
                OnMsgTreasures(cmd);
                break;
            case (byte)EMGametoScenecmd.enumSKILL_USE_MSG:
                OnSkillUseMSG(cmd);
                break;
            case (byte)EMGametoScenecmd.enumGC_QUEST:
                OnQuest(cmd);
                break;
            case (byte)EMGametoScenecmd.enumGC_PACKEG:
                OnPackeg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumGC_SCRIPT_MSG:
                OnMsgScript(cmd);
                break;
            case (byte)EMGametoScenecmd.enumGC_ACTIVITY:
                OnShenMoMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumGC_SHOP_MSG:
                OnMall(cmd);
                break;
            case (byte)EMGametoScenecmd.enumGC_TRADE:
                OnTradeMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumLEVELAEENA_MSG:
                OnLevelAeena(cmd);
                break;
            case (byte)EMGametoScenecmd.enumGC_ITEM_DROP_MSG:
                OnItemDrop(cmd);
                break;
            case (byte)EMGametoScenecmd.enumUPGRADE_MSG:
                OnUpgrade(cmd);
                break;
            case (byte)EMGametoScenecmd.enumINHERIT_MSG:
                OnInherit(cmd);
                break;
            case (byte)EMGametoScenecmd.enumFORGE_MGR_MSG:
                OnForging(cmd);
                break;
            case (byte)EMGametoScenecmd.enumGC_PA:
                OnPAData(cmd);
                break;
            case (byte)EMGametoScenecmd.enumGC_DUPLICATE_REWARDS:
                OnDuplicateRewardsMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumDRAGON_MSG:
                OnDragonMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumMSG_RELATION:
                OnRelationMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumMSG_MAILSYS:
                // Mail is the one sub-command handled directly by a UI class's static method
                // instead of a NetManager handler.
                UIMailPanel.OnEmail(cmd);
                break;
            case (byte)EMGametoScenecmd.enumMSG_SOCIAL_ATTENTION:
                OnSocial(cmd);
                break;          
            case (byte)EMGametoScenecmd.enumMSG_CHECKINFO:
                OnCheckInfo(cmd);
                break;
            case (byte)EMGametoScenecmd.enumGC_INLAY_MSG:
                OnInlay(cmd);
                break;
            // Smart-prompt messages are accepted and dropped without action.
            case (byte)EMGametoScenecmd.enumMSG_SMARTPROMPT:
                break;
            case (byte)EMGametoScenecmd.enumMSG_TITLE:
                OnTitle(cmd);
                break;
            case (byte)EMGametoScenecmd.enumMSG_VIEW:
                OnView(cmd);
                break;
            case (byte)EMGametoScenecmd.enumMSG_SETTING:
                OnSetting(cmd);
                break;
            case (byte)EMGametoScenecmd.enumSITDOWN:
                SitDownMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumDUELMSG:
                DuelMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumFIGHTINFO:
                FightInfoMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumGC_OPERATE_TOOLS:
                OnMiSCMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumEQUIP_RECAST:
                OnRecastMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumACHIEVE:
                OnAchievement(cmd);
                break;
            case (byte)EMGametoScenecmd.enumFriendMsg:
                SocialInfoChange(cmd);
                break;
            case (byte)EMGametoScenecmd.enumMSG_TEAMROOM:
                OnTeamRoom(cmd);
                break;
            case (byte)EMGametoScenecmd.enumVIPMSG:
                OnVIPMessage(cmd);
                break;
            case (byte)EMGametoScenecmd.enumTOTEM_MSG:
                OnTotemMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumMASS_MSG:
                OnMolMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumEVENT_LOG:
                OnEventLog(cmd);
                break;
            case (byte)EMGametoScenecmd.enumReCopyMapMsg:
                OnReCopyRoomMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumCOUNTRYWAR:
                OnActiveCountry(cmd);
                break;
            // Element messages are also consumed without any handling.
            case (byte)EMGametoScenecmd.enumELEMENT:
                break;
            case (byte)EMGametoScenecmd.enumSMELT_MSG:
                OnSmelt(cmd);
                break;
            case (byte)EMGametoScenecmd.enumACCUMULATE_MSG:
                OnAccumulate(cmd);
                break;
            case (byte)EMGametoScenecmd.enumPET_MSG:
                OnPetMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumQuickBattleMsg:
                OnBattleMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumMKZMsg:
                OnCrystalWarMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumMSG_MKZDZ:
                OnTankWar(cmd);
                break;
            case (byte)EMGametoScenecmd.enumMSG_SHOW_BUFF:
                OnBuffShowMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumMSG_HCP:
                OnCollectGoodsMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumMONTHSIGN_MSG:
                OnMonthSignMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumENCHANT_RESULTMSG:
                UpdateEnchantResult(cmd);
                break;
            case (byte)EMGametoScenecmd.enumAUCTION:
                OnAuctionMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumMSG_WING:
                OnWingMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumGodsDuskMsg://抢点战场
                OnGodsDusk(cmd);
                break;
            case (byte)EMGametoScenecmd.enumMSG_TEAM://队伍
                OnMsgTeam(cmd);
                break;
            case (byte)EMGametoScenecmd.enumMSG_XUANSHANG://悬赏通知
                OnXuanShang(cmd);
                break;
            case (byte)EMGametoScenecmd.enumMSG_WBOSS:
                OnWorldBossMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumMSG_Tower:
                OnThousandTowerMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumMSG_Arena:
                OnArena(cmd);
                break;
            case (byte)EMGametoScenecmd.enumMSG_Fashion:
                OnFashionMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumBOSS_RET:
                OnTradeBossMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumGC_SYS:
                OnBuildMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumMSG_LEVEL_REFARE:
                OnLevelRefareMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumMSG_RECHARGE:
                OnRecharge(cmd);
                break;
            case (byte)EMGametoScenecmd.enumRETURN_SGN_REDRRESS:
                BackMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumRIDE_MSG:
                OnRideMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumMSG_Arena_PVP:
                OnArena_PVP(cmd);
                break;
            case (byte)EMGametoScenecmd.enumMSG_QUESTIONNAIRE:
                OnQuestion(cmd);
                break;
            case (byte)EMGametoScenecmd.enumHYPERACTIVITY:
                OnViiTargetMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumMEDAL:
                OnMedalMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumNEW_FVF:
                OnGCZMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumELDER:
                OnElderMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumPROPERTYPOINT:
                OnAddPointMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.stPetMessage:

                OnPetGenieMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumAUGUR_MSG:
                OnReSealExchangeMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumMSG_KNIGHT:
                OnKnighMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumBEGINPARTY_MSG:
                OnBeginPartyMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumTYPE_FASHION:
                OnFashion(cmd);
                break;
            case (byte)EMGametoScenecmd.enumDOGZ:
                OnDogzMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumSKILL_TALENT:
                OnTalnetMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumKF_FZC:
                KFzcSystemMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumMINE_MACHINE:
                OnMineMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumExitRedEnvelopes_MSG://开红包 2017红包活动
                OnHongBao(cmd);
                break;
            case (byte)EMGametoScenecmd.enumServerValueMsg:
                PeiShiEquiMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumANGELINFO_MSG:
                OnShengHenMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumKF_ArenaMsg:
                OnKFQYMSG(cmd);
                break;
            case (byte)EMGametoScenecmd.enumKF_TradeWar:
                OnKFTradeWarMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumDRILL:
                OnShengwuMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumSTAMP:
                OnSealMSG(cmd);
                break;
            case (byte)EMGametoScenecmd.enumREFINE_POINT_EXCHANGE:
                OnZhuanjinMsg(cmd);
                break;
            case (byte)EMGametoScenecmd.enumCHARMVALUE_MSG:
                OnCharmValueMSG(cmd);
                break;
            case (byte)EMGametoScenecmd.enumMONSTER_LOOK:
                OnTuJianMSG(cmd);
                break;
            case (byte)EMGametoScenecmd.enumYishouSkill:
                OnYsSkillMSG(cmd);
                break;
            // Unmatched sub-commands are logged with their Param value when logging is on, and
            // otherwise ignored.
            default:
                if (LOG.Log)
                {
                    Debug.Log("未处理消息, msg.Param:" + cmd.Param);
                }
                break;
        }
    }

    void OnTalnetMsg(CmdInfo cmd)
    {
        // The generic talent message is deserialized only to read msgtype. Unlisted types are
        // ignored.
        MSGS2C_NG msg = MySerializer.Deserialize<MSGS2C_NG>(cmd.body);
        switch (msg.msgtype)
        {
            case (byte)EMNGMSGType.NG_POINT:
                OnTalentPointMsg(cmd);
                break;
            case (byte)EMNGMSGType.NG_ADD_POINT:
                OnTalentAdd(cmd);
                break;
            case (byte)EMNGMSGType.NG_RESET:
                TalentCleanMsg(cmd);
                break;
        }
    }

    void OnTalentPointMsg(CmdInfo cmd)
    {
        // Stores the remaining talent points on the main player, then flags the talent UI to
        // redraw its point display.
        MSGS2C_NG_POINT msg = MySerializer.Deserialize<MSGS2C_NG_POINT>(cmd.body);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.NGSurplusPoint = msg.nPoint;
        UIMySkillTalent.RefreshPoint = true;
    }

    void OnTalentAdd(CmdInfo cmd)
    {
        MSGS2C_NG_ADD_POINT msg = MySerializer.Deserialize<MSGS2C_NG_ADD_POINT>(cmd.body);
        // Applies the new level of one talent (by ID) together with the remaining point total in
        // one call, then flags a full talent UI refresh.
        UnitySingleton<PlayerManager>.Instance.MainPlayer.RoleTalentUp(msg.nID, msg.nPoint, msg.nSurplusPoint);
        UIMySkillTalent.RefreshUI = true;
    }

    void TalentCleanMsg(CmdInfo cmd)
    {
        MSGS2C_NG_RESET msg = MySerializer.Deserialize<MSGS2C_NG_RESET>(cmd.body);
        // A reset clears the talent info and leaves only the remaining points from the server,
        // followed by a full UI refresh.
        UnitySingleton<PlayerManager>.Instance.MainPlayer.CleanTalentInfo(msg.nSurplusPoint);
        UIMySkillTalent.RefreshUI = true;
    }
    void OnWingMsg(CmdInfo cmd)
    {
        // Wing messages are dispatched by msgtype. Compose and evolution results go only to UI
        // fields, while the other types change the main player's wing data.
        MSGS2C_WING msg = MySerializer.Deserialize<MSGS2C_WING>(cmd.body);
        switch (msg.msgtype)
        {
            case (byte)EMWingSystem.WING_COMPOSE_RESULT:
                OnWingComposeResutl(cmd);
                break;

            case (byte)EMWingSystem.WING_EVOLUTION_RESULT:
                OnWingRefienResult(cmd);
                break;

            case (byte)EMWingSystem.WING_LEVELUP:
                OnWingSystemUp(cmd);
                break;

            case (byte)EMWingSystem.WING_FEED_SOUL:
                OnWIngSoulUseMsg(cmd);
                break;

            case (byte)EMWingSystem.WING_JINGLIAN:
                OnWingJLMsg(cmd);
                break;
            case (byte)EMWingSystem.WING_JIHUO:
                OnWingJHMsg(cmd);
                break;
        }
    }

    void OnWingJLMsg(CmdInfo cmd)
    {
        MSGS2C_WING_JINGLIAN msg = MySerializer.Deserialize<MSGS2C_WING_JINGLIAN>(cmd.body);
        // A null message stops processing before player data or UI flags are touched.
        if (msg == null) return;
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetWingOneProInfo(msg);
        UIWingSystemJL.IsRefrshUI = true;
        UIWingSystemJL.CheckRedTip();
    }

    void OnWingJHMsg(CmdInfo cmd)
    {
        // Activation uses the same update and red-tip path as refining, passing the activation
        // message to SetWingOneProInfo.
        MSGS2C_WING_JIHUO msg = MySerializer.Deserialize<MSGS2C_WING_JIHUO>(cmd.body);
        if (msg == null) return;
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetWingOneProInfo(msg);
        UIWingSystemJL.IsRefrshUI = true;
        UIWingSystemJL.CheckRedTip();
    }

    void OnWIngSoulUseMsg(CmdInfo cmd)
    {
        MSGS2C_WING_FEED_SOUL msg = MySerializer.Deserialize<MSGS2C_WING_FEED_SOUL>(cmd.body);
        // Records the new count used for one soul item on the main player.
        UnitySingleton<PlayerManager>.Instance.MainPlayer.ChangeMyWingSoulUSe(msg.nSoulID, msg.nCurCount);
        // Red-tip checks run every time. The per-panel refresh flags below are set only when the
        // wing UI is open.
        UIWingSystem.CheckRed();
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIWIngSystem))
        {
            UIWingSystemJP.CurRefreshSoulID = msg.nSoulID;
            UIWingSystem.bRefreshRed = true;
            UIWingSystemUpgrade.RefreshUI = true;
            UIWingSystemJP.bRefreshRed = true;
        }
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }

    void OnWingSystemUp(CmdInfo cmd)
    {
        MSGS2C_WING_LEVELUP msg = MySerializer.Deserialize<MSGS2C_WING_LEVELUP>(cmd.body);
        // Stores the new wing level and current experience, then refreshes red tips the same way
        // as soul feeding.
        UnitySingleton<PlayerManager>.Instance.MainPlayer.ChangeWingSystemUpInfo(msg.nLevel, msg.lCurExp);
        UIWingSystem.CheckRed();
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIWIngSystem))
        {
            UIWingSystemUpgrade.RefreshUI = true;
            UIWingSystem.bRefreshRed = true;
        }
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }

    void OnWingRefienResult(CmdInfo cmd)
    {
        MSGS2C_WING_EVOLUTION msg = MySerializer.Deserialize<MSGS2C_WING_EVOLUTION>(cmd.body);
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIWIngSystem))
        {
            // The result is stored offset by one, so a server result of 0 becomes 1 and 1 becomes
            // 2. When the wing UI is closed the result is discarded.
            UIWingRefine.wingRefineResult = msg.nResult + 1;
        }
    }

    void OnWingComposeResutl(CmdInfo cmd)
    {
        MSGS2C_WING_COMPOSE msg = MySerializer.Deserialize<MSGS2C_WING_COMPOSE>(cmd.body);
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIWIngSystem))
        {
            // Same offset-by-one storage as refining, and also only while the wing UI is open.
            UIWingMake.wingMakeResult = msg.nResult + 1;
        }
    }

    void OnKnighMsg(CmdInfo cmd)
    {
        MSGS2C_KNIGHT msg = MySerializer.Deserialize<MSGS2C_KNIGHT>(cmd.body);
        // Only the activation type is handled; other knight message types are ignored.
        switch (msg.msgtype)
        {
            case (byte)EMKnightSystem.KNIGHT_ACTIVATION:
                OnKnightActive(cmd);
                break;
        }
    }

    void OnKnightActive(CmdInfo cmd)
    {
        MSGS2C_KNIGHT_ACTIVATION msg = MySerializer.Deserialize<MSGS2C_KNIGHT_ACTIVATION>(cmd.body);
        // The activating player may be any player known to PlayerManager, not only the main one.
        // An unknown ID leaves everything unchanged.
        Player player = UnitySingleton<PlayerManager>.Instance.GetPlayer(msg.nPlayerID);
        if (player != null)
        {
            // The knight ID is stored and the head display updated for whichever player activated.
            // The red-tip and can-do checks also run in every case.
            player.KnightID = (int)msg.nKnightID;
            player.UpDateHeadInfo();
            UIRoleProperty.CheckAllRed();
            UnitySingleton<UIManager>.Instance.ShowTopLRedTip();
            UnitySingleton<DataManager>.Instance.CheckOneThingCanDo((int)ThingCanDoType.KNIGHT_SYSTEM);

            // The success popup appears only for the main player and only while the role-property
            // UI is open. It formats the knight name into a text looked up from DataManager.
            if (player.isMain)
            {
                if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRoleProperty))
                {
                    UIKnight.bUpdate = true;
                    string desStr = UnitySingleton<DataManager>.Instance.GetKnightName(player.KnightID);
                    UnitySingleton<UIManager>.Instance.ShowSuccessInfo(UnitySingleton<DataManager>.Instance.GetString(500103), 0, 0, 0, string.Format(UnitySingleton<DataManager>.Instance.GetString(500104), desStr), 180);
                }
            }
        }
    }


    void OnAddPointMsg(CmdInfo cmd)
    {
        MSGS2C_PROPERTY msg = MySerializer.Deserialize<MSGS2C_PROPERTY>(cmd.body);
        // Both point message types are read from the same body: first as the base type to pick the
        // case, then as the specific type inside each case.
        switch (msg.msgtype)
        {
            case (byte)EMMSGPOINTCMD.MSGPOINT_UPDATESURPLUSPOINT:
                MSGS2C_PROPERTY_UPDATESURPLUSPOINT updateMSG = MySerializer.Deserialize<MSGS2C_PROPERTY_UPDATESURPLUSPOINT>(cmd.body);
                // Updating the remaining property points triggers red-tip, can-do and package
                // refreshes so every indicator shows the new total.
                UnitySingleton<PlayerManager>.Instance.MainPlayer.SurplusPropPoint = updateMSG.nSurplusPoint;
                UIRoleProperty.CheckAllRed();
                UnitySingleton<UIManager>.Instance.ShowTopLRedTip();
                UnitySingleton<DataManager>.Instance.CheckOneThingCanDo((int)ThingCanDoType.REFINEMENT);
                UI_Package.bRefreshCurShow = true;
                break;
            case (byte)EMMSGPOINTCMD.MSGPOINT_UPDATESURPLUSPOINT_EQUIPTIP:
                MSGS2C_PROPERTY_UPDATESURPLUSPOINT_EQUIPTIP hintMSG = MySerializer.Deserialize<MSGS2C_PROPERTY_UPDATESURPLUSPOINT_EQUIPTIP>(cmd.body);
                // Shows a cancelable tip whose follow-up action carries the equipment ID, so the
                // confirm step knows which item it concerns.
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 500153, MessageDisposType.AddPointEquip, null, hintMSG.nEquipID);
                break;
        }
    }

    void OnGCZMsg(CmdInfo cmd)
    {
        MSGS2C_NEWFVF msg = MySerializer.Deserialize<MSGS2C_NEWFVF>(cmd.body);
        // Trade-war messages are dispatched by msgtype. A few cases are handled inline instead of
        // in separate methods.
        switch ((NEWFVF_MSG_TYPE)msg.msgtype)
        {
            case NEWFVF_MSG_TYPE.NEWFVF_BASE_INFO://基础信息
                OnTradeWarBaseMsg(cmd);
                break;
            case NEWFVF_MSG_TYPE.NEWFVF_BID_INFO://竞价榜
                OnTradeWarBidListMsg(cmd);
                break;
            case NEWFVF_MSG_TYPE.NEWFVF_UPDATE_TYPE_OFFICAL://更新官员
                OnTradeWarUpdateOffical(cmd);
                break;
            case NEWFVF_MSG_TYPE.NEWFVF_CAMP_INFO://阵营信息
                OnTradeWarQuestCampMsg(cmd);
                break;
            case NEWFVF_MSG_TYPE.NEWFVF_BUFF_INFO://阵营buff
                OnTradeQuestCampInfo(cmd);
                break;
            case NEWFVF_MSG_TYPE.NEWFVF_GUILD_INFO://战场九段要塞信息
                OnTradeJUDInfo(cmd);
                break;
            case NEWFVF_MSG_TYPE.NEWFVF_KILLINFO://击杀玩家排行榜 
                OnTradeWarKillRankMsg(cmd);
                break;
            case NEWFVF_MSG_TYPE.NEWFVF_SCOREINFO://积分排行榜
                OnTradeWarScoreRankMsg(cmd);
                break;
            case NEWFVF_MSG_TYPE.NEWFVF_CLOSE_CAMP://关闭阵营升级
                // Closing the camp upgrade only raises a static flag for the city-war UI to act
                // on.
                UITradeCityWar.bCloseCampUI = true;
                break;
            case NEWFVF_MSG_TYPE.NEWFVF_END://DING战结束结果信息
                OnTradeWarEnd(cmd);
                break;
            case NEWFVF_MSG_TYPE.NEWFVF_LEAGUEINFO://军团个人信息（占城个数！）
                OnMyTradeWarUImsg(cmd);
                break;
            case NEWFVF_MSG_TYPE.NEWFVF_UPDATE_COND_REWARD://占领城池个数奖励 
                ChangeTradeBattleRewardState(cmd);
                break;
            case NEWFVF_MSG_TYPE.NEWFVF_REWARD_SELECT://贸易战功绩缴税
                // The red tip is rechecked every time, but the reward state is refreshed only
                // while the trade-battle UI is open.
                UITradeBattle.CheckRedTip();
                if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITradeBattle))
                    UITradeBattle.bRefreshRewardState = true;
                break;
            case NEWFVF_MSG_TYPE.NEWFVF_BEGINTIP://贸易战开启提示
                MSGS2C_NEWFVF_BEGINTIP tipMSG = MySerializer.Deserialize<MSGS2C_NEWFVF_BEGINTIP>(cmd.body);
                // Round 2 adds the round-2 start tip, and any other round value adds the round-1
                // tip. Example: round 3 adds tip 1.
                if (tipMSG.round == 2)
                {
                    UnitySingleton<DataManager>.Instance.AddTradeBattleStarTip(2);
                }
                else
                    UnitySingleton<DataManager>.Instance.AddTradeBattleStarTip(1);
                break;
        }
    }

    void ChangeTradeBattleRewardState(CmdInfo cmd)
    {
        MSGS2C_NEWFVF_UPDATECONDREWARD msg = MySerializer.Deserialize<MSGS2C_NEWFVF_UPDATECONDREWARD>(cmd.body);
        // Stores the number of occupied cities, and treats status 1 as rewards already allotted
        // and any other value as not allotted.
        UnitySingleton<TradeManager>.Instance.TradeWarOccupyCount = msg.condwincount;
        UnitySingleton<TradeManager>.Instance.TradeWarRewardIsAllot = msg.status == 1;
        UITradeBattle.CheckRedTip();
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITradeBattle))
        {
            UITradeBattle.bRefreshRewardState = true;
        }
    }
    void OnMyTradeWarUImsg(CmdInfo cmd)
    {
        MSGS2C_NEWFVF_LEAGUEINFO msg = MySerializer.Deserialize<MSGS2C_NEWFVF_LEAGUEINFO>(cmd.body);
        // League info is kept only while the trade UI is open. Otherwise this message is dropped.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITrade))
        {
            UIMyTradeWar.UIDataMsg = msg;
        }
    }

    void OnTradeWarBaseMsg(CmdInfo cmd)
    {
        MSGS2C_NEWFVF_ALLINFO msg = MySerializer.Deserialize<MSGS2C_NEWFVF_ALLINFO>(cmd.body);
        // Base data is always stored, but city owners are updated only when the message carries
        // data. The refresh flag belongs to UITradeCityWar yet is set only when UITradeBattle is
        // open.
        UnitySingleton<TradeManager>.Instance.SetTradeWarBaseData(msg);
        if (msg.data != null)
            UnitySingleton<TradeManager>.Instance.SetTradeWarCityOwner(msg.data);
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITradeBattle))
            UITradeCityWar.refreshAll = true;
    }
    void OnTradeWarBidListMsg(CmdInfo cmd)
    {
        MSGS2C_NEWFVF_BIDRANKLIST msg = MySerializer.Deserialize<MSGS2C_NEWFVF_BIDRANKLIST>(cmd.body);

        UnitySingleton<TradeManager>.Instance.MyTradeWarTokenNum = msg.nSelfTokenNum;
        // The bid list is cleared and rebuilt so it holds exactly the server's entries. Example: a
        // message with three bids leaves three entries, and a null list leaves it empty.
        UnitySingleton<TradeManager>.Instance.TradeWarBidList.Clear();
        if (msg.bidList != null)
            for (int i = 0; i < msg.bidList.Length; i++)
            {
                UnitySingleton<TradeManager>.Instance.TradeWarBidList.Add(msg.bidList[i]);
            }
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITradeBattle))
        {
            UITradeCityWar.refreshBidRank = true;
        }
    }

    void OnTradeWarUpdateOffical(CmdInfo cmd)
    {
        MSGS2C_NEWFVF_UPDATEOFFICAL msg = MySerializer.Deserialize<MSGS2C_NEWFVF_UPDATEOFFICAL>(cmd.body);
        // Replaces the official stored in the slot that msg.info.ucPos names, using the server's
        // position value as the index.
        UnitySingleton<TradeManager>.Instance.TradeWaroffcials[msg.info.ucPos] = msg.info;
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITradeBattle))
        {
            UITradeCityWar.refreshOffical = true;
        }
    }

    void OnTradeWarQuestCampMsg(CmdInfo cmd)
    {
        MSGS2C_NEWFVF_SELECTCAMP msg = MySerializer.Deserialize<MSGS2C_NEWFVF_SELECTCAMP>(cmd.body);
        // Only the selected camp is stored; no UI is flagged here.
        UnitySingleton<TradeManager>.Instance.TradeWarSelectCamp = msg.ucSelectCamp;
    }

    void OnTradeQuestCampInfo(CmdInfo cmd)
    {
        MSGS2C_NEWFVF_MAPBUFFINFO msg = MySerializer.Deserialize<MSGS2C_NEWFVF_MAPBUFFINFO>(cmd.body);
        // The whole buff message is kept as the camp info, with no UI refresh.
        UnitySingleton<TradeManager>.Instance.tradeWarCampInfo = msg;

    }
    void OnTradeJUDInfo(CmdInfo cmd)
    {
        MSGS2C_NEWFVF_SRONGHOLDINFO msg = MySerializer.Deserialize<MSGS2C_NEWFVF_SRONGHOLDINFO>(cmd.body);
        UnitySingleton<TradeManager>.Instance.SetTradeWarJDInfo(msg);



        // The bulwark UI flag is set every time. The trade-war info panel flag is set only while
        // that panel is open.
        UITradeWarBlwark.refreshUI = true;
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITradeWarInfo))
        {
            UITradeWarInfo.bRefreshBlwark = true;
        }
    }
    void OnTradeWarScoreRankMsg(CmdInfo cmd)
    {
        MSGS2C_NEWFVF_FAMILYRANKLIST msg = MySerializer.Deserialize<MSGS2C_NEWFVF_FAMILYRANKLIST>(cmd.body);
        // The score ranking is stored, and the rank panel redraws only if it is open.
        UnitySingleton<TradeManager>.Instance.SetTradeWarScoreRank(msg);
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITradeWarRank))
        {
            UITradeWarRank.refreshUI = true;
        }
    }
    void OnTradeWarEnd(CmdInfo cmd)
    {
        MSGS2C_NEWFVF_ROOMRESULT msg = MySerializer.Deserialize<MSGS2C_NEWFVF_ROOMRESULT>(cmd.body);
        // The result is stored before the result UI opens, so the panel has data when it is
        // created.
        UITradeWarResult.endMsg = msg;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITradeWarResult);
    }
    #region 精灵功能
    void OnElderMsg(CmdInfo cmd)
    {
        MSGS2C_ELDER msg = MySerializer.Deserialize<MSGS2C_ELDER>(cmd.body);

        // Elder messages are dispatched by msgtype; unlisted types are ignored.
        switch (msg.msgtype)
        {
            case (byte)EMCMD_ELDER.ELDER_POTENUPDATE:
                OnElderChangeMsg(cmd);
                break;
            case (byte)EMCMD_ELDER.ELDER_LEVELEXPUPDATE:
                OnElderSkillUpMsg(cmd);
                break;
            case (byte)EMCMD_ELDER.ELDER_DBY_LEVELEXPUPDATE:
                OnElderSpecialSkillMsg(cmd);
                break;
            case (byte)EMCMD_ELDER.ELDER_EQUIP:
                OnElderEquipStateMsg(cmd);
                break;
        }

    }

    void OnElderEquipStateMsg(CmdInfo cmd)
    {
        MSGS2C_ELDER_EQUIP msg = MySerializer.Deserialize<MSGS2C_ELDER_EQUIP>(cmd.body);
        // Applies the equip operation type from the server to the named elder, then flags both
        // list views when the scrolls UI is open.
        UnitySingleton<PlayerManager>.Instance.MainPlayer.ElderEquipState(msg.nElderID, msg.nOptType);
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIElderScrolls))
        {
            UIElderScrolls.bRefreshListState = true;
            UIElderBaseSkill.bRefreshListState = true;
        }
    }

    void OnElderSpecialSkillMsg(CmdInfo cmd)
    {
        MSGS2C_ELDER_DBY_LEVELEXPUPDATE msg = MySerializer.Deserialize<MSGS2C_ELDER_DBY_LEVELEXPUPDATE>(cmd.body);
        // A null message is ignored, and the skill panel is updated only when both level and
        // experience are non-negative.
        if (msg == null) return;
        if (msg.level >= 0 && msg.exp >= 0)
        {
            UIElderVipSkill.curMsg = msg;
            UIElderVipSkill.bRefreshUI = true;
        }
    }

    void OnElderChangeMsg(CmdInfo cmd)
    {
        MSGS2C_ELDER_POTENUPDATE msg = MySerializer.Deserialize<MSGS2C_ELDER_POTENUPDATE>(cmd.body);

        // A potential ID and level of 0 mark a new elder activation. Any other pair is a potential
        // upgrade, for example ID 3 at level 2 goes to ElderSkillUp.
        if (msg.nPotenID == 0 && msg.nPotenLevel == 0)
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.ElderActived(msg.nElderID);
            UnitySingleton<UIManager>.Instance.RefreshMainPlayerSkill();
            UIElderScrolls.SetNewElder((uint)msg.nElderID);
            // After activation, the elder's config is looked up. A non-zero unlock map ID is
            // handed to the map UI for its effect, while a missing config or a 0 map ID skips
            // this.
            ElderInfo info = UnitySingleton<DataManager>.Instance.GetElderByEID((uint)msg.nElderID);

            if (info != null && info.UnLockMapID != 0)
            {
                UIMap.SHowEffectMapID = info.UnLockMapID;
            }
        }
        else
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.ElderSkillUp(msg.nElderID, msg.nPotenID, msg.nPotenLevel);
            // Upgrades report success to the skill-up panel through this static result value.
            UIElderSkillUP.upSkillResult = 1;
        }
        // The skill-up check, red tips and can-do check run after both activation and upgrade. The
        // list red flag is set only while the scrolls UI is open.
        UIElderScrolls.CheckSkillUp();
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
        UnitySingleton<DataManager>.Instance.CheckOneThingCanDo((int)ThingCanDoType.ELDER_SYSTEM);

        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIElderScrolls))
        {
            UIElderScrolls.bRefreshListRed = true;
        }

    }
    #endregion
    #endregion    
}
