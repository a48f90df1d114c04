/*
 * Moves the player along navigation paths and acts on arrival. Search requests fill tragetquest
 * and go through _FindRole and FindWay. On the current map, SetMoveEndPoint computes a NavMesh
 * path into the shared path field and NextPoint picks the corner to head for. For other maps, the
 * code walks to the transmit point toward SelectWay[0], and FindNextWay continues the route after
 * each leg. StopAutoMove resets the shared movement state and, when CanOffAutoMove is set, runs
 * CheckRoomTarget or the CheckTraget coroutine to talk, fight or gather at the target. Other
 * players follow server messages through MoveByMsg, AutotoMoveByMsg and OtherMove, and forced
 * displacement runs through SetUpdatePos and UpdatePos.
 */
using System;
using UnityEngine;
using System.Collections;
using Object = UnityEngine.Object;
using System.Collections.Generic;

/// <summary>
/// 玩家对象
/// </summary>
public partial class Player : Role
{
    #region 自动寻路

    /// <summary>
    /// 开始自动寻路
    /// </summary>
    /// <param name="v"></param>
    /// <param name="OrgName"></param>
    /// <param name="bRide"></param>
    /// <param name="_bSkillMove"></param>
    /// <returns></returns>
    public bool SetMoveEndPoint(Vector3 v, string OrgName = "", bool bRide = false, bool _bSkillMove = false)
    {
        // Returns before any state changes, so a blocked request leaves the current movement
        // untouched.
        if (!bCanAutoMove)
        {
            return false;
        }

        bSkillMove = _bSkillMove;
        // During a quest search the find-way indicator shows tragetquest.TragetName, not the
        // OrgName argument.
        if (this.IsFindWay)
        {
            UIEffect.OrgName = tragetquest.TragetName;
            UnitySingleton<UIManager>.Instance.ShowFindWay(true);
        }
        // Distances here use only x and z, so height differences do not count toward the arrival
        // checks.
        Vector2 curv = new Vector2(this.transform.position.x, this.transform.position.z);
        Vector2 end = new Vector2(v.x, v.z);

        //目标与玩家角色不在同一地图
        if (!(SameArea(curv, end)))
        {
            // 等级不够自动关闭自动寻路
           UnitySingleton<PlayerManager>.Instance.MainPlayer.bAutoFight=false;
           // When the destination lies in another area, auto-fight is switched off and the
           // destination becomes the area transmit point toward NextArea(targetAreaID).
           UnitySingleton<PlayerManager>.Instance.MainPlayer.SetAutoFightTemp(false);
           

            List<int> prearr = new List<int>();
            // The transmit point is looked up by current map, current area and the next area on
            // the way to targetAreaID; a null result keeps the original destination.
            AreaItem info = UnitySingleton<DataManager>.Instance.GetMapAreaTransmitInfo(SceneManager.CurMapID, SceneManager.curAreaID, NextArea(targetAreaID));
            if (info != null)
            {
                // v gets the GetRealVec form for the NavMesh query, while end keeps the raw table
                // x/z for the distance checks and endPoint below.
                v = SceneManager.CurSceneInfo.GetRealVec((float)info.posx, (float)info.posz);
                end = new Vector2((float)info.posx, (float)info.posz);
            }   
            else if (LOG.LogError)
            {
                UnityEngine.Debug.LogError("not find MapArea: map" + SceneManager.CurMapID + "  area:" + SceneManager.curAreaID);
            }
        }

        // Aborts when already within 1.2 units, when movement is limited, when a skill forbids
        // moving (unless this is a quest search or a goods pickup), or during forced displacement.
        // Example: player at (0,0) and end at (1,0.5) gives about 1.12, so the move stops.
        // bAutoMove is set to true first so that StopAutoMove sends the stop message to the
        // server.
        if (Vector2.Distance(end, curv) < 1.2f || LimitState.GetMoveLimit() || ((bSkillDo && !curSkillCanMove) &&!IsFindWay && !bAutoMovePickGoods)||bUpdatePos)
        {
            bMiniMapFinWay = false;
            bAutoMove = true;
            StopAutoMove();
            return false;
        }

        // Area mask 255 allows NavMesh areas 0 to 7. The corners are written into the shared path
        // field, and CalculatePath returns true for a complete or a partial path.
        bool bFind=NavMesh.CalculatePath(base.transform.position, v, 255, path);
        if (bFind == true)
        {
          UIMap.SetPath(path.corners);
          // Mounting is only considered when the straight XZ distance is greater than max_d.
          if (Vector2.Distance(end, curv) > max_d)
            {
                AutoRide(bRide);
            }

            // Records that a quest search was started while the current skill forbids moving.
            if (bSkillDo && !curSkillCanMove && IsFindWay)
            {
                bSkillFindWay = true;
            }
            UnitySingleton<DataManager>.Instance.bNomalSkill = false;
            // Resets corner tracking so that following starts again from the first segment of the
            // new path.
            tempPoint = -1;
            bAutoMove = true;
            endPoint = SceneManager.CurSceneInfo.GetRealVec(end.x, end.y);
            nextPoint = 0;
        }
        else
        {
           // With no path, the map line is cleared and the whole search is stopped, not only this
           // leg.
           UIMap.SetPath(null);
            bMiniMapFinWay = false;
            StopFindWay();
           
            if (LOG.LogError)
                UnityEngine.Debug.LogError("Can not move to this point: " + v);
        }

        // Runs on both branches. After a failure, NextPoint only sets curAutoPoint if bAutoMove is
        // still true.
        NextPoint();
        if (UIBottom_new.bShowRBtnlist && !bAutoFight  && !UIGuide.bShowGuide)
        {
            UIBottom_new.bRefreshRoleBtn = true;
        }

        // Also returns false from the early exits above, so false does not always mean that no
        // path exists.
        return bFind;
    }

