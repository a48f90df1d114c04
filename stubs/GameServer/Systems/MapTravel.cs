// Stand-in for the game's server: the map's lines and the teleport to another map (the world map's travel).
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// Map travel. The map window asks for its map's lines (MSGC2S_QUESTSWITCH, a move
    /// message, 21/4 type 10, handed on by Move) and gets them (MSGS2C_SWITCHINFO, 20/4 type 13 →
    /// NetManager.OnGetLineInfo → UIMap.SetFLineData): a line is a region of the map, and the
    /// stand-in keeps one region a map (its id the map id, MapDefaults), so one line. The world
    /// map's teleport (MSGC2S_VIP_TRANSPROT, 21/46 type 6, TransferManager.TransferMap) to a map of
    /// the client's mapconfig whose MapEnterLevel the role's level reaches moves the role to the
    /// centre of that map's region, as new roles stand on the start map, and sends the region
    /// enter (MSGS2C_RGNENTER, 20/1 type 3, loginType 0 → NetManager.OnEnterScene), after which
    /// the client loads that map; each system's per-map part runs as on entering the world.
    /// </summary>
    public class MapTravel : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get { yield return Of<MSGC2S_VIP_TRANSPROT>(); }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            MSGC2S_VIP_TRANSPROT m = MySerializer.Deserialize<MSGC2S_VIP_TRANSPROT>(body);
            RoleRecord r = c.Role;
            XElement map = Map(c.Tables, m.nMapId);
            XElement region = map?.Element("MAP_REGION_LIST")?.Element("REGION");
            if (region == null || Tables.Int(map, "MapEnterLevel") > r.Level || m.nMapId == r.MapId)
            {
                Log.Info(c.Name, "teleport to map " + m.nMapId + " refused: " + (region == null ? "no such map" : m.nMapId == r.MapId ? "already there" : "level " + r.Level + " below " + Tables.Int(map, "MapEnterLevel")));
                return;
            }
            Move.Hide(c);
            r.MapId = m.nMapId;
            r.RegionId = m.nMapId;
            r.MapResId = Tables.Int(map, "MAPRESOURCE");
            r.X = Tables.Int(region, "RXLEN") / 2f;
            r.Z = Tables.Int(region, "RZLEN") / 2f;
            c.Save();
            c.Send(PlayerData.RegionEnter(r, (uint)Tables.Int(region, "REGIONAI"), 0));
            Log.Info(c.Name, "teleports to map " + r.MapId + " (resource " + r.MapResId + ") at " + r.X + "," + r.Z);
            Systems.Entered(c);
        }

        /// <summary>The lines of the map asked for: one, its region.</summary>
        public static void Lines(Client c, MSGC2S_QUESTSWITCH m)
        {
            MSGS2C_SWITCHINFO info = new MSGS2C_SWITCHINFO();
            info.nMapid = m.nMapid;
            info.nRegionid = m.nRegionid;
            info.fLines = Map(c.Tables, m.nMapid) == null ? new FLine[0] : new[] { new FLine { nIndex = 1, nRoomid = m.nMapid } };
            info.num = info.fLines.Length;
            c.Send(info);
            Log.Info(c.Name, "lines of map " + m.nMapid + ": " + info.num);
        }

        private static XElement Map(Tables tables, int id)
        {
            return tables.Rows("mapconfig", "MAP_ITEM").FirstOrDefault(e => Tables.Int(e, "MAPID") == id);
        }
    }
}
