using System;
using System.Text;
using UnityEngine;

public partial class NetManager : UnitySingleton<NetManager>, IManager
{
    private void _playSoundByMsg(CmdInfo cmd)
    {
        MSGS2C_PLAYSOUND tmpPlaySound = MySerializer.Deserialize<MSGS2C_PLAYSOUND>(cmd.body);
        if (tmpPlaySound.soundid > 0)
        {
            if (tmpPlaySound.nstate == 0)
            {
                UnitySingleton<SoundManager>.Instance.StopSound(tmpPlaySound.soundid);
            }
            else
            {
                UnitySingleton<SoundManager>.Instance.PlaySound(tmpPlaySound.soundid, false);
            }
        }
    }
    private void ScriptAutoAttack(CmdInfo cmd)
    {
        MSGS2C_PLAYER_AUTOATTACK tmpMsg = MySerializer.Deserialize<MSGS2C_PLAYER_AUTOATTACK>(cmd.body);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetAutoFight(tmpMsg.action == 1,false);
        MyScriptController.SetAutoFightServer(tmpMsg.action == 1);
    }
    private void OnOpenNpc(CmdInfo cmd)
    {
        MSGS2C_RETOUCHQUESTNPC tmpMsg = MySerializer.Deserialize<MSGS2C_RETOUCHQUESTNPC>(cmd.body);
        SendTouchNPC(tmpMsg.npcID);
    }

    private void OnRoleChangeDir(CmdInfo cmd)
    {
        MSGS2C_CHANGEDIR tmpMsg = MySerializer.Deserialize<MSGS2C_CHANGEDIR>(cmd.body);
        Role _target = MySingleton<ObjectManager>.Instance.GetRole((uint)tmpMsg.nTargType, (uint)tmpMsg.nTargetID);
        if (_target != null)
        {
            if (_target.Type == ObjectType.NTYPE_BUILD)
            {
                if (tmpMsg.nTargetID == UnitySingleton<BuildingManager>.Instance.MainBuildingID)
                {
                    return;
                }
            }
            _target.SetLocalRotation(Helper.GetDir(tmpMsg.nDir));
        }
        _target = null;

    }

    private void OnChangeType(CmdInfo cmd)
    {
        MSGS2C_CHANGEMONSTERTYPE msgchangetype = MySerializer.Deserialize<MSGS2C_CHANGEMONSTERTYPE>(cmd.body);
        if (msgchangetype.nTargType == 300)
        {
            Monster _targetmonster = UnitySingleton<MonsterManager>.Instance.GetMonster((uint)msgchangetype.nTargetID);
            if (_targetmonster != null)
            {
                _targetmonster.m_MonsterType = (uint)msgchangetype.nNpcType;
                if (msgchangetype.nShowNameIndex > 0)
                {
                    _targetmonster.DisName = UnitySingleton<DataManager>.Instance.GetString(msgchangetype.nShowNameIndex);
                    _targetmonster.ChangeHeadName();
                }
                _targetmonster.ChangeHeadNum(msgchangetype.nMagicPortalPNum);
            }
        }

    }

    private void OnChangeModel(CmdInfo cmd)
    {
        MSGS2C_CHANGEMODEL changenodel = MySerializer.Deserialize<MSGS2C_CHANGEMODEL>(cmd.body);
        if (changenodel.nTargType == 100 || changenodel.nTargType == 200)
        {
            Player _player = UnitySingleton<PlayerManager>.Instance.GetPlayer((uint)changenodel.nTargetID);
            if (_player != null)
            {
                if (_player.GraphicsID == changenodel.nModelID)
                {
                    return;
                }
                _player.GraphicsID = changenodel.nModelID;

                if (!UnitySingleton<PlayerManager>.Instance.NeedShow(_player.ID))
                {
                    _player.DelModelInHide();
                    return;
                }
                if (changenodel.nModelID != 0)
                {
                    _player.ChangeModelByMsg(changenodel.nModelID, changenodel.actionID, changenodel.ucHumanAction);
                }
                else
                {
                    _player.ChangeModelByMsg(changenodel.nModelID, changenodel.actionID, changenodel.ucHumanAction);
                    _player.CheckIsAlive();
                }
            }
        }
        else if (changenodel.nTargType == 300)
        {
            Monster _targetmonster = UnitySingleton<MonsterManager>.Instance.GetMonster((uint)changenodel.nTargetID);
            if (_targetmonster != null)
            {
                _targetmonster.GraphicsID = changenodel.nModelID;
                if (changenodel.nModelID != 0)
                {
                    _targetmonster.ChangeModelByMsg(changenodel.nModelID, changenodel.actionID,0);
                }
                else
                {
                    _targetmonster.ChangeModelByMsg(changenodel.nModelID, changenodel.actionID,0);
                }
            }
        }
    }