    public bool GetLastAutoMovePoint(out Vector3 point)
    {
        // Gives the final corner only while an auto move is active. After StopAutoMove clears the
        // corners, or when idle, the result is false with a zero point.
        if (bAutoMove)
        {
            if (path.corners.Length > 0)
            {
                point = path.corners[path.corners.Length - 1];
                return true;
            }
            else
            {
                point = Vector3.zero;
                return false;
            }


        }
        else
        {
            point = Vector3.zero;
            return false;
        }
    }


    #region 搬物品

    public bool SetAMoveEndPoint(Vector3 v)
    {
        UnityEngine.Debug.LogError("好像没使用了？");
        return false;
    }
    #endregion

    /// <summary>
    /// 停止自动移动
    /// </summary>
    public void StopAutoMove()
    {
        // The stop message is only sent when a move was in progress. StopMove clears bAutoMove
        // first and so skips it, while SetMoveEndPoint sets the flag first to force it.
        if (bAutoMove)
        {
            SendStopMovToServer();
        }
        // Clears all path-following state, so a later SetMoveEndPoint starts from a fresh path.
        tempPoint = -1;
        this.IsFIndBuiding = false;
        bAutoMove = false;
        bAutoRide = false;
        bSkillFindWay = false;
        nextPoint = 0;

        endPoint = Vector3.zero;
        path.ClearCorners();
        UIMap.SetPath(null);

        this.curAutoPoint = Vector3.zero;
        this.moveController.StopMove();
        if (isMain)
        {
            UnitySingleton<UIManager>.Instance.ShowFindWay(false);
        }

        bAutoMovePickGoods = false;
        // The arrival follow-up runs only while CanOffAutoMove is set. The flag is consumed here,
        // so repeated stops do not repeat the follow-up.
        if (!CanOffAutoMove)
        {
            return;
        }
        CanOffAutoMove = false;

        // Room searches are checked at once. Other searches use the CheckTraget coroutine started
        // on App.Instance, because it waits before acting.
        if (this.tragetquest.RoomFind)
        {
            CheckRoomTarget();
        }
        else
        {
            if (this.IsFindWay)
            {
                if (!string.IsNullOrEmpty(tragetquest.TragetName))
                    App.Instance.StartCoroutine(CheckTraget());              
            }
        }
    }


    /// <summary>
    /// 关闭和寻路相关的一切
    /// </summary>
    public void StopMove()
    {
        // bAutoMove is cleared before StopAutoMove, so no stop message goes to the server. The
        // rest of StopAutoMove, including the arrival follow-up, still runs.
        bAutoMove = false;
        moveController.StopMove();
        bAutoMovePickGoods = false;
        this.PlayerFaceDir = 0;
        StopAutoMove();
        bMove = false;
        this.AutoMovingRideTime = 2;
    }

    /// <summary>
    /// 找群攻点的NPC  不用进入战斗
    /// </summary>
    void CheckRoomTarget()
    {
        // Acts only within 3 units in XZ of the target. A normal NPC is touched and the search
        // ends. A monster starts auto-fight when a kill count is set. A gather object is gathered
        // when a count is set and bGuagiing is false. Other NPC types do nothing.
        Vector3 pos = this.transform.position;
        Vector2 playerpos = new Vector2(pos.x, this.transform.position.z);
        Vector3 tv = tragetquest.TragetPos;
        Vector2 tragetpos = new Vector2(tv.x, tragetquest.TragetPos.z);
        if (Vector2.Distance(playerpos, tragetpos) <= 3.0f)
        {
            MonsterBase mb = UnitySingleton<DataManager>.Instance.GetMonster(tragetquest.TragetName);
            if (mb != null)
            {
                switch (mb.NPCType)
                {
                    
                    case (int)NpcType.NPC_TYPE_NORMAL:
                        {
                            Monster npc = null;
                            npc = UnitySingleton<MonsterManager>.Instance.GetMonster(tragetquest.TragetName, (int)NpcType.NPC_TYPE_NORMAL);
                            UnitySingleton<NetManager>.Instance.TouchNPC(npc, true,tragetquest.TragetName);
                            npc = null;
                            this.StopFindWay();        
                        }
                        break;
                    case (int)NpcType.NPC_TYPE_MONSTER:
                        if (tragetquest.TragetNum != 0)
                        {
                            StopWayAndAutoFight();
                            
                        }
                        break;
                    case (int)NpcType.NPC_TYPE_COLLECT:
                        if (tragetquest.TragetNum != 0 && !bGuagiing)
                        {
                            CheckGather();
                        }
                        break;

                }
            }
            else
            {
                // A target name with no monster entry goes to auto-fight.
                StopWayAndAutoFight();
            }

        }
    }

