using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DataManager's state, its Init (IManager) and its first load. The other partial files read and
/// write these fields.
/// </summary>
public partial class DataManager : UnitySingleton<DataManager>, IManager
{
    #region AppConfig and notices (DataManager.cs)
    /// <summary>
    /// PlayerPrefs key of the last downloaded AppConfig, kept as XML text.
    /// </summary>
    const string Key_MyLastApp = "Key_MyLastApp";

    public static XMLAppConfig AppConfig = null;
    /// <summary>
    /// Set when AppConfig could not be read (outside Development builds); UICheckData then offers a
    /// retry.
    /// </summary>
    public static bool bAppConfigFailed = false;
    /// <summary>
    /// Which AppConfig address the next read uses: the main one first, then the back-up one, in
    /// turn.
    /// </summary>
    public static bool ReadAppConfigNormalAddress = true;
    static XMLAppConfig _NoticeConfig = null;
    static Dictionary<int, NoticeInfo> notices = new Dictionary<int, NoticeInfo>();
    bool ReadNoticeSuccess = false;
    #endregion

    #region language
    /// <summary>
    /// The base tips read before the data bundles, by locale code ("languagebase3" gives "3").
    /// </summary>
    Dictionary<string, List<Tip>> basetips = new Dictionary<string, List<Tip>>();
    /// <summary>
    /// Every tip by id: the base tips first, then the "language" bundle.
    /// </summary>
    public Dictionary<int, string> LanguageData = new Dictionary<int, string>();
    int languageCount = 0;
    int tempNum = 0;
    public MyWords words = null;
    #endregion

    #region data loading
    /// <summary>
    /// Bundles of data loaded; LoadOver wants 9 (words, monster, monsterconfing, buff, skill,
    /// language, goods, other, maps).
    /// </summary>
    public static int unity3dCount = 0;
    /// <summary>
    /// "other" tables not yet dispatched.
    /// </summary>
    int other_count = 0;
    #endregion

