/// <summary>
/// REL_Param of the friend requests (MSGC2S_NRELATION_*), CMD.cs MSG_C2LOGIC_NRELATION_*.
/// </summary>
public enum eRelation_Type : byte
{
    eRelation_Type_Add = 1,
    eRelation_Type_Add_Reply = 2,
    eRelation_Type_Del = 3,
    eRelation_Type_Friend_ApplyAllowed = 7,
}
