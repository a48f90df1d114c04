/// <summary>
/// Auction buy categories (AuctionBuyType.Type) that filter on a per-goods sub-type: equipment by
/// GoodsData.EquipType, auxiliary goods by GoodsData.AuxType. The numbers follow GOODS_TYPE
/// (GT_EQUIPMENT, GT_CONSUMABLE), as no caller gives them.
/// </summary>
public enum EM_AUCTION_GOODS_TYPE
{
	emType_Auxiliary = 1,
	emType_Equipment = 2
}
