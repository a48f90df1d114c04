/*
 * Applies server messages to client state: item removal, compressed object data, team changes and
 * buffs. Each handler turns a CmdInfo body into a typed message with MySerializer, then writes the
 * result into singleton managers such as PlayerManager, TeamManager and DataManager. UI updates
 * mostly happen by setting static flags such as UITeamAdmin.bRefresh, and only when that window is
 * open. Object data is LZW-inflated into the shared decode_data buffer by DeserializeData. For
 * players, that buffer is then walked as a record stream, and each record goes to
 * DeserializePlayerData before the model is built. OnMsgTeam reads a byType selector and routes to
 * one team handler, then always asks UIManager to update the team view.
 */
using System;
using UnityEngine;

public partial class NetManager : UnitySingleton<NetManager>, IManager
{
	/// <summary>
	/// Removes one item from a container chosen by nContainerType. The item is looked up in the
	/// pack once, before the branch. Types 1, 18, 16 and 19 use that lookup to delete from the
	/// P_Normal, P_Equip, P_Quest and P_Peishi packages. Type 2 replaces the lookup with an
	/// equipment lookup, and type 9 ignores it.
	/// </summary>
	private void OnDeleteGoods(CmdInfo cmd)
	{
		// With no main player the message is dropped before its body is even deserialized.
		if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
		{
			return;
		}
		MSGS2C_REMOVEGOOD nTmpMsg = MySerializer.Deserialize<MSGS2C_REMOVEGOOD>(cmd.body);
		Goods goods = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetGoods(nTmpMsg.nID);
		// This runs for every container type, with the ID narrowed to int, before it is known
		// whether the item was found.
		UnitySingleton<UIManager>.Instance.CheckGoodIsDeletetip((int)nTmpMsg.nID);
		if (nTmpMsg.nContainerType == 1u)
		{
			if (goods != null)
			{
				UnitySingleton<PlayerManager>.Instance.MainPlayer.DeletePackegGoods(nTmpMsg.nID, PackageTYPE.P_Normal);
				// The HP pool window is only told to recount when it is open; otherwise the flag
				// stays as it was.
				if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIHPPool))
				{
					UIHPPool.RefreshGoodsNum = true;
				}
			}
			else if (LOG.LogError)
			{
				UnityEngine.Debug.LogError("删除物品出错 " + nTmpMsg.nID);
			}
		}
		else if (nTmpMsg.nContainerType == 18u)
		{
			if (goods != null)
			{
				UnitySingleton<PlayerManager>.Instance.MainPlayer.DeletePackegGoods(nTmpMsg.nID, PackageTYPE.P_Equip);
			}
			else if (LOG.LogError)
			{
				UnityEngine.Debug.LogError("删除物品出错 " + nTmpMsg.nID);
			}
		}
		else if (nTmpMsg.nContainerType == 16u)
		{
			if (goods != null)
			{
				UnitySingleton<PlayerManager>.Instance.MainPlayer.DeletePackegGoods(nTmpMsg.nID, PackageTYPE.P_Quest);
			}
			else if (LOG.LogError)
			{
				UnityEngine.Debug.LogError("删除物品出错 " + nTmpMsg.nID);
			}
		}
		else if (nTmpMsg.nContainerType == 2u)
		{
			// Equipped items are found by ID among the equipment, not in the pack; if none
			// matches, nothing is deleted and no error is logged.
			goods = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipmentByID(nTmpMsg.nID);
			if (goods != null)
			{
				// The slot to clear comes from the item's GoodsData, looked up by OrgName. If that
				// data is missing, the method returns here and also skips setting StartCheck_goods
				// below.
				GoodsData goods2 = UnitySingleton<GoodsManager>.Instance.GetGoods(goods.OrgName);
				if (goods2 == null)
				{
					return;
				}
				UnitySingleton<PlayerManager>.Instance.MainPlayer.DeleteEquip(goods2.EquipPos);
			}
		}
		else if (nTmpMsg.nContainerType == 9u)
		{
			// Storage deletion needs no prior lookup; the depot is flagged for update whether or
			// not the ID existed.
			UnitySingleton<DataManager>.Instance.DeleteStorageGoods(nTmpMsg.nID);
			UIDepot.bUpdate = true;
		}
		else if (nTmpMsg.nContainerType == 19u)
		{
			if (goods != null)
			{
				UnitySingleton<PlayerManager>.Instance.MainPlayer.DeletePackegGoods(nTmpMsg.nID, PackageTYPE.P_Peishi);
			}
			else if (LOG.LogError)
			{
				UnityEngine.Debug.LogError("删除物品出错 " + nTmpMsg.nID);
			}
		}
		// Reached by every branch except the early returns, including unknown container types and
		// failed lookups, so the goods check is switched on even when nothing was removed.
		if (!UnitySingleton<UIManager>.Instance.StartCheck_goods)
		{
			UnitySingleton<UIManager>.Instance.StartCheck_goods = true;
		}
	}
	private void OnLevelAeena(CmdInfo cmd)
	{
	}
	/// <summary>
	/// Public, unlike its neighbours; it only writes an error log when LOG.LogError is on.
	/// </summary>
	public void OnSkyFloorFight(CmdInfo cmd)
	{
		if (LOG.LogError)
		{
			UnityEngine.Debug.LogError("现在没有处理该消息了1");
		}
	}
	private void OnReward(CmdInfo cmd)
	{
	}
	private void OnResult(CmdInfo cmd)
	{
	}
	private void OnClearCD(CmdInfo cmd)
	{
	}
	private void OnReturnLevelArean(CmdInfo cmd)
	{
	}
	private void OnAreanPlayerList(CmdInfo cmd)
	{
	}
	private void OnAreanFightInfo(CmdInfo cmd)
	{
		if (LOG.LogError)
		{
			UnityEngine.Debug.LogError("现在没有处理该消息了2");
		}
	}
	/// <summary>
	/// Inflates one object's compressed data and creates the matching object. objType selects the
	/// branch: 100 and 200 go to players, 300 to monsters, 1000 to summons, 600 to pets, and 900 to
	/// buildings. Any other value is decoded and then dropped. iRegionID and bBorn only matter for
	/// the 300 branch, and rot only for players.
	/// </summary>
	private void DeserializeData(uint objID, int iRegionID, byte[] edata, int objType, byte bBorn = 0, float rot = 180f)
	{
		// The LZW singleton is reset before each use, so state from the previous payload cannot
		// leak into this decode.
		LZW.Instance.Init();
		LZW.Instance.SetEncoderData(edata, (uint)edata.Length);
		int decodedLen = 0;
		// Inflates the LZW payload into the shared decode_data buffer, 524288 bytes at most. The
		// buffer is reused on every call, so anything that keeps a slice past this call must copy
		// it, as the player branch does. The decoded length decodedLen is not used afterwards; the loops
		// below are bounded by the header and buffer size instead.
		LZW.Instance.lzw_decode(this.decode_data, 524288u, out decodedLen);
		// The player payload is an 8-byte header of two uint32 values, the second being the end
		// offset, followed by records laid out as [uint32 type][uint32 length][length bytes]. For
		// example, if endOffset is 36 and a record at offset 8 has length 20, its bytes are 16..35
		// and offset then becomes 36, which ends the loop.
		if (objType == 100 || objType == 200)
		{
			uint offset = 0u;
			// BitConverter reads in the platform's byte order, so the layout is decoded as that
			// byte order assumes.
			uint headerWord = BitConverter.ToUInt32(this.decode_data, (int)offset);
			offset += 4u;
			uint endOffset = BitConverter.ToUInt32(this.decode_data, (int)offset);
			offset += 4u;
			uint recordLen = 0u;
			uint recordType = 0u;
			uint bufferLen = (uint)this.decode_data.Length;
			while (offset < endOffset)
			{
				// At least 8 bytes must remain for the type and length words. Breaking here ends
				// the walk instead of letting BitConverter throw at the buffer end.
				if (offset > bufferLen || bufferLen - offset < 8u)
				{
					break;
				}
				recordType = BitConverter.ToUInt32(this.decode_data, (int)offset);
				offset += 4u;
				recordLen = BitConverter.ToUInt32(this.decode_data, (int)offset);
				offset += 4u;
				// Record type 1000 ends the walk before its length is consulted.
				if (recordType == 1000uL)
				{
					break;
				}
				// A length larger than what is left in the buffer stops the walk, so Array.Copy
				// never reads past decode_data.
				if (recordLen > bufferLen - offset)
				{
					break;
				}
				// Each record gets its own array, because handlers such as SetBaseInfo receive
				// data that must outlive the next decode.
				byte[] data = new byte[recordLen];
				Array.Copy(this.decode_data, offset, data, 0L, recordLen);
				this.DeserializePlayerData(objID, recordType, data, rot);
				offset += recordLen;
			}
			// CreatePlayer runs once per record, so if no record was read (for instance, endOffset
			// of 8 or less), the player may not exist and the rest is skipped.
			Player player = UnitySingleton<PlayerManager>.Instance.GetPlayer(objID);
			if (player == null)
			{
				return;
			}
			// The model is built only after all records are applied, so it reflects the complete
			// data set.
			player.CreateModel();
			// In a cross battlefield, a team entry for this ID overrides the crystal team and
			// shows the team icon after the model exists.
			if (SceneManager.NowInCrossBattlefield && UnitySingleton<DataManager>.Instance.WarPlayerTemInfo.ContainsKey(objID))
			{
				player.CrystalTeam = UnitySingleton<DataManager>.Instance.WarPlayerTemInfo[objID].team;
				player.ShowWarTemIcon(UnitySingleton<DataManager>.Instance.WarPlayerTemInfo[objID].team);
			}
			player.CheckBuildName();
		}
		else if (objType == 300)
		{
			// Monsters are created only when the region matches the current one or is 0. Otherwise
			// the data is discarded.
			if (SceneManager.CurRegionID == (ulong)((long)iRegionID) || iRegionID == 0)
			{
				// Monsters, summons, pets and buildings receive the whole decode buffer, not a
				// slice trimmed to decodedLen.
				UnitySingleton<MonsterManager>.Instance.CreateMonster(objID, this.decode_data);
				// GetMonster is called right after CreateMonster and relies on creation having
				// registered the ID.
				UnitySingleton<MonsterManager>.Instance.GetMonster(objID).SetBornState(bBorn);
				UnitySingleton<MonsterManager>.Instance.GetMonster(objID).CreateModel();
			}
		}
		else if (objType == 1000)
		{
			this.DeserializeSummonData(objID, this.decode_data);
			// Unlike pets and buildings, the summon is fetched without a membership check.
			UnitySingleton<SummonManager>.Instance.GetSummon(objID).CreateModel();
		}
		else if (objType == 600)
		{
			this.DeserializePetData(objID, this.decode_data);
			// The pet model is only built if CreatePet actually put the ID into the pet list;
			// buildings below follow the same rule.
			if (UnitySingleton<PetManager>.Instance.InPetList(objID))
			{
				UnitySingleton<PetManager>.Instance.GetPetByID(objID, false).CreateModel();
			}
		}
		else if (objType == 900)
		{
			this.DeserializeBuildingData(objID, this.decode_data);
			if (UnitySingleton<BuildingManager>.Instance.InBuildingList(objID))
			{
				UnitySingleton<BuildingManager>.Instance.GetBuilding(objID).CreateModel();
			}
		}
	}
	/// <summary>
	/// Takes a raw body rather than a CmdInfo and always uses the player branch: type 100, region
	/// 0, bBorn 0 and rotation 180.
	/// </summary>
	private void OnPlayerData(byte[] body)
	{
		if (LOG.Log)
		{
			UnityEngine.Debug.LogWarning("OnPlayerData.......");
		}
		MSGS2C_PLAYERDATAANSWER mSGS2C_PLAYERDATAANSWER = MySerializer.Deserialize<MSGS2C_PLAYERDATAANSWER>(body);
		this.DeserializeData(mSGS2C_PLAYERDATAANSWER.dwCharID, 0, mSGS2C_PLAYERDATAANSWER.data, 100, 0, 180f);
	}
	/// <summary>
	/// Applies one record to player id. CreatePlayer is called first on every record, so the
	/// GetPlayer(id) cases below have a target. Many cases write to MainPlayer whatever id is, so
	/// those records update the local player even when they arrive under another ID. Unlisted
	/// record types are ignored.
	/// </summary>
	private void DeserializePlayerData(uint id, uint type, byte[] data, float rot = 180f)
	{
		UnitySingleton<PlayerManager>.Instance.CreatePlayer(id, rot);
		switch ((ECBINARYDATAWITHCLIENT)type)
		{
		case ECBINARYDATAWITHCLIENT.ECB_BASEPROPERTY:
			UnitySingleton<PlayerManager>.Instance.GetPlayer(id).SetBaseInfo(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_QUEST:
			// Quest data is cleared first, so each record replaces the quest state rather than
			// adding to it.
			UnitySingleton<QuestManager>.Instance.ClearAllData();
			UnitySingleton<QuestManager>.Instance.SetData(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_ELDERS:
			UnitySingleton<PlayerManager>.Instance.MainPlayer.SetElderScrollData(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_RIDE_DETAIL:
			UnitySingleton<PlayerManager>.Instance.MainPlayer.DeserializeRideDetail(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_RIDE_BRIEF:
			UnitySingleton<PlayerManager>.Instance.GetPlayer(id).DeserializeRideOther(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_ASSIGNPROPERTY:
			// Of the cases that use MainPlayer directly, only this one checks it for null;
			// DeserializeGoods has its own check.
			if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
			{
				UnitySingleton<PlayerManager>.Instance.MainPlayer.SetPlayerPropPointData(data);
			}
			break;
		case ECBINARYDATAWITHCLIENT.ECB_PACKET:
			this.DeserializeGoods(data, PackageTYPE.P_Normal);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_EQUIPMENT:
			UnitySingleton<PlayerManager>.Instance.GetPlayer(id).DeserializeEquipment(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_BATTLEPROPERTY:
			UnitySingleton<PlayerManager>.Instance.GetPlayer(id).SetFightBaseInfo(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_SKILL:
			UnitySingleton<PlayerManager>.Instance.GetPlayer(id).SetSkillInfo(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_EQUIPMENTSNAPSHOT:
			// Snapshots are only applied to other players; the main player's gear comes from
			// ECB_EQUIPMENT.
			if (!UnitySingleton<PlayerManager>.Instance.IsMainPlayer(id))
			{
				UnitySingleton<PlayerManager>.Instance.GetPlayer(id).DeserializeEquipQuick(data);
			}
			break;
		case ECBINARYDATAWITHCLIENT.ECB_SCRIPTDATA:
			UnitySingleton<PlayerManager>.Instance.GetPlayer(id).DeserializeScriptData(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_DEPOT:
			DataManager.Instance.DeserializeStorage(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_BUFFS:
			UnitySingleton<PlayerManager>.Instance.GetPlayer(id).DeserializeBuff(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_MONEY:
			UnitySingleton<PlayerManager>.Instance.MainPlayer.DeserializeCurrency(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_PET_DETAIL:
			UnitySingleton<PlayerManager>.Instance.MainPlayer.DeserializeGenie(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_TITLELIST:
			UnitySingleton<PlayerManager>.Instance.MainPlayer.DeserializeMainTitleInfo(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_TITLE_BRIEF:
			UnitySingleton<PlayerManager>.Instance.GetPlayer(id).DeserializeTitle(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_ACHIEVEMENT:
			UnitySingleton<PlayerManager>.Instance.GetPlayer(id).DeserializeAchievement(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_KNIGHT:
			UnitySingleton<PlayerManager>.Instance.GetPlayer(id).DeserializeKnight(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_TOTEM:
			UnitySingleton<PlayerManager>.Instance.MainPlayer.DeserializeTotem(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_MEDAL:
			UnitySingleton<PlayerManager>.Instance.MainPlayer.DeserializeMedal(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_GOODSCD:
			UnitySingleton<PlayerManager>.Instance.MainPlayer.DeserializeGoodsCDListData(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_TYPECD:
			UnitySingleton<PlayerManager>.Instance.MainPlayer.DeserializeTypeGoodsCDListData(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_PKDATA:
			UnitySingleton<PlayerManager>.Instance.GetPlayer(id).DeserializePKData(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_NEWFUNC:
			UnitySingleton<PlayerManager>.Instance.MainPlayer.DeserializeNewFunction(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_THOUSANDTOWERS:
			UnitySingleton<PlayerManager>.Instance.MainPlayer.DeserializeThousandTower(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_CARRIAGE:
			UnitySingleton<PlayerManager>.Instance.GetPlayer(id).DeserializeCarriage(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_VITALITY:
			DataManager.Instance.SetVitalityData(data);
			break;
		// Trade information is stored per player ID, not only for the main player.
		case ECBINARYDATAWITHCLIENT.ESB_RELATION:
			UnitySingleton<TradeManager>.Instance.SetPlayerTradeInfo(id, data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_RETRIEVE:
			DataManager.Instance.DeseriseBackSystemData(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_NEWFASHION:
			UnitySingleton<PlayerManager>.Instance.GetPlayer(id).DeserializeFashion(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_MOLING:
			UnitySingleton<PlayerManager>.Instance.GetPlayer(id).DeserializeMoling(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_MA:
			UnitySingleton<PlayerManager>.Instance.GetPlayer(id).DeserializeShenShou(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_NG:
			UnitySingleton<PlayerManager>.Instance.GetPlayer(id).DeserializeRoleTalent(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_ELDER_EQUIP:
			UnitySingleton<PlayerManager>.Instance.MainPlayer.SetElderEquipData(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_NGSKILL:
			UnitySingleton<PlayerManager>.Instance.MainPlayer.DeserializeRoleTalentPro(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_MINE:
			DataManager.Instance.DeserializeMineInfo(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_STIGMATA:
			UnitySingleton<PlayerManager>.Instance.MainPlayer.DeserializeStigmataInfo(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_ORNAMENTPACKET:
			this.DeserializeGoods(data, PackageTYPE.P_Peishi);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_ORNAMENTEQUIP:
			UnitySingleton<PlayerManager>.Instance.GetPlayer(id).DeserializePeiShiEquipment(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_WING:
			UnitySingleton<PlayerManager>.Instance.MainPlayer.DeserializeWingSystem(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_SHENGWU:
			UnitySingleton<PlayerManager>.Instance.MainPlayer.DeserializeShengWuInfo(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_SEAL:
			UnitySingleton<PlayerManager>.Instance.GetPlayer(id).DeserializeSealInfo(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_SPEC:
			UnitySingleton<PlayerManager>.Instance.MainPlayer.DeserializeZhuanJingSystem(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_POKEDEX:
			UnitySingleton<PlayerManager>.Instance.MainPlayer.DeserializePokedex(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_WINGJINGLIAN:
			UnitySingleton<PlayerManager>.Instance.MainPlayer.DeserializeWingSysJinLian(data);
			break;
		case ECBINARYDATAWITHCLIENT.ECB_ELESKILL:
			UnitySingleton<PlayerManager>.Instance.MainPlayer.DeserializeYsRune(data);
			break;
		}
	}
	/// <summary>
	/// Summon, building and pet creation take the object ID and the decoded buffer as given.
	/// </summary>
	private void DeserializeSummonData(uint ID, byte[] data)
	{
		UnitySingleton<SummonManager>.Instance.CreateSummon(ID, data);
	}
	private void DeserializeBuildingData(uint ID, byte[] data)
	{
		UnitySingleton<BuildingManager>.Instance.CreateBuilding(ID, data);
	}
	/// <summary>
	/// Package data is dropped without notice when no main player exists; it is used for both the
	/// normal and ornament packets.
	/// </summary>
	private void DeserializeGoods(byte[] data, PackageTYPE pType)
	{
		if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
		{
			UnitySingleton<PlayerManager>.Instance.MainPlayer.DeserializePackeg(data, pType);
		}
	}
	private void DeserializePetData(uint ID, byte[] data)
	{
		UnitySingleton<PetManager>.Instance.CreatePet(ID, data);
	}
	/// <summary>
	/// The body is deserialized once only to read byType. Each handler then deserializes cmd.body
	/// again into its own message type. UpdateTeam runs after every message, including unmatched
	/// types and team teardown.
	/// </summary>
	private void OnMsgTeam(CmdInfo cmd)
	{
		MSGS2C_TEAM mSGS2C_TEAM = MySerializer.Deserialize<MSGS2C_TEAM>(cmd.body);
		switch (mSGS2C_TEAM.byType)
		{
		case (byte)TalkCmdID.Cmd_TeamRecPublic:
			this.UpdateTeamMatchInfo(cmd);
			break;
		case (byte)TalkCmdID.Cmd_QryTeamRecList:
			this.OnRecommendList(cmd);
			break;
		case (byte)TalkCmdID.Cmd_QesteTifAgreedOnTp:
			this.OnTeamInvit(cmd);
			break;
		case (byte)TalkCmdID.Cmd_AddTeamMember:
			this.OnTeamMember(cmd);
			break;
		case (byte)TalkCmdID.Cmd_AddTeamMemberList:
			this.OnTeamMemberList(cmd);
			break;
		case (byte)TalkCmdID.Cmd_UpdateTeamMemberInfo:
			this.UpdateTeamMember(cmd);
			break;
		case (byte)TalkCmdID.Cmd_UsrOnline:
			this.TeamMemberUpLine(cmd);
			break;
		case (byte)TalkCmdID.Cmd_UsrOffline:
			this.TeamMemberOffLine(cmd);
			break;
		case (byte)TalkCmdID.Cmd_ChangeTeamLeader:
			this.ChangeTeamLeader(cmd);
			break;
		case (byte)TalkCmdID.Cmd_DeleteTeamMember:
			this.TeamMemberOut(cmd);
			break;
		case (byte)TalkCmdID.Cmd_DeleteTeam:
			this.teamDestroy();
			break;
		case (byte)TalkCmdID.Cmd_QesteTifAgreedLetMeIn:
			this.QuestTem(cmd);
			break;
		case (byte)TalkCmdID.Cmd_UpdateAutoAgreeJoin:
			this.OnSetApplyKey(cmd);
			break;
		case (byte)TalkCmdID.Cmd_UpdateTargetInfo:
			this.OnUpdataTargetInfo(cmd);
			break;
		case (byte)TalkCmdID.Cmd_ChangeOnlineType:
			this.OnUpdatePlayerOnline(cmd);
			break;
		}
		UnitySingleton<UIManager>.Instance.UpdateTeam();
	}
	/// <summary>
	/// TeamManager applies the target update, and the team window refreshes only if it is open.
	/// </summary>
	private void OnUpdataTargetInfo(CmdInfo cmd)
	{
		MSGS2C_UPDATETARGETINFO mSGS2C_UPDATETARGETINFO = MySerializer.Deserialize<MSGS2C_UPDATETARGETINFO>(cmd.body);
		TeamManager.Instance.UpdateDataTarget(mSGS2C_UPDATETARGETINFO);
		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITeamAdmin))
		{
			UITeamAdmin.bRefresh = true;
		}
	}
	/// <summary>
	/// The recommendation list is rebuilt from scratch each time; a null data array leaves it
	/// empty.
	/// </summary>
	private void OnRecommendList(CmdInfo cmd)
	{
		MSGS2C_TEAMRECLIST mSGS2C_TEAMRECLIST = MySerializer.Deserialize<MSGS2C_TEAMRECLIST>(cmd.body);
		TeamManager.Instance.recommendList.Clear();
		if (mSGS2C_TEAMRECLIST.data != null)
		{
			for (int i = 0; i < mSGS2C_TEAMRECLIST.data.Length; i++)
			{
				TeamManager.Instance.recommendList.Add(mSGS2C_TEAMRECLIST.data[i]);
			}
		}
		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITeamAdmin))
		{
			UITeamAdmin.bFreshRecommend = true;
		}
	}
	/// <summary>
	/// Records a request from another player to join. Requests from the main player and repeats
	/// from the same requester are ignored. A new request updates the invite indicator and lights
	/// the red tip when the team window is open.
	/// </summary>
	private void QuestTem(CmdInfo cmd)
	{
		MSGS2C_QUESTIFAGREED2LETMEIN mSGS2C_QUESTIFAGREED2LETMEIN = MySerializer.Deserialize<MSGS2C_QUESTIFAGREED2LETMEIN>(cmd.body);
		if (mSGS2C_QUESTIFAGREED2LETMEIN.dwReqUserID == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
		{
			return;
		}
		for (int i = 0; i < TeamManager.Instance.teamquest.Count; i++)
		{
			if (TeamManager.Instance.teamquest[i].dwReqUserID == mSGS2C_QUESTIFAGREED2LETMEIN.dwReqUserID)
			{
				return;
			}
		}
		TeamManager.Instance.teamquest.Add(mSGS2C_QUESTIFAGREED2LETMEIN);
		UnitySingleton<UIManager>.Instance.UpdateInvite();
		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITeamAdmin))
		{
			UITeamAdmin.bInviteRedTip = true;
		}
	}
	/// <summary>
	/// Writes the auto-agree setting straight to MainPlayer, with no null check, and flags
	/// Team_OtherInfo for refresh whether or not any window is open.
	/// </summary>
	private void OnSetApplyKey(CmdInfo cmd)
	{
		MSGS2C_UPDATEAUTOAGREEJOIN mSGS2C_UPDATEAUTOAGREEJOIN = MySerializer.Deserialize<MSGS2C_UPDATEAUTOAGREEJOIN>(cmd.body);
		UnitySingleton<PlayerManager>.Instance.MainPlayer.TeamApplyKey = mSGS2C_UPDATEAUTOAGREEJOIN.cIsAgree;
		Team_OtherInfo.bReflApply = true;
	}
	/// <summary>
	/// If the removed ID is the main player, the whole team is torn down. Otherwise matching
	/// members are removed from the list.
	/// </summary>
	private void TeamMemberOut(CmdInfo cmd)
	{
		MSGS2C_DELETETEAMMEMBER mSGS2C_DELETETEAMMEMBER = MySerializer.Deserialize<MSGS2C_DELETETEAMMEMBER>(cmd.body);
		if (mSGS2C_DELETETEAMMEMBER.id == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
		{
			this.teamDestroy();
		}
		else
		{
			for (int i = 0; i < TeamManager.Instance.teamMember.Count; i++)
			{
				if (TeamManager.Instance.teamMember[i].dwUserID == mSGS2C_DELETETEAMMEMBER.id)
				{
					// The team icon is cleared on the member's scene object only if that player is
					// currently loaded.
					if (UnitySingleton<PlayerManager>.Instance.GetPlayer(TeamManager.Instance.teamMember[i].dwUserID) != null)
					{
						UnitySingleton<PlayerManager>.Instance.GetPlayer(TeamManager.Instance.teamMember[i].dwUserID).UpdateTeamIcon(false);
					}
					TeamManager.Instance.teamMember.RemoveAt(i);
				}
			}
			if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITeamAdmin))
			{
				UITeamAdmin.bRefresh = true;
			}
		}
	}
	/// <summary>
	/// Marks matching members online with 1. This path sets no UI refresh flag itself and relies on
	/// UpdateTeam in OnMsgTeam.
	/// </summary>
	private void TeamMemberUpLine(CmdInfo cmd)
	{
		MSGS2C_USERONLINE mSGS2C_USERONLINE = MySerializer.Deserialize<MSGS2C_USERONLINE>(cmd.body);
		for (int i = 0; i < TeamManager.Instance.teamMember.Count; i++)
		{
			if (TeamManager.Instance.teamMember[i].dwUserID == mSGS2C_USERONLINE.id)
			{
				TeamManager.Instance.teamMember[i].byOnline = 1;
			}
		}
	}
	/// <summary>
	/// Copies nOnlineType as given, unlike the fixed 1 and 0 used by the online and offline
	/// handlers.
	/// </summary>
	private void OnUpdatePlayerOnline(CmdInfo cmd)
	{
		MSGS2C_CHANGEONLINETYPE mSGS2C_CHANGEONLINETYPE = MySerializer.Deserialize<MSGS2C_CHANGEONLINETYPE>(cmd.body);
		for (int i = 0; i < TeamManager.Instance.teamMember.Count; i++)
		{
			if (TeamManager.Instance.teamMember[i].dwUserID == mSGS2C_CHANGEONLINETYPE.id)
			{
				TeamManager.Instance.teamMember[i].byOnline = mSGS2C_CHANGEONLINETYPE.nOnlineType;
			}
		}
		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITeamAdmin))
		{
			UITeamAdmin.bRefresh = true;
		}
	}
	/// <summary>
	/// Marks matching members offline with 0. As with coming online, only the UpdateTeam call in
	/// OnMsgTeam refreshes the view.
	/// </summary>
	private void TeamMemberOffLine(CmdInfo cmd)
	{
		MSGS2C_USEROFFLINE mSGS2C_USEROFFLINE = MySerializer.Deserialize<MSGS2C_USEROFFLINE>(cmd.body);
		for (int i = 0; i < TeamManager.Instance.teamMember.Count; i++)
		{
			if (TeamManager.Instance.teamMember[i].dwUserID == mSGS2C_USEROFFLINE.id)
			{
				TeamManager.Instance.teamMember[i].byOnline = 0;
			}
		}
	}
	/// <summary>
	/// Stores the new leader and lets UIManager re-evaluate team state.
	/// </summary>
	private void ChangeTeamLeader(CmdInfo cmd)
	{
		MSGS2C_CHANGETEAMLEADER mSGS2C_CHANGETEAMLEADER = MySerializer.Deserialize<MSGS2C_CHANGETEAMLEADER>(cmd.body);
		TeamManager.Instance.teamLeaderID = mSGS2C_CHANGETEAMLEADER.nNewLeaderID;
		UnitySingleton<UIManager>.Instance.CheckTeamState();
		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITeamAdmin))
		{
			UITeamAdmin.bRefresh = true;
		}
	}
	/// <summary>
	/// Order matters here. Member icons are cleared while teamMember still holds the IDs, and only
	/// then is the list emptied, so CheckTeamState sees no team. Clearing the list first would
	/// leave icons on loaded players. Leader 0 and a null target mean no team, and matching is
	/// reset to free.
	/// </summary>
	private void teamDestroy()
	{
		for (int i = 0; i < TeamManager.Instance.teamMember.Count; i++)
		{
			if (UnitySingleton<PlayerManager>.Instance.GetPlayer(TeamManager.Instance.teamMember[i].dwUserID) != null)
			{
				UnitySingleton<PlayerManager>.Instance.GetPlayer(TeamManager.Instance.teamMember[i].dwUserID).UpdateTeamIcon(false);
			}
		}
		UnitySingleton<PlayerManager>.Instance.MainPlayer.UpdateTeamIcon(false);
		TeamManager.Instance.teamLeaderID = 0u;
		TeamManager.Instance.teamTargetInfo = null;
		TeamManager.Instance.teamMember.Clear();
		UnitySingleton<UIManager>.Instance.CheckTeamState();
		TeamManager.Instance.ClearTeamquest();
		DataManager.Instance.matchState = MatchState.MatchState_Free;
		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITeamAdmin))
		{
			UITeamAdmin.bRefresh = true;
		}
	}
	/// <summary>
	/// Builds a member from individual fields: byLevel takes dwLevel and byTitleID takes
	/// dwKnightID. Unlike the list handler, no duplicate check is made before adding.
	/// </summary>
	private void OnTeamMember(CmdInfo cmd)
	{
		MSGS2C_ADDTEAMMEMBER mSGS2C_ADDTEAMMEMBER = MySerializer.Deserialize<MSGS2C_ADDTEAMMEMBER>(cmd.body);
		TeamMemberInfo teamMemberInfo = new TeamMemberInfo();
		teamMemberInfo.byLevel = mSGS2C_ADDTEAMMEMBER.dwLevel;
		teamMemberInfo.byOccStage = mSGS2C_ADDTEAMMEMBER.byOccStage;
		teamMemberInfo.szName = mSGS2C_ADDTEAMMEMBER.szName;
		teamMemberInfo.byTitleID = mSGS2C_ADDTEAMMEMBER.dwKnightID;
		teamMemberInfo.dwUserID = mSGS2C_ADDTEAMMEMBER.dwUserID;
		teamMemberInfo.byOnline = mSGS2C_ADDTEAMMEMBER.byOnline;
		TeamManager.Instance.teamMember.Add(teamMemberInfo);
		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITeamAdmin))
		{
			UITeamAdmin.bRefresh = true;
		}
	}
	/// <summary>
	/// Replaces the whole membership. Because the list is cleared first, TeamHaveMember only
	/// filters IDs repeated within this message. The loop is bounded by num, not by the length of
	/// data.
	/// </summary>
	private void OnTeamMemberList(CmdInfo cmd)
	{
		MSGS2C_ADDTEAMMEMBERLIST mSGS2C_ADDTEAMMEMBERLIST = MySerializer.Deserialize<MSGS2C_ADDTEAMMEMBERLIST>(cmd.body);
		TeamManager.Instance.teamLeaderID = mSGS2C_ADDTEAMMEMBERLIST.dwLeaderID;
		TeamManager.Instance.teamMember.Clear();
		for (int i = 0; i < mSGS2C_ADDTEAMMEMBERLIST.num; i++)
		{
			if (!TeamManager.Instance.TeamHaveMember(mSGS2C_ADDTEAMMEMBERLIST.data[i].dwUserID))
			{
				TeamMemberInfo teamMemberInfo = new TeamMemberInfo();
				teamMemberInfo.CopyData(mSGS2C_ADDTEAMMEMBERLIST.data[i]);
				TeamManager.Instance.teamMember.Add(teamMemberInfo);
			}
		}
		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITeamAdmin))
		{
			UITeamAdmin.bRefresh = true;
		}
		UnitySingleton<UIManager>.Instance.CheckTeamState();
	}
	/// <summary>
	/// Replaces the target info with a freshly built TeamDetailsInfo instead of updating the
	/// existing one.
	/// </summary>
	private void OnTeamTargetInfo(CmdInfo cmd)
	{
		MSGS2C_UPDATETARGETINFO mSGS2C_UPDATETARGETINFO = MySerializer.Deserialize<MSGS2C_UPDATETARGETINFO>(cmd.body);
		TeamManager.Instance.teamTargetInfo = null;
		TeamDetailsInfo teamDetailsInfo = new TeamDetailsInfo();
		teamDetailsInfo.UpdateData(mSGS2C_UPDATETARGETINFO);
		TeamManager.Instance.teamTargetInfo = teamDetailsInfo;
	}
	/// <summary>
	/// When the map is open, member positions are redrawn by a direct call rather than a flag.
	/// </summary>
	private void UpdateTeamMember(CmdInfo cmd)
	{
		MSGS2C_UPDATETEAMMEMBERINFO nTmpMsg = MySerializer.Deserialize<MSGS2C_UPDATETEAMMEMBERINFO>(cmd.body);
		TeamManager.Instance.UpdataTeamMemberInfo(nTmpMsg);
		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIMap))
		{
			UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIMap).GetComponent<UIMap>().ShowCurMapAllPos();
		}
		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITeamAdmin))
		{
			UITeamAdmin.bRefresh = true;
		}
	}
	/// <summary>
	/// cIsIn equal to 1 means matching; any other value, 0 or otherwise, resets to free.
	/// </summary>
	private void UpdateTeamMatchInfo(CmdInfo cmd)
	{
		MSGS2C_TEAMRECPUBLIC mSGS2C_TEAMRECPUBLIC = MySerializer.Deserialize<MSGS2C_TEAMRECPUBLIC>(cmd.body);
		if (mSGS2C_TEAMRECPUBLIC.cIsIn == 1)
		{
			DataManager.Instance.matchState = MatchState.MatchState_Matching;
		}
		else
		{
			DataManager.Instance.matchState = MatchState.MatchState_Free;
		}
		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITeamAdmin))
		{
			UITeamAdmin.bRefresh = true;
		}
	}
	/// <summary>
	/// Stores an invitation to join a team. Ones sent by the main player are ignored, as are
	/// repeats from the same requester or the same team ID, so each team appears at most once.
	/// </summary>
	private void OnTeamInvit(CmdInfo cmd)
	{
		MSGS2C_QUESTIFAGREED2JOINTEAM mSGS2C_QUESTIFAGREED2JOINTEAM = MySerializer.Deserialize<MSGS2C_QUESTIFAGREED2JOINTEAM>(cmd.body);
		if (mSGS2C_QUESTIFAGREED2JOINTEAM.dwReqUserID == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
		{
			return;
		}
		for (int i = 0; i < TeamManager.Instance.teamInvite.Count; i++)
		{
			if (TeamManager.Instance.teamInvite[i].dwReqUserID == mSGS2C_QUESTIFAGREED2JOINTEAM.dwReqUserID || TeamManager.Instance.teamInvite[i].dwTeamID == mSGS2C_QUESTIFAGREED2JOINTEAM.dwTeamID)
			{
				return;
			}
		}
		TeamManager.Instance.teamInvite.Add(mSGS2C_QUESTIFAGREED2JOINTEAM);
		UnitySingleton<UIManager>.Instance.UpdateBtnTeamAdmin();
	}
	/// <summary>
	/// The target role is looked up by type and ID cast to uint. A missing role is only logged when
	/// LOG.Log is on.
	/// </summary>
	private void OnBuffAdd(CmdInfo cmd)
	{
		MSGS2C_ADDBUFF nTmpMsg = MySerializer.Deserialize<MSGS2C_ADDBUFF>(cmd.body);
		if (ObjectManager.Instance.HasRole((uint)nTmpMsg.nTragType, (uint)nTmpMsg.nTragetID))
		{
			if (nTmpMsg.nTragetID == (int)UnitySingleton<PlayerManager>.Instance.MainPlayerID && nTmpMsg.nBuffID == UnitySingleton<DataManager>.Instance.miscConfig.bloodyBattleInfo.BuffID)
			{
				int buffMultiple = 0;
				BasicBuff buff = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetBuff(UnitySingleton<DataManager>.Instance.miscConfig.bloodyBattleInfo.BuffID);
				if (buff != null)
				{
					buffMultiple = buff.nMultiple;
				}
			}
			// The new buff carries ID, level, remaining time and multiple exactly as sent.
			ObjectManager.Instance.GetRole((uint)nTmpMsg.nTragType, (uint)nTmpMsg.nTragetID).BuffAdd(new BasicBuff(nTmpMsg.nBuffID, nTmpMsg.nBuffLevel, nTmpMsg.ulRemain, nTmpMsg.nMultiple));
			return;
		}
		if (LOG.Log)
		{
			UnityEngine.Debug.LogWarning("Not found this role OnBuffAdd.");
		}
	}
	/// <summary>
	/// Removal needs only the buff ID on the found role; a missing role is logged the same way as
	/// for adding.
	/// </summary>
	private void OnBuffDel(CmdInfo cmd)
	{
		MSGS2C_DELBUFF mSGS2C_DELBUFF = MySerializer.Deserialize<MSGS2C_DELBUFF>(cmd.body);
		if (ObjectManager.Instance.HasRole((uint)mSGS2C_DELBUFF.nTragType, (uint)mSGS2C_DELBUFF.nTragetID))
		{
			ObjectManager.Instance.GetRole((uint)mSGS2C_DELBUFF.nTragType, (uint)mSGS2C_DELBUFF.nTragetID).BuffDel(mSGS2C_DELBUFF.nBuffID);
			return;
		}
		if (LOG.Log)
		{
			UnityEngine.Debug.LogWarning("Not found this role OnBuffDel.");
		}
	}
}
