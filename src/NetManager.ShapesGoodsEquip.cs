/*
 * Handles server messages about scene objects, dropped items, forced moves, NPC quest lists,
 * notifications, progress bars, HP/MP restores and the main player's backpack, equipment, ornament
 * and depot changes. Each handler deserializes cmd.body with MySerializer into its message type
 * and passes the result to the matching singleton manager. Drop goods and NPC quest lists arrive
 * LZW compressed; both decode into the shared decode_data buffer with a 524288-byte limit, and
 * each reads back through a BinarySerializer. OnPackeg routes backpack traffic by msgtype to
 * sub-handlers, and each one parses the same cmd.body again as its own message type. Many handlers
 * end by setting static refresh flags or UIManager.StartCheck_goods, which the UI classes pick up
 * later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;

public partial class NetManager : UnitySingleton<NetManager>, IManager
{
	// 增加Shape 角色 召唤兽
	public void OnAddShape(CmdInfo cmd)
	{
		// Messages that arrive before the current scene has finished initialising are dropped.
		// Nothing here queues them, so that object is not created from this message.
		if (!SceneManager.CurSceneInfo.bInit)
		{
			return;
		}

		// nTargetID is cast to uint because every manager lookup below uses it as its key.
		MSGS2C_RGNADDSHAPE msg = MySerializer.Deserialize<MSGS2C_RGNADDSHAPE>(cmd.body);
		uint uid = (uint)msg.nTargetID;
		// Items take their own path because their data is compressed goods info, not generic
		// object data. They skip DeserializeData and all the state and position handling below.
		if (msg.nTargType == (int)ObjectType.NTYPE_ITEM)
		{
			CreatDropGoods(msg);
			Vector2 p = new Vector2(msg.pos_x, msg.pos_z);
			return;
		}
		// 创建对象的通用消息解析
		DeserializeData(uid, msg.iRegionID, msg.data, msg.nTargType, msg.ucBornCreate, Helper.GetDirRotation(msg.dir));

		// After DeserializeData has created or refreshed the object, each type branch looks it up
		// again. If the lookup fails, the message stops there, with no state or position applied.
		if (msg.nTargType == (int)ObjectType.NTYPE_AI_PLAYER || msg.nTargType == (int)ObjectType.NTYPE_PLAYER)
		{
			Player p = PlayerManager.Instance.GetPlayer(uid);
			if (p == null) return;
			p.ChangeState(msg.nstate);
			// Only a ucGMCreate value of exactly 1 sets isOutLine, and the head info is refreshed
			// only in that case.
			p.isOutLine = msg.ucGMCreate == 1 ? true : false;
			if (p.isOutLine)
			{
				p.UpDateHeadInfo();
			}
			// 正在移动
			if (msg.pos_x != msg.des_x || msg.pos_z != msg.des_z)
			{
				// When the current position differs from the destination, for example pos (10,20)
				// and des (15,20), the object is treated as moving. Players get MoveByMsg with
				// only the direction and current point. Monsters, summons, pets and buildings get
				// both end points through AutotoMoveByMsg.
				Vector3 posMove = SceneManager.CurSceneInfo.GetRealVec(msg.pos_x, msg.pos_z);
				p.MoveByMsg(msg.dir,posMove);
				// The fly sprite is re-synced after both the moving and the standing position
				// update.
				PlayerManager.Instance.GetPlayer(uid).SetFlySpritePos();
			}
			else
			{
				Vector3 posNoMove = SceneManager.CurSceneInfo.GetRealVec(msg.pos_x, msg.pos_z);
				p.SetPosition(posNoMove);
				PlayerManager.Instance.GetPlayer(uid).SetFlySpritePos();
			}
			p = null;
		}
		else if (msg.nTargType == (int)ObjectType.NTYPE_MONSTER)
		{
			// Monsters follow the same pattern as players, but membership is checked first with
			// InMonsterList instead of a null test.
			if (!UnitySingleton<MonsterManager>.Instance.InMonsterList(uid))
				return;
			UnitySingleton<MonsterManager>.Instance.GetMonster(uid).ChangeState(msg.nstate);
			if (msg.pos_x != msg.des_x || msg.pos_z != msg.des_z)
			{
				Vector3 posMove = SceneManager.CurSceneInfo.GetRealVec(msg.pos_x, msg.pos_z);
				Vector3 desPos = SceneManager.CurSceneInfo.GetRealVec(msg.des_x, msg.des_z);
				UnitySingleton<MonsterManager>.Instance.GetMonster(uid).AutotoMoveByMsg(posMove, desPos);
			}
			else
			{
				Vector3 posNoMove = SceneManager.CurSceneInfo.GetRealVec(msg.pos_x, msg.pos_z);
				UnitySingleton<MonsterManager>.Instance.GetMonster(uid).SetPosition(posNoMove);
			}
		}
		else if (msg.nTargType == (int)ObjectType.NTYPE_SUMMON)
		{
			// Summons follow the same check-then-move pattern as monsters.
			if (!UnitySingleton<SummonManager>.Instance.InSummonList(uid))
				return;
			UnitySingleton<SummonManager>.Instance.GetSummon(uid).ChangeState(msg.nstate);
			if (msg.pos_x != msg.des_x || msg.pos_z != msg.des_z)
			{
				Vector3 posMove = SceneManager.CurSceneInfo.GetRealVec(msg.pos_x, msg.pos_z);
				Vector3 desPos = SceneManager.CurSceneInfo.GetRealVec(msg.des_x, msg.des_z);
				UnitySingleton<SummonManager>.Instance.GetSummon(uid).AutotoMoveByMsg(posMove, desPos);
			}
			else
			{
				Vector3 posNoMove = SceneManager.CurSceneInfo.GetRealVec(msg.pos_x, msg.pos_z);
				UnitySingleton<SummonManager>.Instance.GetSummon(uid).SetPosition(posNoMove);
			}
		}
		else if (msg.nTargType == (int)ObjectType.NTYPE_PET)
		{
            // Pets follow the same pattern, looked up with GetPetByID.
            if (!UnitySingleton<PetManager>.Instance.InPetList(uid))
				return;
            UnitySingleton<PetManager>.Instance.GetPetByID(uid).ChangeState(msg.nstate);
			if (msg.pos_x != msg.des_x || msg.pos_z != msg.des_z)
			{
				Vector3 posMove = SceneManager.CurSceneInfo.GetRealVec(msg.pos_x, msg.pos_z);
				Vector3 desPos = SceneManager.CurSceneInfo.GetRealVec(msg.des_x, msg.des_z);
                UnitySingleton<PetManager>.Instance.GetPetByID(uid).AutotoMoveByMsg(posMove, desPos);
			}
			else
			{
				Vector3 posNoMove = SceneManager.CurSceneInfo.GetRealVec(msg.pos_x, msg.pos_z);
                UnitySingleton<PetManager>.Instance.GetPetByID(uid).SetPosition(posNoMove);
			}
		}
		else if (msg.nTargType == (int)ObjectType.NTYPE_BUILDING)
		{
            // Buildings can also receive a moving path through AutotoMoveByMsg, the same as mobile
            // objects.
            if (!UnitySingleton<BuildingManager>.Instance.InBuildingList(uid))
				return;
            UnitySingleton<BuildingManager>.Instance.GetBuilding(uid).ChangeState(msg.nstate);
			if (msg.pos_x != msg.des_x || msg.pos_z != msg.des_z)
			{
				Vector3 posMove = SceneManager.CurSceneInfo.GetRealVec(msg.pos_x, msg.pos_z);
				Vector3 desPos = SceneManager.CurSceneInfo.GetRealVec(msg.des_x, msg.des_z);
				UnitySingleton<BuildingManager>.Instance.GetBuilding(uid).AutotoMoveByMsg(posMove, desPos);
			}
			else
			{
				Vector3 posNoMove = SceneManager.CurSceneInfo.GetRealVec(msg.pos_x, msg.pos_z);
                BuildingManager.Instance.GetBuilding(uid).SetPosition(posNoMove);
			}
		}
	}

	/// <summary>
	/// Decodes the drop's compressed data, then reads the base goods info from it. The same
	/// serializer then goes to GoodsManager.CreateDrop, which places the drop at pos_x and pos_z.
	/// Init must run before SetEncoderData and lzw_decode so the codec starts clean.
	/// </summary>
	void CreatDropGoods(MSGS2C_RGNADDSHAPE msg)
	{
		LZW.Instance.Init();
		LZW.Instance.SetEncoderData(msg.data, (uint)msg.data.Length);
		int size;
		LZW.Instance.lzw_decode(this.decode_data, 524288u, out size);

		Goods goods = new Goods();
		// The serializer wraps the whole shared buffer, not just the decoded byte count.
		BinarySerializer bs = new BinarySerializer(decode_data);

		// SetBaseInfo reads its fields first, and CreateDrop then reads on from the same
		// serializer, so these two calls must stay in this order.
		goods.SetBaseInfo(bs);
		UnitySingleton<GoodsManager>.Instance.CreateDrop((uint)msg.nTargetID, msg.pos_x, msg.pos_z, bs, goods);
	}

	// 删除shape 角色 召唤兽
	public void OnDelShape(CmdInfo cmd)
	{
		// Deletion goes straight to ObjectManager by id and type. Unlike OnAddShape, it has no
		// scene-initialised check.
		MSGS2C_RGNDELSHAPE msg = MySerializer.Deserialize<MSGS2C_RGNDELSHAPE>(cmd.body);
		ObjectManager.Instance.DeletRole((uint)msg.nTargetID, (uint)msg.nTargType);
	}


	// 改变掉落物归属
	void OnChangeDropGoodTarget(CmdInfo cmd)
	{
		// This handler only clears the stored drop info for the target id; no new ownership data
		// is read from the message.
		MSGS2C_GOODS_CHANGE_PROTECION msg = MySerializer.Deserialize<MSGS2C_GOODS_CHANGE_PROTECION>(cmd.body);
		UnitySingleton<GoodsManager>.Instance.ClearDropGoodsInfo((uint)msg.nTargetID);
	}

	/// <summary>
	/// Forced moves convert fDestX and fDestY through GetRealVec, where other handlers pass x and
	/// z. moveIM and unTime are forwarded unchanged to SetUpdatePos. Ids that cannot be found, and
	/// unlisted types, are ignored.
	/// </summary>
	public void OnForceMove(CmdInfo cmd)
	{
		MSGS2C_FORCEMOVE msg = MySerializer.Deserialize<MSGS2C_FORCEMOVE>(cmd.body);
		if(msg.nTargType == (int)ObjectType.NTYPE_PLAYER || msg.nTargType == (int)ObjectType.NTYPE_AI_PLAYER)
		{
			Player p = PlayerManager.Instance.GetPlayer((uint)msg.nTargetID);
			if(p!= null)
			{
				Vector3 posMove = SceneManager.CurSceneInfo.GetRealVec(msg.fDestX,msg.fDestY);
				p.SetUpdatePos(posMove,msg.moveIM,msg.unTime);
			}
		}
		else if (msg.nTargType == (int)ObjectType.NTYPE_MONSTER)
		{
			Monster monster = UnitySingleton<MonsterManager>.Instance.GetMonster((uint)msg.nTargetID);
			if (monster != null)
			{
				Vector3 posMove = SceneManager.CurSceneInfo.GetRealVec(msg.fDestX, msg.fDestY);
				monster.SetUpdatePos(posMove, msg.moveIM, msg.unTime);
			}
		}
		else if (msg.nTargType == (int)ObjectType.NTYPE_PET)
		{
            Pet pet = UnitySingleton<PetManager>.Instance.GetPetByID((uint)msg.nTargetID);
			if (pet != null)
			{
				Vector3 posMove = SceneManager.CurSceneInfo.GetRealVec(msg.fDestX, msg.fDestY);
				pet.SetUpdatePos(posMove, msg.moveIM, msg.unTime);
			}
		}
		else if (msg.nTargType == (int)ObjectType.NTYPE_SUMMON)
		{
			Summon summon = UnitySingleton<SummonManager>.Instance.GetSummon((uint)msg.nTargetID);
			if (summon != null)
			{
				Vector3 posMove = SceneManager.CurSceneInfo.GetRealVec(msg.fDestX, msg.fDestY);
				summon.SetUpdatePos(posMove,msg.moveIM, msg.unTime);
			}
		}
		else if (msg.nTargType == (int)ObjectType.NTYPE_BUILDING)
		{
            Building build = UnitySingleton<BuildingManager>.Instance.GetBuilding((uint)msg.nTargetID);
			if (build != null)
			{
				Vector3 posMove = SceneManager.CurSceneInfo.GetRealVec(msg.fDestX, msg.fDestY);
				build.SetUpdatePos(posMove, msg.moveIM, msg.unTime);
			}
		}
	}

	public void OnNpcQuestList(CmdInfo cmd)
	{
		// Uses the same LZW path and shared buffer as drop goods. The stream is unlabelled, so the
		// read order below must match the server's write order exactly.
		MSGS2C_NPCLISTANSWER msg = MySerializer.Deserialize<MSGS2C_NPCLISTANSWER>(cmd.body);
        LZW.Instance.Init();
        LZW.Instance.SetEncoderData(msg.data, (uint)msg.data.Length);
        int size;
        LZW.Instance.lzw_decode(this.decode_data, 524288u, out size);
        BinarySerializer bs = new BinarySerializer(decode_data);
        // npcList, npcListIndex and scrollList are rebuilt from scratch, but questRangeList is not
        // cleared here.
        UnitySingleton<QuestManager>.Instance.npcList.Clear();
        UnitySingleton<QuestManager>.Instance.npcListIndex.Clear();
        UnitySingleton<QuestManager>.Instance.scrollList.Clear();
        // The first block is per NPC: a name, then the count and entries of quests that can be
        // taken, then the count and entries of quests that can be handed in.
        int npccount = bs.ReadInt();//npc数量
        for (int i = 0; i < npccount; i++)
        {
            NpcQuestList list = new NpcQuestList();
            list.npcName = bs.ReadString();//npc名
            int getquestiont = bs.ReadInt();//可接任务数
            list.questGetList = new List<NpcQuestInfo>();
            for (int j = 0; j < getquestiont; j++)
            {
                int groupid = bs.ReadInt();
                // Each entry is a group id read just before it, followed by the data
                // NpcQuestInfo.SetData consumes. The bool marks a takeable quest (true) or one to
                // hand in (false).
                NpcQuestInfo info = NpcQuestInfo.SetData(bs, list.npcName,true);
                info.groupID = groupid;
                list.questGetList.Add(info);
            }
            int sendquestt = bs.ReadInt();//可提交任务数
            list.questSendList = new List<NpcQuestInfo>();
            for (int k = 0; k < sendquestt; k++)
            {
                int groupid = bs.ReadInt();

                NpcQuestInfo info = NpcQuestInfo.SetData(bs, list.npcName, false);
                info.groupID = groupid;
                list.questSendList.Add(info);
            }
            UnitySingleton<QuestManager>.Instance.npcList.Add(list.npcName, list);
        }
        // The second block is range groups: a group id, a goal count, then goals of five ints
        // each, in the order group, quest, x, z, range.
        int npccount2 = bs.ReadInt();
        for (int i = 0; i < npccount2; i++)
        {
            int groupID = bs.ReadInt();
            int goalcount = bs.ReadInt();
            List<QuestRangeInfo> ieferef = new List<QuestRangeInfo>();
            for (int j = 0; j < goalcount; j++)
            {
                QuestRangeInfo info = new QuestRangeInfo();
                info.gropid = bs.ReadInt();
                info.questid = bs.ReadInt();
                info.posx = bs.ReadInt();
                info.posz = bs.ReadInt();
                info.range = bs.ReadInt();
                ieferef.Add(info);
            }
            // A group id already stored keeps its first list. The new list is still read in full
            // so the stream stays aligned, but it is discarded.
            if (!UnitySingleton<QuestManager>.Instance.questRangeList.ContainsKey(groupID))
            {
                UnitySingleton<QuestManager>.Instance.questRangeList.Add(groupID, ieferef);
            }
        }
        // The last block is scroll entries, each a pair of ints: group id, then scroll id.
        int scrollcount = bs.ReadInt();
        for (int i = 0; i < scrollcount; i++)
        {
            QusetScrolllist list = new QusetScrolllist();
            list.groupID = bs.ReadInt();
            list.scrollID = bs.ReadInt();
            UnitySingleton<QuestManager>.Instance.scrollList.Add(list);
        }
	}

	public void OnUseSill(CmdInfo cmd)
	{
		// This handler does not parse the message; it only logs an error.
		Debug.LogError("服务器消息错误");
	}

	public void OnAtkDead(CmdInfo cmd)
	{
		// OnDeath fires only if ObjectManager holds a role with this type and id. Otherwise a
		// warning is logged when LOG.Log is on.
		MSGS2C_ATKDEAD msg = MySerializer.Deserialize<MSGS2C_ATKDEAD>(cmd.body);
		if (ObjectManager.Instance.HasRole((uint)msg.nTargType, (uint)msg.nTargetID))
		{
			ObjectManager.Instance.GetRole((uint)msg.nTargType, (uint)msg.nTargetID).OnDeath();
		}
		else
		{
			if (LOG.Log)
				Debug.LogWarning("Not found this role death.");
		}
	}

    public void OnNotify(CmdInfo cmd)
    {
        MSGS2C_STRINGTABLEFORMATNOTIFY msg = MySerializer.Deserialize<MSGS2C_STRINGTABLEFORMATNOTIFY>(cmd.body);
        // A message is rejected only when it has both string id 0 and no parameters. Id 0 with
        // parameters still goes on to GetString.
        if (msg.stringid == 0 &&string.IsNullOrEmpty(msg.parpms))
        {
            if (LOG.LogError) Debug.LogError("服务器提示ID为0"+msg.notifyType);
            return;
        }
        string str = UnitySingleton<DataManager>.Instance.GetString(msg.stringid, msg.parpms);
        // A positive delaysec defers the tip through a coroutine; zero or less shows it at once.
        if (msg.delaysec > 0)
        {
            StartCoroutine(ShowTip(cmd,msg,str));
            return;
        }
        UnitySingleton<UIManager>.Instance.ShowTip((TIPS_TYPE)msg.notifyType, str, msg.stringid, cmd);
    }

    /// <summary>
    /// Runs on this NetManager component. cmd, msg and the formatted string are captured and used
    /// after the wait, so the tip still shows even if newer notifications arrive in between.
    /// </summary>
    IEnumerator ShowTip(CmdInfo cmd, MSGS2C_STRINGTABLEFORMATNOTIFY msg,string str)
    {
        yield return new WaitForSeconds(msg.delaysec);
        UnitySingleton<UIManager>.Instance.ShowTip((TIPS_TYPE)msg.notifyType, str, msg.stringid, cmd);
    }

	/// <summary>
	/// nLastTime is in milliseconds and is turned into seconds for the UI; for example, 2500 gives
	/// a 2.5 s bar. Zero hides the bar. The bar and effect are only for the main player, but the
	/// action plays on any player found.
	/// </summary>
	public void OnProgressBar(CmdInfo cmd)
	{
		MSGS2C_PROGRESSBAR msg = MySerializer.Deserialize<MSGS2C_PROGRESSBAR>(cmd.body);
        Player p = PlayerManager.Instance.GetPlayer(msg.nShapeID);
		if (p != null)
		{
			if (p.isMain)
			{
				if (msg.nLastTime != 0)
				{
					UnitySingleton<UIManager>.Instance.ShowProgressBar(msg.nLastTime/1000f, msg.nBarNameIndex, msg.nLoop, false);
					// The sit-down-use action also plays a root-bound effect that lasts as long as
					// the bar.
					if (msg.nActionID == (int)STATE.NSTATE_SITDOWN_USE)
					{
						UnitySingleton<EffectManager>.Instance.PlaySimpleOnRole(2016, p, (int)EBodyPart.EBIND_ROOT, msg.nLastTime / 1000f, true, 6);
					}
				}
				else
				{
					UnitySingleton<UIManager>.Instance.HideProgressBar();
				}
			}
			p.PlayAction(msg.nActionID, false, 0.1f);
		}
	}

    /// <summary>
    /// Only players and AI players are handled. Every other actor type falls out of the switch
    /// unchanged.
    /// </summary>
    void OnRestore(CmdInfo cmd)
    {
        MSGS2C_RESTORE msg = MySerializer.Deserialize<MSGS2C_RESTORE>(cmd.body);

        switch ((ObjectType)msg.nActorType)
        {
            case ObjectType.NTYPE_PLAYER:
            case ObjectType.NTYPE_AI_PLAYER:
                Player player = PlayerManager.Instance.GetPlayer(msg.nActorID);
                if (player != null)
                {
                    player.ChangeHp(msg.nCurHp);
                    // nCurMp is cast to uint for ChangeMp, while HP is passed as it comes.
                    player.ChangeMp((uint)msg.nCurMp);
                }
                break;
        }
    }

    void OnUseGoods(CmdInfo cmd)
    {
        MSGS2C_PLAYERUSEGOOD msg = MySerializer.Deserialize<MSGS2C_PLAYERUSEGOOD>(cmd.body);
        // A cooldown is recorded only when the use succeeded and the user is the main player.
        // Results for other players, and failures, are ignored.
        if (msg.cResult == (int)GOODSOPRET_RESULT.GOODSOPRET_SUCCESS && msg.nPlayerID == PlayerManager.Instance.MainPlayerID)
        {
            PlayerManager.Instance.MainPlayer.AddNewGoodCD((int)msg.unGoodIndex, msg.qUseTime);
            UI_Package.bRefreshCurShow = true;
        }
    }

	void OnPackeg(CmdInfo cmd)
	{
		MSGS2C_BACKPACK msg = MySerializer.Deserialize<MSGS2C_BACKPACK>(cmd.body);
		// msgtype is read only for routing. A msgtype value not listed here is silently ignored.
		switch (msg.msgtype)
		{
			case 1://背包格加物品
				{
					OnAddGoods(cmd);
					break;
				}
			case 2://装备
				{
					OnEquip(cmd);
					break;
				}
			case 3://卸载装备
				{
					OnUnEuqip(cmd);
					break;
				}
			case 4://物品数量更改
				{
					OnNumChange(cmd);
					break;
				}
			case 5://删除物品
				{
					OnDeleteGoods(cmd);
					break;
				}
			case 6://背包捡取物品
				{
					OnPickUp(cmd);
					break;
				}
			case 12://打开仓库
				{
					OpenTheDepot(cmd);
					break;
				}
			case 11://仓库中放入物品
				{
					OnDepotAddGoods(cmd);
					break;
				}
			case 13://仓库中物品数量更改
				{
					break;
				}
			case 14://仓库中取物
				{
					OpenDemple(cmd);
					break;
				}
			case 9://背堪扩展
				{
					OnPackageExpand(cmd);
					break;
				}
            case 17://佩饰装备
                {
                    OnPeiShiEquip(cmd);
                    break; 
                }
            case 18://佩饰卸载装备
                {
                    OnUnPeiShiEuqip(cmd);
                    break;
                }
		}
	}
	/// <summary>
	/// After the maximum index for the container type changes, the package, depot and bottom-right
	/// panels are flagged to refresh. The fullness notice is then re-evaluated for the normal
	/// package only.
	/// </summary>
	void OnPackageExpand(CmdInfo cmd)
	{
		MSGS2C_CONTAINER_SIZE msg = MySerializer.Deserialize<MSGS2C_CONTAINER_SIZE>(cmd.body);
		PlayerManager.Instance.MainPlayer.ChangePakcageMaxNum(msg.nType, msg.nMaxPosIndex);
		UI_Package.bRefreshPageData = true;
		UIDepot.bRefreshPage = true;
		UIBottomRight.bUpdatePackageState = true;
		UnitySingleton<DataManager>.Instance.ShowPlayerPackageFull(PlayerManager.Instance.MainPlayer.PackegIsFull(PackageTYPE.P_Normal));
	}
	void OpenDemple(CmdInfo cmd)
	{

	}
	void OpenTheDepot(CmdInfo cmd)
	{
		// The depot contents come uncompressed in msg.data and are handed whole to DataManager,
		// then the depot UI is flagged.
		MSGS2C_OPEN_DEPOT msg = MySerializer.Deserialize<MSGS2C_OPEN_DEPOT>(cmd.body);
        UnitySingleton<DataManager>.Instance.DeserializeStorage(msg.data);
        UIDepot.bUpdate = true;
	}


	void OnDepotAddGoods(CmdInfo cmd)
	{
		MSGS2C_DEPOT_ADDGOOD msg = MySerializer.Deserialize<MSGS2C_DEPOT_ADDGOOD>(cmd.body);
			{//仓位 多余空间
				// Unlike drop goods, depot data is not LZW decoded; the base goods info is read
				// straight from msg.data.
				BinarySerializer bs = new BinarySerializer(msg.data);
                Goods goods = new Goods();
                goods.SetBaseInfo(bs);
                
                UnitySingleton<DataManager>.Instance.AddStorageGoods(goods);
                goods = null;
                bs = null;
                UIDepot.bUpdate = true;
			}
	}
	void OnPickUp(CmdInfo cmd)
	{
		MSGS2C_PICKUP msg = MySerializer.Deserialize<MSGS2C_PICKUP>(cmd.body);
		// Unknown goods ids are ignored. Otherwise the drop is removed from GoodsManager's records
		// before its scene object is destroyed.
		DropGoods goods = UnitySingleton<GoodsManager>.Instance.GetDropGoods(msg.nGoodID);
		if (goods != null)
		{
			UnitySingleton<GoodsManager>.Instance.DeleteDropGoods(msg.nGoodID,true);
			goods.DestoryDrop(true);
		}
        goods = null;
	}
	void OnAddGoods(CmdInfo cmd)
	{
		// Without a main player, the message is not even deserialized.
		if (PlayerManager.Instance.MainPlayer == null)
		{
			return;
		}

		MSGS2C_ADDGOOD msg = MySerializer.Deserialize<MSGS2C_ADDGOOD>(cmd.body);
        
		Goods goods = new Goods();
		goods.PackegPos = msg.girdIndex;
        BinarySerializer bs = new BinarySerializer(msg.data);
        goods.SetBaseInfo(bs);
        // The container type picks the target package. For the equipment and ornament-equip
        // containers, the grid index is cast to a slot enum instead. Other container types store
        // nothing, but the tips below still run.
        switch ((PLAYER_EXTEND_ID)msg.nContainerType)
		{
			case PLAYER_EXTEND_ID.PEI_PACKET:
				{
					PlayerManager.Instance.MainPlayer.AddPackegGoods(goods, PackageTYPE.P_Normal);
				}
                break;
            case PLAYER_EXTEND_ID.PEI_QUESTPACKET:
                {
                    PlayerManager.Instance.MainPlayer.AddPackegGoods(goods, PackageTYPE.P_Quest);
                }
                break;
            case PLAYER_EXTEND_ID.PEI_EQUIPMENT:
                {
                    PlayerManager.Instance.MainPlayer.AddEquipment((EQUIP_POS)goods.PackegPos, goods);
                }
                break;
            case PLAYER_EXTEND_ID.PEI_EQUIPPACKET:
                {
                    PlayerManager.Instance.MainPlayer.AddPackegGoods(goods, PackageTYPE.P_Equip);
                }
                break;
            case PLAYER_EXTEND_ID.PEI_ORNAMENTPACKET:
                {
                    PlayerManager.Instance.MainPlayer.AddPackegGoods(goods, PackageTYPE.P_Peishi);
                }
                break;
            case PLAYER_EXTEND_ID.PEI_ORNAMENTEQUIP:
                {
                    PlayerManager.Instance.MainPlayer.AddPeiShiEquipment((EQUIP_PeiShiPOS)goods.PackegPos, goods);
                }
                break;
        }
		// Static goods data is looked up by OrgName. If no entry is found, every tip and check
		// below is skipped.
		GoodsData GData = UnitySingleton<GoodsManager>.Instance.GetGoods(goods.OrgName);
		if (GData != null)
		{
            if (msg.ucNotShow == 0)
            {
                UIAddGoodsTip.AddFlyEffect(GData.IconName, GData.Quality, GData.GetName());
            }
            // The quick-use tip (type 3) needs a quick-usable, effective item and a level at or
            // above LevelLimit. OccLimit must also be 0 (any occupation) or match the player's.
            if (GData.GoodsCanQuickUse && goods.GoodsIsEffective && PlayerManager.Instance.MainPlayer.byLevel >= GData.LevelLimit)
            {
                if (GData.OccLimit == 0 || GData.OccLimit == PlayerManager.Instance.MainPlayer.byOccupation)
                {
                    UnitySingleton<UIManager>.Instance.AddGTip_BR(3, goods);
                }
            }
            // 武器自动装
            if (GData.GoodIndex == 11000 || GData.GoodIndex == 13000 || GData.GoodIndex == 15000)
            {
                // For these three item indices, an empty weapon slot makes the client send an
                // equip request back to the server. The equipment itself changes only when OnEquip
                // receives the reply.
                if (!PlayerManager.Instance.MainPlayer.PlayerEquipment.ContainsKey(EQUIP_POS.EPOS_WEAPON))
                {
                    MSGC2S_EQUIP m = new MSGC2S_EQUIP();
                    m.nGoodID = goods.ID;
                    m.nBackPackPosIndex = goods.PackegPos;
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(m));
                }
            }
            else if (GData.Type == GOODS_TYPE.GT_EQUIPMENT && PlayerManager.Instance.MainPlayer.TipBetterGoods(goods))
			{
                UnitySingleton<UIManager>.Instance.AddGTip_BR(2, goods);
            }
            // These three item indices trigger a check in UIGenieUp. Any nonzero SpiritType
            // refreshes the genie and ride red dots.
            if (GData.GoodIndex == 100068 || GData.GoodIndex == 100073 || GData.GoodIndex == 100074)
            {
                UIGenieUp.CheckUp();
            }
            if (GData.SpiritType != 0)
            {
                UIGenie.CheckJpRed();
                UIRideSystem.CheckJpRed();
            }
            if (OtherSetting.IsCollectGoods((uint)GData.GoodIndex))
            {
                UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
            }
		}
        GData = null;
        goods = null;
        // StartCheck_goods is only ever set to true here, never reset.
        if (!UnitySingleton<UIManager>.Instance.StartCheck_goods)
        {
            UnitySingleton<UIManager>.Instance.StartCheck_goods = true;
        }

	}
	void OnEquip(CmdInfo cmd)
	{

		MSGS2C_EQUIP msg = MySerializer.Deserialize<MSGS2C_EQUIP>(cmd.body);
        // The sound depends on nEquipPosType (10 versus anything else). It plays before the status
        // check, so it also plays for statuses that change nothing.
        if (msg.nEquipPosType == 10)
        {
            UnitySingleton<SoundManager>.Instance.PlaySoundForce(2007);
        }
        else
        {
            UnitySingleton<SoundManager>.Instance.PlaySoundForce(2003);
        }
		// Statuses 1 and 2 apply the equipment change. Any other status still runs the red-dot and
		// equipment refresh below.
		if (msg.nStatus == 1 || msg.nStatus == 2)
		{
			PlayerManager.Instance.MainPlayer.ChangeEquipment(msg);
		}
        if (!UnitySingleton<UIManager>.Instance.StartCheck_goods)
        {
            UnitySingleton<UIManager>.Instance.StartCheck_goods = true;
        }
        UIEquipment.CheckEquipment();
        UIEquipment.bRefreshRedTip = true;
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
	}
	void OnUnEuqip(CmdInfo cmd)
	{
		MSGS2C_UNEQUIP msg = MySerializer.Deserialize<MSGS2C_UNEQUIP>(cmd.body);
		// Only status 1 removes the item. The sound plays only on success here, unlike OnEquip.
		if (msg.nStatus == 1)
		{
			PlayerManager.Instance.MainPlayer.UnEquip(msg);
            if (msg.nPos == 10)
            {
                UnitySingleton<SoundManager>.Instance.PlaySoundForce(2007);
            }
            else
            {
                UnitySingleton<SoundManager>.Instance.PlaySoundForce(2003);
            }
		}
		else
		{
			if (LOG.LogError)
                Debug.LogError("卸载装备出错 " + msg.nID);
		}
        UIEquipment.CheckEquipment();
        UIEquipment.bRefreshRedTip = true;
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
	}
    void OnPeiShiEquip(CmdInfo cmd)
    {
        MSGS2C_ORNAMENT_EQUIP msg = MySerializer.Deserialize<MSGS2C_ORNAMENT_EQUIP>(cmd.body);
        // The ornament panel is flagged only while UIRolePackage is open. Otherwise it is left to
        // refresh when it opens.
        if (msg.nStatus == 1 || msg.nStatus == 2)
        {
            PlayerManager.Instance.MainPlayer.ChangePeiShiEquipment(msg);
        }
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRolePackage))
            UIPeiShi.bRefreshUI = true;
    }
    void OnUnPeiShiEuqip(CmdInfo cmd)
    {
        MSGS2C_ORNAMENT_UNEQUIP msg = MySerializer.Deserialize<MSGS2C_ORNAMENT_UNEQUIP>(cmd.body);
        // Failure is only logged; no UI refresh follows, unlike OnUnEuqip.
        if (msg.nStatus == 1)
        {
            PlayerManager.Instance.MainPlayer.UnPeiShiEquip(msg);
        }
        else
        {
            if (LOG.LogError)
                Debug.LogError("卸载装备出错 " + msg.nID);
        }
    }
	void OnNumChange(CmdInfo cmd)
	{
		// Here the message is deserialized before the main-player check, the reverse of
		// OnAddGoods.
		MSGS2C_AMOUNTCHANGED msg = MySerializer.Deserialize<MSGS2C_AMOUNTCHANGED>(cmd.body);
		if (PlayerManager.Instance.MainPlayer == null)
		{
			return;
		}
        
        switch ((PLAYER_EXTEND_ID)msg.nContainerType)
        {
            case PLAYER_EXTEND_ID.PEI_PACKET:
            case PLAYER_EXTEND_ID.PEI_QUESTPACKET:
                {
                    // If the item is missing, the early return also skips the StartCheck_goods
                    // update at the end.
                    Goods goods = PlayerManager.Instance.MainPlayer.GetGoods(msg.nID);
                    if (goods == null)
                    {
                        return;
                    }
                    // The old amount is kept so the fly effect plays only on an increase: 3 to 5
                    // shows it, and 5 to 3 does not.
                    int old = goods.Amount;
                    // The package is chosen by the raw container numbers 1 (normal) and 16
                    // (quest).
                    if (msg.nContainerType == 1)
                    {
                        PlayerManager.Instance.MainPlayer.ChangeGoodsNum(msg.nID, (int)msg.nAmount, PackageTYPE.P_Normal);
                    }
                    else if (msg.nContainerType == 16)
                    {
                        PlayerManager.Instance.MainPlayer.ChangeGoodsNum(msg.nID, (int)msg.nAmount, PackageTYPE.P_Quest);
                    }
                    if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIHPPool))
                    {
                        UIHPPool.RefreshGoodsNum = true;
                    }
                    GoodsData GData = UnitySingleton<GoodsManager>.Instance.GetGoods(goods.OrgName);
                    if (GData != null)
                    {
                        if (old < msg.nAmount && msg.ucNotShow == 0)
                        {
                            UIAddGoodsTip.AddFlyEffect(GData.IconName, GData.Quality, GData.GetName());
                        }
                        if (GData.GoodsCanQuickUse && goods.GoodsIsEffective && PlayerManager.Instance.MainPlayer.byLevel >= GData.LevelLimit)
                        {
                            if (GData.OccLimit == 0 || GData.OccLimit == PlayerManager.Instance.MainPlayer.byOccupation)
                            {
                                UnitySingleton<UIManager>.Instance.AddGTip_BR(3, goods);
                            }
                        }
                        
                        // On a count change, these three indices also run
                        // DataManager.CheckOneThingCanDo(8), which the add path does not.
                        if (GData.GoodIndex == 100068 || GData.GoodIndex == 100073 || GData.GoodIndex == 100074)
                        {
                            UIGenieUp.CheckUp();
                            UnitySingleton<DataManager>.Instance.CheckOneThingCanDo(8);
                        }
                        if (GData.SpiritType != 0)
                        {
                            UIGenie.CheckJpRed();
                            UIRideSystem.CheckJpRed();
                        }
                    }
                    goods = null;
                }
                break;
            case PLAYER_EXTEND_ID.PEI_DEPOT:
                {
                    // Depot counts are kept in DataManager rather than on the player, and the
                    // depot UI is flagged to rebuild.
                    UnitySingleton<DataManager>.Instance.ChangeSGoodsNum(msg.nID, (int)msg.nAmount);
                    UIDepot.bUpdate = true;
                }
                break;
            case PLAYER_EXTEND_ID.PEI_REWARDPACKET://临时背包
                // Counts in the temporary reward package also live in DataManager; no UI flag is
                // set for them.
                UnitySingleton<DataManager>.Instance.ChangeTemGoodsCount(msg.nID, (int)msg.nAmount);
                break;
        }
        if (!UnitySingleton<UIManager>.Instance.StartCheck_goods)
        {
            UnitySingleton<UIManager>.Instance.StartCheck_goods = true;
        }
	}
}
