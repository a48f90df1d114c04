/*
 * Holds the client-side quest data model and its binary readers. QuestGroup.SetData reads a group
 * and runs Quest.SetData for each of its quests; that method fills the fields in a fixed order and
 * then registers the quest with QuestManager and the main player. _NpcQuestInfo and NpcQuestInfo
 * read the quests an NPC offers or receives, and fill QuestManager's lookup tables as they go.
 * Both paths read CQuestCompletePay inline when a presence flag is set. Every reader consumes the
 * stream strictly in sequence, so each field order must match the sender's layout exactly.
 */
using UnityEngine;
using System.Collections.Generic;


//Quest的一个实例
public class Quest
{
	
	/// <summary>
	/// Set by the constructor rather than read from the stream; it is the group the quest was
	/// parsed under.
	/// </summary>
	public int GroupID;

	public ulong m_nQuestStartTime ;	// 任务开始时间
	public ulong m_nQuestTimeLimit ;
	public ulong m_nLimitQuestStartTime ;	
	public string m_strQuestTimeDesc ;	//时间prefab名字
	public bool m_bQuestCanBeDisband ;	//是否可放弃
	public bool m_bAutoFindTheWay ;	//是否自动寻路


	public int m_nQuestID ;
	public int m_nQuestLevel;
	public int m_nQuestCountry;
	public int m_nQuestOccupation ;
	public int m_nQuestName ;
	public int m_nQuestDest;
	public int m_nUnAcceptdist ;

	public int m_nDoingdist ;
	public int m_nCandiliverdist ;

	public int m_nQuestFailedDist ;



	public EQuestType m_nQuestType ;
	public CQuestCompletePay m_pQuestPay;


	/// <summary>
	/// Set to 1 only on the quest most recently added by QuestManager.AddQuest, and SortValue then
	/// ranks that quest ahead of every other.
	/// </summary>
	public int m_QuestNowGet;



	public int m_nNextPathGroupid ;
	public int m_nNextPathQuestid ;

	public int m_nQuestCanAcceptTalk ;
	public int m_nQuestCanShellTalk ;
	public int m_nQuestCanDoingTalk ;
	public int m_nQuestCanFailedTalk ;



	/// <summary>
	/// Keyed by variable name; each entry carries a current and a final value, which QuestManager
	/// compares to find what is still unfinished.
	/// </summary>
	public Dictionary<string, QuestVariable> m_mQuestVariable;//variable

	/// <summary>
	/// Item_questLeft counts this down once per second while its countdown runs.
	/// </summary>
	public ulong m_nTimeRemain ;
	public string m_strQuestTip ;

	public int m_nQuestMinLevelLimit;
	public int m_nQuestDoubleReward ;
	public bool m_AutoShellout ;

	public List<PreQuestItem> m_vPreQuests;

	public bool m_bIsFollowQuest;



	/// <summary>
	/// Starts as failed, so a Quest that is built but not yet read from the stream counts as failed
	/// in every state check.
	/// </summary>
	private EQuestState m_nQuestState = EQuestState.QUEST_STATE_FAILED;

	public Quest( int GroupID )
	{
        this.GroupID = GroupID;
	}

	/// <summary>
	/// Ordering key for the quest list, built as a state band plus a type term.
	/// </summary>
	public int SortValue{
		get{ 

			int nvalue=0;
			// Checks run in order: a freshly added quest gets -3 whatever its type, then job -2,
			// then new or elder -1.
			if (m_QuestNowGet == 1)
			{
				return -3;
			}
			

			if (m_nQuestType == EQuestType.QUESTTYPE_JOB )
			{
				return -2;
			}

			if (m_nQuestType == EQuestType.QUESTTYPE_NEW || m_nQuestType == EQuestType.QUESTTYPE_ELDER )
			{
				return -1;
			}

			// Branch quests get a band for every state; other types only separate the failed and
			// deliverable states, and every other state shares 400000.
			if( m_nQuestType == EQuestType.QUESTTYPE_BRANCH) 
			{
				nvalue = ((int)m_nQuestState + 1 )* 100000 ;
			}
			else
			{
				if (m_nQuestState == EQuestState.QUEST_STATE_FAILED || m_nQuestState == EQuestState.QUEST_STATE_CANDILIVER)
					nvalue = ((int)m_nQuestState + 1 )* 100000 ;	
				else
					nvalue = 400000 ;
			}

			// Worked example: a doing level-30 quest of a type outside the special cases gives
			// 400000 + 10000 + (10000 - 30) = 419970, and a doing bounty quest gives 410001.
			nvalue += 10000;		

			// Bounty, carriage and family types add 1, 2 and 3; other types add 10000 minus the
			// level, so a level 50 quest adds 9950 against 9970 for level 30.
			if (m_nQuestType == EQuestType.QUESTTYPE_BOUNTY)
				nvalue += 1 ;
			else if (m_nQuestType == EQuestType.QUESTTYPE_CARRIAGE)
				nvalue += 2 ;
			else if (m_nQuestType == EQuestType.QUESTTYPE_FAMILY || m_nQuestType == EQuestType.QUESTTYPE_FAMILYTTable)
				nvalue += 3 ;
			else
				nvalue += 10000-m_nQuestLevel ;
						
			return nvalue;
		}
	}


