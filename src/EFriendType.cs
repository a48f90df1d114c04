/// <summary>
/// Relation types of the relation messages: 2 is the blacklist (UIBlackList's comment).
/// </summary>
public enum EFriendType
{
    E_FRIEND_TYPE_BLACK_LIST = 2,
}
