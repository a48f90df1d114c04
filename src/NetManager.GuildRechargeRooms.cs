/*
 * Handles server-to-client family, recharge and spending activity, suit and copy-room messages.
 * Each handler deserializes cmd.body with MySerializer into its message type. It then writes the
 * result into singleton managers (TradeManager, DataManager, UIManager), or into static fields and
 * flags on UI classes, instead of calling open windows directly. OnAccumulate, OnSmelt and
 * OnReCopyRoomMsg first read the body as a header message to get msgtype, then pass the same
 * CmdInfo to a handler that deserializes it again as the concrete type. The recharge and cost
 * handlers share static snapshots on UIRecActives and UICumulativeRecharge: full-list messages
 * replace them, while update and reward messages patch them when present, and most handlers end by
 * re-running ShowAllUIRedTip.
 */
using UnityEngine;
using System;

public partial class NetManager : UnitySingleton<NetManager>, IManager
{
    //寻找状态
    private void OnZhaojiMsg(CmdInfo cmd)
	{
		MSGS2C_FAMILY_CLUMP tMsg = MySerializer.Deserialize<MSGS2C_FAMILY_CLUMP>(cmd.body);

        // Job and map are turned into display names first because the format string fetched by
        // text ID 100375 takes them as its two arguments, job first and map second.
        string job = UnitySingleton<TradeManager>.Instance.GetTradeJobName(tMsg.job);
        string map = UnitySingleton<DataManager>.Instance.GetMapNameByID(tMsg.mapid);

        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, string.Format(UnitySingleton<DataManager>.Instance.GetString(100375), job, map), MessageDisposType.TradeZhaoJi);
    }
    //帮会出师
    private void OnTradeSkillUp(CmdInfo cmd)
	{
		MSGS2C_FAMILY_UPDATESKILL tMsg = MySerializer.Deserialize<MSGS2C_FAMILY_UPDATESKILL>(cmd.body);
        // The upgraded skill is stored before any checks run, so CheckTradeSkill and the
        // ActionCanDo.TradeChuShi check below work from the updated skill data.
        UnitySingleton<TradeManager>.Instance.SetTradeSkill(tMsg.upSkill);
        // refreshID and the state flag are set only while the UITrade window exists; when it is
        // closed, only the stored skill and the red tips change.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITrade))
        {
            UIMyTrade.bRefreshTradeState = true;
            UITradeSkill.refreshID = tMsg.upSkill.skillID;
        }
        TradeManager.CheckTradeSkill();
        UnitySingleton<DataManager>.Instance.CheckOneThingCanDo((int)ActionCanDo.TradeChuShi);
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }
    //帮会技能
    private void OnGetTradeSkillInfo(CmdInfo cmd)
	{
		MSGS2C_FAMILY_SKILLLIST tMsg = MySerializer.Deserialize<MSGS2C_FAMILY_SKILLLIST>(cmd.body);
        // A null data array is tolerated: no skills are stored, but CheckTradeSkill, the UITrade
        // flag and the red tips still run.
        if (tMsg.data != null)
        {
            for (int i = 0; i < tMsg.data.Length; i++)

            {
                UnitySingleton<TradeManager>.Instance.SetTradeSkill(tMsg.data[i]);
            }
        }
        TradeManager.CheckTradeSkill();
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITrade))
        {
            UIMyTrade.bRefreshTradeState = true;
        }
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }
    //帮会供奉刷新
    private void OnRefreshTradePay(CmdInfo cmd)
	{
		MSGS2C_FAMILY_PRAYINFO tMsg = MySerializer.Deserialize<MSGS2C_FAMILY_PRAYINFO>(cmd.body);
        // The pray info is stored whatever mType holds; mType 2 then raises bRefresh, mType 1
        // raises bOpen, and any other value only stores the data.
        UnitySingleton<TradeManager>.Instance.SetPrayInfo(tMsg);

        if (tMsg.mType == 2)
        {
            UITradeSacrifice.bRefresh = true;
        }
        else if (tMsg.mType == 1)
        {
            UITradeSacrifice.bOpen = true;
        }
    }
    //申请回复
    private void OnReplyTradeList(CmdInfo cmd)
	{
		MSGS2C_FAMILY_APPLYRESULT tMsg = MySerializer.Deserialize<MSGS2C_FAMILY_APPLYRESULT>(cmd.body);
        // Only the family ID is taken from the reply, and it reaches UITradeList through its
        // static refreshID.
        UITradeList.refreshID = tMsg.familyid;
    }
    //膜拜状态
    private void OnTradeBuildUpdate(CmdInfo cmd)
    {

        MSGS2C_FAMILY_BUILDLEVELCHANGE tMsg = MySerializer.Deserialize<MSGS2C_FAMILY_BUILDLEVELCHANGE>(cmd.body);
    }
    //建设升级信息
    private void OnTradeBuildMsg(CmdInfo cmd)
	{
    }
    //收到帮主移交指定请求
    private void OnWantChangeTradeLeader(CmdInfo cmd)
	{
        MSGS2C_FAMILY_QUESTCHANGESHAIKH tMsg = MySerializer.Deserialize<MSGS2C_FAMILY_QUESTCHANGESHAIKH>(cmd.body);
        UnitySingleton<TradeManager>.Instance.ReciveToLearder(tMsg);
    }
    //帮会成员下线
    private void OnTradeMenberOff(CmdInfo cmd)
    {
        MSGS2C_FAMILY_MEMBEROFFLINE tMsg = MySerializer.Deserialize<MSGS2C_FAMILY_MEMBEROFFLINE>(cmd.body);
        // Online state is changed by role ID in TradeManager, then bRefreshMember is raised for
        // UIMyTrade; the online message below does the same with true.
        UnitySingleton<TradeManager>.Instance.UpdateTradeMemberOnline(tMsg.roleid, false);
        UIMyTrade.bRefreshMember = true;
    }
    //帮会成员上线
    private void OnTradeMemberOn(CmdInfo cmd)
	{
		MSGS2C_FAMILY_MEMBERONLINE tMsg = MySerializer.Deserialize<MSGS2C_FAMILY_MEMBERONLINE>(cmd.body);
        UnitySingleton<TradeManager>.Instance.UpdateTradeMemberOnline(tMsg.roleid, true);
        UIMyTrade.bRefreshMember = true;
    }
    //收到帮会邀请
    private void OnReciveTradeInvite(CmdInfo cmd)
	{
		MSGS2C_FAMILY_INVITE tMsg = MySerializer.Deserialize<MSGS2C_FAMILY_INVITE>(cmd.body);
        // The invite is dropped only when a main player exists and its HotKey entry for
        // GUILD_REFUSE equals 1. With no main player yet, or any other value, it is passed to
        // TradeManager.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
        {
        	if (UnitySingleton<PlayerManager>.Instance.MainPlayer.HotKey[(int)SETTING_TYPE.GUILD_REFUSE] == 1)
        	{
            	return;
        	}
        }
        UnitySingleton<TradeManager>.Instance.OnAddTradeInvite(tMsg);

    }
    //帮会加入
    private void OnJoinTrade(CmdInfo cmd)
	{
		MSGS2C_FAMILY_FAMILY_JOINRESULT tMsg = MySerializer.Deserialize<MSGS2C_FAMILY_FAMILY_JOINRESULT>(cmd.body);
        // Join has no result check: the family ID in the message is stored as the main trade ID
        // whatever it holds, unlike TradeCreate, which gates its UI work on RESULT.SUCCEED.
        UnitySingleton<TradeManager>.Instance.UpdateMainTradeID(tMsg.familyid);
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITrade))
        {
            UITrade.disType = 1;
        }
        // Reports "join_unions" to SDKManager, then shows the faction quick-chat channel;
        // OnTradeDestroy hides it again by passing false.
        SDKManager.EventDataInfo("join_unions");
        UnitySingleton<UIManager>.Instance.SetQuickChatShow((int)SETTING_TYPE.FACTION_CHANNEL, true);
    }
    //帮会解散
    private void OnTradeDestroy(CmdInfo cmd)
	{
		MSGS2C_FAMILY_DESTROY tMsg = MySerializer.Deserialize<MSGS2C_FAMILY_DESTROY>(cmd.body);
        // Trade info is cleared first, so the head-info update and the red-tip pass that follow
        // run against the cleared state.
        UnitySingleton<TradeManager>.Instance.ClearTradeInfo(false);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.UpDateHeadInfo();
		UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITrade))
        {
            // disType is set to 1 here as in join and create, but only while the UITrade window
            // exists.
            UITrade.disType = 1;
        }
        UnitySingleton<UIManager>.Instance.SetQuickChatShow((int)SETTING_TYPE.FACTION_CHANNEL, false);
    }
    //帮会日志信息
    private void OnTradeLogs(CmdInfo cmd)
	{
		// The log list is emptied before the full list is added, so this message replaces every
		// log; OnTradeLogOne passes true with a single entry and keeps what is already there.
		UnitySingleton<TradeManager>.Instance.myTradeLog.Clear();
        MSGS2C_FAMILY_RECORDLOGLIST tMsg = MySerializer.Deserialize<MSGS2C_FAMILY_RECORDLOGLIST>(cmd.body);
        UnitySingleton<TradeManager>.Instance.AddTradeLog(false,tMsg.data);
    }
    //1个新的日志信息
    private void OnTradeLogOne(CmdInfo cmd)
	{
		MSGS2C_FAMILY_ADDRECORDLOG tMsg = MySerializer.Deserialize<MSGS2C_FAMILY_ADDRECORDLOG>(cmd.body);
        UnitySingleton<TradeManager>.Instance.AddTradeLog(true,tMsg.data);
    }
    //帮会公告
    private void OnTradeNotcieMsg(CmdInfo cmd)
	{
		MSGS2C_FAMILY_CHANGENOTICE tMsg = MySerializer.Deserialize<MSGS2C_FAMILY_CHANGENOTICE>(cmd.body);
        // The notice text from GetNotice is written straight into myTradeInfo, and UIMyTrade
        // learns of it through bSetNotice.
        UnitySingleton<TradeManager>.Instance.myTradeInfo.strNotice = tMsg.GetNotice();
        UIMyTrade.bSetNotice = true;
    }
    // 帮会成员添加
    private void OnTradeMembersMsg(CmdInfo cmd)
	{
		MSGS2C_FAMILY_ADDMEMBERLIST tMsg = MySerializer.Deserialize<MSGS2C_FAMILY_ADDMEMBERLIST>(cmd.body);
        // Each entry goes through UpdateMyTradeMember, the same call used for a single member
        // refresh; a null list changes nothing, but bMemberAddOrDel is still raised.
        if (tMsg.mInfos != null)
        {
            for (int i = 0; i < tMsg.mInfos.Length; i++)
            {
                UnitySingleton<TradeManager>.Instance.UpdateMyTradeMember(tMsg.mInfos[i]);
            }
        }
        UIMyTrade.bMemberAddOrDel = true;
    }
    //帮派删除自己发出的
    private void OnDelTradeMmember(CmdInfo cmd)
	{
		MSGS2C_FAMILY_REMOVEMEMBER tMsg = MySerializer.Deserialize<MSGS2C_FAMILY_REMOVEMEMBER>(cmd.body);
        UnitySingleton<TradeManager>.Instance.DelTradeMember(tMsg.roleid);
        UIMyTrade.bMemberAddOrDel = true;
    }
    //帮会审批删除1个人
    private void OnTradeCensorDel(CmdInfo cmd)
	{
		MSGS2C_FAMILY_REMOVEFROM_APPLYLIST tMsg = MySerializer.Deserialize<MSGS2C_FAMILY_REMOVEFROM_APPLYLIST>(cmd.body);
        // Removes one applicant by role ID, then re-runs CheckTradeHaveCenser so the applicant
        // check follows the smaller list. Unlike both add paths, it does not set
        // isReQuestTradeCencerList.
        UnitySingleton<TradeManager>.Instance.DelCensor(tMsg.roleid);
        TradeManager.CheckTradeHaveCenser();
        UIMyTrade.bRefreshCensor = true;
    }
    //单条帮会申请人员信息发送
    private void TradeOneApplyList(CmdInfo cmd)
	{
		MSGS2C_FAMILY_ADDTO_APPLYLIST tMsg = MySerializer.Deserialize<MSGS2C_FAMILY_ADDTO_APPLYLIST>(cmd.body);
        // A single applicant is added through AddCensorData, and isReQuestTradeCencerList is set
        // to true just as in the full-list handler below.
        UnitySingleton<TradeManager>.Instance.AddCensorData(tMsg.cInfos);
        TradeManager.isReQuestTradeCencerList = true;
        TradeManager.CheckTradeHaveCenser();
        UIMyTrade.bRefreshCensor = true;
    }
    //获取申请人员信息列表
    private void TradeApplyList(CmdInfo cmd)
	{
		MSGS2C_FAMILY_APPLYLIST tMsg = MySerializer.Deserialize<MSGS2C_FAMILY_APPLYLIST>(cmd.body);
        // Full replacement: censors is cleared, then the first num entries of censorInfo are
        // copied, so censorInfo must hold at least num entries; num 0 leaves the list empty.
        UnitySingleton<TradeManager>.Instance.censors.Clear();
        TradeManager.isReQuestTradeCencerList = true;
        for (int i = 0; i < tMsg.num; i++)
        {
            UnitySingleton<TradeManager>.Instance.censors.Add(tMsg.censorInfo[i]);
        }
        TradeManager.CheckTradeHaveCenser();
        UIMyTrade.bRefreshCensor = true;
    }
    //帮会创建
    private void TradeCreate(CmdInfo cmd)
	{
		MSGS2C_FAMILY_CREATERESULT tMsg = MySerializer.Deserialize<MSGS2C_FAMILY_CREATERESULT>(cmd.body);
        // The family ID is stored before the result is checked, so a failed create still writes
        // the ID the message carries. Only RESULT.SUCCEED sets disType 1, reports "create_unions"
        // and shows the faction channel.
        UnitySingleton<TradeManager>.Instance.UpdateMainTradeID(tMsg.familyid);
        if (tMsg.result == (int)RESULT.SUCCEED)
        {
            UITrade.disType = 1;
            SDKManager.EventDataInfo("create_unions");
            UnitySingleton<UIManager>.Instance.SetQuickChatShow((int)SETTING_TYPE.FACTION_CHANNEL, true);
        }
    }
    //更新帮会成员信息
    private void OnUpdateOneMember(CmdInfo cmd)
	{
		MSGS2C_FAMILY_REFRESHFAMILYMEMBERINFO tMsg = MySerializer.Deserialize<MSGS2C_FAMILY_REFRESHFAMILYMEMBERINFO>(cmd.body);
        UnitySingleton<TradeManager>.Instance.UpdateMyTradeMember(tMsg.menberInfo);
        UIMyTrade.bRefreshMember = true;
    }
    //获取推荐帮会
    private void OnGetRecommonTrade(CmdInfo cmd)
	{
		MSGS2C_FAMILY_FAMILYLIST tMsg = MySerializer.Deserialize<MSGS2C_FAMILY_FAMILYLIST>(cmd.body);
        // The list is stored first. Type 1 raises beShowCommon and type 2 raises beShowSerch, so
        // the same stored data backs both views; any other type only stores it.
        UnitySingleton<TradeManager>.Instance.SetTradeTJData(tMsg.data);
        if (tMsg.type == 1)
        {
            UITradeList.beShowCommon = true;
        }
        else if (tMsg.type == 2)
        {
            UITradeList.beShowSerch = true;
        }

    }

    //获取自己帮会信息
    private void OnGetMyTraadeInfoMsg(CmdInfo cmd)
	{
		MSGS2C_FAMILY_REFRESHINFO tMsg = MySerializer.Deserialize<MSGS2C_FAMILY_REFRESHINFO>(cmd.body);
        // Head info is refreshed only when a main player exists. CheckAllTip then recomputes
        // TradeManager's tips before ShowAllUIRedTip redraws them.
        UnitySingleton<TradeManager>.Instance.SetMyTradeInfo(tMsg);
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.UpDateHeadInfo();
        }
        TradeManager.CheckAllTip();
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITrade))
        {
            UIMyTrade.bRefreshTradeState = true;
        }
    }

    //buff显示
    private void OnBuffShowMsg(CmdInfo cmd)
	{
		MSGS2C_BUFFSHOW tMsg = MySerializer.Deserialize<MSGS2C_BUFFSHOW>(cmd.body);
        // The whole buff message is handed to UIBuffShow.SetData.
        UIBuffShow.SetData(tMsg);
    }

    #region 预充拥金
    /// <summary>
    /// The body is read as MSGS2C_PRE only to get msgtype. The matching handler receives the same
    /// cmd and deserializes it again as its own type; msgtype values with no case are ignored.
    /// </summary>
    public void OnAccumulate(CmdInfo cmd)
	{
		MSGS2C_PRE tMsg = MySerializer.Deserialize<MSGS2C_PRE>(cmd.body);
        
		switch (tMsg.msgtype)
		{
			case (int)ADDPRESUBTYPE.EVERQUESTREWARD:
				OnEverQuestReward(cmd);
				break;

			case (int)ADDPRESUBTYPE.EVERQUESTTOTALREWARD:
				OnEverQuestTotalReward(cmd);
				break;
			case (int)ADDPRESUBTYPE.CLEAREVERQUEST:
				OnClearEverQuest();
				break;
			case (int)ADDPRESUBTYPE.RECHARGEREBATELIST:
				OnConsumeRebateList(cmd);
				break;
			case (int)ADDPRESUBTYPE.PREPRIVILEGEGOODS:
				OnPreGift(cmd);
				break;
			case (int)ADDPRESUBTYPE.PREPRIVILEGEGOODSREWARD:
				OnPreGiftReward(cmd);
				break;
			case (int)ADDPRESUBTYPE.RECVCUMURECHARGE:
				ReceiveCumulaMsg(cmd);
				break;
			case (int)ADDPRESUBTYPE.GETCUMURECHARGEREWARD:
				OnMyCumulaRewardGet(cmd);
				break;
			case (int)ADDPRESUBTYPE.updatecumurecharge:
                OnMyRechargeNumChangeMsg(cmd);
				break;
			case (int)ADDPRESUBTYPE.recvcumurechargeactive:
                OnReciveRechargeAI(cmd);
				break;
			case (int)ADDPRESUBTYPE.getcumurechargerewardactive:
				OnRechargeActiveRG(cmd);
				break;
			case (int)ADDPRESUBTYPE.updatecumurechargeactive:
                OnRechargeActiveCanGet(cmd);
                break;
			case (int)ADDPRESUBTYPE.recvcumucost:
                OnRecCostMsg(cmd);
                break;

			case (int)ADDPRESUBTYPE.getcumucostreward:
                OnCostActiveReward(cmd);
                break;
			case (int)ADDPRESUBTYPE.updatecumucost:
                OnUpdateCostRMsg(cmd);
                break;
            default:
				break;
		}
	}

    private void OnUpdateCostRMsg(CmdInfo cmd)
	{
		// Cost updates use nType 1 for the daily record and any other value for the total record.
		// If OnRecCostMsg has not stored the matching snapshot, the method returns at once and
		// skips the red tips and refresh flags. Example: nType 1 with CostNum 500 writes 500 into
		// UIDayCost.nTotalCostGem, re-runs CheckDayCostRed and sets refreshType to 3.
		MSGS2C_PRE_UPDATECUMUCOST tMsg = MySerializer.Deserialize<MSGS2C_PRE_UPDATECUMUCOST>(cmd.body);
        if (tMsg.nType == 1)
        {
            if (UIRecActives.UIDayCost == null) return;
            UIRecActives.UIDayCost.nTotalCostGem = tMsg.CostNum;

            UIRecActives.CheckDayCostRed();
        }
        else
        {
            if (UIRecActives.UITotalCost == null) return;
            UIRecActives.UITotalCost.nTotalCostGem = tMsg.CostNum;

            UIRecActives.CheckTCostRed();
        }

        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
        UIRechargeActive.bRefreshRed = true;
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRecActives))
        {
            UIRecActives.refreshType = tMsg.nType == 1 ? 3 : 4;
        }
    }

    private void OnCostActiveReward(CmdInfo cmd)
	{
		// Marks flag 1 on every Info entry whose nID matches, since the loop does not stop at the
		// first hit, then re-runs the matching red check.
		MSGS2C_PRE_GETCUMUCOSTREWARD tMsg = MySerializer.Deserialize<MSGS2C_PRE_GETCUMUCOSTREWARD>(cmd.body);
        if (tMsg.nType == 1)
        {
            if (UIRecActives.UIDayCost == null) return;
            if (UIRecActives.UIDayCost.Info == null) return;
            for (int i = 0; i < UIRecActives.UIDayCost.Info.Length; i++)
            {
                if (UIRecActives.UIDayCost.Info[i].nID == tMsg.nID)
                {
                    UIRecActives.UIDayCost.Info[i].flag = 1;
                }
            }

            UIRecActives.CheckDayCostRed();
        }
        else
        {
            if (UIRecActives.UITotalCost == null) return;
            if (UIRecActives.UITotalCost.Info == null) return;


            for (int i = 0; i < UIRecActives.UITotalCost.Info.Length; i++)
            {
                if (UIRecActives.UITotalCost.Info[i].nID == tMsg.nID)
                {
                    UIRecActives.UITotalCost.Info[i].flag = 1;
                }
            }
            UIRecActives.CheckTCostRed();
        }
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();

        UIRechargeActive.bRefreshRed = true;

        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRecActives))
        {
            // SetRewardIsGet gets 3 for the daily record and 4 for the total record, the same
            // codes the other cost handlers put in refreshType.
            UIRecActives.SetRewardIsGet(tMsg.nType == 1 ? 3 : 4,tMsg.nID);
        }
    }

    private void OnRecCostMsg(CmdInfo cmd)
	{
		// A full cost snapshot replaces UIDayCost when nType is 1 and UITotalCost otherwise; the
		// update and reward handlers above only patch whichever snapshot is stored here.
		MSGS2C_PRE_CUMUCOST tMsg = MySerializer.Deserialize<MSGS2C_PRE_CUMUCOST>(cmd.body);

        if (tMsg.nType == 1)
        {
            UIRecActives.UIDayCost = tMsg;
            UIRecActives.CheckDayCostRed();
        }
        else
        {
            UIRecActives.UITotalCost = tMsg;
            UIRecActives.CheckTCostRed();
        }
        // refreshRecActiveShow is raised only by the full snapshots (here and in
        // OnReciveRechargeAI), not by updates or rewards.
        UITopRight_Btn.refreshRecActiveShow = true;
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();

        UIRechargeActive.bRefreshRed = true;
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRecActives))
        {
            UIRecActives.refreshType = tMsg.nType == 1 ? 3 : 4;
        }
    }

    private void OnRechargeActiveCanGet(CmdInfo cmd)
	{
		// Same shape as the cost update, with UIDayCumu for nType 1 and UITotalCumu otherwise.
		// Example: nType 1 with nRechargeNum 300 writes 300 into UIDayCumu.nTotalRecharge, re-runs
		// CheckDayCumuRed, and refreshType becomes 1 because nType is not 0.
		MSGS2C_PRE_UPDATECUMURECHARGE tMsg = MySerializer.Deserialize<MSGS2C_PRE_UPDATECUMURECHARGE>(cmd.body);
        if (tMsg.nType == 1)
        {
            if (UIRecActives.UIDayCumu == null) return;
            UIRecActives.UIDayCumu.nTotalRecharge = tMsg.nRechargeNum;

            UIRecActives.CheckDayCumuRed();
        }
        else
        {
            if (UIRecActives.UITotalCumu == null) return;
            UIRecActives.UITotalCumu.nTotalRecharge = tMsg.nRechargeNum;

            UIRecActives.CheckTCumuRed();
        }

        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
        UIRechargeActive.bRefreshRed = true;
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRecActives))
        {
            // refreshType is 2 for nType 0 and 1 for any other value.
            UIRecActives.refreshType = tMsg.nType == 0 ? 2 : 1;
        }
    }
    //领取累充活动奖励成功 返回
    private void OnRechargeActiveRG(CmdInfo cmd)
	{
		// Each Info entry whose nID matches is marked with flag 1. An early return when the
		// snapshot or its Info is missing also skips the red tips and flags below.
		MSGS2C_PRE_GETCUMURECHARGEREWARD tMsg = MySerializer.Deserialize<MSGS2C_PRE_GETCUMURECHARGEREWARD>(cmd.body);
        if (tMsg.nType == 1)
        {
            if (UIRecActives.UIDayCumu == null) return;
            if (UIRecActives.UIDayCumu.Info == null) return;
            for (int i = 0; i < UIRecActives.UIDayCumu.Info.Length; i++)
            {
                if (UIRecActives.UIDayCumu.Info[i].nID == tMsg.nID)
                {
                    UIRecActives.UIDayCumu.Info[i].flag = 1;
                }
            }

            UIRecActives.CheckDayCumuRed();
        }
        else
        {
            if (UIRecActives.UITotalCumu == null) return;
            if (UIRecActives.UITotalCumu.Info == null) return;

            
                for (int i = 0; i < UIRecActives.UITotalCumu.Info.Length; i++)
                {
                    if (UIRecActives.UITotalCumu.Info[i].nID == tMsg.nID)
                    {
                        UIRecActives.UITotalCumu.Info[i].flag = 1;
                    }
                }    
            UIRecActives.CheckTCumuRed();
        }
        
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();

        UIRechargeActive.bRefreshRed = true;
        
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRecActives))
        {
            // SetRewardIsGet receives 2 for nType 0 and 1 for any other value, the same codes the
            // recharge snapshot and update handlers use.
            UIRecActives.SetRewardIsGet(tMsg.nType == 0 ? 2 : 1,tMsg.nID);
        }
    }
    // 累充和每日累充消息  
    private void OnReciveRechargeAI(CmdInfo cmd)
	{
		MSGS2C_PRE_CUMURECHARGE tMsg = MySerializer.Deserialize<MSGS2C_PRE_CUMURECHARGE>(cmd.body);
        // Here the branch tests nType 0 for the total record and sends every other value to the
        // daily record. For nType 0 and 1, this matches the daily/total split the update and
        // reward handlers make by testing nType 1.
        if (tMsg.nType == 0)
        {
            UIRecActives.UITotalCumu = tMsg;
            UIRecActives.CheckTCumuRed();
        }
        else
        {
            UIRecActives.UIDayCumu = tMsg;
            UIRecActives.CheckDayCumuRed();
        }
        UITopRight_Btn.refreshRecActiveShow = true;
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
        UIRechargeActive.bRefreshRed = true;
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRecActives))
        {
            UIRecActives.refreshType = tMsg.nType == 0 ? 2 : 1;
        }

    }

    //预充拥金的消息
    private void ReceiveCumulaMsg(CmdInfo cmd)
	{
		MSGS2C_CFG_CUMURECHARGE tMsg = MySerializer.Deserialize<MSGS2C_CFG_CUMURECHARGE>(cmd.body);
            // The whole config message replaces UICumulativeRecharge.UIMsg and bResetData is
            // raised; the reward and count handlers below patch UIMsg in place instead.
            UICumulativeRecharge.UIMsg = tMsg;
            UICumulativeRecharge.CheckRed();
            UICumulativeRecharge.bResetData = true;
            if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRechargeSystem))
            {
                UIRechargeSyetem.bRefreshRed = true;
            }
            UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
            UITopRight_Btn.up_red_tip = true;
    }
    //领取累充奖励
    private void OnMyCumulaRewardGet(CmdInfo cmd)
	{
		MSGS2C_CFG_GETCUMURECHARGEREWARD tMsg = MySerializer.Deserialize<MSGS2C_CFG_GETCUMURECHARGEREWARD>(cmd.body);
            // When no UIMsg has arrived, the flag patch is skipped, but CheckRed, gerRewardID and
            // the red-tip flags are still set.
            if (UICumulativeRecharge.UIMsg != null && UICumulativeRecharge.UIMsg.Info != null)
            {
                for (int i = 0; i < UICumulativeRecharge.UIMsg.Info.Length;i++)
                {
                    if (UICumulativeRecharge.UIMsg.Info[i].nID == tMsg.nID)
                    {
                        UICumulativeRecharge.UIMsg.Info[i].flag = 1;
                    }
                }
            }
            UICumulativeRecharge.CheckRed();
            UICumulativeRecharge.gerRewardID = tMsg.nID;
            if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRechargeSystem))
            {
                UIRechargeSyetem.bRefreshRed = true;
            }
            UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
            UITopRight_Btn.up_red_tip = true;
    }
    //我的累充数量改变
    private void OnMyRechargeNumChangeMsg(CmdInfo cmd)
	{
		MSGS2C_CFG_UPDATECUMURECHARGE tMsg = MySerializer.Deserialize<MSGS2C_CFG_UPDATECUMURECHARGE>(cmd.body);
        // The total is patched into UIMsg only if it exists, while NewRechargeNum takes the
        // message's total either way.
        if(UICumulativeRecharge.UIMsg !=null)
        {
            UICumulativeRecharge.UIMsg.nTotalRecharge = tMsg.nTotalRecharge;
        }
        UICumulativeRecharge.CheckRed();
        UICumulativeRecharge.NewRechargeNum = tMsg.nTotalRecharge;

        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRechargeSystem))
        {
            UIRechargeSyetem.bRefreshRed = true;
        }
        UITopRight_Btn.up_red_tip = true;
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }

    //礼包
    private void OnPreGift(CmdInfo cmd)
	{
		MSGS2C_PRE_PRIVILEGEGOODS tMsg = MySerializer.Deserialize<MSGS2C_PRE_PRIVILEGEGOODS>(cmd.body);
        // Upsert by nID: an entry with the same ID is replaced in place and the loop stops at that
        // first match; otherwise the message is appended.
        bool bIsIn = false;
        for (int i = 0;i < UITopLeft_New.giftMsgList.Count;i++)
        {
            if(UITopLeft_New.giftMsgList[i].nID == tMsg.nID)
            {
                UITopLeft_New.giftMsgList[i] = tMsg;
                bIsIn = true;
                break;
            }
        }

        if(!bIsIn)
        {
            UITopLeft_New.giftMsgList.Add(tMsg);
        }

        UnitySingleton<UIManager>.Instance.ShowPreGift();
    }
    //礼包购买
    private void OnPreGiftReward(CmdInfo cmd)
	{
		MSGS2C_PRE_PRIVILEGEGOODSREWARD tMsg = MySerializer.Deserialize<MSGS2C_PRE_PRIVILEGEGOODSREWARD>(cmd.body);
        // Bought gift IDs are kept once each. ShowPreGift runs before the UIPreGift window is
        // closed.
        if(!UITopLeft_New.giftBuyList.Contains(tMsg.nID))
        {
            UITopLeft_New.giftBuyList.Add(tMsg.nID);
        }

        UnitySingleton<UIManager>.Instance.ShowPreGift();
        UnitySingleton<UIManager>.Instance.CloseUIByID(UI_ID_NAME.UIPreGift);
    }


    private void OnEverQuest(CmdInfo cmd)
	{
		MSGS2C_PRE_SPECIALQUESTLIST tMsg = MySerializer.Deserialize<MSGS2C_PRE_SPECIALQUESTLIST>(cmd.body);
    }

    private void OnEverQuestReward(CmdInfo cmd)
	{
		MSGS2C_PRE_SPECIALQUEST_CHANGENOTIFY tMsg = MySerializer.Deserialize<MSGS2C_PRE_SPECIALQUEST_CHANGENOTIFY>(cmd.body);
    }
   
    private void OnEverQuestTotalReward(CmdInfo cmd)
	{
		MSGS2C_PRE_SPECIALQUEST_TOTALREWARDSSTATE tMsg = MySerializer.Deserialize<MSGS2C_PRE_SPECIALQUEST_TOTALREWARDSSTATE>(cmd.body);
    }
    public void OnClearEverQuest()
	{
    }
    public void OnRechargeActiveReward(CmdInfo cmd)
	{
    }
    public void OnConsumeRebateList(CmdInfo cmd)
	{
    }



    #endregion
    //新的套装属性	
    private void OnSmelt(CmdInfo cmd)
	{

		MSGS2C_SUIT tMsg = MySerializer.Deserialize<MSGS2C_SUIT>(cmd.body);

		// Only SUITRECASTRIG is handled; any other suit msgtype is read and dropped.
		switch (tMsg.msgtype)
		{
			
			case (int)SUIT_MESSAGE.SUITRECASTRIG:
				SuitInfoList(cmd);
				break;
		}

	}

	private void SuitInfoList(CmdInfo cmd)
    {
        MSGS2C_SUIT_RECAST tMsg = MySerializer.Deserialize<MSGS2C_SUIT_RECAST>(cmd.body);
        // The recast result reaches the UI only when UIEquipment is open: the list refresh flag is
        // raised and ShowMakeEnd receives nGoodID.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIEquipment))
        {
            UIEquipmentList.refreshAllItem = true;
            UIEquipSuit.ShowMakeEnd = tMsg.nGoodID;
        }
    }

    private void FightInfoMsg(CmdInfo cmd)
	{
		
		MSGS2C_CAMPBATTLE tMsg = MySerializer.Deserialize<MSGS2C_CAMPBATTLE>(cmd.body);
		
	}

    private void OnReCopyRoomMsg(CmdInfo cmd)
	{
		MSGS2C_COPYROOM tMsg = MySerializer.Deserialize<MSGS2C_COPYROOM>(cmd.body);

		// As in OnAccumulate, the header gives msgtype; most cases deserialize the body again as
		// their own message type, some inline in the case itself.
		switch (tMsg.msgtype)
		{
			case (int)COPYROOM_MESSAGE.ROOMREENTER:
				OnRoomReEnter(cmd);
				break;
			case (int)COPYROOM_MESSAGE.LIFETIME:
				OnRoomLifeTime(cmd);
				break;
			case (int)COPYROOM_MESSAGE.FASTRECORD:
				UpdateFastScore(cmd);
				break;
			case (int)COPYROOM_MESSAGE.EXPROOM:
				OnExpRoom(cmd);
				break;
			case (int)COPYROOM_MESSAGE.EXPROOM_UPDATE:
				OnExpRoomUpdate(cmd);
				break;
			case (int)COPYROOM_MESSAGE.PURCHASECOUNT:
				// UIActiveCopy is flagged only when it is open, but the system tip from text
				// 531064 and the activity flags are set regardless.
				if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIActiveCopy))
				{
					UIActiveCopy.bRefurbishNum = true;
				}
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531064));
                UIGameActive.up_vip_buy_cout = true;
                UIDayTargetActive.bRefresh = true;
                UIDayTargetActive._update_btn_state = true;
				break;
			case (int)COPYROOM_MESSAGE.UPDATESTAGE:
				OnUpdateCopyStage(cmd);//更新通用副本关卡数据
				break;
            case (int)COPYROOM_MESSAGE.AUTHCOUNT:
                if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIActiveCopy))
                {
                   UIActiveCopy.bRefresh = true;   
                }                
                break;
            case (int)COPYROOM_MESSAGE.SPACEMARKINFO:
                // Both space-mark messages are deserialized inline and passed straight to
                // UIManager without being stored here.
                UnitySingleton<UIManager>.Instance.SetRoomXuwuTime(MySerializer.Deserialize<MSGS2C_COPYROOM_SPACEMARKINFO>(cmd.body));
                break;
            case (int)COPYROOM_MESSAGE.SPACEMARKANGER:
                UnitySingleton<UIManager>.Instance.SetRoomXuwuValue(MySerializer.Deserialize<MSGS2C_COPYROOM_SPACEMARKANGER>(cmd.body));
                break;
            case (int)COPYROOM_MESSAGE.HIDELIFETIME:
                UILeft_new.bEndRoomTime = true;
                break;
            case (int)COPYROOM_MESSAGE.UPDATAUPGRADES:
                // The level-time message is handled first, and only then is bRefreshLvTimeShow
                // raised.
                OnUpdataLvTimeMsg(cmd);
                UILeft_new.bRefreshLvTimeShow = true;
                break;
            case (int)COPYROOM_MESSAGE.TIMEENDINFO:
                MSGS2C_COPYROOM_INFO msgInfo = MySerializer.Deserialize<MSGS2C_COPYROOM_INFO>(cmd.body);
                // Example: ServerTimeForSecond 1000 and endtime 940 give WaitFightTime 60; an
                // endtime later than the server time gives a negative value.
                Global.WaitFightTime = Global.ServerTimeForSecond - msgInfo.endtime;
                break;
            case (int)COPYROOM_MESSAGE.SWEEP_NEW_RESULT:
                SweepResult_New(cmd);
                break;
			default:
				break;
		}
	}

    private void OnUpdateCopyStage(CmdInfo cmd)
	{
		MSGS2C_COPYROOM_UPDATESCORE tMsg = MySerializer.Deserialize<MSGS2C_COPYROOM_UPDATESCORE>(cmd.body);
        // Batch, stage, total count and lowest stage are copied into DataManager from the same
        // message.
        UnitySingleton<DataManager>.Instance.CurChallRoomBatch = tMsg.batchid;

        // The old stage is read before it is overwritten, because the check at the end compares it
        // with the new LowestStage.
        int skillStage = UnitySingleton<DataManager>.Instance.CurChallRoomStage;
        UnitySingleton<DataManager>.Instance.CurChallRoomStage = tMsg.stageid;//当前怪物波次
        UnitySingleton<DataManager>.Instance.CurChallRoomSum = tMsg.batchcount;//怪物敌人总波次
        UnitySingleton<DataManager>.Instance.LowestStage = tMsg.laststageid;
        // ChallRoomAllStage is rebuilt from the first num entries of data, with stageid as key and
        // endtime as value, so data must hold at least num entries.
        UnitySingleton<DataManager>.Instance.ChallRoomAllStage.Clear();
        for (int i = 0; i < tMsg.num; i++)
        {
            UnitySingleton<DataManager>.Instance.ChallRoomAllStage.Add(tMsg.data[i].stageid, tMsg.data[i].endtime);
        }
        UILeft_new.bRoomScore = true;

        // Example: a previous stage of 4 with laststageid 5 gives 4 == 5 - 1, so plCurrScore is
        // raised; a previous stage of 3 with laststageid 5 leaves it alone.
        if (skillStage == (UnitySingleton<DataManager>.Instance.LowestStage - 1))
        {
            UILeft_new.plCurrScore = true;
        }
    }

    private void OnExpRoom(CmdInfo cmd)
	{
		MSGS2C_COPYROOM_SKILLSCRIPTLIST tMsg = MySerializer.Deserialize<MSGS2C_COPYROOM_SKILLSCRIPTLIST>(cmd.body);
        // ShowExpRoom receives the list first, then ShowExpDD runs.
        UnitySingleton<UIManager>.Instance.ShowExpRoom(tMsg);
        UnitySingleton<UIManager>.Instance.ShowExpDD();
    }

    private void OnExpRoomUpdate(CmdInfo cmd)
	{
		MSGS2C_COPYROOM_UPDATESKILLSCRIPT tMsg = MySerializer.Deserialize<MSGS2C_COPYROOM_UPDATESKILLSCRIPT>(cmd.body);
        UnitySingleton<UIManager>.Instance.UpdateExpSkill(tMsg);
        
    }

    private void SweepResult(CmdInfo cmd) // 废弃
    {
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }

    private void SweepResult_New(CmdInfo cmd)
    {
        MSGS2C_COPYROOM_NEW_RAIDS_RESULT tMsg = MySerializer.Deserialize<MSGS2C_COPYROOM_NEW_RAIDS_RESULT>(cmd.body);

        // The whole new-style sweep result is handed to UISweep.S2C_Result.
        UISweep.S2C_Result(tMsg);
    }

	private void UpdateFastScore(CmdInfo cmd)
	{
        MSGS2C_COPYROOM_FASTRECORD tMsg = MySerializer.Deserialize<MSGS2C_COPYROOM_FASTRECORD>(cmd.body);
        // The fast record is passed to the UI_Room component only when the UIRoom window exists;
        // otherwise nothing is kept.
        if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIRoom) != null)
        {
            UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIRoom).GetComponent<UI_Room>().UpdateFastPlayer(tMsg);
        }
    }

    private void OnRoomReEnter(CmdInfo cmd)
	{
		MSGS2C_COPYROOM_REENTER tMsg = MySerializer.Deserialize<MSGS2C_COPYROOM_REENTER>(cmd.body);
        // Example: remaincount 2 formats text 190058 with 2 into a cancelable tip tagged
        // ReEnteringRoom; a count of 0 or below shows the OK-only text 190059 with no number.
        if (tMsg.remaincount > 0)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, string.Format(UnitySingleton<DataManager>.Instance.GetString(190058), tMsg.remaincount), MessageDisposType.ReEnteringRoom);
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(190059));
        }

	}
}