	public EQuestState mQuestState{
	   get { return  m_nQuestState;	}
	   set {
			m_nQuestState = value;
		}
	}
	public void Setm_QuestNowGetValue(int value)
	{
			m_QuestNowGet = value;
	}


	/// <summary>
	/// Reads the quest record in wire order, so inserting or moving a read shifts every later
	/// field.
	/// </summary>
	public void SetData(BinarySerializer bin )
	{
		m_nQuestID = bin.ReadInt ();
		m_nQuestLevel = bin.ReadInt ();
		m_nQuestCountry = bin.ReadInt ();
		m_nQuestOccupation = bin.ReadInt ();
		// DaySetData has no read at this point, so the two methods expect different layouts and
		// cannot be swapped.
		m_nQuestDoubleReward = bin.ReadInt ();
		m_nQuestName = bin.ReadInt ();
		m_nQuestDest = bin.ReadInt ();
		m_nUnAcceptdist = bin.ReadInt ();
		m_nDoingdist = bin.ReadInt ();
		m_nCandiliverdist = bin.ReadInt ();
		m_nQuestFailedDist = bin.ReadInt ();
		m_nQuestType = (EQuestType)bin.ReadInt ();
		mQuestState = (EQuestState)bin.ReadInt ();
		m_nNextPathGroupid = bin.ReadInt ();
		m_nNextPathQuestid = bin.ReadInt ();
		m_nQuestCanAcceptTalk = bin.ReadInt ();
		m_nQuestCanShellTalk = bin.ReadInt ();
		m_nQuestCanDoingTalk = bin.ReadInt ();
		m_nQuestCanFailedTalk = bin.ReadInt ();
		m_nQuestMinLevelLimit = bin.ReadInt ();
		// Flags travel as single bytes, and any non-zero value means true.
		m_AutoShellout = bin.ReadByte () != 0;

		m_nQuestStartTime = bin.ReadULong ();
		m_nTimeRemain = bin.ReadULong ();
		m_bQuestCanBeDisband = bin.ReadByte () != 0;
		m_bAutoFindTheWay = bin.ReadByte () != 0;


		// Prerequisites arrive as a count followed by that many pairs of group id and quest id.
		int nPreQuesstCount = bin.ReadInt ();
		m_vPreQuests = new List<PreQuestItem> ();
		for (int i = 0; i < nPreQuesstCount; i++) {
			PreQuestItem pQuestItem = new PreQuestItem ();
			pQuestItem.groupID = bin.ReadInt ();
			pQuestItem.questID = bin.ReadInt ();
			m_vPreQuests.Add (pQuestItem);
		}

		bool hasQuestPay = bin.ReadByte () != 0;
		if (hasQuestPay) {
			// m_pQuestPay stays null when the flag byte is zero.
			m_pQuestPay = CQuestCompletePay.setData (bin);
		}

		int valCount = bin.ReadInt ();
		m_mQuestVariable = new Dictionary<string, QuestVariable> ();
		for (int i = 0; i < valCount; i++) {
			QuestVariable var=QuestVariable.SetData(bin);
			// Dictionary.Add throws on a repeated variable name, which stops the read at that
			// point.
			m_mQuestVariable.Add(var.m_strVarName,var);
		}

		// Every quest that is neither failed nor none joins QuestManager's active list, which the
		// type checks and tracker order read.
		if( m_nQuestState != EQuestState.QUEST_STATE_FAILED 
		&& m_nQuestState != EQuestState.QUEST_STATE_NONE
		&& !UnitySingleton<QuestManager>.Instance.NowQuestList.Contains(this))
		{
			UnitySingleton<QuestManager>.Instance.NowQuestList.Add(this);
		}

		// Without a main player the carriage bookkeeping and the automatic hand-in below are
		// skipped, although the quest may already be listed.
		if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
			return;
		// Records the escort quest on the player while it is alive, and sets both ids to 0 once it
		// has failed.
		if(m_nQuestType == EQuestType.QUESTTYPE_CARRIAGE ) 
		{
			if(m_nQuestState == EQuestState.QUEST_STATE_FAILED)
			{
				UnitySingleton<PlayerManager>.Instance.MainPlayer.CarriageQuestGID = 0;
				UnitySingleton<PlayerManager>.Instance.MainPlayer.CarriageQuestQID = 0;
			}
			else
			{
				UnitySingleton<PlayerManager>.Instance.MainPlayer.CarriageQuestGID = GroupID;
				UnitySingleton<PlayerManager>.Instance.MainPlayer.CarriageQuestQID = m_nQuestID;
			}
		}
		// An elder quest that arrives deliverable is handed in at once; the request names no NPC,
		// asks no double reward and selects goods index 0.
		if(m_nQuestState == EQuestState.QUEST_STATE_CANDILIVER && m_nQuestType == EQuestType.QUESTTYPE_ELDER)
		{
			//SendMessage
			MSGC2S_SHELLOUTQUEST send = new MSGC2S_SHELLOUTQUEST();
			send.groupID =(uint)GroupID;
			send.questID =(uint)m_nQuestID;
			send.npcID =0;
			send.doublereward=0;
			send.goodsSelect=0;
			UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(send));
		}
	}

	/// <summary>
	/// Requires m_pQuestPay, which stays null for quests read without pay data.
	/// </summary>
	public void SortReward(){
		m_pQuestPay.SortReward ();
	}

	/// <summary>
	/// Reads the same record as SetData minus the double-reward field, and has none of its side
	/// effects: the quest is not listed as active, no carriage state is set and nothing is sent.
	/// </summary>
	public void DaySetData(BinarySerializer bin )
	{
		m_nQuestID = bin.ReadInt ();
		m_nQuestLevel = bin.ReadInt ();
		m_nQuestCountry = bin.ReadInt ();
		m_nQuestOccupation = bin.ReadInt ();
		m_nQuestName = bin.ReadInt ();
		m_nQuestDest = bin.ReadInt ();
		m_nUnAcceptdist = bin.ReadInt ();
		m_nDoingdist = bin.ReadInt ();
		m_nCandiliverdist = bin.ReadInt ();
		m_nQuestFailedDist = bin.ReadInt ();
		m_nQuestType = (EQuestType)bin.ReadInt ();
		mQuestState = (EQuestState)bin.ReadInt ();
		m_nNextPathGroupid = bin.ReadInt ();
		m_nNextPathQuestid = bin.ReadInt ();
		m_nQuestCanAcceptTalk = bin.ReadInt ();
		m_nQuestCanShellTalk = bin.ReadInt ();
		m_nQuestCanDoingTalk = bin.ReadInt ();
		m_nQuestCanFailedTalk = bin.ReadInt ();
		m_nQuestMinLevelLimit = bin.ReadInt ();
		m_AutoShellout = bin.ReadByte () != 0;
		
		m_nQuestStartTime = bin.ReadULong ();
		m_nTimeRemain = bin.ReadULong ();
		m_bQuestCanBeDisband = bin.ReadByte () != 0;
		m_bAutoFindTheWay = bin.ReadByte () != 0;
		
		
		int nPreQuesstCount = bin.ReadInt ();
		m_vPreQuests = new List<PreQuestItem> ();
		for (int i = 0; i < nPreQuesstCount; i++) {
			PreQuestItem pQuestItem = new PreQuestItem ();
			pQuestItem.groupID = bin.ReadInt ();
			pQuestItem.questID = bin.ReadInt ();
			m_vPreQuests.Add (pQuestItem);
		}
		
		bool hasQuestPay = bin.ReadByte () != 0;
		if (hasQuestPay) {
			m_pQuestPay = CQuestCompletePay.setData (bin);
		}
		
		int valCount = bin.ReadInt ();
		m_mQuestVariable = new Dictionary<string, QuestVariable> ();
		for (int i = 0; i < valCount; i++) {
			QuestVariable var=QuestVariable.SetData(bin);
			m_mQuestVariable.Add(var.m_strVarName,var);
		}

	}

}
/// <summary>
/// Names a quest by group and quest id; used for prerequisite lists.
/// </summary>
public class PreQuestItem
{
	public int groupID;
	public int questID;
}
public class PreQuestItemGoods
{
	public int groupID;
	public int questID;
}