    private void OnMall(CmdInfo cmd)
    {
        MSGS2C_MALL msgMx = MySerializer.Deserialize<MSGS2C_MALL>(cmd.body);
        switch (msgMx.msgtype)
        {
            case (byte)MALLResID.MALL_OPEN:
                {
                    OnOpenMall(cmd);
                    break;
                }
            case (byte)MALLResID.MALL_BUY:
                {
                    OnMallBuyResult(cmd);
                    break;
                }
        }
    }

    /// <summary>
    /// 下发商品列表
    /// </summary>
    /// <param name="cmd"></param>
    private void OnOpenMall(CmdInfo cmd)
    {
        MSGS2C_MALL_OPEN msgMx = MySerializer.Deserialize<MSGS2C_MALL_OPEN>(cmd.body);
        UIMall.MallMsg = msgMx;
        UIMall.bUpdateData = true;
    }

    /// <summary>
    /// 返回下发购买结果
    /// </summary>
    /// <param name="cmd"></param>
    private void OnMallBuyResult(CmdInfo cmd)
    {
        MSGS2C_MALL_BUY msgMx = MySerializer.Deserialize<MSGS2C_MALL_BUY>(cmd.body);
        if (msgMx.nRet == 1)
        {
            UnitySingleton<SoundManager>.Instance.PlaySoundForce(2012);
            if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIMall) != null)
                UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIMall).GetComponent<UIMall>().UpdateGoodsList(msgMx.dwCheckCode, msgMx.dwAmountLimit, false);
        }
    }

    //成功解除技能CD
    private void OnClearSkillCD(CmdInfo cmd)
    {
        MSGS2C_CLEARSKILLCOOLDOWN clearcd = MySerializer.Deserialize<MSGS2C_CLEARSKILLCOOLDOWN>(cmd.body);
        UnitySingleton<DataManager>.Instance.ClearAllSKillCD();
        UnitySingleton<UIManager>.Instance.ClearSkillCD(clearcd.nSkillID);
    }

    private void OnEarupPacket(CmdInfo cmd)
    {
        UnitySingleton<SoundManager>.Instance.PlaySoundForce(2005);
        MSGS2C_CLEARUPPACKET msgPackage = MySerializer.Deserialize<MSGS2C_CLEARUPPACKET>(cmd.body);
        if (msgPackage.type == (byte)PLAYER_EXTEND_ID.PE_PACKAGE || msgPackage.type == (byte)PLAYER_EXTEND_ID.PE_PET_PACKAGE )
        {
            BinarySerializer bs = new BinarySerializer(msgPackage.data, 0);
            int nCount = bs.ReadInt();
            for (int i = 0; i < nCount; i++)
            {
                UInt32 goodsid = bs.ReadUInt();
                byte pos = bs.ReadByte();
                UnitySingleton<PlayerManager>.Instance.MainPlayer.ChangeGoodsPos(goodsid, pos, (PLAYER_EXTEND_ID)msgPackage.type);
            }
            UnitySingleton<PlayerManager>.Instance.MainPlayer.SortPackage((PLAYER_EXTEND_ID)msgPackage.type);
            UI_Package.bRefreshCurShow = true;
        }
        else if (msgPackage.type == (byte)PLAYER_EXTEND_ID.PE_STORE)
        {
            BinarySerializer bs = new BinarySerializer(msgPackage.data, 0);
            int nCount = bs.ReadInt();
            for (int i = 0; i < nCount; i++)
            {
                UInt32 goodsid = bs.ReadUInt();
                byte pos = bs.ReadByte();
                UnitySingleton<DataManager>.Instance.ChangeGoodsPos(goodsid, pos);
            }
            UnitySingleton<DataManager>.Instance.SortStorage();
            UIDepot.bUpdate = true;
        }
        //声望
        else if (msgPackage.type == (byte)PLAYER_EXTEND_ID.PE_CULTURE)
        {
        }
    }

    //其他人装备显示
    private void OnChangeEquipment(CmdInfo cmd)
    {
        MSGS2C_CHANGEPLAYEREQ cpeq = MySerializer.Deserialize<MSGS2C_CHANGEPLAYEREQ>(cmd.body);
        if (cpeq.nPlayerID == (int)UnitySingleton<PlayerManager>.Instance.MainPlayerID)
        {
            //只显示他人
            return;
        }
        Player _player = UnitySingleton<PlayerManager>.Instance.GetPlayer((uint)cpeq.nPlayerID);
        if (_player != null)
        {
            if (cpeq.ucMount == 1)
            {
                _player.ChangeEuqipQuick(cpeq.nPos, cpeq.nGoodIndex, cpeq.nGoodLevel,cpeq.data);
            }
            else
            {
                _player.ChangeEuqipQuick(cpeq.nPos, 0,0, null);
            }
        }
        _player = null;
    }

    //倒计时
    private void OnCutDown(CmdInfo cmd)
    {
        UnitySingleton<UIManager>.Instance.SetRoomStage(MySerializer.Deserialize<MSGS2C_SHOWREGIONRECOUNTDIALOG>(cmd.body));
    }

    private void OnScriptDataUpdate(CmdInfo cmd)
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return;
        }
        MSGS2C_UPDATESCRIPTVAR udv = MySerializer.Deserialize<MSGS2C_UPDATESCRIPTVAR>(cmd.body);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.ChangeDataValue(udv.szVarName, udv.szValue);
    }

    //收到属性变化信息
    private void OnPropertiesChanged(CmdInfo cmd)
    {
        MSGS2C_PROPERTIESCHANGED msgpc = MySerializer.Deserialize<MSGS2C_PROPERTIESCHANGED>(cmd.body);
        AddtionConfig ac = new AddtionConfig();
        ac = UnitySingleton<DataManager>.Instance.addtc;
        bool isHurt = false;
        switch (msgpc.nTargType)
        {
            //人物类
            case (int)ObjectType.NTYPE_HUMAN:
            case (int)ObjectType.NTYPE_PLAYER:
                Player _target = UnitySingleton<PlayerManager>.Instance.GetPlayer(msgpc.nTargetID);
                if (_target == null)
                {
                    return;
                }
                if (msgpc.data != null)
                {
                    for (int i = 0; i < msgpc.data.Length; i++)
                    {
                        UInt64 tmpCurNum = 0;
                        UInt64 tmpCurNum2 = 0;
                        int tmpTipNum = 0;
                        int tmpTipNum2 = 0;
                        bool floatdata = UnitySingleton<DataManager>.Instance.BasePropertyIsFloatData(msgpc.data[i].type);

                        if (_target.isMain)
                        {
                            for (int j = 0; j < ac.baseInfo.Count; j++)
                            {
                                if (ac.baseInfo[j].isShow == 1 && msgpc.isShow == 1)
                                {
                                    int tmpRoleID = UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation;
                                    if (msgpc.data[i].type == ac.baseInfo[j].ServerAddID && msgpc.data[i].type != (int)FightShapePropType.FSPT_OHP)
                                    {
                                        if (floatdata)
                                        {
                                            float tempvalue = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightPropertyF(ac.baseInfo[j].ServerAddID);  //人物当前战斗属性
                                            if (msgpc.data[i]._value > tempvalue)
                                            {
                                                float tmpfvalue = msgpc.data[i]._value - tempvalue;
                                                decimal ndata = Math.Round((decimal)tmpfvalue, 2);
                                                UnitySingleton<UIManager>.Instance.ShowProTip(string.Format(UnitySingleton<DataManager>.Instance.GetString(ac.baseInfo[j].lanID), ndata));
                                            }
                                        }
                                        if (!floatdata)
                                        {
                                            tmpCurNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightProperty(ac.baseInfo[j].ServerAddID);  //人物当前战斗属性
                                            if ((UInt64)msgpc.data[i]._value > tmpCurNum)
                                            {
                                                tmpTipNum = (int)msgpc.data[i]._value - (int)tmpCurNum;
                                                UnitySingleton<UIManager>.Instance.ShowProTip(string.Format(UnitySingleton<DataManager>.Instance.GetString(ac.baseInfo[j].lanID), tmpTipNum));
                                            }
                                        }

                                    }
                                    if (tmpRoleID == (int)TODAYOCC.TY_MAGESOLDIER && msgpc.data[i].type == ac.baseInfo[j].ServerAddID2 && ac.baseInfo[j].AddId != 1)
                                    {
                                        tmpCurNum2 = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightProperty(ac.baseInfo[j].ServerAddID2);  //人物当前战斗属性
                                        if ((UInt64)msgpc.data[i]._value > tmpCurNum2)
                                        {
                                            tmpTipNum2 = (int)msgpc.data[i]._value - (int)tmpCurNum2;
                                            UnitySingleton<UIManager>.Instance.ShowProTip(string.Format(UnitySingleton<DataManager>.Instance.GetString(ac.baseInfo[j].lanID), tmpTipNum2));
                                        }

                                    }
                                    if (tmpRoleID != (int)TODAYOCC.TY_MAGESOLDIER && msgpc.data[i].type == ac.baseInfo[j].ServerAddID2 && ac.baseInfo[j].AddId != 1)
                                    {
                                        tmpCurNum2 = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerFightProperty(ac.baseInfo[j].ServerAddID2);  //人物当前战斗属性
                                        if ((UInt64)msgpc.data[i]._value > tmpCurNum2)
                                        {
                                            tmpTipNum2 = (int)msgpc.data[i]._value - (int)tmpCurNum2;
                                            UnitySingleton<UIManager>.Instance.ShowProTip(string.Format(UnitySingleton<DataManager>.Instance.GetString(ac.baseInfo[j].lanID), tmpTipNum2));
                                        }
                                    }
                                }
                            }
                        }
                        switch ((FightShapePropType)msgpc.data[i].type)
                        {
                            case FightShapePropType.FSPT_CURHP:
                                _target.Hp = (UInt64)msgpc.data[i]._value;
                                isHurt = true;
                                _target.SetPlayerFightProperty(msgpc.data[i].type, (UInt64)msgpc.data[i]._value);
                                break;
                            case FightShapePropType.FSPT_CURMP:
                                _target.wMp = (uint)msgpc.data[i]._value;
                                _target.SetPlayerFightProperty(msgpc.data[i].type, (UInt32)msgpc.data[i]._value);
                                break;
                            case FightShapePropType.FSPT_MAXHP:
                                _target.MaxHP = (UInt64)msgpc.data[i]._value;
                                isHurt = true;
                                _target.SetPlayerFightProperty(msgpc.data[i].type, (UInt64)msgpc.data[i]._value);
                                break;
                            case FightShapePropType.FSPT_MAXMP:
                                _target.MaxMP = (UInt32)msgpc.data[i]._value;
                                _target.SetPlayerFightProperty(msgpc.data[i].type, (UInt32)msgpc.data[i]._value);
                                break;
                            case FightShapePropType.FSPT_SPEED:
                                _target.Speed = (UInt32)msgpc.data[i]._value;
                                _target.SetPlayerFightPropertyF(msgpc.data[i].type, msgpc.data[i]._value);
                                break;
                            default:
                                if (floatdata)
                                {
                                    _target.SetPlayerFightPropertyF(msgpc.data[i].type, msgpc.data[i]._value);
                                }else
                                {
                                    _target.SetPlayerFightProperty(msgpc.data[i].type, (UInt32)msgpc.data[i]._value);
                                }
                                _target.OnFightPropertyChange(msgpc.data[i].type, msgpc.data[i]._value);
                                break;
                        }
                    }
                }
                
                if (_target.OldAttackValue == 0)
                {
                    _target.OldAttackValue = _target.PowerValue;
                }
                else if (_target.isMain)
                {
                    _target.OldAttackValue = _target.CurAttackValue;
                    _target.CurAttackValue = _target.PowerValue;
                    UnitySingleton<UIManager>.Instance.UpdateHp();
                    UnitySingleton<UIManager>.Instance.UpdateMp();
                    if (isHurt)
                    {
                        _target.UpdateHpUI();
                    }
                    if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRoleProperty))
                    {
                        UIRoleProperty.refreshAllData = true;
                    }
                   if (msgpc.isShow > 0)
                   {
                        UnitySingleton<UIManager>.Instance.UpdatePower(_target.CurAttackValue - _target.OldAttackValue,(msgpc.isShow>0), _target.OldAttackValue);
                   } 
                }
                break;
        }

    }

    private void OnSkillChange(CmdInfo cmd)
    {
        MSGS2C_SKILLCHANGE ssw = MySerializer.Deserialize<MSGS2C_SKILLCHANGE>(cmd.body);
        Role _role = MySingleton<ObjectManager>.Instance.GetRole((uint)ssw.nTragType, (uint)ssw.nTragetID);
        if (_role == null)
        {
            return;
        }
        _role.ChangeEP(ssw.unEp);
        _role.ChangeHp(ssw.unHp);
        _role.ChangeMp(ssw.unMp);
        _role.UpdateState(ssw.data);
    }

    private void OnMsgChangeState(CmdInfo cmd)
    {
        MSGS2C_CHANGESTATE css = MySerializer.Deserialize<MSGS2C_CHANGESTATE>(cmd.body);
        Role _role = MySingleton<ObjectManager>.Instance.GetRole((uint)css.nTargetType, (uint)css.nTargetID);
        if (null != _role)
        {
            _role.ChangeState(css.nState);
        }
    }

    /// <summary>
    /// 技能/快捷键设置
    /// </summary>
    /// <param name="cmd"></param>
    public void OnSetHotKey(CmdInfo cmd)
    {
        MSGS2C_SETHOTKEY shotkey = MySerializer.Deserialize<MSGS2C_SETHOTKEY>(cmd.body);
        if (shotkey.cResult == 1)
        {
            Player _target = UnitySingleton<PlayerManager>.Instance.GetPlayer(shotkey.pid);
            if (_target == null)
            {
                return;
            }
            int temphotkey = (int)_target.HotKey[shotkey.ucIndex];
            _target.SetHotKey(shotkey.ucIndex, shotkey.unKeyVal);
            if (_target.isMain)
            {
                if (shotkey.ucIndex < 7)//技能索引少于7为快捷技能使用
                {
                    UnitySingleton<UIManager>.Instance.SetSkillItem(shotkey.ucIndex, temphotkey);
                    if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UISkill))
                    {
                        UISKillInfo.RefreshHotKey = true;
                    }
                    return;
                }
                if (shotkey.ucIndex == 7)
                {
                    UISysSetting.refreshUI = true;
                    UIRoleEquip.refreshFashion = true;
                    _target.SetUpdateModel();
                    _target.SetModelShowUpdate(EQUIP_POS.EPOS_WEAPON);
                }
                if (shotkey.ucIndex == 8)
                {
                    if(shotkey.unKeyVal== 0)//清除
                    {
                        shotkey.unKeyVal = 1;
                        _target.SetHotKey(shotkey.ucIndex, 1);
                    }
                    UnitySingleton<DataManager>.Instance.newFunctionID = (int)shotkey.unKeyVal;
                }
            }
            if(shotkey.ucIndex == 20)
            {
                UISysSetting.refreshUI = true;
                _target.UpDateHeadInfo();
            }
        }
    }

    /// <summary>
    /// 快捷键清理
    /// </summary>
    /// <param name="cmd"></param>
    public void OnClearKey(CmdInfo cmd)
    {
        MSGS2C_CLEARHOTKEY chotkey = MySerializer.Deserialize<MSGS2C_CLEARHOTKEY>(cmd.body);
        if (chotkey.cResult == 1)
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.SetHotKey(chotkey.ucIndex, 0);
            if (chotkey.ucIndex <= (uint)HotKeySetType.HK_TYPE_SKILL_NORMALATK || (chotkey.ucIndex >= (uint)HotKeySetType.HK_TYPE_SKILL_ONE && chotkey.ucIndex <= (uint)HotKeySetType.HK_TYPE_SKILL_TEN))
            {
                UnitySingleton<UIManager>.Instance.SetSkillItem(chotkey.ucIndex, -1);
            }
        }
    }

    /// <summary>
    /// 角色升级
    /// </summary>
    public void OnMsgPlayerLvUp(CmdInfo cmd)
    {
        MSGS2C_PLAYERLEVELUP msg = MySerializer.Deserialize<MSGS2C_PLAYERLEVELUP>(cmd.body);
        if (UnitySingleton<PlayerManager>.Instance.MainPlayerID == msg.nPlayerID)
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.PlayerLvUp(msg);
            UnitySingleton<UIManager>.Instance.ShowMainEffect(464, new Vector3(0f, 270f, 0f), 3f
                );                      
            UnitySingleton<UIManager>.Instance.CheckRedTip(4, 0);
            if(msg.ucChangeLevel >= OtherSetting.ChatLevelLimit || MyVip.VipRealLV >= OtherSetting.ChatVipLimit)
            {
                UIBottom_new.bUpdateVoiceShow = true;
            }
            if(UnitySingleton<DataManager>.Instance.AdventureOpen(msg.ucChangeLevel))
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, string.Format(UnitySingleton<DataManager>.Instance.GetString(150795), UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<DataManager>.Instance.GetAdventureNPCByLv(msg.ucChangeLevel).nameIndex)));
            }
        }
    }

    //角色复活
    public void OnMsgRoleRelive(CmdInfo cmd)
    {
        MSGS2C_RELIVE msg = MySerializer.Deserialize<MSGS2C_RELIVE>(cmd.body);
        if (msg.nTargType == 100 || msg.nTargType == 200)
        {
            Player _player = UnitySingleton<PlayerManager>.Instance.GetPlayer((uint)msg.nTargetID);
            if (_player != null)
            {
                _player.Relive(msg.nHP, (uint)msg.nMP);
            }
            if (msg.nTargetID == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
            {
                UnitySingleton<UIManager>.Instance.HideReborn();
                string killername = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetScriptDataValue("killername");
                if (!String.IsNullOrEmpty(killername))
                {
                    if (UnitySingleton<DataManager>.Instance.IsMyFriend(killername))
                    {
                        UISocialMail.SendChangeSocial(E_NRELATION_TYPE.NRELATION_ENEMY, killername);
                    }

                }
            }
            _player = null;
        }
    }

    /// <summary>
    /// 获得玩家经验包
    /// </summary>
    public void OnMsgAddExp(CmdInfo cmd)
    {
        MSGS2C_ADDPLAYEREXP msg = MySerializer.Deserialize<MSGS2C_ADDPLAYEREXP>(cmd.body);
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.AddExp(msg);
        }
    }
    /// <summary>
    /// 转生扣除经验
    /// </summary>
    public void OnMsgDeductExp(CmdInfo cmd)
    {
        MSGS2C_SETPLAYERLEVEL msg = MySerializer.Deserialize<MSGS2C_SETPLAYERLEVEL>(cmd.body);
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.DeductPlayerExp(msg);
        }
    }

    public void FirstEnterScene()
    {
        if(BaseData.appSDKType == APPSDKType.TTSDK)
        {
#if TTPlatform
            string buyType = "normal";
            TTCustomAction.AddYinliuCheckInfo(TTYinliuEventType.EVENT_LOGIN,  null, null,buyType);
#endif
        }
        StartSendPing();
        VoiceManager.sdk.Login();
        SDKManager.LoginPlayerInfo(ExtraGameType.TYPE_ENTER_GAME);
        RequestSwich(0); // 礼包开关请求
        MSGC2S_PRE_QUESTCUMURECHARGEINFO msg1 = new MSGC2S_PRE_QUESTCUMURECHARGEINFO();
        msg1.nType = 1;
        GetGameNet().Send(MySerializer.Serialize(msg1));

        MSGC2S_PRE_QUESTCUMURECHARGEINFO msg = new MSGC2S_PRE_QUESTCUMURECHARGEINFO();
        msg.nType = 0;
        GetGameNet().Send(MySerializer.Serialize(msg));

        MSGC2S_PRE_QUESTCUMUCOSTINFO msg31 = new MSGC2S_PRE_QUESTCUMUCOSTINFO();
        msg31.nType = 1;
        GetGameNet().Send(MySerializer.Serialize(msg31));

        MSGC2S_PRE_QUESTCUMUCOSTINFO msg3 = new MSGC2S_PRE_QUESTCUMUCOSTINFO();
        msg3.nType = 0;
        GetGameNet().Send(MySerializer.Serialize(msg3));
        //进游戏请求充值信息
        MSGC2S_MC_QUEST_REALMONEYBUY msg2 = new MSGC2S_MC_QUEST_REALMONEYBUY();
        msg2.retype = BaseData.PlatformRechargeType;
        GetGameNet().Send(MySerializer.Serialize(msg2));
        if( UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
        {
            //检测战盟战年兽系统推送开关
            MSGC2S_LEAGUE_WAR_SCREEN leageMsg = new MSGC2S_LEAGUE_WAR_SCREEN();
            leageMsg.nFirstLogin = 1;
            GetGameNet().Send(MySerializer.Serialize(leageMsg));
        }
        SceneManager.NeedCheckTip = true;
    }

    /// <summary>
    /// 进入场景
    /// </summary>
    public void OnEnterScene(CmdInfo cmd)
    {
        MSGS2C_RGNENTER msg = MySerializer.Deserialize<MSGS2C_RGNENTER>(cmd.body);
        if (msg.loginType != 0)
        {
            FirstEnterScene();
        }

        UnitySingleton<NetManager>.Instance.bReConnet = false;
        SceneManager.msgRgnenter = msg;
        SceneManager.SetMapElderID(0);
        SceneManager.preServerSceneType = (ServerSceneType)(int)msg.usage;
        if (SceneManager.preServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVER_ISLAND)
        {
            UnitySingleton<TradeManager>.Instance.ClearTradeInfo(true);
        }
        string _mapname = UnitySingleton<DataManager>.Instance.GetMapNameByID(msg.nMapResID);
        if (String.IsNullOrEmpty(_mapname))
        {
            if (LOG.LogError)
            {
                Debug.LogError("not found map id" + msg.nMapResID );
            }
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.Format(160040, msg.nMapResID),
            MessageDisposType.NULL, null);
            return;
        }
        SceneManager.RegionValue.Clear();
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.HideObj();
        }
        UnitySingleton<SceneManager>.Instance.LoadScene(_mapname,true); 
    }

    //瞬间移动
    public void OnFastMove(CmdInfo cmd)
    {
        MSGS2C_SETPOS msgmove = MySerializer.Deserialize<MSGS2C_SETPOS>(cmd.body);
        Vector3 vec = SceneManager.CurSceneInfo.GetRealVec(msgmove.nPosX, msgmove.nPosZ);
        if (msgmove.nTargType == 100 || msgmove.nTargType == 200)
        {
            Player _player = UnitySingleton<PlayerManager>.Instance.GetPlayer((uint)msgmove.nTargetID);
            if (_player != null)
            {
                _player.SetPosition(vec, true);
            }
        }
        else if (msgmove.nTargType == 300)
        {
            Monster _monster = UnitySingleton<MonsterManager>.Instance.GetMonster((uint)msgmove.nTargetID);
            if (_monster != null)
            {
                _monster.StopMove(vec);
            }
        }
        else if (msgmove.nTargType == 600)
        {
            Pet _pet = UnitySingleton<PetManager>.Instance.GetPetByID((uint)msgmove.nTargetID);
            if (_pet != null)
            {
                _pet.StopMove(vec);
            }
        }
        else if(msgmove.nTargType == 900)
        {
            Building _building = UnitySingleton<BuildingManager>.Instance.GetBuilding((uint)msgmove.nTargetID);
            if (_building != null)
            {
                _building.SetPosition(vec, true);
            }
        }
    }

    //自动移动一步
    public void OnOtherMoveStep(CmdInfo cmd)
    {
        MSGS2C_MOVESTEP msgms = MySerializer.Deserialize<MSGS2C_MOVESTEP>(cmd.body);
        if (msgms.nTargType == 100 || msgms.nTargType == 200)
        {
            Player _player = UnitySingleton<PlayerManager>.Instance.GetPlayer((uint)msgms.nTargetID);
            if (_player != null)
            {
                if (_player.ID != UnitySingleton<PlayerManager>.Instance.MainPlayerID)
                {
                    Vector3 movevec = SceneManager.CurSceneInfo.GetRealVec(msgms.fDestX, msgms.fDestZ);
                    Vector3 startvec = SceneManager.CurSceneInfo.GetRealVec(msgms.fStartX, msgms.fStartZ);
                    _player.AutotoMoveByMsg(startvec, movevec);
                }
            }
        }
        else if (msgms.nTargType == 300)
        {
            Monster _monster = UnitySingleton<MonsterManager>.Instance.GetMonster((uint)msgms.nTargetID);
            if (_monster != null)
            {
                Vector3 movevec = SceneManager.CurSceneInfo.GetRealVec(msgms.fDestX, msgms.fDestZ);
                Vector3 startvec = SceneManager.CurSceneInfo.GetRealVec(msgms.fStartX, msgms.fStartZ);
                _monster.AutotoMoveByMsg(startvec, movevec);
            }
        }
        else if (msgms.nTargType == 600)
        {
            Pet _pet = UnitySingleton<PetManager>.Instance.GetPetByID((uint)msgms.nTargetID);
            if (_pet != null)
            {
                Vector3 movevec = SceneManager.CurSceneInfo.GetRealVec(msgms.fDestX, msgms.fDestZ);
                Vector3 startvec = SceneManager.CurSceneInfo.GetRealVec(msgms.fStartX, msgms.fStartZ);
                _pet.AutotoMoveByMsg(startvec, movevec);
            }
        }
        else if (msgms.nTargType == 1000)
        {
            Summon _summon = UnitySingleton<SummonManager>.Instance.GetSummon((uint)msgms.nTargetID);
            if (_summon != null)
            {
                Vector3 movevec = SceneManager.CurSceneInfo.GetRealVec(msgms.fDestX, msgms.fDestZ);
                Vector3 startvec = SceneManager.CurSceneInfo.GetRealVec(msgms.fStartX, msgms.fStartZ);
                _summon.AutotoMoveByMsg(startvec, movevec);
            }
        }
        else if (msgms.nTargType == 900)
        {
            Building _building = UnitySingleton<BuildingManager>.Instance.GetBuilding((uint)msgms.nTargetID);
            if (_building != null && !_building.IsMainRider)
            {
                Vector3 movevec = SceneManager.CurSceneInfo.GetRealVec(msgms.fDestX, msgms.fDestZ);
                Vector3 startvec = SceneManager.CurSceneInfo.GetRealVec(msgms.fStartX, msgms.fStartZ);
                _building.AutotoMoveByMsg(startvec, movevec);
            }
        }
    }

    //设置速度
    public void OnSetSpeed(CmdInfo cmd)
    {
        MSGS2C_SETSPEED msgspeed = MySerializer.Deserialize<MSGS2C_SETSPEED>(cmd.body);
        if (msgspeed.fSpeed < 0)
        {
            if (LOG.LogError)
            {
                Debug.LogError("Server Set Speed Error " + msgspeed.nTragType + " ID " + msgspeed.nTragetID + " speed " + msgspeed.fSpeed);
            }
            return;
        }
        Role _role = MySingleton<ObjectManager>.Instance.GetRole((uint)msgspeed.nTragType, msgspeed.nTragetID);
        if (_role != null)
        {
            _role.Speed = (float)msgspeed.fSpeed;
        }
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return;
        }
        if (msgspeed.nTragetID == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.SetPlayerFightPropertyF((UInt16)FightShapePropType.FSPT_SPEED, (float)msgspeed.fSpeed);
        }
    }

    //怪物、物件的创建和消失
    public void OnAddShapeAround(CmdInfo cmd)
    {
        MSGS2C_ADDSHAPEINDEXARROUND msg = MySerializer.Deserialize<MSGS2C_ADDSHAPEINDEXARROUND>(cmd.body);
        MySingleton<ObjectManager>.Instance.ClearRoleListByType(msg.type);
        if (msg.data == null)
        {
            return;
        }
        for (int i = 0; i < msg.num; i++)
        {
            if (i >= msg.data.Length)
            {
                break;
            }
            if((msg.data[i].type== 100 || msg.data[i].type== 200) && msg.data[i].id == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
            {
                continue;
            }
            MySingleton<ObjectManager>.Instance.AddInRoleListByType(msg.type, msg.data[i]);
            MySingleton<ObjectManager>.Instance.AddInQuestRoleList(msg.data[i]);
        }
    }
}
