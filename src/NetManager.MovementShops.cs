/*
 * Handles server-to-client messages for script effects, monster speech, entity movement, shops,
 * item updates, region values, skill charges and guides. Two dispatchers, OnMsgNewMove and
 * OnMsgBase, read only a small header to get byType and pass the whole CmdInfo to a handler, which
 * then deserializes cmd.body again into its own message type. Most handlers find their target
 * through manager singletons and turn server X/Z values into scene positions with
 * SceneManager.CurSceneInfo.GetRealVec. They then either call the object directly or set static
 * data fields and bool refresh flags on UI classes, often only after checking with HasThisUI that
 * the UI exists.
 */
#define LOG_NET
using UnityEngine;
/// <summary>
/// 网络收包差异处理
/// </summary>
public partial class NetManager : UnitySingleton<NetManager>, IManager
{
    #region 脚本模块
    /// <summary>
    /// 脚本模块 对象上播放特效
    /// </summary>
    /// <param name="cmd"></param>
    void OnPlayEffect(CmdInfo cmd)
    {
        // Routes one script effect by bindPos first and by target type only after that. Values 100
        // and 101 are handled and return before nTargetType is read, so for them nTargetType and
        // nTargetID are ignored.
        MSGS2C_SCRIPT_EFFECT msg = MySerializer.Deserialize<MSGS2C_SCRIPT_EFFECT>(cmd.body);
        if(msg==null)
        {
            return;
        }

        //在主角身上播放
        if(msg.bindPos==100)
        {
            // In the bindPos 100 case, an nTx or nTz above 10000 becomes 10000 minus itself: 10250
            // becomes -250, while 9800 stays 9800. The pair then becomes a Vector3 with z fixed at
            // 0.
            if(msg.nTx > 10000.0f)
            {
                msg.nTx = (10000.0f - msg.nTx);
            }
            if(msg.nTz > 10000.0f)
            {
                msg.nTz = (10000.0f - msg.nTz);
            }
            // If nTime is 0, nothing is shown on this branch. The role and point branches below
            // instead fall back to the effect's default duration.
            if(msg.nTime != 0)
            {
                UnitySingleton<UIManager>.Instance.ShowMainEffect((int)msg.nEffectID, new Vector3(msg.nTx, msg.nTz, 0), msg.nTime, true);
            }
            return;
        }
        //在主摄像机上播放
        if (msg.bindPos == 101)
        {
            // ShowMainCameraEffect runs as a coroutine started on this NetManager component. nTime
            // is passed through unchanged.
            StartCoroutine(UnitySingleton<UIManager>.Instance.ShowMainCameraEffect((int)msg.nEffectID, msg.nTime));
            return;
        }

        // Any other bindPos is passed on as the attach position. The listed object types put the
        // effect on a role found by type and ID, and every other type plays it at a world point.
        switch((ObjectType)msg.nTargetType)
        {
            case ObjectType.NTYPE_PLAYER:
            case ObjectType.NTYPE_AI_PLAYER:
            case ObjectType.NTYPE_MONSTER:
            case ObjectType.NTYPE_PET:
            case ObjectType.NTYPE_BUILD:
			case ObjectType.TYPE_SUMMON:
                {
                    // If the role is not present on this client, the effect is dropped. No point
                    // is used in its place.
                    Role role = MySingleton<ObjectManager>.Instance.GetRole(msg.nTargetType, msg.nTargetID);
                    if(role!=null)
                    {
						// A non-zero nTime is used as the duration, with the flag set to true. A
						// zero nTime uses GetEffectDefalutTime for the effect ID, with the flag
						// set to false. The point branch below follows the same rule.
						if(msg.nTime != 0)
                        {
                            EffectManager.Instance.PlaySimpleOnRole((int)msg.nEffectID, role, msg.bindPos, msg.nTime, true, 1);
                        }
                        else
                        {
							EffectManager.Instance.PlaySimpleOnRole((int)msg.nEffectID, role, msg.bindPos, EffectManager.Instance.GetEffectDefalutTime((int)msg.nEffectID), false, 1);
                        }
                    }
				}
                break;
            default:
                {
                    // On this path nTx and nTz go straight into GetRealVec. The above-10000
                    // remapping of the bindPos 100 case is not applied.
                    Vector3 pos = SceneManager.CurSceneInfo.GetRealVec(msg.nTx,msg.nTz);
                    if (msg.nTime != 0)
                    {
                        EffectManager.Instance.PlaySimplePoint((int)msg.nEffectID, pos, msg.nTime, true);
                    }
                    else
                    {
						EffectManager.Instance.PlaySimplePoint((int)msg.nEffectID, pos, EffectManager.Instance.GetEffectDefalutTime((int)msg.nEffectID), false);
                    }
                }
                break;
        }
    }
    /// <summary>
    /// 脚本模块 怪物说话
    /// </summary>
    /// <param name="cmd"></param>
    void OnMonsterTalk(CmdInfo cmd)
    {
        // The monster is looked up only by nMonsterID. If it is not on this client, the message
        // has no effect.
        MSGS2C_SCRIPT_MONSTER_TALK msg = MySerializer.Deserialize<MSGS2C_SCRIPT_MONSTER_TALK>(cmd.body);
        Monster monster = UnitySingleton<MonsterManager>.Instance.GetMonster(msg.nMonsterID);
        if(monster!=null)
        {
            // lastTime is in milliseconds, and 0 means use the default. It becomes 5000, which is
            // passed as 5000 / 1000.0f = 5 seconds; a value of 2500 would give 2.5 seconds.
            if (msg.lastTime == 0)
                msg.lastTime = 5000;

            monster.OnTalk(msg.nContextIndex, msg.talkMovieID, msg.lastTime / 1000.0f);
        }
    }
    #endregion

