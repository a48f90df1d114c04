/// <summary>
/// Param of the friend messages (MSGS2C_NRELATION), CMD.cs MSG_LOGIC2C_NRELATION_*; the intimacy pair is 24/25, as
/// CMD.cs notes and OnSocial switches.
/// </summary>
public enum NRELATIONENUM : byte
{
    ADDFORWARD = 1,
    ADD = 2,
    REMOVE = 3,
    RECOMMENDLIST = 4,
    HELLO = 5,
    APPLYALLOWED = 6,
    LIST = 7,
    UPDATE = 8,
    APPLYREMOVE = 9,
    SEARCH = 10,
    INVITEVALUPDATE = 11,
    INVITEINFO = 12,
    BEINVITEREWARD = 13,
    INVITEREWARD = 14,
    FACEBOOK_INVITELIST = 20,
    FACEBOOK_INVITEREWARD = 21,
    IDPLAY_BINDRESULT = 23,
    INTIMACY = 24,
    UPDATE_INTIMACY = 25,
}
