// Stand-in for the game's server: the relics (圣物, 21/129): activate and level up, from the client's shengwuConfig table.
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
            }
        }

        /// <summary>
        /// ECB_SHENGWU as Player.DeserializeShengWuInfo reads it: every relic of the table (the window
        /// looks each one up), its level from RoleRecord.Relics (0: not activated) and, once activated,
        /// its awakening properties at 0 (none awakened).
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
                w.UInt((uint)props.Count);
                foreach (XElement p in props)
                {
                    w.Int(Tables.Int(p, "Type"));
                    w.Int(0);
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
    }
}