    #region 角色移动相关
    /// <summary>
    /// 移动消息
    /// </summary>
    /// <param name="cmd"></param>
    public void OnMsgNewMove(CmdInfo cmd)
    {
        // Only the header is read here, to get byType. Each handler receives the same CmdInfo and
        // deserializes cmd.body again into its own message type.
        MSGS2C_NEWMOVE move = MySerializer.Deserialize<MSGS2C_NEWMOVE>(cmd.body);
        switch (move.byType)
        {
            case DL.NEWMOVE.MOVE_MOVEDOWN_BLOCKED:
                OnBlockedDown(cmd);
                break;
            case DL.NEWMOVE.MOVE_TELEPORT:
                OnTelerort(cmd);
                break;
            case DL.NEWMOVE.MOVE_OBJ_MOVEDOWN_BLOCKED:
                OnNewBlockedDown(cmd);
                break;
            case DL.NEWMOVE.MOVE_GETLINEINFO:
                OnGetLineInfo(cmd);
                break;
            // The last two subtypes are tested with if/else inside the default branch. Any other
            // byType is ignored without logging, unlike in OnMsgBase.
            default:
                if (move.byType == DL.NEWMOVE.MOVE_LOGIN2CSHAPE_POS)
                {
                    OnOtherMove(cmd);
                }
                else if (move.byType == DL.NEWMOVE.MOVE_STOP2C_SHAPEPOS)
                {
                    OnOtherStop(cmd);
                }
                break;
        }
    }
    /// <summary>
    /// 收到分线信息
    /// </summary>
    /// <param name="cmd"></param>
    private void OnGetLineInfo(CmdInfo cmd)
    {
        MSGS2C_SWITCHINFO msg = MySerializer.Deserialize<MSGS2C_SWITCHINFO>(cmd.body);
        // Line info for a map other than SceneManager.msgRgnenter.nMapID is discarded, so a reply
        // for another map never reaches UIMap.
        if (msg.nMapid != SceneManager.msgRgnenter.nMapID)
        {
            return;
        }
        //刷新地图又分线
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIMap))
        {
            // The lines are only pushed into a UIMap that already exists. Nothing is stored when
            // the map UI is absent.
            UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIMap).GetComponent<UIMap>().SetFLineData(msg.fLines);
        }
    }

    /// <summary>
    /// 终点移动消息,服务器通知修正客户端
    /// </summary>
    /// <param name="cmd"></param>
    public void OnBlockedDown(CmdInfo cmd)
    {
        // The destination is converted to world space and raised by 0.5 on Y before use, so a
        // converted y of 12.0 becomes 12.5.
        MSGS2C_LOGIC2CSHAPEBLOCKEDDOWN msg = MySerializer.Deserialize<MSGS2C_LOGIC2CSHAPEBLOCKEDDOWN>(cmd.body);
        Vector3 pos = SceneManager.CurSceneInfo.GetRealVec(msg.fDestX, msg.fDestZ);
        pos.y += 0.5f;
        if (msg.nType == DL.NEWMOVE.LIVE_TYPE_PLAYER)
        {
            Player player = UnitySingleton<PlayerManager>.Instance.GetPlayer(msg.nID);
            if (player != null)
            {
                // MoveTo is issued before auto-move and path-finding are stopped. nType values
                // other than player and building are ignored.
                player.MoveTo(pos);
                player.StopAutoMove();
                player.StopFindWay();
            }
        }
        else if (msg.nType == DL.NEWMOVE.LIVE_TYPE_BUILD)
        {
            Building build = UnitySingleton<BuildingManager>.Instance.GetBuilding(msg.nID);
            if (build != null)
            {
                build.MoveTo(pos);
                build.StopAutoMove();
                build.StopFindWay();
            }
        }
    }
    /// <summary>
    /// 强制移动
    /// </summary>
    /// <param name="cmd"></param>
    public void OnNewBlockedDown(CmdInfo cmd)
    {
        MSGS2C_LOGIC2CSHAPENEWBLOCKEDDOWN msg = MySerializer.Deserialize<MSGS2C_LOGIC2CSHAPENEWBLOCKEDDOWN>(cmd.body);
        // Unlike OnBlockedDown, no position is applied here. nPosType 0 asks the object to send
        // its next position. nPosType 1 stops auto-move and path-finding and sends a stop. Any
        // other nPosType does nothing.
        if (msg.nType == DL.NEWMOVE.LIVE_TYPE_PLAYER)
        {
            // For players, only the main player reacts. A forced-move message for any other player
            // ID is ignored.
            if (msg.nID == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
            {
                if (msg.nPosType == 0)
                {
                    UnitySingleton<PlayerManager>.Instance.MainPlayer.SendNextPos();       
                }
                else if (msg.nPosType == 1)
                {
                    UnitySingleton<PlayerManager>.Instance.MainPlayer.StopAutoMove();
                    UnitySingleton<PlayerManager>.Instance.MainPlayer.StopFindWay();
                    UnitySingleton<PlayerManager>.Instance.MainPlayer.SendStopMove();
                }
            }
        }
        else if (msg.nType == DL.NEWMOVE.LIVE_TYPE_BUILD)
        {
            Building build = UnitySingleton<BuildingManager>.Instance.GetBuilding(msg.nID);
            // A building that this client does not know ends handling early.
            if (build == null)
            {
                return;
            }
            if (msg.nPosType == 0)
            {
                build.SendNextPos();
            }
            else if (msg.nPosType == 1)
            {
                build.StopAutoMove();
                build.StopFindWay();
                build.SendStopMove();
            }
        }
    }
    /// <summary>
    /// 其它角色的移动
    /// </summary>
    /// <param name="cmd"></param>
    public void OnOtherMove(CmdInfo cmd)
    {
        MSGS2C_LOGIC2C_SHAPEMOVE move = MySerializer.Deserialize<MSGS2C_LOGIC2C_SHAPEMOVE>(cmd.body);
        // Players and AI players share one path, and buildings have their own. Other target types,
        // including monsters and pets, are ignored by this method.
        if (move.nTargetType == DL.NEWMOVE.LIVE_TYPE_PLAYER || move.nTargetType == DL.NEWMOVE.LIVE_TYPE_AI_PLAYER)
        {
            // The main player's own movement is not replayed from these broadcasts. nTargetID is
            // compared as an int against the cast MainPlayerID, while the lookup below casts it to
            // uint.
            if (move.nTargetID == (int)UnitySingleton<PlayerManager>.Instance.MainPlayerID) return;
            Player player = UnitySingleton<PlayerManager>.Instance.GetPlayer((uint)move.nTargetID);
            if (player != null)
            {
                Vector3 startPos = SceneManager.CurSceneInfo.GetRealVec(move.fStartX, move.fStartZ);
                // Only the converted start point and fMoveDir are passed on. What happens from
                // there is left to MoveByMsg.
                player.MoveByMsg(move.fMoveDir, startPos);

            }
        }
        else if (move.nTargetType == DL.NEWMOVE.LIVE_TYPE_BUILD)
        {
            Building build = UnitySingleton<BuildingManager>.Instance.GetBuilding((uint)move.nTargetID);
            if (build != null)
            {
                Vector3 startPos = SceneManager.CurSceneInfo.GetRealVec(move.fStartX, move.fStartZ);
                build.MoveByMsg(move.fMoveDir, startPos);
            }
        }
    }
    /// <summary>
    /// 其它角色停止移动
    /// </summary>
    /// <param name="cmd"></param>
    public void OnOtherStop(CmdInfo cmd)
    {
        MSGS2C_LOGIC2C_SHAPEMOVE_STOP move = MySerializer.Deserialize<MSGS2C_LOGIC2C_SHAPEMOVE_STOP>(cmd.body);
        // Stop messages cover more types than move messages: players and AI players, monsters,
        // pets and buildings. Each is given the converted end point.
        if (move.nTargetType == DL.NEWMOVE.LIVE_TYPE_PLAYER || move.nTargetType == DL.NEWMOVE.LIVE_TYPE_AI_PLAYER)
        {
            // As in OnOtherMove, a stop addressed to the main player is ignored here.
            if (move.nTargetID == (int)UnitySingleton<PlayerManager>.Instance.MainPlayerID) return;
            Player player = UnitySingleton<PlayerManager>.Instance.GetPlayer((uint)move.nTargetID);
            if (player != null)
            {
                Vector3 endPos = SceneManager.CurSceneInfo.GetRealVec(move.fEndX, move.fEndZ);
                player.OtherSotpMove(endPos);
            }
        }
        else if (move.nTargetType == DL.NEWMOVE.LIVE_TYPE_MONSTER)
        {
            Monster monster = UnitySingleton<MonsterManager>.Instance.GetMonster((uint)move.nTargetID);
            if (monster != null)
            {
                Vector3 endPos = SceneManager.CurSceneInfo.GetRealVec(move.fEndX, move.fEndZ);
                monster.StopMove(endPos);
            }
        }
        else if (move.nTargetType == DL.NEWMOVE.LIVE_TYPE_PET)
        {
            Pet pet = UnitySingleton<PetManager>.Instance.GetPetByID((uint)move.nTargetID);
            if (pet != null)
            {
                Vector3 endPos = SceneManager.CurSceneInfo.GetRealVec(move.fEndX, move.fEndZ);
                pet.StopMove(endPos);
            }
        }
        else if (move.nTargetType == DL.NEWMOVE.LIVE_TYPE_BUILD)
        {
            Building build = UnitySingleton<BuildingManager>.Instance.GetBuilding((uint)move.nTargetID);
            if (build != null)
            {
                Vector3 endPos = SceneManager.CurSceneInfo.GetRealVec(move.fEndX, move.fEndZ);
                build.OtherSotpMove(endPos);
            }
        }
    }
    /// <summary>
    /// 可以短距离闪现
    /// </summary>
    /// <param name="cmd"></param>
    public void OnTelerort(CmdInfo cmd)
    {
        // nType and nID are cast to uint and resolved through ObjectManager, so any role type it
        // can return can be teleported. Unknown roles are ignored.
        MSGS2C_LOGIC2C_SHAPE_TELEPORT move = MySerializer.Deserialize<MSGS2C_LOGIC2C_SHAPE_TELEPORT>(cmd.body);
        Role role = MySingleton<ObjectManager>.Instance.GetRole((uint)move.nType, (uint)move.nID);
        if (role != null)
        {
            // The position is set directly rather than moved to. For the main player, FindNextWay
            // is called afterwards from the new position.
            role.SetPosition(SceneManager.CurSceneInfo.GetRealVec(move.fDestX, move.fDestZ));
            if (role.isMain)
                UnitySingleton<PlayerManager>.Instance.MainPlayer.FindNextWay();
        }
    }
    #endregion
    /// <summary>
    /// 基础消息
    /// </summary>
    /// <param name="cmd"></param>
    public void OnMsgBase(CmdInfo cmd)
    {
        // Main dispatcher for base messages. Only the header is read for byType, and most branches
        // pass the full CmdInfo to a handler that deserializes the body itself. The bare numbers
        // 141, 163, 193, 194 and 203 are matched exactly like the named constants.
        MSGS2C_BASEMSG baseMsg = MySerializer.Deserialize<MSGS2C_BASEMSG>(cmd.body);
        switch (baseMsg.byType)
        {
            case MSGPARAM.BASEMSG_LOGICPLAYER:
                // OnPlayerData is the only handler here that gets the raw body bytes instead of
                // the CmdInfo.
                OnPlayerData(cmd.body);
                break;
            case MSGPARAM.BASEMSG_ENTERSCENE:
                // An enter-scene message that arrives while the client is in the loading scene
                // goes to SetTempMsg instead of being processed. In any other client scene it is
                // handled at once.
                if (SceneManager.CurClientSceneType == ClientSceneType.SCENE_LOADING)
                {
                    SetTempMsg(cmd);
                }
                else
                {
                    OnEnterScene(cmd);
                }
                break;
            case MSGPARAM.BASEMSG_FASTMOVE:
                //跳转
                OnFastMove(cmd);
                break;
            case MSGPARAM.BASEMSG_ADDSKILL:
                //技能增加
                OnAddSkill(cmd);
                break;
            // Goods additions match a case but trigger no action, so they also never reach the
            // default log line.
            case MSGPARAM.BASEMSG_ADDGOODS:
                //增加物品
                break;
            case MSGPARAM.BASEMSG_ADD_SHAPE:
                //增加实体
                OnAddShape(cmd);
                break;
            case MSGPARAM.BASEMSG_ADD_SHAPE_AROUND:
                //增加视野周围
                OnAddShapeAround(cmd);
                break;
            case MSGPARAM.BASEMSG_DEL_SHAPE:
                //删除
                OnDelShape(cmd);
                break;
            case MSGPARAM.BASEMSG_ATTK_DEAD:
                //怪物死亡
                OnAtkDead(cmd);
                break;
            case MSGPARAM.BASEMSG_SENDCUTDOWN:
                OnCutDown(cmd);
                break;
            case MSGPARAM.BASEMSG_ROLEMOVEOTHER:
                OnOtherMoveStep(cmd);
                break;
            case MSGPARAM.BASEMSG_LVUP:
                OnMsgPlayerLvUp(cmd);
                break;
            case MSGPARAM.BASEMSG_DEDUCTEXP:
                OnMsgDeductExp(cmd);
                break;
            case MSGPARAM.BASEMSG_ADDEXP:
                OnMsgAddExp(cmd);
                break;
            case MSGPARAM.BASEMSG_RELIVE:
                OnMsgRoleRelive(cmd);
                break;
            case MSGPARAM.BASEMSG_FORCEMOVE:
                OnForceMove(cmd);
                break;
            case MSGPARAM.BASEMSG_RESTORE:
                OnRestore(cmd);
                break;
            case MSGPARAM.BASEMSG_SKILL_CHANGE:
                OnSkillChange(cmd);
                break;
            case MSGPARAM.BASEMSG_SATUS_CHANGE:
                OnMsgChangeState(cmd);
                break;
            case MSGPARAM.BASEMSG_SENDEQUIPMENT:
                OnChangeEquipment(cmd);
                break;
            case MSGPARAM.BASEMSG_BUFF_ADD:
                OnBuffAdd(cmd);
                break;
            case MSGPARAM.BASEMSG_BUFF_DEL:
                OnBuffDel(cmd);
                break;
            // BUFFTIMEOUT, and CHECKNEWVERSION below, are matched with no action, so they never
            // reach the default log line.
            case (byte)STOCGID.BUFFTIMEOUT:
                break;
            case MSGPARAM.BASEMSG_EARUP_SYNC:
                OnEarupPacket(cmd);
                break;
            case MSGPARAM.BASEMSG_CHANGE_TYPE:
                OnChangeType(cmd);
                break;
            case MSGPARAM.BASEMSG_CHANGE_MODEL:
                OnChangeModel(cmd);
                break;
            case MSGPARAM.BASEMSG_CHANGE_DIR:
                OnRoleChangeDir(cmd);
                break;
            case MSGPARAM.BASEMSG_PLAYSOUND:
                _playSoundByMsg(cmd);
                break;
            case MSGPARAM.BASEMSG_SYNC_SHAPEPOS:
                OnMapShapePos(cmd);
                break;
            case MSGPARAM.BASEMSG_SHOP_OPEN:
                OnShopOpen(cmd);
                break;
            case MSGPARAM.BASEMSG_SETSPEED:
                OnSetSpeed(cmd);
                break;
            // Other quest data is cleared before the NPC quest list is applied, and the quest UI
            // is updated only after both steps.
            case MSGPARAM.BASEMSG_CHANGENPCQUEST:
                UnitySingleton<QuestManager>.Instance.ClearOtherData();
                OnNpcQuestList(cmd);
                UnitySingleton<UIManager>.Instance.UpdateQuest();
                break;
            case MSGPARAM.BASEMSG_UPDATEGOODSPROPALL:
                UpdateGoods(cmd);
                break;
            case MSGPARAM.BASEMSG_DRAWING_COMPOSE:
                this.DrawingCompose(cmd);
                break;
            case MSGPARAM.BASEMSG_CHECKNEWVERSION:
                    break;
            case MSGPARAM.BASEMSG_GOODSFREECOMPOSE:
                OnHeCheng(cmd);
                break;
            case MSGPARAM.BASEMSG_CLEARSKILLCHARGE:
                OnSkillChargeClear(cmd);
                break;
            case MSGPARAM.BASEMSG_UPDATESKILLCHARGE:
                OnUpdateSkillCharge(cmd);
                break;
            case 141:
                OnClearSkillCD(cmd);
                break;
            case MSGPARAM.BASEMSG_GUIDELISTANSWER:
                OnGuideRangeList(cmd);
                break;
            case MSGPARAM.BASEMSG_PLAYER_GUIDE:
                OnGuide(cmd);
                break;
            case MSGPARAM.BASEMSG_MOVE_UP:
                ChangeRolePosY(cmd);
                break;
            case MSGPARAM.BASEMSG_PLAYCLIENTSCRIPT:
                OnSmallMovie(cmd);
                break;
            case 163:
                OnScriptDataUpdate(cmd);
                break;
            case MSGPARAM.BASEMSG_SWICH:
                OnSwich(cmd);
                break;
            // SetCamera needs a main player. Without one, the camera change is dropped.
            case MSGPARAM.BASEMSG_CHANGE_CAMERA:
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
                {
                    UnitySingleton<PlayerManager>.Instance.MainPlayer.SetCamera(cmd);
                }
                break;
            case MSGPARAM.BASEMSG_BOSS_DROP_INFO:
                UnitySingleton<DataManager>.Instance.OnBossDropInfo(cmd);
                break;
            case MSGPARAM.BASEMSG_NOTIFY:
                OnNotify(cmd);
                break;
            case (byte)STOCGID.NEWCHAT:
                OnTalk(cmd);
                break;
            case MSGPARAM.BASEMSG_POSTEFFECT:
                OnPostEffect(cmd);
                break;
            case MSGPARAM.BASEMSG_REGION_VALUE:
                OnRegionValue(cmd);
                break;
            case 193:
                OnHPPoolTip(cmd);
                break;
            case 194:
                OnHPPoolBuy(cmd);
                break;
            case MSGPARAM.BASEMSG_UPDATE_PROGRESSBAR:
                OnProgressBar(cmd);
                break;
            case MSGPARAM.BASEMSG_SYNC_PROPERTIES:
                OnPropertiesChanged(cmd);
                break;
            case MSGPARAM.BASEMSG_GOODSCANBUYNUMCHANGE:
                OnShopGoodChange(cmd);
                break;
            // OnShopBuyGood takes no argument, so the body of this message is never deserialized.
            case MSGPARAM.BASEMSG_BUYGOODSOK:
                OnShopBuyGood();
                break;
            case 203:
                OnChangeDropGoodTarget(cmd);
                break;
            case MSGPARAM.BASEMSG_SET_HOTKEY:
                OnSetHotKey(cmd);
                break;
            case MSGPARAM.SMSG_CLEAR_HOTKEY:
                OnClearKey(cmd);
                break;
            case MSGPARAM.BASEMSG_NPC:
                OnOpenNpc(cmd);
                break;
            case MSGPARAM.BASEMSG_RELIVE_INFO:
                OnReborn(cmd);
                break;
            case MSGPARAM.BASEMSG_USE_GOODS:
                OnUseGoods(cmd);
                break;
            case MSGPARAM.BASEMSG_USE_SKILL:
                OnUseSill(cmd);
                break;
            case MSGPARAM.BASEMSG_PLAYERACT:
                OnPlayAction(cmd);
                break;
            case MSGPARAM.BASEMSG_PLAYAEFFECT:
                OnPlayAEffect(cmd);
                break;
            #region 挂机
            case MSGPARAM.BASEMSG_SCRIPT_SET_AUTOATTACK:
                ScriptAutoAttack(cmd);
                break;
            case MSGPARAM.BASEMSG_SETOFFLINEAF:
                this.OnAutoFiDataMsg(cmd);
                break;
            case MSGPARAM.BASEMSG_OFFLINEAFDATA:
                this.OnAutoFightInfoData(cmd);
                break;
            #endregion
            #region 新功能开启
            case MSGPARAM.BASEMSG_SYSTEM_POWER:
                this.OnOtherSystemFPMsg(cmd);
                break;
            #endregion
            #region 限时商店
            case MSGPARAM.BASEMSG_ACTIVITYSHOPOPEN:
                OnActiveShopOpenMsg(cmd);
                break;
            case MSGPARAM.BASEMSG_ACTIVITYSHOPUPDATE:
                OnActiveShopRefreshMsg(cmd);
                break;
            #endregion
            #region BOSS转移
            case MSGPARAM.BASEMSG_RAND_BOSS_POS:
                this.OnRandomBossPosMsg(cmd);
                break;
            #endregion
            #region 返回登录界面
            case MSGPARAM.BASEMSG_RETURNLOGIN:
                {
                    UnitySingleton<UIManager>.Instance.ReturnLogin();
                }
                break;
            #endregion
            #region 命器封印等级设置
            case MSGPARAM.BASEMSG_SETLVFENGYIN:
                this.OnLevelFengYinMsg(cmd);
                break;
            #endregion
            #region 好友邀请
            case MSGPARAM.BASEMSG_INVITE_INFO:
                this.OnInviteInfoMsg(cmd);
                break;
            case MSGPARAM.BASEMSG_INVITE_CODE:
                this.OnInviteCodeMsg(cmd);
                break;
            case MSGPARAM.BASEMSG_INVITE_ADDPLAYER:
                this.OnInviteAddPlayerMsg(cmd);
                break;
            case MSGPARAM.BASEMSG_INVITE_DISPLAY:
                this.OnInviteShowListMsg(cmd);
                break;
            case MSGPARAM.BASEMSG_INVITE_ADD_REWARD:
                this.OnInviteAddRewardMsg(cmd);
                break;
            case MSGPARAM.BASEMSG_INVITE_GETRETURN:
                this.OnInviteGetRetrueMsg(cmd);
                break;
            #endregion
            // Unknown byType values are only logged, and only when LOG.Log is true. Nothing else
            // handles them.
            default:
                if (LOG.Log) Debug.Log("未处理OnMsgBase, mBase.byType:" + baseMsg.byType);
                break;
        }
    }

    void OnOtherSystemFPMsg(CmdInfo cmd)
    {
        // The message is stored whole on DataManager, replacing any earlier one. No UI is opened
        // or flagged here.
        MSGS2C_SYSTEM_POWER retMsg = MySerializer.Deserialize<MSGS2C_SYSTEM_POWER>(cmd.body);
        UnitySingleton<DataManager>.Instance.otherSystemFPMsg = retMsg;
    }

    void OnAutoFiDataMsg(CmdInfo msg)
    {
        // The settings are always stored on UIOffLineSetting. The refresh flag is raised only
        // while UISystemSetting exists, so a closed settings screen is not flagged.
        MSGS2C_SETOFFLINEAF retMsg = MySerializer.Deserialize<MSGS2C_SETOFFLINEAF>(msg.body);
        UIOffLineSetting.settingMsg = retMsg;
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UISystemSetting))
        {
            UIOffLineSetting.bRefreshSetting = true;
        }
    }
    /// <summary>
    /// 挂机修炼信息显示
    /// </summary>
    /// <param name="msg"></param>
    void OnAutoFightInfoData(CmdInfo msg)
    {
        // The result is stored on UIOfflineResult before Open is called for that UI.
        MSGS2C_SETTLEMENTOFFLINEAF retMsg = MySerializer.Deserialize<MSGS2C_SETTLEMENTOFFLINEAF>(msg.body);
        UIOfflineResult.resultMsg = retMsg;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIOfflineResult);
    }


    /// <summary>
    /// 实体的地图位置
    /// </summary>
    /// <param name="cmd"></param>
    void OnMapShapePos(CmdInfo cmd)
    {
        // Positions are stored in DataManager under nType whatever the UI state. After that, an
        // open map is told to show them.
        MSGS2C_SYNCSHAPEPOS shapeData = MySerializer.Deserialize<MSGS2C_SYNCSHAPEPOS>(cmd.body);

        UnitySingleton<DataManager>.Instance.SetShapePos(shapeData.nType, shapeData.syncPos);

        // Here the check is UIisOpen rather than HasThisUI, and the UI is fetched by the number 24
        // rather than by UI_ID_NAME.UIMap.
        if (UnitySingleton<UIManager>.Instance.UIisOpen(UI_ID_NAME.UIMap))
        {
            UnitySingleton<UIManager>.Instance.GetUIByID(24).GetComponent<UIMap>().ShowShapePos();
        }

        // Only nType 2, 3 and 4 also raise UIMagicTip.bRefresh. Other types update only the stored
        // data and the map.
        if ((shapeData.nType == 2)
           || (shapeData.nType == 3)
            || (shapeData.nType == 4))
        {
            UIMagicTip.bRefresh = true;
        }
    }
    /// <summary>
    /// 图纸合成结果
    /// </summary>
    /// <param name="cmd"></param>
    void DrawingCompose(CmdInfo cmd)
    {
        // The body is not deserialized. Any compose result only sets UIDrawingCompose.bResult.
        UIDrawingCompose.bResult = true;
    }
    /// <summary>
    /// 合成消息
    /// </summary>
    /// <param name="cmd"></param>
    void OnHeCheng(CmdInfo cmd)
    {
        MSGS2C_GOODSFREECOMPOSERESULT retMsg = MySerializer.Deserialize<MSGS2C_GOODSFREECOMPOSERESULT>(cmd.body);
        // A succnum above zero counts as success. With targetnum 3 and succnum 2, a message box
        // formats string 160049 with 3, 2, the goods name and 2 again. With targetnum 1, a system
        // tip formats 160048 with the name and succnum. Zero successes show string 160047.
        if (retMsg.succnum > 0)
        {
            string goodName = UnitySingleton<GoodsManager>.Instance.GetGoodsName(retMsg.targetindex);
            if (retMsg.targetnum > 1)
            {
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK,
                    string.Format(UnitySingleton<DataManager>.Instance.GetString(160049), retMsg.targetnum, retMsg.succnum, goodName, retMsg.succnum));
            }
            else
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,
                    string.Format(UnitySingleton<DataManager>.Instance.GetString(160048), goodName, retMsg.succnum));
            }
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(160047));
        }
    }
    /// <summary>
    /// 商店打开，玩家商店或npc商店
    /// </summary>
    /// <param name="cmd"></param>
    void OnShopOpen(CmdInfo cmd)
    {
        MSGS2C_SHOPOPEN msg = MySerializer.Deserialize<MSGS2C_SHOPOPEN>(cmd.body);
        // nShopID 0 is the player's own shop: its data and refresh flag are set without opening
        // any UI. Any other ID is an NPC shop.
        if (msg.nShopID == 0)//玩家商店
        {
            UIMyOwnShop.ShopData = msg;
            UIMyOwnShop.bRefreshData = true;
        }
        else//NPC商店
        {
            // ShopData is assigned before the open-or-refresh choice. That way an already open
            // shop and a newly opened one both have the new message set.
            UIShop.ShopData = msg;
            if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIShop))
            {
                UIShop.bRefreshData = true;
            }
            else
            {
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIShop);
            }
        }
    }
    /// <summary>
    /// 商品状态改变
    /// </summary>
    /// <param name="cmd"></param>
    void OnShopGoodChange(CmdInfo cmd)
    {
        MSGS2C_GOODSCANBUYNUMCHANGE msg = MySerializer.Deserialize<MSGS2C_GOODSCANBUYNUMCHANGE>(cmd.body);
        // The player-shop update is stored only when that shop already has data. The NPC-shop
        // change is stored only when UIShop exists. One message can set both.
        if (UIMyOwnShop.ShopData != null)
        {
            UIMyOwnShop.upShop = msg;
        }
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIShop))
        {
            UIShop.ChangeDataMsg = msg;
        }
    }
    /// <summary>
    /// npc商店购买物品默认服
    /// </summary>
    void OnShopBuyGood()
    {
        // The buy confirmation is dropped when UIShop does not exist.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIShop))
        {
            UIShop.bRefreshCurGood = true;
        }
    }
    void OnActiveShopOpenMsg(CmdInfo msg)
    {
        // A null result ends handling. Otherwise UIActiveShop is opened first, and then the same
        // message object is given to three static holders.
        MSGS2C_ACTIVITYSHOPOPEN Msg = MySerializer.Deserialize<MSGS2C_ACTIVITYSHOPOPEN>(msg.body);
        if (Msg == null) return;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIActiveShop);
        UIActiveShop.curMsg = Msg;
        Item_ShopGood.myMsg = Msg;
        UIASBuyTip.mMsg = Msg;
    }

    void OnActiveShopRefreshMsg(CmdInfo msg)
    {
        // A refresh only raises the flag and gives the update to Item_ShopGood. The active shop is
        // not opened if it is closed.
        MSGS2C_ACTIVITYSHOPUPDATE Msg = MySerializer.Deserialize<MSGS2C_ACTIVITYSHOPUPDATE>(msg.body);
        if (Msg == null) return;
        UIActiveShop.IsRefreshUI = true;
        Item_ShopGood.rMsg = Msg;
    }
    void ChangeRolePosY(CmdInfo cmd)
    {
        MSGS2C_MOVEPOS_Y msg = MySerializer.Deserialize<MSGS2C_MOVEPOS_Y>(cmd.body);
        Role role = MySingleton<ObjectManager>.Instance.GetRole(msg.nTargType, msg.nTargetID);
        if (role != null)
        {
            // nLastTime is milliseconds converted to seconds, so 1500 becomes 1.5f. nBeginY and
            // nEndY are passed unchanged.
            role.PlayerMoveUp(msg.nBeginY, msg.nEndY, msg.nLastTime / 1000.0f);
        }
    }
    /// <summary>
    /// 更新物品
    /// </summary>
    /// <param name="cmd"></param>
    void UpdateGoods(CmdInfo cmd)
    {
        // Goods updates are ignored until a main player exists.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
            return;
        MSGS2C_UPDATEGOODSPROPALL retMsg = MySerializer.Deserialize<MSGS2C_UPDATEGOODSPROPALL>(cmd.body);
        int pos = 0;
        // GetPlayerGoods returns the goods object and writes its position into pos. GoodsUpdate
        // then uses pos while reading the new properties from retMsg.data.
        Goods goodsObj = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerGoods((int)retMsg.nGoodsID, out pos);
        BinarySerializer bin = new BinarySerializer(retMsg.data);
        goodsObj.GoodsUpdate(bin, pos);
        // For equipped items, enchant skills and the equipment display are updated at their slot.
        // A slot of Pos_Null returns after the goods data is already updated. Items that are not
        // equipped only flag the package to refresh.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.BInEquip(retMsg.nGoodsID))
        {
            EQUIP_POS equipPos = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipPos(retMsg.nGoodsID);

            if (equipPos == EQUIP_POS.Pos_Null)
            {
                return;
            }
            UnitySingleton<PlayerManager>.Instance.MainPlayer.UpdateEquipEnchantSkill(equipPos);
            UnitySingleton<UIManager>.Instance.EquipEquipment(equipPos);
        }
        else
        {
            //刷新背包
            UI_Package.bRefreshCurShow = true;
        }
    }
    /// <summary>
    /// 地图区域的交战状态
    /// </summary>
    /// <param name="cmd"></param>
    void OnRegionValue(CmdInfo cmd)
    {
        MSG2C_REGION_VALUE retMsg = MySerializer.Deserialize<MSG2C_REGION_VALUE>(cmd.body);

        // The region value is upserted by name: an existing key is overwritten and a new one is
        // added. Repeated messages therefore keep one entry per name.
        if (SceneManager.RegionValue.ContainsKey(retMsg.szRegionValue))
            SceneManager.RegionValue[retMsg.szRegionValue] = retMsg.nvalue;
        else
            SceneManager.RegionValue.Add(retMsg.szRegionValue, retMsg.nvalue);

        // After the value is stored, special-scene UIs are flagged, the script controller is told
        // the region changed, and the blood-room buttons are checked, in that order.
        DisposeSpecialSceneRV();

        MyScriptController.SetRegionChange();

        // Checks blood button script entries 1 to 4 (i + 1) and skips missing ones.
        // UpdateBloodRoomBtn runs once for each entry whose RegionScript matches, so one message
        // can call it more than once.
        for (int i = 0; i < 4; i++)
        {
            BloodBtnScriptInfo info = UnitySingleton<DataManager>.Instance.FindBBScriptInfoByIndex(i + 1);
            if (info == null)
                continue;

            if (info.RegionScript == retMsg.szRegionValue)
            {
                UnitySingleton<UIManager>.Instance.UpdateBloodRoomBtn();
            }
        }
    }

    /// <summary>
    /// 处理特殊地图的地图参数
    /// </summary>
    void DisposeSpecialSceneRV()
    {
        // The two checks are independent, so one scene can raise both flags. Each flag is set only
        // while its UI exists.
        if (SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_TRADEWAR)
        {
            if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITradeWarInfo))
            {
                UITradeWarInfo.bRefreshOther = true;
            }
        }

        if (SceneManager.IsKFTradeWarType)
        {
            if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRight))
            {
                UIRight.bRefreshQuestTip = true;
            }
        }
    }
    /// <summary>
    /// 气血池额度不足
    /// </summary>
    /// <param name="cmd"></param>
    void OnHPPoolTip(CmdInfo cmd)
    {
        MSGS2C_STOREHP_NOTENOUGH retMsg = MySerializer.Deserialize<MSGS2C_STOREHP_NOTENOUGH>(cmd.body);

        // No tip is shown while DataManager.showHPPool is true.
        if (UnitySingleton<DataManager>.Instance.showHPPool)
            return;

        // The prompt also needs two conditions: the stored online setting HPPoolTip must be below
        // zero, and FunctionCanUse(8, false) must be true.
        if (LocalSetting.GetOnlineSetting("HPPoolTip") < 0 &&
            UnitySingleton<DataManager>.Instance.FunctionCanUse(8, false))
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 170117, MessageDisposType.HPPoolTip);
    }
    /// <summary>
    /// 气血池商品购买结果
    /// </summary>
    /// <param name="cmd"></param>
    void OnHPPoolBuy(CmdInfo cmd)
    {
        MSGS2C_BUY_STOREHP_GOODS retMsg = MySerializer.Deserialize<MSGS2C_BUY_STOREHP_GOODS>(cmd.body);

        // A purchase result only flags UIHPPool to refresh goods counts, and only when that UI
        // exists.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIHPPool))
        {
            UIHPPool.RefreshGoodsNum = true;
        }
    }
    /// <summary>
    /// 复活信息
    /// </summary>
    /// <param name="cmd"></param>
    void OnReborn(CmdInfo cmd)
    {
        MSGS2C_RELIVE_INFO retMsg = MySerializer.Deserialize<MSGS2C_RELIVE_INFO>(cmd.body);

        // Before the revive UI is shown, the current target is deselected, function-type UIs are
        // closed and the last guide is hidden, in that order.
        UnitySingleton<UIManager>.Instance.CancelSelectObject();
        UnitySingleton<UIManager>.Instance.CloseSameTypeUI(UIClassType.FunctionUI);

        //隐藏最后一次引导
        UnitySingleton<UIManager>.Instance.HideLastGuide();

        UnitySingleton<UIManager>.Instance.ShowReborn(retMsg);
    }
    void OnSmallMovie(CmdInfo cmd)
    {
        MSGS2C_PLAYCLIENTSCRIPT retMsg = MySerializer.Deserialize<MSGS2C_PLAYCLIENTSCRIPT>(cmd.body);
        // Client scripts start only in the map scene. In any other client scene the request is
        // dropped here.
        if (SceneManager.CurClientSceneType == ClientSceneType.SCENE_MAP)
        {
            MyScriptController.Start(retMsg.clientscriptid);
        }
    }
    /// <summary>
    /// 清空技能充能
    /// </summary>
    void OnSkillChargeClear(CmdInfo cmd)
    {
        MSGS2C_CLEARSKILLCHARGE retMsg = MySerializer.Deserialize<MSGS2C_CLEARSKILLCHARGE>(cmd.body);
        // The skill ID and charge count go only to the UI. Unlike OnUpdateSkillCharge, no cached
        // SkillInfo is changed here.
        UnitySingleton<UIManager>.Instance.ClearSkillCharge(retMsg.nSkillID, retMsg.nChargeCount);
    }
    /// <summary>
    /// 技能充能
    /// </summary>
    void OnUpdateSkillCharge(CmdInfo cmd)
    {
        MSGS2C_UPDATESKILLCHARGE retMsg = MySerializer.Deserialize<MSGS2C_UPDATESKILLCHARGE>(cmd.body);

        // The cached skill entry is updated when it exists. The UI update below runs even if the
        // skill is not found.
        SkillInfo info = UnitySingleton<DataManager>.Instance.GetMainPlayerSkill(retMsg.nSkillID);
        if (info != null)
        {
            info.nChargeCount = retMsg.nChargeCount;
            info.nLastChargeTime = retMsg.nLastChargeTime;
        }

        UnitySingleton<UIManager>.Instance.UpdateSkillCharge(retMsg);
    }
    /// <summary>
    /// 技能引导列表
    /// </summary>
    /// <param name="cmd"></param>
    void OnGuideRangeList(CmdInfo cmd)
    {
        MSGS2C_GUIDELISTANSWER retMsg = MySerializer.Deserialize<MSGS2C_GUIDELISTANSWER>(cmd.body);
        // The whole answer is given to DataManager. OnGuide below removes entries from
        // DataManager.GuideRangeList by guideid.
        UnitySingleton<DataManager>.Instance.SetGuideRangeData(retMsg);
    }
    /// <summary>
    /// 技能引导
    /// </summary>
    void OnGuide(CmdInfo cmd)
    {
        MSGLOGIC2C_PLAYER_GUIDE msg = MySerializer.Deserialize<MSGLOGIC2C_PLAYER_GUIDE>(cmd.body);
        if (msg != null)
        {
            //直接技能引导
            if (msg.id >= 100000)
            {
                // IDs of 100000 and above are direct skill guides, and their skill ID is the ID
                // divided by 10 with integer division: 1000015 gives 100001.
                int skillid = msg.id / 10;
                UISkillGuide.DoGuide(UnitySingleton<DataManager>.Instance.GetSkillGuide(skillid));
            }
            else
            {
                // Other IDs trigger the indexed guide, and then the first GuideRangeList entry
                // with that guideid is removed. The break stops after one removal, so later
                // duplicates stay in the list and the loop never reads the shifted list.
                UnitySingleton<UIManager>.Instance.OnGuideIndex(msg.id, false);
                for (int i = 0; i < UnitySingleton<DataManager>.Instance.GuideRangeList.Count; i++)
                {
                    if (UnitySingleton<DataManager>.Instance.GuideRangeList[i].guideid == msg.id)
                    {
                        UnitySingleton<DataManager>.Instance.GuideRangeList.RemoveAt(i);
                        break;
                    }
                }
            }
        }
    }
}