    #region config tables (the "other" bundle's handlers set these)
    public XMLOccstageup AwakeConfig = null;
    public XMLBeginActive BeginActiveConfig = null;
    public BuildingConfig BuildC = null;
    public MExConfig ExMaterialsC = null;
    public XMLFaceBookInConfig FaceBookInConfig = null;
    public Dictionary<int, FunctionLimit> FunctionLimitIndex = null;
    public XMLKfBattleField KfBattleFieldConfig = null;
    public Dictionary<uint, List<TransmitItem>> MapTransmitInfo = null;
    public Dictionary<string, PosItem> MonsterPosList = null;
    public XMLSuit MySuitConfig = null;
    public XMLTeam MyTeamConfig = null;
    public SpiritlistConfig SLConfig = null;
    public XMLSealChange SealChangeConfig = null;
    public Dictionary<int, bool> ShowImmediately = null;
    public Dictionary<int, FunctionLimit> UILimitIndex = null;
    public GoodsStar _StarActivate = null;
    public AchievementConfig achieveConfig = null;
    public AdventureConfig adventureConfig = null;
    public AlchemyConfig alchemyConfig = null;
    public TreasuresConfig ancientreasuresC = null;
    public ArenaConfig arenaConfig = null;
    public ArenaPVPConfig arenaPVPConfig = null;
    public AuctionConfig auctionConfig = null;
    public BattleConfig battleConfig = null;
    public WorldBossConfig bossConfig = null;
    public CarriageConfig carriageConfig = null;
    public XMLCharmValueConfig charmValueConfig = null;
    public XMLDevilSealedConfig devilSealedConfig = null;
    public ShenShouConfig dogzConfig = null;
    public DrawingHCConfig drawingConfig = null;
    public ElderConfig elderC = null;
    public EnchantConfig enchantConfig = null;
    public XMLEquipactiveConfig equipactiveConfig = null;
    public XMLFightPowerConfig fightPowerConfig = null;
    public ForgingConfig forgingConfig = null;
    public GoodSpolish goodRecastinfo = null;
    public InlayConfig inlayConfig = null;
    public InvitationConfig invitationConfig = null;
    public XMLLinkConfig links_info = null;
    public LoadingTips loadingTipsList = null;
    public LotteryConfig lotteryConfig = null;
    public MallConfig mallConfig = null;
    public MineConfig mineConfig = null;
    public MiscConfig miscConfig = null;
    public talentskillconfig myTalents = null;
    public NoGoodConfig noGoodConfig = null;
    public PetConfig petBaseConfig = null;
    public PetGenieConfig pgenie = null;
    public PKConfig pkInfo = null;
    public RechargeConfig rechargeConfig = null;
    public RecommandPointConfig recommandCon = null;
    public SagecraftConfig refineConfig = null;
    public RideConfig rideSysConfig = null;
    public XMLRoomConfig roomConfig = null;
    public ShengHenConfig shConfig = null;
    public ShengwuConfig shengwuConfig = null;
    public StrongerDetail strongDetailConfig = null;
    public StrongerConfig strongerConfig = null;
    public ThousandConfig thousandConfig = null;
    public TotemCon totemC = null;
    public XMLTuJianConfig tuJianConfig = null;
    public Dictionary<int, List<GoodUpgradeInfo>> upGradeInfo = null;
    public UpgradeConfig upgradeConfig = null;
    public XmlVitalityConfig vatalityTemp = null;
    public WingConfig wingConfig = null;
    public XMLBeginGift xmlBeginGift = null;
    public XMLEquFoundry xmlEquFoundry = null;
    public XMLPeiShiAdd xmlPeiShiAdd = null;
    public XMLViiTarget xmlviiTarget = null;
    public XMLVip xmlvip = null;
    public XMLYsSkillConfig ysSkillConfig = null;
    public ZhuanJingConfig zhuanjingConfig = null;
    public List<PKBuff> pkbuff = new List<PKBuff>();
    public List<NewFunction> newFunction = new List<NewFunction>();
    /// <summary>
    /// The previews not finished yet, and the finished ones waiting to be shown.
    /// </summary>
    public List<NewFunction> NeedSearchList = new List<NewFunction>();
    Queue<int> nowFinishNewFuncitonQueue = new Queue<int>();
    public int newFunctionID = 0;
    #endregion

    #region selection and boss drops (DataManager.cs)
    bool bDatatInitialize = false;
    /// <summary>
    /// Boss drops by boss id.
    /// </summary>
    Dictionary<uint, List<uint>> bossDrop = new Dictionary<uint, List<uint>>();
    /// <summary>
    /// Frames left until the selected players are checked again.
    /// </summary>
    int checkSelectTime = 10;
    public Dictionary<int, List<ShapePos>> mapShapePos = new Dictionary<int, List<ShapePos>>();
    List<uint> NowSelectBuildList = new List<uint>();
    List<uint> NowSelectMonsterList = new List<uint>();
    List<uint> NowSelectPlayerList = new List<uint>();
    /// <summary>
    /// When each selected building / player was selected (server time).
    /// </summary>
    Dictionary<uint, ulong> SelectBuildTime = new Dictionary<uint, ulong>();
    Dictionary<uint, ulong> SelectPlayerTime = new Dictionary<uint, ulong>();
    List<TradeOccupiedInfo> TradeOccupiedIC = new List<TradeOccupiedInfo>();
    public List<UserXYInfo> userXYList = null;
    #endregion

