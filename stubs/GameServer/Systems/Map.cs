// Stand-in for the game's server: the NPCs and monsters of each map, placed from the client's own monster tables, and the shapes sent when a client has loaded a map.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>One NPC or monster on a map, as the server keeps it: its temp id and its hit points
    /// (change Hp under lock of the shape).</summary>
    public class Shape
    {
        public uint TempId;
        public int MapId;
        /// <summary>The map's region: one region a map, whose id is the map id (MapDefaults).</summary>
        public int RegionId;
        /// <summary>The original name, the monster table's key (BaseProperty@Name).</summary>
        public string Name;
        /// <summary>Monster@NPCType, which the client keeps as Monster.m_MonsterType: 0 a monster, 1 a function NPC.</summary>
        public uint NpcType;
        public int ModelId;
        public int Level;
        public float Scale;
        public float X;
        public float Z;
        public ulong MaxHp;
        public ulong Hp;
    }

    /// <summary>
    /// The shapes of each map, made once from the client's tables when a client first loads the map:
    /// one shape for each spawn area of "map&lt;id&gt;_monster_config" (MonsterList_Server: Npc@left,
    /// right, top, bottom and MonsterList/Monster@name), at the area's centre as the client's map
    /// window puts it, with the row of that name in the "monster" table (MonsterSet). A shape's hit
    /// points are its MonsterClass HP (the only hit points the client's tables give), full at start.
    /// Temp ids count from 1 over all maps, so other systems find a shape by its id alone.
    /// </summary>
    public static class MapShapes
    {
        private static readonly Dictionary<int, List<Shape>> maps = new Dictionary<int, List<Shape>>();
        private static readonly Dictionary<uint, Shape> byId = new Dictionary<uint, Shape>();
        private static uint lastId;

        /// <summary>The shapes of that map (empty when it has no spawn table).</summary>
        public static List<Shape> Of(Tables tables, int mapId)
        {
            lock (maps)
            {
                List<Shape> list;
                if (maps.TryGetValue(mapId, out list))
                    return list;
                list = new List<Shape>();
                Dictionary<string, XElement> rows = tables.Rows("monster", "Monster")
                    .GroupBy(m => (string)m.Element("BaseProperty")?.Attribute("Name") ?? string.Empty)
                    .ToDictionary(g => g.Key, g => g.First());
                Dictionary<int, int> classHp = tables.Rows("monster", "MonsterClass")
                    .GroupBy(c => Tables.Int(c, "Class"))
                    .ToDictionary(g => g.Key, g => Tables.Int(g.First(), "HP"));
                foreach (XElement area in tables.Rows("map" + mapId + "_monster_config", "Npc"))
                {
                    XElement mon = area.Element("MonsterList")?.Element("Monster");
                    XElement row;
                    if (mon == null || !rows.TryGetValue((string)mon.Attribute("name") ?? string.Empty, out row))
                    {
                        Log.Info("maps", "map " + mapId + ": a spawn area names no monster of the monster table, left out");
                        continue;
                    }
                    float left = Float(area, "left"), bottom = Float(area, "bottom");
                    list.Add(Make(row, classHp, mapId, left + (Float(area, "right") - left) / 2, bottom + (Float(area, "top") - bottom) / 2));
                }
                maps[mapId] = list;
                Log.Info("maps", "map " + mapId + ": " + list.Count(s => s.NpcType != 0) + " NPC(s) and " + list.Count(s => s.NpcType == 0) + " monster(s) placed");
                return list;
            }
        }

        /// <summary>
        /// A shape of the monster table row of that name made at a place while the server runs (an
        /// escort's carriage): found by its temp id, not one of its map's spawns; null when the table
        /// has no such row.
        /// </summary>
        public static Shape Spawn(Tables tables, string name, int mapId, float x, float z)
        {
            lock (maps)
            {
                XElement row = tables.Rows("monster", "Monster").FirstOrDefault(m => (string)m.Element("BaseProperty")?.Attribute("Name") == name);
                Dictionary<int, int> classHp = tables.Rows("monster", "MonsterClass")
                    .GroupBy(c => Tables.Int(c, "Class"))
                    .ToDictionary(g => g.Key, g => Tables.Int(g.First(), "HP"));
                return row == null ? null : Make(row, classHp, mapId, x, z);
            }
        }

        /// <summary>Takes a spawned shape off (its temp id is no longer found).</summary>
        public static void Remove(uint tempId)
        {
            lock (maps)
                byId.Remove(tempId);
        }

        private static Shape Make(XElement row, Dictionary<int, int> classHp, int mapId, float x, float z)
        {
            XElement b = row.Element("BaseProperty");
            int hp;
            classHp.TryGetValue(Tables.Int(b, "MClass"), out hp);
            Shape s = new Shape
            {
                TempId = ++lastId,
                MapId = mapId,
                RegionId = mapId,
                Name = (string)b.Attribute("Name"),
                NpcType = (uint)Tables.Int(row, "NPCType"),
                ModelId = Tables.Int(b, "ModelID"),
                Level = Tables.Int(b, "Level"),
                Scale = Float(b, "Scale"),
                X = x,
                Z = z,
                MaxHp = (ulong)hp,
                Hp = (ulong)hp,
            };
            byId[s.TempId] = s;
            return s;
        }

        /// <summary>The shape of that temp id on any map, or null.</summary>
        public static Shape Find(uint tempId)
        {
            lock (maps)
            {
                Shape s;
                return byId.TryGetValue(tempId, out s) ? s : null;
            }
        }

        internal static float Float(XElement e, string attr)
        {
            float f;
            return float.TryParse((string)e.Attribute(attr), NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
        }
    }

    /// <summary>
    /// Answers the client's load-complete (21/1 type 78, sent by SceneManager.InitCurSceneInfo once
    /// the map is set up) with one add-shape (MSGS2C_RGNADDSHAPE) for each NPC and monster of the
    /// role's map: type 300, standing (destination = position), its record LZW-encoded as
    /// NetManager.DeserializeData decodes it and Monster.SetBaseInfo reads it.
    /// </summary>
    public class MapSystem : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get { yield return Of<MSGC2S_LOADRESCOMPLETE>(); }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            List<Shape> shapes = MapShapes.Of(c.Tables, c.Role.MapId);
            foreach (Shape s in shapes)
                c.Send(AddShape(s));
            Log.Info(c.Name, "load complete (21/" + param + " type " + type + ") on map " + c.Role.MapId + ": " + shapes.Count + " NPC and monster shape(s) sent");
            Move.ShowPlayers(c);
            Systems.Loaded(c);
        }

        internal static MSGS2C_RGNADDSHAPE AddShape(Shape s)
        {
            byte[] record;
            lock (s)
            {
                // A killed monster is back at full hit points when a client loads its map again.
                if (s.Hp == 0)
                    s.Hp = s.MaxHp;
                record = Record(s);
            }
            return AddShape(ObjectType.NTYPE_MONSTER, s.TempId, s.X, s.Z, NewRole.Speed, s.RegionId, record);
        }

        /// <summary>An add-shape standing at its place (destination = position), at peace, its record LZW-encoded.</summary>
        public static MSGS2C_RGNADDSHAPE AddShape(ObjectType type, uint id, float x, float z, float speed, int region, byte[] record)
        {
            MSGS2C_RGNADDSHAPE m = new MSGS2C_RGNADDSHAPE();
            m.nTargetID = (int)id;
            m.nTargType = (int)type;
            m.pos_x = m.des_x = x;
            m.pos_z = m.des_z = z;
            m.speed = speed;
            m.nstate = (int)RoleState.STATE_PEACE;
            m.iRegionID = region;
            m.data = LZW.lzw_encode(record, record.Length);
            m.num = m.data.Length;
            return m;
        }

        /// <summary>Role.SetBaseInfo's part, then Monster.SerializerData's, in their order.</summary>
        private static byte[] Record(Shape s)
        {
            // The tables give a monster no speed: it gets the client's default (ShapObject.m_fSpeed).
            RecordWriter w = PlayerData.RoleBase(ObjectType.NTYPE_MONSTER, s.TempId, s.ModelId, s.Name, s.MapId, s.RegionId, s.X, s.Z, 0f, NewRole.Speed);
            w.Int(s.Level);
            w.ULong(s.Hp);
            w.ULong(s.MaxHp);
            w.UInt(s.NpcType);
            w.Byte(0);                      // country
            w.Byte(0);                      // canAttactBySelf (read, used by nothing)
            w.Int(0);                       // buffs
            w.Float(s.Scale);
            w.Byte(0);                      // camp
            w.Int(0);                       // custom name id: 0 = the table's DisName
            w.Byte(0);                      // no master name
            w.UInt(0);                      // magic portal count
            w.UInt(0);                      // magic portal max (0: no counter in the name)
            w.UInt(0);                      // boss start time (0: no create time follows)
            return w.ToArray();
        }
    }
}
