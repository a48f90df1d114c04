// Stand-in for the game's server: the runes on the totem (符文, 21/80): exchange, equip, upgrade, decompose and compose, from the client's totem table.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>One rune or demon spirit a role owns: its table index, level, the experience put into it, and its slot (0: not worn).</summary>
    public class GearRecord
    {
        public int Id { get; set; }
        public int Index { get; set; }
        public int Level { get; set; }
        public int Exp { get; set; }
        public int Pos { get; set; }

        /// <summary>The items and the slots worn, as Player.DeserializeTotem and Player.DeserializeMoling read them after their first word.</summary>
        public static void Write(RecordWriter w, List<GearRecord> items)
        {
            w.UInt((uint)items.Count);
            foreach (GearRecord r in items)
            {
                w.Int(r.Id);
                w.Int(r.Index);
                w.Int(r.Level);
                w.Int(r.Exp);
            }
            List<GearRecord> worn = items.Where(r => r.Pos > 0).ToList();
            w.Byte((byte)worn.Count);
            foreach (GearRecord r in worn)
            {
                w.Byte((byte)r.Pos);
                w.Int(r.Id);
            }
        }

        /// <summary>
        /// One level up for the NextExp of its level row in that currency, kept in its experience;
        /// false (nothing taken) without a next level or with too little money.
        /// </summary>
        public bool Raise(Client c, XElement level, XElement next, EMoneyList money)
        {
            int cost = level == null ? 0 : Tables.Int(level, "NextExp");
            if (cost <= 0 || next == null || !Wallet.Pay(c, money, (uint)cost))
                return false;
            Level++;
            Exp += cost;
            c.Save();
            return true;
        }

        /// <summary>A ComposeList recipe's materials: the role's best item of each Material's index (attribute attr), none taken twice.</summary>
        public static List<GearRecord> Materials(List<GearRecord> items, XElement recipe, string attr)
        {
            List<GearRecord> used = new List<GearRecord>();
            foreach (XElement mat in recipe.Elements("Material"))
            {
                GearRecord best = items.Where(r => r.Index == Tables.Int(mat, attr) && !used.Contains(r)).OrderByDescending(r => r.Level).FirstOrDefault();
                if (best != null)
                    used.Add(best);
            }
            return used;
        }

        /// <summary>The level that experience reaches from level 1 on a row's LevelInfo NextExp steps (the make windows' GetlevelByExp).</summary>
        public static int LevelByExp(XElement row, uint exp)
        {
            int level = 1;
            foreach (XElement l in row == null ? Enumerable.Empty<XElement>() : row.Elements("LevelInfo"))
            {
                int next = Tables.Int(l, "NextExp");
                if (next == 0)
                    break;
                if (exp >= next)
                {
                    level = Tables.Int(l, "Level") + 1;
                    exp -= (uint)next;
                }
            }
            return level;
        }

        /// <summary>The items of the first num ids of a decompose request that are not worn.</summary>
        public static List<GearRecord> Unworn(List<GearRecord> items, int[] ids, int num)
        {
            int[] asked = (ids ?? new int[0]).Take(Math.Max(0, num)).ToArray();
            return items.Where(r => asked.Contains(r.Id) && r.Pos == 0).ToList();
        }
    }

    public class Totem : GameSystem
    {
        /// <summary>Runes a role can hold (Player.m_CurTotemRuneSpace); no client table gives it.</summary>
        public const uint RuneSpace = 100;

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_RUNE_EQUIP>();
                yield return Of<MSGC2S_RUNE_DECOMPOSE>();
                yield return Of<MSGC2S_RUNE_EXCHANGE>();
                yield return Of<MSGC2S_RUNE_UPGRADE>();
                yield return Of<MSGC2S_RUNE_COMPOSE>();
            }
        }

        /// <summary>ECB_TOTEM as Player.DeserializeTotem reads it.</summary>
        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            RecordWriter w = new RecordWriter();
            w.UInt(RuneSpace);
            GearRecord.Write(w, role.Runes);
            yield return (ECBINARYDATAWITHCLIENT.ECB_TOTEM, w.ToArray());
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            switch (type)
            {
                case 1: Equip(c, MySerializer.Deserialize<MSGC2S_RUNE_EQUIP>(body)); break;
                case 2: Decompose(c, MySerializer.Deserialize<MSGC2S_RUNE_DECOMPOSE>(body)); break;
                case 3: Exchange(c, MySerializer.Deserialize<MSGC2S_RUNE_EXCHANGE>(body).nIndex); break;
                case 5: Upgrade(c, MySerializer.Deserialize<MSGC2S_RUNE_UPGRADE>(body).nID); break;
                case 6: Compose(c, MySerializer.Deserialize<MSGC2S_RUNE_COMPOSE>(body).listid); break;
            }
        }

        private static XElement RuneRow(Client c, int index)
        {
            return c.Tables.Row("totem", "Rune", "Index", index);
        }

        private static XElement LevelRow(Client c, int index, int level)
        {
            return Tables.Child(RuneRow(c, index), "LevelInfo", "Level", level);
        }

        /// <summary>The role has passed no tower layer (the server keeps none), so a slot or entry opens at layer 0.</summary>
        private static bool Open(XElement row, string attr)
        {
            return row != null && Tables.Int(row, attr) <= 0;
        }

        private static GearRecord Add(Client c, int index, int level, int exp)
        {
            GearRecord r = new GearRecord { Id = c.Role.Runes.Count == 0 ? 1 : c.Role.Runes.Max(x => x.Id) + 1, Index = index, Level = level, Exp = exp };
            c.Role.Runes.Add(r);
            MSGS2C_RUNE_ADD m = new MSGS2C_RUNE_ADD();
            m.baseIndex = r.Index;
            m.id = r.Id;
            m.level = r.Level;
            m.curexp = r.Exp;
            c.Send(m);
            return r;
        }

        private static void Remove(Client c, List<GearRecord> gone)
        {
            foreach (GearRecord r in gone)
                c.Role.Runes.Remove(r);
            MSGS2C_RUNE_DEL del = new MSGS2C_RUNE_DEL();
            del.data = gone.Select(r => r.Id).ToArray();
            del.num = del.data.Length;
            c.Send(del);
        }

        private static void SendPos(Client c, int pos, int id)
        {
            MSGS2C_TOTEM_UPDATEPOSINFO m = new MSGS2C_TOTEM_UPDATEPOSINFO();
            m.pos = (byte)pos;
            m.id = id;
            c.Send(m);
        }

        /// <summary>Puts the rune in the slot (an open GrooveList slot); the rune that was there, and the slot it left, come empty.</summary>
        private void Equip(Client c, MSGC2S_RUNE_EQUIP m)
        {
            GearRecord r = c.Role.Runes.FirstOrDefault(x => x.Id == m.id);
            XElement slot = c.Tables.Row("totem", "Groove", "Pos", m.pos);
            if (r == null || !Open(slot, "OpenLayer"))
            {
                Log.Info(c.Name, "rune " + m.id + " to slot " + m.pos + " refused");
                return;
            }
            if (r.Pos > 0 && r.Pos != m.pos)
                SendPos(c, r.Pos, 0);
            foreach (GearRecord old in c.Role.Runes.Where(x => x.Pos == m.pos))
                old.Pos = 0;
            r.Pos = m.pos;
            c.Save();
            SendPos(c, r.Pos, r.Id);
            Log.Info(c.Name, "rune " + r.Id + " (index " + r.Index + ") on totem slot " + r.Pos);
        }

        /// <summary>One level up for the essence its level's NextExp asks (the client's own check); the essence stays in the rune's experience.</summary>
        private void Upgrade(Client c, int id)
        {
            GearRecord r = c.Role.Runes.FirstOrDefault(x => x.Id == id);
            if (r == null || !r.Raise(c, LevelRow(c, r.Index, r.Level), LevelRow(c, r.Index, r.Level + 1), EMoneyList.EML_RUNESS))
            {
                Log.Info(c.Name, "rune " + id + " upgrade refused");
                return;
            }
            MSGS2C_RUNE_UPDATE u = new MSGS2C_RUNE_UPDATE();
            u.id = r.Id;
            u.level = r.Level;
            u.curexp = r.Exp;
            c.Send(u);
            Log.Info(c.Name, "rune " + r.Id + " to level " + r.Level + ", " + r.Exp + " essence in it");
        }

        /// <summary>
        /// The runes off the totem turn into essence: each its Baseexp plus its experience times the
        /// table's ExpToExp, rounded up, as the decompose window's preview counts it.
        /// </summary>
        private void Decompose(Client c, MSGC2S_RUNE_DECOMPOSE m)
        {
            List<GearRecord> gone = GearRecord.Unworn(c.Role.Runes, m.data, m.num);
            if (gone.Count == 0)
                return;
            XAttribute rate = c.Tables.Get("totem").Attribute("ExpToExp");
            float f = rate == null ? 0f : float.Parse(rate.Value, CultureInfo.InvariantCulture);
            float sum = 0f;
            foreach (GearRecord r in gone)
            {
                XElement row = RuneRow(c, r.Index);
                sum += (row == null ? 0 : Tables.Int(row, "Baseexp")) + r.Exp * f;
            }
            uint gain = (uint)Math.Ceiling(sum);
            Remove(c, gone);
            Wallet.Gain(c, EMoneyList.EML_RUNESS, gain);
            c.Save();
            c.Send(new MSGS2C_RUNE_DECOMPOSE());
            Log.Info(c.Name, "decomposed " + gone.Count + " rune(s) for " + gain + " essence");
        }

        /// <summary>A level 1 rune of the Exchange row for its Price in sigils (EML_SIGIL, the client's check).</summary>
        private void Exchange(Client c, int index)
        {
            XElement row = c.Tables.Rows("totem", "Item").FirstOrDefault(e => e.Parent.Name == "Exchange" && Tables.Int(e, "Index") == index);
            if (!Open(row, "OpenLayer") || c.Role.Runes.Count >= RuneSpace || !Wallet.Pay(c, EMoneyList.EML_SIGIL, (uint)Tables.Int(row, "Price")))
            {
                Log.Info(c.Name, "rune exchange " + index + " refused");
                return;
            }
            GearRecord r = Add(c, index, 1, 0);
            c.Save();
            Log.Info(c.Name, "rune " + r.Id + " (index " + index + ") exchanged for " + Tables.Int(row, "Price") + " sigils");
        }

        /// <summary>
        /// A ComposeList recipe: the role's best rune of each Material index and the MaterialCurrency
        /// make the TargetIndex rune, at the level the materials' SwallowExp reaches (the make window's
        /// preview, TotemRuneInfo.GetlevelByExp). The Ratio is taken as success.
        /// </summary>
        private void Compose(Client c, int listId)
        {
            XElement recipe = c.Tables.Row("totem", "Compose", "ListID", listId);
            MSGS2C_RUNE_COMPOSE reply = new MSGS2C_RUNE_COMPOSE();
            List<GearRecord> used = Open(recipe, "TowerLayerLimit") ? GearRecord.Materials(c.Role.Runes, recipe, "RuneIndex") : new List<GearRecord>();
            XElement cost = recipe == null ? null : recipe.Element("MaterialCurrency");
            if (recipe == null || used.Count < recipe.Elements("Material").Count() || used.Any(r => r.Pos > 0)
                || (cost != null && !Wallet.Pay(c, (EMoneyList)Tables.Int(cost, "CostType"), (uint)Tables.Int(cost, "CostValue"))))
            {
                reply.result = 0;
                c.Send(reply);
                Log.Info(c.Name, "rune compose " + listId + " refused");
                return;
            }
            int target = Tables.Int(recipe, "TargetIndex");
            uint exp = (uint)used.Sum(r => { XElement l = LevelRow(c, r.Index, r.Level); return l == null ? 0 : Tables.Int(l, "SwallowExp"); });
            int level = GearRecord.LevelByExp(RuneRow(c, target), exp);
            Remove(c, used);
            GearRecord made = Add(c, target, level, 0);
            c.Save();
            reply.result = 1;
            c.Send(reply);
            Log.Info(c.Name, "rune compose " + listId + ": rune " + made.Id + " (index " + target + ") level " + level);
        }
    }
}
