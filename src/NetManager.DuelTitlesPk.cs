/*
 * Handles a group of server-to-client messages: duels, sitting, screen effects, titles, player
 * inspection, relation trade, dragon events, PK data, item drops and script commands. Most entry
 * handlers deserialize the command body as a small header type only to read its subtype byte. They
 * then pass the same CmdInfo to a sub-handler, which deserializes the body again as the specific
 * message type. Results go into the PlayerManager, UIManager, DataManager and other singletons, or
 * into static fields on UI classes that those windows read. The two inspection handlers share the
 * class's decode_data buffer, which the LZW decoder fills before its parts are parsed, and
 * subtypes with no matching case are ignored.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using System;

public partial class NetManager : UnitySingleton<NetManager>, IManager
{
		void GodsCemteryBuff (CmdInfo cmd)
		{				
				MSGS2C_MISCGODCENETERYBUFFBUY msg = MySerializer.Deserialize<MSGS2C_MISCGODCENETERYBUFFBUY> (cmd.body);


		}

		void OnDemonBuyBuff (CmdInfo cmd)
		{

		}
	
		/// <summary>
		/// Routes duel messages by msgtype; each branch gets the original command so its handler
		/// can read its own message type from the same body.
		/// </summary>
		void DuelMsg (CmdInfo cmd)
		{
				MSGS2C_PUBLICWAR msg = MySerializer.Deserialize<MSGS2C_PUBLICWAR> (cmd.body);

				switch (msg.msgtype) {
				case (byte)DuelChildType.DEL_MATE_END:
						DuelMateEnd (cmd);
						break;
				case (byte)DuelChildType.DEL_MATE_SUCCESS:
						DuelMateSuccess (cmd);
						break;
				case (byte)DuelChildType.DEL_DUEL_RESULT:
						DuelResult (cmd);
						break;
				case (byte)DuelChildType.DEL_CANCEL_DUEL_LIMIT:
						CancelDuelLimit (cmd);
						break;
				case (byte)DuelChildType.DEL_SHOW_LAST_TEMPLE:
						ShowLastTempleReward (cmd);
						break;
				}

		}

		public void ShowLastTempleReward (CmdInfo cmd)
		{

		}

		void CancelDuelLimit (CmdInfo cmd)
		{

		}

		void DuelResult (CmdInfo cmd)
		{

		}

		void DuelMateEnd (CmdInfo cmd)
		{

		}

		void DuelMateSuccess (CmdInfo cmd)
		{
	
		}


		/// <summary>
		/// Dispatches sitting messages by msgtype; a subtype outside these four cases falls through
		/// and nothing happens.
		/// </summary>
		void SitDownMsg (CmdInfo cmd)
		{
				MSGS2C_SITDOWN msg = MySerializer.Deserialize<MSGS2C_SITDOWN> (cmd.body);

				switch (msg.msgtype) {
				case (byte)SitdownChildType.SCT_EXPUPDATE:
						SitExpUpdate (cmd);
						break; 
				case (byte)SitdownChildType.SCT_SITTIMEUPDATE:
						sitTimeUpdate (cmd);
						break;
				case (byte)SitdownChildType.SCT_SITDOWNTODOUBLEAREA:
						SitDownToDoubleArea (cmd);
						break;
				case (byte)SitdownChildType.SCT_SEASKYGRANDBANQUET:
						OpenSeaSkyGrandBanquet (cmd);
						break;	
				}
		}

		void OpenSeaSkyGrandBanquet (CmdInfo cmd)
		{

		}

		void SitExpUpdate (CmdInfo cmd)
		{
			
		}

		void sitTimeUpdate (CmdInfo cmd)
		{

		}

		void SitDownToDoubleArea (CmdInfo cmd)
		{
	
		}

		/// <summary>
		/// View messages switch on S2CMsg values rather than a child-type enum; only the frequency
		/// (shock) and play-view subtypes are routed.
		/// </summary>
		void OnView (CmdInfo cmd)
		{
				MSGS2C_VIEW msgs = MySerializer.Deserialize<MSGS2C_VIEW> (cmd.body);

				switch (msgs.msgtype) {
				case (byte)S2CMsg.S2C_PLAYFREQUENCY:
						OnShock (cmd);
						break;
				case (byte)S2CMsg.S2C_PLAYVIEW:
						OnPlayVideo (cmd);
						break;
				}	
		}

		void OnPlayVideo (CmdInfo cmd)
		{
		}

		/// <summary>
		/// The server's frequency and duration fields go straight to UIManager.ShowShock with no
		/// local range checks.
		/// </summary>
		void OnShock (CmdInfo cmd)
		{
				MSGS2C_PLAYFREQUENCY msg = MySerializer.Deserialize<MSGS2C_PLAYFREQUENCY> (cmd.body);

				UnitySingleton<UIManager>.Instance.ShowShock (msg.nFrequency, msg.nSecond);
		}

		/// <summary>
		/// Each title subtype handler re-reads the body and ends by raising UITitleSystem.bRefresh,
		/// but only when that window is currently open.
		/// </summary>
		void OnTitle (CmdInfo cmd)
		{
				MSGS2C_TITLE msgs = MySerializer.Deserialize<MSGS2C_TITLE> (cmd.body);

				switch (msgs.msgtype) {
				case (byte)TitleChildType.TCT_SETTITLE:
						OnSetTitle (cmd);
						break;
				case (byte)TitleChildType.TCT_ACTIVATION:
						OnActivationTitle (cmd);
						break;
				case (byte)TitleChildType.TCT_DELETE:
						OnDeleteTitle (cmd);
						break;
				case (byte)TitleChildType.TCT_SETSHOWTITLE:
						OnSetShowTitle (cmd);
						break;
				}
		}


		void OnSetTitle (CmdInfo cmd)
		{
				MSGS2C_TITLE_DEFAULTSET msg = MySerializer.Deserialize<MSGS2C_TITLE_DEFAULTSET> (cmd.body);
		
				// Only the main player's equipped title is stored; for anyone else the handler
				// just refreshes the title window. A title id of 0 selects the second tip string:
				// nTitleID 0 shows text 530916 instead of 530915.
				if (msg.nPlayerID == UnitySingleton<PlayerManager>.Instance.MainPlayerID) {
						UnitySingleton<PlayerManager>.Instance.MainPlayer.UseTitleID = msg.nTitleID;
			
						if (msg.nTitleID != 0) {
								UnitySingleton<UIManager>.Instance.ShowTip (TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString (530915));
						} else {
								UnitySingleton<UIManager>.Instance.ShowTip (TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString (530916));
						}

				}

				if (UnitySingleton<UIManager>.Instance.HasThisUI (UI_ID_NAME.UITitleSystem))
						UITitleSystem.bRefresh = true;
		}

		void OnSetShowTitle (CmdInfo cmd)
		{
				MSGS2C_TITLE_SETSHOW msg = MySerializer.Deserialize<MSGS2C_TITLE_SETSHOW> (cmd.body);
		
		
				// Any loaded player, main or not, gets the shown title and a head-info redraw.
				// Players not in PlayerManager are skipped, but the main-player block below still
				// runs on its own check.
				if (UnitySingleton<PlayerManager>.Instance.GetPlayer (msg.nPlayerID) != null) {
						UnitySingleton<PlayerManager>.Instance.GetPlayer (msg.nPlayerID).ShowTitleID = msg.nTitleID;
						UnitySingleton<PlayerManager>.Instance.GetPlayer (msg.nPlayerID).UpDateHeadInfo ();
						if (msg.nPlayerID == UnitySingleton<PlayerManager>.Instance.MainPlayerID) {
								UnitySingleton<PlayerManager>.Instance.MainPlayer.ShowTitleID = msg.nTitleID;
						}
		
				}
		
				// The tip is shown only for the local player: a nonzero title id picks string
				// 530917, zero picks 530918.
				if (msg.nPlayerID == UnitySingleton<PlayerManager>.Instance.MainPlayerID) {
						UnitySingleton<PlayerManager>.Instance.MainPlayer.ShowTitleID = msg.nTitleID;
								
						if (msg.nTitleID != 0) {
								UnitySingleton<UIManager>.Instance.ShowTip (TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString (530917));
						} else {
								UnitySingleton<UIManager>.Instance.ShowTip (TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString (530918));
						}
				}
		
				if (UnitySingleton<UIManager>.Instance.HasThisUI (UI_ID_NAME.UITitleSystem))
						UITitleSystem.bRefresh = true;
		}

		void OnActivationTitle (CmdInfo cmd)
		{
				MSGS2C_TITLE_ACTIVATION msg = MySerializer.Deserialize<MSGS2C_TITLE_ACTIVATION> (cmd.body);
		
		
				// The two ContainsKey checks act as an if/else. A known title only has its due
				// time overwritten. An unknown one is added, recorded as new in DataManager and
				// UITitleSystem, and opens UIGetNewTitle unless that window is already open.
				// Re-sending an owned title therefore neither re-adds it nor reopens the window.
				if (UnitySingleton<PlayerManager>.Instance.MainPlayer.activationTitleList.ContainsKey (msg.nTitleID))
						UnitySingleton<PlayerManager>.Instance.MainPlayer.activationTitleList [msg.nTitleID] = msg.nDueTime;
		
				if (!UnitySingleton<PlayerManager>.Instance.MainPlayer.activationTitleList.ContainsKey (msg.nTitleID)) {
						UnitySingleton<PlayerManager>.Instance.MainPlayer.activationTitleList.Add (msg.nTitleID, msg.nDueTime);
						UnitySingleton<DataManager>.Instance.GetNewTitle.Add ((uint)msg.nTitleID);
						UITitleSystem.NewTitleList.Add (msg.nTitleID);
						
						if (!UnitySingleton<UIManager>.Instance.HasThisUI (UI_ID_NAME.UIGetNewTitle))
								UnitySingleton<UIManager>.Instance.Open (UI_ID_NAME.UIGetNewTitle);
				}
		
				// The SDK honor event fires for both new and renewed titles, using the title name
				// looked up from DataManager for this id.
				SDKManager.EventHonorInfo (msg.nTitleID, UnitySingleton<DataManager>.Instance.GetTitleNameWithID (msg.nTitleID));
		
				if (UnitySingleton<UIManager>.Instance.HasThisUI (UI_ID_NAME.UITitleSystem))
						UITitleSystem.bRefresh = true;
		}

		void OnDeleteTitle (CmdInfo cmd)
		{
				MSGS2C_TITLE_DELETE msg = MySerializer.Deserialize<MSGS2C_TITLE_DELETE> (cmd.body);
		
				// Deleting a title also clears ShowTitleID when it was the displayed one, so the
				// player is not left showing a removed title; UseTitleID is not touched here.
				if (UnitySingleton<PlayerManager>.Instance.MainPlayer.activationTitleList.ContainsKey (msg.nTitleID))
						UnitySingleton<PlayerManager>.Instance.MainPlayer.activationTitleList.Remove (msg.nTitleID);
		  		
				if (UnitySingleton<PlayerManager>.Instance.MainPlayer.ShowTitleID == msg.nTitleID) {
						UnitySingleton<PlayerManager>.Instance.MainPlayer.ShowTitleID = 0;
				}
		
		
				if (UnitySingleton<UIManager>.Instance.HasThisUI (UI_ID_NAME.UITitleSystem))
						UITitleSystem.bRefresh = true;
		}


		/// <summary>
		/// Inspection messages switch on LOGICCMDID values; the literal 5 routes to the comparison
		/// handler.
		/// </summary>
		void OnCheckInfo (CmdInfo cmd)
		{
				MSGS2C_TARGET_INFO msgs = MySerializer.Deserialize<MSGS2C_TARGET_INFO> (cmd.body);

				switch (msgs.msgtype) {
				case (byte)LOGICCMDID.C_VIEWPLAYER:
						OnOtherPlayerInfo (cmd);
						break;
				case (byte)LOGICCMDID.C_VIEWFIGHTPOWER:
						OnUpPowerValue (cmd);
						break;
				case (byte)LOGICCMDID.C_VIEWALLFIGHTPOWER:
						OnUpTotalPower (cmd);
						break;
				case 5:
						OnCompareFight (cmd);
						break;
				}
		}

		/// <summary>
		/// Rebuilds the inspected player from an LZW-compressed blob. TryGetCheckPlayer prepares
		/// PlayerManager.CheckPlayer, the decoder is reset and fed msg.num bytes of msg.data, and
		/// the output lands in decode_data with a 512 KB cap.
		/// </summary>
		void OnOtherPlayerInfo (CmdInfo cmd)
		{
				MSGS2C_PLAYER_INFO msg = MySerializer.Deserialize<MSGS2C_PLAYER_INFO> (cmd.body);
				UnitySingleton<PlayerManager>.Instance.TryGetCheckPlayer ();
				LZW.Instance.Init ();
				LZW.Instance.SetEncoderData (msg.data, (uint)msg.num);
				int size = 0; 
				LZW.Instance.lzw_decode (decode_data, 512 * 1024, out size);

				// Decoded layout: two uint32 header words, read into cellsize and maxsize. They
				// are followed by repeated parts of [uint32 id][uint32 size][size bytes], and
				// maxsize is the offset where part parsing ends.
				uint offset = 0;
				uint cellsize = BitConverter.ToUInt32 (decode_data, (int)offset);
				offset += 4;
		
				uint maxsize = BitConverter.ToUInt32 (decode_data, (int)offset);
				offset += 4;
		
		
				uint nPartID = 0; 
				uint partSize = 0;
				uint dataLength = (uint)decode_data.Length;
				// Parsing stops at maxsize, when fewer than 8 bytes remain for a part header, at
				// an ECB_END id, or when a size would run past the buffer. Example: with maxsize
				// 40 and a part at offset 8 of size 12, the id and size are read at 8 and 12,
				// bytes 16..27 are copied, and offset advances to 28 for the next part.
				for (; offset < maxsize && offset + 8 <= dataLength; offset += partSize) {
						nPartID = BitConverter.ToUInt32 (decode_data, (int)offset);
						offset += 4;
			
						partSize = BitConverter.ToUInt32 (decode_data, (int)offset);
						offset += 4;
			
						if (nPartID == (int)ECBINARYDATAWITHCLIENT.ECB_END)
								break;
			
						// The loop condition ensured offset+8 <= dataLength before the two reads,
						// so dataLength - offset cannot underflow here. The check rejects only
						// parts whose payload would read past the end of decode_data.
						if (partSize > dataLength - offset)
								break;
			
						// Each part is copied into its own array so the Player deserializers
						// receive a buffer starting at index 0; ids with no case are copied and
						// then ignored.
						byte[] subData = new byte[partSize];
						Array.Copy (decode_data, offset, subData, 0, partSize);
			
						switch (nPartID) {
						case (int)ECBINARYDATAWITHCLIENT.ECB_BASEPROPERTY:
								UnitySingleton<PlayerManager>.Instance.CheckPlayer.SetBaseInfo (subData); 
								break;
						case (int)ECBINARYDATAWITHCLIENT.ECB_EQUIPMENT:
								UnitySingleton<PlayerManager>.Instance.CheckPlayer.DeserializeEquipment (subData); 
								break;
						case (int)ECBINARYDATAWITHCLIENT.ECB_BATTLEPROPERTY:
								UnitySingleton<PlayerManager>.Instance.CheckPlayer.SetFightBaseInfo (subData); 
								break;
						case (int)ECBINARYDATAWITHCLIENT.ECB_KNIGHT:
								UnitySingleton<PlayerManager>.Instance.CheckPlayer.DeserializeKnight (subData);
								break;
						// Relation data is not stored on CheckPlayer; it is handed to TradeManager
						// keyed by the inspected player's id.
						case (int)ECBINARYDATAWITHCLIENT.ESB_RELATION:
								UnitySingleton<TradeManager>.Instance.SetPlayerTradeInfo (UnitySingleton<PlayerManager>.Instance.CheckPlayer.ID, subData);
								break;
						case (int)ECBINARYDATAWITHCLIENT.ECB_EQUIPMENTSNAPSHOT:
								UnitySingleton<PlayerManager>.Instance.CheckPlayer.DeserializeEquipQuick (subData);
								break;
						}
				}
		
				// UIOtherInfo is signalled once, after all parts have been applied to CheckPlayer.
				UIOtherInfo.SetUpdateInfo ();
		}

		void OnUpPowerValue (CmdInfo info)
		{

		}

		void OnUpTotalPower (CmdInfo info)
		{
				MSGS2C_TOTALFIGHTPOWER msg = MySerializer.Deserialize<MSGS2C_TOTALFIGHTPOWER> (info.body);
		
				// Nothing happens before the main player exists. Otherwise its PowerValue is
				// replaced by the server total and UIRoleEquip is flagged to redraw the power
				// value.
				if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
						return;
		
				int value = msg.nTotalFightPower - UnitySingleton<PlayerManager>.Instance.MainPlayer.PowerValue;
		
				UnitySingleton<PlayerManager>.Instance.MainPlayer.PowerValue = msg.nTotalFightPower;
		
				UIRoleEquip.bRefreshPowerValue = true;
		}

		void OnCompareFight (CmdInfo info)
		{
				// The comparison message is stored on UICompareZL before decoding, and its blob is
				// then parsed with the same layout as OnOtherPlayerInfo into CheckPlayer. This
				// handler accepts elder, ride, pet and medal parts but not relation or
				// equipment-snapshot parts, and ShowUI is called only after every part is applied.
				MSGS2C_COMPARE_OHTER_INFO msg = MySerializer.Deserialize<MSGS2C_COMPARE_OHTER_INFO> (info.body);
	
				if (msg == null)
						return;
				UICompareZL.refreshUI = true;
				UICompareZL.msgInfo = msg;
	
				UnitySingleton<PlayerManager>.Instance.TryGetCheckPlayer ();
				LZW.Instance.Init ();
				LZW.Instance.SetEncoderData (msg.data, (uint)msg.num);
				int size = 0; 
				LZW.Instance.lzw_decode (decode_data, 512 * 1024, out size);
	
				uint offset = 0;
				uint cellsize = BitConverter.ToUInt32 (decode_data, (int)offset);
				offset += 4;
	
				uint maxsize = BitConverter.ToUInt32 (decode_data, (int)offset);
				offset += 4;
	
				uint nPartID = 0; 
				uint partSize = 0;
				uint dataLength = (uint)decode_data.Length;
				// Same stop rules as the loop in OnOtherPlayerInfo: reaching maxsize, no room for
				// an 8-byte header, an ECB_END id, or an oversized part.
				for (; offset < maxsize && offset + 8 <= dataLength; offset += partSize) {
						nPartID = BitConverter.ToUInt32 (decode_data, (int)offset);
						offset += 4;
		
						partSize = BitConverter.ToUInt32 (decode_data, (int)offset);
						offset += 4;
		
						if (nPartID == (int)ECBINARYDATAWITHCLIENT.ECB_END)
								break;
		
						if (partSize > dataLength - offset)
								break;
		
						byte[] subData = new byte[partSize];
						Array.Copy (decode_data, offset, subData, 0, partSize);
		
						switch (nPartID) {
						case (int)ECBINARYDATAWITHCLIENT.ECB_BASEPROPERTY:
								UnitySingleton<PlayerManager>.Instance.CheckPlayer.SetBaseInfo (subData);
								break;
						case (int)ECBINARYDATAWITHCLIENT.ECB_EQUIPMENT:
								UnitySingleton<PlayerManager>.Instance.CheckPlayer.DeserializeEquipment (subData);
								break;
						case (int)ECBINARYDATAWITHCLIENT.ECB_BATTLEPROPERTY:
								UnitySingleton<PlayerManager>.Instance.CheckPlayer.SetFightBaseInfo (subData);
								break;
						case (int)ECBINARYDATAWITHCLIENT.ECB_KNIGHT:
								UnitySingleton<PlayerManager>.Instance.CheckPlayer.DeserializeKnight (subData);
								break;
						case (int)ECBINARYDATAWITHCLIENT.ECB_ELDERS:
								UnitySingleton<PlayerManager>.Instance.CheckPlayer.SetElderScrollData (subData);
								break;
						case (int)ECBINARYDATAWITHCLIENT.ECB_RIDE_DETAIL:
								UnitySingleton<PlayerManager>.Instance.CheckPlayer.DeserializeRideDetail (subData);
								break;
						case (int)ECBINARYDATAWITHCLIENT.ECB_PET_DETAIL:
								UnitySingleton<PlayerManager>.Instance.CheckPlayer.DeserializeGenie (subData);
								break;
						case (int)ECBINARYDATAWITHCLIENT.ECB_MEDAL:
								UnitySingleton<PlayerManager>.Instance.CheckPlayer.DeserializeMedal (subData);
								break;
						}
				}
	
				UICompareZL.ShowUI ();
		}


		void OnRelationMsg (CmdInfo cmd)
		{

				MSGS2C_RELATION msg = MySerializer.Deserialize<MSGS2C_RELATION> (cmd.body);

				// Relation messages switch on Param rather than msgtype; only the trade-update
				// subtype is handled.
				switch (msg.Param) {
				case (byte)RelationSubmsg.RelationMsg_RelationTradeUpdateToPlayer:
						OnRalationTrade (cmd);
						break;			
				}

		}

		void OnRalationTrade (CmdInfo cmd)
		{
				MSGS2C_RELTAION_SYNC msg = MySerializer.Deserialize<MSGS2C_RELTAION_SYNC> (cmd.body);
	
				// TradeManager is updated even when the player is not loaded; only a loaded player
				// gets its trade name redrawn.
				UnitySingleton<TradeManager>.Instance.UpdatePlayerTradeInfo (msg);
	
				if (UnitySingleton<PlayerManager>.Instance.GetPlayer (msg.id) != null) {
						UnitySingleton<PlayerManager>.Instance.GetPlayer (msg.id).UpdateTradeName ();
				}
		}

		void OnDragonMsg (CmdInfo cmd)
		{
				MSGS2C_DRAGON msg = MySerializer.Deserialize<MSGS2C_DRAGON> (cmd.body);
				switch (msg.msgtype) {
				case (byte)DragonChildType.DCT_DRAGONSTART:
						OnDragonUpMsg (cmd);
						break;
				case (byte)DragonChildType.DCT_DRAGONEND:
						OnDragonUpEndMsg (cmd);
						break;
				case (byte)DragonChildType.DCT_UPDATEDRAGONVALUE:
						OnUpdateDragonValue (cmd);
						break;
				}
		}

		void OnDragonUpMsg (CmdInfo cmd)
		{
		}

		void OnDragonUpEndMsg (CmdInfo cmd)
		{
		}

		void OnUpdateDragonValue (CmdInfo cmd)
		{
		}

		void OnPAData (CmdInfo cmd)
		{
				MSGS2C_PKDATA msgs = MySerializer.Deserialize<MSGS2C_PKDATA> (cmd.body);

				// PK data subtypes are read from cType, and each sub-handler deserializes its own
				// message type.
				switch (msgs.cType) {
				case (byte)EPlayerAttributeDataType.EPADT_PKSTATE:
						OnSetPKState (cmd);
						break;
				case (byte)EPlayerAttributeDataType.EPADT_PKVALUE:
						OnUpdatePKValue (cmd);
						break;
				case (byte)EPlayerAttributeDataType.EPADT_HONOR:
						OnUpdatePKHonor (cmd);
						break;
				case (byte)EPlayerAttributeDataType.EPADT_ADDTEMPKILLER:
						OnAddTemPKIller (cmd);
						break;
				}
		

		}

		void OnUpdatePKValue (CmdInfo cmd)
		{
				MSGS2C_PKDATA_SETPKVALUE msg = MySerializer.Deserialize<MSGS2C_PKDATA_SETPKVALUE> (cmd.body);
				// Only player targets have their PK value written. The PK buff display and an open
				// UIPKState window are refreshed for any target type.
				if (msg.nTargetType == (int)ObjectType.OBJECT_PLAYER) {
						if (UnitySingleton<PlayerManager>.Instance.GetPlayer ((uint)msg.nTargetID) != null) {
								UnitySingleton<PlayerManager>.Instance.GetPlayer ((uint)msg.nTargetID).nPKValue = msg.nPKValue;
								// UpdateNameColor receives the same value just stored in nPKValue,
								// so the name colour follows the new number.
								UnitySingleton<PlayerManager>.Instance.GetPlayer ((uint)msg.nTargetID).UpdateNameColor (msg.nPKValue);
						}
						UnitySingleton<UIManager>.Instance.UpdateSelectRoleEffect ();
				}
				UnitySingleton<UIManager>.Instance.UpdatePKBuff ();
				if (UnitySingleton<UIManager>.Instance.GetUIByID (UI_ID_NAME.UIPKState) != null) {
						UnitySingleton<UIManager>.Instance.GetUIByID (UI_ID_NAME.UIPKState).GetComponent<UIPKState> ().Show ();
				}
		}

		void OnUpdatePKHonor (CmdInfo cmd)
		{
				MSGS2C_PKDATA_SETHONOR msg = MySerializer.Deserialize<MSGS2C_PKDATA_SETHONOR> (cmd.body);
				// Same pattern as the PK value: only a loaded player target gets nHonorValue, and
				// the selection effect refreshes even when that player is not loaded.
				if (msg.nTargetType == (int)ObjectType.OBJECT_PLAYER) {
						if (UnitySingleton<PlayerManager>.Instance.GetPlayer ((uint)msg.nTargetID) != null) {
								UnitySingleton<PlayerManager>.Instance.GetPlayer ((uint)msg.nTargetID).nHonorValue = msg.nHonor;
						}
						UnitySingleton<UIManager>.Instance.UpdateSelectRoleEffect ();
				}
				if (UnitySingleton<UIManager>.Instance.GetUIByID (UI_ID_NAME.UIPKState) != null) {
						UnitySingleton<UIManager>.Instance.GetUIByID (UI_ID_NAME.UIPKState).GetComponent<UIPKState> ().Show ();
				}
		}

		void OnSetPKState (CmdInfo cmd)
		{
				MSGS2C_PKDATA_SETPKSTATE msg = MySerializer.Deserialize<MSGS2C_PKDATA_SETPKSTATE> (cmd.body);
				// The PK state byte is cast to EPKState and used both for the stored attack model
				// and for the icon that Helper picks. Extra UI work happens only when the target
				// is the main player: the PK state display, the main building when one exists, the
				// selection effect and the UIPKState window.
				if (msg.nTargetType == (int)ObjectType.OBJECT_PLAYER) {
						if (UnitySingleton<PlayerManager>.Instance.GetPlayer ((uint)msg.nTargetID) != null) {
								UnitySingleton<PlayerManager>.Instance.GetPlayer ((uint)msg.nTargetID).eAttackModel = (EPKState)msg.cPKState;
								UnitySingleton<PlayerManager>.Instance.GetPlayer ((uint)msg.nTargetID).UpdatePKIcon (MySingleton<Helper>.Instance.GetPKIcon ((EPKState)msg.cPKState));
					
								if (msg.nTargetID == (int)UnitySingleton<PlayerManager>.Instance.MainPlayerID) {
										UnitySingleton<UIManager>.Instance.UpdatePKState ();
										if (UnitySingleton<BuildingManager>.Instance.MainBuilding != null) {
												UnitySingleton<BuildingManager>.Instance.MainBuilding.ChangePKState ((EPKState)msg.cPKState);
										}
										UnitySingleton<UIManager>.Instance.UpdateSelectRoleEffect ();
										if (UnitySingleton<UIManager>.Instance.GetUIByID (UI_ID_NAME.UIPKState) != null) {
												UnitySingleton<UIManager>.Instance.GetUIByID (UI_ID_NAME.UIPKState).GetComponent<UIPKState> ().Show ();
										}
								}
						}
				}
		}

		void OnAddTemPKIller (CmdInfo cmd)
		{
				MSGS2C_PKDATA_ADDTEMPKILLER msg = MySerializer.Deserialize<MSGS2C_PKDATA_ADDTEMPKILLER> (cmd.body);
				// The killer id is registered with ObjectManager as a temporary PK target, and the
				// selection effect is then refreshed.
				MySingleton<ObjectManager>.Instance.SetTempPK (msg.nKillerID);
				UnitySingleton<UIManager>.Instance.UpdateSelectRoleEffect ();
		}

		
		void OnItemDrop (CmdInfo cmd)
		{
				MSGS2C_ITEMDROP msgs = MySerializer.Deserialize<MSGS2C_ITEMDROP> (cmd.body);
		
				// Only drop subtype 1 is handled; other item-drop messages are ignored.
				switch (msgs.msgtype) {
				case 1:
						OnDropRegion (cmd);
						break;
				}	
		}

		void OnDropRegion (CmdInfo cmd)
		{
				MSGS2C_ITEMDROPREGION msg = MySerializer.Deserialize<MSGS2C_ITEMDROPREGION> (cmd.body);
				Goods item = new Goods ();
				// A BinarySerializer over msg.data, starting at 0, fills the Goods base info. The
				// same serializer and item then go to CreateDrop together with the drop's x and z
				// position.
				BinarySerializer ds = new BinarySerializer (msg.data, 0);
				item.SetBaseInfo (ds);
				UnitySingleton<GoodsManager>.Instance.CreateDrop ((uint)msg.nItemID, msg.fX, msg.fZ, ds, item);
		}

		void OnMsgScript (CmdInfo cmd)
		{
				MSGS2C_SCRIPT msgs = MySerializer.Deserialize<MSGS2C_SCRIPT> (cmd.body);

				// Script messages use bare numbers 1 to 9 as subtypes, each routed to its own
				// handler.
				switch (msgs.msgtype) {
				case 1:
						OnMsgBoxMessage (cmd);
						break;
				case 2:
						OnMsgChangePro (cmd);
						break;
				case 3:
						OnPlayEffect (cmd);
						break;
				case 4:
						OnMonsterTalk (cmd);
						break;
				case 5:
						OnChangeCountry (cmd);
						break;
				case 6:
						OnOpenUIMsg (cmd);
						break;
				case 7:
						OnEndCopyRoom (cmd);
						break;
				case 8:
						ShowServerGoods (cmd);
						break;
				case 9:
						OnChangeCurrency (cmd);
						break;
				}
		}

		void OnChangeCurrency (CmdInfo cmd)
		{
				MSGS2C_SCRIPT_CHANGE_MONEYPRO msg = MySerializer.Deserialize<MSGS2C_SCRIPT_CHANGE_MONEYPRO> (cmd.body);
				// Gold, gem and coupons have dedicated paths. Gold goes through
				// GameCurrency.OnGoldChange and turns StartCheck_gold on if it is off, and gem
				// also rechecks red tip 2.
				switch ((EMoneyList)msg.nProType) {
				case EMoneyList.EML_GOLD:
						GameCurrency.OnGoldChange (msg.nProValue);
						if (!UnitySingleton<UIManager>.Instance.StartCheck_gold)
								UnitySingleton<UIManager>.Instance.StartCheck_gold = true;
						break;
				case EMoneyList.EML_GEM:
						GameCurrency.Gem = msg.nProValue;
						UnitySingleton<UIManager>.Instance.CheckRedTip (2, 0);
						break;
				case EMoneyList.EML_COUPONS:
						GameCurrency.Coupons = msg.nProValue;
						break;
				// Every other currency type is stored by SetCurrency, and the inner switch then
				// raises red tips or flags for the types that drive UI badges. For example,
				// EML_ARENACOUNT sets UIArena.bUpdateRedTip and recomputes all red tips.
				default:
						GameCurrency.SetCurrency (msg.nProType, msg.nProValue);
						switch ((EMoneyList)msg.nProType) {
				case EMoneyList.EML_EXPLOIT:
						UIMedal.CheckHaveReward ();
						break;
				case EMoneyList.EML_LILIAN:
						UnitySingleton<UIManager>.Instance.CheckRedTip (5, 0);
						break;
				case EMoneyList.EML_ARENACOUNT:
						UIArena.bUpdateRedTip = true;
						UnitySingleton<UIManager>.Instance.ShowAllUIRedTip ();
						break;
				case EMoneyList.EML_FAMILYCONT:
						UnitySingleton<UIManager>.Instance.CheckRedTip (6, 0);
						break;
				case EMoneyList.EML_FAMILYDEPOT:
						UITradeDepot.up_value = true;
						break;
				case EMoneyList.EML_SPCE_GOLD:
						UnitySingleton<UIManager>.Instance.CheckRedTip (7, 0);
						break;
				}

						break;
			
				}
				// Reached after every branch, so item prices are refreshed for any currency
				// change, including types with no case of their own.
				UnitySingleton<UIManager>.Instance.RefreshUIItemPrice ();
		}

		void ShowServerGoods (CmdInfo cmd)	
		{
				MSGS2C_SCRIPT_GETGOODSTIP info = MySerializer.Deserialize<MSGS2C_SCRIPT_GETGOODSTIP> (cmd.body);
			
		
				// The message is placed on UIServerGoods' static fields and its update flag is
				// raised before Open is called.
				UIServerGoods.info = info;
				UIServerGoods.bUpdate = true;
		
				UnitySingleton<UIManager>.Instance.Open (UI_ID_NAME.UIServerGoods);
		
		}

		void OnEndCopyRoom (CmdInfo cmd)
		{
				MSGS2C_SCRIPT_ROOMRESULT msg = MySerializer.Deserialize<MSGS2C_SCRIPT_ROOMRESULT> (cmd.body);
		}

		void OnOpenUIMsg (CmdInfo cmd)
		{
				MSGS2C_SCRIPT_OPEN_INTERFACE msg = MySerializer.Deserialize<MSGS2C_SCRIPT_OPEN_INTERFACE> (cmd.body);
		
		
				// OpenType 1, the server's two subtypes and the UI id describe the target window;
				// GoWay is then called with 0 and null.
				GoWayInfo gw = new GoWayInfo ();
				gw.OpenType = 1;
				gw.SpecialType = msg.nSubType;
				gw.SpecialType2 = msg.nSubType2;
				gw.UIID = msg.UI_ID;
				gw.GoWay (0, null);

		}

		void OnChangeCountry (CmdInfo cmd)
		{
		
		}

		void OnMsgBoxMessage (CmdInfo cmd)
		{
				MSGS2C_SCRIPT_MSGBOX msg = MySerializer.Deserialize<MSGS2C_SCRIPT_MSGBOX> (cmd.body);
			
				// Message boxes are shown only while the client is in the map scene; in any other
				// scene the whole command goes to SetTempMsg instead.
				if (SceneManager.CurClientSceneType == ClientSceneType.SCENE_MAP) {
					
						switch ((SHOWMSGBOX_TYPE)msg.nBoxtype) {
						case SHOWMSGBOX_TYPE.COMMON:
								// The common box copies every field, converting nBoxtype to the
								// enum and mapping nContextIndex to lanID and strParams to desc.
								ShowMSGBox mBox = new ShowMSGBox ();
								mBox.nScriptID = msg.nScriptID;
								mBox.nBoxtype = (SHOWMSGBOX_TYPE)msg.nBoxtype;
								mBox.nTime = msg.nTime;
								mBox.nParam = msg.nParam;
								mBox.szParam = msg.szParam;
								mBox.lanID = msg.nContextIndex;
								mBox.desc = msg.strParams;
								UnitySingleton<UIManager>.Instance.ShowMSGBOX (mBox);
								break;
						case SHOWMSGBOX_TYPE.BOTTOMTIP:
						
								// nParam[0] equal to 1 turns the bottom tip's flag on; nParam must
								// hold at least one element, or the index throws.
								UnitySingleton<UIManager>.Instance.ShowBottomTip (msg.nContextIndex, msg.nParam [0] == 1 ? true : false);
								break;
						case SHOWMSGBOX_TYPE.BOTTOMTIP_2:
						
								UnitySingleton<UIManager>.Instance.ShowBottomTipOnlyLab (msg.nContextIndex);
								break;

						case SHOWMSGBOX_TYPE.UISelectPet:
				// The script id is stored statically on UISelectPet before the window is opened.
				UISelectPet.ScriptID = msg.nScriptID;
				UnitySingleton<UIManager>.Instance.Open (UI_ID_NAME.UISelectPet);
								break;
						default:

								// Box types with no case are only logged, and only when
								// LOG.LogError is set.
								if (LOG.LogError)
										Debug.LogError ("还没处理该 msgbox " + msg.nBoxtype);
								break;
						}
				} else {
						SetTempMsg (cmd);
				}
		}

		void OnMsgChangePro (CmdInfo cmd)
		{
				MSGS2C_SCRIPT_CHANGE_PRO msg = MySerializer.Deserialize<MSGS2C_SCRIPT_CHANGE_PRO> (cmd.body);
				//修改属性
				Role rob = MySingleton<ObjectManager>.Instance.GetRole ((uint)msg.nTragType, (uint)msg.nTragetID);
				// The target is looked up by its object type and id; an unknown role ends the
				// handler.
				if (null == rob)
						return;
			
				// HP passes nProValue as is, while MP and EP pass it cast to uint, and EP also
				// refreshes the EP display. The gold, gem and lilian cases store no amount here:
				// gold only sets StartCheck_gold, and gem and lilian recheck red tips 2 and 5.
				switch ((NotifyProChangeType)msg.nProType) {
				case NotifyProChangeType.NOTIFY_PROP_CHANGE_TYPE_HP:
						rob.ChangeHp (msg.nProValue);
						break;
				case NotifyProChangeType.NOTIFY_PROP_CHANGE_TYPE_MP:
						rob.ChangeMp ((uint)msg.nProValue);
						break;
				case NotifyProChangeType.NOTIFY_PROP_CHANGE_TYPE_EP:
						rob.ChangeEP ((uint)msg.nProValue);
						UnitySingleton<UIManager>.Instance.UpdateEp ();
						break;
				case NotifyProChangeType.NOTIFY_PROP_CHANGE_TYPE_GOLD:
						if (!UnitySingleton<UIManager>.Instance.StartCheck_gold)
								UnitySingleton<UIManager>.Instance.StartCheck_gold = true;
						break;
				case NotifyProChangeType.NOTIFY_PROP_CHANGE_TYPE_GEM:
						UnitySingleton<UIManager>.Instance.CheckRedTip (2, 0);
						break;
				case NotifyProChangeType.NOTIFY_PROP_CHANGE_TYPE_LILIAN:
						UnitySingleton<UIManager>.Instance.CheckRedTip (5, 0);
						break;

				}
		}
		

}
