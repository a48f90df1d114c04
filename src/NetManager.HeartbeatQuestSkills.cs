/*
 * Reacts to connection loss, keeps the heartbeat timer and a repeating ping, and handles incoming
 * server messages for quests, NPC dialogue, skills, suit transfer and gem inlay. Each top-level
 * handler (OnQuest, OnSkillUseMSG, OnSkillMsg, OnInherit, OnInlay) first deserializes the body as
 * a header type only to read its sub-type, then passes the same CmdInfo to a sub-handler that
 * deserializes the body again as its own message type. The sub-handlers update the QuestManager,
 * DataManager, PlayerManager and ObjectManager singletons first and then refresh the UI, so the UI
 * reads the new state. NPC dialogue messages are kept in the m_newTalk and m_newTalk_ex fields
 * until DoNPCTalk or DoNPCTalk_New shows and clears them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System;
using System.Text;

public partial class NetManager : UnitySingleton<NetManager>, IManager
{
    /// <summary>
    /// Returns at once while bReConnet is set, unless forceShow is true. On the map scene it stops
    /// the main player's AI and opens the reconnect UI. On the login scene it shows a message tip.
    /// Any other scene type gets no feedback.
    /// </summary>
    public void OnOffline(bool forceShow)
    {
        if (UnitySingleton<NetManager>.Instance.bReConnet && !forceShow)
        {
            return;
        }
        if (SceneManager.CurClientSceneType == ClientSceneType.SCENE_MAP)
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
            {
                UnitySingleton<PlayerManager>.Instance.MainPlayer.StopMainAI();
            }
            // The reconnect UI is opened only once, even if the offline event fires several times.
            if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIGameConnet))
            {
                return;
            }
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIGameConnet);
        }
        else if (SceneManager.CurClientSceneType == ClientSceneType.SCENE_LOGIN)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 150022, MessageDisposType.OFFLINE_RELOGIN);
        }
    }

    /// <summary>
    /// Only zeroes the elapsed time and leaves bHeartbeat as it is, so callers can use it to note
    /// fresh activity while the heartbeat is running.
    /// </summary>
    public void SetHeartbeat()
    {
        HeartbeatTime = 0.0f;
    }

    /// <summary>
    /// Turns heartbeat tracking on with a fresh timer. EndHeartbeat below also resets the timer, so
    /// a later start never sees leftover elapsed time.
    /// </summary>
    public void StartHeartbeat()
    {
        HeartbeatTime = 0.0f;
        bHeartbeat = true;
    }
    public void EndHeartbeat()
    {
        HeartbeatTime = 0.0f;
        bHeartbeat = false;
    }

    /// <summary>
    /// Coroutine that replays queued messages through OnMessage, one per frame, because Unity
    /// treats a yielded plain value as "wait one frame". Count is checked again on every pass, so
    /// messages added to the queue while it drains are handled as well.
    /// </summary>
    IEnumerator DoTempMsg()
    {
        while (TempMsgQueue.Count > 0)
        {
            OnMessage(GetTempMsg());
            if (LOG.Log)
            {
                Debug.Log("on message when loading scene.");
            }
            yield return 1;
        }
        yield break;
    }

    /// <summary>
    /// Schedules SendPING by its name string, first after 0.1 s and then every 2 s. Renaming
    /// SendPING without changing this string and the one in EndSendPING silently stops the pings.
    /// </summary>
    public void StartSendPing()
    {
        InvokeRepeating("SendPING", 0.1f, 2.0f);
    }

    public void EndSendPing()
    {
        CancelInvoke("SendPING");
    }

    public  void QuitLogin()
    {
        if(loginNet != null)
        {
            loginNet.Quit();
        }
    }

    /// <summary>
    /// Stamps the ping with the current Global.ServerTime. While the game connection is down the
    /// tick is skipped without error, but the repeating schedule keeps running until EndSendPing.
    /// </summary>
    void SendPING()
    {
        stPingTimeTimerUserCmd cmd = new stPingTimeTimerUserCmd();
        cmd.dwTime = Global.ServerTime;
        if (GetGameNet().IsConnect())
        {
            GetGameNet().Send(MySerializer.Serialize(cmd));
        }
    }
    #region 任务相关
    /// <summary>
    /// Sub-types 2 and 5 to 15 each go to their own handler, and 1 is only logged. Any value not
    /// listed is dropped with no error. Every handler receives the raw cmd and decodes it again.
    /// </summary>
    public void OnQuest(CmdInfo cmd)
    {
        MSGS2C_NEWROLEQUEST data = MySerializer.Deserialize<MSGS2C_NEWROLEQUEST>(cmd.body);
        switch (data.msgtype)
        {
            case 1:
                if (LOG.Log)
                {
                    Debug.Log("以前的对话框消息不处理!");
                }
                break;
            case 5:
                OnNPCTalk(cmd);
                break;
            case 15:
                OnNewNPCTalk(cmd);
                break;
            case 2:
                OnDetail(cmd);
                break;
            case 6:
                OnAddQuset(cmd);
                break;
            case 7:
                OnQuestComplete(cmd);
                break;
            case 8:
                OnQuestRemove(cmd);
                break;
            case 9:
                OnQuestUpdateVariable(cmd);
                break;
            case 10:
                OnSubmitQuest(cmd);
                break;
            case 11:
                OnQusetFailed(cmd);
                break;
            case 12:
                OnQuestAddGroup(cmd);
                break;
            case 13:
                OnQusetDelGroup(cmd);
                break;
            case 14:
                OnQuestGetDetail(cmd);
                break;
        }
    }

    /// <summary>
    /// Builds a fresh Quest from the group id and its serialized blob without touching
    /// QuestManager, then acts on nType. 0 shows the detail only if the quest window is open. 1
    /// queues the "can accept" talk movie. 2 starts path-finding to the quest.
    /// </summary>
    private void OnQuestGetDetail(CmdInfo cmd)
    {
        MSGS2C_QUESTDETAIL_V2 data = MySerializer.Deserialize<MSGS2C_QUESTDETAIL_V2>(cmd.body);
        if (data.data == null)
        {
            Debug.LogError("MSGS2C_QUESTDETAIL_V2  data == null");
            return;
        }
        Quest q = new Quest((int)data.groupID);
        BinarySerializer bin = new BinarySerializer(data.data);
        q.SetData(bin);
        switch (data.nType)
        {
            case 0:
                if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIQuest) != null)
                {
                    UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIQuest).GetComponent<UIQuest>().ShowDetail(q);
                }
                break;
            case 1:
                // With an NPC id in the message, the movie uses the received quest and is skipped
                // while a guide is showing. With an NPC id of 0 it falls back to the n_gid, n_qid
                // and n_npcid fields, not to the decoded quest ids.
                if (data.qNpcID != 0)
                {
                    if (!UIGuide.bShowGuide)
                    {
                        UnitySingleton<UIManager>.Instance.AddTalkMovie(q.m_nQuestCanAcceptTalk,
                        q.GroupID, q.m_nQuestID, 4, data.qNpcID, true);
                    }
                }
                else
                {
                    UnitySingleton<UIManager>.Instance.AddTalkMovie(q.m_nQuestCanAcceptTalk,
                        n_gid, n_qid, 4, n_npcid, true);
                }
                // Set for nType 1 even when the guide check skipped the movie.
                UINPCTalk.bShowMain_ = true;
                break;
            case 2:
                // QuestFindWay reports a state through the ref argument, and this handler ignores
                // that value.
                int state = 0;
                QuestManager.QuestFindWay((int)data.groupID, (int)data.questID, ref state);
            break;
        }
    }
    /// <summary>
    /// The manager is updated before the quest is looked up, so both UI paths see the new variable
    /// values. A quest in the DOING state gets the targeted update, and any other state triggers a
    /// full quest UI refresh.
    /// </summary>
    private void OnQuestUpdateVariable(CmdInfo cmd)
    {
        MSGS2C_UPDATEQUESTVAR data = MySerializer.Deserialize<MSGS2C_UPDATEQUESTVAR>(cmd.body);

        UnitySingleton<QuestManager>.Instance.UpdateQuestValue(data);

        Quest q = UnitySingleton<QuestManager>.Instance.GetQuestByID(data.nQuestID, data.nGroupID);
        if (q.mQuestState == EQuestState.QUEST_STATE_DOING)
        {
            UnitySingleton<UIManager>.Instance.UpdateChangeTargetQuest(q);
        }
        else
        {
            UnitySingleton<UIManager>.Instance.UpdateQuest();
        }
    }

    /// <summary>
    /// Drops the whole group from QuestManager, then refreshes the quest UI.
    /// </summary>
    private void OnQusetDelGroup(CmdInfo cmd)
    {
        MSGS2C_GROUPSHELLOUT data = MySerializer.Deserialize<MSGS2C_GROUPSHELLOUT>(cmd.body);
        UnitySingleton<QuestManager>.Instance.DelQuestGroup(data.nGroupID);
        UnitySingleton<UIManager>.Instance.UpdateQuest();
    }

    /// <summary>
    /// After deleting the quest it refreshes the monster head icons and the open quest window. If
    /// the removed quest is the one the main player's carriage is tied to, it clears that link and
    /// hides the carriage UI. A general quest refresh runs last.
    /// </summary>
    private void OnQuestRemove(CmdInfo cmd)
    {
        MSGS2C_QUESTREMOVE data = MySerializer.Deserialize<MSGS2C_QUESTREMOVE>(cmd.body);

        UnitySingleton<QuestManager>.Instance.DelQuest(data.nQuestID, data.nGroupID);

        UnitySingleton<MonsterManager>.Instance.UpdateMonsterHeadIcon();
        if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIQuest) != null)
        {
            UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIQuest).GetComponent<UIQuest>().UpdateQuest();
        }
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
        {
            if (data.nGroupID == UnitySingleton<PlayerManager>.Instance.MainPlayer.CarriageQuestGID
                            && data.nQuestID == UnitySingleton<PlayerManager>.Instance.MainPlayer.CarriageQuestQID)
            {
                UnitySingleton<PlayerManager>.Instance.MainPlayer.CarriageQuestGID = 0;
                UnitySingleton<PlayerManager>.Instance.MainPlayer.CarriageQuestQID = 0;
                UnitySingleton<UIManager>.Instance.UpdateCarriage(false);
            }
        }
        UnitySingleton<UIManager>.Instance.UpdateQuest();
    }

    /// <summary>
    /// Fires analytics events for three fixed group/quest pairs. The quest is fetched before
    /// QuestManager.SubmitQuest runs, so its type and next-path fields are read as they were before
    /// submission.
    /// </summary>
    private void OnSubmitQuest(CmdInfo cmd)
    {
        MSGS2C_SHELLQUESTOUT data = MySerializer.Deserialize<MSGS2C_SHELLQUESTOUT>(cmd.body);
        if (data.nGroupID == 3 && data.nQuestID == 9)
        {
            SDKManager.EventDataInfo(UnitySingleton<DataManager>.Instance.GetString(530035));
        }
        else if (data.nGroupID == 4 && data.nQuestID == 41)
        {
            SDKManager.EventDataInfo(UnitySingleton<DataManager>.Instance.GetString(530036));
        }
        else if (data.nGroupID == 5 && data.nQuestID == 53)
        {
            SDKManager.EventDataInfo("ocean_last");
        }

        Quest q = UnitySingleton<QuestManager>.Instance.GetQuestByID(data.nQuestID, data.nGroupID);
        if (q != null && q.m_nQuestType == EQuestType.QUESTTYPE_BOUNTY)
        {
            // The task id packs group and quest together: group 7, quest 12 gives 7 * 10000 + 12 =
            // 70012. This only stays unique while quest ids are below 10000.
            SDKManager.EventTaskInfo(q.GroupID * 10000 + q.m_nQuestID, UnitySingleton<DataManager>.Instance.GetString(q.m_nQuestName));
        }
        
        UnitySingleton<UIManager>.Instance.ShowMainEffect(194,new Vector3(0, 270f, 0), 1f);
        // Submitting a carriage quest clears the carriage link. It then offers another transfer
        // while transfers remain.
        if (q != null && q.m_nQuestType == EQuestType.QUESTTYPE_CARRIAGE)
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.CarriageQuestGID = 0;
            UnitySingleton<PlayerManager>.Instance.MainPlayer.CarriageQuestQID = 0;
            UnitySingleton<UIManager>.Instance.UpdateCarriage(false);
            int iTransferCount = UnitySingleton<PlayerManager>.Instance.MainPlayer == null
                ? 0
                : UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("CarriageCount");

            // Remaining transfers are TotalCount minus the "CarriageCount" counter. With a total
            // of 3 and 2 used, 3 - 2 = 1, so the prompt appears. With 3 used, nothing is shown.
            if (UnitySingleton<DataManager>.Instance.carriageConfig.misc.TotalCount - iTransferCount > 0)
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 150409, 
                    MessageDisposType.CarriageTransfer);
        }
        else if (q != null && q.m_nQuestType == EQuestType.QUESTTYPE_ADVENTURE)
        {
            // Opens the adventure quest UI only while the player's counter, read under the key
            // named by adventureConfig.script, is below adventureConfig.totalcount.
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(UnitySingleton<DataManager>.Instance.adventureConfig.script)
                < UnitySingleton<DataManager>.Instance.adventureConfig.totalcount)
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIAdventureQuest);
        }
        UnitySingleton<QuestManager>.Instance.SubmitQuest(data.nQuestID, data.nGroupID);

        UnitySingleton<SoundManager>.Instance.PlaySoundForce(2016);

        // bZhuXianAdd is set only for a main-type quest, only while the left panel exists, and
        // only outside every server scene type listed here.
        if (SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_NORMALCOPY &&
				SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_FVE &&
                SceneManager.CurServerSceneType != ServerSceneType.ROOM_USAGE_MAGICPORTAL &&
                SceneManager.CurServerSceneType != ServerSceneType.ROOM_USAGE_LOADBALANCE &&
                SceneManager.CurServerSceneType != ServerSceneType.ROOM_USAGE_DIMEN &&
						SceneManager.CurServerSceneType != ServerSceneType.ROOM_USAGE_SPECIALCOPY &&
                q != null && q.m_nQuestType == EQuestType.QUESTTYPE_MAIN 
            && UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UILeft))
        {
            UILeft_new.bZhuXianAdd = true;
        }
        UnitySingleton<UIManager>.Instance.UpdateQuest();
        UnitySingleton<DataManager>.Instance.SearchNewFUn();
        UnitySingleton<UIManager>.Instance.ShowNewFunction();
        UnitySingleton<UIManager>.Instance.OnGuide(GuideTriggerType.FinishTaskReally, data.nGroupID, data.nQuestID);
        // When the submitted quest names a follow-up quest, asks the server for its detail with
        // nType 2. That is the value OnQuestGetDetail treats as path-finding, and npcID 0 names no
        // NPC.
        if (q != null && q.m_nNextPathGroupid != 0 && q.m_nNextPathQuestid != 0)
        {
            MSGC2S_QUERYQUESTDETAIL detail = new MSGC2S_QUERYQUESTDETAIL();
            detail.groupID = (uint)q.m_nNextPathGroupid;
            detail.questID = (uint)q.m_nNextPathQuestid;
            detail.npcID = 0;
            detail.nType = 2;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(detail));
        }
        UnitySingleton<MonsterManager>.Instance.UpdateMonsterHeadIcon();
    }

    /// <summary>
    /// Carriage quests also lose the carriage link and UI. The state is then set to FAILED directly
    /// on the quest object that QuestManager returns, before the quest UI, monster icons and guide
    /// are refreshed.
    /// </summary>
    private void OnQusetFailed(CmdInfo cmd)
    {
        MSGS2C_QUESTFAILED data = MySerializer.Deserialize<MSGS2C_QUESTFAILED>(cmd.body);

        if (UnitySingleton<QuestManager>.Instance.GetQuestByID(data.nQuestID, data.nGroupID).m_nQuestType == EQuestType.QUESTTYPE_CARRIAGE)
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.CarriageQuestGID = 0;
            UnitySingleton<PlayerManager>.Instance.MainPlayer.CarriageQuestQID = 0;

            UnitySingleton<UIManager>.Instance.UpdateCarriage(false);

        }
        UnitySingleton<QuestManager>.Instance.GetQuestByID(data.nQuestID, data.nGroupID).mQuestState = EQuestState.QUEST_STATE_FAILED;
        UnitySingleton<UIManager>.Instance.UpdateQuest();
        UnitySingleton<MonsterManager>.Instance.UpdateMonsterHeadIcon();
        UnitySingleton<UIManager>.Instance.OnGuide(GuideTriggerType.TaskFail, data.nGroupID, data.nQuestID);
    }

    /// <summary>
    /// Registers an empty group from the header fields only. The dictionary is created here so that
    /// quests added to the group later have somewhere to go.
    /// </summary>
    private void OnQuestAddGroup(CmdInfo cmd)
    {
        MSGS2C_QUESTADDGROUP data = MySerializer.Deserialize<MSGS2C_QUESTADDGROUP>(cmd.body);
        QuestGroup g = new QuestGroup();
        g.m_mQuests = new Dictionary<int, Quest>();
        g.m_nGroupID = data.nGroupID;
        g.m_strGroupName = data.szGroupName;
        g.m_nQuestStartTime = data.startTime;
        g.m_nTotalSubCount = data.nSubQuestCount;
        UnitySingleton<QuestManager>.Instance.AddGroup(g);
    }

    /// <summary>
    /// Marks the quest complete in QuestManager before anything reads it. For a carriage quest it
    /// looks up the delivery NPC by name and calls TouchNPC on it, passing false.
    /// </summary>
    private void OnQuestComplete(CmdInfo cmd)
    {
        MSGS2C_QUESTCOMPLETE data = MySerializer.Deserialize<MSGS2C_QUESTCOMPLETE>(cmd.body);
        UnitySingleton<QuestManager>.Instance.QuestComplete(data.nQuestID, data.nGroupID);

        if (UnitySingleton<QuestManager>.Instance.GetQuestByID(data.nQuestID, data.nGroupID).m_nQuestType ==
            EQuestType.QUESTTYPE_CARRIAGE)
        {
            string npcName = UnitySingleton<QuestManager>.Instance.FindQuestNpcSend(data.nQuestID, data.nGroupID);
            Monster send = UnitySingleton<MonsterManager>.Instance.GetMonster(npcName, (int)NpcType.NPC_TYPE_NORMAL);
            TouchNPC(send, false, npcName);
        }
        UnitySingleton<UIManager>.Instance.UpdateQuest();
        // For family quests, "familyDQ" values 10, 20 … 70 map to tiers 1 to 7, and the reward
        // prompt is wanted when "familyTQ" differs from that tier. Example: familyDQ 30 and
        // familyTQ 2 give tier 3 ≠ 2, so the quest window opens with wantOpenUI 2. Any other
        // familyDQ value, such as 35 or 80, never prompts.
        if (UnitySingleton<QuestManager>.Instance.GetQuestByID(data.nQuestID, data.nGroupID).m_nQuestType == EQuestType.QUESTTYPE_FAMILY)
        {
            int curData = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("familyDQ");
            int curGet = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("familyTQ");
            bool wantTakeBoon = false;
            switch (curData)
            {
                case 10:
                    wantTakeBoon = curGet == 1 ? false : true;
                    break;
                case 20:
                    wantTakeBoon = curGet == 2 ? false : true;
                    break;
                case 30:
                    wantTakeBoon = curGet == 3 ? false : true;
                    break;
                case 40:
                    wantTakeBoon = curGet == 4 ? false : true;
                    break;
                case 50:
                    wantTakeBoon = curGet == 5 ? false : true;
                    break;
                case 60:
                    wantTakeBoon = curGet == 6 ? false : true;
                    break;
                case 70:
                    wantTakeBoon = curGet == 7 ? false : true;
                    break;
                default:
                    wantTakeBoon = false;
                    break;
            }
            // 是否开启提示
            if (wantTakeBoon)
            {
                UIQuest.wantOpenUI = 2;
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIQuest);
            }
        }
        UnitySingleton<DataManager>.Instance.SearchNewFUn();
        UnitySingleton<UIManager>.Instance.ShowNewFunction();
        UnitySingleton<UIManager>.Instance.OnGuide(GuideTriggerType.FinishTask, data.nGroupID, data.nQuestID);
    }

    /// <summary>
    /// QuestManager.AddQuest decodes the quest blob and reports its quest id through qid. That id
    /// is used both for the lookup and for the guide trigger, because the message itself carries
    /// only the group id.
    /// </summary>
    private void OnAddQuset(CmdInfo cmd)
    {
        MSGS2C_QUESTADD data = MySerializer.Deserialize<MSGS2C_QUESTADD>(cmd.body);
        UnitySingleton<SoundManager>.Instance.PlaySoundForce(2015);
        int qid;
        UnitySingleton<QuestManager>.Instance.AddQuest(data.data, data.nGroupID, out qid);
        Quest q = UnitySingleton<QuestManager>.Instance.GetQuestByID(qid, data.nGroupID);

        if (q.m_nQuestType == EQuestType.QUESTTYPE_CARRIAGE)
        {
            UnitySingleton<UIManager>.Instance.ShowCarriage();
        }
        UnitySingleton<UIManager>.Instance.UpdateQuest();
        UnitySingleton<DataManager>.Instance.SearchNewFUn();
        UnitySingleton<UIManager>.Instance.ShowNewFunction();
        // Family and family-timetable quests only set the beFlashQuest flag, and only while the
        // quest window exists.
        if (q.m_nQuestType == EQuestType.QUESTTYPE_FAMILY || q.m_nQuestType == EQuestType.QUESTTYPE_FAMILYTTable)
        {
            if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIQuest))
            {
                UIQuest.beFlashQuest = true;
            }
        }
        // The guide call below needs only the ids, so the local quest reference is cleared first.
        q = null;
        UnitySingleton<UIManager>.Instance.OnGuide(GuideTriggerType.AcceptTask, data.nGroupID, qid);
    }

    /// <summary>
    /// Keeps the message in m_newTalk_ex and shows it at once only when no function UI is open.
    /// Otherwise it waits for DoNPCTalk_New to be called later. A newer message replaces one that
    /// was never shown.
    /// </summary>
    private void OnNewNPCTalk(CmdInfo cmd)
    {
        m_newTalk_ex = MySerializer.Deserialize<MSGS2C_OPENNEWTALKBOXEX>(cmd.body);
        if (!UnitySingleton<UIManager>.Instance.FunctionUIOpen())
        {
            DoNPCTalk_New();
        }
    }
    /// <summary>
    /// Style 1 shows the NPC talk panel and style 2 opens the talk box. Any other style is
    /// discarded. The field is cleared in every case, so a message is shown at most once and repeat
    /// calls do nothing.
    /// </summary>
    public void DoNPCTalk_New()
    {
        if (m_newTalk_ex == null)
        {
            return;
        }
        if (m_newTalk_ex.ucStyle == 1)
        {
            UnitySingleton<UIManager>.Instance.ShowNpcTalk(m_newTalk_ex);
        }
        else if (m_newTalk_ex.ucStyle == 2)
        {
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITalkBox);
            UITalkBox.ShowBox(m_newTalk_ex);
        }
        m_newTalk_ex = null;
    }

    /// <summary>
    /// Same deferral as OnNewNPCTalk, but for the older talk message type held in m_newTalk.
    /// </summary>
    private void OnNPCTalk(CmdInfo cmd)
    {
        m_newTalk = MySerializer.Deserialize<MSGS2C_OPENNEWTALKBOX>(cmd.body);
        if (!UnitySingleton<UIManager>.Instance.FunctionUIOpen())
        {
            DoNPCTalk();
        }
    }
    /// <summary>
    /// Mirrors DoNPCTalk_New for m_newTalk, with the same style values and the same clearing after
    /// one use.
    /// </summary>
    public void DoNPCTalk()
    {
        if (m_newTalk == null)
        {
            return;
        }
        if (m_newTalk.ucStyle == 1)
        {
            UnitySingleton<UIManager>.Instance.ShowNpcTalk(m_newTalk);
        }
        else if (m_newTalk.ucStyle == 2)
        {
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITalkBox);
            UITalkBox.ShowBox(m_newTalk);
        }
        m_newTalk = null;
    }
    /// <summary>
    /// Details without an NPC are ignored. The talk movie is queued with false as its last
    /// argument, where OnQuestGetDetail passes true.
    /// </summary>
    private void OnDetail(CmdInfo cmd)
    {
        MSGS2C_QUESTDETAIL data = MySerializer.Deserialize<MSGS2C_QUESTDETAIL>(cmd.body);
        if (data.npcID == 0)
        {
            return;
        }
        UnitySingleton<UIManager>.Instance.AddTalkMovie(data._candiliverdist, (int)data.groupID, (int)data.questID, 4, (int)data.npcID, false);
    }
    #endregion

    /// <summary>
    /// Sub-types: 1 begins a skill, 2 is a hit result, 3 a kill, 4 a skill end and 5 a learned
    /// level. Other values are ignored.
    /// </summary>
    private void OnSkillUseMSG(CmdInfo cmd)
    {
        MSGS2C_SKILL skillcmd = MySerializer.Deserialize<MSGS2C_SKILL>(cmd.body);

        switch (skillcmd.msgtype)
        {
            case 1:
                OnSkillUsed(cmd);
                break;
            case 3:
                OnMsgSkillDead(cmd);
                break;
            case 2:
                OnMsgSkillHurt(cmd);
                break;
            case 4:
                OnMsgSkillEnd(cmd);
                break;
            case 5:
                OnMsgSkillLearn(cmd);
                break;
        }
    }

    /// <summary>
    /// Stores the new level, then refreshes red-dot hints across all UIs, since a level change can
    /// alter what is upgradable.
    /// </summary>
    private void OnMsgSkillLearn(CmdInfo cmd)
    {
        MSGS2C_LEARN_SKILL m = MySerializer.Deserialize<MSGS2C_LEARN_SKILL>(cmd.body);
        UnitySingleton<DataManager>.Instance.UpdateMainPlayerSkill(m.nSkillID, m.nNewLevel);
        UIManager.Instance.ShowAllUIRedTip();
    }

    /// <summary>
    /// If the caster is not present on the client, the end message is dropped.
    /// </summary>
    private void OnMsgSkillEnd(CmdInfo cmd)
    {
        MSGS2C_SKILLEND skillcmd = MySerializer.Deserialize<MSGS2C_SKILLEND>(cmd.body);
        Role caster = ObjectManager.Instance.GetRole((uint)skillcmd.nCasterType, skillcmd.nCasterID);
        if (caster != null)
        {
            caster.EndSkill(skillcmd.nSkillID);
        }
    }

    /// <summary>
    /// HP is applied whenever the target exists, even if the attacker is unknown. Everything after
    /// that needs both roles.
    /// </summary>
    private void OnMsgSkillHurt(CmdInfo cmd)
    {
        MSGS2C_SKILLHURTRESULT skillcmd = MySerializer.Deserialize<MSGS2C_SKILLHURTRESULT>(cmd.body);
        Role target = ObjectManager.Instance.GetRole((uint)skillcmd.nTargetType, skillcmd.nTargetID);
        Role atker = ObjectManager.Instance.GetRole((uint)skillcmd.nCasterType, skillcmd.nCasterID);
        if (target == null)
        {
            return;
        }

        target.ChangeHp(skillcmd.nFinalHP);
        if (atker == null)
            return;
        // The DPS panel picks up only hits made by the main player, and only while it is open.
        if (atker.IsMain && UIDPS.bOpen)
        {
            UIDPS.info = skillcmd;
            UIDPS.bRefresh = true;
        }

        // When the main player, or a building the main player rides, is hit and nothing is
        // selected yet, the attacker is selected automatically.
        if (target.IsMain
            || (target.Type == ObjectType.NTYPE_BUILD && ((Building)target).IsMainRider)
            )
        {
            if (UnitySingleton<UIManager>.Instance.SelectObject == null && !atker.isMain)
            {
                    UnitySingleton<UIManager>.Instance.OnSelectObj(atker);
            }
        }

        // Damage numbers and hit effects are shown only for fights involving the main player,
        // their pet, their ridden building, their carriage or their summons, or on map 10002. Hits
        // between other roles only change HP.
        if (atker.isMain || target.isMain
            || (atker.Type == ObjectType.NTYPE_PET && ((Pet)atker).IsMainsPet)
            || (atker.Type == ObjectType.NTYPE_BUILD && ((Building)atker).IsMainRider)
            || (target.Type == ObjectType.NTYPE_BUILD && ((Building)target).IsMainRider)
            || target.ID == UnitySingleton<PlayerManager>.Instance.MainPlayer.CarriageID
            || (atker.Type == ObjectType.TYPE_SUMMON && ((Summon)atker).MasterID == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
            || SceneManager.CurMapID == 10002
            )
        {
            if (!LocalSetting.SysSetting.HideHurtShow)
                StartCoroutine(target.OnHurt(skillcmd.nHpHurt,
                    (uint)skillcmd.nEleHpHurt,
                    skillcmd.nFinalHP,
                    skillcmd.ucDodge,
                    skillcmd.ucCt,
                    skillcmd.ucHarmabsorb,
                    skillcmd.ucRebound,
                    skillcmd.unDelayTime,
                    skillcmd.nEleSkillIndex,
                    skillcmd.nEleType,
                    skillcmd.nNewEleHurt,
                    atker.Type == ObjectType.NTYPE_PET && ((Pet)atker).IsMainsPet));

            //人妖形变后不覆盖原型的buff特效
            if (!target.IsModelState(ModelState.Normal))
                return;

            // Effects are skipped for ids of 0 or less, when effect quality is set to 0, when no
            // skill data exists, on a dodge, and when the skill has no hit effect or its effect id
            // is 0.
            if (skillcmd.nSkillID <= 0)
                return;

            //受击特效
            int quality = LocalSetting.SysSetting.EffectQuality;
            if (quality == 0)
                return;


            if (atker.Type == ObjectType.NTYPE_PLAYER)
            {
                // A player's skill may name a separate playback skill, and that id replaces
                // nSkillID for the effect and sound lookups below.
                SkillProInfo pro = ((Player)atker).GetSkillPro(skillcmd.nSkillID);
                if (pro.playSkillID > 0)
                    skillcmd.nSkillID = pro.playSkillID;
            }

            
            SkillOne info = UnitySingleton<DataManager>.Instance.GetSkillByID(skillcmd.nSkillID);
            if (info == null)
                return;
            if (skillcmd.ucDodge != 0)
                return;

            if (info.behitEffect == null)
                return;

            if (info.behitEffect.EffectID == 0)
                return;

            // A hit voice is picked first, by gender for players and AI players or from the
            // monster table for monsters, and played; 0 is passed when neither applies. The
            // variable is then reused for the effect's own sound.
            int hitSound = 0;
            if (target.Type == ObjectType.NTYPE_PLAYER || target.Type == ObjectType.NTYPE_AI_PLAYER)
                hitSound = UnitySingleton<DataManager>.Instance.GetRoleSoundByIndex(info.behitEffect.SoundRoleIndex, (EGENDER)target.byGender);
            else if (target.Type == ObjectType.NTYPE_MONSTER)
            {
                MonsterBase mb = UnitySingleton<DataManager>.Instance.GetMonster(target.OrgName);
                if (mb != null)
                    hitSound = mb.GetSoundNameByIndex(info.behitEffect.SoundRoleIndex);
            }

            UnitySingleton<SoundManager>.Instance.PlaySoundForce(hitSound);

            hitSound = info.behitEffect.SoundID;
            int target_id = 0;
            // Type 4 effects stretch between two anchor points. With TargetType 1 the effect runs
            // from the attacker's BindPos to the target's BindPos and takes the attacker's
            // rotation. Otherwise it runs from the target's BindPosOther to the attacker's
            // BindPosOther and takes the target's rotation.
            if (info.behitEffect.EType == 4)
            {
                //拉扯——不能中招
                if (target != null && atker != null)
                {

                    Transform t1 =
                        info.behitEffect.TargetType == 1
                            ? atker.GetBindPos(info.behitEffect.BindPos)
                            : target.GetBindPos(info.behitEffect.BindPosOther);

                    Transform t2 =
                        info.behitEffect.TargetType != 1
                            ? atker.GetBindPos(info.behitEffect.BindPosOther)
                            : target.GetBindPos(info.behitEffect.BindPos);


                    Quaternion qua =
                        info.behitEffect.TargetType != 1
                            ? target.transform.rotation
                            : atker.transform.rotation;

                    StartCoroutine(UnitySingleton<EffectManager>.Instance.PlayerEffect(info.behitEffect.EffectID,
                        t1, t2,
                        info.behitEffect.LastTime, info.behitEffect.bLoop, info.behitEffect.Speed,
                        info.behitEffect.MaxDistance, qua,
                        hitSound, info.behitEffect.DelayTime, info.behitEffect.Scale, 0, 0, 0, null));

                    target = null;
                    atker = null;
                }
            }
            else
            {
                if (target != null)
                {
                    // Any other type plays on the target's BindPos. The billboard faces the
                    // attacker when BillBoardTargetType is 1, and the target otherwise.
                    Transform billBoard =
                        info.behitEffect.BillBoardTargetType == 1
                            ? atker.transform
                            : target.transform;

                    StartCoroutine(UnitySingleton<EffectManager>.Instance.PlayerEffect(info.behitEffect.EffectID,
                        target.GetBindPos(info.behitEffect.BindPos),
                        info.behitEffect.LastTime, info.behitEffect.bLoop, Quaternion.identity, hitSound,
                        info.behitEffect.DelayTime, target, 1, 0,
                        info.behitEffect.Scale, info.behitEffect.haveBillBoard, billBoard));

                    target.AddToEffectList(target_id);
                    target = null;
                    atker = null;
                }
            }
        }
    }

    /// <summary>
    /// ObjectManager.Death receives the target type, the target id and the killer id.
    /// </summary>
    private void OnMsgSkillDead(CmdInfo cmd)
    {
        MSGS2C_SKILLATKDEAD m = MySerializer.Deserialize<MSGS2C_SKILLATKDEAD>(cmd.body);
        ObjectManager.Instance.Death(m.nTargetType, m.nTargetID, m.nCasterID);
    }

    /// <summary>
    /// byType 35 adds a skill and 36 deletes one. Other values are ignored.
    /// </summary>
    private void OnSkillMsg(CmdInfo cmd)
    {
        MSGC2S_SKILL skillcmd = MySerializer.Deserialize<MSGC2S_SKILL>(cmd.body);

        switch (skillcmd.byType)
        {
            case 35:
                OnAddSkill(cmd);
                break;
            case 36:
                OnDelSkill(cmd);
                break;
        }
    }

    /// <summary>
    /// After any change to the skill set, the auto-fight list is rebuilt so that auto combat never
    /// uses a stale list.
    /// </summary>
    private void OnAddSkill(CmdInfo cmd)
    {
        MSGS2C_PLAYERADDSKILL m = MySerializer.Deserialize<MSGS2C_PLAYERADDSKILL>(cmd.body);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.AddSkillInfo(m.nSkillID, m.nSkillLevel, m.nSkillCD, m.nChargeCount);
        UnitySingleton<DataManager>.Instance.InitPlayerAutoFightSkillList();
    }

    private void OnDelSkill(CmdInfo cmd)
    {
        MSGS2C_PLAYERDELSKILL m = MySerializer.Deserialize<MSGS2C_PLAYERDELSKILL>(cmd.body);
        UnitySingleton<DataManager>.Instance.DelSkill(m.nSkillID);
        UnitySingleton<DataManager>.Instance.InitPlayerAutoFightSkillList();
    }

    /// <summary>
    /// Players are skipped while transformed or hidden from the manager. A mapped playback skill is
    /// played at level 1 in place of the real skill. For the main player the use time and cooldown
    /// UI are updated as well.
    /// </summary>
    private void OnSkillUsed(CmdInfo cmd)
    {
        MSGS2C_BEGINSKILL skillcmd = MySerializer.Deserialize<MSGS2C_BEGINSKILL>(cmd.body);

        Role skilluser = ObjectManager.Instance.GetRole((uint)skillcmd.nCasterType, skillcmd.nCasterID);


        if (skilluser != null)
        {
            if (skilluser.Type == ObjectType.NTYPE_PLAYER)
            {
                if (!skilluser.IsModelState(ModelState.Normal))
                    return;
                if (!((Player)skilluser).ShowInManager)
                    return;
                SkillProInfo pro = ((Player)skilluser).GetSkillPro(skillcmd.nSkillID);
                if (pro.playSkillID > 0)
                    skilluser.PlaySkill(pro.playSkillID, 1, (int)skillcmd.nTargetID, skillcmd.nTargetType, skillcmd.nCasterFaceDir);
                else
                    skilluser.PlaySkill(skillcmd.nSkillID, skillcmd.nSkillLevel, (int)skillcmd.nTargetID, skillcmd.nTargetType, skillcmd.nCasterFaceDir);
                if (skilluser.isMain)
                {
                    UnitySingleton<DataManager>.Instance.UpdateSkillUseTime(Global.ServerTime, skillcmd.nSkillID);
                    UnitySingleton<UIManager>.Instance.SetSkillTime(skillcmd.nSkillID);
                }
            }
            else
            {
                // A building the main player rides records its own skill use time from the
                // message. Every non-player caster then plays the skill with its real id and
                // level.
                if (skilluser.Type == ObjectType.NTYPE_BUILD
                    && ((Building)skilluser).IsMainRider)
                {
                    ((Building)skilluser).SetBuildingSkillTime((uint)skillcmd.nSkillID, skillcmd.nSkillUseTime);
                    UnitySingleton<UIManager>.Instance.SetSkillTime(skillcmd.nSkillID);
                }

                skilluser.PlaySkill(skillcmd.nSkillID, skillcmd.nSkillLevel, (int)skillcmd.nTargetID, skillcmd.nTargetType, skillcmd.nCasterFaceDir);
            }
        }
    }

    #region  锻造系统

    private void OnForging(CmdInfo cmd)
    {
        MSGS2C_MANUFACTURE m = MySerializer.Deserialize<MSGS2C_MANUFACTURE>(cmd.body);
    }
    #endregion

    #region 套装转移
    /// <summary>
    /// Sub-type 1 is a transfer result and 2 asks for confirmation. Other values are ignored.
    /// </summary>
    private void OnInherit(CmdInfo cmd)
    {
        MSGS2C_INHERIT m = MySerializer.Deserialize<MSGS2C_INHERIT>(cmd.body);

        switch (m.msgtype)
        {
            case 1:
                OnInheritResult(cmd);
                break;
            case 2:
                OnInheritSuitInfo(cmd);
                break;
        }
    }

    /// <summary>
    /// Only sets the refine tip flag, and only while the equipment UI exists.
    /// </summary>
    private void OnInheritResult(CmdInfo cmd)
    {
        MSGS2C_INHERIT_RESULT m = MySerializer.Deserialize<MSGS2C_INHERIT_RESULT>(cmd.body);

        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIEquipment))
        {
            UIEquipment.showRefineTip = true;
        }
    }

    /// <summary>
    /// The message is passed along with the tip, so the RemoveSuit confirmation handler has the
    /// suit data when the player answers.
    /// </summary>
    private void OnInheritSuitInfo(CmdInfo cmd)
    {
        MSGS2C_INHERIT_QUESTFORWARD m = MySerializer.Deserialize<MSGS2C_INHERIT_QUESTFORWARD>(cmd.body);
        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 501763, MessageDisposType.RemoveSuit, null, m);
    }
    #endregion

    #region 镶嵌
    /// <summary>
    /// Only the GameConst.MSGTYPE_ASTGEM_INLAY sub-type is handled.
    /// </summary>
    private void OnInlay(CmdInfo cmd)
    {
        MSGS2C_INLAY m = MySerializer.Deserialize<MSGS2C_INLAY>(cmd.body);
        switch (m.msgtype)
        {
            case GameConst.MSGTYPE_ASTGEM_INLAY:
                OnInlayResult(cmd);
                break;
        }
    }

    /// <summary>
    /// The equipment UI refresh is flagged only while that UI exists, but the red-dot hints are
    /// refreshed in every case.
    /// </summary>
    private void OnInlayResult(CmdInfo cmd)
    {
        MSGS2C_INLAY_RESULT m = MySerializer.Deserialize<MSGS2C_INLAY_RESULT>(cmd.body);

        if(UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIEquipment) != null)
        {
            UIEquipment.bRefreshInlayGood = true;
        }

        UIManager.Instance.ShowAllUIRedTip();
    }
    #endregion
}
