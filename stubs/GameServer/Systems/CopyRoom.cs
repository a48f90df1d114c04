// Stand-in for the game's server: the dungeon rooms (jobs.md 63): a run of a room, its result, the sweep; moving a role onto an instance map and back; goods into and out of the bag.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>A place in the world (RoleRecord.Back): where a role goes back to from an instance map.</summary>
    public class PlaceRecord
    {
        public int MapId { get; set; }
        public int MapResId { get; set; }
        public int RegionId { get; set; }
        public float X { get; set; }
        public float Z { get; set; }
    }

    /// <summary>What the rooms keep of a role (RoleRecord.Rooms).</summary>
    public class RoomRecord
    {
        /// <summary>The day (yyyyMMdd, UTC) Entries counts.</summary>
        public int Day { get; set; }
        /// <summary>Today's entries, by the table's entry variable (AcCopy / Room scriptvar).</summary>
        public Dictionary<string, int> Entries { get; set; } = new Dictionary<string, int>();
        /// <summary>The best grade (1 D .. 5 S) and the fastest clear (seconds) of each room cleared.</summary>
        public Dictionary<int, int> Grades { get; set; } = new Dictionary<int, int>();
        public Dictionary<int, uint> Times { get; set; } = new Dictionary<int, uint>();
        /// <summary>The room the role is in (0: none), when it came (Unix seconds), whether its result was given.</summary>
        public int Room { get; set; }
        public long Since { get; set; }
        public bool Over { get; set; }
    }

    /// <summary>
    /// Dungeon rooms, from the client's RoomConfigure table: a room's RoomIndex is the MAPID of its
    /// map; its Room row's List score gives the seconds up to which a run keeps the grades S, A, B
    /// and C (then D) and its goods the reward; its entries a day are the Num of the AcCopy whose
    /// tiers hold it (else the table's challengeNum), counted in the row's scriptvar (sent as a
    /// script variable, MSGS2C_UPDATESCRIPTVAR, on each map), the best grade in its radisnew Grade
    /// variable. Entering (from <see cref="Match"/>) counts an entry and moves the role onto the
    /// room's map, whose monsters come back to full; once the map is loaded the room's tips
    /// (MSGS2C_SHOWREGIONRECOUNTDIALOG: the left panel's leave target and the monsters defeated)
    /// and the score HUD (MSGS2C_COPYROOM_UPDATESCORE: the grade now, its end times, the wave = the
    /// spawn areas cleared + 1 of their count) and the room's end (<see cref="Life"/>) go out. Leaving (MSGC2S_LEAVECOPYROOM, 21/1 type 77)
    /// first ends the run with its result (MSGS2C_ROOMSTATISINFO → UINoCardResult): cleared when
    /// every monster of the map is dead (combat is another system's; the stand-in reads the
    /// shapes' hit points), the grade by the time taken, the room's goods into the bag; the
    /// result window's leave button then takes the role back to its place in the world. A sweep
    /// (MSGC2S_COPYROOM_RAIDS_NEW, 21/74 type 12) of a room cleared before, with an entry left,
    /// takes the radisnew cost and an entry and pays the room's goods (MSGS2C_COPYROOM_NEW_RAIDS_RESULT).
    /// UI_Room's fastest record (MSGC2S_COPYROOM_GETFASTRECORD, type 5) is the fastest clear of the store.
    /// In the tower (<see cref="Tower"/>) the first leave gives the floor's result instead.
    /// </summary>
    public class CopyRoom : GameSystem
    {
        private const uint LeftTarget = (uint)EShowRoomType.ESHOW_LEFTTYPE1, LeftTip = (uint)EShowRoomType.ESHOW_LEFTTYPE2;
        /// <summary>The left panel's texts (language_instances.xml): the leave target (the client's "离开副本" target) and the monsters defeated.</summary>
        private const uint LeaveText = 246551, DefeatedText = 246552;

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_LEAVECOPYROOM>();
                yield return Of<MSGC2S_COPYROOM_RAIDS_NEW>();
                yield return Of<MSGC2S_COPYROOM_GETFASTRECORD>();
            }
        }

        public override void Entered(Client c)
        {
            if (c.Role.Back != null && !Regions.Moving(c))
            {
                Log.Info(c.Name, "role " + c.Role.CharId + " came back on instance map " + c.Role.MapId + ": back to the world");
                c.Role.Rooms.Room = 0;
                Regions.Leave(c);
                return;
            }
            Today(c.Role);
            foreach (string v in c.Tables.Rows("RoomConfigure", "AcCopy").Concat(c.Tables.Rows("RoomConfigure", "Room")).Select(e => (string)e.Attribute("scriptvar")).Where(v => !string.IsNullOrEmpty(v)).Distinct())
                Rewards.ScriptVar(c, v, c.Role.Rooms.Entries.GetValueOrDefault(v));
            foreach (XElement r in c.Tables.Rows("radisnew", "Radis"))
                Rewards.ScriptVar(c, (string)r.Attribute("Grade"), c.Role.Rooms.Grades.GetValueOrDefault(Tables.Int(r, "RoomIndex")));
        }

        public override void Loaded(Client c)
        {
            Progress(c);
            Life(c);
        }

        /// <summary>In a dungeon room or the tower, its end: the run's start and the seconds of its map's region LIFETIME (mapconfig); on loading the room and on each tower floor.</summary>
        public static void Life(Client c)
        {
            RoomRecord rr = c.Role.Rooms;
            int life = Regions.LifeTime(c.Tables, rr.Room);
            if (rr.Room != 0 && rr.Room == c.Role.MapId && life > 0)
                Regions.SendEnd(c, DateTimeOffset.FromUnixTimeSeconds(rr.Since + life).UtcDateTime);
        }

        /// <summary>The left panel's leave target, the monsters defeated and the score HUD: on loading the room and on each kill (<see cref="Combat"/>).</summary>
        public static void Progress(Client c)
        {
            RoomRecord rr = c.Role.Rooms;
            if (rr.Room == 0 || rr.Room != c.Role.MapId || EntryVar(c.Tables, rr.Room) == null)
                return;
            List<Shape> shapes = MapShapes.Of(c.Tables, rr.Room);
            int dead = shapes.Count(s => s.Hp == 0);
            c.Send(Tip(rr.Room, LeftTarget, LeaveText, string.Empty));
            c.Send(Tip(rr.Room, LeftTip, DefeatedText, "0_#" + dead + "，#" + shapes.Count));
            MSGS2C_COPYROOM_UPDATESCORE s = (MSGS2C_COPYROOM_UPDATESCORE)Activator.CreateInstance(typeof(MSGS2C_COPYROOM_UPDATESCORE), true);
            List<int> score = Score(c.Tables, rr.Room);
            s.stageid = (byte)Grade(score, Now() - rr.Since);
            s.batchcount = (byte)shapes.Count;
            s.batchid = (byte)Math.Min(dead + 1, shapes.Count);
            s.laststageid = 1;
            s.data = Enumerable.Range(0, 5).Select(i => new CopyRoomStageInfo { stageid = (byte)(5 - i), endtime = i < score.Count ? (uint)(rr.Since + score[i]) : 0 }).ToArray();
            s.num = s.data.Length;
            c.Send(s);
            Log.Info(c.Name, "room " + rr.Room + ": " + dead + "/" + shapes.Count + " monsters dead, grade " + s.stageid);
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if ((param, type) == Of<MSGC2S_COPYROOM_RAIDS_NEW>())
                Sweep(c, MySerializer.Deserialize<MSGC2S_COPYROOM_RAIDS_NEW>(body).nCopyRoomIndex);
            else if ((param, type) == Of<MSGC2S_COPYROOM_GETFASTRECORD>())
                Fastest(c, MySerializer.Deserialize<MSGC2S_COPYROOM_GETFASTRECORD>(body).index);
            else
                Leave(c);
        }

        /// <summary>Counts an entry of that room and moves the role onto its map; false (logged) when the room is not in the tables or has no entry left.</summary>
        public static bool Enter(Client c, int room)
        {
            if (!CanEnter(c, room))
                return false;
            string entries = EntryVar(c.Tables, room);
            RoomRecord rr = c.Role.Rooms;
            rr.Entries[entries] = rr.Entries.GetValueOrDefault(entries) + 1;
            rr.Room = room;
            rr.Since = Now();
            rr.Over = false;
            Regions.Refill(c, room);
            Log.Info(c.Name, "enters room " + room + " (entry " + rr.Entries[entries] + " today)");
            return Regions.Enter(c, room);
        }

        /// <summary>Whether the room is a room of the tables (a map of its index, an entry variable) with an entry left today; logged when not.</summary>
        public static bool CanEnter(Client c, int room)
        {
            string entries = EntryVar(c.Tables, room);
            if (Regions.Map(c.Tables, room) != null && entries != null && Today(c.Role).Entries.GetValueOrDefault(entries) < MaxEntries(c.Tables, room))
                return true;
            Log.Info(c.Name, "room " + room + " refused: not a room of the tables or no entry left today");
            return false;
        }

        private static void Leave(Client c)
        {
            if (PvpMap.Leave(c))
                return;
            RoomRecord rr = c.Role.Rooms;
            if (rr.Room != 0 && rr.Room == c.Role.MapId && !rr.Over)
            {
                if (Regions.Usage(c.Tables, rr.Room) == Tower.Usage)
                    Tower.Result(c);
                else
                    Result(c);
                return;
            }
            rr.Room = 0;
            if (!Regions.Leave(c))
                Log.Info(c.Name, "leave room: the role is in the world");
        }

        private static void Result(Client c)
        {
            RoomRecord rr = c.Role.Rooms;
            List<Shape> shapes = MapShapes.Of(c.Tables, rr.Room);
            int dead = shapes.Count(s => s.Hp == 0);
            uint time = (uint)(Now() - rr.Since);
            MSGS2C_ROOMSTATISINFO m = new MSGS2C_ROOMSTATISINFO();
            m.nRoomIndex = rr.Room;
            m.nCrossTime = time;
            m.nKillMonsterCount = dead;
            m.ucRet = (byte)(shapes.Count > 0 && dead == shapes.Count ? 1 : 0);
            if (m.ucRet == 1)
            {
                int grade = Grade(Score(c.Tables, rr.Room), time);
                m.ucStageid = (byte)grade;
                m.data = Pay(c, rr.Room).Select(g => new RoomSettleGoodsInfo { nRewardGoodIndex = g.Index, nRewardGoodCount = g.Num }).ToArray();
                m.num = m.data.Length;
                rr.Grades[rr.Room] = Math.Max(grade, rr.Grades.GetValueOrDefault(rr.Room));
                rr.Times[rr.Room] = Math.Min(time, rr.Times.GetValueOrDefault(rr.Room, uint.MaxValue));
                XElement radis = c.Tables.Row("radisnew", "Radis", "RoomIndex", rr.Room);
                if (radis != null)
                    Rewards.ScriptVar(c, (string)radis.Attribute("Grade"), rr.Grades[rr.Room]);
            }
            rr.Over = true;
            c.Save();
            c.Send(m);
            Log.Info(c.Name, "room " + rr.Room + " ends after " + time + " s: " + (m.ucRet == 1 ? "cleared, grade " + m.ucStageid + ", " + m.num + " reward(s)" : "not cleared (" + dead + "/" + shapes.Count + " monsters dead)"));
        }

        private static void Sweep(Client c, int room)
        {
            RoomRecord rr = Today(c.Role);
            XElement radis = c.Tables.Row("radisnew", "Radis", "RoomIndex", room);
            string entries = EntryVar(c.Tables, room);
            string cost = radis == null ? null : Loot.Name(c.Tables, Tables.Int(radis, "CostGoodsIndex"));
            if (radis == null || entries == null || !rr.Grades.ContainsKey(room) || rr.Entries.GetValueOrDefault(entries) >= MaxEntries(c.Tables, room)
                || c.Role.Level < Tables.Int(radis, "LevelLimit") || cost == null || !Bag.TakeByName(c, cost, Tables.Int(radis, "CostGoodsNum")))
            {
                Log.Info(c.Name, "sweep of room " + room + " refused: not cleared, no entry left, level or cost");
                return;
            }
            rr.Entries[entries] = rr.Entries.GetValueOrDefault(entries) + 1;
            Rewards.ScriptVar(c, entries, rr.Entries[entries]);
            MSGS2C_COPYROOM_NEW_RAIDS_RESULT m = new MSGS2C_COPYROOM_NEW_RAIDS_RESULT();
            m.nRoomIndex = room;
            m.nCoinType = -1;
            m.data = Pay(c, room).Select(g => new DuplicitonRe_NEW { nDropGoodsIndex = (uint)g.Index, nDropGoodsNumber = (uint)g.Num }).ToArray();
            m.num = m.data.Length;
            c.Save();
            c.Send(m);
            Log.Info(c.Name, "sweeps room " + room + " (entry " + rr.Entries[entries] + " today): " + string.Join(", ", m.data.Select(g => g.nDropGoodsNumber + " x " + g.nDropGoodsIndex)));
        }

        private static void Fastest(Client c, int room)
        {
            RoleRecord best = c.Store.AllRoles().Where(r => r.Rooms.Times.ContainsKey(room)).OrderBy(r => r.Rooms.Times[room]).FirstOrDefault();
            MSGS2C_COPYROOM_FASTRECORD m = new MSGS2C_COPYROOM_FASTRECORD();
            m.index = room;
            if (best != null)
            {
                m.roleid = best.CharId;
                m.name = best.Name;
                m.time = best.Rooms.Times[room];
            }
            c.Send(m);
        }

        /// <summary>The room's goods (its Room row's List goods) into the bag; the goods given.</summary>
        private static List<(int Index, int Num)> Pay(Client c, int room)
        {
            List<(int Index, int Num)> goods = RoomRow(c.Tables, room)?.Element("List")?.Elements("goods").Select(g => (Tables.Int(g, "index"), Tables.Int(g, "num"))).ToList() ?? new List<(int, int)>();
            goods.RemoveAll(g => Loot.Name(c.Tables, g.Item1) == null || !Bag.Give(c, Loot.Name(c.Tables, g.Item1), g.Item2));
            return goods;
        }

        private static XElement RoomRow(Tables tables, int room)
        {
            return tables.Row("RoomConfigure", "Room", "RoomIndex", room);
        }

        /// <summary>The AcCopy whose RoomIndex or tiers hold the room, or null.</summary>
        private static XElement Copy(Tables tables, int room)
        {
            return tables.Rows("RoomConfigure", "AcCopy").FirstOrDefault(a => Tables.Int(a, "RoomIndex") == room || a.Elements("hierarchy").Any(h => Tables.Int(h, "RoomIndex") == room));
        }

        private static string EntryVar(Tables tables, int room)
        {
            return (string)(Copy(tables, room) ?? RoomRow(tables, room))?.Attribute("scriptvar");
        }

        private static int MaxEntries(Tables tables, int room)
        {
            XElement copy = Copy(tables, room);
            return copy != null ? Tables.Int(copy, "Num") : Tables.Int(tables.Get("RoomConfigure"), "challengeNum");
        }

        /// <summary>The seconds of the grades S, A, B, C (the Room row's List score).</summary>
        private static List<int> Score(Tables tables, int room)
        {
            string score = (string)RoomRow(tables, room)?.Element("List")?.Attribute("score") ?? string.Empty;
            return score.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(s => int.Parse(s.Trim(), CultureInfo.InvariantCulture)).ToList();
        }

        /// <summary>5 (S) within the first score time, 4 within the second ... 1 (D) past the last.</summary>
        private static int Grade(List<int> score, long seconds)
        {
            int passed = score.Count(t => seconds > t);
            return passed >= score.Count ? 1 : 5 - passed;
        }

        private static RoomRecord Today(RoleRecord r)
        {
            int day = Clock.Day;
            if (r.Rooms.Day != day)
            {
                r.Rooms.Day = day;
                r.Rooms.Entries.Clear();
            }
            return r.Rooms;
        }

        private static long Now()
        {
            return Clock.Unix.ToUnixTimeSeconds();
        }

        private static MSGS2C_SHOWREGIONRECOUNTDIALOG Tip(int room, uint kind, uint text, string values)
        {
            MSGS2C_SHOWREGIONRECOUNTDIALOG m = new MSGS2C_SHOWREGIONRECOUNTDIALOG();
            m.mapid = (uint)room;
            m.regionid = (uint)room;
            m.internalid = kind;
            m.stringid = text;
            m.data = CONST.MyEncoding.GetBytes(values);
            m.num = m.data.Length;
            return m;
        }
    }

    /// <summary>
    /// The region-enter message (MSGS2C_RGNENTER, loginType 0) for a map of the client's mapconfig:
    /// the role stands at the centre of the map's region, whose REGIONAI is the scene's usage (the
    /// client's ServerSceneType), as on entering the world. The first move off the world keeps the
    /// role's place (RoleRecord.Back); going back restores it. Every system's Entered runs after. A
    /// role that logs in on an instance map is taken back to the world (instances are not kept).
    /// </summary>
    public static class Regions
    {
        /// <summary>The mapconfig row of that map, or null.</summary>
        public static XElement Map(Tables tables, int mapId)
        {
            return tables.Row("mapconfig", "MAP_ITEM", "MAPID", mapId);
        }

        /// <summary>The map's REGIONAI (0 for a map the table lacks).</summary>
        public static int Usage(Tables tables, int mapId)
        {
            XElement map = Map(tables, mapId);
            XElement region = map == null ? null : map.Element("MAP_REGION_LIST")?.Element("REGION");
            return region == null ? 0 : Tables.Int(region, "REGIONAI");
        }

        /// <summary>The map's region LIFETIME (mapconfig, GameMaps' MapLifeTime): the seconds a run of the room lasts, 0 for none.</summary>
        public static int LifeTime(Tables tables, int mapId)
        {
            XElement region = Map(tables, mapId)?.Element("MAP_REGION_LIST")?.Element("REGION");
            return region == null ? 0 : Tables.Int(region, "LIFETIME");
        }

        /// <summary>
        /// The end of the role's room or event (MSGS2C_COPYROOM_INFO, COPYROOM_MESSAGE.LIFETIME: NetManager.OnRoomLifeTime
        /// sets Global.LifeTime, which UIGoldIsland and UIDuplicateScore read, and starts UITop's countdown in the scenes
        /// it counts down in); the room index is the map's (a room's RoomIndex is its MAPID), isfirst 1 (entering the run).
        /// </summary>
        public static void SendEnd(Client c, DateTime end)
        {
            long at = new DateTimeOffset(end, TimeSpan.Zero).ToUnixTimeSeconds();
            c.Send(new MSGS2C_COPYROOM_INFO { roomindex = c.Role.MapId, endtime = (uint)at, isfirst = 1 });
            Log.Info(c.Name, "room info on map " + c.Role.MapId + ": ends at " + end.ToString("HH:mm:ss", CultureInfo.InvariantCulture) + " UTC, " + (at - Clock.Unix.ToUnixTimeSeconds()) + " s left");
        }

        /// <summary>Brings the map's monsters back to full when no other role is on it (a new run of an instance map).</summary>
        public static void Refill(Client c, int mapId)
        {
            if (!Systems.Others(c).Any(o => o.Role.MapId == mapId))
                foreach (Shape s in MapShapes.Of(c.Tables, mapId))
                    lock (s)
                        s.Hp = s.MaxHp;
        }

        /// <summary>Moves the role onto that map; false when the map is not in the table.</summary>
        public static bool Enter(Client c, int mapId)
        {
            XElement map = Map(c.Tables, mapId);
            XElement region = map == null ? null : map.Element("MAP_REGION_LIST")?.Element("REGION");
            if (region == null)
            {
                Log.Info(c.Name, "no map " + mapId + " in mapconfig");
                return false;
            }
            RoleRecord r = c.Role;
            if (r.Back == null)
                r.Back = new PlaceRecord { MapId = r.MapId, MapResId = r.MapResId, RegionId = r.RegionId, X = r.X, Z = r.Z };
            r.MapId = mapId;
            r.MapResId = Tables.Int(map, "MAPRESOURCE");
            r.RegionId = mapId;
            r.X = Tables.Int(region, "RXLEN") / 2f;
            r.Z = Tables.Int(region, "RZLEN") / 2f;
            c.Save();
            Send(c, (uint)Tables.Int(region, "REGIONAI"));
            return true;
        }

        /// <summary>Takes the role back to its place in the world; false when it is in the world.</summary>
        public static bool Leave(Client c)
        {
            RoleRecord r = c.Role;
            if (r.Back == null)
                return false;
            r.MapId = r.Back.MapId;
            r.MapResId = r.Back.MapResId;
            r.RegionId = r.Back.RegionId;
            r.X = r.Back.X;
            r.Z = r.Back.Z;
            r.Back = null;
            c.Save();
            Send(c, (uint)Usage(c.Tables, r.MapId));
            return true;
        }

        /// <summary>The clients whose region-enter is the server's move (not the login's).</summary>
        private static readonly HashSet<Client> moving = new HashSet<Client>();

        /// <summary>Whether the region-enter being handled is a move of this stand-in (false: the login put the role on its stored map).</summary>
        public static bool Moving(Client c)
        {
            lock (moving)
                return moving.Contains(c);
        }

        private static void Send(Client c, uint usage)
        {
            RoleRecord r = c.Role;
            MSGS2C_RGNENTER m = PlayerData.RegionEnter(r, usage, 0);
            c.Send(m);
            Log.Info(c.Name, "role " + r.CharId + " enters map " + r.MapId + " (resource " + r.MapResId + ", usage " + usage + ") at " + r.X + "," + r.Z);
            lock (moving)
                moving.Add(c);
            try
            {
                Systems.Entered(c);
            }
            finally
            {
                lock (moving)
                    moving.Remove(c);
            }
        }
    }

    /// <summary>Goods of the goods table by Index (the bag itself is Bag's).</summary>
    public static class Loot
    {
        /// <summary>The goods table's OrigName of a goods Index, or null.</summary>
        public static string Name(Tables tables, int index)
        {
            return (string)tables.Row("goods", "GoodAttr", "Index", index)?.Attribute("OrigName");
        }
    }
}
