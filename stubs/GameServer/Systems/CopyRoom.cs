// Stand-in for the game's server: moving a role onto an instance map (the boss lair, a dungeon, the tower) and back (jobs.md 63-68).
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
}
