/*
 * Holds the client's team state: leader, members, target, pending invites and join requests. It
 * also builds candidate lists for inviting. Server messages update members and the target through
 * UpdataTeamMemberInfo and UpdateDataTarget, while ClearTeamData resets the team and asks the UI
 * to refresh. Setting the leader also moves voice chat into the team channel named after the
 * leader ID.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamManager : UnitySingleton<TeamManager>, IManager
{
	uint _teamLeaderID = 0;
    public uint teamLeaderID
    {
        get
        {
            return _teamLeaderID;
        }
        // Every assignment, including the reset to 0 in ClearTeamData, also asks the voice SDK to
        // enter the team channel keyed by the new ID's decimal string.
        set
        {
            _teamLeaderID = value;
            VoiceManager.sdk.TryEnterChannel(EVoiceChannel.Duiwu, value.ToString());
        }
    }
    public List<InviteTeamNeedData> InviteList = new List<InviteTeamNeedData>();
	public TeamDetailsInfo teamTargetInfo = new TeamDetailsInfo();		//队伍目标信息
	public List<TeamMemberInfo> teamMember = new List<TeamMemberInfo>();//队伍中成员信息
	public List<TeamMemberInfo> roomTeamMember = new List<TeamMemberInfo>();//房间中成员信息
	public List<MSGS2C_QUESTIFAGREED2JOINTEAM> teamInvite = new List<MSGS2C_QUESTIFAGREED2JOINTEAM>();//邀请
	public List<MSGS2C_QUESTIFAGREED2LETMEIN> teamquest = new List<MSGS2C_QUESTIFAGREED2LETMEIN>();//申请

	public List<TeamRecruit> recommendList = new List<TeamRecruit>();

    /// <summary>
    /// The main player is always nearby. A team member is nearby when the map in their last update
    /// equals the current map; unknown IDs are not nearby.
    /// </summary>
    public bool IsNearby(uint userID)
    {
        if (userID == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
        {
            return true;
        }

        for (int i = 0; i < teamMember.Count; i++)
        {
            if (teamMember[i].dwUserID == userID)
            {
                return teamMember[i].MapResID == SceneManager.CurMapID;
            }
        }

        return false;
    }

    public string GetTeamPosString(uint userID)
    {
        bool nearby = IsNearby(userID);
        // Chooses between two text IDs from DataManager, then colours the text green when nearby
        // and red otherwise.
        string posStr = !nearby ? UnitySingleton<DataManager>.Instance.GetString(530625) : UnitySingleton<DataManager>.Instance.GetString(530624);
        posStr = !nearby ? MyColor.GetColor(posStr, EMyColor.Red) : MyColor.GetColor(posStr, EMyColor.Green);
        return posStr;
    }

	public bool Init()
	{
        return true;
	}

	/// <summary>
	/// Sets teamTargetInfo to null, so readers must check for null until UpdateDataTarget creates a
	/// new one. roomTeamMember and recommendList are left as they are.
	/// </summary>
	public void ClearTeamData()
	{
		ClearTeamquest();
		teamInvite.Clear();
		teamLeaderID = 0;
		teamMember.Clear();
		InviteList.Clear();
		teamTargetInfo = null;
		UnitySingleton<UIManager>.Instance.CheckTeamState();
	}

	public void ClearTeamquest()
	{
		teamquest.Clear();
        UnitySingleton<UIManager>.Instance.UpdateInvite();
		// The red tip flag is raised only while the team admin UI exists.
		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITeamAdmin))
		{
			UITeamAdmin.bInviteRedTip = true;
		}
	}
	
	//拿邀请列表
	public List<InviteTeamNeedData> GetCanInvListbytype(int type)
	{
		// A new list is built on every call; an unknown type logs an error and returns the list
		// empty.
		List<InviteTeamNeedData> list = new List<InviteTeamNeedData>();
		switch(type)
		{
		// Friends and trade members with a nonzero OutTime are skipped, and nearby players are
		// skipped when offline. The main player is left out of the nearby and trade lists.
		case (int)com.u3d.bases.consts.ConstInviteTeam.FRIEND:
			{
				List<FriendInfo> getList = UnitySingleton<DataManager>.Instance.FriendList;
				for(int i = 0; i < getList.Count; i++)
				{
					if (getList[i].OutTime != 0)
					{
						continue;
					}
					InviteTeamNeedData node = new InviteTeamNeedData();
					node.szName = getList[i].szName;
					node.byTitleID = getList[i].knight;
					node.byOccupation = getList[i].occupation;
                    node.byOccStage = getList[i].occStage;
					node.byLevel = getList[i].level;
					list.Add(node);
					node = null;
				}
			}
			return list;

		case (int)com.u3d.bases.consts.ConstInviteTeam.AROUND:
			{
				List<Player> getList = UnitySingleton<PlayerManager>.Instance.aroundPlayerList;
				for(int i = 0; i < getList.Count; i++)
				{
					if (getList[i].isOutLine)
					{
						continue;
					}
					InviteTeamNeedData node = new InviteTeamNeedData();
					if (getList[i].ID == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
					{
						continue;
					}
					node.szName = getList[i].DisName;
					node.byTitleID = (uint)getList[i].KnightID;
					node.byOccupation = getList[i].byOccupation;
                    node.byOccStage = getList[i].OccStage;
					node.byLevel = (uint)getList[i].byLevel;
					list.Add(node);
					node = null;
				}
			}
			return list;

		case (int)com.u3d.bases.consts.ConstInviteTeam.TEAM:
			{
				List<TradeMemberInfo> getList = UnitySingleton<TradeManager>.Instance.myMembers;
				for(int i = 0; i < getList.Count; i++)
				{
					if (getList[i].OutTime != 0)
					{
						continue;
					}
					InviteTeamNeedData node = new InviteTeamNeedData();
					if (getList[i].roleid == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
					{
						continue;
					}
					node.szName = getList[i].szRoleName;
					node.byTitleID = getList[i].knightID;
					node.byOccupation = getList[i].occupation;
                    node.byOccStage = getList[i].occStage;
					node.byLevel = getList[i].level;
					list.Add(node);
					node = null;
				}
			}
			return list;

		default:
			{
				Debug.LogError("传过来的类型错误，ID："+type);
			}
			return list;
		}
	}

	//我是队长吗？
	public bool MainIsLeader()
	{
		// With no team the leader ID is 0, so this is false unless the main player ID is also 0.
		return UnitySingleton<PlayerManager>.Instance.MainPlayerID == teamLeaderID;
	}

	//队中是否有指定成员
	public bool TeamHaveMember(uint uID)
	{
		for (int i = 0; i < teamMember.Count; ++i)
		{
			if (teamMember[i].dwUserID == uID)
			{
				return true;
			}
		}

		return false;
	}

	//删除指定队员
	public void DeleteTeamMember(uint uID)
	{
		for (int i = 0; i < teamMember.Count; ++i)
		{
			if (teamMember[i].dwUserID == uID)
			{
				teamMember.RemoveAt(i);
			}
		}
	}

	//提交队伍目标信息
	public void UpdateDataTarget(MSGS2C_UPDATETARGETINFO msg)
	{
		// Replaces the whole object rather than updating it, so it also works after ClearTeamData
		// has set it to null; LeaderID stays 0.
		teamTargetInfo = new TeamDetailsInfo();
		teamTargetInfo.TeamRectype = msg.rectype;
		teamTargetInfo.Minlevel = msg.minlevel;
		teamTargetInfo.Maxlevel = msg.maxlevel;
	}

	public void UpdataTeamMemberInfo(MSGS2C_UPDATETEAMMEMBERINFO updateMsg)
	{
		// Applies the update to matching members only; an ID not in teamMember is ignored rather
		// than added.
		for (int i = 0; i < teamMember.Count; i++)
		{
			if (teamMember[i].dwUserID == updateMsg.dwMemberID)
			{
				teamMember[i].UpdateData(updateMsg);
			}
		}
	}

	void FixedUpdate()
	{
    }
}

//每个队伍成员信息
public class TeamMemberInfo
{
	public string szName = string.Empty;
	public uint dwUserID = 0;
	public uint byTitleID = 0;
	public byte byOccupation = 0;
    public byte byOccStage = 0;
	public uint byLevel = 0;
	public byte byOnline = 0;
	public uint MapResID = 0;
	public uint RoomID = 0;
	public uint swichID = 0;
    public uint posX = 0;
    public uint posZ = 0;

	/// <summary>
	/// Copies join-time data only; map, room, switch ID and position keep their old values until
	/// UpdateData.
	/// </summary>
	public void CopyData(TeamAddTeamInfo mem)
	{
		szName = mem.szName;
		dwUserID = mem.dwUserID;
		byTitleID = mem.dwKnightID;
		byLevel = mem.dwLevel;
		byOccupation = mem.byOccupation;
        byOccStage = mem.byOccStage;
		byOnline = mem.byOnline;
	}

	/// <summary>
	/// Refreshes level, occupation, title, location and position. Name and online flag are not
	/// touched, so they keep the values from CopyData.
	/// </summary>
	public void UpdateData(MSGS2C_UPDATETEAMMEMBERINFO updateMsg)
	{
		dwUserID		= updateMsg.dwMemberID;
		byLevel			= updateMsg.dwLevel;
		byOccupation	= updateMsg.byOccupation;
        byOccStage      = updateMsg.byOccStage;
		byTitleID		= updateMsg.dwKnightID;
		MapResID		= updateMsg.MapResID;
		RoomID			= updateMsg.RoomID;
		swichID			= updateMsg.switchid;
        posX            = updateMsg.X;
        posZ            = updateMsg.Z;
	}
}

//队伍细节信息
public class TeamDetailsInfo
{
	public uint LeaderID = 0;//队长ID
	public int TeamRectype = 0;		//队伍目的
	public uint Minlevel = 0;		//组队等级范围
	public uint Maxlevel = 0;		//组队等级范围
	
	/// <summary>
	/// Both overloads set the same three fields and leave LeaderID unchanged.
	/// </summary>
	public void UpdateData(MSGS2C_UPDATETARGETINFO msg)
	{
		TeamRectype = msg.rectype;
		Minlevel = msg.minlevel;
		Maxlevel = msg.maxlevel;
	}
	
	public void UpdateData(int type, uint min, uint max)
	{
		TeamRectype = type;
		Minlevel = min;
		Maxlevel = max;
	}
}

public class InviteInfo
{
	public float time;
	public string name = string.Empty;
}
