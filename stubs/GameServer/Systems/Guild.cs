// Stand-in for the game's server: the guild core (FAMILY, 21/9): the guild list and search, create, apply and accept, members, notice, log.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>A guild as the store keeps it (StoreData.Guilds).</summary>
    public class GuildRecord
    {
        public uint Id { get; set; }
        public string Name { get; set; } = string.Empty;
        public int Level { get; set; } = 1;
        public uint LeaderId { get; set; }
        public string Notice { get; set; } = string.Empty;
        public byte AutoJoin { get; set; }
        /// <summary>The guild's funds (building upgrades).</summary>
        public uint Money { get; set; }
        /// <summary>The hunt's supplies in the guild's stores (GuildHQ.cs).</summary>
        public uint Foods { get; set; }
        public List<GuildMember> Members { get; set; } = new List<GuildMember>();
        public List<GuildMember> Applicants { get; set; } = new List<GuildMember>();
        public List<GuildLog> Log { get; set; } = new List<GuildLog>();
        /// <summary>The city war (GuildWar.cs): tokens bid for the city, cities taken, and the maps whose territory the guild holds.</summary>
        public int Tokens { get; set; }
        public uint OccupyCount { get; set; }
        public List<int> Territories { get; set; } = new List<int>();
        /// <summary>Notes other guilds left on the guild's league board (GuildLeague.cs).</summary>
        public List<GuildNote> LeagueNotes { get; set; } = new List<GuildNote>();
        /// <summary>The altar's offering score, one point an offering of any member (GuildHQ.cs).</summary>
        public uint PrayScore { get; set; }
        /// <summary>The red packets its members sent (RedPacket.cs).</summary>
        public List<RedPacketRecord> RedPackets { get; set; } = new List<RedPacketRecord>();
        /// <summary>The depot (GuildHQ.cs): the goods donated, each under its own base index, and its log.</summary>
        public List<DepotGoods> Depot { get; set; } = new List<DepotGoods>();
        public List<DepotLog> DepotLog { get; set; } = new List<DepotLog>();

        public GuildMember Member(uint roleId)
        {
            return Members.FirstOrDefault(m => m.RoleId == roleId);
        }
    }

    /// <summary>A member or an applicant: what the member list shows of a role, kept while it is offline.</summary>
    public class GuildMember
    {
        public uint RoleId { get; set; }
        public string Name { get; set; } = string.Empty;
        public int Level { get; set; }
        public byte Occupation { get; set; }
        public byte OccStage { get; set; }
        public byte Vip { get; set; }
        public byte Job { get; set; }
        public uint Contribute { get; set; }
        /// <summary>Unix seconds when the role was last seen online.</summary>
        public uint LastSeen { get; set; }
        /// <summary>Guild skill id to the level learned (GuildHQ.cs).</summary>
        public Dictionary<int, int> Skills { get; set; } = new Dictionary<int, int>();
        /// <summary>The dice (GuildHQ.cs): the day (yyyyMMdd) the rolls count for, rolls that day,
        /// re-rolls of the pending roll, the pending roll (five digits, 0: none), its rule, the luck score.</summary>
        public int DiceDay { get; set; }
        public int DiceRolls { get; set; }
        public int DiceReplays { get; set; }
        public int DiceRoll { get; set; }
        public int DiceRule { get; set; }
        public int DiceScore { get; set; }
        /// <summary>The guild boss (GuildBoss.cs): the damage score, and the day (yyyyMMdd), count of entries and damage score of that day;
        /// the boss day (a fight) whose reward the member claimed.</summary>
        public uint BossScore { get; set; }
        public int BossDay { get; set; }
        public int BossEnters { get; set; }
        public uint BossDayScore { get; set; }
        public int BossClaimDay { get; set; }
        /// <summary>The offerings (GuildHQ.cs): the day (yyyyMMdd) they count for, and those made that day for gold and for gems.</summary>
        public int PrayDay { get; set; }
        public int PrayGold { get; set; }
        public int PrayGem { get; set; }
        /// <summary>The red packets (RedPacket.cs): the day (yyyyMMdd) and the gems sent in packets that day.</summary>
        public int RedDay { get; set; }
        public int RedSent { get; set; }
    }

    /// <summary>A depot entry: its base index (the client's key for it) and the item.</summary>
    public class DepotGoods
    {
        public uint Base { get; set; }
        public ItemRecord Item { get; set; }
    }

    /// <summary>A depot log line as TDepotLog reads it: type 0 donated, 1 exchanged, 2 cleared; the goods index and the member.</summary>
    public class DepotLog
    {
        public int Type { get; set; }
        public uint Time { get; set; }
        public uint Goods { get; set; }
        public string User { get; set; } = string.Empty;
    }

    /// <summary>One log line: a language id and its %s arguments (joined with U+3000, as DataManager.GetString splits them).</summary>
    public class GuildLog
    {
        public uint Time { get; set; }
        public uint TextId { get; set; }
        public string Args { get; set; } = string.Empty;
    }

    /// <summary>A note on a guild's league board: its id, the guild that left it, the text, the time (Unix seconds).</summary>
    public class GuildNote
    {
        public uint Id { get; set; }
        public uint From { get; set; }
        public string Text { get; set; } = string.Empty;
        public uint Time { get; set; }
    }

    public class Guild : GameSystem
    {
        // Log texts (language_guild.xml): "%s founded the guild %s", "%s joined the guild", "%s changed the notice", "%s raised the guild to level %s".
        public const uint LogCreated = 100255;
        public const uint LogJoined = 100256;
        public const uint LogNotice = 100257;
        public const uint LogLevel = 100275;
        /// <summary>The stand-in's log text "%s left the guild" and tip "No guild takes new members at once now." (the client names none).</summary>
        public const uint LogLeft = 100590;
        private const int NoQuickJoin = 100591;

        // FAMILYERRORCODE as MSGS2C_FAMILY_CREATERESULT.result.
        private const byte Succeed = 1, LevelLow = 2, MoneyLow = 3, HasGuild = 4, NameRepeat = 5;
        // MSGS2C_FAMILY_FAMILYLIST.type: 1 the recommended list, 2 a search (UITradeList).
        private const byte ListAll = 1, ListSearch = 2;

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_FAMILY_QUESTLIST>();
                yield return Of<MSGC2S_FAMILY_SEARCH>();
                yield return Of<MSGC2S_FAMILY_CREATE>();
                yield return Of<MSGC2S_FAMILY_APPLYJOIN>();
                yield return Of<MSGC2S_FAMILY_QUESTAPPLYLIST>();
                yield return Of<MSGC2S_FAMILY_APPLYANSWER>();
                yield return Of<MSGC2S_FAMILY_CHANGEVERIFYTYPE>();
                yield return Of<MSGC2S_FAMILY_CHANGENOTICE>();
                yield return Of<MSGC2S_FAMILY_FASTJOIN>();
                yield return Of<MSGC2S_FAMILY_RECRUIT>();
                yield return Of<MSGC2S_FAMILY_INVITE>();
                yield return Of<MSGC2S_FAMILY_INVITEANSWER>();
                yield return Of<MSGC2S_FAMILY_LEAVE>();
                yield return Of<MSGC2S_FAMILY_DESTORY>();
                yield return Of<MSGC2S_FAMILY_CANCELDESTROY>();
                yield return Of<MSGC2S_FAMILY_SHIELDINVITESET>();
                yield return Of<MSGC2S_FAMILY_QUESTALLLIST>();
                yield return Of<MSGC2S_FAMILY_SEARCH2>();
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            lock (c.Store.Guilds)
            {
                switch (type)
                {
                    case 1:
                        SendList(c, ListAll, string.Empty);
                        break;
                    case 2:
                        SendList(c, ListSearch, MySerializer.Deserialize<MSGC2S_FAMILY_SEARCH>(body).szName);
                        break;
                    case 3:
                        Create(c, MySerializer.Deserialize<MSGC2S_FAMILY_CREATE>(body).szFamilyName);
                        break;
                    case 4:
                        Apply(c, MySerializer.Deserialize<MSGC2S_FAMILY_APPLYJOIN>(body).familyid);
                        break;
                    case 6:
                        SendApplicants(c);
                        break;
                    case 7:
                        Answer(c, MySerializer.Deserialize<MSGC2S_FAMILY_APPLYANSWER>(body));
                        break;
                    case 8:
                        ChangeVerify(c, MySerializer.Deserialize<MSGC2S_FAMILY_CHANGEVERIFYTYPE>(body).type);
                        break;
                    case 0x15:
                        ChangeNotice(c, MySerializer.Deserialize<MSGC2S_FAMILY_CHANGENOTICE>(body));
                        break;
                    case 5:
                        QuickJoin(c);
                        break;
                    case 9:
                        Recruit(c);
                        break;
                    case 10:
                        Invite(c, MySerializer.Deserialize<MSGC2S_FAMILY_INVITE>(body).beInvitedID);
                        break;
                    case 11:
                        InviteAnswer(c, MySerializer.Deserialize<MSGC2S_FAMILY_INVITEANSWER>(body));
                        break;
                    case 12:
                        Leave(c);
                        break;
                    case 13:
                        Disband(c);
                        break;
                    case 14:
                        CancelDisband(c);
                        break;
                    case 0x18:
                        c.Role.ShieldFamilyInvite = MySerializer.Deserialize<MSGC2S_FAMILY_SHIELDINVITESET>(body).isshield == 1;
                        c.Save();
                        Rewards.ScriptVar(c, "ShieldFamilyInvite", c.Role.ShieldFamilyInvite ? 1 : 0);
                        Log.Info(c.Name, "guild invitations shielded: " + c.Role.ShieldFamilyInvite);
                        break;
                    case 0x2a:
                        SendOthers(c, MySerializer.Deserialize<MSGC2S_FAMILY_QUESTALLLIST>(body).relation == 0 ? string.Empty : null);
                        break;
                    case 0x2b:
                        SendOthers(c, (MySerializer.Deserialize<MSGC2S_FAMILY_SEARCH2>(body).szName ?? string.Empty).TrimEnd('\0'));
                        break;
                }
            }
        }

        /// <summary>On entering a map: the role's guild summary, and for a member its guild, members, log and notice.</summary>
        public override void Entered(Client c)
        {
            lock (c.Store.Guilds)
            {
                GuildRecord g = Of(c);
                SendSync(c, g);
                Rewards.ScriptVar(c, "ShieldFamilyInvite", c.Role.ShieldFamilyInvite ? 1 : 0);
                if (g == null)
                    return;
                GuildMember m = g.Member(c.Role.CharId);
                Snapshot(m, c.Role);
                SendWhole(c, g);
                MSGS2C_FAMILY_MEMBERONLINE on = new MSGS2C_FAMILY_MEMBERONLINE();
                on.roleid = c.Role.CharId;
                foreach (Client o in OnlineMembers(g).Where(o => o != c))
                    o.Send(on);
            }
        }

        // ---- the guild of a role, members online ----

        public static GuildRecord Of(Client c)
        {
            return Find(c.Store, c.Role.CharId);
        }

        public static GuildRecord Find(Store store, uint roleId)
        {
            return store.Guilds.FirstOrDefault(g => g.Member(roleId) != null);
        }

        public static List<Client> OnlineMembers(GuildRecord g)
        {
            lock (Systems.Online)
                return Systems.Online.Where(o => o.Role != null && g.Member(o.Role.CharId) != null).ToList();
        }

        private static Client OnlineRole(uint roleId)
        {
            lock (Systems.Online)
                return Systems.Online.FirstOrDefault(o => o.Role != null && o.Role.CharId == roleId);
        }

        /// <summary>The guilds by rank: level, then members, then the older first.</summary>
        public static List<GuildRecord> Ranked(Store store)
        {
            return store.Guilds.OrderByDescending(o => o.Level).ThenByDescending(o => o.Members.Count).ThenBy(o => o.Id).ToList();
        }

        public static uint Now()
        {
            return (uint)Clock.Unix.ToUnixTimeSeconds();
        }

        private static void Snapshot(GuildMember m, RoleRecord r)
        {
            m.RoleId = r.CharId;
            m.Name = r.Name;
            m.Level = r.Level;
            m.Occupation = r.Occupation;
            m.OccStage = r.OccStage;
            m.Vip = (byte)r.Vip;
            m.LastSeen = Now();
        }

        // ---- the tables ----

        /// <summary>The TradeConfig table (XMLTradeConfig) root.</summary>
        public static XElement Config(Client c)
        {
            return c.Tables.Get("TradeConfig") ?? new XElement("TradeCon");
        }

        /// <summary>The TradeConfig FamilyBase row of that guild level, or null.</summary>
        public static XElement LevelRow(Client c, int level)
        {
            return Config(c).Elements("FamilyBase").FirstOrDefault(e => Tables.Int(e, "level") == level);
        }

        /// <summary>Members a guild of that level holds (TradeConfig FamilyBase maxMembers).</summary>
        public static int MaxMembers(Client c, int level)
        {
            XElement row = LevelRow(c, level);
            return row == null ? 0 : Tables.Int(row, "maxMembers");
        }

        // ---- the messages ----

        private static T New<T>() where T : class
        {
            return (T)Activator.CreateInstance(typeof(T), true);
        }

        /// <summary>The player's guild summary (MSGS2C_RELTAION_SYNC, read by TradeManager.UpdatePlayerTradeInfo).</summary>
        public static void SendSync(Client c, GuildRecord g)
        {
            MSGS2C_RELTAION_SYNC sync = New<MSGS2C_RELTAION_SYNC>();
            sync.id = c.Role.CharId;
            sync.familyID = g == null ? 0 : g.Id;
            sync.familylevel = g == null ? 0 : (uint)g.Level;
            sync.szFamilyName = g == null ? string.Empty : g.Name;
            sync.szFamilyJob = g == null ? (byte)0 : g.Member(c.Role.CharId).Job;
            sync.friendapplyallow = c.Role.FriendNeedCensor ? 0 : 1; // the role's friend approval setting (Relation.cs)
            c.Send(sync);
        }

        public static void SendInfo(Client c, GuildRecord g)
        {
            GuildMember leader = g.Member(g.LeaderId);
            MSGS2C_FAMILY_REFRESHINFO info = new MSGS2C_FAMILY_REFRESHINFO();
            info.familyid = g.Id;
            info.szFamilyName = g.Name;
            info.familylevel = (byte)g.Level;
            info.leaderid = g.LeaderId;
            info.szLeaderName = leader == null ? string.Empty : leader.Name;
            info.number = (byte)g.Members.Count;
            info.maxnumber = (byte)MaxMembers(c, g.Level);
            info.rank = Ranked(c.Store).IndexOf(g) + 1;
            info.money = (int)g.Money;
            info.ucautojoin = g.AutoJoin;
            info.foodscount = g.Foods;
            info.flcontributeweek = (uint)g.Members.Sum(m => m.Contribute);
            c.Send(info);
        }

        private static TradeMemberInfo MemberInfo(GuildMember m)
        {
            TradeMemberInfo i = new TradeMemberInfo();
            i.roleid = m.RoleId;
            i.szRoleName = m.Name;
            i.level = (uint)m.Level;
            i.occupation = m.Occupation;
            i.occStage = m.OccStage;
            i.job = m.Job;
            i.laskWeekContribute = m.Contribute;
            bool online = OnlineRole(m.RoleId) != null;
            i.isonline = online ? (byte)1 : (byte)0;
            i.offlinetime = online ? 0 : m.LastSeen;
            i.vipLevel = m.Vip;
            return i;
        }

        private static MSGS2C_FAMILY_ADDMEMBERLIST Members(IEnumerable<GuildMember> ms)
        {
            MSGS2C_FAMILY_ADDMEMBERLIST list = new MSGS2C_FAMILY_ADDMEMBERLIST();
            list.mInfos = ms.Select(MemberInfo).ToArray();
            list.num = list.mInfos.Length;
            return list;
        }

        private static byte[] LogData(IList<GuildLog> logs, bool one)
        {
            RecordWriter w = new RecordWriter();
            if (!one)
                w.Int(logs.Count);
            foreach (GuildLog l in logs)
            {
                w.UInt(l.Time);
                w.UInt(l.TextId);
                w.String(l.Args);
            }
            return w.ToArray();
        }

        private static MSGS2C_FAMILY_CHANGENOTICE NoticeMessage(GuildRecord g)
        {
            MSGS2C_FAMILY_CHANGENOTICE n = new MSGS2C_FAMILY_CHANGENOTICE();
            n.strNotice = CONST.MyEncoding.GetBytes(g.Notice);
            n.num = n.strNotice.Length;
            return n;
        }

        /// <summary>Everything a member's guild window reads: the guild, its members, the log and the notice.</summary>
        private static void SendWhole(Client c, GuildRecord g)
        {
            SendInfo(c, g);
            c.Send(Members(g.Members));
            MSGS2C_FAMILY_RECORDLOGLIST log = new MSGS2C_FAMILY_RECORDLOGLIST();
            log.data = LogData(g.Log, false);
            log.num = log.data.Length;
            c.Send(log);
            c.Send(NoticeMessage(g));
        }

        /// <summary>Adds a log line and sends it to the members online.</summary>
        public static void AddLog(GuildRecord g, uint textId, params string[] args)
        {
            GuildLog l = new GuildLog { Time = Now(), TextId = textId, Args = string.Join("\u3000", args) };
            g.Log.Add(l);
            MSGS2C_FAMILY_ADDRECORDLOG one = new MSGS2C_FAMILY_ADDRECORDLOG();
            one.data = LogData(new[] { l }, true);
            one.num = one.data.Length;
            foreach (Client o in OnlineMembers(g))
                o.Send(one);
        }

        // ---- the requests ----

        /// <summary>The guild list (SetTradeTJData): every guild, or those whose name holds the searched text.</summary>
        private void SendList(Client c, byte listType, string search)
        {
            List<GuildRecord> gs = c.Store.Guilds.Where(g => string.IsNullOrEmpty(search) || g.Name.Contains(search.TrimEnd('\0'))).ToList();
            RecordWriter w = new RecordWriter();
            w.Int(gs.Count);
            foreach (GuildRecord g in gs)
            {
                GuildMember leader = g.Member(g.LeaderId);
                w.UInt(g.Id);
                w.String(g.Name);
                w.Byte((byte)g.Level);
                w.Byte((byte)g.Members.Count);
                w.Byte((byte)MaxMembers(c, g.Level));
                w.UInt(g.LeaderId);
                w.String(leader == null ? string.Empty : leader.Name);
                w.UInt(0);                                  // knight id
                w.UInt((uint)g.Members.Sum(m => { Client o = OnlineRole(m.RoleId); return o == null ? 0 : Math.Max(0, o.Role.Power); }));
                w.UInt(0);                                  // league grade: none
                w.String(g.Notice);
            }
            MSGS2C_FAMILY_FAMILYLIST list = new MSGS2C_FAMILY_FAMILYLIST();
            list.type = listType;
            list.data = w.ToArray();
            list.num = list.data.Length;
            c.Send(list);
            Log.Info(c.Name, "guild list (" + listType + ", '" + search + "'): " + gs.Count + " guild(s)");
        }

        /// <summary>
        /// Creates a guild: the creator needs no guild, the table's level (CreateLimitLv) and gold
        /// (CreatGold, taken), and a name no guild has.
        /// </summary>
        private void Create(Client c, string name)
        {
            name = (name ?? string.Empty).TrimEnd('\0');
            XElement cfg = Config(c);
            int gold = Tables.Int(cfg, "CreatGold");
            byte result = Succeed;
            if (Of(c) != null)
                result = HasGuild;
            else if (c.Role.Level < Tables.Int(cfg, "CreateLimitLv"))
                result = LevelLow;
            else if (c.Role.Gold < gold)
                result = MoneyLow;
            else if (name.Length == 0 || c.Store.Guilds.Any(g => g.Name == name))
                result = NameRepeat;
            MSGS2C_FAMILY_CREATERESULT r = new MSGS2C_FAMILY_CREATERESULT();
            r.result = result;
            if (result == Succeed)
            {
                GuildRecord g = new GuildRecord { Id = c.Store.Guilds.Select(o => o.Id).DefaultIfEmpty(0u).Max() + 1, Name = name, LeaderId = c.Role.CharId };
                GuildMember m = new GuildMember { Job = (byte)FAMILYJOB.FAMILYJOB_SHAIKH };
                Snapshot(m, c.Role);
                g.Members.Add(m);
                c.Store.Guilds.Add(g);
                Wallet.Pay(c, EMoneyList.EML_GOLD, (uint)gold);
                AddLog(g, LogCreated, c.Role.Name, g.Name);
                c.Save();
                SendSync(c, g);
                SendWhole(c, g);
                r.familyid = g.Id;
            }
            c.Send(r);
            Log.Info(c.Name, "create guild '" + name + "': result " + result + (result == Succeed ? ", id " + r.familyid + ", gold left " + c.Role.Gold : string.Empty));
        }

        /// <summary>An application: joins at once when the guild takes everyone (autojoin 1), else waits for an officer.</summary>
        private void Apply(Client c, uint guildId)
        {
            GuildRecord g = c.Store.Guilds.FirstOrDefault(o => o.Id == guildId);
            if (g == null || Of(c) != null || g.Members.Count >= MaxMembers(c, g.Level))
            {
                Log.Info(c.Name, "apply to guild " + guildId + ": refused");
                return;
            }
            GuildMember a = g.Applicants.FirstOrDefault(o => o.RoleId == c.Role.CharId) ?? new GuildMember();
            Snapshot(a, c.Role);
            if (g.AutoJoin == 1)
            {
                Join(c.Store, g, a);
                return;
            }
            if (!g.Applicants.Contains(a))
                g.Applicants.Add(a);
            c.Save();
            MSGS2C_FAMILY_APPLYRESULT r = new MSGS2C_FAMILY_APPLYRESULT();
            r.familyid = g.Id;
            c.Send(r);
            MSGS2C_FAMILY_ADDTO_APPLYLIST add = new MSGS2C_FAMILY_ADDTO_APPLYLIST();
            add.cInfos = Applicant(a);
            foreach (Client o in Officers(g))
                o.Send(add);
            Log.Info(c.Name, "applies to guild " + g.Id + " '" + g.Name + "'");
        }

        private static TradeCensorInfo Applicant(GuildMember a)
        {
            TradeCensorInfo i = new TradeCensorInfo();
            i.roleid = a.RoleId;
            i.szRoleName = a.Name;
            i.level = (uint)a.Level;
            i.occupation = a.Occupation;
            i.occStage = a.OccStage;
            i.vipLevel = a.Vip;
            return i;
        }

        /// <summary>The members online who see the applications (job ADJUTANT and up, TradeManager.CheckTradeHaveCenser).</summary>
        private static IEnumerable<Client> Officers(GuildRecord g)
        {
            return OnlineMembers(g).Where(o => g.Member(o.Role.CharId).Job >= (byte)FAMILYJOB.FAMILYJOB_ADJUTANT);
        }

        private void SendApplicants(Client c)
        {
            GuildRecord g = Of(c);
            MSGS2C_FAMILY_APPLYLIST list = new MSGS2C_FAMILY_APPLYLIST();
            list.censorInfo = g == null ? new TradeCensorInfo[0] : g.Applicants.Select(Applicant).ToArray();
            list.num = list.censorInfo.Length;
            c.Send(list);
        }

        /// <summary>An officer's answer to one application or to all (isAll): 1 accepts, 0 refuses, 2 ignores.</summary>
        private void Answer(Client c, MSGC2S_FAMILY_APPLYANSWER m)
        {
            GuildRecord g = Of(c);
            if (g == null || g.Member(c.Role.CharId).Job < (byte)FAMILYJOB.FAMILYJOB_ADJUTANT)
                return;
            foreach (GuildMember a in g.Applicants.Where(o => m.isAll == 1 || o.RoleId == m.nApplyRoleID).ToList())
            {
                g.Applicants.Remove(a);
                MSGS2C_FAMILY_REMOVEFROM_APPLYLIST rm = new MSGS2C_FAMILY_REMOVEFROM_APPLYLIST();
                rm.roleid = a.RoleId;
                foreach (Client o in Officers(g))
                    o.Send(rm);
                Log.Info(c.Name, "answer " + m.answer + " to " + a.RoleId + " '" + a.Name + "' for guild " + g.Id);
                if (m.answer == 1 && Find(c.Store, a.RoleId) == null && g.Members.Count < MaxMembers(c, g.Level))
                    Join(c.Store, g, a);
            }
            c.Save();
        }

        /// <summary>A role joins: the members online get the new member, the new member (when online) its guild.</summary>
        private static void Join(Store store, GuildRecord g, GuildMember a)
        {
            a.Job = (byte)FAMILYJOB.FAMILYJOB_MASS;
            g.Members.Add(a);
            foreach (GuildRecord other in store.Guilds)
                other.Applicants.RemoveAll(o => o.RoleId == a.RoleId);
            AddLog(g, LogJoined, a.Name);
            store.Save();
            Client joined = OnlineRole(a.RoleId);
            MSGS2C_FAMILY_ADDMEMBERLIST one = Members(new[] { a });
            foreach (Client o in OnlineMembers(g).Where(o => o != joined))
            {
                o.Send(one);
                SendInfo(o, g);
            }
            if (joined != null)
            {
                SendSync(joined, g);
                SendWhole(joined, g);
                MSGS2C_FAMILY_FAMILY_JOINRESULT r = new MSGS2C_FAMILY_FAMILY_JOINRESULT();
                r.familyid = g.Id;
                joined.Send(r);
            }
            Log.Info("guild", a.Name + " joins guild " + g.Id + " '" + g.Name + "' (" + g.Members.Count + " members)");
        }

        /// <summary>Whether applicants join at once (1) or wait for an answer (0); officers only (UITradeMembers).</summary>
        private void ChangeVerify(Client c, int autoJoin)
        {
            GuildRecord g = Of(c);
            if (g == null || g.Member(c.Role.CharId).Job < (byte)FAMILYJOB.FAMILYJOB_ADJUTANT)
                return;
            g.AutoJoin = (byte)(autoJoin == 1 ? 1 : 0);
            c.Save();
            foreach (Client o in OnlineMembers(g))
                SendInfo(o, g);
        }

        /// <summary>The leader's new notice (UITradeMembers.TrySendChangeNotice), sent to the members online and logged.</summary>
        private void ChangeNotice(Client c, MSGC2S_FAMILY_CHANGENOTICE m)
        {
            GuildRecord g = Of(c);
            if (g == null || g.LeaderId != c.Role.CharId)
                return;
            g.Notice = m.data == null ? string.Empty : CONST.MyEncoding.GetString(m.data, 0, m.num).TrimEnd('\0');
            AddLog(g, LogNotice, c.Role.Name);
            c.Save();
            MSGS2C_FAMILY_CHANGENOTICE n = NoticeMessage(g);
            foreach (Client o in OnlineMembers(g))
                o.Send(n);
            Log.Info(c.Name, "guild " + g.Id + " notice: '" + g.Notice + "'");
        }

        /// <summary>Quick join: the first guild by rank that takes everyone (auto-join) and has room; none: the stand-in's tip.</summary>
        private void QuickJoin(Client c)
        {
            GuildRecord g = Of(c) != null ? null : Ranked(c.Store).FirstOrDefault(o => o.AutoJoin == 1 && o.Members.Count < MaxMembers(c, o.Level));
            if (g == null)
            {
                Notice.Tip(c, NoQuickJoin, TIPS_TYPE._System);
                return;
            }
            GuildMember a = new GuildMember();
            Snapshot(a, c.Role);
            Join(c.Store, g, a);
        }

        /// <summary>An officer's call for members: a world chat line with the guild's link (its apply link).</summary>
        private void Recruit(Client c)
        {
            GuildRecord g = Of(c);
            if (g == null || g.Member(c.Role.CharId).Job < (byte)FAMILYJOB.FAMILYJOB_ADJUTANT)
                return;
            RecordWriter link = new RecordWriter();
            link.Int((int)g.Id);
            link.String(g.Name);
            Chat.World(c, ChatDataType.CLIENT_LINK_FAMILY_RECRUIT, link.ToArray());
        }

        /// <summary>An invitation to the guild for an online role with no guild that does not shield them.</summary>
        private void Invite(Client c, uint roleId)
        {
            GuildRecord g = Of(c);
            Client to = OnlineRole(roleId);
            if (g == null || to == null || Of(to) != null || to.Role.ShieldFamilyInvite)
            {
                Log.Info(c.Name, "guild invitation to " + roleId + ": refused (no guild, not online, in a guild or shielded)");
                return;
            }
            MSGS2C_FAMILY_INVITE m = new MSGS2C_FAMILY_INVITE();
            m.familyid = g.Id;
            m.szFamilyName = g.Name;
            m.inviterid = c.Role.CharId;
            m.szInviterName = c.Role.Name;
            m.famliyLevel = (byte)g.Level;
            to.Send(m);
            Log.Info(c.Name, "'" + c.Role.Name + "' invites '" + to.Role.Name + "' to guild " + g.Id);
        }

        /// <summary>The invitee's answer: 1 joins the inviter's guild when it has room.</summary>
        private void InviteAnswer(Client c, MSGC2S_FAMILY_INVITEANSWER m)
        {
            GuildRecord g = Find(c.Store, m.inviterid);
            if (m.answer != 1 || g == null || Of(c) != null || g.Members.Count >= MaxMembers(c, g.Level))
            {
                Log.Info(c.Name, "guild invitation of " + m.inviterid + ": answer " + m.answer + ", not joined");
                return;
            }
            GuildMember a = new GuildMember();
            Snapshot(a, c.Role);
            Join(c.Store, g, a);
        }

        /// <summary>
        /// The role leaves: it gets "guild gone" and its summary, the others the member's removal. A
        /// leader hands the guild to the member of the highest job (then contribution); the last one out
        /// ends the guild.
        /// </summary>
        private void Leave(Client c)
        {
            GuildRecord g = Of(c);
            if (g == null)
                return;
            g.Members.Remove(g.Member(c.Role.CharId));
            if (g.Members.Count == 0)
                c.Store.Guilds.Remove(g);
            else if (g.LeaderId == c.Role.CharId)
            {
                GuildMember next = g.Members.OrderByDescending(o => o.Job).ThenByDescending(o => o.Contribute).First();
                next.Job = (byte)FAMILYJOB.FAMILYJOB_SHAIKH;
                g.LeaderId = next.RoleId;
            }
            if (g.Members.Count > 0)
                AddLog(g, LogLeft, c.Role.Name);
            c.Save();
            c.Send(new MSGS2C_FAMILY_DESTROY());
            SendSync(c, null);
            if (g.Members.Count > 0)
            {
                MSGS2C_FAMILY_REMOVEMEMBER rm = new MSGS2C_FAMILY_REMOVEMEMBER();
                rm.roleid = c.Role.CharId;
                foreach (Client o in OnlineMembers(g))
                {
                    o.Send(rm);
                    o.Send(Members(g.Members));
                    SendInfo(o, g);
                }
            }
            Log.Info(c.Name, "'" + c.Role.Name + "' leaves guild " + g.Id + " '" + g.Name + "' (" + g.Members.Count + " left)");
        }

        /// <summary>
        /// The leader disbands the guild (UITradeMembers Btn_Dissolve → OK) at once, as the client reads no pending
        /// disband: the members online get "guild gone" and their summary, and the guild leaves the store.
        /// </summary>
        private void Disband(Client c)
        {
            GuildRecord g = Led(c, "disband guild");
            if (g == null)
                return;
            List<Client> online = OnlineMembers(g);
            c.Store.Guilds.Remove(g);
            c.Save();
            foreach (Client o in online)
            {
                o.Send(new MSGS2C_FAMILY_DESTROY());
                SendSync(o, null);
            }
            Log.Info(c.Name, "'" + c.Role.Name + "' disbands guild " + g.Id + " '" + g.Name + "' (" + g.Members.Count + " members)");
        }

        /// <summary>The guild the role leads, or null (logged as the action refused).</summary>
        private GuildRecord Led(Client c, string action)
        {
            GuildRecord g = Of(c);
            if (g == null || g.LeaderId != c.Role.CharId)
            {
                Log.Info(c.Name, action + ": refused (not a leader)");
                return null;
            }
            return g;
        }

        /// <summary>Stopping a disband (Btn_Solve → OK): none is pending, as a disband is at once; the leader's guild stands, its info again.</summary>
        private void CancelDisband(Client c)
        {
            GuildRecord g = Led(c, "stop disbanding guild");
            if (g == null)
                return;
            SendInfo(c, g);
            Log.Info(c.Name, "stop disbanding guild " + g.Id + " '" + g.Name + "': none pending, the guild stands");
        }

        /// <summary>The other guilds (the guild window's other-guilds tab, TradeSocialInfo): every one (search null: none, as no
        /// relations between guilds are kept), or those whose name holds the text; each with its rank, no relation.</summary>
        private void SendOthers(Client c, string search)
        {
            GuildRecord mine = Of(c);
            List<GuildRecord> ranked = Ranked(c.Store);
            MSGS2C_FAMILY_ALLLIST list = new MSGS2C_FAMILY_ALLLIST();
            list.data = ranked.Where(g => g != mine && search != null && g.Name.Contains(search)).Select(g => new TradeSocialInfo
            {
                familyid = g.Id,
                familyName = g.Name,
                LeaderID = g.LeaderId,
                szLeaderName = g.Member(g.LeaderId) == null ? string.Empty : g.Member(g.LeaderId).Name,
                familylevel = (byte)g.Level,
                number = (byte)g.Members.Count,
                maxnumber = (byte)MaxMembers(c, g.Level),
                rank = (uint)(ranked.IndexOf(g) + 1),
            }).ToArray();
            list.num = list.data.Length;
            c.Send(list);
            Log.Info(c.Name, "other guilds ('" + search + "'): " + list.num);
        }
    }
}