    #region legend, additions, VIP, cloud buy, world boss (DataManager.AdditionsVipBosses.cs)
    public AddtionConfig addtc = null;
    Dictionary<int, AddtionCInfo> addtionIndex = new Dictionary<int, AddtionCInfo>();
    List<GameBasePropertyInfo> gameBaseProList = null;
    List<LegendPurple> legendC = null;
    List<JuebanPurple> JueInfoL = null;
    List<JuebanProperty> JueBanL = null;
    List<OrnamentLegend> PeiShiLegend = null;
    public List<CloudBuyLogInfo> cloudBuyLogs = new List<CloudBuyLogInfo>();
    public List<string> CloudBuyPlayers = new List<string>();
    public MSGS2C_MC_CLOUDBUY_ACTIVITYINFO cloudBuyServerInfo = null;
    /// <summary>
    /// Names of the players who joined the leader war, by id.
    /// </summary>
    Dictionary<uint, string> leaderwarjoinplayers = new Dictionary<uint, string>();
    public int MineTiredAddNum = 0;
    public int WorldBossTiredAddNum = 0;
    public List<_BackSInfo> MyBackSData = new List<_BackSInfo>();
    OfflineInfo offline = null;
    public List<OneShenMo> shenMoConfigs = new List<OneShenMo>();
    Dictionary<int, TargetInfo> viiTargets = new Dictionary<int, TargetInfo>();
    static Dictionary<int, VipInfo> vips = new Dictionary<int, VipInfo>();
    #endregion

    #region pets, talents, skills, spirits, totems (DataManager.PetsSkillsTotems.cs)
    Dictionary<int, MyTalentSkill> DicMyTalent = new Dictionary<int, MyTalentSkill>();
    public List<MedalInfo> medalInfo = null;
    MolConfig molConfig = null;
    /// <summary>
    /// The spirits by their index (MolDInfo.GIndex).
    /// </summary>
    Dictionary<int, MolDInfo> myMolInfoList = new Dictionary<int, MolDInfo>();
    /// <summary>
    /// Experience of the three pet drugs (petmisc's EP1..EP3).
    /// </summary>
    public int[] PetDrugExp = new int[3];
    List<PetEquipInfo> petEquips = new List<PetEquipInfo>();
    List<PetFeedInfo> petFeeds = new List<PetFeedInfo>();
    Dictionary<uint, OnePetInfo> PetsIndex = new Dictionary<uint, OnePetInfo>();
    List<PetTalentInfo> petTalentIndex = new List<PetTalentInfo>();
    Dictionary<int, SkillOne> SkillIndex = new Dictionary<int, SkillOne>();
    Dictionary<int, TotemRuneInfo> totemRunes = new Dictionary<int, TotemRuneInfo>();
    #endregion

    #region guide, rooms, level table, story dialogue (DataManager.GuideRoomsLanguage.cs)
    Dictionary<int, GuideData> GuideDataList = new Dictionary<int, GuideData>();
    /// <summary>
    /// Guide index by "TriggerType_Trigger".
    /// </summary>
    Dictionary<string, int> GuideIndexList = new Dictionary<string, int>();
    public List<GuideRangeInfo> GuideRangeList = new List<GuideRangeInfo>();
    List<SkillGuideData> skillGuideList = null;
    /// <summary>
    /// Room search: the last search time, whether one is waiting, and what it looks for.
    /// </summary>
    float lastRoomFindTime = 0;
    bool up_room_find = false;
    public int roomTargetNum = 0;
    public string roomTargetStr = string.Empty;
    public int PlayerRoomIndex = 0;
    public byte PlayerRoomIsFirst = 0;
    public List<Room_List> roomList = null;
    /// <summary>
    /// Total experience of each role level.
    /// </summary>
    public Dictionary<int, ulong> RolelV = new Dictionary<int, ulong>();
    public MSGS2C_MC_REALMONEYBUY_INFO serverZGMsg = null;
    Dictionary<int, List<TalkChat>> talkMovieList = new Dictionary<int, List<TalkChat>>();
    #endregion

    #region misc table, things to do, mining, level fund (DataManager.MiningThingsToDo.cs)
    List<CreateRInfo> createRoleOccInfo = null;
    public int CurAllPoint = 0;
    Dictionary<string, MonsterMInfo> DicMonsterMInfo = new Dictionary<string, MonsterMInfo>();
    List<GameCanDoInfo> GameCanDoList = null;
    List<GameCanDoInfo> nowCanDoList = new List<GameCanDoInfo>();
    public List<MineServerActiveList> mineActList = new List<MineServerActiveList>();
    public List<MineServerAwardList> mineAwardList = new List<MineServerAwardList>();
    PackageConfig pakageC = null;
    public MSGS2C_MISC_LVFUND_STATUS serverGrandInfo = null;
    public MyShopTagM shopTagConfig = null;
    #endregion

