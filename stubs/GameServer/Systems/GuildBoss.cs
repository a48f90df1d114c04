// Stand-in for the game's server: the guild boss (FVE, 21/93): its damage ranks, entering its room, its stage rewards and the reward of the guild's last fight; the guild hunt's state (FAMILY 21/9).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    public class GuildBoss : GameSystem
    {
        // MSGC2S_FVE_GETRANK.type: 1 the members, 2 the guilds (this fight), 3 the guilds (past fights).
        private const byte RankMembers = 1;
        // The room's scene usage (ServerSceneType.REGIONAI_TYPE_FVE): the client opens the damage window in it.
        private const uint FveUsage = 108;

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_FVE_GETRANK>();
                yield return Of<MSGC2S_FVE_GETREWARD>();
                yield return Of<MSGC2S_FVE_ENTERROOM>();
                yield return Of<MSGC2S_FAMILY_HUNT_STATUS>();
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            lock (c.Store.Guilds)
            {
                GuildRecord g = Guild.Of(c);
                if (param == 9)
                    SendHunt(c, g);
                else if (type == 1)
                    SendRank(c, g, MySerializer.Deserialize<MSGC2S_FVE_GETRANK>(body).type);
                else if (type == 2)
                    Claim(c, g);
                else
                    Enter(c, g);
            }
        }

        /// <summary>On entering a map: the boss entries today, a script value the boss window reads (FamilyBoss JoinScript); the member's record of its last boss day stays until it fights again.</summary>
        public override void Entered(Client c)
        {
            lock (c.Store.Guilds)
            {
                GuildRecord g = Guild.Of(c);
                if (g != null)
                    SendEnters(c, g.Member(c.Role.CharId));
            }
        }

        /// <summary>Once the boss room has loaded: its end, the close of the day's boss time (FamilyBoss Hour, Minite, LastTime, as UITradeBoss counts it).</summary>
        public override void Loaded(Client c)
        {
            if (Regions.Usage(c.Tables, c.Role.MapId) != FveUsage)
                return;
            XElement boss = Boss(c);
            DateTime open = Clock.UtcNow.Date.AddHours(Tables.Int(boss, "Hour")).AddMinutes(Tables.Int(boss, "Minite"));
            Regions.SendEnd(c, (open > Clock.UtcNow ? open.AddDays(-1) : open).AddSeconds(Tables.Int(boss, "LastTime")));
        }

        private static XElement Boss(Client c)
        {
            return Guild.Config(c).Element("FamilyBoss") ?? new XElement("FamilyBoss");
        }

        private static GuildMember Today(GuildMember m)
        {
            int day = Clock.Day;
            if (m.BossDay != day)
            {
                m.BossDay = day;
                m.BossEnters = 0;
                m.BossDayScore = 0;
            }
            return m;
        }

        private static void SendEnters(Client c, GuildMember m)
        {
            string script = (string)Boss(c).Attribute("JoinScript");
            if (!string.IsNullOrEmpty(script))
                Rewards.ScriptVar(c, script, m.BossDay == Clock.Day ? m.BossEnters : 0);
        }

        /// <summary>The guild's last fight: the latest boss day on which a member entered the boss room (0: none).</summary>
        private static int LastFight(GuildRecord g)
        {
            return g.Members.Where(m => m.BossEnters > 0).Select(m => m.BossDay).DefaultIfEmpty(0).Max();
        }

        /// <summary>Whether the member entered the boss room in the guild's last fight.</summary>
        private static bool Fought(GuildMember m, int fight)
        {
            return fight > 0 && m.BossEnters > 0 && m.BossDay == fight;
        }

        /// <summary>The guild's score in that fight: the day scores of the members who entered the room that day.</summary>
        private static uint FightScore(GuildRecord g, int fight)
        {
            return (uint)g.Members.Where(m => Fought(m, fight)).Sum(m => m.BossDayScore);
        }

        /// <summary>
        /// The damage rank (MSGS2C_FVE_RANKINFO): type 1 the role's guild's members by their damage score,
        /// else every guild by its members' total; the role's own score, its guild's, and its place; the guild's
        /// score in its last fight, whether the role entered the room in it, and (first) the script value
        /// getfverewardstate, 2 once the role claimed that fight's reward.
        /// </summary>
        private static void SendRank(Client c, GuildRecord g, byte rankType)
        {
            MSGS2C_FVE_RANKINFO r = new MSGS2C_FVE_RANKINFO();
            r.type = rankType;
            List<TradeBossRankInfo> rows = new List<TradeBossRankInfo>();
            if (rankType == RankMembers && g != null)
                rows = g.Members.OrderByDescending(m => m.BossScore).ThenBy(m => m.RoleId).Select(m => Row(m.RoleId, m.Name, m.Occupation, m.Level, m.BossScore)).ToList();
            else if (rankType != RankMembers)
                rows = c.Store.Guilds.OrderByDescending(Score).ThenBy(o => o.Id).Select(o => Row(o.Id, o.Name, 0, o.Level, Score(o))).ToList();
            for (int i = 0; i < rows.Count; i++)
                rows[i].rank = i + 1;
            if (g != null)
            {
                GuildMember me = g.Member(c.Role.CharId);
                int fight = LastFight(g);
                Rewards.ScriptVar(c, "getfverewardstate", fight > 0 && me.BossClaimDay == fight ? 2 : 0);
                r.selfscore = me.BossScore;
                r.selffamilyscore = Score(g);
                r.selffamilyscorerecord = FightScore(g, fight);
                r.recordisenter = (byte)(Fought(me, fight) ? 1 : 0);
                uint own = rankType == RankMembers ? c.Role.CharId : g.Id;
                r.selfrank = rows.FindIndex(o => o.id == own) + 1;
                r.familytakepartnum = (uint)g.Members.Count(m => Fought(m, fight));
                r.familymembernum = (uint)g.Members.Count;
            }
            r.data = rows.ToArray();
            r.num = r.data.Length;
            c.Send(r);
            Log.Info(c.Name, "guild boss rank " + rankType + ": " + r.num + " row(s)");
        }

        private static uint Score(GuildRecord g)
        {
            return (uint)g.Members.Sum(m => m.BossScore);
        }

        private static TradeBossRankInfo Row(uint id, string name, byte occ, int level, uint score)
        {
            TradeBossRankInfo row = new TradeBossRankInfo();
            row.id = id;
            row.szname = name;
            row.occ = occ;
            row.level = (uint)level;
            row.score = score;
            return row;
        }

        /// <summary>
        /// Entering the boss room: an officer of a guild, entries today below FamilyBoss maxentercount,
        /// the EnterCount row of this entry paid (costtype a money record). The role enters the boss room
        /// (the mapconfig map of scene usage FVE, whose boss its spawn table places, brought back to full
        /// when no other role is in it), and gets the room's damage rank and its own score.
        /// </summary>
        private static void Enter(Client c, GuildRecord g)
        {
            if (g == null || g.Member(c.Role.CharId).Job < (byte)FAMILYJOB.FAMILYJOB_ADJUTANT)
                return;
            XElement boss = Boss(c);
            GuildMember m = Today(g.Member(c.Role.CharId));
            XElement price = boss.Elements("EnterCount").FirstOrDefault(e => Tables.Int(e, "count") == m.BossEnters + 1);
            EMoneyList costType = price == null ? EMoneyList.EML_GOLD : (EMoneyList)Tables.Int(price, "costtype");
            uint cost = price == null ? 0 : (uint)Tables.Int(price, "costvalue");
            uint have = Wallet.Have(c.Role, costType);
            if (m.BossEnters >= Tables.Int(boss, "maxentercount") || have < cost)
            {
                Log.Info(c.Name, "guild boss room refused (" + m.BossEnters + " entries today)");
                return;
            }
            Wallet.Pay(c, costType, cost);
            m.BossEnters++;
            c.Save();
            SendEnters(c, m);

            int room = Regions.OfUsage(c.Tables, (int)FveUsage);
            Regions.Refill(c, room);
            Regions.Enter(c, room);
            SendRoom(c, g, m);
            Log.Info(c.Name, "enters guild " + g.Id + "'s boss room (entry " + m.BossEnters + " today, " + cost + " paid)");
        }

        /// <summary>The room's damage rank (members in the room today by today's score) and the role's own score today (the damage window's way to the next stage's reward).</summary>
        private static void SendRoom(Client c, GuildRecord g, GuildMember m)
        {
            MSGS2C_FVE_ROOMPLAYERRANK rank = new MSGS2C_FVE_ROOMPLAYERRANK();
            rank.selfscore = m.BossDayScore;
            rank.data = g.Members.Where(o => o.BossEnters > 0 && o.BossDay == m.BossDay).OrderByDescending(o => o.BossDayScore).Select((o, i) =>
            {
                MyTradeBossInfo e = new MyTradeBossInfo();
                e.rank = i + 1;
                e.roleID = o.RoleId;
                e.rolename = o.Name;
                e.rolescore = o.BossDayScore;
                return e;
            }).ToArray();
            rank.num = rank.data.Length;
            c.Send(rank);
            MSGS2C_FVE_SCORE score = new MSGS2C_FVE_SCORE();
            score.score = m.BossDayScore;
            c.Send(score);
        }

        /// <summary>
        /// A hit on a monster in the boss room (Combat): the hit points it took add to the member's damage score
        /// and the day's, each FamilyBoss BossStageReward whose Score the day's score reaches with it gives its goods (so once a day's fight),
        /// and the room's rank and the score go out; the boss killed ends the fight (MSGS2C_FVE_FIGHTRESULT:
        /// the member's score, the day's, the guild's total; the client's tip then leaves the room).
        /// </summary>
        public static void Hit(Client c, ulong damage, ulong left)
        {
            if (Regions.Usage(c.Tables, c.Role.MapId) != FveUsage)
                return;
            lock (c.Store.Guilds)
            {
                GuildRecord g = Guild.Of(c);
                if (g == null)
                    return;
                GuildMember m = Today(g.Member(c.Role.CharId));
                uint before = m.BossDayScore;
                m.BossScore += (uint)damage;
                m.BossDayScore += (uint)damage;
                foreach (XElement s in Boss(c).Elements("BossStageReward").Where(e => before < Tables.Int(e, "Score") && Tables.Int(e, "Score") <= m.BossDayScore))
                    Give(c, Bag.RowByIndex(c, Tables.Int(s, "goodIndex")), "guild boss stage " + Tables.Int(s, "stage") + " reached (today's score " + m.BossDayScore + ")");
                c.Save();
                SendRoom(c, g, m);
                if (left > 0)
                    return;
                MSGS2C_FVE_FIGHTRESULT end = new MSGS2C_FVE_FIGHTRESULT();
                end.currscore = m.BossScore;
                end.dayscore = m.BossDayScore;
                end.dayfamilyscore = Score(g);
                c.Send(end);
                Log.Info(c.Name, "guild boss killed in guild " + g.Id + "'s room: score " + m.BossScore + ", today " + m.BossDayScore + ", guild " + end.dayfamilyscore);
            }
        }

        /// <summary>
        /// The reward of the guild's last fight (MSGC2S_FVE_GETREWARD), once, to a member who entered the boss room in it:
        /// the goods of the FamilyBoss ScoringInfo tier of the guild's score in it (the last whose minscore it reaches,
        /// as UITradeBoss shows it) into the bag, the fight kept as claimed (BossClaimDay), getfverewardstate 2 and
        /// MSGS2C_FVE_GETREWARDRESULT (the window redraws its claim). Else logged, no answer (the client checks the same first).
        /// </summary>
        private static void Claim(Client c, GuildRecord g)
        {
            GuildMember m = g?.Member(c.Role.CharId);
            int fight = g == null ? 0 : LastFight(g);
            uint score = g == null ? 0 : FightScore(g, fight);
            XElement tier = Boss(c).Elements("ScoringInfo").LastOrDefault(e => Tables.Int(e, "minscore") <= score);
            XElement goods = tier == null ? null : Bag.RowByIndex(c, Tables.Int(tier, "goodsindex"));
            if (m == null || score == 0 || !Fought(m, fight) || m.BossClaimDay == fight || goods == null || !Bag.Takes(c, new ItemRecord { Name = (string)goods.Attribute("OrigName") }))
            {
                Log.Info(c.Name, "guild boss reward refused (fight " + fight + ", guild score " + score + ", " + (m != null && Fought(m, fight) ? "entered" : "not entered") + ", claimed " + (m?.BossClaimDay ?? 0) + ")");
                return;
            }
            m.BossClaimDay = fight;
            Give(c, goods, "guild boss reward of fight " + fight + " (guild score " + score + ", rank " + (string)tier.Attribute("LevelShow") + ")");
            c.Save();
            Rewards.ScriptVar(c, "getfverewardstate", 2);
            MSGS2C_FVE_GETREWARDRESULT r = new MSGS2C_FVE_GETREWARDRESULT();
            r.state = 2;
            c.Send(r);
        }

        /// <summary>One of the goods of that goods table row into the bag, logged with what it is for.</summary>
        private static void Give(Client c, XElement row, string what)
        {
            string name = (string)row?.Attribute("OrigName");
            Log.Info(c.Name, what + ": " + (name != null && Bag.Give(c, name, 1) ? "1 x " + name + " to the bag" : "no goods given (no such goods or no room)"));
        }

        /// <summary>The guild hunt's state (MSGS2C_FAMILY_HUNT_STATUS): hunts this week (none started: no hunt is open, the hunt's activity is closed), status 2 idle.</summary>
        private static void SendHunt(Client c, GuildRecord g)
        {
            MSGS2C_FAMILY_HUNT_STATUS s = new MSGS2C_FAMILY_HUNT_STATUS();
            s.count = 0;
            s.status = 2;
            c.Send(s);
        }
    }
}
