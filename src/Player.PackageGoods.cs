/*
 * Keeps the client-side copy of the player's goods in five lists: the normal bag PackegGoods,
 * PackageEquip, PackageQuest, the ornament bag PackagePeiS and PackageMoYin, each with its own cap
 * field. DeserializePackeg rebuilds one list from server bytes by clearing it and feeding each
 * goods through AddPackegGoods, then sorts it by PackegPos. Later adds, removals, amount changes
 * and moves find the entry by goods ID through GetGoodsPos and then raise UI refresh flags;
 * ornament changes raise red-tip flags instead. The query helpers mostly scan the normal bag and
 * look up static GoodsData through GoodsManager by OrgName. Using or splitting goods only sends a
 * request to the server and leaves the lists unchanged here.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class Player : Role
{
	/// <summary>
	/// Adds up the given power type over each equip slot from EPOS_WEAPON up to but not including
	/// EPOS_COUNT. It reads the main player's equipment through PlayerManager, not this instance's.
	/// Empty slots add nothing, so a player with no gear gets 0.
	/// </summary>
	public float GetEquipPowerByType(GoodsPowerType type)
	{
		float totalPower = 0f;

		for (EQUIP_POS eQUIP_POS = EQUIP_POS.EPOS_WEAPON; eQUIP_POS < EQUIP_POS.EPOS_COUNT; eQUIP_POS++)
		{
			Goods equipment = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipment(eQUIP_POS);
			if (equipment != null)
			{
				totalPower += equipment.GetGoodsPowerByType(type);
			}
		}

		return totalPower;
	}

	/// <summary>
	/// Returns the ID of the first normal-bag equipment that has at least one recast entry and
	/// whose GoodsData slot equals equipPos, skipping the goods whose ID is gID. Returns 0 when
	/// nothing qualifies.
	/// </summary>
	public uint FindGoodHaveRecastProWithoutGoodID(uint gID, int equipPos)
	{
		uint result = 0u;

		for (int i = 0; i < this.PackegGoods.Count; i++)
		{
			if (this.PackegGoods[i].ID == gID)
				continue;
			if (this.PackegGoods[i].GoodsType != GOODS_TYPE.GT_EQUIPMENT)
				continue;
			if (this.PackegGoods[i].RecastList.Count == 0)
				continue;

			// Goods with no GoodsData entry for their OrgName cannot be matched to a slot, so they
			// are passed over.
			GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods(this.PackegGoods[i].OrgName);
			if (goods == null)
				continue;

			if (goods.EquipPos == (EQUIP_POS)equipPos)
			{
				result = this.PackegGoods[i].ID;
				break;
			}
		}

		return result;
	}
	/// <summary>
	/// Starts auto-movement toward a building. FindRloe later compares the distance to buildingPos
	/// against tDis to decide arrival.
	/// </summary>
	public void FindToBuilding(Vector3 pos, float tDis)
	{
		IsFIndBuiding = true;
		touchDis = tDis;
		buildingPos = pos;
		SetMoveEndPoint(buildingPos, string.Empty, false, false);
	}

	/// <summary>
	/// Checks for arrival while auto-moving, unless the move comes from a skill. In building mode,
	/// clearing the UI selection drops the building search but does not stop the movement.
	/// </summary>
	private void FindRloe()
	{
		if (bAutoMove && !bSkillMove)
		{
			if (IsFIndBuiding)
			{
				if (UnitySingleton<UIManager>.Instance.SelectObject == null)
				{
					IsFIndBuiding = false;
					return;
				}
				// Once within touchDis, movement stops. OnBuilding fires only if the selected
				// object is still a building.
				if (Vector3.Distance(transform.position, buildingPos) < touchDis)
				{
					StopAutoMove();
					if (UnitySingleton<UIManager>.Instance.SelectObject.Type == ObjectType.NTYPE_BUILD)
					{
						UnitySingleton<BuildingManager>.Instance.OnBuilding(UnitySingleton<UIManager>.Instance.SelectObject.GetComponent<Building>());
					}
				}
			}
			else
			{
				if (IsFindWay)
				{
					// The quest arrival test uses only x and z, so height is ignored. It needs
					// both a distance under 2 and the current map matching the target map.
					Vector2 left = new Vector2(transform.localPosition.x, transform.localPosition.z);
					Vector2 right = new Vector2(tragetquest.TragetPos.x, tragetquest.TragetPos.z);
					if (Vector2.Distance(left, right) < 2f && SceneManager.CurMapID == tragetquest.TragetMapID)
					{
						StopAutoMove();
					}
				}
			}
		}
	}

	/// <summary>
	/// Maps a server extend ID to the matching cap. The depot cap lives in DataManager, not on the
	/// player, and any other ID is ignored.
	/// </summary>
	public void ChangePakcageMaxNum(int pType, int num)
	{
		switch ((PLAYER_EXTEND_ID)pType)
		{
		case PLAYER_EXTEND_ID.PEI_PACKET:
			MaxPackegItem_N = num;
			break;
		case PLAYER_EXTEND_ID.PEI_EQUIPPACKET:
			MaxPackegItem_E = num;
			break;
		case PLAYER_EXTEND_ID.PEI_DEPOT:
			UnitySingleton<DataManager>.Instance.MaxStorageNum = num;
			break;
		}
	}

	/// <summary>
	/// Lists normal-bag goods whose pet-exp add-on value is above zero.
	/// </summary>
	public List<Goods> GetPlayerGenieUpGoods()
	{
		List<Goods> list = new List<Goods>();
		for (int i = 0; i < PackegGoods.Count; i++)
		{
			if (PackegGoods[i].GetAddValue(EGOODS_ADDON_PRO.EGAP_PET_EXP) > 0)
			{
				list.Add(PackegGoods[i]);
			}
		}
		return list;
	}

	/// <summary>
	/// Looks only at normal-bag goods in the EPOS_FLY slot. If any of them is effective, it returns
	/// null at once, even when a non-effective one came earlier. Otherwise it returns the first one
	/// found, or null if none exists. Example: [non-effective A, effective B] gives null.
	/// </summary>
	public Goods GetPlayerOverdueSH()
	{
		GoodsData goods = null;
		Goods goods2 = null;
		for (int i = 0; i < PackegGoods.Count; i++)
		{
			goods = UnitySingleton<GoodsManager>.Instance.GetGoods(PackegGoods[i].OrgName);
			if (goods == null)
			{
				continue;
			}
			if (goods.EquipPos == EQUIP_POS.EPOS_FLY)
			{
				if (PackegGoods[i].GoodsIsEffective)
				{
					return null;
				}
				if (goods2 == null)
				{
					goods2 = PackegGoods[i];
				}
			}
		}
		return goods2;
	}

	/// <summary>
	/// Collects the IDs of normal-bag goods with pet exp that qualify for automatic feeding. Only
	/// equipment counts, and items with a star level above 0, quality other than 4, or the necklace
	/// or earring slots are skipped.
	/// </summary>
	public List<uint> GetPlayerAutoGenieUpGoods()
	{
		List<uint> list = new List<uint>();
		GoodsData goods = null;
		for (int i = 0; i < PackegGoods.Count; i++)
		{
			if (PackegGoods[i].GetAddValue(EGOODS_ADDON_PRO.EGAP_PET_EXP) > 0)
			{
				goods = UnitySingleton<GoodsManager>.Instance.GetGoods(PackegGoods[i].OrgName);
				if (goods == null)
				{
					continue;
				}
				if (goods.Type == GOODS_TYPE.GT_EQUIPMENT)
				{
					if (goods.StarLv > 0 || goods.Quality != 4 || goods.EquipPos == EQUIP_POS.EPOS_NECKLACE || goods.EquipPos == EQUIP_POS.EPOS_EARRING1 || goods.EquipPos == EQUIP_POS.EPOS_EARRING2)
					{
						continue;
					}
					// Goods limited to this player's occupation are kept only when something is
					// worn in that slot and its BaseScore is at least the bag item's. Example:
					// worn 500 and bag 400 is added; worn 300 or an empty slot is skipped. Goods
					// with OccLimit 0 or another occupation pass straight through.
					if (goods.OccLimit != 0 && goods.OccLimit == byOccupation)
					{
						Goods equipment = GetEquipment(goods.EquipPos);
						if (equipment == null || equipment.BaseScore < PackegGoods[i].BaseScore)
						{
							continue;
						}
					}
				}
				else
				{
					continue;
				}
				list.Add(PackegGoods[i].ID);
			}
		}
		return list;
	}

	public List<Goods> GetPlayerGenieEvoGoods()
	{
		List<Goods> list = new List<Goods>();
		for (int i = 0; i < PackegGoods.Count; i++)
		{
			if (PackegGoods[i].GetAddValue(EGOODS_ADDON_PRO.EGAP_PET_ESSE) > 0)
			{
				list.Add(PackegGoods[i]);
			}
		}
		return list;
	}

	/// <summary>
	/// Matches goods by three listed GoodIndex values. Each match replaces the result with pet exp
	/// times Amount, so the last matching stack in list order decides the value. Example: exp 10
	/// and Amount 3 gives 30; no match gives 0.
	/// </summary>
	public uint GetPlayerGenieLevelGoodExp()
	{
		uint result = 0u;
		for (int i = 0; i < PackegGoods.Count; i++)
		{
			GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods(PackegGoods[i].OrgName);
			if (goods == null)
			{
				continue;
			}
			if (goods.GoodIndex == 100068 || goods.GoodIndex == 100073 || goods.GoodIndex == 100074)
			{
				result = (uint)(PackegGoods[i].GetAddValue(EGOODS_ADDON_PRO.EGAP_PET_EXP) * PackegGoods[i].Amount);
			}
		}
		return result;
	}

	/// <summary>
	/// Same scan as GetPlayerGenieLevelGoodExp, but for three other GoodIndex values and the pet
	/// essence add-on. The last matching stack decides the result.
	/// </summary>
	public uint GetPlayerGenieEvoGoodExp()
	{
		uint result = 0u;
		for (int i = 0; i < PackegGoods.Count; i++)
		{
			GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods(PackegGoods[i].OrgName);
			if (goods == null)
			{
				continue;
			}
			if (goods.GoodIndex == 100066 || goods.GoodIndex == 100071 || goods.GoodIndex == 100072)
			{
				result = (uint)(PackegGoods[i].GetAddValue(EGOODS_ADDON_PRO.EGAP_PET_ESSE) * PackegGoods[i].Amount);
			}
		}
		return result;
	}

	/// <summary>
	/// Only a sell state of exactly 1 counts as sellable.
	/// </summary>
	public List<Goods> GetCanSellGoods()
	{
		List<Goods> list = new List<Goods>();
		for (int i = 0; i < PackegGoods.Count; i++)
		{
			if (PackegGoods[i].GetGoodsCanSellState() == 1)
			{
				list.Add(PackegGoods[i]);
			}
		}
		return list;
	}

	/// <summary>
	/// Bag goods that the relic dismantle table lists (they can be broken down into relic currency).
	/// </summary>
	public List<Goods> GetShengWuGoodsList()
	{
		List<Goods> list = new List<Goods>();
		for (int i = 0; i < PackegGoods.Count; i++)
		{
			if (UnitySingleton<DataManager>.Instance.GetSWFJInfoByID(PackegGoods[i].GoodIndex) != null)
			{
				list.Add(PackegGoods[i]);
			}
		}
		return list;
	}

	/// <summary>
	/// Bag equipment that can go into the wing make's rate-up slots: gear of the normal slots (not
	/// wings or fly, which the make itself uses), leaving out the goods ids already put in (exceptIDs).
	/// </summary>
	public List<Goods> GetWingUpEquipList(List<uint> exceptIDs)
	{
		List<Goods> list = new List<Goods>();
		for (int i = 0; i < PackegGoods.Count; i++)
		{
			if (PackegGoods[i].GoodsType != GOODS_TYPE.GT_EQUIPMENT || exceptIDs.Contains(PackegGoods[i].ID))
			{
				continue;
			}
			GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(PackegGoods[i].OrgName);
			if (gd != null && gd.EquipPos != EQUIP_POS.EPOS_WINGS && gd.EquipPos != EQUIP_POS.EPOS_FLY)
			{
				list.Add(PackegGoods[i]);
			}
		}
		return list;
	}

	/// <summary>
	/// Lists normal-bag goods whose CanDonor flag is set.
	/// </summary>
	public List<Goods> GetCanDonorGoods()
	{
		List<Goods> list = new List<Goods>();
		for (int i = 0; i < PackegGoods.Count; i++)
		{
			if (PackegGoods[i].CanDonor)
			{
				list.Add(PackegGoods[i]);
			}
		}
		return list;
	}

	/// <summary>
	/// Returns the IDs of normal-bag goods flagged for auto-sell, in bag order.
	/// </summary>
	public List<uint> GetAutoSellGoodsID()
	{
		List<uint> list = new List<uint>();
		for (int i = 0; i < PackegGoods.Count; i++)
		{
			if (!PackegGoods[i].CanAuotoSell)
			{
				continue;
			}
			else
			{
				list.Add(PackegGoods[i].ID);
			}
		}
		return list;
	}

	/// <summary>
	/// Same lookup as the two-argument overload, with the location discarded.
	/// </summary>
	public Goods GetPlayerGoods(int goodsid)
	{
		int pos;
		return GetPlayerGoods(goodsid, out pos);
	}

	/// <summary>
	/// Sets pos to 0 when the goods is not found, 1 when it is found in any of the five package
	/// lists, and 2 when it is worn in an equip, ornament or MoYin slot. Packages are searched
	/// first, so a package hit is never reported as worn.
	/// </summary>
	public Goods GetPlayerGoods(int goodsid, out int pos)
	{
		pos = 0;
		Goods goods = null;
		if ((goods = GetGoods((uint)goodsid)) != null)
		{
			pos = 1;
			return goods;
		}

		for (EQUIP_POS pos2 = EQUIP_POS.EPOS_WEAPON; pos2 < EQUIP_POS.EPOS_COUNT; pos2++)
		{
			Goods equipment = GetEquipment(pos2);
			if (equipment != null && equipment.ID == goodsid)
			{
				pos = 2;
				return equipment;
			}
		}

		for (EQUIP_PeiShiPOS pos3 = EQUIP_PeiShiPOS.ORNAMENT_POS_MASK; pos3 < EQUIP_PeiShiPOS.ORNAMENT_POS_COUNT; pos3++)
		{
			Goods peiShiEquipmentByPos = GetPeiShiEquipmentByPos(pos3);
			if (peiShiEquipmentByPos != null && peiShiEquipmentByPos.ID == goodsid)
			{
				pos = 2;
				return peiShiEquipmentByPos;
			}
		}

		for (MOYIN_POS pos4 = MOYIN_POS.MOYIN_POS_WEAPON; pos4 < MOYIN_POS.MOYIN_POS_COUNT; pos4++)
		{
			Goods moYinEquipmentByPos = GetMoYinEquipmentByPos(pos4);
			if (moYinEquipmentByPos != null && moYinEquipmentByPos.ID == goodsid)
			{
				pos = 2;
				return moYinEquipmentByPos;
			}
		}
		return null;
	}

	/// <summary>
	/// A bag counts as full only when its count equals its cap exactly. Depot and any other type
	/// return false.
	/// </summary>
	public bool PackegIsFull(PackageTYPE type)
	{
		PackageTYPE packageTYPE = type;
		switch (packageTYPE)
		{
		case PackageTYPE.P_Normal:
			return PackegGoods.Count == MaxPackegItem_N;
		case PackageTYPE.P_Equip:
			return PackageEquip.Count == MaxPackegItem_E;
		case PackageTYPE.P_Quest:
			return PackageQuest.Count == MaxPackegItem_Q;
		case PackageTYPE.P_Peishi:
			return PackagePeiS.Count == MaxPackegItem_Ps;
		case PackageTYPE.P_MoYin:
			return PackageMoYin.Count == MaxPackegItem_My;
		}
		return false;
	}

	/// <summary>
	/// True only when auto-sell is switched on and fewer than 5 normal slots are free. Example: cap
	/// 100 with 96 goods leaves 4 free, so it returns true.
	/// </summary>
	public bool PackegNeedAutoSell()
	{
		if (!LocalSetting.SysSetting.AutoSellGood)
		{
			return false;
		}
		return MaxPackegItem_N - PackegGoods.Count < 5;
	}

	/// <summary>
	/// Caps are read from the main player, not this instance. The depot cap comes from DataManager,
	/// and unknown types give 0.
	/// </summary>
	public int GetMaxPackageNum(PackageTYPE type)
	{
		PackageTYPE packageTYPE = type;
		switch (packageTYPE)
		{
		case PackageTYPE.P_Normal:
			return UnitySingleton<PlayerManager>.Instance.MainPlayer.MaxPackegItem_N;
		case PackageTYPE.P_Equip:
			return UnitySingleton<PlayerManager>.Instance.MainPlayer.MaxPackegItem_E;
		case PackageTYPE.P_Quest:
			return UnitySingleton<PlayerManager>.Instance.MainPlayer.MaxPackegItem_Q;
		case PackageTYPE.P_Depot:
			return UnitySingleton<DataManager>.Instance.MaxStorageNum;
		case PackageTYPE.P_Peishi:
			return UnitySingleton<PlayerManager>.Instance.MainPlayer.MaxPackegItem_Ps;
		case PackageTYPE.P_MoYin:
			return UnitySingleton<PlayerManager>.Instance.MainPlayer.MaxPackegItem_My;
		}
		return 0;
	}

	/// <summary>
	/// Upsert by goods ID. If the ID is already in that list, only its Amount is overwritten with
	/// obj's. Otherwise obj itself is appended. Types outside the switch change no list.
	/// </summary>
	public void AddPackegGoods(Goods obj, PackageTYPE pType)
	{
		int goodsPos = GetGoodsPos(obj.ID, pType);
		PackageTYPE packageTYPE = pType;
		switch (packageTYPE)
		{
		case PackageTYPE.P_Quest:
			if (goodsPos != -1)
			{
				PackageQuest[goodsPos].Amount = obj.Amount;
			}
			else
			{
				PackageQuest.Add(obj);
			}
			break;
		case PackageTYPE.P_Normal:
			if (goodsPos != -1)
			{
				PackegGoods[goodsPos].Amount = obj.Amount;
			}
			else
			{
				PackegGoods.Add(obj);
			}
			break;
		case PackageTYPE.P_Equip:
			if (goodsPos != -1)
			{
				PackageEquip[goodsPos].Amount = obj.Amount;
			}
			else
			{
				PackageEquip.Add(obj);
			}
			break;
		case PackageTYPE.P_Peishi:
			if (goodsPos != -1)
			{
				PackagePeiS[goodsPos].Amount = obj.Amount;
			}
			else
			{
				PackagePeiS.Add(obj);
			}
			break;
		case PackageTYPE.P_MoYin:
			if (goodsPos != -1)
			{
				PackageMoYin[goodsPos].Amount = obj.Amount;
			}
			else
			{
				PackageMoYin.Add(obj);
			}
			break;
		}
		// For non-ornament types, this runs on every add, including each goods read by
		// DeserializePackeg. It refreshes the bag views, tries auto-sell and auto-use, and shows
		// the full notice if the normal bag is full. It refreshes fashion only for the main player
		// and only when the goods maps to a fashion index.
		if (pType != PackageTYPE.P_Peishi)
		{
			UI_Package.bRefreshCurShow = true;
			UIBottomRight.bUpdatePackageState = true;
			TryAutoSellAndEat();
			if (PackegIsFull(PackageTYPE.P_Normal))
			{
				UnitySingleton<DataManager>.Instance.ShowPlayerPackageFull(true);
			}
			if (IsMain && UnitySingleton<DataManager>.Instance.GetFashionIndex(obj.GoodIndex) != 0u)
			{
				UIRoleFashion.SetUpdate();
			}
		}
		else
		{
			// Ornament adds only refresh red tips, and they update the ornament views only while
			// UIRolePackage is open.
			UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
			if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRolePackage))
			{
				UIRolePackage.bRefreshRed = true;
				UIPeiShi.bRefreshCurShow = true;
			}
		}
	}

	/// <summary>
	/// Hides the base Role.Relive. It restores hp and mp, marks the player alive, plays an effect
	/// on the root bind point and returns to the default animation. The sound plays only for the
	/// main player.
	/// </summary>
	public new void Relive(ulong hp, uint mp)
	{
		ChangeHp(hp);
		ChangeMp(mp);
		SetIsAlive(true);
		UnitySingleton<EffectManager>.Instance.PlaySimpleOnRole(2000, this, (int)EBodyPart.EBIND_ROOT, 10f, false, 1);
		PlayDefault(true);
		if (isMain)
		{
			UnitySingleton<SoundManager>.Instance.PlaySoundForce(2023, false);
		}
	}

	/// <summary>
	/// Sets PackegPos on the first goods with that ID in the list chosen by pei; an unknown ID or
	/// pei changes nothing. The list is not re-sorted, so SortPackage must be called for order to
	/// follow the new positions.
	/// </summary>
	public void ChangeGoodsPos(uint goodsid, int pos, PLAYER_EXTEND_ID pei)
	{
		if (pei == PLAYER_EXTEND_ID.PEI_PACKET)
		{
			for (int i = 0; i < PackegGoods.Count; i++)
			{
				if (PackegGoods[i].ID == goodsid)
				{
					PackegGoods[i].PackegPos = pos;
					break;
				}
			}
		}
		else if (pei == PLAYER_EXTEND_ID.PEI_EQUIPPACKET)
		{
			for (int j = 0; j < PackageEquip.Count; j++)
			{
				if (PackageEquip[j].ID == goodsid)
				{
					PackageEquip[j].PackegPos = pos;
					break;
				}
			}
		}
		else if (pei == PLAYER_EXTEND_ID.PEI_ORNAMENTPACKET)
		{
			for (int k = 0; k < PackagePeiS.Count; k++)
			{
				if (PackagePeiS[k].ID == goodsid)
				{
					PackagePeiS[k].PackegPos = pos;
					break;
				}
			}
		}
		else if (pei == PLAYER_EXTEND_ID.PEI_MOYINPACKET)
		{
			for (int l = 0; l < PackageMoYin.Count; l++)
			{
				if (PackageMoYin[l].ID == goodsid)
				{
					PackageMoYin[l].PackegPos = pos;
					break;
				}
			}
		}
		// UI flags are raised whether or not a goods was found.
		if (pei == PLAYER_EXTEND_ID.PEI_ORNAMENTPACKET)
		{
			UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
			if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRolePackage))
			{
				UIRolePackage.bRefreshRed = true;
				UIPeiShi.bRefreshCurShow = true;
			}
		}
		else
		{
			UI_Package.bRefreshCurShow = true;
		}
	}

	/// <summary>
	/// True when any ornament in the ornament bag belongs to slot POS and reports a nonzero
	/// GetPeiShiExpCanUp. An empty bag returns false.
	/// </summary>
	public bool CheckHaveCanEqueByPos(EQUIP_PeiShiPOS POS)
	{
		if (PackagePeiS.Count <= 0)
		{
			return false;
		}
		for (int i = 0; i < PackagePeiS.Count; i++)
		{
			if (PackagePeiS[i].GetPeiShiPos() == POS && PackagePeiS[i].GetPeiShiExpCanUp() != 0)
			{
				return true;
			}
		}
		return false;
	}

	public bool CheckHaveCanEqueMoYinByPos(MOYIN_POS POS)
	{
		if (PackageMoYin.Count <= 0)
		{
			return false;
		}
		return false;
	}

	/// <summary>
	/// Only the normal and equip bags are sorted; other IDs leave all lists as they are.
	/// </summary>
	public void SortPackage(PLAYER_EXTEND_ID type)
	{
		if (type == PLAYER_EXTEND_ID.PEI_PACKET)
		{
			PackegGoods.Sort(ComperPackegPos);
		}
		else if (type == PLAYER_EXTEND_ID.PEI_EQUIPPACKET)
		{
			PackageEquip.Sort(ComperPackegPos);
		}
	}

	/// <summary>
	/// Byte layout: an int cap (only for the five handled types), an int goods count, then for each
	/// goods an int PackegPos followed by whatever SetBaseInfo reads. For any other pType no cap is
	/// read and no list is cleared, so the first int is taken as the count.
	/// </summary>
	public void DeserializePackeg(byte[] data, PackageTYPE pType)
	{
		BinarySerializer binarySerializer = new BinarySerializer(data, 0);
		switch (pType)
		{
		case PackageTYPE.P_Equip:
			MaxPackegItem_E = binarySerializer.ReadInt();
			PackageEquip.Clear();
			break;
		case PackageTYPE.P_Normal:
			MaxPackegItem_N = binarySerializer.ReadInt();
			PackegGoods.Clear();
			break;
		case PackageTYPE.P_Quest:
			MaxPackegItem_Q = binarySerializer.ReadInt();
			PackageQuest.Clear();
			break;
		case PackageTYPE.P_Peishi:
			MaxPackegItem_Ps = binarySerializer.ReadInt();
			PackagePeiS.Clear();
			break;
		case PackageTYPE.P_MoYin:
			MaxPackegItem_My = binarySerializer.ReadInt();
			PackageMoYin.Clear();
			break;
		}
		int goodsCount = binarySerializer.ReadInt();
		for (int i = 0; i < goodsCount; i++)
		{
			Goods goods = new Goods();
			goods.PackegPos = binarySerializer.ReadInt();
			goods.SetBaseInfo(binarySerializer);
			// Goes through AddPackegGoods, so an ID repeated in the data updates the first entry's
			// Amount rather than adding a second one.
			AddPackegGoods(goods, pType);
			goods = null;
		}
		binarySerializer = null;
		// Only equip, normal and quest lists are sorted here; ornament and MoYin lists keep
		// arrival order.
		switch (pType)
		{
		case PackageTYPE.P_Equip:
			PackageEquip.Sort(ComperPackegPos);
			break;
		case PackageTYPE.P_Normal:
			PackegGoods.Sort(ComperPackegPos);
			break;
		case PackageTYPE.P_Quest:
			PackageQuest.Sort(ComperPackegPos);
			break;
		}
	}

	/// <summary>
	/// Orders goods by ascending PackegPos. It returns 1 whenever a's position is at least b's, so
	/// it never reports two goods as equal.
	/// </summary>
	private int ComperPackegPos(Goods a, Goods b)
	{
		if (a.PackegPos >= b.PackegPos)
		{
			return 1;
		}
		return -1;
	}

	/// <summary>
	/// Does nothing while the use-item limit is active, showing a tip only if btips is set, or
	/// while the goods is on cooldown. Otherwise it sends a use request with the goods' bag
	/// position, ID and count.
	/// </summary>
	public void UseGoods(Goods goods, int num, bool btips)
	{
		if (LimitState.GetUseitemLimit())
		{
			if (btips)
			{
				UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100124));
			}
			return;
		}
		if (GetGoodsCD(goods) > 0)
		{
			return;
		}
		MSGC2S_USEGOOD mSGC2S_USEGOOD = new MSGC2S_USEGOOD();
		mSGC2S_USEGOOD.ucGoodPos = (byte)goods.PackegPos;
		mSGC2S_USEGOOD.nGoodID = goods.ID;
		mSGC2S_USEGOOD.nContainerType = 1;
		mSGC2S_USEGOOD.num = num;
		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mSGC2S_USEGOOD));
	}

	/// <summary>
	/// Finds the goods in any package or worn slot through GetPlayerGoods, and does nothing if the
	/// ID is unknown. Otherwise it sends a split request for num of it.
	/// </summary>
	public void TrySpitGoods(uint gID, int num)
	{
		Goods playerGoods = GetPlayerGoods((int)gID);
		if (playerGoods == null)
		{
			return;
		}
		MSGC2S_SPLITGOOD mSGC2S_SPLITGOOD = new MSGC2S_SPLITGOOD();
		mSGC2S_SPLITGOOD.ucGoodPos = (byte)playerGoods.PackegPos;
		mSGC2S_SPLITGOOD.nGoodID = playerGoods.ID;
		mSGC2S_SPLITGOOD.nContainerType = 1;
		mSGC2S_SPLITGOOD.nCount = num;
		UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mSGC2S_SPLITGOOD));
	}

	/// <summary>
	/// Uses only the first normal-bag stack with that OrgName. It returns true once such a stack
	/// exists, even if it is on cooldown and no request was sent; it returns false only when no
	/// stack exists.
	/// </summary>
	private bool TryUseGoods(string orgName)
	{
		for (int i = 0; i < PackegGoods.Count; i++)
		{
			if (orgName.Equals(PackegGoods[i].OrgName))
			{
				Goods goods = PackegGoods[i];
				if (GetGoodsCD(goods) <= 0)
				{
					MSGC2S_USEGOOD mSGC2S_USEGOOD = new MSGC2S_USEGOOD();
					mSGC2S_USEGOOD.ucGoodPos = (byte)goods.PackegPos;
					mSGC2S_USEGOOD.nGoodID = goods.ID;
					mSGC2S_USEGOOD.nContainerType = 1;
					mSGC2S_USEGOOD.num = 1;
					UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mSGC2S_USEGOOD));
				}
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Resolves the goods index to its static data, then to the first owned stack by name, and uses
	/// it. An unknown index or a goods not owned does nothing.
	/// </summary>
	public void UseGoods(int goodsindex, int num = 1, bool btips = false)
	{
		Goods goodsbyIndex = GetGoodsbyIndex(goodsindex);
		if (goodsbyIndex != null)
		{
			UseGoods(goodsbyIndex, num, btips);
		}
	}

	/// <summary>
	/// Matches GoodsData.GoodsName against the stacks' OrgName through GetGoods(string), which
	/// searches the normal bag first.
	/// </summary>
	public Goods GetGoodsbyIndex(int goodsindex)
	{
		GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods(goodsindex);
		if (goods != null)
		{
			return GetGoods(goods.GoodsName);
		}
		return null;
	}

	/// <summary>
	/// Removes the entry with that ID. For the normal bag, it clears the full notice only when the
	/// bag was full before the removal and is not after. The UI flags below are raised even if the
	/// ID was not found.
	/// </summary>
	public void DeletePackegGoods(uint goodsid, PackageTYPE pType)
	{
		int goodsPos = GetGoodsPos(goodsid, pType);
		if (goodsPos != -1)
		{
			PackageTYPE packageTYPE = pType;
			switch (packageTYPE)
			{
			case PackageTYPE.P_Normal:
			{
				bool wasFull = PackegIsFull(PackageTYPE.P_Normal);
				PackegGoods.RemoveAt(goodsPos);
				if (wasFull && !PackegIsFull(PackageTYPE.P_Normal))
				{
					UnitySingleton<DataManager>.Instance.ShowPlayerPackageFull(false);
				}
				break;
			}
			case PackageTYPE.P_Quest:
				PackageQuest.RemoveAt(goodsPos);
				break;
			case PackageTYPE.P_Equip:
				PackageEquip.RemoveAt(goodsPos);
				break;
			case PackageTYPE.P_Peishi:
				PackagePeiS.RemoveAt(goodsPos);
				break;
			case PackageTYPE.P_MoYin:
				PackageMoYin.RemoveAt(goodsPos);
				break;
			}
		}
		if (pType == PackageTYPE.P_Peishi)
		{
			UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
			if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRolePackage))
			{
				UIRolePackage.bRefreshRed = true;
				UIPeiShi.bRefreshCurShow = true;
			}
		}
		else
		{
			UI_Package.bRefreshCurShow = true;
			UIBottomRight.bUpdatePackageState = true;
		}
	}

	/// <summary>
	/// Overwrites the stored Amount with num. A num of 0 still leaves the entry in its list.
	/// </summary>
	public void ChangeGoodsNum(uint goodsid, int num, PackageTYPE pType)
	{
		int goodsPos = GetGoodsPos(goodsid, pType);
		if (goodsPos != -1)
		{
			PackageTYPE packageTYPE = pType;
			switch (packageTYPE)
			{
			case PackageTYPE.P_Normal:
				PackegGoods[goodsPos].Amount = num;
				break;
			case PackageTYPE.P_Quest:
				PackageQuest[goodsPos].Amount = num;
				break;
			case PackageTYPE.P_Equip:
				PackageEquip[goodsPos].Amount = num;
				break;
			case PackageTYPE.P_Peishi:
				PackagePeiS[goodsPos].Amount = num;
				break;
			case PackageTYPE.P_MoYin:
				PackageMoYin[goodsPos].Amount = num;
				break;
			}
		}
		if (pType == PackageTYPE.P_Peishi)
		{
			UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
			if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIRolePackage))
			{
				UIRolePackage.bRefreshRed = true;
				UIPeiShi.bRefreshCurShow = true;
			}
		}
		else
		{
			UI_Package.bRefreshCurShow = true;
		}
	}

	/// <summary>
	/// Linear search for an ID that returns the list index. It returns -1 when the ID is absent or
	/// the type has no list here, such as P_Depot.
	/// </summary>
	public int GetGoodsPos(uint goodsid, PackageTYPE pType)
	{
		PackageTYPE packageTYPE = pType;
		switch (packageTYPE)
		{
		case PackageTYPE.P_Normal:
		{
			for (int k = 0; k < PackegGoods.Count; k++)
			{
				if (goodsid.Equals(PackegGoods[k].ID))
				{
					return k;
				}
			}
			break;
		}
		case PackageTYPE.P_Equip:
		{
			for (int l = 0; l < PackageEquip.Count; l++)
			{
				if (goodsid.Equals(PackageEquip[l].ID))
				{
					return l;
				}
			}
			break;
		}
		case PackageTYPE.P_Quest:
		{
			for (int m = 0; m < PackageQuest.Count; m++)
			{
				if (goodsid.Equals(PackageQuest[m].ID))
				{
					return m;
				}
			}
			break;
		}
		case PackageTYPE.P_Peishi:
		{
			for (int n = 0; n < PackagePeiS.Count; n++)
			{
				if (goodsid.Equals(PackagePeiS[n].ID))
				{
					return n;
				}
			}
			break;
		}
		case PackageTYPE.P_MoYin:
		{
			for (int i = 0; i < PackageMoYin.Count; i++)
			{
				if (goodsid.Equals(PackageMoYin[i].ID))
				{
					return i;
				}
			}
			break;
		}
		}
		return -1;
	}

	/// <summary>
	/// Searches equip, quest, normal, ornament and then MoYin lists, and returns the first entry
	/// with that ID, or null.
	/// </summary>
	public Goods GetGoods(uint goodsid)
	{
		int goodsPos = GetGoodsPos(goodsid, PackageTYPE.P_Equip);
		if (goodsPos != -1)
		{
			return PackageEquip[goodsPos];
		}
		goodsPos = GetGoodsPos(goodsid, PackageTYPE.P_Quest);
		if (goodsPos != -1)
		{
			return PackageQuest[goodsPos];
		}
		goodsPos = GetGoodsPos(goodsid, PackageTYPE.P_Normal);
		if (goodsPos != -1)
		{
			return PackegGoods[goodsPos];
		}
		goodsPos = GetGoodsPos(goodsid, PackageTYPE.P_Peishi);
		if (goodsPos != -1)
		{
			return PackagePeiS[goodsPos];
		}
		goodsPos = GetGoodsPos(goodsid, PackageTYPE.P_MoYin);
		if (goodsPos != -1)
		{
			return PackageMoYin[goodsPos];
		}
		return null;
	}

	/// <summary>
	/// Search order differs from the ID lookup: normal, quest, equip, ornament, then MoYin. It
	/// returns the first stack whose OrgName matches.
	/// </summary>
	public Goods GetGoods(string orgname)
	{
		int listIndex = 0;
		listIndex = 0;
		while (listIndex < PackegGoods.Count)
		{
			if (orgname.Equals(PackegGoods[listIndex].OrgName))
			{
				return PackegGoods[listIndex];
			}
			listIndex++;
		}
		listIndex = 0;
		while (listIndex < PackageQuest.Count)
		{
			if (orgname.Equals(PackageQuest[listIndex].OrgName))
			{
				return PackageQuest[listIndex];
			}
			listIndex++;
		}
		listIndex = 0;
		while (listIndex < PackageEquip.Count)
		{
			if (orgname.Equals(PackageEquip[listIndex].OrgName))
			{
				return PackageEquip[listIndex];
			}
			listIndex++;
		}
		listIndex = 0;
		while (listIndex < PackagePeiS.Count)
		{
			if (orgname.Equals(PackagePeiS[listIndex].OrgName))
			{
				return PackagePeiS[listIndex];
			}
			listIndex++;
		}
		listIndex = 0;
		for (; listIndex < PackageMoYin.Count; listIndex++)
		{
			if (orgname.Equals(PackageMoYin[listIndex].OrgName))
			{
				return PackageMoYin[listIndex];
			}
		}
		return null;
	}

	/// <summary>
	/// Checks only the normal bag. It is true as soon as one goods' static data has that spirit
	/// type.
	/// </summary>
	public bool HaveSpirit(SpiritType spiritType)
	{
		bool result = false;
		foreach (Goods item in PackegGoods)
		{
			GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods(item.OrgName);
			if (goods != null && goods.SpiritType == (int)spiritType)
			{
				result = true;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Uses one unit of the first normal-bag stack with that create ID. It returns true even when
	/// UseGoods is blocked by the limit or a cooldown.
	/// </summary>
	public bool UseGoodsByCreateID(ulong createid)
	{
		for (int i = 0; i < PackegGoods.Count; i++)
		{
			if (createid.Equals(PackegGoods[i].m_CreateID))
			{
				UseGoods(PackegGoods[i], 1, false);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the list position of the pet whose Index matches, or -1.
	/// </summary>
	public int GetPetPosByIndex(int index)
	{
		for (int i = 0; i < pets.Count; i++)
		{
			if (pets[i].Index == index)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Sums Amount over every matching stack in all five lists. Example: 3 in the normal bag and 2
	/// in the quest bag gives 5.
	/// </summary>
	public uint GetSameGoodsNum(string orgname)
	{
		uint totalAmount = 0u;
		for (int i = 0; i < PackegGoods.Count; i++)
		{
			if (orgname.Equals(PackegGoods[i].OrgName))
			{
				totalAmount += (uint)PackegGoods[i].Amount;
			}
		}
		for (int j = 0; j < PackageEquip.Count; j++)
		{
			if (orgname.Equals(PackageEquip[j].OrgName))
			{
				totalAmount += (uint)PackageEquip[j].Amount;
			}
		}
		for (int k = 0; k < PackageQuest.Count; k++)
		{
			if (orgname.Equals(PackageQuest[k].OrgName))
			{
				totalAmount += (uint)PackageQuest[k].Amount;
			}
		}
		for (int l = 0; l < PackagePeiS.Count; l++)
		{
			if (orgname.Equals(PackagePeiS[l].OrgName))
			{
				totalAmount += (uint)PackagePeiS[l].Amount;
			}
		}
		for (int m = 0; m < PackageMoYin.Count; m++)
		{
			if (orgname.Equals(PackageMoYin[m].OrgName))
			{
				totalAmount += (uint)PackageMoYin[m].Amount;
			}
		}
		return totalAmount;
	}

	/// <summary>
	/// An index with no known name gives 0 instead of scanning for an empty name.
	/// </summary>
	public uint GetSameGoodsNum(int goodIndex)
	{
		string goodsOrcName = UnitySingleton<GoodsManager>.Instance.GetGoodsOrcName(goodIndex);
		if (goodsOrcName == string.Empty)
		{
			return 0u;
		}
		return GetSameGoodsNum(goodsOrcName);
	}

	/// <summary>
	/// Gives the same total as the one-argument overload. goodsid receives the ID of the last match
	/// in the order quest, equip, normal, ornament, MoYin, or stays 0 when nothing matches.
	/// </summary>
	public uint GetSameGoodsNum(string orgname, out uint goodsid)
	{
		uint totalAmount = 0u;
		goodsid = 0u;

		for (int i = 0; i < PackageQuest.Count; i++)
		{
			if (orgname.Equals(PackageQuest[i].OrgName))
			{
				totalAmount += (uint)PackageQuest[i].Amount;
				goodsid = PackageQuest[i].ID;
			}
		}

		for (int i = 0; i < PackageEquip.Count; i++)
		{
			if (orgname.Equals(PackageEquip[i].OrgName))
			{
				totalAmount += (uint)PackageEquip[i].Amount;
				goodsid = PackageEquip[i].ID;
			}
		}
		for (int i = 0; i < PackegGoods.Count; i++)
		{
			if (orgname.Equals(PackegGoods[i].OrgName))
			{
				totalAmount += (uint)PackegGoods[i].Amount;
				goodsid = PackegGoods[i].ID;
			}
		}
		for (int i = 0; i < PackagePeiS.Count; i++)
		{
			if (orgname.Equals(PackagePeiS[i].OrgName))
			{
				totalAmount += (uint)PackagePeiS[i].Amount;
				goodsid = PackagePeiS[i].ID;
			}
		}
		for (int i = 0; i < this.PackageMoYin.Count; i++)
		{
			if (orgname.Equals(PackageMoYin[i].OrgName))
			{
				totalAmount += (uint)PackageMoYin[i].Amount;
				goodsid = PackageMoYin[i].ID;
			}
		}
		return totalAmount;
	}

	/// <summary>
	/// The stacks of this goods in the normal bag from slot startPos on, past the slots of the first
	/// pack, so the goods of the first pack are not counted.
	/// </summary>
	public List<Goods> GetSameGoodsInTure(string orgname, int startPos)
	{
		List<Goods> list = new List<Goods>();
		for (int i = 0; i < PackegGoods.Count; i++)
		{
			if (PackegGoods[i].PackegPos >= startPos && orgname.Equals(PackegGoods[i].OrgName))
			{
				list.Add(PackegGoods[i]);
			}
		}
		return list;
	}

	/// <summary>
	/// Returns the OrgName of the goods found in packages or worn slots, or an empty string when
	/// the ID is unknown.
	/// </summary>
	public string GetGoodsOrgName(int goodsid)
	{
		string result = string.Empty;
		if (GetPlayerGoods(goodsid) != null)
		{
			result = GetPlayerGoods(goodsid).OrgName;
		}
		return result;
	}

	/// <summary>
	/// Lists normal-bag goods whose static data has this stone type, leaving out goods whose
	/// GoodIndex equals withoutIndex.
	/// </summary>
	public List<Goods> GetInlayStone(int stoneType, int withoutIndex)
	{
		List<Goods> list = new List<Goods>();
		for (int i = 0; i < PackegGoods.Count; i++)
		{
			GoodsData goods = UnitySingleton<GoodsManager>.Instance.GetGoods(PackegGoods[i].OrgName);
			if (goods != null && goods.StoneType == stoneType && goods.GoodIndex != withoutIndex)
			{
				list.Add(PackegGoods[i]);
			}
		}
		return list;
	}
}