    #region index tables, monsters, titles, open-server events (DataManager.TitlesModelsMonsters.cs)
    List<int> bloodDrop = new List<int>();
    /// <summary>
    /// Character model parts by (occupation, part) keys.
    /// </summary>
    Dictionary<int, SimpEquip> ChaEquip = new Dictionary<int, SimpEquip>();
    Dictionary<int, int> ChaHeads = new Dictionary<int, int>();
    Dictionary<int, string> ChaName = new Dictionary<int, string>();
    Dictionary<int, string> IconSet = new Dictionary<int, string>();
    Dictionary<int, string> mapSet = new Dictionary<int, string>();
    Dictionary<int, string> ModelSet = new Dictionary<int, string>();
    Dictionary<int, string> SoundSet = new Dictionary<int, string>();
    Dictionary<int, string> textureSet = new Dictionary<int, string>();
    Dictionary<int, RoleSoundData> RoleSoundSet = new Dictionary<int, RoleSoundData>();
    List<OccEquipIcon> occEquipIcon = null;
    public TransferInfo transferInfo = null;
    public List<KnightInfo> knightInfoList = null;
    public List<RoleTitleInfo> roleTitleIndex = new List<RoleTitleInfo>();
    public List<RankTitleServerInfo> rankTitleList = new List<RankTitleServerInfo>();
    /// <summary>
    /// The monsters by original name, with the name/index maps and the class HP and kind text.
    /// </summary>
    public Dictionary<string, MonsterBase> MonsterList = new Dictionary<string, MonsterBase>();
    Dictionary<uint, string> MonsterListIndex = new Dictionary<uint, string>();
    Dictionary<string, uint> MonsterListName = new Dictionary<string, uint>();
    Dictionary<int, int> MonsterListClass = new Dictionary<int, int>();
    Dictionary<int, int> MonsterListKind = new Dictionary<int, int>();
    public int nCurTotalPoint = 0;
    public uint nStartTime = 0;
    public uint nEndTime = 0;
    public List<ActiveServerList> SerActiveList = new List<ActiveServerList>();
    public List<RewardServerList> SerRewardList = new List<RewardServerList>();
    #endregion

    #region actions, buffs, skills, matching, battleground (DataManager.ActionsBuffsSkills.cs)
    static Dictionary<int, MyActionInfo> actions = new Dictionary<int, MyActionInfo>();
    static Dictionary<int, int> actions_hash_id = new Dictionary<int, int>();
    Dictionary<int, BuffData> BuffDatas = new Dictionary<int, BuffData>();
    public List<int> AutoUseSkillList = new List<int>();
    public List<int> mainPlayerSkillList = new List<int>();
    public Dictionary<int, SkillInfo> mianPlayerSkillIndex = new Dictionary<int, SkillInfo>();
    List<int> SkillListByMain = new List<int>();
    public Dictionary<uint, Dictionary<int, List<AreaItem>>> MapAreaInfo = new Dictionary<uint, Dictionary<int, List<AreaItem>>>();
    public MatchState matchState = MatchState.MatchState_Free;
    public GameMatchType matchType = GameMatchType.MatchType_NULL;
    public int MatchType = 0;
    public int MatchTime = 0;
    public ulong matchBeginTime = 0;
    public int matchEndTime = 0;
    public int matchRoomID = 0;
    public int matchSuccess = 0;
    public int playerNum = 0;
    public uint LeaderID = 0;
    public int PlayerRoomMatchIndex = 0;
    public int battleMapID = 0;
    public MSGS2C_BATTLE_MATCHINFO battleMatchiInfo = null;
    public MSGS2C_BATTLE_INVITEENTER battleMatchSuccess = null;
    public Dictionary<uint, Vector3> WarPlayerPos = new Dictionary<uint, Vector3>();
    public Dictionary<uint, CrystalWar> WarPlayerTemInfo = new Dictionary<uint, CrystalWar>();
    /// <summary>
    /// End time of each challenge-room stage.
    /// </summary>
    public Dictionary<int, uint> ChallRoomAllStage = new Dictionary<int, uint>();
    #endregion

