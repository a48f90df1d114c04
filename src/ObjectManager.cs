/*
 * Decides which world objects the client keeps around the main player, removes those that drift
 * out of range, and sends the server request messages that list the type and ID of objects. Loop
 * drives each tick. It ages the temporary PK timers, then deletes players, monsters, goods,
 * summons and buildings whose grid cell is more than one cell from the main player's. Finally it
 * batches queued and periodic requests, at most 20 per message, through ShepQuestRole. Other code
 * feeds it through AddInQuestRoleList and AddInRoleListByType, while DeletRole, GetRole, HasRole
 * and Death route a type code to the matching object manager. Temporary PK state lives in static
 * collections shared by every instance.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 负责激活和删除对象
/// </summary>
public class ObjectManager : MySingleton<ObjectManager>
{
    public enum GRID_TYPE
    {
        GRID_1X1,  //1x1格子
        GRID_3X3,   //3x3格子
    }

    /// <summary>
    /// Countdown for one player ID in the temporary PK set. When it runs out, the ID is queued in
    /// the shared delList instead of being removed directly, because Update is called while
    /// UpdateTempPKList is enumerating the dictionary.
    /// </summary>
    public class TempPKInfo
    {
        public uint id;
        public float lastTime = TempPKTime;

        public TempPKInfo(uint id)
        {
            this.id = id;
            this.lastTime = TempPKTime;
        }

        public void Update(float time)
        {
            lastTime -= time;
            // The test is strictly below zero, so a fresh five-unit entry ticking down by 0.1 per
            // call lasts roughly 50 calls before it is queued.
            if (lastTime < 0)
            {
                delList.Add(id);
            }
        }
    }

    private const float TempPKTime = 5f;
    private static Dictionary<uint, TempPKInfo> tempPKInfo = new Dictionary<uint, TempPKInfo>();
    private static List<uint> delList = new List<uint>();

	/// <summary>
	/// Starts or restarts the countdown for a player. Calling it again before expiry only resets
	/// lastTime, so each ID has at most one entry.
	/// </summary>
	public void SetTempPK(uint playerID)
    {
        if (tempPKInfo.ContainsKey(playerID))
        {
            tempPKInfo[playerID].lastTime = TempPKTime;
        }
        else
        {
            tempPKInfo.Add(playerID, new TempPKInfo(playerID));
        }
    }

	public bool ContainsTempPK(uint id)
    {
        return tempPKInfo.ContainsKey(id);
    }

	/// <summary>
	/// Removal runs before the decrement pass, so IDs that expired on the previous call are dropped
	/// now, since a Dictionary cannot be changed inside the foreach below. Each call subtracts a
	/// fixed 0.1 however much time has passed, so the real expiry time depends on how often Loop
	/// runs.
	/// </summary>
	private void UpdateTempPKList()
    {
        if (delList.Count > 0)
        {
            for (int i = 0; i < delList.Count; i++)
            {
                tempPKInfo.Remove(delList[i]);
            }
            delList.Clear();
        }
        foreach (var item in tempPKInfo.Values)
        {
            item.Update(0.1f);
        }
    }

	#region 添加删除player

	/// <summary>
	/// Role entries registered through AddInRoleListByType, with type 0 going to RoleListOne and
	/// type 1 to RoleListThree. The periodic request pass in Loop skips objects found in either
	/// list.
	/// </summary>
	List<AroundRole> RoleListOne = new List<AroundRole>();	//中和
	List<AroundRole> RoleListThree = new List<AroundRole>();//九宫格
	/// <summary>
	/// Scratch list filled by the range scan in Loop and emptied at the end of the same call.
	/// </summary>
	List<AroundRole> m_DelRoleList = new List<AroundRole>();//待删除列表
	/// <summary>
	/// Queue of roles awaiting a request, kept free of duplicates as far as Contains detects. Loop
	/// drains it from the front.
	/// </summary>
	List<AroundRole> m_QuestRoleList = new List<AroundRole>();//待请求列表

	/// <summary>
	/// Server-time stamps of the last 300 and 5000 interval passes in Loop. Both start at the time
	/// this instance is created.
	/// </summary>
	ulong m_looptime_300 = Global.ServerTime;
	ulong m_looptime_5000 = Global.ServerTime;

	/// <summary>
	/// Clears the UI selection of the object and drops the first entry matching both id and type
	/// from each role list. It then hands the id to the manager for its type; types without a case
	/// here are only removed from the lists.
	/// </summary>
	public void DeletRole(uint id, uint type)
	{
		UnitySingleton<UIManager>.Instance.CancelSelectObject(id);

		for (int i = 0; i < RoleListOne.Count; i++)
		{
			if(RoleListOne[i].id == id && RoleListOne[i].type == type)
			{
				RoleListOne.RemoveAt(i);
				break;
			}
		}

		for (int i = 0; i < RoleListThree.Count; i++)
		{
			if(id == RoleListThree[i].id && type == RoleListThree[i].type)
			{
				RoleListThree.RemoveAt(i);
				break;
			}
		}

		switch(type)
		{
		case (uint)ObjectType.NTYPE_PLAYER:
		case (uint)ObjectType.NTYPE_AI_PLAYER:
			{
				UnitySingleton<PlayerManager>.Instance.DelPlayer(id);
			}
			break;
		case (uint)ObjectType.NTYPE_MONSTER:
			UnitySingleton<MonsterManager>.Instance.DelMonster(id);
			break;

		case (uint)ObjectType.NTYPE_GOODS:
			{
				UnitySingleton<GoodsManager>.Instance.DeleteDropGoods(id, false);
			}
			break;

		case (uint)ObjectType.TYPE_SUMMON:
			{
				UnitySingleton<SummonManager>.Instance.DelSummon(id);
			}
			break;

		case (uint)ObjectType.NTYPE_PET:
			{
				UnitySingleton<PetManager>.Instance.DelPet(id);
			}
			break;
        case (uint)ObjectType.NTYPE_BUILD:
            {
                UnitySingleton<BuildingManager>.Instance.DelBuilding(id);
            }
            break;
		}
	}

	/// <summary>
	/// Empties only the two role lists; pending deletions, queued requests and temporary PK entries
	/// are kept.
	/// </summary>
	public void RemoveAll()
	{
		RoleListOne.Clear();
		RoleListThree.Clear();
	}

	// 描述：获取游戏中存在该类型的伙伴
	public Role GetRole(uint uType,uint uID)
	{
		// Goods have no case here, unlike CheckRoleInList and DeletRole, so a goods type logs an
		// error and returns null.
		switch (uType)
		{
		case (uint)ObjectType.NTYPE_PLAYER:
		case (uint)ObjectType.NTYPE_AI_PLAYER:
			return UnitySingleton<PlayerManager>.Instance.GetPlayer(uID);
		case (uint)ObjectType.NTYPE_MONSTER:
			return UnitySingleton<MonsterManager>.Instance.GetMonster(uID);
		case (uint)ObjectType.TYPE_SUMMON:
			return UnitySingleton<SummonManager>.Instance.GetSummon(uID);
		case (uint)ObjectType.NTYPE_PET:
			return UnitySingleton<PetManager>.Instance.GetPetByID(uID, false);
        case (uint)ObjectType.NTYPE_BUILD:
            return UnitySingleton<BuildingManager>.Instance.GetBuilding(uID);
		default:
			if (LOG.LogError)
			{
				Debug.LogError("not found this role:" + uID + " type:" + uType);
			}
			return null;
		}
	}

	// 描述：指定对象是否存在
	public bool HasRole(uint uType,uint uID)
	{
		// The main player counts as present for any type code, without asking the managers.
		if (uID == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
		{
			return true;
		}

		return CheckRoleInList(uType, uID);
	}

	public void Death(int uType, uint uID, uint castID)
	{
        if (uType == (int)ObjectType.NTYPE_MONSTER)
        {
            if (UnitySingleton<MonsterManager>.Instance.GetMonster(uID) != null)
            {
                UnitySingleton<MonsterManager>.Instance.GetMonster(uID).OnDeath();
            }
        }
        else if (uType == (int)ObjectType.NTYPE_PLAYER || uType == (int)ObjectType.NTYPE_AI_PLAYER)
        {
            if (UnitySingleton<PlayerManager>.Instance.GetPlayer(uID) != null)
            {
                UnitySingleton<PlayerManager>.Instance.GetPlayer(uID).OnDeath();
            }    
        }
        else if (uType == (int)ObjectType.NTYPE_BUILD)
        {
            // Buildings are checked by list membership before GetBuilding, while players and
            // monsters are checked by a null result; other types are ignored.
            if (UnitySingleton<BuildingManager>.Instance.InBuildingList(uID))
            {
                UnitySingleton<BuildingManager>.Instance.GetBuilding(uID).OnDeath();
            }
        }
	}

	#region 循环
	/// <summary>
	/// True when the role is in either list, as decided by List.Contains and therefore by
	/// AroundRole's equality.
	/// </summary>
	bool bInOneThreeList(AroundRole data)
	{
		if(RoleListOne.Contains(data))
		{
			return true;
		}
		if(RoleListThree.Contains(data))
		{
			return true;
		}
		return false;
	}

	public void AddInQuestRoleList(AroundRole data)
	{
		if(!m_QuestRoleList.Contains(data))
			m_QuestRoleList.Add(data);
	}

	/// <summary>
	/// 0 selects RoleListOne and 1 selects RoleListThree; any other value does nothing.
	/// AddInRoleListByType uses the same mapping.
	/// </summary>
	public void ClearRoleListByType(sbyte type)
	{
		if(type == 0)
		{
			RoleListOne.Clear();
		}
		else if(type == 1)
		{
			RoleListThree.Clear();
		}
	}

	public void AddInRoleListByType(sbyte type, AroundRole data)
	{
		if(type == 0)
		{
			RoleListOne.Add(data);
		}
		else if(type == 1)
		{
			RoleListThree.Add(data);
		}
	}

	/// <summary>
	/// Asks the manager for the type whether the ID is currently loaded. Unknown types report
	/// false, so HasRole treats them as absent unless the ID is the main player's.
	/// </summary>
	bool CheckRoleInList(uint type, uint ID)
	{
		switch(type)
		{
		case (uint)ObjectType.NTYPE_PLAYER:
		case (uint)ObjectType.NTYPE_AI_PLAYER:
			return UnitySingleton<PlayerManager>.Instance.InPlayerList(ID);

		case (uint)ObjectType.NTYPE_GOODS:
			return UnitySingleton<GoodsManager>.Instance.InGoodsList(ID);
			
		case (uint)ObjectType.NTYPE_MONSTER:
			return UnitySingleton<MonsterManager>.Instance.InMonsterList(ID);
			
		case (uint)ObjectType.TYPE_SUMMON:
			return UnitySingleton<SummonManager>.Instance.InSummonList(ID);
			
		case (uint)ObjectType.NTYPE_PET:
			return UnitySingleton<PetManager>.Instance.InPetList(ID);

        case (uint)ObjectType.NTYPE_BUILD:
            return UnitySingleton<BuildingManager>.Instance.InBuildingList(ID);
		}
		return false;
	}

	public void Loop()
	{
		// Runs before the main-player check, so temporary PK timers keep ageing when there is no
		// main player. Without one, the rest of Loop, including PlayerManager.MyUpdate at the end,
		// is skipped.
		UpdateTempPKList();

		if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
		{
			return;
		}

		// 删除玩家
		int nAreaX = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.transform.position.x / nAreaWidth;
		// The float is cast to int before the division, and integer division truncates toward
		// zero. With width 10, x = 25.7 gives cell 2, and any x from -9.9 to 9.9 gives cell 0.
		int nAreaZ = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.transform.position.z / nAreaHigth;

		int nAreaX2 = 0;
		int nAreaZ2 = 0;

		List<Player> PlayerList = UnitySingleton<PlayerManager>.Instance.GetAllPlayer();
		for (int i = 0; i < PlayerList.Count; i++)
		{
			if (PlayerList[i] == null)
			{
                continue;
			}

			// The main player and players with a special model type are never removed by range.
			if (PlayerList[i].IsMain == true)
			{
                continue;
			}

			if (PlayerList[i].specialType != ModelSpecialType.None)
			{
                continue;
			}

			nAreaX2 = (int)PlayerList[i].transform.position.x / nAreaWidth;
			nAreaZ2 = (int)PlayerList[i].transform.position.z / nAreaHigth;


			// Removes anything outside the 3x3 block of cells centred on the main player. With the
			// main player in cell (2, 3), a player in cell (3, 4) stays, while one in cell (4, 3)
			// is queued because |4 - 2| = 2.
			if (Mathf.Abs(nAreaX2 - nAreaX) > 1 || Mathf.Abs(nAreaZ2 - nAreaZ) > 1)
			{
				AroundRole data = new AroundRole();
				data.type = (uint)PlayerList[i].Type;
				data.id = PlayerList[i].ID;

				m_DelRoleList.Add(data);
			}
		}

		// Monsters, goods, summons and buildings use the same test with no extra filters; pets are
		// not scanned here.
		List<Monster> MonsterList = UnitySingleton<MonsterManager>.Instance.GetAllMonster();
		for (int i = 0; i < MonsterList.Count; i++)
		{
			if (MonsterList[i] == null)
			{
                continue;
			}

			nAreaX2 = (int)MonsterList[i].transform.position.x / nAreaWidth;
			nAreaZ2 = (int)MonsterList[i].transform.position.z / nAreaHigth;

			if (Mathf.Abs(nAreaX2 - nAreaX) > 1 || Mathf.Abs(nAreaZ2 - nAreaZ) > 1)
			{
				AroundRole data = new AroundRole();
				data.type = (uint)MonsterList[i].Type;
				data.id = MonsterList[i].ID;

				m_DelRoleList.Add(data);
			}
		}
		
		List<DropGoods> GoodsList = UnitySingleton<GoodsManager>.Instance.GetAllDropGoods();
		for (int i = 0; i < GoodsList.Count; i++)
		{
			if (GoodsList[i] == null)
			{
                continue;
			}
			
			nAreaX2 = (int)GoodsList[i].transform.position.x / nAreaWidth;
			nAreaZ2 = (int)GoodsList[i].transform.position.z / nAreaHigth;

			if (Mathf.Abs(nAreaX2 - nAreaX) > 1 || Mathf.Abs(nAreaZ2 - nAreaZ) > 1)
			{
				AroundRole data = new AroundRole();
				// Goods take their type and ID from GetGoods() rather than from the DropGoods
				// itself.
				data.type = (uint)GoodsList[i].GetGoods().Type;
				data.id = GoodsList[i].GetGoods().ID;
				
				m_DelRoleList.Add(data);
			}
		}

		List<Summon> summonList = UnitySingleton<SummonManager>.Instance.GetAllSummon();
		for(int i = 0; i < summonList.Count; i++)
		{
			if (summonList[i] == null)
			{
                continue;
			}

			nAreaX2 = (int)summonList[i].transform.position.x / nAreaWidth;
			nAreaZ2 = (int)summonList[i].transform.position.z / nAreaHigth;
			
			if (Mathf.Abs(nAreaX2 - nAreaX) > 1 || Mathf.Abs(nAreaZ2 - nAreaZ) > 1)
			{
				AroundRole data = new AroundRole();
				data.type = (uint)summonList[i].Type;
				data.id = summonList[i].ID;
				
				m_DelRoleList.Add(data);
			}
		}

        // 建筑
        List<Building> buldingList = UnitySingleton<BuildingManager>.Instance.GetAllBuilding();
        for (int i = 0; i < buldingList.Count; i++)
        {
            if (buldingList[i] == null)
            {
                continue;
            }

            nAreaX2 = (int)buldingList[i].transform.position.x / nAreaWidth;
            nAreaZ2 = (int)buldingList[i].transform.position.z / nAreaHigth;

            if (Mathf.Abs(nAreaX2 - nAreaX) > 1 || Mathf.Abs(nAreaZ2 - nAreaZ) > 1)
            {
                AroundRole data = new AroundRole();
                data.type = (uint)buldingList[i].Type;
                data.id = buldingList[i].ID;

                m_DelRoleList.Add(data);
            }
        }

		//执行删除
		for(int i = 0; i < m_DelRoleList.Count; i++)
		{
			// Deletion runs after all scans, so no scan loop is iterating while the managers
			// remove objects.
			switch(m_DelRoleList[i].type)
			{
			case (uint)ObjectType.NTYPE_PLAYER:
			case (uint)ObjectType.NTYPE_AI_PLAYER:
				UnitySingleton<PlayerManager>.Instance.DelPlayer(m_DelRoleList[i].id);
				break;
				
			case (uint)ObjectType.NTYPE_MONSTER:
				UnitySingleton<MonsterManager>.Instance.DelMonster(m_DelRoleList[i].id);
				break;
				
			case (uint)ObjectType.NTYPE_GOODS:
				UnitySingleton<GoodsManager>.Instance.DeleteDropGoods(m_DelRoleList[i].id, false);
				break;
				
			case (uint)ObjectType.TYPE_SUMMON:
				UnitySingleton<SummonManager>.Instance.DelSummon(m_DelRoleList[i].id);
				break;
				
			case (uint)ObjectType.NTYPE_PET:
				UnitySingleton<PetManager>.Instance.DelPet(m_DelRoleList[i].id);
				break;

            case (uint)ObjectType.NTYPE_BUILD:
                UnitySingleton<BuildingManager>.Instance.DelBuilding(m_DelRoleList[i].id);
                break;
			}
		}
		m_DelRoleList.Clear();

		//post请求
		if(m_QuestRoleList.Count > 0)
		{
			// Both request passes sit inside the queue-count check, so the 5000 pass also waits
			// until something is queued. requestList is built fresh on each call and capped at 20
			// entries across both passes.
			List<AroundRole> requestList = new List<AroundRole>();

			ulong time = Global.ServerTime - m_looptime_300;
			// Requires strictly more than 300 server-time units since the last drain, then takes
			// up to 20 entries from the front. An entry already loaded is removed without being
			// requested, as is a plain player while the shown count has reached MaxShowNum and the
			// scene type is checked. Anything past the 20 waits for a later drain.
			if(time > 300)
			{
				m_looptime_300 = Global.ServerTime;
				while(m_QuestRoleList.Count > 0)
				{
					if(requestList.Count >= 20)
					{
						break;
					}

					if(CheckRoleInList(m_QuestRoleList[0].type, m_QuestRoleList[0].id) || (m_QuestRoleList[0].type == (uint)ObjectType.NTYPE_PLAYER && !SceneManager.IsDontCheckSceneType && UnitySingleton<PlayerManager>.Instance.CurShowNum >= LocalSetting.SysSetting.MaxShowNum))
					{
					}
					else
					{
						requestList.Add(m_QuestRoleList[0]);
					}
					
					m_QuestRoleList.RemoveAt(0);
				}
			}

			time = Global.ServerTime - m_looptime_5000;
			// After strictly more than 5000 units, loaded players, monsters, summons and buildings
			// that are in neither role list are added until requestList holds 20. For example,
			// with 15 entries from the drain, only 5 more fit.
			if(time > 5000)
			{
				m_looptime_5000 = Global.ServerTime;
				//隔5秒群发一次不在队伍里的请求
				List<Player> PlayerList2 = UnitySingleton<PlayerManager>.Instance.GetAllPlayer();
				for(int i = 0; i < PlayerList2.Count; i++)
				{
					if (PlayerList2[i] == null)
					{
						continue;
					}
					
					if (PlayerList2[i].IsMain == true)
					{
						continue;
					}
					
					if (PlayerList2[i].specialType != ModelSpecialType.None)
					{
						continue;
					}
					
					if(requestList.Count >= 20)
					{
						break;
					}

					// Players also stop once the shown count plus the pending requests reaches
					// MaxShowNum. With CurShowNum 28, MaxShowNum 30 and 2 requests, no more
					// players are added.
					if(UnitySingleton<PlayerManager>.Instance.CurShowNum + requestList.Count >= LocalSetting.SysSetting.MaxShowNum)
					{
						break;
					}

					AroundRole data = new AroundRole();
					data.type = (uint)PlayerList2[i].Type;
					data.id = PlayerList2[i].ID;

					if(!bInOneThreeList(data))
					{
						requestList.Add(data);
					}
				}

				MonsterList = UnitySingleton<MonsterManager>.Instance.GetAllMonster();
				for(int i = 0; i < MonsterList.Count; i++)
				{
					if (MonsterList[i] == null)
					{
						continue;
					}
					
					if(requestList.Count >= 20)
					{
						break;
					}
					
					AroundRole data = new AroundRole();
					data.type = (uint)MonsterList[i].Type;
					data.id = MonsterList[i].ID;
					
					if(!bInOneThreeList(data))
					{
						requestList.Add(data);
					}
				}
				
				summonList = UnitySingleton<SummonManager>.Instance.GetAllSummon();
				for(int i = 0; i < summonList.Count; i++)
				{
					if (summonList[i] == null)
					{
						continue;
					}
					
					if(requestList.Count >= 20)
					{
						break;
					}
					
					AroundRole data = new AroundRole();
					data.type = (uint)summonList[i].Type;
					data.id = summonList[i].ID;
					
					if(!bInOneThreeList(data))
					{
						requestList.Add(data);
					}
				}

                buldingList = UnitySingleton<BuildingManager>.Instance.GetAllBuilding();
                for (int i = 0; i < buldingList.Count; i++)
                {
                    if (buldingList[i] == null)
                    {
                        continue;
                    }

                    if (requestList.Count >= 20)
                    {
                        break;
                    }

                    AroundRole data = new AroundRole();
                    data.type = (uint)buldingList[i].Type;
                    data.id = buldingList[i].ID;

                    if (!bInOneThreeList(data))
                    {
                        requestList.Add(data);
                    }
                }
			}

			if(requestList.Count > 0)
			{
				ShepQuestRole(requestList);
			}
		}
		UnitySingleton<PlayerManager>.Instance.MyUpdate();
	}

	/// <summary>
	/// Packs every role into one MSGC2S_QUESTSHAPEINFO, with num equal to the list length, one
	/// QuestData per role holding its type and ID, and detail set to 0. It then serializes the
	/// message and sends it on the game connection.
	/// </summary>
	private void ShepQuestRole(List<AroundRole> _list)
	{
		MSGC2S_QUESTSHAPEINFO quest = new MSGC2S_QUESTSHAPEINFO();
		quest.num = _list.Count;
		quest.data = new QuestData[quest.num];
		quest.detail = 0;
		
		for(int i = 0; i < _list.Count; i++)
		{
			quest.data[i] = new QuestData();
			quest.data[i].nTargType = (int)_list[i].type;
			quest.data[i].nTargetID = _list[i].id;
		}
		
		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(quest));
	}
	

	#endregion

	/// <summary>
	/// Cell size in world units along x and z for the range test in Loop. A value of 0 makes the
	/// integer divisions there throw DivideByZeroException.
	/// </summary>
	public int nAreaWidth = 10;
	public int nAreaHigth = 10;
	#endregion
}

public class DeleteRole
{
	public int startTime = 0;
	public AroundRole role = new AroundRole();
}

/// <summary>
/// One invite candidate, as built by TeamManager.GetCanInvListbytype from friend, nearby-player or
/// trade-member data.
/// </summary>
public class InviteTeamNeedData
{
	public string szName = string.Empty;
	public uint byTitleID = 0;
	public byte byOccupation = 0;
    public byte byOccStage = 0;
	public uint byLevel = 0;
}
