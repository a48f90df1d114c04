// Stand-in for the game's server: the demon-spirit gear (魔灵, 21/120): equip, upgrade and decompose, from the client's moling table.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    public class Moling : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_MOLING_EQUIP>();
                yield return Of<MSGC2S_MOLING_DECOMPOSE>();
                yield return Of<MSGC2S_MOLING_UPGRADE>();
                yield return Of<MSGC2S_MOLING_COMPOSE>();
                yield return Of<MSGC2S_MOLING_SPLIT>();
            }
        }

        /// <summary>ECB_MOLING as Player.DeserializeMoling reads it.</summary>
        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            RecordWriter w = new RecordWriter();
            GearRecord.Write(w, role.Molings);
            yield return (ECBINARYDATAWITHCLIENT.ECB_MOLING, w.ToArray());
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            switch (type)
            {
                case 1: Equip(c, MySerializer.Deserialize<MSGC2S_MOLING_EQUIP>(body)); break;
                case 2: Decompose(c, MySerializer.Deserialize<MSGC2S_MOLING_DECOMPOSE>(body)); break;
                case 3: Upgrade(c, MySerializer.Deserialize<MSGC2S_MOLING_UPGRADE>(body).nID); break;
                case 4: Compose(c, MySerializer.Deserialize<MSGC2S_MOLING_COMPOSE>(body).listid); break;
                case 5: Split(c, MySerializer.Deserialize<MSGC2S_MOLING_SPLIT>(body).nID); break;
            }
        }

        private static XElement MolRow(Client c, int index)
        {
            return c.Tables.Row("moling", "Moling", "GIndex", index);
        }

        private static XElement LevelRow(Client c, int index, int level)
        {
            return Tables.Child(MolRow(c, index), "LevelInfo", "Level", level);
        }

        private static void SendPos(Client c, int pos, int id)
        {
            MSGS2C_MOLING_UPDATEPOSINFO u = new MSGS2C_MOLING_UPDATEPOSINFO();
            u.nPos = (byte)pos;
            u.nID = id;
            c.Send(u);
        }

        /// <summary>
        /// Puts the spirit on the first GrooveList slot of its MolEquipType that the role's level
        /// opens (an empty one first; else the first, whose spirit comes off), or takes it off.
        /// </summary>
        private void Equip(Client c, MSGC2S_MOLING_EQUIP m)
        {
            GearRecord mol = c.Role.Molings.FirstOrDefault(x => x.Id == m.nID);
            if (mol != null && m.nType == (int)molingStatus.Unequiped && mol.Pos > 0)
            {
                SendPos(c, mol.Pos, 0);
                Log.Info(c.Name, "demon spirit " + mol.Id + " off slot " + mol.Pos);
                mol.Pos = 0;
                c.Save();
                return;
            }
            XElement row = mol == null ? null : MolRow(c, mol.Index);
            List<int> slots = row == null ? new List<int>() : c.Tables.Rows("moling", "Groove")
                .Where(g => Tables.Int(g, "MolEquipType") == Tables.Int(row, "MolEquipType") && Tables.Int(g, "OpenLv") <= c.Role.Level)
                .Select(g => Tables.Int(g, "Pos")).ToList();
            if (slots.Count == 0 || m.nType != (int)molingStatus.Equiped || mol.Pos > 0)
            {
                Log.Info(c.Name, "demon spirit " + m.nID + " equip refused");
                return;
            }
            int pos = slots.FirstOrDefault(p => !c.Role.Molings.Any(x => x.Pos == p));
            if (pos == 0)
                pos = slots[0];
            foreach (GearRecord old in c.Role.Molings.Where(x => x.Pos == pos))
                old.Pos = 0;
            mol.Pos = pos;
            c.Save();
            SendPos(c, pos, mol.Id);
            Log.Info(c.Name, "demon spirit " + mol.Id + " (index " + mol.Index + ") on slot " + pos);
        }

        /// <summary>One level up for its level's NextExp in spirit stones (EML_MOLING1, as UIMolUp checks).</summary>
        private void Upgrade(Client c, int id)
        {
            GearRecord mol = c.Role.Molings.FirstOrDefault(x => x.Id == id);
            if (mol == null || !mol.Raise(c, LevelRow(c, mol.Index, mol.Level), LevelRow(c, mol.Index, mol.Level + 1), EMoneyList.EML_MOLING1))
            {
                Log.Info(c.Name, "demon spirit " + id + " upgrade refused");
                return;
            }
            MSGS2C_MOLING_UPDATE u = new MSGS2C_MOLING_UPDATE();
            u.nID = mol.Id;
            u.nLevel = mol.Level;
            u.nCurExp = mol.Exp;
            c.Send(u);
            Log.Info(c.Name, "demon spirit " + mol.Id + " to level " + mol.Level + ", " + mol.Exp + " stones in it");
        }

        /// <summary>The spirit stones the spirits give back: each its level's SwallowExp.</summary>
        private static uint Swallow(Client c, IEnumerable<GearRecord> mols)
        {
            return (uint)mols.Sum(x => { XElement l = LevelRow(c, x.Index, x.Level); return l == null ? 0 : Tables.Int(l, "SwallowExp"); });
        }

        private static XElement Recipe(Client c, int listId)
        {
            return c.Tables.Row("moling", "Compose", "ListID", listId);
        }

        private static void Add(Client c, int index, int level)
        {
            GearRecord r = new GearRecord { Id = c.Role.Molings.Count == 0 ? 1 : c.Role.Molings.Max(x => x.Id) + 1, Index = index, Level = level };
            c.Role.Molings.Add(r);
            MSGS2C_MOLING_ADD m = new MSGS2C_MOLING_ADD();
            m.nBaseIndex = r.Index;
            m.nID = r.Id;
            m.nLevel = r.Level;
            c.Send(m);
        }

        private static void Remove(Client c, List<GearRecord> gone)
        {
            foreach (GearRecord x in gone)
                c.Role.Molings.Remove(x);
            MSGS2C_MOLING_DEL del = new MSGS2C_MOLING_DEL();
            del.id = gone.Select(x => x.Id).ToArray();
            del.num = del.id.Length;
            c.Send(del);
        }

        /// <summary>
        /// A ComposeList recipe at its NeedLevel: the role's best unworn spirit of each Material and
        /// the MaterialCurrency costs make the TargetIndex spirit, at the level the materials'
        /// SwallowExp reaches (UIMolMake's preview); the Ratio is taken as success. 20/120 type 6 {1},
        /// or {0} when refused.
        /// </summary>
        private void Compose(Client c, int listId)
        {
            XElement recipe = Recipe(c, listId);
            List<GearRecord> used = recipe == null ? new List<GearRecord>() : GearRecord.Materials(c.Role.Molings.Where(x => x.Pos == 0).ToList(), recipe, "MolIndex");
            List<XElement> costs = recipe == null ? new List<XElement>() : recipe.Elements("MaterialCurrency").ToList();
            MSGS2C_MOLING_COMPOSE reply = new MSGS2C_MOLING_COMPOSE();
            if (recipe == null || c.Role.Level < Tables.Int(recipe, "NeedLevel") || used.Count < recipe.Elements("Material").Count()
                || costs.Any(k => Wallet.Have(c.Role, (EMoneyList)Tables.Int(k, "CostType")) < (uint)Tables.Int(k, "CostValue")))
            {
                c.Send(reply);
                Log.Info(c.Name, "demon spirit compose " + listId + " refused");
                return;
            }
            foreach (XElement k in costs)
                Wallet.Pay(c, (EMoneyList)Tables.Int(k, "CostType"), (uint)Tables.Int(k, "CostValue"));
            uint exp = Swallow(c, used);
            int target = Tables.Int(recipe, "TargetIndex");
            int level = GearRecord.LevelByExp(MolRow(c, target), exp);
            Remove(c, used);
            Add(c, target, level);
            c.Save();
            reply.result = 1;
            c.Send(reply);
            Log.Info(c.Name, "demon spirit compose " + listId + ": spirit " + target + " level " + level + " from " + string.Join(", ", used.Select(x => x.Index)));
        }

        /// <summary>
        /// An unworn spirit that splits (FJType 2) goes back into its ComListID recipe: each Material
        /// spirit at level 1, the MaterialCurrency, and its level's SwallowExp in spirit stones, as
        /// the goods tip's confirmation lists them; 20/120 type 7 {its index}.
        /// </summary>
        private void Split(Client c, int id)
        {
            GearRecord mol = c.Role.Molings.FirstOrDefault(x => x.Id == id);
            XElement row = mol == null ? null : MolRow(c, mol.Index);
            XElement recipe = row == null ? null : Recipe(c, Tables.Int(row, "ComListID"));
            if (recipe == null || mol.Pos > 0 || Tables.Int(row, "FJType") != (int)FJType.JianZhuang)
            {
                Log.Info(c.Name, "demon spirit " + id + " split refused");
                return;
            }
            uint stones = Swallow(c, new[] { mol });
            Remove(c, new List<GearRecord> { mol });
            foreach (XElement m in recipe.Elements("Material"))
                Add(c, Tables.Int(m, "MolIndex"), 1);
            foreach (XElement k in recipe.Elements("MaterialCurrency"))
                Wallet.Gain(c, (EMoneyList)Tables.Int(k, "CostType"), (uint)Tables.Int(k, "CostValue"));
            Wallet.Gain(c, EMoneyList.EML_MOLING1, stones);
            c.Save();
            MSGS2C_MOLING_SPLIT r = new MSGS2C_MOLING_SPLIT();
            r.nIndex = mol.Index;
            c.Send(r);
            Log.Info(c.Name, "demon spirit " + id + " (index " + mol.Index + ") split into " + string.Join(", ", recipe.Elements("Material").Select(m => (string)m.Attribute("MolIndex"))));
        }

        /// <summary>The spirits not worn go back as stones: each its level's SwallowExp (the decompose window's preview).</summary>
        private void Decompose(Client c, MSGC2S_MOLING_DECOMPOSE m)
        {
            List<GearRecord> gone = GearRecord.Unworn(c.Role.Molings, m.nOtherID, m.num);
            if (gone.Count == 0)
                return;
            uint gain = Swallow(c, gone);
            Remove(c, gone);
            Wallet.Gain(c, EMoneyList.EML_MOLING1, gain);
            c.Save();
            c.Send(new MSGS2C_MOLING_DECOMPOSE());
            Log.Info(c.Name, "decomposed " + gone.Count + " demon spirit(s) for " + gain + " stones");
        }
    }
}
