/*
 * Holds XML-mapped settings for titles, rooms, seal exchanges and suits, plus a static store of
 * NPC and damage-rank data for one map. XmlSerializer fills the classes from their attributes and
 * child elements. Their lookup methods scan the deserialized lists in order and return the first
 * match. When nothing matches they return null, 0, false or an empty string. Many lookups and
 * properties read the main player's level, occupation or keyed integer data from PlayerManager at
 * call time. ScSwRoomManager keeps lists that server messages replace or patch, and it sets static
 * flags on UI classes after each change.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;

#region


/// <summary>
/// One title record: scalar settings come from XML attributes, and each Property child element
/// becomes a TitleProp in titlePro.
/// </summary>
[Serializable]
[XmlRoot("Title")]
public class RoleTitleInfo
{
    [XmlAttribute("TitleID")] public int TitleID;

    [XmlAttribute("Name")] public string Name;

    [XmlAttribute("GainIndex")] public int GainIndex;

    [XmlAttribute("NameIndex")] public int NameIndex;

    [XmlAttribute("UseTime")] public uint UseTime;

    [XmlAttribute("Quality")] public int Quality;

    /// <summary>
    /// The empty default keeps the field non-null when the XML has no SpiritName attribute, because
    /// XmlSerializer only overwrites values that are present.
    /// </summary>
    [XmlAttribute("SpiritName")] public string SpiritName = String.Empty;

    [XmlElement("Property")] public List<TitleProp> titlePro = new List<TitleProp>();

    /// <summary>
    /// These three fields carry no Xml attribute, so XmlSerializer maps each of them to a child
    /// element of the same name.
    /// </summary>
    public int IsActivation;

    public int IsCheck;

    public int IsShow;

    /// <summary>
    /// Asks Helper for a value for each property, using the main player's occupation mapped through
    /// Occupation.GetOccupationType, then rounds the float sum up. For example, parts of 10.2 and
    /// 5.5 sum to 15.7 and return 16. An empty titlePro returns 0.
    /// </summary>
    public int GetFightPower()
    {
        float fight = 0;

        int type = Occupation.GetOccupationType(UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation);

        for (int i = 0; i < titlePro.Count; i++)
        {
            PropertyBase tempRa = new PropertyBase();

            fight += MySingleton<Helper>.Instance.GetFightPower(type, titlePro[i].type, titlePro[i].Value, false);
        }

        return Mathf.CeilToInt(fight);
    }

    /// <summary>
    /// Builds a new list of the properties whose ClassType equals type, in their original order.
    /// The result is empty when none match, and changing it leaves titlePro untouched.
    /// </summary>
    public List<TitleProp> GetTitlePro(int type)
    {
        List<TitleProp> titleList = new List<TitleProp>();

        for (int i = 0; i < titlePro.Count; i++)
        {
            if (titlePro[i].ClassType == type)
            {
                titleList.Add(titlePro[i]);
            }
        }

        return titleList;
    }
}

/// <summary>
/// One stat entry of a title: type and Value feed GetFightPower, and ClassType is the key that
/// GetTitlePro filters on.
/// </summary>
[Serializable]
[XmlRoot("Property")]
public class TitleProp
{
    [XmlAttribute("Type")] public int type;

    [XmlAttribute("Name")] public string name;

    [XmlAttribute("Value")] public int Value;

    [XmlAttribute("ClassType")] public int ClassType;
}

/// <summary>
/// Root room configuration stored as a ScriptableObject with four entry lists. The index lookups
/// below search these lists in a fixed order and the first hit wins, so a RoomIndex repeated across
/// lists resolves to the earliest list searched.
/// </summary>
[Serializable]
[XmlRoot("RoomConfig")]
public class XMLRoomConfig : ScriptableObject
{
    [XmlAttribute("challengeNum")] public int challengeNum;

    [XmlAttribute("ItemVar")] public string ItemVar = String.Empty;

    [XmlElement("Room")] public List<Room_List> roomList = new List<Room_List>();

    [XmlElement("AcCopy")] public List<AcCopyInfo> AcCopyInfoList = new List<AcCopyInfo>();

    [XmlElement("JLLC")] public List<JLLCInfo> jllcList = new List<JLLCInfo>();

    [XmlElement("GUWU")] public List<CopyGuWu> gwList = new List<CopyGuWu>();

    /// <summary>
    /// Turns a room index into display text. It searches roomList first. It then checks each AcCopy
    /// entry's own RoomIndex, its roomIndex children and its hierarchy RoomIndex values, and
    /// finally searches jllcList. Room and AcCopy matches use showDesID, while jllc matches use
    /// NameID. Returns empty when no list holds the index.
    /// </summary>
    public string GetRoomNameByIndex(int index)
    {
        for (int i = 0; i < roomList.Count; i++)
        {
            if (index == roomList[i].RoomIndex)
            {
                return UnitySingleton<DataManager>.Instance.GetString(roomList[i].showDesID);
            }
        }

        // Each AcCopy entry is checked completely before the next one, so a child or hierarchy
        // index in an earlier entry beats the own RoomIndex of a later entry.
        for (int i = 0; i < AcCopyInfoList.Count; i++)
        {
            if (index == AcCopyInfoList[i].RoomIndex)
            {
                return UnitySingleton<DataManager>.Instance.GetString(AcCopyInfoList[i].showDesID);
            }

            for (int k = 0; k < AcCopyInfoList[i].roomIndexList.Count; k++)
            {
                if (index == AcCopyInfoList[i].roomIndexList[k].Index)
                {
                    return UnitySingleton<DataManager>.Instance.GetString(AcCopyInfoList[i].showDesID);
                }
            }

            for (int k = 0; k < AcCopyInfoList[i].hierarchyList.Count; k++)
            {
                if (index == AcCopyInfoList[i].hierarchyList[k].RoomIndex)
                {
                    return UnitySingleton<DataManager>.Instance.GetString(AcCopyInfoList[i].showDesID);
                }
            }
        }

        for (int i = 0; i < jllcList.Count; i++)
        {
            if (index == jllcList[i].RoomIndex)
            {
                return UnitySingleton<DataManager>.Instance.GetString(jllcList[i].NameID);
            }
        }

        return String.Empty;
    }

    /// <summary>
    /// Walks jllcList from the end, so if entries are listed by rising LevelLimit it picks the
    /// highest one the player qualifies for. An entry qualifies only if the level reaches
    /// LevelLimit, NeedLCSID is positive, and the score of the entry with that id reaches
    /// NeedLCScore. Example: at level 50 an entry with LevelLimit 60 is skipped, and one with
    /// LevelLimit 40, NeedLCSID 3 and NeedLCScore 100 is returned if entry 3's score is 100 or
    /// more.
    /// </summary>
    public JLLCInfo GetMyBestFightJLLC()
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return null;
        }

        int level = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;

        for (int i = jllcList.Count - 1; i >= 0; i--)
        {
            if (level >= jllcList[i].LevelLimit)
            {
                // Entries with NeedLCSID 0 or below are never returned, even when the level limit
                // is met.
                if (jllcList[i].NeedLCSID > 0)
                {
                    if (GetJLLCScore(jllcList[i].NeedLCSID) >= jllcList[i].NeedLCScore)
                    {
                        return jllcList[i];
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Finds the first entry whose id matches and reads the player's integer data under its
    /// ScoreScript key. With no main player or no matching id it returns 0, which fails any
    /// positive NeedLCScore.
    /// </summary>
    int GetJLLCScore(int id)
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return 0;
        }

        for (int i = 0; i < jllcList.Count; i++)
        {
            if (jllcList[i].id == id)
            {
                return UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(jllcList[i].ScoreScript);
            }
        }

        return 0;
    }

    /// <summary>
    /// Matches an entry's own RoomIndex or any of its roomIndex children. Hierarchy RoomIndex
    /// values are not compared here, so an index that only appears in a hierarchy returns null.
    /// </summary>
    public AcCopyInfo GetAcCopyinfoByID(int index)
    {
        for (int i = 0; i < AcCopyInfoList.Count; i++)
        {
            if (index == AcCopyInfoList[i].RoomIndex)
            {
                return AcCopyInfoList[i];
            }

            for (int k = 0; k < AcCopyInfoList[i].roomIndexList.Count; k++)
            {
                if (index == AcCopyInfoList[i].roomIndexList[k].Index)
                {
                    return AcCopyInfoList[i];
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Uses the same search order as GetRoomNameByIndex, including hierarchy indices, and returns
    /// the owning record's spawnCDT. For a hierarchy match the value is the parent AcCopy entry's
    /// spawnCDT, and for no match it is 0.
    /// </summary>
    public int GetRoomSpawnCDTByIndex(int index)
    {
        for (int i = 0; i < roomList.Count; i++)
        {
            if (index == roomList[i].RoomIndex)
            {
                return roomList[i].spawnCDT;
            }
        }

        for (int i = 0; i < AcCopyInfoList.Count; i++)
        {
            if (index == AcCopyInfoList[i].RoomIndex)
            {
                return AcCopyInfoList[i].spawnCDT;
            }

            for (int k = 0; k < AcCopyInfoList[i].roomIndexList.Count; k++)
            {
                if (index == AcCopyInfoList[i].roomIndexList[k].Index)
                {
                    return AcCopyInfoList[i].spawnCDT;
                }
            }

            for (int k = 0; k < AcCopyInfoList[i].hierarchyList.Count; k++)
            {
                if (index == AcCopyInfoList[i].hierarchyList[k].RoomIndex)
                {
                    return AcCopyInfoList[i].spawnCDT;
                }
            }
        }

        for (int i = 0; i < jllcList.Count; i++)
        {
            if (index == jllcList[i].RoomIndex)
            {
                return jllcList[i].spawnCDT;
            }
        }

        return 0;
    }

    /// <summary>
    /// Searches roomList, then each AcCopy entry's own index and roomIndex children, then jllcList,
    /// and returns the matching record's bOpenMap. Hierarchy indices are not compared, and a miss
    /// returns 0.
    /// </summary>
    public int GetRoombOpenMapByIndex(int index)
    {
        for (int i = 0; i < roomList.Count; i++)
        {
            if (index == roomList[i].RoomIndex)
            {
                return roomList[i].bOpenMap;
            }
        }

        for (int i = 0; i < AcCopyInfoList.Count; i++)
        {
            if (index == AcCopyInfoList[i].RoomIndex)
            {
                return AcCopyInfoList[i].bOpenMap;
            }

            for (int k = 0; k < AcCopyInfoList[i].roomIndexList.Count; k++)
            {
                if (index == AcCopyInfoList[i].roomIndexList[k].Index)
                {
                    return AcCopyInfoList[i].bOpenMap;
                }
            }
        }

        for (int i = 0; i < jllcList.Count; i++)
        {
            if (index == jllcList[i].RoomIndex)
            {
                return jllcList[i].bOpenMap;
            }
        }


        return 0;
    }

    /// <summary>
    /// Only roomList and the AcCopy own and roomIndex indices are searched. JLLCInfo has no
    /// bFreeRevive field and hierarchy indices are not compared, so those indices return 0.
    /// </summary>
    public int GetRoombFreeReviveByIndex(int index)
    {
        for (int i = 0; i < roomList.Count; i++)
        {
            if (index == roomList[i].RoomIndex)
            {
                return roomList[i].bFreeRevive;
            }
        }


        for (int i = 0; i < AcCopyInfoList.Count; i++)
        {
            if (index == AcCopyInfoList[i].RoomIndex)
            {
                return AcCopyInfoList[i].bFreeRevive;
            }
            
            for (int k = 0; k < AcCopyInfoList[i].roomIndexList.Count; k++)
            {
                if (index == AcCopyInfoList[i].roomIndexList[k].Index)
                {
                    return AcCopyInfoList[i].bFreeRevive;
                }
            }
        }
        return 0;
    }
}

/// <summary>
/// One plain room entry. RoomIndex is the key that the XMLRoomConfig lookups match, and the List
/// child element becomes roomInfo.
/// </summary>
[Serializable]
[XmlRoot("Room")]
public class Room_List
{
    [XmlAttribute("id")] public int id;

    [XmlAttribute("LevelLimit")] public int LevelLimit;

    [XmlAttribute("nameID")] public int nameID;

    [XmlAttribute("RoomIndex")] public int RoomIndex;
    
    [XmlAttribute("showDesID")] public int showDesID;
    
    [XmlAttribute("spawnCDT")] public int spawnCDT;
    
    [XmlAttribute("bOpenMap")] public int bOpenMap;
    
    [XmlAttribute("bFreeRevive")] public int bFreeRevive;
    
    [XmlAttribute("ActiveID")] public int ActiveID;
    
    [XmlAttribute("scriptvar")] public string scriptvar = String.Empty;

    /// <summary>
    /// Starts as an empty Room_Info so roomInfo is not null when the List element is absent;
    /// XmlSerializer replaces it when the element is present.
    /// </summary>
    [XmlElement("List")] public Room_Info roomInfo = new Room_Info();

    [XmlAttribute("ScriptName")] public string ScriptName = String.Empty;

    /// <summary>
    /// Returns 0 while the count stored under scriptvar in the player's data is below DataManager's
    /// challenge limit, and 1 once it reaches or passes it. For example, 2 of 3 gives 0 and 3 of 3
    /// gives 1.
    /// </summary>
    public int GetRoomNumState
    {
        get
        {
            int roomNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(scriptvar);

            int maxroomNum = UnitySingleton<DataManager>.Instance.GetCanChallengeNum();

            if (roomNum < maxroomNum)
            {
                return 0;
            }

            return 1;
        }
    }
}

/// <summary>
/// Display and reward data of a Room entry, read from its List child element.
/// </summary>
[Serializable]
[XmlRoot("List")]
public class Room_Info
{
    [XmlAttribute("Texture")] public string Texture;

    [XmlAttribute("DistID")] public int DistID;

    [XmlAttribute("ItemDropID")] public int ItemDropID;

    [XmlAttribute("score")] public string score; //结算评分

    [XmlElement("goods")] public List<Room_goods> goodsList = new List<Room_goods>();
}

/// <summary>
/// An index with a count, shared by the reward lists of rooms, jllc entries, AcCopy entries and
/// hierarchy tiers.
/// </summary>
[Serializable]
[XmlRoot("goods")]
public class Room_goods
{
    [XmlAttribute("index")] public int index;

    [XmlAttribute("num")] public int num;
}

/// <summary>
/// Pairs a purchase number with its cost; AcCopyInfo.GetBuyCostByNum finds the cost by exact num.
/// </summary>
[Serializable]
[XmlRoot("buyInfo")]
public class Room_BuyInfo
{
    [XmlAttribute("num")] public int num;

    [XmlAttribute("cost")] public int cost;
}

/// <summary>
/// Wraps one extra room index that the XMLRoomConfig lookups resolve to the parent AcCopy entry.
/// </summary>
[Serializable]
[XmlRoot("roomIndex")]
public class roomIndexList
{
    [XmlAttribute("Index")] public int Index;
}

/// <summary>
/// Entry of jllcList. Its id is the value other entries reference through NeedLCSID, and
/// ScoreScript is the player data key read as its score.
/// </summary>
[Serializable]
[XmlRoot("JLLC")]
public class JLLCInfo
{
    [XmlAttribute("id")] public int id;

    [XmlAttribute("LevelLimit")] public int LevelLimit;

    [XmlAttribute("nameID")] public int NameID;

    [XmlAttribute("NeedLCSID")] public int NeedLCSID;

    [XmlAttribute("NeedLCScore")] public int NeedLCScore;

    [XmlAttribute("LimitIndex")] public int LimitIndex;

    [XmlAttribute("RoomIndex")] public int RoomIndex;

    [XmlAttribute("Texture")] public string Texture;

    [XmlAttribute("TargetIndex")] public int TargetIndex;

    [XmlAttribute("EnterScript")] public string EnterScript;

    [XmlAttribute("spawnCDT")] public int spawnCDT;

    [XmlAttribute("bOpenMap")] public int bOpenMap;

    [XmlAttribute("ScoreScript")] public string ScoreScript;

    [XmlAttribute("EnterNum")] public int EnterNum;

    [XmlAttribute("DescIndex")] public int DescIndex;
    
    [XmlAttribute("cansweep")] public int canSweep;

    [XmlElement("goods")] public List<Room_goods> goodsList = new List<Room_goods>();
}

/// <summary>
/// An AcCopy entry can own several room indices: its RoomIndex, its roomIndex children and its
/// hierarchy RoomIndex values. Which of these the XMLRoomConfig lookups compare depends on the
/// method.
/// </summary>
[Serializable]
[XmlRoot("AcCopy")]
public class AcCopyInfo
{
    [XmlAttribute("id")] public int id;

    [XmlAttribute("NameID")] public int NameID;

    [XmlAttribute("Texture")] public string Texture;

    [XmlAttribute("TimeID")] public int TimeID;

    [XmlAttribute("Num")] public int Num;

    [XmlAttribute("Bvip")] public int Bvip;

    [XmlAttribute("LevelLimit")] public int LevelLimit;

    [XmlAttribute("TypeID")] public int TypeID;

    [XmlAttribute("IntroID")] public int IntroID;

    [XmlAttribute("ticketGoodsID")] public int ticketGoodsID;

    [XmlAttribute("ticketGoodsNum")] public int ticketGoodsNum;

    [XmlAttribute("bInto")] public int bInto;

    [XmlAttribute("bTeamInto")] public int bTeamInto;

    [XmlAttribute("bMatchInto")] public int bMatchInto;

    [XmlAttribute("bSingleEnter")] public int bSingleEnter;

    [XmlAttribute("SweepGoodsID")] public int SweepGoodsID;

    [XmlAttribute("SweepGoodsNum")] public int SweepGoodsNum;

    [XmlAttribute("RoomIndex")] public int RoomIndex;

    [XmlAttribute("showDesID")] public int showDesID;

    [XmlAttribute("bPower")] public int bPower;

    [XmlAttribute("bBlessing")] public int bBlessing;

    [XmlAttribute("bGuwu")] public int bGuwu;

    [XmlAttribute("PowerGold")] public int PowerGold;

    [XmlAttribute("PowerGem")] public int PowerGem;

    [XmlAttribute("bHieraList")] public int bHieraList;

    [XmlAttribute("spawnCDT")] public int spawnCDT;

    [XmlAttribute("bOpenMap")] public int bOpenMap;

    [XmlAttribute("bFreeRevive")] public int bFreeRevive;

    [XmlAttribute("ActiveID")] public int ActiveID;
    
    [XmlAttribute("cansweep")] public int canSweep;

    /// <summary>
    /// Player data key for the used count that GetRoomNumState compares against the limit.
    /// </summary>
    [XmlAttribute("scriptvar")] public string scriptvar = String.Empty;

    [XmlAttribute("JoinReward")] public string JoinReward = String.Empty;

    /// <summary>
    /// Player data key whose value raises the limit in GetRoomNumState, but only while
    /// MyVip.VipRealLV is above zero.
    /// </summary>
    [XmlAttribute("buyData")] public string buyData = String.Empty;

    /// <summary>
    /// Player data key for an extra allowance; when it is empty, GetRoomNumState adds nothing for
    /// it.
    /// </summary>
    [XmlAttribute("ItemVar")] public string ItemVar = String.Empty;

    [XmlAttribute("cooldownscriptvar")] public string cooldownscriptvar = String.Empty;

    [XmlElement("hierarchy")] public List<ActiveRoomHierarchy> hierarchyList = new List<ActiveRoomHierarchy>();

    [XmlElement("goods")] public List<Room_goods> goodsList = new List<Room_goods>();

    [XmlElement("buyInfo")] public List<Room_BuyInfo> buyInfoList = new List<Room_BuyInfo>();

    [XmlElement("roomIndex")] public List<roomIndexList> roomIndexList = new List<roomIndexList>();

    /// <summary>
    /// Scans the tiers from last to first and returns the first one whose Levellimits the player's
    /// level reaches, so tiers in rising level order give the highest unlocked tier. For example,
    /// limits 10, 30 and 50 with level 35 return the 30 tier. Returns null if the level is below
    /// every limit or the list is empty.
    /// </summary>
    public ActiveRoomHierarchy GetRoomIndexByLv()
    {
        for (int i = hierarchyList.Count - 1; i >= 0; i--)
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= hierarchyList[i].Levellimits)
            {
                return hierarchyList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Matches on a tier's RoomIndex, not on a level. It returns that tier's own goods list
    /// (callers share it) or null.
    /// </summary>
    public List<Room_goods> GetGoodsListByLV(int RoomIndex)
    {
        for (int i = 0; i < hierarchyList.Count; i++)
        {
            if (hierarchyList[i].RoomIndex == RoomIndex)
            {
                return hierarchyList[i].goodsList;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the TeamTargetType of the first tier with that RoomIndex, or 0 when none matches.
    /// </summary>
    public int GetTeamTypeByRoomIndex(int RoomIndex)
    {
        for (int i = 0; i < hierarchyList.Count; i++)
        {
            if (hierarchyList[i].RoomIndex == RoomIndex)
            {
                return hierarchyList[i].TeamTargetType;
            }
        }

        return 0;
    }

    /// <summary>
    /// Returns the cost of the first buyInfo entry whose num equals the argument, or 0 when no
    /// entry has that num.
    /// </summary>
    public int GetBuyCostByNum(int num)
    {
        for (int i = 0; i < buyInfoList.Count; i++)
        {
            if (buyInfoList[i].num == num)
            {
                return buyInfoList[i].cost;
            }
        }

        return 0;
    }

    /// <summary>
    /// The limit starts at Num. It adds the value under buyData when the VIP level is above zero,
    /// and adds the value under ItemVar when that key is set. Returns 0 if the count under
    /// scriptvar is below the limit, else 1. Example: Num 2 with both extras at 1 gives a limit of
    /// 4, so 3 used returns 0 and 4 used returns 1.
    /// </summary>
    public int GetRoomNumState
    {
        get
        {
            int roomNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(scriptvar);

            int maxroomNum = Num;

            if (MyVip.VipRealLV > 0)
            {
                maxroomNum += UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(buyData);
            }

            //活动加成
            if (!string.IsNullOrEmpty(ItemVar))
            {
                maxroomNum += UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(ItemVar);
            }

            if (roomNum < maxroomNum)
            {
                return 0;
            }

            return 1;
        }
    }
}

/// <summary>
/// One level tier inside an AcCopy entry, with its own room index, level threshold and rewards.
/// </summary>
[Serializable]
[XmlRoot("hierarchy")]
public class ActiveRoomHierarchy
{
    [XmlAttribute("ID")] public int ID;

    [XmlAttribute("nameDes")] public int nameDes;

    [XmlAttribute("Levellimits")] public int Levellimits;

    [XmlAttribute("RoomIndex")] public int RoomIndex;

    [XmlAttribute("IconName")] public string iconName;
	
	[XmlAttribute("TeamTargetType")] public int TeamTargetType; 

    [XmlElement("goods")] public List<Room_goods> goodsList = new List<Room_goods>();
}

#endregion

/// <summary>
/// A gwList entry; the needGem XML attribute is stored in nGem.
/// </summary>
[Serializable]
public class CopyGuWu
{
    [XmlAttribute("id")] public int id;

    [XmlAttribute("needGem")] public int nGem;
}

/// <summary>
/// Static store for one map's NPC states and damage ranking, filled and patched by server messages.
/// The data stays for the life of the process until ClearData runs. After each change a static flag
/// is set on a UI class.
/// </summary>
public class ScSwRoomManager
{
    public const int ScSwMapID = 403;

    #region 地图NPC的信息

    private static List<ServerScSwNpcState> NpcState = new List<ServerScSwNpcState>();

    public static List<ScSwDamageRank> DamageRank = new List<ScSwDamageRank>();

    #region 初始化各个NPC的状态

    /// <summary>
    /// Empties both lists, so GetNpsInfoByIndex returns null until InitNpcState refills NpcState.
    /// </summary>
    public static void ClearData()
    {
        NpcState.Clear();
        DamageRank.Clear();
    }

    /// <summary>
    /// Replaces the whole NPC list with the message data. A null message or null data leaves the
    /// old list and the UI flag unchanged. An empty array clears the list and still sets
    /// InitScSwBtnIndex.
    /// </summary>
    public static void InitNpcState(MSGS2C_MISC_DEVILLACEY_NPC_STATE msg)
    {
        if (msg == null)
        {
            return;
        }

        if (msg.data == null)
        {
            return;
        }

        NpcState.Clear();

        for (int i = 0; i < msg.data.Length; i++)
        {
            NpcState.Add(msg.data[i]);
        }

        UITopRight_Btn.InitScSwBtnIndex = true;
    }

    #endregion

    #region 更新指定NPC的状态

    /// <summary>
    /// Writes the new hp into every stored state whose nNPCIndex equals msg.index, so duplicate
    /// entries all change. An unknown index changes no state but still sets UpdateScSwBtnIndex to
    /// that index.
    /// </summary>
    public static void UpdateNpcState(MSGS2C_MISC_DEVILLACEY_STATUEHP msg)
    {
        if (msg == null)
        {
            return;
        }

        for (int i = 0; i < NpcState.Count; i++)
        {
            if (NpcState[i].nNPCIndex == msg.index)
            {
                // Assigning a field through the list indexer only compiles for a reference type,
                // so a state object handed out earlier by GetNpsInfoByIndex sees the new hp.
                NpcState[i].ulHP = msg.hp;
            }
        }

        UITopRight_Btn.UpdateScSwBtnIndex = (int)msg.index;
    }

    #endregion

    #region 根据Id获取NPC信息

    /// <summary>
    /// Returns the first stored state whose nNPCIndex equals id, or null, including before
    /// InitNpcState or after ClearData.
    /// </summary>
    public static ServerScSwNpcState GetNpsInfoByIndex(int id)
    {
        for (int i = 0; i < NpcState.Count; i++)
        {
            if (NpcState[i].nNPCIndex == id)
            {
                return NpcState[i];
            }
        }

        return null;
    }

    #endregion

    #region 伤害排名信息

    /// <summary>
    /// Follows the same replace pattern as InitNpcState for DamageRank, then sets
    /// UILeft_new.UpdateScRank. A null message or null data leaves the ranking and the flag
    /// unchanged.
    /// </summary>
    public static void InitDamageRank(MSGS2C_MISC_DEVILLACEY_HURT_RANK msg)
    {
        if (msg == null)
        {
            return;
        }

        if (msg.data == null)
        {
            return;
        }

        DamageRank.Clear();

        for (int i = 0; i < msg.data.Length; i++)
        {
            DamageRank.Add(msg.data[i]);
        }

        UILeft_new.UpdateScRank = true;
    }

    #endregion

    #endregion
}

#region


/// <summary>
/// Root container for all SealExchange records.
/// </summary>
[XmlRoot("Root")]
public class XMLSealChange : ScriptableObject
{
    [XmlElement("SealExchange")] public List<SealExchangeInfo> SealExchangeInfoList = new List<SealExchangeInfo>();
}

[System.Serializable]
[XmlRoot("SealExchange")]
public class SealExchangeInfo
{
    [XmlAttribute("q_id")] public int q_id;

    [XmlAttribute("NeedGoodsID")] public int NeedGoodsID;

    [XmlAttribute("NeedNum")] public int NeedNum;

    [XmlAttribute("LvLimits")] public int LvLimits;

    [XmlAttribute("stage")] public int stage;

    [XmlAttribute("ChangeGOcc1")] public int ChangeGOcc1;

    [XmlAttribute("ChangeGOcc2")] public int ChangeGOcc2;

    [XmlAttribute("ChangeGOcc3")] public int ChangeGOcc3;

    [XmlAttribute("Equip_Pos")] public int Equip_Pos;

    [XmlAttribute("BaseScore")] public int BaseScore;

    /// <summary>
    /// Picks the result id for the main player's occupation: 1, 2 and 3 select ChangeGOcc1,
    /// ChangeGOcc2 and ChangeGOcc3, and any other value gives 0.
    /// </summary>
    public int GetMyGoodsID
    {
        get
        {
            switch (UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation)
            {
                case 1:
                    return ChangeGOcc1;

                case 2:
                    return ChangeGOcc2;

                case 3:
                    return ChangeGOcc3;
            }

            return 0;
        }
    }

    /// <summary>
    /// Returns 1 when GetSameGoodsNum reports at least NeedNum of NeedGoodsID, else 0. For example,
    /// NeedNum 5 with 5 held gives 1 and 4 held gives 0.
    /// </summary>
    public int bChangeEnough
    {
        get
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(NeedGoodsID) >= NeedNum)
            {
                return 1;
            }

            return 0;
        }
    }
}

#endregion

#region

/// <summary>
/// Suit settings: BaseType elements hold per-type costs and Suit elements hold suit records. The
/// first three methods find the first SuitTypeInfo with the matching Type and delegate to it. They
/// return null or false when no type matches.
/// </summary>
[XmlRoot("SuitList")]
public class XMLSuit : ScriptableObject
{
    [XmlElement("BaseType")] public List<SuitTypeInfo> suitTI = new List<SuitTypeInfo>();

    [XmlElement("Suit")] public List<SuitInfo> suitInfo = new List<SuitInfo>();

    public SuitStepCost GetSuitCost(int suitType, int type, int step)
    {
        for (int i = 0; i < suitTI.Count; i++)
        {
            if (suitTI[i].Type == suitType)
            {
                return suitTI[i].GetSuitCost(type, step);
            }
        }

        return null;
    }

    public bool EquipPosCanMakeSuit(int suitType, int pos)
    {
        for (int i = 0; i < suitTI.Count; i++)
        {
            if (suitTI[i].Type == suitType)
            {
                return suitTI[i].EquipPosCanMakeSuit(pos);
            }
        }

        return false;
    }

    public SuitPosCostStuff GetSuitPosStuff(int suitType, int pos)
    {
        for (int i = 0; i < suitTI.Count; i++)
        {
            if (suitType == suitTI[i].Type)
            {
                return suitTI[i].GetSuitPosStuff(pos);
            }
        }

        return null;
    }

    /// <summary>
    /// An id of 0 returns null at once without logging. Any other unknown id also returns null, and
    /// logs an error when LOG.LogError is set.
    /// </summary>
    public SuitInfo GetSuitInfoByID(int sID)
    {
        if (sID == 0)
        {
            return null;
        }

        for (int i = 0; i < suitInfo.Count; i++)
        {
            if (suitInfo[i].ID == sID)
            {
                return suitInfo[i];
            }
        }

        if (LOG.LogError)
        {
            Debug.LogError("没有找到套装ID " + sID);
        }

        return null;
    }
}

/// <summary>
/// Costs for one suit type: Cost elements list stuff per position, and Base elements list counts
/// per index and step.
/// </summary>
[Serializable]
public class SuitTypeInfo
{
    [XmlAttribute("Type")] public int Type;

    [XmlElement("Cost")] public List<SuitPosCostStuff> posCostStuffList = new List<SuitPosCostStuff>();

    [XmlElement("Base")] public List<SuitPosCostN> posCostListN = new List<SuitPosCostN>();

    /// <summary>
    /// Searches in two levels: first a Base entry whose Index equals type, then a step inside it
    /// whose StepLv equals step. If that entry lacks the step, the search goes on to later entries
    /// with the same Index. Returns null when nothing matches.
    /// </summary>
    public SuitStepCost GetSuitCost(int type, int step)
    {
        for (int i = 0; i < posCostListN.Count; i++)
        {
            if (posCostListN[i].Index == type)
            {
                for (int k = 0; k < posCostListN[i].ssc.Count; k++)
                {
                    if (posCostListN[i].ssc[k].StepLv == step)
                    {
                        return posCostListN[i].ssc[k];
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// A position counts as suit-capable exactly when some Cost entry lists it.
    /// </summary>
    public bool EquipPosCanMakeSuit(int pos)
    {
        for (int i = 0; i < posCostStuffList.Count; i++)
        {
            if (posCostStuffList[i].pos == pos)
            {
                return true;
            }
        }

        return false;
    }

    public SuitPosCostStuff GetSuitPosStuff(int pos)
    {
        for (int i = 0; i < posCostStuffList.Count; i++)
        {
            if (pos == posCostStuffList[i].pos)
            {
                return posCostStuffList[i];
            }
        }

        return null;
    }
}

/// <summary>
/// Stuff ids for one equipment position, with one SuitOccCost per occupation.
/// </summary>
[Serializable]
public class SuitPosCostStuff
{
    [XmlAttribute("Pos")] public int pos;

    [XmlAttribute("BaseIndex")] public int BaseIndex;

    [XmlElement("List")] public List<SuitOccCost> soc = new List<SuitOccCost>();

    /// <summary>
    /// The byte argument is widened to int for the comparison with Occ. Returns the first match, or
    /// null when no occupation matches.
    /// </summary>
    public SuitOccCost GetOccSuitStuff(byte occ)
    {
        for (int i = 0; i < soc.Count; i++)
        {
            if (soc[i].Occ == occ)
            {
                return soc[i];
            }
        }

        return null;
    }
}

[Serializable]
public class SuitOccCost
{
    [XmlAttribute("Occ")] public int Occ;

    [XmlAttribute("StuffID1")] public int StuffID1;

    [XmlAttribute("StuffID2")] public int StuffID2;

    [XmlAttribute("StuffID3")] public int StuffID3;
}

[Serializable]
public class SuitPosCostN
{
    [XmlAttribute("Index")] public int Index;

    [XmlElement("List")] public List<SuitStepCost> ssc = new List<SuitStepCost>();
}

/// <summary>
/// Stuff counts for one StepLv, returned by SuitTypeInfo.GetSuitCost.
/// </summary>
[Serializable]
public class SuitStepCost
{
    [XmlAttribute("StepLv")] public int StepLv;

    [XmlAttribute("StuffCount1")] public int StuffCount1;

    [XmlAttribute("StuffCount2")] public int StuffCount2;

    [XmlAttribute("StuffCount3")] public int StuffCount3;
}

#endregion
