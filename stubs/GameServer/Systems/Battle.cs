// Stand-in for the game's server: the battlefields (BATTLE, 21/86 types 1-3): signing up, the match, the result; and the PvP matches the battlefields and the team arena share.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// A PvP match while it forms and is fought: the roles signed up for one map, on two sides
    /// (each sign-up goes to the side with fewer roles, a team's roles together), their answers to
    /// the invitation (1 yes), and whether it has begun. The side whose roles' fight power adds up
    /// higher wins (the plainest rule the client shows; no fight is played on the server).
    /// </summary>
    public class PvpMatch
    {
        public int MapId;
        public uint Begin;
        public readonly Dictionary<Client, int> Sides = new Dictionary<Client, int>();
        public readonly Dictionary<Client, byte> Answers = new Dictionary<Client, byte>();
        public bool Begun;

        public List<Client> Players
        {
            get { return Sides.Keys.ToList(); }
        }

        public int Count(int side)
        {
            return Sides.Values.Count(s => s == side);
        }

        public int Power(int side)
        {
            return Sides.Where(p => p.Value == side).Sum(p => p.Key.Role.Power);
        }

        /// <summary>The winning side, 0 for a draw.</summary>
        public int Winner
        {
            get { return Power(1) == Power(2) ? 0 : Power(1) > Power(2) ? 1 : 2; }
        }

        /// <summary>The match of that map that is still forming (a new one when none), with the roles added.</summary>
        public static PvpMatch Join(List<PvpMatch> matches, int mapId, List<Client> roles)
        {
            lock (matches)
            {
                PvpMatch m = matches.FirstOrDefault(o => o.MapId == mapId && !o.Begun);
                if (m == null)
                {
                    m = new PvpMatch { MapId = mapId, Begin = (uint)Clock.Unix.ToUnixTimeSeconds() };
                    matches.Add(m);
                }
                int side = m.Count(1) <= m.Count(2) ? 1 : 2;
                foreach (Client c in roles)
                    m.Sides[c] = side;
                return m;
            }
        }

        public static PvpMatch Of(List<PvpMatch> matches, Client c)
        {
            lock (matches)
                return matches.FirstOrDefault(m => m.Sides.ContainsKey(c));
        }

        /// <summary>After the fight's time (seconds), the end runs once on the match (unless it was taken off).</summary>
        public void EndAfter(List<PvpMatch> matches, int seconds, Action<PvpMatch> end)
        {
            Task.Delay(seconds * 1000).ContinueWith(_ =>
            {
                lock (matches)
                    if (!matches.Remove(this))
                        return;
                end(this);
            }).ContinueWith(t => Log.Info("pvp", "match of map " + MapId + ": " + t.Exception), TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>A role's fights today, from its kept fight times (Unix seconds).</summary>
        public static int Today(List<uint> times)
        {
            DateTime today = Clock.UtcNow.Date;
            return times.Count(t => DateTimeOffset.FromUnixTimeSeconds(t).UtcDateTime.Date == today);
        }
    }

    /// <summary>
    /// The battlefields of the client's battleConfig table (BattleInfo: mapid, number of roles, the
    /// day's count limit, the script value that counts them, the fight's time lasttime in seconds).
    /// Signing up (BEGINMATCH) queues the role for that map and sends every queued role the queue
    /// (MATCHINFO); a full queue (number) invites them (INVITEENTER). All saying yes (ENTERSELECT 1)
    /// takes them onto the battlefield's map with their sides (SYNC_TEAMINFO); one saying no ends the
    /// match for all (ENDMATCH). After lasttime seconds the result (RESULT): the sides' power as their
    /// scores, each role's exploit the LevelSeg row of its level (winReward or loseReward, a draw
    /// counts as lost) into EML_EXPLOIT and the gold of the table's Reward (level^P * F + A, as UIBattle
    /// previews it), the battle counted on the role (BattleTimes, the script value).
    /// </summary>
    public class Battle : GameSystem
    {
        private static readonly List<PvpMatch> matches = new List<PvpMatch>();

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_BATTLE_BEGINMATCH>();
                yield return Of<MSGC2S_BATTLE_CANCELMATCH>();
                yield return Of<MSGC2S_BATTLE_ENTERSELECT>();
            }
        }

        private static XElement Info(Client c, int mapId)
        {
            return c.Tables.Row("battleConfig", "BattleInfo", "mapid", mapId);
        }

        /// <summary>On entering a map: each battlefield's count of today as its script value.</summary>
        public override void Entered(Client c)
        {
            foreach (XElement info in c.Tables.Rows("battleConfig", "BattleInfo"))
                Rewards.ScriptVar(c, (string)info.Attribute("scriptvar"), PvpMatch.Today(c.Role.BattleTimes));
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            switch ((BATTLE)type)
            {
                case BATTLE.BATTLE_BEGINMATCH: SignUp(c, MySerializer.Deserialize<MSGC2S_BATTLE_BEGINMATCH>(body).mapid); break;
                case BATTLE.BATTLE_CANCELMATCH: Cancel(c); break;
                default: Answer(c, MySerializer.Deserialize<MSGC2S_BATTLE_ENTERSELECT>(body).result); break;
            }
        }

        private static void SignUp(Client c, int mapId)
        {
            XElement info = Info(c, mapId);
            if (info == null || PvpMatch.Of(matches, c) != null)
                return;
            PvpMatch m = PvpMatch.Join(matches, mapId, new List<Client> { c });
            int number = Tables.Int(info, "number");
            Log.Info(c.Name, "battlefield " + mapId + ": " + c.Role.Name + " signs up, " + m.Sides.Count + "/" + number);
            SendQueue(m);
            if (m.Sides.Count < number)
                return;
            m.Begun = true;
            foreach (Client p in m.Players)
            {
                MSGS2C_BATTLE_INVITEENTER inv = new MSGS2C_BATTLE_INVITEENTER();
                inv.mapid = mapId;
                inv.minlevel = Tables.Int(info, "levellimit");
                inv.maxlevel = m.Players.Max(o => o.Role.Level);
                p.Send(inv);
            }
        }

        private static void SendQueue(PvpMatch m)
        {
            foreach (Client p in m.Players)
            {
                MSGS2C_BATTLE_MATCHINFO q = new MSGS2C_BATTLE_MATCHINFO();
                q.mapid = m.MapId;
                q.playernum = m.Sides.Count;
                q.begintime = m.Begin;
                q.minlevel = m.Players.Min(o => o.Role.Level);
                q.maxlevel = m.Players.Max(o => o.Role.Level);
                p.Send(q);
            }
        }

        private static void End(Client c, int mapId)
        {
            MSGS2C_BATTLE_ENDMATCH e = new MSGS2C_BATTLE_ENDMATCH();
            e.mapid = mapId;
            c.Send(e);
        }

        /// <summary>CANCELMATCH: off the queue (not once invited); ENDMATCH to it, the queue to the others.</summary>
        private static void Cancel(Client c)
        {
            PvpMatch m = PvpMatch.Of(matches, c);
            if (m == null || m.Begun)
                return;
            lock (matches)
            {
                m.Sides.Remove(c);
                if (m.Sides.Count == 0)
                    matches.Remove(m);
            }
            End(c, m.MapId);
            SendQueue(m);
            Log.Info(c.Name, "battlefield " + m.MapId + ": " + c.Role.Name + " leaves the queue");
        }

        private static void Answer(Client c, byte result)
        {
            PvpMatch m = PvpMatch.Of(matches, c);
            if (m == null || !m.Begun)
                return;
            m.Answers[c] = result;
            Log.Info(c.Name, "battlefield " + m.MapId + ": " + c.Role.Name + (result == 1 ? " enters" : " declines"));
            if (result != 1)
            {
                lock (matches)
                    matches.Remove(m);
                foreach (Client p in m.Players)
                    End(p, m.MapId);
                return;
            }
            if (m.Answers.Count < m.Sides.Count)
                return;
            MSGS2C_BATTLE_SYNC_TEAMINFO teams = new MSGS2C_BATTLE_SYNC_TEAMINFO();
            teams.data = m.Sides.Select(p => new MSGS2C_BATTLE_SYNC_TEAMINFO.CurTemInfo { playerid = p.Key.Role.CharId, team = p.Value, name = p.Key.Role.Name }).ToArray();
            teams.num = teams.data.Length;
            foreach (Client p in m.Players)
            {
                PvpMap.Enter(p, m.MapId);
                p.Send(teams);
            }
            m.EndAfter(matches, Tables.Int(Info(c, m.MapId), "lasttime"), Result);
        }

        private static void Result(PvpMatch m)
        {
            XElement info = Info(m.Players[0], m.MapId);
            int winner = m.Winner;
            BattlePlayerRecord[] records = m.Players.Select(p => new BattlePlayerRecord { roleid = p.Role.CharId, name = p.Role.Name, occ = p.Role.Occupation, occStage = p.Role.OccStage }).ToArray();
            foreach (Client p in m.Players)
            {
                XElement seg = p.Tables.Rows("battleConfig", "LevelSeg").FirstOrDefault(s => Tables.Int(s, "minlevel") <= p.Role.Level && p.Role.Level <= Tables.Int(s, "maxlevel"));
                bool won = m.Sides[p] == winner;
                int exploit = seg == null ? 0 : Tables.Int(seg, won ? "winReward" : "loseReward");
                XElement reward = p.Tables.Rows("battleConfig", "Reward").FirstOrDefault();
                string w = won ? "_W" : "_L";
                uint gold = reward == null ? 0 : (uint)(Math.Pow(p.Role.Level, MapShapes.Float(reward, "goldP" + w)) * MapShapes.Float(reward, "goldF" + w) + Tables.Int(reward, "goldA" + w));
                p.Role.BattleTimes.Add((uint)Clock.Unix.ToUnixTimeSeconds());
                p.Save();
                Wallet.Gain(p, EMoneyList.EML_EXPLOIT, (uint)exploit);
                Wallet.Gain(p, EMoneyList.EML_GOLD, gold);
                Rewards.ScriptVar(p, (string)info.Attribute("scriptvar"), PvpMatch.Today(p.Role.BattleTimes));
                MSGS2C_BATTLE_RESULT r = new MSGS2C_BATTLE_RESULT();
                r.param1 = m.Power(1);
                r.param2 = m.Power(2);
                r.mvpid = m.Players.OrderByDescending(o => o.Role.Power).First().Role.CharId;
                r.selfexploit = exploit;
                r.data = records;
                r.num = records.Length;
                p.Send(r);
                Log.Info(p.Name, "battlefield " + m.MapId + ": side " + m.Sides[p] + " of " + p.Role.Name + (winner == 0 ? " draws" : m.Sides[p] == winner ? " wins" : " loses") + " (" + r.param1 + " to " + r.param2 + "), " + exploit + " exploit, " + gold + " gold");
            }
        }
    }
}