public class QuestCompleteLog
{

}
//物品
public class PayGood
{
	public string strGoodsName ;
	/// <summary>
	/// Defaults to 1, but CQuestCompletePay.setData overwrites it for every good it reads.
	/// </summary>
	public int nNumber=1;
	public int nOccupation = -1;	
	public int nfix=0;//可选物品数量定值为1

	public PayGood(){  }
}
public class QuestReward
{
    /// <summary>
    /// QuestManager's reward helpers cast this to PayType; Value is scaled there for formula types.
    /// </summary>
    public int type;
    public long  Value;
}


//任务交易
public class CQuestCompletePay
{
	public List<PayGood> mGoods;  //物品列表
	public int m_bSelectGoods;
	public List<QuestReward> questReward;

	public CQuestCompletePay()
	{
	}
	/// <summary>
	/// Orders rewards by type modulo 100, ascending: types 101 and 3 give keys 1 and 3, so 101
	/// comes first.
	/// </summary>
	public void SortReward(){
		questReward.Sort( new System.Comparison<QuestReward>(_Sort));
    }

    int _Sort(QuestReward qA,QuestReward qB)
    {
        // Never returns 0; equal keys return 1.
        if (qA.type % 100 >= qB.type % 100)
            return 1;
        return -1;
    }
    /// <summary>
    /// Layout: a goods count, then for each good a string name and three ints, then the select
    /// value as an int, then a reward count, and for each reward an int type and a long value.
    /// </summary>
    public static CQuestCompletePay setData(BinarySerializer bin)
    {
        CQuestCompletePay cqcp = new CQuestCompletePay();
        int nGoodsCount=bin.ReadInt();
        cqcp.mGoods = new List<PayGood>();
        for (int i=0;i<nGoodsCount;i++)
        {
            PayGood pg = new PayGood();
            pg.strGoodsName=bin.ReadString();
            pg.nNumber=bin.ReadInt();
            pg.nOccupation=bin.ReadInt();
            pg.nfix =bin.ReadInt();
            cqcp.mGoods.Add(pg);
        }
        cqcp.m_bSelectGoods = bin.ReadInt();
        int nRewardCount = bin.ReadInt();
        cqcp.questReward=new List<QuestReward>();
        for (int i = 0; i <nRewardCount; i++)
        {
            QuestReward qrwa = new QuestReward();
            qrwa.type = bin.ReadInt();
            qrwa.Value = bin.ReadLong();
            cqcp.questReward.Add(qrwa);
        }
        return cqcp;
    }
}