    #region function limits, forging, magic (DataManager.FunctionLimitsForging.cs)
    /// <summary>
    /// Whether the function limits apply; the server's notice toggles it.
    /// </summary>
    public bool bLimitFunction = true;
    /// <summary>
    /// Forging equipment by occupation, level, quality and position.
    /// </summary>
    Dictionary<int, Dictionary<int, Dictionary<int, Dictionary<int, int>>>> forgingEquipList = new Dictionary<int, Dictionary<int, Dictionary<int, Dictionary<int, int>>>>();
    public List<MagicInfo> magicInfo = new List<MagicInfo>();
    #endregion

    #region achievements, friends, invitations, player reset (DataManager.AchievementsFriends.cs)
    /// <summary>
    /// Achievement lists by attain type and sub type.
    /// </summary>
    Dictionary<int, Dictionary<int, List<AchieveList>>> achieve = new Dictionary<int, Dictionary<int, List<AchieveList>>>();
    List<int> achieveKeyList = new List<int>();
    Dictionary<int, AchieveList> achieveList = new Dictionary<int, AchieveList>();
    Dictionary<int, Dictionary<int, AchievementQueue>> queueList = new Dictionary<int, Dictionary<int, AchievementQueue>>();
    int achieveTotalNum = 0;
    int achieveTotalPoint = 0;
    public bool bHaveOneHongBao = false;
    public bool CanTouchMove = true;
    public bool showHPPool = false;
    public List<FriendInfo> FriendList = new List<FriendInfo>();
    public List<FriendInfo> FoeList = new List<FriendInfo>();
    public List<FriendInfo> FoeAddList = new List<FriendInfo>();
    public List<FriendInfo> BlackList = new List<FriendInfo>();
    public List<FriendInfo> TempList = new List<FriendInfo>();
    public List<FriendRecommendInfo> friendcensorList = new List<FriendRecommendInfo>();
    public List<FriendRecommendInfo> friendrecommendList = new List<FriendRecommendInfo>();
    List<string> FriendInvite = new List<string>();
    public bool FriendNeedCensor = false;
    public List<int> GuideQueue = new List<int>();
    public Dictionary<int, List<int>> invitationRewardList = new Dictionary<int, List<int>>();
    public Dictionary<int, Dictionary<int, int>> invitationValueList = new Dictionary<int, Dictionary<int, int>>();
    public int nStartServerDay = 0;
    public MSGS2C_SYSTEM_POWER otherSystemFPMsg = null;
    public UIBattleMap uiBattleMap = null;
    #endregion

    #region fashion, compose, vitality, equip effects, intimacy, sweep (DataManager.FashionComposeVitality.cs)
    /// <summary>
    /// Compose recipes by list id, the language of each compose window type, and the recipe of
    /// each target / raw goods.
    /// </summary>
    static Dictionary<int, MyCompose> composes = new Dictionary<int, MyCompose>();
    static Dictionary<int, int> composeUI = new Dictionary<int, int>();
    static Dictionary<int, int> hc_rawid_id = new Dictionary<int, int>();
    static Dictionary<int, int> hc_target_id = new Dictionary<int, int>();
    static Dictionary<int, List<int>> type_goods_list = new Dictionary<int, List<int>>();
    static Dictionary<int, List<int>> ui_sub_type_list = new Dictionary<int, List<int>>();
    static List<int> ui_type_list = new List<int>();
    List<MyComposeUISetting> hc_UiSettings = null;
    int CurGameMaxVitality = 0;
    public int CurGameVitality = 0;
    List<MyDayActiveInfo> CurVitalityInfo = new List<MyDayActiveInfo>();
    public Dictionary<int, int> CurVitalityStage = new Dictionary<int, int>();
    List<VitalityInfo> vitalityConfig = null;
    public List<FashionProp> DefaultProperty = null;
    Dictionary<int, FashionExtra> extras = new Dictionary<int, FashionExtra>();
    Dictionary<int, uint> fashion_goods = new Dictionary<int, uint>();
    Dictionary<uint, FashionInfo> fashions = new Dictionary<uint, FashionInfo>();
    Dictionary<int, List<uint>> fashions_goodsindex = new Dictionary<int, List<uint>>();
    static Dictionary<int, _EffectColorInfo> effect_equip = new Dictionary<int, _EffectColorInfo>();
    /// <summary>
    /// The equip effects' light textures by name (null until loaded).
    /// </summary>
    public static Dictionary<string, Texture> effectEquipTexture = new Dictionary<string, Texture>();
    List<Flower> flowerList = null;
    List<IntimacyInfo> intimacyInfoList = null;
    public OtherSellPriceInfo OsPriceInfo = new OtherSellPriceInfo();
    List<Radis> radisList = new List<Radis>();
    #endregion

