// Stand-in for the game's server: the table of per-system handlers that the gateway hands each logic message (21/x) to.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>One player on the gateway, as a system handler sees it: its socket, its role and the store.</summary>
    public class Client
    {
        public Wire Wire;
        public uint AccountId;
        /// <summary>The role that entered a map; null before the first (at the role list).</summary>
        public RoleRecord Role;
        public Store Store;
        public Tables Tables;
        /// <summary>A zone's name as the server list names it (<see cref="Gateway.Zone"/>), by zone id; empty for a zone it does not list.</summary>
        public Func<int, string> ServerName;

        public string Name { get { return Wire.Name; } }

        public void Send(NullUserCmd msg)
        {
            Wire.SendMessage(msg);
        }

        /// <summary>Writes the store after a handler changed the role.</summary>
        public void Save()
        {
            Store.Save();
        }
    }

    /// <summary>
    /// The server's part of one game system: the logic messages it answers, as (param, type) pairs
    /// (type <see cref="AnyType"/> for every type of a family), and what it sends when a role has
    /// entered a map. The type is the byte after the 14-byte MSGC2LOGIC head.
    /// </summary>
    public abstract class GameSystem
    {
        public const int AnyType = -1;

        public abstract IEnumerable<(byte Param, int Type)> Messages { get; }

        public abstract void Handle(Client c, byte param, byte type, byte[] body);

        /// <summary>Runs after the region-enter message of each map a role enters.</summary>
        public virtual void Entered(Client c)
        {
        }

        /// <summary>Runs when the client of a role that entered a map leaves the gateway.</summary>
        public virtual void Left(Client c)
        {
        }

        /// <summary>Runs when the client has loaded the role's map (its load-complete, after the map's shapes): what the scene shows goes out now.</summary>
        public virtual void Loaded(Client c)
        {
        }

        /// <summary>The player-data records (ECBINARYDATAWITHCLIENT) this system adds for a role entering the world, from its state and the client's tables.</summary>
        public virtual IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            yield break;
        }

        /// <summary>The family and type pair for a client message class (its byParam and type byte).</summary>
        protected static (byte Param, int Type) Of<T>() where T : MSGC2LOGIC, new()
        {
            byte[] b = MySerializer.Serialize(new T());
            return (b[1], b.Length > 14 ? b[14] : AnyType);
        }
    }

    /// <summary>The handler table: one entry a system, each in its own file under Systems/.</summary>
    public static class Systems
    {
        public static readonly GameSystem[] All =
        {
            new Notices(),
            new Quests(),
            new Guide(),
            new Welfare(),
            new BeginEvents(),
            new PaidEvents(),
            new Recharge(),
            new Activities(),
            new Spirit(),
            new Bosses(),
            new MapSystem(),
            new Chat(),
            new Team(),
            new Relation(),
            new Charm(),
            new Mail(),
            new Invite(),
            new Totem(),
            new TuJian(),
            new Elder(),
            new Moling(),
            new Relic(),
            new Stigmata(),
            new Beast(),
            new GodRage(),
            new Setting(),
            new Achievement(),
            new Rank(),
            new Mall(),
            new Shop(),
            new Lottery(),
            new Auction(),
            new Guild(),
            new GuildHQ(),
            new GuildQuest(),
            new GuildLeague(),
            new GuildWar(),
            new GuildBoss(),
            new RedPacket(),
            new Bag(),
            new Equip(),
            new HpPool(),
            new Craft(),
            new PropertySystem(),
            new RideSystem(),
            new TitleSystem(),
            new FashionSystem(),
            new PetSystem(),
            new AwakeSystem(),
            new InspectSystem(),
            new SkillSystem(),
            new Combat(),
            new Move(),
            new MapTravel(),
            new AutoFight(),
            new Pk(),
            new Carriage(),
            new Bounty(),
            new Treasure(),
            new Adventure(),
            new LevelSeal(),
            new Seal(),
            new CopyRoom(),
            new SkyIsle(),
            new Match(),
            new Tower(),
            new Arena(),
            new KfBattle(),
            new Battle(),
            new ArenaPvp(),
            new CrystalDial(),
            new Scripts(),
            new MedalSystem(),
            new WingSystem(),
            new Ornament(),
            new Evaluate(),
            new Talent(),
            new EleSkill(),
        };

        /// <summary>The clients that have entered a map, for the jobs between players.</summary>
        public static readonly List<Client> Online = new List<Client>();

        private static Dictionary<(byte, int), GameSystem> table;

        private static Dictionary<(byte, int), GameSystem> Table
        {
            get
            {
                if (table == null)
                {
                    Dictionary<(byte, int), GameSystem> t = new Dictionary<(byte, int), GameSystem>();
                    foreach (GameSystem s in All)
                        foreach ((byte Param, int Type) m in s.Messages)
                        {
                            if (t.ContainsKey(m))
                                throw new InvalidOperationException("21/" + m.Param + " type " + m.Type + " has two handlers: " + t[m].GetType().Name + " and " + s.GetType().Name);
                            t[m] = s;
                        }
                    table = t;
                }
                return table;
            }
        }

        /// <summary>Hands a logic message to its system; false when no system answers it.</summary>
        public static bool Dispatch(Client c, byte[] body)
        {
            byte param = body[1];
            byte type = body.Length > 14 ? body[14] : (byte)0;
            GameSystem s;
            if (!Table.TryGetValue((param, type), out s) && !Table.TryGetValue((param, GameSystem.AnyType), out s))
                return false;
            s.Handle(c, param, type, body);
            return true;
        }

        public static void Entered(Client c)
        {
            lock (Online)
                if (!Online.Contains(c))
                    Online.Add(c);
            foreach (GameSystem s in All)
                s.Entered(c);
        }

        public static void Loaded(Client c)
        {
            foreach (GameSystem s in All)
                s.Loaded(c);
        }

        public static void Left(Client c)
        {
            lock (Online)
                Online.Remove(c);
            if (c.Role != null)
                foreach (GameSystem s in All)
                    s.Left(c);
        }

        /// <summary>The other clients online now.</summary>
        public static List<Client> Others(Client c)
        {
            lock (Online)
                return Online.Where(o => o != c).ToList();
        }
    }

    /// <summary>The client's own tables (plain XML under the data folder), read once by name.</summary>
    public class Tables
    {
        private readonly string root;
        private readonly Dictionary<string, XElement> read = new Dictionary<string, XElement>(StringComparer.OrdinalIgnoreCase);

        public Tables(string root)
        {
            this.root = root;
        }

        /// <summary>The root element of the table of that name, or null when there is none.</summary>
        public XElement Get(string name)
        {
            lock (read)
            {
                XElement e;
                if (!read.TryGetValue(name, out e))
                {
                    string file = string.IsNullOrEmpty(root) || !Directory.Exists(root) ? null : MapDefaults.FindTable(root, name);
                    e = file == null ? null : XDocument.Load(file).Root;
                    read[name] = e;
                }
                return e;
            }
        }

        /// <summary>The table's rows of that element name (all descendants), empty when there is no table.</summary>
        public IEnumerable<XElement> Rows(string name, string element)
        {
            XElement t = Get(name);
            return t == null ? Enumerable.Empty<XElement>() : t.Descendants(element);
        }

        public static int Int(XElement e, string attr)
        {
            return MapDefaults.Int(e, attr);
        }

        /// <summary>The first row of that element name whose attribute has that value, or null.</summary>
        public XElement Row(string name, string element, string attr, long value)
        {
            return Rows(name, element).FirstOrDefault(e => Int(e, attr) == value);
        }

        /// <summary>The first child of a row (null: none) of that element name whose attribute has that value, or null.</summary>
        public static XElement Child(XElement row, string element, string attr, long value)
        {
            return row == null ? null : row.Elements(element).FirstOrDefault(e => Int(e, attr) == value);
        }
    }
}
