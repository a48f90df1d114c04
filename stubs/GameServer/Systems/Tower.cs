// Stand-in for the game's server: the thousand-floor tower (千重楼): the role's floor, going in, a floor's result and the next floor.
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>What the tower keeps of a role (RoleRecord.Tower): the floor it is at and the highest floor it cleared.</summary>
    public class TowerRecord
    {
        public int Cur { get; set; } = 1;
        public int Over { get; set; }
    }

    /// <summary>
    /// The tower is the client's ThousandTowerConfig table (its TowerInfo floors) on the mapconfig
    /// map of REGIONAI 104. The role's floors go in the player data (ECB_THOUSANDTOWERS: floor,
    /// highest cleared → Player.DeserializeThousandTower, which UIThousandTower shows). Going in
    /// (MSGC2S_THOUSAND_ENTER, 21/119 type 1: the tower window's challenge button) moves the role
    /// onto the tower's map, its guard back to full; once loaded, MSGS2C_RIDES_NEXTLAYER (20/99
    /// type 2) gives the floor. When the map's monsters are dead (combat is another system's; the
    /// clock looks each second), or on a leave before that (MSGC2S_LEAVECOPYROOM, <see cref="CopyRoom"/>),
    /// the floor's result goes out (MSGS2C_RIDES_FIGHTRESULT, type 1 → UIPassTower, whose buttons
    /// are the client's only way on or out of the tower): cleared when they are dead, with the
    /// floor's goods (isPassReward 1 the first time, else 0) into the bag and the next floor to go
    /// on to (isover 1 on the last); the result's continue button (MSGC2S_THOUSAND_NEXTLAYER,
    /// type 3) goes on to that floor, its guard shown again, its leave button takes the role back
    /// to the world, where the client opens the tower window.
    /// </summary>
    public class Tower : GameSystem
    {
        public const int Usage = 104;

        /// <summary>Gives the result of each role's floor once its monsters are dead.</summary>
        private readonly Timer clock = new Timer(_ =>
        {
            List<Client> online;
            lock (Systems.Online)
                online = Systems.Online.ToList();
            foreach (Client c in online.Where(c => c.Role.Rooms.Room == c.Role.MapId && !c.Role.Rooms.Over && Regions.Usage(c.Tables, c.Role.MapId) == Usage))
                if (MapShapes.Of(c.Tables, c.Role.MapId).All(s => s.Hp == 0))
                    Result(c);
        }, null, 1000, 1000);

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_THOUSAND_ENTER>();
                yield return Of<MSGC2S_THOUSAND_NEXTLAYER>();
            }
        }

        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            RecordWriter w = new RecordWriter();
            w.Int(role.Tower.Cur);
            w.Int(role.Tower.Over);
            yield return (ECBINARYDATAWITHCLIENT.ECB_THOUSANDTOWERS, w.ToArray());
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            RoomRecord rr = c.Role.Rooms;
            int map = Map(c.Tables);
            if ((param, type) == Of<MSGC2S_THOUSAND_ENTER>())
            {
                if (map == 0 || c.Role.Back != null)
                {
                    Log.Info(c.Name, "tower not entered: no tower map, or the role is on an instance map");
                    return;
                }
                Start(c, map);
                Log.Info(c.Name, "enters the tower at floor " + c.Role.Tower.Cur);
                Regions.Enter(c, map);
                return;
            }
            if (rr.Room != map || c.Role.MapId != map || !rr.Over || c.Role.Tower.Over < c.Role.Tower.Cur - 1 || Floor(c.Tables, c.Role.Tower.Cur) == null)
            {
                Log.Info(c.Name, "next floor refused: not in the tower after a cleared floor");
                return;
            }
            Start(c, map);
            foreach (Shape s in MapShapes.Of(c.Tables, map))
                c.Send(MapSystem.AddShape(s));
            c.Send(new MSGS2C_RIDES_NEXTLAYER { curLayer = c.Role.Tower.Cur, needeffect = 1 });
            CopyRoom.Life(c);
            Log.Info(c.Name, "goes on to floor " + c.Role.Tower.Cur);
        }

        public override void Loaded(Client c)
        {
            if (c.Role.Rooms.Room == 0 || c.Role.Rooms.Room != c.Role.MapId || Regions.Usage(c.Tables, c.Role.MapId) != Usage)
                return;
            c.Send(new MSGS2C_RIDES_NEXTLAYER { curLayer = c.Role.Tower.Cur, needeffect = 0 });
        }

        /// <summary>The floor's result when the role leaves it (the first leave of a floor).</summary>
        public static void Result(Client c)
        {
            TowerRecord t = c.Role.Tower;
            List<Shape> shapes = MapShapes.Of(c.Tables, c.Role.MapId);
            MSGS2C_RIDES_FIGHTRESULT m = new MSGS2C_RIDES_FIGHTRESULT();
            m.curlayer = t.Cur;
            m.result = (byte)(shapes.Count > 0 && shapes.All(s => s.Hp == 0) ? 1 : 0);
            if (m.result == 1)
            {
                byte first = (byte)(t.Cur > t.Over ? 1 : 0);
                m.data = Floor(c.Tables, t.Cur).Elements("Goods").Where(g => Tables.Int(g, "isPassReward") == first)
                    .Where(g => Loot.Name(c.Tables, Tables.Int(g, "ID")) != null && Bag.Give(c, Loot.Name(c.Tables, Tables.Int(g, "ID")), Tables.Int(g, "Count")))
                    .Select(g => new ThousandTowerG(Tables.Int(g, "ID"), Tables.Int(g, "Count"))).ToArray();
                m.num = (byte)m.data.Length;
                t.Over = System.Math.Max(t.Over, t.Cur);
                m.isover = (byte)(Floor(c.Tables, t.Cur + 1) == null ? 1 : 0);
                if (m.isover == 0)
                    t.Cur++;
            }
            c.Role.Rooms.Over = true;
            c.Save();
            c.Send(m);
            Log.Info(c.Name, "tower floor " + m.curlayer + (m.result == 1 ? " cleared, " + m.num + " reward(s), next floor " + t.Cur : " not cleared"));
        }

        /// <summary>A floor begins: the role is on it, the tower's monsters back to full.</summary>
        private static void Start(Client c, int map)
        {
            RoomRecord rr = c.Role.Rooms;
            rr.Room = map;
            rr.Since = Clock.Unix.ToUnixTimeSeconds();
            rr.Over = false;
            foreach (Shape s in MapShapes.Of(c.Tables, map))
                lock (s)
                    s.Hp = s.MaxHp;
            c.Save();
        }

        /// <summary>The tower's map: the first mapconfig map of REGIONAI 104, 0 for none.</summary>
        private static int Map(Tables tables)
        {
            XElement map = tables.Rows("mapconfig", "MAP_ITEM").FirstOrDefault(m => Regions.Usage(tables, Tables.Int(m, "MAPID")) == Usage);
            return map == null ? 0 : Tables.Int(map, "MAPID");
        }

        private static XElement Floor(Tables tables, int floor)
        {
            return tables.Row("ThousandTowerConfig", "TowerInfo", "Schedule", floor);
        }
    }
}
