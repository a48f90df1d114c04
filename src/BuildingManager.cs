/*
 * Tracks the scene's Building components in one list. It creates them from pooled empty objects
 * and server data and finds them by ID or by OrgName. A click on a building becomes a UI
 * selection, a walk toward it, or a click command sent to the game server. OnBuilding reads
 * MainBuilding and MainBuildingID: a ride that is MainBuilding is ignored, and a nonzero
 * MainBuildingID stops commands. The name refresh, the name searches, RemoveAll and
 * GetPlayersToSelect lock the list, while the ID lookups, AddBuilding and DelBuilding do not.
 * RemoveAll kills each building before emptying the list, while Init and Clear only drop the
 * references.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BuildingManager : UnitySingleton<BuildingManager>, IManager
{
    public Building MainBuilding;
    /// <summary>
    /// Any nonzero value makes OnBuilding stop right after selecting, so no click command goes out;
    /// RemoveAll sets it back to 0.
    /// </summary>
    public uint MainBuildingID;
    /// <summary>
    /// Holds one entry per ID when filled through AddBuilding or CreateBuilding; Init swaps in a
    /// new empty list.
    /// </summary>
    private List<Building> BuildingLists = new List<Building>();

    private uint oldID;

    public void OnBuilding(Building bu)
    {
        if (bu == null)
        {
            return;
        }

        // A family building whose owner is another family ID is only selected; no walk or command
        // follows.
        if (bu.buildingType == EBuildingOwnerType.EBUILDING_TYPE_FAMILY)
        {
            if (bu.OwnerID != UnitySingleton<TradeManager>.Instance.myTradeInfo.familyid)
            {
                UnitySingleton<UIManager>.Instance.OnSelectObj(bu);
                return;
            }
        }
        else if (bu.buildingType == EBuildingOwnerType.EBUILDING_TYPE_RIDE)
        {
            // Clicking the ride stored as MainBuilding does nothing, not even selection.
            if (bu == UnitySingleton<BuildingManager>.Instance.MainBuilding)
            {
                return;
            }
        }
        UnitySingleton<UIManager>.Instance.OnSelectObj(bu);

        if (UnitySingleton<BuildingManager>.Instance.MainBuildingID != 0)
        {
            return;
        }
        if (bu.BuildingIsFull())
        {
            return;
        }
        BuildingBase mBase = UnitySingleton<DataManager>.Instance.GetBuildingBase(bu.OrgName);
        if (mBase == null)
        {
            return;
        }
        // When out of reach, for example 5 units away with TouchDis 3, the main player is sent
        // toward the building with TouchDis and nothing is sent, so another click within reach is
        // needed.
        if (Vector3.Distance(bu.transform.position, UnitySingleton<PlayerManager>.Instance.MainPlayer.transform.position) > mBase.TouchDis)
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.FindToBuilding(bu.transform.position, mBase.TouchDis);
            return;
        }

        BuildingBaseLv mLv = mBase.GetLevel(bu.byLevel);
        if (mLv == null)
        {
            return;
        }
        // Each state reads the command list from its own section of the level config. A message
        // goes out only when that list holds exactly one command, and states without a case send
        // nothing.
        switch (bu.CurrentState)
        {
            case EBuildingState.EBS_RIDESTATE:
                {
                    if (mLv.BuildRide.commands.BCInfo.Count == 1)
                    {
                        MSGC2S_BUILDINGCLICKCOMMAND msg = new MSGC2S_BUILDINGCLICKCOMMAND();
                        msg.buildingID = bu.ID;
                        msg.commandid = mLv.BuildRide.commands.BCInfo[0].id;
                        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                    }
                }
                break;
            case EBuildingState.EBS_BODY:
                {
                    if (mLv.BuildBodyS.commands.BCInfo.Count == 1)
                    {
                        MSGC2S_BUILDINGCLICKCOMMAND msg = new MSGC2S_BUILDINGCLICKCOMMAND();
                        msg.buildingID = bu.ID;
                        msg.commandid = mLv.BuildBodyS.commands.BCInfo[0].id;
                        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                    }
                }
                break;
            case EBuildingState.EBS_BUILDING:
                {
                    if (mLv.buildingstate.commands.BCInfo.Count == 1)
                    {
                        MSGC2S_BUILDINGCLICKCOMMAND msg = new MSGC2S_BUILDINGCLICKCOMMAND();
                        msg.buildingID = bu.ID;
                        msg.commandid = mLv.buildingstate.commands.BCInfo[0].id;
                        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                    }
                }
                break;
            case EBuildingState.EBS_IDLE:
                {
                    if (mLv.BuildIdleS.commands.BCInfo.Count == 1)
                    {
                        MSGC2S_BUILDINGCLICKCOMMAND msg = new MSGC2S_BUILDINGCLICKCOMMAND();
                        msg.buildingID = bu.ID;
                        msg.commandid = mLv.BuildIdleS.commands.BCInfo[0].id;
                        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                    }
                }
                break;
            case EBuildingState.EBS_FIGHTING:
                {
                    if (mLv.BuildFightS.commands.BCInfo.Count == 1)
                    {
                        MSGC2S_BUILDINGCLICKCOMMAND msg = new MSGC2S_BUILDINGCLICKCOMMAND();
                        msg.buildingID = bu.ID;
                        msg.commandid = mLv.BuildFightS.commands.BCInfo[0].id;
                        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                    }
                }
                break;

        }
    }

    public void UpdateTheBuidlingNameByAll(uint pID)
    {
        lock (BuildingLists)
        {
            for (int i = 0; i < BuildingLists.Count; i++)
            {
                BuildingLists[i].RefreshTheBuildingName(pID);
            }
        }
    }

    /// <summary>
    /// Replaces the list instead of clearing it, so buildings already listed are neither killed nor
    /// found by later lookups, and MainBuilding keeps its value.
    /// </summary>
    public bool Init()
    {
        BuildingLists = new List<Building>();
        return true;
    }

    public int GetBuildingNum()
    {
        if (BuildingLists != null)
        {
            return BuildingLists.Count;
        }
        return 0;
    }

    /// <summary>
    /// Death runs on every building before the list is emptied, and then the main building fields
    /// return to their empty values.
    /// </summary>
    public void RemoveAll()
    {
        lock (BuildingLists)
        {
            for (int i = 0; i < BuildingLists.Count; i++)
            {
                BuildingLists[i].Death();
            }
        }
        BuildingLists.Clear();
        MainBuilding = null;
        MainBuildingID = 0;
    }

    /// <summary>
    /// A known ID is ignored, so repeated spawn data for one building changes nothing. Otherwise
    /// the pooled object is named (ID 42 gives "B_42") and put on the Building layer, and its
    /// Building component is listed before Init and SetBaseInfo run.
    /// </summary>
    public void CreateBuilding(uint id, byte[] data)
    {
        if (!InBuildingList(id))
        {
            GameObject obj = UnitySingleton<PoolManager>.Instance.GetPool("empobj").GetObject();
            obj.transform.parent = App.DynamicObject.transform;
            obj.name = "B_" + id;
            obj.layer = LayerMask.NameToLayer("Building");
            Building mm = obj.AddComponent<Building>();
            AddBuilding(id, mm);
            mm.Init(id);
            mm.SetBaseInfo(data);
            mm = null;
        }
    }

    /// <summary>
    /// Returns a new list of alive buildings whose OrgName equals the argument by exact ordinal
    /// comparison; the list is empty when nothing matches.
    /// </summary>
    public List<Building> GetBuilding(string orgName)
    {
        List<Building> lists = new List<Building>();
        lock (BuildingLists)
        {
            for (int i = 0; i < BuildingLists.Count; i++)
            {
                if (BuildingLists[i].IsAlive && BuildingLists[i].OrgName.Equals(orgName))
                {
                    lists.Add(BuildingLists[i]);
                }
            }
        }
        return lists;
    }

    /// <summary>
    /// Linear scan that returns the first match; a miss logs a warning when LOG.Log is set and
    /// returns null.
    /// </summary>
    public Building GetBuilding(uint id)
    {
        for (int i = 0; i < BuildingLists.Count; i++)
        {
            if (BuildingLists[i].ID == id)
            {
                return BuildingLists[i];
            }
        }
        if (LOG.Log)
        {
            Debug.LogWarning("not found this monster, id: " + id);
        }
        return null;
    }

    /// <summary>
    /// The duplicate check uses the id argument, not m.ID, so the caller must pass the component's
    /// own ID.
    /// </summary>
    public void AddBuilding(uint id, Building m)
    {
        if (m == null)
        {
            if (LOG.LogError)
            {
                Debug.LogError("this monster is null");
            }
            return;
        }

        if (!InBuildingList(id))
        {
            BuildingLists.Add(m);
        }
        else
        {
            if (LOG.Log)
            {
                Debug.LogWarning("has been add this monster, id: " + m.ID);
            }
        }
    }

    /// <summary>
    /// Kills and removes only the first entry with this ID; an unknown ID changes nothing.
    /// </summary>
    public void DelBuilding(uint id)
    {
        for (int i = 0; i < BuildingLists.Count; i++)
        {
            if (BuildingLists[i].ID == id)
            {
                BuildingLists[i].Death();
                BuildingLists.RemoveAt(i);
                return;
            }
        }
    }

    public bool InBuildingList(uint id)
    {
        for (int i = 0; i < BuildingLists.Count; i++)
        {
            if (BuildingLists[i].ID == id)
            {
                return true;
            }
        }
        return false;
    }

    public void Clear()
    {
        BuildingLists.Clear();
    }

    public void ClearOldId()
    {
        oldID = 0;
    }

    /// <summary>
    /// Reads the camp of the first building with that OrgName, dead or alive, and returns 0 when
    /// none matches.
    /// </summary>
    public byte GetAroundBuildingCamp(string orgname)
    {
        lock (BuildingLists)
        {
            for (int i = 0; i < BuildingLists.Count; i++)
            {
                if (BuildingLists[i].OrgName.Equals(orgname))
                {
                    return BuildingLists[i].m_btCamp;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Picks the nearest building inside the radius. The player's own ride,
    /// already selected buildings and those the main player cannot attack in the current mode are
    /// excluded. Returns null when none qualify.
    /// </summary>
    public Building GetPlayersToSelect(float distance, uint dID)
    {
        Vector3 pos = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition();
        Building m = null;
        // Despite its name, maxDis keeps the smallest distance found so far. With radius 10 and
        // attackable buildings at 6 and 4, the one at 4 wins. A building exactly 10 away is
        // excluded, and on a tie the earlier list entry stays.
        float maxDis = 0f;
        EPKState eState = UnitySingleton<PlayerManager>.Instance.MainPlayer.eAttackModel;
        lock (BuildingLists)
        {
            for (int i = 0; i < BuildingLists.Count; i++)
            {
                Building mm = BuildingLists[i];
                if (mm.IsMainRider)
                {
                    continue;
                }

                if (UnitySingleton<DataManager>.Instance.BuildIsSelcted(mm.ID))
                {
                    continue;
                }
                float dis = Vector3.Distance(pos, mm.GetPosition());
                if (dis < distance && UnitySingleton<UIManager>.Instance.CanAttakBuildingByMain(mm, eState, dID))
                {
                    if (m == null)
                    {
                        m = mm;
                        maxDis = dis;
                    }
                    else if (dis < maxDis)
                    {
                        m = mm;
                        maxDis = dis;
                    }
                }
            }
        }
        return m;
    }

    /// <summary>
    /// Returns the manager's own list, not a copy, so the caller's changes alter the manager's
    /// state; after Init this reference no longer matches the manager's list.
    /// </summary>
    public List<Building> GetAllBuilding()
    {
        return BuildingLists;
    }

}