    #region pokedex, depot, element skills, equip split (DataManager.SealPokedexStorage.cs)
    Dictionary<uint, PokedexInfo> allPoPokedexList = new Dictionary<uint, PokedexInfo>();
    public List<Pokedex_BuyInfo> PokedexDHInfo = new List<Pokedex_BuyInfo>();
    public List<Goods> DepotGoods = new List<Goods>();
    public List<Goods> templeStorageGoods = new List<Goods>();
    public int MaxStorageNum = 0;
    KFQY_Config kfqyConfig = null;
    Dictionary<int, List<MonsterDistribute>> MonsterDistributeInfo = new Dictionary<int, List<MonsterDistribute>>();
    Dictionary<int, int> RoleExp = new Dictionary<int, int>();
    List<EquipSplit> splitList = null;
    Dictionary<int, List<YsSkillInfo>> ysSkillConfigList = new Dictionary<int, List<YsSkillInfo>>();
    #endregion

    #region read only by other classes (arena, auction, title, lottery, events, skills...)
    public MSGS2C_NEWARENA_MATCHRESULT arenaMatchInfo = null;
    public MSGS2C_NEWARENA_RANKLIST arenaRankInfo = null;
    public MSGS2C_NEWARENA_WARRESULT arenaResult = null;
    public MSGS2C_NEWARENA_SUFFERINFO arenaSufferInfo = null;
    /// <summary>
    /// Auction goods by type, the list being read, the log and the player's own sales.
    /// </summary>
    public Dictionary<int, List<AuctionInfo>> AuctionAllList = new Dictionary<int, List<AuctionInfo>>();
    public List<AuctionInfo> AuctionGoodsList = new List<AuctionInfo>();
    public List<AuctionLogInfo> AuctionLogList = new List<AuctionLogInfo>();
    public List<AuctionInfo> AuctionSellList = new List<AuctionInfo>();
    public int AuctionSellCount = 0;
    public List<OtherSellInfo> OtherSellInfoList = new List<OtherSellInfo>();
    /// <summary>
    /// Battleground crystals' state by id.
    /// </summary>
    public Dictionary<int, int> battleResState = new Dictionary<int, int>();
    public uint bindInviteCode = 0;
    public uint selfInviteCode = 0;
    /// <summary>
    /// Set while the normal attack is going on.
    /// </summary>
    public bool bNomalSkill = false;
    public int PlayerWantUse = 0;
    /// <summary>
    /// The name of the object the normal attack locked on.
    /// </summary>
    public string objNormalTarget = string.Empty;
    public byte CurChallRoomBatch = 0;
    public byte CurChallRoomSum = 0;
    public int CurChallRoomStage = 0;
    public int LowestStage = 1;
    public List<stEventLog> EventLogList = new List<stEventLog>();
    /// <summary>
    /// Titles gained and not yet shown.
    /// </summary>
    public List<uint> GetNewTitle = new List<uint>();
    public Dictionary<int, uint> lotteryTime = new Dictionary<int, uint>();
    public int magicName = 0;
    public int nCumuRechargeEndDay = 0;
    public ShadowLightControl shadowLightC = null;
    #endregion

