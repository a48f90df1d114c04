/// <summary>
/// Declares only compile-time byte constants and one nested byte-backed enum, with no methods and
/// no mutable state, so nothing here runs or has to be called in any order. Most constants come in
/// runs where one value, such as 125 for the ORNAMENT names, is followed by small values that
/// restart from 1 for that run. The same byte recurs across many runs and under both the C2LOGIC
/// and LOGIC2C prefixes, so a byte from here means something only together with the run it belongs
/// to. Because the fields are const, their values are copied into callers at compile time, and
/// other assemblies keep an old value until they are rebuilt. Values range from 0 to 214.
/// </summary>
public class CMD
{
    /// <summary>
    /// The _USERCMD block starting here uses each value once, from 4 through 86. Below 26 it skips
    /// 7, 9, 11, 13, 16, 19, 20, 24 and 25, and from 26 up it is unbroken once
    /// STRESSTESTTOOL_USERCMD (84) is counted. Further down, TIME_USERCMD (2), DATA_USERCMD (3) and
    /// SELECT_USERCMD (24) take values below or inside those gaps, and LOGON_USERCMD sits apart at
    /// 104, so check the whole class before giving a new _USERCMD name a number.
    /// </summary>
    public const byte PROPERTY_USERCMD = 4;
    public const byte MAPSCREEN_USERCMD = 5;
    public const byte MOVE_USERCMD = 6;
    public const byte BUILD_USERCMD = 8;
    public const byte MAKEOBJECT_USERCMD = 10;
    public const byte RELIVE_USERCMD = 12;
    public const byte CHAT_USERCMD = 14;
    public const byte LEAVEONLINE_USERCMD = 15;
    public const byte TRADE_USERCMD = 17;
    public const byte MAGIC_USERCMD = 18;
    /// <summary>
    /// RELATION_USERCMD shares 21 with MSG_C2LOGIC and MSG_C2LOGIC_NEWROLEQUEST further down. The
    /// number 20, which this block skips, is the value of MSG_LOGIC2C and MSG_LOGIC2C_BUILDING.
    /// </summary>
    public const byte RELATION_USERCMD = 21;
    public const byte COUNTRY_USERCMD = 22;
    public const byte TASK_USERCMD = 23;
    public const byte SCHOOL_USERCMD = 26;
    public const byte SEPT_USERCMD = 27;
    public const byte DARE_USERCMD = 28;
    public const byte SUMMON_USERCMD = 29;
    /// <summary>
    /// PING_USERCMD equals USER_LOGININ_LOGIN_PARA (30) further down, so a comparison against a
    /// bare 30 matches both names.
    /// </summary>
    public const byte PING_USERCMD = 30;
    public const byte GOLD_USERCMD = 31;
    public const byte TEAM_USERCMD = 32;
    public const byte NPCDARE_USERCMD = 33;
    public const byte GMTOOL_USERCMD = 34;
    public const byte MAIL_USERCMD = 35;
    public const byte AUCTION_USERCMD = 36;
    public const byte CARTOON_USERCMD = 37;
    public const byte STOCK_SCENE_USERCMD = 38;
    public const byte STOCK_BILL_USERCMD = 39;
    public const byte SVOTE_USERCMD = 40;
    public const byte MVOTE_USERCMD = 41;
    public const byte GEM_USERCMD = 42;
    public const byte PRISON_USERCMD = 43;
    public const byte GIFT_USERCMD = 44;
    public const byte ALLY_USERCMD = 45;
    public const byte MINI_USERCMD = 46;
    public const byte RECOMMEND_USERCMD = 47;
    public const byte SCRIPT_USERCMD = 48;
    public const byte SYSSET_USERCMD = 49;
    public const byte MAKEEQUIP_USERCMD = 50;
    public const byte BABY_USERCMD = 51;
    public const byte ARMY_USERCMD = 52;
    public const byte QA_USERCMD = 53;
    public const byte LIFE_USERCMD = 54;
    public const byte COPY_USERCMD = 55;
    public const byte SOCIE_USERCMD = 56;
    public const byte ROBOT_USERCMD = 57;
    public const byte REQUEST_USERCMD = 58;
    public const byte RANK_USERCMD = 59;
    public const byte SUBJECT_USERCMD = 60;
    public const byte GUILD_USERCMD = 61;
    public const byte GM_USERCMD = 62;
    public const byte MONITOR_USERCMD = 63;
    public const byte MSGBOX_USERCMD = 64;
    public const byte BATCH_USERCMD = 65;
    public const byte CONTROL_USERCMD = 66;
    public const byte PLAYERIDEA_USERCMD = 67;
    public const byte SOFTWARESAFE_USERCMD = 68;
    public const byte FINANCE_USERCMD = 69;
    public const byte GHOST_USERCMD = 70;
    public const byte PROTECTION_USERCMD = 71;
    public const byte GAMECOMMAND_USERCMD = 72;
    public const byte DUEL_USERCMD = 73;
    public const byte LOTTERY_USERCMD = 74;
    public const byte STATE_USERCMD = 75;
    public const byte CORPS_USERCMD = 76;
    public const byte NETBAR_USERCMD = 77;
    public const byte DRILLING_USERCMD = 78;
    public const byte SUBJECT_ONLINE_USERCMD = 79;
    public const byte VOICE_USERCMD = 80;
    public const byte CHANGEZONE_USERCMD = 81;
    public const byte GRAPHICPSW_USERCMD = 82;
    public const byte EVENTLOG_USERCMD = 83;
    public const byte RECHARGE_USERCMD = 85;
    /// <summary>
    /// MAXLIMIT_USERCMD (86) is declared before STRESSTESTTOOL_USERCMD (84). The order of const
    /// declarations carries no meaning, so moving lines changes no value. 86 is the highest number
    /// in this block, even though LOGON_USERCMD further down is 104.
    /// </summary>
    public const byte MAXLIMIT_USERCMD = 86;
    public const byte STRESSTESTTOOL_USERCMD = 84;
    /// <summary>
    /// These two LOGIC2C values sit inside the _USERCMD block but fall numerically among the high
    /// LOGIC2C singles. Every value from 177 to 214 is named at least once across the class, and
    /// these two supply 198 and 199 in that stretch.
    /// </summary>
    public const byte MSG_LOGIC2C_CHANGE_CAMERA = 198;
    public const byte MSG_LOGIC2C_DEMAGELIST_SEND = 199;
    /// <summary>
    /// CMD_NULL, PARA_NULL and SERVER_PARA_NULL are three names for 0, and
    /// MSG_LOGIC2C_ANSWER_PLAYERDATA further down is also 0. Since default(byte) is 0, a byte field
    /// that was never assigned already compares equal to all four.
    /// </summary>
    public const byte CMD_NULL = 0;
    public const byte PARA_NULL = 0;
    public const byte SERVER_PARA_NULL = 0;
    /// <summary>
    /// CLIENT_PARA_NULL is 1, not 0 like the three names above it. It therefore equals the many
    /// sub-values that start their run at 1, such as MSG_C2LOGIC_BASEMSG and MSG_LOGIC2C_BASEMSG.
    /// </summary>
    public const byte CLIENT_PARA_NULL = 1;
    /// <summary>
    /// ZIP_CMD_PACK_PARA_NULL (2) has the same value as USER_REQUEST_LOGIN_PARA, TIME_USERCMD and
    /// every sub-value numbered 2.
    /// </summary>
    public const byte ZIP_CMD_PACK_PARA_NULL = 2;
    /// <summary>
    /// LOGON_USERCMD stands apart from the _USERCMD block at 104. That value is also used by
    /// MSG_C2LOGIC_RECHARGE, MSG_LOGIC2C_RECHARGE and MSG_LOGIC2C_MISC_RECHARGE_GOODS.
    /// </summary>
    public const byte LOGON_USERCMD = 104;
    /// <summary>
    /// USER_VERIFY_VER_PARA is 120, while the login parameters after it stay between 2 and 43. 120
    /// is also the value of both MOLING group constants and of MSG_LOGIC2C_FIVEOCCSTAGE_INFO.
    /// </summary>
    public const byte USER_VERIFY_VER_PARA = 120;
    /// <summary>
    /// The login parameters from here to USER_LOGININNEW_LOGIN_PARA rise in declaration order, with
    /// gaps: 2, 3, 4, 5, 7, 9, 13, 16, 24, 30 to 35, 39 and 43. The register pair
    /// USER_LOGININ_REGISTER_PARA (37) and its _RETURN_PARA (38) is declared in the select block
    /// further down and falls in the gap between 35 and 39.
    /// </summary>
    public const byte USER_REQUEST_LOGIN_PARA = 2;
    public const byte SERVER_RETURN_LOGIN_FAILED = 3;
    public const byte SERVER_RETURN_LOGIN_OK = 4;
    public const byte PASSWD_LOGON_USERCMD_PARA = 5;
    public const byte ACCOUNT_LOGON_USERCMD_PARA = 7;
    public const byte PASSWORD_LOGON_USERCMD_PARA = 9;
    public const byte USER_REFRAIN_LOGIN_PARA = 13;
    public const byte RETURN_CLIENT_IP_PARA = 16;
    public const byte CLIENT_LOGINGATEWAY_OK = 24;
    public const byte USER_LOGININ_LOGIN_PARA = 30;
    public const byte SERVERLIST_RETURN_LOGIN_OK = 31;
    public const byte SERVER_SELECT_QUEST_LOGIN_PARA = 32;
    public const byte SERVER_LOGINOK_RETURN_PARA = 33;
    public const byte SERVER_LOGINUSER_UPDATEINFO_PARA = 34;
    public const byte USER_LOGININ_LOGIN_QUICK_PARA = 35;
    public const byte USER_LOGININBASE_LOGIN_PARA = 39;
    public const byte USER_LOGININNEW_LOGIN_PARA = 43;
    /// <summary>
    /// SELECT_RECORDCMD (7) and PARA_FEFRESHQUEUERANKS (10) have no group constant beside them. 7
    /// equals ACCOUNT_LOGON_USERCMD_PARA just above.
    /// </summary>
    public const byte SELECT_RECORDCMD = 7;
    public const byte PARA_FEFRESHQUEUERANKS = 10;
    /// <summary>
    /// The C2LOGIC BUILDING sub-values 1 to 7 sit under group byte 18, while the LOGIC2C BUILDING
    /// list further down uses 20. The two lists agree on MOUNT (1), DISMOUNT (2) and USESKILL (3).
    /// From 4 to 6 this list names ride-building moves, while the LOGIC2C list names state,
    /// property and material changes.
    /// </summary>
    public const byte MSG_C2LOGIC_BUILDING = 18;
    public const byte MSG_C2LOGIC_BUILDING_MOUNT = 1;
    public const byte MSG_C2LOGIC_BUILDING_DISMOUNT = 2;
    public const byte MSG_C2LOGIC_BUILDING_USESKILL = 3;
    public const byte MSG_C2LOGIC_RIDEBUILDING_MOVE = 4;
    public const byte MSG_C2LOGIC_RIDEBUILDING_MOVESTART = 5;
    public const byte MSG_C2LOGIC_RIDEBUILDING_MOVESTOP = 6;
    public const byte MSG_C2LOGIC_BUILDING_USECOMMAND = 7;
    /// <summary>
    /// MSG_C2LOGIC_WING is 68 and MSG_LOGIC2C_WING is 67, the reverse of the MATCHROOM pair
    /// (LOGIC2C 68, C2LOGIC 67). The six WING sub-values carry the same names and values in both
    /// directions, from COMPOSE at 1 through JIHUO at 6.
    /// </summary>
    public const byte MSG_C2LOGIC_WING = 68;
    public const byte MSG_C2LOGIC_WING_COMPOSE = 1;
    public const byte MSG_C2LOGIC_WING_EVOLUTION = 2;
    public const byte MSG_C2LOGIC_WING_LEVELUP = 3;
    public const byte MSG_C2LOGIC_WING_FEED_SOUL = 4;
    public const byte MSG_C2LOGIC_WING_JINGLIAN = 5;
    public const byte MSG_C2LOGIC_WING_JIHUO = 6;
    /// <summary>
    /// Arena sub-values are numbered separately in each direction. Here BUYCOUNT is 2, while on the
    /// LOGIC2C side BUYCOUNT is 4, DAYTARGET_LIST is 10 and SELFSERVERRANK is 12, so a name in one
    /// list cannot be used to find its partner's value. The MSERVERISLAND entries at 12 and 13
    /// continue this numbering under the same group byte, 123.
    /// </summary>
    public const byte MSG_C2LOGIC_MSERVERARENA = 123;
    public const byte MSG_C2LOGIC_MSERVERARENA_MATCH = 1;
    public const byte MSG_C2LOGIC_MSERVERARENA_BUYCOUNT = 2;
    public const byte MSG_C2LOGIC_MSERVERARENA_DAYTARGET_LIST = 3;
    public const byte MSG_C2LOGIC_MSERVERARENA_DAYTARGET_REWARD = 4;
    public const byte MSG_C2LOGIC_MSERVERARENA_SELFSERVERRANK = 5;
    public const byte MSG_C2LOGIC_MSERVERARENA_HONORREWARD_LIST = 6;
    public const byte MSG_C2LOGIC_MSERVERARENA_GETHONORREWARD = 7;
    public const byte MSG_C2LOGIC_MSERVERARENA_WORLDTOP100_LIST = 8;
    public const byte MSG_C2LOGIC_MSERVERARENA_WORLDTOP100_REWARD = 9;
    public const byte MSG_C2LOGIC_MSERVERARENA_CANCELMATCH = 10;
    public const byte MSG_C2LOGIC_MSERVERARENA_LEAVE = 11;
    public const byte MSG_C2LOGIC_MSERVERISLAND_GETRANKLIST = 12;
    public const byte MSG_C2LOGIC_MSERVERISLAND_GETEXPBUFF = 13;
    /// <summary>
    /// ORNAMENT is one of the groups where both directions use the same byte (125) and the same
    /// sub-values, UPGRADE 1 and STEP 2.
    /// </summary>
    public const byte MSG_C2LOGIC_ORNAMENT = 125;
    public const byte MSG_C2LOGIC_ORNAMENT_UPGRADE = 1;
    public const byte MSG_C2LOGIC_ORNAMENT_STEP = 2;
    public const byte MSG_LOGIC2C_ORNAMENT = 125;
    public const byte MSG_LOGIC2C_ORNAMENT_UPGRADE = 1;
    public const byte MSG_LOGIC2C_ORNAMENT_STEP = 2;
    /// <summary>
    /// The C2LOGIC NEWPET sub-values run 1 to 14 here and resume further down at 17, 18 and 19
    /// (COMBOSKILLLEVELUP, USECOMBOSKILL, FUSION), leaving 15 and 16 unnamed. The group byte 85
    /// also equals RECHARGE_USERCMD.
    /// </summary>
    public const byte MSG_C2LOGIC_NEWPET = 85;
    public const byte MSG_C2LOGIC_NEWPET_QUESTINFO = 1;
    public const byte MSG_C2LOGIC_NEWPET_DELPET = 2;
    public const byte MSG_C2LOGIC_NEWPET_PUTOUTPET = 3;
    public const byte MSG_C2LOGIC_NEWPET_TALENTUP = 4;
    public const byte MSG_C2LOGIC_NEWPET_REVOKETALENTPOINT = 5;
    public const byte MSG_C2LOGIC_NEWPET_EQUIP = 6;
    public const byte MSG_C2LOGIC_NEWPET_UNEQUIP = 7;
    public const byte MSG_C2LOGIC_NEWPET_EQUIPUPGRADE = 8;
    public const byte MSG_C2LOGIC_NEWPET_EQUIPSELL = 9;
    public const byte MSG_C2LOGIC_NEWPET_FRAGMENTCOMPOSE = 10;
    public const byte MSG_C2LOGIC_NEWPET_RANKUP = 11;
    public const byte MSG_C2LOGIC_NEWPET_QUALITYUP = 12;
    public const byte MSG_C2LOGIC_NEWPET_DECOMPOSE = 13;
    public const byte MSG_C2LOGIC_NEWPET_FEED = 14;
    /// <summary>
    /// These two carry MISC in their names but are not next to a MISC group byte. The C2LOGIC entry
    /// is 38 and the LOGIC2C entry is 43.
    /// </summary>
    public const byte MSG_C2LOGIC_MISC_RECAST_GOODS = 38;
    public const byte MSG_LOGIC2C_MISC_RECAST = 43;
    /// <summary>
    /// PROPERTY uses 114 in both directions. The one C2LOGIC sub-value, ASSIGNPOINT, is 1. On the
    /// LOGIC2C side, 1 and 2 both update surplus points, the second with an EQUIPTIP suffix.
    /// </summary>
    public const byte MSG_C2LOGIC_PROPERTY = 114;
    public const byte MSG_C2LOGIC_PROPERTY_ASSIGNPOINT = 1;
    public const byte MSG_LOGIC2C_PROPERTY = 114;
    public const byte MSG_LOGIC2C_PROPERTY_UPDATESURPLUSPOINT = 1;
    public const byte MSG_LOGIC2C_PROPERTY_UPDATESURPLUSPOINT_EQUIPTIP = 2;
    /// <summary>
    /// LEADERWAR is 100 in both directions, but the sub-values drift apart. ENTERREGION is 3 here
    /// and 2 on the C2LOGIC side, and SETINTREST is 4 against 3. BOSS_STATUS, DEATHLOG and DROPLOG
    /// are 6, 7 and 8 against 4, 5 and 6. Only 1 carries matching names (STATINFO and GETSTATINFO).
    /// </summary>
    public const byte MSG_LOGIC2C_LEADERWAR = 100;
    public const byte MSG_LOGIC2C_LEADERWAR_STATINFO = 1;
    public const byte MSG_LOGIC2C_LEADERWAR_HURTINFO = 2;
    public const byte MSG_LOGIC2C_LEADERWAR_ENTERREGION = 3;
    public const byte MSG_LOGIC2C_PLAYER_SETINTREST = 4;
    public const byte MSG_LOGIC2C_BOSS_REFRESH = 5;
    public const byte MSG_LOGIC2C_BOSS_STATUS = 6;
    public const byte MSG_LOGIC2C_BOSS_DEATHLOG = 7;
    public const byte MSG_LOGIC2C_BOSS_DROPLOG = 8;
    /// <summary>
    /// MSG_LOGIC2C_BUILDING takes 20, the same byte as MSG_LOGIC2C itself, so these two group names
    /// cannot be told apart by value.
    /// </summary>
    public const byte MSG_LOGIC2C_BUILDING = 20;
    public const byte MSG_LOGIC2C_BUILDING_MOUNT = 1;
    public const byte MSG_LOGIC2C_BUILDING_DISMOUNT = 2;
    public const byte MSG_LOGIC2C_BUILDING_USESKILL = 3;
    public const byte MSG_LOGIC2C_BUILDING_STATECHANGE = 4;
    public const byte MSG_LOGIC2C_BUILDING_PROPERTYCHANGE = 5;
    public const byte MSG_LOGIC2C_BUILDING_MATERIALCHANGE = 6;
    /// <summary>
    /// NFASHION is 101 in both directions. The LOGIC2C list (ADDTIME, DEL, SETDEFAULTINDEX) and the
    /// C2LOGIC list (BUY, WEAR, UNDRESS, COMPOSE) share no operation names, so equal sub-values
    /// here carry unrelated names. 101 is also used by MSG_LOGIC2C_CLIENT_REDPOINT,
    /// MSG_LOGIC2C_GOODS_CAN_BUY_NUM_CHANGE, MSG_C2LOGIC_DRAWINGCHANGE and
    /// MSG_C2LOGIC_FAMILY_DEPOT_DONATE.
    /// </summary>
    public const byte MSG_LOGIC2C_NFASHION = 101;
    public const byte MSG_LOGIC2C_NFASHION_ADDTIME = 1;
    public const byte MSG_LOGIC2C_NFASHION_DEL = 2;
    public const byte MSG_LOGIC2C_NFASHION_SETDEFAULTINDEX = 3;
    public const byte MSG_C2LOGIC_NFASHION = 101;
    public const byte MSG_C2LOGIC_NFASHION_BUY = 1;
    public const byte MSG_C2LOGIC_NFASHION_WEAR = 2;
    public const byte MSG_C2LOGIC_NFASHION_UNDRESS = 3;
    public const byte MSG_C2LOGIC_NFASHION_COMPOSE = 4;
    /// <summary>
    /// NEWFASHION (119) is numbered separately in each direction. WEAR is 1 on the LOGIC2C side and
    /// 2 on the C2LOGIC side, and RANKUP is 2 against 4. Only the C2LOGIC list has BUY, UNDRESS and
    /// DECOMPOSE.
    /// </summary>
    public const byte MSG_LOGIC2C_NEWFASHION = 119;
    public const byte MSG_LOGIC2C_NEWFASHION_WEAR = 1;
    public const byte MSG_LOGIC2C_NEWFASHION_RANKUP = 2;
    public const byte MSG_LOGIC2C_NEWFASHION_EXTRAEXP = 3;
    public const byte MSG_LOGIC2C_NEWFASHION_CHANGE = 4;
    public const byte MSG_C2LOGIC_NEWFASHION = 119;
    public const byte MSG_C2LOGIC_NEWFASHION_BUY = 1;
    public const byte MSG_C2LOGIC_NEWFASHION_WEAR = 2;
    public const byte MSG_C2LOGIC_NEWFASHION_UNDRESS = 3;
    public const byte MSG_C2LOGIC_NEWFASHION_RANKUP = 4;
    public const byte MSG_C2LOGIC_NEWFASHION_DECOMPOSE = 5;
    /// <summary>
    /// For THOUSAND (99), each C2LOGIC value is one more than the LOGIC2C value with the related
    /// stem. BEGINFIGHT is 2 against FIGHTRESULT 1, NEXTLAYER is 3 against 2, RESET is 4 against
    /// RESETRESULT 3, RAIDS is 5 against RAIDSRETURN 4, and GETRAIDSREWARDS is 6 against
    /// RAIDS_REWARDRESULT 5. The C2LOGIC side puts ENTER at 1.
    /// </summary>
    public const byte MSG_LOGIC2C_THOUSAND = 99;
    public const byte MSG_LOGIC2C_THOUSAND_FIGHTRESULT = 1;
    public const byte MSG_LOGIC2C_THOUSAND_NEXTLAYER = 2;
    public const byte MSG_LOGIC2C_THOUSAND_RESETRESULT = 3;
    public const byte MSG_LOGIC2C_THOUSAND_RAIDSRETURN = 4;
    public const byte MSG_LOGIC2C_THOUSAND_RAIDS_REWARDRESULT = 5;
    /// <summary>
    /// KNIGHT uses 115 in both directions, with ACTIVATION at 1. Activation is also named under
    /// MISC further down with other values: 46 for the C2LOGIC entry and 49 for the LOGIC2C entry.
    /// </summary>
    public const byte MSG_C2LOGIC_KNIGHT = 115;
    public const byte MSG_C2LOGIC_KNIGHT_ACTIVATION = 1;
    public const byte MSG_LOGIC2C_KNIGHT = 115;
    public const byte MSG_LOGIC2C_KNIGHT_ACTIVATION = 1;
    /// <summary>
    /// These three OCCSTAGE LOGIC2C values (90, 105, 120) have C2LOGIC MISC counterparts at
    /// different numbers. OCCSTAGEUP is 67, OCCSTAGE_CONSTELLATION is 77 and FIVEOCCSTAGE_ACTIVE is
    /// 89.
    /// </summary>
    public const byte MSG_LOGIC2C_MISC_OCCSTAGEUP = 90;
    public const byte MSG_LOGIC2C_MISC_OCCSTAGE_CONSTELLATION = 105;
    public const byte MSG_LOGIC2C_FIVEOCCSTAGE_INFO = 120;
    /// <summary>
    /// GODRAGE (96) agrees with its C2LOGIC list on SETDEFAULT (1) and RANKUP (2). At 3 and 4 this
    /// side names ACTIVATION and FRAGMENTCOUNT_UPDATE, while the C2LOGIC side names USESKILL and
    /// FRAGMENTCOMPOSE. SETEP at 5 has no C2LOGIC entry.
    /// </summary>
    public const byte MSG_LOGIC2C_GODRAGE = 96;
    public const byte MSG_LOGIC2C_GODRAGE_SETDEFAULT = 1;
    public const byte MSG_LOGIC2C_GODRAGE_RANKUP = 2;
    public const byte MSG_LOGIC2C_GODRAGE_ACTIVATION = 3;
    public const byte MSG_LOGIC2C_GODRAGE_FRAGMENTCOUNT_UPDATE = 4;
    public const byte MSG_LOGIC2C_GODRAGE_SETEP = 5;
    /// <summary>
    /// NEWFUNC_ACHIEVE (64) is the same byte as both TARGET_INFO group constants and
    /// MSGBOX_USERCMD. The TERRITOY and FAMILYCARRIAGE values here stand alone, with no group byte
    /// beside them.
    /// </summary>
    public const byte MSG_LOGIC2C_MISC_NEWFUNC_ACHIEVE = 64;
    public const byte MSG_LOGIC2C_TERRITOY_OWNER_LIST = 67;
    public const byte MSG_LOGIC2C_TERRITOY_OWNER_UPDATE = 68;
    public const byte MSG_LOGIC2C_FAMILYCARRIAGE_NOTIFY = 76;
    public const byte MSG_LOGIC2C_FAMILYCARRIAGE_FLAG = 79;
    /// <summary>
    /// MALL is fully mirrored: the group (97) and the sub-values OPEN 1 and BUY 2 are identical
    /// under both prefixes.
    /// </summary>
    public const byte MSG_C2LOGIC_MALL = 97;
    public const byte MSG_C2LOGIC_MALL_OPEN = 1;
    public const byte MSG_C2LOGIC_MALL_BUY = 2;
    public const byte MSG_LOGIC2C_MALL = 97;
    public const byte MSG_LOGIC2C_MALL_OPEN = 1;
    public const byte MSG_LOGIC2C_MALL_BUY = 2;
    /// <summary>
    /// DATA_USERCMD (3) and TIME_USERCMD (2) lie below the first value of the _USERCMD block above.
    /// Each is followed by its own sub-values starting at 1.
    /// </summary>
    public const byte DATA_USERCMD = 3;
    public const byte DATAUSRCMD_COMPOSED_AROUNDDATA = 1;
    public const byte TIME_USERCMD = 2;
    /// <summary>
    /// The TIME sub-values run 1 to 4. The enum below names 1, 2 and 4 but not
    /// USERGAMETIME_TIMER_USERCMD_PARA (3).
    /// </summary>
    public const byte GAMETIME_TIMER_USERCMD_PARA = 1;
    public const byte REQUESTUSERGAMETIME_TIMER_USERCMD_PARA = 2;
    public const byte USERGAMETIME_TIMER_USERCMD_PARA = 3;
    public const byte PING_TIMER_USERCMD_PARA = 4;
    /// <summary>
    /// Each enum member is initialized from one of the class's byte constants, so editing a
    /// constant changes the matching member with it. Value 3 has no member, but
    /// (TIME0_TIMER_USERCMD_PARA)3 still compiles. It yields an unnamed value that Enum.IsDefined
    /// reports as undefined and that ToString prints as "3". Outside the class the type is written
    /// CMD.TIME0_TIMER_USERCMD_PARA, because it is nested.
    /// </summary>
    public enum TIME0_TIMER_USERCMD_PARA : byte
    {
        /// <summary>
        /// The nested enum can name the outer constants without a CMD. prefix because they are
        /// static members of its enclosing class. The byte underlying type lets each member convert
        /// to byte with an explicit cast and no loss.
        /// </summary>
        GAMETIME_TIMER = GAMETIME_TIMER_USERCMD_PARA,
        REQ_GAMETIME_TIMER = REQUESTUSERGAMETIME_TIMER_USERCMD_PARA,
        PING_TIME = PING_TIMER_USERCMD_PARA,
    }
    /// <summary>
    /// EVENTLOG_SUGGEST (3) and EVENTLOG_SUGGEST_RESULT (4) have no group constant next to them.
    /// EVENTLOG_USERCMD above is 83, and the LOGIC2C EVENTLOG list further down uses 81 with
    /// sub-values 1 and 2.
    /// </summary>
    public const byte EVENTLOG_SUGGEST = 3;
    public const byte EVENTLOG_SUGGEST_RESULT = 4;
    /// <summary>
    /// The SELECT sub-values 1 to 6 are each named once but declared in the order 1, 6, 3, 2, 4, 5,
    /// so position in the list says nothing about value. After them come singles at 13, 15, 18 and
    /// 22, and the register pair is listed as 38 and then 37. SELECT_USERCMD's own 24 is one of the
    /// numbers the _USERCMD block skips.
    /// </summary>
    public const byte SELECT_USERCMD = 24;
    public const byte USERINFO_SELECT_USERCMD_PARA = 1;
    public const byte CHECKNAME_SELECT_USERCMD_PARA = 6;
    public const byte LOGIN_SELECT_USERCMD_PARA = 3;
    public const byte CREATE_SELECT_USERCMD_PARA = 2;
    public const byte LABELDELETE_USECMD_PARA = 4;
    public const byte DELETE_SELECT_USERCMD_PARA = 5;
    public const byte RET_USERCHANGENAME_RETURN = 13;
    public const byte LOGIN_STEP_SELECT_USERCMD_S = 15;
    public const byte SEND_RANKLIST_WHEN_WAITING = 18;
    public const byte SELECT_SERVER_CHANGENAME = 22;
    public const byte USER_LOGININ_REGISTER_RETURN_PARA = 38;
    public const byte USER_LOGININ_REGISTER_PARA = 37;
    /// <summary>
    /// MSG_LOGIC2C (20) and MSG_C2LOGIC (21) are the two prefixes with no suffix. 20 is also
    /// MSG_LOGIC2C_BUILDING, and 21 is also RELATION_USERCMD and MSG_C2LOGIC_NEWROLEQUEST.
    /// </summary>
    public const byte MSG_LOGIC2C = 20;
    /// <summary>
    /// These two stand alone. 204 falls in the unbroken stretch of high values from 177 to 214. 102
    /// is also the value of MSG_LOGIC2C_TANKBATTLE, MSG_C2LOGIC_MEDALEXCHANGE and
    /// MSG_C2LOGIC_FAMILY_DEPOT_EXCHANGE.
    /// </summary>
    public const byte MSG_LOGIC2C_MISC_FQA_STATE = 102;
    public const byte MSG_LOGIC2C_SYSTEM_POWER = 204;
    /// <summary>
    /// The LOGIC2C shape-movement values agree with their C2LOGIC counterparts on NEWSHAPEMOVE (4),
    /// SHAPEMOVE (1) and SHAPEMOVE_STOP (2), and both sides declare 4 before 1. Beyond those, 7 is
    /// TELEPORT here but CHANGEDIR on the C2LOGIC side. SWITCHINFO (13) has the same value as
    /// MSG_LOGIC2C_SHAPE_MOVESTEP.
    /// </summary>
    public const byte MSG_LOGIC2C_NEWSHAPEMOVE = 4;
    public const byte MSG_LOGIC2C_SHAPEMOVE = 1;
    public const byte MSG_LOGIC2C_SHAPEMOVE_STOP = 2;
    public const byte MSG_LOGIC2C_SHAPE_TELEPORT = 7;
    public const byte MSG_LOGIC2C_BLOCKEDDOWN = 8;
    public const byte MSG_LOGIC2C_SHAPE_SETPOS = 11;
    public const byte MSG_LOGIC2C_NEWBLOCKEDDOWN = 12;
    public const byte MSG_LOGIC2C_SWITCHINFO = 13;
    /// <summary>
    /// On this side VIPMATCH is 46, with sub-values 1 and 2. The C2LOGIC side has two group names
    /// for that same 46: MSG_C2LOGIC_VIP, with PURCHASE at 1, and MSG_C2LOGIC_VIPMATCH, with 6, 8
    /// and 9. VIPGIFT_BUY (72) and VIPRECHARGE_INTERFACE (87) stand alone.
    /// </summary>
    public const byte MSG_LOGIC2C_VIPMATCH = 46;
    public const byte MSG_LOGIC2C_VIP_UPDATEVALUE = 1;
    public const byte MSG_LOGIC2C_UPDATEVIPEXPIRATIONDATA = 2;
    public const byte MSG_LOGIC2C_VIPGIFT_BUY = 72;
    public const byte MSG_LOGIC2C_MISC_VIPRECHARGE_INTERFACE = 87;
    /// <summary>
    /// RETRIEVE is 105 in both directions. 1 is ALLINFO on this side and GETREWARD on the C2LOGIC
    /// side.
    /// </summary>
    public const byte MSG_LOGIC2C_RETRIEVE = 105;
    public const byte MSG_LOGIC2C_RETRIEVE_ALLINFO = 1;
    public const byte MSG_LOGIC2C_RETRIEVE_UPDATEINFO = 2;
    /// <summary>
    /// The recharge-lock request (24) and state (23) differ by one. The card and VIP-invest
    /// requests here (70, 71, 87, 88) have LOGIC2C names with matching stems at other numbers, such
    /// as INVESTMCARD 96, REWARDMCARD 97 and VIPINVEST_RESULT 118.
    /// </summary>
    public const byte MSG_C2LOGIC_MISC_GETRECHARGELOCK = 24;
    public const byte MSG_LOGIC2C_MISC_RECHARGELOCKSTATE = 23;
    public const byte MSG_C2LOGIC_MISC_MONTHCARDREWARD = 30;
    public const byte MSG_C2LOGIC_MISC_INVESTMCARD = 70;
    public const byte MSG_C2LOGIC_MISC_REWARDMCARD = 71;
    public const byte MSG_C2LOGIC_MISC_BUYVIPINVEST = 87;
    public const byte MSG_C2LOGIC_MISC_REWARDVIPINVEST = 88;
    /// <summary>
    /// RECHARGE_ADD_ORDER through RECHARGE_STATE are sub-values 1 to 4, with no group byte beside
    /// them. RECHARGE_USERCMD above is 85, and the LOGIC2C and C2LOGIC RECHARGE groups further down
    /// are 104.
    /// </summary>
    public const byte RECHARGE_ADD_ORDER = 1;
    public const byte RECHARGE_ADD_ORDER_RESULT = 2;
    public const byte RECHARGE_VERIFY = 3;
    public const byte RECHARGE_STATE = 4;
    /// <summary>
    /// These two fill 25 and 26 in the LOGIC2C MC numbering. With the MC list further down, MC
    /// names then cover every value from 1 to 8 and from 15 to 59.
    /// </summary>
    public const byte MSG_LOGIC2C_MC_RECHARGEGIVE_INFO = 25;
    public const byte MSG_LOGIC2C_MC_RECHARGEGIVE_UPDATE = 26;
    /// <summary>
    /// QUESTNEW (23) sub-values skip 3 and 4. QUESTDETAIL_V2 (14) and NEWTALKBOX_OPENEX (15) are
    /// numbered after the rest rather than beside QUESTDETAIL (2) and NEWTALKBOX_OPEN (5). The
    /// names mix the MSGLOGIC2C_ and MSG_LOGIC2C_ prefixes within one run.
    /// </summary>
    public const byte MSG_LOGIC2C_QUESTNEW = 23;
    public const byte MSGLOGIC2C_NPCQUESTINFO = 1;
    public const byte MSGLOGIC2C_QUESTDETAIL = 2;
    public const byte MSGLOGIC2C_NEWTALKBOX_OPEN = 5;
    public const byte MSG_LOGIC2C_QUEST_ADD = 6;
    public const byte MSG_LOGIC2C_QUEST_COMPLETE = 7;
    public const byte MSG_LOGIC2C_QUEST_REMOVE = 8;
    public const byte MSG_LOGIC2C_QUEST_UPDATEVARIABLE = 9;
    public const byte MSG_LOGIC2C_QUEST_SHELLOUT = 10;
    public const byte MSG_LOGIC2C_QUEST_FAILED = 11;
    public const byte MSG_LOGIC2C_QUEST_GROUPADD = 12;
    public const byte MSG_LOGIC2C_QUEST_GROUPSHELLOUT = 13;
    public const byte MSGLOGIC2C_QUESTDETAIL_V2 = 14;
    public const byte MSGLOGIC2C_NEWTALKBOX_OPENEX = 15;
    /// <summary>
    /// From BASEMSG down to NEWCHAT_TALK (173), single LOGIC2C values are declared in no numeric
    /// order, ranging from 0 to 203, and no value repeats inside that stretch. MSG_C2LOGIC_SHOPBUY
    /// (202) is declared among them. Many of these numbers recur as group bytes elsewhere; for
    /// instance PLAYER_USEGOOD's 100 is also the LEADERWAR group.
    /// </summary>
    public const byte MSG_LOGIC2C_BASEMSG = 1;
    /// <summary>
    /// ANSWER_PLAYERDATA is the only MSG_ name set to 0, the same value as CMD_NULL, so a byte
    /// still holding its default compares equal to it.
    /// </summary>
    public const byte MSG_LOGIC2C_ANSWER_PLAYERDATA = 0;
    public const byte MSG_LOGIC2C_RGN_ENTER = 3;
    public const byte MSG_LOGIC2C_RGN_ADDSHAPE = 4;
    public const byte MSG_LOGIC2C_RGN_DELSHAPE = 5;
    public const byte MSG_LOGIC2C_SHAPE_CHANGEDIR = 10;
    public const byte MSG_LOGIC2C_SHAPE_FORCEMOVE = 12;
    public const byte MSG_LOGIC2C_SHAPE_MOVESTEP = 13;
    public const byte MSG_LOGIC2C_SHAPE_CHANGESTATE = 14;
    public const byte MSG_LOGIC2C_SHAPE_ATKBREAK = 15;
    public const byte MSG_LOGIC2C_SHAPE_ATKDEAD = 16;
    public const byte MSG_LOGIC2C_SHAPE_RELIVE = 17;
    public const byte MSG_LOGIC2C_SHAPE_CHANGEMONSTERTYPE = 18;
    public const byte MSG_LOGIC2C_SHAPE_CHANGEMODEL = 19;
    public const byte MSG_LOGIC2C_SHAPE_RESTORE = 20;
    public const byte MSG_LOGIC2C_PLAYER_ADDEXP = 22;
    public const byte MSG_LOGIC2C_PLAYER_LEVELUP = 23;
    public const byte MSG_LOGIC2C_PLAYER_SETLEVEL = 24;
    public const byte MSG_LOGIC2C_PLAYER_CHANGEEQUIPMENT = 38;
    public const byte MSG_LOGIC2C_PLAYER_SETHOTKEY = 46;
    public const byte MSG_LOGIC2C_PLAYER_CLEARHOTKEY = 47;
    public const byte MSG_LOGIC2C_SKILLUSE = 53;
    public const byte MSG_LOGIC2C_OTHER_ANSWERNPCLIST = 57;
    public const byte MSG_LOGIC2C_OTHER_SETSPEED = 60;
    public const byte MSG_LOGIC2C_GOODS_UPDATEPRO = 65;
    public const byte MSG_LOGIC2C_SHOP_OPEN = 68;
    public const byte MSG_LOGIC2C_SKILL_CHANGE = 79;
    public const byte MSG_LOGIC2C_PLAYER_USEGOOD = 100;
    public const byte MSG_LOGIC2C_GOODS_CAN_BUY_NUM_CHANGE = 101;
    public const byte MSG_LOGIC2C_INCREMENTSHOP_OPEN = 108;
    public const byte MSGLOGIC2C_REGIONRECOUTDIALOG = 117;
    public const byte MSGLOGIC2C_SHAPEARROUND = 118;
    public const byte MSG_LOGIC2C_CLEARUPPACKET = 122;
    public const byte MSGLOGIC2C_CLEARSKILLCOOLDOWN = 141;
    public const byte MSG_LOGIC2C_PALYERREGIONMOVIE = 148;
    public const byte MSG_LOGIC2C_PLAYER_SCRIPTVAR_UPDATE = 163;
    public const byte MSG_LOGIC2C_FIRE_BASESKILL = 166;
    public const byte MSG_LOGIC2C_TABLEFORMATNOTIFY = 172;
    public const byte MSG_LOGIC2C_PROGRESS_BAR = 178;
    public const byte MSG_LOGIC2C_PLAYER_PROPERTIESCHANGED = 179;
    public const byte MSG_LOGIC2C_SHOP_SELL_RET = 180;
    public const byte MSGLOGIC2C_SHARPPLAYACTION = 181;
    public const byte MSGLOGIC2C_PLAYER_RELOGIN = 185;
    public const byte MSGLOGIC2C_CLEARSKILLCHARGE = 187;
    public const byte MSGLOGIC2C_UPDATESKILLCHARGE = 188;
    public const byte MSG_LOGIC2C_OTHER_ANSWERGUIDELIST = 189;
    public const byte MSG_LOGIC2C_MOVEPOS_Y = 192;
    public const byte MSG_LOGIC2C_MEDALEXCHANGE = 196;
    /// <summary>
    /// BUFF_ADD (83), BUFF_DEL (84), SHAPE_SYNCPOS (86) and BUFF_TIMEOUT (85) further down make the
    /// unbroken run 83 to 86, although their declarations are split.
    /// </summary>
    public const byte MSG_LOGIC2C_BUFF_ADD = 83;
    public const byte MSG_LOGIC2C_BUFF_DEL = 84;
    public const byte MSG_LOGIC2C_SHAPE_SYNCPOS = 86;
    public const byte MSG_LOGIC2C_PLAYCLIENTSCRIPT = 190;
    public const byte MSG_LOGIC2C_RELIVE_INFO = 191;
    public const byte MSG_LOGIC2C_STOREHP_NOTENOUGH = 193;
    public const byte MSG_LOGIC2C_BUY_STOREHP_GOODS = 194;
    public const byte MSG_LOGIC2C_DRAWINGCHANGE = 195;
    public const byte MSG_LOGIC2C_REGION_VALUE = 177;
    /// <summary>
    /// MSG_C2LOGIC_SHOPBUY (202) is a separate constant from MSG_C2LOGIC_SHOP_BUY (24) further
    /// down. The two names differ only by an underscore and carry different values.
    /// </summary>
    public const byte MSG_C2LOGIC_SHOPBUY = 202;
    public const byte MSG_LOGIC2C_GOODS_PROTECION_CHANGE = 203;
    public const byte MSG_LOGIC2C_BUFF_TIMEOUT = 85;
    /// <summary>
    /// NEWCHAT_TALK is 173 here and 84 under the C2LOGIC prefix.
    /// </summary>
    public const byte MSG_LOGIC2C_NEWCHAT_TALK = 173;
    /// <summary>
    /// BACKPACK is 54 here and 55 on the C2LOGIC side, and 55 is also MSG_LOGGIC2C_SCRIPT.
    /// Sub-values are numbered separately in each direction: EQUIP is 2 here and 1 there, and
    /// ORNAMENT_EQUIP is 17 here and 10 there. This list runs 1 to 14, then 17 to 20.
    /// </summary>
    public const byte MSG_LOGIC2C_BACKPACK = 54;
    public const byte MSG_LOGIC2C_ADDGOOD = 1;
    public const byte MSG_LOGIC2C_EQUIP = 2;
    public const byte MSG_LOGIC2C_UNEQUIP = 3;
    public const byte MSG_LOGIC2C_AMOUNTCHANGED = 4;
    public const byte MSG_LOGIC2C_REMOVEGOOD = 5;
    public const byte MSG_LOGIC2C_PICKUP = 6;
    public const byte MSG_LOGIC2C_DEPOT_IN = 7;
    public const byte MSG_LOGIC2C_DEPOT_OUT = 8;
    public const byte MSG_LOGIC2C_CONTAINER_SIZE = 9;
    public const byte MSG_LOGIC2C_CONTAINER_UNLOCKING = 10;
    public const byte MSG_LOGIC2C_DEPOT_ADDGOOD = 11;
    public const byte MSG_LOGIC2C_OPEN_DEPOT = 12;
    public const byte MSG_LOGIC2C_REWARDPACKET_ADDGOOD = 13;
    public const byte MSG_LOGIC2C_OPEN_REWARDPACKET = 14;
    public const byte MSG_LOGIC2C_ORNAMENT_EQUIP = 17;
    public const byte MSG_LOGIC2C_ORNAMENT_UNEQUIP = 18;
    public const byte MSG_LOGIC2C_MOYIN_EQUIP = 19;
    public const byte MSG_LOGIC2C_MOYIN_UNEQUIP = 20;
    /// <summary>
    /// MSG_LOGGIC2C_SCRIPT (55) has sub-values 1 to 9. The C2LOGIC SCRIPT group further down is 56,
    /// with only the message-box entry at 1. Names here mix the MSGLOGIC2C_ and MSG_LOGIC2C_
    /// prefixes.
    /// </summary>
    public const byte MSG_LOGGIC2C_SCRIPT = 55;
    public const byte MSGLOGIC2C_SCRIPT_MSGBOX = 1;
    public const byte MSG_LOGIC2C_SCRIPT_CHANGE_PRO = 2;
    public const byte MSG_LOGIC2C_SCRIPT_EFFECT = 3;
    public const byte MSG_LOGIC2C_SCRIPT_MONSTER_TALK = 4;
    public const byte MSG_LOGIC2C_SCRIPT_CHANGE_CAMP = 5;
    public const byte MSG_LOGIC2C_SCRIPT_OPEN_INTERFACE = 6;
    public const byte MSG_LOGIC2C_SCRIPT_ROOMRESULT = 7;
    public const byte MSG_LOGIC2C_SCRIPT_GETGOODSTIP = 8;
    public const byte MSG_LOGIC2C_SCRIPT_CHANGE_MONEYPRO = 9;
    /// <summary>
    /// LEVELARENA is 57 in both directions. CLEAR_CD is 5 here but 8 on the C2LOGIC side, whose
    /// list runs 1 to 10 against 1 to 8 here. 57 is also MSG_C2LOGIC_VIPGIFT_BUY and
    /// MSG_LOGIC2C_OTHER_ANSWERNPCLIST.
    /// </summary>
    public const byte MSG_LOGIC2C_LEVELARENA = 57;
    public const byte MSG_LOGIC2C_LARENALIST_RETURN = 1;
    public const byte MSG_LOGIC2C_LEVELARENA_PLAYER_LIST = 2;
    public const byte MSG_LOGIC2C_LEVELARENA_WARART = 3;
    public const byte MSG_LOGIC2C_LEVELARENA_RESULT = 4;
    public const byte MSG_LOGIC2C_LEVELARENA_CLEAR_CD = 5;
    public const byte MSG_LOGIC2C_LEVELARENA_PLAYER_INFO = 6;
    public const byte MSG_LOGIC2C_LEVELARENA_GET_REWARD = 7;
    public const byte MSG_LOGIC2C_LEVELARENA_ARENAINFO = 8;
    /// <summary>
    /// SKILL_BEGIN through LEARN_SKILL (1 to 5) have no group constant beside them. LEARN_SKILL is
    /// 5 here and 2 under the C2LOGIC prefix. PLAYER_ADDSKILL (35) and PLAYER_DELSKILL (36) follow
    /// as separate singles.
    /// </summary>
    public const byte MSG_LOGIC2C_SKILL_BEGIN = 1;
    public const byte MSG_LOGIC2C_SKILL_HURTRESULT = 2;
    public const byte MSG_LOGIC2C_SKILL_ATKDEAD = 3;
    public const byte MSG_LOGIC2C_SKILL_END = 4;
    public const byte MSG_LOGIC2C_LEARN_SKILL = 5;
    public const byte MSG_LOGIC2C_PLAYER_ADDSKILL = 35;
    public const byte MSG_LOGIC2C_PLAYER_DELSKILL = 36;
    /// <summary>
    /// ITEMDROP (58) has one sub-value, 1. 58 is also REQUEST_USERCMD and
    /// MSG_C2LOGIC_NEWAREAGIFT_GET.
    /// </summary>
    public const byte MSG_LOGIC2C_ITEMDROP = 58;
    public const byte MSG_LOGIC2C_ITEMDROPREGION = 1;
    /// <summary>
    /// UPGRADE is 59 in both directions, with 1 to 3 here and 1 to 2 on the C2LOGIC side. 59 is
    /// also RANK_USERCMD and MSG_C2LOGIC_CRYSTALDIAL_QUEST.
    /// </summary>
    public const byte MSG_LOGIC2C_UPGRADE = 59;
    public const byte MSG_LOGIC2C_UPGRADE_INFO = 1;
    public const byte MSG_LOGIC2C_UPGRADE_UPDATEGOODS = 2;
    public const byte MSG_LOGIC2C_UPGRADE_RESULT = 3;
    /// <summary>
    /// ELDER (113) gives its third and fourth sub-values a MSG_LOGIC_ prefix without 2C, yet they
    /// continue the LOGIC2C list. EQUIP is 4 there and 2 on the C2LOGIC side.
    /// </summary>
    public const byte MSG_C2LOGIC_ELDER = 113;
    public const byte MSG_C2LOGIC_ELDER_POTENLEVELUP = 1;
    public const byte MSG_C2LOGIC_ELDER_EQUIP = 2;
    public const byte MSG_LOGIC2C_ELDER = 113;
    public const byte MSG_LOGIC2C_ELDER_POTENUPDATE = 1;
    public const byte MSG_LOGIC2C_ELDER_POTENLEVELUPRET = 2;
    public const byte MSG_LOGIC_ELDER_DBY_LEVELEXPUPDATE = 3;
    public const byte MSG_LOGIC_ELDER_EQUIP = 4;
    /// <summary>
    /// NG (122) is numbered separately in each direction. ADD_POINT is 1 on the C2LOGIC side and 2
    /// on the LOGIC2C side, and RESET is 2 against 3. On the LOGIC2C side, 1 is taken by POINT.
    /// </summary>
    public const byte MSG_C2LOGIC_NG = 122;
    public const byte MSG_C2LOGIC_NG_ADD_POINT = 1;
    public const byte MSG_C2LOGIC_NG_RESET = 2;
    /// <summary>
    /// MANUFACTURE is 60 here. On the C2LOGIC side both MANUFACTURE and MACHINING are 60, and their
    /// sub-value 1 is MANUFACTURE_GOODS in one and MACHINING_QUESTINFO in the other. 60 is also
    /// SUBJECT_USERCMD and MSG_LOGIC2C_OTHER_SETSPEED.
    /// </summary>
    public const byte MSG_LOGIC2C_MANUFACTURE = 60;
    public const byte MSG_LOGIC2C_MANUFACTURE_RET = 1;
    /// <summary>
    /// REDPACKET is 112 in both directions. This list starts with FAMILY_REDPACKET_STATE (1) and
    /// FAMILY_REDPACKET_RESULT (2) and continues at 3 to 7 further down. The C2LOGIC list is
    /// FAMILY_GETREDPACKET 1, GETINFO 2 and GETREDPACKET 3. 112 is also MSG_LOGIC2C_MISC_SAFE_LOCK.
    /// </summary>
    public const byte MSG_LOGIC2C_REDPACKET = 112;
    public const byte MSG_LOGIC2C_FAMILY_REDPACKET_STATE = 1;
    public const byte MSG_LOGIC2C_FAMILY_REDPACKET_RESULT = 2;
    /// <summary>
    /// The LOGIC2C MSERVERARENA list runs unbroken from 1 to 21 under 123, ending with the two
    /// MSERVERISLAND entries. The C2LOGIC list above runs 1 to 13.
    /// </summary>
    public const byte MSG_LOGIC2C_MSERVERARENA = 123;
    public const byte MSG_LOGIC2C_MSERVERARENA_HONORSCORE = 1;
    public const byte MSG_LOGIC2C_MSERVERARENA_WININFO = 2;
    public const byte MSG_LOGIC2C_MSERVERARENA_TOP3 = 3;
    public const byte MSG_LOGIC2C_MSERVERARENA_BUYCOUNT = 4;
    public const byte MSG_LOGIC2C_MSERVERARENA_MATCHRESULT = 5;
    public const byte MSG_LOGIC2C_MSERVERARENA_SUFFERINFO = 6;
    public const byte MSG_LOGIC2C_MSERVERARENA_FIGHTCTRL = 7;
    public const byte MSG_LOGIC2C_MSERVERARENA_ROUNDRESULT = 8;
    public const byte MSG_LOGIC2C_MSERVERARENA_TOTALRESULT = 9;
    public const byte MSG_LOGIC2C_MSERVERARENA_DAYTARGET_LIST = 10;
    public const byte MSG_LOGIC2C_MSERVERARENA_DAYTARGET_REWARD = 11;
    public const byte MSG_LOGIC2C_MSERVERARENA_SELFSERVERRANK = 12;
    public const byte MSG_LOGIC2C_MSERVERARENA_HONORREWARD_LIST = 13;
    public const byte MSG_LOGIC2C_MSERVERARENA_GETHONORREWARD = 14;
    public const byte MSG_LOGIC2C_MSERVERARENA_WORLDTOP100_LIST = 15;
    public const byte MSG_LOGIC2C_MSERVERARENA_WORLDTOP100_REWARD = 16;
    public const byte MSG_LOGIC2C_MSERVERARENA_ENDMATCH = 17;
    public const byte MSG_LOGIC2C_MSERVERARENA_ALlSEASONSTATE = 18;
    public const byte MSG_LOGIC2C_MSERVERARENA_BEGINMATCH = 19;
    public const byte MSG_LOGIC2C_MSERVERISLAND_RANKLIST = 20;
    public const byte MSG_LOGIC2C_MSERVERISLAND_EXPBUFF = 21;
    /// <summary>
    /// MINE is 124 in both directions. The one C2LOGIC sub-value is spelled MSGC2LOGIC_MINE_REWARD,
    /// with no underscore after MSG.
    /// </summary>
    public const byte MSG_LOGIC2C_MINE = 124;
    public const byte MSG_LOGIC2C_MINE_ALLINFO = 1;
    public const byte MSG_LOGIC2C_MINE_VAR_REFRESH = 2;
    public const byte MSG_LOGIC2C_MINE_STAGE_REACH = 3;
    public const byte MSG_LOGIC2C_MINE_REWARD = 4;
    public const byte MSG_LOGIC2C_MINE_CLEAR = 5;
    public const byte MSG_C2LOGIC_MINE = 124;
    public const byte MSGC2LOGIC_MINE_REWARD = 1;
    /// <summary>
    /// INHERIT (94) has the same value as MSG_C2LOGIC_TEST_LEADERWAR_ENTER and
    /// MSG_LOGIC2C_MISC_STARTSERVERDAY.
    /// </summary>
    public const byte MSG_LOGIC2C_INHERIT = 94;
    public const byte MSG_LOGIC2C_INHERIT_RESULT = 1;
    public const byte MSG_LOGIC2C_INHERIT_QUESTFORWARD = 2;
    /// <summary>
    /// PKDATA is 11 here and 10 on the C2LOGIC side, with SETPKSTATE at 1 in both. 10 is also the
    /// LOGIC2C family group, MSG_L2GIC2C_FAMILY. This list skips 2 and 5 to 7.
    /// </summary>
    public const byte MSG_LOGIC2C_PKDATA = 11;
    public const byte MSG_LOGIC2C_PKDATA_SETPKSTATE = 1;
    public const byte MSG_LOGIC2C_PKDATA_SETPKVALUE = 3;
    public const byte MSG_LOGIC2C_PKDATA_SETHONOR = 4;
    public const byte MSG_LOGIC2C_PKDATA_ADDTEMPKILLER = 8;
    /// <summary>
    /// ROOMSTATIS is 42 here and 41 on the C2LOGIC side, and SELECT is 3 here and 1 there. The
    /// value 4 has two LOGIC2C names, BLOOD_DROPSTAT and COPYROOM_RAIDSRESULT.
    /// </summary>
    public const byte MSG_LOGIC2C_ROOMSTATIS = 42;
    public const byte MSG_LOGIC2C_ROOMSTATIS_INFO = 1;
    public const byte MSG_LOGIC2C_ROOMSTATIS_ALLGOODS = 2;
    public const byte MSG_LOGIC2C_ROOMSTATIS_SELECT = 3;
    public const byte MSG_LOGIC2C_BLOOD_DROPSTAT = 4;
    public const byte MSG_LOGIC2C_COPYROOM_RAIDSRESULT = 4;
    /// <summary>
    /// RAIDS_NEW (12) is the only C2LOGIC COPYROOM value outside that list's 1 to 10.
    /// NEW_RAIDS_RESULT (15) is the highest LOGIC2C COPYROOM value.
    /// </summary>
    public const byte MSG_C2LOGIC_COPYROOM_RAIDS_NEW = 12;
    public const byte MSG_LOGIC2C_COPYROOM_NEW_RAIDS_RESULT = 15;
    /// <summary>
    /// RECAST is 61 in both directions, with sub-values 1 to 4 on each side; the UPGRADE_STAR
    /// entries sit at 4 in both.
    /// </summary>
    public const byte MSG_LOGIC2C_RECAST = 61;
    public const byte MSG_LOGIC2C_RECAST_INFO = 1;
    public const byte MSG_LOGIC2C_RECAST_PRE = 2;
    public const byte MSG_LOGIC2C_RECAST_RET = 3;
    public const byte MSG_LOGIC2C_RECAST_UPGRADE_STAR_RET = 4;
    /// <summary>
    /// DRAGON (62) agrees at 1 (UPGRADE). At 2 this side names UPGRADE_END and the C2LOGIC side
    /// names UPGRADE_FIN_NOW.
    /// </summary>
    public const byte MSG_LOGIC2C_DRAGON = 62;
    public const byte MSG_LOGIC2C_DRAGON_UPGRADE = 1;
    public const byte MSG_LOGIC2C_DRAGON_UPGRADE_END = 2;
    public const byte MSG_LOGIC2C_DRAGON_FIGHT_VALUE_CHANGE = 3;
    /// <summary>
    /// FVE is 93 in both directions. GETREWARDRESULT at 5 uses a MSG_LOGIC_ prefix without 2C,
    /// while the C2LOGIC GETREWARD is 2. 93 is also MSG_C2S_PLAYER_PICKUP and
    /// MSG_LOGIC2C_MISC_WORLDLEVEL.
    /// </summary>
    public const byte MSG_LOGIC2C_FVE = 93;
    public const byte MSG_LOGIC2C_FVE_RANKINFO = 1;
    public const byte MSG_LOGIC2C_FVE_ROOMPLAYERRANK = 2;
    public const byte MSG_LOGIC2C_FVE_SCORE = 3;
    public const byte MSG_LOGIC2C_FVE_FIGHTRESULT = 4;
    public const byte MSG_LOGIC_FVE_GETREWARDRESULT = 5;
    /// <summary>
    /// MSG_L2GIC2C_FAMILY is 10, one more than MSG_C2LOGIC_FAMILY (9). With the DEPOT entries
    /// declared further down, its sub-values cover 1 to 57 except 9 and 51, under several prefixes.
    /// Names shared with the C2LOGIC list often differ in value: DESTROY is 10 here and 13 there,
    /// INVITE is 8 against 10, and APPLY_ALLIANCE is 40 against 44.
    /// </summary>
    public const byte MSG_L2GIC2C_FAMILY = 10;
    public const byte MSG_LOGIC2C_FAMILYLIST = 1;
    public const byte MSG_LOGIC2C_FAMILY_REFRESHINFO = 2;
    public const byte MSG_LOGIC2C_FAMILY_ADDMEMEBERLIST = 3;
    public const byte MSG_LOGIC2C_REFRESHFAMILYMEMBERINFO = 4;
    public const byte MSG_LOGIC2C_FAMILY_APPLYLIST = 5;
    public const byte MSG_LOGIC2C_FAMILY_ADDTO_APPLYLIST = 6;
    public const byte MSG_LOGIC2C_FAMILY_REMOVEFROM_APPLYLIST = 7;
    public const byte MSG_LOGIC2C_FAMILY_INVITE = 8;
    public const byte MSG_LOGIC2C_FAMILY_DESTROY = 10;
    public const byte MSG_LOGIC2C_QUESTCHANGESHAIKH = 11;
    public const byte MSG_LOGIC2C_FAMILY_MEMBERONLINE = 12;
    public const byte MSG_LOGIC2C_FAMILY_MEMBEROFFLINE = 13;
    public const byte MSG_LOGIC2C_FAMILY_REMOVEMEMBER = 14;
    public const byte MSG_LOGIC2C_FAMILY_CHANGENOTICE = 15;
    public const byte MSG_LOGIC2C_FAMILY_BUILDINGLIST = 16;
    public const byte MSG_LOGIC2C_FAMILY_BUILDLEVELCHANGE = 17;
    public const byte MSG_LOGIC2C_FAMILY_RECORDLOGLIST = 18;
    public const byte MSG_LOGIC2C_FAMILY_ADDRECORDLOG = 19;
    public const byte MSG_LOGIC2C_FAMILY_CREATERESULT = 20;
    public const byte MSG_LOGIC2C_FAMILY_JOINRESULT = 21;
    public const byte MSG_LOGIC2C_FAMILY_APPLYRESULT = 22;
    public const byte MSG_LOGIC2C_FAMILY_PRAYINFO = 23;
    public const byte MSG_LOGIC2C_FAMILY_SKILLLIST = 24;
    /// <summary>
    /// Sub-values 25 to 28 and 31 use a MSG_LOGIC_ prefix and 30 uses MSGS2C_, yet all continue the
    /// numbering of this family list.
    /// </summary>
    public const byte MSG_LOGIC_FAMILY_SKILL_UPDATE = 25;
    public const byte MSG_LOGIC_FAMILY_CLUMP = 26;
    public const byte MSG_LOGIC_FAMILY_WINEDATA = 27;
    public const byte MSG_LOGIC_FAMILY_WINERESULT = 28;
    public const byte MSG_LOGIC2C_FAMILYDICE = 29;
    public const byte MSGS2C_FAMILY_DICE_SCOREINFO = 30;
    public const byte MSG_LOGIC_FAMILY_DICE_GETSCORERANKINFO = 31;
    public const byte MSG_LOGIC2C_FAMILYDICE_STAGEREWARD = 32;
    public const byte MSG_LOGIC2C_FAMILY_GETDAYREWARD = 33;
    public const byte MSG_LOGIC2C_FAMILY_HUNT_TOTALSTATE = 34;
    public const byte MSG_LOGIC2C_FAMILY_HUNT_OPEN = 35;
    public const byte MSG_LOGIC2C_FAMILY_HUNT_STARTTIME = 36;
    public const byte MSG_LOGIC2C_FAMILY_HUNT_STARTRESULT = 37;
    public const byte MSG_LOGIC2C_DICE_WEEKRETURN = 38;
    public const byte MSG_LOGIC2C_FAMILY_ALLLIST = 39;
    public const byte MSG_LOGIC2C_FAMILY_APPLY_ALLIANCE = 40;
    public const byte MSG_LOGIC2C_FAMILY_RELATION = 41;
    public const byte MSG_LOGIC2C_FAMILY_ALLIANCEINFO = 42;
    public const byte MSG_LOGIC2C_FAMILY_ADD_ENMITY = 43;
    public const byte MSG_LOGIC2C_FAMILY_DEL_ENMITY = 44;
    public const byte MSG_LOGIC2C_FAMILY_VITALITY_LIST = 45;
    public const byte MSG_LOGIC2C_FAMILY_VITALITY_REACH = 46;
    public const byte MSG_LOGIC2C_FAMILY_VITALITY_STAGE_REACH = 47;
    public const byte MSG_LOGIC2C_FAMILY_VITALITY_REWARD = 48;
    public const byte MSG_LOGIC2C_FAMILY_VITALITY_REFRESH = 49;
    public const byte MSG_LOGIC2C_FAMILY_VITALITY_CLEAR = 50;
    public const byte MSG_LOGIC2C_FAMILY_TURNTABLEQUEST = 52;
    public const byte MSG_LOGIC2C_FAMILY_HUNT_STATUS = 53;
    public const byte MSG_LOGIC2C_FAMILY_QFINSHQUEST = 54;
    /// <summary>
    /// LEAGUE_WAR is 128 in both directions. This list runs 1 to 14 without 4 and the C2LOGIC list
    /// runs 1 to 10. Only SCREEN, at 1, carries the same name in both.
    /// </summary>
    public const byte MSG_LOGIC2C_LEAGUE_WAR = 128;
    public const byte MSG_LOGIC2C_LEAGUE_WAR_SCREEN = 1;
    public const byte MSG_LOGIC2C_LEAGUE_WAR_OPERATE_LIST = 2;
    public const byte MSG_LOGIC2C_LEAGUE_WAR_SYN_LIST = 3;
    public const byte MSG_LOGIC2C_LEAGUE_WAR_MESSAGE_OPERATE = 5;
    public const byte MSG_LOGIC2C_LEAGUE_WAR_SYN_MESSAGE = 6;
    public const byte MSG_LOGIC2C_LEAGUE_WAR_UPDATE = 7;
    public const byte MSG_LOGIC2C_LEAGUE_WAR_FIGHT_ATTACK = 8;
    public const byte MSG_LOGIC2C_LEAGUE_WAR_KILL_RANK = 9;
    public const byte MSG_LOGIC2C_LEAGUE_WAR_NPC_STATE = 10;
    public const byte MSG_LOGIC2C_LEAGUE_WAR_USE_SKILL = 11;
    public const byte MSG_LOGIC2C_LEAGUE_WAR_SKILL_USE_COUNT = 12;
    public const byte MSG_LOGIC2C_LEAGUE_WAR_COPY_ROOM_RESULT = 13;
    public const byte MSG_LOGIC2C_LEAGUE_WAR_WAIT_TIME = 14;
    /// <summary>
    /// The LOGIC2C COPYROOM values under 74 are spread over several places and prefixes. REENTERTIP
    /// (1) sits out of order inside this run, while COPYROOM_INFO (2) and COPYROOM_RAIDSRESULT (4)
    /// are declared elsewhere. Together with NEW_RAIDS_RESULT, they name every sub-value from 1 to
    /// 15.
    /// </summary>
    public const byte MSG_LOGIC2C_COPYROOM = 74;
    public const byte MSG_LOGIC2C_COPYROOM_FASTRECORD = 3;
    public const byte MSG_LOGIC2C_COPYROOM_SKILLSCRIPTLIST = 5;
    public const byte MSG_LOGIC2C_COPYROOM_UPDATESKILLSCRIPT = 6;
    public const byte MSG_LOGIC_COPYROOM_BUYCOUNT = 7;
    public const byte MSGS2C_COPYROOM_REENTERTIP = 1;
    public const byte MSG_LOGIC_COPYROOM_UPDATESCORE = 8;
    public const byte MSG_LOGIC_COPYROOM_CLEARCOOLDOWN = 9;
    public const byte MSG_LOGIC_COPYROOM_SPACEMARKINFO = 10;
    public const byte MSG_LOGIC_COPYROOM_SPACEMARKANGER = 11;
    public const byte MSG_LOGIC_COPYROOM_FINAL_SCORE_END = 12;
    public const byte MSG_LOGIC_COPYROOM_MGSM_LVTIME = 13;
    public const byte MSG_LOGIC_COPYROOM_START_TIME = 14;
    /// <summary>
    /// SEALEXCHANGE is 117 in both directions, with one sub-value each at 1. 117 is also
    /// MSGLOGIC2C_REGIONRECOUTDIALOG and MSG_LOGIC2C_VIPINVEST_STATUS.
    /// </summary>
    public const byte MSG_C2LOGIC_SEALEXCHANGE = 117;
    public const byte MSG_C2LOGIC_SEALEXCHANGE_TODO = 1;
    public const byte MSG_LOGIC2C_SEALEXCHANGE = 117;
    public const byte MSG_LOGIC2C_SEALEXCHANGE_RESULT = 1;
    public const byte MSG_LOGIC_COPYROOM_INFO = 2;
    /// <summary>
    /// BUFFSHOW is 88 in both directions and has no sub-values. MSG_LOGIC2C_EXPROOMBOX further down
    /// is also 88.
    /// </summary>
    public const byte MSG_LOGIC2C_BUFFSHOW = 88;
    /// <summary>
    /// PVP is 109 in both directions. GETREWARDRESULT is 5 here, while the C2LOGIC GETREWARD is 2.
    /// Other PVP-named values sit under the BATTLE group 86: 4 to 6 on the C2LOGIC side and 9 to 12
    /// on the LOGIC2C side.
    /// </summary>
    public const byte MSG_LOGIC2C_PVP = 109;
    public const byte MSG_LOGIC2C_PVP_MAININFO = 1;
    public const byte MSG_LOGIC2C_PVP_REGIONSTATE = 2;
    public const byte MSG_LOGIC2C_PVP_KILLERCOUNT = 3;
    public const byte MSG_LOGIC2C_PVP_RESULT = 4;
    public const byte MSG_LOGIC2C_PVP_GETREWARDRESULT = 5;
    /// <summary>
    /// COUNTRY differs in both bytes: here the group is 21 and GETVAR is 16, while on the C2LOGIC
    /// side the group is 19 and GETVAR is 19.
    /// </summary>
    public const byte MSG_LOGIC2C_COUNTRY = 21;
    public const byte MSG_LOGIC2C_COUNTRY_GETVAR = 16;
    /// <summary>
    /// RELATION (5) has one sub-value, SYNCDATA at 9. 5 is also MAPSCREEN_USERCMD.
    /// </summary>
    public const byte MSG_LOGIC2C_RELATION = 5;
    public const byte MSG_LOGIC2C_RELATION_SYNCDATA = 9;
    public const byte MSG_C2LOGIC_REDPACKET = 112;
    public const byte MSG_C2LOGIC_FAMILY_GETREDPACKET = 1;
    public const byte MSGLOGIC2C_WINDOWSSCREEN_EFFECT = 182;
    public const byte MSGLOGIC2C_PLAYER_ACTIONEFFECT = 183;
    /// <summary>
    /// MAILRECORD is 6 in both directions. This list runs 1 to 7 and the C2LOGIC list runs 1 to 3
    /// (REQUEST, DELQUEST, GETITEM), with no names in common.
    /// </summary>
    public const byte MSG_LOGIC2C_MAILRECORD = 6;
    public const byte MSG_LOGIC2C_MAILRECORD_LIST = 1;
    public const byte MSG_LOGIC2C_MAILRECORD_ADD = 2;
    public const byte MSG_LOGIC2C_MAILRECORD_CONTENT = 3;
    public const byte MSG_LOGIC2C_MAILRECORD_DEL = 4;
    public const byte MSG_LOGIC2C_MAILRECORD_REMOVE = 5;
    public const byte MSG_LOGIC2C_MAILRECORD_UPDATE = 6;
    public const byte MSG_LOGIC2C_MAILRECORD_SEND = 7;
    /// <summary>
    /// NRELATION is 63 in both directions. This list covers 1 to 14, 20, 21 and 23, plus the
    /// intimacy entries at 24 and 25 further down. Shared names often differ in value:
    /// FRIEND_APPLYALLOWED is 6 here and 7 on the C2LOGIC side, FRIENDS_SEARCH is 10 against 8 and
    /// BEINVITEREWARD is 13 against 15. FRIENDS_HELLO (5) and INVITEREWARD (14) match.
    /// </summary>
    public const byte MSG_LOGIC2C_NRELATION = 63;
    public const byte MSG_LOGIC2C_NRELATION_ADD_FORWARD = 1;
    public const byte MSG_LOGIC2C_NRELATION_ADD = 2;
    public const byte MSG_LOGIC2C_NRELATION_REMOVE = 3;
    public const byte MSG_LOGIC2C_NRELATION_RECOMMENDLIST = 4;
    public const byte MSG_LOGIC2C_NRELATION_FRIENDS_HELLO = 5;
    public const byte MSG_LOGIC2C_NRELATION_FRIEND_APPLYALLOWED = 6;
    public const byte MSG_LOGIC2C_NRELATION_LIST = 7;
    public const byte MSG_LOGIC2C_NRELATION_UPDATE = 8;
    public const byte MSG_LOGIC2C_NRELATION_FRIENDAPPLYREMOVE = 9;
    public const byte MSG_LOGIC2C_NRELATION_FRIENDS_SEARCH = 10;
    public const byte MSG_LOGIC2C_NRELATION_INVITEVALUPDATE = 11;
    public const byte MSG_LOGIC2C_NRELATION_INVITEINFO = 12;
    public const byte MSG_LOGIC2C_NRELATION_BEINVITEREWARD = 13;
    public const byte MSG_LOGIC2C_NRELATION_INVITEREWARD = 14;
    public const byte MSG_LOGIC2C_NRELATION_FACEBOOK_INVITELIST = 20;
    public const byte MSG_LOGIC2C_NRELATION_FACEBOOK_INVITEREWARD = 21;
    public const byte MSG_LOGIC2C_NRELATION_IDPLAY_BINDRESULT = 23;
    /// <summary>
    /// TARGET_INFO is 64 in both directions, with PLAYER_INFO at 1 in each. COMPARE_OHTER_INFO is 3
    /// on the C2LOGIC side and 5 on this side, declared further down.
    /// </summary>
    public const byte MSG_LOGIC2C_TARGET_INFO = 64;
    public const byte MSG_LOGIC2C_PLAYER_INFO = 1;
    public const byte MSG_LOGIC2C_TIREDCHANGED = 4;
    /// <summary>
    /// TITLE is 66 in both directions. SETDEFAULT is 1 in each, and SETSHOW is 4 here and 2 on the
    /// C2LOGIC side.
    /// </summary>
    public const byte MSG_LOGIC2C_TITLE = 66;
    public const byte MSG_LOGIC2C_TITLE_SETDEFAULT = 1;
    public const byte MSG_LOGIC2C_TITLE_ACTIVATION = 2;
    public const byte MSG_LOGIC2C_TITLE_DELETE = 3;
    public const byte MSG_LOGIC2C_TITLE_SETSHOW = 4;
    /// <summary>
    /// VIEW (41) has PLAY at 1 and PLAYFREQUENCY at 3. 41 is also MVOTE_USERCMD,
    /// MSG_C2LOGIC_ROOMSTATIS and MSG_C2LOGIC_MISC_CARRIAGE_REFRESH.
    /// </summary>
    public const byte MSG_LOGIC2C_VIEW = 41;
    public const byte MSG_LOGIC2C_VIEW_PLAY = 1;
    public const byte MSG_LOGIC2C_PLAYFREQUENCY = 3;
    /// <summary>
    /// WELPRAY is 89, the same as both COLLECT group constants and
    /// MSG_C2LOGIC_MISC_FIVEOCCSTAGE_ACTIVE. The C2LOGIC MISC WELPRAY is 65.
    /// </summary>
    public const byte MSG_LOGIC2C_WELPRAY = 89;
    public const byte MSG_LOGIC2C_WING = 67;
    public const byte MSG_LOGIC2C_WING_COMPOSE = 1;
    public const byte MSG_LOGIC2C_WING_EVOLUTION = 2;
    public const byte MSG_LOGIC2C_WING_LEVELUP = 3;
    public const byte MSG_LOGIC2C_WING_FEED_SOUL = 4;
    public const byte MSG_LOGIC2C_WING_JINGLIAN = 5;
    public const byte MSG_LOGIC2C_WING_JIHUO = 6;
    /// <summary>
    /// POLISH is 116 in both directions. DRILL matches at 1, while 2 is GOODS here and POS on the
    /// C2LOGIC side.
    /// </summary>
    public const byte MSG_LOGIC2C_POLISH = 116;
    public const byte MSG_LOGIC2C_POLISH_DRILL = 1;
    public const byte MSG_LOGIC2C_POLISH_GOODS = 2;
    /// <summary>
    /// CRYSTALDIAL_RESULT (77) equals the MISC group byte and NETBAR_USERCMD. The C2LOGIC
    /// CRYSTALDIAL_QUEST is 59.
    /// </summary>
    public const byte MSG_LOGIC2C_CRYSTALDIAL_RESULT = 77;
    /// <summary>
    /// TOTEM is 80 in both directions, but its sub-values carry RUNE names, and the fourth drops
    /// the MSG_ prefix. RUNE_DECOMPOSE is 6 here and 2 on the C2LOGIC side, and RUNE_COMPOSE is 7
    /// against 6. MOLING further down uses the same ADD, UPDATE, DEL, UPDATEPOSINFO layout at 1 to
    /// 4.
    /// </summary>
    public const byte MSG_LOGIC2C_TOTEM = 80;
    public const byte MSG_LOGIC2C_RUNE_ADD = 1;
    public const byte MSG_LOGIC2C_RUNE_UPDATE = 2;
    public const byte MSG_LOGIC2C_RUNE_DEL = 3;
    public const byte LOGIC2C_TOTEM_UPDATEPOSINFO = 4;
    public const byte MSG_LOGIC2C_TOTEM_LOTTERY = 5;
    public const byte MSG_LOGIC2C_RUNE_DECOMPOSE = 6;
    public const byte MSG_LOGIC2C_RUNE_COMPOSE = 7;
    /// <summary>
    /// TEAM is 3 in both directions. This list is unbroken from 1 to 15 and the C2LOGIC list from 1
    /// to 14. Entries 4 and 5 use the MSG_L2GIC2C_ spelling, and 3 is also DATA_USERCMD.
    /// </summary>
    public const byte MSG_LOGIC2C_TEAM = 3;
    public const byte MSG_LOGIC2C_USERONLINECOMMAND = 1;
    public const byte MSG_LOGIC2C_USEROFFLINECMD = 2;
    public const byte MSG_LOGIC2C_TEAMRECRUIT_LIST = 3;
    public const byte MSG_L2GIC2C_QUESTIFAGREED2JOINTEAM = 4;
    public const byte MSG_L2GIC2C_QUESTIFAGREED2LETMEINTEAM = 5;
    public const byte MSG_LOGIC2C_ADDTEAMMEMBER = 6;
    public const byte MSG_LOGIC2C_ADDTEAMMEMBERLIST = 7;
    public const byte MSG_LOGIC2C_DELETETEAMMEMBER = 8;
    public const byte MSG_LOGIC2C_DELETETEAM = 9;
    public const byte MSG_LOGIC2C_CHANGETEAMLEADER = 10;
    public const byte MSG_LOGIC2C_UPDATEMEMBERINFO = 11;
    public const byte MSG_LOGIC2C_TEAMRECPUBLIC = 12;
    public const byte MSG_LOGIC2C_UPDATEAUTOAGREEJOIN = 13;
    public const byte MSG_LOGIC2C_UPDATETARGETINFO = 14;
    public const byte MSG_LOGIC2C_CHANGEONLINETYPE = 15;
    /// <summary>
    /// PET is 2 in both directions. Values 2 to 6 carry the same names on each side (DEVOUR,
    /// ESSEDECOMPOSE, EVOUNLOCK, EVOLUTION, FEED_SOUL), while 1 is CHANGE_MODEL here and CHANGE_EVO
    /// there. 2 is also TIME_USERCMD.
    /// </summary>
    public const byte MSG_LOGIC2C_PET = 2;
    public const byte MSG_LOGIC2C_PET_CHANGE_MODEL = 1;
    public const byte MSG_LOGIC2C_PET_DEVOUR = 2;
    public const byte MSG_LOGIC2C_PET_ESSEDECOMPOSE = 3;
    public const byte MSG_LOGIC2C_PET_EVOUNLOCK = 4;
    public const byte MSG_LOGIC2C_PET_EVOLUTION = 5;
    public const byte MSG_LOGIC2C_PET_FEED_SOUL = 6;
    public const byte MSG_LOGIC2C_PET_UPDATE_PROPERTY = 7;
    public const byte MSG_LOGIC2C_PET_AUTODEVOUR = 8;
    /// <summary>
    /// INLAY is 17 here and 15 on the C2LOGIC side, where 1 to 3 are INLAY_STONE, EXTIR_STONE and
    /// UPGRADE_STONE.
    /// </summary>
    public const byte MSG_LOGIC2C_INLAY = 17;
    public const byte MSG_LOGIC2C_INLAY_RESULT = 1;
    /// <summary>
    /// BATTLE is 86 in both directions. The C2LOGIC list splits 1 to 6 into three BATTLE entries
    /// and three PVP entries (BEGINMATCH, CANCELMATCH, ENTERSELECT). The LOGIC2C list skips 6 and
    /// holds its PVP entries at 9 to 12.
    /// </summary>
    public const byte MSG_C2LOGIC_BATTLE = 86;
    public const byte MSG_C2LOGIC_BATTLE_BEGINMATCH = 1;
    public const byte MSG_C2LOGIC_BATTLE_CANCELMATCH = 2;
    public const byte MSG_C2LOGIC_BATTLE_ENTERSELECT = 3;
    public const byte MSG_C2LOGIC_PVP_BEGINMATCH = 4;
    public const byte MSG_C2LOGIC_PVP_CANCELMATCH = 5;
    public const byte MSG_C2LOGIC_PVP_ENTERSELECT = 6;
    public const byte MSG_LOGIC2C_BATTLE = 86;
    public const byte MSG_LOGIC2C_BATTLE_MATCHINFO = 1;
    public const byte MSG_LOGIC2C_BATTLE_INVITEENTER = 2;
    public const byte MSG_LOGIC2C_BATTLE_ENDMATCH = 3;
    public const byte MSG_LOGIC2C_BATTLE_SYNC_TEAMINFO = 4;
    public const byte MSG_LOGIC2C_BATTLE_RESULT = 5;
    public const byte MSG_LOGIC2C_BATTLE_KILLORASSISTNOTIFY = 7;
    public const byte MSG_LOGIC2C_BATTLE_SYNCPLAYERPOS = 8;
    public const byte MSG_LOGIC2C_PVP_MATCHINFO = 9;
    public const byte MSG_LOGIC2C_PVP_INVITEENTER = 10;
    public const byte MSG_LOGIC2C_PVP_ENDMATCH = 11;
    public const byte MSG_LOGIC2C_PVP_PLAYERLIST = 12;
    /// <summary>
    /// CRYSTAL (87) runs 1 to 6 and then 11 and 12. 87 is also
    /// MSG_LOGIC2C_MISC_VIPRECHARGE_INTERFACE and MSG_C2LOGIC_MISC_BUYVIPINVEST.
    /// </summary>
    public const byte MSG_LOGIC2C_CRYSTAL = 87;
    public const byte MSG_LOGIC2C_CRYSTAL_SYNC_CRYSTALSTATUS = 1;
    public const byte MSG_LOGIC2C_CRYSTAL_SYNC_TEAMSTATUS = 2;
    public const byte MSG_LOGIC2C_CRYSTAL_USE_CANNON = 3;
    public const byte MSG_LOGIC2C_CRYSTAL_LEAVE_CRYSTAL = 4;
    public const byte MSG_LOGIC2C_CRYSTAL_SYNC_ALLCRYSTALSTATUS = 5;
    public const byte MSG_LOGIC2C_CRYSTAL_SYNC_CANNONSTATUS = 6;
    public const byte MSG_LOGIC2C_CRYSTAL_KILLRANKLIST = 11;
    public const byte MSG_LOGIC2C_CRYSTAL_RESULT = 12;
    /// <summary>
    /// SYSSETTING is 69 in both directions, with ESCAPE at 1. 69 is also FINANCE_USERCMD.
    /// </summary>
    public const byte MSG_LOGIC2C_SYSSETTING = 69;
    public const byte MSG_LOGIC2C_SYSSETTING_ESCAPE = 1;
    /// <summary>
    /// The carriage values are MISC singles with different numbers in each direction. REFRESH is 41
    /// on the C2LOGIC side and 46 here, and PATHWAY is 43 against 51. START (42) and TRANSBACK (44)
    /// have no LOGIC2C name in this class, and MSG_LOGIC2C_MISC_CARRIAGE_COUNT further down is 85.
    /// </summary>
    public const byte MSG_C2LOGIC_MISC_CARRIAGE_REFRESH = 41;
    public const byte MSG_C2LOGIC_MISC_CARRIAGE_START = 42;
    public const byte MSG_C2LOGIC_MISC_CARRIAGE_PATHWAY = 43;
    public const byte MSG_C2LOGIC_MISC_CARRIAGE_TRANSBACK = 44;
    public const byte MSG_LOGIC2C_MISC_CARRIAGE = 45;
    public const byte MSG_LOGIC2C_MISC_CARRIAGE_REFRESH = 46;
    public const byte MSG_LOGIC2C_MISC_CARRIAGE_DEL = 47;
    public const byte MSG_LOGIC2C_MISC_CARRIAGE_PATHWAY = 51;
    /// <summary>
    /// TREASURE is 107 in both directions, with 1 to 3 in each. 107 is also
    /// MSG_C2LOGIC_INVITECODE_BIND and MSG_LOGIC2C_MISC_SKILLCD_CHANGE.
    /// </summary>
    public const byte MSG_LOGIC2C_TREASURE = 107;
    public const byte MSG_LOGIC2C_TREASURE_LIST = 1;
    public const byte MSG_LOGIC2C_TREASURE_REWARDSTATE = 2;
    public const byte MSG_LOGIC2C_TREASURE_UPDATECURPOS = 3;
    /// <summary>
    /// REWARDQUEST is 70 in both directions. QUERYREWARDQUESTDETAIL is 2 here and 1 on the C2LOGIC
    /// side, and REFRESHSTARREWARDQUEST is 3 against 2. AUTO_UPDATE_STAR is 6 in both.
    /// </summary>
    public const byte MSG_LOGIC2C_REWARDQUEST = 70;
    public const byte MSG_LOGIC2C_ACCEPTREWARDQUEST = 1;
    public const byte MSG_LOGIC2C_QUERYREWARDQUESTDETAIL = 2;
    public const byte MSG_LOGIC2C_REFRESHSTARREWARDQUEST = 3;
    public const byte MSG_LOGIC2C_COMPLETEREWARDQUEST = 4;
    public const byte MSG_LOGIC2C_COMPLETEREWARDTURNTABLE = 5;
    public const byte MSG_LOGIC2C_AUTO_UPDATE_STAR = 6;
    public const byte MSG_LOGIC2C_AUTO_UPDATE_STAR_FAIL = 7;
    /// <summary>
    /// SITDOWN is 72 in both directions. Three of its LOGIC2C names are spelled SITDWON, and the
    /// C2LOGIC side has only GET_REWARD at 1.
    /// </summary>
    public const byte MSG_LOGIC2C_SITDOWN = 72;
    public const byte MSG_LOGIC2C_SITDWON_VALUE = 1;
    public const byte MSG_LOGIC2C_SITDWON_TOTAL_TIME = 2;
    public const byte MSG_LOGIC2C_SITDWON_TO_DOUBLE_AREA = 3;
    public const byte MSG_LOGIC2C_SITDOWN_ACTIVITYEND = 4;
    /// <summary>
    /// PUBLICWAR is 73 in both directions, with 1 to 5 in each. PREWEEKRANK is 5 in both, while 1
    /// is CLOSE here and MATCH on the C2LOGIC side. 73 is also DUEL_USERCMD and
    /// MSG_LOGIC2C_MONTHCARD_BUY.
    /// </summary>
    public const byte MSG_LOGIC2C_PUBLICWAR = 73;
    public const byte MSG_LOGIC2C_PUBLICWAR_CLOSE = 1;
    public const byte MSG_LOGIC2C_PUBLICWAR_SUCCES = 2;
    public const byte MSG_LOGIC2C_PUBLICWAR_RESULT = 3;
    public const byte MSG_LOGIC2C_PUGLICWAR_WARBEGIN = 4;
    public const byte MSG_LOGIC2C_PUBLICWAR_PREWEEKRANK = 5;
    /// <summary>
    /// CAMPBATTLE is 75 in both directions. This list starts at 11 and runs to 16, while the
    /// C2LOGIC list uses 1 and 2.
    /// </summary>
    public const byte MSG_LOGIC2C_CAMPBATTLE = 75;
    public const byte MSG_LOGIC2C_PERSONALREWARDCAMPBATTLE = 11;
    public const byte MSG_LOGIC2C_COUNTDOWNCAMPBATTLE = 12;
    public const byte MSG_LOGIC2C_KILLEACHCAMPBATTLE = 13;
    public const byte MSG_LOGIC2C_RESULTCAMPBATTLE = 14;
    public const byte MSG_LOGIC2C_ENTERCAMPBATTLE = 15;
    public const byte MSG_LOGIC2C_UPDATECAMPBATTLERANK = 16;
    /// <summary>
    /// These three C2LOGIC NEWPET values (17 to 19) continue the C2LOGIC NEWPET list above after a
    /// gap at 15 and 16.
    /// </summary>
    public const byte MSG_C2LOGIC_NEWPET_COMBOSKILLLEVELUP = 17;
    public const byte MSG_C2LOGIC_NEWPET_USECOMBOSKILL = 18;
    public const byte MSG_C2LOGIC_NEWPET_FUSION = 19;
    /// <summary>
    /// These two LOGIC2C NEWPET values are 18 and 19. 18 is also MSG_LOGIC2C_NEWPET_OPENINTERFACE,
    /// the last entry of the LOGIC2C NEWPET list further down.
    /// </summary>
    public const byte MSG_LOGIC2C_NEWPET_MAINENERGY = 18;
    public const byte MSG_LOGIC2C_NEWPET_COMBOSKILLLEVELUPRET = 19;
    /// <summary>
    /// MISC is 77 in both directions, and its single values are scattered through the class under
    /// both prefixes. Several names match across directions at the same number: GODCENETERYREWARD
    /// 3, GODCENETERYBUFFBUY 4, DOTABUFFBUY 5, LEADERWARREGIONREWARD 7, SIGNDAYREWARD 10,
    /// LEADERWARREGIONSTATUS 14 and WORLDTREEWARRESULT 17. REFRESHCONVOY is 15 here and 16 on the
    /// C2LOGIC side.
    /// </summary>
    public const byte MSG_LOGIC2C_MISC = 77;
    public const byte MSG_LOGIC2C_MISCNOWAR = 1;
    public const byte MSG_LOGIC2C_MISCGODCENETERYREWARD = 3;
    public const byte MSG_LOGIC2C_MISCGODCENETERYBUFFBUY = 4;
    public const byte MSG_LOGIC2C_MISC_DOTABUFFBUY = 5;
    public const byte MSG_LOGIC2C_MISCLEADERWARREGIONREWARD = 7;
    /// <summary>
    /// MSG_LOGIC_OPENALLLIMIT (8) sits in the MISC run without 2C in its prefix.
    /// </summary>
    public const byte MSG_LOGIC_OPENALLLIMIT = 8;
    public const byte MSG_LOGIC2C_MISC_SIGNDAYREWARD = 10;
    public const byte MSG_LOGIC2C_MISC_SIGNDAYUPDATE = 11;
    public const byte MSG_LOGIC2C_MISC_LEADERWARREGIONSTATUS = 14;
    public const byte MSG_LOGIC2C_MISC_REFRESHCONVOY = 15;
    public const byte MSG_LOGIC2C_MISC_WORLDTREEWARRESULT = 17;
    public const byte MSG_LOGIC2C_MISC_YUNBIAOID = 18;
    /// <summary>
    /// GETWORLDTREEWARREWARD (19), the C2LOGIC lottery entries (23 and 45) and KNIGHT_ACTIVATION
    /// (46) are interleaved with LOGIC2C names here. Only the prefix, not the surrounding lines,
    /// shows which side a value belongs to.
    /// </summary>
    public const byte MSG_C2LOGIC_MISC_GETWORLDTREEWARREWARD = 19;
    public const byte MSG_LOGIC2C_MISC_FASHION = 20;
    public const byte MSG_LOGIC2C_MISC_LOTTERY = 21;
    public const byte MSG_LOGIC2C_MISC_LOTTERY_LOG = 22;
    /// <summary>
    /// LOTTERYTIME (42) is declared among values in the 20s; order inside this run carries no
    /// numeric meaning.
    /// </summary>
    public const byte MSG_LOGIC2C_MISC_LOTTERYTIME = 42;
    public const byte MSG_C2LOGIC_MISC_LOTTERY = 23;
    public const byte MSG_C2LOGIC_MISC_LOTTERY_RECORD = 45;
    public const byte MSG_C2LOGIC_MISC_KNIGHT_ACTIVATION = 46;
    public const byte MSG_C2LOGIC_MISC_GODCEMETERY_BEGIN = 27;
    public const byte MSG_LOGIC2C_MISC_OPEN_GODCEMETERY = 29;
    public const byte MSG_LOGIC2C_MISC_RECHARGEGIFT_UPDATE_KOR = 28;
    public const byte MSG_LOGIC2C_MISC_OPEN_GODCEMETERY_RAIDS = 32;
    public const byte MSG_LOGIC2C_MISC_GODCEMETERY_RAIDSCENG = 33;
    public const byte MSG_LOGIC2C_MISC_OPENWEBPAGE = 34;
    public const byte MSG_LOGIC2C_MISC_CLOSEWEBPAGE = 35;
    public const byte MSG_LOGIC2C_MISC_KNIGHT_ACTIVATION = 49;
    public const byte MSG_LOGIC2C_MISC_GETID_BYORIG = 50;
    /// <summary>
    /// MSG_C2LOGIC_MISC_FASHION_COMPOSE (35) has the same value as MSG_LOGIC2C_MISC_CLOSEWEBPAGE
    /// just above; only their prefixes separate them.
    /// </summary>
    public const byte MSG_C2LOGIC_MISC_FASHION_COMPOSE = 35;
    public const byte MSG_LOGIC2C_MISC_CELEBRATE_LEVEL = 54;
    public const byte MSG_LOGIC2C_MISC_CELEBRATE_REWARD = 55;
    public const byte MSG_LOGIC2C_MISC_CELEBRATE_REQRET = 56;
    public const byte MSG_LOGIC2C_MISC_CELEBRATE_RWDRET = 57;
    public const byte MSG_LOGIC2C_MISC_CELEBRATE_CLEAR = 58;
    public const byte MSG_LOGIC2C_MISC_DEVILLACEY_STATUEHP = 60;
    public const byte MSG_LOGIC2C_MISC_DEVILLACEY_COUNTDOWN = 61;
    public const byte MSG_LOGIC2C_MISC_DEVILLACEY_RESULT = 62;
    public const byte MSG_LOGIC2C_MISC_DEVILLACEY_MONSTERNUM = 63;
    public const byte MSG_LOGIC2C_MISC_GOLDISLANDUPDATE = 70;
    public const byte MSG_LOGIC2C_MONTHCARD_BUY = 73;
    public const byte MSG_C2LOGIC_MISC_SPIRIT_INFO = 78;
    public const byte MSG_C2LOGIC_MISC_SPIRIT_LEVEL_UP = 79;
    public const byte MSG_LOGIC2C_MISC_ADVENTURE_UPDATE = 80;
    public const byte MSG_LOGIC2C_MISC_ADVENTURE_UPDATEALL = 81;
    public const byte MSG_LOGIC2C_MISC_ADVENTURE_REWARDRESULT = 82;
    public const byte MSG_LOGIC2C_MISC_ADVENTURE_CURID = 83;
    public const byte MSG_LOGIC2C_MISC_ADVENTURE_PATHWAYNPC = 84;
    public const byte MSG_LOGIC2C_MISC_CARRIAGE_COUNT = 85;
    public const byte MSG_LOGIC2C_MISC_RANKTITLEINFO = 86;
    /// <summary>
    /// FBDAILYREWARD (91) sits in this run without MISC in its name. MSG_C2LOGIC_MISC_FBDAILYREWARD
    /// is 68, and 91 is also both ENCHANT group constants.
    /// </summary>
    public const byte MSG_LOGIC2C_FBDAILYREWARD = 91;
    public const byte MSG_LOGIC2C_MISC_FBENDCOUTDOWN = 92;
    public const byte MSG_LOGIC2C_MISC_STARTSERVERDAY = 94;
    /// <summary>
    /// CLIENT_REDPOINT is 101 here and 75 as MSG_C2LOGIC_MISC_CLIENT_REDPOINT.
    /// </summary>
    public const byte MSG_LOGIC2C_CLIENT_REDPOINT = 101;
    /// <summary>
    /// MCARD_STATUS, INVESTMCARD and REWARDMCARD take 95 to 97, while the C2LOGIC MISC INVESTMCARD
    /// and REWARDMCARD are 70 and 71.
    /// </summary>
    public const byte MSG_LOGIC2C_MCARD_STATUS = 95;
    public const byte MSG_LOGIC2C_INVESTMCARD = 96;
    public const byte MSG_LOGIC2C_REWARDMCARD = 97;
    public const byte MSG_C2LOGIC_MISC_GOODS_REBUY = 74;
    public const byte MSG_LOGIC2C_MISC_EQUIP_FOUNDRY = 103;
    public const byte MSG_LOGIC2C_MISC_RECHARGE_GOODS = 104;
    public const byte MSG_LOGIC2C_MISC_SKILLCD_CHANGE = 107;
    public const byte MSG_LOGIC2C_MISC_SKILLCD_RESET = 110;
    public const byte MSG_LOGIC2C_MISC_UPDATE_ALL_SKILLCD_REDUCE = 111;
    public const byte MSG_LOGIC2C_MISC_SAFE_LOCK = 112;
    public const byte MSG_LOGIC2C_MISC_SAFE_UNLOCK = 113;
    public const byte MSG_LOGIC2C_MISC_MAIDIAN = 123;
    /// <summary>
    /// The VIPINVEST values here run 117 to 119, while the C2LOGIC BUYVIPINVEST and REWARDVIPINVEST
    /// are 87 and 88.
    /// </summary>
    public const byte MSG_LOGIC2C_VIPINVEST_STATUS = 117;
    public const byte MSG_LOGIC2C_VIPINVEST_RESULT = 118;
    public const byte MSG_LOGIC2C_VIPINVEST_DAYREWARD = 119;
    /// <summary>
    /// SPIRIT_INFO is 106 here and 78 on the C2LOGIC side, and REFINE_LEVEL_UP is 109 here and 80
    /// there.
    /// </summary>
    public const byte MSG_LOGIC2C_MISC_SPIRIT_INFO = 106;
    public const byte MSG_LOGIC2C_MISC_REFINE_LEVEL_UP = 109;
    /// <summary>
    /// GOODSFREECOMPOSE is 61 on the C2LOGIC side and its RESULT is 67 on this side. Neither name
    /// carries MISC.
    /// </summary>
    public const byte MSG_C2LOGIC_GOODSFREECOMPOSE = 61;
    public const byte MSG_LOGIC2C_GOODSFREECOMPOSERESULT = 67;
    /// <summary>
    /// The LOGIC2C vitality values run 36 to 40. MSG_C2LOGIC_MISC_VITALITY_REWARD (37) is declared
    /// among them and has the same number as VITALITY_STAGE_REACH; only the prefix separates them.
    /// </summary>
    public const byte MSG_LOGIC2C_MISC_VITALITY_REACH = 36;
    public const byte MSG_C2LOGIC_MISC_VITALITY_REWARD = 37;
    public const byte MSG_LOGIC2C_MISC_VITALITY_STAGE_REACH = 37;
    public const byte MSG_LOGIC2C_MISC_VITALITY_REWARD = 38;
    public const byte MSG_LOGIC2C_MISC_VITALITY_REFRESH = 39;
    public const byte MSG_LOGIC2C_MISC_VITALITY_CLEAR = 40;
    /// <summary>
    /// DEVILLACEY values come in two runs, 60 to 63 above and 114 to 116 here. HUTR is spelled as
    /// shown.
    /// </summary>
    public const byte MSG_LOGIC2C_MISC_DEVILLACEY_NPC_STATE = 114;
    public const byte MSG_LOGIC2C_MISC_DEVILLACEY_HUTR_RANK = 115;
    public const byte MSG_LOGIC2C_MISC_DEVILLACEY_TIME_NOTIFY = 116;
    public const byte MSG_LOGIC2C_WEBVIEW_NOTIFY = 121;
    /// <summary>
    /// LVFUND_STATUS through REWARDLVFUND take 98 to 100, while the C2LOGIC MISC INVESTLVFUND and
    /// REWARDLVFUND are 72 and 73.
    /// </summary>
    public const byte MSG_LOGIC2C_LVFUND_STATUS = 98;
    public const byte MSG_LOGIC2C_INVESTLVFUND = 99;
    public const byte MSG_LOGIC2C_REWARDLVFUND = 100;
    /// <summary>
    /// FVF is 82 in both directions. QUERYINFO to WORSHIP (1 to 4), LEFTTIME (8) and
    /// QUERYCONWINTIMES (10) have the same names and values on both sides. This side skips 5 to 7,
    /// where the C2LOGIC list has REWARDGIFT, LEAVECOPY and GOTOKINGCITY. 82 is also
    /// GRAPHICPSW_USERCMD.
    /// </summary>
    public const byte MSG_LOGIC2C_FVF = 82;
    public const byte MSG_LOGIC2C_FVF_QUERYINFO = 1;
    public const byte MSG_LOGIC2C_FVF_QUERYMEMBERLIST = 2;
    public const byte MSG_LOGIC2C_FVF_APPOINT = 3;
    public const byte MSG_LOGIC2C_FVF_WORSHIP = 4;
    public const byte MSG_LOGIC2C_FVF_LEFTTIME = 8;
    public const byte MSG_LOGIC2C_FVF_FAMILYOCCUPY = 9;
    public const byte MSG_C2LOGIC_FVF_QUERYCONWINTIMES = 10;
    public const byte MSG_LOGIC2C_FVF_QUERYCONWINTIMES = 10;
    /// <summary>
    /// The LOGIC2C NEWPET list under 85 runs unbroken from 1 to 18. From 2 to 14 each value has a
    /// related stem on the C2LOGIC side, from DEL against DELPET at 2 through FEEDCOUNTCHANGE
    /// against FEED at 14. 1 is ADD here and QUESTINFO there, and 15 to 18 exist only on this side.
    /// </summary>
    public const byte MSG_LOGIC2C_NEWPET = 85;
    public const byte MSG_LOGIC2C_NEWPET_ADD = 1;
    public const byte MSG_LOGIC2C_NEWPET_DEL = 2;
    public const byte MSG_LOGIC2C_NEWPET_PUTOUT = 3;
    public const byte MSG_LOGIC2C_NEWPET_TALENTUP_RESULT = 4;
    public const byte MSG_LOGIC2C_NEWPET_REVOKETALENTPOINT_RESULT = 5;
    public const byte MSG_LOGIC2C_NEWPET_EQUIP = 6;
    public const byte MSG_LOGIC2C_NEWPET_UNEQUIP = 7;
    public const byte MSG_LOGIC2C_NEWPET_EQUIPUPLEVEL = 8;
    public const byte MSG_LOGIC2C_NEWPET_EQUIPSELL_RESULT = 9;
    public const byte MSG_LOGIC2C_NEWPET_FRAGMENTCOMPOSE_RESULT = 10;
    public const byte MSG_LOGIC2C_NEWPET_RANKUP_RESULT = 11;
    public const byte MSG_LOGIC2C_NEWPET_RANKQUALITY_REFRESH = 12;
    public const byte MSG_LOGIC2C_NEWPET_DECOMPOSE_RESULT = 13;
    public const byte MSG_LOGIC2C_NEWPET_FEEDCOUNTCHANGE = 14;
    public const byte MSG_LOGIC2C_NEWPET_UPDATEPET = 15;
    public const byte MSG_LOGIC2C_NEWPET_FRAGMENTCOUNTCHANGE = 16;
    public const byte MSG_LOGIC2C_NEWPET_ADDEQUIP = 17;
    public const byte MSG_LOGIC2C_NEWPET_OPENINTERFACE = 18;
    /// <summary>
    /// RECHARGEGUIDE is 26 here, while the C2LOGIC RECHARGEBYGUIDE is 25.
    /// </summary>
    public const byte MSG_LOGIC2C_MISC_FIRSTRECHARGE_PERMONTH = 25;
    public const byte MSG_LOGIC2C_MISC_RECHARGEGUIDE = 26;
    public const byte MSG_LOGIC2C_MISC_RECHARGEGIFT_KOR = 27;
    /// <summary>
    /// EVENTLOG is 81, with LIST at 1 and ADD at 2. 81 is also CHANGEZONE_USERCMD and
    /// MSG_C2LOGIC_MISC_CHOOSEGOODS.
    /// </summary>
    public const byte MSG_LOGIC2C_EVENTLOG = 81;
    public const byte MSG_LOGIC2C_EVENTLOG_LIST = 1;
    public const byte MSG_LOGIC2C_EVENTLOG_ADD = 2;
    /// <summary>
    /// PRE is 84 in both directions, and its sub-values reuse numbers: on this side 11 is both
    /// PRE_CUMURECHARGE and PRE_COSTRECHARGE. PRE_SPECIALQUESTLIST is 201, while its neighbours are
    /// one- or two-digit values.
    /// </summary>
    public const byte MSG_LOGIC2C_PRE = 84;
    public const byte MSG_LOGIC2C_CFG_CUMURECHARGE = 1;
    public const byte MSG_LOGIC2C_CFG_GETCUMURECHARGEREWARD = 2;
    public const byte MSG_LOGIC2C_CFG_UPDATECUMURECHARGE = 3;
    public const byte MSG_LOGIC2C_PRE_CUMURECHARGE = 11;
    public const byte MSG_LOGIC2C_PRE_GETCUMURECHARGEREWARD = 12;
    public const byte MSG_LOGIC2C_PRE_UPDATECUMURECHARGE = 17;
    public const byte MSG_LOGIC2C_PRE_CUMUCOST = 18;
    public const byte MSG_LOGIC2C_PRE_GETCUMUCOSTREWARD = 19;
    public const byte MSG_LOGIC2C_PRE_UPDATECUMUCOST = 20;
    public const byte MSG_LOGIC2C_PRE_SPECIALQUESTLIST = 201;
    public const byte MSG_LOGIC2C_PRE_SPECIALQUEST_CHANGENOTIFY = 4;
    public const byte MSG_LOGIC2C_PRE_SPECIALQUEST_TOTALREWARDSSTATE = 5;
    public const byte MSG_LOGIC2C_PRE_SPECIALQUEST_CLEAR = 6;
    public const byte MSG_LOGIC2C_PRE_COSTRECHARGE = 11;
    public const byte MSG_LOGIC2C_PRE_UPDATECOSTRECHARGE = 13;
    public const byte MSG_LOGIC2C_PRE_PRIVILEGEGOODS = 14;
    public const byte MSG_LOGIC2C_PRE_PRIVILEGEGOODSREWARD = 15;
    public const byte MSG_C2LOGIC_MISC_CLIENT_REDPOINT = 75;
    /// <summary>
    /// MSG_C2LOGIC_VIP and MSG_C2LOGIC_VIPMATCH further down are both 46.
    /// </summary>
    public const byte MSG_C2LOGIC_VIP = 46;
    public const byte MSG_C2LOGIC_VIP_PURCHASE = 1;
    /// <summary>
    /// NEWFVF is 111 in both directions. This list runs unbroken from 1 to 14, while the C2LOGIC
    /// list uses 1 to 3 and 11 to 14. SELECTCAMP is 4 here and 2 there, and 111 is also
    /// MSG_LOGIC2C_MISC_UPDATE_ALL_SKILLCD_REDUCE.
    /// </summary>
    public const byte MSG_LOGIC2C_NEWFVF = 111;
    public const byte MSG_LOGIC2C_NEWFVF_ALLINFO = 1;
    public const byte MSG_LOGIC2C_NEWFVF_BIDRANKLIST = 2;
    public const byte MSG_LOGIC2C_NEWFVF_UPDATEOFFICAL = 3;
    public const byte MSG_LOGIC2C_NEWFVF_SELECTCAMP = 4;
    public const byte MSG_LOGIC2C_NEWFVF_MAPBUFFINFO = 5;
    public const byte MSG_LOGIC2C_NEWFVF_STRONGHOLDINFO = 6;
    public const byte MSG_LOGIC2C_NEWFVF_KILLRANKLIST = 7;
    public const byte MSG_LOGIC2C_NEWFVF_FAMILYRANKLIST = 8;
    public const byte MSG_LOGIC2C_NEWFVF_ROOMRESULT = 9;
    public const byte MSG_LOGIC2C_NEWFVF_SELECTCAMPRESULT = 10;
    public const byte MSG_LOGIC2C_NEWFVF_LEAGUEINFO = 11;
    public const byte MSG_LOGIC2C_NEWFVF_UPDATECONDREWARD = 12;
    public const byte MSG_LOGIC2C_NEWFVF_UPDATEDAILYREWARD = 13;
    public const byte MSG_LOGIC2C_NEWFVF_BEGINTIP = 14;
    public const byte MSG_C2LOGIC_NEWFVF = 111;
    public const byte MSG_C2LOGIC_NEWFVF_APPOINT = 1;
    public const byte MSG_C2LOGIC_NEWFVF_SELECTCAMP = 2;
    public const byte MSG_C2LOGIC_NEWFVF_ENTERQUESTMAP = 3;
    public const byte MSG_C2LOGIC_NEWFVF_QUESTFVFINFO = 11;
    public const byte MSG_C2LOGIC_NEWFVF_ENTERBATTLEMAP = 12;
    public const byte MSG_C2LOGIC_NEWFVF_REWARD = 13;
    public const byte MSG_C2LOGIC_NEWFVF_QUERYCONDREWARD = 14;
    /// <summary>
    /// ACHIEVEMENT is 78 in both directions, with 1 to 4 on each side. 1 is REACH here and REWARD
    /// on the C2LOGIC side, whose 3 and 4 carry VITALITY names.
    /// </summary>
    public const byte MSG_LOGIC2C_ACHIEVEMENT = 78;
    public const byte MSG_LOGIC2C_ACHIEVEMENT_REACH = 1;
    public const byte MSG_LOGIC2C_ACHIEVEMENT_VAR_REFRESH = 2;
    public const byte MSG_LOGIC2C_MISC_ACHIEVEMENT_REWARD = 3;
    public const byte MSG_LOGIC2C_ACHIEVEMENT_ALLREWARD = 4;
    /// <summary>
    /// MOLING is 120 in both directions. Shared names differ in number: DECOMPOSE is 2 on the
    /// C2LOGIC side and 5 on the LOGIC2C side, COMPOSE is 4 against 6 and SPLIT is 5 against 7.
    /// </summary>
    public const byte MSG_C2LOGIC_MOLING = 120;
    public const byte MSG_C2LOGIC_MOLING_EQUIP = 1;
    public const byte MSG_C2LOGIC_MOLING_DECOMPOSE = 2;
    public const byte MSG_C2LOGIC_MOLING_UPGRADE = 3;
    public const byte MSG_C2LOGIC_MOLING_COMPOSE = 4;
    public const byte MSG_C2LOGIC_MOLING_SPLIT = 5;
    public const byte MSG_LOGIC2C_MOLING = 120;
    public const byte MSG_LOGIC2C_MOLING_ADD = 1;
    public const byte MSG_LOGIC2C_MOLING_UPDATE = 2;
    public const byte MSG_LOGIC2C_MOLING_DEL = 3;
    public const byte MSG_LOGIC2C_MOLING_UPDATEPOSINFO = 4;
    public const byte MSG_LOGIC2C_MOLING_DECOMPOSE = 5;
    public const byte MSG_LOGIC2C_MOLING_COMPOSE = 6;
    public const byte MSG_LOGIC2C_MOLING_SPLIT = 7;
    /// <summary>
    /// MA is 121 in both directions, with 1 to 9 on the C2LOGIC side and 1 to 11 on the LOGIC2C
    /// side. Only INFO at 1 shares name and value. EQUIP_UP is 2 against 4, USE is 5 against 8 and
    /// COMPOSE is 9 against 11.
    /// </summary>
    public const byte MSG_C2LOGIC_MA = 121;
    public const byte MSG_C2LOGIC_MA_INFO = 1;
    public const byte MSG_C2LOGIC_MA_EQUIP_UP = 2;
    public const byte MSG_C2LOGIC_MA_EQUIP_DOWN = 3;
    public const byte MSG_C2LOGIC_MA_EQUIP_INTENSIFY = 4;
    public const byte MSG_C2LOGIC_MA_USE = 5;
    public const byte MSG_C2LOGIC_MA_EQUIP_DOWN_ALL = 6;
    public const byte MSG_C2LOGIC_MA_ADD_MAX_COUNT = 7;
    public const byte MSG_C2LOGIC_MA_SELL_GOODS = 8;
    public const byte MSG_C2LOGIC_MA_COMPOSE = 9;
    public const byte MSG_LOGIC2C_MA = 121;
    public const byte MSG_LOGIC2C_MA_INFO = 1;
    public const byte MSG_LOGIC2C_MA_GOODS_ADD = 2;
    public const byte MSG_LOGIC2C_MA_GOODS_REMOVE = 3;
    public const byte MSG_LOGIC2C_MA_EQUIP_UP = 4;
    public const byte MSG_LOGIC2C_MA_EQUIP_DOWN = 5;
    public const byte MSG_LOGIC2C_MA_EQUIP_INTENSIFY = 6;
    public const byte MSG_LOGIC2C_MA_IS_OPEN = 7;
    public const byte MSG_LOGIC2C_MA_USE = 8;
    public const byte MSG_LOGIC2C_MA_EQUIP_DOWN_ALL = 9;
    public const byte MSG_LOGIC2C_MA_ADD_MAX_COUNT = 10;
    public const byte MSG_LOGIC2C_MA_COMPOSE = 11;
    /// <summary>
    /// RIDES is 106 in both directions. CHANGE_STATE, CHANGE_MODEL, LEVELUP and FEED_SOUL match at
    /// 1 to 4. SKIN_ACTIVE is 6 here and 5 on the LOGIC2C side, where 6 is SKIN_LEVELUP. 106 is
    /// also MSG_C2LOGIC_ACTIVITYSHOP_BUG.
    /// </summary>
    public const byte MSG_C2LOGIC_RIDES = 106;
    public const byte MSG_C2LOGIC_RIDES_CHANGE_STATE = 1;
    public const byte MSG_C2LOGIC_RIDES_CHANGE_MODEL = 2;
    public const byte MSG_C2LOGIC_RIDES_LEVELUP = 3;
    public const byte MSG_C2LOGIC_RIDES_FEED_SOUL = 4;
    public const byte MSG_C2LOGIC_RIDES_AUTOMATIC_LEVELUP = 5;
    public const byte MSG_C2LOGIC_RIDES_SKIN_ACTIVE = 6;
    /// <summary>
    /// SOCIAL is 79 in both directions, with MOD at 1.
    /// </summary>
    public const byte MSG_LOGIC2C_SOCIAL = 79;
    public const byte MSG_LOGIC2C_SOCIAL_MOD = 1;
    /// <summary>
    /// MATCHROOM is 68 here and 67 on the C2LOGIC side. This list runs 1 to 13 and mixes MATCHROOM
    /// and TEAMWAR names.
    /// </summary>
    public const byte MSG_LOGIC2C_MATCHROOM = 68;
    public const byte MSG_LOGIC2C_MATCHROOM_INVITE = 1;
    public const byte MSG_LOGIC2C_MATCHROOM_ENTER_SYN = 2;
    public const byte MSG_LOGIC2C_MATCHROOM_FAIL = 3;
    public const byte MSG_LOGIC2C_UPDATE_TEAMWAR_MEMBERINFO = 4;
    public const byte MSG_LOGIC2C_MATCHROOM_ENTER_SINGLE = 5;
    public const byte MSG_LOGIC2C_MATCHROOM_ENTERCHECK_UPDATE = 6;
    public const byte MSG_LOGIC2C_MATCHINFO_SYNC = 7;
    public const byte MSG_LOGIC2C_MATCHROOM_END = 8;
    public const byte MSG_LOGIC2C_MATCHROOM_CREATENOTIFY = 9;
    public const byte MSG_LOGIC2C_TEAMWAR_UPDATEMEMBERINFO = 10;
    public const byte MSG_LOGIC2C_TEAMWAR_ADDMEMBERLIST = 11;
    public const byte MSG_LOGIC2C_TEAMWAR_DELMEMBER = 12;
    public const byte MSG_LOGIC2C_TEAMWAR_DELETETEAM = 13;
    public const byte MSG_C2LOGIC_LEADERWAR = 100;
    public const byte MSG_C2LOGIC_LEADERWAR_GETSTATINFO = 1;
    public const byte MSG_C2LOGIC_LEADERWAR_ENTERREGION = 2;
    public const byte MSG_C2LOGIC_PLAYER_SETINTREST = 3;
    public const byte MSG_C2LOGIC_BOSS_STATUS = 4;
    public const byte MSG_C2LOGIC_BOSS_DEATHLOG = 5;
    public const byte MSG_C2LOGIC_BOSS_DROPLOG = 6;
    public const byte MSG_C2LOGIC_RETRIEVE = 105;
    public const byte MSG_C2LOGIC_RETRIEVE_GETREWARD = 1;
    /// <summary>
    /// WORLDLEVEL is 69 on the C2LOGIC side and 93 on the LOGIC2C side.
    /// </summary>
    public const byte MSG_C2LOGIC_MISC_WORLDLEVEL = 69;
    public const byte MSG_LOGIC2C_MISC_WORLDLEVEL = 93;
    public const byte MSG_C2LOGIC_THOUSAND = 99;
    public const byte MSG_C2LOGIC_THOUSAND_ENTER = 1;
    public const byte MSG_C2LOGIC_THOUSAND_BEGINFIGHT = 2;
    public const byte MSG_C2LOGIC_THOUSAND_NEXTLAYER = 3;
    public const byte MSG_C2LOGIC_THOUSAND_RESET = 4;
    public const byte MSG_C2LOGIC_THOUSAND_RAIDS = 5;
    public const byte MSG_C2LOGIC_THOUSAND_GETRAIDSREWARDS = 6;
    public const byte MSG_C2LOGIC_POLISH = 116;
    public const byte MSG_C2LOGIC_POLISH_DRILL = 1;
    public const byte MSG_C2LOGIC_POLISH_POS = 2;
    /// <summary>
    /// SUIT is 83 in both directions, with RECAST at 1. 83 is also EVENTLOG_USERCMD.
    /// </summary>
    public const byte MSG_C2LOGIC_SUIT = 83;
    public const byte MSG_C2LOGIC_SUIT_RECAST = 1;
    public const byte MSG_LOGIC2C_SUIT = 83;
    public const byte MSG_LOGIC2C_SUIT_RECAST = 1;
    /// <summary>
    /// AUCTION is 26 in both directions, with 1 to 8 on each side. PERSONALCOUNT is 7 in both,
    /// while LOG is 6 here and 5 on the LOGIC2C side. 26 is also SCHOOL_USERCMD.
    /// </summary>
    public const byte MSG_C2LOGIC_AUCTION = 26;
    public const byte MSG_C2LOGIC_AUCTION_QUEST = 1;
    public const byte MSG_C2LOGIC_AUCTION_ADD = 2;
    public const byte MSG_C2LOGIC_AUCTION_BIDDING = 3;
    public const byte MSG_C2LOGIC_AUCTION_CANCEL = 4;
    public const byte MSG_C2LOGIC_AUCTION_PERSONAL = 5;
    public const byte MSG_C2LOGIC_AUCTION_LOG = 6;
    public const byte MSG_C2LOGIC_AUCTION_PERSONALCOUNT = 7;
    public const byte MSG_C2LOGIC_AUCTION_REFER = 8;
    public const byte MSG_LOGIC2C_AUCTION = 26;
    public const byte MSG_LOGIC2C_AUCTION_ADDLIST = 1;
    public const byte MSG_LOGIC2C_AUCTION_UPDATE = 2;
    public const byte MSG_LOGIC2C_AUCTION_DELETE = 3;
    public const byte MSG_LOGIC2C_AUCTION_PERSONALLIST = 4;
    public const byte MSG_LOGIC2C_AUCTION_LOG = 5;
    public const byte MSG_LOGIC2C_AUCTION_RET = 6;
    public const byte MSG_LOGIC2C_AUCTION_PERSONALCOUNT = 7;
    public const byte MSG_LOGIC2C_AUCTION_REFERLIST = 8;
    /// <summary>
    /// NEWARENA is 95 in both directions, with 1 to 10 on each side. DAILYREWARD is 10 in both, and
    /// the C2LOGIC buy entry is spelled BUGCOUNT. 95 is also MSG_C2LOGIC_PLAYER_CHECKCARD and
    /// MSG_LOGIC2C_MCARD_STATUS.
    /// </summary>
    public const byte MSG_C2LOGIC_NEWARENA = 95;
    public const byte MSG_C2LOGIC_NEWARENA_BEGINMATCH = 1;
    public const byte MSG_C2LOGIC_NEWARENA_QUERYINFO = 2;
    public const byte MSG_C2LOGIC_NEWARENA_QUERYSUFFERINFO = 3;
    public const byte MSG_C2LOGIC_NEWARENA_QUERYRECORD = 4;
    public const byte MSG_C2LOGIC_NEWARENA_GETWEEKREWARD = 5;
    public const byte MSG_C2LOGIC_NEWARENA_BUGCOUNT = 6;
    public const byte MSG_C2LOGIC_NEWARENA_GETSNAPDATA = 7;
    public const byte MSG_C2LOGIC_NEWARENA_TBEGIN = 8;
    public const byte MSG_C2LOGIC_NEWARENA_CLEARCD = 9;
    public const byte MSG_C2LOGIC_NEWARENA_DAILYREWARD = 10;
    public const byte MSG_LOGIC2C_NEWARENA = 95;
    public const byte MSG_LOGIC2C_NEWARENA_MATCHRESULT = 1;
    public const byte MSG_LOGIC2C_NEWARENA_RANKLIST = 2;
    public const byte MSG_LOGIC2C_NEWARENA_BUYCOUNTRESULT = 3;
    public const byte MSG_LOGIC2C_NEWARENA_SUFFERINFO = 4;
    public const byte MSG_LOGIC2C_NEWARENA_RECORDLIST = 5;
    public const byte MSG_LOGIC2C_NEWARENA_WARRESULT = 6;
    public const byte MSG_LOGIC2C_NEWARENA_SNAPDATA = 7;
    public const byte MSG_LOGIC2C_NEWARENA_CDTIME = 8;
    public const byte MSG_LOGIC2C_NEWARENA_REWARDSTATE = 9;
    public const byte MSG_LOGIC2C_NEWARENA_DAILYREWARD = 10;
    public const byte MSG_C2LOGIC_GODRAGE = 96;
    public const byte MSG_C2LOGIC_GODRAGE_SETDEFAULT = 1;
    public const byte MSG_C2LOGIC_GODRAGE_RANKUP = 2;
    public const byte MSG_C2LOGIC_GODRAGE_USESKILL = 3;
    public const byte MSG_C2LOGIC_GODRAGE_FRAGMENTCOMPOSE = 4;
    /// <summary>
    /// MSG_C2LOGIC (21) and its BASEMSG (1) open a run of C2LOGIC singles. USESKILL is also 1, and
    /// STOPLEADSKILL and SHAPE_QUESTINFO are both 4.
    /// </summary>
    public const byte MSG_C2LOGIC = 21;
    public const byte MSG_C2LOGIC_BASEMSG = 1;
    public const byte MSG_C2LOGIC_USESKILL = 1;
    public const byte MSG_C2LOGIC_LEARN_SKILL = 2;
    public const byte MSG_C2LOGIC_CLIENTSKILLRESULT = 3;
    public const byte MSG_C2LOGIC_STOPLEADSKILL = 4;
    public const byte MSG_C2LOGIC_SHAPE_QUESTINFO = 4;
    /// <summary>
    /// The C2LOGIC singles from here reach 105 and then 200 and 201, in no numeric order.
    /// MSG_LOGIC2C_RGN_PLAYSOUND (8), MSG_C2S_PLAYER_PICKUP (93) and MSG_LOGIC2C_RETOUCHQUESTNPC
    /// (170) are declared among them under other prefixes.
    /// </summary>
    public const byte MSG_C2LOGIC_PLAYER_TOUCHNPC = 5;
    public const byte MSG_LOGIC2C_RGN_PLAYSOUND = 8;
    public const byte MSG_C2LOGIC_PLAYER_SETHOTKEY = 15;
    public const byte MSG_C2LOGIC_OTHER_TALKBOXSELECT = 17;
    public const byte MSG_C2LOGIC_SHOP_BUY = 24;
    public const byte MSG_C2LOGIC_SHOP_SELL = 25;
    public const byte MSG_C2LOGIC_SHOP_OPEN = 28;
    public const byte MSG_C2LOGIC_OTHER_GUIDELIST = 35;
    public const byte MSG_C2LOGIC_MISC_GUIDE_ACTIVE = 36;
    public const byte MSG_C2LOGIC_INCREMENTSHOP_OPEN = 48;
    public const byte MSG_C2LOGIC_INCREMENTSHOP_BUY = 49;
    public const byte MSG_C2LOGIC_SKILL = 54;
    public const byte MSG_C2LOGIC_CLEARUPPACKET = 60;
    public const byte MSG_C2LOGIC_LOADRESOURCECOMPLETE = 78;
    public const byte MSG_C2LOGIC_DELSHAPE = 70;
    public const byte MSG_C2LOGIC_PLAYER_LEAVECOPYROOM = 77;
    public const byte MSG_C2LOGIC_BASESKILL_USE = 79;
    public const byte MSG_C2LOGIC_RUNSCRIPT = 90;
    public const byte MSG_C2LOGIC_TOUCH_TEST = 91;
    public const byte MSG_C2LOGIC_PLAYER_USEGOOD = 92;
    public const byte MSG_C2S_PLAYER_PICKUP = 93;
    public const byte MSG_C2LOGIC_TEST_LEADERWAR_ENTER = 94;
    public const byte MSG_C2LOGIC_PLAYER_SPLITGOOD = 97;
    public const byte MSG_C2LOGIC_MEDALEXCHANGE = 102;
    public const byte MSG_C2LOGIC_SHOP_MUTISELL = 104;
    /// <summary>
    /// OFFLINEAF_SYNC and OFFLINEAF_SETTLEMENT are 200 and 201, while OFFLINEAF_SETONOFF is 105.
    /// 201 is also MSG_LOGIC2C_PRE_SPECIALQUESTLIST.
    /// </summary>
    public const byte MSG_C2LOGIC_OFFLINEAF_SYNC = 200;
    public const byte MSG_C2LOGIC_OFFLINEAF_SETTLEMENT = 201;
    public const byte MSG_C2LOGIC_OFFLINEAF_SETONOFF = 105;
    public const byte MSG_C2LOGIC_NEWCHAT_TALK = 84;
    public const byte MSG_LOGIC2C_RETOUCHQUESTNPC = 170;
    public const byte MSG_C2LOGIC_PLAYER_CHECKCARD = 95;
    public const byte MSG_C2LOGIC_RUNCLIENTSCRIPT = 98;
    public const byte MSG_C2LOGIC_RELIVE_SELECT = 99;
    public const byte MSG_C2LOGIC_BUY_STOREHP_GOODS = 100;
    public const byte MSG_C2LOGIC_SETRESTOREHPPROP = 96;
    public const byte MSG_C2LOGIC_DRAWINGCHANGE = 101;
    /// <summary>
    /// OTHER_QUESTNPCLIST (19) and OTHER_GUIDELIST (35) have LOGIC2C OTHER_ANSWER names at 57 and
    /// 189.
    /// </summary>
    public const byte MSG_C2LOGIC_OTHER_QUESTNPCLIST = 19;
    public const byte MSG_C2LOGIC_SCRIPT = 56;
    public const byte MSGLC2LOGIC_SCRIPT_MSGBOX = 1;
    public const byte MSG_C2LOGIC_NEWSHAPEMOVE = 4;
    public const byte MSG_C2LOGIC_SHAPEMOVE = 1;
    public const byte MSG_C2LOGIC_SHAPEMOVE_STOP = 2;
    public const byte MSG_C2LOGIC_SHAPE_MOVESTEP = 6;
    public const byte MSG_C2LOGIC_SHAPE_CHANGEDIR = 7;
    public const byte MSG_C2LOGIC_QUESTSWITCH = 10;
    public const byte MSG_C2LOGIC_CHANGESWITCH = 11;
    public const byte MSG_LOGIC2C_NG = 122;
    public const byte MSG_LOGIC2C_NG_POINT = 1;
    public const byte MSG_LOGIC2C_NG_ADD_POINT = 2;
    public const byte MSG_LOGIC2C_NG_RESET = 3;
    public const byte MSG_C2LOGIC_REDUCE = 14;
    public const byte MSG_C2LOGIC_REDUCE_BEGIN = 2;
    public const byte MSG_C2LOGIC_COUNTRY = 19;
    public const byte MSG_C2LOGIC_COUNTRY_GETVAR = 19;
    public const byte MSG_C2LOGIC_MISC_GETSERVERGOLDREWARD = 39;
    public const byte MSG_LOGIC2C_GETSERVERGOLDREWARDRESULT = 44;
    public const byte MSG_LOGIC2C_MISC_GEMTOGOLD = 6;
    public const byte MSG_C2LOGIC_MISC_WELPRAY = 65;
    public const byte MSG_C2LOGIC_MISC_EVALUATE = 85;
    public const byte MSG_C2LOGIC_MISC_INVESTLVFUND = 72;
    public const byte MSG_C2LOGIC_MISC_REWARDLVFUND = 73;
    public const byte MSG_C2LOGIC_MC_CLOUDBUY_BUY = 22;
    public const byte MSG_C2LOGIC_MC_GETACTIVITY = 23;
    public const byte MSG_C2LOGIC_MC_FFZ_OPEN = 24;
    public const byte MSG_C2LOGIC_MC_FFZ_CUMU_REWARD = 25;
    public const byte MSG_C2LOGIC_MC_FFZ_BUY_COUNT = 26;
    public const byte MSG_C2LOGIC_INVITECODE_BIND = 107;
    public const byte MSG_C2LOGIC_INVITECODE_GETREWARD = 108;
    public const byte MSG_C2LOGIC_TREASURE = 107;
    public const byte MSG_C2LOGIC_TREASURE_REFRESH = 1;
    public const byte MSG_C2LOGIC_TREASURE_START = 2;
    public const byte MSG_C2LOGIC_TREASURE_GETREWARD = 3;
    public const byte MSG_LOGIC2C_TANKBATTLE = 102;
    public const byte MSG_LOGIC2C_TANKBATTLE_SYNC_TEAMSTATUS = 1;
    public const byte MSG_LOGIC2C_TANKBATTLE_SYNC_ALLRESCIRCLESTATUS = 2;
    public const byte MSG_LOGIC2C_RIDES = 106;
    public const byte MSG_LOGIC2C_RIDES_CHANGE_STATE = 1;
    public const byte MSG_LOGIC2C_RIDES_CHANGE_MODEL = 2;
    public const byte MSG_LOGIC2C_RIDES_LEVELUP = 3;
    public const byte MSG_LOGIC2C_RIDES_FEED_SOUL = 4;
    public const byte MSG_LOGIC2C_RIDES_SKIN_ACTIVE = 5;
    public const byte MSG_LOGIC2C_RIDES_SKIN_LEVELUP = 6;
    public const byte MSG_C2LOGIC_PET = 2;
    public const byte MSG_C2LOGIC_PET_CHANGE_EVO = 1;
    public const byte MSG_C2LOGIC_PET_DEVOUR = 2;
    public const byte MSG_C2LOGIC_PET_ESSEDECOMPOSE = 3;
    public const byte MSG_C2LOGIC_PET_EVOUNLOCK = 4;
    public const byte MSG_C2LOGIC_PET_EVOLUTION = 5;
    public const byte MSG_C2LOGIC_PET_FEED_SOUL = 6;
    public const byte MSG_C2LOGIC_NEWROLEQUEST = 21;
    public const byte MSG_C2LOGIC_QUEST_TALKBOXSELECT = 6;
    public const byte MSG_C2LOGIC_QUEST_TRANSPORT = 7;
    public const byte MSGC2LOGIC_ACCEPTQUEST = 1;
    public const byte MSGC2LOGIC_SHELLOUTQUEST = 2;
    public const byte MSGC2LOGIC_QUERYQUESTDETAIL = 3;
    public const byte MSG_C2LOGIC_QUEST_DISBAND = 5;
    public const byte MSG_C2LOGIC_BACKPACK = 55;
    public const byte MSG_C2LOGIC_EQUIP = 1;
    public const byte MSG_C2LOGIC_UNEQUIP = 2;
    public const byte MSG_C2LOGIC_DEPOT_IN = 3;
    public const byte MSG_C2LOGIC_DEPOT_OUT = 4;
    public const byte MSG_C2LOGIC_DEPOT_OPEN = 5;
    public const byte MSG_C2LOGIC_BACKPACK_MOVE = 6;
    public const byte MSG_C2LOGIC_OPEN_DEPOT = 7;
    public const byte MSG_C2LOGIC_CONTAINER_EXPAND = 9;
    public const byte MSG_C2LOGIC_ORNAMENT_EQUIP = 10;
    public const byte MSG_C2LOGIC_ORNAMENT_UNEQUIP = 11;
    public const byte MSG_C2LOGIC_LEVELARENA = 57;
    public const byte MSG_C2LOGIC_LARENALIST_QUEST = 1;
    public const byte MSG_C2LOGIC_LARENARANK_QUEST = 2;
    public const byte MSG_C2LOGIC_LARENAWAR_BEGIN = 3;
    public const byte MSG_C2LOGIC_LARENAWAR_END = 4;
    public const byte MSG_C2LOGIC_LARENA_GET_REWARD = 5;
    public const byte MSG_C2LOGIC_LARENA_GET_PLAYER_INFO = 6;
    public const byte MSG_C2LOGIC_LARENA_BUY_COUNT = 7;
    public const byte MSG_C2LOGIC_LARENA_CLEAR_CD = 8;
    public const byte MSG_C2LOGIC_LARENA_LEAVE_ROOM = 9;
    public const byte MSG_C2LOGIC_LARENA_BASESKILL_USE = 10;
    public const byte MSG_C2LOGIC_UPGRADE = 59;
    public const byte MSG_C2LOGIC_UPGRADE_QUESTINFO = 1;
    public const byte MSG_C2LOGIC_UPGRADE_GOODS = 2;
    public const byte MSG_C2LOGIC_MANUFACTURE = 60;
    public const byte MSG_C2LOGIC_MANUFACTURE_GOODS = 1;
    public const byte MSG_C2LOGIC_INHERIT = 94;
    public const byte MSG_C2LOGIC_INHERIT_GOODS = 1;
    public const byte MSG_C2LOGIC_PKDATA = 10;
    public const byte MSG_C2LOGIC_PKDATA_SETPKSTATE = 1;
    public const byte MSG_C2LOGIC_MACHINING = 60;
    public const byte MSG_C2LOGIC_MACHINING_QUESTINFO = 1;
    public const byte MSG_C2LOGIC_MACHINING_GOODS = 2;
    public const byte MSG_C2LOGIC_ROOMSTATIS = 41;
    public const byte MSG_C2LOGIC_ROOMSTATIS_SELECT = 1;
    public const byte MSG_C2LOGIC_ROOMSTATIS_QUERY = 2;
    public const byte MSG_C2LOGIC_MISC = 77;
    public const byte MSG_C2LOGIC_MISCREMOVENOWARBUFF = 1;
    public const byte MSG_C2LOGIC_MISC_GEMTOGOLD = 2;
    public const byte MSG_C2LOGIC_MISC_GODCENETERYREWARD = 3;
    public const byte MSG_C2LOGIC_MISC_GODCENETERYBUFFBUY = 4;
    public const byte MSG_C2LOGIC_MISC_DOTABUFFBUY = 5;
    public const byte MSG_C2LOGIC_MISC_RELIVEDOTANPC = 6;
    public const byte MSG_C2LOGIC_MISC_LEADERWARREGIONREWARD = 7;
    public const byte MSG_C2LOGIC_MISC_LEADERWARREGIONRANK = 8;
    public const byte MSG_C2LOGIC_LEADERWARREGIONLEAVE = 9;
    public const byte MSG_C2LOGIC_MISC_SIGNDAYREWARD = 10;
    public const byte MSG_C2LOGIC_MISC_GOODSDROP = 11;
    public const byte MSG_C2LOGIC_MISC_GOHOMECITY = 12;
    public const byte MSG_C2LOGIC_MISC_LEADERWARREGIONSTATUS = 14;
    public const byte MSG_C2LOGIC_MISC_REFRESHCONVOY = 16;
    public const byte MSG_C2LOGIC_MISC_WORLDTREEWARRESULT = 17;
    public const byte MSG_C2LOGIC_MISC_CHUANSONG = 18;
    public const byte MSG_C2LOGIC_MISC_GETFIRSTRECHARGEREWARD = 20;
    public const byte MSG_C2LOGIC_MISC_FASHION_REBUY = 21;
    public const byte MSG_C2LOGIC_MISC_GETONLINEREWARD = 22;
    public const byte MSG_C2LOGIC_MISC_RECHARGEBYGUIDE = 25;
    public const byte MSG_C2LOGIC_MISC_GODCEMETERY_RAIDS_START = 32;
    public const byte MSG_C2LOGIC_MISC_GODCEMETERY_RAIDS_STOP = 33;
    public const byte MSG_C2LOGIC_MISC_NEWFUNC_ACHIEVE = 47;
    public const byte MSG_C2LOGIC_MISC_ACHIEVE_REWARD = 48;
    public const byte MSG_C2LOGIC_MISC_CELEBRATE_REQ = 49;
    public const byte MSG_C2LOGIC_MISC_CELEBRATE_ASR = 50;
    public const byte MSG_C2LOGIC_MISC_DEVILLACEY_GETREWARD = 52;
    public const byte MSG_C2LOGIC_MISC_ACHIEVE_ALLREWARD = 53;
    public const byte MSG_C2LOGIC_MISC_GOLDISLAND_ENTER = 54;
    public const byte MSG_C2LOGIC_CRYSTALDIAL_QUEST = 59;
    public const byte MSG_C2LOGIC_MISC_ADVENTURE_GETREWARD = 60;
    public const byte MSG_C2LOGIC_MISC_ADVENTURE_PATHWAYNPC = 61;
    public const byte MSG_C2LOGIC_MISC_GETRANKTITLE = 62;
    public const byte MSG_C2LOGIC_MISC_OCCSTAGESTEP = 66;
    public const byte MSG_C2LOGIC_MISC_OCCSTAGEUP = 67;
    public const byte MSG_C2LOGIC_MISC_FBDAILYREWARD = 68;
    public const byte MSG_C2LOGIC_MISC_STARTSERVERDAY = 70;
    public const byte MSG_C2LOGIC_MISC_EQUIP_FOUNDRY = 76;
    public const byte MSG_C2LOGIC_MISC_OCCSTAGE_CONSTELLATION = 77;
    public const byte MSG_C2LOGIC_MISC_REFINE_LEVEL_UP = 80;
    public const byte MSG_C2LOGIC_MISC_SAFE_LOCK = 82;
    public const byte MSG_C2LOGIC_MISC_SAFE_UNLOCK = 83;
    public const byte MSG_C2LOGIC_MISC_DEVILLACEY_MOVE = 86;
    public const byte MSG_C2LOGIC_MISC_FIVEOCCSTAGE_ACTIVE = 89;
    public const byte MSG_C2LOGIC_RECAST = 61;
    public const byte MSG_C2LOGIC_RECAST_QUESTINFO = 1;
    public const byte MSG_C2LOGIC_RECAST_GOODS = 2;
    public const byte MSG_C2LOGIC_RECAST_GOODS_SURE = 3;
    public const byte MSG_C2LOGIC_RECAST_UPGRADE_STAR_GOODS = 4;
    public const byte MSG_C2LOGIC_DRAGON = 62;
    public const byte MSG_C2LOGIC_DRAGON_UPGRADE = 1;
    public const byte MSG_C2LOGIC_DRAGON_UPGRADE_FIN_NOW = 2;
    public const byte MSG_C2LOGIC_MAILRECORD = 6;
    public const byte MSG_C2LOGIC_MAILRECORD_REQUEST = 1;
    public const byte MSG_C2LOGIC_MAILRECORD_DELQUEST = 2;
    public const byte MSG_C2LOGIC_MAILRECORD_GETITEM = 3;
    public const byte MSG_C2LOGIC_FAMILY = 9;
    public const byte MSG_C2LOGIC_FAMILY_QUESTLIST = 1;
    public const byte MSG_C2LOGIC_FAMILY_SEARCH = 2;
    public const byte MSG_C2LOGIC_CREATEFAMILY = 3;
    public const byte MSG_C2LOGIC_FAMILY_APPLYJOIN = 4;
    public const byte MSG_C2LOGIC_FAMILY_FASTJOIN = 5;
    public const byte MSG_C2LOGIC_FAMILY_QUESTAPPLYLIST = 6;
    public const byte MSG_C2LOGIC_FAMILY_APPLYANSWER = 7;
    public const byte MSG_C2LOGIC_FAMILY_CHANGEVERIFYTYPE = 8;
    public const byte MSG_C2LOGIC_FAMILY_RECRUIT = 9;
    public const byte MSG_C2LOGIC_FAMILY_INVITE = 10;
    public const byte MSG_C2LOGIC_FAMILY_INVITEANSWER = 11;
    public const byte MSG_C2LOGIC_LEAVEFAMILY = 12;
    public const byte MSG_C2LOGIC_FAMILY_DESTROY = 13;
    public const byte MSG_C2LOGIC_FAMILY_CANCELDESTROY = 14;
    public const byte MSG_C2LOGIC_FAMILY_KICKMEMBER = 15;
    public const byte MSG_C2LOGIC_FAMILY_APPOINTJOB = 16;
    public const byte MSG_C2LOGIC_FAMILY_REMOVEJOB = 17;
    public const byte MSG_C2LOGIC_FAMILY_QUESTCHANGERSHAIKH = 18;
    public const byte MSG_C2LOGIC_FAMILY_CHANGESHAIKHANSWER = 19;
    public const byte MSG_C2LOGIC_FAMILY_RECALLSHAIKH = 20;
    public const byte MSG_C2LOGIC_FAMILY_CHANGENOTICE = 21;
    public const byte MSG_C2LOGIC_FAMILY_RENAME = 22;
    public const byte MSG_C2LOGIC_FAMILY_UPGRADEBUILD = 23;
    public const byte MSG_C2LOGIC_FAMILY_SHIELDINVITESET = 24;
    public const byte MSG_C2LOGIC_FAMILY_QUESTPRAYINFO = 25;
    public const byte MSG_C2LOGIC_FAMILY_PRAY = 26;
    public const byte MSG_C2LOGIC_FAMILY_ACCEPTQUEST = 27;
    public const byte MSG_C2LOGIC_FAMILY_GETSKILLLIST = 28;
    public const byte MSG_C2LOGIC_FAMILY_UPGRADESKILL = 29;
    public const byte MSG_C2LOGIC_FAMILY_ENTERREGION = 30;
    public const byte MSG_C2LOGIC_FAMILY_ANSWERCLUMP = 31;
    public const byte MSG_C2LOGIC_FAMILY_DICE = 32;
    public const byte MSG_C2LOGIC_FAMILY_DICE_REWARD = 33;
    public const byte MSG_C2LOGIC_FAMILY_DICE_GETSCORERANKINFO = 34;
    public const byte MSG_C2LOGIC_FAMILY_DICE_STAGEREWARD = 35;
    public const byte MSG_C2LOGIC_FAMILY_DICE_GETSCOREINFO = 36;
    public const byte MSG_C2LOGIC_FAMILY_GETDAYREWARD = 37;
    public const byte MSG_C2LOGIC_FAMILY_QFINSHQUEST = 39;
    public const byte MSG_C2LOGIC_FAMILY_HUNT_START = 40;
    public const byte MSG_C2LOGIC_DICE_WEEKREWARD = 41;
    public const byte MSG_C2LOGIC_FAMILY_QUESTALLLIST = 42;
    public const byte MSG_C2LOGIC_FAMILY_SEARCH2 = 43;
    public const byte MSG_C2LOGIC_FAMILY_APPLY_ALLIANCE = 44;
    public const byte MSG_C2LOGIC_FAMILY_AGREE_ALLIANCE = 45;
    public const byte MSG_C2LOGIC_FAMILY_DEL_ALLIANCE = 46;
    public const byte MSG_C2LOGIC_FAMILY_APPLY_ENMITY = 47;
    public const byte MSG_C2LOGIC_FAMILY_VITALITY_REWARD = 48;
    public const byte MSG_C2LOGIC_FAMILY_UPPER_FOODS = 49;
    public const byte MSG_C2LOGIC_FAMILY_TURNTABLEQUEST = 50;
    public const byte MSG_C2LOGIC_FAMILY_HUNT_STATUS = 51;
    public const byte MSG_C2LOGIC_NRELATION = 63;
    public const byte MSG_C2LOGIC_NRELATION_ADD = 1;
    public const byte MSG_C2LOGIC_NRELATION_ADD_REPLY = 2;
    public const byte MSG_C2LOGIC_NRELATION_DEL = 3;
    public const byte MSG_C2LOGIC_NRELATION_FRIENDS_RECOMMENDREQ = 4;
    public const byte MSG_C2LOGIC_NRELATION_FRIENDS_HELLO = 5;
    public const byte MSG_C2LOGIC_NRELATION_FRIEND_APPLYALLOWED = 7;
    public const byte MSG_C2LOGIC_NRELATION_FRIENDS_SEARCH = 8;
    public const byte MSG_C2LOGIC_NRELATION_TRANSMOV = 12;
    public const byte MSG_C2LOGIC_NRELATION_INVITEBIND = 13;
    public const byte MSG_C2LOGIC_NRELATION_INVITEREWARD = 14;
    public const byte MSG_C2LOGIC_NRELATION_BEINVITEREWARD = 15;
    public const byte MSG_C2LOGIC_NRELATION_FACEBOOK_INVITE = 16;
    public const byte MSG_C2LOGIC_NRELATION_IDPLAY_GETBINDREWARD = 18;
    public const byte MSG_C2LOGIC_TITLE = 66;
    public const byte MSG_C2LOGIC_TITLE_SETDEFAULT = 1;
    public const byte MSG_C2LOGIC_TITLE_SETSHOW = 2;
    public const byte MSG_C2LOGIC_TEAM = 3;
    public const byte MSG_C2LOGIC_CREATETEAM = 1;
    public const byte MSG_C2LOGIC_SETTARGETTYPE = 2;
    public const byte MSG_C2LOGIC_LEAVETEAM = 3;
    public const byte MSG_C2LOGIC_KICKFROMTEAM = 4;
    public const byte MSG_C2LOGIC_INVITE2TEAM = 5;
    public const byte MSG_C2LOGIC_ANSWERINVITE2TEAM = 6;
    public const byte MSG_C2LOGIC_REQUESTJOINTEAM = 7;
    public const byte MSG_C2LOGIC_ANSWERREQUESTJOINTEAM = 8;
    public const byte MSG_C2LOGIC_CHANGELEADER = 9;
    public const byte MSG_C2LOGIC_TEAMRECRUIT_QUEST = 10;
    public const byte MSG_C2LOGIC_TEAMRECRUIT_CHATNOTIFY = 11;
    public const byte MSG_C2LOGIC_TEAMRECRUIT_MATCH = 12;
    public const byte MSG_C2LOGIC_AUTOAGREEJOINTEAM = 13;
    public const byte MSG_C2LOGIC_TEAM_HURRYUP = 14;
    public const byte MSG_C2LOGIC_DECOMPOSE = 14;
    public const byte MSG_C2LOGIC_DECOMPOSE_OPT = 1;
    public const byte MSG_C2LOGIC_INLAY = 15;
    public const byte MSG_C2LOGIC_INLAY_STONE = 1;
    public const byte MSG_C2LOGIC_EXTIR_STONE = 2;
    public const byte MSG_C2LOGIC_UPGRADE_STONE = 3;
    public const byte MSG_LOGIC2C_ENCHANT = 91;
    public const byte MSG_LOGIC2C_ENCHANT_RESULT = 1;
    public const byte MSG_C2LOGIC_ENCHANT = 91;
    public const byte MSG_C2LOGIC_ENCHANT_OPT = 1;
    public const byte MSG_C2LOGIC_SYSSETTING = 69;
    public const byte MSG_C2LOGIC_SYSSETTING_ESCAPE = 1;
    public const byte MSG_C2LOGIC_SITDOWN = 72;
    public const byte MSG_C2LOGIC_SITDOWN_GET_REWARD = 1;
    public const byte MSG_C2LOGIC_PUBLICWAR = 73;
    public const byte MSG_C2LOGIC_PUBLICWAR_MATCH = 1;
    public const byte MSG_C2LOGIC_PUBLICWAR_REMOVE = 2;
    public const byte MSG_C2LOGIC_PUBLICWAR_LEAVE = 3;
    public const byte MSG_C2LOGIC_PUBLICWAR_REWARD = 4;
    public const byte MSG_C2LOGIC_PUBLICWAR_PREWEEKRANK = 5;
    public const byte MSG_C2LOGIC_VIPMATCH = 46;
    public const byte MSG_C2LOGIC_VIP_TRANSPROT = 6;
    public const byte MSG_C2LOGIC_VIP_FBTRANSPROT = 8;
    public const byte MSG_C2LOGIC_VIP_REWARD = 9;
    public const byte MSG_C2LOGIC_VIPGIFT_BUY = 57;
    public const byte MSG_C2LOGIC_MC_RECHARGEGIVE_GETREWARD = 16;
    public const byte MSG_C2LOGIC_MC_SECKILL_BUY = 20;
    public const byte RELATIONUSER_RANKLIST_PARA_S = 1;
    public const byte GODSTWILIGHT_RAPIDPLAYERDATA_PARA_S = 3;
    public const byte GODSTWILIGHT_RAPIDPLAYERDATARETURN_PARA_S = 4;
    public const byte GODSTWILIGHT_RANKLIST_PARA_S = 5;
    public const byte GODSTWILIGHT_RANKLISTRETURN_PARA_S = 6;
    public const byte GODSTWILIGHT_STAGERANKLIST_PARA_S = 7;
    public const byte GODSTWILIGHT_STAGERANKLISTRETURN_PARA_S = 8;
    public const byte GODSTWILIGHT_REQSTATUE_PARA_S = 9;
    public const byte GODSTWILIGHT_REPLYSTATUE_PARA_S = 10;
    public const byte GODSTWILIGHT_RAPIDPLAYERDATADETAIL_PARA_S = 11;
    public const byte GODSTWILIGHT_RAPIDPLAYERDATADETAILRETURN_PARA_S = 12;
    public const byte MSG_C2LOGIC_TARGET_INFO = 64;
    public const byte MSG_C2LOGIC_PLAYER_INFO = 1;
    public const byte MSG_C2LOGIC_COMPARE_OHTER_INFO = 3;
    public const byte MSG_C2LOGIC_BUFFSHOW = 88;
    public const byte MSG_C2LOGIC_EXPRESS = 65;
    public const byte MSG_C2LOGIC_EXPRESS_GET_LIST = 1;
    public const byte MSG_C2LOGIC_EXPRESS_GET_SELF_INFO = 2;
    public const byte MSG_C2LOGIC_BUY_EXPRESS_COUNT = 3;
    public const byte MSG_C2LOGIC_EXPRESS_PRAY = 4;
    public const byte MSG_C2LOGIC_EXPRESS_REFRESH_ENVOY = 5;
    public const byte MSG_C2LOGIC_EXPRESS_CALL_ANGEL = 6;
    public const byte MSG_C2LOGIC_EXPRESS_START = 7;
    public const byte MSG_C2LOGIC_EXPRESS_SPEEDUP = 8;
    public const byte MSG_C2LOGIC_EXPRESS_ROBBERY = 9;
    public const byte MSG_C2LOGIC_EXPRESS_CLEAR_ROBBERY_CD = 10;
    public const byte MSG_C2LOGIC_EXPRESS_WAR_END = 11;
    public const byte MSG_C2LOGIC_EXPRESS_GETPLAYERINFO = 12;
    public const byte MSG_LOGIC2C_EXPRESS = 65;
    public const byte MSG_LOGIC2C_EXPRESS_LIST = 1;
    public const byte MSG_LOGIC2C_EXPRESS_SELF_INFO = 2;
    public const byte MSG_LOGIC2C_EXPRESS_SPEEDUP = 3;
    public const byte MSG_LOGIC2C_EXPRESS_ADD_FIGHT_RESULT = 4;
    public const byte MSG_LOGIC2C_EXPRESS_END = 5;
    public const byte MSG_LOGIC2C_EXPRESS_UPDATE_ROBBERY_CD = 6;
    public const byte MSG_LOGIC2C_EXPRESS_ROBBERY_PROC = 7;
    public const byte MSG_LOGIC2C_EXPRESS_GETPLAYERINFO = 8;
    public const byte MSG_C2LOGIC_REWARDQUEST = 70;
    public const byte MSGC2LOGIC_QUERYREWARDQUESTDETAIL = 1;
    public const byte MSGC2LOGIC_REFRESHSTARREWARDQUEST = 2;
    public const byte MSGC2LOGIC_QSHELLOUTREWARDQUEST = 3;
    public const byte MSGC2LOGIC_ACHIEVEREWARDQUEST = 4;
    public const byte MSGC2LOGIC_ACHIEVEREWARDTURNTABLE = 5;
    public const byte MSGC2LOGIC_AUTO_UPDATE_STAR = 6;
    public const byte MSG_C2LOGIC_COPYROOM = 74;
    public const byte MSG_C2LOGIC_COPYROOM_ENTER = 1;
    public const byte MSG_C2LOGIC_COPYROOM_BUY_STRENGTH = 2;
    public const byte MSG_C2LOGIC_COPYROOM_REENTER = 3;
    public const byte MSG_C2LOGIC_COPYROOM_RAIDS = 4;
    public const byte MSG_C2LOGIC_COPYROOM_GETFASTRECORD = 5;
    public const byte MSG_C2LOGIC_COPYROOM_RUNSKILLSCRIPT = 6;
    public const byte MSG_C2LOGIC_COPYROOM_BUYGOLDROOMCOUNT = 7;
    public const byte MSG_C2LOGIC_COPYROOM_VIPBUYCOUNT = 8;
    public const byte MSG_C2LOGIC_COPYROOM_CLEARCOOLDOWN = 9;
    public const byte MSG_C2LOGIC_COPYROOM_RUN_BLOODWAR_SCRIPT = 10;
    public const byte MSG_C2LOGIC_CAMPBATTLE = 75;
    public const byte MSG_C2LOGIC_QUERYCOUNTDOWNCAMPBATTLE = 1;
    public const byte MSG_C2LOGIC_LEAVECAMPBATTLE = 2;
    public const byte MSG_LOGIC2C_MISC_ONLINEREWARDINFO = 52;
    public const byte MSG_LOGIC2C_MISC_GETONLINERESULT = 53;
    public const byte MSG_LOGIC2C_MC = 103;
    public const byte MSG_LOGIC2C_MC_LEVEL_QUERY = 1;
    public const byte MSG_LOGIC2C_MC_LEVEL_REWARD = 2;
    public const byte MSG_LOGIC2C_MC_FSTRECHARGE_QUERY = 3;
    public const byte MSG_LOGIC2C_MC_FSTRECHARGE_REWARD = 4;
    public const byte MSG_LOGIC2C_MC_LEVELFUND_PURCHASE = 5;
    public const byte MSG_LOGIC2C_MC_LEVELFUND_REWARD = 6;
    public const byte MSG_LOGIC2C_MC_LEVELFUND_RWDLIST = 7;
    public const byte MSG_LOGIC2C_MC_FSTRECHARGE_STATUS = 8;
    public const byte MSG_LOGIC2C_MC_COLLECT_LIST = 15;
    public const byte MSG_LOGIC2C_MC_COLLECT_EXCHANGE = 16;
    public const byte MSG_LOGIC2C_MC_SCRIPTURE_INFO = 17;
    public const byte MSG_LOGIC2C_MC_SCRIPTURE_SYNC = 18;
    public const byte MSG_LOGIC2C_MC_RECHARGERANK_INFO = 19;
    public const byte MSG_LOGIC2C_MC_RECHARGERANK_SELFRANK = 20;
    public const byte MSG_LOGIC2C_MC_RECHARGERANK_ROLELIST = 21;
    public const byte MSG_LOGIC2C_MC_COSTRANK_INFO = 22;
    public const byte MSG_LOGIC2C_MC_COSTRANK_SELFRANK = 23;
    public const byte MSG_LOGIC2C_MC_COSTRANK_ROLELIST = 24;
    public const byte MSG_LOGIC2C_MC_LOTTERY_ALLINFO = 27;
    public const byte MSG_LOGIC2C_MC_LOTTERY_RESULT = 28;
    public const byte MSG_LOGIC2C_MC_LOTTERY_RECORDLIST = 29;
    public const byte MSG_LOGIC2C_MC_LOTTERY_ADD = 30;
    public const byte MSG_LOGIC2C_MC_NOTIFY_ACTIVE_BUFF = 31;
    public const byte MSG_LOGIC2C_MC_ACTIVITY_BUFF = 32;
    public const byte MSG_LOGIC2C_MC_REALMONEYBUY_INFO = 33;
    public const byte MSG_LOGIC_MC_REALYMONEYBUY_UPDATE = 34;
    public const byte MSG_LOGIC_MC_SECKILL_LIST = 35;
    public const byte MSG_LOGIC_MC_SECKILL_UPDATE = 36;
    public const byte MSG_LOGIC_MC_SECKILL_BUYRETURN = 37;
    public const byte MSG_LOGIC_MC_AQUEST_LIST = 38;
    public const byte MSG_LOGIC_MC_AQUEST_GETREWARD = 39;
    public const byte MSG_LOGIC_MC_AQUEST_POINTUPDATE = 40;
    public const byte MSG_LOGIC_MC_AQUEST_TARGETCOUNTUPDATE = 41;
    public const byte MSG_LOGIC_MC_AQUEST_CLEARPLAYERDATA = 42;
    public const byte MSG_LOGIC2C_MC_CLOUDBUY_ACTIVITYINFO = 43;
    public const byte MSG_LOGIC2C_MC_CLOUDBUY_DELETEACTIVITY = 44;
    public const byte MSG_LOGIC2C_MC_CLOUDBUY_BUYRECORDLIST = 45;
    public const byte MSG_LOGIC2C_MC_CLOUDBUY_ADDBUYRECORD = 46;
    public const byte MSG_LOGIC2C_MC_CLOUDBUY_CLEARBUYRECORD = 47;
    public const byte MSG_LOGIC2C_MC_CLOUDBUY_REMAINCOUNT = 48;
    public const byte MSG_LOGIC2C_MC_CLOUDBUY_BUYRETURN = 49;
    public const byte MSG_LOGIC2C_MC_CLOUDBUY_REWARDRECORDLIST = 50;
    public const byte MSG_LOGIC2C_MC_CLOUDBUY_ADDREWARDRECORD = 51;
    public const byte MSG_LOGIC2C_MC_REALMONEY2_LIST = 52;
    public const byte MSG_LOGIC2C_MC_REALYMONEY2_UPDATE = 53;
    public const byte MSG_LOGIC2C_MC_REFRESH_GETACTIVITY = 54;
    public const byte MSG_LOGIC2C_MC_GETACTIVITY = 55;
    public const byte MSG_LOGIC2C_MC_FFZ_GOODS_SHOW = 56;
    public const byte MSG_LOGIC2C_MC_FFZ_CUMU_REWARD = 57;
    public const byte MSG_LOGIC2C_MC_FFZ_RECEIVED = 58;
    public const byte MSG_LOGIC2C_MC_FFZ_COUNT = 59;
    public const byte MSG_LOGIC2C_RECHARGE = 104;
    public const byte MSG_LOGIC2C_RECHARGE_ORDER = 1;
    public const byte MSG_LOGIC2C_COLLECT = 89;
    public const byte MSG_LOGIC2C_COLLECT_GETREWARD = 1;
    public const byte MSG_LOGIC2C_COLLECT_CHANGEVAR = 2;
    public const byte MSG_LOGIC2C_SIGN = 49;
    public const byte MSG_LOGIC2C_MONTHSIGN_GETINFO = 3;
    public const byte MSG_LOGIC2C_MONTHSIGN_DONE = 4;
    public const byte MSG_LOGIC2C_MONTHSIGN_GETEXTRAREWARD = 5;
    public const byte MSG_LOGIC2C_MONTHSIGN_CLEAR = 6;
    public const byte MSG_LOGIC2C_GODSTWILIGHT = 90;
    public const byte MSG_LOGIC2C_GODSTWILIGHT_INVITEMATCH = 3;
    public const byte MSG_LOGIC2C_GODSTWILIGHT_INVITEENTER = 4;
    public const byte MSG_LOGIC2C_GODSTWILIGHT_REPLYTEAMMODEDATA = 5;
    public const byte MSG_LOGIC2C_GODSTWILIGHT_REPLYCHALLENGEMODEDATA = 6;
    public const byte MSG_LOGIC2C_GODSTWILIGHT_REPLYKINGCHALLENGEMODEDATA = 7;
    public const byte MSG_LOGIC2C_GODSTWILIGHT_SYNCREPLYENTERSTATUS = 8;
    public const byte MSG_LOGIC2C_GODSTWILIGHT_REPLYFINALRANK = 9;
    public const byte MSG_LOGIC2C_GODSTWILIGHT_REPLYSTAGERANK = 10;
    public const byte MSG_LOGIC2C_GODSTWILIGHT_STAT = 11;
    public const byte MSG_LOGIC2C_GODSTWILIGHT_SYNCMATCHSTATUS = 13;
    public const byte MSG_C2LOGIC_ACHIEVEMENT = 78;
    public const byte MSG_C2LOGIC_ACHIEVEMENT_REWARD = 1;
    public const byte MSG_C2LOGIC_ACHIEVEMENT_CDKEY = 2;
    public const byte MSG_C2LOGIC_VITALITY_REWARD = 3;
    public const byte MSG_C2LOGIC_VITALITY_STAGE_REWARD = 4;
    public const byte MSG_C2LOGIC_SOCIAL = 79;
    public const byte MSG_C2LOGIC_SOCIAL_MOD = 1;
    public const byte MSG_C2LOGIC_MATCHROOM = 67;
    public const byte MSG_C2LOGIC_CREATEMATCH = 1;
    public const byte MSG_C2LOGIC_MATCHROOM_AGREE = 2;
    public const byte MSG_C2LOGIC_MATCHROOM_ENTER_ACK = 3;
    public const byte MSG_C2LOGIC_MATCHROOM_CANCEL = 4;
    public const byte MSG_C2LOGIC_MATCHROOM_ENTER_SINGLE = 5;
    public const byte MSG_C2LOGIC_MATCHROOM_JOIN = 6;
    public const byte MSG_C2LOGIC_MATCHROOM_TEAMENTER = 7;
    public const byte MSG_C2LOGIC_TOTEM = 80;
    public const byte MSG_C2LOGIC_RUNE_EQUIP = 1;
    public const byte MSG_C2LOGIC_RUNE_DECOMPOSE = 2;
    public const byte MSG_C2LOGIC_RUNE_EXCHANGE = 3;
    public const byte MSG_C2LOGIC_RUNE_LOTTERY = 4;
    public const byte MSG_C2LOGIC_RUNE_UPGRADE = 5;
    public const byte MSG_C2LOGIC_RUNE_COMPOSE = 6;
    public const byte MSG_C2LOGIC_GETFIGHTPOWER = 2;
    public const byte MSG_LOGIC2C_GETFIGHTPOWER = 2;
    public const byte MSG_LOGIC2C_TOTALFIGHTPOWER = 3;
    public const byte MSG_C2LOGIC_FVF = 82;
    public const byte MSG_C2LOGIC_FVF_QUERYINFO = 1;
    public const byte MSG_C2LOGIC_FVF_QUERYMEMBERLIST = 2;
    public const byte MSG_C2LOGIC_FVF_APPOINT = 3;
    public const byte MSG_C2LOGIC_FVF_WORSHIP = 4;
    public const byte MSG_C2LOGIC_FVF_REWARDGIFT = 5;
    public const byte MSG_C2LOGIC_FVF_LEAVECOPY = 6;
    public const byte MSG_C2LOGIC_FVF_GOTOKINGCITY = 7;
    public const byte MSG_C2LOGIC_FVF_LEFTTIME = 8;
    public const byte MSG_LOGIC2C_COMPARE_OHTER_INFO = 5;
    public const byte MSG_C2LOGIC_FVE = 93;
    public const byte MSG_C2LOGIC_FVE_GETRANK = 1;
    public const byte MSG_C2LOGIC_FVE_GETREWARD = 2;
    public const byte MSG_C2LOGIC_FVE_ENTERROOM = 3;
    public const byte MSG_C2LOGIC_MISC_TIPSUCCESS = 26;
    public const byte MSG_C2LOGIC_COLLECT = 89;
    public const byte MSG_C2LOGIC_COLLECT_GETREWARD = 1;
    public const byte MSG_C2LOGIC_SIGN = 49;
    public const byte MSG_C2LOGIC_MONTHSIGN_GETINFO = 3;
    public const byte MSG_C2LOGIC_MONTHSIGN_DO = 4;
    public const byte MSG_C2LOGIC_MONTHSIGN_GETEXTRAREWARD = 5;
    public const byte MSG_C2LOGIC_PVP = 109;
    public const byte MSG_C2LOGIC_PVP_GETMAININFO = 1;
    public const byte MSG_C2LOGIC_PVP_GETREWARD = 2;
    public const byte MSG_C2LOGIC_MC = 103;
    public const byte MSG_C2LOGIC_MC_LEVEL_QUERY = 1;
    public const byte MSG_C2LOGIC_MC_LEVEL_REWARD = 2;
    public const byte MSG_C2LOGIC_MC_FSTCHARGE_QUERY = 3;
    public const byte MSG_C2LOGIC_MC_FSTCHARGE_REWARD = 4;
    public const byte MSG_C2LOGIC_MC_LEVELFUND_PURCHASE = 5;
    public const byte MSG_C2LOGIC_MC_LEVELFUND_REWARD = 6;
    public const byte MSG_C2LOGIC_MC_COLLECT_EXCHANGE = 9;
    public const byte MSG_C2LOGIC_MC_SCRIPTURE_QUESTINFO = 10;
    public const byte MSG_C2LOGIC_MC_SCRIPTURE_GETREWARD = 11;
    public const byte MSG_C2LOGIC_MC_RECHARGERANK_QUESTRANK = 12;
    public const byte MSG_C2LOGIC_MC_RECHARGERANK_GETREWARD = 13;
    public const byte MSG_C2LOGIC_MC_COSTRANK_QUESTRANK = 14;
    public const byte MSG_C2LOGIC_MC_COSTRANK_GETREWARD = 15;
    public const byte MSG_C2LOGIC_MC_LOTTERY_ONE = 17;
    public const byte MSG_C2LOGIC_MC_ACTIVE_BUFF = 18;
    public const byte MSG_C2LOGIC_MC_AQUEST_GETREWARD = 21;
    public const byte MSG_C2LOGIC_MC_QUEST_REALMONEYBUY = 19;
    public const byte MSG_C2LOGIC_DAY7 = 108;
    public const byte MSG_C2LOGIC_DAY7_LIST = 1;
    public const byte MSG_C2LOGIC_DAY7_REWARD = 2;
    public const byte MSG_LOGIC2C_DAY7 = 108;
    public const byte MSG_LOGIC2C_DAY7_LIST = 1;
    public const byte MSG_LOGIC2C_DAY7_REWARD = 2;
    public const byte MSG_LOGIC2C_DAY7_NOTIFY = 3;
    public const byte MSG_LOGIC2C_DAY7_UPDATE = 4;
    public const byte MSG_LOGIC2C_DAY7_UNLOCKDAY = 5;
    public const byte MSG_LOGIC2C_DAY7_REWARDDAYLIST = 6;
    public const byte MSG_C2LOGIC_MEDAL = 110;
    public const byte MSG_C2LOGIC_MEDAL_LEVELUP = 1;
    public const byte MSG_LOGIC2C_MEDAL = 110;
    public const byte MSG_LOGIC2C_MEDAL_LEVELUP = 1;
    public const byte MSG_C2LOGIC_NEWAREAGIFT_GET = 58;
    public const byte MSG_LOGIC2C_NEWAREAGIFT_INFO = 74;
    public const byte MSG_LOGIC2C_NEWAREAGIFT_RETURN = 75;
    public const byte MSG_LOGIC2C_NEWAREAGIFT_UNLOCKDAY = 78;
    public const byte MSG_C2LOGIC_BEGINACT = 118;
    public const byte MSG_C2LOGIC_BEGINACT_QUERYINFO = 1;
    public const byte MSG_C2LOGIC_BEGINACT_REWARD = 2;
    public const byte MSG_LOGIC2C_BEGINACT = 118;
    public const byte MSG_LOGIC2C_BEGINACT_INFO = 1;
    public const byte MSG_LOGIC2C_BEGINACT_REWARD = 2;
    public const byte MSG_LOGIC2C_BEGINACT_RANKINFO = 3;
    public const byte MSG_LOGIC2C_BEGINACT_REDPIONT_NOTICE = 4;
    public const byte MSG_C2LOGIC_RECHARGE = 104;
    public const byte MSG_C2LOGIC_RECHARGE_BUY = 1;
    public const byte MSG_LOGIC2C_MISC_FIRSTREWARDINFO = 65;
    public const byte MSG_C2LOGIC_MISC_GETFIRSTONLINEREWARD = 25;
    public const byte MSG_LOGIC2C_OFFLINETIMEFOREXP_INFO = 69;
    public const byte MSG_LOGIC2C_OFFLINETIMEFOREXP_RETURNINFO = 71;
    public const byte MSG_C2LOGIC_OFFLINETIMEFOREXP_ADDEXP = 55;
    public const byte MSG_LOGIC2C_EXPROOMBOX = 88;
    public const byte MSG_C2LOGIC_MISC_EXPROOMBOXRETURN = 63;
    public const byte MSG_C2LOGIC_GODSTWILIGHT = 90;
    public const byte MSG_C2LOGIC_GODSTWILIGHT_STARTMATCH = 1;
    public const byte MSG_C2LOGIC_GODSTWILIGHT_ENDMATCH = 2;
    public const byte MSG_C2LOGIC_GODSTWILIGHT_REPLYMATCH = 3;
    public const byte MSG_C2LOGIC_GODSTWILIGHT_REPLYENTER = 4;
    public const byte MSG_C2LOGIC_GODSTWILIGHT_REQTEAMMODEDATA = 5;
    public const byte MSG_C2LOGIC_GODSTWILIGHT_REQCHALLENGEMODEDATA = 6;
    public const byte MSG_C2LOGIC_GODSTWILIGHT_REQKINGCHALLENGEMODEDATA = 7;
    public const byte MSG_C2LOGIC_GODSTWILIGHT_REQFINALRANK = 9;
    public const byte MSG_C2LOGIC_GODSTWILIGHT_REQSTAGERANK = 10;
    public const byte MSG_C2LOGIC_GODSTWILIGHT_WORSHIP = 12;
    public const byte MSG_C2LOGIC_PRE = 84;
    public const byte MSG_C2LOGIC_CFG_QUESTCUMURECHARGEINFO = 1;
    public const byte MSG_C2LOGIC_CFG_GETCUMURECHARGEREWARD = 2;
    public const byte MSG_C2LOGIC_PRE_SPECIALQUEST_GETREWARD = 2;
    public const byte MSG_C2LOGIC_PRE_SPECIALQUEST_GETTOTALREWARD = 3;
    public const byte MSG_C2LOGIC_PRE_QUESTCOSTRECHARGEINFO = 11;
    public const byte MSG_C2LOGIC_PRE_GETCOSTRECHARGEREWARD = 12;
    public const byte MSG_C2LOGIC_PRE_BUYPRIVILEGEGOODS = 13;
    public const byte MSG_C2LOGIC_PRE_GETCUMURECHARGEREWARD = 11;
    public const byte MSG_C2LOGIC_PRE_QUESTCUMURECHARGEINFO = 14;
    public const byte MSG_C2LOGIC_PRE_QUESTCUMUCOSTINFO = 15;
    public const byte MSG_C2LOGIC_PRE_GETCUMUCOSTREWARD = 16;
    public const byte MSG_LOGIC2C_MISC_GETZONEINFO = 30;
    public const byte MSG_C2LOGIC_MISC_GETZONEINFO = 31;
    public const byte MSGLOGIC2C_PLAYER_AUTOATTACK = 184;
    public const byte MSG_LOGIC2C_MISC_CHAT_CLICK = 31;
    public const byte MSGLOGIC2C_PLAYER_GUIDE = 186;
    public const byte MSG_C2LOGIC_ASKANSWER = 22;
    public const byte MSG_C2LOGIC_ASKANSWER_QUEST = 1;
    public const byte MSG_C2LOGIC_ASKANSWER_CHOOSE = 2;
    public const byte MSG_LOGIC2C_ASKANSWER = 22;
    public const byte MSG_LOGIC2C_ASKANSWER_INFO = 1;
    public const byte MSG_LOGIC2C_ASKANSWER_RESULT = 2;
    public const byte MSG_C2LOGIC_FAMILY_DEPOT_QUESTLIST = 100;
    public const byte MSG_C2LOGIC_FAMILY_DEPOT_DONATE = 101;
    public const byte MSG_C2LOGIC_FAMILY_DEPOT_EXCHANGE = 102;
    public const byte MSG_C2LOGIC_FAMILY_DEPOT_DELETELIST = 103;
    public const byte MSG_LOGIC2C_FAMILY_DEPOT_SENDLIST = 55;
    public const byte MSG_LOGIC2C_FAMILY_DEPOT_UPDATE = 56;
    public const byte MSG_LOGIC2C_FAMILY_DEPOT_SHOWREMOVE = 57;
    public const byte MSG_C2LOGIC_LEAGUE_WAR = 128;
    public const byte MSG_C2LOGIC_LEAGUE_WAR_SCREEN = 1;
    public const byte MSG_C2LOGIC_LEAGUE_WAR_UNION = 2;
    public const byte MSG_C2LOGIC_LEAGUE_WAR_UNION_OPERATE = 3;
    public const byte MSG_C2LOGIC_LEAGUE_WAR_UNION_CANCEL = 4;
    public const byte MSG_C2LOGIC_LEAGUE_WAR_MESSAGE = 5;
    public const byte MSG_C2LOGIC_LEAGUE_WAR_DELETE_MESSAGE = 6;
    public const byte MSG_C2LOGIC_LEAGUE_WAR_DECLARATION = 7;
    public const byte MSG_C2LOGIC_LEAGUE_WAR_ENTER = 8;
    public const byte MSG_C2LOGIC_LEAGUE_MOVE_TO_NPC = 9;
    public const byte MSG_C2LOGIC_LEAGUE_USE_SKILL = 10;
    public const byte MSG_C2LOGIC_CLIENTSWITCH_QUEST = 103;
    public const byte MSG_LOGIC2C_CLIENTSWITCH_INFO = 197;
    public const byte MSG_LOGIC2C_MISC_OPEN_TREASUREBOX = 108;
    public const byte MSG_C2LOGIC_MISC_CHOOSEGOODS = 81;
    public const byte MSG_C2LOGIC_REDPACKET_GETINFO = 2;
    public const byte MSG_C2LOGIC_GETREDPACKET = 3;
    public const byte MSG_LOGIC2C_REDPACKET_STATE = 3;
    public const byte MSG_LOGIC2C_REDPACKET_RESULT = 4;
    public const byte MSG_LOGIC2C_REDPACKET_RECEIVED = 5;
    public const byte MSG_LOGIC2C_REDPACKET_NOTICE = 6;
    public const byte MSG_LOGIC2C_REDPACKET_SENDCOUNT = 7;
    public const byte MSG_LOGIC2C_STIGMATA = 126;
    public const byte MSG_LOGIC2C_STIGMATA_LEVELEXP = 1;
    public const byte MSG_LOGIC2C_STIGMATA_STOREHP = 2;
    public const byte MSG_LOGIC2C_STIGMATA_STAREXP = 3;
    public const byte MSG_LOGIC2C_STIGMATA_SKILLUP = 4;
    public const byte MSG_LOGIC2C_STIGMATA_LEVELUP_RETURN = 5;
    public const byte MSG_LOGIC2C_STIGMATA_STARUP_RETURN = 6;
    public const byte MSG_C2LOGIC_STIGMATA = 126;
    public const byte MSG_C2LOGIC_STIGMATA_LEVELUP = 1;
    public const byte MSG_C2LOGIC_STIGMATA_DUST_DECOMPOSE = 2;
    public const byte MSG_C2LOGIC_STIGMATA_STARUP = 3;
    public const byte MSG_C2LOGIC_STIGMATA_SKILLUP = 4;
    public const byte MSG_C2LOGIC_SHENGWU = 129;
    public const byte MSG_C2LOGIC_SHENGWU_ACTIVATE = 1;
    public const byte MSG_C2LOGIC_SHENGWU_DECOMPOSE = 2;
    public const byte MSG_C2LOGIC_SHENGWU_LVUP = 3;
    public const byte MSG_C2LOGIC_SHENGWU_HUANLING = 4;
    public const byte MSG_LOGIC2C_SHENGWU = 129;
    public const byte MSG_LOGIC2C_SHENGWU_ACTIVATE = 1;
    public const byte MSG_LOGIC2C_SHENGWU_LVUP = 2;
    public const byte MSG_LOGIC2C_SHENGWU_HUANLING = 3;
    public const byte MSG_LOGIC2C_SHENGWU_DECOMPOSE = 4;
    public const byte MSG_C2LOGIC_SPEC = 131;
    public const byte MSG_C2LOGIC_ZHULING_LEVUEUP = 1;
    public const byte MSG_C2LOGIC_SPEC_LEVUEUP = 2;
    public const byte MSG_C2LOGIC_FUBEN_JOIN = 3;
    public const byte MSG_C2LOGIC_FUBEN_SAODANG = 4;
    public const byte MSG_LOGIC2C_SPEC = 131;
    public const byte MSG_LOGIC2C_ZHULING_LEVEUP_RETURN = 1;
    public const byte MSG_LOGIC2C_SPEC_LEVEUP_RETURN = 2;
    public const byte MSG_LOGIC2C_FUBEN_LEAVE_RETURN = 3;
    public const byte MSG_LOGIC2C_FUBEN_SAODANG_RETURN = 4;
    public const byte MSG_C2LOGIC_ACTIVITYSHOP_BUG = 106;
    public const byte MSG_LOGIC2C_ACTIVITYSHOP_OPEN = 205;
    public const byte MSG_LOGIC2C_ACTIVITYSHOP_UPDATE = 206;
    public const byte MSG_LOGIC2C_RANDBOSSPOS_LIST = 207;
    public const byte MSG_LOGIC2C_FENGYIN_INFO = 208;
    public const byte MSG_LOGIC2C_INVITECODE_INFO = 209;
    public const byte MSG_LOGIC2C_INVITECODE_BINDRESULT = 210;
    public const byte MSG_LOGIC2C_INVITECODE_ADDPLAYER = 211;
    public const byte MSG_LOGIC2C_INVITECODE_REWARDLIST = 212;
    public const byte MSG_LOGIC2C_INVITECODE_ADDREWARD = 213;
    public const byte MSG_LOGIC2C_INVITECODE_GETREWARDRESULT = 214;
    public const byte MSG_C2LOGIC_MISC_COLLECTACCOUNTINFO = 84;
    public const byte MSG_C2LOGIC_NRELATION_INTIMACY = 19;
    public const byte MSG_C2LOGIC_NRELATION_FLOWER_ADD_INTIMACY = 20;
    public const byte MSG_LOGIC2C_NRELATION_INTIMACY = 24;
    public const byte MSG_LOGIC2C_NRELATION_UPDATE_INTIMACY = 25;
    public const byte MSG_C2LOGIC_EQUIP_SPLIT = 2;
    public const byte MSG_C2LOGIC_MSERVERANSWER = 127;
    public const byte MSG_C2LOGIC_MSERVERANSWER_SELECT = 1;
    public const byte MSG_LOGIC2C_MSERVERANSWER = 127;
    public const byte MSG_LOGIC2C_MSERVERANSWER_RANKLIST = 1;
    public const byte MSG_LOGIC2C_MSERVERANSWER_SELFINFO = 2;
    public const byte MSG_LOGIC2C_MSERVERANSWER_QUESTION = 3;
    public const byte MSG_LOGIC2C_MSERVERANSWER_SUPPORT = 4;
    public const byte MSG_LOGIC2C_MSERVERANSWER_SELECTRESULT = 5;
    public const byte MSG_C2LOGIC_SEAL = 130;
    public const byte MSG_C2LOGIC_SEAL_LEVELUP = 1;
    public const byte MSG_C2LOGIC_SEAL_USE = 2;
    public const byte MSG_C2LOGIC_SEAL_QUEST_INFO = 3;
    public const byte MSG_LOGIC2C_SEAL = 130;
    public const byte MSG_LOGIC2C_SEAL_LEVELUP = 1;
    public const byte MSG_LOGIC2C_SEAL_USE = 2;
    public const byte MSG_LOGIC2C_SEAL_INFO = 3;
    public const byte MSG_C2LOGIC_CHARM_VALUE = 132;
    public const byte MSG_C2LOGIC_CHARM_THUMB_UP = 1;
    public const byte MSG_C2LOGIC_PLACE_FLOWERS = 2;
    public const byte MSG_C2LOGIC_THROW_EGG = 3;
    public const byte MSG_LOGIC2C_CHARM_VALUE = 132;
    public const byte MSG_LOGIC2C_CHARM_THUMB_UP_RETURN = 1;
    public const byte MSG_LOGIC2C_PLACE_FLOWERS_RETURN = 2;
    public const byte MSG_C2LOGIC_POKEDEX = 134;
    public const byte MSG_C2LOGIC_POKEDEX_LEVELUP = 1;
    public const byte MSG_C2LOGIC_POKEDEX_BUY = 2;
    public const byte MSG_C2LOGIC_POKEDEX_SALE = 3;
    public const byte MSG_C2LOGIC_POKEDEX_BUY_OPEN = 4;
    public const byte MSG_C2LOGIC_POKEDEX_SKILL_LEVELUP = 5;
    public const byte MSG_LOGIC2C_POKEDEX = 134;
    public const byte MSG_LOGIC2C_POKEDEX_LEVELUP = 1;
    public const byte MSG_LOGIC2C_POKEDEX_BUY = 2;
    public const byte MSG_LOGIC2C_POKEDEX_SALE = 3;
    public const byte MSG_LOGIC2C_POKEDEX_STAGE = 4;
    public const byte MSG_LOGIC2C_POKEDEX_BUY_OPEN = 5;
    public const byte MSG_LOGIC2C_POKEDEX_SKILL_LEVEL_UP = 6;
    public const byte MSG_C2LOGIC_ELESKILL = 135;
    public const byte MSG_C2LOGIC_ELESKILL_INLAY = 1;
    public const byte MSG_C2LOGIC_ELESKILL_DECOMPOSE = 2;
    public const byte MSG_C2LOGIC_ELESKILL_REMOVE = 3;
    public const byte MSG_C2LOGIC_ELESKILL_INTENSIFY = 4;
    public const byte MSG_LOGIC2C_ELESKILL = 135;
    public const byte MSG_LOGIC2C_ELESKILL_INLAY = 1;
    public const byte MSG_LOGIC2C_ELESKILL_DECOMPOSE = 2;
    public const byte MSG_LOGIC2C_ELESKILL_REMOVE = 3;
    public const byte MSG_LOGIC2C_ELESKILL_INTENSIFY = 4;
    public const byte MSG_LOGIC2C_ELESKILL_GETRUNE = 5;
    public const byte MSG_LOGIC2C_ELESKILL_ACTIVE = 6;
}
