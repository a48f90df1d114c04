// Stand-in for the game's server: the team arena (PVP: the match, 21/86 types 4-6; the arena's page, 21/109).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// The team arena of the client's pvparena table (PvpInfo: its map, the fight's time lasttime in
    /// seconds). Three a side (the six places of the client's player list): signing up
    /// (PVP_BEGINMATCH) queues the role with its team's members online on one side (PvpMatch) and
    /// sends them the queue (MATCHINFO); once both sides have a role, every role is invited
    /// (INVITEENTER) and the places no role holds are the client's robots (occupation 0). Each answer
    /// (PVP_ENTERSELECT) sends the roles that entered the player list (PLAYERLIST: 0 waiting, 1 yes,
    /// 2 no; the others still have the invitation open, which the list's window would close); a no ends
    /// the match (ENDMATCH); all yes takes them onto the arena's map (usage 111) with their sides
    /// (SYNC_TEAMINFO) and the fight's end time (REGIONSTATE 2). After lasttime seconds the result
    /// (PVP_RESULT): no kills, each role's fight power as its damage, so the side with the higher
    /// power wins; kept on the roles (PvpWins, PvpLosses: the times), which the arena's page
    /// (PVP_MAININFO) counts for today and this week, its rank by this week's wins among the roles.
    /// Then ENDMATCH, which alone frees the client's match state (or it could not sign up again).
    /// The day's reward (the page's rewardstate 1, PVP_GETREWARD): once the day's fights are over (the
    /// page's three losses, or the wins of the last DayReward row), not yet taken today (PvpRewardDay):
    /// the DayReward row of the day's wins into the bag; PVP_GETREWARDRESULT and the page again.
    /// </summary>
    public class ArenaPvp : GameSystem
    {
        private const int Side = 3;
        private const byte Waiting = 0, Yes = 1, No = 2;
        private static readonly List<PvpMatch> matches = new List<PvpMatch>();

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_PVP_BEGINMATCH>();
                yield return Of<MSGC2S_PVP_CANCELMATCH>();
                yield return Of<MSGC2S_PVP_ENTERSELECT>();
                yield return Of<MSGC2S_PVP_GETMAININFO>();
                yield return Of<MSGC2S_PVP_GETREWARD>();
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if ((param, type) == Of<MSGC2S_PVP_GETREWARD>())
                Reward(c);
            if (param == Of<MSGC2S_PVP_GETMAININFO>().Param)
            {
                SendPage(c);
                return;
            }
            switch ((BATTLE)type)
            {
                case BATTLE.BATTLE_PVP_BEGINMATCH: SignUp(c); break;
                case BATTLE.BATTLE_PVP_CANCELMATCH: Cancel(c); break;
                default: Answer(c, MySerializer.Deserialize<MSGC2S_PVP_ENTERSELECT>(body).result); break;
            }
        }

        private static XElement Info(Client c)
        {
            return c.Tables.Rows("pvparena", "PvpInfo").FirstOrDefault();
        }

        private static DateTime WeekStart()
        {
            DateTime today = Clock.UtcNow.Date;
            return today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
        }

        private static int ThisWeek(List<uint> times)
        {
            DateTime start = WeekStart();
            return times.Count(t => DateTimeOffset.FromUnixTimeSeconds(t).UtcDateTime >= start);
        }

        /// <summary>PVP_MAININFO: today's and this week's wins and losses, the rank by this week's wins (0: no win this week).</summary>
        private static void SendPage(Client c)
        {
            RoleRecord r = c.Role;
            List<RoleRecord> ranked = c.Store.AllRoles().Where(o => ThisWeek(o.PvpWins) > 0).OrderByDescending(o => ThisWeek(o.PvpWins)).ThenBy(o => o.CharId).ToList();
            MSGS2C_PVP_MAININFO m = new MSGS2C_PVP_MAININFO();
            m.daywincount = PvpMatch.Today(r.PvpWins);
            m.daylosecount = PvpMatch.Today(r.PvpLosses);
            m.weekwincount = ThisWeek(r.PvpWins);
            m.weeklosecount = ThisWeek(r.PvpLosses);
            m.rank = ranked.FindIndex(o => o.CharId == r.CharId) + 1;
            m.rewardstate = DayReward(c) != null ? 1 : 0;
            c.Send(m);
            Log.Info(c.Name, "team arena: " + r.Name + " " + m.daywincount + " won, " + m.daylosecount + " lost today, rank " + m.rank);
        }

        private const int LossesADay = 3;

        /// <summary>The DayReward row of the day's wins when the day's fights are over and its reward not taken; else null.</summary>
        private static XElement DayReward(Client c)
        {
            RoleRecord r = c.Role;
            List<XElement> rows = c.Tables.Rows("pvparena", "List").Where(e => e.Parent.Name == "DayReward").ToList();
            int wins = PvpMatch.Today(r.PvpWins);
            bool over = PvpMatch.Today(r.PvpLosses) >= LossesADay || (rows.Count > 0 && wins >= rows.Max(e => Tables.Int(e, "wincount")));
            return over && r.PvpRewardDay != Clock.Day ? rows.FirstOrDefault(e => Tables.Int(e, "wincount") == wins) : null;
        }

        private static void Reward(Client c)
        {
            XElement row = DayReward(c);
            if (row == null)
            {
                Log.Info(c.Name, "team arena reward refused: the day's fights are not over or its reward was taken");
                return;
            }
            c.Role.PvpRewardDay = Clock.Day;
            foreach (XElement g in row.Elements("Reward"))
                Bag.GiveByIndex(c, Tables.Int(g, "index"), Tables.Int(g, "count"));
            c.Save();
            c.Send(new MSGS2C_PVP_GETREWARDRESULT());
            Log.Info(c.Name, "team arena: the reward of " + Tables.Int(row, "wincount") + " wins today taken");
        }

        private static void SignUp(Client c)
        {
            XElement info = Info(c);
            if (info == null || PvpMatch.Of(matches, c) != null)
                return;
            List<Client> team = Team.Members(c).Where(o => PvpMatch.Of(matches, o) == null).ToList();
            PvpMatch m = PvpMatch.Join(matches, Tables.Int(info, "mapid"), team);
            Log.Info(c.Name, "team arena: " + string.Join(", ", team.Select(o => o.Role.Name)) + " sign up, " + m.Count(1) + " against " + m.Count(2));
            foreach (Client p in m.Players)
            {
                MSGS2C_PVP_MATCHINFO q = new MSGS2C_PVP_MATCHINFO();
                q.mapid = m.MapId;
                q.playernum = m.Sides.Count;
                q.begintime = m.Begin;
                p.Send(q);
            }
            if (m.Count(1) == 0 || m.Count(2) == 0)
                return;
            m.Begun = true;
            foreach (Client p in m.Players)
            {
                MSGS2C_PVP_INVITEENTER inv = new MSGS2C_PVP_INVITEENTER();
                inv.mapid = m.MapId;
                p.Send(inv);
            }
        }

        private static void End(PvpMatch m, IEnumerable<Client> to)
        {
            foreach (Client p in to)
            {
                MSGS2C_PVP_ENDMATCH e = new MSGS2C_PVP_ENDMATCH();
                e.mapid = m.MapId;
                p.Send(e);
            }
        }

        /// <summary>PVP_CANCELMATCH: the role and its side's team off the queue (not once invited), ENDMATCH to them.</summary>
        private static void Cancel(Client c)
        {
            PvpMatch m = PvpMatch.Of(matches, c);
            if (m == null || m.Begun)
                return;
            List<Client> team = Team.Members(c).Where(m.Sides.ContainsKey).ToList();
            lock (matches)
            {
                foreach (Client p in team)
                    m.Sides.Remove(p);
                if (m.Sides.Count == 0)
                    matches.Remove(m);
            }
            End(m, team);
        }

        private static void Answer(Client c, byte result)
        {
            PvpMatch m = PvpMatch.Of(matches, c);
            if (m == null || !m.Begun)
                return;
            m.Answers[c] = result == 1 ? Yes : No;
            Log.Info(c.Name, "team arena: " + c.Role.Name + (result == 1 ? " enters" : " declines"));
            MSGS2C_PVP_PLAYERLIST list = new MSGS2C_PVP_PLAYERLIST();
            list.mapid = m.MapId;
            list.data = new MSGS2C_PVP_PLAYERLIST.MatchPlayerInfo[2 * Side];
            for (int side = 1, i = 0; side <= 2; side++)
                foreach (Client p in m.Players.Where(o => m.Sides[o] == side).Concat(Enumerable.Repeat<Client>(null, Side - m.Count(side))))
                    list.data[i++] = p == null ? new MSGS2C_PVP_PLAYERLIST.MatchPlayerInfo { szName = string.Empty }
                        : new MSGS2C_PVP_PLAYERLIST.MatchPlayerInfo { id = p.Role.CharId, occ = p.Role.Occupation, szName = p.Role.Name, result = m.Answers.GetValueOrDefault(p, Waiting) };
            foreach (Client p in m.Players.Where(o => m.Answers.GetValueOrDefault(o) == Yes))
                p.Send(list);
            if (result != 1)
            {
                lock (matches)
                    matches.Remove(m);
                End(m, m.Players);
                return;
            }
            if (m.Answers.Count < m.Sides.Count)
                return;
            int seconds = Tables.Int(Info(c), "lasttime");
            MSGS2C_BATTLE_SYNC_TEAMINFO teams = new MSGS2C_BATTLE_SYNC_TEAMINFO();
            teams.data = m.Sides.Select(p => new MSGS2C_BATTLE_SYNC_TEAMINFO.CurTemInfo { playerid = p.Key.Role.CharId, team = p.Value, name = p.Key.Role.Name }).ToArray();
            teams.num = teams.data.Length;
            MSGS2C_PVP_REGIONSTATE fight = new MSGS2C_PVP_REGIONSTATE();
            fight.state = 2;
            fight.time = (uint)Clock.Unix.ToUnixTimeSeconds() + (uint)seconds;
            foreach (Client p in m.Players)
            {
                PvpMap.Enter(p, m.MapId);
                p.Send(teams);
                p.Send(fight);
            }
            m.EndAfter(matches, seconds, Result);
        }

        private static void Result(PvpMatch m)
        {
            int winner = m.Winner;
            MSGS2C_PVP_RESULT r = new MSGS2C_PVP_RESULT();
            r.totalhurt1 = m.Power(1);
            r.totalhurt2 = m.Power(2);
            r.data = m.Sides.Select(p => new PVPInfo { roleid = p.Key.Role.CharId, teamid = p.Value, headpic = p.Key.Role.Head, occ = p.Key.Role.Occupation, gender = p.Key.Role.Gender, szName = p.Key.Role.Name, servername = string.Empty, hurt = p.Key.Role.Power }).ToArray();
            r.num = r.data.Length;
            uint now = (uint)Clock.Unix.ToUnixTimeSeconds();
            foreach (Client p in m.Players)
            {
                (m.Sides[p] == winner ? p.Role.PvpWins : p.Role.PvpLosses).Add(now);
                p.Save();
                p.Send(r);
                Log.Info(p.Name, "team arena: side " + m.Sides[p] + " of " + p.Role.Name + (m.Sides[p] == winner ? " wins" : " loses") + " (" + r.totalhurt1 + " to " + r.totalhurt2 + ")");
            }
            End(m, m.Players);
        }
    }
}
