// Stand-in for the game's server: the sealed spirits (封灵) of UIDevilSealed: which are open, raising one and putting one in use.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// The client's DevilSealed table: a Sealed row opens at level 1 when it is the first of the table
    /// or when the row before it (ID - 1) has reached the row's UnlockLevel (as the window's lock tip
    /// says); the role keeps its open seals and levels (RoleRecord.Seals) and the one in use
    /// (SealInUse), sent on each map as MSGS2C_SEAL_INFO (20/130 type 3 → UIDevilSealed.S2C_SealInfo).
    /// Raising a seal (MSGC2S_SEAL_ACTIVATE, 21/130 type 1) below its TopLevel takes the Cost of the
    /// UpgradeGoods row of its level (the last row whose Level it has reached, as the window shows it)
    /// from the bag; 20/130 type 1 {seal, level}, then the seal info again when it opened the next.
    /// Using an open seal (MSGC2S_SEAL_USE, type 2) makes it the one in use: 20/130 type 2.
    /// </summary>
    public class Seal : GameSystem
    {
        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_SEAL_ACTIVATE>();
                yield return Of<MSGC2S_SEAL_USE>();
            }
        }

        public override void Entered(Client c)
        {
            Open(c);
            SendInfo(c);
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            RoleRecord r = c.Role;
            if ((param, type) == Of<MSGC2S_SEAL_USE>())
            {
                uint id = MySerializer.Deserialize<MSGC2S_SEAL_USE>(body).nSealID;
                if (!r.Seals.ContainsKey(id))
                {
                    Log.Info(c.Name, "seal " + id + " is not open: not used");
                    return;
                }
                r.SealInUse = id;
                c.Save();
                c.Send(new MSGS2C_SEAL_USE { roleid = r.CharId, nSealID = id, nLevel = (uint)r.Seals[id] });
                Log.Info(c.Name, "uses seal " + id + " at level " + r.Seals[id]);
                return;
            }
            uint seal = MySerializer.Deserialize<MSGC2S_SEAL_ACTIVATE>(body).nSealID;
            XElement row = c.Tables.Row("DevilSealed", "Sealed", "ID", seal);
            int level;
            if (row == null || !r.Seals.TryGetValue(seal, out level) || level >= Tables.Int(row, "TopLevel"))
            {
                Log.Info(c.Name, "seal " + seal + " not raised: not open or at its top level");
                return;
            }
            XElement cost = row.Element("UpgradeGoods")?.Elements("Goods").LastOrDefault(g => Tables.Int(g, "Level") <= level);
            string goods = cost == null ? null : Loot.Name(c.Tables, Tables.Int(cost, "GoodsIndex"));
            if (cost != null && (goods == null || !Bag.TakeByName(c, goods, Tables.Int(cost, "Cost"))))
            {
                Log.Info(c.Name, "seal " + seal + " not raised: " + Tables.Int(cost, "Cost") + " x " + goods + " needed, " + (goods == null ? 0 : Bag.Count(c, goods)) + " held");
                return;
            }
            r.Seals[seal] = level + 1;
            bool opened = Open(c);
            c.Save();
            c.Send(new MSGS2C_SEAL_ACTIVATE { nSealID = seal, nLevel = level + 1 });
            Log.Info(c.Name, "raises seal " + seal + " to level " + (level + 1) + (cost == null ? string.Empty : " for " + Tables.Int(cost, "Cost") + " x " + goods));
            if (opened)
                SendInfo(c);
        }

        /// <summary>Opens at level 1 each seal the role now may open; true when one opened.</summary>
        private static bool Open(Client c)
        {
            RoleRecord r = c.Role;
            List<XElement> rows = c.Tables.Rows("DevilSealed", "Sealed").ToList();
            bool opened = false;
            for (int i = 0; i < rows.Count; i++)
            {
                uint id = (uint)Tables.Int(rows[i], "ID");
                int before;
                if (r.Seals.ContainsKey(id) || i > 0 && (!r.Seals.TryGetValue(id - 1, out before) || before < Tables.Int(rows[i], "UnlockLevel")))
                    continue;
                r.Seals[id] = 1;
                opened = true;
                Log.Info(c.Name, "seal " + id + " opens");
            }
            if (opened)
                c.Save();
            return opened;
        }

        private static void SendInfo(Client c)
        {
            MSGS2C_SEAL_INFO m = new MSGS2C_SEAL_INFO();
            m.nUseSealID = c.Role.SealInUse;
            m.data = c.Role.Seals.Select(s => new DevilSealInfo { nSealID = s.Key, level = s.Value }).ToArray();
            m.num = m.data.Length;
            c.Send(m);
        }
    }
}
