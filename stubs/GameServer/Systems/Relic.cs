// Stand-in for the game's server: the relics (圣物, 21/129): activate, level up, decompose and awaken, from the client's shengwuConfig table.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    public class Relic : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_SHENGWU_ACTIVATE>();
                yield return Of<MSGC2S_SHENGWU_LVUP>();
                yield return Of<MSGC2S_SHENGWU_DECOMPOSE>();
                yield return Of<MSGC2S_SHENGWU_HUANLING>();
            }
        }

        /// <summary>
        /// ECB_SHENGWU as Player.DeserializeShengWuInfo reads it: every relic of the table (the window
        /// looks each one up), its level from RoleRecord.Relics (0: not activated) and, once activated,
        /// its awakening properties (0 before the first awakening).
        /// </summary>
        public override IEnumerable<(ECBINARYDATAWITHCLIENT Type, byte[] Data)> Records(RoleRecord role, Tables tables)
        {
            List<XElement> relics = tables.Rows("shengwuConfig", "SWInfo").ToList();
            RecordWriter w = new RecordWriter();
            w.UInt((uint)relics.Count);
            foreach (XElement r in relics)
            {
                int level = role.Relics.GetValueOrDefault(Tables.Int(r, "index"));
                List<XElement> props = level > 0 && r.Element("HLPropList") != null ? r.Element("HLPropList").Elements("Property").ToList() : new List<XElement>();
                w.Int(Tables.Int(r, "index"));
                w.Int(level);
                List<int> values = role.RelicSpirits.GetValueOrDefault(Tables.Int(r, "index")) ?? new List<int>();
                w.UInt((uint)props.Count);
                for (int i = 0; i < props.Count; i++)
                {
                    w.Int(Tables.Int(props[i], "Type"));
                    w.Int(i < values.Count ? values[i] : 0);
                }
            }
            yield return (ECBINARYDATAWITHCLIENT.ECB_SHENGWU, w.ToArray());
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            switch (type)
            {
                case 1: Activate(c, MySerializer.Deserialize<MSGC2S_SHENGWU_ACTIVATE>(body).index); break;
                case 3: LevelUp(c, MySerializer.Deserialize<MSGC2S_SHENGWU_LVUP>(body).index); break;
                case 2: Decompose(c, MySerializer.Deserialize<MSGC2S_SHENGWU_DECOMPOSE>(body).data); break;
                case 4: Awaken(c, MySerializer.Deserialize<MSGC2S_SHENGWU_HUANLING>(body).index); break;
            }
        }

        private static XElement RelicRow(Client c, int index)
        {
            return c.Tables.Row("shengwuConfig", "SWInfo", "index", index);
        }

        /// <summary>
        /// jhType 0 activates freely, 1 once the jhPreShengWu relic has jhPreLevel (UIShengwu's checks);
        /// 2 asks for goods the server does not keep, so it is refused. 20/129 type 1 {index, level 1}.
        /// </summary>
        private void Activate(Client c, int index)
        {
            XElement row = RelicRow(c, index);
            int how = row == null ? -1 : Tables.Int(row, "jhType");
            bool ok = how == 0 || (how == 1 && c.Role.Relics.GetValueOrDefault(Tables.Int(row, "jhPreShengWu")) >= Tables.Int(row, "jhPreLevel"));
            if (!ok || c.Role.Relics.GetValueOrDefault(index) > 0)
            {
                Log.Info(c.Name, "relic " + index + " activation refused");
                return;
            }
            c.Role.Relics[index] = 1;
            c.Save();
            MSGS2C_SHENGWU_ACTIVATE m = new MSGS2C_SHENGWU_ACTIVATE();
            m.index = index;
            m.level = 1;
            c.Send(m);
            Log.Info(c.Name, "relic " + index + " activated");
        }

        /// <summary>One level up, below MaxLv, for the level row's Needgood amounts of relic currency (HBType 17-20 = EML_SWHB1-4, as UISwQH checks). 20/129 type 2 {index, level}.</summary>
        private void LevelUp(Client c, int index)
        {
            XElement row = RelicRow(c, index);
            int level = c.Role.Relics.GetValueOrDefault(index);
            XElement lv = Tables.Child(row, "SWlevel", "lv", level);
            List<(EMoneyList Type, uint Amount)> costs = lv == null ? new List<(EMoneyList, uint)>()
                : lv.Elements("Needgood").Select(e => ((EMoneyList)Tables.Int(e, "HBType"), (uint)Tables.Int(e, "needNum"))).ToList();
            if (lv == null || level < 1 || level >= Tables.Int(row, "MaxLv") || costs.Any(k => Wallet.Have(c.Role, k.Type) < k.Amount))
            {
                Log.Info(c.Name, "relic " + index + " level up refused");
                return;
            }
            foreach ((EMoneyList Type, uint Amount) k in costs)
                Wallet.Pay(c, k.Type, k.Amount);
            c.Role.Relics[index] = level + 1;
            c.Save();
            MSGS2C_SHENGWU_LVUP m = new MSGS2C_SHENGWU_LVUP();
            m.index = index;
            m.level = level + 1;
            c.Send(m);
            Log.Info(c.Name, "relic " + index + " to level " + (level + 1) + " for " + string.Join(", ", costs.Select(k => k.Amount + " of currency " + (int)k.Type)));
        }

        /// <summary>
        /// Each bag item named whose goods the DecomposeList lists is taken whole for addswhb1-4 a piece of the
        /// relic currencies (EML_SWHB1-4); 20/129 type 4.
        /// </summary>
        private static void Decompose(Client c, uint[] ids)
        {
            uint[] gain = new uint[4];
            foreach (ItemRecord item in c.Role.Items.Where(i => ids.Contains(i.Id)).ToList())
            {
                XElement row = Bag.Row(c, item.Name);
                XElement m = row == null ? null : c.Tables.Row("shengwuConfig", "Material", "goodsindex", Tables.Int(row, "Index"));
                if (m == null)
                    continue;
                for (int k = 0; k < 4; k++)
                    gain[k] += (uint)(Tables.Int(m, "addswhb" + (k + 1)) * item.Amount);
                Bag.Take(c, item, item.Amount);
            }
            if (gain.Sum(g => g) == 0)
            {
                Log.Info(c.Name, "relic decompose: nothing to decompose");
                return;
            }
            for (int k = 0; k < 4; k++)
                if (gain[k] > 0)
                    Wallet.Gain(c, EMoneyList.EML_SWHB1 + k, gain[k]);
            c.Save();
            c.Send(new MSGS2C_SHENGWU_DECOMPOSE());
            Log.Info(c.Name, "relic decompose gave currency " + string.Join("/", gain));
        }

        /// <summary>
        /// An activated relic's awakening takes each HLInfo's hlneedNum of its hlgoodid goods (as UISwHL checks);
        /// the real server rolls the properties, the stand-in raises each HLPropList property by its InitValue,
        /// up to its MaxValue. 20/129 type 3 {index, the properties}.
        /// </summary>
        private static void Awaken(Client c, int index)
        {
            XElement row = RelicRow(c, index);
            List<(string Name, int Count)> costs = row == null ? new List<(string, int)>() : row.Elements("HLInfo")
                .Select(e => ((string)Bag.RowByIndex(c, Tables.Int(e, "hlgoodid"))?.Attribute("OrigName"), Tables.Int(e, "hlneedNum"))).ToList();
            if (row == null || c.Role.Relics.GetValueOrDefault(index) < 1 || costs.Any(k => Bag.Count(c, k.Name) < k.Count))
            {
                Log.Info(c.Name, "relic " + index + " awakening refused");
                return;
            }
            foreach ((string Name, int Count) k in costs)
                Bag.TakeByName(c, k.Name, k.Count);
            List<XElement> props = row.Element("HLPropList")?.Elements("Property").ToList() ?? new List<XElement>();
            List<int> values = c.Role.RelicSpirits.GetValueOrDefault(index) ?? new List<int>();
            values = props.Select((p, i) => System.Math.Min((i < values.Count ? values[i] : 0) + Tables.Int(p, "InitValue"), Tables.Int(p, "MaxValue"))).ToList();
            c.Role.RelicSpirits[index] = values;
            c.Save();
            MSGS2C_SHENGWU_HUANLING m = new MSGS2C_SHENGWU_HUANLING();
            m.index = index;
            m.data = props.Select((p, i) => new SwPropertyBase { Type = Tables.Int(p, "Type"), Value = values[i] }).ToArray();
            m.num = m.data.Length;
            c.Send(m);
            Log.Info(c.Name, "relic " + index + " awakened: " + string.Join(", ", values));
        }
    }
}
