/*
 * Handles server-to-client messages for equipment upgrades, genie growth, pets and social
 * relations. Four dispatchers (OnUpgrade, OnPetGenieMsg, OnPetMsg, OnSocial) each deserialize the
 * command body as a small header type only to read a subtype field. They then pass the same
 * CmdInfo to a sub-handler, which deserializes the same bytes again as its own message type.
 * Sub-handlers write the new state into the main player through PlayerManager or into DataManager
 * lists and fields. They then set static flags on UI classes and often ask UIManager to redraw red
 * tips. Subtype values with no matching case are ignored.
 */
using UnityEngine;
using System.Text;
public partial class NetManager : UnitySingleton<NetManager>,IManager
{
    /// <summary>
    /// Reads only msgtype from the header and routes 1, 2 and 3; any other value does nothing. Each
    /// sub-handler re-reads cmd.body as its own type, so the header type has to parse from the same
    /// bytes.
    /// </summary>
    void OnUpgrade(CmdInfo cmd)
    {
        MSGS2C_UPGRADE msg = MySerializer.Deserialize<MSGS2C_UPGRADE>(cmd.body);
        switch (msg.msgtype)
        {
            case 1:
                OnGoodsUpgrade(cmd);
                break;
            case 2:
                GoodUpdate(cmd);
                break;
            case 3:
                StrenthResult(cmd);
                break;
        }
    }