    /// <summary>
    /// 找怪/NPC  要进入战斗  任务FIND,PATH
    /// </summary>
    /// <returns></returns>
    public IEnumerator CheckTraget() // when to stop move
    {
        // Exits at once when no search is active, and does not fire the guide trigger at the end.
        if (!(IsFindWay))
        {
            yield break;
        }

        // Map-only searches end as soon as the target map is reached.
        if (bFindMap && SceneManager.CurMapID == tragetquest.TragetMapID)
        {
            StopFindWay();
            yield break;
        }

        Vector3 pos = this.transform.position;
        Vector2 playerpos = new Vector2(pos.x, this.transform.position.z);
        Vector3 tv = tragetquest.TragetPos;
        Vector2 tragetpos = new Vector2(tv.x, tragetquest.TragetPos.z);
        // The target actions run only on the target map within 3 XZ units. Otherwise execution
        // falls through to the guide trigger alone.
        if (SceneManager.CurMapID.Equals(tragetquest.TragetMapID))
        {
            if (Vector2.Distance(playerpos, tragetpos) <= 3.0f)
            {


                MonsterBase mb = UnitySingleton<DataManager>.Instance.GetMonster(tragetquest.TragetName);
                if (mb != null)
                {
                    // Waits 0.1 seconds, so the switch below works on state as it stands after
                    // that wait.
                    yield return new WaitForSeconds(0.1f);
                    switch (mb.NPCType)
                    {
                        case (int)NpcType.NPC_TYPE_NORMAL:
                            // When Helper.ComperCamp reports the surrounding camp as not matching
                            // the player's m_btCamp, the NPC is treated as an enemy and fought
                            // when a count is set.
                            if (!(Helper.ComperCamp(UnitySingleton<MonsterManager>.Instance.GetAroundMonsterCamp(tragetquest.TragetName), m_btCamp)))
                            {
                                // 寻路走了
                                if (tragetquest.TragetNum != 0)
                                {
                                        StopWayAndAutoFight();
                                }
                            }
                            //接任务时
                            else
                            {
                                //接任务时选择任务或者刚好找到目标点
                                Monster npc = null;
                                // Prefers the currently selected Monster when its OrgName matches
                                // the target, and otherwise looks the NPC up by name. npc may
                                // still be null after both.
                                if ((UnitySingleton<UIManager>.Instance.SelectObject != null) && (UnitySingleton<UIManager>.Instance.SelectObject is Monster) && (UnitySingleton<UIManager>.Instance.SelectObject.OrgName== tragetquest.TragetName))
                                {
                                    npc =UnitySingleton<UIManager>.Instance.SelectObject as Monster;
                                }
                                if (npc == null)
                                {
                                    npc = UnitySingleton<MonsterManager>.Instance.GetMonster(tragetquest.TragetName,(int)NpcType.NPC_TYPE_NORMAL);
                                }
                                if (npc != null)
                                {
                                    UnitySingleton<UIManager>.Instance.OnSelectObj(npc);
                                }

                                // Refreshes the search state from the quest manager before
                                // choosing an action. An unknown quest keeps the stored state.
                                Quest quest = UnitySingleton<QuestManager>.Instance.GetQuestByID(tragetquest.CurQuestID, tragetquest.CurQuestGroupID);
                                if (quest != null) tragetquest.SetState(quest.mQuestState);
                                if (tragetquest.curState == EQuestState.QUEST_STATE_CANDILIVER)
                                {
                                    if (quest != null)
                                    {
                                        // Carriage and family quests hand in by touching the NPC.
                                        // Other quests play the hand-in talk, which needs an NPC
                                        // id.
                                        if (quest.m_nQuestType == EQuestType.QUESTTYPE_CARRIAGE || quest.m_nQuestType == EQuestType.QUESTTYPE_FAMILY)
                                        {
                                            UnitySingleton<NetManager>.Instance.TouchNPC(npc, true,tragetquest.TragetName);           
                                        }
                                        else if (npc != null)
                                        {
                                            UnitySingleton<UIManager>.Instance.AddTalkMovie(quest.m_nQuestCanShellTalk, tragetquest.CurQuestGroupID, tragetquest.CurQuestID, (int)QuestDialogType.QUEST_DIALOG_NORMAL, (int)npc.ID, true);
                                        }
                                    }
                                }
                                else if (tragetquest.curState == EQuestState.QUEST_STATE_NONE)
                                {
                                    // Two fixed target names are touched directly. Every other
                                    // target sends a quest detail query with npcID 0 and nType 1.
                                    if (tragetquest.TragetName.Equals("4001任务使者") || tragetquest.TragetName.Equals("401运镖"))
                                    {
                                        UnitySingleton<NetManager>.Instance.TouchNPC(npc, true,tragetquest.TragetName);
                                    }
                                    else
                                    {
                                        MSGC2S_QUERYQUESTDETAIL qDMsg = new MSGC2S_QUERYQUESTDETAIL();
                                        qDMsg.groupID = (uint)this.tragetquest.CurQuestGroupID;
                                        qDMsg.questID = (uint)this.tragetquest.CurQuestID;
                                        qDMsg.npcID = 0;
                                        qDMsg.nType = 1;
                                        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(qDMsg));

                                        // Stores the group, quest and NPC ids on NetManager, with
                                        // NPC id 0 when no NPC was found.
                                        UnitySingleton<NetManager>.Instance.n_gid = tragetquest.CurQuestGroupID;
                                        UnitySingleton<NetManager>.Instance.n_qid = tragetquest.CurQuestID;
                                        UnitySingleton<NetManager>.Instance.n_npcid = npc != null?(int)npc.ID:0;
                                    }
                                }
                                else if (tragetquest.curState == EQuestState.QUEST_STATE_DOING)
                                {
                                    // In the doing state, attached goods show a tip. Without
                                    // goods, the goWay handler runs if set, and otherwise the NPC
                                    // is touched.
                                    if (tragetquest.goods != null)
                                    {
                                        // 提取任务道具
                                        UnitySingleton<UIManager>.Instance.AddGTip_BR(1, tragetquest.goods);
                                    }
                                    // 摆摊道具
                                    if (tragetquest.goods == null)
                                    {
                                        //自动寻路 带价格
                                        if (tragetquest.goWay != null)
                                        {
                                            tragetquest.goWay.GoWay(0, null);
                                        }
                                        else
                                        {
                                            UnitySingleton<NetManager>.Instance.TouchNPC(npc, true,tragetquest.TragetName);
                                        }
                                    }
                                }
                                // A target with no quest group is touched as well, in addition to
                                // any state handling above.
                                if (tragetquest.CurQuestGroupID == 0)
                                {
                                    UnitySingleton<NetManager>.Instance.TouchNPC(npc, true,tragetquest.TragetName);
                                }
                                // Ends the search after the NPC has been handled.
                                UnitySingleton<MonsterManager>.Instance.ClearOldId();
                                npc = null;
                                this.StopFindWay();                       
                            }
                            break;
                        case (int)NpcType.NPC_TYPE_MONSTER:
                            if (tragetquest.TragetNum != 0)
                            {
                                    StopWayAndAutoFight();

                            }
                            break;
                        case (int)NpcType.NPC_TYPE_COLLECT:
                            if (tragetquest.TragetNum != 0 && !bGuagiing)
                            {
                                CheckGather();
                            }
                            else if (tragetquest.TragetNum == 0 && tragetquest.TragetID != 0)
                            {
                                Monster collect = UnitySingleton<MonsterManager>.Instance.GetMonster(tragetquest.TragetID);
                                UnitySingleton<NetManager>.Instance.TouchNPC(collect, false,string.Empty);
                                collect = null;
                            }
                            break;
                    }

                }
            }
        }
        // Fires the task end-point guide trigger on every path that reaches here, including when
        // the player is out of range.
        UnitySingleton<UIManager>.Instance.OnGuide(GuideTriggerType.TaskEndPoint, tragetquest.CurQuestGroupID, tragetquest.CurQuestID);
    }

    /// <summary>
    /// 找怪NPC都搞定了
    /// </summary>
    void StopWayAndAutoFight()
    {
       
         // Acts only when not already auto-fighting, or during a room search. It returns early,
         // leaving the search active, while a guide shows without AutoUseSkill or while the
         // auto-fight function is locked.
         if (!bAutoFight || this.tragetquest.RoomFind)
         {
             if ((UnitySingleton<UIManager>.Instance.IsShowGuide && !UnitySingleton<UIManager>.Instance.AutoUseSkill) || !UnitySingleton<DataManager>.Instance.FunctionCanUse((int)FunctionStatus.FUNCTION_AUTOFIGHT))
             {
                 return;
             }
                 StopFindWay();

                 SetAutoFight(true);
         }
    }

    private bool CheckGather()
    {
        // Marks the search active, then finds the object by TragetID if one is set, and otherwise
        // by name among gather-type NPCs.
        UnitySingleton<MonsterManager>.Instance.ClearOldId();
        Monster collect = null;
          IsFindWay = true;
        if (tragetquest.TragetID != 0)
            collect = UnitySingleton<MonsterManager>.Instance.GetMonster(tragetquest.TragetID);
        else
            collect = UnitySingleton<MonsterManager>.Instance.GetMonster(tragetquest.TragetName, (int)NpcType.NPC_TYPE_COLLECT);
        if (collect != null)
        {
            // Stores the object's adjusted position and id so that later steps target this object.
            tragetquest.SetPos(SceneManager.CurSceneInfo.GetRealVec(collect.transform.position.x, collect.transform.position.z));
            tragetquest.SetTargetID(collect.ID);

            // Uses a full 3D distance of 4 units. When close enough, the object is touched and the
            // stored id is cleared; otherwise the player walks to it. Returns true whenever an
            // object was found.
            if (Vector3.Distance(transform.position, tragetquest.TragetPos) <= 4.0f)
            {
                UnitySingleton<NetManager>.Instance.TouchNPC(collect, false,string.Empty);
                tragetquest.SetTargetID(0);
                collect = null;
                return true;
            }
            SetMoveEndPoint(tragetquest.TragetPos, collect.OrgName);
            return true;
        }
        collect = null;
        return false;
    }

    /// <summary>
    /// 是否是当前寻路的同一个任务
    /// </summary>
    public bool IsSameQuest(int groupid, int questid)
    {
        if (tragetquest.CurQuestGroupID.Equals(groupid) && tragetquest.CurQuestID.Equals(questid))
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// 另外一套检查走完一个点后的执行的方法
    /// </summary>
    public void FindNextWay()
    {
        // Stops the current leg first, which can also run the arrival follow-up when
        // CanOffAutoMove is set.
        this.StopAutoMove();

        if (isMain)
        {
            UnitySingleton<UIManager>.Instance.ShowFindWay(IsFindWay);
        }

        if (IsFindWay)
        {          
            if (bFindMap && SceneManager.CurMapID == tragetquest.TragetMapID)
            {
                StopFindWay();
                return;
            }

            // With a route left, the player walks to the target when already on its map. Otherwise
            // the current map is dropped from the head of the list and the player walks to the
            // transmit point toward the next map. Example: SelectWay [5,7] on map 5 becomes [7],
            // and the move goes to the 5-to-7 transmit point for m_btCamp.
            if (SelectWay.Count >= 1)
            {
                if (SceneManager.CurMapID == tragetquest.TragetMapID)
                {
                    SetMoveEndPoint(SceneManager.CurSceneInfo.GetRealVec(tragetquest.TragetPos.x, tragetquest.TragetPos.z), tragetquest.TragetName);
                    return;
                }
                else
                {
                    if (SelectWay[0] == SceneManager.CurMapID)
                    {
                        SelectWay.RemoveAt(0);
                    }

                    // Needs transmit data for the current map; without it the search ends.
                    if (!(UnitySingleton<DataManager>.Instance.MapTransmitInfo.ContainsKey(SceneManager.CurMapID)))
                    {
                        StopFindWay();
                        return;
                    }

                   TransmitItem transItem= UnitySingleton<DataManager>.Instance.GetMapTransmitInfo(SceneManager.CurMapID, SelectWay[0], m_btCamp);
                   if (transItem != null)
                   {
                       float posx = transItem.posx;
                       float posz = transItem.posz;
                       Vector3 targetpos = SceneManager.CurSceneInfo.GetRealVec(posx, posz);
                       SetMoveEndPoint(targetpos, tragetquest.TragetName);
                   }
                    else
                   {
                       StopFindWay();
                       return;
                   }  
                }
            }
            else
            {
                // An empty route means the target is walked to directly on the current map.
                Vector3 targetpos = SceneManager.CurSceneInfo.GetRealVec(tragetquest.TragetPos.x, tragetquest.TragetPos.z);
                SetMoveEndPoint(targetpos, tragetquest.TragetName);
            }
        }
        else
        {
            StopFindWay();
        }
    }
    #endregion

    #region 内部寻路
    // 寻路就两种 1) 根据传送门 2) 直接走过去
    void FindWay(uint mapid, Vector3 pos)
    {
        // Leaves auto-fight before searching, except during room searches.
        if (bAutoFight && !tragetquest.RoomFind)
        {
            SetAutoFight(false, true);            
        }

        

        //如果在一个地图
        if (SceneManager.CurMapID == mapid)
        {
            // On the same map the search is marked active and the move starts here, with no map
            // search, so SelectWay stays empty.
            Vector3 tragetpos = SceneManager.CurSceneInfo.GetRealVec(pos.x, (float)pos.z);
            this.IsFindWay = true;
            this.SetMoveEndPoint(tragetpos, string.Empty);
        }
            //不在一个地图就要搜索地图路径
        else
        {
            // Three server scene types refuse cross-map searches and show a system tip.
            if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ANSWER || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND)
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(170024));
                return;
            }
            // Both the current and the target map need transmit data, unless mapid is 0, which
            // skips this check.
            if (!UnitySingleton<DataManager>.Instance.MapTransmitInfo.ContainsKey(SceneManager.CurMapID)&&mapid!=0||!UnitySingleton<DataManager>.Instance.MapTransmitInfo.ContainsKey(mapid)&&mapid!=0)
            {
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100240, MessageDisposType.NULL, null, null);
                return;
            }
            List<uint> selectarr = new List<uint>();
            List<uint> prearr = new List<uint>();

            // The map search starts from the current map. It is given null transmit data when the
            // current map has none.
            selectarr.Add(SceneManager.CurMapID);
            if (UnitySingleton<DataManager>.Instance.MapTransmitInfo.ContainsKey(SceneManager.CurMapID))
            {
              SerchMap(UnitySingleton<DataManager>.Instance.MapTransmitInfo[SceneManager.CurMapID], selectarr, prearr);
            }
            else
           

            {
                SerchMap(null, selectarr, prearr);
            }
            selectarr = null;
           
            // No move is started here for cross-map targets; _FindRole walks to the first transmit
            // point.
            this.IsFindWay = true;  
        }
    }


    /// <summary>
    /// 下一个寻路点
    /// </summary>
    void NextPoint()
    {
        if (bAutoMove)
        {
            // Heads for the corner after nextPoint. Example: with 4 corners and nextPoint 0, the
            // target is corners[1]; when nextPoint+1 reaches the corner count, endPoint is used
            // instead.
            if (path.corners.Length > nextPoint + 1)
            {
                curAutoPoint = path.corners[nextPoint + 1];
            }
            else
            {
                curAutoPoint = endPoint;
            }
        }
        // Clears the stored direction so that it is derived again for the new point.
        this.curAutoDir = Vector3.zero;
    }

    #endregion
    #region 其它玩家寻路

    /// <summary>
    /// 移动同步
    /// </summary>
    /// <param name="moverdir"></param>
    public void MoveByMsg(float moverdir, Vector3 startpos)
    {
        // Cancels any earlier message movement and forced displacement before applying the new
        // direction.
        OtherSotpMove();

        bUpdatePos = false;

        Vector2 msgpos = new Vector2(startpos.x, startpos.z);
        Vector2 curpos = new Vector2(this.transform.position.x, this.transform.position.z);
        // Snaps the position only when it differs by more than 0.1 in XZ, so small drifts do not
        // cause jumps.
        if (Vector2.Distance(msgpos, curpos) > 0.1f)
        {
            this.transform.position = startpos;
        }
        OtherPlayerMoveDir = Helper.GetDir(moverdir);
        // Lets OtherMove drive this player on later calls.
        bMoveByMsg = true;
    }

    private void OtherMove()
    {
        // Runs only for non-main players moving from a message, alive and not under forced
        // displacement.
        if (isMain) return;
        if(!bMoveByMsg) return;
        if(!IsAlive) return;
        if (bUpdatePos) return;
        if(bAutoMove)
        {
            // In auto mode the player keeps moving toward endPoint. When MoveTo returns false, all
            // message movement stops and endPoint is cleared.
            if(!moveController.MoveTo(endPoint))
            {
                moveController.StopMove();
                bAutoMove = false;
                bMoveByMsg = false;
                endPoint = Vector3.zero;
            }
        }
        else
        {
            // In direction mode the player moves by the stored direction each call. The endPoint
            // check only runs while bEndMove is false and stops the player once MoveTo succeeds.
            moveController.MoveBy(OtherPlayerMoveDir);

            if (!bEndMove && moveController.MoveTo(endPoint))
            {
                bEndMove = true;
                endPoint = Vector3.zero;
                moveController.StopMove();
                OtherPlayerMoveDir = Vector3.zero;
            }
        }
    }

    public void OtherSotpMove(Vector3 endpos)
    {
        // Ignored during forced displacement. The position is snapped with SetPosition only when
        // more than 0.1 units away in 3D. Unlike the overload without parameters, endPoint is
        // kept.
        if (bUpdatePos) return;
        //攻击时 位置可能会有偏差
        if (Vector3.Distance(this.transform.position, endpos) > 0.1f)
        {
            moveController.StopMove();
            bMoveByMsg = false;
            bEndMove = true;
            bAutoMove = false;
            SetPosition(endpos, true);
        }
        else
        {
            moveController.StopMove();
            bMoveByMsg = false;
            bEndMove = true;
            bAutoMove = false;
        }

    }

    public void OtherSotpMove()
    {
        moveController.StopMove();
        bMoveByMsg = false;
        bEndMove = true;
        bAutoMove = false;
        endPoint = Vector3.zero;

    }

    /// <summary>
    /// 自动移动同步
    /// </summary>
    /// <param name="Startpos"></param>
    /// <param name="tragetpos"></param>
    public void AutotoMoveByMsg( Vector3 Startpos, Vector3 tragetpos)
    {
        // Applies the same 0.1 snap as MoveByMsg, then makes OtherMove follow endPoint in auto
        // mode. It does not call OtherSotpMove, so bEndMove is left as it was.
        bUpdatePos = false;

        Vector2 msgpos = new Vector2(Startpos.x, Startpos.z);
        Vector2 curpos = new Vector2(this.transform.position.x, this.transform.position.z);
        if (Vector2.Distance(msgpos, curpos) > 0.1f)
        {
            this.transform.position = Startpos;
        }

        bMoveByMsg = true;
        bAutoMove = true;
        endPoint = tragetpos;
    }
    #endregion

    #region UpdatePos

    /// <summary>
    /// 强制位置
    /// </summary>
    void UpdatePos()
    {
        //播放死亡动画
        if (!IsAlive)
        {
            // A dead player drops forced displacement so that the death animation is not moved.
            bUpdatePos = false;
            return;
        }

        if (!bUpdatePos)
        {
            return;
        }

        Vector3 newv; 
        // When the time runs out, the player is snapped to the GetRealVec form of the current XZ
        // position and the displacement ends.
        if (uppostime < 0.001f )
        {
            bUpdatePos = false;
            newv = SceneManager.CurSceneInfo.GetRealVec(base.transform.position.x, base.transform.position.z);
            base.transform.position = newv;
            bRotation = false;
            if (bAction)
            {
                bAction = false;               
            }
            return;
        }

        if (bRotation)
        {
            // Faces the destination with the vertical part removed, so the rotation stays level.
            Vector3 movedir = (tempPos - this.transform.position).normalized;
            this.transform.rotation = Quaternion.LookRotation(movedir - new Vector3(0, movedir.y, 0));
        }
        
        // SmoothDamp uses the remaining uppostime as smooth time and refcity as its velocity
        // state, so the approach gets tighter as time runs out.
        this.transform.localPosition = Vector3.SmoothDamp(this.transform.localPosition, tempPos, ref this.refcity, uppostime);
        
        // The countdown drops by Time.fixedDeltaTime on each call.
        uppostime -= Time.fixedDeltaTime;       
    }

    /// <summary>
    /// 停止强制位移
    /// </summary>
    public void StopUpdateP()
    {
        vdir = Vector3.zero;
        bUpdatePos = false;
        tempPos = Vector3.zero;
         
    }

    /// <summary>
    /// 通过速度移动
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="time">毫秒</param>
    public void SetUpdatePos(Vector3 pos, byte brotaion,uint time )
    {
        // The 0.5 default is overwritten on both branches below.
        uppostime = 0.5f;
        if (isMain)
        {
            UnitySingleton<SoundManager>.Instance.StopAllRun();//切换场景需要
        }

        //0 全速    大于0  按时间速度
        if (time > 0)
        {
            // With a time in milliseconds, the displacement lasts time/1000 seconds. Example: 6
            // units over 1500 ms gives fspeed 4 and uppostime 1.5.
            fspeed = Vector3.Distance(pos, this.transform.localPosition) / (1 * time * 1f / 1000);
            uppostime = time / 1000f;
        }
        else
        {
            Vector3 cp = this.transform.localPosition;
            pos.y = cp.y;
            // With no time, height is flattened and the duration is distance/6 seconds. Example:
            // 12 units take 2 seconds.
            uppostime = Vector3.Distance(pos, this.transform.localPosition) /6;     
        }

        // Message movement and auto movement are stopped before bUpdatePos is set, because the
        // movement code above ignores or aborts work while it is set.
        OtherSotpMove();
        StopAutoMove();

        bUpdatePos = true;
        tempPos = pos;
        vdir = (pos - this.transform.position).normalized;
        //设置转向
        if (brotaion == 1)
        {
            bRotation = true;
        }
        else if (brotaion == 2)
        {
            bAction = true;
            MovePlay(false);
        }
    }

    /// <summary>
    /// 强制移动到某点
    /// </summary>
    /// <param name="pos"></param>
    public void MoveTo(Vector3 pos,bool bface = false)
    {
        // The direction is taken before the displacement starts, from the current position.
        Vector3 mdir = pos - this.transform.position;
        if (!bface)
        {
            // Passing 1 ms gives uppostime 0.001. That is not below the 0.001 cutoff, so UpdatePos
            // takes one SmoothDamp step and snaps on its next call.
            SetUpdatePos(pos , 0, 1);
        }
        else
        {

            SetUpdatePos(pos, 0, 0);
        }
        // With bface set, the duration is distance/6 seconds and MoveBy also applies the
        // direction.
        if (bface)
        {
            this.moveController.MoveBy(mdir);
        }
    }

    #endregion
    #region 获取寻路

    public void FindRole(string tragetname, int num, int groupid, int questid, EQuestState state = EQuestState.NULL, GoodsData goods = null, bool bRide = false)
    {
        // The main player inside a building hands the search to the building, without the ride
        // flag.
        if (isMain && UnitySingleton<BuildingManager>.Instance.MainBuilding!=null)
        {
            UnitySingleton<BuildingManager>.Instance.MainBuilding.FindRole(tragetname, num, groupid, questid,state,goods);
            return;
        }
        //先不考虑找怪
        int itid = 0;
        // During a guide, a numeric target name is shown as a message tip with that id and no
        // search happens.
        if (int.TryParse(tragetname,out itid) && UIGuide.bShowGuide)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, int.Parse(tragetname), MessageDisposType.NULL, null, null);
            return;
        }

        // Names without position data do nothing.
        PosItem info = UnitySingleton<DataManager>.Instance.GetMonsterPosInfo(tragetname);
        if (info != null)
        {          
			tragetquest.SetTargetInfo(tragetname, info.mapid,new Vector3(info.posx, 1f, info.posz), num, groupid, questid,0, false);
            tragetquest.SetState(state);
            tragetquest.goods = goods;

            // During a guide, only the route search runs and the search is marked active; no
            // movement starts here.
            if (UIGuide.bShowGuide)
            {
                List<uint> selectarr = new List<uint>();
                List<uint> prearr = new List<uint>();
                selectarr.Add(SceneManager.CurMapID);
                this.SerchMap(UnitySingleton<DataManager>.Instance.MapTransmitInfo[SceneManager.CurMapID], selectarr, prearr);

                IsFindWay = true;
                
                return;
            }
           // A target in a military camp, seen from outside, offers to enter it instead of
           // walking.
           if(UnitySingleton<SceneManager>.Instance.GetMapType((int)info.mapid)==(int)MapType.MAPTYPE_MILITARYCAMP&&UnitySingleton<SceneManager>.Instance.GetMapType((int)SceneManager.CurMapID)!=(int)MapType.MAPTYPE_MILITARYCAMP)

            {
                string str = string.Format(UnitySingleton<DataManager>.Instance.GetString(150368), UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<SceneManager>.Instance.GetMapName((int)info.mapid)));
               UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, str, MessageDisposType.EnterRoom, null, null);
            }
            else if (SceneManager.Instance.GetMapFindWay((int)SceneManager.CurMapID) == 0 && UnitySingleton<SceneManager>.Instance.GetMapType((int)SceneManager.CurMapID) == (int)MapType.MAPTYPE_MILITARYCAMP && SceneManager.CurMapID != info.mapid)
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150203));
            }
            else if (UnitySingleton<SceneManager>.Instance.GetMapType((int)SceneManager.CurMapID) == (int)MapType.MAPTYPE_MILITARYCAMP)
            {
               UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,UnitySingleton<DataManager>.Instance.GetString(150202));
            }
            else
            {
				MonsterBase mb = UnitySingleton<DataManager>.Instance.GetMonster(tragetname);
				// Gather targets are handled at once when CheckGather finds the object; otherwise
				// the normal route search runs.
				if(mb!=null && mb.NPCType == (int)NpcType.NPC_TYPE_COLLECT)
				{
					if(CheckGather() == true)  //自动查询不用走到目标点  包精灵定时自动捡取
						return ;
				}
                _FindRole(bRide);
            }          
        }
    }

    /// <summary>
    /// 重新自动寻路
    /// </summary>
    public void CheckAutoFindWay()
    {       
        // Ends the search when the target name contains a fixed substring.
        if (this.tragetquest.TragetName != null && this.tragetquest.TragetName.IndexOf("传送") != -1)
        {
            this.StopFindWay();
        }      
    }
    
    public void FindRole(string oldName, bool forceFight = false)
    {
        if (isMain && UnitySingleton<BuildingManager>.Instance.MainBuilding != null)
        {
            // The building receives only the name, so forceFight is not passed on.
            UnitySingleton<BuildingManager>.Instance.MainBuilding.FindRole(oldName);

            return;
        }

        Vector3 tragetpos = Vector3.zero;     
        FindRole(oldName, out tragetpos, forceFight);
    }

    /// <summary>
    /// A search by target name alone, with no quest. tragetpos is the target's listed position
    /// (zero when the name is not listed). With forceFight, reaching a monster target starts
    /// auto-fight, as a quest target with a kill count does.
    /// </summary>
    public void FindRole(string oldName, out Vector3 tragetpos, bool forceFight)
    {
        tragetpos = Vector3.zero;
        PosItem info = UnitySingleton<DataManager>.Instance.GetMonsterPosInfo(oldName);
        if (info != null)
        {
            tragetpos = new Vector3(info.posx, 1f, info.posz);
        }
        // Group and quest ids of 0 make CheckTraget take its no-quest touch for normal NPCs.
        FindRole(oldName, forceFight ? 1 : 0, 0, 0);
    }

    public void FindMap(uint mapid)
    {
        if (isMain && UnitySingleton<BuildingManager>.Instance.MainBuilding != null)
        {
            UnitySingleton<BuildingManager>.Instance.MainBuilding.FindMap(mapid);
            return;
        }

        // A map-only target with an empty name and a zero position. bFindMap makes CheckTraget and
        // FindNextWay end the search once the map is reached.
        tragetquest.SetTargetInfo(string.Empty, mapid, Vector3.zero, 0,0,0,0, false);
        bFindMap = true;
        _FindRole();
      
    }

    public void RoomFindRole(string oldName, int targetNum)
    {
        if (isMain && UnitySingleton<BuildingManager>.Instance.MainBuilding != null)
        {
            UnitySingleton<BuildingManager>.Instance.MainBuilding.RoomFindRole(oldName, targetNum);
            return;
        }

        int itid = 0;
        // A numeric name is shown as a message tip with that id. Parse errors are logged and
        // nothing else happens.
        if (int.TryParse(oldName, out itid))
        {
            try
            {
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, int.Parse(oldName), MessageDisposType.NULL, null, null);
            }
            catch (Exception e)
            {
                Debug.LogError(e + " : " + oldName);
            }
            return;
        }

        // Prefers the selected common monster, then the previous target name still stored in
        // tragetquest, then the nearest monster. Finding any of them starts auto-fight with no
        // walking.
        Monster target = null;
        if (UnitySingleton<UIManager>.Instance.SelectObject != null && UnitySingleton<UIManager>.Instance.SelectObject.Type == ObjectType.NTYPE_MONSTER)
        {
            target = (Monster)UnitySingleton<UIManager>.Instance.SelectObject;
            if(target.m_MonsterType != (uint)MonsterType.MTYPE_COMMON)
            {
                target = null;
            }
        }
        if (target == null)
        {
            target = UnitySingleton<MonsterManager>.Instance.GetMonster(tragetquest.TragetName, (int)NpcType.NPC_TYPE_MONSTER);
        }

        if (target == null)
        {
            target = UnitySingleton<MonsterManager>.Instance.GetNearestMonster((int)NpcType.NPC_TYPE_MONSTER);
        }

        if (target != null)
        {
            if (!bAutoFight) SetAutoFight(true);
            return;
        }        

        PosItem info = UnitySingleton<DataManager>.Instance.GetMonsterPosInfo(oldName);
        if (info != null)
        {
            // The target is placed on the current map with its listed position, and the
            // room-search flag is set.
            tragetquest.SetTargetInfo(oldName, SceneManager.CurMapID, new Vector3(info.posx, 1f, info.posz), targetNum, 0,0,0, true);
        }
        else
        {
            return;
        }
        
        _FindRole();
    }

    public void GoMapPoint(uint mapid, Vector3 tragetpos, ulong createid)
    {
        // Stores the treasure id and targets a fixed name. Unlike the other GoMapPoint, this one
        // sets no bFindMap and does not hand off to a building.
        TreasureGoodsCreateID = createid;
        tragetquest.SetTargetInfo("宝藏", mapid, tragetpos, 0,0,0,0, false);
        _FindRole();
    }

    public void FindCarriage(uint mapid, Vector3 tragetpos)
    {
        if (isMain && UnitySingleton<BuildingManager>.Instance.MainBuilding != null)
        {
            UnitySingleton<BuildingManager>.Instance.MainBuilding.FindCarriage(mapid, tragetpos);
            return;
        }

        // Like GoMapPoint but without bFindMap, so reaching the map does not end the search.
        tragetquest.SetTargetInfo(string.Empty, mapid, tragetpos, 0, 0,0,0, false);
        _FindRole();
    }

    /// <summary>
    /// 自动去地图指定寻路点(座标点)
    /// </summary>
    /// <param name="mapid"></param>
    /// <param name="tragetpos"></param>
    public void GoMapPoint(uint mapid, Vector3 tragetpos)
    {
        if (isMain && UnitySingleton<BuildingManager>.Instance.MainBuilding != null)
        {
            UnitySingleton<BuildingManager>.Instance.MainBuilding.GoMapPoint(mapid, tragetpos);
            return;
        }

        tragetquest.SetTargetInfo(string.Empty, mapid, tragetpos, 0,0,0,0, false);
        // With bFindMap set, a target on another map ends the search on arrival there. A target on
        // the current map is still walked to.
        bFindMap = true;
        _FindRole();
    }

    public void _FindRole(bool bRide = false)
    {
        // While a skill forbids moving, the search is deferred by setting NeedFindWayAngan, and
        // nothing else changes.
        if (bSkillDo && !curSkillCanMove)
        {
            NeedFindWayAngan = true;
            return;
        }
        NeedFindWayAngan = false;
        // The route is cleared so that only this search's results remain. After a same-map FindWay
        // it stays empty and nothing more happens here.
        SelectWay.Clear();
        FindWay(tragetquest.TragetMapID, tragetquest.TragetPos);
        if (SelectWay.Count > 0 && UnitySingleton<DataManager>.Instance.MapTransmitInfo.ContainsKey(SceneManager.CurMapID))
        {
            // For cross-map routes the player walks to the transmit point toward the first map in
            // SelectWay, and bRide applies only to this leg.
            TransmitItem rwa =UnitySingleton<DataManager>.Instance.GetMapTransmitInfo(SceneManager.CurMapID,SelectWay[0],m_btCamp);
            if (rwa != null)
            {
                float posx = rwa.posx;
                float posz = rwa.posz;
                Vector3 targetpos = SceneManager.CurSceneInfo.GetRealVec(posx, posz);
                SetMoveEndPoint(targetpos, tragetquest.TragetName, bRide);
            }
            
        }
    }
    #endregion
}
