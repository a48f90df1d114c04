/// <summary>
/// byType of the base logic-to-client messages (MSGS2C_BASEMSG), switched on in NetManager.OnMsgBase.
/// Each value is the type its message class passes to base(...) or, where that is another missing name, the
/// CMD.cs MSG_LOGIC2C_* constant of the same meaning. ADDGOODS, BUYGOODSOK and CHECKNEWVERSION have neither.
/// </summary>
public static class MSGPARAM
{
    /// <summary>
    /// Because the constants are bytes, every type must lie in 0–255. Zero is taken by this entry,
    /// so a zero byType is not an empty marker: it falls to the LOGICPLAYER case.
    /// </summary>
    public const byte BASEMSG_LOGICPLAYER = 0;
    /// <summary>
    /// Values run in ascending order with gaps, such as 1–2 here. Each value must stay unique,
    /// because C# rejects two case labels with the same constant in one switch.
    /// </summary>
    public const byte BASEMSG_ENTERSCENE = 3;
    public const byte BASEMSG_ADD_SHAPE = 4;
    public const byte BASEMSG_DEL_SHAPE = 5;
    public const byte BASEMSG_PLAYSOUND = 8;
    public const byte BASEMSG_CHANGE_DIR = 10;
    public const byte BASEMSG_FASTMOVE = 11;
    public const byte BASEMSG_FORCEMOVE = 12;
    public const byte BASEMSG_ROLEMOVEOTHER = 13;
    public const byte BASEMSG_SATUS_CHANGE = 14;
    public const byte BASEMSG_ATTK_DEAD = 16;
    public const byte BASEMSG_RELIVE = 17;
    public const byte BASEMSG_CHANGE_TYPE = 18;
    public const byte BASEMSG_CHANGE_MODEL = 19;
    public const byte BASEMSG_RESTORE = 20;
    public const byte BASEMSG_ADDEXP = 22;
    public const byte BASEMSG_LVUP = 23;
    public const byte BASEMSG_DEDUCTEXP = 24;
    public const byte BASEMSG_ADDSKILL = 35;
    public const byte BASEMSG_SENDEQUIPMENT = 38;
    public const byte BASEMSG_SET_HOTKEY = 46;
    /// <summary>
    /// This entry is prefixed SMSG_ rather than BASEMSG_, so a search by the BASEMSG_ prefix misses
    /// it. It still shares the same byType space, directly after BASEMSG_SET_HOTKEY at 46.
    /// </summary>
    public const byte SMSG_CLEAR_HOTKEY = 47;
    public const byte BASEMSG_USE_SKILL = 53;
    public const byte BASEMSG_CHANGENPCQUEST = 57;
    public const byte BASEMSG_SETSPEED = 60;
    public const byte BASEMSG_UPDATEGOODSPROPALL = 65;
    public const byte BASEMSG_GOODSFREECOMPOSE = 67;
    public const byte BASEMSG_SHOP_OPEN = 68;
    public const byte BASEMSG_SKILL_CHANGE = 79;
    public const byte BASEMSG_BUFF_ADD = 83;
    public const byte BASEMSG_BUFF_DEL = 84;
    public const byte BASEMSG_SYNC_SHAPEPOS = 86;
    public const byte BASEMSG_USE_GOODS = 100;
    public const byte BASEMSG_GOODSCANBUYNUMCHANGE = 101;
    public const byte BASEMSG_SENDCUTDOWN = 117;
    public const byte BASEMSG_ADD_SHAPE_AROUND = 118;
    public const byte BASEMSG_EARUP_SYNC = 122;
    /// <summary>
    /// The list jumps from 122 to 170 here. Any new type placed in this or another gap must first
    /// be checked against every value already used in this class.
    /// </summary>
    public const byte BASEMSG_NPC = 170;
    public const byte BASEMSG_NOTIFY = 172;
    public const byte BASEMSG_REGION_VALUE = 177;
    public const byte BASEMSG_UPDATE_PROGRESSBAR = 178;
    public const byte BASEMSG_SYNC_PROPERTIES = 179;
    public const byte BASEMSG_PLAYERACT = 181;
    public const byte BASEMSG_POSTEFFECT = 182;
    public const byte BASEMSG_PLAYAEFFECT = 183;
    public const byte BASEMSG_SCRIPT_SET_AUTOATTACK = 184;
    public const byte BASEMSG_RETURNLOGIN = 185;
    public const byte BASEMSG_PLAYER_GUIDE = 186;
    public const byte BASEMSG_CLEARSKILLCHARGE = 187;
    public const byte BASEMSG_UPDATESKILLCHARGE = 188;
    public const byte BASEMSG_GUIDELISTANSWER = 189;
    public const byte BASEMSG_PLAYCLIENTSCRIPT = 190;
    public const byte BASEMSG_RELIVE_INFO = 191;
    public const byte BASEMSG_MOVE_UP = 192;
    public const byte BASEMSG_DRAWING_COMPOSE = 195;
    public const byte BASEMSG_SWICH = 197;
    public const byte BASEMSG_CHANGE_CAMERA = 198;
    public const byte BASEMSG_BOSS_DROP_INFO = 199;
    public const byte BASEMSG_SETOFFLINEAF = 200;
    public const byte BASEMSG_OFFLINEAFDATA = 201;
    public const byte BASEMSG_SYSTEM_POWER = 204;
    public const byte BASEMSG_ACTIVITYSHOPOPEN = 205;
    public const byte BASEMSG_ACTIVITYSHOPUPDATE = 206;
    public const byte BASEMSG_RAND_BOSS_POS = 207;
    public const byte BASEMSG_SETLVFENGYIN = 208;
    public const byte BASEMSG_INVITE_INFO = 209;
    public const byte BASEMSG_INVITE_CODE = 210;
    public const byte BASEMSG_INVITE_ADDPLAYER = 211;
    public const byte BASEMSG_INVITE_DISPLAY = 212;
    public const byte BASEMSG_INVITE_ADD_REWARD = 213;
    public const byte BASEMSG_INVITE_GETRETURN = 214;
    /// <summary>
    /// These last three values, 215–217, are the entries the summary marks as having no matching
    /// type elsewhere. Above them only 218–255 remain, so at most 38 more types fit in a byte.
    /// </summary>
    public const byte BASEMSG_ADDGOODS = 215;
    public const byte BASEMSG_BUYGOODSOK = 216;
    public const byte BASEMSG_CHECKNEWVERSION = 217;
}