    /// <summary>
    /// Acts only when the equipment window is loaded; otherwise the upgrade info is dropped and red
    /// tips are not redrawn here.
    /// </summary>
    void OnGoodsUpgrade(CmdInfo cmd)
    {
        MSGS2C_UPGRADEINFO msg = MySerializer.Deserialize<MSGS2C_UPGRADEINFO>(cmd.body);
        if (null != UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIEquipment))
        {
            UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIEquipment).GetComponent<UIEquipment>().ShowUpgradeGoods(msg);
            UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
        }
    }

    /// <summary>
    /// Updates one owned goods item in place from a raw byte block, then flags whichever UI shows
    /// the page the item sits on.
    /// </summary>
    void GoodUpdate(CmdInfo cmd)
    {
        MSGS2C_UPDATEGOODSPRO msg = MySerializer.Deserialize<MSGS2C_UPDATEGOODSPRO>(cmd.body);
        // Stays 0 when there is no main player, so neither refresh flag below is set in that case.
        int pageIndex = 0;
        if (null != UnitySingleton<PlayerManager>.Instance.MainPlayer)
        {
            // GetPlayerGoods reports, through pageIndex, which page holds the item.
            var goods = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPlayerGoods((int)msg.nGoodsID, out pageIndex);
            // The raw update bytes are wrapped in a BinarySerializer starting at offset 0, and the
            // goods object parses its own changed fields from it.
            BinarySerializer ser = new BinarySerializer(msg.data,0);
            goods.GoodsUpdate(ser,pageIndex);
            // Page 1 flags the package view and page 2 the role equipment view; any other page
            // sets no flag.
            if (pageIndex == 1)
            {
                UI_Package.bRefreshPageData = true;
            }
            else if (pageIndex == 2)
            {
                UIRoleEquip.bRefreshUI = true;
            }
        }
    }

    /// <summary>
    /// Refreshes upgrade state and red tips and force-plays sound 2008 for every result. The result
    /// panel is shown only when UIisOpen reports the equipment window open.
    /// </summary>
    void StrenthResult(CmdInfo cmd)
    {
        MSGS2C_UPGRADERESULT msg = MySerializer.Deserialize<MSGS2C_UPGRADERESULT>(cmd.body);
        UIUpgrade.CheckUpgrade();
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
        UnitySingleton<SoundManager>.Instance.PlaySoundForce(2008, false);
        if (UnitySingleton<UIManager>.Instance.UIisOpen(UI_ID_NAME.UIEquipment))
        {
            UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIEquipment).GetComponent<UIEquipment>().ShowUpgradeResult();
        }
    }

    /// <summary>
    /// Routes genie subtypes 1 to 8 to their handlers; any other msgtype is ignored.
    /// </summary>
    void OnPetGenieMsg(CmdInfo cmd)
    {
        MSGS2C_PET msg = MySerializer.Deserialize<MSGS2C_PET>(cmd.body);
        switch (msg.msgtype)
        {
            case 1:
                OnChangeGenieEvo(cmd);
                break;
            case 2:
                OnPetGenieUpMsg(cmd);
                break;
            case 3:
                OnPetEvoExpMsg(cmd);
                break;
            case 4:
                OnGenieUnLock(cmd);
                break;
            case 5:
                OnGenieLvMsg(cmd);
                break;
            case 6:
                OnPetSoulUse(cmd);
                break;
            case 7:
                OnGenieProMsg(cmd);
                break;
            case 8:
                OnServerAutoEat(cmd);
                break;
        }
    }

    /// <summary>
    /// Stores the count and experience in UIGenieEatNotice before asking DataManager to show them,
    /// so the notice reads the values from this message.
    /// </summary>
    void OnServerAutoEat(CmdInfo cmd)
    {
        MSGS2C_PET_AUTODEVOUR msg = MySerializer.Deserialize<MSGS2C_PET_AUTODEVOUR>(cmd.body);
        UIGenieEatNotice.SetEatInfo(msg.nCount, msg.nExp);
        UnitySingleton<DataManager>.Instance.ShowGenieEatExp();
    }

    /// <summary>
    /// Applies a batch of genie property updates, each entry an addon and value pair. For example,
    /// two entries lead to two SetGeniePro calls in array order.
    /// </summary>
    void OnGenieProMsg(CmdInfo cmd)
    {
        MSGS2C_PET_UPDATE_PROPERTY msg = MySerializer.Deserialize<MSGS2C_PET_UPDATE_PROPERTY>(cmd.body);
        // A null array means the message carried no entries, and the player is left unchanged.
        if (msg.data == null)
        {
            return;
        }
        for (int i = 0; i < msg.data.Length; i++)
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.SetGeniePro(msg.data[i].nAddon, msg.data[i].nValue);
        }
    }

    /// <summary>
    /// Records the new count for one soul item. The soul ID goes to the mount panel only while the
    /// genie UI exists, but the red-tip checks run in every case.
    /// </summary>
    void OnPetSoulUse(CmdInfo cmd)
    {
        MSGS2C_PET_FEED_SOUL msg = MySerializer.Deserialize<MSGS2C_PET_FEED_SOUL>(cmd.body);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetGenieSoulInfo(msg.nSoulID, msg.nCurCount);
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIGenie))
        {
            UIRideJP.CurRefreshSoulID = msg.nSoulID;
        }
        UIGenie.CheckJpRed();
        UIGenie.bRefreshRed = true;
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }

    /// <summary>
    /// Stores the evolution ID, level and current essence, recomputes red tips, and queues a
    /// refresh and level-up effect when the genie UI exists.
    /// </summary>
    void OnGenieLvMsg(CmdInfo cmd)
    {
        MSGS2C_PET_EVOLUTION msg = MySerializer.Deserialize<MSGS2C_PET_EVOLUTION>(cmd.body);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetGenieEvoInfo(msg.nEvoID, msg.nLevel, msg.nCurEsse);
        UIGenieEvolution.CheckRed();
        UIGenie.bRefreshRed = true;
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIGenie))
        {
            UIGenieEvolution.refreshUI = true;
            UIGenieEvolution.showEvoUpEffect = true;
        }
    }

    /// <summary>
    /// Stores the same evolution fields as a level change. When the genie UI exists, it also shows
    /// a success popup built from the evolution's configured model, position, scale and unlock
    /// text.
    /// </summary>
    void OnGenieUnLock(CmdInfo cmd)
    {
        MSGS2C_PET_EVOUNLOCK msg = MySerializer.Deserialize<MSGS2C_PET_EVOUNLOCK>(cmd.body);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetGenieEvoInfo(msg.nEvoID, msg.nLevel, msg.nCurEsse);
        UIGenieEvolution.CheckRed();
        UIGenie.bRefreshRed = true;
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIGenie))
        {
            UIGenieEvolution.refreshUI = true;
            GenieEvo info = UnitySingleton<DataManager>.Instance.GetGenieEvoInfo(msg.nEvoID);
            // With no config entry for this evolution ID the popup is skipped, but the refresh
            // flag above is already set.
            if (info != null)
            {
                UnitySingleton<UIManager>.Instance.ShowSuccessInfo(UnitySingleton<DataManager>.Instance.GetString(501535),
                    info.ModelID, info.ModelPosY, info.ModelScale, UnitySingleton<DataManager>.Instance.GetString(info.UnLockTip), 180);

            }
        }
    }

    /// <summary>
    /// Replaces, rather than adds to, the player's evolution essence with the server's current
    /// total.
    /// </summary>
    void OnPetEvoExpMsg(CmdInfo cmd)
    {
        MSGS2C_PET_ESSEDECOMPOSE msg = MySerializer.Deserialize<MSGS2C_PET_ESSEDECOMPOSE>(cmd.body);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.GenieEvoExp = msg.nCurEsse;
        UIGenieEvolution.CheckRed();
        UIGenie.bRefreshRed = true;
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIGenie))
        {
            UIGenieEvolution.refreshUI = true;
            UIGenieEvolution.showExpUpEffect = true;
        }
    }

    /// <summary>
    /// OnPetUp returns whether the genie's level changed, and that decides which UI path runs.
    /// </summary>
    void OnPetGenieUpMsg(CmdInfo cmd)
    {
        MSGS2C_PET_DEVOUR msg = MySerializer.Deserialize<MSGS2C_PET_DEVOUR>(cmd.body);
        bool bLevelUp = UnitySingleton<PlayerManager>.Instance.MainPlayer.OnPetUp(msg.nLevel, msg.nCurExp);
        // These checks run whether or not the genie UI exists.
        UIGenieUp.CheckUp();
        UnitySingleton<DataManager>.Instance.CheckOneThingCanDo(8);
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIGenie))
        {
            UIGenie.bRefreshRed = true;
            // Without a level change, only the experience effect and a redraw are queued. A level
            // change sets bGenieUp instead, and neither of the other two flags is set.
            if (!bLevelUp)
            {
                UIGenieUp.showUpEffect = true;
                UIGenieUp.refreshUI = true;
            }
            else
            {
                UIGenieUp.bGenieUp = true;
            }

        }
    }


    /// <summary>
    /// Sets the model the genie uses. The same ID is handed to the evolution panel through
    /// refreshID only when the genie UI exists.
    /// </summary>
    void OnChangeGenieEvo(CmdInfo cmd)
    {
        MSGS2C_PET_CHANGE_MODEL msg = MySerializer.Deserialize<MSGS2C_PET_CHANGE_MODEL>(cmd.body);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.GenieUseEvoID = msg.nModelID;
        UIGenieEvolution.CheckRed();
        UIGenie.bRefreshRed = true;
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIGenie))
        {
            UIGenieEvolution.refreshID = msg.nModelID;
        }
    }

    /// <summary>
    /// Cases are listed out of numeric order. Values with no case, such as 10, fall through and do
    /// nothing.
    /// </summary>
    void OnPetMsg(CmdInfo cmd)
    {
        MSGS2C_NEWPET msg = MySerializer.Deserialize<MSGS2C_NEWPET>(cmd.body);
        switch (msg.PET_MSGTYPE)
        {
            case 1:
                OnPetAdd(cmd);
                break;
            case 3:
                OnSetPetFight(cmd);
                break;
            case 17:
                OnAddPetEquip(cmd);
                break;
            case 16:
                OnRefreshPetFragment(cmd);
                break;
            case 6:
                OnPetEquipC(cmd);
                break;
            case 15:
                OnPetLevelUp(cmd);
                break;
            case 7:
                OnDEQuipPet(cmd);
                break;
            case 8:
                OnEquipUp(cmd);
                break;
            case 14:
                OnPetFeedUpdate(cmd);
                break;
            case 11:
                OnPetUpMsg(cmd);
                break;
            case 2:
                OnPetDel(cmd);
                break;
            case 4:
                OnPetTalentUp(cmd);
                break;
            case 5:
                OnPetTalentClear(cmd);
                break;
            case 13:
                OnPetDecomposion(cmd);
                break;
            case 9:
                OnPetEquipSale(cmd);
                break;
            case 12:
                OnPetQualityUpdate(cmd);
                break;
            case 18:
                OnPetShowModel(cmd);
                break;
        }
    }

    void OnPetQualityUpdate(CmdInfo cmd)
    {

    }

    /// <summary>
    /// Removes the sold equipment from the player; no UI flag is set here.
    /// </summary>
    void OnPetEquipSale(CmdInfo cmd)
    {
        MSGS2C_EQUIPSELLRESULT msg = MySerializer.Deserialize<MSGS2C_EQUIPSELLRESULT>(cmd.body);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.DelPetEquip(msg.nEquipID);
    }

    /// <summary>
    /// Walks a fixed 10 slots of nPetList, so the array must hold at least 10 entries. A zero slot
    /// is skipped. For example, {5, 9, 0, …} deletes pets 5 and 9 and sets both flags.
    /// </summary>
    void OnPetDecomposion(CmdInfo cmd)
    {
        MSGS2C_DECOMPOSERESULT msg = MySerializer.Deserialize<MSGS2C_DECOMPOSERESULT>(cmd.body);
        for (int i = 0; i < 10; i++)
        {
            if (msg.nPetList[i] != 0)
            {
                UnitySingleton<PlayerManager>.Instance.MainPlayer.DeletPet(msg.nPetList[i]);
                UIPet.ReFreshPetDecompose = true;
                UIPetDecompostion.bShowEffect = true;
            }
        }
    }

    /// <summary>
    /// Reads UIPet.CurShowPet.ID, so a pet must be shown. The detail and talent views refresh only
    /// when the cleared pet is that pet.
    /// </summary>
    void OnPetTalentClear(CmdInfo cmd)
    {
        MSGS2C_REVOKETALENTPOINTRESULT msg = MySerializer.Deserialize<MSGS2C_REVOKETALENTPOINTRESULT>(cmd.body);
        if (msg.nPetID == UIPet.CurShowPet.ID)
        {
            UIPetDetailInfo.bNeedRefreshPetData = true;
            UIPet.ReFreshPetTalent = true;
        }
    }

    /// <summary>
    /// Same check as the talent reset. The raised TalentID is also passed to UIPetTalent for the
    /// shown pet.
    /// </summary>
    void OnPetTalentUp(CmdInfo cmd)
    {
        MSGS2C_TALENTUPRESULT msg = MySerializer.Deserialize<MSGS2C_TALENTUPRESULT>(cmd.body);
        if (msg.nPetID == UIPet.CurShowPet.ID)
        {
            UIPetDetailInfo.bNeedRefreshPetData = true;
            UIPet.ReFreshPetTalent = true;
            UIPetTalent.upTalentID = msg.TalentID;
        }
    }

    /// <summary>
    /// Deletes the pet from the player's data without setting any UI flag.
    /// </summary>
    void OnPetDel(CmdInfo cmd)
    {
        MSGS2C_NEWPETDEL msg = MySerializer.Deserialize<MSGS2C_NEWPETDEL>(cmd.body);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.DeletPet(msg.nPetID);
    }

    /// <summary>
    /// The quality-up flag is set only for the shown pet.
    /// </summary>
    void OnPetUpMsg(CmdInfo cmd)
    {
        MSGS2C_RANKUPRESULT msg = MySerializer.Deserialize<MSGS2C_RANKUPRESULT>(cmd.body);
        if (msg.nPetID == UIPet.CurShowPet.ID)
        {
            UIPetUp.PetQSUp = true;
        }
        // UpCostPetID is reset to 0 on every result, whichever pet it was for.
        UIPetUp.UpCostPetID = 0;
    }

    /// <summary>
    /// Sets the feed item's count to the server's value rather than adjusting it, then flags the
    /// pet view.
    /// </summary>
    void OnPetFeedUpdate(CmdInfo cmd)
    {
        MSGS2C_FEEDCOUNTCHANGEPET msg = MySerializer.Deserialize<MSGS2C_FEEDCOUNTCHANGEPET>(cmd.body);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetFeedNum(msg.feedid, msg.count);
        UIPet.ReFreshFeed = true;
    }

    /// <summary>
    /// Applies the equipment's new upgrade level and flags the equipment list.
    /// </summary>
    void OnEquipUp(CmdInfo cmd)
    {
        MSGS2C_EQUIPUPUPLEVELNEWPET msg =  MySerializer.Deserialize<MSGS2C_EQUIPUPUPLEVELNEWPET>( cmd.body);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.UpdatePetEquip(msg.equipid, msg.uplevel);
        UIPetEquipList.ReFreshUI = true;
    }

    /// <summary>
    /// Owner 0 marks the equipment as held by no pet, matching the value used for the removed item
    /// in OnPetEquipC.
    /// </summary>
    void OnDEQuipPet(CmdInfo cmd)
    {
        MSGS2C_UNEQUIPNEWPET msg = MySerializer.Deserialize<MSGS2C_UNEQUIPNEWPET>(cmd.body);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.UpdateaPetEquipMaster(msg.offequipid, 0);
        UIPet.bCloseEquipUI = true;
        UIPetDetailInfo.bNeedRefreshPetData = true;
    }

    void OnPetLevelUp(CmdInfo cmd)
    {
        MSGS2C_UPDATEPET msg = MySerializer.Deserialize<MSGS2C_UPDATEPET>(cmd.body);
        if (null != UnitySingleton<PlayerManager>.Instance.MainPlayer)
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.ReshPet(msg.data);
        }
    }

    /// <summary>
    /// Attaches onequipid to petid first, then detaches offequipid. If both IDs are equal, the
    /// second call wins and the item ends with owner 0.
    /// </summary>
    void OnPetEquipC(CmdInfo cmd)
    {
        MSGS2C_EQUIPNEWPET msg = MySerializer.Deserialize<MSGS2C_EQUIPNEWPET>(cmd.body);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.UpdateaPetEquipMaster(msg.onequipid, msg.petid);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.UpdateaPetEquipMaster(msg.offequipid, 0);
        UIPetEquipList.ReFreshUI = true;
        UIPetDetailInfo.bNeedRefreshPetData = true;
    }

    /// <summary>
    /// The whole message goes to UpdateFragment. CheckPetCanMake runs before the red tips are
    /// redrawn, and both the pet and illustration views are flagged.
    /// </summary>
    void OnRefreshPetFragment(CmdInfo cmd)
    {
        MSGS2C_FRAGMENTCOUNTCHANGEPET msg = MySerializer.Deserialize<MSGS2C_FRAGMENTCOUNTCHANGEPET>(cmd.body);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.UpdateFragment(msg);
        UIPetIllustrate.CheckPetCanMake();
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
        UIPet.RefreshRedTipShow = true;
        UIPetIllustrate.RefrshIllustrate = true;
    }


    /// <summary>
    /// Passes the whole add message to the player; no UI flag is set here.
    /// </summary>
    void OnAddPetEquip(CmdInfo cmd)
    {
        MSGS2C_ADDEQUIPPET msg = MySerializer.Deserialize<MSGS2C_ADDEQUIPPET>(cmd.body);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.AddPetEquipServer(msg);
    }
    /// <summary>
    /// Adds the pet, re-runs the pet feature checks, then flags and redraws red tips.
    /// </summary>
    void OnPetAdd(CmdInfo cmd)
    {
        MSGS2C_NEWPETADD msg = MySerializer.Deserialize<MSGS2C_NEWPETADD>(cmd.body);
        UnitySingleton<PlayerManager>.Instance.MainPlayer.AddPet(msg.data);
        UIPet.CheckPetAllFunction();
        UIPet.RefreshRedTipShow = true;
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }

    /// <summary>
    /// Stores index, quality and star level with a null fourth argument before opening the window,
    /// so the window has its data when it opens.
    /// </summary>
    void OnPetShowModel(CmdInfo cmd)
    {
        MSGS2C_OPENINTERFACEPET msg = MySerializer.Deserialize<MSGS2C_OPENINTERFACEPET>(cmd.body);
        UIPetShowModel.SetPetData(msg.nIndex, msg.nQuality, msg.nStarlv, null);
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIPetShowModel);
    }

    /// <summary>
    /// Measures fight power before and after switching the shown pet and reports the difference.
    /// For example, 1200 before and 1500 after gives UpdatePetPower(300, true, 1200).
    /// </summary>
    void OnSetPetFight(CmdInfo cmd)
    {
        MSGS2C_PUTOUTNEWPET msg = MySerializer.Deserialize<MSGS2C_PUTOUTNEWPET>(cmd.body);
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        int startpower = player.GetFightPetFightPower();

        player.SetPetShow(msg.petid);
        int endpower = player.GetFightPetFightPower();

        UnitySingleton<UIManager>.Instance.UpdatePetPower(endpower - startpower, true, startpower);
        // A petid of 0 or below leaves UIPet.CurShowPet unchanged, though the fight view is still
        // flagged.
        if (msg.petid > 0)
        {
            UIPet.CurShowPet = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPetData(msg.petid);
        }
        UIPet.ReFreshPetFight = true;
    }

    void OnSocial(CmdInfo cmd)
    {
        MSGS2C_NRELATION msg = MySerializer.Deserialize<MSGS2C_NRELATION>(cmd.body);

        // Param is a byte, so each enum member is cast to byte for the comparison.
        switch (msg.Param)
        {
            case (byte)NRELATIONENUM.ADDFORWARD:             //好友申请
                AddFriendRequest(cmd);
                break;
            case (byte)NRELATIONENUM.ADD:               //回应好友申请的返回
                AddOneSocail(cmd);
                break;
            case (byte)NRELATIONENUM.REMOVE:
                DelOnSocial(cmd);
                break;
            case (byte)NRELATIONENUM.RECOMMENDLIST:
                ShowCommendMsg(cmd);
                break;
            case (byte)NRELATIONENUM.HELLO:
                FriendSayHello(cmd);
                break;
            case (byte)NRELATIONENUM.LIST:
                OnReciveSocialList(cmd);
                break;
            case (byte)NRELATIONENUM.APPLYREMOVE:
                RemoveFriendCensor(cmd);
                break;
            case (byte)NRELATIONENUM.APPLYALLOWED:
                _OnSetFriendNeedCensor(cmd);
                break;
            case (byte)NRELATIONENUM.UPDATE:
                OnUpdateFriendInfo(cmd);
                break;
            case (byte)NRELATIONENUM.SEARCH:
                OnSearchOneFriend(cmd);
                break;
            case (byte)NRELATIONENUM.INVITEVALUPDATE:
                OnUpdateInvitationValue(cmd);
                break;
            case (byte)NRELATIONENUM.INVITEREWARD:
                OnUpdateInvitationReward(cmd);
                break;
            case (byte)NRELATIONENUM.INVITEINFO:
                OnInvitationInfo(cmd);
                break;
            case (byte)NRELATIONENUM.BEINVITEREWARD:
                OnInvitationCode(cmd);
                break;
            case (byte)NRELATIONENUM.FACEBOOK_INVITELIST:
                OnInviteFaceBookFriend(cmd);
                break;
            case (byte)NRELATIONENUM.FACEBOOK_INVITEREWARD:
                OnInviteFaceBookFReturn(cmd);
                break;
            case (byte)NRELATIONENUM.IDPLAY_BINDRESULT:
                // Bind results are handled here: the state is set to 1 and a refresh queued. The
                // welfare red-tip reset happens only when the welfare UI exists.
                UIBindingID.BindState = 1;
                UIBindingID.bRefresh = true;
                if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIWelfare))
                {
                    UIWelfare.ReSetRedTipShow = true;
                }
                UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
                break;
            case (byte)NRELATIONENUM.INTIMACY:
                OnIntimacy(cmd);
                break;
            case (byte)NRELATIONENUM.UPDATE_INTIMACY:
                OnUpdateIntimacy(cmd);
                break;
        }
    }

    /// <summary>
    /// Updates the invited friend's state by nameID. The mail invite panel is flagged only when the
    /// social mail UI exists.
    /// </summary>
    void OnInviteFaceBookFReturn(CmdInfo cmd)
    {
        MSGS2C_NRELATION_FACEBOOK_INVITEREWARD msg = MySerializer.Deserialize<MSGS2C_NRELATION_FACEBOOK_INVITEREWARD>(cmd.body);
        UnitySingleton<FBManager>.Instance.UpdateFriendsState(msg.nameID);
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UISocialMail))
        {
            Mail_InviteFriend.refurbish = true;
        }
    }

    /// <summary>
    /// Appends each nameID to FriendsStateList without clearing it first; a null array adds
    /// nothing.
    /// </summary>
    void OnInviteFaceBookFriend(CmdInfo cmd)
    {
        MSGS2C_NRELATION_FACEBOOK_INVITELIST msg = MySerializer.Deserialize<MSGS2C_NRELATION_FACEBOOK_INVITELIST>(cmd.body);
        if (msg.data == null)
        {
            return;
        }
        for (int i = 0; i < msg.data.Length; i++)
        {
            UnitySingleton<FBManager>.Instance.FriendsStateList.Add(msg.data[i].nameID);
        }
    }

    /// <summary>
    /// Stores the bound invite code, then flags the invitation and welfare views and redraws red
    /// tips.
    /// </summary>
    void OnInvitationCode(CmdInfo cmd)
    {
        MSGS2C_NRELATION_BEINVITEREWARD msg = MySerializer.Deserialize<MSGS2C_NRELATION_BEINVITEREWARD>(cmd.body);
        UnitySingleton<DataManager>.Instance.bindInviteCode = msg.nInviteCode;
        UIInvitation.bRefresh = true;
        UIWelfare.ReSetRedTipShow = true;
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }

    /// <summary>
    /// Hands type, index and value to DataManager, then flags the reward and welfare views.
    /// </summary>
    void OnUpdateInvitationValue(CmdInfo cmd)
    {
        MSGS2C_NRELATION_INVITEVALUPDATE msg = MySerializer.Deserialize<MSGS2C_NRELATION_INVITEVALUPDATE>(cmd.body);
        UnitySingleton<DataManager>.Instance.UpdateInvitationValue(msg.nInviteType, msg.nInviteIdx, msg.nInviteVal);
        UIInvitationReward.bRefresh = true;
        UIWelfare.ReSetRedTipShow = true;
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }

    /// <summary>
    /// Treats the message as a full snapshot: both invitation lists are cleared and both codes
    /// overwritten first. A null data array leaves the lists empty.
    /// </summary>
    void OnInvitationInfo(CmdInfo cmd)
    {
        MSGS2C_NRELATION_INVITEINFO msg = MySerializer.Deserialize<MSGS2C_NRELATION_INVITEINFO>(cmd.body);
        UnitySingleton<DataManager>.Instance.invitationRewardList.Clear();
        UnitySingleton<DataManager>.Instance.invitationValueList.Clear();
        UnitySingleton<DataManager>.Instance.selfInviteCode = msg.nSelfInviteCode;
        UnitySingleton<DataManager>.Instance.bindInviteCode = msg.nBindInviteCode;
        if (msg.data != null)
        {
            UnitySingleton<DataManager>.Instance.SetInvitationInfo(msg.data);
        }
    }

    /// <summary>
    /// Same refresh path as the value update, keyed by invite type and index.
    /// </summary>
    void OnUpdateInvitationReward(CmdInfo cmd)
    {
        MSGS2C_NRELATION_INVITEREWARD msg = MySerializer.Deserialize<MSGS2C_NRELATION_INVITEREWARD>(cmd.body);
        UnitySingleton<DataManager>.Instance.UpdateInvitationReward(msg.nInviteType, msg.nInviteIdx);
        UIInvitationReward.bRefresh = true;
        UIWelfare.ReSetRedTipShow = true;
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }

    /// <summary>
    /// Stores the whole search message as the result. The true argument marks a search result; the
    /// recommend list passes false.
    /// </summary>
    void OnSearchOneFriend(CmdInfo cmd)
    {
        UISocialAdd.mySerchResult = MySerializer.Deserialize<MSGS2C_NRELATION_FRIENDS_SEARCH>(cmd.body);
        UISocialAdd.SetUpdateList(true);
    }

    /// <summary>
    /// Passes the whole update message to DataManager.
    /// </summary>
    void OnUpdateFriendInfo(CmdInfo cmd)
    {
        MSGS2C_NRELATION_UPDATE msg = MySerializer.Deserialize<MSGS2C_NRELATION_UPDATE>(cmd.body);
        UnitySingleton<DataManager>.Instance.UpdateSocialInfo(msg);
    }

    void _OnSetFriendNeedCensor(CmdInfo cmd)
    {
        MSGS2C_NRELATION_FRIEND_APPLYALLOWED msg = MySerializer.Deserialize<MSGS2C_NRELATION_FRIEND_APPLYALLOWED>(cmd.body);
        // An allowedflag of 0 turns approval on; any nonzero value turns it off.
        UnitySingleton<DataManager>.Instance.FriendNeedCensor = msg.allowedflag == 0;
        UISocialSetting.RefreshFriendCencer = true;
        UISocialAsk.up_need_state = true;
    }

    //删除一个要求
    void RemoveFriendCensor(CmdInfo cmd)
    {
        // Removes the pending request by ID from DataManager, then redraws red tips.
        MSGS2C_NRELATION_FRIENDAPPLYREMOVE msg = MySerializer.Deserialize<MSGS2C_NRELATION_FRIENDAPPLYREMOVE>(cmd.body);
        UnitySingleton<DataManager>.Instance.DelFriendCensor(msg.id);
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }

    /// <summary>
    /// Appends the request directly to friendcensorList, whereas a full friend list goes through
    /// AddFriendCensor. It then flags the request list and bottom social button.
    /// </summary>
    void AddFriendRequest(CmdInfo cmd)
    {
        MSGS2C_NRELATION_ADD_FORWARD msg = MySerializer.Deserialize<MSGS2C_NRELATION_ADD_FORWARD>(cmd.body);
        UnitySingleton<DataManager>.Instance.friendcensorList.Add(msg.data);
        UISocialAsk.up_need_lists = true;
        UIBottom_new.UpdateSocialBtn = true;
        UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
    }

    /// <summary>
    /// Adds a friend, blocked or enemy entry to its list and to the temporary list. Any other nType
    /// does nothing.
    /// </summary>
    public void AddOneSocail(CmdInfo cmd)
    {
        MSGS2C_NRELATION_ADD msg = MySerializer.Deserialize<MSGS2C_NRELATION_ADD>( cmd.body);
        switch ((E_NRELATION_TYPE)msg.nType)
        {
            case E_NRELATION_TYPE.NRELATION_FRIEND:
                UISocialNew.up_friend = true;
                UnitySingleton<DataManager>.Instance.FriendList.Add(msg.data);
                UnitySingleton<DataManager>.Instance.AddTempList(msg.data);
                break;
            case E_NRELATION_TYPE.NRELATION_BLACK:
                UISocialNew.up_black = true;
                UnitySingleton<DataManager>.Instance.BlackList.Add(msg.data);
                UnitySingleton<DataManager>.Instance.AddTempList(msg.data);
                break;
            case E_NRELATION_TYPE.NRELATION_ENEMY:
                UISocialNew.up_foe = true;
                UnitySingleton<DataManager>.Instance.FoeList.Add(msg.data);
                UnitySingleton<DataManager>.Instance.AddTempList(msg.data);
                // A newly added enemy who is in the player list gets the foe icon at once.
                if (UnitySingleton<PlayerManager>.Instance.InPlayerList(msg.data.id))
                {
                    UnitySingleton<PlayerManager>.Instance.GetPlayer(msg.data.id).UpdateFoeIcon(true);
                }

                break;
        }
    }

    /// <summary>
    /// Removes the entry from the list named by nType. TryUpdateChat runs for every message,
    /// including types with no case.
    /// </summary>
    void DelOnSocial(CmdInfo cmd)
    {
        MSGS2C_NRELATION_REMOVE msg = MySerializer.Deserialize<MSGS2C_NRELATION_REMOVE>(cmd.body);
        switch ((E_NRELATION_TYPE)msg.nType)
        {
            case E_NRELATION_TYPE.NRELATION_FRIEND:
                UnitySingleton<DataManager>.Instance.DeleteFrendList(msg.id);
                UISocialNew.up_friend = true;
                break;
            case E_NRELATION_TYPE.NRELATION_BLACK:
                UnitySingleton<DataManager>.Instance.DeleteBlackList(msg.id);
                UISocialNew.up_black = true;
                break;
            case E_NRELATION_TYPE.NRELATION_ENEMY:
                UnitySingleton<DataManager>.Instance.DeleteFoeList(msg.id);
                UISocialNew.up_foe = true;
                // Clears the foe icon only when GetPlayer finds the player; GetPlayer is called
                // twice.
                if (UnitySingleton<PlayerManager>.Instance.GetPlayer(msg.id) != null)
                {
                    UnitySingleton<PlayerManager>.Instance.GetPlayer(msg.id).UpdateFoeIcon(false);
                }
                break;
        }
        UISocialNew.TryUpdateChat(msg.id);
    }

    void ShowCommendMsg(CmdInfo cmd)
    {
        // Cleared before parsing, so a null data array leaves the recommend list empty while the
        // view still refreshes.
        UnitySingleton<DataManager>.Instance.friendrecommendList.Clear();
        MSGS2C_NRELATION_RECOMMENDLIST msg = MySerializer.Deserialize<MSGS2C_NRELATION_RECOMMENDLIST>(cmd.body);
        if (msg.data != null)
        {
            for (int i = 0; i < msg.data.Length; i++)
            {
                UnitySingleton<DataManager>.Instance.friendrecommendList.Add(msg.data[i]);
            }
        }
        UISocialAdd.SetUpdateList(false);
    }

    void FriendSayHello(CmdInfo cmd)
    {
        MSGS2C_NRELATION_FRIENDS_HELLO msg = MySerializer.Deserialize<MSGS2C_NRELATION_FRIENDS_HELLO>(cmd.body);
    }
    
    /// <summary>
    /// Replaces one relation list from a full server list chosen by nType.
    /// </summary>
    void OnReciveSocialList(CmdInfo cmd)
    {
        MSGS2C_NRELATION_LIST msg = MySerializer.Deserialize<MSGS2C_NRELATION_LIST>(cmd.body);
        switch ((E_NRELATION_TYPE)msg.nType)
        {
            case E_NRELATION_TYPE.NRELATION_FRIEND:
                // The friend message holds both friends and pending requests, so both lists are
                // cleared before refilling.
                UnitySingleton<DataManager>.Instance.friendcensorList.Clear();
                UnitySingleton<DataManager>.Instance.FriendList.Clear();
                for (int i = 0; i < msg.data.Length; i++)
                {
                    // An applytime above 0 marks a pending request; 0 or below marks a friend. For
                    // example, times {0, 1700} give one friend and one request.
                    if (msg.data[i].applytime > 0 )
                    {
                        UnitySingleton<DataManager>.Instance.AddFriendCensor(msg.data[i]);
                    }
                    else
                    {
                        UnitySingleton<DataManager>.Instance.FriendList.Add(msg.data[i]);
                    }
                }

                break;
            case E_NRELATION_TYPE.NRELATION_BLACK:
                UnitySingleton<DataManager>.Instance.BlackList.Clear();
                // When num is 0 the data array is not read and the block list stays empty; bDelAll
                // is still set.
                if (msg.num > 0)
                {
                    for (int i = 0; i < msg.data.Length; i++)
                    {
                        UnitySingleton<DataManager>.Instance.BlackList.Add(msg.data[i]);
                    }
                }
                UIBlackList.bDelAll = true;
                break;
            case E_NRELATION_TYPE.NRELATION_ENEMY:
                UnitySingleton<DataManager>.Instance.FoeAddList.Clear();
                UnitySingleton<DataManager>.Instance.FoeList.Clear();
                // Enemy entries are appended to FoeList. FoeAddList and FoeList are both cleared above.
                for (int i = 0; i < msg.data.Length; i++)
                {
                    UnitySingleton<DataManager>.Instance.FoeList.Add(msg.data[i]);
                }
                break;
        }
    }

    /// <summary>
    /// Passes the intimacy value straight to the intimacy view.
    /// </summary>
    void OnIntimacy(CmdInfo cmd)
    {
        MSGS2C_NRELATION_INTIMACY msg = MySerializer.Deserialize<MSGS2C_NRELATION_INTIMACY>(cmd.body);
        UIIntimacyGrade.UpdateInfo(msg.nIntimacyValue);
    }
    /// <summary>
    /// Updates the view and the friend's stored grade. It then shows a system tip for a gift only
    /// when nAddType is 1 and the flower has notifyEffectID 0.
    /// </summary>
    void OnUpdateIntimacy(CmdInfo cmd)
    {
        MSGS2C_NRELATION_UPDATE_INTIMACY msg = MySerializer.Deserialize<MSGS2C_NRELATION_UPDATE_INTIMACY>(cmd.body);
        UIIntimacyGrade.UpdateInfo(msg.nValue);
        UnitySingleton<DataManager>.Instance.UpdateFriendIntimacyGrade(msg.nFriendID, msg.nValue);


        // The format arguments are given in order: own name, friend name, then the goods icon
        // name.
        string friendName = UnitySingleton<DataManager>.Instance.GetFriend(msg.nFriendID).GetUIRoleInfo().pname;
        string myName = UnitySingleton<PlayerManager>.Instance.MainPlayer.DisName;
        if (msg.nAddType==1)
        {
            Flower flower = UnitySingleton<DataManager>.Instance.Gift(msg.nFlowerIndex);
                 
                if (flower.notifyEffectID==0)
                {
                    string icon = UnitySingleton<GoodsManager>.Instance.GetGoodsOrcName(flower.goodsIndex);
                    // Both branches show the same tip. numberSent is lowered only while positive,
                    // so 2 drops to 0 over two messages and then stays 0.
                    if (UIIntimacyGrade.numberSent > 0)
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, string.Format(UnitySingleton<DataManager>.Instance.GetString(flower.tipId), myName, friendName, icon));
                        UIIntimacyGrade.numberSent--;
                    }
                    else
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, string.Format(UnitySingleton<DataManager>.Instance.GetString(flower.tipId), myName, friendName, icon));
                    }

                }
            
        }
        
    }
    
}
