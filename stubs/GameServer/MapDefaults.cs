// Stand-in for the game's login server and gateway: the map a new role starts on, read from the client's own map tables.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// Where a new role is placed. Read from the client's map list (the "mapconfig" table,
    /// GameMaps/MapRegion: MAP_ITEM@MAPID, MAPRESOURCE, MapEnterLevel and MAP_REGION_LIST/REGION
    /// @RXLEN, RZLEN, REGIONAI) and, when present, its "loadset" table (LoadSet: MapSet/Model@ID,
    /// the scene names the client can load). The start map is the first map in table order that
    /// a level 1 role may enter and whose resource the client can load; the role stands at the
    /// centre of the map's region. The tables are plain XML files somewhere under the data folder.
    /// </summary>
    public class MapDefaults
    {
        public int MapId;
        public int MapResId;
        /// <summary>The map table has one region per map and no region id of its own, so the
        /// region id is the map id.</summary>
        public int RegionId;
        public float X;
        public float Z;
        /// <summary>REGION@REGIONAI, which is what the client reads as the scene's usage
        /// (ServerSceneType, whose values are named REGIONAI_TYPE_*).</summary>
        public uint Usage;
        public bool Found;

        public static MapDefaults Load(string dataRoot)
        {
            MapDefaults d = new MapDefaults();
            if (string.IsNullOrEmpty(dataRoot) || !Directory.Exists(dataRoot))
            {
                Log.Info("maps", "no data folder given (--data): roles get map 0 until one is given");
                return d;
            }
            string mapFile = FindTable(dataRoot, "mapconfig");
            if (mapFile == null)
            {
                Log.Info("maps", "no mapconfig table under " + dataRoot + ": roles get map 0");
                return d;
            }
            HashSet<int> loadable = null;
            string loadset = FindTable(dataRoot, "loadset");
            if (loadset != null)
            {
                XElement set = XDocument.Load(loadset).Root;
                XElement maps = set == null ? null : set.Element("MapSet");
                if (maps != null)
                    loadable = new HashSet<int>(maps.Elements("Model").Select(m => Int(m, "ID")));
            }
            XElement root = XDocument.Load(mapFile).Root;
            foreach (XElement item in root.Elements("MAP_ITEM"))
            {
                int level = Int(item, "MapEnterLevel");
                int res = Int(item, "MAPRESOURCE");
                if (level > 1 || loadable != null && !loadable.Contains(res))
                    continue;
                d.MapId = Int(item, "MAPID");
                d.MapResId = res;
                d.RegionId = d.MapId;
                XElement list = item.Element("MAP_REGION_LIST");
                XElement region = list == null ? null : list.Element("REGION");
                if (region != null)
                {
                    d.X = Int(region, "RXLEN") / 2f;
                    d.Z = Int(region, "RZLEN") / 2f;
                    d.Usage = (uint)Int(region, "REGIONAI");
                }
                d.Found = true;
                break;
            }
            if (d.Found)
                Log.Info("maps", "start map " + d.MapId + " (resource " + d.MapResId + ") at " + d.X + "," + d.Z + " from " + mapFile);
            else
                Log.Info("maps", "no map in " + mapFile + " that a level 1 role can enter" + (loadable != null ? " and the client can load" : string.Empty));
            return d;
        }

        internal static string FindTable(string root, string name)
        {
            foreach (string f in Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
            {
                string file = Path.GetFileName(f);
                int dot = file.IndexOf('.');
                string stem = dot < 0 ? file : file.Substring(0, dot);
                if (!string.Equals(stem, name, StringComparison.OrdinalIgnoreCase))
                    continue;
                try
                {
                    if (XDocument.Load(f).Root != null)
                        return f;
                }
                catch (System.Xml.XmlException)
                {
                    // Not plain XML (an encrypted bundle, for example): look further.
                }
            }
            return null;
        }

        internal static int Int(XElement e, string attr)
        {
            XAttribute a = e.Attribute(attr);
            int n;
            if (a == null || !int.TryParse(a.Value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
                return 0;
            return n;
        }
    }
}