    /// <summary>
    /// Applies the shadow setting to the scene's light, if the scene has one.
    /// </summary>
    public void CheckShadowLight()
    {
        if (shadowLightC != null)
        {
            shadowLightC.CheckShadowShow();
        }
    }

    /// <summary>
    /// Opens the page of the guild-war like (AppConfig's FBDianZan for the region, else the
    /// general one).
    /// </summary>
    public void OpenFBDianZhan()
    {
        OpenRegionURL(GetRegionURLList().FBDianZan, AppConfig == null ? null : AppConfig.URL.FBDianZan);
    }

    /// <summary>
    /// Opens the five-star rating page (AppConfig's FiveStarURL for the region, else the
    /// general one).
    /// </summary>
    public void OpenFiveStarTZ()
    {
        OpenRegionURL(GetRegionURLList().FiveStarURL, AppConfig == null ? null : AppConfig.URL.FiveStarURL);
    }

    /// <summary>
    /// AppConfig's URLs of the player's region, as the notices pick theirs ("0" without a
    /// localization).
    /// </summary>
    MyURLList GetRegionURLList()
    {
        if (AppConfig == null)
        {
            return new MyURLList();
        }
        return AppConfig.GetURLListByRegion(!string.IsNullOrEmpty(AppLocalization.Localization) ? AppLocalization.Localization : "0");
    }

    void OpenRegionURL(string regionURL, string generalURL)
    {
        string url = !string.IsNullOrEmpty(regionURL) ? regionURL : generalURL;
        if (string.IsNullOrEmpty(url))
        {
            if (LOG.LogError)
            {
                Debug.LogError("AppConfig has no URL for this page");
            }
            return;
        }
        Application.OpenURL(url);
    }

    /// <summary>
    /// Makes this the texts of every manager and registers the data load on _02_DataInitialize
    /// (AppState), as App does for its own part.
    /// </summary>
    public bool Init()
    {
        IManager.TextSource = this;
        AppState.AddListener(OnDatatInitialize, EAppState._02_DataInitialize);
        return true;
    }

    /// <summary>
    /// Runs once the bundle manifest is loaded (the first 40 points of _00_StartScene): reads the
    /// AppConfig and notices, and loads the "first" data bundle (the window list and the base
    /// tips), which gives the other 60 points.
    /// </summary>
    public void LoadFirst()
    {
        LoadAppConfig();
        UnitySingleton<CoroutineManager>.Instance.MyStart(AssetBundleManager.loader.LoadData("first", Load_First));
    }

    void Load_First(Object[] oo)
    {
        for (int i = 0; i < oo.Length; i++)
        {
            if (oo[i] is XMLGameUIConfig)
            {
                UnitySingleton<UIManager>.Instance.OnUIListLoad(oo[i] as XMLGameUIConfig);
            }
            else if (oo[i] is Language && oo[i].name.StartsWith("languagebase"))
            {
                OnBaseLanguageRead(oo[i].name, oo[i] as Language);
            }
            else if (LOG.LogError)
            {
                Debug.LogError("first: unknown asset " + oo[i].name);
            }
        }
        SetBaseLanguage();
        AppState.SetState(EAppState._00_StartScene, 60);
    }

    /// <summary>
    /// Whether recharges marked GoToThirdRechargeWeb go to the web page: AppConfig's IOSRecharge
    /// switch is on and the player has reached its level.
    /// </summary>
    public static bool GetNeedToSpecialRec()
    {
        if (AppConfig == null || AppConfig.webInfo == null || AppConfig.webInfo.Switch != 1)
        {
            return false;
        }
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        return player != null && player.byLevel >= AppConfig.webInfo.Level;
    }

    /// <summary>
    /// The web recharge page of AppConfig's IOSRecharge.
    /// </summary>
    public static string GetShowSpecialRecURL()
    {
        if (AppConfig == null || AppConfig.webInfo == null)
        {
            return string.Empty;
        }
        return AppConfig.webInfo.reURL;
    }
}
