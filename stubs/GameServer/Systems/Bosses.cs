// Stand-in for the game's server: the bosses' state, following them, going to their map and the damage rank there (world, personal and cross-server bosses).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// Bosses: the rows of the client's leaderwar table (WorldBossConfig LeaderWar, by Index), each
    /// the monster OrcName on the map MapID (the map's shapes, <see cref="MapShapes"/>).
    /// The boss state (MSGC2S_BOSS_STATUS, 21/100 type 4, on each map and from the boss and map
    /// windows) is answered with MSGS2C_BOSS_STATUS (20/100 type 6 → ActiveManager.SetBossInfo): each
    /// boss with the time its respawn ends and whether the role follows it. The client's tables give
    /// no respawn time and the stand-in respawns nothing, so every boss is up (end time 0).
    /// Following (MSGC2S_SETINTREST, type 3) a boss the table lets be followed (bCanGZ 1) is kept on
    /// the role (RoleRecord.BossFollows) and answered with MSGS2C_SETINTREST (20/100 type 4).
    /// The boss window's go button (MSGC2S_MISC_CHUANSONG, 21/77 type 18, with the boss's Index as
    /// its transfer type) takes the role onto the boss's map (<see cref="Regions"/>). On a leader war
    /// map (REGIONAI 105, where the client opens the damage rank UIBossHurt) the role gets the roles
    /// on the map (MSGS2C_LEADERWAR_ENTERREGION, type 3) and the damage rank (MSGS2C_LEADERWAR_HURTINFO,
    /// type 2), again with each boss state. The stand-in does not see who hits a boss (combat is
    /// another system's): a role's damage is the hit points the map's bosses lost since it came.
    /// A boss killed (Combat) is kept in memory with its killer's name and time; the boss window's
    /// kill log (MSGC2S_BOSS_DEATHLOG, type 5) is answered with them (MSGS2C_BOSS_DEATHLOG → UIWorldBoss).
    /// So is what such a kill dropped (Combat's one item): the boss window's drop log (MSGC2S_BOSS_DROPLOG,
    /// type 6) is answered with MSGS2C_BOSS_DROPLOG (→ UIWorldLog), the newest first, each {1 item dropped,
    /// the time, the killer, the map's MAP_NAME__ and the boss's NameIndex texts, the goods record}.
    /// </summary>
    public class Bosses : GameSystem
    {
        private const int LeaderWar = 105;

        /// <summary>The hit points of each boss shape when each role came onto its map: (temp id, role id).</summary>
        private static readonly Dictionary<(uint, uint), ulong> seen = new Dictionary<(uint, uint), ulong>();
        /// <summary>The kills of each boss (its Index) while the server runs.</summary>
        private static readonly Dictionary<uint, List<BossKillLog>> kills = new Dictionary<uint, List<BossKillLog>>();
        /// <summary>The bosses' drops while the server runs, the newest last.</summary>
        private static readonly List<(uint Time, string Killer, int Map, int Boss, ItemRecord Item)> drops = new List<(uint, string, int, int, ItemRecord)>();

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_BOSS_STATUS>();
                yield return Of<MSGC2S_SETINTREST>();
                yield return Of<MSGC2S_MISC_CHUANSONG>();
                yield return Of<MSGC2S_BOSS_DEATHLOG>();
                yield return Of<MSGC2S_BOSS_DROPLOG>();
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if ((param, type) == Of<MSGC2S_SETINTREST>())
                Follow(c, MySerializer.Deserialize<MSGC2S_SETINTREST>(body));
            else if ((param, type) == Of<MSGC2S_MISC_CHUANSONG>())
                Go(c, MySerializer.Deserialize<MSGC2S_MISC_CHUANSONG>(body).type);
            else if ((param, type) == Of<MSGC2S_BOSS_DEATHLOG>())
                KillLog(c, MySerializer.Deserialize<MSGC2S_BOSS_DEATHLOG>(body).ucIndex);
            else if ((param, type) == Of<MSGC2S_BOSS_DROPLOG>())
                DropLog(c);
            else
            {
                MSGS2C_BOSS_STATUS r = new MSGS2C_BOSS_STATUS();
                r.data = c.Tables.Rows("leaderwar", "LeaderWar").Select(e => new BossServerInfo((uint)Tables.Int(e, "Index"), (byte)(c.Role.BossFollows.Contains((uint)Tables.Int(e, "Index")) ? 1 : 0))).ToArray();
                r.num = r.data.Length;
                c.Send(r);
                Log.Info(c.Name, "boss state: " + r.num + " bosses, " + c.Role.BossFollows.Count + " followed");
                if (Regions.Usage(c.Tables, c.Role.MapId) == LeaderWar)
                    SendRank(c);
            }
        }

        public override void Entered(Client c)
        {
            if (Regions.Usage(c.Tables, c.Role.MapId) != LeaderWar)
                return;
            lock (seen)
                foreach (Shape s in BossShapes(c))
                    seen[(s.TempId, c.Role.CharId)] = s.Hp;
            MSGS2C_LEADERWAR_ENTERREGION e = new MSGS2C_LEADERWAR_ENTERREGION();
            e.data = OnMap(c).Select(o => new worldBossJoin { szName = o.Role.Name, uid = o.Role.CharId }).ToArray();
            e.num = e.data.Length;
            c.Send(e);
            SendRank(c);
        }

        private static void Follow(Client c, MSGC2S_SETINTREST m)
        {
            XElement row = c.Tables.Row("leaderwar", "LeaderWar", "Index", m.ucIndex);
            if (row == null || Tables.Int(row, "bCanGZ") != 1)
            {
                Log.Info(c.Name, "follow of boss " + m.ucIndex + " refused: not a boss that can be followed");
                return;
            }
            c.Role.BossFollows.Remove(m.ucIndex);
            if (m.bIsinterest == 1)
                c.Role.BossFollows.Add(m.ucIndex);
            c.Save();
            MSGS2C_SETINTREST r = new MSGS2C_SETINTREST();
            r.ucIndex = m.ucIndex;
            r.bIsinterest = m.bIsinterest == 1 ? (byte)1 : (byte)0;
            c.Send(r);
            Log.Info(c.Name, (r.bIsinterest == 1 ? "follows" : "unfollows") + " boss " + m.ucIndex + " (" + row.Attribute("OrcName")?.Value + ")");
        }

        private static void Go(Client c, int index)
        {
            XElement row = c.Tables.Row("leaderwar", "LeaderWar", "Index", index);
            if (row == null)
            {
                Log.Info(c.Name, "transfer type " + index + ": no boss of that Index, not answered");
                return;
            }
            Log.Info(c.Name, "goes to boss " + index + " (" + row.Attribute("OrcName")?.Value + ") on map " + Tables.Int(row, "MapID"));
            Regions.Enter(c, Tables.Int(row, "MapID"));
        }

        /// <summary>A monster killed by the role: when it is a boss of the leaderwar table on its map, the kill is kept for the kill log.</summary>
        public static void Killed(Client c, Shape monster, ItemRecord dropped)
        {
            XElement row = c.Tables.Rows("leaderwar", "LeaderWar").FirstOrDefault(e => Tables.Int(e, "MapID") == monster.MapId && (string)e.Attribute("OrcName") == monster.Name);
            if (row == null)
                return;
            lock (kills)
            {
                uint index = (uint)Tables.Int(row, "Index");
                if (!kills.ContainsKey(index))
                    kills[index] = new List<BossKillLog>();
                kills[index].Add(new BossKillLog { KillTime = (uint)Clock.Unix.ToUnixTimeSeconds(), KilledPlayerName = c.Role.Name });
                if (dropped != null)
                    drops.Add(((uint)Clock.Unix.ToUnixTimeSeconds(), c.Role.Name, Rewards.Int(c.Tables.Row("mapconfig", "MAP_ITEM", "MAPID", monster.MapId), "MAP_NAME__"), Tables.Int(row, "NameIndex"), dropped));
            }
            Log.Info(c.Name, "kills boss " + monster.Name);
        }

        private static void KillLog(Client c, uint index)
        {
            MSGS2C_BOSS_DEATHLOG r = new MSGS2C_BOSS_DEATHLOG();
            r.ucIndex = index;
            lock (kills)
                r.data = kills.TryGetValue(index, out List<BossKillLog> list) ? list.ToArray() : new BossKillLog[0];
            r.num = r.data.Length;
            c.Send(r);
            Log.Info(c.Name, "kill log of boss " + index + ": " + r.num + " kill(s)");
        }

        private static void DropLog(Client c)
        {
            RecordWriter w = new RecordWriter();
            lock (kills)
            {
                w.Int(drops.Count);
                for (int i = drops.Count - 1; i >= 0; i--)
                {
                    w.Int(1);
                    w.UInt(drops[i].Time);
                    w.String(drops[i].Killer);
                    w.Int(drops[i].Map);
                    w.Int(drops[i].Boss);
                    PlayerData.Goods(w, drops[i].Item);
                }
            }
            MSGS2C_BOSS_DROPLOG r = new MSGS2C_BOSS_DROPLOG();
            r.data = w.ToArray();
            r.num = r.data.Length;
            c.Send(r);
            Log.Info(c.Name, "boss drop log: " + drops.Count + " drop(s)");
        }

        /// <summary>The shapes on the role's map that are bosses of the leaderwar table.</summary>
        private static List<Shape> BossShapes(Client c)
        {
            HashSet<string> names = new HashSet<string>(c.Tables.Rows("leaderwar", "LeaderWar").Where(e => Tables.Int(e, "MapID") == c.Role.MapId).Select(e => (string)e.Attribute("OrcName")));
            return MapShapes.Of(c.Tables, c.Role.MapId).Where(s => names.Contains(s.Name)).ToList();
        }

        private static List<Client> OnMap(Client c)
        {
            return Systems.Others(c).Where(o => o.Role.MapId == c.Role.MapId).Append(c).ToList();
        }

        /// <summary>The damage rank: the roles on the map by the hit points the map's bosses lost since each came, highest first.</summary>
        private static void SendRank(Client c)
        {
            List<Shape> bosses = BossShapes(c);
            Func<Client, uint> damage = o =>
            {
                ulong lost = 0;
                lock (seen)
                    foreach (Shape s in bosses)
                    {
                        ulong then;
                        if (seen.TryGetValue((s.TempId, o.Role.CharId), out then))
                            lock (s)
                                lost += then > s.Hp ? then - s.Hp : 0;
                    }
                return (uint)lost;
            };
            MSGS2C_LEADERWAR_HURTINFO h = new MSGS2C_LEADERWAR_HURTINFO();
            h.data = OnMap(c).Select(o => new worldBossHurtInfo { roleid = o.Role.CharId, damageoutput_value = damage(o) }).OrderByDescending(i => i.damageoutput_value).ToArray();
            h.num = h.data.Length;
            h.self_damageoutput_value = damage(c);
            c.Send(h);
            Log.Info(c.Name, "damage rank on map " + c.Role.MapId + ": " + string.Join(", ", h.data.Select(i => i.roleid + " " + i.damageoutput_value)));
        }
    }
}
