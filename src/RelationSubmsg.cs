/// <summary>
/// Param of the relation messages that OnRelationMsg switches on: the sync that OnRalationTrade reads, CMD.cs
/// MSG_LOGIC2C_RELATION_SYNCDATA (as RelationConst.GET_FRIENDINFO).
/// </summary>
public enum RelationSubmsg : byte
{
    RelationMsg_RelationTradeUpdateToPlayer = 9,
}
