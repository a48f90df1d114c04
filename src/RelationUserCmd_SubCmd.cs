/// <summary>
/// Sub-command of RELATION_USERCMD; CMD.cs has none, so 1.
/// </summary>
public enum RelationUserCmd_SubCmd : byte
{
    RELATION_USER_LIST_USERCMD_PARA = 1,
}
