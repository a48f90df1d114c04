/*
 * Declares the shared constants, plain data structs and callback signatures that the game code
 * passes around. The enums cover message-box dispositions, UI layout and depth, object and scene
 * kinds, server replies and player containers. The structs cover spawn, portal, quest and reward
 * records. Several enums give one value two names, so a value compared against either name matches
 * both, and Enum.ToString on it returns only one of them. The structs carrying [Member(n)]
 * attributes number their fields from 0 in declaration order, while MsgTest fixes an unmanaged
 * byte layout for marshaling.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// Identifies which confirmation a message box is asking for, and comes back to handlers through
/// OnMessageEvent. Values 0–137 run in step apart from one shared value, then the numbering jumps
/// to an 800 block and single values at 900, 998 and 999, so range checks on this enum must allow
/// for the gaps.
/// </summary>
public enum MessageDisposType
{
    NULL = 0,
    RETURN_LOGIN = 1,
    OFFLINE_RELOGIN = 2,
    OFFLINE_REENTER = 3,
    GO_OTHER_LINE = 4,
    LeaveRoom = 5,
    CLEAR_PETTALENT = 6,
    SALE_PETEQUIP = 7,
    DECOMPOSE_PET = 8,
    DisbandQuest = 9,
    Transfer = 10,
    TravelMap = 11,
    SHOP_BUY = 12,
    LeaveTeam = 13,
    HPPool = 14,
    SaleGood = 15,
    InviteEnterTrade = 16,
    BeTradeLeader = 17,
    OutTrade = 18,
    DestroyTrade = 19,
    ReliveTrade = 20,
    RecallLeader = 21,
    Xuanshang_Refresh = 22,
    Xuanshang_Full = 23,
    Xuanshang_Finish = 24,
    LeaveArena = 25,
    BuyArenaNum = 26,
    BuyLottery = 27,
    BuyArenaCD = 28,
    CancelFreeWar = 29,
    InheritSuitWarn = 30,
    Mall_Buy = 31,
    Inlay_Remove = 32,
    Inlay_Replace = 33,
    Decompose = 34,
    ResetThousandTower = 35,
    EnterRoom = 36,
    MailDel = 37,
    MailDelAll = 38,
    MailGet = 39,
    TransferActive = 40,
    TradeZhaoJi = 41,
    BuyFashion = 42,
    CarriageTransfer = 43,
    Login_TimeOut = 44,
    Goods_Tip = 45,
    AutoQuitRoom = 46,
    OrangeRefine = 47,
    HPPoolTip = 48,
    HPPoolBuy = 49,
    BuQian = 50,
    Enchant = 51,
    MakeRuneBig = 52,
    ExChangeMaterial = 53,
    UseGemTHRefine = 54,
    PeaceReborn = 55,
    ReEnteringRoom = 56,
    RefreshTreasuresQuest = 57,
    QuickInherit = 58,
    ChangeTreasurePos = 59,
    RefreshTreasuresQuestLevelS = 60,
    MailGetFujianAll = 61,
    TitleUse = 62,
    DelBlack = 63,
    DelBlackAll = 64,
    AddBlack = 65,
    VipPrivilegePack = 66,
    WingInlayRemove = 67,
    WingInlayReplace = 68,
    BuyLvFund = 69,
    UIQuickGoLimitActive = 70,
    BuyPreGift = 71,
    MatchBattle = 72,
    CrystalDial = 73,
    TransferPlayer = 74,
    AddFoe = 75,
    AddFoe_ = 76,
    EnterTradeScene = 77,
    UnLockPackageGoodEnough = 78,
    UnLockPackageGem = 79,
    RefineWithOtherEquip = 80,
    TradeAlliance = 81,
    TradeFQAlliance = 82,
    TradeJCAlliance = 83,
    EquipAddPoint = 84,
    /// <summary>
    /// Shares the value 84 with EquipAddPoint, so the two cannot both appear as case labels in one
    /// switch and a received 84 compares equal to either name.
    /// </summary>
    TradeToBeFoe = 84,
    RoomNoTeam = 85,
    RoomHaveTeamMatch = 86,
    RoomHaveTeamOnlyOne = 87,
    TradeBossZH = 88,
    TeamNoGoRoom = 89,
    QuestDoubleGet = 90,
    AloneTeamRoom = 91,
    FlashGetGuild = 92,
    ActiveCopyNoTeam = 93,
    ActiveCopyTeamMatch = 94,
    ActiveCopyHaveTeamOnlyOne = 95,
    BuyYdwCard = 96,
    BuyEdlCard = 97,
    FlashAwake = 98,
    ClearRoomCDT = 99,
    UnLockRecast = 100,
    RecastRedProperty = 101,
    RefineAfterInher = 102,
    RemoveSuit = 103,
    WingMakeLowRatio = 104,
    RideUpByGem = 105,
    CarriageUpdate = 106,
    CarriageStart = 107,
    BackSlider = 108,
    BuyLevelFund = 109,
    Speaker = 110,
    GEMEnterWorldBoss = 111,
    AddPointEquip = 112,
    ActiveEnterTradeScene = 113,
    QMKampoStart = 114,
    QMKampoAutoStart = 115,
    ActiveHelpFight = 116,
    TeamDefect = 117,
    BloodRoomGG = 118,
    BloodRoomCB = 119,
    BloodRoomBB = 120,
    MolingFJ = 121,
    MolingCF = 122,
    XiLianGem = 123,
    UISSUnEQ = 124,
    CleanRoleTalent = 125,
    CleanRoleTalentGEM = 126,
    KfzcBuyCount = 127,
    KfzcPPhaveteam = 128,
    PeiShiAddHaveAdd = 129,
    PeiShiAddHaveOver = 130,
    LotteryGoodsNotEnough = 131,
    SweepShowRate = 132,
    DeleFriend = 133,
    KFTradeWarDelTM = 134,
    KFTradeWarYYDS = 135,
    LoginDelPlayer = 136,
    YsSkillFJRune = 137,
    /// <summary>
    /// From here the numbering jumps past 137, so these members cannot index an array sized by the
    /// count of the lower members.
    /// </summary>
    QuitGame = 800,
    PasswordError = 801,
    RoomJump = 802,
    GoToVipUI = 803,
    KORGuestLoginTip = 804,
    VipBuyTip = 900,
    ShowMsgBoxEx = 998,
    Recharge = 999,
}

public enum MessageNeedGoodsType
{
    NULL = 0,
    YUSKILLRUNEZC = 1,
}

/// <summary>
/// Button captions for message boxes. MsgBoxMgr stores them as ints via GetHashCode, which for an
/// int-based enum yields the numeric value, so MessageCanel is stored as 2. No member is 0, so the
/// 0 that ShowMsgBoxPar.Reset and the default arguments leave matches nothing here.
/// </summary>
public enum MessageTipType
{
    MessageOK = 1,
    MessageCanel = 2,
    TipCanel = 3,
    MessageOKTime = 4,
    MessageCancelTime = 5,
    MessageSureTime = 6,
    TipOKTime = 7,
    TipCanelTime = 8,
}

public enum ModelSpecialType
{
    None = 0,
    Type_UIRole = 1,
    Type_Diaoxiang = 2,
    Type_Movie = 3,
    /// <summary>
    /// Alias of None (0), not a distinct kind, so a check for Type_Normal also matches None.
    /// </summary>
    Type_Normal = None,
}

public enum ModelState
{
    Normal = 1,
    Creating = 2,
    /// <summary>
    /// Set apart from the live states 1 and 2, so a default-initialised ModelState (0) is neither
    /// Normal, Creating nor None.
    /// </summary>
    None = 99,
}

/// <summary>
/// As a struct this is copied on assignment, so editing a copy taken out of a list or array leaves
/// the stored entry unchanged.
/// </summary>
public struct MonsterInfo
{
    public int id;
    public int level;
    public int num;
    public Vector3 pos;
}

/// <summary>
/// Laid out sequentially with 1-byte packing for Marshal conversion. Under the default Ansi char
/// set, name takes 16 bytes, i and f take 4 each, and b marshals as a 4-byte Win32 BOOL, giving 28
/// bytes with no padding.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct MsgTest
{
    /// <summary>
    /// When marshaled, name must hold exactly 16 elements; an array of another length makes
    /// marshaling throw an ArgumentException.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
    public char[] name;
    public int i;
    public float f;
    public bool b;
}

/// <summary>
/// Same fields as MsgTest but with a managed string and no layout attributes, so it has no fixed
/// unmanaged size and name has no 16-character bound.
/// </summary>
public struct MsgTest1
{
    public string name;
    public int i;
    public float f;
    public bool b;
}

/// <summary>
/// Unknow (0) is what a default-initialised field holds until a state is assigned.
/// </summary>
public enum MyAnimatorState
{
    Unknow = 0,
    Stand = 1,
    FStand = 2,
    Run = 3,
    Attack = 4,
    Hurt = 5,
    Death = 6,
    Other = 7,
}

public enum MyUIEvent
{
    NULL = 0,
    HC_UpdateType = 1,
    HC_UpdateSubType = 2,
    HC_UpdateGoodsList = 3,
    HC_UpdateOneGoods = 4,
    UIEqu_UpdateType = 5,
    UIEqu_UpdateSubType = 6,
    UIEqu_UpdateGoodsList = 7,
    UIEqu_UpdateOneGoods = 8,
    UISw_UpdateType = 9,
    UISw_UpdateSubList = 10,
    UISSHC_UpdateType = 11,
    UISSHC_UpdateGoods = 12,
    Test1 = 13,
    Test2 = 14,
    Test3 = 15,
}

public struct NPCInfo
{
    public int id;
    public Vector3 pos;
    public Quaternion rotation;
}

/// <summary>
/// Null (0) is the default of an unset field, kept apart from UnConnected (1).
/// </summary>
public enum NetState
{
    Null = 0,
    UnConnected = 1,
    Connected = 2,
    TimeOut = 3,
    Error = 4,
}

/// <summary>
/// Fields carry [Member] ordinals 0–13 in declaration order; a new field would take the next unused
/// ordinal, 14.
/// </summary>
public struct NewQuestInfo
{
    [Member(0)]
    public byte _type;
    [Member(1)]
    public uint _text;
    [Member(2)]
    public int _value;
    [Member(3)]
    public int _icon;
    [Member(4)]
    public int _param_0;
    [Member(5)]
    public int _param_1;
    [Member(6)]
    public int _param_2;
    [Member(7)]
    public int _param_3;
    [Member(8)]
    public int _param_4;
    [Member(9)]
    public int _param_5;
    [Member(10)]
    public int _param_6;
    [Member(11)]
    public int _param_7;
    [Member(12)]
    public int _param_8;
    [Member(13)]
    public int _param_9;
}

/// <summary>
/// Values 7, 12 and 17 have no member, so the enum cannot be treated as a dense 0–18 range.
/// </summary>
internal enum NotifyProChangeType
{
    NOTIFY_PROP_CHANGE_TYPE_UNKNOWN = 0,
    NOTIFY_PROP_CHANGE_TYPE_HP = 1,
    NOTIFY_PROP_CHANGE_TYPE_MP = 2,
    NOTIFY_PROP_CHANGE_TYPE_GOLD = 3,
    NOTIFY_PROP_CHANGE_TYPE_LILIAN = 4,
    NOTIFY_PROP_CHANGE_TYPE_WEIWANG = 5,
    NOTIFY_PROP_CHANGE_TYPE_GEM = 6,
    NOTIFY_PROP_CHANGE_TYPE_STRENGTH = 8,
    NOTIFY_PROP_CHANGE_TYPE_RUNE = 9,
    NOTIFY_PROP_CHANGE_TYPE_EXPLOIT = 10,
    NOTIFY_PROP_CHANGE_TYPE_HONOUR = 11,
    NOTIFY_PROP_CHANGE_TYPE_FEAT = 13,
    NOTIFY_PROP_CHANGE_TYPE_MORALE = 14,
    NOTIFY_PROP_CHANGE_TYPE_PREMORALE = 15,
    NOTIFY_PROP_CHANGE_TYPE_TOTALEXPLOIT = 16,
    NOTIFY_PROP_CHANGE_TYPE_EP = 18,
}

public enum OWNBOSS_STATE
{
    Free = 0,
    Doing = 1,
    Success = 2,
    Fail = 3,
}

/// <summary>
/// Kinds are spaced in hundreds, and NTYPE_AI_PLAYER (200) is declared after TYPE_SUMMON although
/// its value falls between player and monster.
/// </summary>
public enum ObjectType
{
    NTYPE_PLAYER = 100,
    NTYPE_MONSTER = 300,
    NTYPE_GOODS = 500,
    NTYPE_PET = 600,
    NTYPE_HORSE = 700,
    NTYPE_CARRIAGE = 800,
    NTYPE_BUILD = 900,
    TYPE_SUMMON = 1000,
    NTYPE_AI_PLAYER = 200,
    /// <summary>
    /// This member and those after it are aliases. For example, OBJECT_PLAYER and NTYPE_PLAYER are
    /// both 100, and NTYPE_SUMMON equals TYPE_SUMMON at 1000.
    /// </summary>
    OBJECT_PLAYER = NTYPE_PLAYER,
    NTYPE_HUMAN = NTYPE_AI_PLAYER,
    NTYPE_ITEM = NTYPE_GOODS,
    NTYPE_BUILDING = NTYPE_BUILD,
    NTYPE_SUMMON = TYPE_SUMMON,
}

public delegate void OnChangeNoticationTime(int Hour, int Minite, int type);
/// <summary>
/// Passes the disposition as a plain int rather than as a MessageDisposType.
/// </summary>
public delegate void OnClickDispos(int disposeType, uint GoodID, int GoodIndex, int disposNum);
public delegate void OnGoWayInfo(GoWayInfo gwInfo);
public delegate void OnLoadPool(Pool pool);
/// <summary>
/// Hands back the disposition the box was for, a check flag and an EBtnType value.
/// </summary>
public delegate void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event);
public delegate void OnMessageNeedGoodsEvent(MessageNeedGoodsType messageType, EBtnType Event);
public delegate void OnUIEventHander();
public delegate void OnUIOpenEventHandler(int uiid);

public enum PETEQUIP_POS
{
    PETEPOS_UNKNOW = 0,
    PETEPOS_WEAPON = 1,
    PETEPOS_NECKLACE = 2,
    PETEPOS_GLOVE = 3,
    PETEPOS_MEDAL = 4,
    /// <summary>
    /// MAXPOS (5) equals the count of the values 0–4 above it, so it can size an array indexed by
    /// position without being a slot itself.
    /// </summary>
    PETEPOS_MAXPOS = 5,
}

public enum PLATFORM_TYPE
{
    PLATFORM_TYPE_APPLE = 1,
}

public enum PLAYER_EXTEND_ID
{
    PEI_PACKET = 1,
    PEI_EQUIPMENT = 2,
    PEI_HAND = 3,
    PEI_WALLET = 4,
    PEI_YUANBAO = 5,
    PEI_JIFEN = 6,
    PEI_EQUIPMENT_UPGRADING = 7,
    PEI_BANK = 8,
    PEI_DEPOT = 9,
    PEI_ENHANCEMENT = 10,
    PEI_BOX = 11,
    PEI_EXPACKET_1 = 12,
    PEI_EXPACKET_2 = 13,
    PEI_EXPACKET_3 = 14,
    PEI_EXPACKET_4 = 15,
    PEI_QUESTPACKET = 16,
    PEI_REWARDPACKET = 17,
    PEI_EQUIPPACKET = 18,
    PEI_ORNAMENTPACKET = 19,
    PEI_ORNAMENTEQUIP = 20,
    PEI_MOYINPACKET = 21,
    PEI_MOYINEQUIP = 22,
    /// <summary>
    /// PE_PACKAGE and PE_STORE reuse the values of PEI_PACKET (1) and PEI_DEPOT (9); the PE_
    /// members after them continue the numbering at 23.
    /// </summary>
    PE_PACKAGE = PEI_PACKET,
    PE_STORE = PEI_DEPOT,
    PE_PET_PACKAGE = 23,
    PE_CULTURE = 24,
    /// <summary>
    /// PEI_END (1000) lies far above the last container value, 24, so it is an upper bound and not
    /// a count of members.
    /// </summary>
    PEI_END = 1000,
}

public enum PackageTYPE
{
    NULL = 0,
    P_Equip = 1,
    P_Normal = 2,
    P_Quest = 3,
    P_Depot = 4,
    P_Peishi = 5,
    P_MoYin = 6,
    /// <summary>
    /// Alias for P_Normal (2).
    /// </summary>
    PT_BAG = P_Normal,
}

/// <summary>
/// Each FORMULA member equals its base member plus 100, so PAY_TYPE_GOLD is 2 and
/// PAY_TYPE_GOLD_FORMULA is 102. PAY_TYPE_MINT (5) has no formula counterpart.
/// </summary>
public enum PayType
{
    PAY_TYPE_EXP = 1,
    PAY_TYPE_GOLD = 2,
    PAY_TYPE_LILIAN = 3,
    PAY_TYPE_FAMILY = 4,
    PAY_TYPE_MINT = 5,
    PAY_TYPE_EXP_FORMULA = 101,
    PAY_TYPE_GOLD_FORMULA = 102,
    PAY_TYPE_LILIAN_FORMULA = 103,
    PAY_TYPE_FAMILY_FORMULA = 104,
}

public delegate void PetShowHandler();

public struct PortalInfo
{
    public int index;
    public int ToMapID;
    public int ToPortalIndex;
}

internal enum RECHARGE_STATE
{
    RECHARGE_STATE_BEGIN = 0,
    RECHARGE_STATE_WAIT_PLATFORM_VERIFY = 1,
    RECHARGE_STATE_WAIT_ADDTO_PLAYER = 2,
    RECHARGE_STATE_SUCCESS = 3,
}

public enum REGTYPE
{
    EREGISTER_RESULT_UNKNOW = 0,
    EREGISTER_RESULT_REPEAT = 1,
    EREGISTER_RESULT_FAILD = 2,
    EREGISTER_RESULT_SUCESS = 3,
}

public enum RechargeActiveType
{
    MonthCard = 1,
    lvFund = 2,
    Dial = 3,
    RechargeRebate = 4,
    RechargeRebate_Day = 5,
    ConsumeRebate = 6,
    ConsumeRebate_Day = 7,
}

public struct RechargeRewaderInfo
{
    [Member(0)]
    public uint nRecharge;
    [Member(1)]
    public int nRecCount;
    [Member(2)]
    public int nLimitCount;
    /// <summary>
    /// Only this array field gives [Member] a second number, 6; TradeSantoMember does the same,
    /// with 32, only on its string field.
    /// </summary>
    [Member(3, 6)]
    public RewardGoodsInfo[] goods;
}

public delegate void RefreshDungeonCount();

public struct RewardGoodsInfo
{
    [Member(0)]
    public int nGoodsIndex;
    [Member(1)]
    public int nGoodsNum;
}

/// <summary>
/// NoRide and NotRide are both aliases of OffRide (0), so an unset RideState already reads as off.
/// </summary>
public enum RideState
{
    OffRide = 0,
    OnRide = 1,
    NoRide = OffRide,
    NotRide = OffRide,
}

public enum RoleState
{
    STATE_NULL = 0,
    STATE_PEACE = 1,
    /// <summary>
    /// STATE_IDEL and, further down, NORMAL are both aliases of STATE_PEACE (1). RIDE takes 9,
    /// after the last distinct state, 8.
    /// </summary>
    STATE_IDEL = STATE_PEACE,
    STATE_FIGHT = 2,
    STATE_GUAGE = 3,
    STATE_HIDE = 4,
    STATE_SITDOWN = 5,
    STATE_OUTBREAKEP = 6,
    STATE_RIDEBUILDING = 7,
    STATE_NEWGUAGE = 8,
    NORMAL = STATE_PEACE,
    RIDE = 9,
}

/// <summary>
/// Numbered 1–64 without gaps. LOGIN_CREATEROLE_FAILED sits at 64, after the DB error codes, rather
/// than beside the other create-role results.
/// </summary>
public enum S2C_RequestMsg
{
    LOGIN_OK = 1,
    LOGIN_LOGINSERVEROK = 2,
    LOGIN_GAMESERVEROK = 3,
    LOGIN_VERSIONERROR = 4,
    LOGIN_NOTCDKEY = 5,
    LOGIN_PASSWORDERROR = 6,
    LOGIN_CHECKOUT = 7,
    LOGIN_NOTLOGINSERVER = 8,
    LOGIN_PLAYER_ALREAD_IN_GAME = 9,
    LOGIN_PLAYER_LOAD_ERROR = 10,
    LOGIN_PLAYER_IN_OTHER_SERVER = 11,
    LOGIN_PLAYER_NO_REGION = 12,
    WORLD_REQUESTRGIONSERVEROK = 13,
    LOGIN_CDKEY_IN_OTHER_SERVER = 14,
    LOGIN_BEBANED = 15,
    LOGIN_CDKEYDISABLE = 16,
    LOGIN_IP_FORBID = 17,
    LOGIN_DELETEROLE_FAILED = 18,
    LOGIN_DELETEROLE_SUCCEED = 19,
    LOGIN_RESTOREROLE_SUCCEED = 20,
    LOGIN_RESTOREROLE_FAILED = 21,
    LOGIN_CREATEROLE_NAMEEXIST = 22,
    LOGIN_CREATEROLE_DBERROR = 23,
    LOGIN_CREATEROLE_FULL = 24,
    LOGIN_CREATEROLE_NAMEINVALID = 25,
    LOGIN_CREATEROLE_SUCCEED = 26,
    LOGIN_QUEST_PLAYERDATA_FAILED = 27,
    LOGIN_QUEST_PLAYERDATA_SUCCEED = 28,
    GOODS_FETCH_SUCCEED = 29,
    GOODS_FETCH_FAILED = 30,
    GOODS_PUTDOWN_SUCCEED = 31,
    GOODS_PUTDOWN_FAILED = 32,
    GOODS_CHANGE_SUCCEED = 33,
    GOODS_CHANGE_FAILED = 34,
    GOODS_DROP_SUCCEED = 35,
    GOODS_DROP_FAILED = 36,
    GOODS_PICK_SUCCEED = 37,
    GOODS_PICK_NOTSPACE = 38,
    GOODS_PICK_NOTFOUND = 39,
    GOODS_PICK_PROTECTED = 40,
    GOODS_PICK_TOOHEAVY = 41,
    GOODS_PICK_NEW = 42,
    GOODS_PICK_OVERLAP = 43,
    HOTKEY_SET_SUCCEED = 44,
    HOTKEY_SET_FAILED = 45,
    HOTKEY_CLEAR_SUCCEED = 46,
    HOTKEY_CLEAR_FAILED = 47,
    HOTKEY_EXCHANGE_SUCCEED = 48,
    HOTKEY_EXCHANGE_FAILED = 49,
    PLAYER_USEITEM_SUCCEED = 50,
    PLAYER_USEITEM_FAILED = 51,
    PLAYER_USEITEM_SKILLTOOLOW = 52,
    PLAYER_USEITEM_SKILLTOOHIGH = 53,
    SHOP_BUY_SUCCEED = 54,
    SHOP_BUY_MONEYNOTENOUGH = 55,
    SHOP_BUY_GOODSNOTFOUND = 56,
    SHOP_REPAIR_SUCCEED = 57,
    SHOP_REPAIR_MONEYNOTENOUGH = 58,
    SHOP_REPAIR_FAILED = 59,
    TRADE_SUCCEED = 60,
    TRADE_FAILED = 61,
    LOGINDB_ERROR = 62,
    WORLDDB_ERROR = 63,
    LOGIN_CREATEROLE_FAILED = 64,
}

/// <summary>
/// Doubles as the index into MsgBoxMgr.MsgList, whose length is MAX (999). Every value below MAX
/// names its own slot, and MAX itself is out of range.
/// </summary>
public enum SHOWMSGBOX_TYPE
{
    NULL = 0,
    COMMON = 1,
    BOTTOMTIP = 2,
    BOTTOMTIP_2 = 3,
    UISelectPet = 4,
    MAX = 999,
}

public struct ScenePortalInfo
{
    public int id;
    public int tomap;
    public int toIndex;
    public Vector3 pos;
}

/// <summary>
/// EMPTY, MisType_MainCity and REGIONAI_TYPE_NORMAL are all 0, so a scene type of 0 matches all
/// three names.
/// </summary>
public enum ServerSceneType
{
    EMPTY = 0,
    MisType_MainCity = 0,
    REGIONAI_TYPE_NORMAL = 0,
    REGIONAI_TYPE_NORMALCOPY = 101,
    REGIONAI_TYPE_NEWARENA = 102,
    REGIONAI_TYPE_CRYSTALMARK = 103,
    REGIONAI_TYPE_THOUSANDTOWERS = 104,
    REGIONAI_TYPE_LEADERWAR = 105,
    REGIONAI_TYPE_FAMILY = 106,
    REGIONAI_TYPE_UNCHARTED = 107,
    REGIONAI_TYPE_FVE = 108,
    REGIONAI_TYPE_TANKBATTLE = 109,
    /// <summary>
    /// Value 119 is out of declaration order, and 110 and 112 have no member, so these numbers
    /// cannot be walked as a sequence.
    /// </summary>
    REGIONAI_TYPE_DEVILLACEY = 119,
    REGIONAI_TYPE_PVP = 111,
    ROOM_USAGE_MAGICPORTAL = 113,
    ROOM_USAGE_LOADBALANCE = 114,
    ROOM_USAGE_TRADEWAR = 115,
    ROOM_USAGE_SPECIALCOPY = 116,
    ROOM_USAGE_DIMEN = 117,
    REGIONAI_TYPE_MSERVERARENA = 118,
    REGIONAI_TYPE_MSERVER_ISLAND = 120,
    REGIONAI_TYPE_MSERVER_ANSWER = 121,
    REGIONAI_TYPE_MSERVER_LEAGUE_WAR = 122,
    REGIONAI_TYPE_ELDERSCROLLS = 123,
    REGIONAI_TYPE_NORMALBATTLE = 201,
}

public enum ShopType
{
    Shop_Own = 0,
    Shop_Lottery = 1,
    Shop_Arena = 2,
    Shop_Trade = 3,
    Shop_Exploits = 4,
}

public enum ShowHUDType
{
    CENTER = 0,
    CENTER2 = 1,
    TOPLEFT = 2,
    TOPRIGHT = 3,
    BOTTOMLEFT = 4,
    BOTTOMRIGHT = 5,
}

/// <summary>
/// Values lie between 721 and 729, with 726 to 728 unused.
/// </summary>
public enum SkillPro
{
    None = 0,
    Hurt = 721,
    MP = 722,
    MPProp = 723,
    CD = 724,
    HURTPROP = 725,
    Effect = 729,
}

internal enum SkillType
{
    SKILL_TYPE_ATTACK = 0,
    SKILL_TYPE_DEFENSE = 1,
    SKILL_TYPE_SUMMON = 2,
    SKILL_TYPE_STATE_BUFF = 3,
    SKILL_TYPE_STATE_DEBUFF = 4,
    SKILL_TYPE_PASSIVITY = 5,
    /// <summary>
    /// Stands apart from the 0–5 run, so a range check on 0–5 excludes it.
    /// </summary>
    SKILL_TYPE_SPECIALL = 100,
}

public enum SpiritType
{
    RideSpirit = 1,
    GenieSpirit = 2,
}

/// <summary>
/// Takes any number of untyped arguments, so each subscriber has to know the count and types the
/// raiser passes and cast them itself.
/// </summary>
public delegate void StateEventHandler(params object[] infos);

/// <summary>
/// Two numbering schemes share this enum: ENOTICE values 0–8, with 4 and 5 unused, and
/// underscore-prefixed values from 100 up, with ENOTICE_NEW_QUEST (107) inside that second range.
/// MsgBoxMgr uses _Windows for pop-up boxes and _Special for bottom tips.
/// </summary>
public enum TIPS_TYPE
{
    ENOTICE_SYSBASE = 0,
    ENOTICE_SYSTEM = 1,
    ENOTICE_TVCAST = 2,
    ENOTICE_BOARDCAST = 3,
    ENOTICE_TALKBOX = 6,
    ENOTICE_BOTTOM = 7,
    ENOTICE_SYSSUCESS = 8,
    _Special = 100,
    _System = 101,
    _Fighting = 102,
    _SystemChat = 103,
    _Broadcast = 104,
    _Windows = 105,
    _SkillError = 106,
    ENOTICE_NEW_QUEST = 107,
    _SystemTrade = 108,
    _SystemTeam = 109,
    _SystemTongMeng = 110,
    _SystemNew = 111,
}

public enum TTGM_CID
{
    None = 0,
    TX = 1,
    IOS = 7,
}

public enum TopRightBtnType
{
    None = 0,
    Btn_Function = 2,
    Btn_Room = 3,
    Btn_Arena = 4,
}

public enum TopTipSpecialType
{
    NULL = 0,
    ThousandTowerWait = 1,
}

public enum TotemUIType
{
    NULL = 0,
    TotemEQ = 1,
    TotemFJ = 2,
    TotenDH = 3,
    TotemRH = 4,
}

public struct TradeSantoMember
{
    [Member(0)]
    public uint playerID;
    [Member(1, 32)]
    public string name;
    [Member(2)]
    public byte pos;
}

public enum TradeSkillAddtion
{
    EFAMILYSKILL_UNKNOW = 0,
    EFAMILYSKILL_PHYATK_VALUE_ADD = 1,
    EFAMILYSKILL_ELEATK_VALUE_ADD = 2,
    EFAMILYSKILL_ARMOR_VALUE_ADD = 3,
    EFAMILYSKILL_RESIST_VALUE_ADD = 4,
    EFAMILYSKILL_HP_VALUE_ADD = 5,
    EFAMILYSKILL_STRENGTH_VALUE_ADD = 6,
    EFAMILYSKILL_INTELLIGENCE_VALUE_ADD = 7,
    EFAMILYSKILL_STAMINA_VALUE_ADD = 8,
    EFAMILYSKILL_AGILITY_VALUE_ADD = 9,
    EFAMILYSKILL_HIT_VALUE_ADD = 10,
    EFAMILYSKILL_DODGE_VALUE_ADD = 11,
    EFAMILYSKILL_CT_VALUE_ADD = 12,
    EFAMILYSKILL_TEN_VALUE_ADD = 13,
    EFAMILYSKILL_FATAL_VALUE_ADD = 14,
    EFAMILYSKILL_FATALRES_VALUE_ADD = 15,
}

public enum TradeSocialType
{
    NEUTRAL_TRADE = 0,
    ALLIANCE_TRADE = 1,
    ENEMY_TRADE = 2,
    CURRENT_TRADE = 3,
}

public enum TradeUIType
{
    NULL = 0,
    TBuild = 1,
    TWar = 2,
    TMenber = 3,
    TTList = 4,
    TTKFJM = 5,
    TCensor = 6,
    TLog = 7,
}

public enum TriggerType
{
    TRIGGER_NULL = 0,
    TRIGGER_NPCTALK = 1,
    TRIGGER_PEACE = 2,
    TRIGGER_FIGHT = 3,
}

public enum UIBEGINACTIVE_TYPE
{
    NULL = 0,
    BEGINPARTY = 1,
    VIIGIFT = 2,
    ELDERCONTRACT = 3,
    FOURWORD = 4,
}

public enum UIClassType
{
    GameBase = 0,
    FunctionUI = 1,
    TipUI = 2,
    SmallFunction = 3,
}

public enum UIDeep
{
    DeepZero = 0,
    DeepOne = 1,
    DeepTwo = 2,
    DeepThree = 3,
    DeepFour = 4,
    DeepFive = 5,
    DeepSix = 6,
    DeepSeven = 7,
    DeepEight = 8,
    DeepNine = 9,
    DeepTen = 10,
    /// <summary>
    /// One above DeepTen, the deepest level, so it can bound a loop over 0–10.
    /// </summary>
    DeepMax = 11,
}

public enum UIFriendType
{
    NULL = 0,
    FRIEND_LIST = 1,
    FRIEND_RECOMMON = 2,
    FRIEND_CENCER = 3,
}

public enum UIKFZC_TYPE
{
    NULL = 0,
    TYPE_ZC = 1,
    TYPE_JL = 2,
    TYPE_MB = 3,
    TYPE_MRT = 4,
}

/// <summary>
/// Starts at 1, so a default-initialised UILayout (0) matches no member.
/// </summary>
public enum UILayout
{
    top = 1,
    topLeft = 2,
    topRgiht = 3,
    left = 4,
    center = 5,
    rgiht = 6,
    bottom = 7,
    bottomLeft = 8,
    bottomRight = 9,
    top2 = 10,
    bottom2 = 11,
    bottomRight2 = 12,
    center2 = 13,
}

public enum UIOpenType
{
    InTheDeepMax = 1,
    InTheTop = 2,
    InFastenDeep = 3,
    CloseSameType = 4,
}

public enum UIPackageUseTYPE
{
    NULL = 0,
    PACKAGE = 1,
    SHOP = 2,
    HECHENG = 3,
    DECOMPOSE = 4,
    DEPOT = 5,
    Auction = 6,
    DrawingCompose = 7,
}

public enum UIRecAcitve_Type
{
    NULL = 0,
    DayCumulative = 1,
    CumulativeRecharge = 2,
    DayCost = 3,
    TotalCost = 4,
    RechargeRankA = 5,
    CostRankActive = 6,
    RevelryActive = 7,
}

public enum UIRecSyetem_Type
{
    NULL = 0,
    RECHARGE = 1,
    VIP = 2,
    CumulativeRecharge = 3,
    MonthRecharge = 4,
    GrandFund = 5,
    SingleGifts = 6,
    VipInvest = 7,
}

public enum UIStrongerType
{
    NULL = 0,
    Stronger = 1,
    Material = 2,
}

public enum UIWelfare_Type
{
    NULL = 0,
    MONTHSIGN = 1,
    LEVELREWARD = 2,
    PRAY = 3,
    LINEREWARD = 4,
    _7DAYTARGET = 5,
    GIFTBAG = 6,
    INVITATION = 7,
    BANGDINGZH_TW = 8,
    MONDAY = 9,
    NIGHT = 10,
}
