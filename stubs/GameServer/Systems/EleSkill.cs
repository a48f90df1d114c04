// Stand-in for the game's server: the elemental skills and their runes (21/135, UISkill's elemental tab UIYsSkill), from the client's EleSkill table.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>A rune of the role (RoleRecord.EleRunes): its goods row (Index), level, and the skill and hole it sits in (0: the rune bag).</summary>
    public class EleRune
    {
        public uint Id { get; set; }
        public int Index { get; set; }
        public int Level { get; set; }
        public int Skill { get; set; }
        public int Pos { get; set; }
    }

    /// <summary>
    /// Every skill of the EleSkill table is the role's (the table gives no way to earn one), at level 1, its id its index.
    /// A rune is made from a bag goods whose Base property is a rune's (7180-7199): its Quality is the rune's, its name,
    /// icon and Base property, times the rune's level + 1 (the table gives no other values). The rune steps (Rune UpGrade
    /// of its quality) give the intensify cost and the decompose yield in rune essence (currency 26).
    /// </summary>
    public class EleSkill : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_ELESKILL_INLAY>();
                yield return Of<MSGC2S_ELESKILL_DECOMPOSE>();
                yield return Of<MSGC2S_ELESKILL_REMOVE>();
                yield return Of<MSGC2S_ELESKILL_INTENSIFY>();
            }
        }

        static XElement Goods(Tables t, EleRune r)
        {
            return t.Row("goods", "GoodAttr", "Index", r.Index);
        }

        static int Quality(Tables t, EleRune r)
        {
            return Tables.Int(Goods(t, r), "Quality");
        }

        /// <summary>The rune's quality step of that level (UpGrade Level), null past the last.</summary>
        static XElement Step(Tables t, EleRune r, int level)
        {
            return Tables.Child(t.Row("EleSkill", "UpGrade", "quailty", Quality(t, r)), "Level", "lv", level);
        }

        /// <summary>The rune's properties {type, value, the next level's value or 0 at the last}.</summary>
        static YsSkillProInfo[] Props(Tables t, EleRune r)
        {
            bool next = Step(t, r, r.Level + 1) != null;
            return Goods(t, r).Elements("Base").Where(IsRuneProp).Select(b => new YsSkillProInfo
            {
                Type = Tables.Int(b, "Type"),
                Value = Tables.Int(b, "Value") * (r.Level + 1),
                YsRuneNextValue = next ? Tables.Int(b, "Value") * (r.Level + 2) : 0,
            }).ToArray();
        }

        static bool IsRuneProp(XElement b)
        {
            int type = Tables.Int(b, "Type");
            return type > (int)EGOODS_ADDON_PRO.EGAP_ELERUNE_EX_MIN && type < (int)EGOODS_ADDON_PRO.EGAP_ELERUNE_BASE_MAX;
        }

        /// <summary>ECB_ELESKILL as Player.DeserializeYsRune reads it: the runes with their properties, then the skills with their holes.</summary>
        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            RecordWriter w = new RecordWriter();
            w.UInt((uint)role.EleRunes.Count);
            foreach (EleRune r in role.EleRunes)
            {
                XElement g = Goods(tables, r);
                w.UInt(r.Id);
                w.Int(Quality(tables, r));
                w.Int(0);
                w.Int(r.Level);
                w.Int(Tables.Int(g, "TextName__"));
                w.String((string)g.Attribute("IconName"));
                YsSkillProInfo[] props = Props(tables, r);
                w.UInt((uint)props.Length);
                foreach (YsSkillProInfo p in props)
                {
                    w.Int(p.Type);
                    w.Int(p.Value);
                    w.Int(p.YsRuneNextValue);
                }
                w.UInt(0);
            }
            List<XElement> skills = tables.Rows("EleSkill", "Skill").ToList();
            w.UInt((uint)skills.Count);
            foreach (XElement s in skills)
            {
                int index = Tables.Int(s, "index");
                w.UInt((uint)index);
                w.UInt((uint)index);
                w.Int(Tables.Int(s, "elementType"));
                w.Int(1);
                w.UInt(0);
                w.UInt(0);
                List<EleRune> held = role.EleRunes.Where(r => r.Skill == index).ToList();
                w.UInt((uint)held.Count);
                foreach (EleRune r in held)
                {
                    w.Int(r.Pos);
                    w.UInt(r.Id);
                }
            }
            yield return (ECBINARYDATAWITHCLIENT.ECB_ELESKILL, w.ToArray());
        }

        /// <summary>The rune essence held (the player data's money record has only gold, coupons and gems).</summary>
        public override void Entered(Client c)
        {
            Wallet.Gain(c, EMoneyList.ECOIN_ELE_RUNE, 0);
        }

        /// <summary>
        /// A bag goods with a rune's Base property, used: one taken, a rune of it in the rune bag, 20/135 type 5
        /// MSGS2C_ELESKILL_GETRUNE. False for other goods.
        /// </summary>
        public static bool Use(Client c, ItemRecord item, XElement row)
        {
            if (row == null || !row.Elements("Base").Any(IsRuneProp))
                return false;
            Bag.Take(c, item, 1);
            EleRune r = new EleRune { Id = c.Role.EleRunes.Select(x => x.Id).DefaultIfEmpty(0u).Max() + 1, Index = Tables.Int(row, "Index") };
            c.Role.EleRunes.Add(r);
            YsSkillProInfo[] props = Props(c.Tables, r);
            c.Send(new MSGS2C_ELESKILL_GETRUNE { runeid = r.Id, quailty = Quality(c.Tables, r), nameID = Tables.Int(row, "TextName__"), iconName = (string)row.Attribute("IconName"), num = props.Length, data = props });
            Log.Info(c.Name, "rune " + r.Id + " made of '" + item.Name + "'");
            return true;
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            switch (type)
            {
                case 1: Inlay(c, MySerializer.Deserialize<MSGC2S_ELESKILL_INLAY>(body)); break;
                case 2: Decompose(c, MySerializer.Deserialize<MSGC2S_ELESKILL_DECOMPOSE>(body)); break;
                case 3: Remove(c, MySerializer.Deserialize<MSGC2S_ELESKILL_REMOVE>(body)); break;
                default: Intensify(c, MySerializer.Deserialize<MSGC2S_ELESKILL_INTENSIFY>(body)); break;
            }
            c.Save();
        }

        /// <summary>
        /// A rune of the bag into hole 1-4 of a table skill, the hole open at the role's level (SkillHole lv); a rune
        /// already there goes back to the bag. 20/135 type 1 {rune, skill, hole}.
        /// </summary>
        static void Inlay(Client c, MSGC2S_ELESKILL_INLAY m)
        {
            EleRune r = c.Role.EleRunes.FirstOrDefault(x => x.Id == m.runeid && x.Skill == 0);
            XElement hole = c.Tables.Row("EleSkill", "SkillHole", "Holeindex", m.position);
            if (r == null || c.Tables.Row("EleSkill", "Skill", "index", m.skillid) == null || m.position < 1 || m.position > 4
                || (hole != null && c.Role.Level < Tables.Int(hole, "lv")))
            {
                Log.Info(c.Name, "rune " + m.runeid + " into skill " + m.skillid + " hole " + m.position + " refused");
                return;
            }
            foreach (EleRune old in c.Role.EleRunes.Where(x => x.Skill == m.skillid && x.Pos == m.position))
                old.Skill = old.Pos = 0;
            r.Skill = (int)m.skillid;
            r.Pos = m.position;
            c.Send(new MSGS2C_ELESKILL_INLAY { runeid = r.Id, skillid = m.skillid, position = m.position });
            Log.Info(c.Name, "rune " + r.Id + " into skill " + m.skillid + " hole " + m.position);
        }

        /// <summary>The role's runes named go; their level's Decompose in rune essence. 20/135 type 2 {the rune when one, its yield}.</summary>
        static void Decompose(Client c, MSGC2S_ELESKILL_DECOMPOSE m)
        {
            List<EleRune> runes = c.Role.EleRunes.Where(x => (m.runeid ?? new uint[0]).Take(m.num).Contains(x.Id)).ToList();
            if (runes.Count == 0)
            {
                Log.Info(c.Name, "rune decompose: none of the role's");
                return;
            }
            uint value = (uint)runes.Sum(r => Tables.Int(Step(c.Tables, r, r.Level), "Decompose"));
            c.Role.EleRunes.RemoveAll(runes.Contains);
            Wallet.Gain(c, EMoneyList.ECOIN_ELE_RUNE, value);
            c.Send(new MSGS2C_ELESKILL_DECOMPOSE { runeid = runes.Count == 1 ? runes[0].Id : 0, value = value });
            Log.Info(c.Name, runes.Count + " runes decomposed: " + value + " rune essence");
        }

        /// <summary>The rune of that hole back to the bag for its quality's removeCost of goods goodsIndex. 20/135 type 3 {skill, hole, rune}.</summary>
        static void Remove(Client c, MSGC2S_ELESKILL_REMOVE m)
        {
            EleRune r = c.Role.EleRunes.FirstOrDefault(x => x.Skill == m.skillid && x.Pos == m.position);
            XElement step = r == null ? null : c.Tables.Row("EleSkill", "UpGrade", "quailty", Quality(c.Tables, r));
            XElement goods = step == null ? null : Bag.RowByIndex(c, Tables.Int(step, "goodsIndex"));
            if (goods == null || !Bag.TakeByName(c, (string)goods.Attribute("OrigName"), Tables.Int(step, "removeCost")))
            {
                Log.Info(c.Name, "rune out of skill " + m.skillid + " hole " + m.position + " refused: no rune or its cost not held");
                return;
            }
            r.Skill = r.Pos = 0;
            c.Send(new MSGS2C_ELESKILL_REMOVE { skillid = m.skillid, position = (uint)m.position, runeid = (int)r.Id });
            Log.Info(c.Name, "rune " + r.Id + " out of skill " + m.skillid + " hole " + m.position);
        }

        /// <summary>A rune below its quality's last step: its level's cost in rune essence, one level more. 20/135 type 4 {rune, level, properties}.</summary>
        static void Intensify(Client c, MSGC2S_ELESKILL_INTENSIFY m)
        {
            EleRune r = c.Role.EleRunes.FirstOrDefault(x => x.Id == m.runeid);
            if (r == null || Step(c.Tables, r, r.Level + 1) == null
                || !Wallet.Pay(c, EMoneyList.ECOIN_ELE_RUNE, (uint)Tables.Int(Step(c.Tables, r, r.Level), "cost")))
            {
                Log.Info(c.Name, "rune " + m.runeid + " intensify refused");
                return;
            }
            r.Level++;
            YsSkillProInfo[] props = Props(c.Tables, r);
            c.Send(new MSGS2C_ELESKILL_INTENSIFY { runeid = r.Id, level = r.Level, num = props.Length, data = props });
            Log.Info(c.Name, "rune " + r.Id + " to level " + r.Level);
        }
    }
}
