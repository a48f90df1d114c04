/*
 * Holds client-side data for trade and family screens, a static TransferManager that pays for and
 * requests teleports, XML-mapped configuration for activities, alchemy and buffs, and runtime buff
 * objects. A public TransferManager entry point stores its target in static fields and chooses a
 * payment path in tranWayType. It then either sends the network message at once or opens a
 * confirmation tip whose callback, OnEvnetSend, sends it later from those same fields, so they
 * must stay set until the dialog closes. ActiveInfo works out join and button states from daily
 * counts, and BuffConfigure tags each buff list with its type before merging them.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Text;

public class TradeLog
{
	public uint strID;
	public string strParma;
	public uint times;
	public TradeLog()
	{
	}
}

public class TradeInfo
{
    public uint familyid;
    public string szFamilyName;
    public byte familylevel;
    public uint leaderid;
    public string szLeaderName;
    public byte number;
    public byte maxnumber;
    public int familyFightPower;
    public int rank;
    public uint money;
    public uint flcontributeweek;
    public int maxmoney;
    public uint TradeGrade;
    public string strNotice;
    public byte autojoin;
    public uint foodscount;
	

	public TradeInfo()
	{
	}

	/// <summary>
	/// Resets the fields to zero or empty; flcontributeweek, TradeGrade and foodscount keep their
	/// current values.
	/// </summary>
	public void Clear()
	{
		familyid = 0;
 		szFamilyName  = string.Empty;
 		familylevel  = 0;
		leaderid = 0;
		szLeaderName = string.Empty;
 		number  = 0;
		maxnumber  = 0;
		familyFightPower  = 0;
 		rank  = 0;
		money = 0;
		maxmoney = 0;
		strNotice  = string.Empty;
		autojoin  = 0;
	}
}

public class TradeSimpleInfo
{
	public string strFamilyName = string.Empty;
	public byte uFamilyJob = 0;
    public uint familyid  = 0;
    public uint familylevel = 0;
}

public class RecommendTrade
{
	public uint familyid;
	public string familyName;
	public byte familylevel;
	public byte number;
	public byte maxnumber;
	public uint leaderid;
	public string szLeaderName;
	public uint knightID;
	public uint FightPower;
	public uint TradeGrade;
	public string notice;
	
	public RecommendTrade()
	{
		 
	}
}

public class MyTradeSacrificeInfo
{
	public int scole = 0;
	public int scoleLevell = 0;
	public int buffAdd = 0;
	public int maxscole = 1;
	
	public int startScore = 0;
	
	public int nomalCost = 0;
	public int highCost = 0;
	
	public int nomalCount = 0;
	public int highCount = 0;
	
	public int normalMax = 0;
	public int highMaxN = 0;
	
}

public class TradeServerskill 
{
	/// <summary>
	/// The Member indexes number the four fields 0 to 3 in declaration order.
	/// </summary>
	[Member(0)]
	public int skillID = 0;
	[Member(1)]
	public int SkillLV = 0;
	[Member(2)]
	public int basePropValue = 0;
	[Member(3)]
	public int basePropValue2 = 0;
}

#region 传送门
/// <summary>
/// Every member is static, so only one teleport request can be pending at a time; starting a new
/// one overwrites the target of any dialog still open.
/// </summary>
public class TransferManager : MonoBehaviour
{
	/// <summary>
	/// Quest group and quest id for a quest teleport. They are cleared to 0 after sending, on
	/// cancel, on a locked target and when gems run short, so a later send skips the find-way step.
	/// </summary>
	private static int gID = 0;
	private static int qID = 0;
	private static string npcName = string.Empty;
	private static int curQuestType = 0;
	
	private static int Isattack = 0;
	
	private static uint tranPlayerID=0;
	private static int tranPlayerType=0;
	
	private static int  curActiveID= 0;
	
	private static int WillGoMapID = 0;
	/// <summary>
	/// Payment path chosen by this code: 1 means a free or item/VIP path sent at once, 3 means gems
	/// with optional confirmation, and 4 means gems are short and a recharge prompt is shown.
	/// OnEvnetSend reads it to decide which opt-out key to save.
	/// </summary>
	private static int tranWayType = 0;
	public static void ShowHelp()
	{
		UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 150152);
	}
	/// <summary>
	/// Stores the target before building the setting keys; for example, sTYpe 1 gives
	/// "TransCouponPlayer1" and "TransGemPlayer1".
	/// </summary>
	public static void TransferPlayer(uint pID, int sTYpe=1)
	{
		tranPlayerID = pID;
		tranPlayerType = sTYpe;
		TransferPlayer("TransCouponPlayer"+tranPlayerType.ToString(), "TransGemPlayer"+tranPlayerType.ToString());
	}
	/// <summary>
	/// Reads tranPlayerID and tranPlayerType, so those must already hold the target chosen through
	/// TransferPlayer.
	/// </summary>
	private static void SendTransferPlayerMsg()
	{
		MSGC2S_NRELATION_TRANSMOVE st = new MSGC2S_NRELATION_TRANSMOVE();
		st.id = tranPlayerID;
		st.nType = tranPlayerType;
		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(st));
	}
	/// <summary>
	/// With enough gems, a stored setting of 1 or more under KeyTipGem skips the dialog and sends
	/// directly. Otherwise the tip opens with OnEvnetSend as its callback, tagged TransferPlayer.
	/// Too few gems leads to a recharge tip with no callback. KeyTipCoupons is not read here.
	/// </summary>
	private static void TransferPlayer(string KeyTipCoupons, string KeyTipGem)
	{
		if (GameCurrency.Gem >= UnitySingleton<DataManager>.Instance.miscConfig.conveyGem)
		{
			tranWayType = 3;
			if (LocalSetting.GetOnlineSetting(KeyTipGem) < 1)
			{
				UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel,
				                                                    string.Format(UnitySingleton<DataManager>.Instance.GetString(100583),  UnitySingleton<DataManager>.Instance.miscConfig.conveyGem),
				                                                    MessageDisposType.TransferPlayer,
				                                                    OnEvnetSend,
				                                                    null);
			}else{
				SendTransferPlayerMsg();
			}
		}else{
			tranWayType = 4;
				UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel,
			                                                    string.Format(UnitySingleton<DataManager>.Instance.GetString(100131)),
			                                                    MessageDisposType.Recharge,null,null);
		}
		
		
		
	}
	
	/// <summary>
	/// Only records the activity id; SendTransferActiveMsg sends it when OnEvnetSend handles a
	/// TransferActive confirmation.
	/// </summary>
	public static void TransferActive(int aID)
	{
		curActiveID = aID;
	}
	private static void SendTransferActiveMsg()
	{
		MSGC2S_MISC_CHUANSONG st = new MSGC2S_MISC_CHUANSONG();
		st.type = curActiveID;
		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(st));
	}
	
	/// <summary>
	/// Stores the ids before the lookup. If the quest is not found, they stay set and nothing else
	/// happens.
	/// </summary>
	public static void Transfer_Quest(int gid, int qid, int sType=0)
	{

		gID = gid;
		qID = qid;
		Quest curQuest = UnitySingleton<QuestManager>.Instance.GetQuestByID(qid, gid);
		if (curQuest != null)
		{
			string newNpcName = string.Empty;
			// Picks the first variable that has a positive target not yet reached, and turns its
			// description into an NPC name. If no variable qualifies, the empty name is still
			// passed on.
			foreach (QuestVariable item in curQuest.m_mQuestVariable.Values) 
			{
				if (item.m_nFinalValue > 0 && item.m_nFinalValue != item.m_nCurrentValue)
				{
					newNpcName = UnitySingleton<DataManager>.Instance.GetOldName(item.m_nVarDesc);
					break;
				}
			}
			Transfer_Quest(newNpcName, sType, 0);
		}
	}
	
	public static void Transfer_Quest(string npcname, int sType = 0, int isFight = 0)
	{
		//偷懒,用名字来判定是否可以传送,防止配置表中的NPCID有问题
		if (UnitySingleton<DataManager>.Instance.JudgePosMapUnlock(npcname))
		{
			npcName = npcname;
			curQuestType = sType;
			Isattack = isFight;
			TransferQuest("TransCouponQuest"+curQuestType.ToString(), "TransGemQuest"+curQuestType.ToString());
		}else{
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(530018));
			gID = qID = 0;
		}
	}
	/// <summary>
	/// Order matters here: local path-finding runs first while gID and qID are still valid, then
	/// the server request is sent by NPC name, then the quest windows close. The ids are cleared
	/// last.
	/// </summary>
	private static void SendTransferQuestMsg()
	{
		if (gID != 0 && qID != 0)
		{
			int result = 0;
			QuestManager.QuestFindWay(gID, qID, ref result, EQuestState.NULL); 
		}
		
		MSGC2S_QUEST_TRANSPORT st = new MSGC2S_QUEST_TRANSPORT();
		st.name = npcName;
		st.attack = Isattack;
		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(st));
		if(UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITreasuresQuest))
		{
			UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UITreasuresQuest);
		}
		// Set before closing UIQuest.
		UIQuest.wantOpenUI = 1;
		UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIQuest);
		gID = qID = 0;
	}
	/// <summary>
	/// Checked in order: holding at least one transfer item, or a VIP count at index 101 above 0,
	/// sends at once as type 1. Failing that, enough gems uses type 3, with a confirmation unless
	/// the player opted out. Otherwise type 4 applies. For example, with 0 items, VIP count 0, 5
	/// gems and gemNum 10, the ids are cleared and the recharge tip opens.
	/// </summary>
	private static void TransferQuest(string KeyTipCoupons, string KeyTipGem)
	{
		if ((UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(
			UnitySingleton<DataManager>.Instance.transferInfo.goodsName) > 0)
			|| MyVip.GetVipCountByIndex(101) > 0)
		{
			tranWayType = 1;
			SendTransferQuestMsg();
		}else if (GameCurrency.Gem >=UnitySingleton<DataManager>.Instance.transferInfo.gemNum)
		{
			tranWayType = 3;
			if (LocalSetting.GetOnlineSetting(KeyTipGem) < 1)
			{
				UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel,
				                                                    string.Format(UnitySingleton<DataManager>.Instance.GetString(100129),  UnitySingleton<DataManager>.Instance.transferInfo.gemNum),
				                                                    MessageDisposType.Transfer,
				                                                    OnEvnetSend,
				                                                    null);
			}else{
				SendTransferQuestMsg();
			}
		}else{
			tranWayType = 4;
			gID = qID = 0;
				UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel,
			                                                    string.Format(UnitySingleton<DataManager>.Instance.GetString(100131)),
			                                                    MessageDisposType.Recharge,null,null);
		}
	}
	
	public static void TransferMap(int goMapID)
	{
		Transfer(goMapID, "TransCouponMap" , "TransGemMap");
	}
	
	/// <summary>
	/// Rejects a non-positive id or the current map with a tip, and returns silently when no
	/// MapRegion exists. A valid map is always sent as type 1 with no dialog; the key arguments are
	/// not read.
	/// </summary>
	private static void Transfer(int GoMapID, string KeyTipCoupons, string KeyTipGem)
	{
		if (GoMapID <=0)
		{
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100167));
			return;
		}
		if (GoMapID == SceneManager.CurMapID)
		{
			UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(170115));
			return;
		}
		MapRegion region = SceneManager.GetMapInfoByID(GoMapID);
		if (region == null)
		{
			return;
		}
		
		WillGoMapID = GoMapID;
		tranWayType=1;
		SendTransferMapMsg();
	}
	private static void SendTransferMapMsg()
	{
		MSGC2S_VIP_TRANSPROT st = new MSGC2S_VIP_TRANSPROT();
		st.nMapId= WillGoMapID;
		st.usetype = tranWayType;
		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(st));
	}
	
	/// <summary>
	/// Callback for the confirmation tips. On OK, when tranWayType is 3 and the box is ticked, it
	/// saves 1 under the same key the entry point checks, so the next request of that kind skips
	/// the dialog. It then sends using the stored static fields.
	/// </summary>
	public static void OnEvnetSend(MessageDisposType mType, bool bCheck, EBtnType Event)
	{
		switch (mType)
		{
			case  MessageDisposType.Transfer:
			{
				if (Event == EBtnType.OK)
				{
					if (tranWayType == 2)
					{
						if (bCheck!=false)
						{
							// "TransGemQuest" plus curQuestType matches the KeyTipGem that
							// Transfer_Quest built, so the opt-out applies only to that quest
							// transfer type.
							LocalSetting.SetOnlineSetting("TransGemQuest"+curQuestType.ToString(), 1);
						}
					}else if (tranWayType == 3)
					{
						if (bCheck)
						{
							LocalSetting.SetOnlineSetting("TransGemQuest"+curQuestType.ToString(), 1);
						}
					}
					SendTransferQuestMsg();
				}else{
					// A cancelled quest transfer clears the ids, so a later send does not run
					// path-finding for a stale quest.
					gID = qID = 0;
				}
				break;
			}
			case MessageDisposType.TravelMap:
			{
				if (Event == EBtnType.OK)
				{
					if (tranWayType == 2)
					{
						if (bCheck!=false)
						{
							LocalSetting.SetOnlineSetting("TransGemMap", 1);
						}
					}else if (tranWayType == 3)
					{
						if (bCheck)
						{
							LocalSetting.SetOnlineSetting("TransGemMap", 1);
						}
					}
					SendTransferMapMsg();
				}
				break;
			}
			case MessageDisposType.TransferActive:
			{
				if (Event == EBtnType.OK)
				{
					if (tranWayType == 2)
					{
						if (bCheck!=false)
						{
							LocalSetting.SetOnlineSetting("TransGemActives", 1);
						}
					}else if (tranWayType == 3)
					{
						if (bCheck)
						{
							LocalSetting.SetOnlineSetting("TransGemActives", 1);
						}
					}
					SendTransferActiveMsg();
				}
				break;
			}
			case MessageDisposType.TransferPlayer:
			{
				if (Event == EBtnType.OK)
				{
					if (tranWayType == 2)
					{
						if (bCheck!=false)
						{
							// Type 3, the path set by TransferPlayer, writes the gem key it
							// checks.
							LocalSetting.SetOnlineSetting("TransCouponPlayer"+tranPlayerType.ToString(), 1);
						}
					}else if (tranWayType == 3)
					{
						if (bCheck)
						{
							LocalSetting.SetOnlineSetting("TransGemPlayer"+tranPlayerType.ToString(), 1);
						}
					}
					SendTransferPlayerMsg();
				}
				break;
			}
		}
	}
}
#endregion
#region 活动
/// <summary>
/// Each Activity element becomes an ActiveInfo in activeiList, and each AType element becomes an
/// ActiveItemInfo in aItems.
/// </summary>
[Serializable]
[XmlRoot("Activities")]
public class ActiveConfig : ScriptableObject 
{
	[XmlElement("Activity")]
	public List<ActiveInfo> activeiList = new List<ActiveInfo>();
	
	[XmlElement("AType")]
	public List<ActiveItemInfo> aItems = new List<ActiveItemInfo>();
}

[Serializable]
[XmlRoot("AType")]
public class ActiveItemInfo
{
	[XmlAttribute("Index")]
	public int Index = 0;
	
	[XmlAttribute("NameIndex")]
	public int NameIndex=0;
	
	[XmlAttribute("ActiveSList")]
	public string ActiveSList;
	
}
[Serializable]
[XmlRoot("Activity")]
public class ActiveInfo 
{
	[XmlAttribute("id")]
	public int ID;
	
	[XmlAttribute("AppFID")]
	public int AppFID = 0;

	[XmlAttribute("VipIndex")]
	public int VipIndex= 0;
	
	[XmlAttribute("IconName")]
	public string IconName;

	[XmlAttribute("LimitActiveIcon")]
	public string LimitActiveIcon;

	//开放活动的类型
	[XmlAttribute("SpecialType")]
	public int SpecialType=0;
	
	[XmlAttribute("ShowInDay")]
	public int ShowInDay = 1;
	
	//全天活动
	[XmlAttribute("iswantallday")]
	public int iswantallday=0;
	
	//开放活动的顺序
	[XmlAttribute("order")]
	public int order=0;
	
	[XmlAttribute("ShowInBottomRight")]
	public int ShowInBottomRight=0;
	
	[XmlAttribute("HelpIndex")]
	public int HelpIndex=0;
	
	
	[XmlAttribute("ilevel")]
	public int LevelLimit = 0;
	
	[XmlAttribute("CanEnterOutOfTime")]
	public int CanEnterOutOfTime = 0;
	[XmlAttribute("lasttime")]
	public int LastTime = 0;
	[XmlAttribute("nameIndex")]
	public int NameIndex = 0;
	
	[XmlAttribute("timeIndex")]
	public int timeIndex = 0;
	//是否活动结束显示按钮
	[XmlAttribute("AlwaysLock")]
	public int AlwaysLock = 0;
	
	[XmlAttribute("limitIndex")]
	public int LimitIndex = 0;
	
	//是否为社团活动
	[XmlAttribute("IsCommunity")]
	public int IsCommunity = 0;
	
	//活跃度索引
	[XmlAttribute("VitalityIndex")]
	public int VitalityIndex = 0;
	
	[XmlAttribute("NeedTips")]
	public int NeedTips = 0;
	
	[XmlAttribute("HYDcount")]
	public int HYDcount = 0;
	
	[XmlAttribute("buyData")]
	public string buyData = string.Empty;
	

	//道具增加活跃度的脚本
	[XmlAttribute("ItemVar")]
	public string ItemVar = string.Empty;
	
	
	[XmlElement("PVPInfo")]
	public PActiveInfo pInfo = new PActiveInfo();

	//死亡问题的脚本
	[XmlAttribute("DeathScript")]
	public string DeathScript = string.Empty;
	
	[XmlAttribute("Script")]
	public string Script;
	
	[XmlAttribute("ActiveEndStr")]
	public int ActiveEndStr = 0;
	
	[XmlAttribute("MaxCount")]
	public int MaxCount=0;
	
	[XmlAttribute("ScriptData")]
	public string ScriptData;
	
	[XmlElement("RewardGoods")]
	public RewardGoods rewardgoods = new RewardGoods();
	
	[XmlElement("Doings")]
	public DoingTime doTime = new DoingTime();
	
	[XmlElement("Times")]
	public Times time = new Times();

	[XmlAttribute("RedTipType")]
	public int RedTipType;
	
	/// <summary>
	/// Ids other than 58 and 56 with VitalityIndex 0 give false, and id 58 depends only on
	/// ActiveState 4. Otherwise it needs MaxCount above 0 and today's count under it, plus
	/// ActiveState 4 unless isOpenOneDay. For example, with MaxCount 3, count 2 and state 4 the
	/// result is true; with count 3 it is false.
	/// </summary>
	public bool isJoinState
	{
		get
		{
			if (ID != 58 && ID != 56 &&  VitalityIndex == 0)
			{
				return false;
			}
			if (ID == 58)
			{
				return ActiveState == 4;
			}
			if (MaxCount > 0)
			{
				MyDayActiveInfo myActive = UnitySingleton<DataManager>.Instance.GetMyDayActiveInfo(VitalityIndex);

				if (isOpenOneDay)
				{
					return myActive.curval < MaxCount;
				}
				else
				{

				return ActiveState == 4 &&  myActive.curval < MaxCount;
				}
			}
			return false;
		}
	}

	[XmlAttribute("timeDuration")]
	public int timeDuration=0;
	
	[XmlAttribute("RoomIndex")]
	public int RoomIndex = 0;
	
	[XmlAttribute("BtnName")]
	public int BtnName=0;
	
	[XmlAttribute("spriteName")]
	public string spriteName = string.Empty;
	
	[XmlElement("GOWAY")]
	public GoWayInfo goWay;
	
	[XmlAttribute("AssistFightValue")]
	public int AssistFightValue = 0;
	
	[XmlAttribute("cooldownscriptvar")]
	public string cooldownscriptvar = string.Empty;
	
	/// <summary>
	/// These public fields carry no Xml attribute, so XmlSerializer uses their own names as element
	/// names.
	/// </summary>
	public int ActiveState=0;
	
	public int ActiveSpcial=0;
	
	public DateTime nextActiveTime;
	
	public bool isOpenOneDay = false;
	
	public DateTime ActiveEndTime = new DateTime();
	
	public int btnState=0;
	
	/// <summary>
	/// Starts at 0 and stays 0 unless ActiveState is 4 or -1. Otherwise it becomes 1, then 3 (or 4
	/// when AssistFightValue is set) once the count reaches MaxCount plus the ItemVar bonus and
	/// that sum is above 0. The room check below can then override this.
	/// </summary>
	public void TrySetBtnState()
	{
		btnState = 0;
		MyDayActiveInfo myActive = UnitySingleton<DataManager>.Instance.GetMyDayActiveInfo(VitalityIndex);
		AcCopyInfo copyInfo = UnitySingleton<DataManager>.Instance.GetAcCopyinfoByID(RoomIndex);
		if (ActiveState == 4 || ActiveState == -1)
		{
			btnState = 1;
			int Count = 0;
			// An empty ItemVar means no bonus count, so the limit is MaxCount alone.
			if (!String.IsNullOrEmpty(ItemVar))
			{
				Count = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(ItemVar);
			}
			if (myActive.curval >= MaxCount +Count && MaxCount +Count > 0)
			{
				if (AssistFightValue == 0)
				{
					btnState = 3;
				}else
				{
					btnState = 4;
				}
			}
			if (copyInfo!=null)
			{
				// Only rooms with Bvip above 0 and a positive MaxCount change the state further.
				// allCount grows by the number of buy entries only when buyData is set.
				if (copyInfo.Bvip > 0 && MaxCount > 0)
				{
					int allCount = MaxCount;
					int allPayCount = 0;
					int vipCount = 0;
					if (!String.IsNullOrEmpty(buyData))
					{
						allPayCount= UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(buyData);
						allCount +=copyInfo.buyInfoList.Count;
					}
					
					if (!String.IsNullOrEmpty(ItemVar))
					{
						vipCount = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(ItemVar);
					}
					
					// Example: MaxCount 2, 1 bought, 0 bonus and 3 buy entries give allCount 5. A
					// count of 2 gives 1, a count of 3 gives 2 (more can be bought), and a count
					// of 5 keeps the 3 or 4 set above.
					if (myActive.curval < MaxCount +allPayCount +vipCount)
					{
						btnState = 1;
					}
					if (myActive.curval == MaxCount +allPayCount+vipCount && myActive.curval<allCount+vipCount)
					{
						btnState = 2;
					}

				}
			}


		}else{
			btnState = 0;
		}
	}
}

[Serializable]
[XmlRoot("PVPInfo")]
public class PActiveInfo
{
	//活动描述
	[XmlAttribute("DesIndex")]
	public int DesIndex=0;
	
	[XmlAttribute("DesIndex1")]
	public int DesIndex1=0;
	
	
	[XmlAttribute("TypeIndex")]
	public int TypeIndex = 0;
	
	[XmlAttribute("TimeIndex")]
	public int TimeIndex = 0;
	
	[XmlAttribute("Icon1")]
	public string Icon1;
	
	[XmlAttribute("Icon2")]
	public string Icon2;
	
}

[Serializable]
[XmlRoot("Doings")]
public class DoingTime
{	
	/// <summary>
	/// Reads the Script children of a RunScript element, each mapped to a TimeDiff.
	/// </summary>
	[XmlArray("RunScript")][XmlArrayItem(ElementName="Script",IsNullable=true,Type=typeof(TimeDiff))]
	public List<TimeDiff> timeDiffList = new List<TimeDiff>();

}

[Serializable]
public class TimeDiff
{
	[XmlAttribute("timediff")]
	public int timediff = 0;
	

}

[Serializable]
[XmlRoot("Times")]
public class Times
{	
	
	
	
	[XmlElement("Time")]
	public List<TimeInfo> timeinfo = new List<TimeInfo>();

}
[Serializable]
[XmlRoot("Time")]
public class TimeInfo
{	
	[XmlAttribute("week")]
	public int Week;
	
	[XmlAttribute("hour")]
	public int Hour;
	
	[XmlAttribute("min")]
	public int Min;
	
	/// <summary>
	/// Has no Xml attribute, so it is not read from the time attributes.
	/// </summary>
	public int ActiveSpcial;
	
	[XmlAttribute("IsTips")]
	public int IsTips=0;
	

}

[Serializable]
[XmlRoot("RewardGoods")]
public class RewardGoods
{

	[XmlElement("Goods")]
	public List<GoodsItemInfo> goodsitem = new List<GoodsItemInfo>();
}

[Serializable]
[XmlRoot("Goods")]
public class GoodsItemInfo
{	
	
	[XmlAttribute("Index")]
	public int Index;
	
	[XmlAttribute("num")]
	public long num;
	
}
#endregion

#region 炼金系统
[Serializable]
[XmlRoot("root")]
public class AlchemyConfig : ScriptableObject 
{	
	[XmlAttribute("roomcount")]
	public int roomcount;
	
	[XmlAttribute("DuplicateIndex")]
	public int DuplicateIndex;
	
	[XmlAttribute("getgoldcount")]
	public int getgoldcount;
	
	[XmlAttribute("HireScript")]
	public string HireScript;
	
	[XmlAttribute("GoDuplicateScrip")]
	public string GoDuplicateScrip;


	
	/// <summary>
	/// The XML attribute is "DayScrit" even though the field is DayTargetScript; changing the
	/// attribute string breaks loading of existing files.
	/// </summary>
	[XmlAttribute("DayScrit")]
	public string DayTargetScript;
	
	[XmlAttribute("DayReardTarget")]
	public int DayReardTarget=0;
	
	
	/// <summary>
	/// Each GetGold entry pairs a level with a value.
	/// </summary>
	[XmlArray("GetGolds")][XmlArrayItem(ElementName="GetGold",IsNullable=true,Type=typeof(AlchemyGoldInfo))]
	public List<AlchemyGoldInfo> golds = new List<AlchemyGoldInfo>();
	
	
	
	[XmlArray("GoldenTouch")][XmlArrayItem(ElementName="TouchPay",IsNullable=true,Type=typeof(AlchemyTouch))]
	public List<AlchemyTouch> touchInfo = new List<AlchemyTouch>();
	
	[XmlArray("HireTalk")][XmlArrayItem(ElementName="Talk",IsNullable=true,Type=typeof(TradePayTalk))]
	public List<TradePayTalk> prayTalk = new List<TradePayTalk>();
	
	[XmlArray("OpenUITalk")][XmlArrayItem(ElementName="Talk",IsNullable=true,Type=typeof(TradePayTalk))]
	public List<TradePayTalk> openTalk = new List<TradePayTalk>();
	


}

[Serializable]
[XmlRoot("GetGold")]
public class AlchemyGoldInfo
{
	[XmlAttribute("level")]
	public int level=0;
	[XmlAttribute("value")]
	public int value=0;
}

[Serializable]
[XmlRoot("TouchPay")]
public class  AlchemyTouch
{
	[XmlAttribute("useNumber")]
	public int useNumber=0;
	[XmlAttribute("payGem")]
	public int payGem=0;
	[XmlAttribute("Prop")]
	public float Prop=0;
	
	
}
#endregion
#region Buff系统



[XmlRoot("BUFFSDESC")]
public class BuffConfigure : ScriptableObject 
{
	[XmlElement("PROPERTY_AMEND_BUFF")]
	public List<BuffData> BuffList_Pro = new List<BuffData>();
	[XmlElement("DOT_BUFF")]
	public List<BuffData> BuffList_Dot = new List<BuffData>();
	[XmlElement("ROT_BUFF")]
	public List<BuffData> BuffList_Rot = new List<BuffData>();
	[XmlElement("STATE_CONTROL_BUFF")]
	public List<BuffData> BuffList_State = new List<BuffData>();
	[XmlElement("TRIGGER_BUFF")]
	public List<BuffData> BuffList_Tri = new List<BuffData>();
	/// <summary>
	/// Writes BaseType into each config object in place, then joins the lists in a fixed order:
	/// property, DOT, ROT, state, trigger. Each call returns a new list, and the types stay the
	/// same across calls.
	/// </summary>
	public List<BuffData> GetBuffList()
	{
		List<BuffData> tempData = new List<BuffData>();
        
        for(int i=0;i<BuffList_Pro.Count;++i)
        {
            BuffList_Pro[i].BaseType=BuffData.BUFF_TYPE.BUFF_TYPE_PRO;
        }
        for (int i = 0; i < BuffList_Dot.Count; ++i)
        {
            BuffList_Dot[i].BaseType = BuffData.BUFF_TYPE.BUFF_TYPE_DOT;
        }
        for (int i = 0; i < BuffList_Rot.Count; ++i)
        {
            BuffList_Rot[i].BaseType = BuffData.BUFF_TYPE.BUFF_TYPE_ROT;
        }
        for (int i = 0; i < BuffList_State.Count; ++i)
        {
            BuffList_State[i].BaseType = BuffData.BUFF_TYPE.BUFF_TYPE_STATE;
        }
        for (int i = 0; i < BuffList_Tri.Count; ++i)
        {
            BuffList_Tri[i].BaseType = BuffData.BUFF_TYPE.BUFF_TYPE_TRIGGER;
        }
        
		tempData.AddRange(BuffList_Pro);
		tempData.AddRange(BuffList_Dot);
		tempData.AddRange(BuffList_Rot);
		tempData.AddRange(BuffList_State);
		tempData.AddRange(BuffList_Tri);
		return tempData;
	}
}

public class BaseBuff
{
    public int ID;
    public int Level;
	public BaseBuff(int id,int level)
	{
		ID = id;
		Level = level;
	}
}
/// <summary>
/// Takes its duration, icon and no-war flag from the buff data for the given id and level.
/// </summary>
public class BasicBuff : BaseBuff
{
	
	public long LastTime;
    private ulong remainderTime;
    public int nMultiple=0;
    public int effectPos;
    public int effectID;
	public string Icon ;
	public bool IsNowarBuff = false;
	public BasicBuff(int id, int lv) : base(id,lv)
	{			
		LastTime = UnitySingleton<DataManager>.Instance.GetBuffData(id).GetLevel(lv).LastTime;
        // A new buff starts with its full duration, converted to ulong.
        remainderTime = (ulong)LastTime;
		Icon = UnitySingleton<DataManager>.Instance.GetBuffData(id).GetLevel(lv).IconName;
		IsNowarBuff = UnitySingleton<DataManager>.Instance.BuffIsNoWar(id);
	}
	/// <summary>
	/// Chains to the basic constructor for duration and icon, then replaces the remaining time and
	/// stack count with the given values.
	/// </summary>
	public BasicBuff(int id, int lv, ulong remainderTime,int overLay)
	:this(id,lv)
	{
		this.remainderTime = remainderTime;
		nMultiple = overLay;
		IsNowarBuff = UnitySingleton<DataManager>.Instance.BuffIsNoWar(id);
	}
	/// <summary>
	/// Because the type is ulong, the value &lt;= 0 branch is taken only for 0, which is stored as
	/// 0.
	/// </summary>
	public ulong RemainderTime
    {
        get
        {
            return remainderTime;
        }
        set
        {
            if (value <= 0)
            {
                remainderTime = 0;
                return;
            }
            remainderTime = value;
        }
    }
	/// <summary>
	/// Copies only the timing and the stack count from the other buff; ID, Level, Icon and the
	/// recorded effect handles stay as they are.
	/// </summary>
	public void Update(BasicBuff buff)
	{
		LastTime = buff.LastTime;
        remainderTime = buff.RemainderTime;
        nMultiple = buff.nMultiple;
	}
	public void PlayEffect(Role role)
	{
        BuffLevel level = UnitySingleton<DataManager>.Instance.GetBuffData(ID).GetLevel(Level);
	    var effectQuality = LocalSetting.SysSetting.EffectQuality;
        // Effect quality 0 plays nothing for any role; both parts of the condition test the same
        // value.
        if (effectQuality == 0 || (!role.IsMain && 
                effectQuality == 0)) 
            return;
	    for (int i = 0; i < level.effect.Count; i++)
	    {
            // When the model is not in its Normal state, the overload with an extra 0.5f argument
            // is used; the normal state uses the shorter overload.
            if (!role.IsModelState(ModelState.Normal))
            {
                UnitySingleton<EffectManager>.Instance.PlaySimpleOnRole(level.effect[i].EffectID, role, level.effect[i].BindPos, -1f, true, 3, 0.5f, ID);
            }
		    else
            {
                UnitySingleton<EffectManager>.Instance.PlaySimpleOnRole(level.effect[i].EffectID, role, level.effect[i].BindPos, -1f, true, 3, ID);
            }
	    }
	}
	/// <summary>
	/// Handles registered through AddBuffEffectIndex, which DestroyEffect releases.
	/// </summary>
	public List<int> EffectIndex = new List<int>();

    public void AddBuffEffectIndex(int eIndex)
    {
        EffectIndex.Add(eIndex);
    }
	
	/// <summary>
	/// Destroys every recorded effect and then empties the list, so a second call does nothing.
	/// </summary>
	public void DestroyEffect()
	{
		for (int i=0; i<EffectIndex.Count; i++)
		{
			UnitySingleton<EffectManager>.Instance.DestroyEffectInIndex(EffectIndex[i]);
		}
		EffectIndex.Clear();
	}
}

#endregion
