/// <summary>
/// Server-to-client ids that message classes pass to their base: the byType of base messages (ADDBUFF 83,
/// DELBUFF 84, BUFFTIMEOUT 85, SYNCSHAPEPOS 86, NEWCHAT 173, as MSGPARAM and CMD.cs MSG_LOGIC2C_BUFF_*,
/// SHAPE_SYNCPOS, NEWCHAT_TALK give them), the byParam of MSGLOGIC2C families (GROUP 42, DRAGON 62, as in
/// EMGametoScenecmd), the ride sub-codes (CMD.cs MSG_LOGIC2C_RIDES_*) and the pet sub-codes (MSG_LOGIC2C_NEWPET_*).
/// NEWPETMAINENERGY is 18 in CMD.cs, the value OnPetMsg hands to OPENINTERFACE; it has no handler, so it takes
/// the next free pet sub-code, 20.
/// </summary>
public enum STOCGID : byte
{
    FEED_SOUL = 4,
    ACTIVE_SKIN = 5,
    LEVELUP_SKIN = 6,
    NEWPETCOMBOSKILLRET = 19,
    NEWPETMAINENERGY = 20,
    GROUP = 42,
    DRAGON = 62,
    ADDBUFF = 83,
    DELBUFF = 84,
    BUFFTIMEOUT = 85,
    SYNCSHAPEPOS = 86,
    NEWCHAT = 173,
}
