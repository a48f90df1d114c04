using System;
using UnityEngine;

public partial class NetManager : UnitySingleton<NetManager>, IManager
{
    private void OnRoomLifeTime(CmdInfo cmd) 
    {
        MSGS2C_COPYROOM_INFO info = MySerializer.Deserialize<MSGS2C_COPYROOM_INFO>(cmd.body);
        UnitySingleton<DataManager>.Instance.PlayerRoomIndex = info.roomindex;
        UnitySingleton<DataManager>.Instance.PlayerRoomIsFirst = info.isfirst;
        Global.LifeTime = (int)(info.endtime - Global.ServerTimeForSecond);

        UnitySingleton<UIManager>.Instance.ShowCountDown();
    }

    //更新活动副本头顶信息提示
    private void OnUpdataLvTimeMsg(CmdInfo cmd)
    {
        MSGS2C_COPYROOM_MGSM_LVTIME msg = MySerializer.Deserialize<MSGS2C_COPYROOM_MGSM_LVTIME>(cmd.body);
        if (msg == null)
        {
            return;
        }
        UILeft_new.lvTimeMsg = msg;
    }

    //红海兑换
    private void OnReSealExchangeMsg(CmdInfo cmd)
    {
        MSGS2C_SEALEXCHANGE Resp = MySerializer.Deserialize<MSGS2C_SEALEXCHANGE>(cmd.body);
        switch (Resp.msgtype)
        {
            case (int)MSG2C_SEALEXCHANGE_TYPE.MSG2C_SEALEXCHANGE_RESULT:
                OnRedSealExchange(cmd);
                break;
        }
    }

