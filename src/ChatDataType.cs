/// <summary>
/// Kind of a chat message's payload, the first byte of MSGC2S_NEWCHAT.data (and the link type of a shared link).
/// The source gives no numbers: plain text is 0, the rest follow in order.
/// </summary>
public enum ChatDataType : byte
{
    Normal = 0,
    GoodsInfo = 1,
    PetInfo = 2,
    VoiceLink = 3,
    CLIENT_LINK_COPYROOM_MATCH = 4,
    CLIENT_LINK_FAMILY_RECRUIT = 5,
    CLIENT_LINK_TERRITORY_JOIN = 6,
    CLIENT_LINK_PORTAL_POS = 7,
    CLIENT_LINK_GOODS_MANUFACTURE = 8,
    CLIENT_LINK_OPENINTERFACE = 9,
    CLIENT_LINT_GET_GOODS = 10,
    CLIENT_LINK_TEAMREC_APPLY = 11,
}