//委托
public class QuestGroup
{
  public int m_nGroupID;
  public int m_strGroupName;
  public Dictionary <int,Quest> m_mQuests;
  public ulong m_nQuestStartTime ;
  public int m_nTotalSubCount ;

	public QuestGroup( )
	{
		m_nQuestStartTime = 0;
		m_strGroupName=0;
	}

	/// <summary>
	/// Layout: group id, name index, start time and quest count, then that many quest records, each
	/// parsed by Quest.SetData with this group's id.
	/// </summary>
	public static QuestGroup SetData(BinarySerializer bin)
	{
		QuestGroup qG=new QuestGroup();
		qG.m_nGroupID = bin.ReadInt();
		qG.m_strGroupName = bin.ReadInt();
		qG.m_nQuestStartTime = bin.ReadULong();
		
		qG.m_nTotalSubCount = bin.ReadInt();
		qG.m_mQuests=new Dictionary<int, Quest>();
		for (int i=0;i<qG.m_nTotalSubCount;i++){
			
			Quest qCell=new Quest(qG.m_nGroupID);
			qCell.SetData(bin);
			// Add throws on a repeated quest id within one group.
			qG.m_mQuests.Add(qCell.m_nQuestID,qCell);
		}
		return qG;
	}

}

public class QuestLogItem
{
	public int nAlreadyDoneTimes ;
	public ulong n64LastAcceptTime ;
	public ulong n64LastFinishTime ;
}

