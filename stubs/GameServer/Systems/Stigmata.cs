// Stand-in for the game's server: the stigmata (圣痕, 21/126): its level and experience, the level up, from the client's stigmata table.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    public class Stigmata : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get { yield return Of<MSGC2S_STIGMATA_LEVELUP>(); }
        }

        private static XElement LevelRow(Tables tables, int level)
        {
            return tables.Row("stigmata", "List", "Level", level);
        }

        /// <summary>
        /// ECB_STIGMATA as Player.DeserializeStigmataInfo reads it: the role's level and experience,
        /// the level's StoreHp as the stored hit points, the first StairsStarInfo's stairs and star
        /// (the server keeps no star-up), no star experience and no skills.
        /// </summary>
        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            XElement level = LevelRow(tables, role.StigmataLevel);
            XElement star = tables.Rows("stigmata", "StairsStarInfo").OrderBy(e => Tables.Int(e, "Seq")).FirstOrDefault();
            RecordWriter w = new RecordWriter();
            w.Int(role.StigmataLevel);
            w.ULong(role.StigmataExp);
            w.ULong(level == null ? 0 : (ulong)Tables.Int(level, "StoreHp"));
            w.Int(star == null ? 0 : Tables.Int(star, "Stairs"));
            w.Int(star == null ? 0 : Tables.Int(star, "StarLevel"));
            w.ULong(0);
            w.UInt(0);
            yield return (ECBINARYDATAWITHCLIENT.ECB_STIGMATA, w.ToArray());
        }

        /// <summary>
        /// Below MaxLevel, takes the level's NeedExp from the stigmata experience (as UIshenghen
        /// checks); 20/126 type 1 {level + 1, experience left}, then type 5 {level}.
        /// </summary>
        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            XElement level = LevelRow(c.Tables, c.Role.StigmataLevel);
            XElement levels = c.Tables.Rows("stigmata", "StigmataLevelInfo").FirstOrDefault();
            ulong need = level == null ? 0 : (ulong)Tables.Int(level, "NeedExp");
            if (level == null || levels == null || c.Role.StigmataLevel >= Tables.Int(levels, "MaxLevel") || c.Role.StigmataExp < need)
            {
                Log.Info(c.Name, "stigmata level up refused");
                return;
            }
            c.Role.StigmataExp -= need;
            c.Role.StigmataLevel++;
            c.Save();
            MSGS2C_STIGMATA_LEVELEXP m = new MSGS2C_STIGMATA_LEVELEXP();
            m.nLevel = c.Role.StigmataLevel;
            m.nCurExp = c.Role.StigmataExp;
            c.Send(m);
            MSGS2C_STIGMATA_LEVELUP_RETURN r = new MSGS2C_STIGMATA_LEVELUP_RETURN();
            r.nLevel = c.Role.StigmataLevel;
            c.Send(r);
            Log.Info(c.Name, "stigmata to level " + c.Role.StigmataLevel + " for " + need + " experience, " + c.Role.StigmataExp + " left");
        }
    }
}
