/*
 * Routes server messages for recharge and event activities to their handlers. OnLevelRefareMsg
 * deserializes each body once as MSGS2C_MC only to read msgtype, and each case then deserializes
 * the same cmd.body again as its own message type. Handlers store results in static fields on UI
 * classes or in DataManager, then recompute red tips and raise refresh flags. Many refresh flags
 * are raised only while HasThisUI reports the matching panel open, but the stored data is updated
 * either way. OnViiTargetMsg does the same for seven-day target messages, keeping one entry per
 * day in an array indexed by nDayID - 1.
 */
using UnityEngine;

/// <summary>
/// 转发消息，负责指派对消息的处理器。
/// </summary>
public partial class NetManager : UnitySingleton<NetManager>, IManager
{
	#region 收到网络消息
	/// <summary>
	/// A msgtype that matches no case is dropped without any log. The unchanged cmd is passed on,
	/// so each handler reads cmd.body into its own type.
	/// </summary>
	private void OnLevelRefareMsg(CmdInfo cmd)
	{
		MSGS2C_MC mainMsg = MySerializer.Deserialize<MSGS2C_MC>(cmd.body);
		switch(mainMsg.msgtype)
		{
		case 1:
			OnReciveLevelWelfare(cmd);
			break;
		case 2:
			LevelRGetMsg(cmd);
			break;
		case 3:
			OnFirstRecharge(cmd);
			break;
		case 4:
			OnFirstRechargeReward(cmd);
			break;
		case 5:
			// The body is not read: level 0 is recorded as claimed and made the reward ID. This is
			// the list part of OnLevelFundRewardLv with nLevel 0, but without its red-tip updates.
			UIRechargeMisc.LvFundGetList.Add(0);
			UIRechargeMisc.rewardID = 0;
			UIRechargeMisc.bRefresh = true;
			break;
		case 6:
			OnLevelFundRewardLv(cmd);
			break;
		case 7:
			OnLevelFundReward(cmd);
			break;
		case 8:
			OnFirstRechargeState(cmd);
			break;
		case 15:
			OnCollectActive(cmd);
			break;
		case 16:
			OnCollectUpdate(cmd);
			break;
		case 17:		//上古卷轴信息
			OnReadElderActive(cmd);
			break;
		case 18:		//上古卷轴 刷新
			OnUpdateElderActive(cmd);
			break;
		case 19:
			OnRechargeRankMsg(cmd);
			break;
		case 20:
			OnRechargeMyRankInfo(cmd);
			break;
		case 21:
			OnRRankListMsg(cmd);
			break;
		case 22:
			OnCostRankInfoMsg(cmd);
			break;
		case 23:
			OnCostRankMyRewardMsg(cmd);
			break;
		case 24:
			OnMyCostRankInfo(cmd);
			break;
		case 27:		// 求签活动信息
			{
				MSGS2C_MC_LOTTERY_ALLINFO msg  = MySerializer.Deserialize<MSGS2C_MC_LOTTERY_ALLINFO>(cmd.body);
				UIQmKamPo.LoadData(msg);
			}
			break;
		case 28:		// 求签活动刷新
			{
				// The lottery result is read and applied only while UIQmKamPo is open; otherwise
				// this message changes nothing.
				if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIQmKamPo))
				{
					MSGS2C_MC_LOTTERY_RESULT msg  = MySerializer.Deserialize<MSGS2C_MC_LOTTERY_RESULT>(cmd.body);
					UIQmKamPo.UpdateData(msg);
				}
				
			}
			break;
		case 25:		//每日单笔充值 下发信息
			OnSingleRechargeMsg(cmd);
			break;
		case 26:		//每日单笔充值 刷新
			OnUpdateRefreshMsg(cmd);
			break;
		case 29:		// 求签日志
			{
				MSGS2C_MC_LOTTERY_RECORDLIST msg = MySerializer.Deserialize<MSGS2C_MC_LOTTERY_RECORDLIST>(cmd.body);
				UIQmKamPo.LoadLogList(msg);
			}
			break;
		case 30:		// 求签日志刷新
			{
				MSGS2C_MC_LOTTERY_ADD msg = MySerializer.Deserialize<MSGS2C_MC_LOTTERY_ADD>(cmd.body);
				UIQmKamPo.UpdateLogList(msg);
			}
			break;
		case 31:		//下发 活动buff增加
			{
				ShowSpecialActiveIcon(cmd);
			}
			break;
		case 32:		//下发 活动buff
			{
				ShowActiveBuffMsg(cmd);
			}
			break;
		case 33:
			{
				OnZGMsg(cmd);
			}
			break;
		case 34:
			{
				OnZGBuyMsg(cmd);
			}
			break;
		case 35:
			{
				UISeckilling.UpDateMSG(MySerializer.Deserialize<MSGS2C_MC_SECKILL_LIST>(cmd.body));
			}
			break;
		case 36:
			{
				UISeckilling.UpDateMSGValueSeaver(MySerializer.Deserialize<MSGS2C_MC_SECKILL_UPDATE>(cmd.body));
			}
			break;
		case 37:
			{
				// The sound is played before the buy result is handed to UISeckilling.
				UnitySingleton<SoundManager>.Instance.PlaySoundForce(2012, false);
				UISeckilling.UpDateMSGValuePlayer(MySerializer.Deserialize<MSGS2C_MC_SECKILL_BUYRETURN>(cmd.body));
			}
			break;
		case 38:		//首充翻牌 下发信息
			{
				OnRevelryActiveMsg(cmd);
			}
			break;
		case 39:		//首充翻牌 客户端请求领取奖励
			{
				// The red state is recomputed only after the handler has updated DataManager, so
				// it reflects the claimed reward.
				OnRevelryGetRewardMsg(cmd);
				UIRevelry.CheckRevelryRed();
				UIRechargeActive.bRefreshRed = true;
				UIRevelry.IsRefreshUI = true;
			}
			break;
		case 40:		//首充翻牌 信息更新
			{
				OnRevelryUpdataPointMsg(cmd);
				UIRevelry.CheckRevelryRed();
				UIRevelry.IsRefreshUI = true;
			}
			break;
		case 41:		//首充翻牌 信息更新
			{
				OnRevelryUpdateTargetCountMsg(cmd);
				UIRevelry.IsRefreshUI = true;
			}
			break;
		case 42:		//首充翻牌 信息更新
			{
				OnRevelryClearDataMsg(cmd);
				UIRevelry.IsRefreshUI = true;
			}
			break;
		case 43:		//云购Msg
			{
				OnReciveCloudBuyMsg(cmd);
			}
			break;
		case 44:		//民族活动结束  云购
			{
				OnCloudBuyEnd();
			}
			break;
		case 45:		//玩家云购日志 全部
			{
				OnCloudBuyPlayerLog(cmd);
			}
			break;
		case 46:		//玩家云购日志 新增
			{
				OnAddCloudBuyName(cmd);
			}
			break;
		case 47:		//云购清空
			{
				CleanAllCloudBuy();
			}
			break;
		case 48:		//云购剩余量
			{
				OnRefreshCloudBuyNums(cmd);
			}
			break;
		case 49:		//玩家购买云购
			{
				OnMyBuyCloud();
			}
			break;
		case 50:		//公共 云购
			{
				OnReciveCouldLucyRewardLog(cmd);
			}
			break;
		case 51:		//公共 云购增加
			{
				OnAddOneCouldLucyRewardLog(cmd);
			}
			break;
		case 52:		//循环充值返利
			{
				MoneyPurchaseMSG.CurrMoneyPurcInfo = MySerializer.Deserialize<MSGS2C_MC_REALMONEY2_LIST>(cmd.body);
			}
			break;
		case 53:		//循环充值返利更新
			{
				MoneyPurchaseMSG.UpdataMSGNum(MySerializer.Deserialize<MSGS2C_MC_REALMONEY2_UPDATE>(cmd.body));
			}
			break;
		case 54:		//定时福利
			{
				OnTimingWelfareMsg(cmd);
			}
			break;
		case 55:		//定时福利刷新
			{
				MSGS2C_MC_GETACTIVITY msg = MySerializer.Deserialize<MSGS2C_MC_GETACTIVITY>(cmd.body);
				// This return leaves the whole dispatcher, which has the same effect as break
				// because nothing follows the switch.
				if (msg == null) return;
				UITimingWelfare.CheckRed();
				UIRechargeActive.bRefreshRed = true;
				// Only the refresh flag depends on the open panel; CheckRed and bRefreshRed always
				// run. Unlike case 54, this case does not store the message in
				// UITimingWelfare.msg.
				if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIWelfare))
				{
					UITimingWelfare.IsRefreshUI = true;
				}
			}
			break;
		case 56:		//返翻章显示Msg
			{
				OnFFZShowGoodsMsg(cmd);
			}
			break;
		case 57:		//返翻章奖励Msg
			{
				OnFFZRewardInfoMsg(cmd);
				// CheckRed runs after the handler has stored the new reward message, so the red
				// state uses the new data.
				UIRollover.CheckRed();
				if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRecActives))
				{
					UIRollover.IsRefreshUI = true;
				}
			}
			break;
		case 58:		//返翻章翻牌数据
			{
				// This case raises no IsRefreshUI; OnFFZCardsInfoMsg raises IsRefreshCardInfo
				// itself when the panel is open.
				OnFFZCardsInfoMsg(cmd);
				UIRollover.CheckRed();
			}
			break;
		case 59:		//返翻章翻牌数量
			{
				OnFFZCountMsg(cmd);
				UIRollover.CheckRed();
				if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRecActives))
				{
					UIRollover.IsRefreshUI = true;
				}
			}
			break;
		}
	}

	/// <summary>
	/// Storing the activity info and showing the cloud-buy entry go together. OnCloudBuyEnd undoes
	/// both, and the null it leaves is what OnRefreshCloudBuyNums checks for.
	/// </summary>
	private void OnReciveCloudBuyMsg(CmdInfo cmd)
	{
		DataManager.Instance.cloudBuyServerInfo = MySerializer.Deserialize<MSGS2C_MC_CLOUDBUY_ACTIVITYINFO>(cmd.body);
		UIManager.Instance.SetCloudBuyShow(true);
	}

	private void OnCloudBuyEnd()
	{
		DataManager.Instance.cloudBuyServerInfo = null;
		UIManager.Instance.SetCloudBuyShow(false);
	}

	/// <summary>
	/// Replaces the whole player log: the list is cleared first, then each role name is added in
	/// received order. A null rolename array leaves the list empty.
	/// </summary>
	private void OnCloudBuyPlayerLog(CmdInfo cmd)
	{
		MSGS2C_MC_CLOUDBUY_BUYRECORDLIST logs = MySerializer.Deserialize<MSGS2C_MC_CLOUDBUY_BUYRECORDLIST>(cmd.body);
		DataManager.Instance.CloudBuyPlayers.Clear();
		if (logs.rolename != null)
		{
			for (int i = 0;i < logs.rolename.Length;i++)
			{
				DataManager.Instance.CloudBuyPlayers.Add(logs.rolename[i].RoleName);
			}
		}
		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UICloudBuy))
		{
			UICloudBuy.bRefreshBuyLog = true;
		}
	}

	private void OnAddCloudBuyName(CmdInfo cmd)
	{
		MSGS2C_MC_CLOUDBUY_ADDBUYRECORD name = MySerializer.Deserialize<MSGS2C_MC_CLOUDBUY_ADDBUYRECORD>(cmd.body);
		// The oldest name (index 0) is dropped whenever more than four are held, before the new
		// one is added. With 5 names, one is removed and one added, so 5 remain. A longer list
		// loaded by OnCloudBuyPlayerLog keeps its length rather than shrinking.
		if (DataManager.Instance.CloudBuyPlayers.Count > 4)
		{
			DataManager.Instance.CloudBuyPlayers.RemoveAt(0);
		}

		DataManager.Instance.CloudBuyPlayers.Add(name.rolename);
		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UICloudBuy))
		{
			UICloudBuy.bRefreshBuyLog = true;
		}
	}

	private void CleanAllCloudBuy()
	{
		DataManager.Instance.CloudBuyPlayers.Clear();
		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UICloudBuy))
		{
			UICloudBuy.bRefreshBuyLog = true;
		}
	}

	private void OnRefreshCloudBuyNums(CmdInfo cmd)
	{
		MSGS2C_MC_CLOUDBUY_REMAINCOUNT num = MySerializer.Deserialize<MSGS2C_MC_CLOUDBUY_REMAINCOUNT>(cmd.body);
		// The remaining count is written only into activity info already held. If none was
		// received, or OnCloudBuyEnd cleared it, the value is lost, but the refresh flag is still
		// raised.
		if (DataManager.Instance.cloudBuyServerInfo != null)
		{
			DataManager.Instance.cloudBuyServerInfo.serverremaincount = num.serverremaincount;
		}
		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UICloudBuy))
		{
			UICloudBuy.bRefreshServerNum = true;
		}
	}

	private void OnMyBuyCloud()
	{
		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UICloudBuy))
		{
			UICloudBuy.bRefreshUI = true;
		}
	}

	/// <summary>
	/// Appends without clearing first, so entries already in cloudBuyLogs stay ahead of the
	/// received ones. A null logs array adds nothing.
	/// </summary>
	private void OnReciveCouldLucyRewardLog(CmdInfo cmd)
	{
		MSGS2C_MC_CLOUDBUY_REWARDRECORDLIST logs = MySerializer.Deserialize<MSGS2C_MC_CLOUDBUY_REWARDRECORDLIST>(cmd.body);
		if (logs.logs != null)
		{
			for (int i = 0;i < logs.logs.Length; i++)
			{
				DataManager.Instance.cloudBuyLogs.Add(logs.logs[i]);
			}
		}

		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UICloudBuy))
		{
			UICloudBuy.bRefreshReward = true;
		}
	}

	private void OnAddOneCouldLucyRewardLog(CmdInfo cmd)
	{
		MSGS2C_MC_CLOUDBUY_ADDREWARDRECORD log = MySerializer.Deserialize<MSGS2C_MC_CLOUDBUY_ADDREWARDRECORD>(cmd.body);
		DataManager.Instance.cloudBuyLogs.Add(log.LogInfo);
		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UICloudBuy))
		{
			UICloudBuy.bRefreshReward = true;
		}
	}

	/// <summary>
	/// A null result skips everything, leaving the previous UITimingWelfare.msg in place.
	/// </summary>
	private void OnTimingWelfareMsg(CmdInfo cmd)
	{
		MSGS2C_MC_REFRESH_GETACTIVITY msg = MySerializer.Deserialize<MSGS2C_MC_REFRESH_GETACTIVITY>(cmd.body);
		if (msg == null) return;
		UITimingWelfare.CheckRed();
		UIRechargeActive.bRefreshRed = true;
		UITimingWelfare.msg = msg;
		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIWelfare))
		{
			UITimingWelfare.IsRefreshUI = true;
		}
	}

    /// <summary>
    /// This and the next three FFZ handlers mostly just store their message. Red checks and most
    /// refresh flags come from dispatcher cases 56–59 after they return.
    /// </summary>
    private void OnFFZShowGoodsMsg(CmdInfo cmd)
    {
        MSGS2C_MC__FFZ_GOODS_SHOW msg = MySerializer.Deserialize<MSGS2C_MC__FFZ_GOODS_SHOW>(cmd.body);
        if (msg == null) return;
        UIRollover.showGoodsMsg = msg;
    }

    private void OnFFZRewardInfoMsg(CmdInfo cmd)
    {
        MSGS2C_MC__FFZ_CUMU_REWARD msg = MySerializer.Deserialize<MSGS2C_MC__FFZ_CUMU_REWARD>(cmd.body);
        if (msg == null) return;
        UIRollover.rewardMsg = msg;
    }

    /// <summary>
    /// Unlike its siblings, this handler raises its own panel flag, IsRefreshCardInfo, and only
    /// while UIRecActives is open.
    /// </summary>
    private void OnFFZCardsInfoMsg(CmdInfo cmd)
    {
        MSGS2C_MC_FFZ_RECEIVE msg = MySerializer.Deserialize<MSGS2C_MC_FFZ_RECEIVE>(cmd.body);
        if (msg == null) return;

        UIRollover.cardsInfoMsg = msg;

        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRecActives))
        {
            UIRollover.IsRefreshCardInfo = true;
        }
    }

    private void OnFFZCountMsg(CmdInfo cmd)
    {
        MSGS2C_MC_FFZ_COUNT msg = MySerializer.Deserialize<MSGS2C_MC_FFZ_COUNT>(cmd.body);
        if (msg == null) return;

        UIRollover.cardsNumMsg = msg;
    }

	/// <summary>
	/// Keeps the whole message on UIRevelry and passes its data to DataManager to build the
	/// activity state.
	/// </summary>
	public void OnRevelryActiveMsg(CmdInfo cmd)
	{
		MSGS2C_MC_AQUEST_LIST msg = MySerializer.Deserialize<MSGS2C_MC_AQUEST_LIST>(cmd.body);
		if (msg == null) return;
		UIRevelry.RevelryMsg = msg;
		UnitySingleton<DataManager>.Instance.DeserializeRevelryActive(msg.data);

	}

	/// <summary>
	/// The reward message goes to DataManager unchanged; the dispatcher recomputes the red state
	/// afterwards.
	/// </summary>
	public void OnRevelryGetRewardMsg(CmdInfo cmd)
	{
		MSGS2C_MC_AQUEST_GETREWARD msg = MySerializer.Deserialize<MSGS2C_MC_AQUEST_GETREWARD>(cmd.body);
		if (msg == null) return;
		UnitySingleton<DataManager>.Instance.SetRewardIsGet(msg);

	}

	/// <summary>
	/// Only the running point total is replaced; no other revelry state is touched.
	/// </summary>
	public void OnRevelryUpdataPointMsg(CmdInfo cmd)
	{
		MSGS2C_MC_AQUEST_POINTUPDATE msg = MySerializer.Deserialize<MSGS2C_MC_AQUEST_POINTUPDATE>(cmd.body);
		if (msg == null) return;
		UnitySingleton<DataManager>.Instance.nCurTotalPoint = msg.nCurTotalPoint;
	}

	public void OnRevelryUpdateTargetCountMsg(CmdInfo cmd)
	{
		MSGS2C_MC_AQUEST_TARGETCOUNTUPDATE msg = MySerializer.Deserialize<MSGS2C_MC_AQUEST_TARGETCOUNTUPDATE>(cmd.body);
		if (msg == null) return;
		UnitySingleton<DataManager>.Instance.SetTargetCountUpdate(msg);
	}

	/// <summary>
	/// The body is read only to reject a null; clearing does not use the message's fields.
	/// </summary>
	public void OnRevelryClearDataMsg(CmdInfo cmd)
	{
		MSGS2C_MC_AQUEST_CLEARPLAYERDATA msg = MySerializer.Deserialize<MSGS2C_MC_AQUEST_CLEARPLAYERDATA>(cmd.body);
		if (msg == null) return;
		UnitySingleton<DataManager>.Instance.SetRevelryClearAllData();
	}

	/// <summary>
	/// The info is passed on without a null check.
	/// </summary>
	public void OnZGMsg(CmdInfo cmd)
	{
		MSGS2C_MC_REALMONEYBUY_INFO info = MySerializer.Deserialize<MSGS2C_MC_REALMONEYBUY_INFO>(cmd.body);
		UnitySingleton<DataManager>.Instance.SetRechargeZGInfo(info);
	}

	/// <summary>
	/// Overwrites only buycount, so serverZGMsg must already be set, or this dereference fails.
	/// </summary>
	public void OnZGBuyMsg(CmdInfo cmd)
	{
		MSGS2C_MC_REALMONEYBUY_UPDATE msg = MySerializer.Deserialize<MSGS2C_MC_REALMONEYBUY_UPDATE>(cmd.body);
		UnitySingleton<DataManager>.Instance.serverZGMsg.buycount = msg.buycount;
	}

	// 增益buff
	private void ShowActiveBuffMsg(CmdInfo cmd)
	{
		// SetData runs on the message before its buffList is read and handed to the UI.
		MSGS2C_MC_ACTIVITY_BUFF msg = MySerializer.Deserialize<MSGS2C_MC_ACTIVITY_BUFF>(cmd.body);
		msg.SetData();
		UnitySingleton<UIManager>.Instance.ShowActiveBuffUI(msg.buffList);
	}

	// 连续签到 / 副本 / 据点 buff增加
	private void ShowSpecialActiveIcon(CmdInfo cmd)
	{
		// Stores both raise values, marks the buff icon as present and recomputes its red state
		// before the button is shown.
		MSGS2C_MC_LOTTERY_NOTIFY_ACTIVE_BUFF msg = MySerializer.Deserialize<MSGS2C_MC_LOTTERY_NOTIFY_ACTIVE_BUFF>(cmd.body);
		DataManager.Instance.WorldBossTiredAddNum = msg.raiseTired;
		DataManager.Instance.MineTiredAddNum = msg.raiseTiredPit;
		UIQMBuffSHow.haveActiveShow = true;
		UIQMBuffSHow.CheckRed();
		UnitySingleton<UIManager>.Instance.ShowActiveBuffBtn();
	}

	private void OnRRankListMsg(CmdInfo cmd)
	{
		MSGS2C_MC_RECHARGERANK_ROLELIST rechargeRank = MySerializer.Deserialize<MSGS2C_MC_RECHARGERANK_ROLELIST>(cmd.body);
		UIRARank.rechargeRank = rechargeRank;
	}

	/// <summary>
	/// The red flag is rebuilt from scratch: it is cleared, then set only when rank &gt; 0 and
	/// rewardstate is 0. For example, rank 3 with rewardstate 0 gives true; rank 0 gives false. Red
	/// tips and bRefreshRed always run, and the reward refresh only while UIRecActives is open.
	/// </summary>
	private void OnRechargeMyRankInfo(CmdInfo cmd)
	{
		MSGS2C_MC_RECHARGERANK_SELFRANK rechargeRankR = MySerializer.Deserialize<MSGS2C_MC_RECHARGERANK_SELFRANK>(cmd.body);
		UIRecARank.myRechareRankR = rechargeRankR;
		UIRecARank.haveRechargeRankRed = false;
		if (rechargeRankR.rank > 0 && rechargeRankR.rewardstate == 0)
		{
			UIRecARank.haveRechargeRankRed = true;
		}

		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRecActives))
		{
			UIRecARank.bRefreshReward = true;
		}
		UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
		UIRechargeActive.bRefreshRed = true;
	}

	/// <summary>
	/// SetShowList prepares the message before it is published to UIRecARank.
	/// </summary>
	private void OnRechargeRankMsg(CmdInfo cmd)
	{
		MSGS2C_MC_RECHARGERANK_INFO rechargeRankMsg = MySerializer.Deserialize<MSGS2C_MC_RECHARGERANK_INFO>(cmd.body);
		rechargeRankMsg.SetShowList();
		UIRecARank.rechargeRankMsg = rechargeRankMsg;
	}

	private void OnCostRankInfoMsg(CmdInfo cmd)
	{
		MSGS2C_MC_COSTRANK_INFO costRankMsg = MySerializer.Deserialize<MSGS2C_MC_COSTRANK_INFO>(cmd.body);
		
		costRankMsg.SetShowList();
		UIRecARank.costRankMsg = costRankMsg;

	}

	/// <summary>
	/// Uses the same red rule as OnRechargeMyRankInfo, here for the cost rank.
	/// </summary>
	private void OnCostRankMyRewardMsg(CmdInfo cmd)
	{
		MSGS2C_MC_COSTRANK_SELFRANK costRankRewardMsg = MySerializer.Deserialize<MSGS2C_MC_COSTRANK_SELFRANK>(cmd.body);
		UIRecARank.myCostRankRewardM = costRankRewardMsg;
		UIRecARank.haveCostRankRed = false;

		if (costRankRewardMsg.rank > 0 && costRankRewardMsg.rewardstate == 0)
		{
			UIRecARank.haveCostRankRed = true;
		}

		
		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRecActives))
		{
			UIRecARank.bRefreshReward = true;
		}
		UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
		UIRechargeActive.bRefreshRed = true;
	}

	private void OnMyCostRankInfo(CmdInfo cmd)
	{
		MSGS2C_MC_COSTRANK_ROLELIST costRank = MySerializer.Deserialize<MSGS2C_MC_COSTRANK_ROLELIST>(cmd.body);
		UIRARank.costRank = costRank;
	}

	/// <summary>
	/// The message is stored before CheckRed so the red check sees it. bResetData is raised whether
	/// or not the panel is open.
	/// </summary>
	private void OnSingleRechargeMsg(CmdInfo cmd)
	{
		MSGS2C_MC_RECHARGEGIVE_INFO msg = MySerializer.Deserialize<MSGS2C_MC_RECHARGEGIVE_INFO>(cmd.body);
		UISingleGifts.UIMsg = msg;
		UISingleGifts.CheckRed();
		UISingleGifts.bResetData = true;
		UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRechargeSystem))
		{
			UIRechargeSyetem.bRefreshRed = true;
		}
	}

	/// <summary>
	/// Updates remaincount on the first SInfo entry whose gem equals msg.gem. If no entry matches
	/// or no info is held, nothing changes, but the red check and refresh still run.
	/// </summary>
	private void OnUpdateRefreshMsg(CmdInfo cmd)
	{
		MSGS2C_MC_RECHARGEGIVE_UPDATE msg = MySerializer.Deserialize<MSGS2C_MC_RECHARGEGIVE_UPDATE>(cmd.body);
		if (UISingleGifts.UIMsg != null && UISingleGifts.UIMsg.SInfo != null)
		{
			for (int i = 0; i < UISingleGifts.UIMsg.SInfo.Length; i++)
			{
				if (UISingleGifts.UIMsg.SInfo[i].gem == msg.gem)
				{
					UISingleGifts.UIMsg.SInfo[i].remaincount = msg.remaincount;
					break;
				}
			}
		}

		UISingleGifts.CheckRed();
		UISingleGifts.bRefreshUI = true;
		UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRechargeSystem))
		{
			UIRechargeSyetem.bRefreshRed = true;
		}
	}

	/// <summary>
	/// Copies the server status directly; OnFirstRechargeReward sets the same State to 2 on its
	/// own.
	/// </summary>
	private void OnFirstRechargeState(CmdInfo cmd)
	{
		MSGS2C_MC_FSTRECHARGE_STATUS msg = MySerializer.Deserialize<MSGS2C_MC_FSTRECHARGE_STATUS>(cmd.body);
		UIFirstRecharge.State = msg.status;
		UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
	}

	/// <summary>
	/// Adds the level to the claimed list and makes it rewardID before the red tips are recomputed.
	/// </summary>
	private void OnLevelFundRewardLv(CmdInfo cmd)
	{
		MSGS2C_MC_LEVELFUND_REWARD msg = MySerializer.Deserialize<MSGS2C_MC_LEVELFUND_REWARD>(cmd.body);
		UIRechargeMisc.LvFundGetList.Add(msg.nLevel);
		UIRechargeMisc.rewardID = msg.nLevel;
		UIRechargeMisc.bRefresh = true;

		UIRechargeActivity.CheckRedTip();
		UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
		UIRechargeActivity.bRefreshRedTip = true;
	}

	/// <summary>
	/// Rebuilds the claimed list: it is cleared, then the first msg.num entries of data are copied,
	/// so num 3 copies data[0] to data[2]. Null data leaves the list empty.
	/// </summary>
	private void OnLevelFundReward(CmdInfo cmd)
	{
		MSGS2C_MC_LEVELFUND_RWDLIST msg = MySerializer.Deserialize<MSGS2C_MC_LEVELFUND_RWDLIST>(cmd.body);
		UIRechargeMisc.LvFundGetList.Clear();
		if (msg.data != null)
		{
			for (int i = 0;i < msg.num; i++)
			{
				UIRechargeMisc.LvFundGetList.Add(msg.data[i]);
			}
		}
	}
	
	/// <summary>
	/// ChangeData prepares the message before CheckHaveReward reads it; bGetWelfareMsg is raised
	/// last.
	/// </summary>
	private void OnReciveLevelWelfare(CmdInfo cmd)
	{

		UILevelWelfare.LevelWelfareMsg = MySerializer.Deserialize<MSGS2C_MC_LEVEL_QUERY>(cmd.body);
		UILevelWelfare.LevelWelfareMsg.ChangeData();
		UILevelWelfare.CheckHaveReward();
		UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
		UILevelWelfare.bGetWelfareMsg = true;
	}
	
	/// <summary>
	/// Updates state and nAmountLimit on the first showList entry whose nLevel matches. An
	/// unmatched level changes no entry, but rewardGetLevel is still set, after the red tips.
	/// </summary>
	private void LevelRGetMsg(CmdInfo cmd)
	{
		MSGS2C_MC_LEVEL_REWARD msg = MySerializer.Deserialize<MSGS2C_MC_LEVEL_REWARD>(cmd.body);
		if (UILevelWelfare.LevelWelfareMsg != null)
		{
			for (int i = 0; i < UILevelWelfare.LevelWelfareMsg.showList.Count; i++)
			{
				if (UILevelWelfare.LevelWelfareMsg.showList[i].nLevel == msg.nLevel)
				{
					UILevelWelfare.LevelWelfareMsg.showList[i].nState = msg.state;
					UILevelWelfare.LevelWelfareMsg.showList[i].nAmountLimit = msg.nAmountLimit;
					break;
				}
			}
		}
		UILevelWelfare.CheckHaveReward();
		UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
		UILevelWelfare.rewardGetLevel = msg.nLevel;
	}
	
	private void OnFirstRecharge(CmdInfo cmd)
	{
		MSGS2C_MC_FSTRECHARGE_QUERY msg = MySerializer.Deserialize<MSGS2C_MC_FSTRECHARGE_QUERY>(cmd.body);
		UIFirstRecharge.curInfo = msg.data;
		UIFirstRecharge.bUpdate = true;
	}
	
	/// <summary>
	/// The body is not read; the message alone marks the reward as taken.
	/// </summary>
	private void OnFirstRechargeReward(CmdInfo cmd)
	{
		UIFirstRecharge.bUpdateReward = true;
		UIFirstRecharge.State = 2;
		UnitySingleton<UIManager>.Instance.SetChargeBtnState();
		UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
	}

	private void OnCollectActive(CmdInfo cmd)
	{
		MSGS2C_MC_COLLECT_LIST msg = MySerializer.Deserialize<MSGS2C_MC_COLLECT_LIST>(cmd.body);
		UIFourWord.msgInfo = msg;
	}

	/// <summary>
	/// The two refresh flags are raised only while UIBeginActive is open; red tips and the
	/// function-button update always run.
	/// </summary>
	private void OnCollectUpdate(CmdInfo cmd)
	{
		MSGS2C_MC_COLLECT_EXCHANGE msg = MySerializer.Deserialize<MSGS2C_MC_COLLECT_EXCHANGE>(cmd.body);
		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIBeginActive))
		{
			UIFourWord.bRefresh = true;
			UIBeginActive.UpdateRedTip = true;
		}
		UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
		
        UnitySingleton<UIManager>.Instance.UpdateFunctionBtn();
	}

	// 上古卷轴
	private void OnReadElderActive(CmdInfo cmd)
	{
		MSGS2C_MC_SCRIPTUREINFO msg = MySerializer.Deserialize<MSGS2C_MC_SCRIPTUREINFO>(cmd.body);
		UIElderActive.GetElderActiveMsg(msg);
	}

	// 上古卷轴刷新
	private void OnUpdateElderActive(CmdInfo cmd)
	{
		MSGS2C_MC_SYNCSCRIPTURE msg = MySerializer.Deserialize<MSGS2C_MC_SYNCSCRIPTURE>(cmd.body);
		UIElderActive.UpdateElderActiveMsg(msg);
		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIBeginActive))
		{
			UIElderActive.bRefresh = true;
			UIBeginActive.UpdateRedTip = true;
		}
		UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();

        UnitySingleton<UIManager>.Instance.UpdateFunctionBtn();
	}

	#region 七日目标

	/// <summary>
	/// MSGS2C_DAY7 is read only for msgtype; each handler reads the body again as its own type.
	/// </summary>
	private void OnViiTargetMsg(CmdInfo cmd)
	{
		MSGS2C_DAY7 msg = MySerializer.Deserialize<MSGS2C_DAY7>(cmd.body);
		switch (msg.msgtype)
		{
		case 1:
			TargetInfoMsg(cmd);
			break;
		case 2:
			ExtraTargetMsg(cmd);
			break;
		case 3:
			NotifyTargetMsg(cmd);
			break;
		case 4:
			UpdateTargetMsg(cmd);
			break;
		case 5:
			UpdateUnlockdayMsg(cmd);
			break;
		case 6:
			WhetherRewadDayList(cmd);
			break;
		}
	}

	// 下发七日目标天数信息
	private void TargetInfoMsg(CmdInfo cmd)
	{
		MSGS2C_DAY7_LIST msg = MySerializer.Deserialize<MSGS2C_DAY7_LIST>(cmd.body);
		if (msg.nDayID == 0)
		{
			Debug.LogError("消息错误，nDayID为："+msg.nDayID);
			return;
		}
		UIViiTarget.MsgForToDay[msg.nDayID-1] = msg;

		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIWelfare))
		{
			UIViiTarget.MsgListWhether = true;
		}
	}

	// 下发七日目标奖励信息
	private void ExtraTargetMsg(CmdInfo cmd)
	{
		// ReSetRedTipShow is raised before the guards, so it is set even when no day data is held.
		// nTargetID 0 sets the whole day's nDayStatus to 1; otherwise every target with a matching
		// ID gets nStatus 1.
		MSGS2C_DAY7_REWARD msg = MySerializer.Deserialize<MSGS2C_DAY7_REWARD>(cmd.body);
		UIWelfare.ReSetRedTipShow = true;
		if (UIViiTarget.MsgForToDay == null) return;
		if (UIViiTarget.MsgForToDay[msg.nDayID - 1] == null) return;
		if (msg.nTargetID == 0)
		{
			UIViiTarget.MsgForToDay[msg.nDayID - 1].nDayStatus = 1;
		}
		else
		{
			for (int i = 0; i < UIViiTarget.MsgForToDay[msg.nDayID - 1].todayTargetInfo.Length; i++)
			{
				if (UIViiTarget.MsgForToDay[msg.nDayID - 1].todayTargetInfo[i].nTargetID == msg.nTargetID)
				{
					UIViiTarget.MsgForToDay[msg.nDayID - 1].todayTargetInfo[i].nStatus = 1;
				}
			}
		}

		UIViiTarget.CheckHaveReward();
		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIWelfare))
		{
			UIViiTarget.bRefreshUI = true;
		}
	}

	// 下发七日可领奖提示
	private void NotifyTargetMsg(CmdInfo cmd)
	{
		MSGS2C_DAY7_NOTIFY msg = MySerializer.Deserialize<MSGS2C_DAY7_NOTIFY>(cmd.body);
		UIWelfare.ReSetRedTipShow = true;
		if (UIViiTarget.MsgForToDay == null) return;

		if (UIViiTarget.MsgForToDay[msg.nDayID - 1] == null)
		{
			UIViiTarget.MsgForRewardDayList.nRewardDay[msg.nDayID - 1] = 1;
		}
		else
		{
			for (int i = 0; i < UIViiTarget.MsgForToDay[msg.nDayID - 1].todayTargetInfo.Length; i++)
			{
				if (UIViiTarget.MsgForToDay[msg.nDayID - 1].todayTargetInfo[i].nTargetID == msg.nTargetID)
				{
					UIViiTarget.MsgForToDay[msg.nDayID - 1].todayTargetInfo[i].nStatus = 0;
					UIViiTarget.MsgForRewardDayList.nRewardDay[msg.nDayID - 1] = 1;
				}
			}
		}
		UIViiTarget.CheckHaveReward();
		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIWelfare))
		{
			UIViiTarget.bRefreshUI = true;
		}

	}

	// 下发更新活动量信息
	private void UpdateTargetMsg(CmdInfo cmd)
	{
		MSGS2C_DAY7_UPDATE msg = MySerializer.Deserialize<MSGS2C_DAY7_UPDATE>(cmd.body);
		UIWelfare.ReSetRedTipShow = true;
		if (UIViiTarget.MsgForToDay == null) return;

		if (UIViiTarget.MsgForToDay[msg.nDayID - 1] != null)
		{
			for (int i = 0; i < UIViiTarget.MsgForToDay[msg.nDayID - 1].todayTargetInfo.Length; i++)
			{
				if (UIViiTarget.MsgForToDay[msg.nDayID - 1].todayTargetInfo[i].nTargetID == msg.nTargetID)
				{
					UIViiTarget.MsgForToDay[msg.nDayID - 1].todayTargetInfo[i].nCurVal = msg.nCurVal;
				}
			}
			UIViiTarget.CheckHaveReward();
		}

		if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIWelfare))
		{
			UIViiTarget.bRefreshUI = true;
		}
	}

	// 下发玩家已解锁天数信息
	private void UpdateUnlockdayMsg(CmdInfo cmd)
	{
		MSGS2C_DAY7_UNLOCKDAY msg = MySerializer.Deserialize<MSGS2C_DAY7_UNLOCKDAY>(cmd.body);
		if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
		{
			UnitySingleton<PlayerManager>.Instance.MainPlayer.TodayNum = msg.nDay7UnlockDay;
		}
	}
	/// <summary>
	/// Reads exactly the first seven entries and sets HaveSevenDayRedTip once any equals 1. It
	/// never sets the flag back to false here.
	/// </summary>
	private void WhetherRewadDayList(CmdInfo cmd)
	{
		MSGS2C_DAY7_REWARDDAYLIST msg = MySerializer.Deserialize<MSGS2C_DAY7_REWARDDAYLIST>(cmd.body);
		UIViiTarget.MsgForRewardDayList = msg;

		for (int i = 0; i < 7; i++)
		{
			if (msg.nRewardDay[i] == 1)
			{
				HaveSevenDayRedTip = true;
				break;
			}
		}
	}

	#endregion
	#endregion

}
