/// <summary>
/// Param of the relation messages (MSGS2C_RELATION), CMD.cs MSG_LOGIC2C_RELATION_SYNCDATA.
/// </summary>
public enum RelationConst : byte
{
    GET_FRIENDINFO = 9,
}
