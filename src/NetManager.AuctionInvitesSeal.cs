/*
 * Handles server-to-client messages for several game systems: crystal battles, monthly sign-in,
 * the auction house, bounties, quizzes, client switches, red packets, the stigmata and relic
 * systems, mastery, random bosses, seals, invite codes, cross-server quizzes and the altar. Each
 * dispatcher first deserializes the body as a base message only to read msgtype. It then
 * deserializes the same body again as the concrete message type for that case. Results reach the
 * UI through static fields and boolean refresh flags on UI classes. The UIManager singleton opens
 * windows or recomputes red tips, and the DataManager singleton holds shared state such as the
 * auction lists and the match state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;




public partial class NetManager : UnitySingleton<NetManager>, IManager {
    /// <summary>
    /// 时空裂缝相关
    /// </summary>
    private void OnCrystalWarMsg(CmdInfo cmd){
        // Only msgtype is read from this base message; every case below deserializes cmd.body
        // again as its own concrete type, so the payload must carry both layouts.
        MSGS2C_CRYSTAL c = MySerializer.Deserialize<MSGS2C_CRYSTAL>(cmd.body);
        switch (c.msgtype)
        {
            // Crystal status updates are dropped outright unless the client is in a map scene, so
            // nothing below runs in other scene types.
            case (int)CRYSTAL.SC_CRYSTAL_SYNC_CRYSTALSTATUS:
            {
                //	同步水晶状态
                if (SceneManager.CurClientSceneType != ClientSceneType.SCENE_MAP )
                    return;
                MSGS2C_CRYSTAL_SYNC_CRYSTALSTATUS sync_CrystalStatus = 
                    MySerializer.Deserialize<MSGS2C_CRYSTAL_SYNC_CRYSTALSTATUS>(cmd.body);
                // The battle map component is created lazily on the "combine_sence" GameObject the
                // first time a status arrives, and the same instance is reused afterwards;
                // GameObject.Find returns null when no object has that name.
                if (UnitySingleton<DataManager>.Instance.uiBattleMap == null)
                    UnitySingleton<DataManager>.Instance.uiBattleMap = GameObject.Find("combine_sence").AddComponent<UIBattleMap>();
                UnitySingleton<DataManager>.Instance.uiBattleMap.UpdateCrystal(sync_CrystalStatus);
                if (sync_CrystalStatus.status == 2)	//我方占领
                {
                }
                else if (sync_CrystalStatus.status == 1) //打开水晶
                {
                    // The message goes into the static field before Open, so a freshly opened
                    // window finds it already set; if the window is already showing, only the
                    // field changes.
                    UIBattle_ResP.info = sync_CrystalStatus;
                    if (!UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIBattle_ResP))
                        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIBattle_ResP);
                }

            }
            break;
        case (int)CRYSTAL.SC_CRYSTAL_SYNC_TEAMSTATUS:
            {
                //	同步阵营战况
               MSGS2C_CRYSTAL_SYNC_TEAMSTATUS sync_TeamStatus = 
                   MySerializer.Deserialize<MSGS2C_CRYSTAL_SYNC_TEAMSTATUS>(cmd.body);
                // The field is overwritten on every sync, and the window is opened only when it is
                // not already present, so repeated syncs never stack windows.
                UIBattle_TInfo.infoMsg = sync_TeamStatus;
                if(!UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIBattle_TInfo))
                    UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIBattle_TInfo);
            }
            break;
        case (int)CRYSTAL.SC_CRYSTAL_LEAVE_CRYSTAL:
            {
                //离开水晶
                MSGS2C_CRYSTAL_LEAVE_CRYSTAL leave_Crystal = 
                    MySerializer.Deserialize<MSGS2C_CRYSTAL_LEAVE_CRYSTAL>(cmd.body);
                // Status 1 only sets a hide flag on the resource window, and only when that window
                // exists.
                if (leave_Crystal.status == 1)
                {
                    if(UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIBattle_ResP))
                        UIBattle_ResP.bHide = true;
                }
                else if(leave_Crystal.status == 2)
                {
                }
            }
            break;
        case (int)CRYSTAL.SC_CRYSTAL_USE_CANNON:
            {
                MSGS2C_CRYSTAL_USE_CANNON use_Cannon = 
                    MySerializer.Deserialize<MSGS2C_CRYSTAL_USE_CANNON>(cmd.body);
            }
            break;
        case (int)CRYSTAL.SC_CRYSTAL_REFRESH_ALLCRYSTAL:
            {
                OnRefreshAllBattle(cmd);
            }
            break;
        case (int)CRYSTAL.SC_CRYSTAL_SYNC_CANNONSTATUS:
            {
             MSGS2C_CRYSTAL_SYNC_CANNONSTATUS sync_CannonStatus = 
                 MySerializer.Deserialize<MSGS2C_CRYSTAL_SYNC_CANNONSTATUS>(cmd.body);

            }
            break;
        // These labels come from a second enum, CRYSTAL_NEW, but share this switch on the same
        // int; C# rejects duplicate case values, so its values cannot collide with those of
        // CRYSTAL.
        case (int)CRYSTAL_NEW.SC_CRYSTAL_KILLRANKLIST: //击杀排名
            OnTradeWarKillRankMsg(cmd);
            break;
        case (int)CRYSTAL_NEW.SC_CRYSTAL_RESULT:
            {
                OnNewTradeBattleResult(cmd);
            }
            break;
        }
    }
    
    /// <summary>
    /// Ends a trade battle: the result is stored for the result window, the window is opened, and
    /// the player's match bookkeeping is returned to idle.
    /// </summary>
    void OnNewTradeBattleResult(CmdInfo cmd)
    {
        MSGS2C_CRYSTAL_RESULT crystal_Result =
            MySerializer.Deserialize<MSGS2C_CRYSTAL_RESULT>(cmd.body);
        UITradeBattleResult.msg = crystal_Result;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITradeBattleResult);
        // The match type, match state and battle map id are cleared together; SetMatchingShow runs
        // after the type and state reset, so anything it reads from DataManager already sees the
        // free state.
        UnitySingleton<DataManager>.Instance.matchType = GameMatchType.MatchType_NULL;
        UnitySingleton<DataManager>.Instance.matchState = MatchState.MatchState_Free;
        UnitySingleton<UIManager>.Instance.SetMatchingShow();
        UnitySingleton<DataManager>.Instance.battleMapID = 0;
    }

    void OnRefreshAllBattle(CmdInfo cmd)
    {
        MSGS2C_CRYSTAL_SYNC_ALLCRYSTALSTATUS sync_AllCrystalStatus = 
            MySerializer.Deserialize<MSGS2C_CRYSTAL_SYNC_ALLCRYSTALSTATUS>(cmd.body);
        // The loop is bounded by the message's num field rather than by the length of data, so
        // data must hold at least num entries.
        for (int i = 0 ; i < sync_AllCrystalStatus.num ; i++)
        {
            int state = 0;
            // Points become a three-way ownership state: 25 or below gives 1, 75 or above gives 2,
            // anything between gives 0. For example, 20 gives 1, 50 gives 0 and 80 gives 2.
            if (sync_AllCrystalStatus.data[i].points <= 25)
                state = 1;
            else if (sync_AllCrystalStatus.data[i].points >= 75)
                state = 2;
            // Entries are keyed by crystal id, so ids missing from this message keep their
            // previous state.
            UnitySingleton<DataManager>.Instance.battleResState[sync_AllCrystalStatus.data[i].id] = state;
        }
        // An already open bulwark window only gets its refresh flag; otherwise it is opened,
        // presumably reading battleResState on open.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UITreadeWarBlwarkC))
            UITradeWarBlwark.refreshUI = true;
        else 
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITreadeWarBlwarkC);

        UnitySingleton<UIManager>.Instance.UpdateBattleRes();
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIMap))
        {
            // The map's refresh flag is raised only while the map UI exists.
            UIMap.refreshBattleRes = true;
        }
    }
    
    void OnTradeWarKillRankMsg(CmdInfo cmd)
    {
        // Kill rankings feed the same team-info window as the team status sync, each through its
        // own static field, and the window is opened if missing.
        MSGS2C_CRYSTAL_KILLRANKLIST tKillRank = MySerializer.Deserialize<MSGS2C_CRYSTAL_KILLRANKLIST>(cmd.body);
        UIBattle_TInfo.killRank = tKillRank;
        if (!UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIBattle_TInfo))
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIBattle_TInfo);
    }

    /// <summary>
    /// 采集伽兰谷相关
    /// </summary>
    /// <param name="cmd"></param>
    private void OnCollectGoodsMsg(CmdInfo cmd)
    {
    }

    void OnMonthSignMsg(CmdInfo cmd)
    {
        // Monthly sign-in results are written into static fields of UIDayWelfare; CheckCanGet and
        // the global red-tip refresh run after each state change.
        MSGS2C_SIGN msg = MySerializer.Deserialize<MSGS2C_SIGN>(cmd.body);
        switch (msg.msgtype)
        {

            case (int)SIGN.SC_MONTHSIGN_GETINFO:
                {
                    UIDayWelfare.msg = MySerializer.Deserialize<MSGS2C_MONTHSIGN_GETINFO>(cmd.body);
                    UIDayWelfare.CheckCanGet();
                    UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
                } break;
            case (int)SIGN.SC_MONTHSIGN_DONE:
                {
                    UIDayWelfare.signDoneMsg = MySerializer.Deserialize<MSGS2C_MONTHSIGN_DONE>(cmd.body);
                    // Only the sign count is copied into the stored info message, so
                    // UIDayWelfare.msg must already hold an object, as the GETINFO case stores.
                    UIDayWelfare.msg.ucSignCount = UIDayWelfare.signDoneMsg.ucSignCount;
                    UIDayWelfare.CheckCanGet();

                    UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
                } break;
            case (int)SIGN.SC_MONTHSIGN_GETEXTRAREWARD:
                {
                    // Only the extra-reward reply is stored; no check or red-tip refresh follows
                    // it.
                    UIDayWelfare.getRewardMsg = MySerializer.Deserialize<MSGS2C_MONTHSIGN_GETEXTRAREWARD>(cmd.body);
                } break;
            case (int)SIGN.SC_MONTHSIGN_CLEARSIGN:
                {
                    // The clear case carries no payload of its own and just resets the welfare
                    // data.
                    UIDayWelfare.ClearData();
                } break;

        }
    }

    private void UpdateEnchantResult(CmdInfo cmd)
    {
    }

    /// <summary>
    /// 拍卖行相关
    /// </summary>
    /// <param name="cmd"></param>
    private void OnAuctionMsg(CmdInfo cmd)
    {
        // Auction messages are routed by msgtype to the helpers below; each helper deserializes
        // the body again as its own type.
        MSGS2C_AUCTION msgAuction = MySerializer.Deserialize<MSGS2C_AUCTION>(cmd.body);
        switch (msgAuction.msgtype)
        {
            case (int)AUCTION.SC_AUCTIONADDLIST: //客户端列表内容同步
                {
                    OnAuctionGoodsList(cmd);
                }
                break;
            case (int)AUCTION.SC_AUCTIONRETURN: // 客户端请求的返回网络数据（一口价，出价，一键购买是否成功fail）
                {
                }
                break;
            case (int)AUCTION.SC_AUCTIONCOMPLETE: //交易成功
                {
                    OnAuctionDel(cmd);
                }
                break;
            case (int)AUCTION.SC_AUCTIONPERSONALLIST: //发布中的商品
                {
                    OnMyAuction(cmd);
                }
                break;
            case (int)AUCTION.SC_AUCTIONLOG:  //拍卖日志
                {
                    OnAuctionLog(cmd);
                }
                break;
            case (int)AUCTION.SC_AUCTIONRET: //出售成功
                {
                    OnAuctionSell(cmd);
                }
                break;
            case (int)AUCTION.SC_AUCTIONPERSONALCOUNT:  //拍卖数量
                {
                    OnAuctionCount(cmd);
                }
                break;
            case (int)AUCTION.SC_AUCTIONREFERLIST:   //查看其他界面
                {
                    OnOtherSellInfo(cmd);
                }
                break;
        }
    }

    /// <summary>
    /// Builds the auction listing for one category, nType. AuctionGoodsList is the working list,
    /// and AuctionAllList keeps a per-category snapshot of it after each message.
    /// </summary>
    void OnAuctionGoodsList(CmdInfo cmd)
    {
        MSGS2C_AUCTIONADDLIST auctionList = MySerializer.Deserialize<MSGS2C_AUCTIONADDLIST>(cmd.body);
        // nClear 1 starts a fresh listing: the working list is emptied and the cached snapshot for
        // this category is dropped.
        if (auctionList.nClear == 1)
        {
            UnitySingleton<DataManager>.Instance.AuctionGoodsList.Clear();
            if (UnitySingleton<DataManager>.Instance.AuctionAllList.ContainsKey(auctionList.nType))
                UnitySingleton<DataManager>.Instance.AuctionAllList.Remove(auctionList.nType);
        }

        // num acts only as a has-data gate; the number of entries actually read comes from the
        // count at the head of the data blob.
        if (auctionList.num != 0)
        {
            BinarySerializer binaryDeserialize = new BinarySerializer(auctionList.data, 0);
            // The blob is a count followed by fixed-order records, so every read below must match
            // the server's layout exactly or all later fields shift.
            int listNum = binaryDeserialize.ReadInt();
            for (int i = 0; i < listNum; i++)
            {
                AuctionInfo info = new AuctionInfo();
                // Each record has these fields in order: auction id (uint), max price (int), time
                // left (uint), seller id (uint), an extra uint, and then the goods' base info.
                info.dwAuctionID = binaryDeserialize.ReadUInt();
                info.TagMaxPrice = binaryDeserialize.ReadInt();
                info.lefttime = binaryDeserialize.ReadUInt();
                info.strSellerId = binaryDeserialize.ReadUInt();
                // The value is read only to advance the stream past this field; skipping the read
                // would misalign SetBaseInfo.
                UInt32 glt = binaryDeserialize.ReadUInt();  //暂时没用到
                Goods good = new Goods();
                // SetBaseInfo reads the goods' data from the same stream and leaves the position
                // at the start of the next record.
                good.SetBaseInfo(binaryDeserialize);
                info.goods = good;

                // Without nClear 1 the entries are appended, so the listing builds up across
                // messages; for example, 10 entries with nClear 1 and then 10 more with nClear 0
                // leave 20 in both the working list and the snapshot.
                UnitySingleton<DataManager>.Instance.AuctionGoodsList.Add(info);
            }

            if (UnitySingleton<DataManager>.Instance.AuctionAllList.ContainsKey(auctionList.nType))
            {
                // The dictionary stores a copy of AuctionGoodsList, so a later Clear on
                // AuctionGoodsList leaves the list stored here as it is.
                UnitySingleton<DataManager>.Instance.AuctionAllList[auctionList.nType] = new List<AuctionInfo>(UnitySingleton<DataManager>.Instance.AuctionGoodsList);
            }
            else
            {
                UnitySingleton<DataManager>.Instance.AuctionAllList.Add(auctionList.nType, new List<AuctionInfo>(UnitySingleton<DataManager>.Instance.AuctionGoodsList));
            }
            binaryDeserialize = null;
        }

        // Only nClear 2 raises the buy-window refresh flag, and the selection refresh flag only
        // while a selection is active; nClear 2 does not empty anything.
        if (auctionList.nClear == 2)
        {
            UIAuctionBuy.bRefreshAucList = true;
            if (UIAuction.startSelect)
                UIAuction.refreshSelect = true;
        }
    }

    //拍卖成功
    void OnAuctionDel(CmdInfo cmd)
    {
        MSGS2C_AUCTIONCOMPLETE auctionComplete = MySerializer.Deserialize<MSGS2C_AUCTIONCOMPLETE>(cmd.body);

        // nType 1 shows tip 150558 and lowers the player's active-listing count; any other type
        // shows tip 150557 and leaves the count unchanged.
        if(auctionComplete.nType == 1)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150558));
            // This decrement pairs with the increment in OnAuctionSell; OnAuctionCount later
            // overwrites the count with the server's total.
            UnitySingleton<DataManager>.Instance.AuctionSellCount--;
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150557));
        }

        // The auction window is told which auction id changed only while it is open.
        if(UnitySingleton<UIManager>.Instance.UIisOpen(UI_ID_NAME.UIAuction))
        {
            UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIAuction).GetComponent<UIAuction>().UpdateGoods(auctionComplete.AuctionID);
        }
    }

    //发布中的商品
    void OnMyAuction(CmdInfo cmd)
    {
        MSGS2C_AUCTIONPERSONALLIST auctionComplete = MySerializer.Deserialize<MSGS2C_AUCTIONPERSONALLIST>(cmd.body);
        // The player's own listings are always replaced in full, and unlike the goods list no num
        // gate is applied before reading the blob.
        UnitySingleton<DataManager>.Instance.AuctionSellList.Clear();
        BinarySerializer binaryDeserialize = new BinarySerializer(auctionComplete.data, 0);
        int listNum = binaryDeserialize.ReadInt();
        for (int i = 0; i < listNum; i++)
        {
            AuctionInfo info = new AuctionInfo();
            // This record layout has no seller id: id, max price, time left, an extra uint, then
            // the goods.
            info.dwAuctionID = binaryDeserialize.ReadUInt();
            info.TagMaxPrice = binaryDeserialize.ReadInt();
            info.lefttime = binaryDeserialize.ReadUInt();
            UInt32 glt = binaryDeserialize.ReadUInt();  //暂时没用到
            Goods good = new Goods();
            good.SetBaseInfo(binaryDeserialize);
            info.goods = good;

            UnitySingleton<DataManager>.Instance.AuctionSellList.Add(info);
        }

        UIAuction.refreshSelling = true;
    }              
    //交易日志
    void OnAuctionLog(CmdInfo cmd)
    {
        MSGS2C_AUCTIONLOG auctionComplete = MySerializer.Deserialize<MSGS2C_AUCTIONLOG>(cmd.body);
        // The log is replaced in full with the first num entries of data.
        UnitySingleton<DataManager>.Instance.AuctionLogList.Clear();
        for (int i = 0; i < auctionComplete.num; i++)
        {
            UnitySingleton<DataManager>.Instance.AuctionLogList.Add(auctionComplete.data[i]);
        }
        UIAuction.refreshLog = true;
        // nType 1 flags the buy log for refresh; any other value flags the sell log.
        if (auctionComplete.nType == 1)
            UIAuctionBuy.bRefreshLogBuy = true;
        else
            UIAuctionBuy.bRefreshLogSell = true;
    }

    void OnAuctionSell(CmdInfo cmd)
    {
        MSGS2C_AUCTIONRET auctionRet = MySerializer.Deserialize<MSGS2C_AUCTIONRET>(cmd.body);
        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150559));
        UIAuctionSell.bRefreshSell = true;
        // A successful sale raises the local listing count by one without waiting for a full count
        // message.
        UnitySingleton<DataManager>.Instance.AuctionSellCount++;
    }           


    void OnAuctionCount(CmdInfo cmd)
    {
        MSGS2C_AUCTIONPERSONALCOUNT auctionComplete = MySerializer.Deserialize<MSGS2C_AUCTIONPERSONALCOUNT>(cmd.body);
        // The server total replaces whatever the local increments and decrements produced.
        UnitySingleton<DataManager>.Instance.AuctionSellCount = auctionComplete.num;
    }


    void OnOtherSellInfo(CmdInfo cmd)
    {
        MSGS2C_AUCTIONREFERLIST auctionComplete = MySerializer.Deserialize<MSGS2C_AUCTIONREFERLIST>(cmd.body);
        UnitySingleton<DataManager>.Instance.OtherSellInfoList.Clear();
        // The price info for the goods index is updated before the list of other sellers' offers
        // is rebuilt from the blob.
        UnitySingleton<DataManager>.Instance.UpDateOsPriceInfo(auctionComplete.nGoodeIndex, auctionComplete.ucUnitPirceType, auctionComplete.fUnitPrice);
        BinarySerializer binaryDeserialize = new BinarySerializer(auctionComplete.data, 0);
        int listNum = binaryDeserialize.ReadInt();
        for(int i = 0;i < listNum; i++)
        {
            OtherSellInfo info = new OtherSellInfo();
            // Each offer record is a price (int), an extra uint, then the goods' base info, with
            // no auction id or time fields.
            info.TagMaxPrice = binaryDeserialize.ReadInt();
            UInt32 glt = binaryDeserialize.ReadUInt();  //暂时没用到
            Goods good = new Goods();
            good.SetBaseInfo(binaryDeserialize);
            info.goods = good;

            UnitySingleton<DataManager>.Instance.OtherSellInfoList.Add(info);
        }
        // The sell window's flag is set only when the auction UI exists, so offers arriving with
        // it closed just sit in OnlySellInfoList.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIAuction))
            UIAuctionSell.bRefreshOsInfo = true;
    }
    

    void OnGodsDusk(CmdInfo cmd)
    {
    }

    void UpdateGodsDuskMatchState(MSGS2C_GODSTWILIGHT_SYNCMATCHSTATUS msg)
    {
    }

    /// <summary>
    /// 悬赏系统相关应答
    /// </summary>
    /// <param name="cmd"></param>
    void OnXuanShang(CmdInfo cmd)
    {
        // Bounty replies mostly forward their payload to static members of UIXuanShang; some cases
        // carry no data beyond msgtype.
        MSGS2C_REWARDQUEST msg = MySerializer.Deserialize<MSGS2C_REWARDQUEST>(cmd.body);
        switch (msg.msgtype)
        {
            case (int)XUANSHANG.SC_NEWDAYQUEST: //刷新悬赏信息
                {
                    UIXuanShang.NewData();
                } 
                break;  
            case (int)XUANSHANG.SC_QUERYREWARDQUESTDETAIL: //返回完整任务日志
                {
                    MSGS2C_QUERYREWARDQUESTDETAIL TrifleMessage = MySerializer.Deserialize<MSGS2C_QUERYREWARDQUESTDETAIL>(cmd.body);
                    UIXuanShang.Open(TrifleMessage);
                } break; 
            case (int)XUANSHANG.SC_ON_REFRESHSTARREWARDQUEST: //刷新一条悬赏
                {
                    MSGS2C_REFRESHSTARREWARDQUEST TrifleMessage = MySerializer.Deserialize<MSGS2C_REFRESHSTARREWARDQUEST>(cmd.body);
                    UIXuanShang.SetData(TrifleMessage);
                } break; 
            case (int)XUANSHANG.SC_QUESTFINISHED:	//完成悬赏
                {
                    UIXuanShang.Finished();
                } break; 
            case (int)XUANSHANG.SC_ON_COMPLETEREWARDTURNTABLE:	//返回完成悬赏获得的金币
                {
                    MSGS2C_COMPLETEREWARDTURNTABLE TrifleMessage = MySerializer.Deserialize<MSGS2C_COMPLETEREWARDTURNTABLE>(cmd.body);
                    UIXuanShang.GoldNum = TrifleMessage.nGold;
                } break;
            case (int)XUANSHANG.SC_AUTO_UPDATE_STAR:	//同步悬赏自动操作状态
                {
                    MSGS2C_AUTO_UPDATE_STAR TrifleMessage = MySerializer.Deserialize<MSGS2C_AUTO_UPDATE_STAR>(cmd.body);
                    // The state value is written before its flag, so whatever sees the flag reads
                    // the new value.
                    UIXuanShang.AutoStateValue = TrifleMessage.nState;
                    UIXuanShang.bAutoStateValue = true;
                } break;
            case (int)XUANSHANG.SC_REJECT_AUTO_GOLD_UPDATE:
                {
                    // This case reads no payload and only turns the auto gold state off.
                    UIXuanShang.bAutoLJState = false;
                } break;
        }
    }
    //问答活动
    public void OnQuestion(CmdInfo info)
    {
        MSGS2C_ASKANSWER msgbase = MySerializer.Deserialize<MSGS2C_ASKANSWER>(info.body);
        switch (msgbase.msgtype)
        {
            case (int)QuestionActivity.SC_questionInfo:
                // Question data is handed to the quiz UI before RealOpen, so the window opens with
                // the question in place.
                MSGS2C_ASKANSWERINFO msg = MySerializer.Deserialize<MSGS2C_ASKANSWERINFO>(info.body);
                UIQA.SetData(msg);
                UnitySingleton<UIManager>.Instance.RealOpen(UI_ID_NAME.UIQA);
                break;
            case (int)QuestionActivity.SC_rightanswerInfo:
                MSGS2C_ASKANSWERRESULT msgResult =
                    MySerializer.Deserialize<MSGS2C_ASKANSWERRESULT>(info.body);
                UIQA.SetAnswerResult(msgResult);
                // After an answer result, the next question is requested through TryNext after a
                // delay rather than at once.
                StartCoroutine(TryNext());
                break;
        }
    }

    /// <summary>
    /// Waits two seconds after an answer result, then asks for the next question only if no other
    /// question has arrived meanwhile.
    /// </summary>
    private IEnumerator TryNext()
    {
        // The current question index is stored in the shared field tempaskIndex so it can be
        // compared after the wait.
        tempaskIndex = UIQA.askIndex;
        yield return new WaitForSeconds(2);
        // The request is skipped if askIndex changed during the wait or if the main player's
        // "AskAndAnswer" value is non-zero.
        if (tempaskIndex == UIQA.askIndex && PlayerManager.Instance.MainPlayer.GetIntData("AskAndAnswer") == 0)
        {
            UIQA.AskData(false);
        }
    }

    /// <summary>
    /// 系统开关的应答
    /// </summary>
    /// <param name="cmd"></param>
	void OnSwich(CmdInfo cmd)
    {
        MSGS2C_CLIENTSWITCHINFO msgSwich = MySerializer.Deserialize<MSGS2C_CLIENTSWITCHINFO>(cmd.body);
        // When no app config is loaded, the switch value is dropped rather than stored.
        if (DataManager.AppConfig != null)
        {
            // The value is narrowed to a byte; in C#'s default unchecked context only the low 8
            // bits are kept, so for example 256 becomes 0.
            DataManager.AppConfig.SetSwich(msgSwich.nType, (byte)msgSwich.nValue);
        }
    }
    /// <summary>
    /// 请求开关
    /// </summary>
    /// <param name="funID"></param>
    public void RequestSwich(int funID)
    {
        // The request carries only the function id as nType.
        MSGC2S_QUESTCLIENTSWITCH msg = new MSGC2S_QUESTCLIENTSWITCH();
        msg.nType = funID;

        SendMsg<MSGC2S_QUESTCLIENTSWITCH>(msg);
    }

    /// <summary>
    /// 红包相关应答
    /// </summary>
    /// <param name="cmd"></param>
    public void OnHongBao(CmdInfo cmd)
    {
        // Red packet replies are forwarded to static handlers on UIHongBao for state, received
        // packets, notices and send counts.
        MSGS2C_REDPACKET msgHongBao = MySerializer.Deserialize<MSGS2C_REDPACKET>(cmd.body);
        switch (msgHongBao.msgtype)
        {
            case (int)HONGBAO.SC_REDPACKET_STATE:
                {
                    MSGS2C_REDPACKET_STATE msgHongBaoState = MySerializer.Deserialize<MSGS2C_REDPACKET_STATE>(cmd.body);
                    UIHongBao.OnHongBaoState(msgHongBaoState);
                } break;
            case (int)HONGBAO.SC_REDPACKET_RESULT:
                {
                    MSGS2C_REDPACKET_RESULT msgHongBaoResult = MySerializer.Deserialize<MSGS2C_REDPACKET_RESULT>(cmd.body);
                } break;
            case (int)HONGBAO.SC_REDPACKET_RECEIVED:
                {
                    MSGS2C_REDPACKET_RECEIVED msgHongBaoInfo = MySerializer.Deserialize<MSGS2C_REDPACKET_RECEIVED>(cmd.body);
                    UIHongBao.OnHongBaoInfo(msgHongBaoInfo);
                } break;
            case (int)HONGBAO.SC_REDPACKET_NOTICE:
                {
                    MSGS2C_REDPACKET_NOTICE msgHongBaoLogs = MySerializer.Deserialize<MSGS2C_REDPACKET_NOTICE>(cmd.body);
                    UIHongBao.OnLogs(msgHongBaoLogs);
                } break;
            case (int)HONGBAO.SC_REDPACKET_SENDCOUNT:
                {
                    MSGS2C_REDPACKET_SENDCOUNT msgHongBaoLimitMoney = MySerializer.Deserialize<MSGS2C_REDPACKET_SENDCOUNT>(cmd.body);
                    UIHongBao.OnLimitMoney(msgHongBaoLimitMoney);
                }
                break;
        }
    }

    /// <summary>
    /// 圣痕相关
    /// </summary>
    private void OnShengHenMsg(CmdInfo cmd)
    {
        MSGS2C_STIGMATA msg = MySerializer.Deserialize<MSGS2C_STIGMATA>(cmd.body);
        // Without a main player the whole stigmata message is ignored, since every case writes
        // into that player.
        if (PlayerManager.Instance.MainPlayer == null)
            return;

        switch (msg.msgtype)
        {
            case (int)SHENGHEN.SC_S2C_STIGMATA_LEVELEXP:
                {
                    MSGS2C_STIGMATA_LEVELEXP tempMsg = MySerializer.Deserialize<MSGS2C_STIGMATA_LEVELEXP>(cmd.body);
                    // A null concrete message ends the handler with no UI flag raised.
                    if (tempMsg == null)
                        return;

                    PlayerManager.Instance.MainPlayer.SetSHLevelInfo(tempMsg);

                    UIshenghen.IsRefreshUI = true;
                    UIshenghen.SetAllCheckRed();
                }
                break;
            case (int)SHENGHEN.SC_S2C_STIGMATA_STOREHP:
                {
                    MSGS2C_STIGMATA_STOREHP tempMsg = MySerializer.Deserialize<MSGS2C_STIGMATA_STOREHP>(cmd.body);
                    if (tempMsg == null)
                        return;
                    // The HP refresh flag is raised just before the stored HP is set, both in this
                    // same handler call.
                    UITopLeft_New.IsRefreshSHHPValue = true;
                    PlayerManager.Instance.MainPlayer.SetSHCurHP(tempMsg);
                }
                break;
            case (int)SHENGHEN.SC_S2C_STIGMATA_STAREXP:
                {
                    MSGS2C_STIGMATA_STAREXP tempMsg = MySerializer.Deserialize<MSGS2C_STIGMATA_STAREXP>(cmd.body);
                    if (tempMsg == null)
                        return;

                    // A star change updates the player and then refreshes three windows; the
                    // red-tip checks run beside the refresh flags.
                    PlayerManager.Instance.MainPlayer.SetSHStairsInfo(tempMsg);

                    UIshenghen.IsRefreshUI = true;
                    UISHshengjie.CheckSJRed();
                    UISHshengjie.IsRefreshUI = true;
                    UISHfenjie.CheckRed();
                    UISHfenjie.IsRefreshUI = true;
                }
                break;
            case (int)SHENGHEN.SC_S2C_STIGMATA_SKILLUP:
                {
                    MSGS2C_STIGMATA_SKILLUP tempMsg = MySerializer.Deserialize<MSGS2C_STIGMATA_SKILLUP>(cmd.body);
                    if (tempMsg == null)
                        return;
                    PlayerManager.Instance.MainPlayer.SetSHSkillInfo(tempMsg);

                    UIshenghen.IsRefreshUI = true;
                    UISHSkill.IsRefreshUI = true;
                    UISHSkill.CheckRed();
                }
                break;
            case (int)SHENGHEN.SC_S2C_STIGMATA_LEVELUP_RETURN:
                {
                    MSGS2C_STIGMATA_LEVELUP_RETURN tempMsg = MySerializer.Deserialize<MSGS2C_STIGMATA_LEVELUP_RETURN>(cmd.body);
                    if (tempMsg == null)
                        return;
                    // Level-up and star replies only trigger effects; their payload is not used
                    // beyond the null check.
                    UIshenghen.IsShowEffect = true;
                }
                break;
            case (int)SHENGHEN.SC_S2C_STIGMATA_STAR_RETURN:
                {
                    MSGS2C_STIGMATA_STAR_RETURN tempMsg = MySerializer.Deserialize<MSGS2C_STIGMATA_STAR_RETURN>(cmd.body);
                    if (tempMsg == null)
                        return;
                    UISHshengjie.IsShowEffect = true;
                }
                break;
        }
    }

    /// <summary>
    /// 圣物相关
    /// </summary>
    private void OnShengwuMsg(CmdInfo cmd)
    {
        MSGS2C_SHENGWU msg = MySerializer.Deserialize<MSGS2C_SHENGWU>(cmd.body);
        // As with stigmata, relic messages are ignored when there is no main player.
        if (PlayerManager.Instance.MainPlayer == null)
            return;

        switch (msg.msgtype)
        {
            case (int)SHENGWU.SC_S2C_SHENGWU_ACTIVATE:
                {
                    MSGS2C_SHENGWU_ACTIVATE tempMsg = MySerializer.Deserialize<MSGS2C_SHENGWU_ACTIVATE>(cmd.body);
                    if (tempMsg == null)
                        return;
                    PlayerManager.Instance.MainPlayer.SetShengWuJHInfo(tempMsg);

                    UIShengwu.IsRefreshUI = true;
                    UIShengwu.IsReFreshItem = true;
                }
                break;
            case (int)SHENGWU.SC_S2C_SHENGWU_LVUP:
                {
                    MSGS2C_SHENGWU_LVUP tempMsg = MySerializer.Deserialize<MSGS2C_SHENGWU_LVUP>(cmd.body);
                    if (tempMsg == null)
                        return;
                    PlayerManager.Instance.MainPlayer.SetShengwuLvInfo(tempMsg);
                    // The level-up message is also kept on the enhance window, which then
                    // refreshes along with the main relic window.
                    UISwQH.qhMsg = tempMsg;
                    UISwQH.IsRefreshUI = true;
                    UIShengwu.IsRefreshUI = true;
                    UIShengwu.IsReFreshItem = true;
                }
                break;
            case (int)SHENGWU.SC_S2C_SHENGWU_HUANLING:
                {
                    MSGS2C_SHENGWU_HUANLING tempMsg = MySerializer.Deserialize<MSGS2C_SHENGWU_HUANLING>(cmd.body);
                    if (tempMsg == null)
                        return;
                    PlayerManager.Instance.MainPlayer.SetShengwuHLInfo(tempMsg);
                    UISwHL.IsRefreshUI = true;
                    UIShengwu.IsRefreshUI = true;
                    UIShengwu.IsReFreshItem = true;
                }
                break;
            case (int)SHENGWU.SC_S2C_SHENGWU_DECOMPOSE:
                {
                    MSGS2C_SHENGWU_DECOMPOSE tempMsg = MySerializer.Deserialize<MSGS2C_SHENGWU_DECOMPOSE>(cmd.body);
                    if(tempMsg == null)
                        return;
                    UISwFJ.ClearPriceNum();
                    // After decomposing, the decompose window refreshes if the player still has
                    // relic goods and is closed otherwise.
                    if (PlayerManager.Instance.MainPlayer.GetShengWuGoodsList().Count > 0)
                    {
                        UISwFJ.IsRefreshUI = true;
                    }
                    else
                    {
                        UISwFJ.IsCloseUI = true;
                    }
                    UIShengwu.IsRefreshUI = true;
                }
                break;
        }
    }

    /// <summary>
    /// 专精相关
    /// </summary>
    private void OnZhuanjinMsg(CmdInfo cmd)
    {
        MSGS2C_SPEC msg = MySerializer.Deserialize<MSGS2C_SPEC>(cmd.body);
        if (PlayerManager.Instance.MainPlayer == null)
            return;

        switch (msg.msgtype)
        {
            case (int)ZHUANJIN.SC_ZHUANJINLEVLEUP:
                {
                    // Mastery messages use MSG_LOGIC2C types; each case deserializes and
                    // null-checks before touching the player or the UI.
                    MSG_LOGIC2C_ZHULING_LEVEUP tempMsg = MySerializer.Deserialize<MSG_LOGIC2C_ZHULING_LEVEUP>(cmd.body);
                    if (tempMsg == null)
                        return;
                    PlayerManager.Instance.MainPlayer.SetZJFoseterLevel(tempMsg);
                    UIMastery.CheckAllRedTip();
                    UIZJFoster.IsRefreshUI = true;
                }
                break;
            case (int)ZHUANJIN.SC_ZHUANJINUPGRADE:
                {
                    MSG_LOGIC2C_SPEC_LEVEUP tempMsg = MySerializer.Deserialize<MSG_LOGIC2C_SPEC_LEVEUP>(cmd.body);
                    if (tempMsg == null)
                        return;
                    UIMastery.CheckAllRedTip();
                    UIMastery.IsRefreshUI = true;
                    UIMastery.IsRefreshRed = true;

                }
                break;
            case (int)ZHUANJIN.SC_ZHUANFUBEN:
                {
                    MSG_LOGIC2C_FUBEN_LEVEUP tempMsg = MySerializer.Deserialize<MSG_LOGIC2C_FUBEN_LEVEUP>(cmd.body);
                    if (tempMsg == null)
                        return;

                    UIMastery.CheckAllRedTip();
                }
                break;
            case (int)ZHUANJIN.SC_SAODANGZHUANFUBEN:
                {
                    MSG_LOGIC2C_FUBEN_SAODANG tempMsg = MySerializer.Deserialize<MSG_LOGIC2C_FUBEN_SAODANG>(cmd.body);
                    if (tempMsg == null)
                        return;

                    // A sweep shows tip 900323, records the swept level from number, and refreshes
                    // both sweep windows; ShowId is set to 1 before the sweep window's refresh
                    // flag.
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900323));

                    UIFKSweep.lv = tempMsg.number;
                    UIMastery.CheckAllRedTip();
                    UIFKSY.IsRefrshUI = true;

                    UIFKSweep.ShowId = 1;
                    UIFKSweep.IsRefrshUI = true;
                }
                break;
        }
    }

    /// <summary>
    /// 随机Boss相关
    /// </summary>
    /// <param name="cmd"></param>
    void OnRandomBossPosMsg(CmdInfo cmd)
    {
        MSGS2C_RANDBOSSPOS_LIST msg = MySerializer.Deserialize<MSGS2C_RANDBOSSPOS_LIST>(cmd.body);
        if (msg == null)
            return;
        // The boss positions are always stored, so a map opened later can read them, but the map
        // is only flagged for refresh while it exists.
        UIMap.ranBossMsg = msg;

        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIMap))
        {
            UIMap.IsRefreshRanBoss = true;
        }
    }

    /// <summary>
    /// 封印降魔相关
    /// </summary>
    /// <param name="cmd"></param>
    private void OnLevelFengYinMsg(CmdInfo cmd)
    {
        MSGS2C_FENGYIN_INFO msg = MySerializer.Deserialize<MSGS2C_FENGYIN_INFO>(cmd.body);
        if (msg == null)
            return;
        UILevelF.msg = msg;
        // The openclose value controls the seal entry in the top-left UI, and that panel is
        // flagged on every message.
        UITopLeft_New.IsOpen = msg.openclose;
        UITopLeft_New.IsRefrshLevelFY = true;
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UILevelF))
        {
            UILevelF.IsRefreshUI = true;
        }
    }

    private void OnInviteInfoMsg(CmdInfo cmd)
    {
        MSGS2C_INVITECODE_INFO msg = MySerializer.Deserialize<MSGS2C_INVITECODE_INFO>(cmd.body);
        if (msg == null)
            return;
        // Invite info is only stored; no refresh flag is raised.
        UINewInviteF.infoMsg = msg;
    }

    private void OnInviteCodeMsg(CmdInfo cmd)
    {
        MSGS2C_INVITECODE_BINDRESULT msg = MySerializer.Deserialize<MSGS2C_INVITECODE_BINDRESULT>(cmd.body);
        if (msg == null)
            return;
        UINewInviteF.rMsg = msg;
        // Invite refreshes are gated on the social mail UI being present, not on the invite window
        // itself.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UISocialMail))
        {
            UINewInviteF.IsRefreshUI = true;
        }

    }
    private void OnInviteAddPlayerMsg(CmdInfo cmd)
    {
        MSGS2C_INVITECODE_ADDPLAYER msg = MySerializer.Deserialize<MSGS2C_INVITECODE_ADDPLAYER>(cmd.body);
        if (msg == null)
            return;
        UINewInviteF.aMsg = msg;
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UISocialMail))
        {
            UINewInviteF.IsRefreshUI = true;
        }
    }
    //奖励
    private void OnInviteShowListMsg(CmdInfo cmd)
    {
        MSGS2C_INVITECODE_REWARDLIST msg = MySerializer.Deserialize<MSGS2C_INVITECODE_REWARDLIST>(cmd.body);
        if (msg == null)
            return;

        UIFriendRebate.myMsg = msg;
        // Each rebate message stores its payload and then rechecks red tips for both the rebate
        // window and the recharge activity.
        UITopRight_Btn.refreshRecActiveShow = true;
        UIFriendRebate.CheckRedTip();
        UIRechargeActive.CheckRed();
    }

    private void OnInviteAddRewardMsg(CmdInfo cmd)
    {
        MSGS2C_INVITECODE_ADDREWARD msg = MySerializer.Deserialize<MSGS2C_INVITECODE_ADDREWARD>(cmd.body);
        if (msg == null)
            return;

        UIFriendRebate.addMsg = msg;
        UIFriendRebate.IsRefreshList = true;
        UIFriendRebate.CheckRedTip();
        UIRechargeActive.CheckRed();
    }

    private void OnInviteGetRetrueMsg(CmdInfo cmd)
    {
        MSGS2C_INVITECODE_GETREWARDRESULT msg = MySerializer.Deserialize<MSGS2C_INVITECODE_GETREWARDRESULT>(cmd.body);
        if (msg == null)
            return;
        UIFriendRebate.rMsg = msg;
        // The claim result is shared with both the rebate window and its list items.
        Item_Rebate.msg = msg;
        UIFriendRebate.IsRefreshUI = true;
        UIFriendRebate.CheckRedTip();
        UIRechargeActive.CheckRed();
    }

    /// <summary>
    /// 跨服问答相关
    /// </summary>
    /// <param name="cmd"></param>
    private void OnKFQYMSG(CmdInfo cmd)
    {
        MSGS2C_MSERVERANSWER MSG = MySerializer.Deserialize<MSGS2C_MSERVERANSWER>(cmd.body);

        // Cross-server quiz messages are routed by msgtype; the answer-submitted case needs no
        // payload.
        switch (MSG.msgtype)
        {
            case (int)UICommonDefine.KFWD.eServerAnswer_RankList:       //排行
                KFQY_RankList(cmd);
                break;
            case (int)UICommonDefine.KFWD.eServerAnswer_SelfInfo:       //玩家自身信息刷新
                KFQY_SelfInfo(cmd);
                break;
            case (int)UICommonDefine.KFWD.eServerAnswer_Question:       //服务器广播题目
                KFQY_Question(cmd);
                break;
            case (int)UICommonDefine.KFWD.eServerAnswer_Support:        //服务器广播圣君题目支持情况
                KFQY_Support(cmd);
                break;
            case (int)UICommonDefine.KFWD.eServerAnswer_QA_SelectSuccess:   //提交答案返回
                KFQY_QA_AnswerSuccess();
                break;


        }
    }
   
    private void KFQY_RankList(CmdInfo cmd)
    {
        MSGS2C_MSERVERANSWER_RANKLIST MSG = MySerializer.Deserialize<MSGS2C_MSERVERANSWER_RANKLIST>(cmd.body);
        UIKFQY_Rank.S2C_Response(MSG);
    }

    private void KFQY_SelfInfo(CmdInfo cmd)
    {
        MSGS2C_MSERVERANSWER_SELFINFO MSG = MySerializer.Deserialize<MSGS2C_MSERVERANSWER_SELFINFO>(cmd.body);
        // Self info is kept in the kfqy_SelfInfo field as well as feeding the rank index and two
        // refresh flags.
        kfqy_SelfInfo = MSG;
        UIKFQY_Rank.myRankIndex = MSG.selfrank;

        UILeft_new.refreshSelfInfo_KFQY = true;

        UIKFQA.RefreshGoldCount = true;
    }
    private void KFQY_Question(CmdInfo cmd)
    {
        MSGS2C_MSERVERANSWER_QUESTION MSG = MySerializer.Deserialize<MSGS2C_MSERVERANSWER_QUESTION>(cmd.body);
        UIKFQA.S2C_QuestionGet(MSG);
    }
    private void KFQY_Support(CmdInfo cmd)
    {
        MSGS2C_MSERVERANSWER_SUPPORT MSG = MySerializer.Deserialize<MSGS2C_MSERVERANSWER_SUPPORT>(cmd.body);
        UIKFQA.S2C_AnswerSupportRate(MSG);
    }
    private void KFQY_QA_AnswerSuccess()
    {
        UIKFQA.AnswerSelectSuccess = true;
    }

	/// <summary>
	/// 魔神祭坛
	/// </summary>
	/// <param name="cmd"></param>
	private void OnSealMSG(CmdInfo cmd)
	{
		MSGS2C_SEAL MSG = MySerializer.Deserialize<MSGS2C_SEAL>(cmd.body);
		// Altar messages are dispatched by msgtype to the seal handlers.
		switch (MSG.msgtype)
		{
		case (int)DEVILSEALED.DEVILSEALED_LEVELUP:      //升级
			Seal_LevelUp(cmd);
			break;
		case (int)DEVILSEALED.DEVILSEALED_FORMULAUSE:   //解封
			Seal_Use(cmd);
			break;
		case (int)DEVILSEALED.DEVILSEALED_INFO:         //客户端打开界面时请求
			Seal_Info(cmd);
			break;
		}
	}

	private void Seal_Info(CmdInfo cmd)
	{
		MSGS2C_SEAL_INFO MSG = MySerializer.Deserialize<MSGS2C_SEAL_INFO>(cmd.body);
		UIDevilSealed.S2C_SealInfo(MSG);
		// The global red-tip refresh runs after the altar UI has taken the new data, so the tips
		// reflect it.
		UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
	}
	private void Seal_LevelUp(CmdInfo cmd)
	{
		MSGS2C_SEAL_ACTIVATE MSG = MySerializer.Deserialize<MSGS2C_SEAL_ACTIVATE>(cmd.body);
		UIDevilSealed.S2C_Upgrade(MSG);
		UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
	}
}
