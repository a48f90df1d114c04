// Stand-in for the game's login server and gateway: the accounts and roles it keeps (in memory, optionally saved as JSON).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace ServerStandIn
{
    public class Account
    {
        public uint Id { get; set; }
        public string Name { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
        public List<RoleRecord> Roles { get; set; } = new List<RoleRecord>();
    }

    /// <summary>What the server keeps of a role: what the role list (SelectUserInfo), the player
    /// data (BASEPROPERTY record) and the region-enter message are built from.</summary>
    public class RoleRecord
    {
        public uint CharId { get; set; }
        public string Name { get; set; } = string.Empty;
        public byte Occupation { get; set; }
        public byte OccStage { get; set; }
        public byte Gender { get; set; }
        public byte Head { get; set; }
        public byte Stature { get; set; }
        public byte Constellation { get; set; }
        public byte Country { get; set; }
        public byte Camp { get; set; }
        public int Level { get; set; }
        public ulong Exp { get; set; }
        public int ZoneId { get; set; }
        public int MapId { get; set; }
        public int MapResId { get; set; }
        public int RegionId { get; set; }
        public float X { get; set; }
        public float Z { get; set; }
        public float Dir { get; set; }
        public float Speed { get; set; }
        public float ActionSpeed { get; set; }
        public ulong Hp { get; set; }
        public ulong MaxHp { get; set; }
        public uint Mp { get; set; }
        public uint MaxMp { get; set; }
        public int Vip { get; set; }
        public uint VipTime { get; set; }
        public int Power { get; set; }
        public uint[] HotKeys { get; set; } = new uint[32];
        public uint CreateTime { get; set; }
        public int BagSize { get; set; } = NewRole.BagSize;
        public uint Gold { get; set; }
        public uint Coupons { get; set; }
        public uint Gem { get; set; }
        public List<ItemRecord> Items { get; set; } = new List<ItemRecord>();
        /// <summary>Relations (Systems/Relation.cs): friends, blocked roles, and the roles whose friend request waits for an answer.</summary>
        public List<uint> Friends { get; set; } = new List<uint>();
        public List<uint> Blacks { get; set; } = new List<uint>();
        public List<uint> FriendAsks { get; set; } = new List<uint>();
        /// <summary>Friend requests need approval (the client's FriendNeedCensor), and the intimacy with each other role by its id (Systems/Relation.cs); the charm value (Systems/Charm.cs).</summary>
        public bool FriendNeedCensor { get; set; }
        public Dictionary<uint, int> Intimacy { get; set; } = new Dictionary<uint, int>();
        public long Charm { get; set; }
        /// <summary>Join requests to the role's team are accepted at once (Systems/Team.cs).</summary>
        public bool TeamAutoAgree { get; set; }
        /// <summary>The role's mail (Systems/Mail.cs).</summary>
        public List<MailRecord> Mails { get; set; } = new List<MailRecord>();
        /// <summary>Invitation codes (Systems/Invite.cs): the role whose code this role bound, and the roles that bound this role's code.</summary>
        public uint InvitedBy { get; set; }
        public List<uint> Invitees { get; set; } = new List<uint>();
        /// <summary>The welfare invitation rewards taken: 0 the bound role's, type x 100 + index a goal's (Systems/Invite.cs).</summary>
        public List<int> InviteRewards { get; set; } = new List<int>();
        /// <summary>The other currencies (EMoneyList values below EML_MAX), by type.</summary>
        public Dictionary<int, uint> Currencies { get; set; } = new Dictionary<int, uint>();
        public List<GearRecord> Runes { get; set; } = new List<GearRecord>();
        public List<CardRecord> Cards { get; set; } = new List<CardRecord>();
        public List<ElderRecord> Elders { get; set; } = new List<ElderRecord>();
        /// <summary>The battlefield generals in use (Systems/Elder.cs).</summary>
        public List<int> ElderEquips { get; set; } = new List<int>();
        public List<GearRecord> Molings { get; set; } = new List<GearRecord>();
        /// <summary>The relics activated, by index, with their levels.</summary>
        public Dictionary<int, int> Relics { get; set; } = new Dictionary<int, int>();
        /// <summary>Each awakened relic's HLPropList values, in the table's order (Systems/Relic.cs).</summary>
        public Dictionary<int, List<int>> RelicSpirits { get; set; } = new Dictionary<int, List<int>>();
        public int StigmataLevel { get; set; }
        public ulong StigmataExp { get; set; }
        /// <summary>The stigmata's StairsStarInfo Seq reached, its star experience and its skills' levels by id (Systems/Stigmata.cs).</summary>
        public int StigmataSeq { get; set; } = 1;
        public ulong StigmataStarExp { get; set; }
        public Dictionary<int, int> StigmataSkills { get; set; } = new Dictionary<int, int>();
        public List<BeastRecord> Beasts { get; set; } = new List<BeastRecord>();
        /// <summary>The beasts' gear (Systems/Beast.cs), worn and in the gear bag, and the assist places opened beyond the first three.</summary>
        public List<BeastGear> BeastGear { get; set; } = new List<BeastGear>();
        public int BeastPlaces { get; set; }
        /// <summary>The wing level, souls and JL attributes (Systems/Wing.cs).</summary>
        public WingRecord Wing { get; set; } = new WingRecord();
        public GodRageRecord GodRage { get; set; } = new GodRageRecord();
        public OfflineSetting Offline { get; set; }
        public SafeLock Safe { get; set; }
        public Dictionary<int, bool> Achievements { get; set; } = new Dictionary<int, bool>();
        public int AchievePoints { get; set; }
        /// <summary>Recharge (Systems/Recharge.cs): the orders handed out (none is ever paid), the month card's first day (days since 1970, 0 none) and its claimed days, the level fund's gems and the gems taken back by level.</summary>
        public List<string> RechargeOrders { get; set; } = new List<string>();
        public int MonthCardStart { get; set; }
        public List<int> MonthCardClaimed { get; set; } = new List<int>();
        /// <summary>The VIP invest: the server day (Recharge.Today) it was bought (0 none), the role's level then, the days claimed.</summary>
        public int VipInvestStart { get; set; }
        public int VipInvestLevel { get; set; }
        public List<int> VipInvestClaimed { get; set; } = new List<int>();
        public int LevelFundGem { get; set; }
        public Dictionary<int, int> LevelFundTaken { get; set; } = new Dictionary<int, int>();
        /// <summary>The role's treasure draws (Systems/Lottery.cs), oldest first.</summary>
        public List<LotteryDraw> LotteryLog { get; set; } = new List<LotteryDraw>();
        /// <summary>The paid level fund (Systems/PaidEvents.cs): 0 once bought, then each level whose reward was claimed.</summary>
        public List<int> PaidFund { get; set; } = new List<int>();
        /// <summary>The role's auction sales and purchases (Systems/Auction.cs).</summary>
        public List<AuctionLogRecord> AuctionLog { get; set; } = new List<AuctionLogRecord>();
        /// <summary>Guild contribution (EML_FAMILYCONT), spent on guild skills (Systems/GuildHQ.cs).</summary>
        public uint FamilyCont { get; set; }
        /// <summary>Guild invitations are refused (the script variable ShieldFamilyInvite), and the day (yyyyMMdd) the guild's daily reward was taken (Systems/Guild.cs, GuildHQ.cs).</summary>
        public bool ShieldFamilyInvite { get; set; }
        public int FamilyRewardDay { get; set; }
        /// <summary>The day (yyyyMMdd) the city owner's daily reward was taken (Systems/GuildWar.cs).</summary>
        public int FvfRewardDay { get; set; }
        /// <summary>The guild quests (Systems/GuildQuest.cs): the day (yyyyMMdd) they count for, the quests handed in that day (familyDQ) and the turntable rewards taken (familyTQ).</summary>
        public int FamilyQuestDay { get; set; }
        public int FamilyQuests { get; set; }
        public int FamilyTurns { get; set; }
        /// <summary>Worn equipment: Pos is the EQUIP_POS slot.</summary>
        public List<ItemRecord> Equips { get; set; } = new List<ItemRecord>();
        /// <summary>The depot's items: Pos is the depot slot.</summary>
        public List<ItemRecord> Depot { get; set; } = new List<ItemRecord>();
        /// <summary>Hit points in the health reserve (script var storehp_value).</summary>
        public int HpReserve { get; set; }
        /// <summary>The reserve refills below this percentage of hit points (restorehp_propvalue);
        /// the client's table gives none for a new role, the stand-in starts at half.</summary>
        public int HpReserveAt { get; set; } = 50;
        /// <summary>The mastery currency (EML_SPCE_GOLD), which the mastery tab spends.</summary>
        public uint SpecGold { get; set; }
        /// <summary>The mastery tab's foster level (zhuanjing HULingInfo, ECB_SPEC; Systems/Equip.cs).</summary>
        public int FosterLevel { get; set; }
        /// <summary>Attributes by FightShapePropType id, and the free points to assign (Systems/Property.cs).</summary>
        public Dictionary<int, uint> Props { get; set; } = new Dictionary<int, uint>();
        public uint PropPoints { get; set; }
        public uint KnightId { get; set; }
        /// <summary>The mount's level (from 1, the first of ridelist) and points (Systems/Ride.cs).</summary>
        public uint RideLevel { get; set; } = 1;
        public uint RideExp { get; set; }
        /// <summary>The mount's look (a ridelist RideModel Rank) or skin (a RideFashion FashionID) in use, 0 none; riding or not; the souls fed (soul id -> feeds); the skins unlocked (id -> level).</summary>
        public uint RideUse { get; set; }
        public bool RideOn { get; set; }
        public Dictionary<uint, int> RideSouls { get; set; } = new Dictionary<uint, int>();
        public Dictionary<uint, uint> RideSkins { get; set; } = new Dictionary<uint, uint>();
        /// <summary>The titles owned, the one used and the one shown (Systems/Title.cs).</summary>
        public List<uint> Titles { get; set; } = new List<uint>();
        public uint UseTitleId { get; set; }
        public uint ShowTitleId { get; set; }
        /// <summary>The rank lists (ERANKLIST) whose rank title the role took (Systems/Rank.cs).</summary>
        public List<int> RankTitles { get; set; } = new List<int>();
        /// <summary>The fashion pieces owned (index -> star) and worn (EFashionPos -> index) (Systems/Fashion.cs).</summary>
        public Dictionary<uint, int> Fashions { get; set; } = new Dictionary<uint, int>();
        /// <summary>The fashion's extra level and experience, from decomposed pieces (newfashion ExtraProp).</summary>
        public int FashionLevel { get; set; }
        public int FashionExp { get; set; }
        public Dictionary<int, uint> FashionWorn { get; set; } = new Dictionary<int, uint>();
        /// <summary>The genie: level, experience, the form in use, essence and each unlocked form's level (the first form from the start) (Systems/Pet.cs).</summary>
        public uint GenieLevel { get; set; }
        public uint GenieExp { get; set; }
        public uint GenieUseEvo { get; set; } = 1;
        public uint GenieEssence { get; set; }
        public Dictionary<uint, uint> GenieEvos { get; set; } = new Dictionary<uint, uint> { { 1, 1 } };
        /// <summary>The genie's souls fed (petgenie PetSoul id -> feeds).</summary>
        public Dictionary<uint, int> GenieSouls { get; set; } = new Dictionary<uint, int>();
        public List<SkillRecord> Skills { get; set; } = new List<SkillRecord>();
        /// <summary>When the role last left the world (Unix seconds), 0 once its time away is settled.</summary>
        public uint LeftAt { get; set; }
        /// <summary>The offline experience gathered and not yet claimed (Systems/AutoFight.cs).</summary>
        public int OfflineExp { get; set; }
        /// <summary>The PK mode (EPKState) and the PK value (Systems/Pk.cs).</summary>
        public byte PkState { get; set; }
        public int PkValue { get; set; }
        public WelfareRecord Welfare { get; set; } = new WelfareRecord();
        public ActivityRecord Activity { get; set; } = new ActivityRecord();
        public BeginEventsRecord BeginEvents { get; set; } = new BeginEventsRecord();
        public SpiritRecord Spirit { get; set; } = new SpiritRecord();
        /// <summary>The Sky Isle's floors cleared and the floor of the run under way (Systems/SkyIsle.cs).</summary>
        public int SkyFloors { get; set; }
        public int SkyRun { get; set; }
        /// <summary>Quests (Systems/Quests.cs): the running quests, and the log of the quests handed in.</summary>
        public List<QuestRecord> Quests { get; set; } = new List<QuestRecord>();
        public List<QuestLogRecord> QuestLog { get; set; } = new List<QuestLogRecord>();
        /// <summary>The coming features (newFunction table) whose reward the role claimed (Systems/Guide.cs).</summary>
        public List<int> NewFunctions { get; set; } = new List<int>();
        /// <summary>The guides of map spots the role has had (Systems/Guide.cs).</summary>
        public List<int> Guides { get; set; } = new List<int>();
        /// <summary>The escort (Systems/Carriage.cs): the cart grade the role will take (1-4), the escorts and grade refreshes it used on day CarriageDay (yyyyMMdd).</summary>
        public int CarriageType { get; set; } = 1;
        public int CarriageCount { get; set; }
        public int CarriageRefCount { get; set; }
        public int CarriageDay { get; set; }
        /// <summary>The bounty (Systems/Bounty.cs): the running bounty's stars and free star refreshes left, the bounties claimed on day BountyDay (yyyyMMdd).</summary>
        public int BountyStars { get; set; }
        public int BountyFreeRefresh { get; set; }
        public int BountyDone { get; set; }
        public int BountyDay { get; set; }
        /// <summary>The bounty board's auto-star tick (1 on).</summary>
        public int BountyAutoStar { get; set; }
        /// <summary>The treasure hunt (Systems/Treasure.cs): the four treasures' qualities (empty until first sent), the one hunted (1-4, 0 none), the hunts done, the refreshes used and the final reward taken on day TreasureDay (yyyyMMdd).</summary>
        public List<int> Treasures { get; set; } = new List<int>();
        public int TreasurePos { get; set; }
        public int TreasureCount { get; set; }
        public int TreasureRefCount { get; set; }
        public int TreasureRewardState { get; set; }
        public int TreasureDay { get; set; }
        /// <summary>Adventures (Systems/Adventure.cs): each adventure's stars and cohesion, the one under way (0 none), the adventure quests handed in on day AdventureDay (yyyyMMdd).</summary>
        public List<AdventureRecord> Adventures { get; set; } = new List<AdventureRecord>();
        public int AdventureId { get; set; }
        public int AdventureCount { get; set; }
        public int AdventureDay { get; set; }
        /// <summary>The bosses the role follows (leaderwar Index, Systems/Bosses.cs).</summary>
        public List<uint> BossFollows { get; set; } = new List<uint>();
        /// <summary>Where the role stood in the world before it went onto an instance map, null in the world (Systems/CopyRoom.cs).</summary>
        public PlaceRecord Back { get; set; }
        /// <summary>The sealed spirits open (DevilSealed ID, level) and the one in use (Systems/Seal.cs).</summary>
        public Dictionary<uint, int> Seals { get; set; } = new Dictionary<uint, int>();
        public uint SealInUse { get; set; }
        /// <summary>The dungeon rooms: today's entries, best clears and the room the role is in (Systems/CopyRoom.cs).</summary>
        public RoomRecord Rooms { get; set; } = new RoomRecord();
        /// <summary>The thousand-floor tower's floors (Systems/Tower.cs).</summary>
        public TowerRecord Tower { get; set; } = new TowerRecord();
        /// <summary>The ranked arena (Systems/Arena.cs): score, wins, the day its challenges were refilled, its last fights.</summary>
        public int ArenaScore { get; set; }
        public int ArenaWins { get; set; }
        public int ArenaDay { get; set; }
        public List<ArenaFight> ArenaFights { get; set; } = new List<ArenaFight>();
        /// <summary>Where the role goes back to from a PvP map (Systems/Arena.cs PvpMap).</summary>
        public PvpPlace PvpBack { get; set; }
        /// <summary>The cross-server battlefield (Systems/KfBattle.cs): honour, and the honour rewards taken in season KfSeason.</summary>
        public int KfHonour { get; set; }
        public int KfSeason { get; set; }
        public List<int> KfHonours { get; set; } = new List<int>();
        /// <summary>The battlefields (Systems/Battle.cs): when each of the role's battles ended (Unix seconds).</summary>
        public List<uint> BattleTimes { get; set; } = new List<uint>();
        /// <summary>The team arena (Systems/ArenaPvp.cs): when each of the role's won and lost fights ended (Unix seconds).</summary>
        public List<uint> PvpWins { get; set; } = new List<uint>();
        public List<uint> PvpLosses { get; set; } = new List<uint>();
        /// <summary>The day (yyyyMMdd) the team arena's day reward was last taken.</summary>
        public int PvpRewardDay { get; set; }
        /// <summary>The flash-sale goods the role bought (Systems/PaidEvents.cs), by the sale's nSysID.</summary>
        public Dictionary<int, int> Seckill { get; set; } = new Dictionary<int, int>();
        /// <summary>The role's prize-wheel draws (Systems/PaidEvents.cs), by the server's draw number, oldest first.</summary>
        public List<int> LuckyDial { get; set; } = new List<int>();
        /// <summary>The role's group-buy shares (Systems/PaidEvents.cs): the server's share number and when it was bought.</summary>
        public Dictionary<int, uint> CloudBuy { get; set; } = new Dictionary<int, uint>();
        /// <summary>The gems the role spent (Wallet.Pay), by the server's day (UTC days since 1970), and the recharge and spending milestone tiers it claimed, by tier Id: the day of the claim (Systems/PaidEvents.cs).</summary>
        public Dictionary<int, int> GemSpent { get; set; } = new Dictionary<int, int>();
        public Dictionary<int, int> Milestones { get; set; } = new Dictionary<int, int>();
        /// <summary>The crystal dial's spins the role made (Systems/CrystalDial.cs; the script variable CrystalDialCount).</summary>
        public int CrystalDialCount { get; set; }
        /// <summary>The cross-server battlefield's matches (Systems/KfBattle.cs) in season KfSeason: score, matches, wins, wins in a row.</summary>
        public int KfScore { get; set; }
        public int KfMatches { get; set; }
        public int KfWins { get; set; }
        public int KfStreak { get; set; }
        /// <summary>The cross-server battlefield's day (yyyyMMdd), its matches and the matches bought that day (Systems/KfBattle.cs).</summary>
        public int KfDay { get; set; }
        public int KfToday { get; set; }
        public int KfBought { get; set; }
        /// <summary>The cross-server battlefield's wins of day KfDay and the daily goals claimed that day (Systems/KfBattle.cs).</summary>
        public int KfDayWins { get; set; }
        public List<int> KfDayTargets { get; set; } = new List<int>();
        /// <summary>Character growth: the medals (Systems/Medal.cs), the accessory bag and the accessories worn, by EQUIP_PeiShiPOS slot (Systems/Ornament.cs).</summary>
        public List<MedalRecord> Medals { get; set; } = new List<MedalRecord>();
        public List<ItemRecord> OrnamentBag { get; set; } = new List<ItemRecord>();
        public List<ItemRecord> Ornaments { get; set; } = new List<ItemRecord>();
        /// <summary>The accessory trainings of server day OrnamentTrainDay (Systems/Ornament.cs).</summary>
        public int OrnamentTrainDay { get; set; }
        public int OrnamentTrains { get; set; }
        /// <summary>The awakening stage's quests taken (the script variable OccStageStep, Systems/Awake.cs).</summary>
        public int OccStageStep { get; set; }
        /// <summary>The fourth awakening's constellation stars lit and the fifth's stars lit (Systems/Awake.cs).</summary>
        public int OccConstellation { get; set; }
        public int OccFiveStars { get; set; }
        /// <summary>The evaluation types the role sent (Systems/Evaluate.cs): 1 the rating prompt, 2 the like prompt.</summary>
        public List<int> Evaluations { get; set; } = new List<int>();
        /// <summary>The talents learned, by talent id (talentskillconfig), with their levels (Systems/Talent.cs).</summary>
        public Dictionary<int, int> Talents { get; set; } = new Dictionary<int, int>();
        /// <summary>The elemental skills' runes, in the rune bag or a skill's hole (Systems/EleSkill.cs).</summary>
        public List<EleRune> EleRunes { get; set; } = new List<EleRune>();
    }

    /// <summary>An item in the role's bag: what the client's goods record (Goods.SetBaseInfo) is
    /// written from.</summary>
    public class ItemRecord
    {
        public uint Id { get; set; }
        public int Pos { get; set; }
        /// <summary>The goods table's OrigName: the client finds the row by it.</summary>
        public string Name { get; set; } = string.Empty;
        public int Amount { get; set; } = 1;
        public List<ItemAddon> Addons { get; set; } = new List<ItemAddon>();
    }

    /// <summary>An item's own property (EGOODS_ADDON_PRO type and value).</summary>
    public class ItemAddon
    {
        public int Type { get; set; }
        public int Value { get; set; }
    }

    public class StoreData
    {
        public uint NextAccountId { get; set; } = 1001;
        /// <summary>Role ids start high so they never meet the client's own preview ids (8888, 9999).</summary>
        public uint NextCharId { get; set; } = 100001;
        public List<Account> Accounts { get; set; } = new List<Account>();
        /// <summary>The auction house's lots, of all roles (Systems/Auction.cs).</summary>
        public uint NextAuctionId { get; set; } = 1;
        public List<AuctionLot> Auctions { get; set; } = new List<AuctionLot>();
        /// <summary>The guilds (Systems/Guild.cs), shared by the roles of every account.</summary>
        public List<GuildRecord> Guilds { get; set; } = new List<GuildRecord>();
    }

    /// <summary>
    /// Accounts and their roles. Every method locks, so the login and gateway sockets can share
    /// it. When a state file is given, it is read at start and rewritten after each change.
    /// </summary>
    public class Store
    {
        public const int MaxRoles = 3;

        private readonly object sync = new object();
        private readonly string path;
        private StoreData data = new StoreData();
        // Names a name check has handed out and that are not created yet: name -> role id.
        private readonly Dictionary<string, uint> reserved = new Dictionary<string, uint>(StringComparer.Ordinal);

        private static readonly JsonSerializerOptions json = new JsonSerializerOptions { WriteIndented = true };

        public Store(string path)
        {
            this.path = path;
            if (!string.IsNullOrEmpty(path) && File.Exists(path))
            {
                data = JsonSerializer.Deserialize<StoreData>(File.ReadAllText(path), json) ?? new StoreData();
                Log.Info("store", "read " + data.Accounts.Count + " accounts from " + path);
            }
        }

        /// <summary>The guilds; Systems/Guild.cs locks the list while it reads or changes it.</summary>
        public List<GuildRecord> Guilds
        {
            get { return data.Guilds; }
        }

        public Account FindAccount(string name)
        {
            lock (sync)
                return data.Accounts.FirstOrDefault(a => a.Name == name);
        }

        public Account GetAccount(uint id)
        {
            lock (sync)
                return data.Accounts.FirstOrDefault(a => a.Id == id);
        }

        /// <summary>Adds an account; null when the name is taken.</summary>
        public Account AddAccount(string name, string password)
        {
            lock (sync)
            {
                if (data.Accounts.Any(a => a.Name == name))
                    return null;
                Account acc = new Account { Id = data.NextAccountId++, Name = name, Password = password };
                data.Accounts.Add(acc);
                SaveLocked();
                return acc;
            }
        }

        public List<RoleRecord> GetRoles(uint accountId)
        {
            lock (sync)
            {
                Account acc = data.Accounts.FirstOrDefault(a => a.Id == accountId);
                return acc == null ? new List<RoleRecord>() : acc.Roles.ToList();
            }
        }

        public int RoleCount(uint accountId)
        {
            lock (sync)
            {
                Account acc = data.Accounts.FirstOrDefault(a => a.Id == accountId);
                return acc == null ? 0 : acc.Roles.Count;
            }
        }

        public bool NameTaken(string name)
        {
            lock (sync)
                return reserved.ContainsKey(name) || data.Accounts.Any(a => a.Roles.Any(r => r.Name == name));
        }

        /// <summary>Hands out a new role id for a free name and keeps the name for it until the
        /// role is created or the reservation is dropped; 0 when the name is taken.</summary>
        public uint ReserveName(string name)
        {
            lock (sync)
            {
                if (NameTaken(name))
                    return 0;
                uint id = data.NextCharId++;
                reserved[name] = id;
                SaveLocked();
                return id;
            }
        }

        public void DropReservation(string name, uint id)
        {
            lock (sync)
            {
                uint have;
                if (name != null && reserved.TryGetValue(name, out have) && have == id)
                    reserved.Remove(name);
            }
        }

        /// <summary>
        /// Adds a role to an account. The role takes the id reserved for its name when there is one
        /// (else a new id). Returns null when the name belongs to another role or another
        /// reservation, or when the account has no free slot.
        /// </summary>
        public RoleRecord AddRole(uint accountId, RoleRecord role)
        {
            lock (sync)
            {
                Account acc = data.Accounts.FirstOrDefault(a => a.Id == accountId);
                if (acc == null || acc.Roles.Count >= MaxRoles)
                    return null;
                if (data.Accounts.Any(a => a.Roles.Any(r => r.Name == role.Name)))
                    return null;
                uint id;
                if (reserved.TryGetValue(role.Name, out id))
                {
                    if (role.CharId != 0 && role.CharId != id)
                        return null;
                    reserved.Remove(role.Name);
                }
                else
                    id = data.NextCharId++;
                role.CharId = id;
                acc.Roles.Add(role);
                SaveLocked();
                return role;
            }
        }

        public bool DeleteRole(uint accountId, uint charId)
        {
            lock (sync)
            {
                Account acc = data.Accounts.FirstOrDefault(a => a.Id == accountId);
                if (acc == null || acc.Roles.RemoveAll(r => r.CharId == charId) == 0)
                    return false;
                SaveLocked();
                return true;
            }
        }

        /// <summary>Every role of every account (the rankings).</summary>
        public List<RoleRecord> AllRoles()
        {
            lock (sync)
                return data.Accounts.SelectMany(a => a.Roles).ToList();
        }

        public RoleRecord GetRole(uint accountId, uint charId)
        {
            lock (sync)
            {
                Account acc = data.Accounts.FirstOrDefault(a => a.Id == accountId);
                return acc == null ? null : acc.Roles.FirstOrDefault(r => r.CharId == charId);
            }
        }

        /// <summary>The first role of any account that matches, or null.</summary>
        public RoleRecord FindRole(Func<RoleRecord, bool> match)
        {
            lock (sync)
                return data.Accounts.SelectMany(a => a.Roles).FirstOrDefault(match);
        }

        /// <summary>Runs f on the auction house's lots under the store's lock (ids from NextAuctionId), then writes the state file.</summary>
        public T WithAuctions<T>(Func<StoreData, T> f)
        {
            lock (sync)
            {
                T result = f(data);
                SaveLocked();
                return result;
            }
        }

        /// <summary>Writes the state file (after a change to an account or a role).</summary>
        public void Save()
        {
            lock (sync)
                SaveLocked();
        }

        private void SaveLocked()
        {
            if (string.IsNullOrEmpty(path))
                return;
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            string tmp = path + ".tmp";
            File.WriteAllText(tmp, JsonSerializer.Serialize(data, json));
            File.Move(tmp, path, true);
        }
    }
}
