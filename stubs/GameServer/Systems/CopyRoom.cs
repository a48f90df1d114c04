// Stand-in for the game's server: the dungeon rooms: a run of a room, its result, the sweep; moving a role onto an instance map and back; goods into and out of the bag.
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
        /// <summary>When the next run of a dungeon may start (Unix seconds), by its AcCopy cooldownscriptvar.</summary>
        public Dictionary<string, long> Cooldowns { get; set; } = new Dictionary<string, long>();
        /// <summary>The room whose run the role left by logging out before its end (0: none), offered to re-enter once.</summary>
        public int Rejoin { get; set; }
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
    /// An AcCopy's extras: a role whose VIP runs may buy as many entries a day as its VIP level's
    /// privilege Bvip gives (vip.xml Func; MSGC2S_COPYROOM_VIPBUYCOUNT, 21/74 type 8), the num-th for
    /// its buyInfo cost in gems (coupons when gems are short, as UICopyRoomVipBuy allows), counted
    /// in buyData and added to the entries (20/74 type 7 PURCHASECOUNT); once the day's free entries
    /// (Num) are used, each run's end starts its cooldown before the next (bought) entry (the row's
    /// cooldown seconds, sent as cooldownscriptvar: the end's Unix time), during
    /// which it is not entered, and which 50 gems or coupons clear (UIActiveCopy's price;
    /// MSGC2S_COPYROOM_CLEARCOOLDOWN, type 9); its first clear of the day makes its JoinReward 1, and
    /// MSGC2S_MISC_FBDAILYREWARD (21/77 type 68) then gives the AcCopy's goods and makes it 2. After
    /// each the window is refreshed (20/77 type 137, 20/74 type 9). A role that logged out in a room
    /// before its run ended is taken back to the world on logging in and, once its map is loaded,
    /// offered the run again (20/74 type 1 REENTER {1}: the one return; {0}: the run's time is up);
    /// MSGC2S_COPYROOM_ENTER (21/74 type 1 {room}: UIJLLC's enter) enters the room as a match does;
    /// MSGC2S_COPYROOM_REENTER (21/74 type 3, the prompt's OK) takes it back into the room, its run
    /// and entries as they were.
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
                yield return Of<MSGC2S_COPYROOM_VIPBUYCOUNT>();
                yield return Of<MSGC2S_COPYROOM_CLEARCOOLDOWN>();
                yield return Of<MSGC2S_MISC_FBDAILYREWARD>();
                yield return Of<MSGC2S_COPYROOM_REENTER>();
                yield return Of<MSGC2S_COPYROOM_ENTER>();
            }
        }

        public override void Entered(Client c)
        {
            if (c.Role.Back != null && !Regions.Moving(c))
            {
                Log.Info(c.Name, "role " + c.Role.CharId + " came back on instance map " + c.Role.MapId + ": back to the world");
                c.Role.Rooms.Rejoin = c.Role.Rooms.Room == c.Role.MapId && !c.Role.Rooms.Over ? c.Role.Rooms.Room : 0;
                c.Role.Rooms.Room = 0;
                Regions.Leave(c);
                return;
            }
            Today(c.Role);
            foreach (string v in c.Tables.Rows("RoomConfigure", "AcCopy").Concat(c.Tables.Rows("RoomConfigure", "Room")).Select(e => (string)e.Attribute("scriptvar")).Where(v => !string.IsNullOrEmpty(v)).Distinct())
                Rewards.ScriptVar(c, v, c.Role.Rooms.Entries.GetValueOrDefault(v));
            foreach (XElement r in c.Tables.Rows("radisnew", "Radis"))
                Rewards.ScriptVar(c, (string)r.Attribute("Grade"), c.Role.Rooms.Grades.GetValueOrDefault(Tables.Int(r, "RoomIndex")));
            foreach (XElement a in c.Tables.Rows("RoomConfigure", "AcCopy"))
            {
                foreach (string v in new[] { (string)a.Attribute("buyData"), (string)a.Attribute("JoinReward") }.Where(v => !string.IsNullOrEmpty(v)))
                    Rewards.ScriptVar(c, v, c.Role.Rooms.Entries.GetValueOrDefault(v));
                string cd = (string)a.Attribute("cooldownscriptvar");
                if (!string.IsNullOrEmpty(cd))
                    Rewards.ScriptVar(c, cd, (int)c.Role.Rooms.Cooldowns.GetValueOrDefault(cd));
            }
        }

        public override void Loaded(Client c)
        {
            Progress(c);
            Life(c);
            RoomRecord rr = c.Role.Rooms;
            if (rr.Rejoin != 0 && c.Role.Back == null)
            {
                int left = RunLeft(c, rr.Rejoin);
                c.Send(new MSGS2C_COPYROOM_REENTER { remaincount = left > 0 ? 1 : 0 });
                Log.Info(c.Name, "run of room " + rr.Rejoin + " left unfinished: " + (left > 0 ? left + " s left, offered again" : "its time is up"));
                if (left <= 0)
                {
                    rr.Rejoin = 0;
                    c.Save();
                }
            }
        }

        /// <summary>The seconds left of the role's run of that room (its start + the map's LIFETIME).</summary>
        private static int RunLeft(Client c, int room)
        {
            return (int)Math.Max(0, c.Role.Rooms.Since + Regions.LifeTime(c.Tables, room) - Now());
        }

        private static void Rejoin(Client c)
        {
            RoomRecord rr = c.Role.Rooms;
            int room = rr.Rejoin;
            if (room == 0 || c.Role.Back != null || RunLeft(c, room) <= 0)
            {
                Log.Info(c.Name, "re-entry refused: no unfinished run left");
                return;
            }
            rr.Rejoin = 0;
            rr.Room = room;
            Log.Info(c.Name, "re-enters room " + room + ", " + RunLeft(c, room) + " s left");
            Regions.Enter(c, room);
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
            else if ((param, type) == Of<MSGC2S_COPYROOM_VIPBUYCOUNT>())
                VipBuy(c, MySerializer.Deserialize<MSGC2S_COPYROOM_VIPBUYCOUNT>(body).index);
            else if ((param, type) == Of<MSGC2S_COPYROOM_CLEARCOOLDOWN>())
                ClearCooldown(c, MySerializer.Deserialize<MSGC2S_COPYROOM_CLEARCOOLDOWN>(body).index);
            else if ((param, type) == Of<MSGC2S_MISC_FBDAILYREWARD>())
                DailyReward(c, MySerializer.Deserialize<MSGC2S_MISC_FBDAILYREWARD>(body).nRoomIndex);
            else if ((param, type) == Of<MSGC2S_COPYROOM_REENTER>())
                Rejoin(c);
            else if ((param, type) == Of<MSGC2S_COPYROOM_ENTER>())
                Enter(c, MySerializer.Deserialize<MSGC2S_COPYROOM_ENTER>(body).index);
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
            if (Regions.Map(c.Tables, room) != null && entries != null && Today(c.Role).Entries.GetValueOrDefault(entries) < MaxEntries(c, room) && CooldownLeft(c, room) == 0)
                return true;
            Log.Info(c.Name, "room " + room + " refused: not a room of the tables, no entry left today or cooling down");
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
            Ended(c, rr.Room, m.ucRet == 1);
            if (m.ucRet == 1)
                SkyIsle.Cleared(c, rr.Room);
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
            if (radis == null || entries == null || !rr.Grades.ContainsKey(room) || rr.Entries.GetValueOrDefault(entries) >= MaxEntries(c, room)
                || c.Role.Level < Tables.Int(radis, "LevelLimit") || cost == null || !Bag.TakeByName(c, cost, Tables.Int(radis, "CostGoodsNum")))
            {
                Log.Info(c.Name, "sweep of room " + room + " refused: not cleared, no entry left, level or cost");
                return;
            }
            Count(c, room);
            MSGS2C_COPYROOM_NEW_RAIDS_RESULT m = new MSGS2C_COPYROOM_NEW_RAIDS_RESULT();
            m.nRoomIndex = room;
            m.nCoinType = -1;
            m.data = Pay(c, room).Select(g => new DuplicitonRe_NEW { nDropGoodsIndex = (uint)g.Index, nDropGoodsNumber = (uint)g.Num }).ToArray();
            m.num = m.data.Length;
            c.Save();
            c.Send(m);
            Log.Info(c.Name, "sweeps room " + room + " (entry " + rr.Entries[entries] + " today): " + string.Join(", ", m.data.Select(g => g.nDropGoodsNumber + " x " + g.nDropGoodsIndex)));
        }

        /// <summary>Counts an entry of the room today without a run (a sweep), and tells the client.</summary>
        public static void Count(Client c, int room)
        {
            string entries = EntryVar(c.Tables, room);
            RoomRecord rr = Today(c.Role);
            rr.Entries[entries] = rr.Entries.GetValueOrDefault(entries) + 1;
            Rewards.ScriptVar(c, entries, rr.Entries[entries]);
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

        /// <summary>The entries a day: the AcCopy's Num and, while the role's VIP runs, the entries it bought today (else the table's challengeNum).</summary>
        private static int MaxEntries(Client c, int room)
        {
            XElement copy = Copy(c.Tables, room);
            if (copy == null)
                return Tables.Int(c.Tables.Get("RoomConfigure"), "challengeNum");
            string bought = (string)copy.Attribute("buyData");
            return Tables.Int(copy, "Num") + (c.Role.VipTime > Now() && !string.IsNullOrEmpty(bought) ? Today(c.Role).Entries.GetValueOrDefault(bought) : 0);
        }

        /// <summary>
        /// The count of a VIP privilege (vip.xml Func Index) for the role, as MyVip.GetVipCountByIndex
        /// reads it: -1 when its VIP time has run out (or it has none); else its VIP level's (the last
        /// List whose AccValue its VIP value reaches), or the CardType 0 row's for a role with VIP time
        /// and no level; 0 when that row has no such privilege.
        /// </summary>
        private static int VipCount(Client c, int privilege)
        {
            if (c.Role.VipTime <= Now())
                return -1;
            XElement level = c.Tables.Rows("vip", "List").LastOrDefault(l => Tables.Int(l, "AccValue") <= c.Role.Vip) ?? c.Tables.Row("vip", "CardType", "Type", 0);
            return Rewards.Int(Tables.Child(level, "Func", "Index", privilege), "Count");
        }

        /// <summary>Pays gems, or coupons when the gems are short (the dungeon window's own check).</summary>
        private static bool PayGemsOrCoupons(Client c, int cost)
        {
            return Wallet.Pay(c, Wallet.Have(c.Role, EMoneyList.EML_GEM) >= cost ? EMoneyList.EML_GEM : EMoneyList.EML_COUPONS, (uint)cost);
        }

        /// <summary>The seconds left of the room's AcCopy cooldown (0: none).</summary>
        private static long CooldownLeft(Client c, int room)
        {
            string cd = (string)Copy(c.Tables, room)?.Attribute("cooldownscriptvar");
            return string.IsNullOrEmpty(cd) ? 0 : Math.Max(0, c.Role.Rooms.Cooldowns.GetValueOrDefault(cd) - Now());
        }

        /// <summary>A run of the room ended: its AcCopy's cooldown starts once the free entries are used, and a clear earns the day's JoinReward.</summary>
        private static void Ended(Client c, int room, bool cleared)
        {
            XElement copy = Copy(c.Tables, room);
            string cd = (string)copy?.Attribute("cooldownscriptvar");
            if (!string.IsNullOrEmpty(cd) && Tables.Int(copy, "cooldown") > 0 && c.Role.Rooms.Entries.GetValueOrDefault(EntryVar(c.Tables, room)) >= Tables.Int(copy, "Num"))
            {
                c.Role.Rooms.Cooldowns[cd] = Now() + Tables.Int(copy, "cooldown");
                Rewards.ScriptVar(c, cd, (int)c.Role.Rooms.Cooldowns[cd]);
            }
            string join = (string)copy?.Attribute("JoinReward");
            if (cleared && !string.IsNullOrEmpty(join) && Today(c.Role).Entries.GetValueOrDefault(join) == 0)
            {
                c.Role.Rooms.Entries[join] = 1;
                Rewards.ScriptVar(c, join, 1);
            }
        }

        private static void VipBuy(Client c, int room)
        {
            XElement copy = Copy(c.Tables, room);
            string bought = (string)copy?.Attribute("buyData");
            int done = string.IsNullOrEmpty(bought) ? 0 : Today(c.Role).Entries.GetValueOrDefault(bought);
            XElement price = copy?.Elements("buyInfo").FirstOrDefault(b => Tables.Int(b, "num") == done + 1);
            if (string.IsNullOrEmpty(bought) || done >= VipCount(c, Tables.Int(copy, "Bvip")) || price == null || !PayGemsOrCoupons(c, Tables.Int(price, "cost")))
            {
                Log.Info(c.Name, "extra entry of room " + room + " refused: no VIP, none left to buy or too few gems");
                return;
            }
            c.Role.Rooms.Entries[bought] = done + 1;
            c.Save();
            Rewards.ScriptVar(c, bought, done + 1);
            c.Send(new MSGS2C_COPYROOM_BUYCOUNT());
            Log.Info(c.Name, "buys extra entry " + (done + 1) + " of room " + room + " for " + Tables.Int(price, "cost"));
        }

        private static void ClearCooldown(Client c, int room)
        {
            const int Price = 50;
            string cd = (string)Copy(c.Tables, room)?.Attribute("cooldownscriptvar");
            if (CooldownLeft(c, room) == 0 || !PayGemsOrCoupons(c, Price))
            {
                Log.Info(c.Name, "cooldown of room " + room + " not cleared: none running or too few gems");
                return;
            }
            c.Role.Rooms.Cooldowns[cd] = 0;
            c.Save();
            Rewards.ScriptVar(c, cd, 0);
            c.Send(new MSGS2C_COPYROOM_CLEARCOOLDOWN());
            Log.Info(c.Name, "clears the cooldown of room " + room + " for " + Price);
        }

        private static void DailyReward(Client c, int room)
        {
            XElement copy = Copy(c.Tables, room);
            string join = (string)copy?.Attribute("JoinReward");
            if (string.IsNullOrEmpty(join) || Today(c.Role).Entries.GetValueOrDefault(join) != 1)
            {
                Log.Info(c.Name, "daily reward of room " + room + " refused: not earned today or claimed");
                return;
            }
            c.Role.Rooms.Entries[join] = 2;
            List<string> given = new List<string>();
            foreach (XElement g in copy.Elements("goods"))
            {
                string name = Loot.Name(c.Tables, Tables.Int(g, "index"));
                if (name != null && Bag.Give(c, name, Tables.Int(g, "num")))
                    given.Add(Tables.Int(g, "num") + " x " + Tables.Int(g, "index"));
            }
            c.Save();
            Rewards.ScriptVar(c, join, 2);
            c.Send(new MSGS2C_MISC((byte)MSG2C_MISC_TYPE.SubMSG2C_ACTIVITY_COPY_PROGRESS));
            Log.Info(c.Name, "daily reward of room " + room + ": " + string.Join(", ", given));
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

        /// <summary>The first mapconfig map of that REGIONAI, 0 for none.</summary>
        public static int OfUsage(Tables tables, int usage)
        {
            return tables.Rows("mapconfig", "MAP_ITEM").Select(e => Tables.Int(e, "MAPID")).FirstOrDefault(id => Usage(tables, id) == usage);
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