public class QuestRangeInfo{
	public int gropid;
	public int questid;
	public int posx;
	public int posz;
	public int range;
}

public class NpcQuestList
{
	public	string npcName ;
	public	List<NpcQuestInfo> questGetList;
	public	List<NpcQuestInfo> questSendList;

}
public class QusetScrolllist{
	public int groupID;
	public int scrollID;
}
//任务
public class _NpcQuestInfo
{
	
	
	//任务的ID
	public int          groupID;
	public int 			QuestID ;
	//任务所需等级
	public int 			nQuestLevel ;
	//任务类型
	public EQuestType			nQuestType ;
	//非接取描述文字DescIndex
	public int 			nUnAcceptDes ;
	//职业需求
	public int 			nQuestOccupation ;
	//国家需求
	public int 			nQuestCamp ;
	//任务显示等级
	public int 			nQuestDisplayLevel ;
	//使用道具双倍奖励
	public int 			nQuestDoubleReward ;
	//限制每日重做次数
	public int 			nQuestRedoTime;
	public int 			questName ;
	public CQuestCompletePay nQuestGoods;
	//只有完成了这个前置任务才能触发本任务
	public List<PreQuestItem> m_vPreQuests;
	//只需要完成其中一个前置任务(OR，或者)
	public List<PreQuestItem> m_vPreorQuests;
	//需要道具
	public List<PreQuestItemGoods> m_PreQuestItemGoods;

	/// <summary>
	/// Mixes field widths: the level is read unsigned; the type, camp and display level are single
	/// bytes; the occupation is a signed byte; the rest are ints.
	/// </summary>
	public static _NpcQuestInfo SetData(BinarySerializer bin,int gID)
	{
		_NpcQuestInfo nQuestinfo=new _NpcQuestInfo();
		nQuestinfo.groupID=gID;
		nQuestinfo.QuestID=bin.ReadInt();
		nQuestinfo.nQuestLevel=(int)bin.ReadUInt();
		nQuestinfo.nQuestType=(EQuestType)bin.ReadByte();
		nQuestinfo.nUnAcceptDes = bin.ReadInt();
		nQuestinfo.nQuestOccupation = bin.ReadSbyte();//-1
		nQuestinfo.nQuestCamp = bin.ReadByte();
		nQuestinfo.nQuestDisplayLevel = bin.ReadByte();
		nQuestinfo.nQuestDoubleReward = bin.ReadInt();
		nQuestinfo.nQuestRedoTime = bin.ReadInt();
		nQuestinfo.questName = bin.ReadInt();
		//前置任务
		int qCount = bin.ReadInt();
		// First list holds the AND prerequisites, which must all be done.
		nQuestinfo.m_vPreQuests = new List<PreQuestItem>();
		for (int i=0;i<qCount;i++)
		{
			
			PreQuestItem pre = new PreQuestItem();
			
			pre.groupID=bin.ReadInt();
			pre.questID=bin.ReadInt();
			nQuestinfo.m_vPreQuests.Add(pre);
		}
		
		// Second list holds the OR prerequisites; QuestManager treats them as met when the list is
		// empty or when any entry has been done.
		qCount = bin.ReadInt();
		nQuestinfo.m_vPreorQuests = new List<PreQuestItem>();
		for (int i=0;i<qCount;i++)
		{
			
			PreQuestItem pre = new PreQuestItem();
			
			pre.groupID=bin.ReadInt();
			pre.questID=bin.ReadInt();
			nQuestinfo.m_vPreorQuests.Add(pre);
		}
		//collection
		bool bSP=bin.ReadByte() != 0;
		// The pay block follows only when the flag byte is non-zero, so nQuestGoods can be null.
		if (bSP)
		{
			nQuestinfo.nQuestGoods = CQuestCompletePay.setData(bin);
		}
		return nQuestinfo;
	}
}
/// <summary>
/// One NPC's quests within one group, read by SetData.
/// </summary>
public class NpcQuestInfo
{
	public int groupID;
	public List<_NpcQuestInfo> npcQusetLists;
	

