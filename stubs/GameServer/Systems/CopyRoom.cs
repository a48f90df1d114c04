// Stand-in for the game's server: moving a role onto an instance map (the boss lair, a dungeon, the tower) and back (jobs.md 63-68).
using System;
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

    /// <summary>
    /// The region-enter message (MSGS2C_RGNENTER, loginType 0) for a map of the client's mapconfig:
    /// the role stands at the centre of the map's region, whose REGIONAI is the scene's usage (the
    /// client's ServerSceneType), as on entering the world. The first move off the world keeps the
    /// role's place (RoleRecord.Back); going back restores it. Every system's Entered runs after.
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

        private static void Send(Client c, uint usage)
        {
            RoleRecord r = c.Role;
            MSGS2C_RGNENTER m = new MSGS2C_RGNENTER();
            m.nMapID = r.MapId;
            m.nMapResID = r.MapResId;
            m.nRegionID = r.RegionId;
            m.nRegionResID = r.MapResId;
            m.fX = r.X;
            m.fZ = r.Z;
            m.usage = usage;
            m.occupationcountry = r.Country;
            m.dir = (int)r.Dir;
            c.Send(m);
            Log.Info(c.Name, "role " + r.CharId + " enters map " + r.MapId + " (resource " + r.MapResId + ", usage " + usage + ") at " + r.X + "," + r.Z);
            Systems.Entered(c);
        }
    }

    /// <summary>Goods of the goods table in the role's bag (RoleRecord.Items, by OrigName): counted, taken and given, with the bag's messages.</summary>
    public static class Loot
    {
        /// <summary>The goods table's OrigName of a goods Index, or null.</summary>
        public static string Name(Tables tables, int index)
        {
            return (string)tables.Row("goods", "GoodAttr", "Index", index)?.Attribute("OrigName");
        }

        public static int Count(RoleRecord r, string name)
        {
            return r.Items.Where(i => i.Name == name).Sum(i => i.Amount);
        }

        /// <summary>Takes n of that goods from the bag's stacks (MSGS2C_AMOUNTCHANGED, or MSGS2C_REMOVEGOOD for a stack that goes); false (nothing taken) when it holds fewer.</summary>
        public static bool Take(Client c, string name, int n)
        {
            if (Count(c.Role, name) < n)
                return false;
            foreach (ItemRecord item in c.Role.Items.Where(i => i.Name == name).ToList())
            {
                int t = Math.Min(n, item.Amount);
                item.Amount -= t;
                n -= t;
                if (item.Amount > 0)
                    c.Send(new MSGS2C_AMOUNTCHANGED { nContainerType = Bag, nID = item.Id, nAmount = (uint)item.Amount });
                else
                {
                    c.Role.Items.Remove(item);
                    c.Send(new MSGS2C_REMOVEGOOD { nContainerType = Bag, nID = item.Id });
                }
            }
            return true;
        }

        /// <summary>Gives n of that goods: onto a stack of it, else as a new item in the first free slot (MSGS2C_ADDGOOD); false when the bag is full.</summary>
        public static bool Give(Client c, string name, int n)
        {
            RoleRecord r = c.Role;
            ItemRecord item = r.Items.FirstOrDefault(i => i.Name == name && i.Addons.Count == 0);
            if (item != null)
            {
                item.Amount += n;
                c.Send(new MSGS2C_AMOUNTCHANGED { nContainerType = Bag, nID = item.Id, nAmount = (uint)item.Amount });
                return true;
            }
            int pos = Enumerable.Range(0, r.BagSize).FirstOrDefault(p => !r.Items.Any(i => i.Pos == p), -1);
            if (pos < 0)
                return false;
            item = new ItemRecord { Id = r.Items.Select(i => i.Id).DefaultIfEmpty(0u).Max() + 1, Pos = pos, Name = name, Amount = n };
            r.Items.Add(item);
            RecordWriter w = new RecordWriter();
            PlayerData.Goods(w, item);
            MSGS2C_ADDGOOD add = new MSGS2C_ADDGOOD();
            add.nContainerType = Bag;
            add.girdIndex = pos;
            add.data = w.ToArray();
            add.num = add.data.Length;
            c.Send(add);
            return true;
        }

        /// <summary>PLAYER_EXTEND_ID.PEI_PACKET: the bag.</summary>
        private const uint Bag = 1;
    }
}