    private void OnRedSealExchange(CmdInfo cmd)
    {
        MSGS2C_SEALEXCHANGE_RESULT responPara = MySerializer.Deserialize<MSGS2C_SEALEXCHANGE_RESULT>(cmd.body);
        if (responPara.nResult == 1 && UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UISealExchange))
        {
            UISealExchange.refresh = true;
        }
    }

    private void OnActiveCountry(CmdInfo cmd)
    {
        MSGS2C_COUNTRY Resp = MySerializer.Deserialize<MSGS2C_COUNTRY>(cmd.body);
        switch (Resp.msgtype)
        {
            case (int)MSGC2S_COUNTRY_TYPE.COUNTRY_GETVAR:
                CountryInfo(cmd);
                break;
        }
    }

    private void CountryInfo(CmdInfo cmd)
    {
        MSGS2C_COUNTRY_GETVAR countryInfo = MySerializer.Deserialize<MSGS2C_COUNTRY_GETVAR>(cmd.body);
        DisposCountryInfo(countryInfo);
        switch (countryInfo.szVarName)
        {
            case "GemToGoldTotalValue":
                UIAlchemy.daytargetvalue = countryInfo.nValue;
                break;
            case "SYKS_dashuijing":
                UIWorldBoss.SYKS_SYSJ = countryInfo.nValue;
                break;
            case "SYKS_jingyingguai":
                UIWorldBoss.SYKS_SYJYG = countryInfo.nValue;
                break;
            case "EMD_diaoxiang":
                UIKFBoss.SYKS_SYSJ = countryInfo.nValue;
                break;
            case "EMD_jingyingguai":
                UIKFBoss.SYKS_SYJYG = countryInfo.nValue;
                break;
            case "SHILIE_baoxiang1":
                UIWorldBoss.SYKS_SLbx1 = countryInfo.nValue;
                break;
            case "SHILIE_jingying1":
                UIWorldBoss.SYKS_SLjy1 = countryInfo.nValue;
                break;
            case "SHILIE_baoxiang2":
                UIWorldBoss.SYKS_SLbx2 = countryInfo.nValue;
                break;
            case "SHILIE_jingying2":
                UIWorldBoss.SYKS_SLjy2 = countryInfo.nValue;
                break;
            case "SHILIE_suijiboss":
                Item_WorldBossInfo.SYKS_RANBoss1 = countryInfo.nValue;
                break;
            case "SHILIE_suijiboss2":
                Item_WorldBossInfo.SYKS_RANBoss2 = countryInfo.nValue;
                break;
            case "SHILIE_boss1":
                Item_WorldBossInfo.countryInfoList1[0] = countryInfo;
                break;
            case "SHILIE_boss2":
                Item_WorldBossInfo.countryInfoList1[1] = countryInfo;
                break;
            case "SHILIE_boss3":
                Item_WorldBossInfo.countryInfoList1[2] = countryInfo;
                break;
            case "SHILIE_boss4":
                Item_WorldBossInfo.countryInfoList1[3] = countryInfo;
                break;
            case "SHILIE_boss5":
                Item_WorldBossInfo.countryInfoList2[0] = countryInfo;
                break;
            case "SHILIE_boss6":
                Item_WorldBossInfo.countryInfoList2[1] = countryInfo;
                break;
            case "SHILIE_boss7":
                Item_WorldBossInfo.countryInfoList2[2] = countryInfo;
                break;
            case "SHILIE_boss8":
                Item_WorldBossInfo.countryInfoList2[3] = countryInfo;
                break;
        }
    }

    private void DisposCountryInfo(MSGS2C_COUNTRY_GETVAR countryInfo)
    {
        int result = countryInfo.nValue;
        if (countryInfo.clientparam > 0)
        {
            switch ((UI_ID_NAME)countryInfo.clientparam)//UI EventType
            {
                case UI_ID_NAME.UIDianJinShou:
                    UIAlchemy.daytargetvalue = result;
                    break;
                case UI_ID_NAME.UIAcitveYuGao:
                    if (result == 1)
                    {
                        UIActiveYuGao.isDeathStr = countryInfo.szVarName;
                    }
                    break;
            }
            return;
        }
    }
    //事件Log
    private void OnEventLog(CmdInfo cmd)
    {
        MSGS2C_EVENTLOG Resp = MySerializer.Deserialize<MSGS2C_EVENTLOG>(cmd.body);
        switch (Resp.msgtype)
        {
            case (int)MSG2C_EVENTLOG_TYPE.MSG2C_EVENTLOG_LIST:
                OnEventLogList(cmd);
                break;
            case (int)MSG2C_EVENTLOG_TYPE.MSG2C_EVENTLOG_ADD:
                OnAddEventLog(cmd);
                break;
        }
    }

    private void OnEventLogList(CmdInfo cmd)
    {
        MSGS2C_EVENTLOG_LIST msg = MySerializer.Deserialize<MSGS2C_EVENTLOG_LIST>(cmd.body);
        UnitySingleton<DataManager>.Instance.EventLogList.Clear();
        for (int i = 0; i < msg.data.Length; i++)
        {
            UnitySingleton<DataManager>.Instance.EventLogList.Add(msg.data[i]);
        }
        UnitySingleton<DataManager>.Instance.EventLogList.Sort(ComperEventTime);
    }

    private int ComperEventTime(stEventLog a, stEventLog b)
    {
        return (a.nEventTime <= b.nEventTime) ? 1 : -1;
    }

    private void OnAddEventLog(CmdInfo cmd)
    {
        MSGS2C_EVENTLOG_ADD msg = MySerializer.Deserialize<MSGS2C_EVENTLOG_ADD>(cmd.body);
        UnitySingleton<DataManager>.Instance.EventLogList.Insert(0, msg.data);
    }

    //屏幕特效
    private void OnPostEffect(CmdInfo cmd)
    {
        MSGS2C_WINDOWSEFFECT Resq = MySerializer.Deserialize<MSGS2C_WINDOWSEFFECT>(cmd.body);

#if DEBUG_MODE
        debug.log("OnPostEffect " + Resq.nType + " nTime=" + Resq.nTime + " nP1=" + Resq.nPara1 + " nP2=" + Resq.nPara2);
#endif

        switch (Resq.nType)
        {
            case (int)WINDOWSEFFECT_TYPE.WINDOWSEFFECT_RED:
            case (int)WINDOWSEFFECT_TYPE.WINDOWSEFFECT_WHITE:
            case (int)WINDOWSEFFECT_TYPE.WINDOWSEFFECT_BALCK:
                //白屏特效
                //红屏特效
                UnitySingleton<UIManager>.Instance.ShowEffect(Resq.nTime / 1000, Resq.nType, Resq.nPara1, Resq.nPara2);
                break;

            case (int)WINDOWSEFFECT_TYPE.WINDOWSEFFECT_SLOW:
                //放慢时间
                App.SetTimeScale(Resq.nTime / 1000f, Resq.nPara1 / 1000f, Resq.nPara2 / 1000f);
                break;
        }
    }

    private void OnPlayAEffect(CmdInfo cmd)
    {
    }

    //VIP
    //VIP相关
    private void OnVIPMessage(CmdInfo cmd)
    {
        MSGS2C_VIPMATCH msgMainType = MySerializer.Deserialize<MSGS2C_VIPMATCH>(cmd.body);
        switch (msgMainType.msgtype)
        {
            case (int)MSG2C_VIPMATCH_TYPE.MSG2C_VIP_EXP:
                OnVipExpUpdate(cmd);
                break;
            case (int)MSG2C_VIPMATCH_TYPE.MSG2C_VIP_DUETIME:
                OnVipTimeUpdate(cmd);
                break;
        }
    }
	
	private void OnVipExpUpdate(CmdInfo cmd)
    {
        MSGS2C_UPDATEVIPVALUE respVipExp = MySerializer.Deserialize<MSGS2C_UPDATEVIPVALUE>(cmd.body);
        if (UnitySingleton<PlayerManager>.Instance.GetPlayer(respVipExp.nPlayerID) != null)
        {
            if (respVipExp.nPlayerID == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
            {
                int oleVip = MyVip.VipRealLV;
                UnitySingleton<PlayerManager>.Instance.MainPlayer.m_Vip = respVipExp.nValue;
                MyVip.SetData(respVipExp.nValue);
                if (oleVip < MyVip.VipRealLV && MyVip.VipRealLV > 0)
                {
                    SDKManager.EventVipInfo(MyVip.VipRealLV);
                }
                UnitySingleton<UIManager>.Instance.SetVipLevel();
                UnitySingleton<UIManager>.Instance.UpDateVipExp();
                if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRechargeSystem))
                {
                    UIVipSystem.bRefreshUI = true;
                }
            }
            else
            {
                UnitySingleton<PlayerManager>.Instance.GetPlayer(respVipExp.nPlayerID).m_Vip = respVipExp.nValue;
            }
        }
    }

    private void OnVipTimeUpdate(CmdInfo cmd)
    {
        MSGS2C_VIP_UPDATEDUETIME respVipTime = MySerializer.Deserialize<MSGS2C_VIP_UPDATEDUETIME>(cmd.body);
        if (UnitySingleton<PlayerManager>.Instance.GetPlayer(respVipTime.nPlayerID) != null)
        {
            if (respVipTime.nPlayerID == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
            {
                UnitySingleton<PlayerManager>.Instance.MainPlayer.m_VipTime = respVipTime.nDueTime;
                UnitySingleton<UIManager>.Instance.UpDateVipExp();
                if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRechargeSystem))
                {
                    UIVipSystem.bRefreshUI = true;
                }
            }
            else
            {
                UnitySingleton<PlayerManager>.Instance.GetPlayer(respVipTime.nPlayerID).m_VipTime = respVipTime.nDueTime;
            }
        }
    }
    
    private void OnEquFoundComposeResutl(CmdInfo cmd)
    {
        MSGS2C_MISC_EQUIP_FOUNDRY msgInfo = MySerializer.Deserialize<MSGS2C_MISC_EQUIP_FOUNDRY>(cmd.body);
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIEquFoundry))
        {
            UIEquFoundry.equMakeResult = msgInfo.nResult;
        }
    }

    //活跃度
    private void OnVitalityReach(CmdInfo cmd)
    {
        MSGS2C_MISC_VITALITY_REACH Resq = MySerializer.Deserialize<MSGS2C_MISC_VITALITY_REACH>(cmd.body);
        UnitySingleton<DataManager>.Instance.UpdateVitality(Resq.nVitalityID, Resq.isRealReach, Resq.doNum);
        string content = UnitySingleton<DataManager>.Instance.GetDayVitalityName(Resq.nVitalityID);
        if (Resq.isRealReach == 1)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, string.Format(UnitySingleton<DataManager>.Instance.GetString(100299), content));
        }
        UnitySingleton<DataManager>.Instance.CurGameVitality = Resq.nCurPoint;

        UIGameActive.CheckHaveDayVitalityReward();
        if (UnitySingleton<UIManager>.Instance.UIisOpen(UI_ID_NAME.UIGameActive))
        {
            UIDayTargetActive.bRefresh = true;
        }
    }

    private void OnVitalityStageReach(CmdInfo cmd)
    {
        MSGS2C_MISC_VITALITY_STAGE_REACH Resq = MySerializer.Deserialize<MSGS2C_MISC_VITALITY_STAGE_REACH>(cmd.body);
        UnitySingleton<DataManager>.Instance.CurVitalityStage[Resq.nStageID] = 0;
        UIGameActive.CheckHaveDayVitalityReward();
        if (UnitySingleton<UIManager>.Instance.UIisOpen(UI_ID_NAME.UIGameActive))
        {
            UIDayTargetActive.bRefresh = true;
        }
    }

    private void OnvialityGet(CmdInfo cmd)
    {
        MSGS2C_MISC_VITALITY_REWARD Resq = MySerializer.Deserialize<MSGS2C_MISC_VITALITY_REWARD>(cmd.body);
        if (Resq.nType == 0)
        {
            UnitySingleton<DataManager>.Instance.UpdateVitality(Resq.nVitalityID, 2, -1);
        }
        else if (Resq.nType == 1)
        {
            //GET
            UnitySingleton<DataManager>.Instance.CurVitalityStage[Resq.nVitalityID] = 1;
            SendVialityShangBao(Resq.nVitalityID);
            UIGameActive.SetOfflineGet(Resq.nVitalityID);
        }

        UIGameActive.CheckHaveDayVitalityReward();
        if (UnitySingleton<UIManager>.Instance.UIisOpen(UI_ID_NAME.UIGameActive))
        {
            UIDayTargetActive.bRefresh = true;
        }
    }

    private void SendVialityShangBao(int id)
    {
        string type = string.Empty;
        switch (id)
        {
            case (int)MSG2C_VITALITYSTAGE_TYPE.DAILY30: type = "daily30"; break;
            case (int)MSG2C_VITALITYSTAGE_TYPE.DAILY60: type = "daily60"; break;
            case (int)MSG2C_VITALITYSTAGE_TYPE.DAYLIY90: type = "daily90"; break;
            case (int)MSG2C_VITALITYSTAGE_TYPE.DAILY115: type = "daily115"; break;
            case (int)MSG2C_VITALITYSTAGE_TYPE.DAILY150: type = "daily150"; break;
        }
        SDKManager.EventVitalityDataInfo(type);

    }

    private void OnvialityUpdate(CmdInfo cmd)
    {
        MSGS2C_MISC_VITALITY_REFRESH Resq = MySerializer.Deserialize<MSGS2C_MISC_VITALITY_REFRESH>(cmd.body);
        UnitySingleton<DataManager>.Instance.UpdateVitalityDo(Resq.nVitalityID, Resq.nCurVal);
        UIGameActive.CheckHaveDayVitalityReward();
        if (UnitySingleton<UIManager>.Instance.UIisOpen(UI_ID_NAME.UIGameActive))
        {
            UIDayTargetActive.bRefresh = true;
        }
    }

    private void ClearVitaLity()
    {
        UnitySingleton<DataManager>.Instance.ResetVitality();
        UIGameActive.CheckHaveDayVitalityReward();
        if (UnitySingleton<UIManager>.Instance.UIisOpen(UI_ID_NAME.UIGameActive))
        {
            UIDayTargetActive.bRefresh = true;
        }
    }

    private void OnMiSCMsg(CmdInfo cmd)
    {
        MSGS2C_MISC RespMsg = MySerializer.Deserialize<MSGS2C_MISC>(cmd.body);
        switch (RespMsg.msgtype)
        {
            case (int)MSG2C_MISC_TYPE.MSG2C_MISC_RECHARGE_GOODS:
                OnSpecialGoodsRecharge(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.MSG2C_MISC_VITALITY_REACH:
                OnVitalityReach(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.MSG2C_MISC_VITALITY_STAGE_REACH:
                OnVitalityStageReach(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.MSG2C_MISC_VITALITY_REWARD:
                OnvialityGet(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.MSG2C_MISC_VITALITY_REFRESH:
                OnvialityUpdate(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.MSG2C_MISC_VITALITY_RESET:
                ClearVitaLity();
                break;
            case (int)MSG2C_MISC_TYPE.MSG2C_MISC_EXPROOM_REWARD:
                GodsCemteryReward(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.MSG2C_MISC_EXPROOM_BUFF:
                GodsCemteryBuff(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.MSG2C_MISC_BUYDEVILROOMBUFF_RESULT:
                OnDemonBuyBuff(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.MSG2C_MISC_GM:
                break;
            case (int)MSG2C_MISC_TYPE.MSG2C_MISC_REFRESH_PROTECT:
                OnRefreshProtectGood(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.MSG2C_MISC_WORLDWAR_REPORT:
                OnWorldWarReport(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.MSG2C_MISC_PROTECT_CHANGE:
                OnProtectStateChange(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.MSG2C_MISC_FASHION_CHANGE:
                OnFashionChange(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.MSG2C_MISC_PAY_LOCK:
                OnPayLock(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.MSG2C_MISC_LOTTERY:
                OnLottery(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.MSG2C_MISC_LOTTERY_RD:
                OnLotteryRecord(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_LOTTERY_TIME:
                OnLotteryTime(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_GoodTip_BR:
                OnGoodTip_BR(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_GoodEntry:
                OnGodsCemteryEnter(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_MonthChargeRefresh:
                OnMonthyCharge(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_GoodSale:
                OnGoodsOnSale(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_RechargeReward:
                OnRechargeReward(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_GetRechargeReward:
                RechargeReward(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_BTSSKILLBUTTONREFRESH:
                OnTalentSkillProC(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_BTSSKILLBUTTON:
                OnAllTalentSkillProClean();
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_GETSERVERSUBZONE://获取服分区ID信息
                ReturnZoneID(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_SHARECONTENT://聊天链接披露
                MSGS2C_MISCCHATCLICK pro = MySerializer.Deserialize<MSGS2C_MISCCHATCLICK>(cmd.body);
                if (pro != null)
                {
                    UIChat.AddChatLink((ChatDataType)pro.nLinkType, pro.data);
                }
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_EXPROOMRAIDS0://掠夺次数信息
                OnGodsCemteryRaids(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_EXPROOMRAIDS_UPDATE://扣除次数信息
                OnGodsCemteryRaidsUpdate(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.MSG2C_MISC_1ST_IN_CLIENT://拉取活动数据
                OnNewYear(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.MSG2C_MISC_CLOSE_1ST_IN_CLIENT://关闭活动数据
                OnCloseNewYear(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_RECAST_RESULT://物品重铸
                GoodRecastMsg(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_APPLAUSE:
                OnMianZhan(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_CARRIAGRREFRESH:
                OnCarriage(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_CARRIAGREREFRESH_RESULT:
                OnCarriageRefresh(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_CARRIAGERESULT:
                OnCarriageDel(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_CARRIAGEINFO:
                OnFindCarriage(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_ALCHEMY_RESULT:
                UIAlchemy.refeshDay = true;
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_ALCHEMY_RESULT_INGOLD:
                UIAlchemy.HireGoblin = true;
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_ONLINEREWARDRESULT:
                OnReciveOnlineRMsg(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_GETONLINERTIME:
                OnGetOnlineRMsg(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_BLESSLIST:
                OnBlessList(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_BLESSEDLIST:
                OnBlessedList(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_BLESSBACK:
                OnBlessBack(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_BLESSEDBACK:
                OnBlessedBack(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_BLESSCHARGE:
                OnBlessClear();
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_DEMON_COME:
                ShowEmoLaiMsg(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_DEMON_NOTCOME:
                ShowNoCarMsg(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_DEMON_USE:
                ShowEmoMn(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_DEVILROOM_BOSS_HP:
                UpdateEMOHP(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMisc_RoundServerRank:
                NewFMsg(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_UPDATE_OCCUPIED_INFO:
                OnTradeOccuipedListMsg(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_UPDATE_OCCUPIED_STATE_NOTIFY:
                OnTradeOccupiedChange(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_BUY_INGOLD_SUCC:
                UIGoldIsland.bRefresh = true;
                UIMagicLeft.bRefresh = true;
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_VIP_PRIVILEGECHANGE:
                UIRecharge.bRefreshVIP = true;
                break;
            case (int)MSG2C_MISC_TYPE.SubMISC_Newserver_Acitvity_Information:
                OnNewPlayerGiftInfo(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_NOTIFY_FORBIDDEN:
                OnOfflineExperience(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_RECEIVED_FORBIDDEN:
                OnSuccessReceive(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_TURN_TABLE:
                OnCrystalDialReward(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_NEW_AREA_ACITVITY_INFO:
                NewAreaGiftInfo(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_NEW_AREA_GIFT_RETURN:
                NewAreaGiftReturn(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_NEW_AREA_GIFT_LOCKDAY:
                NewAreaGiftLockday(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_TRADE_CAR_POS:
                OnTradeBiaoChePosMsg(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_TRADE_CAR_STATE:
                ChangeTradeBiaoCheState(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_ADVENTURE_INFO_UPDATE:
                OnUpdateAdventureInfo(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_ADVENTURE_STRING:
                OnAdventureInfo(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_REWARD_ADVENTURE:
                OnAdventureReward(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_ADVENTURE_ID:
                OnAdventureID(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_ADVENTURE:
                OnAdventureFindWay(cmd);//去探索
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_TASKFINISH_RESULT:
                UnitySingleton<UIManager>.Instance.UpdateQuest();
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_RANK_TITLE:
                OnRankTitle(cmd);//榜首称号
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_COPYROOMFIRST:
                OnExpRoomBox(cmd);//经验副本奖励宝箱
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_WELFARE_REWARD:
                OnWelPrayMsg(cmd);//招财祈福
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_GODSOCCUPY_STAGE:
                OnPlayerOccStageUp(cmd);//执法值阶段消息
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_ACTIVITY_COPY_PROGRESS:
                if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIActiveCopy))
                {
                    UIActiveCopy.bRefresh = true;
                }
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_COPYROOM_REWARD:
                OnRoomLeaveYouShangJiao(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_GET_WORLDLV:
                OnGetWorldLvInfo(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_STARTSERVERDAY:
                {
                    MSGS2C_MISC_STARTSERVERDAY msg = MySerializer.Deserialize<MSGS2C_MISC_STARTSERVERDAY>(cmd.body);
                    if (msg != null)
                    {
                        UnitySingleton<DataManager>.Instance.nStartServerDay = msg.nStartServerDay;
                        UnitySingleton<DataManager>.Instance.nCumuRechargeEndDay = (int)msg.nCumuRechargeEndDay;
                        UnitySingleton<UIManager>.Instance.UpdateBeginActiveObj();
                        if (UnitySingleton<DataManager>.Instance.nCumuRechargeEndDay > 0)
                        {
                            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_CFG_QUESTCUMURECHARGEINFO>();
                        }
                    }
                }
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_INNERFUND_INFO:
                OnVipInvestMSg(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_INNERFUND_BUY:
                OnBuyVipInvestSu();
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_INNERFUND_GEMRETRN:
                OnGetVipvesetRe();
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_MONTH_SKU_INFO:
                OnMonthMSg(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_MONTH_BUY:
                OnBuyMonthCardSu();
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_MONTH_REWARD:
                OnGetMonthCardRe();
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_LVFUND_STATUS:
                OnReciveGrandFundInfo(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_REWARDLVFUND:
                OnGrandGemGet(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_INVESTLVFUND:
                OnBuyLevelFund(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_VIPRECHARGE_INTERFACE:
                OnRecharegeSuccessServer(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_CLIENT_REDPOINT:
                OnRedbyMisc(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_FQA_STATE:
                OnSwitchToTradeMisc(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_EQUIP_FOUNDRY:
                OnEquFoundComposeResutl(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_SHENGE:
                OnShenge(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_USE_SAFELOCK:
                OnSafeLockUseMsg(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_UNUSE_SAFELOCK:
                OnSafeLockUnuseMsg(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_AUTO_UPDATE_FORMATION:
                if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIAwakeSystem))
                {
                    UIAwakeSystem.bFourRefresh = true;
                }
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_REFINE_LEVEL_UP:
                UISagecraft.CheckRedTip();
                OnEquipRefineMsg(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_OPEN_TREASUREBOX:
                {
                    MSGS2C_MISC_OPEN_TREASUREBOX responMsg = MySerializer.Deserialize<MSGS2C_MISC_OPEN_TREASUREBOX>(cmd.body);
                    UIChooseGoods.Open(responMsg);
                    break;
                }
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_UPDATE_ALL_SKILLCD_REDUCE:
                OnSkillCCDRdMsg(cmd);
                break;
            case (int)MSG2C_MISC_TYPE.SubMisc_DevillaceyState:  //魔王巢穴
                ScSwRoomManager.InitNpcState(MySerializer.Deserialize<MSGS2C_MISC_DEVILLACEY_NPC_STATE>(cmd.body));
                break;
            case (int)MSG2C_MISC_TYPE.SubMisc_DevillaceyRank:  //魔王巢穴
                ScSwRoomManager.InitDamageRank(MySerializer.Deserialize<MSGS2C_MISC_DEVILLACEY_HURT_RANK>(cmd.body));
                break;
            case (int)MSG2C_MISC_TYPE.SubMsg_DevillaceyTime:   //魔王巢穴时间
                MSGS2C_MISC_DEVILLACEY_TIME_NOTIFY Tpro = MySerializer.Deserialize<MSGS2C_MISC_DEVILLACEY_TIME_NOTIFY>(cmd.body);
                if (Tpro != null)
                {
                    if (Tpro.nType == 1)//左
                    {
                        UILeft_new.ScSwCountDownTime = (int)Tpro.nTime;
                        UILeft_new.bScSwCountDownTime = true;
                    }
                    else  if (Tpro.nType == 2)
                    {
                        UITop.ScSwCountDownTime = (int)Tpro.nTime;
                        UITop.bScSwCountDownTime = true;
                    }       
                }
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_WEBVIEW_NOTIFY:
                MSGS2C_MISC_WEBVIEW_NOTIFY fb_cmd = MySerializer.Deserialize<MSGS2C_MISC_WEBVIEW_NOTIFY>(cmd.body);
                if (fb_cmd == null)
                {
                    return;
                }
                UISysSetting.fbRedMsg = fb_cmd;
                UISysSetting.CheckRedTip();
                break;
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_PLAYER_SW_NUM_INFO:
            {
                OnPlayer5ZhuanNumInfo(cmd);
                break;
            }
            case (int)MSG2C_MISC_TYPE.SubMSG2C_MISC_MAIDIAN:
                MSGS2C_MISC_MAIDIAN maidian = MySerializer.Deserialize<MSGS2C_MISC_MAIDIAN>(cmd.body);
                if (maidian == null || string.IsNullOrEmpty(maidian.szEvent))
                {
                    return;
                }
                SDKManager.EventDataInfo(maidian.szEvent);
                break;
        }
    }
    
    private void OnSkillCCDRdMsg(CmdInfo cmd)
    {
        MSGS2C_MISC_UPDATE_ALL_SKILLCD_REDUCE cCDMsg = MySerializer.Deserialize<MSGS2C_MISC_UPDATE_ALL_SKILLCD_REDUCE>(cmd.body);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.fAllSkillCDProReduce = cCDMsg.fAllSkillCDProReduce;
        UnitySingleton<PlayerManager>.Instance.MainPlayer.nAllSkillCDValReduce = cCDMsg.nAllSkillCDValReduce;
        UnitySingleton<DataManager>.Instance.UpdateAllMainSkillByRoleTalent();
    }

    //传奇武器
    private void OnEquipRefineMsg(CmdInfo cmd)
    {
        MSGS2C_MISC_REFINE_LEVEL_UP msgInfo = MySerializer.Deserialize<MSGS2C_MISC_REFINE_LEVEL_UP>(cmd.body);
        if (msgInfo == null)
        {
            return;
        }
        UISagecraft.IsRefreshUI = true;
        if (msgInfo.nResult > 0)
        {
            UISagecraft.IsShowProsperityEffect = true;
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900178));
        }
    }

    private void OnSpecialGoodsRecharge(CmdInfo cmd)
    {
        MSGS2C_MISC_RECHARGE_GOODS msgInfo = MySerializer.Deserialize<MSGS2C_MISC_RECHARGE_GOODS>(cmd.body);	
		        
        SDKManager.SendTTChargeLog(msgInfo.orderid, (msgInfo.nSumGem / 10).ToString()
            , 0, UnitySingleton<PlayerManager>.Instance.MainPlayerID.ToString(), UnitySingleton<PlayerManager>.Instance.MainPlayer.DisName);
    }

    //自由交易角色消息
    private void OnSwitchToTradeMisc(CmdInfo cmd)
    {
        MSGS2C_MISC_FQA_STATE msgState = MySerializer.Deserialize<MSGS2C_MISC_FQA_STATE>(cmd.body);
        if (msgState == null)
        {
            return;
        }

        UIBottom_new.msgState = msgState.state;
    }

    //红点
    private void OnRedbyMisc(CmdInfo cmd)
    {
        MSGS2C_MISC_CLIENT_REDPOINT msgRed = MySerializer.Deserialize<MSGS2C_MISC_CLIENT_REDPOINT>(cmd.body);
        switch (msgRed.nID)
        {
            case 1:
                UIRecharge.CheckRed();
                UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
                break;
            case 2:
                UIQMBuffSHow.CheckRed();
                UnitySingleton<UIManager>.Instance.SHowActiveBuffRed();
                break;
        }
    }

    //充值通知
    private void OnRecharegeSuccessServer(CmdInfo cmd)
    {
        MSGS2C_MISC_VIPRECHARGE_INTERFACE msgResult = MySerializer.Deserialize<MSGS2C_MISC_VIPRECHARGE_INTERFACE>(cmd.body);
        SDKManager.sdk.OnPaySuccess(msgResult);
        if (msgResult.nSumGem > 0)
        {
            if (msgResult.nExtraCoupon > 0)   // 额外奖励
            {
                var name = string.Format(UnitySingleton<DataManager>.Instance.GetString(502207), msgResult.nSumGem, msgResult.nExtraCoupon);
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, name);
            }
            else // 充值金额和获得金额不符合的时候给予提示
            {
                if (msgResult.nSumGem > msgResult.nRechargeGem)
                {
                    var name = string.Format(UnitySingleton<DataManager>.Instance.GetString(502206), msgResult.nSumGem, msgResult.nSumGem - msgResult.nRechargeGem);
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, name);
                }
                else
                {
                    var name = string.Format(UnitySingleton<DataManager>.Instance.GetString(502208),//"恭喜您充值获得{0}钻石！",
                        msgResult.nSumGem);
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, name);
                }
            }            
            SDKManager.sdk.TryCallFunction("OnRecharege", msgResult.nRechargeGem.ToString());
        }
        UIRecharge.bRefreshUI = true;
    }

    //升级基金
    private void OnReciveGrandFundInfo(CmdInfo cmd)
    {
        MSGS2C_MISC_LVFUND_STATUS Info = MySerializer.Deserialize<MSGS2C_MISC_LVFUND_STATUS>(cmd.body);
        Info.DisposeMe();
        UnitySingleton<DataManager>.Instance.serverGrandInfo = Info;
        UILevelFund.CheckRed();
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRechargeSystem))
        {
            UIRechargeSyetem.bRefreshRed = true;
        }
    }

    private void OnBuyLevelFund(CmdInfo cmd)
    {
        MSGS2C_MISC_INVESTLVFUND msg = MySerializer.Deserialize<MSGS2C_MISC_INVESTLVFUND>(cmd.body);
        UnitySingleton<DataManager>.Instance.GrandFundBuy(msg.nGemCost);
        UILevelFund.CheckRed();
        if(UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRechargeSystem))
        {
            UILevelFund.brefreshUI = true;
            UIRechargeSyetem.bRefreshRed = true;
        }
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }

    private void OnGrandGemGet(CmdInfo cmd)
    {
        MSGS2C_MISC_REWARDLVFUND msg = MySerializer.Deserialize<MSGS2C_MISC_REWARDLVFUND>(cmd.body);
        UnitySingleton<DataManager>.Instance.GrandFundIsGet(msg.nLevel, msg.RewardGem);
        UILevelFund.CheckRed();
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRechargeSystem))
        {
            UILevelFund.brefreshItem = true;
            UIRechargeSyetem.bRefreshRed = true;
        }
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }
    //月卡
    private void OnMonthMSg(CmdInfo cmd)
    {
        MSGS2C_MISC_MCARD_STATUS Info = MySerializer.Deserialize<MSGS2C_MISC_MCARD_STATUS>(cmd.body);
        UIRechargeSyetem.monthCardMsg = Info;
        UIRechargeSyetem.monthCardMsg.Dispose();
    }

    private void OnBuyMonthCardSu()
    {
        if(UIRechargeSyetem.monthCardMsg != null)
        {
            UIRechargeSyetem.monthCardMsg.curday = 1; //设为1避免服务器跨天未刷新自己更新就弹出三日大礼 那个监控的时间是一秒
        }
        UIMonthRecharge.CheckRed();
        UIMonthRecharge.bRefreshUI = true;
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRechargeSystem))
        {
            UIRechargeSyetem.bRefreshRed = true;
        }
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }
}