	//npcID; npcName
	public static NpcQuestInfo  SetData( BinarySerializer bin,string npcName,bool bGet)
	{
		// Reads a group id and a count, then that many definitions. With bGet false, the NPC is
		// recorded in listTofindSend as the receiver of each quest. With bGet true, it is recorded
		// in listTofindGet as the giver, and each definition is indexed in npcListIndex for
		// GetReciveQuest.
		NpcQuestInfo nnqi=new NpcQuestInfo();

		nnqi.npcQusetLists=new List<_NpcQuestInfo>();
		nnqi.groupID = bin.ReadInt();
		int qCount = bin.ReadInt();

		if(!bGet)
		{			
			Dictionary<int,string> dic;
			if( UnitySingleton<QuestManager>.Instance.listTofindSend.ContainsKey(nnqi.groupID) ){
				dic = UnitySingleton<QuestManager>.Instance.listTofindSend[nnqi.groupID];
			} else {
				dic = new Dictionary<int, string>();
				UnitySingleton<QuestManager>.Instance.listTofindSend.Add(nnqi.groupID,dic);      
			}
			for (int i=0;i<qCount;i++)
			{
				_NpcQuestInfo nnqinfo=_NpcQuestInfo.SetData(bin,nnqi.groupID);
				
				nnqi.npcQusetLists.Add(nnqinfo);
				// The first NPC name recorded for a quest is kept, and later ones are skipped
				// without a log.
				if( !dic.ContainsKey(nnqinfo.QuestID) ){
					dic.Add(nnqinfo.QuestID,npcName);
					                                                 
				}      
			}
		}else
		{
			Dictionary<int,string> dic;
			if(UnitySingleton<QuestManager>.Instance.listTofindGet.ContainsKey(nnqi.groupID)){
				dic = UnitySingleton<QuestManager>.Instance.listTofindGet[nnqi.groupID];
			} else{
				dic = new Dictionary<int, string>();
				UnitySingleton<QuestManager>.Instance.listTofindGet.Add(nnqi.groupID,dic);      
			}
			Dictionary<int,_NpcQuestInfo> ddic;
			if(UnitySingleton<QuestManager>.Instance.npcListIndex.ContainsKey(nnqi.groupID)){
				ddic = UnitySingleton<QuestManager>.Instance.npcListIndex[nnqi.groupID];
			} else{
				ddic = new Dictionary<int, _NpcQuestInfo>();
				UnitySingleton<QuestManager>.Instance.npcListIndex.Add(nnqi.groupID,ddic);      
			}

			for (int i=0;i<qCount;i++)
			{
				_NpcQuestInfo nnqinfo=_NpcQuestInfo.SetData(bin,nnqi.groupID);
				nnqi.npcQusetLists.Add(nnqinfo);
				// Here a repeat is logged as an error, but the first NPC and definition are still
				// kept.
				if( dic.ContainsKey(nnqinfo.QuestID) ){
					if(LOG.LogError){
						Debug.LogError("Have Same gID  "+nnqinfo.groupID+"  qID "+nnqinfo.QuestID);  
					}
				}else {
					dic.Add(nnqinfo.QuestID,npcName);
				}    

				if( ddic.ContainsKey(nnqinfo.QuestID) ){
					if(LOG.LogError){
						Debug.LogError("Have Same gID  "+nnqinfo.groupID+"  qID "+nnqinfo.QuestID);
					}
				}else {
					ddic.Add(nnqinfo.QuestID, nnqinfo);
				}
			}
		}

		return nnqi;

	}

}

//冒险
public class AdventureInfo
{
	public int id;
	public byte star;
	public int cohesion;

	/// <summary>
	/// Star levels whose reward waits to be claimed; Item_AdventureReward shows the claim button
	/// for levels in this list, and QuestManager's adventure updates add and remove levels.
	/// </summary>
	public List<int> rewardList;
	public AdventureInfo()
	{
		id = 0;
		star = 0;
		cohesion = 0;
		rewardList=new List<int>();
	}
}
