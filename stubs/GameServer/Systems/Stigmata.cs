// Stand-in for the game's server: the stigmata (圣痕, 21/126): its level and experience, the level up, the star-up and its dust, the skills, from the client's stigmata table.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    public class Stigmata : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_STIGMATA_LEVELUP>();
                yield return Of<MSGC2S_STIGMATA_DUST_DECOMPOSE>();
                yield return Of<MSGC2S_STIGMATA_STARUP>();
                yield return Of<MSGC2S_STIGMATA_SKILLUP>();
            }
        }

        private static XElement LevelRow(Tables tables, int level)
        {
            return tables.Row("stigmata", "List", "Level", level);
        }

        /// <summary>
        /// ECB_STIGMATA as Player.DeserializeStigmataInfo reads it: the role's level and experience,
        /// the level's StoreHp as the stored hit points, the stairs and star of the StairsStarInfo
        /// reached, the star experience and the skills learned.
        /// </summary>
        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            XElement level = LevelRow(tables, role.StigmataLevel);
            XElement star = tables.Row("stigmata", "StairsStarInfo", "Seq", role.StigmataSeq);
            RecordWriter w = new RecordWriter();
            w.Int(role.StigmataLevel);
            w.ULong(role.StigmataExp);
            w.ULong(level == null ? 0 : (ulong)Tables.Int(level, "StoreHp"));
            w.Int(star == null ? 0 : Tables.Int(star, "Stairs"));
            w.Int(star == null ? 0 : Tables.Int(star, "StarLevel"));
            w.ULong(role.StigmataStarExp);
            w.UInt((uint)role.StigmataSkills.Count);
            foreach (KeyValuePair<int, int> k in role.StigmataSkills)
            {
                w.Int(k.Key);
                w.Int(k.Value);
            }
            yield return (ECBINARYDATAWITHCLIENT.ECB_STIGMATA, w.ToArray());
        }

        /// <summary>
        /// Below MaxLevel, takes the level's NeedExp from the stigmata experience (as UIshenghen
        /// checks); 20/126 type 1 {level + 1, experience left}, then type 5 {level}.
        /// </summary>
        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if (type == Of<MSGC2S_STIGMATA_SKILLUP>().Type)
            {
                SkillUp(c, MySerializer.Deserialize<MSGC2S_STIGMATA_SKILLUP>(body).nSkillID);
                return;
            }
            if (type != Of<MSGC2S_STIGMATA_LEVELUP>().Type)
            {
                Star(c, type == Of<MSGC2S_STIGMATA_STARUP>().Type);
                return;
            }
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

        /// <summary>
        /// Dust (DustDecomposeList): every piece of its goods in the bag is taken for BaseExp star experience
        /// a piece. Star-up: the StairsStarInfo reached asks NeedExp star experience for the next Seq, to
        /// MaxSeq (as UISHshengjie checks). Both answered 20/126 type 3 {stairs, star, star experience}; the
        /// star-up then type 6 (the window's effect).
        /// </summary>
        private static void Star(Client c, bool up)
        {
            RoleRecord r = c.Role;
            XElement cur = c.Tables.Row("stigmata", "StairsStarInfo", "Seq", r.StigmataSeq);
            XElement next = c.Tables.Row("stigmata", "StairsStarInfo", "Seq", r.StigmataSeq + 1);
            ulong gain = 0;
            if (!up)
                foreach (XElement dust in c.Tables.Rows("stigmata", "DustDecompose"))
                {
                    string name = (string)Bag.RowByIndex(c, Tables.Int(dust, "GoodsIndex"))?.Attribute("OrigName");
                    int n = Bag.Count(c, name);
                    if (n > 0 && Bag.TakeByName(c, name, n))
                        gain += (ulong)(n * Tables.Int(dust, "BaseExp"));
                }
            ulong need = up && cur != null ? (ulong)Tables.Int(cur, "NeedExp") : 0;
            if (up ? next == null || r.StigmataStarExp < need : gain == 0)
            {
                Log.Info(c.Name, "stigmata " + (up ? "star-up refused" : "dust: none to decompose") + ", star experience " + r.StigmataStarExp);
                return;
            }
            r.StigmataStarExp = r.StigmataStarExp + gain - need;
            if (up)
                r.StigmataSeq++;
            c.Save();
            XElement star = up ? next : cur;
            c.Send(new MSGS2C_STIGMATA_STAREXP { nStairs = Tables.Int(star, "Stairs"), nStar = Tables.Int(star, "StarLevel"), nCurExp = r.StigmataStarExp });
            if (up)
                c.Send(new MSGS2C_STIGMATA_STAR_RETURN());
            Log.Info(c.Name, "stigmata " + (up ? "star-up to seq " + r.StigmataSeq + " for " + need : "dust gave " + gain) + " star experience, " + r.StigmataStarExp + " left");
        }

        /// <summary>
        /// A skill of SkillList below its MaxLevel: the LevelInfo row of its level asks StuffCount of its
        /// StuffIndex goods and the stigmata level NeedStigmataLevel (as UISHskill checks); the goods are
        /// taken, the level + 1, 20/126 type 4 {skill, level}.
        /// </summary>
        private static void SkillUp(Client c, int id)
        {
            RoleRecord r = c.Role;
            XElement skill = c.Tables.Row("stigmata", "SkillInfo", "ID", id);
            int level = r.StigmataSkills.GetValueOrDefault(id);
            XElement row = Tables.Child(skill, "LevelInfo", "Level", level);
            string book = row == null ? null : (string)Bag.RowByIndex(c, Tables.Int(row, "StuffIndex"))?.Attribute("OrigName");
            if (row == null || level >= Tables.Int(skill, "MaxLevel") || r.StigmataLevel < Tables.Int(row, "NeedStigmataLevel")
                || !Bag.TakeByName(c, book, Tables.Int(row, "StuffCount")))
            {
                Log.Info(c.Name, "stigmata skill " + id + " level " + level + ": refused");
                return;
            }
            r.StigmataSkills[id] = level + 1;
            c.Save();
            c.Send(new MSGS2C_STIGMATA_SKILLUP { nSkillID = id, nSkillLevel = level + 1 });
            Log.Info(c.Name, "stigmata skill " + id + " to level " + (level + 1) + " for " + Tables.Int(row, "StuffCount") + " " + book);
        }
    }
}
