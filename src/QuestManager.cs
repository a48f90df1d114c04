/*
 * Keeps the player's quest state on the client and turns it into UI decisions and pathfinding.
 * Server data arrives through SetData, AddQuest, QuestComplete, SubmitQuest, UpdateQuestValue and
 * the adventure updates, while NpcQuestInfo.SetData fills the NPC tables. Init must run first,
 * because it creates the collections these use. From that state the class reports what an NPC
 * offers or awaits, rebuilds the takeable list, and in QuestFindWay chooses to walk, open a
 * window, play dialogue or offer to abandon. FixedUpdate runs a pending path once and checks the
 * server date every 120 seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

class QuestManager : UnitySingleton<QuestManager>, IManager
{
    /// <summary>
    /// Values returned by GetNPCQuestShow; GetNpcQuestShow_M maps them to head effects, and -1 to
    /// no effect.
    /// </summary>
    enum QuestShowType
    {
        NULL = -1,
        CanGet = 10,
        CanComplete = 12,
        isDoing = 11,
    }
    /// <summary>
    /// Running quests by group id, then by quest id; submitted quests stay here, marked complete,
    /// until DelQuest or DelQuestGroup removes them.
    /// </summary>
    private Dictionary<int, QuestGroup> m_mRunningQuest;
    /// <summary>
    /// Rebuilt from scratch by GetCanGetList; Get_NpcQuestInfoByID reads whatever the last rebuild
    /// left.
    /// </summary>
    public List<_NpcQuestInfo> QuestCanGetList;
    /// <summary>
    /// Flat list of active quests, filled by Quest.SetData and trimmed by SubmitQuest and DelQuest;
    /// the type checks read it.
    /// </summary>
    public List<Quest> NowQuestList;
    /// <summary>
    /// NPC name to the quests it gives and receives; ClearOtherData empties it.
    /// </summary>
    public Dictionary<string, NpcQuestList> npcList;
    public Dictionary<int, Dictionary<int, _NpcQuestInfo>> npcListIndex;
    /// <summary>
    /// Completion log by group id, then quest id. An entry means the quest was finished at least
    /// once; for quests with a redo limit above 0, the count resets when the server date changes.
    /// </summary>
    private Dictionary<int, Dictionary<int, QuestLogItem>> questLogs;
    /// <summary>
    /// Quest id to NPC name per group, filled by NpcQuestInfo.SetData. listTofindSend holds the NPC
    /// that receives a finished quest, and listTofindGet holds the NPC that hands it out.
    /// </summary>
    public Dictionary<int, Dictionary<int, string>> listTofindSend;
    public Dictionary<int, Dictionary<int, string>> listTofindGet;
    public List<QusetScrolllist> scrollList;

    public bool Init()
    {
        m_mRunningQuest = new Dictionary<int, QuestGroup>();
        questLogs = new Dictionary<int, Dictionary<int, QuestLogItem>>();
        NowQuestList = new List<Quest>();
        QuestCanGetList = new List<_NpcQuestInfo>();    
        listTofindSend = new Dictionary<int, Dictionary<int, string>>();
        npcList = new Dictionary<string, NpcQuestList>();
        npcListIndex = new Dictionary<int, Dictionary<int, _NpcQuestInfo>>();
        listTofindGet = new Dictionary<int, Dictionary<int, string>>();
        questRangeList = new Dictionary<int, List<QuestRangeInfo>>();
        scrollList = new List<QusetScrolllist>();
        return true;
    }
    
    
    /// <summary>
    /// True only when the group is running and still holds a quest; submitted quests remain in
    /// their group, so they count.
    /// </summary>
    private bool GroupHaveQuestDoing(int gID)
    {
        if (m_mRunningQuest.ContainsKey(gID) == false)
        {
            return false;
        }
        QuestGroup qGroup = m_mRunningQuest[gID];
        if (qGroup.m_mQuests.Count > 0)
        {
            return true;
        }
        else
            return false;
    }
    public _NpcQuestInfo GetReciveQuest(int gID, int qID)
    {
        if (npcListIndex.ContainsKey(gID))
        {
            if (npcListIndex[gID].ContainsKey(qID))
            {
                return npcListIndex[gID][qID] ; 
            }
            return null;
        }
        return null;
    }
    /// <summary>
    /// Despite the name, returns how many times the quest was finished, and 0 when it has no log.
    /// </summary>
    public int QuestIsDoing(int groupID, int questID)
    { 
        if(!questLogs.ContainsKey( groupID))
            return 0;
        if(!questLogs[groupID].ContainsKey(questID))
            return 0;
        return questLogs[groupID][questID].nAlreadyDoneTimes;
    }
    /// <summary>
    /// 查找任务送达某NPC是谁
    /// </summary>
    public  string FindQuestNpcSend(int questID, int groupID)
    { 
        if (listTofindSend.ContainsKey(groupID))
        {
            if(listTofindSend[groupID].ContainsKey(questID))
            {
                return listTofindSend[groupID][questID];
            }
            return string.Empty;
        }
        return string.Empty;
    }
    /// <summary>
    /// 查找任务某NPC接取的NPCname
    /// </summary>
    public string FindQuestNpcGet(int questID, int groupID)
    {
        if (listTofindGet.ContainsKey(groupID))
        {
            if (listTofindGet[groupID].ContainsKey(questID))
            {
                return listTofindGet[groupID][questID];
            }
            return string.Empty;
        }
        return string.Empty;
    }
    /// <summary>
    /// 获取该任务NPC是否显示
    /// </summary>
    public int GetNPCQuestShow(int questID, int groupID)
    {
        // Looks up the giving NPC and reports that NPC's overall state, not just this quest's; an
        // unknown quest yields an empty name, which is not in npcList, so the result is -1.
        return GetNPCQuestShow(FindQuestNpcGet(questID, groupID));
    }
    /// <summary>
    /// 任务点击头像的特效显示
    /// </summary>
    public string GetNpcQuestShow_M(string npcName)
    {
        string ret = string.Empty;
        QuestShowType qType = (QuestShowType)GetNPCQuestShow(npcName);
        switch (qType)
        {
            case QuestShowType.CanGet: ret = "effect_gantanhao_00"; break;
            case QuestShowType.isDoing: ret = "effect_wenhao_01"; break;
            case QuestShowType.CanComplete: ret = "effect_wenhao_00"; break;
        }
        return ret;
    }
    /// <summary>
    /// 查询某NPC 可接任务或者可完成任务的类型。
    /// </summary>
    public int GetNPCQuestShow(string npcName)
    {
        // Priority: any deliverable quest at this NPC returns CanComplete at once. After the full
        // scan, a takeable quest beats one in progress, and otherwise the result is -1.
        if (npcList.ContainsKey(npcName) == false)
        {
            return -1;
        }
        if (PlayerManager.Instance.MainPlayer == null)
        {
            Debug.LogError("MainPlayer Is NULL");
            return -1;
        }
        NpcQuestList npcquest = npcList[npcName];
        bool canGet = false;
        bool isDoing = false;
        int mideLv = PlayerManager.Instance.MainPlayer.byLevel;
        byte camp = PlayerManager.Instance.MainPlayer.m_btCamp;
        //送达任务
        for (int i = 0; i < npcquest.questSendList.Count; ++i)
        { 
            for (int j = 0; j < npcquest.questSendList[i].npcQusetLists.Count; j++)
            {
                //它是送达任务
               var quest = GetQuestByID(npcquest.questSendList[i].npcQusetLists[j].QuestID,npcquest.questSendList[i].groupID);
               if(quest!=null)
               {
                   if(quest.mQuestState == EQuestState.QUEST_STATE_CANDILIVER)
                       return (int)QuestShowType.CanComplete;
                   else
                       if(quest.mQuestState == EQuestState.QUEST_STATE_DOING)
                       {
                           isDoing = true;
                       }
               }
            }
        }
        for (int i = 0;  i<npcquest.questGetList.Count; ++i)
        {
            for (int j = 0; j < npcquest.questGetList[i].npcQusetLists.Count; j++)
            {
                _NpcQuestInfo qInfo = npcquest.questGetList[i].npcQusetLists[j];
                int qLv = qInfo.nQuestLevel;
                // Camp 0 means open to every camp; otherwise the player's camp must match.
                if (qInfo.nQuestCamp != 0 && camp != qInfo.nQuestCamp)
                {
                    continue;
                }
                // A running family quest marks the NPC as in progress and ends the scan of this
                // group's list.
                if (qInfo.nQuestType == EQuestType.QUESTTYPE_FAMILY && BGetQuestByType( EQuestType.QUESTTYPE_FAMILY))
                {
                    isDoing = true;
                    break;
                }
                if (qInfo.nQuestType == EQuestType.QUESTTYPE_ADVENTURE)
                {
                    // An adventure already running, or the adventure counter reaching totalcount,
                    // clears canGet and ends this group's scan; this overrides any takeable quest
                    // found earlier.
                    if (BGetQuestByType(EQuestType.QUESTTYPE_ADVENTURE)
                        || PlayerManager.Instance.MainPlayer.GetIntData(DataManager.Instance.adventureConfig.script) >= DataManager.Instance.adventureConfig.totalcount)
                    {
                        canGet = false;
                        break;
                    }
                }

                // Type 0, branch and family need the player's level to reach the quest level, and
                // family also needs the trade quest counter below its limit; types numbered 100
                // and up pass with no level check.
                if ((qInfo.nQuestType == 0 && qLv <= mideLv) //经验任务
                     ||
                    (qInfo.nQuestType == EQuestType.QUESTTYPE_BRANCH && qLv <= mideLv) //普通任务
                    ||
                    (qInfo.nQuestType == EQuestType.QUESTTYPE_FAMILY && qLv <= mideLv
                       && PlayerManager.Instance.MainPlayer.GetIntData(TradeManager.Instance.tradeConfig.QuestScript) < TradeManager.Instance.tradeConfig.QuestCount)//商会任务
                     ||
                     ((int)qInfo.nQuestType >= 100 && qInfo.nQuestType != EQuestType.QUESTTYPE_FAMILY)   //活动任务类型
                     )
                {
                    // Already running, so it is not offered again.
                    if (GetQuestByID(qInfo.QuestID, npcquest.questGetList[i].groupID) != null)
                    {
                        continue;
                    }
                    QuestLogItem qLog = GetQuestLog(qInfo.QuestID, npcquest.questGetList[i].groupID);
                    if (qLog != null)
                    {
                        // Types 0 and branch are one-time, so any log hides them. Other types hide
                        // once the done count reaches nQuestRedoTime; with a limit of 3, a count
                        // of 2 still allows a third run.
                        if(qInfo.nQuestType == EQuestType.QUESTTYPE_BRANCH || qInfo.nQuestType == 0)
                        {
                            continue;
                        }
                        if (qLog.nAlreadyDoneTimes >= qInfo.nQuestRedoTime)
                        {
                            continue;
                        }
                    }
                    //任务可以接
                    bool ispde = true;
                    //判断前置任务 && 或
                    for (int pre = 0; pre < qInfo.m_vPreQuests.Count; pre++)
                     {
                         // Every AND prerequisite needs a log with at least one completion; the
                         // first one missing rules the quest out.
                         QuestLogItem qPre = GetQuestLog(qInfo.m_vPreQuests[pre].questID, qInfo.m_vPreQuests[pre].groupID);
                         if (qPre == null || qPre.nAlreadyDoneTimes == 0)
                         {
                             ispde = false;
                             break;
                         }
                         qPre = null;
                     }
                     //|| 是.
                     if (ispde)
                     for (int pre = 0; pre < qInfo.m_vPreorQuests.Count; pre++)
                     {
                         // An empty OR list leaves ispde true. Otherwise it ends true only if some
                         // entry is done: with entries not done and then done, it turns false and
                         // then true, and stops.
                         QuestLogItem qPre = GetQuestLog(qInfo.m_vPreorQuests[pre].questID, qInfo.m_vPreorQuests[pre].groupID);
                         if (qPre == null || qPre.nAlreadyDoneTimes == 0)
                         {
                             ispde = false;
                             continue;
                         }
                         ispde = true;
                         break;
                     }

                     if (ispde)
                     {
                         canGet = true;
                     }
                     qInfo = null;
                }
            }
        }
        if (canGet)
        {
            return (int)QuestShowType.CanGet;
        }
        if (isDoing)
        { 
            return (int)QuestShowType.isDoing;
        }
        return (int)QuestShowType.NULL;
    }
    /// <summary>
    /// 检查任务时间是否在有效日期
    /// </summary>
    private bool CheckQuestTime(ulong cTime)
    {
        // Compares calendar dates in server UTC: true only when cTime falls on the same year,
        // month and day as the current server time.
        DateTime logTime = Helper.GetServerUTCTime((long)cTime);
        DateTime currTime = Helper.GetServerUTCTime();
        if (logTime.Year == currTime.Year
            && logTime.Month == currTime.Month
            && logTime.Day == currTime.Day)
        {
            return true;
        }
        return false;
    }
    private bool questGruopInNoAccept(int gID)
    {
        // True when no entry of QuestCanGetList belongs to the group.
        for(int i = 0; i<QuestCanGetList.Count; i++)
        {
            if( QuestCanGetList[i].groupID == gID)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Rebuilds QuestCanGetList by scanning every NPC's given quests, using the same running, log
    /// and prerequisite checks as GetNPCQuestShow, followed by the per-type limits below.
    /// </summary>
    public void GetCanGetList()
    {
        // The list is cleared first, so with no main player it stays empty.
        QuestCanGetList.Clear();
        if (PlayerManager.Instance.MainPlayer == null)
            return;
        int mLv = PlayerManager.Instance.MainPlayer.byLevel;
        int mTrade = (int)TradeManager.Instance.GetMainTradeID();
        byte camp = PlayerManager.Instance.MainPlayer.m_btCamp;
        // Seeded from the active list, so a type already running adds nothing; the first takeable
        // quest of a type sets its flag, so at most one of each of these types is added.
        bool isFamily = BGetQuestByType(EQuestType.QUESTTYPE_FAMILY);
        bool isTreasures = BGetQuestByType(EQuestType.QUESTTYPE_TREASURES);
        bool isAdventure = BGetQuestByType(EQuestType.QUESTTYPE_ADVENTURE);
        bool isCarriage = BGetQuestByType(EQuestType.QUESTTYPE_CARRIAGE);
        foreach (NpcQuestList npc in npcList.Values)
        {
            for (int  i = 0;  i<npc.questGetList.Count; i++)
            {
                for (int j = 0; j < npc.questGetList[i].npcQusetLists.Count; j++)
                {
                    _NpcQuestInfo qInfo = npc.questGetList[i].npcQusetLists[j];
                    int qLv = qInfo.nQuestLevel;
                    //检查阵营
                    if (qInfo.nQuestCamp != 0 && camp != qInfo.nQuestCamp)
                        continue;
                    // Type 0, branch and job quests pass without a level check here; QuestFindWay
                    // later sends players below the level to the stronger window instead.
                    if (qInfo.nQuestType == 0 //经验任务
                        || (qInfo.nQuestType == EQuestType.QUESTTYPE_FAMILY && qLv <= mLv) //商会任务
                        || (qInfo.nQuestType == EQuestType.QUESTTYPE_CARRIAGE && qLv <= mLv)
                        || qInfo.nQuestType == EQuestType.QUESTTYPE_BRANCH ||       //活动任务类型
                        qInfo.nQuestType == EQuestType.QUESTTYPE_JOB
                        )
                    {
                        if (GetQuestByID(qInfo.QuestID, qInfo.groupID) != null)
                        {
                            continue;
                        }
                        QuestLogItem qlog = GetQuestLog(qInfo.QuestID, qInfo.groupID);
                        if (qlog != null)
                        {
                            if(qInfo.nQuestType == EQuestType.QUESTTYPE_BRANCH || qInfo.nQuestType == 0)
                                continue;
                            if (qlog.nAlreadyDoneTimes >= qInfo.nQuestRedoTime)
                                continue;
                        }
                        //任务可以接
                        bool ispde = true;
                        //判断前置任务 && 或
                        for (int pre = 0; pre < qInfo.m_vPreQuests.Count; pre++)
                        {
                            QuestLogItem qPre = GetQuestLog(qInfo.m_vPreQuests[pre].questID, qInfo.m_vPreQuests[pre].groupID);
                            if (qPre == null || qPre.nAlreadyDoneTimes == 0)
                            {
                                ispde = false;
                                break;
                            }
                            qPre = null;
                        }
                        //|| 是.
                        if (ispde)
                        for (int pre = 0; pre < qInfo.m_vPreorQuests.Count; pre++)
                        {
                            QuestLogItem qPre = GetQuestLog(qInfo.m_vPreorQuests[pre].questID, qInfo.m_vPreorQuests[pre].groupID);
                            if (qPre == null || qPre.nAlreadyDoneTimes == 0)
                            {
                                ispde = false;
                                continue;
                            }
                            ispde = true;
                            break;
                        }
                        // Family quests also require a trade group, and id 0 means none.
                        if (qInfo.nQuestType == EQuestType.QUESTTYPE_FAMILY && TradeManager.Instance.GetMainTradeID() == 0)
                        {
                            ispde = false;
                        }
                        
                        if (ispde &&  qInfo.nQuestType != EQuestType.QUESTTYPE_BOUNTY)
                        {
                            if (qInfo.nQuestType == EQuestType.QUESTTYPE_FAMILY)
                            {
                                // Family needs the trade quest counter below QuestCount, treasures
                                // the TreasureCount value below the configured total, adventure
                                // its counter below totalcount, and carriage the CarriageCount
                                // value below TotalCount.
                                if (!isFamily && PlayerManager.Instance.MainPlayer.GetIntData(TradeManager.Instance.tradeConfig.QuestScript) < TradeManager.Instance.tradeConfig.QuestCount)
                                {
                                    isFamily = true;
                                    QuestCanGetList.Add(qInfo);
                                }
                            }
                            else if (qInfo.nQuestType == EQuestType.QUESTTYPE_TREASURES)
                            {
                                if (!isTreasures && PlayerManager.Instance.MainPlayer.GetIntData("TreasureCount") < DataManager.Instance.GetTreasuresCount())
                                {   
                                    isTreasures = true;
                                    QuestCanGetList.Add(qInfo);
                                }
                            }
                            else if (qInfo.nQuestType == EQuestType.QUESTTYPE_ADVENTURE)
                            {
                                if (!isAdventure && 
                                    PlayerManager.Instance.MainPlayer.GetIntData(DataManager.Instance.adventureConfig.script) < DataManager.Instance.adventureConfig.totalcount)
                                {
                                    isAdventure = true;
                                    QuestCanGetList.Add(qInfo);
                                }
                            }
                            else if (qInfo.nQuestType == EQuestType.QUESTTYPE_CARRIAGE)
                            {
                                if (!isCarriage && DataManager.Instance.carriageConfig.misc.TotalCount > PlayerManager.Instance.MainPlayer.GetIntData("CarriageCount") )
                                {
                                    isCarriage = true;
                                    QuestCanGetList.Add(qInfo);
                                }
                            }
                            else
                            {
                                QuestCanGetList.Add(qInfo);
                            }                        
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// NowQuestList only receives quests read in a state other than failed or none, so this search
    /// sees only those.
    /// </summary>
    private bool BGetQuestByType(EQuestType type)
    {
        for (int i = 0; i < NowQuestList.Count; i++)
        {
            if (NowQuestList[i].m_nQuestType == type)
            {
                return true;
            }
        }
        return false;
    }
    public Quest GetQuestByType(EQuestType type)
    {
        for (int i = 0; i < NowQuestList.Count; i++)
        {
            if (NowQuestList[i].m_nQuestType == type)
            {
                return NowQuestList[i];
            }
        }
        return null;
    }
    public bool CanGetQuest(int gid,int qid)
    {
        // Rebuilds the whole takeable list on every call before searching it.
        GetCanGetList();
        for (int i = 0; i < QuestCanGetList.Count; i++)
        {
            if(QuestCanGetList[i].groupID == gid
                &&  QuestCanGetList[i].QuestID == qid)
            {
                return true;
            }
        }
        return false;
    }
    public Quest Get_NpcQuestInfoByID(int qID, int gID)
    {
        for (int i = 0; i < QuestCanGetList.Count; i++)
        {
            if (QuestCanGetList[i].groupID == gID
                && QuestCanGetList[i].QuestID == qID)
            {
                // Returns a new display Quest built from the definition, not a running quest.
                return NpcQuestInfoToQuest(QuestCanGetList[i]);
            }
        }
        return null;
    }

    /// <summary>
    /// Looks only in running groups, which also hold submitted quests marked complete.
    /// </summary>
    public Quest GetQuestByID(int qID, int gID)
    {
        if(m_mRunningQuest.ContainsKey(gID))
        {
            if(m_mRunningQuest[gID].m_mQuests.ContainsKey(qID))
            {
                return m_mRunningQuest[gID].m_mQuests[qID];
            }
            return null;
        }
        return null;
    }
    public bool QuestIsAccept(int qID, int gID)
    {
        // A quest counts as accepted when it is running or has ever been logged.
        if(GetQuestByID(qID,gID) == null && GetQuestLog(qID,gID) ==null)
        {
            return false;
        }
        return true;
    }
    public QuestLogItem GetQuestLog(int qID, int gID)
    {
        if(questLogs.ContainsKey(gID))
        {
            if(questLogs[gID].ContainsKey(qID))
            {
                return questLogs[gID][qID];
            }
            return null;
        }
        return null;
    }
    /// <summary>
    /// Counts the distinct logged quests of a group, not their completions.
    /// </summary>
    public int GetScrollQuestLogNum(int gID)
    {
        if(questLogs.ContainsKey(gID))
        {
            return questLogs[gID].Count;
        }
        return 0;
    }
    public void UpdateQuestValue(MSGS2C_UPDATEQUESTVAR updateValue)
    {
        Quest quest = GetQuestByID(updateValue.nQuestID, updateValue.nGroupID);
        if (quest == null)
        {
            return;
        }
        if (quest.m_mQuestVariable == null || PlayerManager.Instance.MainPlayer == null )
        {
            return;
        }
        // Unknown variable names are ignored.
        if (quest.m_mQuestVariable.ContainsKey(updateValue.szValName) == false)
        {   
            return;
        }

        quest.m_mQuestVariable[updateValue.szValName].m_nCurrentValue = updateValue.nValue;
        foreach (QuestVariable var in quest.m_mQuestVariable.Values)
        {
            // The first unfinished variable, while auto-pathing is on for both the player and the
            // quest, re-targets the path with the remaining count and ends the loop; final 10 and
            // current 4 send a target count of 6.
            if (var.m_nCurrentValue < var.m_nFinalValue && PlayerManager.Instance.MainPlayer.IsFindWay &&  quest.m_bAutoFindTheWay)
            {
                SetFindInfo(DataManager.Instance.GetOldName(var.m_nVarDesc), var.m_nFinalValue - var.m_nCurrentValue, quest.GroupID, quest.m_nQuestID);
                FindRole();
                break;
            }
            //完成任务清除地图上的光圈
            if (var.m_nFinalValue > 0 && var.m_nFinalValue == var.m_nCurrentValue)
            {
                // A finished variable removes the gather effect from every monster with that name;
                // an index of 0 means no effect is attached.
                string orgname = DataManager.Instance.GetOldName(var.m_nVarDesc);
                List<Monster> monsters = MonsterManager.Instance.GetMonster(orgname);
                for (int i = 0; i < monsters.Count; i++)
                {
                    if (monsters[i].gatherEffectIndex != 0)
                    {
                        EffectManager.Instance.DestroyEffectInIndex(monsters[i].gatherEffectIndex);
                    }
                }
            }
        }
    }
    public void AddGroup(QuestGroup group)
    {
        // Dictionary.Add throws if the group id is already registered.
        m_mRunningQuest.Add(group.m_nGroupID, group);
    }
    /// <summary>
    /// Pending path target: the name to seek, the count still needed and the quest's ids; FindRole
    /// consumes it.
    /// </summary>
    public class FindInfo
    {
        public string name = string.Empty;
        public int num;
        public int gid;
        public int qid;
    }
    public bool bAutoDoQuest;
    FindInfo findInfo = null;
    /// <summary>
    /// Static so that OnEvnetSend, a static callback, can read the quest chosen for abandoning.
    /// </summary>
    private static int disbandGid;
    private static int disbandQid;
    public void AddQuest(byte[] bytes, int groupID, out int questID)
    {
        questID = 0;
        if (bytes == null)
        {
            Debug.LogError("AddQuest  bytes == null");
            return;
        }
        try
        {
            // Only the newest quest keeps the just-received flag, which SortValue turns into the
            // top position.
            for (int i = 0; i < NowQuestList.Count; i++)
                NowQuestList[i].Setm_QuestNowGetValue(0);
            BinarySerializer xe = new BinarySerializer(bytes, 0);
            Quest curquest = new Quest(groupID);
            // Quest.SetData may add the quest to NowQuestList before the duplicate check below
            // runs.
            curquest.SetData(xe);
            curquest.Setm_QuestNowGetValue(1);
            // questID is set before the checks below, so callers receive it even when the quest is
            // rejected as a duplicate.
            questID = curquest.m_nQuestID;
            if (GetQuestByID(curquest.m_nQuestID,groupID) != null)
            {
                if(LOG.LogError)
                    Debug.LogError("任务已有，gid"+groupID +"  qId: "+curquest.m_nQuestID);
                return;
            }
        
            // The group must already be registered; otherwise the indexer throws and the empty
            // catch ends the call.
            m_mRunningQuest[groupID].m_mQuests.Add(curquest.m_nQuestID, curquest);
            updateIcon(curquest.m_nQuestID, groupID);
            // Bounty quests do not start auto-pathing here.
            if (curquest.m_bAutoFindTheWay && curquest.m_nQuestType != EQuestType.QUESTTYPE_BOUNTY)
            {
                string name = string.Empty;
                string candistname = string.Empty;
                int findnum = 0;
                candistname = DataManager.Instance.GetOldName(curquest.m_nCandiliverdist);

                // With no variables, the target is the delivery destination; otherwise it is the
                // first variable's name with its full final value.
                if (curquest.m_mQuestVariable.Count == 0)
                {
                    name = candistname;
                }
                else
                {
                    foreach (QuestVariable var in curquest.m_mQuestVariable.Values)
                    {
                        name = DataManager.Instance.GetOldName(var.m_nVarDesc);
                        findnum = var.m_nFinalValue;
                        break;
                    }
                }
                // Escort quests go straight to the player's path request with the carriage flag
                // set, bypassing QuestFindWay.
                if(curquest.m_nQuestType != EQuestType.QUESTTYPE_CARRIAGE)
                { 
                    SetFindInfo(name, findnum, groupID, curquest.m_nQuestID);
                    FindRole();
                }
                else
                {
                    PlayerManager.Instance.MainPlayer.FindRole(name, 0, groupID, curquest.m_nQuestID, EQuestState.NULL, null, curquest.m_nQuestType == EQuestType.QUESTTYPE_CARRIAGE);//追护送NPC
                }
            
            }
            //完成任务描述里角色身上的光圈
            foreach (QuestVariable var in curquest.m_mQuestVariable.Values)
            {
                string name = DataManager.Instance.GetOldName(var.m_nVarDesc);
                // A variable with no name ends the whole method, so later variables get no effect.
                if (name == null)
                {
                    return;
                }
                // Each unfinished variable marks every monster of that name with the configured
                // effect, when one exists.
                if (var.m_nFinalValue > 0 && var.m_nFinalValue != var.m_nCurrentValue)
                {
                    int effectID = DataManager.Instance.GetMonsterEffectID(name);
                    if (effectID > 0)
                    {
                        List<Monster> monsters = MonsterManager.Instance.GetMonster(name);
                        for (int i = 0; i < monsters.Count; i++)
                        {
                            EffectManager.Instance.PlaySimpleOnRole(effectID, monsters[i], (int)EBodyPart.EBIND_ROOT, -1, true, 5, true);
                        }
                    }
                }
            }

            xe = null;

        }
        catch (Exception)
        {
        	
        }
    }
    public void QuestComplete(int qID, int gID)
    {
        Quest quest = GetQuestByID(qID,gID);
        if (quest == null)
            return;
        // Marks the quest deliverable locally, then refreshes the head icons of its NPCs.
        quest.mQuestState = EQuestState.QUEST_STATE_CANDILIVER;
        updateIcon(qID, gID);
        string wantname = FindQuestNpcSend(qID, gID);
        // With a delivery NPC, the player walks there only when the quest auto-paths; without one,
        // the hand-in dialogue starts at once.
        if (string.IsNullOrEmpty(wantname) == false)
        {
            if (quest.m_bAutoFindTheWay)
            {
                SetFindInfo(wantname, 0, gID, qID);
                FindRole();
            }
        }
        else
        {
            UIManager.Instance.ShellOutTalkMovie(quest.m_AutoShellout, quest.m_nQuestCanShellTalk, gID, qID, 1);
        }
    }
    public EQuestState GetQuestState(int qID,int gID)
    {
        // Running quests report their own state, logged ones report COMPLETE, and anything else
        // reports NULL.
        if(m_mRunningQuest.ContainsKey(gID) && m_mRunningQuest[gID].m_mQuests.ContainsKey(qID))
        { 
            return m_mRunningQuest[gID].m_mQuests[qID].mQuestState;
        }
        else
        {
            QuestLogItem qlog = GetQuestLog(qID, gID);
            if(qlog!=null)
            {
                return EQuestState.QUEST_STATE_COMPLETE;
            }
        }
        return EQuestState.NULL;
    }


    /// <summary>
    /// Replaces any pending target, so only the last one set before FindRole runs is used.
    /// </summary>
    private void SetFindInfo(string name, int targetNum, int gid, int qid)
    {
        findInfo = new FindInfo();
        findInfo.name = name;
        findInfo.num = targetNum;
        findInfo.gid = gid;
        findInfo.qid = qid;
    }
    /// <summary>
    /// Runs a pending target only while its quest is still found, and clears it afterwards; the
    /// count is copied because QuestFindWay takes it by reference.
    /// </summary>
    private void FindRole()
    {
        if (findInfo != null)
        {
            Quest quest = GetQuestByID(findInfo.qid, findInfo.gid);

            if (quest != null)
            {
                {
                    PlayerManager.Instance.MainPlayer.PlayDefault(true);
                }
                int targetNum = findInfo.num;
                QuestFindWay(findInfo.gid, findInfo.qid, ref targetNum);
                findInfo = null;
            }
        }
    }
    /// <summary>
    /// Starts true, so the first FixedUpdate runs one FindRole and then drops any pending target.
    /// </summary>
    public static   bool bStartFind = true;
    private static GoodsData GetQuestGoods(int tragetstrid)
    {
        // Uses the text after the first '#' with every '#' removed: kill#1234 gives 1234 and a
        // lookup by number, while a#Herb gives Herb and a lookup by name. Text without '#' returns
        // null.
        string goodsKey = DataManager.Instance.GetOrgString(tragetstrid);
        int sharpIndex = goodsKey.IndexOf("#");
        if (sharpIndex == -1)
        {
            return null;
        }
        goodsKey = goodsKey.Substring(sharpIndex).Replace("#", string.Empty);
        int goodsID = 0;
        if (int.TryParse(goodsKey, out goodsID))
        {
            return GoodsManager.Instance.GetGoods(goodsID);
        }
        return GoodsManager.Instance.GetGoods(goodsKey);
    }
    public static GoWayInfo GetGoWay(int tragetstrid)
    {
        GoWayInfo goWay = new GoWayInfo();
        // Takes the text between the first two '@'. If it contains '_', that text is used;
        // otherwise the text after the closing '@' is used. The result is split on '_'. So go
        // @1_25@ gives OpenType 1 and UIID 25, and @x@2_7_3 gives 2, 7 and SpecialType 3.
        string wayText = DataManager.Instance.GetOrgString(tragetstrid);
        int start = wayText.IndexOf("@");
        // A lone '@' as the last character logs an error and returns null; text with no '@'
        // returns null at the next check, because end is then -1.
        if (start == wayText.Length - 1)
        {
            if (LOG.LogError)
                Debug.LogError("@ 匹配错误");
            return null;
        }
        int end = wayText.IndexOf("@", start + 1);
        if (end <= start)
        {
            return null;
        }
        string inner = wayText.Substring(start + 1, end - start - 1);
        if (inner.IndexOf("_") != -1)
        {
            wayText = inner;
        }
        else if (end < wayText.Length - 1)
        {
            wayText = wayText.Substring(end + 1);
        }
        // int.Parse throws on any part that is not a number.
        string[] parts = wayText.Replace("@", string.Empty).Split('_');
        if (parts.Length == 2)
        {
            goWay.OpenType = int.Parse(parts[0]);
            goWay.UIID = int.Parse(parts[1]);
            return goWay;
        }
        if (parts.Length == 3)
        {
            goWay.OpenType = int.Parse(parts[0]);
            goWay.UIID = int.Parse(parts[1]);
            goWay.SpecialType = int.Parse(parts[2]);
            return goWay;
        }
        if (parts.Length == 5)
        {
            goWay.OpenType = int.Parse(parts[0]);
            goWay.UIID = int.Parse(parts[1]);
            // Five parts hold one special value per occupation: occupation 1 reads parts[2], and
            // occupation 3 reads parts[4].
            int occupationIndex = 1 + PlayerManager.Instance.MainPlayer.byOccupation;
            goWay.SpecialType = int.Parse(parts[occupationIndex]);
            return goWay;
        }
        return null;
    }
    /// <summary>
    /// Returns the name of the first unfinished variable with its remaining count, goods and way
    /// info; with none left, it returns an empty string, leaves targetNum unchanged and sets both
    /// outs to null.
    /// </summary>
    private static string getKeyQuestString(Quest quest, ref int targetNum, out GoodsData goods, out GoWayInfo goway)
    {
        goods = null;
        goway = null;
        foreach (QuestVariable var in quest.m_mQuestVariable.Values)
        {
            if (var.m_nFinalValue > 0 && var.m_nFinalValue != var.m_nCurrentValue)
            {
                targetNum = var.m_nFinalValue - var.m_nCurrentValue;
                goods = GetQuestGoods(var.m_nVarDesc);
                string orgname = DataManager.Instance.GetOldName(var.m_nVarDesc);
                goway = GetGoWay(var.m_nVarDesc);
                return orgname;
            }
        }
        return string.Empty;
    }
    public string getQuestTargetString(Quest quest)
    {
        if (quest == null)
        {
            return string.Empty;
        }
        // Uses the same selection as getKeyQuestString, without the side results.
        foreach (QuestVariable var in quest.m_mQuestVariable.Values)
        {
            if (var.m_nFinalValue > 0 && var.m_nFinalValue != var.m_nCurrentValue)
            {
                return DataManager.Instance.GetOldName(var.m_nVarDesc);
            }
        }
        return string.Empty;
    }
    public static void FindCarriageMsg()
    {
        NetManager.Instance.SendMsg<MSGC2S_MISC_CARRIAGE_TRANS>();
    }
    /// <summary>
    /// Chooses the action from the quest state, which defaults to the running quest's own state; a
    /// quest that is not running is treated as one to pick up.
    /// </summary>
    public static void QuestFindWay(int gID, int qID,ref int targetNum, EQuestState questState = EQuestState.NULL, Quest quest = null)
    {
        if (quest == null)
        {
            quest = QuestManager.Instance.GetQuestByID(qID, gID);
        }
        if (questState == EQuestState.NULL && quest != null)
        {
            questState = quest.mQuestState;
        }
        if (quest != null)
        {
            if (questState == EQuestState.QUEST_STATE_DOING)
            {
                if(quest.m_nQuestType == EQuestType.QUESTTYPE_CARRIAGE)
                {
                    // Escort quests first need the player within StopDistance of the carriage,
                    // measured on the x and z plane; if the carriage is missing or farther away, a
                    // transport request is sent instead of pathing.
                    bool findCarriage = false;
                    var monster = MonsterManager.Instance.GetMonster(PlayerManager.Instance.MainPlayer.CarriageID);
                    if (monster != null)
                    {
                        var monsterpos = monster.GetPosition();
                        var mainpos = PlayerManager.Instance.MainPlayer.GetPosition();

                        if (Vector2.Distance(new Vector2(monsterpos.x, monster.GetPosition().z), new Vector2(mainpos.x, PlayerManager.Instance.MainPlayer.GetPosition().z)) > DataManager.Instance.carriageConfig.misc.StopDistance)
                        {
                            findCarriage = true;
                        }
                    }
                    else
                    {
                        findCarriage = true;
                    }
                    
                    if(findCarriage)
                    { 
                        FindCarriageMsg();
                        return;
                    }
                    // Auto-fight is turned off before walking alongside a carriage.
                    if (PlayerManager.Instance.MainPlayer.CarriageID > 0)
                        PlayerManager.Instance.MainPlayer.SetAutoFight(false);
                }
                GoodsData questGoods = new GoodsData();
                GoWayInfo gway = new GoWayInfo();
                string orgname = getKeyQuestString(quest, ref targetNum,out questGoods,out gway);
                // Way info with no target name opens that way directly. Otherwise the player walks
                // to the target and carries the way info along; an empty name still goes to
                // FindRole.
                if(gway!=null && string.IsNullOrEmpty(orgname) )
                { 
                    gway.GoWay();
                }
                else
                {
                    PlayerManager.Instance.MainPlayer.tragetquest.goWay = gway;
                    PlayerManager.Instance.MainPlayer.FindRole(orgname, targetNum, quest.GroupID, quest.m_nQuestID, questState, questGoods);//前往杀怪目标
                }
            }
            else if (questState == EQuestState.QUEST_STATE_CANDILIVER)
            {
                string wantname = QuestManager.Instance.FindQuestNpcSend(qID, gID);
                if (string.IsNullOrEmpty(wantname) == false) //送达NPC存在
                {
                    PlayerManager.Instance.MainPlayer.FindRole(wantname, 0, gID, qID, questState);//追完成任务交付的NPC
                }
                else
                {
                    // Family quests without a delivery NPC walk to the delivery destination; other
                    // types play the hand-in dialogue.
                    if (quest.m_nQuestType == EQuestType.QUESTTYPE_FAMILY)
                    {
                        string trade = DataManager.Instance.GetOldName(quest.m_nCandiliverdist);
                        PlayerManager.Instance.MainPlayer.FindRole(trade, 0, quest.GroupID, quest.m_nQuestID, questState);
                        return;
                    }
                    UIManager.Instance.AddTalkMovie(quest.m_nQuestCanShellTalk, gID, qID, (int)QuestDialogType.QUEST_DIALOG_NORMAL, 0);
                }
            }
            else if (questState == EQuestState.QUEST_STATE_FAILED)
            {
                // Stores the ids for OnEvnetSend, because the confirmation returns through a
                // static callback.
                disbandGid = gID;
                disbandQid = qID;
                UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 35105, MessageDisposType.DisbandQuest, OnEvnetSend);
            }
        }
        else
        {
            _NpcQuestInfo qInfo = QuestManager.Instance.GetReciveQuest(gID, qID);
            if (qInfo == null)
            {
                if(LOG.LogError)
                    Debug.LogError("通知服务器没有查找到任务信息:" + gID + " " + qID);
                return;
            }
            // Treasures and adventure quests are taken from their own windows rather than from an
            // NPC.
            if (qInfo.nQuestType == EQuestType.QUESTTYPE_TREASURES)
            {
                UIManager.Instance.Open(UI_ID_NAME.UIAncientTreasures);
                return;
            }
            if (qInfo.nQuestType == EQuestType.QUESTTYPE_ADVENTURE)
            {
                UIManager.Instance.Open(UI_ID_NAME.UIAdventureQuest);
                return;
            }
            // A level that is too low only blocks types 0, branch and job, which open the stronger
            // window; other types still walk to the giver.
            if ( PlayerManager.Instance.MainPlayer.byLevel < qInfo.nQuestLevel)
            {
                if (qInfo.nQuestType == 0 || qInfo.nQuestType == EQuestType.QUESTTYPE_BRANCH || qInfo.nQuestType == EQuestType.QUESTTYPE_JOB)
                {
                    UIManager.Instance.ShowStrongerUI(UIStrongerType.Stronger);
                    return;
                }
            }
            string wantname = QuestManager.Instance.FindQuestNpcGet(qID, gID);
            if (string.IsNullOrEmpty(wantname) == false)
            {
                PlayerManager.Instance.MainPlayer.FindRole(wantname, 0, gID, qID, EQuestState.QUEST_STATE_NONE);//交付任务NPC
            }
        }
    }
    private void DisbandQuest(int gid, int qid)
    {
        MSGC2S_QUESTDISBAND quest = new MSGC2S_QUESTDISBAND();
        quest.nQuestID = qid;
        quest.nGroupID = gid;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(quest));
    }
    public static void OnEvnetSend(MessageDisposType mType, bool bCheck, EBtnType Event)
    {
        switch (mType)
        {
            case MessageDisposType.DisbandQuest:
            {
                // Only EBtnType.Close sends the abandon request; the player then walks back to the
                // quest's giver, and the stored ids reset to 0.
                if (Event == EBtnType.Close)
                {
                    MSGC2S_QUESTDISBAND quest = new MSGC2S_QUESTDISBAND();
                    quest.nQuestID = disbandQid;
                    quest.nGroupID = disbandGid;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(quest));               



                    string wantname = QuestManager.Instance.FindQuestNpcGet(disbandQid, disbandGid);
                    if (string.IsNullOrEmpty(wantname) == false)
                    {
                        PlayerManager.Instance.MainPlayer.FindRole(wantname, 0, disbandGid, disbandQid, EQuestState.QUEST_STATE_NONE);//交付任务NPC
                    }

                    disbandGid = 0;
                    disbandQid = 0;
                }
            }
            break;
            default:
                break;
        }
    }
    public QusetScrolllist CheckScrListHaveQuest(int groupID)
    {
        for (int i = 0; i < scrollList.Count; ++i)
        {
            if (scrollList[i].groupID == groupID)
            {
                return scrollList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Passes the first treasures quest in progress to the player; when none is found, nothing is
    /// set.
    /// </summary>
    public void FindAndSetTreasuresQuest()
    {
        for (int i = 0; i < NowQuestList.Count; i++)
        {
            if (NowQuestList[i].m_nQuestType == EQuestType.QUESTTYPE_TREASURES
                && NowQuestList[i].mQuestState == EQuestState.QUEST_STATE_DOING)
            {
                PlayerManager.Instance.MainPlayer.SetPlayerTreasureQuest(NowQuestList[i].GroupID, NowQuestList[i].m_nQuestID);
                break;
            }
        }
    }
    /// <summary>
    /// 清除玩家身上的任务数据
    /// </summary>
    public void ClearAllData()
    {
        // Clears per-player quest state but keeps the NPC tables, which ClearOtherData clears.
        m_mRunningQuest.Clear();
        QuestCanGetList.Clear();
        groupQuestDones.Clear();
        NowQuestList.Clear();
        questLogs.Clear();
        groupQuestDones.Clear();
    }
    //清除任务配置数据
    public void ClearOtherData()
    {
        //用于重登是重置npc任务显示。重新构构建字典对象。
        npcList.Clear();
        npcListIndex.Clear();
        //判断查找那个npc发布任务或接收任务
        listTofindSend.Clear();
        listTofindGet.Clear();
    }
    public void DelQuestGroup(int gID)
    {
        if(m_mRunningQuest.ContainsKey(gID))
            m_mRunningQuest.Remove(gID);
        switch((EQuestType)DataManager.Instance.GetQuestTypeByGID(gID))
        {
            case EQuestType.QUESTTYPE_BOUNTY:
                break;
            case EQuestType.QUESTTYPE_ADVENTURE:
                break;

            case EQuestType.QUESTTYPE_CARRIAGE:
                break;

            case EQuestType.QUESTTYPE_TREASURES:
                break;
        }

    }
    public void DelQuest(int qID, int gID)
    {
        // The quest must be running, because a missing one throws when its type is read below.
        Quest quest = GetQuestByID(qID,gID);
        
        switch(quest.m_nQuestType)
        {
            case EQuestType.QUESTTYPE_BOUNTY:
                break;
            case EQuestType.QUESTTYPE_ADVENTURE:
                break;

            case EQuestType.QUESTTYPE_CARRIAGE:
                break;
                
            case EQuestType.QUESTTYPE_TREASURES:
                break;
        }
        // Unlike SubmitQuest, this removes the quest from its group as well as from the active
        // list.
        m_mRunningQuest[gID].m_mQuests.Remove(qID);
        NowQuestList.Remove(quest);
        UIGuideTalk.SetQuestRemove(qID, gID);
    }
    /// <summary>
    /// Plain types return the value as given, and formula types scale it by level: at level 16,
    /// EXP_FORMULA multiplies by 16^2.5 = 1024, and GOLD_FORMULA at level 30 with value 50 gives
    /// 1500. Unlisted types give 0.
    /// </summary>
    public static long GetRewardValue(long value, int type)
    {
        long ret = 0;
        int mLevel = PlayerManager.Instance.MainPlayer.byLevel;
        switch ((PayType)type)
        {
            case PayType.PAY_TYPE_EXP: ret = value;break;
            // Mathf.Pow works in float, and the cast truncates toward zero.
            case PayType.PAY_TYPE_EXP_FORMULA: ret = (long)(Mathf.Pow(mLevel, 2.5f) * value); break;

            case PayType.PAY_TYPE_GOLD: ret = value; break;
            case PayType.PAY_TYPE_GOLD_FORMULA: ret = mLevel * value; break;

            case PayType.PAY_TYPE_LILIAN: ret = value; break;
            case PayType.PAY_TYPE_LILIAN_FORMULA: ret = mLevel * value; break;

            case PayType.PAY_TYPE_FAMILY: ret = value; break;
            case PayType.PAY_TYPE_FAMILY_FORMULA: ret = mLevel * value; break;
    
            case PayType.PAY_TYPE_MINT: ret = value; break;
        }
        return ret;
    }
    public static string GetRewardIcon(int type)
    {
        string ret = string.Empty;
        // Each plain type and its formula twin share one currency icon; unlisted types return an
        // empty string.
        switch ((PayType)type)
        {
            case PayType.PAY_TYPE_EXP: ret = GameCurrency.GetCurrencyIcon((int)ECurrency.expPercent); break;
            case PayType.PAY_TYPE_EXP_FORMULA: ret = GameCurrency.GetCurrencyIcon((int)ECurrency.expPercent); break;

            case PayType.PAY_TYPE_GOLD: ret = GameCurrency.GetCurrencyIcon((int)ECurrency.gold); break;
            case PayType.PAY_TYPE_GOLD_FORMULA: ret = GameCurrency.GetCurrencyIcon((int)ECurrency.gold); break;

            case PayType.PAY_TYPE_LILIAN: ret = GameCurrency.GetCurrencyIcon((int)ECurrency.lilian); break;
            case PayType.PAY_TYPE_LILIAN_FORMULA: ret = GameCurrency.GetCurrencyIcon((int)ECurrency.lilian); break;

            case PayType.PAY_TYPE_FAMILY: ret = GameCurrency.GetCurrencyIcon((int)ECurrency.tradePoint); break;
            case PayType.PAY_TYPE_FAMILY_FORMULA: ret = GameCurrency.GetCurrencyIcon((int)ECurrency.tradePoint); break;

            case PayType.PAY_TYPE_MINT: ret = GameCurrency.GetCurrencyIcon((int)ECurrency.money); break;
        }
        return ret;
    }
    public static int GetRewardIndex(int type)
    {
        int ret = 0;
        // Same pairing as GetRewardIcon; unlisted types return 0.
        switch ((PayType)type)
        {
            case PayType.PAY_TYPE_EXP: ret = GameCurrency.GetCurrencyGoodsIndex((int)ECurrency.expPercent); break;
            case PayType.PAY_TYPE_EXP_FORMULA: ret = GameCurrency.GetCurrencyGoodsIndex((int)ECurrency.expPercent); break;

            case PayType.PAY_TYPE_GOLD: ret = GameCurrency.GetCurrencyGoodsIndex((int)ECurrency.gold); break;
            case PayType.PAY_TYPE_GOLD_FORMULA: ret = GameCurrency.GetCurrencyGoodsIndex((int)ECurrency.gold); break;

            case PayType.PAY_TYPE_LILIAN: ret = GameCurrency.GetCurrencyGoodsIndex((int)ECurrency.lilian); break;
            case PayType.PAY_TYPE_LILIAN_FORMULA: ret = GameCurrency.GetCurrencyGoodsIndex((int)ECurrency.lilian); break;

            case PayType.PAY_TYPE_FAMILY: ret = GameCurrency.GetCurrencyGoodsIndex((int)ECurrency.tradePoint); break;
            case PayType.PAY_TYPE_FAMILY_FORMULA: ret = GameCurrency.GetCurrencyGoodsIndex((int)ECurrency.tradePoint); break;

            case PayType.PAY_TYPE_MINT: ret = GameCurrency.GetCurrencyGoodsIndex((int)ECurrency.money); break;
        }
        return ret;
    }
    /// <summary>
    /// Completion totals per group: SetData sums the logged done counts, SubmitQuest adds 1, and
    /// ReCheckQuestLog rebuilds them after a date change.
    /// </summary>
    public Dictionary<int, int> groupQuestDones = new Dictionary<int, int>();
    /// <summary>
    /// Seconds of fixed steps left until the next date check.
    /// </summary>
    float checkTime = 120;
    void FixedUpdate()
    {
        // Runs once: any target set before the first step is pursued, then bStartFind and findInfo
        // are cleared.
        if (bStartFind)
        {
            FindRole();
            bStartFind = false;
            findInfo = null;
        }
        // LastRequestQuestTime stays 0 until SetData runs, so the date check starts only after
        // quest data has arrived.
        if (LastRequestQuestTime != 0)
        {
            checkTime -= UnityEngine.Time.deltaTime;
            // Every 120 seconds the stored time is compared with today's server date. On a change,
            // the logs reset, the time is renewed, and the quest UI and monster head icons
            // refresh.
            if (checkTime <= 0.02f)
            {
                checkTime = 120;
                //【问题说明】：检查任务日志的日期和系统是否一致？
                if (CheckQuestTime(LastRequestQuestTime) == false)
                {
                    ReCheckQuestLog();
                    if (LOG.LogError) Debug.LogError("重置任务信息");
                    //【处理方案】 重置任务日志
                    LastRequestQuestTime = Global.ServerTime;
                    UIManager.Instance.UpdateQuest();
                    MonsterManager.Instance.UpdateMonsterHeadIcon();
                }
            }
        }
    }
    private void ReCheckQuestLog()
    {
        // Quests with a redo limit above 0 reset to 0 done; those with 0 keep their log and count
        // once each. A group with one one-time quest and two repeatable ones ends with a total of
        // 1. Logs without a known definition are neither reset nor counted.
        groupQuestDones.Clear();
        foreach (int gid in questLogs.Keys)
        {
            int Num = 0;
            foreach (int qid in questLogs[gid].Keys)
            {
                _NpcQuestInfo qInfo = GetReciveQuest(gid, qid);
                if (qInfo != null)
                {
                    //0表示当天可以接任务。清理数据
                    if (qInfo.nQuestRedoTime > 0)
                    {
                        questLogs[gid][qid].nAlreadyDoneTimes = 0;
                    }
                    else
                    {
                        Num++;
                    }
                }
            }
            //刷新完毕再添加任务完成次数
            AddGroupQuestDone(gid, Num);
        }
    }
    public void SubmitQuest(int qID, int gID)
    {
        Quest quest = GetQuestByID(qID, gID); //放入完成任务
        // The quest is marked COMPLETE but stays in its group dictionary.
        if(quest != null)
        {
            quest.mQuestState = EQuestState.QUEST_STATE_COMPLETE;
        }
        // List.Remove accepts null, so a quest that is not found still gets its log updated below.
        NowQuestList.Remove(quest);

        QuestLogItem log = GetQuestLog(qID, gID);
        if (log != null)
        {
            log.nAlreadyDoneTimes++;
            // The finish time is ServerTime divided by 1000, while LastRequestQuestTime keeps
            // ServerTime unscaled.
            log.n64LastFinishTime = Global.ServerTime / 1000;
            UpdateQuestLog(qID,gID, log);
        }
        else
        {
            log = new QuestLogItem();
            log.nAlreadyDoneTimes = 1;
            log.n64LastFinishTime = Global.ServerTime / 1000;
            AddQuestLog(qID,gID,log);
        }
        AddGroupQuestDone(gID);

        updateIcon(qID, gID);
    }
    private void AddQuestLog(int qID, int gID, QuestLogItem log)
    {
        // Called only when no log exists for the quest, because Add throws on a repeated id.
        if(questLogs.ContainsKey(gID))
        {
            if (LOG.Log) Debug.Log("新增日志");
            questLogs[gID].Add(qID,log);
        }
        else
        {
            Dictionary<int, QuestLogItem> tempLog = new Dictionary<int, QuestLogItem>();
            tempLog.Add(qID, log);
            questLogs.Add(gID,tempLog);
        }
    }
    private void UpdateQuestLog(int qID, int gID, QuestLogItem log)
    {
        if (questLogs.ContainsKey(gID))
        {
            // The indexer overwrites the entry, or creates it within an existing group.
            questLogs[gID][qID] = log;
        }
        else
        {
            Dictionary<int, QuestLogItem> tempLog = new Dictionary<int, QuestLogItem>();
            tempLog.Add(qID, log);
            questLogs.Add(gID, tempLog);
            Debug.LogError("更新的新增日志");
        }
    }
    public int GetQuestGroupDoneTime(int groupID)
    {
        if(groupQuestDones.ContainsKey(groupID))
        {
            return groupQuestDones[groupID];
        }
        return 0;
    }
    public void AddGroupQuestDone(int gID)
    {
        AddGroupQuestDone(gID, 1);
    }
    /// <summary>
    /// Adds to the group's total, starting it at downNum when the group has none yet.
    /// </summary>
    public void AddGroupQuestDone(int gID, int downNum)
    {
        if (groupQuestDones.ContainsKey(gID))
        {
            int curr = groupQuestDones[gID];
            groupQuestDones[gID] = curr + downNum;
        }
        else
        {
            groupQuestDones[gID] = downNum;
        }
    }
    public void SetData(byte[] bytes)
    {
        // Setting this time enables the date check in FixedUpdate.
        LastRequestQuestTime = Global.ServerTime;
        BinarySerializer xe = new BinarySerializer(bytes, 0);
        // Layout: a group count and the groups, then a log group count and, per group, a group id,
        // an entry count and entries of quest id, done count, finish time and accept time.
        int count = xe.ReadInt();
        for (int i = 0; i < count; i++)
        {
            QuestGroup qg = QuestGroup.SetData(xe);
            // A group id already running keeps its existing group; the newly read group is
            // dropped, although its quests have already run Quest.SetData.
            if (m_mRunningQuest.ContainsKey(qg.m_nGroupID) == false)
            {
                m_mRunningQuest.Add(qg.m_nGroupID, qg);
            }
        }
        count = xe.ReadInt();
        for (int i = 0; i < count; i++)
        {
            int gid = xe.ReadInt();
            int qNum = xe.ReadInt();
            Dictionary<int, QuestLogItem> tempLog = new Dictionary<int, QuestLogItem>();
            int Num = 0;
            for (int j = 0; j < qNum; j++)
            {
                int qid = xe.ReadInt();
                QuestLogItem log = new QuestLogItem();
                log.nAlreadyDoneTimes = xe.ReadInt();
                log.n64LastFinishTime = xe.ReadULong();
                log.n64LastAcceptTime = xe.ReadULong();
                // A repeated quest id keeps its first entry, yet its done count still enters the
                // total.
                if(tempLog.ContainsKey(qid) == false)
                {
                    tempLog.Add(qid, log);
                }
                Num += log.nAlreadyDoneTimes;
            }
            // The total is added even when the group already has logs, and those logs are left as
            // they were.
            AddGroupQuestDone( gid ,Num);
            if (questLogs.ContainsKey(gid) == false)
                questLogs.Add(gid, tempLog);
        }
        xe = null;
    }
    /// <summary>
    /// Refreshes the giver's head icon and, when it is a different NPC, the receiver's; a quest
    /// without one passes an empty name.
    /// </summary>
    private void updateIcon(int qID, int gID)
    {
        string sReciveNpc = QuestManager.Instance.FindQuestNpcGet(qID, gID);
        MonsterManager.Instance.UpdateNpcHeadIcon(sReciveNpc);
        string sComleteNpc = QuestManager.Instance.FindQuestNpcSend(qID, gID);
        if (sReciveNpc.Equals(sComleteNpc) == false)
        {
            MonsterManager.Instance.UpdateNpcHeadIcon(sComleteNpc);
        }
    }
    public Quest NpcQuestInfoToQuest(_NpcQuestInfo info)
    {
        if (info == null)
        {
            return null;
        }
        Quest quest = new Quest(info.groupID);
        quest.m_nQuestID = info.QuestID;
        quest.m_nQuestName = info.questName;
        quest.m_nQuestType = info.nQuestType;
        // The built quest is NONE and shares the definition's pay object, so sorting its rewards
        // also reorders the definition's.
        quest.mQuestState = EQuestState.QUEST_STATE_NONE;
        quest.m_nQuestLevel = info.nQuestLevel;
        quest.m_nQuestDoubleReward = info.nQuestDoubleReward;
        quest.m_nUnAcceptdist = info.nUnAcceptDes;
        quest.m_pQuestPay = info.nQuestGoods;
        return quest;
    }
    public _NpcQuestInfo GetCarriageQuest()
    {
        _NpcQuestInfo qInfo = new _NpcQuestInfo();
        qInfo.nQuestType = EQuestType.QUESTTYPE_CARRIAGE;
        return null;
    }
    public Dictionary<int, List<QuestRangeInfo>> questRangeList;
    public ulong LastRequestQuestTime = 0;
    public List<AdventureInfo> adventureList = new List<AdventureInfo>();
    public void SerializerAdventure(byte[] data)
    {
        // Replaces the list: adventureID comes first, then per NPC its id, star byte and cohesion,
        // followed by a count of pending reward levels, each stored as a byte.
        adventureList.Clear();
        BinarySerializer xe = new BinarySerializer(data, 0);
        adventureID = xe.ReadInt();
        int count = xe.ReadInt();
        for (int i = 0; i < count; i++)
        {
            AdventureInfo info = new AdventureInfo();
            info.id = xe.ReadInt();
            info.star = xe.ReadByte();
            info.cohesion = xe.ReadInt();
            int rewardCount = xe.ReadInt();
            for (int j = 0; j < rewardCount; j++)
            {
                byte rewardID = xe.ReadByte();
                info.rewardList.Add(rewardID);
            }
            adventureList.Add(info);
        }
    }
    /// <summary>
    /// Merges one NPC's new star and cohesion into the list, or adds a record for an NPC not seen
    /// before.
    /// </summary>
    public void UpdateAdventureInfo(MSGS2C_MISC_ADVENTURE_UPDATE msg)
    {
        bool add = false;
        for (int i = 0; i < adventureList.Count; i++)
        {
            if (adventureList[i].id == msg.id)
            {
                // A higher star adds only the new level to the pending rewards, so going from 2 to
                // 4 adds 4 but not 3, and it plays the star effect and tip.
                if (msg.curstar > adventureList[i].star)
                {
                    adventureList[i].rewardList.Add(msg.curstar);
                    EffectManager.Instance.PlaySimpleOnRole(195, PlayerManager.Instance.MainPlayer, (int)EBodyPart.EBIND_ROOT, 2.0f, false);
                    UIManager.Instance.ShowTip(TIPS_TYPE._System, string.Format(DataManager.Instance.GetString(150796), DataManager.Instance.GetString(DataManager.Instance.GetAdventureNPC(msg.id).nameIndex), msg.curstar));
                }
                adventureList[i].star = msg.curstar;
                adventureList[i].cohesion = msg.cohesion;
                add = true;
            }
        }
        if (!add)
        {
            AdventureInfo info = new AdventureInfo();
            info.id = msg.id;
            info.star = msg.curstar;
            info.cohesion = msg.cohesion;
            // An NPC seen for the first time gets every level up to its star as pending: star 3
            // gives 1, 2 and 3.
            for (int i = 0; i < info.star; i++)
            {
                info.rewardList.Add(i + 1);
            }
            adventureList.Add(info);
        }
    }
    public void UpdateAdventureInfo(MSGS2C_MISC_ADVENTURE_REWARDRESULT msg)
    {
        for (int i = 0; i < adventureList.Count; i++)
        {
            // An id of 0 clears the pending rewards for every NPC; otherwise state 0 adds the star
            // as pending, and any other state removes it.
            if (msg.id == 0)
            {
                adventureList[i].rewardList.Clear();
            }
            else if (adventureList[i].id == msg.id)
            {
                if (msg.state == 0)
                {
                    adventureList[i].rewardList.Add(msg.star);
                }
                else
                {
                    if (adventureList[i].rewardList.Contains(msg.star))
                    {
                        adventureList[i].rewardList.Remove(msg.star);
                    }
                }      
            }
        }
    }
    /// <summary>
    /// Never returns null: an unknown id yields a fresh record with star 0, cohesion 0 and nothing
    /// pending.
    /// </summary>
    public AdventureInfo GetAdventureInfo(int id)
    {
        for (int i = 0; i < adventureList.Count; i++)
        {
            if (adventureList[i].id == id)
            {
                return adventureList[i];
            }
        }
        return new AdventureInfo();
    }
    public bool GetAdventReward(int id)
    {
        for (int i = 0; i < adventureList.Count; i++)
        {
            if (adventureList[i].id == id)
            {
                // True when the NPC has at least one pending reward level.
                return adventureList[i].rewardList.Count > 0;
            }
        }
        return false;
    }
    /// <summary>
    /// The adventure currently under way, with 0 meaning none; the adventure cards read it to block
    /// new requests.
    /// </summary>
    public int adventureID;
    public bool CanCollection(string orgname)
    {
        return false;
    }

    private Time requestNPCTime = new Time();
}
